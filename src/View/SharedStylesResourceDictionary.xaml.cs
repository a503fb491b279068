namespace O4W.View
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Handles behavior for the shared styles
    /// </summary>
    public partial class SharedStylesResourceDictionary : ResourceDictionary
    {
        /// <summary>
        /// Selects the content of a TextBox control when it is focused
        /// </summary>
        /// <param name="sender">The textbox that received focus</param>
        /// <param name="e">Event arguments</param>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                // Selecting all on focus lets a typed value replace the old one instead of being
                // inserted into it.
                textBox.SelectAll();
            }
        }

        /// <summary>
        /// Attempts to move to the next control in the flow when KeyUp is called
        /// </summary>
        /// <param name="sender">The textbox that received the key</param>
        /// <param name="e">Event arguments</param>
        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyUp is used, so focus moves only after Return is released; other keys are left to
            // the text box.
            if (e.Key == Key.Return)
            {
                var uiElement = sender as FrameworkElement;
                if (uiElement != null)
                {
                    // Return behaves like Tab and moves to the next control in the tab order.
                    uiElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
            }
        }
    }
}
