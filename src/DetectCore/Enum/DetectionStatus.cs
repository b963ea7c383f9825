namespace SparkDotNetCore.DetectCore.Enum
{
    /// <summary>
    /// The progress of a scanner's detection run. None, the default, means no run has happened yet.
    /// </summary>
    public enum DetectionStatus
    {
        None,
        Detecting,
        Complete,
        Cancel,
        Fail
    }
}
