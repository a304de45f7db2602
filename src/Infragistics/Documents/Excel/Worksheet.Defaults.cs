namespace Infragistics.Documents.Excel
{
	// The stored default column width and row height, set through the same SetDefault...Impl(value, false) paths the
	// public setters use outside undo.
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
