using System;

namespace Infragistics.Documents.Excel
{
	public partial class Workbook
	{
		/// <summary>
		/// Whether the workbook can hold charts: both the .xls and the .xlsx formats hold them.
		/// </summary>
		internal bool AreChartsSupported
		{
			get { return true; }
		}

		/// <summary>
		/// Throws when the workbook cannot hold charts.
		/// </summary>
		internal void VerifyChartSupport()
		{
			if ( !this.AreChartsSupported )
				throw new NotSupportedException( Utilities.GetString( "LE_NotSupportedException_Charts" ) );
		}
	}
}
