namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The view of the first band alone with its rows grouped under group-by rows.
	/// </summary>
	internal class ViewStyleOutlookGroupBySingle : ViewStyleSingle
	{
		internal ViewStyleOutlookGroupBySingle( UltraGridLayout layout )
			: base( layout )
		{
		}

		internal override bool IsOutlookGroupBy
		{
			get { return true; }
		}

		internal override bool SupportsGroupByRows
		{
			get { return true; }
		}
	}
}
