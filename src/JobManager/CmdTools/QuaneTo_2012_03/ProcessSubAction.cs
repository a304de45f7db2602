/*
 * Sub-action of a process; None is 0 and the default.
 */
namespace JobManager.CmdTools.QuaneTo_2012_03
{

    public enum ProcessSubAction
    {
        None,
        Checkout,
        Checkin,
        Unlock,
        CheckinUnlock,
    }
}
