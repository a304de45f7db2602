using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization.XLSX.SML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.Linq;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	/// <summary>
	/// DataField writer object.
	/// </summary>
	internal class CT_DataField_SML2009
	{

		// Schema type 2009::CT_DataField


		private ST_PivotShowAs? pivotShowAsField;

		/// <summary>
		/// sourceField is an unsigned field index, so negative values cannot be represented.
		/// </summary>
		private uint? sourceFieldField;

		private string uniqueNameField;

		/// <summary>
		/// Creates a <see cref="CT_DataField_SML2009"/> instance.
		/// </summary>
		public CT_DataField_SML2009()
		{
		}

		/// <summary>
		/// 2009::PivotShowAs
		/// </summary>
		public ST_PivotShowAs? PivotShowAs
		{
			get
			{
				return pivotShowAsField;
			}
			set
			{
				pivotShowAsField = value;
			}
		}

		/// <summary>
		/// 2009::SourceField
		/// </summary>
		public uint? SourceField
		{
			get
			{
				return sourceFieldField;
			}
			set
			{
				sourceFieldField = value;
			}
		}

		/// <summary>
		/// 2009::UniqueName
		/// </summary>
		public string UniqueName
		{
			get
			{
				return uniqueNameField;
			}
			set
			{
				uniqueNameField = value;
			}
		}



		#region CT_DataField attribute definitions

		/// <summary>
		/// Each result is null when its attribute is missing; the attributes are read from the
		/// current element only.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out ST_PivotShowAs? pivotShowAs, out uint? sourceField, out string uniqueName)
		{
			pivotShowAs = null;
			sourceField = null;
			uniqueName = null;


			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attrName = attribute.AttributeName;
				string attrLocalName = attrName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attrLocalName)
				{
					// The element's 'PivotShowAs' property follows the ST_PivotShowAs schema type definition. 
					// Enumerated values (XML type "xsd:NCName") define mutually exclusive states. The number of these states is fixed and the list of states is closed. 
					// Enumerated values are defined for the following purposes: (a) To serialize runtime enumerated types whose domain is defined by OOXML instead 
					// of an external standard being re-used (i.e. W3C); (b) To provide tooling structure to those applications that need constant description of known states at design time. 
					// Elements used to represent an enumeration are composed by an attribute using the element type "xsd:NCName", which stores a value belonging to the domain defined in the specification. 
					// Example: A render element may be defined using the "xsd:NCName" element type, such as for instance <x:render val="longitudinal"/> where the val attribute can 
					// store up to three different enumerated values longitudinal, latitudinal and frontal. 
					case @"pivotShowAs":
						// A pivotShowAs value that is not a known enum name is handed to the
						// parser with percentOfParent as its fallback.
						pivotShowAs = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PivotShowAs>(attribute.Value, ST_PivotShowAs.percentOfParent);
						break;
					// The element's 'SourceField' property follows the ST_FieldIndex schema type definition. An unsigned integer (XML type "xsd:unsignedInt") 
					// represents an integer within a finite range. In addition to the properties inherited from its base types, thexsd:unsignedInt datatype has the following specific constraining facets 
					// and values therefore specializes the following constraining facets from the inherited unsigned integer type: maxInclusive = 4,294,967,295 (232 – 1); minInclusive = 0. 
					// The value type is an unsigned 32-bit integer with a maximum value of 4,294,967,295. It is inclusive of 0. 
					case @"sourceField":
						// Parsed with the invariant culture so digits mean the same on every
						// machine; a value that is not an unsigned 32-bit number, such as "-1" or
						// "4294967296", makes uint.Parse throw and ends the read.
						sourceField = uint.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					// The element's 'UniqueName' property follows the ST_Xstring schema type definition. A string (XML type "xsd:string") represents <br>a sequence of characters in Unicode (see §3.3.1.2.5). 
					// It does not appear directly in IS 29500, each elements in the IS uses its own types. 
					// Elements used to represent a string are composed by either an attribute using the element type "xsd:string" or an XML element using the element type "xsd:string". 
					// A string can be composed by any Unicode character (which are not invalid for XML). Attribute values containing a double quote character ( ” ) shall be serialized using a corresponding XML escape. 
					case @"uniqueName":
						uniqueName = attribute.Value;
						break;

				}

			}

		}

		/// <summary>
		/// Attributes go out in alphabetical order, and only for non-null arguments; the element is
		/// left open for the caller to close.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_PivotShowAs? pivotShowAs = default(ST_PivotShowAs?), uint? sourceField = default(uint?), string uniqueName = default(string))
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, null);
			string attrVal = null;
			string attrName = null;

			if (pivotShowAs.HasValue)
			{
				attrName = @"pivotShowAs";
				attrVal = XmlNamespaceDefinitionBase.GetEnumAttributeString(pivotShowAs.Value);
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

			if (sourceField.HasValue)
			{
				attrName = @"sourceField";
				// Formatted with the invariant culture to match the parse in Read, so 12 is always
				// written as "12".
				attrVal = sourceField.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

			if (uniqueName != null)
			{
				attrName = @"uniqueName";
				attrVal = uniqueName;
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

		}

		#endregion // CT_DataField attribute definitions
	}
}
