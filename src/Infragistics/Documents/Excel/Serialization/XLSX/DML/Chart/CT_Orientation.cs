namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using System;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Excel;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	/// <summary>
	/// Holds the val attribute of a scaling orientation element. As with CT_AxPos, the static
	/// members work on the bare enum.
	/// </summary>
	internal class CT_Orientation
	{
		private ST_Orientation valField;

		
		public ST_Orientation Val
		{
			get 
			{
				return valField;
			}
			set
			{
				valField = value;
			}
		}


		internal static void Read(XmlPartManagerBase partManager, out ST_Orientation val)
		{
			// ST_Orientation._default is kept when val is missing, and it is also the fallback
			// passed to the parse.
			val = ST_Orientation._default;

			foreach (AttributeValue attrVal in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo qName = attrVal.AttributeName;

				String attrName = qName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attrName)
				{
					case "val":
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(attrVal.Value, ST_Orientation._default);
						break; 
				}
			}
		}

		/// <summary>
		/// Opens the element under the "c" prefix and writes val. No end tag is written here.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_Orientation val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");

			System.String outerphstr;
			System.String attrName;

			attrName = "val";
			outerphstr = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_Orientation>(val);


			partManager.XmlWriteManager.WriteAttribute(attrName, outerphstr);
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			System.Type type = this.GetType();

			if (type != null)
				return type.Name;

			return base.ToString();
		}
	}
}
