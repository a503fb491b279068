// Stand-in for SPTToolBox.EnterKeySupport of the toolbox library (see README): Enter in a text box or combo box commits the value and moves on like Tab.
using System.Windows.Forms;

namespace SPTToolBox
{
    public static class EnterKeySupport
    {
        /// <summary>
        /// Hooks every TextBox and ComboBox below <paramref name="root"/> (also ones added later).
        /// Grids and their editing controls are left alone.
        /// </summary>
        public static void EnableEnterKeySupport(this Control root)
        {
            Hook(root);
        }

        private static void Hook(Control control)
        {
            if (control is DataGridView)
            {
                return;
            }
            if (control is TextBox || control is ComboBox)
            {
                control.KeyDown -= OnKeyDown;
                control.KeyDown += OnKeyDown;
            }
            control.ControlAdded -= OnControlAdded;
            control.ControlAdded += OnControlAdded;
            foreach (Control child in control.Controls)
            {
                Hook(child);
            }
        }

        private static void OnControlAdded(object sender, ControlEventArgs e)
        {
            Hook(e.Control);
        }

        private static void OnKeyDown(object sender, KeyEventArgs e)
        {
            // A key the control's own handler has taken is left to it.
            if (e.Handled || e.KeyCode != Keys.Enter || e.Modifiers != Keys.None)
            {
                return;
            }
            var control = (Control)sender;
            var textBox = control as TextBox;
            if (textBox != null && textBox.Multiline && textBox.AcceptsReturn)
            {
                return;
            }
            var comboBox = control as ComboBox;
            if (comboBox != null && comboBox.DroppedDown)
            {
                return;
            }
            e.Handled = true;
            e.SuppressKeyPress = true;

            // Commit the bound value now, then leave the control as Tab would (which also validates).
            foreach (Binding binding in control.DataBindings)
            {
                binding.WriteValue();
            }
            Control top = control.FindForm();
            if (top == null)
            {
                top = control.TopLevelControl ?? control.Parent;
            }
            if (top != null)
            {
                top.SelectNextControl(control, true, true, true, true);
            }
        }
    }
}
