namespace O4W.DataViewLayer
{
    /// <summary>
    /// One row of the initial conditions of a tubing string.
    /// </summary>
    public class InitialConditionTubingDataViewItem : InitialConditionDataViewItem
    {
    }
}
