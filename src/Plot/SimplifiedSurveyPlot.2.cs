/*
 * Draws a reduced well trajectory as one line series on a chart. Initialize must run before
 * Update, because it stores the chart and adds the series. Update builds the reduced survey only
 * when it is requested and useful, and plots horizontal distance against TVD in client units. The
 * legend shows only when there are points.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Dml;
using O4W.DataViewLayer;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using UnitConversion;

namespace O4W.Plot
{
	public class SimplifiedSurveyPlot
	{
		private TChart _tChart;

		public SimplifiedSurveyPlot()
		{
			Line = ChartHelper.CreateLine();
		}

		public void Initialize(TChart tChart)
		{
			_tChart = tChart;

			Line.Brush.Color = Color.FromArgb(243, 156, 53);
			Line.Color = Line.Brush.Color;
			Line.LinePen.Color = Color.FromArgb(146, 94, 32);
			Line.Pointer.HorizSize = 3;
			Line.Pointer.Style = PointerStyles.Diamond;
			Line.Pointer.VertSize = 3;
			Line.Pointer.Visible = true;
			Line.Title = "Simplified trajectory";

			_tChart.Series.Add(Line);
		}

		public Line Line { get; private set; }

		public void Update(bool simplified, Case dmlCase, IUnitHandler unitHandler)
		{
			IList<SurveySection> simplifiedSurvey = new List<SurveySection>();
			if (simplified)
			{
				int numberOfSurveyPoints = (int) dmlCase.Operation.MaxSurveyPoints;
				// Simplifies only when the limit is at least 2 and below the relevant point count.
				// For example, a limit of 10 against 50 points simplifies, while a limit of 50 or
				// 1 leaves the list empty.
				if (numberOfSurveyPoints < dmlCase.Well.Survey.GetNumberOfRelevantSurveyPoints() && numberOfSurveyPoints > 1)
				{
					simplifiedSurvey = dmlCase.Well.Survey.GetSimplifiedSurvey((uint) numberOfSurveyPoints);
					// The simplified sections are put into a new Survey so CalculateXYZ can run
					// over the reduced set before it is plotted.
					Survey simplifiedWellSurvey = new Survey();
                    foreach (SurveySection section in simplifiedSurvey)
                    {
                        simplifiedWellSurvey.SurveySection.Add(section);
                    }
					simplifiedWellSurvey.CalculateXYZ(0);
					simplifiedSurvey = simplifiedWellSurvey.SurveySection;
				}
			}

			bool showLegend = false;
			List<ChartDrawLineData> lineData = new List<ChartDrawLineData>();
			if (simplified)
			{
				showLegend = simplifiedSurvey.Count > 0;
				if (showLegend)
				{
					// x is horizontal distance in horizontal-distance units, and y is TVD in
					// length units.
					lineData.AddRange(simplifiedSurvey.Select(section => new
					{
						section,
						y = unitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, section.Tvd)
					}).Select(c => new
					{
						c, 
						x = unitHandler.ConvertToClient(O4WConversionToken.HorizontalDistanceUnitToken,  c.section.HorizontalDistance)
					}).Select(c => new ChartDrawLineData(c.x, c.c.y)));
				}
				Line.Title = "Simplified well trajectory";
			}

			// When not simplified, or when no sections were produced, the line receives an empty
			// list and the legend stays hidden.
			ChartHelper.UpdateLine(Line, lineData);
			_tChart.Legend.Visible = showLegend;
		}
	}
}
