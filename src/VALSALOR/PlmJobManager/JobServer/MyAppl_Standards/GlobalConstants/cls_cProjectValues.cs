using System.Xml.Serialization;

namespace VALSALOR.PlmJobManager.JobServer.MyAppl_Standards.GlobalConstants
{
    public enum ObjectUgMaster_Type
    {
        [XmlEnum("1")]
        UnKown = 1 << 0,
        /// <summary>
        /// The values are bits serialized as "1", "2" and "4". UnKown is 1, so
        /// default(ObjectUgMaster_Type) (0) is unnamed.
        /// </summary>
        [XmlEnum("2")]
        SP = 1 << 1, // Sigle Part   Teileklasse 200     (all other 100er Klassen)
        [XmlEnum("4")]
        AP = 1 << 2 // Assembly Part Zeichnung  500 
    }

    public static class Values
    {
        //cls_DBProvider.AllSettings ( & similar values) 
        public const string DBPreNameP1_gcon = "@DB";

        public const string FsRevName_gcon = "FS";

        public const string FsPreNameP1_gcon = "@FS";

        public const string FsPreName_gcon = "@FS/";
    }
}
