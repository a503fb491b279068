/*
 * A borderless, topmost 96-by-96 popup holding a 3-by-3 grid of 32-pixel buttons: four directions
 * around a central Cancel. A click records the button's direction in AddDirection and closes the
 * form. Dropping dragged data on a direction button asks the splitter panel to add a plot with
 * that data beside ParentChart, resets the chart's back color and hides the popup.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using O4W.Properties;

namespace JalbeVio
{
    /// <summary>
    /// A small popup of direction buttons over a chart. Shown modally it returns the side picked
    /// for a new plot; shown during a drag, dropping a variable on a button adds a plot with it on
    /// that side of the chart.
    /// </summary>
    public class AddChartForm : Form
    {
        public enum AddDir
        {
            None,
            Left,
            Right,
            Top,
            Bottom
        }

        public AddChartForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            ClientSize = new Size(96, 96);
            // None remains the result when the form closes by any way other than a direction
            // button.
            AddDirection = AddDir.None;
            AddButton(AddDir.Top, "Above", Resources.AboveB, 32, 0);
            AddButton(AddDir.Left, "Left", Resources.LeftB, 0, 32);
            // The centre Cancel button also returns None on click, and its DragEnter refuses
            // drops.
            AddButton(AddDir.None, "Cancel", Resources.CancelB, 32, 32);
            AddButton(AddDir.Right, "Right", Resources.RightB, 64, 32);
            AddButton(AddDir.Bottom, "Below", Resources.BelowB, 32, 64);
        }

        public AddDir AddDirection { get; private set; }

        public Steema.TeeChart.TChart ParentChart { get; set; }

        public SplitterPanel SplitterPanelCtrl { private get; set; }

        private void AddButton(AddDir direction, string text, Image image, int x, int y)
        {
            var button = new Button
            {
                Bounds = new Rectangle(x, y, 32, 32),
                Image = image,
                Text = text.Substring(0, 1),
                AllowDrop = true,
                Tag = direction
            };
            button.Click += (sender, e) =>
            {
                AddDirection = direction;
                Close();
            };
            // A drop is offered only as a Move, and only when the drag source allows Move.
            button.DragEnter += (sender, e) => e.Effect = direction == AddDir.None ? DragDropEffects.None : e.AllowedEffect & DragDropEffects.Move;
            button.DragDrop += (sender, e) =>
            {
                // Nothing is added unless both the panel and ParentChart were set before the drag.
                if (SplitterPanelCtrl != null && ParentChart != null)
                    SplitterPanelCtrl.AddPlotWithData(ParentChart, direction, e.Data);
                if (ParentChart != null)
                    ParentChart.BackColor = Color.Transparent;
                // The popup hides rather than closes, so the same form can be shown again for a
                // later drag.
                Hide();
            };
            new ToolTip().SetToolTip(button, text);
            Controls.Add(button);
        }
    }
}
