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
	//   <simpleType name="Isg_ST_NumericDimensionType">
	//     <restriction base="xsd:string">
	//       <enumeration value="x" /> 
	//       <enumeration value="y" /> 
	//       <enumeration value="size" /> 
	//       <enumeration value="colorVal" /> 
	//     </restriction>
	//   </simpleType>
	//   <complexType name="CT_NumericDimension">
	//     <sequence>
	//       <element name="f" type="CT_Formula" minOccurs="0" maxOccurs="1" /> 
	//       <element name="nf" type="CT_Formula" minOccurs="0" maxOccurs="1" /> 
	//       <element name="lvl" minOccurs="1" maxOccurs="unbounded">
	//         <complexType>
	//           <choice>
	//             <element name="lvl" type="CT_NumericLevel" minOccurs="0" maxOccurs="unbounded" /> 
	//           </choice>
	//         </complexType>
	//       </element>
	//       <element name="extLst" type="CT_Extension" minOccurs="0" maxOccurs="1" /> 
	//     </sequence>
	//     <attribute name="type" use="required" type="Isg_ST_NumericDimensionType" /> 
	//   </complexType>
	//   
	// </scheme>
	//
	internal class CT_NumericDimension : ISupportSetProperty
	{
		
		private ST_NumericDimensionType typeField; 
		
		public CT_NumericDimension()
		{
			this.Lvl = new List<CT_NumericLevel>(); 
		}
		
		public CT_Formula F { get; set; }
		public CT_Formula Nf { get; set; }
		public List<CT_NumericLevel> Lvl { get; private set; }
		
		public ST_NumericDimensionType Type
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
		/// Falls back to val both when the type attribute is missing and when its value cannot be
		/// parsed.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out ST_NumericDimensionType type)
		{

			type = ST_NumericDimensionType.val;
			foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{ 
					case "type":
						type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_NumericDimensionType>(attrValue.Value, ST_NumericDimensionType.val); 
						break; 
				}
			}
		}
		/// <summary>
		/// Type is always emitted because the schema marks it required.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, 
			ST_NumericDimensionType type)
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
		/// f and nf keep the last value read. Levels accumulate in order. Unlisted ids are ignored.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{ 
				case ElementPropertyIds.F:
					this.F = value as CT_Formula; 
					break; 
				case ElementPropertyIds.Lvl:
					this.Lvl.Add( value as CT_NumericLevel); 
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
