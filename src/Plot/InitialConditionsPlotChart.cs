using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Themes;
using SPTToolBox;
using SPTToolBox.DataViewLayer;
using O4W.DataViewLayer;

namespace O4W.Plot
{
  public class InitialConditionsPlotChart : TChart
  {
    /// <summary>
    /// Fixes how many temperature, pressure and fluid lines exist per kind; every tubing index
    /// passed in must be below this value or the call is ignored.
    /// </summary>
    private const int MaximumNoOfTubings = 2;

    private readonly Color _casingTemperatureLineColor = Color.LawnGreen;
    private readonly Color _casingPressureLineColor = Color.SaddleBrown;
    private readonly Color _casingFluidLineColor = Color.OrangeRed;

    /// <summary>
    /// Each tubing colour list is indexed by tubing id modulo its length, so fewer colours than
    /// tubings makes colours repeat rather than fail.
    /// </summary>
    private readonly List<Color> _tubingTemperatureLineColors = new List<Color> { Color.Green, Color.LightGreen };
    private readonly List<Color> _tubingPressureLineColors = new List<Color> { Color.Orange, Color.DarkOrange };
    private readonly List<Color> _tubingFluidLineColors = new List<Color> { Color.Fuchsia, Color.HotPink };

    private readonly OriginalSurveyPlot _originalSurveyPlot = new OriginalSurveyPlot();
    private readonly LevelBandsPlot _levelBandsPlot = new LevelBandsPlot();

    private readonly Line _casingTemperatureLine = ChartHelper.CreateLine();
    private readonly Line _casingPressureLine = ChartHelper.CreateLine();
    private readonly Line _casingFluidLine = ChartHelper.CreateLine();

    private readonly List<Line> _tubingTemperatureLines = new List<Line>();
    private readonly List<Line> _tubingPressureLines = new List<Line>();
    private readonly List<Line> _tubingFluidLines = new List<Line>();

    /// <summary>
    /// Constructor.
    /// </summary>
    public InitialConditionsPlotChart()
    {
      // Placeholder palette used until Initialize runs; SetupFluidColorPalette then replaces it
      // with the theme's solid palette.
      DrillingFluidColorPalette = new[]
                                  {
                                    Color.Yellow,
                                    Color.Green,
                                    Color.Blue
                                  };
    }

    /// <summary>
    /// Initializes the plot and call initialize of it's children.
    /// </summary>
    public void Initialize()
    {
      // The theme is applied first so the aspect, legend and series settings after it are not
      // overwritten by the theme's defaults.
      new TeeChartTheme(Chart).Apply();

      // No z-ordering by default.
      Aspect.ApplyZOrder = false;

      // TeeChart has the ability to enhance the image by smoothening graphic object edges.
      // As this might be CPU and memory consuming, enable this feature only when needed.
      Aspect.SmoothingMode = SmoothingMode.HighQuality;
      Legend.Title.Pen.Visible = true;
      Legend.Visible = true;
      Legend.Alignment = LegendAlignments.Bottom;
      Legend.CheckBoxes = true;
      // Legend symbols are drawn as rectangles filled with the series colour instead of TeeChart's
      // own symbol, keeping fluid lines with per-point colours identifiable.
      Legend.Symbol.OnSymbolDraw += OnSymbolDraw;
      Legend.Symbol.DefaultPen = false;

      // The survey uses the bottom axis together with the fluid lines, while temperature and
      // pressure lines use the top axis.
      _originalSurveyPlot.Initialize(this, "Survey", HorizontalAxis.Bottom);
      _levelBandsPlot.Initialize(this);

      InitializeCasingTemperatureLine();
      InitializeCasingPressureLine();
      InitializeCasingFluidLine();

      InitializeTubingTemperatureLines();
      InitializeTubingPressureLines();
      InitializeTubingFluidLines();

      // Assigning the property to itself re-applies the current back colour after the theme,
      // legend and series setup above; removing it as a no-op may change the chart's background.
      BackColor = BackColor;

      TChartSupport.HandleCrashUnhide(this);
      TChartSupport.SetCommonProperties(this);

      // Must follow theme application because the palette is read from the theme applied at the
      // start of this method.
      SetupFluidColorPalette();
    }

