using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.Devices;

namespace VALSALOR.Tools.My
{
    /// <summary>
    /// The VB "My" objects the Tools files use: My.MyProject.Computer (file system, registry,
    /// name) and My.MyProject.Application (assembly info).
    /// </summary>
    internal static class MyProject
    {
        private static readonly Computer Computer_Obj = new Computer();
        private static readonly ApplicationBase Application_Obj = new ApplicationBase();

        internal static Computer Computer
        {
            get { return Computer_Obj; }
        }

        internal static ApplicationBase Application
        {
            get { return Application_Obj; }
        }
    }
}
