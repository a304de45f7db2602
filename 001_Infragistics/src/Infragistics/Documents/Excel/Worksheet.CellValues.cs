using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The members of the worksheet the cell jobs use (name, workbook, rows). Worksheet.cs to Worksheet.9.cs,
	/// which hold the rest of the class, wait for the other parts of the object model; when they join the
	/// build, the members of this part that they declare as well go from here.
	/// </summary>
	public partial class Worksheet
	{
		private readonly Workbook workbook;
		private string name;
		private readonly ushort sheetId;
		private readonly WorksheetRowCollection rows;

		internal Worksheet( string name, Workbook workbook, ushort sheetId )
		{
			this.name = name;
			this.workbook = workbook;
			this.sheetId = sheetId;
			this.rows = new WorksheetRowCollection( this );
		}

		/// <summary>
		/// Gets the name of the worksheet.
		/// </summary>
		public string Name
		{
			get { return this.name; }
		}

		/// <summary>
		/// Gets the rows of the worksheet.
		/// </summary>
		public WorksheetRowCollection Rows
		{
			get { return this.rows; }
		}

		internal ushort SheetId
		{
			get { return this.sheetId; }
		}

		/// <summary>
		/// Gets the workbook of the worksheet.
		/// </summary>
		public Workbook Workbook
		{
			get { return this.workbook; }
		}

		/// <summary>
		/// Gets the 0-based position of the worksheet in the workbook.
		/// </summary>
		public int Index
		{
			get { return this.workbook.Worksheets.IndexOf( this ); }
		}
	}
}
