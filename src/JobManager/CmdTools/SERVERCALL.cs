/*
 * Matches the COM SERVERCALL constants by order, 0 to 2, so the order must stay.
 */
namespace JobManager.CmdTools
{

    internal enum SERVERCALL
    {
        SERVERCALL_ISHANDLED,
        SERVERCALL_REJECTED,
        SERVERCALL_RETRYLATER,
    }
}
