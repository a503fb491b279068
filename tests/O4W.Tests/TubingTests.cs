/*
 * Tests the Tubing page of the started plug-in through its data view, grids and controls. Values
 * entered in the view's units must land in the case in metres, and switching between single and
 * dual tubing must add or drop a string with its boundary condition and offsets. Grid rows must
 * map to the case's sections, and generated models must follow the picked components and the
 * host's unit set. Most tests use the per-instance host, which is disposed after the test; one
 * test starts its own host.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dml;
using O4W.DataViewLayer;
using OLGACustomProperty;
using UnitConversion;
using Xunit;

namespace O4W.Tests
{
    public class TubingTests : IDisposable
    {
        private readonly TestHost _host = new TestHost();

        public void Dispose()
        {
            _host.Dispose();
        }

        /// <summary>The data view the Tubing page made for the current case.</summary>
        private TubingDataView LoadView()
        {
            // ShowPage goes to the page for the ANNULUS host type, whose control keeps the data
            // view in a private field.
            return (TubingDataView)TestModel.Field(_host.ShowPage("ANNULUS"), "_tubingDataView");
        }

        private TubularComponentType FromLibrary(string name)
        {
            return _host.Manager.Repository.TubularComponents.Single(c => c.Name == name);
        }

        [Fact]
        public void LengthsAndOffsetsLandInTheCaseInNativeUnits()
        {
            // Under OilField the view shows lengths in feet and offsets and diameters in inches,
            // while the case keeps metres: a 100 ft start depth is 30.48 m, and a -2 in offset is
            // -0.0508 m.
            const double lengthToMetre = 0.3048;
            const double diameterToMetre = 0.0254;
            _host.Callback.ChangeDefaultUnitSet(DefaultUnitSet_e.OilField);
            var dmlCase = _host.Manager.Case;
            var view = LoadView();
            // Dual tubing creates the second string at TubingstringItems[1], and turning on user
            // offsets keeps the offsets typed next.
            view.IsDualTubing = true;
            view.UserDefinedOffsets = true;

            view.TubingStartDepth = 100;
            view.XOffsetTubing1 = -2;
            view.XOffsetTubing2 = 3;
            var row = view.TubingstringItems[1].TubularItems[0];
            row.SectionLength = 1000;
            row.InnerDiameter = 4;

            var tubings = dmlCase.Well.Tubing;
            Assert.All(tubings, t => Assert.Equal(100 * lengthToMetre, t.StartDepth, 9));
            Assert.Equal(-2 * diameterToMetre, tubings[0].Eccentricity.XOffset, 9);
            Assert.Equal(3 * diameterToMetre, tubings[1].Eccentricity.XOffset, 9);
            Assert.Equal(1000 * lengthToMetre, tubings[1].Tubular[0].Length, 9);
            Assert.Equal(4 * diameterToMetre, tubings[1].Tubular[0].InnerDiameter, 9);
            Assert.Equal(1750, tubings[0].Tubular[0].Length, 9);

            // Picking another unit shows the same case values in it.
            view.TubingStartDepthUnit = view.TubingStartDepthUnits.Single(u => u.Name == "m");
            // Switching to metres changes only the display, so the values read back are the same
            // case values, 30.48 m and 0.0762 m.
            view.TubingOffsetUnit = view.TubingOffsetUnits.Single(u => u.Name == "m");
            Assert.Equal("m", view.TubingStartDepthUnit.Name);
            Assert.Equal(100 * lengthToMetre, view.TubingStartDepth, 9);
            Assert.Equal(3 * diameterToMetre, view.XOffsetTubing2, 9);
            Assert.Equal(1000 * lengthToMetre, row.SectionLength, 9);
        }

        [Fact]
        public void DualTubingCopiesTheFirstStringAndSingleTubingDropsTheSecond()
        {
            var dmlCase = _host.Manager.Case;
            var view = LoadView();
            var changed = new List<string>();
            view.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            view.IsDualTubing = true;

            var tubings = dmlCase.Well.Tubing;
            Assert.Equal(2, tubings.Count);
            Assert.Equal(2, view.TubingstringItems.Count);
            // Each string has its own production boundary condition, so dual tubing doubles them.
            Assert.Equal(2, dmlCase.Production.ProductionBoundaryCondition.Count);
            Assert.Contains("IsDualTubing", changed);
            // The second string gets new component objects with the same names, so the two strings
            // do not share sections.
            Assert.NotSame(tubings[0].Tubular[0], tubings[1].Tubular[0]);
            Assert.Equal(tubings[0].Tubular[0].Name, tubings[1].Tubular[0].Name);
            // Without user offsets the strings sit side by side, touching at the well centre.
            Assert.False(view.EnableOffsetInput);
            Assert.Equal(-0.1143 / 2, tubings[0].Eccentricity.XOffset, 9);
            Assert.Equal(0.1143 / 2, tubings[1].Eccentricity.XOffset, 9);
            // The second string's offset follows its own outer diameter: 150 in the view's
            // diameter unit gives 0.075 m, half of 0.15 m.
            view.TubingstringItems[1].TubularItems[0].OuterDiameter = 150;
            Assert.Equal(0.075, tubings[1].Eccentricity.XOffset, 9);

            view.UserDefinedOffsets = true;
            view.XOffsetTubing2 = 80;
            var first = tubings[0];
            // Picking single tubing on the page, and confirming its question.
            using (TestModel.AnswerNextMessageBox(DialogResult.Yes))
                ((RadioButton)TestModel.Field(TestModel.Page<TubingUserControl>(_host.Manager), "radioButtonSingle")).Checked = true;

            Assert.Single(tubings);
            // The first string object survives, and only the second string and its boundary
            // condition are removed.
            Assert.Same(first, tubings[0]);
            Assert.Single(view.TubingstringItems);
            Assert.Single(dmlCase.Production.ProductionBoundaryCondition);
            Assert.Equal(0, tubings[0].Eccentricity.XOffset, 9);
            Assert.False(view.UserDefinedOffsets);
            Assert.True(view.IsSingleTubing);
            Assert.Equal(0, view.XOffsetTubing2);
        }

        [Fact]
        public void DualTubingFromTheFileKeepsItsOffsetsAsUserDefined()
        {
            // The second string is added to a deserialized copy and assigned back, so the page
            // loads it with a 0.1 m offset as if it came from a file.
            var project = Project.FromXml(_host.Manager.PersistantXML, null);
            var well = project.Case[0].Well;
            well.Tubing.Add(new Tubing { Name = "Tubing 2" });
            well.Tubing[1].Tubular.Add(new TubularJointedComponent { Length = 500, InnerDiameter = 0.06, OuterDiameter = 0.073 });
            well.Tubing[1].Eccentricity.XOffset = 0.1;
            _host.Manager.PersistantXML = project.ToXml();

            var view = LoadView();
            // Editing a section must not replace the loaded offset with the side-by-side value.
            view.TubingstringItems[1].TubularItems[0].SectionLength = 600;

            Assert.True(view.UserDefinedOffsets);
            Assert.True(view.EnableOffsetInput);
            Assert.Equal(0.1, _host.Manager.Case.Well.Tubing[1].Eccentricity.XOffset, 9);
        }

        /// <summary>Rows inserted and deleted through the page's grid change the case's string and the total length label.</summary>
        [Fact]
        public void RowsInsertedAndDeletedInTheStringGridChangeTheCaseString()
        {
            var sections = _host.Manager.Case.Well.Tubing[0].Tubular;
            var original = sections[0];
            // Works on the first string's own grid, item and total label, read from private fields
            // of the page's controls.
            var control = TestModel.Field(_host.ShowPage("ANNULUS"), "_firstTubingStringUserControl");
            var grid = (DataGridView)TestModel.Field(control, "_tubularDataGridView");
            var item = (TubingstringDataViewItem)TestModel.Field(control, "_tubingstringDataViewItem");
            var total = (Label)TestModel.Field(control, "_labelTotalDepthValue");
            Assert.Equal("4 1/2in tubing", grid.Rows[0].Cells["TubularComponentName"].FormattedValue);
            Assert.Equal("Section length [m]", grid.Columns["SectionLength"].HeaderText);

            grid.CurrentCell = grid.Rows[0].Cells[0];
            // InsertRow adds a section above the current row, so the original section moves to
            // index 1.
            ControlHandler.InsertRow(grid);
            grid.Rows[0].Cells["SectionLength"].Value = 250.0;

            Assert.Equal(2, sections.Count);
            Assert.Same(original, sections[1]);
            Assert.Equal(250, sections[0].Length, 9);
            // The total label sums the sections: the new 250 m plus the original 1750 m gives 2000
            // m.
            Assert.Equal("2000 m", total.Text);
            // The page's "add element to repository" counts grid rows from the last section.
            Assert.Same(original, item.GetTubular(0));
            // GetTubular(0) is the last section and GetTubular(1) the one above it; an index past
            // the count gives null.
            Assert.Same(sections[0], item.GetTubular(1));
            Assert.Null(item.GetTubular(2));

            grid.CurrentCell = grid.Rows[1].Cells[0];
            // Deleting grid row 1, the original section, leaves only the 250 m section, which is a
            // different object from the original.
            ControlHandler.DeleteRow(grid);

            Assert.Single(sections);
            Assert.NotSame(original, sections[0]);
            Assert.Single(item.TubularItems);
            Assert.Equal("250 m", total.Text);
        }

        [Fact]
        public void AComponentPickedIntoTheNameCellBeingEditedKeepsItsName()
        {
            using (var host = new TestHost())
            {
                var strings = TestModel.Field(host.ShowPage("ANNULUS"), "_firstTubingStringUserControl");
                var grid = (DataGridView)TestModel.Field(strings, "_tubularDataGridView");
                grid.CurrentCell = grid.Rows[0].Cells["TubularComponentName"];
                // The name cell must be in edit mode so that its editing control, with the library
                // button, exists.
                grid.BeginEdit(false);
                // The library dialog: the user picks the component and presses OK.
                var timer = new Timer { Interval = 50 };
                // The tick polls every 50 ms because PerformClick blocks while the library dialog
                // is modal; ticks still run in the dialog's message loop, select the row for 5
                // 1/2in tubing and close the dialog with OK.
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<FilterControlLibrary.StringFilterForm>().SingleOrDefault();
                    if (dialog == null)
                        return;
                    timer.Stop();
                    dialog.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "5 1/2in tubing").Selected = true;
                    dialog.DialogResult = DialogResult.OK;
                };
                timer.Start();
                grid.EditingControl.Controls.OfType<Button>().Single().PerformClick();
                timer.Dispose();
                grid.EndEdit();
                // Saving writes the well file checked below, and the model's MATERIAL value is the
                // picked name prefixed with Well1_.
                host.Manager.FileSave(false);

                Assert.Equal("5 1/2in tubing", Project.FromXml(File.ReadAllText(host.Callback.WellFile), null).Case[0].Well.Tubing[0].Tubular[0].Name);
                Assert.True(host.Manager.OlgaModelGenerator.Apply(false));
                Assert.Contains("MATERIAL=\"Well1_5 1/2in tubing\"", File.ReadAllText(host.Callback.ModelFile));
            }
        }

        [Fact]
        public void TwoPickedComponentsSetTheStringAndTheModelPipes()
        {
            _host.Callback.ChangeDefaultUnitSet(DefaultUnitSet_e.OilField);
            var dmlCase = _host.Manager.Case;
            var item = LoadView().TubingstringItems[0];
            item.TubularItems.RemoveAt(0);

            var upper = item.TubularItems.AddNew();
            upper.TubularComponent = FromLibrary("4 1/2in tubing");
            // Lengths are given in feet under OilField: 1000 / 0.3048 ft is 1000 m in the case, so
            // the two sections end at 1750 m.
            upper.SectionLength = 1000 / 0.3048;
            var lower = item.TubularItems.AddNew();
            lower.TubularComponent = FromLibrary("2 7/8in tubing");
            lower.SectionLength = 750 / 0.3048;

            var grid = (DataGridView)TestModel.Field(TestModel.Field(_host.Manager.ControlHandler.SelectedControl, "_firstTubingStringUserControl"), "_tubularDataGridView");
            Assert.Equal(new[] { "4 1/2in tubing", "2 7/8in tubing" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["TubularComponentName"].FormattedValue));
            Assert.Equal(new[] { "4 1/2in tubing", "2 7/8in tubing" }, dmlCase.Well.Tubing[0].Tubular.Select(t => t.Name));
            Assert.Equal(1750, dmlCase.Well.Tubing[0].EndDepth, 6);

            var commands = TestModel.Generate(_host);
            // The tubing flow path is found by its LABEL; its PIPE keywords carry diameters in
            // inches, which are converted to metres.
            var tubing = TestModel.TagsOf(commands, "FLOWPATH").Single(t => TestModel.ValueOf(commands, t, "LABEL") == "Well1_Tubing");
            var diameters = commands.Items.Where(i => i.Kind == OLGACustomProperty.Command.CommandKind.AddKeyword && i.Type == "PIPE" && i.ParentTag == tubing)
                .Select(p => double.Parse(TestModel.ValueOf(commands, p.Tag, "DIAMETER"), CultureInfo.InvariantCulture) * 0.0254)
                .Distinct().OrderBy(d => d).ToList();
            // After Distinct and sorting, the diameters are the lower component's inner diameter
            // and then 0.1005 m, compared with a relative tolerance of 1e-4.
            Assert.Equal(new[] { FromLibrary("2 7/8in tubing").InnerDiameter, 0.1005 }, diameters, new ToleranceComparer(1e-4));
        }

        [Fact]
        public void TheHostsUnitSetSwitchAfterAPickedDepthUnitGivesTheNewSetsUnits()
        {
            LoadView();
            var combo = (ComboBox)TestModel.Field(TestModel.Page<TubingUserControl>(_host.Manager), "_comboBoxTubingStartDepthUnit");
            combo.SelectedIndex = combo.Items.Cast<UnitRow>().ToList().FindIndex(u => u.Name == "ft");

            _host.Callback.ChangeDefaultUnitSet(DefaultUnitSet_e.OilField);
            TestModel.Generate(_host);
            var model = File.ReadAllText(_host.Callback.ModelFile);
            // Under OilField the label and segment lengths are in feet and the temperature is in
            // F.
            Assert.Contains("LABEL=Well1_TH_MD_0ft", model);
            Assert.Matches(@"LSEGMENT=\([-0-9.E, ]+\) ft", model);
            Assert.Matches(@"TEMPERATURE=[-0-9.E]+ F,", model);

            // After the switch to SI, the model uses m and C rather than the feet picked earlier
            // on the combo.
            _host.Callback.ChangeDefaultUnitSet(DefaultUnitSet_e.SI);
            TestModel.Generate(_host);
            model = File.ReadAllText(_host.Callback.ModelFile);
            Assert.Matches(@"LSEGMENT=\([-0-9.E, ]+\) m", model);
            Assert.Matches(@"TEMPERATURE=[-0-9.E]+ C,", model);
        }
    }
}
