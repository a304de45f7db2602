/*
 * Dataset kinds with explicit values 1 to 4, so default(UGDatasetRegExEnum) is 0, which matches no
 * named member.
 */
namespace JobManager.CmdTools.DataQuality.ConfigSettings
{
    using System.Data.Common;
    using System.Xml.Serialization;
    using VALSALOR.PlmJobManager.JobServer;
    using VALSALOR.Tools;
    using static VALSALOR.Tools.JF_ToolsFile;
    using JobManager.CmdTools.Contracts;
    using JobManagerResultClassification;
    using TCDataQuality_2016_09;


    public enum UGDatasetRegExEnum
    {
        UGMASTER = 1,
        UGPART = 2,
        UGALTREP = 3,
        OTHER = 4
    }

}
