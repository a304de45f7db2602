/*
 * Watch-file kinds; pass being absent, compare_stp is 0 and the default.
 */
namespace JobManager.CmdTools
{

    public enum CadiqWatchFileTypeEnum
    {
        compare_stp,
        compare_jt,
        capture_prt,
    }
}
