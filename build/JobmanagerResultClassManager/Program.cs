using System;
using System.Windows.Forms;

namespace JobmanagerResultClassManager.Start
{
    /// <summary>
    /// Starts the result class manager: the form with the classification file given as the first argument, or empty.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new ResultClassManager_frm(args.Length > 0 ? args[0] : ""));
        }
    }
}
