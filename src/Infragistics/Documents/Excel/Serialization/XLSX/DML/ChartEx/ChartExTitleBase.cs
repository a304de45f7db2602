/*
 * Holds the content shared by chart titles, namely text, shape properties, text properties and
 * extensions, and assigns each by its property id for subclasses such as CT_ChartTitle.
 */
using System.Collections.Generic; 
using Infragistics.Documents.OfficeOpenXml.Core; 
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers; 
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	// 
	// <scheme name="ChartEx">
	//   
	//   <complexType name="CT_ChartTitleBase">
	//     <choice minOccurs="0" maxOccurs="unbounded">
	//       <element name="tx" type="CT_Text" minOccurs="0" maxOccurs="1" /> 
	//       <element name="spPr" type="CT_ShapeProperties" minOccurs="0" maxOccurs="1" /> 
	//       <element name="txPr" type="CT_TextBody" minOccurs="0" maxOccurs="1" /> 
	//       <element name="extLst" type="CT_Extension" minOccurs="0" maxOccurs="unbounded" /> 
	//     </choice>
	//   </complexType>
	// </scheme>
	//
	internal class ChartExTitleBase
	{
		
		public ChartExTitleBase()
		{
			this.ExtLst = new List<CT_Extension>(); 
		}
		
		public CT_Text Tx { get; set; }
		public CT_ShapeProperties_DML SpPr { get; set; }
		public CT_TextBody_DML TxPr { get; set; }
		public List<CT_Extension> ExtLst { get; private set; }
		/// <summary>
		/// Returns true only when the id is one of the four this class stores, so a subclass can
		/// tell whether it still has to handle the id itself. Tx, SpPr and TxPr keep the last value
		/// given, while extensions accumulate in ExtLst.
		/// </summary>
		public bool SetPropertyCore(ElementPropertyIds propId, object value)
		{
			bool wasSet = false;
			switch (propId)
			{ 
				case ElementPropertyIds.ExtLst:
					this.ExtLst.Add( value as CT_Extension); 
					wasSet = true; 
					break; 
				case ElementPropertyIds.SpPr:
					this.SpPr = value as CT_ShapeProperties_DML; 
					wasSet = true; 
					break; 
				case ElementPropertyIds.Tx:
					this.Tx = value as CT_Text; 
					wasSet = true; 
					break; 
				case ElementPropertyIds.TxPr:
					this.TxPr = value as CT_TextBody_DML; 
					wasSet = true; 
					break; 
			}
			return wasSet; 
		}
	}
}