    private void OnSymbolDraw(object sender, SymbolDrawEventArgs symbolDrawEventArgs)
    {
      var r = symbolDrawEventArgs.Rect;
      using (var symbolBrush = new SolidBrush(symbolDrawEventArgs.Series.Color))
      {
        Legend.Chart.Graphics3D.FillRectangle(symbolBrush, r.X, r.Y, r.Width, r.Height);
      }
    }

    /// <summary>
    /// Update x- and y-axis titles with name and unit.
    /// </summary>
    /// <param name="xAxisLabel">The label/name of wich will be shown on the x-axis.</param>
    /// <param name="yAxisLabel">The label/name of wich will be shown on the y-axis.</param>
    public void UpdateChartAxesTitle(string xAxisLabel, string yAxisLabel)
    {
      Axes.Left.Title.Caption = yAxisLabel;
      // The x title goes on the top axis, which carries the temperature and pressure lines; the
      // bottom axis is left to survey and fluid.
      Axes.Top.Title.Caption = xAxisLabel;
    }

    /// <summary>
    /// Update chart properties.
    /// </summary>
    /// <param name="useSteadyState">A boolean indicating whether the temperature/pressure setting has to be use.</param>
    /// <param name="drillingFluidEnabled">A boolean indicating whether the drilling fluid setting has to be use.</param>
    /// <param name="isDualTubingEnabled">A boolean indicating whether the tubing setting has to be use.</param>
    public void UpdateChartProperties(bool useSteadyState, bool drillingFluidEnabled, bool isDualTubingEnabled)
    {
      // Dual tubing gives two tubings, otherwise one; the clamp keeps the loops below within the
      // two lines per kind created at initialization.
      var tubingCount = isDualTubingEnabled ? 2 : 1;
      tubingCount = Math.Min(tubingCount, MaximumNoOfTubings);

      for (var tubingId = 0; tubingId < tubingCount; ++tubingId)
      {
        // In steady-state mode the temperature and pressure lines leave the legend; the fluid line
        // is listed only when not steady-state and drilling fluid is enabled.
        _tubingTemperatureLines[tubingId].ShowInLegend = _tubingPressureLines[tubingId].ShowInLegend = !useSteadyState;
        _tubingFluidLines[tubingId].ShowInLegend = (useSteadyState) ? false : drillingFluidEnabled;

        // A line taken out of the legend is also hidden, but one kept in the legend is never made
        // visible here, so its visibility stays as the legend checkbox left it.
        if (!_tubingTemperatureLines[tubingId].ShowInLegend)
        {
          _tubingTemperatureLines[tubingId].Visible = false;
        }
        if (!_tubingPressureLines[tubingId].ShowInLegend)
        {
          _tubingPressureLines[tubingId].Visible = false;
        }
        if (!_tubingFluidLines[tubingId].ShowInLegend)
        {
          _tubingFluidLines[tubingId].Visible = false;
        }
      }
      // Tubings beyond the active count are hidden and kept out of the legend in every mode, e.g.
      // the second tubing when dual tubing is off.
      for (var tubingId = tubingCount; tubingId < MaximumNoOfTubings; ++tubingId)
      {
        _tubingTemperatureLines[tubingId].Visible = _tubingPressureLines[tubingId].Visible =
         _tubingFluidLines[tubingId].Visible = false;

        _tubingTemperatureLines[tubingId].ShowInLegend = _tubingPressureLines[tubingId].ShowInLegend =
          _tubingFluidLines[tubingId].ShowInLegend = false;
      }

      _casingTemperatureLine.ShowInLegend = _casingPressureLine.ShowInLegend = !useSteadyState;
      _casingFluidLine.ShowInLegend = (useSteadyState) ? false : drillingFluidEnabled;

      if (!_casingTemperatureLine.ShowInLegend)
      {
        _casingTemperatureLine.Visible = false;
      }
      if (!_casingPressureLine.ShowInLegend)
      {
        _casingPressureLine.Visible = false;
      }
      if (!_casingFluidLine.ShowInLegend)
      {
        _casingFluidLine.Visible = false;
      }

      // Runs after the legend flags so the first tubing's titles carry " 1" exactly when a second
      // tubing can appear beside it.
      UpdateLinesTitleOfFirstTubing(isDualTubingEnabled);
    }

