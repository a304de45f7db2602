/*
 * Contract for a runnable tool: name, version stamp, and MainExecute returning a JF_Return_cls.
 */
namespace JobManager.CmdTools.Contracts
{
    using VALSALOR.Tools;


    public interface ICmdTool
    {
        string CmdToolName { get; }

        string VersionStamp { get; }

        JF_Return_cls MainExecute();
    }
}
