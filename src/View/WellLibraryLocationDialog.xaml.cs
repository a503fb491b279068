/*
 * A WPF dialog for choosing the well library folder. The supplied location is wrapped in a
 * WellLibraryLocationDataView that serves as the data context. The user can browse with a Windows
 * Forms folder picker. OK closes the window with true only when a location is set, and Cancel
 * closes it with false; CurrentDialogResult keeps the same outcome.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using Window = System.Windows.Window;

namespace O4W.View
{
    public partial class WellLibraryLocationDialog : Window, IDisposable
    {
        internal DataViewLayer.WellLibraryLocationDataView DataView { get; private set; }

        public bool CurrentDialogResult { get; set; }

        public WellLibraryLocationDialog(global::DataViewLayer.IWellLibraryLocation wellLibraryLocation)
        {
            InitializeComponent();

            DataView = new DataViewLayer.WellLibraryLocationDataView(wellLibraryLocation);
            DataContext = DataView;
        }
        
        private void OkClick(object sender, RoutedEventArgs e)
        {
            // A null or empty location leaves the window open, because DialogResult is not set.
            if (string.IsNullOrEmpty(DataView.LibraryLocation))
                return;

            // Assigning DialogResult closes a window shown with ShowDialog and becomes its return
            // value.
            DialogResult = CurrentDialogResult = true;
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            DialogResult = CurrentDialogResult = false;
        }

        public void Dispose()
        {
            
        }

        private void FindLibraryLocation(object sender, RoutedEventArgs e)
        {
            // The picker opens at the current location, and a cancelled browse leaves the location
            // unchanged.
            using (var folderBrowserDialog = new FolderBrowserDialog { Description = "Select the well library folder.", SelectedPath = DataView.LibraryLocation })
                if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    DataView.LibraryLocation = folderBrowserDialog.SelectedPath;
        }

    }
}
