/*
 * Matches the COM PENDINGMSG constants by order, 0 to 2, so the order must stay.
 */
namespace JobManager.CmdTools
{

    internal enum PENDINGMSG
    {
        PENDINGMSG_CANCELCALL,
        PENDINGMSG_WAITNOPROCESS,
        PENDINGMSG_WAITDEFPROCESS,
    }
}
