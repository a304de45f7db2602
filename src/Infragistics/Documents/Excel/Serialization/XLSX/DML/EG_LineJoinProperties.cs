namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    #region Using Directives
    using Infragistics.Documents.Excel.Serialization;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    #endregion

    // This group contains elements that specify how two lines that share an endpoint should be drawn.

    /// <summary>
    /// Group: Line Join Properties.
    /// </summary>
    /// <remarks>
    /// This group contains elements that specify how two lines that share an endpoint should be drawn.
    /// </remarks>
    internal class EG_LineJoinProperties
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EG_LineJoinProperties"/> class.
        /// </summary>
        public EG_LineJoinProperties()
        {
        }
        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the value of the 'bevel' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/bevel.
        /// </summary >
        public CT_LineJoinBevel Bevel
        {
            // The three join styles are stored separately, and nothing here stops more than one
            // from being set at once.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'miter' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/miter.
        /// </summary >
        public CT_LineJoinMiterProperties Miter
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value of the 'round' element,
        /// http://purl.oclc.org/ooxml/drawingml/main/round.
        /// </summary >
        public CT_LineJoinRound Round
        {
            get;
            set;
        }
        #endregion
        #region Methods

        #region Public Methods

        /// <summary>
        /// Saves the instance of the EG_LineJoinProperties into the specified partManager.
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
            // Each non-null join child is written in the order bevel, miter, round. Null children
            // produce no output.
            if (this.Bevel != null)
            {
                this.Bevel.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bevel");
            }

            if (this.Miter != null)
            {
                this.Miter.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/miter");
            }

            if (this.Round != null)
            {
                this.Round.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/round");
            }
        }

        /// <summary>
        /// Sets the specified property value.
        /// </summary>
        /// <param name="propId">The id of the property to set.</param>
        /// <param name="value">The value that needs to be set.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // A value that is not of the expected join type becomes null through the 'as' cast and
            // clears that property. Other ids leave the instance unchanged.
            switch (propId)
            {
                case ElementPropertyIds.Bevel:
                    this.Bevel = value as CT_LineJoinBevel;
                    return;
                case ElementPropertyIds.Miter:
                    this.Miter = value as CT_LineJoinMiterProperties;
                    return;
                case ElementPropertyIds.Round:
                    this.Round = value as CT_LineJoinRound;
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
            // Membership test only: the three join ids return true even when the property is null.
            switch (propId)
            {
                case ElementPropertyIds.Bevel:
                case ElementPropertyIds.Miter:
                case ElementPropertyIds.Round:
                    return true;
            }

            return false;
        }
        #endregion
        #endregion
    }
}
