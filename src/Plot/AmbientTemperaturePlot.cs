using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using O4W.DataViewLayer;

namespace O4W.Plot
{
  /// <summary>
  /// Draws ambient temperature against true vertical depth as a single red line; Initialize must
  /// run before updates so the line belongs to a chart.
  /// </summary>
  public class AmbientTemperaturePlot
  {
    private TChart _tChart;

    public AmbientTemperaturePlot()
    {
      Line = ChartHelper.CreateLine();
    }

    /// <summary>
    /// Initializes the plot.
    /// </summary>
    /// <param name="tChart">The TChart to initialize.</param>
    public void Initialize(TChart tChart)
    {
      _tChart = tChart;

      // Pen and series colour are both set so the drawn line and its legend entry match.
      Line.LinePen.Color = Line.Color = Color.Red;
      Line.Title = "Ambient Temperature";
      _tChart.Series.Add(Line);
    }

    /// <summary>
    /// Get the line.
    /// </summary>
    public Line Line { get; private set; }

    /// <summary>
    /// Update a single point on the plot.
    /// </summary>
    /// <param name="index">The index of the point, within the line, to update.</param>
    /// <param name="x">The new x-coordinate.</param>
    /// <param name="y">The new y-coordinate.</param>
    public void UpdatePoint(int index, double x, double y)
    {
      ChartHelper.UpdateLinePoint(Line, index, x, y);
    }

    /// <summary>
    /// Update the whole draw line.
    /// </summary>
    /// <param name="items">The items to update the line with.</param>
    public void Update(Collection<AmbientTemperatureDataViewItem> items)
    {
      var lineData = items.Select(item =>
      {
        // Temperature is the x value and depth the y value, matching the depth-down layout of the
        // other profile lines.
        return new ChartDrawLineData(item.Tambient, item.Tvd);
      }).ToList();

      ChartHelper.UpdateLine(Line, lineData);
    }
  }
}
