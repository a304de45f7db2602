using System; 
using System.Collections.Generic; 
using System.Globalization; 
using Infragistics.Documents.OfficeOpenXml.Core; 
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers; 
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	// 
	// <scheme name="ChartEx">
	//   
	//   <complexType name="CT_StringLevel">
	//     <sequence>
	//       <element name="pt" minOccurs="1" maxOccurs="unbounded">
	//         <complexType>
	//           <choice>
	//             <element name="pt" type="CT_StringVal" minOccurs="0" maxOccurs="unbounded" /> 
	//           </choice>
	//         </complexType>
	//       </element>
	//       <element name="extLst" type="CT_Extension" minOccurs="0" maxOccurs="1" /> 
	//     </sequence>
	//     <attribute name="ptCount" use="required" type="xsd:unsignedInt" /> 
	//     <attribute name="name" use="optional" type="xsd:string" /> 
	//   </complexType>
	// </scheme>
	//
	internal class CT_StringLevel : ISupportSetProperty
	{
		
		private List<CT_StringValue> ptField; 
		private uint ptCountField; 
		private string nameField; 
		
		/// <summary>
		/// Pt is created here as an empty list.
		/// </summary>
		public CT_StringLevel()
		{
			this.ptField = new List<CT_StringValue>();
		}
		
		public List<CT_StringValue> Pt
		{
			get
			{
				return this.ptField; 
			}
			set
			{
				this.ptField = value; 
			}
		}
		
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
		/// ptCount is required by the schema and defaults to 0 when absent. uint.Parse throws on a
		/// negative or non-numeric value. An absent name stays null.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out uint ptCount, out string name)
		{

			ptCount = 0;
			name = null;
			foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{ 
					case "ptCount":
						ptCount = uint.Parse(attrValue.Value, global::System.Globalization.CultureInfo.InvariantCulture); 
						break; 
					case "name":
						name = attrValue.Value; 
						break; 
				}
			}
		}
		/// <summary>
		/// The optional name is written before the required ptCount. Both values use invariant
		/// formatting, for example 1000 becomes "1000" with no group separator.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, 
			string name, 
			uint ptCount)
		{

			// Write the element start tag. 
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx"); 
			string attrValue = null; 
			string attributeName = null; 
			// Write the attributes of the element.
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
		/// <summary>
		/// Each pt child is appended to Pt in read order. Any other id is ignored.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{ 
				case ElementPropertyIds.Pt:
					this.Pt.Add( value as CT_StringValue); 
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
