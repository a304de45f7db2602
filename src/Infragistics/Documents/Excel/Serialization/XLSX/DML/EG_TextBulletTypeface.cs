using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// Text Bullet Typeface
    ///  <br/><para>Element name: bu[FontTx|Font]</para>
    ///  <br/><para>Complex Type: EG_TextBulletTypeface</para>
    /// </summary>
    internal class EG_TextBulletTypeface : ISupportSetProperty
    {
        #region public properties

        /// <summary>
        /// Specifies that the  buFont element in a paragraph's
        /// <![CDATA[<pPr>]]> or <![CDATA[<lvl<#>pPr>]]>
        /// properties should use the font in the inherited list style,
        /// even if the buFont element is present.
        ///
        /// <para>Element name: buFontTx </para>
        /// <para>Complex Type: CT_TextBulletTypefaceFollowText</para>
        /// </summary>
        /// <seealso cref="BuFont"/>
        public CT_TextBulletTypefaceFollowText BuFontTx { get; set; }

        /// <summary>
        /// Specifies that a specific font shall be used to display this bullet character.
        ///
        /// <para>Element name: buFont </para>
        /// <para>Complex Type: CT_TextFont</para>
        /// </summary>
        public CT_TextFont BuFont { get; set; }
        #endregion // public properties

        #region Save implementation
        /// <summary>
        /// Saves the EG_TextBulletTypeface.
        /// </summary>
        /// <param name="partManager"></param>
        /// <param name="saveManager"></param>
        /// <param name="writer"></param>
        /// <param name="elementName"></param>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = null)
        {
            // buFontTx is written before buFont, each only when set. If both are present, both are
            // written.
            if (this.BuFontTx != null)
                this.BuFontTx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/buFontTx");

            if (this.BuFont != null)
                this.BuFont.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/buFont");
        }
        #endregion // Save implementation

        #region ISupportSetProperty Members

        /// <summary>
        /// The "as" cast turns a value of the wrong type into null rather than an exception.
        /// Unlisted ids are ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.BuFont:
                    this.BuFont = value as CT_TextFont;
                    break;
                case ElementPropertyIds.BuFontTx:
                    this.BuFontTx = value as CT_TextBulletTypefaceFollowText;
                    break;
            }
        }

        /// <summary>
        /// Returns true for exactly the two ids SetProperty stores.
        /// </summary>
        public bool HasProperty(ElementPropertyIds propId)
        {
            switch (propId)
            {
                case ElementPropertyIds.BuFont:
                case ElementPropertyIds.BuFontTx:
                    return true;
            }
            return false;
        }

        #endregion
    }
}
