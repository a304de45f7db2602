using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.Devices;

namespace VALSALOR.PlmJobManager.JobServer.My
{
    /// <summary>
    /// The VB "My" objects of the job server's files, under the names they call them by: My.jv and
    /// My.MyProject2 (Computer: name, file system, registry; Application: assembly info). The same objects
    /// stand in VALSALOR.Tools.My.MyProject.
    /// </summary>
    internal static class jv
    {
        private static readonly AppComputer Computer_Obj = new AppComputer();
        private static readonly ApplicationBase Application_Obj = new ApplicationBase();

        internal static AppComputer Computer
        {
            get { return Computer_Obj; }
        }

        internal static ApplicationBase Application
        {
            get { return Application_Obj; }
        }
    }

    /// <summary>
    /// The same objects as jv, under the name GlobalInststances calls them by.
    /// </summary>
    internal static class MyProject2
    {
        internal static AppComputer Computer
        {
            get { return jv.Computer; }
        }

        internal static ApplicationBase Application
        {
            get { return jv.Application; }
        }
    }
}
