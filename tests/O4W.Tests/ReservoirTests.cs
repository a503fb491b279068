using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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

        /// <summary>The zone editor of the shown Reservoir page's selected zone (the case's first).</summary>
        private ReservoirInflowUserControl ShowZone()
        {
            return (ReservoirInflowUserControl)_host.ShowPage("RESERVOIRCONTACT").Controls.OfType<RadPageView>().Single().SelectedPage.Controls[0];
        }

        private static DataGridView GridOf(ReservoirInflowUserControl editor)
        {
            return editor.Controls.OfType<DataGridView>().Single();
        }

        /// <summary>Clicks the first button of a text on the page's strip ("+", "x" of the first zone) or under the zone's fields ("Add row", "Delete rows").</summary>
        private static void Click(Control owner, string button)
        {
            owner.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
            Application.DoEvents();
        }

        /// <summary>The editor of a field of the zone, by the item property it edits.</summary>
        private static Control FieldOf(ReservoirInflowUserControl editor, string field)
        {
            return ((Dictionary<string, Control>)TestModel.Field(editor, "_editors"))[field];
        }

        /// <summary>Types a number into a field of the zone editor and presses Enter.</summary>
        private static void Type(ReservoirInflowUserControl editor, string field, double value)
        {
            var box = FieldOf(editor, field);
            box.Text = value.ToString(System.Globalization.CultureInfo.CurrentCulture);
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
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

        /// <summary>
        /// In the started program: "+" adds a named zone to the case and a page for it, renaming
        /// follows the name (also on the host's undo), and closing the page removes the zone.
        /// </summary>
        [Fact]
        public void PagesAddRenameAndRemoveZonesOfTheCase()
        {
            var manager = _host.Manager;
            var pageView = _host.ShowPage("RESERVOIRCONTACT").Controls.OfType<RadPageView>().Single();
            var inflows = manager.Case.Geology.ReservoirInflow;
            var first = inflows.Single();

            Click(pageView, "+");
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
            var commands = TestModel.Generate(_host);
            Assert.Contains("Well1_Zone B", TestModel.TagsOf(commands, "RESERVOIRCONTACT").Select(t => TestModel.ValueOf(commands, t, "LABEL")));
            manager.Undo(false);
            Assert.Equal("Reservoir2", page.Text);

            Click(pageView, "x");
            Assert.Equal(new[] { added }, inflows);
            Assert.Same(page, pageView.Pages[0]);
            Assert.Single(TestModel.TagsOf(TestModel.Generate(_host), "RESERVOIRCONTACT"));
        }

        /// <summary>
        /// The model picked on the zone editor decides the IPR keyword and its keys, and the editor
        /// shows exactly the parameter columns that become keys.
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
            var editor = ShowZone();
            Click(editor, "Add row");
            ((ComboBox)FieldOf(editor, "IprModel")).SelectedItem = model;

            var commands = TestModel.Generate(_host);
            var iprTag = IprTag(commands);
            Assert.Equal(model.ToString().ToUpper(), commands.Items.Single(i => i.Tag == iprTag && i.Kind == CommandKind.AddKeyword).Type);
            var written = KeysOf(commands, iprTag);
            Assert.Equal(keys, string.Join(" ", written));
            var shown = GridOf(editor).Columns.Cast<DataGridViewColumn>().Where(c => c.Visible && KeyOfField.ContainsKey(c.DataPropertyName))
                .Select(c => KeyOfField[c.DataPropertyName].Split('|').Single(written.Contains));
            Assert.Equal(written.Where(k => KeyOfField.Values.Any(v => v.Split('|').Contains(k))).OrderBy(k => k), shown.OrderBy(k => k));
        }

        /// <summary>Depths typed into the fields and the productivity index typed into the grid reach the case and the model; the host's Undo takes them back.</summary>
        [Fact]
        public void DepthsAndProductivityIndexTypedOnTheZoneChangeTheModelAndUndoTakesThemBack()
        {
            _host.Callback.ChangeDefaultUnitSet(DefaultUnitSet_e.OilField);
            var inflow = _host.Manager.Case.Geology.ReservoirInflow[0];
            var editor = ShowZone();
            Click(editor, "Add row");
            var before = TestModel.Generate(_host);

            Type(editor, "TopDepth", 1000 / 0.3048);
            Type(editor, "BottomDepth", 1200 / 0.3048);
            GridOf(editor).Rows[0].Cells["ProductionIndex"].Value = 5.0;
            Assert.Equal(1000, inflow.Depth, 6);
            Assert.Equal(1200, inflow.InflowZone.BottomDepth, 6);
            var after = TestModel.Generate(_host);
            var ipr = IprTag(after);
            Assert.Equal("5", TestModel.ValueOf(after, ipr, "PI"));
            Assert.Equal("STB/d-psi", TestModel.KeyOf(after, ipr, "PI").Unit);
            var topBefore = TestModel.TagsOf(before, "POSITION").Select(t => TestModel.ValueOf(before, t, "PIPE") + TestModel.ValueOf(before, t, "SECTIONBOUNDARY")).ToList();
            var topAfter = TestModel.TagsOf(after, "POSITION").Select(t => TestModel.ValueOf(after, t, "PIPE") + TestModel.ValueOf(after, t, "SECTIONBOUNDARY")).ToList();
            Assert.NotEqual(topBefore, topAfter);

            _host.Manager.Undo(false); // productivity index
            _host.Manager.Undo(false); // bottom
            _host.Manager.Undo(false); // top
            var undone = TestModel.Generate(_host);
            Assert.Equal(TestModel.ValueOf(before, IprTag(before), "PI"), TestModel.ValueOf(undone, IprTag(undone), "PI"));
            Assert.Equal(1900, inflow.Depth, 6);
        }

        [Fact]
        public void TimeSeriesRowsAddEditDeleteAndUndoKeepTheDmlSeriesInStep()
        {
            var editor = ShowZone();
            var grid = GridOf(editor);
            var series = _host.Manager.Case.Geology.ReservoirInflow[0].ReservoirInflowTimeSeries;

            Click(editor, "Add row");
            grid.Rows[0].Cells["Pressure"].Value = 200.0;
            Click(editor, "Add row"); // a new row repeats the last one
            grid.Rows[1].Cells["Time"].Value = 3600.0;
            Assert.Equal(new[] { 0.0, 3600.0 }, series.Select(s => s.Time));
            Assert.Equal(200e5, series[1].Reservoir.Pressure, 6);
            var second = series[1];
            grid.CurrentCell = grid.Rows[0].Cells["Time"];
            Click(editor, "Delete rows");
            Assert.Equal(new[] { second }, series);

            _host.Manager.Undo(false); // deletion
            Assert.Equal(2, series.Count);
            Assert.Same(second, series[1]);
            _host.Manager.Undo(false); // time of the second row
            _host.Manager.Undo(false); // second row
            _host.Manager.Undo(false); // pressure
            Assert.Equal(0, series.Single().Reservoir.Pressure);
            _host.Manager.Redo(false);
            Assert.Equal(200.0, grid.Rows[0].Cells["Pressure"].Value);
        }
    }
}
