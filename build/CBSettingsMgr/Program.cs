using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("JobManager.Tests")]

namespace CBSettingsMgr.Start
{
    /// <summary>
    /// Starts the CheckBox settings manager: the form Main with its settings grid.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new CBSettingsMgr.Main());
        }
    }
}
