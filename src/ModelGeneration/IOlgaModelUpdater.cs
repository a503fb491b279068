namespace O4W.ModelGeneration
{
    /// <summary>
    /// Sends the well model to the host.
    /// </summary>
    public interface IOlgaModelUpdater
    {
        bool Apply(bool displayFailurePopup = true);
    }
}
