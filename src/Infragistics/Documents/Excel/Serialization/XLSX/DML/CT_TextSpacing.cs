namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System;
	using Infragistics.Documents.Excel.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
	using Infragistics.Documents.Excel.Serialization.XLSX.DML;

	/// <summary>
	/// Line or paragraph spacing, given either as a percentage (SpcPct) or in points (SpcPts).
	/// </summary>
	internal class CT_TextSpacing : ISupportSetProperty
	{
		private object itemField;

		/// <summary>
		/// Returns the name of the type
		/// </summary>
        public override string ToString()
        {
            Type type = this.GetType();
            if (null != type)
                return type.Name;
            else
                return base.ToString();
        }

		/// <summary>
		/// Gets/sets the group element
		/// </summary>
		public object Item
		{
			get 
			{
				return this.itemField;
			}
			set
			{
				this.itemField = value;
			}
		}
		
        #region ISupportSetProperty Members

        /// <summary>
        /// Gets/sets the SpcPct element
        /// </summary>
		public CT_TextSpacingPercent SpcPct
        {
            // Filled only through the explicit ISupportSetProperty implementation, so callers must
            // go through the interface.
            get;
            set;
        }
        /// <summary>
        /// Gets/sets the SpcPts element
        /// </summary>
		public CT_TextSpacingPoint SpcPts
        {
            get;
            set;
        }

        /// <summary>
        /// Sets a property of the instance
        /// </summary>
        /// <param name="propId">the element property id</param>
        /// <param name="value">the property value</param>
    void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
        {
            // Each case sets only its own property, so if both child elements occur, both are
            // kept.
            switch (propId)
            {
                case ElementPropertyIds.SpcPct:
                    this.SpcPct = value as CT_TextSpacingPercent;
                    break;
                case ElementPropertyIds.SpcPts:
                    this.SpcPts = value as CT_TextSpacingPoint;
                    break;
            }
        }
        #endregion //ISupportSetProperty Members


        /// <summary>
        /// Saves the content of the element instance using the specified element name.
        /// </summary>
        /// <param name="partManager">the <see cref="Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase"/> managing the relationship part of the element being serialized.</param>
        /// <param name="saveManager">the <see cref="WorkbookSaveManagerExcel2007"/> managing the serialization.</param>
        /// <param name="writer">the <see cref="Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager"/> used to write the element.</param>
        /// <param name="elementName">the name of the element</param>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Writes only an empty element; neither the Item value nor the spacing children are
            // written.
            writer.WriteStartElement(elementName, "a");
            
            writer.WriteEndElement();
        }
	}
}
