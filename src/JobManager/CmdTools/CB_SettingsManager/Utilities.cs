namespace JobManager.CmdTools.CB_SettingsManager
{
    /// <summary>
    /// Helpers of the CheckBox settings manager's controls.
    /// </summary>
    public static class Utilities
    {
    }
}
