using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dml;
using O4W.DataViewLayer;
using OLGACustomProperty;
using OLGACustomProperty.Command;
using Telerik.WinControls.UI;
using Xunit;

namespace O4W.Tests
{
    public class ReservoirTests : IDisposable
    {
        private readonly TestHost _host = new TestHost();

        public void Dispose()
        {
            _host.Dispose();
        }

        /// <summary>Grid column or field of the zone editor → the IPR key it becomes.</summary>
        private static readonly Dictionary<string, string> KeyOfField = new Dictionary<string, string>
        {
            { "ProductionIndex", "PI" }, { "Aprod", "A" }, { "Bprod", "B" }, { "Cprod", "C" }, { "BackpressureExp", "EXPONENTN" },
            { "BubblePointPressure", "BPPRESSURE" }, { "MaxFlow", "QMAX" }, { "EffPermeability", "KPERM" }, { "EffNetPay", "HPAY" },
            { "TurbulenceSkin", "SKIND" }, { "MechSkin", "SKINS" }, { "ResExtension", "RESEXT|REXT" }, { "WellboreRadius", "HOLES|RWELL" },
            { "IprPermHorPerp", "KHPER" }, { "IprPermHorPar", "KHPAR" }, { "IprPermVer", "KV" }, { "IprPermDamagedZone", "KA" }
        };

        /// <summary>A data view of the started plug-in's case in its units, as the page makes it.</summary>
        private ReservoirDataView LoadView()
        {
            var view = new ReservoirDataView(_host.Manager.Case.Geology);
            view.Load(_host.Manager.UnitHandler, _host.Manager.Case);
            return view;
        }

        /// <summary>The one IPR keyword of the generated model.</summary>
        private static string IprTag(Commands commands)
        {
            return commands.Items.Single(i => i.Kind == CommandKind.AddKeyword && i.Type != null
                && System.Enum.GetNames(typeof(ReservoirInflowModelTypeDef)).Any(n => n.ToUpper() == i.Type)).Tag;
        }

        private static List<string> KeysOf(Commands commands, string tag)
        {
            return commands.Items.Where(i => i.Kind == CommandKind.SetKey && i.Tag == tag).Select(i => i.Key).Distinct().OrderBy(k => k).ToList();
        }

        private static Button StripButton(RadPageView pageView, string text, int index = 0)
        {
            return pageView.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Where(b => b.Text == text).ElementAt(index);
        }

        /// <summary>
        /// In the started program: "+" adds a named zone to the case and a page for it, renaming
        /// follows the name (also on the host's undo), and closing the page removes the zone.
        /// </summary>
        [Fact]
        public void PagesAddRenameAndRemoveZonesOfTheCase()
        {
            var host = _host;
            using (var form = new Form { Width = 1400, Height = 900 })
            {
                var manager = host.Manager;
                manager.PluginUI.Dock = DockStyle.Fill;
                form.Controls.Add(manager.PluginUI);
                form.Show();
                manager.ControlHandler.Navigate("RESERVOIRCONTACT");
                var pageView = manager.ControlHandler.SelectedControl.Controls.OfType<RadPageView>().Single();
                var inflows = manager.Case.Geology.ReservoirInflow;
                var first = inflows.Single();

                StripButton(pageView, "+").PerformClick();
                Application.DoEvents();
                var added = inflows.Last();
                Assert.Equal(new[] { first, added }, inflows);
                Assert.Equal(2, pageView.Pages.Count);
                var page = pageView.SelectedPage;
                var editor = (ReservoirInflowUserControl)page.Controls[0];
                Assert.Same(added, editor.ReservoirInflowDataViewItem.ReservoirInflow);
                Assert.Equal("Reservoir2", page.Text);
                Assert.True(added.IsInflowZone);

                editor.ReservoirInflowDataViewItem.Name = "Zone B";
                Assert.Equal("Zone B", page.Text);
                Assert.Contains("Zone B", page.ToolTipText);
                var commands = TestModel.Generate(host);
                Assert.Contains("Well1_Zone B", TestModel.TagsOf(commands, "RESERVOIRCONTACT").Select(t => TestModel.ValueOf(commands, t, "LABEL")));
                manager.Undo(false);
                Assert.Equal("Reservoir2", page.Text);

                StripButton(pageView, "x").PerformClick();
                Application.DoEvents();
                Assert.Equal(new[] { added }, inflows);
                Assert.Same(page, pageView.Pages[0]);
                Assert.Single(TestModel.TagsOf(TestModel.Generate(host), "RESERVOIRCONTACT"));
            }
        }

