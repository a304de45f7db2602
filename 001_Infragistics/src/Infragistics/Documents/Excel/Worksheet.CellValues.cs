using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The members of the worksheet the cell jobs use (rows, position in the workbook). Worksheet.cs to
	/// Worksheet.9.cs, which hold the rest of the class, wait for the other parts of the object model; when they
	/// join the build, the members of this part that they declare as well go from here. The constructor and the
	/// members of the sheet stand in Worksheet.Sheet.cs (the worksheet as a <see cref="Sheet"/>) or, while Sheet.cs
	/// waits for the calc engine, in Worksheet.NoSheet.cs.
	/// </summary>
	public partial class Worksheet
	{
		private readonly WorksheetRowCollection rows;

		/// <summary>
		/// Gets the rows of the worksheet.
		/// </summary>
		public WorksheetRowCollection Rows
		{
			get { return this.rows; }
		}

		/// <summary>
		/// Gets the 0-based position of the worksheet in the workbook.
		/// </summary>
		public int Index
		{
			get { return this.Workbook.Worksheets.IndexOf( this ); }
		}
	}
}
