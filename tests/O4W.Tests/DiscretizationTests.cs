using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Dml;
using O4W.DataViewLayer;
using O4W.Plot;
using Steema.TeeChart.Styles;
using Xunit;

namespace O4W.Tests
{
    public class DiscretizationTests
    {
        private const double Foot = 0.3048;

        private static T Field<T>(object owner, string name)
        {
            return (T)TestModel.Field(owner, name);
        }

        /// <summary>The Discretization page the control handler built.</summary>
        private static DiscretizationUserControl Page(Manager manager)
        {
            return TestModel.Page<DiscretizationUserControl>(manager);
        }

        /// <summary>The boundary marks the page gave the schematic: MD → true for a pipe boundary.</summary>
        private static Dictionary<double, bool> SchematicMarks(DiscretizationUserControl page)
        {
            return Field<Dictionary<double, bool>>(Field<object>(page, "_wellSchematic"), "_discretization");
        }

        private static List<Series> ChartSeries(DiscretizationUserControl page)
        {
            return Field<EquipmentPlotChart>(page, "_equipmentPlotChart").Series.Cast<Series>().ToList();
        }

        private static Line PipeBoundaryLine(DiscretizationUserControl page)
        {
            return ChartSeries(page).OfType<Line>().Single(s => s.Title == "Section boundaries");
        }

        private static Points SectionBoundaryPoints(DiscretizationUserControl page)
        {
            return ChartSeries(page).OfType<Points>().Single(s => s.Title == "Section boundaries");
        }

        /// <summary>The discretized equipment markers: the last series the chart composes.</summary>
        private static Series EquipmentPoints(DiscretizationUserControl page)
        {
            return ChartSeries(page).Last();
        }

        /// <summary>
        /// The default well (vertical to 500 m, 30° to 1200 m, 45° to 2000 m, casing shoe at
        /// 1800 m, tubing to 1750 m, reservoir zone 1900-1950 m) with the default parameters
        /// (pipes of at least 10 m, sections of at most 100 m): Preview marks pipe and section
        /// boundaries on the schematic (MD) and draws them on the chart in client units.
        /// </summary>
        [Fact]
        public void PreviewDrawsThePipeAndSectionBoundariesOfTheWell()
        {
            using (var host = new TestHost())
            {
                host.Manager.UnitHandler.SetSelectedUnit(O4WConversionToken.LengthUnitToken, "ft");
                var page = Page(host.Manager);
                var view = Field<DiscretizationDataView>(page, "_dataView");
                Assert.True(view.IsDirty);

                page.Preview(false);

                var marks = SchematicMarks(page);
                Assert.Equal(new double[] { 0, 500, 1200, 1750, 1800, 1900, 1950, 2000 }, marks.Where(m => m.Value).Select(m => m.Key).OrderBy(d => d));
                var sections = marks.Where(m => !m.Value).Select(m => m.Key).OrderBy(d => d).ToList();
                Assert.Equal(19, sections.Count);
                Assert.Equal(new double[] { 100, 200, 300, 400, 600 }, sections.Take(5));
                Assert.Equal(1200 + 550 / 6.0, sections[10], 6);
                Assert.Equal(new double[] { 1775, 1850, 1925, 1975 }, sections.Skip(15));

                var line = PipeBoundaryLine(page);
                Assert.Equal(8, line.YValues.Count);
                Assert.Equal(500 / Foot, line.YValues[1], 4);
                Assert.Equal(1801.32246608082 / Foot, line.YValues[7], 4);
                Assert.Equal(0, line.XValues[1], 6);
                var points = SectionBoundaryPoints(page);
                Assert.Equal(19, points.XValues.Count);
                Assert.Equal(100 / Foot, points.YValues[0], 4);
                Assert.False(view.IsDirty);
            }
        }

        /// <summary>
        /// Only equipment placed more than 0.1 m from its depth is listed. A point source near
        /// the bottom lands in the middle of the last 5 m section (1997.5 m); a valve splits
        /// the pipes and stays where it is. A new preview replaces the list.
        /// </summary>
        [Fact]
        public void PreviewListsOnlyEquipmentMovedMoreThanATenth()
        {
            using (var host = new TestHost())
            {
                var equipment = host.Manager.Case.Well.Equipment.ProductionEquipment;
                equipment.Add(new Valve { Name = "Valve", Depth = 1000, InnerDiameter = 0.05 });
                equipment.Add(new SourceInflow { Name = "Near", Depth = 1997.55 });
                var far = new SourceInflow { Name = "Far", Depth = 1997.7 };
                equipment.Add(far);
                var page = Page(host.Manager);
                var view = Field<DiscretizationDataView>(page, "_dataView");

                page.Preview(false);

                Assert.True(view.EquipmentHasMoved);
                var placement = Assert.Single(view.EquipmentPlacements);
                Assert.StartsWith("Far at 1997.70[m] ==> 1997.50[m], pipe ", placement);
                Assert.True(SchematicMarks(page)[1000]);
                var markers = EquipmentPoints(page);
                Assert.Equal(5, markers.YValues.Count);
                var line = PipeBoundaryLine(page);
                Assert.Contains(Enumerable.Range(0, line.YValues.Count), i => System.Math.Abs(line.YValues[i] - markers.YValues[0]) < 1e-6);

                equipment.Remove(far);
                page.Preview(false);

                Assert.False(view.EquipmentHasMoved);
                Assert.Empty(view.EquipmentPlacements);
            }
        }

