/*
 * Per-step status codes; NP is 0, so an unset status reads as NP.
 */
namespace JobManager.CmdTools.QuaneTo_2012_03.Process
{

    public enum ProcessStepStatus
    {
        NP,
        IP,
        OK,
        ERR,
        WRN,
    }
}
