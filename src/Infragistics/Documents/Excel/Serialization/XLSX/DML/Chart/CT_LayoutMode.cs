using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	#region CT_LayoutMode

	/// <summary>
	/// Layout Mode
	/// </summary>
	internal class CT_LayoutMode
	{

		#region Constants

		/// <summary>
		/// Schema default mode; Read below uses it when the attribute is missing or unparsable.
		/// </summary>
		internal const ST_LayoutMode DefaultVal = ST_LayoutMode.factor;

		#endregion // Constants
		
		#region — Public Properties —

		/// <summary>
		/// Layout Mode Value
		/// </summary>
		public ST_LayoutMode Val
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
		/// <param name="val">Output Layout Mode Value attribute</param>
		internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out ST_LayoutMode val)
		{
			// Value used when the element carries no val attribute.
			val = DefaultVal;
			foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attributeName = attributeValue.AttributeName;
				switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "val":
						// Unrecognized text falls back to the schema default instead of throwing, so loading
						// continues.
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_LayoutMode>(attributeValue.Value, DefaultVal);
						break;
				}
			}
		}

		internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, ST_LayoutMode val)
		{
			// The element is opened but not closed; the caller writes the end element.
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			string attributeValue = null;
			string attributeName = null;
			attributeName = "val";
			// The value is always written explicitly, with names mapped through the shared enum
			// table.
			attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_LayoutMode>(val);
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

		private ST_LayoutMode valField;

		#endregion // Val

		#endregion // Private Properties
	}

	#endregion // CT_LayoutMode
}
