namespace O4W.DataViewLayer
{
    /// <summary>
    /// A drilling fluid the initial conditions can name: a mud of the case's PVT files
    /// ("Label (pvtfile)"), or none.
    /// </summary>
    public class DrillingFluidLabel
    {
        /// <summary>Shown for "no drilling fluid"; stored in the case as an empty text.</summary>
        public const string NoneLabel = "None";

        public DrillingFluidLabel(string label)
        {
            Label = label;
        }

        public string Label { get; private set; }

        public override string ToString()
        {
            return Label;
        }
    }
}
