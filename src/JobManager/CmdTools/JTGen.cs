/*
 * Two JTGen choices, NXNativ and TCUpdate, numbered 0 and 1.
 */
namespace JobManager.CmdTools
{

    public enum JTGen
    {
        NXNativ,
        TCUpdate,
    }
}
