namespace O4W.DmlToOlga
{
    /// <summary>
    /// The topology the converter builds: the tubing alone, or tubing and annulus connected,
    /// optionally with the wellbore below the tubing.
    /// </summary>
    public enum OlgaModelType
    {
        Tubing,
        ConnectedAnnulusAndTubing,
        ConnectedAnnulusAndTubingWithWellbore
    }
}
