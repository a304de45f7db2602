/*
 * Holds one level of numeric points for a dimension: the points, their declared count, and an
 * optional number format and name. Read pulls the three attributes from the current element into
 * out values, and Write emits the start tag with them. SetProperty appends each pt child to Pt in
 * the order the reader delivers them.
 */
using System; 
using System.Collections.Generic; 
using System.Globalization; 
using Infragistics.Documents.OfficeOpenXml.Core; 
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions; 
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers; 
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	// 
	// <scheme name="ChartEx">
	//   
	//   <complexType name="CT_NumericLevel">
	//     <sequence>
	//       <element name="pt" minOccurs="1" maxOccurs="unbounded">
	//         <complexType>
	//           <choice>
	//             <element name="pt" type="CT_NumericVal" minOccurs="0" maxOccurs="unbounded" /> 
	//           </choice>
	//         </complexType>
	//       </element>
	//       <element name="extLst" type="CT_Extension" minOccurs="0" maxOccurs="1" /> 
	//     </sequence>
	//     <attribute name="ptCount" use="required" type="xsd:unsignedInt" /> 
	//     <attribute name="formatCode" type="xsd:string" /> 
	//     <attribute name="name" type="xsd:string" /> 
	//   </complexType>
	// </scheme>
	//
	internal class CT_NumericLevel : ISupportSetProperty
	{
		
		private uint ptCountField; 
		private string formatCodeField; 
		private string nameField; 
		
		public CT_NumericLevel()
		{
			this.Pt = new List<CT_NumericValue>(); 
		}
		
		/// <summary>
		/// Pt is created empty in the constructor and has a private setter, so callers fill this
		/// one list and it is never null.
		/// </summary>
		public List<CT_NumericValue> Pt { get; private set; }
		
		/// <summary>
		/// PtCount is kept exactly as read or set and is not compared with Pt.Count anywhere in
		/// this class.
		/// </summary>
		public uint PtCount
		{
			get
			{
				return this.ptCountField; 
			}
			set
			{
				this.ptCountField = value; 
			}
		}
		
		public string FormatCode
		{
			get
			{
				return this.formatCodeField; 
			}
			set
			{
				this.formatCodeField = value; 
			}
		}
		
		public string Name
		{
			get
			{
				return this.nameField; 
			}
			set
			{
				this.nameField = value; 
			}
		}
		/// <summary>
		/// Missing attributes leave the starting values: ptCount 0, formatCode and name null.
		/// ptCount is parsed with the invariant culture, so "3" gives 3 under any locale, while
		/// formatCode and name are taken as the raw attribute text.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out uint ptCount, out string formatCode, out string name)
		{

			ptCount = 0;
			formatCode = null;
			name = null;
			foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{ 
					case "ptCount":
						ptCount = uint.Parse(attrValue.Value, global::System.Globalization.CultureInfo.InvariantCulture); 
						break; 
					case "formatCode":
						formatCode = attrValue.Value; 
						break; 
					case "name":
						name = attrValue.Value; 
						break; 
				}
			}
		}
		/// <summary>
		/// formatCode and name are written only when non-null, so a value that was absent on
		/// reading stays absent; ptCount is always written, last. Only the start tag and attributes
		/// are emitted, leaving the points and the end tag to the caller.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, 
			string formatCode, 
			string name, 
			uint ptCount)
		{

			// Write the element start tag. 
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx"); 
			string attrValue = null; 
			string attributeName = null; 
			// Write the attributes of the element.
			if (formatCode != null)
			{
				attributeName = "formatCode";
				attrValue = formatCode; 
				partManager.XmlWriteManager.WriteAttribute(attributeName, attrValue); 
			}
			if (name != null)
			{
				attributeName = "name";
				attrValue = name; 
				partManager.XmlWriteManager.WriteAttribute(attributeName, attrValue); 
			}
			// Write out all of the attributes of the element.
			attributeName = "ptCount";
			attrValue = ptCount.ToString(global::System.Globalization.CultureInfo.InvariantCulture); 
			partManager.XmlWriteManager.WriteAttribute(attributeName, attrValue); 
		}
		#region ISupportSetProperty Members
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{ 
				case ElementPropertyIds.Pt:
					this.Pt.Add( value as CT_NumericValue); 
					break; 
			}
		}
		#endregion 
		#region Overrides
        public override string ToString()
        {
			Type instanceType = this.GetType(); 
			return instanceType != null ? instanceType.Name : base.ToString();

        }
		#endregion 
	}
}
