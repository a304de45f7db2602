/*
 * Represents one numeric data point: an index attribute and a double value, with helpers that read
 * the index and write the start tag.
 */
using Infragistics.Documents.OfficeOpenXml.Core; 
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions; 
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers; 
using System.Globalization; 
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	// 
	// <scheme name="ChartEx">
	//   
	//   <complexType name="CT_NumericVal">
	//     <simpleContent>
	//       <extension base="xsd:double">
	//         <attribute name="idx" type="xsd:unsignedInt" use="required" /> 
	//       </extension>
	//     </simpleContent>
	//   </complexType>
	//   
	// </scheme>
	//
	internal class CT_NumericValue
	{

		public uint Idx { get; set; }

		public double Value { get; set; }
		#region Overrides
        /// <summary>
        /// Formats with the invariant culture, so a value of 1.5 prints as "1.5" even where the
        /// current culture uses a comma as decimal separator.
        /// </summary>
        public override string ToString()
        {
			double v = this.Value; 
			string result = v.ToString(global::System.Globalization.CultureInfo.InvariantCulture); 
			return result; 
        }
		#endregion 
		/// <summary>
		/// Only Idx comes from the attributes; Value is left at 0 and has to be filled from the
		/// element's text by the caller.
		/// </summary>
		internal static CT_NumericValue Read(XmlPartManagerBase partManager)
		{
			uint idx;

			CT_NumericValue.Read(partManager, out idx);
			CT_NumericValue returnValue = new CT_NumericValue();
			returnValue.Idx = idx;
			return returnValue;
		}
		internal static void Read(XmlPartManagerBase partManager, out uint idx)
		{

			idx = 0;
			foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{ 
					case "idx":
						idx = uint.Parse(attrValue.Value); 
						break; 
				}
			}
		}
		/// <summary>
		/// Writes the start tag and the idx attribute only, formatted with the invariant culture,
		/// so the caller writes the numeric text and closes the element.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, uint idx, string elementName)
		{

			// Write the element start tag. 
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx"); 
			partManager.XmlWriteManager.WriteAttribute("idx", idx.ToString(global::System.Globalization.CultureInfo.InvariantCulture)); 
		}
	}
}
