/*
 * Status values pass, warning, fail and empty, numbered 0 to 3 in this order.
 */
namespace JobManager.CmdTools
{

    public enum CadiqStatusEnum
    {
        pass,
        warning,
        fail,
        empty,
    }
}
