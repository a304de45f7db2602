/*
 * Master type: Unknown (0, the default), AP or SP.
 */
namespace JobManager.CmdTools.QuaneTo_2012_03
{

    public enum UGMasterType
    {
        Unknown,
        AP,
        SP
    }
}
