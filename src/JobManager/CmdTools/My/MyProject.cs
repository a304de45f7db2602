using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.Devices;

namespace JobManager.CmdTools.My
{
    /// <summary>
    /// The VB "My" objects the command tools use: My.MyProject.Computer (name, file system, network),
    /// My.MyProject.User (the OS user) and My.MyProject.Application (the command line).
    /// </summary>
    internal static class MyProject
    {
        private static readonly Computer Computer_Obj = new Computer();
        private static readonly User User_Obj = new User();
        private static readonly ConsoleApplicationBase Application_Obj = new ConsoleApplicationBase();

        internal static Computer Computer
        {
            get { return Computer_Obj; }
        }

        internal static User User
        {
            get { return User_Obj; }
        }

        internal static ConsoleApplicationBase Application
        {
            get { return Application_Obj; }
        }
    }
}
