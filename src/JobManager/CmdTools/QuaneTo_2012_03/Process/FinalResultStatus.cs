/*
 * Overall result; OK is 0, so an unset value reads as OK.
 */
namespace JobManager.CmdTools.QuaneTo_2012_03.Process
{

    public enum FinalResultStatus
    {
        OK,
        ERR
    }
}
