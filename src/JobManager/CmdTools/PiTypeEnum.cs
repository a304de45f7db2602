/*
 * Pi entry kinds: File, Text, Check or Variable.
 */
namespace JobManager.CmdTools
{

    public enum PiTypeEnum
    {
        File,
        Text,
        Check,
        Variable,
    }
}
