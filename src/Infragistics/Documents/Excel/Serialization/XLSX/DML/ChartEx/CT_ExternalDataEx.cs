/*
 * Subclass of CT_ExternalData with no added members, so CT_ChartData's as-cast accepts only this
 * type.
 */
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core;


namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	internal class CT_ExternalDataEx : CT_ExternalData
	{
		#region Constructor
		public CT_ExternalDataEx()
		{
		}
		#endregion //Constructor
    
	}
}
