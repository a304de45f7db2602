/*
 * Represents one string data point, an index plus its text, with a helper that writes the start
 * tag and idx attribute.
 */
using Infragistics.Documents.OfficeOpenXml.Core; 
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions; 
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers; 
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	// 
	// <scheme name="ChartEx">
	//   
	//   <complexType name="CT_StringVal">
	//     <simpleContent>
	//       <extension base="xsd:string">
	//         <attribute name="idx" type="xsd:unsignedInt" use="required" /> 
	//       </extension>
	//     </simpleContent>
	//   </complexType>
	// </scheme>
	//
	internal class CT_StringValue
	{
		
		private uint idxField; 
		private string valueField; 

		public uint Idx
		{
			get
			{
				return this.idxField; 
			}
			set
			{
				this.idxField = value; 
			}
		}

		public string Value
		{
			get
			{
				return this.valueField; 
			}
			set
			{
				this.valueField = value; 
			}
		}
		#region Overrides
        /// <summary>
        /// Returns the text itself, which is null until Value is set.
        /// </summary>
        public override string ToString()
        {
			return this.Value; 
        }
		#endregion 

		/// <summary>
		/// Writes only the start tag and idx, formatted with the invariant culture, so the caller
		/// writes the text content and closes the element.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, uint idx, string elementName)
		{

			// Write the element start tag. 
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx"); 
			partManager.XmlWriteManager.WriteAttribute("idx", idx.ToString(global::System.Globalization.CultureInfo.InvariantCulture)); 
		}
	}
}
