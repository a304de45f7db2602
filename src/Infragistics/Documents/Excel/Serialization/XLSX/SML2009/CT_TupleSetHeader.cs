using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization.XLSX.SML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	/// <summary>
	/// TupleSetHeader writer object.
	/// </summary>
	internal class CT_TupleSetHeader
	{

		// Schema type 2009::CT_TupleSetHeader

		private string uniqueNameField;

		private string hierarchyNameField;

		/// <summary>
		/// Creates a <see cref="CT_TupleSetHeader"/> instance.
		/// </summary>
		public CT_TupleSetHeader()
		{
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

		/// <summary>
		/// 2009::HierarchyName
		/// </summary>
		public string HierarchyName
		{
			get
			{
				return hierarchyNameField;
			}
			set
			{
				hierarchyNameField = value;
			}
		}



		#region CT_TupleSetHeader attribute definitions

		/// <summary>
		/// Both outputs start as null and are set only from the current element's attributes; other
		/// attributes are skipped.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out string uniqueName, out string hierarchyName)
		{
			uniqueName = default(string);
			hierarchyName = default(string);


			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attrName = attribute.AttributeName;
				string attrLocalName = attrName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attrLocalName)
				{
					// The element's 'UniqueName' property follows the ST_Xstring schema type definition. A string (XML type "xsd:string") represents a sequence of 
					// characters in Unicode (see §3.3.1.2.5). It does not appear directly in IS 29500, each elements in the IS uses its own types. Elements used to
					// represent a string are composed by either an attribute using the element type "xsd:string" or an XML element using the element type "xsd:string". 
					// A string can be composed by any Unicode character (which are not invalid for XML). Attribute values containing a double quote character ( ” ) 
					// shall be serialized using a corresponding XML escape. 
					case @"uniqueName":
						uniqueName = attribute.Value;
						break;
					// The element's 'HierarchyName' property follows the ST_Xstring schema type definition. A string (XML type "xsd:string") represents a sequence 
					// of characters in Unicode (see §3.3.1.2.5). It does not appear directly in IS 29500, each elements in the IS uses its own types. 
					// Elements used to represent a string are composed by either an attribute using the element type "xsd:string" or an XML element using the element type "xsd:string". 
					// A string can be composed by any Unicode character (which are not invalid for XML). Attribute values containing a double quote character ( ” ) shall be 
					// serialized using a corresponding XML escape. 
					case @"hierarchyName":
						hierarchyName = attribute.Value;
						break;

				}

			}

		}

		/// <summary>
		/// hierarchyName comes before uniqueName here, the reverse of Read's out order, so
		/// positional callers must follow this signature. Null strings are omitted, empty ones are
		/// written, and the caller closes the element.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, string hierarchyName = default(string), string uniqueName = default(string))
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, null);
			string attrVal = null;
			string attrName = null;

			if (hierarchyName != null)
			{
				attrName = @"hierarchyName";
				attrVal = hierarchyName;
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

			if (uniqueName != null)
			{
				attrName = @"uniqueName";
				attrVal = uniqueName;
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

		}

		#endregion // CT_TupleSetHeader attribute definitions
	}
}
