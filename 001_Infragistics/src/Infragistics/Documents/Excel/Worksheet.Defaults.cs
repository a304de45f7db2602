namespace Infragistics.Documents.Excel
{
	// Written from its callers (the worksheet's change infos in Worksheet.7.cs, which read and restore the defaults
	// without a new undo unit): the stored default column width and row height, set through the same
	// SetDefault...Impl(value, false) paths the public setters use outside undo. Joins the build with Worksheet.cs ..
	// Worksheet.9.cs.
	public partial class Worksheet
	{
		/// <summary>
		/// The stored default column width (256ths of a character).
		/// </summary>
		internal int DefaultColumnWidthInteral
		{
			get { return this.defaultColumnWidth; }
			set { this.SetDefaultColumnWidthImpl( value, false ); }
		}

		/// <summary>
		/// The stored default row height in twips (-1: measured from the default font).
		/// </summary>
		internal int DefaultRowHeightInternal
		{
			get { return this.defaultRowHeight; }
			set { this.SetDefaultRowHeightImpl( value, false ); }
		}
	}
}
