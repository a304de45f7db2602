using Microsoft.VisualBasic.ApplicationServices;

namespace JobManager.CmdTools.CheckBox.SettingsManager.My
{
    /// <summary>
    /// The VB "My" objects of the CheckBox settings manager: My.MyProject.Application (the command line) and
    /// My.MyProject.Forms (the forms' default instances, MyProject.Forms.cs).
    /// </summary>
    internal static partial class MyProject
    {
        private static readonly ConsoleApplicationBase Application_Obj = new ConsoleApplicationBase();

        internal static ConsoleApplicationBase Application
        {
            get { return Application_Obj; }
        }
    }
}
