/*
 * A dialog with one row per axis: vertical (left) in row 0 and horizontal (bottom) in row 1. Each
 * row has an Automatic check box and minimum and maximum boxes filled from the chart's current
 * state. OK runs Apply, which fixes an axis's range when its box is unchecked and both texts parse
 * to a minimum below the maximum. Any other axis is made automatic, and the chart is then redrawn.
 * Cancel changes nothing.
 */
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Steema.TeeChart;

namespace JalbeVio
{
    /// <summary>
    /// Sets the range of a chart's left and bottom axes: automatic, or a fixed minimum and maximum.
    /// </summary>
    public class ChartMinMaxSettings : Form
    {
        private readonly TChart _chart;
        /// <summary>
        /// Index 0 is the left axis and index 1 the bottom axis, matching the axes array in Apply.
        /// </summary>
        private readonly CheckBox[] _automatic = new CheckBox[2];
        private readonly TextBox[] _minimum = new TextBox[2];
        private readonly TextBox[] _maximum = new TextBox[2];

        public ChartMinMaxSettings(TChart chart)
        {
            _chart = chart;
            Text = "Max/min settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(330, 120);
            AddAxisRow(0, "Vertical", chart.Axes.Left, false);
            AddAxisRow(1, "Horizontal", chart.Axes.Bottom, true);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(164, 88, 75, 23) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(245, 88, 75, 23) };
            ok.Click += (sender, e) => Apply();
            Controls.AddRange(new Control[] { ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// A fixed axis shows its range; an automatic one shows the range of the plotted data
        /// (X values for the horizontal axis, Y values for the vertical one) as a starting point.
        /// </summary>
        private void AddAxisRow(int row, string name, Axis axis, bool horizontal)
        {
            // Rows sit 36 pixels apart: row 0 at y 10 and row 1 at y 46.
            var y = 10 + row * 36;
            double minimum = axis.Minimum, maximum = axis.Maximum;
            if (axis.Automatic)
            {
                // Every point of every series counts, and NaN values are skipped. For example,
                // horizontal X values 0, 5, NaN and 12 give 0 and 12. With no points, the axis's
                // own Minimum and Maximum are kept.
                var values = _chart.Series.SelectMany(s => Enumerable.Range(0, s.XValues.Count)
                    .Select(i => horizontal ? s.XValues[i] : s.YValues[i])).Where(v => !double.IsNaN(v)).ToList();
                if (values.Count > 0)
                {
                    minimum = values.Min();
                    maximum = values.Max();
                }
            }
            _automatic[row] = new CheckBox { Text = name + " automatic", Checked = axis.Automatic, Bounds = new Rectangle(10, y, 140, 22) };
            // "g6" keeps six significant digits, so 1234.5678 shows as 1234.57; Apply parses with
            // the same current culture.
            _minimum[row] = new TextBox { Text = minimum.ToString("g6", CultureInfo.CurrentCulture), Bounds = new Rectangle(155, y, 75, 22) };
            _maximum[row] = new TextBox { Text = maximum.ToString("g6", CultureInfo.CurrentCulture), Bounds = new Rectangle(240, y, 75, 22) };
            var index = row;
            _automatic[row].CheckedChanged += (sender, e) => _minimum[index].Enabled = _maximum[index].Enabled = !_automatic[index].Checked;
            // The initial enabled state is set directly, because Checked was set in the
            // initializer before the handler was attached.
            _minimum[row].Enabled = _maximum[row].Enabled = !axis.Automatic;
            Controls.AddRange(new Control[] { _automatic[row], _minimum[row], _maximum[row] });
        }

        private void Apply()
        {
            var axes = new[] { _chart.Axes.Left, _chart.Axes.Bottom };
            for (var row = 0; row < 2; row++)
            {
                double minimum, maximum;
                // The parses run only when the box is unchecked. Empty, unparsable or inverted
                // input, such as minimum 10 and maximum 5, makes the axis automatic instead of
                // failing.
                var fixedRange = !_automatic[row].Checked &&
                    double.TryParse(_minimum[row].Text, NumberStyles.Float, CultureInfo.CurrentCulture, out minimum) &&
                    double.TryParse(_maximum[row].Text, NumberStyles.Float, CultureInfo.CurrentCulture, out maximum) &&
                    minimum < maximum;
                axes[row].Automatic = !fixedRange;
                if (fixedRange)
                {
                    // The out values are not definitely assigned here, since C# does not carry
                    // that through fixedRange, so the text is parsed again. It already parsed
                    // above, so these calls cannot throw.
                    axes[row].Minimum = double.Parse(_minimum[row].Text, CultureInfo.CurrentCulture);
                    axes[row].Maximum = double.Parse(_maximum[row].Text, CultureInfo.CurrentCulture);
                }
            }
            _chart.Invalidate();
        }
    }
}
