namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using System;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	/// <summary>
	/// Holds the val attribute of an axis position element. Read and Write work on the bare enum
	/// value, not on an instance.
	/// </summary>
	internal class CT_AxPos
	{
		private ST_AxPos valField;


		public ST_AxPos Val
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

		internal static void Read(XmlPartManagerBase partManager, out ST_AxPos val)
		{
			// ST_AxPos.b is kept when the element has no val attribute, and it is also the
			// fallback passed to the enum parse.
			val = ST_AxPos.b;

			foreach (AttributeValue attrVal in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo qName = attrVal.AttributeName;

				String attrName = qName.GetStrictQualifiedName(partManager.DocumentManager);

				// Names are compared after strict qualification, and any attribute other than val
				// is ignored.
				switch (attrName)
				{
					case "val":
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(attrVal.Value, ST_AxPos.b);
						break; 
				}
			}
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_AxPos val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");

			System.String outerphstr;
			System.String attrName;

			
			attrName = "val";
			outerphstr = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_AxPos>(val);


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
