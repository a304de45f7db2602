/*
 * Holds one set level's hierarchy index as an int and maps it to and from an XML element's
 * "hierarchy" attribute. Read scans the current element's attributes, and Write starts a new
 * element and adds the attribute to it. Write does not end the element.
 */
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization.XLSX.SML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	/// <summary>
	/// SetLevel writer object.
	/// </summary>
	internal class CT_SetLevel
	{

		// Schema type 2009::CT_SetLevel

		private int hierarchyField;

		/// <summary>
		/// Creates a <see cref="CT_SetLevel"/> instance.
		/// </summary>
		public CT_SetLevel()
		{
		}

		/// <summary>
		/// 2009::Hierarchy
		/// </summary>
		public int Hierarchy
		{
			get
			{
				return hierarchyField;
			}
			set
			{
				hierarchyField = value;
			}
		}



		#region CT_SetLevel attribute definitions

		internal static void Read(XmlPartManagerBase partManager, out int hierarchy)
		{
			// If the element has no hierarchy attribute, the out value stays 0, which looks the
			// same as an explicit 0.
			hierarchy = default(int);


			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attrName = attribute.AttributeName;
				// Attributes whose strict qualified name is not "hierarchy" fall through the
				// switch and are ignored.
				string attrLocalName = attrName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attrLocalName)
				{
					// The element's 'Hierarchy' property follows the ST_Index schema type definition. An non-negative integer value. 
					case @"hierarchy":
						// int.Parse throws on non-numeric text or values beyond the int range,
						// such as "2147483648".
						hierarchy = int.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;

				}

			}

		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, int hierarchy)
		{
			// Unlike the nullable writers, this one always writes hierarchy, even when it is 0.
			partManager.XmlWriteManager.WriteStartElement( elementName, null);
			string attrVal = null;
			string attrName = null;

			attrName = @"hierarchy";
			// The invariant culture keeps the number as plain digits, so 7 is written as "7".
			attrVal = hierarchy.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute( attrName, attrVal);

		}

		#endregion // CT_SetLevel attribute definitions
	}
}