        /// <summary>
        /// The model decides the IPR keyword and its keys, and the zone editor shows exactly the
        /// parameter columns that become keys.
        /// </summary>
        [Theory]
        [InlineData(ReservoirInflowModelTypeDef.Pi, "LABEL MODELOPTION PHASE PI TIME")]
        [InlineData(ReservoirInflowModelTypeDef.Backpressure, "C EXPONENTN LABEL MODELOPTION PHASE TIME")]
        [InlineData(ReservoirInflowModelTypeDef.BlackOil, "A B C HOLES HPAY KPERM LABEL RESERVOIRTYPE RESEXT SKIND SKINS TIME")]
        [InlineData(ReservoirInflowModelTypeDef.VogelHorizontal,
            "ADIM BDIM BOOIL BPPRESSURE ECCENT HP KA KHPAR KHPER KV LABEL MODELOPTION PHASE REXT RWELL SKINS THICK TIME")]
        [InlineData(ReservoirInflowModelTypeDef.InjectionDP, "LABEL MODELOPTION PHASE PI QMAX TIME")]
        public void IprModelDecidesWhichParametersReachTheModelAndWhichColumnsShow(ReservoirInflowModelTypeDef model, string keys)
        {
            var dmlCase = _host.Manager.Case;
            var item = LoadView().ReservoirInflowDataViewItems.Single();
            item.Items.AddNew();
            item.Items.EndNew(0);
            item.IprModel = model;

            var commands = TestModel.Generate(_host);
            var iprTag = IprTag(commands);
            Assert.Equal(model.ToString().ToUpper(), commands.Items.Single(i => i.Tag == iprTag && i.Kind == CommandKind.AddKeyword).Type);
            var written = KeysOf(commands, iprTag);
            Assert.Equal(keys, string.Join(" ", written));

            using (var editor = new ReservoirInflowUserControl(item, null))
            {
                var grid = editor.Controls.OfType<DataGridView>().Single();
                var shown = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible && KeyOfField.ContainsKey(c.DataPropertyName))
                    .Select(c => KeyOfField[c.DataPropertyName].Split('|').Single(written.Contains));
                Assert.Equal(written.Where(k => KeyOfField.Values.Any(v => v.Split('|').Contains(k))).OrderBy(k => k), shown.OrderBy(k => k));
            }
        }

        [Fact]
        public void DepthModelAndProductivityIndexSetThroughTheItemChangeTheGeneratedKeywordsAndUndoTakesThemBack()
        {
            _host.Callback.ChangeDefaultUnitSet(DefaultUnitSet_e.OilField);
            var dmlCase = _host.Manager.Case;
            var item = LoadView().ReservoirInflowDataViewItems.Single();
            item.Items.AddNew();
            item.Items.EndNew(0);
            var before = TestModel.Generate(_host);

            item.TopDepth = 1000 / 0.3048;
            item.BottomDepth = 1200 / 0.3048;
            item.Items[0].ProductionIndex = 5;
            Assert.Equal(1000, dmlCase.Geology.ReservoirInflow[0].Depth, 6);
            Assert.Equal(1200, dmlCase.Geology.ReservoirInflow[0].InflowZone.BottomDepth, 6);
            var after = TestModel.Generate(_host);
            var ipr = IprTag(after);
            Assert.Equal("5", TestModel.ValueOf(after, ipr, "PI"));
            Assert.Equal("STB/d-psi", TestModel.KeyOf(after, ipr, "PI").Unit);
            var topBefore = TestModel.TagsOf(before, "POSITION").Select(t => TestModel.ValueOf(before, t, "PIPE") + TestModel.ValueOf(before, t, "SECTIONBOUNDARY")).ToList();
            var topAfter = TestModel.TagsOf(after, "POSITION").Select(t => TestModel.ValueOf(after, t, "PIPE") + TestModel.ValueOf(after, t, "SECTIONBOUNDARY")).ToList();
            Assert.NotEqual(topBefore, topAfter);

            item.IprModel = ReservoirInflowModelTypeDef.Backpressure;
            var backpressure = TestModel.Generate(_host);
            Assert.Null(TestModel.ValueOf(backpressure, IprTag(backpressure), "PI"));
            Assert.Single(TestModel.TagsOf(backpressure, "BACKPRESSURE"));

            item.Undo(); // model
            item.Undo(); // productivity index
            item.Undo(); // bottom
            item.Undo(); // top
            var undone = TestModel.Generate(_host);
            Assert.Equal(TestModel.ValueOf(before, IprTag(before), "PI"), TestModel.ValueOf(undone, IprTag(undone), "PI"));
            Assert.Equal(1900, dmlCase.Geology.ReservoirInflow[0].Depth, 6);
        }

        [Fact]
        public void TimeSeriesRowsAddEditRemoveAndUndoKeepTheDmlSeriesInStep()
        {
            var dmlCase = _host.Manager.Case;
            var item = LoadView().ReservoirInflowDataViewItems.Single();
            var series = dmlCase.Geology.ReservoirInflow[0].ReservoirInflowTimeSeries;

            var first = item.Items.AddNew();
            item.Items.EndNew(0);
            first.Pressure = 200;
            var second = item.Items.AddNew(); // a new row repeats the last one
            item.Items.EndNew(1);
            second.Time = 3600;
            Assert.Equal(new[] { first.TimeSection, second.TimeSection }, series);
            Assert.Equal(item.UnitHandler.ConvertToNative(O4WConversionToken.PressureUnitToken, 200), series[1].Reservoir.Pressure, 6);

            var cancelled = item.Items.AddNew(); // a new grid row left without input
            item.Items.CancelNew(item.Items.IndexOf(cancelled));
            item.Items.RemoveAt(0);
            Assert.Equal(new[] { second.TimeSection }, series);

            item.Undo(); // removal
            Assert.Equal(new[] { first.TimeSection, second.TimeSection }, series);
            item.Undo(); // time of the second row
            item.Undo(); // second row
            item.Undo(); // pressure
            Assert.Equal(new[] { first.TimeSection }, series);
            Assert.Equal(0, series[0].Reservoir.Pressure);
            item.Redo();
            Assert.Equal(200, first.Pressure, 6);
        }
    }
}
