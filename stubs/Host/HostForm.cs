// Host stand-in: the host window; shows the plug-in's UI and offers the host's commands through the plug-in's interfaces.
using System;
using System.Linq;
using System.Windows.Forms;
using O4W;
using OLGACustomProperty;

namespace Host
{
    public class HostForm : Form
    {
        private readonly Manager _plugin;
        private readonly HostCallback _callback;
        private bool _left;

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
            menu.Items.Add(Menu("Host",
                Command("Unit set SI", When(() => _callback.DefaultUnitSet != DefaultUnitSet_e.SI, () => _callback.ChangeDefaultUnitSet(DefaultUnitSet_e.SI))),
                Command("Unit set OilField", When(() => _callback.DefaultUnitSet != DefaultUnitSet_e.OilField, () => _callback.ChangeDefaultUnitSet(DefaultUnitSet_e.OilField))),
                Command("Show object...", When(() => true, () => Pick("Show object", null, (o, t) => _callback.ShowObject(o)))),
                Command("Leave editor", When(() => !_left, () => Leave(true))),
                Command("Return to editor", When(() => _left, () => Leave(false))),
                Command("Change object outside...", When(() => true, () => Pick("Change object", "KEY=value", ChangeOutside))),
                Command("Add object outside...", When(() => true, () => Pick("Add a keyword under", "keyword", _callback.AddOutside))),
                Command("Delete object outside...", When(() => true, () => Pick("Delete object", null, (o, t) => _callback.DeleteOutside(o)))),
                Command("Case loaded", When(() => true, _callback.RaiseCaseDocLoaded)),
                Command("Delete editor object", When(() => true, DeleteEditor))));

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

        /// <summary>The host's user goes to another part of the case (FocusLost), or comes back (Focus).</summary>
        private void Leave(bool left)
        {
            _left = left;
            if (left)
                _callback.RaiseFocusLost();
            _plugin.PluginUI.Visible = !left;
            if (!left)
                _callback.RaiseFocus();
        }

        private void ChangeOutside(ModelObject obj, string keyValue)
        {
            string[] parts = keyValue.Split(new[] { '=' }, 2);
            _callback.ChangeOutside(obj, parts[0].Trim(), parts.Length > 1 ? parts[1].Trim() : string.Empty);
        }

        /// <summary>The host deletes the editor object from the case; this window shows nothing else, so it closes.</summary>
        private void DeleteEditor()
        {
            _callback.RaiseDestroy();
            Close();
        }

        /// <summary>Asks for an object of the model (and a text when prompt is given), then runs done with them.</summary>
        private void Pick(string title, string prompt, Action<ModelObject, string> done)
        {
            using (var form = new Form { Text = title, Width = 500, Height = 500, StartPosition = FormStartPosition.CenterParent })
            {
                // Rows taller than the font: Mono's list box otherwise cuts off the underscores of the labels.
                var list = new ListBox { Dock = DockStyle.Fill, ItemHeight = 18 };
                list.Items.AddRange(_callback.Model.Objects().ToArray());
                var text = new TextBox { Dock = DockStyle.Bottom, Visible = prompt != null };
                var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                var cancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
                form.Controls.AddRange(new Control[] { list, new Label { Text = prompt, Dock = DockStyle.Bottom, Visible = prompt != null }, text, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog(this) == DialogResult.OK && list.SelectedItem != null)
                    done((ModelObject)list.SelectedItem, text.Text);
            }
        }

        /// <summary>A command that runs action and is enabled while enabled() holds.</summary>
        private static Func<bool, bool> When(Func<bool> enabled, Action action)
        {
            return q =>
            {
                if (!q)
                    action();
                return enabled();
            };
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
