// Host stand-in: the host window; shows the plug-in's UI and offers the host's commands through the plug-in's interfaces.
using System;
using System.Windows.Forms;
using O4W;

namespace Host
{
    public class HostForm : Form
    {
        private readonly Manager _plugin;
        private readonly HostCallback _callback;

        public HostForm(Manager plugin, HostCallback callback)
        {
            _plugin = plugin;
            _callback = callback;
            Width = 1200;
            Height = 800;
            UpdateTitle();
            _callback.LabelFlagged += (s, e) => UpdateTitle();

            var menu = new MenuStrip();
            menu.Items.Add(Menu("File",
                Command("Save case", _plugin.FileSave),
                Command("Save as", _plugin.FileSaveAs),
                Command("Open", _plugin.Open),
                Command("Exit", q => q || Exit())));
            menu.Items.Add(Menu("Simulation",
                Command("Verify", _plugin.Verify),
                Command("Run", _plugin.Run),
                Command("Run batch", _plugin.RunBatch),
                Command("Stop", _plugin.Stop),
                Command("Pause", _plugin.Pause),
                Command("Simulation finished", q => q || SimulationFinished())));
            menu.Items.Add(Menu("Plot",
                Command("PlotTPL", _plugin.PlotTPL),
                Command("PlotPPL", _plugin.PlotPPL),
                Command("PlotTAB", _plugin.PlotTAB),
                Command("OpenOUT", _plugin.OpenOUT)));
            menu.Items.Add(Menu("Edit",
                Command("Undo", _plugin.Undo),
                Command("Redo", _plugin.Redo),
                Command("Copy", _plugin.Copy),
                Command("Cut", _plugin.Cut),
                Command("Paste", _plugin.Paste)));
            var actions = new ToolStripMenuItem("Plug-in");
            foreach (var action in _plugin.Actions)
            {
                var current = action;
                actions.DropDownItems.Add(new ToolStripMenuItem(current.Name, current.Image, (s, e) => current.Execute()));
            }
            menu.Items.Add(actions);

            var ui = _plugin.PluginUI;
            ui.Dock = DockStyle.Fill;
            Controls.Add(ui);
            Controls.Add(menu);
            MainMenuStrip = menu;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _callback.RaiseIsClosing();
            foreach (var settings in _plugin.SaveSettings)
                settings.Save();
            _plugin.Dispose();
            base.OnFormClosed(e);
        }

        private void UpdateTitle()
        {
            Text = "Host stand-in — " + _plugin.Label;
        }

        private bool Exit()
        {
            Close();
            return false;
        }

        private bool SimulationFinished()
        {
            _callback.RaiseSimulationFinished();
            return false;
        }

        /// <summary>A top menu whose items are enabled by X(true) each time it opens.</summary>
        private static ToolStripMenuItem Menu(string text, params ToolStripMenuItem[] items)
        {
            var menu = new ToolStripMenuItem(text);
            menu.DropDownItems.AddRange(items);
            menu.DropDownOpening += (s, e) =>
            {
                foreach (ToolStripMenuItem item in menu.DropDownItems)
                    item.Enabled = ((Func<bool, bool>)item.Tag)(true);
            };
            return menu;
        }

        /// <summary>A menu item that runs X(false).</summary>
        private static ToolStripMenuItem Command(string text, Func<bool, bool> command)
        {
            var item = new ToolStripMenuItem(text) { Tag = command };
            item.Click += (s, e) =>
            {
                Console.WriteLine("Menu " + text);
                command(false);
            };
            return item;
        }
    }
}
