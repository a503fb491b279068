/*
 * Shared helpers for TeeChart line series: creating a line with common defaults, filling or
 * editing its points, and exporting the chart as an image. The fill methods wrap their changes in
 * BeginUpdate/EndUpdate and replace a NaN coordinate with the previous point's value, or 0.0 for
 * the first point. The export methods switch the chart and legend backgrounds to white for the
 * capture and then put the earlier colors back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using O4W.DataViewLayer;
using Steema.TeeChart;
using Steema.TeeChart.Export;
using Steema.TeeChart.Styles;

namespace O4W.Plot
{
    public static class ChartHelper
    {
        /// <summary>
        /// Does nothing for a null chart; otherwise copies a bitmap the size of the control to the
        /// clipboard.
        /// </summary>
        public static void CopyImage(TChart tChart)
        {
            if(tChart != null)
            {
                Color ctrlcr = tChart.BackColor;
                tChart.BackColor = Color.White;

                Color legendColor = tChart.Legend.Color;
                tChart.Legend.Color = Color.White;

                tChart.Export.Image.Bitmap.Height = tChart.Size.Height;
                tChart.Export.Image.Bitmap.Width = tChart.Size.Width;

                tChart.Export.Image.Bitmap.CopyToClipboard();

                tChart.BackColor = ctrlcr;
                tChart.Legend.Color = legendColor;
            }
        }

        public static void ExportImage(TChart tChart, string exportFileName)
        {
            // Uses the control's current size as the JPEG size.
            ExportImage(tChart, exportFileName, tChart.Size.Width, tChart.Size.Height);
        }

        public static void ExportImage(TChart tChart, string exportFileName, int width, int height)
        {
            Color ctrlcr = tChart.BackColor;
            tChart.BackColor = Color.White;

            Color legendColor = tChart.Legend.Color;
            tChart.Legend.Color = Color.White;

            tChart.Export.Image.JPEG.Width = width;
            tChart.Export.Image.JPEG.Height = height;

            tChart.Export.Image.JPEG.Save(exportFileName);

            tChart.BackColor = ctrlcr;
            tChart.Legend.Color = legendColor;
        }

        /// <summary>
        /// Rebuilds the line from scratch. The NaN substitute is read from the point just added, so
        /// it is already cleaned: X values 1, NaN, NaN, 4 become 1, 1, 1, 4, and a leading NaN
        /// becomes 0.0.
        /// </summary>
        public static void UpdateLine(this Line line, IList<ChartDrawLineData> lineData)
        {
            line.BeginUpdate();
            line.Clear();

            for(int i = 0; i < lineData.Count; i++)
            {
                ChartDrawLineData drawLineData = lineData[i];

                double xValue = ValidateValue(drawLineData.X) ? drawLineData.X : (i > 0 ? line.XValues[i - 1] : 0.0);
                double yValue = ValidateValue(drawLineData.Y) ? drawLineData.Y : (i > 0 ? line.YValues[i - 1] : 0.0);

                line.Add(xValue, yValue);
            }

            line.EndUpdate();
        }

        public static void UpdateLine(Line line, int fromIndex, IList<ChartDrawLineData> lineData)
        {
            line.BeginUpdate();

            // Edits existing points in place and never adds or removes any: only indices from
            // fromIndex up to the smaller of the line's and the data's counts, minus one, change.
            // With 5 points, 7 data items and fromIndex 2, indices 2 to 4 are rewritten.
            for(int index = fromIndex, end = Math.Min(line.XValues.Count, lineData.Count) - 1; index <= end; index++)
            {
                ChartDrawLineData drawLineData = lineData[index];

                line.XValues[index] = ValidateValue(drawLineData.X) ? drawLineData.X : (index > 0 ? line.XValues[index - 1] : 0.0);
                line.YValues[index] = ValidateValue(drawLineData.Y) ? drawLineData.Y : (index > 0 ? line.YValues[index - 1] : 0.0);
            }

            line.EndUpdate();
        }

        public static void UpdateLine(this Line line, IList<ChartDrawDrillingfluidLineData> lineData)
        {
            line.BeginUpdate();
            line.Clear();

            for (int i = 0; i < lineData.Count; i++)
            {
                ChartDrawDrillingfluidLineData drawLineData = lineData[i];

                double xValue = ValidateValue(drawLineData.X) ? drawLineData.X : (i > 0 ? line.XValues[i - 1] : 0.0);
                double yValue = ValidateValue(drawLineData.Y) ? drawLineData.Y : (i > 0 ? line.YValues[i - 1] : 0.0);

                // Same NaN handling as the plain overload, but each point also carries its own
                // draw color.
                line.Add(xValue, yValue, drawLineData.DrawColor);
                
            }

            line.EndUpdate();
        }

        public static void UpdateLinePoint(this Line line, int index, double x, double y)
        {
            // Out-of-range indices and points with a NaN coordinate are ignored without any error.
            if(index >= 0 && index < line.XValues.Count && ValidatePoint(x, y))
            {
                line.BeginUpdate();
                line.XValues[index] = x;
                line.YValues[index] = y;
                line.EndUpdate();
            }
        }

        public static Line CreateLine()
        {
            var line = new Line();

            line.ColorEach = false;
            line.HorizAxis = HorizontalAxis.Top;
            line.LinePen.Width = 2;
            line.Marks.Callout.ArrowHead = Steema.TeeChart.Styles.ArrowHeadStyles.None;
            line.Marks.Callout.ArrowHeadSize = 8;
            line.Marks.Callout.Brush.Color = System.Drawing.Color.Black;
            line.Marks.Callout.Distance = 0;
            line.Marks.Callout.Draw3D = false;
            line.Marks.Callout.Length = 10;
            line.Marks.Callout.Style = Steema.TeeChart.Styles.PointerStyles.Rectangle;
            line.Marks.Callout.Visible = false;
            // Value order None keeps points in the order added, so a depth profile whose X goes
            // back and forth is drawn as given rather than sorted; the DataMember names X and Y
            // are the fields read when a data source is bound.
            line.TreatNulls = Steema.TeeChart.Styles.TreatNullsStyle.Ignore;
            line.XValues.DataMember = @"X";
            line.XValues.Order = Steema.TeeChart.Styles.ValueListOrder.None;
            line.YValues.DataMember = @"Y";
            line.YValues.Order = Steema.TeeChart.Styles.ValueListOrder.None;

            return line;
        }

        #region Private helpers

        private static bool ValidateValue(double x)
        {
            // Only NaN is rejected; infinities pass.
            return !double.IsNaN(x);
        }

        private static bool ValidatePoint(double x, double y)
        {
            return ValidateValue(x) && ValidateValue(y);
        }

        #endregion
    }
}
