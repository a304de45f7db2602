/*
 * Entry contract that receives command-line parameters as a read-only collection it can't change.
 */
namespace JobManager.CmdTools.Contracts
{
    using System.Collections.ObjectModel;


    public interface IController
    {
        void MainExecute(ReadOnlyCollection<string> CommandLineParameters_p);
    }
}
