namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    #region Using Directives
    using Infragistics.Documents.Excel.Serialization;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    #endregion

    // This group contains elements that specify the props for a custom or preset dash.

    /// <summary>
    /// Group: Line Dash Properties.
    /// </summary>
    /// <remarks>
    /// This group contains elements that specify the props for a custom or preset dash.
    /// </remarks>
    internal class EG_LineDashProperties
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EG_LineDashProperties"/> class.
        /// </summary>
        public EG_LineDashProperties()
        {
        }
        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the value of the 'custDash' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/custDash.
        /// </summary >
        public CT_DashStopList CustDash
        {
            // Either a custom dash stop list or a preset dash can be held. Each is independent and
            // may be null.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'prstDash' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/prstDash.
        /// </summary >
        public CT_PresetLineDashProperties PrstDash
        {
            get;
            set;
        }
        #endregion
        #region Methods

        #region Public Methods

        /// <summary>
        /// Saves the instance of the EG_LineDashProperties into the specified partManager.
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
            // CustDash is written before PrstDash. If both are set, both are written in that
            // order, since nothing here makes them exclusive.
            if (this.CustDash != null)
            {
                this.CustDash.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/custDash");
            }

            if (this.PrstDash != null)
            {
                this.PrstDash.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/prstDash");
            }
        }

        /// <summary>
        /// Sets the specified property value.
        /// </summary>
        /// <param name="propId">The id of the property to set.</param>
        /// <param name="value">The value that needs to be set.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // The 'as' casts turn a value of the wrong type, or null, into null, which clears that
            // dash child. Ids outside this group are ignored.
            switch (propId)
            {
                case ElementPropertyIds.CustDash:
                    this.CustDash = value as CT_DashStopList;
                    return;
                case ElementPropertyIds.PrstDash:
                    this.PrstDash = value as CT_PresetLineDashProperties;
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
            // This returns true for either dash id whether or not the property is set, because it
            // tests group membership, not presence.
            switch (propId)
            {
                case ElementPropertyIds.CustDash:
                case ElementPropertyIds.PrstDash:
                    return true;
            }

            return false;
        }
        #endregion
        #endregion
    }
}
