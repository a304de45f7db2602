/*
 * Get and send action codes; their values 1, 2, 4, 8 and 16 never overlap.
 */
namespace VALSALOR.PlmJobManager.JobServer.SAPPLM
{
    public enum getDataAction_enum
    {
        CheckOutLockNO = 1,
        CheckOutLockYES = 2
    }

    public enum sendDataAction_enum
    {
        CheckIn = 4,
        Unlock = 8,
        CheckInSkip = 16
    }
}
