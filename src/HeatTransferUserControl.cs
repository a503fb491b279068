using System.Windows.Forms;
using O4W.DataViewLayer;
using O4W.Plot;
using UnitConversion;

namespace O4W
{
    /// <summary>
    /// Shows the current case's ambient temperature and air and water velocities against depth,
    /// with the survey and the level bands.
    /// </summary>
    internal class HeatTransferUserControl : UserControl, IO4WControl
    {
        private readonly Manager _manager;
        private readonly HeatTransferPlotChart _chart;

        public HeatTransferUserControl(Manager manager)
        {
            _manager = manager;
            _chart = new HeatTransferPlotChart { Dock = DockStyle.Fill };
            _chart.Axes.Left.Inverted = true;
            _chart.Initialize();
            Controls.Add(_chart);
            _manager.ProjectChanged += (sender, e) => UpdateChart();
            _manager.UnitHandler.ClientUnitChanged += OnClientUnitChanged;
        }

        internal HeatTransferDataView DataView { get; private set; }

        private void OnClientUnitChanged(IVarUnitManager sender, VarUnitChangedEventArgs e)
        {
            UpdateChart();
        }

        private void UpdateChart()
        {
            DataView = new HeatTransferDataView(_manager.Case, _manager.UnitHandler);
            _chart.UpdateAxisLabel(DataView);
            _chart.UpdateOriginalSurveyLine(DataView.SurveyPlotData);
            _chart.UpdateAmbientTemperatureLine(DataView.AmbientTemperatureItems);
            _chart.UpdateAirVelocityLine(DataView);
            _chart.UpdateWaterVelocityLine(DataView);
            _chart.UpdateLevelBands(DataView);
            _chart.Invalidate();
        }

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