    /// <summary>
    /// Update the original survey line.
    /// </summary>
    /// <param name="lineData">The new line data.</param>
    public void UpdateOriginalSurveyLine(List<ChartDrawLineData> lineData)
    {
      _originalSurveyPlot.Update(lineData);
    }

    /// <summary>
    /// Update level bands plot.
    /// </summary>
    /// <param name="dataView">The data view containing information needed to be shown by the plot.</param>
    public void UpdateLevelBands(InitialConditionDataView dataView)
    {
      // Levels are converted to the client's length unit so the bands line up with depths shown in
      // the same unit as the curves.
      var token = O4WConversionToken.LengthUnitToken;
      var convertedSurfaceLevel = dataView.UnitHandler.ConvertToClient(token, dataView.DmlCase.SurfaceLevel);
      var convertedMeanSeaLevel = dataView.UnitHandler.ConvertToClient(token, dataView.DmlCase.MeanSeaLevel);
      var convertedSeaBedLevel = dataView.UnitHandler.ConvertToClient(token, dataView.DmlCase.SeaBedLevel);

      _levelBandsPlot.Update(dataView.DmlCase.Well.WellTopology.WellHeadType, convertedSurfaceLevel, convertedMeanSeaLevel,
        convertedSeaBedLevel);
    }

    /// <summary>
    /// Update a single point of the casing's temperature line's point on the chart.
    /// </summary>
    /// <param name="index">The index of the point to update.</param>
    /// <param name="items">The items to get the new information.</param>
    public void UpdateCasingTemperatureLinePoint(int index, IList<InitialConditionCasingDataViewItem> items)
    {
      // An index outside the item list is ignored silently rather than raising; the same guard
      // applies to the other point updates.
      if (index >= 0 && index < items.Count)
      {
        var x = items[index].Temperature;
        var y = items[index].Tvd;
        ChartHelper.UpdateLinePoint(_casingTemperatureLine, index, x, y);
      }
    }

    /// <summary>
    /// Update the casing's temperature line on the chart.
    /// </summary>
    /// <param name="items">The new items of the line.</param>
    public void UpdateCasingTemperatureLine(IList<InitialConditionCasingDataViewItem> items)
    {
      ChartHelper.UpdateLine(_casingTemperatureLine, items.Select(item =>
      {
        return new ChartDrawLineData(item.Temperature, item.Tvd);
      }).ToList());
    }

    /// <summary>
    /// Update a single point of the casing's pressure line's point on the chart.
    /// </summary>
    /// <param name="index">The index of the point to update.</param>
    /// <param name="items">The items to get the new information.</param>
    public void UpdateCasingPressureLinePoint(int index, IList<InitialConditionCasingDataViewItem> items)
    {
      if (index >= 0 && index < items.Count)
      {
        var x = items[index].Pressure;
        var y = items[index].Tvd;
        ChartHelper.UpdateLinePoint(_casingPressureLine, index, x, y);
      }
    }

    /// <summary>
    /// Update the casing's pressure line on the chart.
    /// </summary>
    /// <param name="items">The new items of the line.</param>
    public void UpdateCasingPressureLine(IList<InitialConditionCasingDataViewItem> items)
    {
      ChartHelper.UpdateLine(_casingPressureLine, items.Select(item =>
      {
        return new ChartDrawLineData(item.Pressure, item.Tvd);
      }).ToList());
    }

    /// <summary>
    /// Update a single point of the tubing's temperature line's point on the chart.
    /// </summary>
    /// <param name="idTubing">The id of the tubing to update the line point of.</param>
    /// <param name="idPoint">The index of the point to update.</param>
    /// <param name="items">The items to get the new information.</param>
    public void UpdateTubingTemperatureLinePoint(int idTubing, int idPoint, IList<InitialConditionTubingDataViewItem> items)
    {
      // An out-of-range tubing id returns without effect, so callers may pass ids for tubings that
      // are not currently shown.
      if (idTubing < 0 || idTubing >= MaximumNoOfTubings)
      {
        return;
      }

      var line = _tubingTemperatureLines[idTubing];

      if (idPoint >= 0 && idPoint < items.Count)
      {
        var x = items[idPoint].Temperature;
        var y = items[idPoint].Tvd;
        ChartHelper.UpdateLinePoint(line, idPoint, x, y);
      }
    }

