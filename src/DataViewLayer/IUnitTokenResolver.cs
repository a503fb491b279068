namespace O4W.DataViewLayer
{
    /// <summary>
    /// Maps a grid column's property name to the unit token of its values; empty when the column
    /// has no unit.
    /// </summary>
    public interface IUnitTokenResolver
    {
        string ResolveUnitToken(string dataPropertyName);
    }
}
