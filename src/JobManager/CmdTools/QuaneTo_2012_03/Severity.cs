namespace JobManager.CmdTools.QuaneTo_2012_03
{
    /// <summary>
    /// Defines the severity of a ValidationCheck or rule.
    /// </summary>

    public enum Severity
    {
        /// <summary>
        /// Order runs from least to most severe.
        /// </summary>
        Info,
        Warning,
        Error
    }
}
