namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Called for each row of a traversal of the rows.
	/// </summary>
	internal interface IRowCallback
	{
		/// <summary>
		/// Processes the row; returns false to stop the traversal.
		/// </summary>
		bool ProcessRow( UltraGridRow row );
	}
}
