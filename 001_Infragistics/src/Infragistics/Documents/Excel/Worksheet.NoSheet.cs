using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The constructor, name and workbook of a worksheet while <see cref="Sheet"/> (Sheet.cs) is out of the build: it
	/// joins together with the calc engine it calls, and then Worksheet.Sheet.cs takes the place of this part.
	/// </summary>
	public partial class Worksheet
	{
		private readonly Workbook workbook;
		private string name;
		private readonly ushort sheetId;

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
	}
}
