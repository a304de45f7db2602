using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization.XLSX.SML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	/// <summary>
	/// TupleSetRowItem writer object.
	/// </summary>
	internal class CT_TupleSetRowItem
	{

		// Schema type 2009::CT_TupleSetRowItem

		private string uField;

		private string dField;

		/// <summary>
		/// Creates a <see cref="CT_TupleSetRowItem"/> instance.
		/// </summary>
		public CT_TupleSetRowItem()
		{
		}

		/// <summary>
		/// 2009::U
		/// </summary>
		public string U
		{
			get
			{
				return uField;
			}
			set
			{
				uField = value;
			}
		}

		/// <summary>
		/// 2009::D
		/// </summary>
		public string D
		{
			get
			{
				return dField;
			}
			set
			{
				dField = value;
			}
		}



		#region CT_TupleSetRowItem attribute definitions

		/// <summary>
		/// Both values are null when their attributes are missing; an attribute that is present but
		/// empty comes back as an empty string, not null.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out string u, out string d)
		{
			u = default(string);
			d = default(string);


			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attrName = attribute.AttributeName;
				string attrLocalName = attrName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attrLocalName)
				{
					// The element's 'U' property follows the ST_Xstring schema type definition. A string (XML type "xsd:string") represents a sequence of characters in Unicode (see §3.3.1.2.5). 
					// It does not appear directly in IS 29500, each elements in the IS uses its own types. 
					// Elements used to represent a string are composed by either an attribute using the element type "xsd:string" or an XML element using the element type "xsd:string". 
					// A string can be composed by any Unicode character (which are not invalid for XML). Attribute values containing a double quote character ( ” ) shall be serialized using a corresponding XML escape. 
					case @"u":
						u = attribute.Value;
						break;
					// The element's 'D' property follows the ST_Xstring schema type definition. A string (XML type "xsd:string") represents a sequence of characters in Unicode (see §3.3.1.2.5). 
					// It does not appear directly in IS 29500, each elements in the IS uses its own types. 
					// Elements used to represent a string are composed by either an attribute using the element type "xsd:string" or an XML element using the element type "xsd:string". 
					// A string can be composed by any Unicode character (which are not invalid for XML). Attribute values containing a double quote character ( ” ) shall be serialized using a corresponding XML escape. 
					case @"d":
						d = attribute.Value;
						break;

				}

			}

		}

		/// <summary>
		/// Parameters are ordered d then u, the reverse of Read's out order, so callers must pass
		/// them by name or in this order. Each string is written only when non-null, and the
		/// element is not closed.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, string d = default(string), string u = default(string))
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, null);
			string attrVal = null;
			string attrName = null;

			if (d != null)
			{
				attrName = @"d";
				attrVal = d;
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

			if (u != null)
			{
				attrName = @"u";
				attrVal = u;
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);
			}

		}

		#endregion // CT_TupleSetRowItem attribute definitions
	}
}
