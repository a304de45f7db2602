namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Called for each rows collection of a traversal of the rows.
	/// </summary>
	internal interface IRowsCollectionCallback
	{
		/// <summary>
		/// Processes the rows collection; returns false to stop the traversal.
		/// </summary>
		bool ProcessRowsCollection( RowsCollection rows );
	}
}
