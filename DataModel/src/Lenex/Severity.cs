namespace DataModel.Lenex
{
    /// <summary>
    /// Severity enum.
    /// </summary>
    public enum Severity
    {
        /// <summary>
        /// Ordered by rising importance, so a higher value means a more serious validation finding.
        /// </summary>
        Default,
        Info,
        Warning,
        Error
    }
}