        /// <summary>
        /// Editing a parameter writes it to the case (the default row the page shows joins the
        /// case) and marks the preview outdated; undo restores it. A preview that fails (a well
        /// without survey) clears the boundaries and the equipment from both plots and leaves
        /// the preview outdated.
        /// </summary>
        [Fact]
        public void EditsOutdateThePreviewAndAFailedPreviewClearsThePlots()
        {
            using (var host = new TestHost())
            {
                host.Manager.UnitHandler.SetSelectedUnit(O4WConversionToken.LengthUnitToken, "ft");
                var page = Page(host.Manager);
                var view = Field<DiscretizationDataView>(page, "_dataView");
                var rows = host.Manager.Case.ApplicationData.O4WData.Conversion.DiscretizationParameterRows;
                page.Preview(false);
                Assert.False(view.IsDirty);
                Assert.Empty(rows);

                view.Items[0].MaxSectionLength = 50 / Foot;

                Assert.True(view.IsDirty);
                Assert.Equal(50, Assert.Single(rows).MaxSectionLength, 9);
                Assert.Equal(2000, rows[0].BottomDepth, 9);
                view.Undo();
                Assert.Equal(100, rows[0].MaxSectionLength, 9);
                Assert.Equal(100 / Foot, view.Items[0].MaxSectionLength, 9);

                host.Manager.Case.Well.Survey.SurveySection.Clear();
                page.Preview(false);

                Assert.True(view.IsDirty);
                Assert.Empty(SchematicMarks(page));
                Assert.Equal(0, PipeBoundaryLine(page).XValues.Count);
                Assert.Equal(0, SectionBoundaryPoints(page).XValues.Count);
                Assert.Equal(0, EquipmentPoints(page).XValues.Count);
            }
        }

        /// <summary>
        /// A row inserted above through the grid's menu can be given a bottom depth (only the last
        /// row's is fixed); the case then holds two intervals and Generate follows them.
        /// </summary>
        [Fact]
        public void RowInsertedAboveSplitsTheWellIntoTwoIntervalsThatGenerateFollows()
        {
            using (var host = new TestHost())
            {
                host.ShowPage("OPTIONS");
                var page = Page(host.Manager);
                host.Manager.ControlHandler.TabControlContainer.TabControl.SelectedTab = (TabPage)page.Parent;
                Application.DoEvents();
                var grid = Field<DataGridView>(page, "discretizationParamsDataGridView");
                grid.CurrentCell = grid.Rows[0].Cells[1];
                Field<ToolStripMenuItem>(page, "insertRowAboveToolStripMenuItem").PerformClick();
                grid.Refresh();

                Assert.Equal(new[] { false, true }, new[] { 0, 1 }.Select(r => grid.Rows[r].Cells[0].ReadOnly));
                grid.Rows[0].Cells[0].Value = 1000.0;
                grid.Rows[0].Cells[2].Value = 50.0;
                var rows = host.Manager.Case.ApplicationData.O4WData.Conversion.DiscretizationParameterRows;
                Assert.Equal(new[] { 1000.0, 2000.0 }, rows.Select(r => r.BottomDepth));

                typeof(DiscretizationUserControl).GetMethod("buttonGenerate_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(page, new object[] { null, System.EventArgs.Empty });
                var model = File.ReadAllText(host.Callback.ModelFile);
                Assert.Contains("Pipe_Tubing_3_MD_From0m_To500m, DIAMETER=100.5 mm, LSEGMENT=(50, 50, 50, 50, 50, 50, 50, 50, 50, 50) m", model);
                Assert.Contains("Pipe_Tubing_1_MD_From1200m_To1750m, DIAMETER=100.5 mm, LSEGMENT=(91.666666666666671,", model);
            }
        }

        /// <summary>
        /// Generate sends the model to the host; its pipes follow the parameters of the rows.
        /// </summary>
        [Fact]
        public void GenerateAppliesAModelWhosePipesFollowTheParameters()
        {
            using (var host = new TestHost())
            {
                var page = Page(host.Manager);
                var view = Field<DiscretizationDataView>(page, "_dataView");
                view.Items[0].MaxSectionLength = 40;
                view.Items[0].MinNumberOfSections = 3;

                typeof(DiscretizationUserControl).GetMethod("buttonGenerate_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(page, new object[] { null, System.EventArgs.Empty });

                var model = File.ReadAllText(host.Callback.ModelFile);
                var segments = Regex.Matches(model, @"^\s*PIPE .*LSEGMENT=\(([^)]*)\)", RegexOptions.Multiline).Cast<Match>()
                    .Select(m => m.Groups[1].Value.Split(',').Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToList()).ToList();
                Assert.NotEmpty(segments);
                Assert.All(segments, pipe => Assert.True(pipe.Count >= 3 && pipe.All(length => length <= 40 + 1e-9)));
            }
        }
    }
}
