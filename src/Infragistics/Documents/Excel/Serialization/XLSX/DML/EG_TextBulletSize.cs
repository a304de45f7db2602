using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// Text Bullet Size
    ///  <br/><para>Element name: bu[SzTx|SzPct|SzPts]</para>
    ///  <br/><para>Complex Type: EG_TextBulletSize</para>
    /// </summary>
    internal class EG_TextBulletSize : ISupportSetProperty
    {
        #region public properties

        /// <summary>
        /// Follow Text Size
        /// This element specifies that the bullet shall be displayed at the same size as the paragraph's text.
        ///
        /// <para>Element name: buSzTx </para>
        /// <para>Complex Type: CT_TextBulletSizeFollowText</para>
        /// </summary>
        public CT_TextBulletSizeFollowText BuSzTx { get; set; }

        /// <summary>
        /// Text Bullet Size Percentage
        /// This element specifies that the bullet shall be displayed at a fixed percentage
        /// of the paragraph's text.If the bullet size is to be a percentage of the text's
        /// size, then this element should be used.For a fixed font size, use the buSzPts element instead.
        ///
        /// <para>Element name: buSzPct </para>
        /// <para>Complex Type: CT_TextBulletSizePercent</para>
        /// </summary>
        public CT_TextBulletSizePercent BuSzPct { get; set; }

        /// <summary>
        /// Text Bullet Size in Points
        /// This element specifies that the bullet shall be displayed at the font specifiedby the
        /// points size given by the val attribute.If a size relative to the paragraph's text size
        /// is desired instead, then the buSzPct element should be used instead.
        ///
        /// <para>Element name: buSzPts </para>
        /// <para>Complex Type: CT_TextBulletSizePoint</para>
        /// </summary>
        public CT_TextBulletSizePoint BuSzPts { get; set; }
        #endregion // public properties

        #region Save implementation
        /// <summary>
        /// Saves the EG_TextBulletSize.
        /// </summary>
        /// <param name="partManager"></param>
        /// <param name="saveManager"></param>
        /// <param name="writer"></param>
        /// <param name="elementName"></param>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = null)
        {
            // Children are written in the order buSzTx, buSzPct, buSzPts, each only when set.
            // Nothing here stops more than one from being written.
            if (this.BuSzTx != null)
                this.BuSzTx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/buSzTx");

            if (this.BuSzPct != null)
                this.BuSzPct.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/buSzPct");

            if (this.BuSzPts != null)
                this.BuSzPts.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/buSzPts");
        }
        #endregion // Save implementation

        #region ISupportSetProperty Members

        /// <summary>
        /// A value of the wrong type is stored as null because of the "as" cast. Ids other than the
        /// three size ids are ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.BuSzPct:
                    this.BuSzPct = value as CT_TextBulletSizePercent;
                    break;
                case ElementPropertyIds.BuSzPts:
                    this.BuSzPts = value as CT_TextBulletSizePoint;
                    break;
                case ElementPropertyIds.BuSzTx:
                    this.BuSzTx = value as CT_TextBulletSizeFollowText;
                    break;
            }
        }

        /// <summary>
        /// Must list the same ids as SetProperty, so that a caller asking before setting gets a
        /// true answer only for ids that are stored.
        /// </summary>
        public bool HasProperty(ElementPropertyIds propId)
        {
            switch (propId)
            {
                case ElementPropertyIds.BuSzPct:
                case ElementPropertyIds.BuSzPts:
                case ElementPropertyIds.BuSzTx:
                    return true;
            }
            return false;
        }

        #endregion
    }
}
