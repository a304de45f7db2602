using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{

	using XmlPartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase;
	using AttributeValue = Infragistics.Documents.OfficeOpenXml.Core.AttributeValue;
	using QualifiedNameInfo = Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo;

	/// <summary>
	/// CT_FontSize SpreadsheetML
	/// </summary>
	internal class CT_FontSize
	{
		public CT_FontSize()
		{
		}
		
		/// <summary>
		/// Gets or sets the Val.
		/// </summary>
		/// <value>a <see langword="double" /> value</value>
		public double Val { get; set; }

		#region Methods
		internal static void Read(XmlPartManagerBase partManager, out double val)
		{
			// A missing val gives a size of 0. double.Parse throws on text that cannot be parsed.
			val = 0;

			// iterate through the attributes of the current element
			System.Collections.Generic.List<AttributeValue> attributes = partManager.XmlReadManager.CurrentElementAttributes;
			for (int a = 0; a < attributes.Count; a++)
			{
				AttributeValue attribute = attributes[a];
				QualifiedNameInfo attributeName = attribute.AttributeName;
				string attrName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
				if (attrName == "val")
				{
					// Invariant culture reads "10.5" as ten and a half on every machine. A culture
					// that uses a decimal comma would read it differently or throw.
					val = double.Parse(
						attribute.Value, 
						global::System.Globalization.CultureInfo.InvariantCulture);
				}
			}
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, double val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName);

			string attrVal = null;
			string attrName = null;

			// write the attributes
			attrName = "val";
			// The round-trip format "R" writes enough digits for double.Parse to give back the
			// same double. For example, 11 is written as "11" and 10.5 as "10.5".
			attrVal = val.ToString("R", global::System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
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
