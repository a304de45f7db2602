namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    #region Using Directives
    using Infragistics.Documents.Excel.Serialization;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    #endregion

    // This group contains elements that defines the properties to use for underline stroke when underlining this run.

    /// <summary>
    /// Group: Text Underline Line.
    /// </summary>
    /// <remarks>
    /// This group contains elements that defines the properties to use for underline stroke when underlining this run.
    /// </remarks>
    internal class EG_TextUnderlineLine
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EG_TextUnderlineLine"/> class.
        /// </summary>
        public EG_TextUnderlineLine()
        {
        }
        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the value of the 'uLn' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/uLn.
        /// </summary >
        public CT_LineProperties_DML ULn
        {
            // ULn holds explicit line properties for the underline, while ULnTx is a separate
            // follow-text element. Both may be null.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'uLnTx' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/uLnTx.
        /// </summary >
        public CT_TextUnderlineLineFollowText ULnTx
        {
            get;
            set;
        }
        #endregion
        #region Methods

        #region Public Methods

        /// <summary>
        /// Saves the instance of the EG_TextUnderlineLine into the specified partManager.
        /// </summary>
        /// <param name="partManager">The instance of the <see cref="XmlPartManagerBase"/> used to create the serialized
        /// part into.</param>
        /// <param name="saveManager">The instance of the save manager.</param>
        /// <param name="writer">The instance of the <see cref="XmlWriteManager"/> used to write the xml content of the part.</param>
        /// <param name="elementName">The name of the element.</param>
        /// <remarks>
        /// <para class="body">
        /// This method will write the current instance into the specified partManager. In addition, all
        /// child elements that are not of simple .NET types will also be serialized as child parts/relationships
        /// to the current one where applicable.
        /// </para>
        /// </remarks>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // ULn is written before ULnTx. When both are set, both are written, since nothing here
            // enforces a choice between them.
            if (this.ULn != null)
            {
                this.ULn.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/uLn");
            }

            if (this.ULnTx != null)
            {
                this.ULnTx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/uLnTx");
            }
        }

        /// <summary>
        /// Sets the specified property value.
        /// </summary>
        /// <param name="propId">The id of the property to set.</param>
        /// <param name="value">The value that needs to be set.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // A wrong-typed or null value clears the property through the 'as' cast. Ids outside
            // this group are ignored.
            switch (propId)
            {
                case ElementPropertyIds.ULn:
                    this.ULn = value as CT_LineProperties_DML;
                    return;
                case ElementPropertyIds.ULnTx:
                    this.ULnTx = value as CT_TextUnderlineLineFollowText;
                    return;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the item has the specified property.
        /// </summary>
        /// <param name="propId">The id of the property to check for.</param>
        /// <returns>True if the property has any value.</returns>
        public bool HasProperty(ElementPropertyIds propId)
        {
            // This reports that the id belongs to this group, regardless of whether ULn or ULnTx
            // currently holds a value.
            switch (propId)
            {
                case ElementPropertyIds.ULn:
                case ElementPropertyIds.ULnTx:
                    return true;
            }

            return false;
        }
        #endregion
        #endregion
    }
}
