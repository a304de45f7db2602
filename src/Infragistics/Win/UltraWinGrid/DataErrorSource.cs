namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// What the grid was doing when a data error happened.
	/// </summary>
	public enum DataErrorSource
	{
		/// <summary>
		/// Not known.
		/// </summary>
		Unspecified,

		/// <summary>
		/// Writing a cell's value.
		/// </summary>
		CellUpdate,

		/// <summary>
		/// Adding a row.
		/// </summary>
		RowAdd,

		/// <summary>
		/// Deleting a row.
		/// </summary>
		RowDelete
	}
}
