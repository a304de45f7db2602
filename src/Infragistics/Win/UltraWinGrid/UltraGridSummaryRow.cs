namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The row that shows the summaries of a rows collection in one footer area (above or below the rows, fixed or
	/// scrolling).
	/// </summary>
	public class UltraGridSummaryRow : UltraGridSpecialRowBase
	{
		private SummaryDisplayAreaContext summaryDisplayAreaContext;

		internal UltraGridSummaryRow( RowsCollection parentCollection, SummaryDisplayAreaContext summaryDisplayAreaContext )
			: base( parentCollection )
		{
			this.summaryDisplayAreaContext = summaryDisplayAreaContext;
		}

		/// <summary>
		/// The footer area the row shows the summaries of.
		/// </summary>
		internal SummaryDisplayAreaContext SummaryDisplayAreaContext
		{
			get { return this.summaryDisplayAreaContext; }
		}

		/// <summary>
		/// The row shows summaries.
		/// </summary>
		public override bool IsSummaryRow
		{
			get { return true; }
		}

		/// <summary>
		/// The summary row that shows the summaries inside the group-by row; null without one.
		/// </summary>
		internal static UltraGridSummaryRow GetInGroupByRowSummaryContext( UltraGridGroupByRow groupByRow )
		{
			return null != groupByRow ? groupByRow.InGroupByRowSummaryRow : null;
		}

		/// <summary>
		/// Whether the footer of the rows of a group-by row starts after the group-by indent: it does for the
		/// footers of the rows under group-by rows, whose summaries line up with the data rows.
		/// </summary>
		internal static bool ShouldLeftAlignGroupByRowsFooter( SummaryDisplayAreaContext context, RowsCollection rows )
		{
			return !context.IsGroupByRowSummaries && null != rows && rows.ParentRow is UltraGridGroupByRow;
		}
	}
}
