namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Calculates a summary over the rows: begun once, fed each row, then asked for the result.
	/// </summary>
	public interface ICustomSummaryCalculator
	{
		/// <summary>
		/// Starts a calculation of the summary over the rows.
		/// </summary>
		void BeginCustomSummary( SummarySettings summarySettings, RowsCollection rows );

		/// <summary>
		/// Takes the row into the summary.
		/// </summary>
		void AggregateCustomSummary( SummarySettings summarySettings, UltraGridRow row );

		/// <summary>
		/// Ends the calculation and returns the summary's value.
		/// </summary>
		object EndCustomSummary( SummarySettings summarySettings, RowsCollection rows );
	}
}
