/*
 * Internal check and archive states, including Checking, NotChecked and Empty.
 */
namespace JobManager.CmdTools
{

    internal enum DSCheckStatus
    {
        CheckOK,
        Checking,
        CheckError,
        CheckWarning,
        NotChecked,
        Empty,
        MCheckOK,
        LTArchiveOK,
        LTArchiveERR,
    }
}
