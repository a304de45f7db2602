using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// Contains definition for the color of the paragraph's bullet.
    ///  <br/><para>Element name: bu[Clr|ClrTx]</para>
    ///  <br/><para>Complex Type: EG_TextBulletColor</para>
    /// </summary>
    internal class EG_TextBulletColor : ISupportSetProperty
    {
        #region public properties

        /// <summary>
        /// Color Specified by Paragraph Text Color
        /// If a Color is specified for the bullet using either the buClr element, then
        /// that color shall be used, instead of the color specified by this element.
        ///
        /// <para>Element name: buClrTx </para>
        /// <para>Complex Type: CT_TextBulletColorFollowText</para>
        /// </summary>
        public CT_TextBulletColorFollowText BuClrTx { get; set; }

        /// <summary>
        /// Bullet Color
        /// This element specifies that a specific color shall be used to formattherespective
        /// bullet characters.Otherwise, the color specified by the buClrTx element shall be used
        /// if specified, and if no color is specified, then the text color shall be used in it's place.
        ///
        /// <para>Element name: buClr </para>
        /// <para>Complex Type: CT_Color</para>
        /// </summary>
        public CT_Color_DML BuClr { get; set; }

        #endregion // public properties

        #region Save implementation
        /// <summary>
        /// Saves the EG_TextBulletColor.
        /// </summary>
        /// <param name="partManager"></param>
        /// <param name="saveManager"></param>
        /// <param name="writer"></param>
        /// <param name="elementName"></param>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = null)
        {
            // Each child is written only when set, buClrTx first, then buClr. Both are written if
            // both are set, so callers decide which one to keep.
            if (this.BuClrTx != null)
                this.BuClrTx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/buClrTx");

            if (this.BuClr != null)
                this.BuClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/buClr");
        }
        #endregion // Save implementation

        #region ISupportSetProperty Members

        /// <summary>
        /// Values are cast with "as", so a value of the wrong type clears the property instead of
        /// throwing. Ids not listed here are ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.BuClrTx:
                    this.BuClrTx = value as CT_TextBulletColorFollowText;
                    break;
                case ElementPropertyIds.BuClr:
                    this.BuClr = value as CT_Color_DML;
                    break;
            }
        }

        /// <summary>
        /// Returns true for exactly the ids that SetProperty handles. Keep the two switches in step
        /// when adding an element.
        /// </summary>
        public bool HasProperty(ElementPropertyIds propId)
        {
            switch (propId)
            {
                case ElementPropertyIds.BuClrTx:
                case ElementPropertyIds.BuClr:
                    return true;
            }
            return false;
        }

        #endregion
    }
}
