// Stand-in for the chart library Steema.TeeChart.Export (see README): the chart as a JPEG file or clipboard image, the series values as text.
using System.Text;
using System.Windows.Forms;
using Steema.TeeChart.Styles;

namespace Steema.TeeChart.Export
{
    public class ChartExport
    {
        internal ChartExport(TChart chart)
        {
            Image = new ImageExport(chart);
            Data = new DataExport(chart);
        }

        public ImageExport Image { get; }
        public DataExport Data { get; }
    }

    public class ImageExport
    {
        internal ImageExport(TChart chart)
        {
            Bitmap = new BitmapExport(chart);
            JPEG = new JpegExport(chart);
        }

        public BitmapExport Bitmap { get; }
        public JpegExport JPEG { get; }
    }

    /// <summary>Width/Height 0 = the chart's own size.</summary>
    public abstract class ImageFormatExport
    {
        protected readonly TChart Chart;

        internal ImageFormatExport(TChart chart)
        {
            Chart = chart;
        }

        public int Width { get; set; }
        public int Height { get; set; }

        protected System.Drawing.Bitmap Render()
        {
            return Chart.RenderImage(Width > 0 ? Width : Chart.Width, Height > 0 ? Height : Chart.Height);
        }
    }

    public class BitmapExport : ImageFormatExport
    {
        internal BitmapExport(TChart chart) : base(chart)
        {
        }

        public void CopyToClipboard()
        {
            using (System.Drawing.Bitmap bitmap = Render())
            {
                Clipboard.SetImage(bitmap);
            }
        }
    }

    public class JpegExport : ImageFormatExport
    {
        internal JpegExport(TChart chart) : base(chart)
        {
        }

        public string FileExtension => "jpg";

        public void Save(string fileName)
        {
            using (System.Drawing.Bitmap bitmap = Render())
            {
                bitmap.Save(fileName, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }
    }

    public class DataExport
    {
        internal DataExport(TChart chart)
        {
            Text = new TextExport(chart);
        }

        public TextExport Text { get; }
    }

    /// <summary>Tab-separated columns, two (X, Y) per series.</summary>
    public class TextExport
    {
        private readonly TChart _chart;

        internal TextExport(TChart chart)
        {
            _chart = chart;
        }

        /// <summary>null = every series of the chart.</summary>
        public Series Series { get; set; }
        public bool IncludeHeader { get; set; }
        public bool IncludeSeriesTitle { get; set; }

        public void CopyToClipboard()
        {
            var series = new System.Collections.Generic.List<Series>();
            if (Series != null)
            {
                series.Add(Series);
            }
            else
            {
                series.AddRange(_chart.Series);
            }

            var text = new StringBuilder();
            if (IncludeSeriesTitle)
            {
                AppendRow(text, series, s => new[] { s.Title, string.Empty });
            }
            if (IncludeHeader)
            {
                AppendRow(text, series, s => new[] { s.XValues.Name, s.YValues.Name });
            }
            int rows = 0;
            foreach (Series s in series)
            {
                rows = System.Math.Max(rows, s.XValues.Count);
            }
            for (int i = 0; i < rows; i++)
            {
                int row = i;
                AppendRow(text, series, s => row < s.XValues.Count
                    ? new[] { s.XValues[row].ToString(), s.YValues[row].ToString() }
                    : new[] { string.Empty, string.Empty });
            }
            Clipboard.SetText(text.ToString());
        }

        private static void AppendRow(StringBuilder text, System.Collections.Generic.List<Series> series, System.Func<Series, string[]> cells)
        {
            var parts = new System.Collections.Generic.List<string>();
            foreach (Series s in series)
            {
                parts.AddRange(cells(s));
            }
            text.Append(string.Join("\t", parts)).Append("\r\n");
        }
    }
}
