namespace Infragistics.Documents.Excel
{
	// The cell format as the public object model gives it - a format's data or the format of an owner
	// (WorksheetCellFormatProxy) - with the values its callers read and set.

	/// <summary>
	/// A cell format.
	/// </summary>
	public interface IWorksheetCellFormat
	{
		/// <summary>
		/// Gets or sets the style of the bottom border (Default: not set).
		/// </summary>
		CellBorderLineStyle BottomBorderStyle { get; set; }

		/// <summary>
		/// Gets or sets the number format code (null: not set, General).
		/// </summary>
		string FormatString { get; set; }

		/// <summary>
		/// Gets or sets the style of the top border (Default: not set).
		/// </summary>
		CellBorderLineStyle TopBorderStyle { get; set; }

		/// <summary>
		/// Takes every value of the other format.
		/// </summary>
		void SetFormatting( IWorksheetCellFormat source );
	}
}
