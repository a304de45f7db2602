/*
 * Keys of the process steps; declaration order fixes their implicit numbers.
 */
namespace JobManager.CmdTools.QuaneTo_2012_03.Process
{
    public enum ProcessStepKey_enum
    {
        CO,
        CB1,
        CB2,
        CBC12,
        RF,
        CT,
        CB3,
        CBC23,
        CIUL,
    }
}
