using Infragistics.Documents.Excel.Serialization.XLSX.Excel2006;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	/// <summary>
	/// One sparkline of a sparkline group (x14:sparkline, [MS-XLSX] CT_Sparkline): the formula of its data range (xm:f)
	/// and the cell it is drawn in (xm:sqref). The element has no attributes; its children are read into it by the
	/// sparklines reader.
	/// </summary>
	internal class CT_Sparkline
	{
		private string fField;
		private CT_Sqref sqrefField;

		public CT_Sparkline()
		{
		}

		/// <summary>
		/// The formula of the data range, as the xm:f element holds it.
		/// </summary>
		public string F
		{
			get { return this.fField; }
			set { this.fField = value; }
		}

		/// <summary>
		/// The cell the sparkline is drawn in, as the xm:sqref element holds it.
		/// </summary>
		public CT_Sqref Sqref
		{
			get { return this.sqrefField; }
			set { this.sqrefField = value; }
		}
	}
}
