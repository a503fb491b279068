using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using O4W.DataViewLayer;
using O4W.Plot;
using UnitConversion;

namespace O4W
{
    /// <summary>
    /// Shows the well path of the current case against true vertical depth: the complete survey
    /// and, when the case limits the survey points, the simplified one, over the level bands.
    /// </summary>
    internal class SurveyUserControl : UserControl, IO4WControl
    {
        private readonly Manager _manager;
        private readonly GeometryPlotChart _chart;

        public SurveyUserControl(Manager manager)
        {
            _manager = manager;
            _chart = new GeometryPlotChart { Dock = DockStyle.Fill };
            _chart.Axes.Left.Inverted = true;
            _chart.Initialize();
            Controls.Add(_chart);
            _manager.ProjectChanged += (sender, e) => UpdateChart();
            _manager.UnitHandler.ClientUnitChanged += OnClientUnitChanged;
        }

        private void OnClientUnitChanged(IVarUnitManager sender, VarUnitChangedEventArgs e)
        {
            UpdateChart();
        }

        private void UpdateChart()
        {
            var dmlCase = _manager.Case;
            var units = _manager.UnitHandler;
            var length = units.GetSelectedUnit(O4WConversionToken.LengthUnitToken);
            _chart.Axes.Left.Title.Caption = "Tvd [" + length + "]";
            _chart.Axes.Bottom.Title.Caption = "Horizontal distance [" + units.GetSelectedUnit(O4WConversionToken.HorizontalDistanceUnitToken) + "]";
            IList<IGeometryPlotItem> items = dmlCase.Well.Survey.SurveySection
                .Select(section => (IGeometryPlotItem)new GeometryPlotItem(section, units)).ToList();
            _chart.UpdateOriginalSurveyLine(null, items);
            _chart.UpdateSimplifiedSurveyLine(true, dmlCase, units);
            _chart.UpdateLevelBands(dmlCase.Well.WellTopology.WellHeadType,
                units.ConvertToClient(O4WConversionToken.LengthUnitToken, dmlCase.SurfaceLevel),
                units.ConvertToClient(O4WConversionToken.LengthUnitToken, dmlCase.MeanSeaLevel),
                units.ConvertToClient(O4WConversionToken.LengthUnitToken, dmlCase.SeaBedLevel));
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
