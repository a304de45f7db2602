/*
 * CPU utilization result OK, WRN, ERR or UNK; OK is 0, the default.
 */
namespace JobManagerCSLib.HostSystemUsage
{
    public enum HostCPUUtilizationResultEnum
    {
        OK,
        WRN,
        ERR,
        UNK,
    }
}
