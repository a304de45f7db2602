namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    #region Using Directives
    using Infragistics.Documents.Excel.Serialization;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    #endregion

    // This group contains elements that defines the fill properties to use when underlining this run.

    /// <summary>
    /// Group: Text Underline Fill.
    /// </summary>
    /// <remarks>
    /// This group contains elements that defines the fill properties to use when underlining this run.
    /// </remarks>
    internal class EG_TextUnderlineFill
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EG_TextUnderlineFill"/> class.
        /// </summary>
        public EG_TextUnderlineFill()
        {
        }
        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the value of the 'uFill' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/uFill.
        /// </summary >
        public CT_TextUnderlineFillGroupWrapper UFill
        {
            // UFill wraps an explicit fill group, and UFillTx is the follow-text alternative. Each
            // is optional and may be null.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'uFillTx' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/uFillTx.
        /// </summary >
        public CT_TextUnderlineFillFollowText UFillTx
        {
            get;
            set;
        }
        #endregion
        #region Methods

        #region Public Methods

        /// <summary>
        /// Saves the instance of the EG_TextUnderlineFill into the specified partManager.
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
            // UFill is written before UFillTx, and only non-null children are written. Having both
            // set is not prevented here.
            if (this.UFill != null)
            {
                this.UFill.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/uFill");
            }

            if (this.UFillTx != null)
            {
                this.UFillTx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/uFillTx");
            }
        }

        /// <summary>
        /// Sets the specified property value.
        /// </summary>
        /// <param name="propId">The id of the property to set.</param>
        /// <param name="value">The value that needs to be set.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // The 'as' cast makes a mismatched value null, which removes that child from later
            // saves. Unrelated ids are ignored.
            switch (propId)
            {
                case ElementPropertyIds.UFill:
                    this.UFill = value as CT_TextUnderlineFillGroupWrapper;
                    return;
                case ElementPropertyIds.UFillTx:
                    this.UFillTx = value as CT_TextUnderlineFillFollowText;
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
            // This returns true for both underline-fill ids whether or not a value is present,
            // since it reports group membership only.
            switch (propId)
            {
                case ElementPropertyIds.UFill:
                case ElementPropertyIds.UFillTx:
                    return true;
            }

            return false;
        }
        #endregion
        #endregion
    }
}
