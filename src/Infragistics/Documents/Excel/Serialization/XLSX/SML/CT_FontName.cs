using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{

	using XmlPartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase;
	using AttributeValue = Infragistics.Documents.OfficeOpenXml.Core.AttributeValue;
	using QualifiedNameInfo = Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo;

	/// <summary>
	/// CT_FontName SpreadsheetML
	/// </summary>
	internal class CT_FontName
	{
		public CT_FontName()
		{
		}
		
		/// <summary>
		/// Gets or sets the Val.
		/// </summary>
		/// <value>a <see langword="string"/> value</value>
		public string Val { get; set; }

		#region Methods
		/// <summary>
		/// val is null when the attribute is absent. The text is kept exactly as read, with no
		/// trimming.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out string val)
		{
			val = null;

			// iterate through the attributes of the current element
			System.Collections.Generic.List<AttributeValue> attributes = partManager.XmlReadManager.CurrentElementAttributes;
			for (int a = 0; a < attributes.Count; a++)
			{
				AttributeValue attribute = attributes[a];
				QualifiedNameInfo attributeName = attribute.AttributeName;
				string attrName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
				if (attrName == "val")
				{
					val = attribute.Value;
				}
			}
		}

		/// <summary>
		/// The val attribute is skipped for a null name, so the element is written with no val
		/// attribute, as happens when the name is absent on read.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, string val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName);

			string attrVal = null;
			string attrName = null;

			// write the attributes
			if (val != null)
			{
				attrName = "val";
				attrVal = val;
				partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
			}
		}
		#endregion//Methods

		#region ToString Method

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			Type currentType = this.GetType();
			return currentType != null ? currentType.Name : base.ToString();
		}

		#endregion //ToString Method
	}
}
