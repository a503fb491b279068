/*
 * Starts the plug-in in a temporary host, shows its pages in a window and checks what they display
 * or change: the material grid against the bundled repository, the survey chart's two trajectory
 * series against the case's survey, and the host's copy and paste commands on a focused grid cell.
 * Each test disposes its own host, which closes the window and deletes the case folder.
 */
using System.Linq;
using System.Windows.Forms;
using Dml;
using O4W.Plot;
using Steema.TeeChart.Styles;
using Xunit;

namespace O4W.Tests
{
    /// <summary>
    /// Pages of the started plug-in that only show the case or the repository, and the host's clipboard commands.
    /// </summary>
    public class PageTests
    {
        [Fact]
        public void MaterialLibraryPageListsTheRepository()
        {
            using (var host = new TestHost())
            {
                var grid = (DataGridView)TestModel.Field(host.ShowPage("MATERIAL"), "repositoryView");
                // Lets pending window messages run so the grid has bound its rows before they are
                // read.
                Application.DoEvents();
                // The column is found by its bound property rather than by position, so column
                // order does not affect the check.
                var name = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.DataPropertyName == "Name").Index;
                // Every row is a component: the read-only grid has no new-row line.
                var shown = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[name].FormattedValue);
                var library = Dml.Repository.FromXml(Properties.Resources.Repository).TubularComponents.Select(c => c.Name);
                // Guards against the equality below passing with both sides empty.
                Assert.NotEmpty(library);
                Assert.Equal(library, shown);
            }
        }

        [Fact]
        public void SurveyChartShowsTheCompleteAndTheSimplifiedTrajectory()
        {
            using (var host = new TestHost())
            {
                // A well that limits the survey to three points, opened as the host opens a case.
                var project = Project.FromXml(host.Manager.PersistantXML, null);
                // The limit is set on a deserialized copy, so the XML must be assigned back for
                // the change to reach the manager's case.
                project.Case[0].Operation.MaxSurveyPoints = 3;
                host.Manager.PersistantXML = project.ToXml();

                var chart = (GeometryPlotChart)TestModel.Field(TestModel.Page<SurveyUserControl>(host.Manager), "_chart");
                var lines = Enumerable.Range(0, chart.Series.Count).Select(i => chart.Series[i]).OfType<Line>().ToList();
                var complete = lines.Single(l => l.Title == "Complete trajectory");
                var simplified = lines.Single(l => l.Title == "Simplified well trajectory");
                var survey = host.Manager.Case.Well.Survey.SurveySection;
                // The complete series matches each survey station, with Y as TVD and X as
                // horizontal distance, within a relative tolerance of 1e-6.
                Assert.Equal(survey.Select(s => s.Tvd), Enumerable.Range(0, complete.YValues.Count).Select(i => complete.YValues[i]), new ToleranceComparer(1e-6));
                Assert.Equal(survey.Select(s => s.HorizontalDistance), Enumerable.Range(0, complete.XValues.Count).Select(i => complete.XValues[i]), new ToleranceComparer(1e-6));
                // With the limit of 3, the simplified series has three points and starts at (0,
                // 0).
                Assert.Equal(3, simplified.YValues.Count);
                Assert.Equal(0, simplified.YValues[0]);
                Assert.Equal(0, simplified.XValues[0]);
            }
        }

        [Fact]
        public void HostCopyAndPasteCarryGridCellsIntoTheCase()
        {
            using (var host = new TestHost())
            {
                host.ShowPage("OPTIONS");
                // The Discretization tab, as the user picks it (no host keyword leads there).
                var page = TestModel.Page<DiscretizationUserControl>(host.Manager);
                // Selecting the tab page that holds the control makes it visible, so the grid can
                // take focus.
                host.Manager.ControlHandler.TabControlContainer.TabControl.SelectedTab = (TabPage)page.Parent;
                Application.DoEvents();
                var grid = (DataGridView)TestModel.Field(page, "discretizationParamsDataGridView");
                var column = grid.Columns.Cast<DataGridViewColumn>().ToDictionary(c => c.DataPropertyName, c => c.Index);
                grid.Focus();

                grid.CurrentCell = grid.Rows[0].Cells[column["MaxSectionLength"]];
                // Each command is called first with true, whose result must be true, and then with
                // false; the copy takes MaxSectionLength's value and the paste puts it into
                // MinPipeLength.
                Assert.True(host.Manager.Copy(true));
                host.Manager.Copy(false);
                grid.CurrentCell = grid.Rows[0].Cells[column["MinPipeLength"]];
                Assert.True(host.Manager.Paste(true));
                host.Manager.Paste(false);

                var row = host.Manager.Case.ApplicationData.O4WData.Conversion.DiscretizationParameterRows.Single();
                // Both fields read 100 after the paste, so the value went from one cell to the
                // other and into the case's single discretization row.
                Assert.Equal(100, row.MinPipeLength, 9);
                Assert.Equal(100, row.MaxSectionLength, 9);
            }
        }
    }
}
