using System;
using System.Windows.Forms;
using JobManager.CmdTools.CheckBox.SettingsManager.My;

namespace JobManager.CmdTools.CheckBox.SettingsManager.Start
{
    /// <summary>
    /// Starts the CheckBox settings manager: the splash screen while Main.RunSettingsManager reads the command line
    /// and the settings into the form, then the form (My.MyProject.Forms.CheckBoxSettingsManager_frm).
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            using (var splash = new SplashScreen())
            {
                splash.Show();
                Application.DoEvents();
                SettingsManager.Main.RunSettingsManager();
            }
            Application.Run(MyProject.Forms.CheckBoxSettingsManager_frm);
        }
    }
}
