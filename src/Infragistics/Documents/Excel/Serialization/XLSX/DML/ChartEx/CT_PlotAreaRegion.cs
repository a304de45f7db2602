/*
 * Holds a plot area region: an optional plot surface, the chart's series and extensions, filled in
 * through SetProperty as child elements are read.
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
	//   <complexType name="CT_PlotAreaRegion">
	//     <sequence>
	//       <element name="plotSurface" type="CT_PlotSurface" minOccurs="0" maxOccurs="1" /> 
	//       <element name="series" minOccurs="1" maxOccurs="unbounded">
	//         <complexType>
	//           <choice>
	//             <element name="series" type="CT_Series" minOccurs="0" maxOccurs="unbounded" /> 
	//           </choice>
	//         </complexType>
	//       </element>
	//       <element name="extLst" type="CT_Extension" minOccurs="0" maxOccurs="1" /> 
	//     </sequence>
	//   </complexType>
	// </scheme>
	//
	internal class CT_PlotAreaRegion : ISupportSetProperty
	{
		
		/// <summary>
		/// Both lists are created here and have private setters, so they are never null and
		/// SetProperty can append directly; PlotSurface stays null when no plotSurface child is
		/// read.
		/// </summary>
		public CT_PlotAreaRegion()
		{
			this.Series = new List<CT_Series>(); 
			this.ExtLst = new List<CT_Extension>(); 
		}
		
		public CT_PlotSurface PlotSurface { get; set; }
		public List<CT_Series> Series { get; private set; }
		public List<CT_Extension> ExtLst { get; private set; }
		#region ISupportSetProperty Members
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{ 
				case ElementPropertyIds.ExtLst:
					this.ExtLst.Add( value as CT_Extension); 
					break; 
				case ElementPropertyIds.PlotSurface:
					this.PlotSurface = value as CT_PlotSurface; 
					break; 
				case ElementPropertyIds.Series:
					// Series are appended in the order the reader delivers them, and a value of
					// another type is added as a null entry because of the as cast.
					this.Series.Add( value as CT_Series); 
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
