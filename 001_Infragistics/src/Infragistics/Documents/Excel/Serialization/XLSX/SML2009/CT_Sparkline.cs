using Infragistics.Documents.Excel.Serialization.XLSX.Excel2006;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	// Written from its callers (SparklinesDeserializer/SparklineExtensions): a sparkline of a sparkline group
	// (x14:sparkline, [MS-XLSX] 2.6.47 CT_Sparkline) - the data range (xm:f) and the cell it is drawn in (xm:sqref).
	internal class CT_Sparkline
	{
		/// <summary>
		/// The formula text of the data range; null when the element had no f.
		/// </summary>
		public string F { get; set; }

		/// <summary>
		/// The cell the sparkline is drawn in.
		/// </summary>
		public CT_Sqref Sqref { get; set; }
	}
}
