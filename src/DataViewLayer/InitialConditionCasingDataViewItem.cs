namespace O4W.DataViewLayer
{
    /// <summary>
    /// One row of the annulus (casing) initial conditions.
    /// </summary>
    public class InitialConditionCasingDataViewItem : InitialConditionDataViewItem
    {
    }
}