    /// <summary>
    /// Update the tubing's temperature line on the chart.
    /// </summary>
    /// <param name="idTubing">The id of the tubing to update the line of.</param>
    /// <param name="items">The new items of the line.</param>
    public void UpdateTubingTemperatureLine(int idTubing, IList<InitialConditionTubingDataViewItem> items)
    {
      if (idTubing < 0 || idTubing >= MaximumNoOfTubings)
      {
        return;
      }

      ChartHelper.UpdateLine(_tubingTemperatureLines[idTubing], items.Select(item =>
      {
        return new ChartDrawLineData(item.Temperature, item.Tvd);
      }).ToList());
    }

    /// <summary>
    /// Update a single point of the tubing's pressure line's point on the chart.
    /// </summary>
    /// <param name="idTubing">The id of the tubing to update the line point of.</param>
    /// <param name="idPoint">The index of the point to update.</param>
    /// <param name="items">The items to get the new information.</param>
    public void UpdateTubingPressureLinePoint(int idTubing, int idPoint, IList<InitialConditionTubingDataViewItem> items)
    {
      if (idTubing < 0 || idTubing >= MaximumNoOfTubings)
      {
        return;
      }

      var line = _tubingPressureLines[idTubing];

      if (idPoint >= 0 && idPoint < items.Count)
      {
        var x = items[idPoint].Pressure;
        var y = items[idPoint].Tvd;
        ChartHelper.UpdateLinePoint(line, idPoint, x, y);
      }
    }

    /// <summary>
    /// Update the tubing's pressure line on the chart.
    /// </summary>
    /// <param name="idTubing">The id of the tubing to update the line of.</param>
    /// <param name="items">The new items of the line.</param>
    public void UpdateTubingPressureLine(int idTubing, IList<InitialConditionTubingDataViewItem> items)
    {
      if (idTubing < 0 || idTubing >= MaximumNoOfTubings)
      {
        return;
      }

      ChartHelper.UpdateLine(_tubingPressureLines[idTubing], items.Select(item =>
      {
        return new ChartDrawLineData(item.Pressure, item.Tvd);
      }).ToList());
    }

    /// <summary>
    /// Update a tubing's fluid line on the chart.
    /// </summary>
    /// <param name="idTubing">The id of the tubing to update.</param>
    /// <param name="lineData">The new line data.</param>
    /// <param name="initialConditionTubingItems">The tubing's initial condition tubing dataview items.</param>
    public void UpdateTubingFluidLine(int idTubing, IList<ChartDrawDrillingfluidLineData> lineData, UndoBindingList<InitialConditionTubingDataViewItem> initialConditionTubingItems)
    {
      if (idTubing < 0 || idTubing >= MaximumNoOfTubings)
      {
        return;
      }

      var line = _tubingFluidLines[idTubing];

      ChartHelper.UpdateLine(line, lineData);

      // A single colour is used only when the line has points and every tubing item has the same
      // drilling-fluid colour; an empty item list, mixed colours or no points all fall through to
      // white.
      if (lineData.Any() &&
          SingleLineColor(initialConditionTubingItems.Select(item => item.DrillingFluidColor).ToList()))
      {
        line.Color = lineData.First().DrawColor;
      }
      else
      {
        line.Color = Color.White;
      }
    }

    /// <summary>
    /// Update the casing's fluid.
    /// </summary>
    /// <param name="lineData">The new line data.</param>
    /// <param name="initialConditionCasingItems">The casing's initial condition casing dataview items.</param>
    public void UpdateCasingFluidLine(IList<ChartDrawDrillingfluidLineData> lineData,
      UndoBindingList<InitialConditionCasingDataViewItem> initialConditionCasingItems)
    {
      ChartHelper.UpdateLine(_casingFluidLine, lineData);

      // Same rule as for the tubings: a uniform fluid colour across all casing items and at least
      // one point gives the line that colour, otherwise it is set to white.
      if (lineData.Any() &&
          SingleLineColor(initialConditionCasingItems.Select(item => item.DrillingFluidColor).ToList()))
      {
        _casingFluidLine.Color = lineData.First().DrawColor;
      }
      else
      {
        _casingFluidLine.Color = Color.White;
      }
    }

