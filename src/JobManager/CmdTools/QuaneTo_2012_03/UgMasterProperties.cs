/*
 * Holds master-part properties written as XML attributes, where -1 counts and an Unknown type mark
 * values not yet set. Also joins and splits the part family name and revision around a "//"
 * delimiter.
 */
using Microsoft.VisualBasic;
namespace JobManager.CmdTools.QuaneTo_2012_03
{
    public class UgMasterProperties
    {
        [System.Xml.Serialization.XmlAttribute()]
        public UGMasterType Type;
        [System.Xml.Serialization.XmlAttribute()]
        public int APLevels;
        [System.Xml.Serialization.XmlAttribute()]
        public int ComponentCount;
        [System.Xml.Serialization.XmlAttribute()]
        public int ComponentCountUnique;
        [System.Xml.Serialization.XmlAttribute()]
        public string PartFamilyName;
        [System.Xml.Serialization.XmlAttribute()]
        public string PartFamilyRev;

        public const string PartFamilyNameRevDelimiter = "//";

        public UgMasterProperties()
        {
            this.Type = UGMasterType.Unknown;
            this.APLevels = -1;
            this.ComponentCount = -1;
            this.ComponentCountUnique = -1;
            this.PartFamilyName = string.Empty;
            this.PartFamilyRev = string.Empty;
        }

        /// <summary>
        /// Name "F" and revision "A" give "F//A"; an empty revision gives "F//".
        /// </summary>
        public string GetPartFamilyNameRev()
        {
            return string.Format("{0}{1}{2}", this.PartFamilyName, UgMasterProperties.PartFamilyNameRevDelimiter, this.PartFamilyRev);
        }

        /// <summary>
        /// "F//A" sets name F and revision A, and any text after a second delimiter is ignored.
        /// Input without "//" becomes the whole name with an empty revision.
        /// </summary>
        public void SetPartFamilyNameRev(string partFamilyNameRev)
        {
            if (partFamilyNameRev.Contains(UgMasterProperties.PartFamilyNameRevDelimiter))
            {
                string[] parts = Strings.Split(partFamilyNameRev, UgMasterProperties.PartFamilyNameRevDelimiter, -1, CompareMethod.Binary);
                this.PartFamilyName = parts[0];
                this.PartFamilyRev = parts[1];
            }
            else
            {
                this.PartFamilyName = partFamilyNameRev;
                this.PartFamilyRev = string.Empty;
            }
        }
    }
}
