/*
 * Holds the chart setting for how blank cells are displayed, and moves it to and from the val
 * attribute of an XML element through the part manager's read and write managers. Read and Write
 * are static and work on plain enum values rather than on an instance, so the caller copies a read
 * result into Val or passes Val in when writing.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	#region CT_DispBlanksAs

	/// <summary>
	/// Display Blanks as
	/// </summary>
	internal class CT_DispBlanksAs
	{

		#region Constants

		internal const ST_DispBlanksAs DefaultVal = ST_DispBlanksAs.zero;

		#endregion // Constants

		#region — Public Properties —

		/// <summary>
		/// Display Blank As Setting
		/// </summary>
		public ST_DispBlanksAs Val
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
		/// <param name="val">Output Display Blank As Setting attribute</param>
		internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out ST_DispBlanksAs val)
		{
			// The result starts at span, so an element with no val attribute reports span.
			val = ST_DispBlanksAs.span;
			foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attributeName = attributeValue.AttributeName;
				// Attributes are matched by strict qualified name and any other attribute is
				// skipped; if val appeared more than once, the last one would win.
				switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "val":
						// Text that does not parse as an ST_DispBlanksAs member gives span instead
						// of an exception, so loading continues.
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DispBlanksAs>(attributeValue.Value, ST_DispBlanksAs.span);
						break;
				}
			}
		}

		internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, ST_DispBlanksAs val)
		{
			// Opens the element with the c prefix and always writes val, even when it holds a
			// default; this method does not end the element.
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			string attributeValue = null;
			string attributeName = null;
			attributeName = "val";
			attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_DispBlanksAs>(val);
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
			// Returns the runtime type name, so a subclass would report its own name.
			return thisType != null ? thisType.Name : base.ToString();
		}

		#endregion // ToString()

		#region — Private Properties —

		#region Val

		private ST_DispBlanksAs valField;

		#endregion // Val

		#endregion // Private Properties
	}

	#endregion // CT_DispBlanksAs
}
