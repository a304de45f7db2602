/*
 * Section groups C1 to C4, numbered 0 to 3 in declaration order.
 */
namespace JobManager.CmdTools.TCDataQuality_2016_09
{
    using System.Xml.Serialization;


    public enum SectionGroupEnumV1
    {
        C1_Data_incosistencies,
        C2_DataSet_incosistencies,
        C3_Database_incosistencies,
        C4_Database_cleanup,
    }
}
