/*
 * Draws equipment markers on a TeeChart strip and shows hover tooltips for discretized equipment.
 * Initialize must run first: it styles and adds three point series, hooks mouse movement and a
 * marks tooltip, and creates an empty data list. DrawAllEquipment fills a pair of triangle series
 * with one marker on each side of every typed item's depth. DrawDiscretizedEquipments clears those
 * series and plots a separate point set. On hover, the mouse handler records the point under the
 * cursor, then the tooltip text handler gathers every stored entry sharing that point's X and
 * joins their tooltip texts.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using O4W.DataViewLayer;
using O4W.ViewModel;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;

namespace O4W.Plot
{
    /// <summary>
    /// This sets up the equipment plot area on the bottom
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EquipmentsPlot
    {
        /// <summary>
        /// Paired marker series: _pointsUp holds the down-triangle at depth minus the chart's
        /// symbol delta and _pointsDown the up-triangle at depth plus it, one of each per drawn
        /// item.
        /// </summary>
        readonly Points _pointsUp = new Points();
        readonly Points _pointsDown = new Points();
        EquipmentPlotChart _equipmentPlotChart;
        Points _discretizedEquipmentPoints;

        /// <summary>
        /// Entries from the last DrawDiscretizedEquipments call, kept with their original Y; hover
        /// lookups search this list, not the series.
        /// </summary>
        List<PlotData2D> _discretizedEquipmentData;
        MarksTip _tooltipEquipment;
        /// <summary>
        /// Hit state from the mouse handler: _index is the last hit index (-1 for a miss) and
        /// _mouseSelectedSeriesXyPoint the hit point, which is cleared after each tooltip text
        /// request.
        /// </summary>
        SeriesXYPoint _mouseSelectedSeriesXyPoint;
        int _index;

        public void Initialize(EquipmentPlotChart equipmentPlotChart)
        {
            _equipmentPlotChart = equipmentPlotChart;

            // Both marker series use the top horizontal axis and per-point colours (ColorEach), so
            // each item's own Color is shown; callouts are hidden.
            _pointsUp.Color = Color.Red;
            _pointsUp.ColorEach = true;
            _pointsUp.HorizAxis = HorizontalAxis.Top;
            _pointsUp.LinePen.Color = Color.FromArgb(153, 153, 0);
            _pointsUp.Marks.Callout.ArrowHead = ArrowHeadStyles.None;
            _pointsUp.Marks.Callout.ArrowHeadSize = 8;
            _pointsUp.Marks.Callout.Brush.Color = Color.Black;
            _pointsUp.Marks.Callout.Distance = 0;
            _pointsUp.Marks.Callout.Draw3D = false;
            _pointsUp.Marks.Callout.Length = 0;
            _pointsUp.Marks.Callout.Style = PointerStyles.Rectangle;
            _pointsUp.Marks.Callout.Visible = false;
            _pointsUp.Marks.Symbol.Pen.Visible = false;
            _pointsUp.Pointer.Brush.Color = Color.Red;
            _pointsUp.Pointer.Brush.ForegroundColor = Color.Empty;
            _pointsUp.Pointer.Pen.Color = Color.FromArgb(153, 153, 0);
            _pointsUp.Pointer.Style = PointerStyles.DownTriangle;
            _pointsUp.ShowInLegend = false;
            _pointsUp.XValues.DataMember = "X";
            // Order None keeps points in insertion order instead of sorting them by X.
            _pointsUp.XValues.Order = ValueListOrder.None;
            _pointsUp.YValues.DataMember = "Y";

            _pointsDown.Color = Color.Green;
            _pointsDown.ColorEach = true;
            _pointsDown.HorizAxis = HorizontalAxis.Top;
            _pointsDown.LinePen.Color = Color.FromArgb(153, 153, 0);
            _pointsDown.Marks.Callout.ArrowHead = ArrowHeadStyles.None;
            _pointsDown.Marks.Callout.ArrowHeadSize = 8;
            _pointsDown.Marks.Callout.Brush.Color = Color.Black;
            _pointsDown.Marks.Callout.Distance = 0;
            _pointsDown.Marks.Callout.Draw3D = false;
            _pointsDown.Marks.Callout.Length = 0;
            _pointsDown.Marks.Callout.Style = PointerStyles.Rectangle;
            _pointsDown.Marks.Callout.Visible = false;
            _pointsDown.Pointer.Brush.Color = Color.Green;
            _pointsDown.Pointer.Brush.ForegroundColor = Color.Empty;
            _pointsDown.Pointer.Pen.Color = Color.FromArgb(153, 153, 0);
            _pointsDown.Pointer.Style = PointerStyles.Triangle;
            _pointsDown.ShowInLegend = false;
            _pointsDown.XValues.DataMember = "X";
            _pointsDown.XValues.Order = ValueListOrder.None;
            _pointsDown.YValues.DataMember = "Y";

            // Only this series is bound to the tooltip and hit-tested on mouse move, so hovering
            // the triangle pairs shows no tooltip.
            _discretizedEquipmentPoints = new Points
                                              {
                                                  Color = Color.Red,
                                                  Pointer = {Style = PointerStyles.DownTriangle, HorizSize = 6, VertSize = 6, Visible = true},
                                                  ShowInLegend = false,
                                                  Marks = {Visible = false, ArrowLength = 10, Style = MarksStyles.XY}
                                              };

            _equipmentPlotChart.Series.Add(_pointsUp);
            _equipmentPlotChart.Series.Add(_pointsDown);
            _equipmentPlotChart.Series.Add(_discretizedEquipmentPoints);

            _tooltipEquipment = new MarksTip(_equipmentPlotChart.Chart);
            // The mouse handler has to run before the tooltip asks for text, because GetText reads
            // the point it stores.
            _equipmentPlotChart.MouseMove += TeeChartMouseMove;
            _tooltipEquipment.Series = _discretizedEquipmentPoints;
            _tooltipEquipment.Style = MarksStyles.XY;
            _tooltipEquipment.GetText += TooltipEquipmentGetText;

            // Starts empty, so a hover before any discretized data is drawn finds nothing.
            _discretizedEquipmentData = new List<PlotData2D>();
        }

        internal void DrawAllEquipment(IEnumerable<EquipmentDataViewItem> equipmentItems)
        {
            // All three series are cleared, so discretized points from an earlier call are removed
            // too.
            _pointsUp.Clear();
            _pointsDown.Clear();
            _discretizedEquipmentPoints.Clear();
            var count = 0;

            foreach (var item in equipmentItems)
            {
                // Items without an equipment type are skipped and get no markers.
                if (item.EquipmentType == null)
                {
                    continue;
                }

                count = DrawOneEquipment(count, item);
            }
        }

        private int DrawOneEquipment(int count, EquipmentDataViewItem item)
        {
            // A null item returns -1, which becomes the running count passed in for the next item.
            if (null == item)
            {
                return -1;
            }

            var tvd = item.Tvd;
            var xPosition = item.HorizontalDistance;
            // Example: Tvd 1500 and delta 20 give markers at (x, 1480) and (x, 1520), both in the
            // item's colour.
            var equipmentSymbolDelta = _equipmentPlotChart.EquipmentSymbolDelta;
            _pointsUp.Add(xPosition, tvd - equipmentSymbolDelta, item.Color);
            _pointsDown.Add(xPosition, tvd + equipmentSymbolDelta, item.Color);
            count++;
            return count;
        }

        internal void DrawDiscretizedEquipments(List<PlotData2D> dicretizedEquipmentData)
        {
            _pointsUp.Clear();
            _pointsDown.Clear();
            _discretizedEquipmentPoints.Clear();
            // The list is held by reference, so the hover lookup reads it as it stands at hover
            // time.
            _discretizedEquipmentData = dicretizedEquipmentData;
            if (null == _discretizedEquipmentPoints)
            {
                return;
            }

            foreach (var plotData in _discretizedEquipmentData)
            {
                // Y is negated for display, e.g. Y 1200 is plotted at -1200; lookups match on X
                // only, so the stored list keeps its original sign.
                _discretizedEquipmentPoints.Add(plotData.X, plotData.Y*-1);
            }
        }

        void TooltipEquipmentGetText(MarksTip sender, MarksTipGetTextEventArgs e)
        {
            // Example: three stored entries at the hovered X give three tooltip lines, joined by
            // newlines with no trailing one.
            var plotData = GetPlotData2DWhereMousePoints();
            if (plotData.Count > 0)
            {
                var toolTipText = string.Empty;
                foreach (var equipmentData in plotData)
                {
                    if (toolTipText.Length > 0)
                    {
                        toolTipText += System.Environment.NewLine;
                    }

                    toolTipText += equipmentData.TooltipText;
                }

                e.Text = toolTipText;
            }
            else
            {
                // No match yields empty text.
                e.Text = string.Empty;
            }

            // Clearing the selection means the next request finds nothing until another mouse move
            // hits a point.
            _mouseSelectedSeriesXyPoint = null;
        }

        List<PlotData2D> GetPlotData2DWhereMousePoints()
        {
            // -1 means the last mouse move hit no discretized point.
            if (_index == -1)
            {
                _mouseSelectedSeriesXyPoint = null;
                return new List<PlotData2D>();
            }

            var equipments = null != _mouseSelectedSeriesXyPoint ? PlotData2DUtilities.FindPlotData2DFromXy(_discretizedEquipmentData, _mouseSelectedSeriesXyPoint.X, _mouseSelectedSeriesXyPoint.Y)
                                                 : new List<PlotData2D>();

            return equipments;
        }

        void TeeChartMouseMove(object sender, MouseEventArgs e)
        {
            var chart = sender as TChart;
            if (null != chart)
            {
                // Clicked returns the index of the point under the cursor or -1; a miss updates
                // _index but leaves the earlier selected point in place, and the -1 check in the
                // lookup covers that.
                _index = _discretizedEquipmentPoints.Clicked(e.X, e.Y);
                if (_index > -1)
                {
                    _mouseSelectedSeriesXyPoint = _discretizedEquipmentPoints[_index];
                }
            }
        }

        public void ClearDiscretizedEquipment()
        {
            // Only the discretized series is emptied; the triangle markers and the stored data
            // list are left as they are.
            _discretizedEquipmentPoints.Clear();
        }
    }

    public static class PlotData2DUtilities
    {
        /// <summary>
        /// Returns every entry whose X, rounded to four decimals, lies within 0.001 of x rounded
        /// likewise; y only serves the -1 check. Example: x 10.0004 matches an entry at X 10.0012
        /// (difference 0.0008).
        /// </summary>
        public static List<PlotData2D> FindPlotData2DFromXy(List<PlotData2D> equipmentData, double x, double y)
        {
            var plotData2DList = new List<PlotData2D>();

            // Either coordinate exactly -1 returns an empty list.
            if (x.Equals(-1) || y.Equals(-1))
            {
                return plotData2DList;
            }

            plotData2DList.AddRange(equipmentData.Where(data2D => { return System.Math.Abs(System.Math.Round(x, 4) - System.Math.Round(data2D.X, 4)) <= 0.001; }));
            
            return plotData2DList;
        }

        /// <summary>
        /// Parses mark text of the form "x y", e.g. "12.5 -300", and returns the entries found at
        /// that X.
        /// </summary>
        public static List<PlotData2D> GetPlotData2DFromEquipmentPlotDataForGivenXy(string markText, List<PlotData2D> equipmentPlotData)
        {
            if (equipmentPlotData.Count == 0)
            {
                return new List<PlotData2D>();
            }

            var markTextArray = markText.Split(' ');
            // Any other part count, such as from a double space, returns an empty list; a part
            // that fails to parse becomes 0.
            if (markTextArray.Count() == 2)
            {
                double.TryParse(markTextArray[0], out double x);
                double.TryParse(markTextArray[1], out double y);


                var plotDatas = FindPlotData2DFromXy(equipmentPlotData, x, y);
                return plotDatas;
            }
            return new List<PlotData2D>();
        }

    }
}
