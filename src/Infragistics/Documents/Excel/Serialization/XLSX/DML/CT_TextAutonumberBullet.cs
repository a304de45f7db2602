namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System;
	using Infragistics.Documents.Excel.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	/// <summary>
	/// Holds an automatic-numbering bullet: a numbering scheme and an optional starting number.
	/// </summary>
	internal class CT_TextAutonumberBullet
	{
		/// <summary>
		/// The default value for the startAt property
		/// </summary>
		internal const int DefaultStartAt = 1;

		private ST_TextAutonumberScheme typeField;
		/// <summary>
		/// Null means the startAt attribute was absent; DefaultStartAt is not applied here.
		/// </summary>
		private System.Nullable<int> startAtField;

		/// <summary>
		/// Gets/sets the type attribute
		/// </summary>
		public ST_TextAutonumberScheme Type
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
		/// <summary>
		/// Gets/sets the startAt attribute
		/// </summary>
		public System.Nullable<int> StartAt
		{
			get 
			{
				return this.startAtField;
			}
			set
			{
				this.startAtField = value;
			}
		}
		// The `type` attribute is required.
		#region Element Reader

		/// <summary>
		/// read the attributes of this element and store them in the specfied variables.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out ST_TextAutonumberScheme type, out System.Nullable<int> startAt)
		{

			// If the type attribute is missing, the type falls back to alphaLcParenBoth instead of
			// staying unset.
			type = ST_TextAutonumberScheme.alphaLcParenBoth;
			// StartAt stays null unless the attribute is found, so the caller can tell "absent"
			// apart from an explicit 1.
			startAt = new System.Nullable<int>();
			// read the attributes
			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attrName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attrName)
				{
					case DMLAttributes.type:
						// An unrecognized scheme string also falls back to alphaLcParenBoth rather
						// than throwing.
						type = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<Infragistics.Documents.OfficeOpenXml.Core.ST_TextAutonumberScheme>(attribute.Value, Infragistics.Documents.OfficeOpenXml.Core.ST_TextAutonumberScheme.alphaLcParenBoth);
						break;

					case DMLAttributes.startAt:
						// A non-integer startAt throws, unlike an unknown type, which falls back.
						startAt = new System.Nullable<int>(int.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture));
						break;
				}
			}
		}

		#endregion

		#region Element Writer

		/// <summary>
		/// write the element for this group of properties using the specified element name.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, System.Nullable<int> startAt, ST_TextAutonumberScheme type)
		{
			// start the element
			partManager.XmlWriteManager.WriteStartElement(elementName, DMLAttributes.a);

			// Only the start tag is written here; the caller is responsible for closing the
			// element.
			string attrValue = null;
			string attrName = null;
			
			// startAt is written only when it has a value, so a null never produces an empty
			// attribute.
			if (startAt.HasValue)
			{
				attrName = DMLAttributes.startAt;
				int value = startAt.Value;
				attrValue = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
			}
			// type is always written, whatever its value.
			attrName = DMLAttributes.type;
			attrValue = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString(type);
			partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
		}
		#endregion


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
