using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	#region CT_LegendPos

	/// <summary>
	/// Legend Position
	/// </summary>
	internal class CT_LegendPos
	{

		#region Constants

		/// <summary>
		/// Schema default legend position; Read below uses it when the attribute is missing, and b
		/// when it is unparsable.
		/// </summary>
		internal const ST_LegendPos DefaultVal = ST_LegendPos.r;

		#endregion // Constants

		#region — Public Properties —

		/// <summary>
		/// Legend Value
		/// </summary>
		public ST_LegendPos Val
		{
			get
			{
				return this.valField;
			}
			set
			{
				this.valField = value;
			}
		}

		#endregion // Public Properties

		#region Internal Methods

		/// <summary>
		/// Read the attributes from the current element
		/// </summary>
		/// <param name="val">Output Legend Position attribute</param>
		internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out ST_LegendPos val)
		{
			// Value used when the element has no val attribute.
			val = DefaultVal;
			foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attributeName = attributeValue.AttributeName;
				switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "val":
						// Unknown text falls back to b rather than throwing.
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_LegendPos>(attributeValue.Value, ST_LegendPos.b);
						break;
				}
			}
		}

		internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, ST_LegendPos val)
		{
			// The element is left open; the caller closes it.
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			string attributeValue = null;
			string attributeName = null;
			attributeName = "val";
			// Enum member names must match the schema tokens, since they are written through the
			// shared mapping.
			attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_LegendPos>(val);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
		} 

		#endregion // Internal Methods

		#region — ToString() —

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="Object"/>.
		/// </summary>
		public override string ToString()
		{
			Type thisType = this.GetType();
			return thisType != null ? thisType.Name : base.ToString();
		}

		#endregion // ToString()

		#region — Private Properties —

		#region Val

		private ST_LegendPos valField;

		#endregion // Val

		#endregion // Private Properties
	} 

	#endregion // CT_LegendPos
}
