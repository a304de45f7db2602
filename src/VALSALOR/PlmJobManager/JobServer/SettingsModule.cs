/*
 * Gives module-level access to the application settings object returned by
 * Settings_cls.GetFromUnity.
 */
namespace VALSALOR.PlmJobManager.JobServer
{
    using Microsoft.VisualBasic.CompilerServices;
    using SettingsManager;

    [StandardModule]
    internal sealed class SettingsModule
    {
        internal static Settings_cls MyAppl_Settings
        {
            get
            {
                // Nothing is cached here, so every read of the property repeats this call.
                return SettingsManager.Settings_cls.GetFromUnity();
            }
        }
    }
}
