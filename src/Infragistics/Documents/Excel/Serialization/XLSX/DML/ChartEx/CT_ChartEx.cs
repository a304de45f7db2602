using System; 
using System.Collections.Generic; 
using Infragistics.Documents.OfficeOpenXml.Core; 
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers; 
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	// 
	// <scheme name="ChartEx">
	//   
	//   <xsd:simpleType name="ST_LayoutMode">
	//     <xsd:restriction base="xsd:string">
	//       <xsd:enumeration value="edge" /> 
	//       <xsd:enumeration value="factor" /> 
	//     </xsd:restriction>
	//   </xsd:simpleType>
	//   
	//   <complexType name="CT_Layout">
	//     <xsd:attribute name="layoutTarget" use="optional" default="outer" type="cx:ST_LayoutTarget" /> 
	//     <xsd:attribute name="xMode" use="optional" default="factor" type="cx:ST_LayoutMode" /> 
	//     <xsd:attribute name="yMode" use="optional" default="factor" type="cx:ST_LayoutMode" /> 
	//     <xsd:attribute name="x" use="optional" default="0" type="xsd:double" /> 
	//     <xsd:attribute name="y" use="optional" default="0" type="xsd:double" /> 
	//     <xsd:attribute name="w" use="optional" default="0" type="xsd:double" /> 
	//     <xsd:attribute name="h" use="optional" default="0" type="xsd:double" /> 
	//   </complexType>
	//   
	//   <complexType name="CT_ChartEx">
	//     <sequence>
	//       <element name="chartSpace">
	//         <complexType>
	//           <choice>
	//             <element name="chart" type="CT_ChartSpaceChart" /> 
	//             <element name="clrMapOvr" type="s_CT_ColorMapping" minOccurs="0" maxOccurs="1" /> 
	//             <element name="spPr" type="CT_ShapeProperties" minOccurs="0" maxOccurs="unbounded" /> 
	//             <element name="txPr" type="CT_TextBody" minOccurs="0" maxOccurs="unbounded" /> 
	//             <element name="externalData" type="CT_ExternalData" minOccurs="0" maxOccurs="1" /> 
	//             <element name="printSettings" type="CT_PrintSettings" minOccurs="0" maxOccurs="1" /> 
	//             <element name="userShapes" type="CT_RelId" minOccurs="0" maxOccurs="1" /> 
	//             <element name="extLst" type="CT_Extension" minOccurs="0" maxOccurs="unbounded" /> 
	//           </choice>
	//         </complexType>
	//       </element>
	//     </sequence>
	//   </complexType>
	//   
	//   <complexType name="CT_ChartSpaceChart">
	//     <sequence>
	//       <element name="title" type="CT_ChartExTitle" minOccurs="0" maxOccurs="1" /> 
	//       <element name="plotArea" type="CT_PlotArea" minOccurs="1" maxOccurs="1" /> 
	//       <element name="legend" type="CT_Legend" minOccurs="0" maxOccurs="1" /> 
	//       <element name="plotVisOnly" type="s_CT_Boolean" minOccurs="0" maxOccurs="1" /> 
	//       <element name="dispBlank" type="s_CT_DispBlanksAs" minOccurs="0" maxOccurs="1" /> 
	//       <element name="showDLblsOverMax" type="s_CT_Boolean" minOccurs="0" maxOccurs="1" /> 
	//       <element name="extLst" type="CT_Extension" minOccurs="0" maxOccurs="1" /> 
	//     </sequence>
	//   </complexType>
	// </scheme>
	//
	internal class CT_ChartEx : ISupportSetProperty
	{
		
		private CT_ChartTitle titleField; 
		private CT_PlotAreaEx plotAreaField; 
		private CT_LegendEx legendField; 
		
		/// <summary>
		/// Only the extension list is created up front, since extLst is the only child here that
		/// can repeat.
		/// </summary>
		public CT_ChartEx()
		{
			this.ExtLst = new List<CT_Extension>(); 
		}
		
		public CT_ChartTitle Title
		{
			get
			{
				return this.titleField; 
			}
			set
			{
				this.titleField = value; 
			}
		}
		
		public CT_PlotAreaEx PlotArea
		{
			get
			{
				return this.plotAreaField; 
			}
			set
			{
				this.plotAreaField = value; 
			}
		}
		
		public CT_LegendEx Legend
		{
			get
			{
				return this.legendField; 
			}
			set
			{
				this.legendField = value; 
			}
		}
		public List<CT_Extension> ExtLst { get; private set; }
		#region ISupportSetProperty Members
		/// <summary>
		/// Maps each parsed child of the chart onto its property. A repeated title, plotArea or
		/// legend overwrites the earlier one. Extensions are appended, and unlisted ids are
		/// dropped.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{ 
				case ElementPropertyIds.PlotArea:
					this.PlotArea = value as CT_PlotAreaEx; 
					break; 
				case ElementPropertyIds.ExtLst:
					this.ExtLst.Add( value as CT_Extension); 
					break; 
				case ElementPropertyIds.Title:
					this.Title = value as CT_ChartTitle; 
					break; 
				case ElementPropertyIds.Legend:
					this.Legend = value as CT_LegendEx; 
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
