/*
 * Wraps one line series for a velocity chart. Initialize sets the colour and title and adds the
 * series to the chart. Update replaces all points, and UpdatePoint changes one point by index.
 */
using System.Collections.Generic;
using System.Drawing;
using O4W.DataViewLayer;
using Steema.TeeChart;
using Steema.TeeChart.Styles;

namespace O4W.Plot
{
	public class VelocityPlot
	{
		private TChart _tChart;

		public VelocityPlot()
		{
			Line = ChartHelper.CreateLine();
		}

		public void Initialize(TChart tChart, Color color, string title)
		{
			_tChart = tChart;

			// The pen and the series share the given colour.
			Line.LinePen.Color = Line.Color = color;
			Line.Title = title;
			_tChart.Series.Add(Line);
		}

		public Line Line { get; private set; }

		public void UpdatePoint(int index, double x, double y)
		{
			ChartHelper.UpdateLinePoint(Line, index, x, y);
		}

		public void Update(List<ChartDrawLineData> lineData)
		{
			ChartHelper.UpdateLine(Line, lineData);
		}
	}
}
