namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The kind of error the grid's Error event reports.
	/// </summary>
	public enum ErrorType
	{
		/// <summary>
		/// Reading or writing the data source failed.
		/// </summary>
		Data,

		/// <summary>
		/// Printing failed.
		/// </summary>
		Printing,

		/// <summary>
		/// A copy, cut, paste, delete, undo or redo of several cells failed.
		/// </summary>
		MultiCellOperation,

		/// <summary>
		/// The mask of the cell being edited refused a character or an edit.
		/// </summary>
		Mask
	}
}
