/*
 * Base class for command-line argument classes that exposes the shared global settings singleton
 * through a Globals property.
 */
using JobManager.CmdTools.Contracts;

namespace JobManager.CmdTools
{
    public class CLAGlobals : VALSALOR.Tools.CLA.CLA_Base_cls
    {
        public ICLAGlobal Globals
        {
            get
            {
                return CLAGlobal.Instance;
            }
        }
    }
}
