namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The cursor the grid shows while headers are dragged.
	/// </summary>
	internal enum CurrentCursor
	{
		/// <summary>
		/// No cursor is chosen yet.
		/// </summary>
		None,

		/// <summary>
		/// The control's own cursor.
		/// </summary>
		Default,

		/// <summary>
		/// The arrow cursor.
		/// </summary>
		Arrow,

		/// <summary>
		/// The cursor that shows a drop is not allowed.
		/// </summary>
		No,

		/// <summary>
		/// The drop position is valid.
		/// </summary>
		Valid,

		/// <summary>
		/// The drop position is not valid.
		/// </summary>
		Invalid,

		/// <summary>
		/// The cursor that shows the dragged column is hidden when dropped.
		/// </summary>
		HideColumn,

		/// <summary>
		/// The same as HideColumn.
		/// </summary>
		HideColumnCursor = HideColumn
	}
}
