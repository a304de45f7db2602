using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// Text Bullet Type
    ///  <br/><para>Element name: bu[None|AutoNum|Char|Blip]</para>
    ///  <br/><para>Complex Type: EG_TextBullet</para>
    /// </summary>
    internal class EG_TextBullet : ISupportSetProperty
    {
        #region public properties

        /// <summary>
        /// No Bullet
        /// If this element is present, then no bullet shall be tied to the corresponding paragraph.
        ///
        /// <para>Element name: buNone </para>
        /// <para>Complex Type: CT_TextNoBullet</para>
        /// </summary>
        public CT_TextNoBullet BuNone { get; set; }

        /// <summary>
        /// Automatically Numbered Bullet
        /// This element specifies that a numbered bullet shall be displayed for this paragraph.The
        /// attributes of the numbering scheme if present indicate where autonumbering shall be to
        /// begin from as well as the format of the numbering scheme used.
        ///
        /// <para>Element name: buAutoNum </para>
        /// <para>Complex Type: CT_TextAutonumberBullet</para>
        /// </summary>
        public CT_TextAutonumberBullet BuAutoNum { get; set; }

        /// <summary>
        /// Character Bullet
        /// This element specifies that a regular character bullet shall be displayed for this
        /// paragraph.The char attribute defines the character to be used as the bullet
        /// character, and shall be of type Character (§ DrawingML).
        ///
        /// <para>Element name: buChar </para>
        /// <para>Complex Type: CT_TextCharBullet</para>
        /// </summary>
        public CT_TextCharBullet BuChar { get; set; }

        /// <summary>
        /// Picture Bullet
        /// This element specifies a bitmap picture used as the bullet and anEntity ID that
        /// refers to an EmbeddedObjectPart part.This object defines the          inside of the bullet's border, allowing for picture bullets instead of text-based
        /// bullets.The picture inside of the bullet may then have such internal properties
        /// as margin and size, which allow for further manipulation of the picture.
        /// </summary>
        /// <remarks>
        /// [Note: Any change to the bullet size will result in the text
        /// distance from the bullet to be scaled accordingly to keep
        /// relative position. end note]
        /// </remarks>
        /// <para>Element name: buBlip</para>
        /// <para>Complex Type: CT_TextBlipBullet</para>
        public CT_TextBlipBullet BuBlip { get; set; }
        #endregion // public properties

        #region Save implementation
        /// <summary>
        /// Saves the EG_TextBullet.
        /// </summary>
        /// <param name="partManager"></param>
        /// <param name="saveManager"></param>
        /// <param name="writer"></param>
        /// <param name="elementName"></param>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = null)
        {
            // Bullet children are written in the order buNone, buAutoNum, buChar, buBlip, each
            // only when non-null. Every one that is set gets written, so the caller keeps only the
            // wanted bullet type.
            if (this.BuNone != null)
                this.BuNone.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/buNone");

            if (this.BuAutoNum != null)
                this.BuAutoNum.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/buAutoNum");

            if (this.BuChar != null)
                this.BuChar.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/buChar");

            if (this.BuBlip != null)
                this.BuBlip.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/buBlip");
        }
        #endregion // Save implementation

        #region ISupportSetProperty Members

        /// <summary>
        /// Each case stores the value through an "as" cast, so a mismatched type leaves the
        /// property null. Ids outside these four fall through and change nothing.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.BuNone:
                    this.BuNone = value as CT_TextNoBullet;
                    break;
                case ElementPropertyIds.BuAutoNum:
                    this.BuAutoNum = value as CT_TextAutonumberBullet;
                    break;
                case ElementPropertyIds.BuChar:
                    this.BuChar = value as CT_TextCharBullet;
                    break;
                case ElementPropertyIds.BuBlip:
                    this.BuBlip = value as CT_TextBlipBullet;
                    break;
            }
        }

        /// <summary>
        /// Mirrors the four cases in SetProperty. A new bullet type has to be added to both
        /// switches.
        /// </summary>
        public bool HasProperty(ElementPropertyIds propId)
        {
            switch (propId)
            {
                case ElementPropertyIds.BuNone:
                case ElementPropertyIds.BuAutoNum:
                case ElementPropertyIds.BuChar:
                case ElementPropertyIds.BuBlip:
                    return true;
            }
            return false;
        }

        #endregion
    }
}
