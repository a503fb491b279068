using System.ComponentModel;
using Dml;
using UnitConversion;

namespace O4W.DataViewLayer
{
    /// <summary>
    /// One row of discretization parameters in client units; edits are written to the Dml
    /// DiscretizationParameterRow in native units.
    /// </summary>
    public class DiscretizationDataViewItem : INotifyPropertyChanged
    {
        private readonly IUnitHandler _unitHandler;

        public DiscretizationDataViewItem(DiscretizationParameterRow row, IUnitHandler unitHandler)
        {
            Row = row;
            _unitHandler = unitHandler;
            // The Dml property names are the row's property names, so a change of the Dml row
            // reaches the grid and the undo list under the same name.
            Row.PropertyChanged += OnRowPropertyChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [Browsable(false)]
        public DiscretizationParameterRow Row { get; private set; }

        public double BottomDepth
        {
            get { return _unitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, Row.BottomDepth); }
            set { Row.BottomDepth = _unitHandler.ConvertToNative(O4WConversionToken.LengthUnitToken, value); }
        }

        public double MinPipeLength
        {
            get { return _unitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, Row.MinPipeLength); }
            set { Row.MinPipeLength = _unitHandler.ConvertToNative(O4WConversionToken.LengthUnitToken, value); }
        }

        public double MaxSectionLength
        {
            get { return _unitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, Row.MaxSectionLength); }
            set { Row.MaxSectionLength = _unitHandler.ConvertToNative(O4WConversionToken.LengthUnitToken, value); }
        }

        public int MinNumberOfSections
        {
            get { return Row.MinNumberOfSections; }
            set { Row.MinNumberOfSections = value; }
        }

        /// <summary>
        /// Tells the grid and the undo list that every value changed (after a client unit change).
        /// </summary>
        public void RefreshAll()
        {
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Stops following the Dml row (the row is no longer shown).
        /// </summary>
        public void Detach()
        {
            Row.PropertyChanged -= OnRowPropertyChanged;
        }

        public static string ResolveUnitToken(string dataPropertyName)
        {
            switch (dataPropertyName)
            {
                case "BottomDepth":
                case "MinPipeLength":
                case "MaxSectionLength":
                    return O4WConversionToken.LengthUnitToken;
                default:
                    return string.Empty;
            }
        }

        private void OnRowPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
