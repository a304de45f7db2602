/*
 * Supplies the script editor executable path, rebuilt under the public binaries directory from the
 * current server settings on every read.
 */
using System.IO;
using VALSALOR.PlmJobManager.JobServer;

namespace VALSALOR.PlmJobManager.JobServer.SettingsManager
{
    public class GeneralApplSettings_cls
    {
        public GeneralApplSettings_cls()
        {
        }

        public string ScriptEditor_DPNE
        {
            get
            {
                return Path.Combine(SettingsAccess.MyAppl_Settings.ServerSettings.Dir_03_BinPublic_DP, "PSPad editor\\PSPad.exe");
            }
        }
    }

}
