namespace O4W.DataGridViewExtensions
{
    /// <summary>
    /// Extra settings of a grid column: when it is shown, and whether the "Interpolate" and
    /// "Set equal" menu items apply to it.
    /// </summary>
    public interface IGridViewColumnExtendedProperties
    {
        ColumnVisibility ColumnVisibility { get; set; }

        bool CanInterpolate { get; set; }

        bool CanSetEqual { get; set; }
    }
}