    /// <summary>
    /// Check whether the specified list of colors represents a single line, which means all colors are the same in the list.
    /// </summary>
    /// <param name="colorList">The list of colors to check.</param>
    /// <returns>A boolean indicating whether the colorlist is containing multiple (different) colors or not.</returns>
    private bool SingleLineColor(List<Color> colorList)
    {
      if (!colorList.Any())
      {
        return false;
      }

      // True when no colour differs from the first, so a list of one always counts as a single
      // colour, while an empty list is rejected above because First would throw.
      return !colorList.Any(c => c != colorList.First());
    }

    /// <summary>
    /// Define colors used for different fluids.
    /// </summary>
    public Color[] DrillingFluidColorPalette { get; private set; }

    /// <summary>
    /// Setup palette of colors for individually colored fluids.
    /// </summary>
    private void SetupFluidColorPalette()
    {
      DrillingFluidColorPalette = Theme.SolidPalette;
    }

    /// <summary>
    /// Update the tubing title of the first tubing (1) line update.
    /// <para>Add " 1" to the end of the tubing title if the default title is used.</para>
    /// <para>Removes " 1" from the end of the tubing title if there is only one tubing.</para>
    /// </summary>
    /// <param name="isDualTubingEnabled">A boolean indicating whether dual tubing is enabled.</param>
    private void UpdateLinesTitleOfFirstTubing(bool isDualTubingEnabled)
    {
      var titleAppendix = " 1";
      var linesToAlter = new []
      {
        _tubingTemperatureLines[0],
        _tubingPressureLines[0],
        _tubingFluidLines[0]
      };

      foreach (var line in linesToAlter)
      {
        // The suffix is tested on the current title so repeated calls neither add " 1" twice nor
        // strip it from a title that lacks it, e.g. "Temperature Tubing 1" becomes "Temperature
        // Tubing" for a single tubing.
        var hasAppendix = line.Title.EndsWith(titleAppendix);
        var mustHaveAppendix = isDualTubingEnabled;

        if (hasAppendix && !mustHaveAppendix)
        {
          line.Title = line.Title.Remove(line.Title.Length - titleAppendix.Length);
        }
        else if (!hasAppendix && mustHaveAppendix)
        {
          line.Title += titleAppendix;
        }
      }
    }

    #region Chart initialization

    /// <summary>
    /// Initializes the casing temperature line on the chart.
    /// </summary>
    private void InitializeCasingTemperatureLine()
    {
      _casingTemperatureLine.HorizAxis = HorizontalAxis.Top;
      _casingTemperatureLine.Color = _casingTemperatureLineColor;
      _casingTemperatureLine.Title = "Temperature Casing";
      _casingTemperatureLine.Visible = false;
      Series.Add(_casingTemperatureLine);
    }

    /// <summary>
    /// Initializes the casing pressure line on the chart.
    /// </summary>
    private void InitializeCasingPressureLine()
    {
      _casingPressureLine.HorizAxis = HorizontalAxis.Top;
      _casingPressureLine.Color = _casingPressureLineColor;
      _casingPressureLine.Title = "Pressure Casing";
      _casingPressureLine.Visible = false;
      Series.Add(_casingPressureLine);
    }

    /// <summary>
    /// Initializes the casing fluid line on the chart.
    /// </summary>
    private void InitializeCasingFluidLine()
    {
      _casingFluidLine.Brush.Color = Color.FromArgb(179, 8, 14);
      _casingFluidLine.Brush.Solid = false;
      _casingFluidLine.LinePen.Color = Color.FromArgb(107, 5, 8);
      _casingFluidLine.Marks.Brush.Visible = false;
      _casingFluidLine.Marks.Pen.Transparency = 50;
      _casingFluidLine.Marks.Pen.Width = 10;
      _casingFluidLine.OutLine.EndCap = LineCap.Flat;
      _casingFluidLine.OutLine.Transparency = 80;
      _casingFluidLine.Pointer.Brush.Color = Color.White;
      _casingFluidLine.Pointer.Style = PointerStyles.Rectangle;
      _casingFluidLine.LinePen.Width = 14;
      _casingFluidLine.LinePen.Transparency = 25;
      // ColorEach and ColorEachLine let each segment take its own colour from the line data so
      // fluid intervals can show different fluids along depth.
      _casingFluidLine.ColorEach = true;
      _casingFluidLine.ColorEachLine = true;
      _casingFluidLine.LinePen.EndCap = LineCap.Flat;

      _casingFluidLine.Color = _casingFluidLineColor;
      _casingFluidLine.Title = "Drilling Fluid Casing";
      _casingFluidLine.HorizAxis = HorizontalAxis.Bottom;
      _casingFluidLine.Visible = false;
      Series.Add(_casingFluidLine);
    }

