/*
 * Collects the geolocation query results of a chart extension, appending one entry each time a
 * GeoLocationQueryResult property is set.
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
	//   <complexType name="CT_GeoLocationQueryResults">
	//     <sequence>
	//       <element name="geoLocationQueryResult" minOccurs="0" maxOccurs="unbounded">
	//         <xsd:complexType>
	//           <xsd:choice>
	//             <element name="geoLocationQueryResult" type="CT_GeoLocationQueryResult" /> 
	//           </xsd:choice>
	//         </xsd:complexType>
	//       </element>
	//     </sequence>
	//   </complexType>
	// </scheme>
	//
	internal class CT_GeoLocationQueryResults : ISupportSetProperty
	{
		
		private List<CT_GeoLocationQueryResult> geoLocationQueryResultField; 
		
		public CT_GeoLocationQueryResults()
		{
		}
		
		/// <summary>
		/// The constructor creates no list, so this is null until one is assigned, and a list must
		/// be set before SetProperty appends to it.
		/// </summary>
		public List<CT_GeoLocationQueryResult> GeoLocationQueryResult
		{
			get
			{
				return this.geoLocationQueryResultField; 
			}
			set
			{
				this.geoLocationQueryResultField = value; 
			}
		}
		#region ISupportSetProperty Members
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{ 
				case ElementPropertyIds.GeoLocationQueryResult:
					// The as cast turns a value of another type into a null entry rather than
					// throwing, and entries keep the order in which the reader delivers them.
					this.GeoLocationQueryResult.Add( value as CT_GeoLocationQueryResult); 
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
