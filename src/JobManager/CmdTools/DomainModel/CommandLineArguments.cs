using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace JobManager.CmdTools.DomainModel
{
    /// <summary>
    /// The command line of one JobManagerCmdTools run ("-Name value" pairs and switches), read-only.
    /// CLAGlobal and every tool's CLAs_cls parse it with VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse.
    /// </summary>
    public class CommandLineArguments : ReadOnlyCollection<string>
    {
        public CommandLineArguments(IList<string> list) : base(list)
        {
        }
    }
}