    /// <summary>
    /// Initializes the tubing temperature lines on the chart.
    /// </summary>
    private void InitializeTubingTemperatureLines()
    {
      // Clearing first keeps the list at exactly MaximumNoOfTubings entries; the lines already
      // added to Series are not removed here, so repeated initialization adds more series.
      _tubingTemperatureLines.Clear();

      var numberOfLines = _tubingTemperatureLineColors.Count;

      for (var tubingId = 0; tubingId < MaximumNoOfTubings; ++tubingId)
      {
        var line = ChartHelper.CreateLine();
        line.HorizAxis = HorizontalAxis.Top;
        line.Color = _tubingTemperatureLineColors[tubingId % numberOfLines];
        line.Title = string.Format("Temperature Tubing {0}", tubingId + 1);
        _tubingTemperatureLines.Add(line);
        Series.Add(line);
      }
    }

    /// <summary>
    /// Initializes the tubing pressure lines on the chart.
    /// </summary>
    private void InitializeTubingPressureLines()
    {
      _tubingPressureLines.Clear();

      var numberOfLines = _tubingPressureLineColors.Count;

      for (var tubingId = 0; tubingId < MaximumNoOfTubings; ++tubingId)
      {
        var line = ChartHelper.CreateLine();
        line.HorizAxis = HorizontalAxis.Top;
        line.Color = _tubingPressureLineColors[tubingId % numberOfLines];
        line.Title = string.Format("Pressure Tubing {0}", tubingId + 1);
        _tubingPressureLines.Add(line);
        Series.Add(line);
      }
    }
    
    /// <summary>
    /// Initializes the tubing fluid lines on the chart.
    /// </summary>
    private void InitializeTubingFluidLines()
    {
      _tubingFluidLines.Clear();

      var numberOfLines = _tubingFluidLineColors.Count;

      for (var tubingId = 0; tubingId < MaximumNoOfTubings; ++tubingId)
      {
        var line = ChartHelper.CreateLine();
        // Styling comes first; axis, colour and title are set afterwards so the per-tubing values
        // are what remains.
        InitializeTubingFluidLine(line);
        line.HorizAxis = HorizontalAxis.Bottom;
        line.Color = _tubingFluidLineColors[tubingId % numberOfLines];
        line.Title = string.Format("Drilling Fluid Tubing {0}", tubingId + 1);
        _tubingFluidLines.Add(line);
        Series.Add(line);
      }
    }

    /// <summary>
    /// Initializes the tubing fluid line on the chart.
    /// </summary>
    private static void InitializeTubingFluidLine(Line tubingFluidLine)
    {
      tubingFluidLine.Brush.Color = Color.FromArgb(242, 192, 93);
      tubingFluidLine.Brush.Solid = false;
      tubingFluidLine.Brush.Style = HatchStyle.Percent05;
      tubingFluidLine.Marks.Pen.Transparency = 50;
      tubingFluidLine.Marks.Pen.Width = 10;
      tubingFluidLine.Pointer.Brush.Color = Color.White;
      tubingFluidLine.Pointer.Style = PointerStyles.Rectangle;
      tubingFluidLine.LinePen.Color = Color.FromArgb(145, 115, 56);
      tubingFluidLine.LinePen.Width = 6;
      tubingFluidLine.LinePen.Transparency = 10;
      tubingFluidLine.LinePen.EndCap = LineCap.Flat;
      tubingFluidLine.ColorEach = true;
      tubingFluidLine.ColorEachLine = true;
      tubingFluidLine.Visible = false;
    }

    #endregion
  }
}
