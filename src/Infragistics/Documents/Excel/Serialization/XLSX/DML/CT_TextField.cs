namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System;
	using Infragistics.Documents.Excel.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	/// <summary>
	/// A text field: its text, character and paragraph properties, plus the id and type attributes.
	/// </summary>
	internal class CT_TextField : ISupportSetProperty
	{
		private CT_TextCharacterProperties_DML rPrField;
		private CT_TextParagraphProperties_DML pPrField;
		private string tField;
		private string idField;
		private string typeField;

		/// <summary>
		/// Initializes a new instance of the <see cref="CT_TextField"/> class
		/// </summary>
		public CT_TextField()
		{
		}

		/// <summary>
		/// Gets/sets the rPr element
		/// </summary>
		public CT_TextCharacterProperties_DML RPr
		{
			get 
			{
				return this.rPrField;
			}
			set
			{
				this.rPrField = value;
			}
		}
		/// <summary>
		/// Gets/sets the pPr element
		/// </summary>
		public CT_TextParagraphProperties_DML PPr
		{
			get 
			{
				return this.pPrField;
			}
			set
			{
				this.pPrField = value;
			}
		}
		/// <summary>
		/// Gets/sets the t element
		/// </summary>
		public string T
		{
			get 
			{
				return this.tField;
			}
			set
			{
				this.tField = value;
			}
		}
		/// <summary>
		/// Gets/sets the id attribute
		/// </summary>
		public string Id
		{
			get
			{
				return this.idField;
			}
			set
			{
				this.idField = value;
			}
		}
		/// <summary>
		/// Gets/sets the type attribute
		/// </summary>
		public string Type
		{
			get
			{
				return this.typeField;
			}
			set
			{
				this.typeField = value;
			}
		}
		// The `id` attribute is required.
		// The `type` attribute is required.
		#region Element Reader

		/// <summary>
		/// read the attributes of this element and store them in the specfied variables.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out string id, out string type)
		{

			// Both stay null when their attributes are absent; Read does not enforce them.
			id = null;
			type = null;
			// read the attributes
			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attrName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attrName)
				{
					case DMLAttributes.id:
						id = attribute.Value;
						break;

					case DMLAttributes.type:
						// The type is kept as a raw string; it is not parsed into an enumeration.
						type = attribute.Value;
						break;
				}
			}
		}

		#endregion

		#region Element Writer

		/// <summary>
		/// write the element for this group of properties using the specified element name.
		/// </summary>
		/// <param name="type">type is required</param>
		/// <param name="id">id is required</param>
		internal static void Write(XmlPartManagerBase partManager, string elementName, string type, string id)
		{
			// start the element
			partManager.XmlWriteManager.WriteStartElement(elementName, DMLAttributes.a);

			// Only the start tag is written here; the caller must close the element.
			string attrValue = null;
			string attrName = null;
			
			// A null type or id writes no attribute at all; Write does not enforce them either.
			if (type != null)
			{
				attrName = DMLAttributes.type;
				attrValue = type;
				partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
			}
			if (id != null)
			{
				attrName = DMLAttributes.id;
				attrValue = id;
				partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
			}
		}
		#endregion


        #region ISupportSetProperty Members

        /// <summary>
        /// Sets a property of the instance
        /// </summary>
        /// <param name="propId">the element property id</param>
        /// <param name="value">the property value</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // The paragraph properties, character properties and text each arrive as separate ids;
            // any other id is ignored.
            switch (propId)
            {
                case ElementPropertyIds.PPr:
                    this.PPr = value as CT_TextParagraphProperties_DML;
                    break;
                case ElementPropertyIds.RPr:
                    this.RPr = value as CT_TextCharacterProperties_DML;
                    break;
                case ElementPropertyIds.T:
                    // A value that is not a string becomes null through the as cast.
                    this.T = value as string;
                    break;
            }
        }
        #endregion //ISupportSetProperty Members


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
	}
}
