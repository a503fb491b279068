using System;
using System.Windows.Forms;

namespace O4W.ControlExtensions
{
    /// <summary>
    /// Helpers for Windows Forms data binding.
    /// </summary>
    public static class BindingService
    {
        /// <summary>
        /// SelectedIndexChanged handler: writes the combo box's SelectedItem binding to its source at
        /// once, instead of waiting for validation.
        /// </summary>
        public static void ComboboxRefreshSelectedItem(object sender, EventArgs e)
        {
            var comboBox = sender as ComboBox;
            if (comboBox == null || comboBox.SelectedItem == null)
                return;

            var binding = comboBox.DataBindings["SelectedItem"];
            if (binding != null)
                binding.WriteValue();
        }
    }
}
