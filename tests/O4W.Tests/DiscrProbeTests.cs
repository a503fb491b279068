using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;
namespace O4W.Tests
{
    public class DiscrProbeTests
    {
        private readonly ITestOutputHelper _out;
        public DiscrProbeTests(ITestOutputHelper o) { _out = o; }
        [Fact]
        public void Probe()
        {
            using (var host = new TestHost())
            using (var form = new Form { Width = 1400, Height = 900 })
            {
                host.Manager.PluginUI.Dock = DockStyle.Fill;
                form.Controls.Add(host.Manager.PluginUI);
                form.Show();
                var page = host.Manager.ControlHandler.TabControlContainer.TabControl.TabPages.Cast<TabPage>()
                    .SelectMany(p => p.Controls.Cast<Control>()).OfType<DiscretizationUserControl>().Single();
                host.Manager.ControlHandler.TabControlContainer.TabControl.SelectedTab = (TabPage)page.Parent;
                Application.DoEvents();
                var grid = (DataGridView)typeof(DiscretizationUserControl).GetField("discretizationParamsDataGridView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                var bs = (BindingSource)grid.DataSource;
                _out.WriteLine("rows " + grid.Rows.Count + " bs " + bs.Count + " ds " + bs.DataSource + " dm " + bs.DataMember + " cur " + bs.Current);
                foreach (DataGridViewColumn c in grid.Columns) _out.WriteLine(c.DataPropertyName + " = " + grid.Rows[0].Cells[c.Index].Value + " fmt " + grid.Rows[0].Cells[c.Index].FormattedValue);
                host.Manager.Case.Well.Equipment.ProductionEquipment.Add(new Dml.SourceInflow { Name = "Far", Depth = 1997.7 });
                Button B(string n) => (Button)typeof(DiscretizationUserControl).GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                _out.WriteLine("before preview " + B("buttonPreview").Enabled + " warn " + B("buttonWarnings").Enabled + " bindings " + B("buttonPreview").DataBindings.Count + " isbinding " + B("buttonPreview").DataBindings[0].IsBinding);
                page.Preview(false);
                Application.DoEvents();
                _out.WriteLine("after preview " + B("buttonPreview").Enabled + " warn " + B("buttonWarnings").Enabled);
            }
        }
    }
}
