/*
 * Collects the geographic polygons of a chart extension, appending one entry each time a
 * GeoPolygon property is set.
 */
using System; 
using System.Collections.Generic; 
using Infragistics.Documents.OfficeOpenXml.Core; 
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers; 
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	// 
	// <scheme name="ChartExExt">
	//   
	//   <complexType name="CT_GeoPolygons">
	//     <sequence>
	//       <element name="geoPolygon" minOccurs="0" maxOccurs="unbounded">
	//         <xsd:complexType>
	//           <xsd:choice>
	//             <element name="geoPolygon" type="CT_GeoPolygon" /> 
	//           </xsd:choice>
	//         </xsd:complexType>
	//       </element>
	//     </sequence>
	//   </complexType>
	// </scheme>
	//
	internal class CT_GeoPolygons : ISupportSetProperty
	{
		
		private List<CT_GeoPolygon> geoPolygonField; 
		
		public CT_GeoPolygons()
		{
		}
		
		/// <summary>
		/// The constructor leaves this list null, so a list must be assigned before SetProperty
		/// adds the first polygon.
		/// </summary>
		public List<CT_GeoPolygon> GeoPolygon
		{
			get
			{
				return this.geoPolygonField; 
			}
			set
			{
				this.geoPolygonField = value; 
			}
		}
		#region ISupportSetProperty Members
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{ 
				case ElementPropertyIds.GeoPolygon:
					// A value of another type is added as a null entry because of the as cast.
					this.GeoPolygon.Add( value as CT_GeoPolygon); 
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
