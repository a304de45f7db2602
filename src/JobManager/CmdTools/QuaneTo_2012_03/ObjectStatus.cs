/*
 * Lifecycle status from WIP through release to obsolete or blocked; Unknown is 0 and the default.
 */
namespace JobManager.CmdTools.QuaneTo_2012_03
{

    public enum ObjectStatus
    {
        Unknown,
        WIP,
        Prerelease,
        Review,
        Approved,
        Release,
        Complete,
        Finalized,
        Exists,
        Old,
        Obsolete,
        Blocked,
    }
}
