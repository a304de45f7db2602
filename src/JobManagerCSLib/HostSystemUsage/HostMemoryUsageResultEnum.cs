/*
 * Memory usage result OK, WRN, ERR or UNK; OK is 0, the default.
 */
namespace JobManagerCSLib.HostSystemUsage
{
    public enum HostMemoryUsageResultEnum
    {
        OK,
        WRN,
        ERR,
        UNK,
    }
}
