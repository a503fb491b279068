/*
 * Drives the initial conditions page through its real Windows Forms grids and checks what reaches
 * the case, the saved well file and the generated model. Each test gets a fresh host whose plug-in
 * UI fills a shown form, which is navigated to the page with steady-state calculation turned off;
 * Dispose closes the form before the host. Private helpers reach the tubing and casing grids
 * through private fields, find cells by the column's bound property, select cells and insert a
 * middle tubing row. The tests then edit values as a user would and read back the case sections,
 * the drill-string conditions or the model text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Dml;
using O4W.DataViewLayer;
using OLGACustomProperty.Command;
using SPTToolBox.DataGridViewSupport;
using SPTToolBox.DataViewLayer;
using Xunit;

namespace O4W.Tests
{
    /// <summary>
    /// The initial conditions page as the started plug-in shows it: the default well with steady
    /// state turned off, edited through the tubing and casing grids of the page.
    /// </summary>
    public class InitialConditionTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own host, form and
        /// page.
        /// </summary>
        private readonly TestHost _host;
        private readonly Manager _manager;
        private readonly Form _form;
        private readonly Control _page;

        public InitialConditionTests()
        {
            _host = new TestHost();
            _manager = _host.Manager;
            // A shown, sized form lets the grids create handles and lay out their cells. The
            // right-click helper relies on this to place its clicks on a cell.
            _form = new Form { Width = 1400, Height = 900 };
            _form.Controls.Add(_manager.PluginUI);
            _manager.PluginUI.Dock = DockStyle.Fill;
            _form.Show();
            _manager.ControlHandler.Navigate("INITIALCONDITIONS");
            _page = _manager.ControlHandler.SelectedControl;
            // Set after navigation, because with steady-state on every casing column is hidden, as
            // the column test shows.
            Conversion.UseSteadyStateCalc = false;
            // Lets queued window messages run, so the page has handled the navigation and the
            // option change before a test starts.
            Application.DoEvents();
        }

        public void Dispose()
        {
            // Disposing the form also disposes the plug-in UI it contains; the host is released
            // after that.
            _form.Dispose();
            _host.Dispose();
        }

        private O4WDataConversion Conversion
        {
            get { return _manager.Case.ApplicationData.O4WData.Conversion; }
        }

        /// <summary>
        /// Reads a private child control of the page by its field name.
        /// </summary>
        private Control Part(string field)
        {
            return (Control)TestModel.Field(_page, field);
        }

        private DataGridView TubingGrid
        {
            get { return (DataGridView)TestModel.Field(Part("_firstTubingInitialConditionUserControl"), "_initCondTubingDataGridView"); }
        }

        private DataGridView CasingGrid
        {
            get { return (DataGridView)TestModel.Field(Part("_casingInitialConditionUserControl"), "_initCondCasingDataGridView"); }
        }

        /// <summary>
        /// Finds the column by its DataPropertyName rather than its position, so the column order
        /// does not matter. First throws if no column is bound to the property.
        /// </summary>
        private static DataGridViewCell Cell(DataGridView grid, int row, string property)
        {
            return grid.Rows[row].Cells[grid.Columns.Cast<DataGridViewColumn>().First(c => c.DataPropertyName == property).Index];
        }

        /// <summary>
        /// Clears the old selection first, so interpolate and set-equal act only on the listed
        /// rows.
        /// </summary>
        private static void Select(DataGridView grid, string property, params int[] rows)
        {
            grid.ClearSelection();
            foreach (var row in rows)
                Cell(grid, row, property).Selected = true;
        }

        /// <summary>Inserts a row above the last one as the page's menu does, moves it to md and sets the temperatures of the three rows.</summary>
        private DataGridView ThreeTubingRows(double md, double top, double middle, double bottom)
        {
            var grid = TubingGrid;
            // Row 1 is the bottom row of the default two-row grid. The insert goes above the
            // current row, so the new row becomes row 1 and the bottom row moves to row 2.
            grid.CurrentCell = Cell(grid, 1, "Temperature");
            // Adding rows is allowed only for the InsertRow call and is turned off again right
            // after it.
            grid.AllowUserToAddRows = true;
            ControlHandler.InsertRow(grid);
            grid.AllowUserToAddRows = false;
            // The new row is moved to md, which lies between the fixed surface MD and the fixed
            // bottom MD.
            Cell(grid, 1, "Md").Value = md;
            Cell(grid, 0, "Temperature").Value = top;
            Cell(grid, 1, "Temperature").Value = middle;
            Cell(grid, 2, "Temperature").Value = bottom;
            return grid;
        }

        [Fact]
        public void InterpolateMdOfTheCellMenuFillsTheTubingTemperatureLinearly()
        {
            // Temperatures of 10, 0 and 80 at MD 0, 1200 and 1750; interpolation must overwrite
            // the 0 in the middle.
            var grid = ThreeTubingRows(1200, 10, 0, 80);
            grid.CurrentCell = Cell(grid, 0, "Temperature");
            Select(grid, "Temperature", 0, 1, 2);
            // The menu opens on the middle cell through real right-button messages, and the pick
            // goes through its Interpolate (MD) item.
            GridMouse.RightClickAndPick(grid, Cell(grid, 1, "Temperature").ColumnIndex, 1, "Interpolate (MD)");

            // The value is linear in MD between the outer rows: 10 + (80 − 10) × 1200 / 1750 = 10
            // + 48 = 58.
            var expected = 10 + 70 * 1200.0 / 1750;
            Assert.Equal(expected, Convert.ToDouble(Cell(grid, 1, "Temperature").Value), 6);
            var sections = _manager.Case.TemperatureProperties.TubingTemperature[0].TemperatureSection;
            // The case's tubing sections follow the grid, with one section per row at the row's
            // MD.
            Assert.Equal(new[] { 0.0, 1200.0, 1750.0 }, sections.Select(s => s.Depth));
            Assert.Equal(expected, sections[1].Temperature, 6);
        }

        [Fact]
        public void InsertedRowLiesMidwayAndSetEqualCopiesTheTopValueDown()
        {
            var grid = TubingGrid;
            Cell(grid, 0, "Pressure").Value = 50.0;
            Cell(grid, 1, "Pressure").Value = 150.0;
            grid.CurrentCell = Cell(grid, 1, "Pressure");
            grid.AllowUserToAddRows = true;
            ControlHandler.InsertRow(grid);
            grid.AllowUserToAddRows = false;
            // With no row between 0 and 1750, the inserted row lands at the midpoint, 875. It also
            // gets the midpoint pressure, (50 + 150) / 2 = 100.
            Assert.Equal(875.0, Convert.ToDouble(Cell(grid, 1, "Md").Value), 6);
            Assert.Equal(100.0, Convert.ToDouble(Cell(grid, 1, "Pressure").Value), 6);

            Select(grid, "Pressure", 0, 1, 2);
            // Set equal copies the first selected value, 50, into the other selected rows.
            grid.SetEqual();

            // Grid values are in client units while the case stores native ones, so 50 is
            // converted before the comparison. Property holds each point's MD.
            var native = _manager.UnitHandler.ConvertToNative(O4WConversionToken.PressureUnitToken, 50.0);
            var pressures = _manager.Case.Operation.StartupConditions.DrillstringConditions[0].DrillstringPressure;
            Assert.Equal(new[] { 0.0, 875.0, 1750.0 }, pressures.Select(p => p.Property));
            Assert.All(pressures, p => Assert.Equal(native, p.Value, 6));
        }

        /// <summary>
        /// Ins inserts a row above the current one: its MD can be edited, the bottom MD (the end
        /// of the tubing) stays read-only.
        /// </summary>
        [Fact]
        public void InsertKeyGivesAnEditableMdWhileTheBottomMdStaysFixed()
        {
            var grid = TubingGrid;
            grid.CurrentCell = Cell(grid, 1, "Temperature");
            grid.Focus();
            // Calls the protected OnKeyDown through reflection, the way a pressed Insert key would
            // reach the grid.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new KeyEventArgs(Keys.Insert) });
            grid.Refresh();

            // Only the inserted row's MD can be edited; the surface MD of row 0 and the bottom MD
            // stay read-only.
            Assert.Equal(new[] { true, false, true }, Enumerable.Range(0, grid.RowCount).Select(r => Cell(grid, r, "Md").ReadOnly));
            Cell(grid, 1, "Md").Value = 900.0;
            var sections = _manager.Case.TemperatureProperties.TubingTemperature[0].TemperatureSection;
            Assert.Equal(new[] { 0.0, 900.0, 1750.0 }, sections.Select(s => s.Depth));
        }

        [Fact]
        public void LongerTubingAddsABottomRowWithTheDeepestValue()
        {
            var grid = ThreeTubingRows(1200, 10, 40, 80);
            // The first tubular is lengthened from 1750 to 1900 m. The grid should gain a fourth
            // row at 1900 that repeats the deepest temperature, 80, while the other rows keep
            // their MDs and values.
            _manager.Case.Well.Tubing[0].Tubular[0].Length = 1900;

            Assert.Equal(new[] { 0.0, 1200.0, 1750.0, 1900.0 }, Enumerable.Range(0, grid.RowCount).Select(r => Convert.ToDouble(Cell(grid, r, "Md").Value)));
            // Values are rounded to six places, so tiny conversion differences do not fail the
            // exact array comparison.
            Assert.Equal(new[] { 10.0, 40.0, 80.0, 80.0 }, Enumerable.Range(0, grid.RowCount).Select(r => Math.Round(Convert.ToDouble(Cell(grid, r, "Temperature").Value), 6)));
        }

        [Fact]
        public void SteadyStateAndDrillingFluidDecideTheShownColumns()
        {
            var grid = CasingGrid;
            // Reports whether the column bound to the given property is visible. First throws when
            // no column has that property.
            Func<string, bool> shown = p => grid.Columns.Cast<DataGridViewColumn>().First(c => c.DataPropertyName == p).Visible;
            Assert.True(new[] { "Md", "Tvd", "Temperature", "Pressure", "Voidfraction", "Watercut", "Massflow" }.All(shown));
            Assert.False(shown("Drillingfluid"));

            // Drilling fluid is switched on in both the conversion options and the startup
            // conditions before the columns are checked.
            Conversion.UseDrillingFluid = true;
            _manager.Case.Operation.StartupConditions.UseDrillingFluid = true;
            Assert.True(shown("Drillingfluid"));
            Assert.False(shown("Voidfraction"));
            Assert.False(shown("Watercut"));

            Conversion.UseSteadyStateCalc = true;
            Assert.DoesNotContain(grid.Columns.Cast<DataGridViewColumn>(), c => c.Visible);
        }

        [Fact]
        public void UneditedRowsReachTheModelAsThePageShowsThem()
        {
            var grid = TubingGrid;
            // Generates and applies the model from unedited rows. Apply returns false when
            // generation fails, as the manager tests show.
            Assert.True(_manager.OlgaModelGenerator.Apply(false));

            var model = File.ReadAllText(_host.Callback.ModelFile);
            // Cuts the model text at the tubing flow path and takes the rest of the first
            // INITIALCONDITIONS line after it. In a regex, '.' stops at a line break.
            var tubing = Regex.Match(model.Substring(model.IndexOf("FLOWPATH LABEL=Well1_Tubing")), "INITIALCONDITIONS (.*)").Groups[1].Value;
            // Reads the list of a key written as KEY=(a,b,...). It parses with the invariant
            // culture, so a decimal point is expected whatever the machine's culture.
            Func<string, double[]> values = key => Regex.Match(tubing, key + @"=\(([^)]*)\)").Groups[1].Value
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            Assert.NotEmpty(values("PRESSURE"));
            // The default rows give a single pressure, so every model pressure must equal row 0's
            // value. Every temperature must lie between the two row temperatures.
            Assert.All(values("PRESSURE"), p => Assert.Equal(Convert.ToDouble(Cell(grid, 0, "Pressure").Value), p, 6));
            Assert.NotEmpty(values("TEMPERATURE"));
            Assert.All(values("TEMPERATURE"), t => Assert.InRange(t, Convert.ToDouble(Cell(grid, 0, "Temperature").Value), Convert.ToDouble(Cell(grid, 1, "Temperature").Value)));
        }

        [Fact]
        public void AnnulusFlowTurnedOffAndOnKeepsTheStoredAnnulusValues()
        {
            // Takes a snapshot of the annulus sections as depth–temperature pairs before the
            // option is toggled.
            var stored = _manager.Case.TemperatureProperties.AnnulusTemperature.TemperatureSection.Select(t => Tuple.Create(t.Depth, t.Temperature)).ToList();
            Assert.Equal(Tuple.Create(0.0, 10.0), stored[0]);
            _manager.ControlHandler.Navigate("OPTIONS");
            var annulus = (CheckBox)TestModel.Field(_manager.ControlHandler.SelectedControl, "annulusCheckBox");
            // Turning annulus flow off and then on again must neither drop nor reset the stored
            // values.
            annulus.Checked = false;
            annulus.Checked = true;
            _manager.FileSave(false);

            // Reads the saved well file back as a project and compares its first case's annulus
            // sections with the snapshot.
            var saved = Project.FromXml(File.ReadAllText(_host.Callback.WellFile), null).Case[0].TemperatureProperties.AnnulusTemperature.TemperatureSection;
            Assert.Equal(stored, saved.Select(t => Tuple.Create(t.Depth, t.Temperature)));
            Assert.True(_manager.OlgaModelGenerator.Apply(false));
            var model = File.ReadAllText(_host.Callback.ModelFile);
            var initials = Regex.Match(model.Substring(model.IndexOf("FLOWPATH LABEL=Well1_Annulus")), "INITIALCONDITIONS (.*)").Groups[1].Value;
            // Section values: the first lies just below the 10 C at the surface (71.25 C once that is lost).
            Assert.InRange(double.Parse(Regex.Match(initials, @"TEMPERATURE=\(([-0-9.E]+)").Groups[1].Value, CultureInfo.InvariantCulture), 10, 15);
        }

        [Fact]
        public void CasingRowsAreHiddenWhenTheModelHasNoAnnulusFlowPath()
        {
            var view = (InitialConditionDataView)((BindingSource)TestModel.Field(_page, "_dataViewBindingSource")).DataSource;
            // Annulus flow is turned off and an annulus fluid down to 1750 m is added before
            // generation.
            Conversion.FlowInAnnulus = false;
            _manager.Case.Well.WellboreGeometry.AnnulusFluid.Add(new AnnulusFluid { BottomDepth = 1750 });

            Assert.True(_manager.OlgaModelGenerator.Apply(false));
            Assert.DoesNotContain("FLOWPATH LABEL=Well1_Annulus", File.ReadAllText(_host.Callback.ModelFile));
            Assert.True(view.HideCasingInitialConditions);
        }

        [Fact]
        public void GeneratedModelCarriesThePageValuesInClientUnits()
        {
            var view = (InitialConditionDataView)((BindingSource)TestModel.Field(_page, "_dataViewBindingSource")).DataSource;
            // Switches the page's temperature unit to Fahrenheit, so the values typed below are in
            // Fahrenheit.
            DataViewBase.ChangeUnit("F", O4WConversionToken.TemperatureUnitToken, view);
            var grid = TubingGrid;
            Cell(grid, 0, "Temperature").Value = 100.0;
            Cell(grid, 1, "Temperature").Value = 100.0;
            Select(CasingGrid, "Temperature", 0, 1);
            Cell(CasingGrid, 0, "Temperature").Value = 150.0;
            // Sets both selected casing rows to 150, the value of the first selected cell.
            CasingGrid.SetEqual();

            // Generation is read as a list of commands rather than model text, so the unit can be
            // checked on each keyword entry.
            var commands = TestModel.Generate(_host);
            // The tags of the INITIALCONDITIONS keywords tie each TEMPERATURE entry to its
            // keyword, which leaves out temperatures belonging to other keywords.
            var initials = commands.Items.Where(i => i.Kind == CommandKind.AddKeyword && i.Type == "INITIALCONDITIONS").Select(i => i.Tag).ToList();
            var temperatures = commands.Items.Where(i => initials.Contains(i.Tag) && i.Key == "TEMPERATURE").ToList();
            Assert.NotEmpty(temperatures);
            Assert.All(temperatures, t => Assert.Equal("F", t.Unit));
            // The rounded distinct values must be just 100 from the tubing and 150 from the
            // casing, both still in Fahrenheit.
            var values = temperatures.SelectMany(t => t.Values).Select(v => Math.Round(double.Parse(v, CultureInfo.InvariantCulture), 6)).Distinct().OrderBy(v => v);
            Assert.Equal(new[] { 100.0, 150.0 }, values);
        }
    }
}
