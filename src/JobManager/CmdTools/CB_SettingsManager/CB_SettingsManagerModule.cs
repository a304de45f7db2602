namespace JobManager.CmdTools.CB_SettingsManager
{
    /// <summary>
    /// Shared members of the CheckBox settings manager's controls.
    /// </summary>
    public static class CB_SettingsManagerModule
    {
    }
}
