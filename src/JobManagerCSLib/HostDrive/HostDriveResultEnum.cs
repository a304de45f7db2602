/*
 * Drive check result OK, WRN, ERR or UNK; OK is 0 and the default.
 */
namespace JobManagerCSLib.HostDrive
{
    public enum HostDriveResultEnum
    {
        OK,
        WRN,
        ERR,
        UNK,
    }
}
