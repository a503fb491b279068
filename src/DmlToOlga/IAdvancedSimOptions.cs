namespace O4W.DmlToOlga
{
    /// <summary>
    /// A keyword that needs the simulator's three-phase or drilling-fluid options turned on.
    /// </summary>
    public interface IAdvancedSimOptions
    {
        bool UseThreePhase();
        bool UseDrillingFluid();
    }
}
