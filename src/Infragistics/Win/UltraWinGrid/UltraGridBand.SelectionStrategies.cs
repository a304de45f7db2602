/*
 * The four getters resolve the same way: a band with no override, or whose override gives null for
 * that kind, uses the layout's strategy, so one override can change some kinds and leave the rest
 * to the layout.
 */
namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The selection strategies of the band's cells, rows, group-by rows and columns: the band's override's, else the
	/// layout's.
	/// </summary>
	public partial class UltraGridBand
	{
		/// <summary>
		/// The layout is the fallback for every strategy kind of this band.
		/// </summary>
		private ISelectionStrategyProvider LayoutSelectionStrategyProvider
		{
			get { return this.layout; }
		}

		SelectionStrategyBase ISelectionStrategyProvider.SelectionStrategyCell
		{
			get
			{
				// A missing override counts the same as an override that returns null.
				SelectionStrategyBase strategy = null != this.overrideObj ? ( (ISelectionStrategyProvider)this.overrideObj ).SelectionStrategyCell : null;
				// Example: an override whose cell strategy is null gives way, and the layout's
				// cell strategy is returned.
				return null != strategy ? strategy : this.LayoutSelectionStrategyProvider.SelectionStrategyCell;
			}
		}

		SelectionStrategyBase ISelectionStrategyProvider.SelectionStrategyRow
		{
			get
			{
				// Rows resolve the same way as cells.
				SelectionStrategyBase strategy = null != this.overrideObj ? ( (ISelectionStrategyProvider)this.overrideObj ).SelectionStrategyRow : null;
				return null != strategy ? strategy : this.LayoutSelectionStrategyProvider.SelectionStrategyRow;
			}
		}

		SelectionStrategyBase ISelectionStrategyProvider.SelectionStrategyGroupByRow
		{
			get
			{
				SelectionStrategyBase strategy = null != this.overrideObj ? ( (ISelectionStrategyProvider)this.overrideObj ).SelectionStrategyGroupByRow : null;
				return null != strategy ? strategy : this.LayoutSelectionStrategyProvider.SelectionStrategyGroupByRow;
			}
		}

		SelectionStrategyBase ISelectionStrategyProvider.SelectionStrategyColumn
		{
			get
			{
				SelectionStrategyBase strategy = null != this.overrideObj ? ( (ISelectionStrategyProvider)this.overrideObj ).SelectionStrategyColumn : null;
				return null != strategy ? strategy : this.LayoutSelectionStrategyProvider.SelectionStrategyColumn;
			}
		}
	}
}
