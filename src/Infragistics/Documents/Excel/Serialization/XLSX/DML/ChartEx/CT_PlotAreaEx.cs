/*
 * Holds a chart plot area: one plot area region, its axes, optional shape properties and
 * extensions. Children arrive through SetProperty, which stores single elements by assignment and
 * appends repeating ones to lists.
 */
using System; 
using System.Collections.Generic; 
using Infragistics.Documents.OfficeOpenXml.Core; 
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers; 
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	// 
	// <scheme name="ChartEx">
	//   
	//   <complexType name="CT_PlotArea">
	//     <sequence>
	//       <element name="plotAreaRegion" type="CT_PlotAreaRegion" minOccurs="1" maxOccurs="1" /> 
	//       <element name="axis" minOccurs="1" maxOccurs="unbounded">
	//         <complexType>
	//           <choice>
	//             <element name="axis" type="CT_Axis" minOccurs="0" maxOccurs="unbounded" /> 
	//           </choice>
	//         </complexType>
	//       </element>
	//       <element name="spPr" type="CT_ShapeProperties" minOccurs="0" maxOccurs="1" /> 
	//       <element name="extLst" type="CT_Extension" minOccurs="0" maxOccurs="1" /> 
	//     </sequence>
	//   </complexType>
	// </scheme>
	//
	internal class CT_PlotAreaEx : ISupportSetProperty
	{
		
		private CT_PlotAreaRegion plotAreaRegionField; 
		
		public CT_PlotAreaEx()
		{
			this.Axes = new List<CT_Axis>(); 
		}
		
		public CT_PlotAreaRegion PlotAreaRegion
		{
			get
			{
				return this.plotAreaRegionField; 
			}
			set
			{
				this.plotAreaRegionField = value; 
			}
		}
		/// <summary>
		/// Axes is created up front and never null, while ExtLst stays null until the first
		/// extension arrives, so code reading ExtLst must handle null when the plot area had no
		/// extensions.
		/// </summary>
		public List<CT_Axis> Axes { get; private set; }
		public CT_ShapeProperties_DML SpPr { get; set; }
		public List<CT_Extension> ExtLst { get; set; }
		#region ISupportSetProperty Members
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{ 
				case ElementPropertyIds.ExtLst:
					// Creates the list on first use; later extensions append to the same list.
					if (this.ExtLst == null)
						this.ExtLst = new List<CT_Extension>(); 
					this.ExtLst.Add( value as CT_Extension); 
					break; 
				case ElementPropertyIds.PlotAreaRegion:
					this.PlotAreaRegion = value as CT_PlotAreaRegion; 
					break; 
				case ElementPropertyIds.Axis:
					// Each axis is appended, so axes keep the order in which the reader delivers
					// them.
					this.Axes.Add( value as CT_Axis); 
					break; 
				case ElementPropertyIds.SpPr:
					this.SpPr = value as CT_ShapeProperties_DML; 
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
