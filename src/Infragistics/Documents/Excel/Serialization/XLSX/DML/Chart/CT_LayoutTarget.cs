using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	#region CT_LayoutTarget

	/// <summary>
	/// Target Element
	/// </summary>
	internal class CT_LayoutTarget
	{
		#region Constants

		/// <summary>
		/// Schema default target; Read below uses it when the attribute is missing or
		/// unparsable.
		/// </summary>
		internal const ST_LayoutTarget DefaultVal = ST_LayoutTarget.outer;

		#endregion // Constants

		#region — Public Properties —

		/// <summary>
		/// Layout Target Model
		/// </summary>
		public ST_LayoutTarget Val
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
		/// <param name="val">Output Layout Target Model attribute</param>
		internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out ST_LayoutTarget val)
		{
			// Value used when the element has no val attribute.
			val = DefaultVal;
			foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attributeName = attributeValue.AttributeName;
				switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "val":
						// Unknown text falls back to the default instead of throwing.
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_LayoutTarget>(attributeValue.Value, DefaultVal);
						break;
				}
			}
		}

		internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, ST_LayoutTarget val)
		{
			// The element is left open; the caller must close it.
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			string attributeValue = null;
			string attributeName = null;
			attributeName = "val";
			// The value is always written, even when it equals the default.
			attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_LayoutTarget>(val);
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

		private ST_LayoutTarget valField;

		#endregion // Val

		#endregion // Private Properties
	} 

	#endregion // CT_LayoutTarget
}
