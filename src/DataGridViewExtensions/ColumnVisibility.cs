namespace O4W.DataGridViewExtensions
{
    /// <summary>
    /// When a column of the initial condition grids is shown: never, only with steady state on, or
    /// only with steady state off.
    /// </summary>
    public enum ColumnVisibility
    {
        Never,
        SSOn,
        SSOff
    }
}
