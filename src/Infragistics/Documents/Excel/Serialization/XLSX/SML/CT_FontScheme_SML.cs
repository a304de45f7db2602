/*
 * Converts an element with a single val attribute to and from an ST_FontScheme value. Read scans
 * the current element's attributes through the part manager's read manager and returns the value
 * by out parameter; Write starts the named element and writes val, but does not end the element
 * itself.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{

	using ST_FontScheme = Infragistics.Documents.OfficeOpenXml.Excel.ST_FontScheme;
	using XmlPartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase;
	using XmlNamespaceDefinitionBase = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase;
	using AttributeValue = Infragistics.Documents.OfficeOpenXml.Core.AttributeValue;
	using QualifiedNameInfo = Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo;

	/// <summary>
	/// CT_FontScheme_SML SpreadsheetML
	/// </summary>
	internal class CT_FontScheme_SML
	{
		public CT_FontScheme_SML()
		{
		}
		
		/// <summary>
		/// Gets or sets the Val.
		/// </summary>
		/// <value>a <see cref="ST_FontScheme" /> value</value>
		public ST_FontScheme Val { get; set; }

		#region Methods
		internal static void Read(XmlPartManagerBase partManager, out ST_FontScheme val)
		{
			// An element with no val attribute reads as none; none is also passed as the fallback
			// to the enum parser.
			val = ST_FontScheme.none;

			// iterate through the attributes of the current element
			System.Collections.Generic.List<AttributeValue> attributes = partManager.XmlReadManager.CurrentElementAttributes;
			for (int a = 0; a < attributes.Count; a++)
			{
				AttributeValue attribute = attributes[a];
				QualifiedNameInfo attributeName = attribute.AttributeName;
				string attrName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
				// Each name is resolved to its strict qualified form before comparing, and if val
				// occurs more than once the last one wins.
				if (attrName == "val")
				{
					val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_FontScheme>(
						attribute.Value, ST_FontScheme.none);
				}
			}
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_FontScheme val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName);

			string attrVal = null;
			string attrName = null;

			// write the attributes
			attrName = "val";
			// Unlike Read, val is written unconditionally, so an element read without val gets an
			// explicit val on output.
			attrVal = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_FontScheme>(val);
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
			// Returns the runtime type name, so a subclass reports its own name.
			Type currentType = this.GetType();
			return currentType != null ? currentType.Name : base.ToString();
		}

		#endregion //ToString Method
	}
}
