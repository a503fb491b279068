/*
 * Runs the plot page of a started plug-in against result files written into the case folder. Each
 * test begins with PlotHost.Start, which writes the trend and profile files, lets the test edit
 * the saved plot data, stores it back as the case's XML, and docks the plug-in UI in a shown
 * window on the plot page. Tests then pick tabs with ShowTab and check the charts, the time
 * slider, the time text box and the variable tree. Save parses the stored XML again to see what
 * would be persisted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dml;
using Host;
using O4W.Plot;
using Steema.TeeChart;
using Xunit;

namespace O4W.Tests
{
    /// <summary>
    /// The "Output &amp; reporting" page of a started plug-in whose host serves results from the case
    /// folder's result files, with pages as saved with the well (O4WDataPlot), shown in a window.
    /// </summary>
    public class PlotPageTests
    {
        /// <summary>
        /// Used both as the Var_Tag of the trend chart and as the VAR header of the trend file, so
        /// the chart's variable matches the written results.
        /// </summary>
        private const string TrendPt = @"PT\WELL_tubing\PIPE-1\1\Pressure\PT:WELL_tubing:1\bara\Pa\SECTION";
        private const string ProfileTm = @"TM\WELL_tubing\\\Fluid temperature\TM:WELL_tubing\C\C\BRANCH";

        /// <summary>
        /// Builds one chart definition with the time unit spliced into its Chart_Tag. The exact
        /// text is compared later with what Save returns, so any change here changes that
        /// expectation too.
        /// </summary>
        private static string TrendChart(string timeUnit)
        {
            return "Plot CustomPlot (ChartDef\n" +
                   @"Chart_Tag Trend\Wellhead pressure\" + timeUnit + @"\bara\\Time\PT" + "\n" +
                   "Var_Tag " + TrendPt + "\n" +
                   "ChartDef)\n";
        }

        /// <summary>
        /// A version line, the trend chart, then a profile chart whose Chart_Tag carries both the
        /// depth unit and the time unit, giving a page with two panels.
        /// </summary>
        private static string TwoPanelPage(string timeUnit, string depthUnit)
        {
            return "Ver 0.5\n" + TrendChart(timeUnit) +
                   "Plot CustomPlot (ChartDef\n" +
                   @"Chart_Tag Profile\Temperature profile\" + depthUnit + @"\C\" + timeUnit + @"\MD\TM" + "\n" +
                   "Var_Tag " + ProfileTm + "\n" +
                   "ChartDef)\n";
        }

        [Fact]
        public void SavedPagesAreReadBackIntoTheSamePanelsAndTitles()
        {
            // Kept in variables so the saved layouts can be compared with the very strings that
            // were read in.
            var layout = TwoPanelPage("s", "m");
            var oneChart = TrendChart("s");
            using (var host = PlotHost.Start(true, plot =>
            {
                plot.PlotLayouts.Add(new PageLayout { Title = "Default plots" });
                plot.PlotLayouts.Add(new PageLayout { Title = "Custom plots", Layout = oneChart });
                plot.PlotLayouts.Add(new PageLayout { Title = "Well page", Layout = layout });
                plot.PlotLayouts.Add(new PageLayout { Title = "Second page", Layout = oneChart });
            }))
            {
                var titles = new[] { "Default plots", "Custom plots", "Well page", "Second page" };
                Assert.Equal(titles, host.Tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
                var charts = host.ShowTab(2);
                Assert.Equal(new[] { "Wellhead pressure", "Temperature profile" }, charts.Select(c => c.Header.Text));
                Assert.All(charts, c => Assert.Equal(1, c.Series.Count));
                // The trend file has samples at 0, 600, …, 3600 s, which is 7 points.
                Assert.Equal(7, charts[0].Series[0].XValues.Count);

                // Saving writes every page back as it was read, also the pages that were never shown.
                var saved = host.Save();
                Assert.Equal(titles, saved.PlotLayouts.Select(p => p.Title));
                // The first page has no Layout set, so only the three pages after it are compared.
                Assert.Equal(new[] { oneChart, layout, oneChart }, saved.PlotLayouts.Skip(1).Select(p => p.Layout));
            }
        }

        [Fact]
        public void ProfileRequestConvertsDepthAndTimeToTheSelectedUnitsAndFollowsTheSlider()
        {
            using (var host = PlotHost.Start(true, plot =>
            {
                plot.Units.Depth = "ft";
                plot.Units.Time = "h";
                // Index 1 selects the second TIME block of the profile file, 1800 s, which is 0.5
                // h in the selected unit.
                plot.TimevalueIdx = 1;
                plot.FlowpathLocations.Add(new FlowpathLocation { Name = "WELL_tubing", FromBottomToTop = true, InletDepth = 2000 });
                plot.PlotLayouts.Add(new PageLayout { Title = "Default plots" });
                plot.PlotLayouts.Add(new PageLayout { Title = "Custom plots", Layout = "Empty\n" });
                plot.PlotLayouts.Add(new PageLayout { Title = "Well page", Layout = TwoPanelPage("h", "ft") });
            }))
            {
                var profile = host.ShowTab(2)[1];

                // The host is asked at 1800 s (its own unit; 0.5 would give the 0 s profile) for
                // measured depths in m; the chart shows ft and the slider's time in h.
                Assert.Equal("0.5", host.TimeText);
                var series = profile.Series[0];
                // The depths come out in the reverse order of the file's rows, with 2000 m first,
                // and each is divided by 0.3048 (2000 m ≈ 6561.68 ft).
                Assert.Equal(new[] { 2000 / 0.3048, 1000 / 0.3048, 0 }, Enumerable.Range(0, series.XValues.Count).Select(i => series.YValues[i]), new ToleranceComparer(1e-3));
                // These temperatures are the rows of the TIME 1800 block.
                Assert.Equal(new[] { 90.0, 70, 40 }, Enumerable.Range(0, series.XValues.Count).Select(i => series.XValues[i]), new ToleranceComparer(1e-3));
                Assert.Equal("MD [ft]", profile.Axes.Left.Title.Text);
                var trend = host.ShowTab(2)[0].Series[0];
                // The last trend sample, 3600 s, is shown as 1.0 h.
                Assert.Equal(1.0, trend.XValues[trend.XValues.Count - 1], 6);

                // Slider position 2 selects the TIME 3600 block: 3600 s is shown as 1 h, and its
                // first temperature is 95.
                host.Slider.Value = 2;
                Assert.Equal("1", host.TimeText);
                Assert.Equal(95, series.XValues[0], 6);

                // Profile variables, also those on sections, are listed under their own root.
                Func<TreeNode, IEnumerable<string>> names = null;
                // Nodes tagged with a string are descended into recursively; every other node
                // contributes its text as a leaf name.
                names = n => n.Nodes.Cast<TreeNode>().SelectMany(c => c.Tag is string ? names(c) : new[] { c.Text });
                Assert.Equal(new[] { "PT [bara]" }, names(host.Tree.Nodes[0]));
                Assert.Equal(new[] { "TM (C)", "PT (bara)" }, names(host.Tree.Nodes[1]));
            }
        }

        [Fact]
        public void WithoutResultsThePlotsStayEmptyAndNothingThrows()
        {
            using (var host = PlotHost.Start(false, plot =>
            {
                // With empty result files a stored time index of 3 points at nothing, so the
                // slider must end up disabled and the time text empty.
                plot.TimevalueIdx = 3;
                plot.PlotLayouts.Add(new PageLayout { Title = "Default plots" });
                plot.PlotLayouts.Add(new PageLayout { Title = "Custom plots", Layout = "Empty\n" });
                plot.PlotLayouts.Add(new PageLayout { Title = "Well page", Layout = TwoPanelPage("s", "m") });
            }))
            {
                // Both tabs are shown before the finished-simulation event is raised, so the
                // reload on empty results runs against charts that already exist. The well page
                // has 2 charts, so the other 4 of the 6 come from the default page.
                var charts = host.ShowTab(0).Concat(host.ShowTab(2)).ToList();
                host.Callback.RaiseSimulationFinished();

                Assert.Equal(6, charts.Count);
                Assert.All(charts, c => Assert.All(c.Series, s => Assert.Equal(0, s.XValues.Count)));
                Assert.False(host.Slider.Enabled);
                Assert.Equal("", host.TimeText);
                Assert.All(host.Tree.Nodes.Cast<TreeNode>(), n => Assert.Empty(n.Nodes));
            }
        }

        [Fact]
        public void TheDefaultPlotsFillTheirPageWhenItIsFirstShown()
        {
            using (var host = new TestHost())
            {
                host.ShowPage("OPTIONS");
                ((TabControlContainer)host.Manager.PluginUI).TabControl.SelectedTab = (TabPage)host.Manager.PlotControl.Parent;
                Application.DoEvents();

                var page = ((TabControl)TestModel.Field(host.Manager.PlotControl, "tabControl1")).TabPages[0];
                // The default page's single child must fill the page's client area once the page
                // is first shown.
                Assert.Equal(page.ClientSize, page.Controls.Cast<Control>().Single().Size);
            }
        }

        /// <summary>
        /// The plug-in started by TestHost in a case folder holding the given result files, its well
        /// read again from XML after the arrange step edited the saved plot data, and its UI shown in
        /// a window on the plot page.
        /// </summary>
        private sealed class PlotHost : IDisposable
        {
            private readonly TestHost _host;
            private readonly Form _form;
            private readonly PlotUserControl _page;

            /// <summary>
            /// The files are written before the XML is replaced, and arrange edits the parsed
            /// project, which is serialized back so the plug-in's persisted data carries the edits.
            /// </summary>
            private PlotHost(string trendFile, string profileFile, Action<O4WDataPlot> arrange)
            {
                _host = new TestHost();
                var casePath = Path.Combine(_host.CaseFolder, _host.Callback.OLGACaseName);
                File.WriteAllText(casePath + ".tpl", trendFile);
                File.WriteAllText(casePath + ".ppl", profileFile);
                var project = Project.FromXml(Manager.PersistantXML, null);
                arrange(project.Case[0].ApplicationData.O4WData.Plot);
                Manager.PersistantXML = project.ToXml();

                _page = (PlotUserControl)Manager.PlotControl;
                var ui = (TabControlContainer)Manager.PluginUI;
                // The form is given a size and shown, and the message queue is pumped, so the
                // charts are laid out before tests compare their screen positions.
                _form = new Form { Width = 1000, Height = 700 };
                ui.Dock = DockStyle.Fill;
                _form.Controls.Add(ui);
                ui.TabControl.SelectedTab = (TabPage)_page.Parent;
                _form.Show();
                Application.DoEvents();
            }

            /// <summary>Results of the host stand-in's text format (stubs/Host/ResultFiles.cs).</summary>
            public static PlotHost Start(bool withResults, Action<O4WDataPlot> arrange)
            {
                if (!withResults)
                    return new PlotHost("", "", arrange);
                return new PlotHost(
                    "VAR " + TrendPt + "\n0 100\n600 104\n1200 109\n1800 112\n2400 111\n3000 110\n3600 110\n",
                    @"VAR PT\WELL_tubing\PIPE-1\\Pressure\PT:BRANCH:WELL_tubing\bara\Pa\SECTION" + "\n" +
                    "TIME 0\n0 250 0\n2000 110 2000\n" +
                    "VAR " + ProfileTm + "\n" +
                    "TIME 0\n0 80 0\n1000 60 1000\n2000 30 2000\n" +
                    "TIME 1800\n0 90 0\n1000 70 1000\n2000 40 2000\n" +
                    "TIME 3600\n0 95 0\n1000 75 1000\n2000 45 2000\n",
                    arrange);
            }

            public Manager Manager => _host.Manager;

            public HostCallback Callback => _host.Callback;

            public TabControl Tabs => Field<TabControl>("tabControl1");

            public TrackBar Slider => Field<TrackBar>("timeTrackBar");

            public string TimeText => Field<TextBox>("timeValueTextBox").Text;

            public TreeView Tree => Field<TreeView>("treeView1");

            /// <summary>Shows a page of the plot page and gives its charts from left to right, then top down.</summary>
            public List<TChart> ShowTab(int index)
            {
                Tabs.SelectedIndex = index;
                Application.DoEvents();
                // Charts are sorted by screen X and then by Y, so index 0 is the leftmost panel,
                // as the assertions expect.
                return Charts(Tabs.TabPages[index]).OrderBy(c => c.PointToScreen(System.Drawing.Point.Empty).X)
                    .ThenBy(c => c.PointToScreen(System.Drawing.Point.Empty).Y).ToList();
            }

            /// <summary>The plot data as the host saves the well.</summary>
            public O4WDataPlot Save()
            {
                // Parses the persisted XML again rather than reading the live objects, so what
                // would be written is what gets checked.
                return Project.FromXml(Manager.PersistantXML, null).Case[0].ApplicationData.O4WData.Plot;
            }

            public void Dispose()
            {
                // The form holding the UI is disposed before the host that created the plug-in.
                _form.Dispose();
                _host.Dispose();
            }

            private static IEnumerable<TChart> Charts(Control control)
            {
                // Searches nested containers recursively, because charts may sit inside panels
                // rather than directly on the tab page.
                return control.Controls.Cast<Control>().SelectMany(c => c is TChart ? new[] { (TChart)c } : Charts(c));
            }

            private T Field<T>(string name)
            {
                // Reads a private control of the plot page by field name, through the shared
                // reflection helper.
                return (T)TestModel.Field(_page, name);
            }
        }
    }
}
