using System; 
using System.Collections.Generic; 
using Infragistics.Documents.OfficeOpenXml.Core; 
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions; 
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers; 
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	// 
	// <scheme name="ChartEx">
	//   
	//   <simpleType name="ST_StringDimensionType">
	//     <restriction base="xsd:string">
	//       <enumeration value="cat" /> 
	//       <enumeration value="colorStr" /> 
	//     </restriction>
	//   </simpleType> 
	//   
	//   <complexType name="CT_StringDimension">
	//     <sequence>
	//       <element name="f" type="CT_Formula" minOccurs="0" maxOccurs="1" /> 
	//       <element name="nf" type="CT_Formula" minOccurs="0" maxOccurs="1" /> 
	//       <element name="lvl" minOccurs="1" maxOccurs="unbounded">
	//         <complexType>
	//           <choice>
	//             <element name="lvl" type="CT_StringLevel" minOccurs="0" maxOccurs="unbounded" /> 
	//           </choice>
	//         </complexType>
	//       </element>
	//       <element name="extLst" type="CT_Extension" minOccurs="0" maxOccurs="1" /> 
	//     </sequence>
	//     <attribute name="type" use="required" type="Isg_ST_StringDimensionType" /> 
	//   </complexType>
	// </scheme>
	//
	internal class CT_StringDimension : ISupportSetProperty
	{
		
		/// <summary>
		/// Required by the schema. When the attribute is missing, Read reports cat.
		/// </summary>
		private ST_StringDimensionType typeField; 
		
		/// <summary>
		/// Levels repeat, so the list starts empty and each lvl child is appended in order.
		/// </summary>
		public CT_StringDimension()
		{
			this.Lvl = new List<CT_StringLevel>(); 
		}
		
		public CT_Formula F { get; set; }
		public CT_Formula Nf { get; set; }
		public List<CT_StringLevel> Lvl { get; private set; }
		
		public ST_StringDimensionType Type
		{
			get
			{
				return this.typeField; 
			}
			set
			{
				this.typeField = value; 
			}
		}
		/// <summary>
		/// Falls back to cat both when the type attribute is absent and when its value cannot be
		/// parsed.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out ST_StringDimensionType type)
		{

			type = ST_StringDimensionType.cat;
			foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{ 
					case "type":
						type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_StringDimensionType>(attrValue.Value, ST_StringDimensionType.cat); 
						break; 
				}
			}
		}
		/// <summary>
		/// Type is always written because the schema requires it. The string comes from the
		/// enum-to-attribute mapping, so it matches what Read parses.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, 
			ST_StringDimensionType type)
		{

			// Write the element start tag. 
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx"); 
			string attrValue = null; 
			string attributeName = null; 
			// Write out all of the attributes of the element.
			attributeName = "type";
			attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(type); 
			partManager.XmlWriteManager.WriteAttribute(attributeName, attrValue); 
		}
		#region ISupportSetProperty Members
		/// <summary>
		/// f and nf are single values, so the last one read wins. Each lvl child is appended. Other
		/// ids are ignored.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{ 
				case ElementPropertyIds.F:
					this.F = value as CT_Formula; 
					break; 
				case ElementPropertyIds.Lvl:
					this.Lvl.Add( value as CT_StringLevel); 
					break; 
				case ElementPropertyIds.Nf:
					this.Nf = value as CT_Formula; 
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
