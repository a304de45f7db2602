/*
 * Filter logic kinds: Info, white/black lists, newer/older comparisons, unknown.
 */
namespace JobManager.CmdTools
{

    public enum LTFilterLogic
    {
        Info,
        white,
        black,
        newer,
        older,
        unknown,
    }
}
