using System.Windows.Forms;

namespace O4W
{
    /// <summary>
    /// A page that shows one chart of the current case and no editor: the chart is drawn again
    /// on every project and client unit change.
    /// </summary>
    internal abstract class ChartPageUserControl : UserControl, IO4WControl
    {
        protected ChartPageUserControl(Manager manager, Control chart)
        {
            Manager = manager;
            chart.Dock = DockStyle.Fill;
            Controls.Add(chart);
            manager.ProjectChanged += (sender, e) => UpdateChart();
            manager.UnitHandler.ClientUnitChanged += (sender, e) => UpdateChart();
        }

        protected Manager Manager { get; private set; }

        protected abstract void UpdateChart();

        public bool CanUndo()
        {
            return false;
        }

        public bool CanRedo()
        {
            return false;
        }

        public void Undo()
        {
        }

        public void Redo()
        {
        }
    }
}
