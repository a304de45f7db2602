using System; 
using System.Collections.Generic; 
using Infragistics.Documents.OfficeOpenXml.Core; 
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers; 
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	// 
	// <scheme name="ChartExExt">
	//   
	//   <complexType name="CT_Copyrights">
	//     <sequence>
	//       <element name="copyright" minOccurs="0" maxOccurs="unbounded">
	//         <complexType>
	//           <choice>
	//             <element name="copyright" type="xsd:string" /> 
	//           </choice>
	//         </complexType>
	//       </element>
	//     </sequence>
	//   </complexType>
	// </scheme>
	//
	internal class CT_Copyrights : ISupportSetProperty
	{
		
		private List<string> copyrightField; 
		
		public CT_Copyrights()
		{
		}
		
		public List<string> Copyright
		{
			get
			{
				return this.copyrightField; 
			}
			set
			{
				this.copyrightField = value; 
			}
		}
		#region ISupportSetProperty Members
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{ 
				case ElementPropertyIds.Copyright:
					// The as cast turns a value that is not a string into a null entry instead of
					// throwing.
					this.Copyright.Add( value as string); 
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
