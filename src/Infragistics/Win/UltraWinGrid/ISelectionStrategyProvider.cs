namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Gives the selection strategies of the grid's cells, rows, group-by rows and columns (a band, its override, the
	/// layout).
	/// </summary>
	public interface ISelectionStrategyProvider
	{
		/// <summary>The strategy cells are selected with.</summary>
		SelectionStrategyBase SelectionStrategyCell { get; }

		/// <summary>The strategy rows are selected with.</summary>
		SelectionStrategyBase SelectionStrategyRow { get; }

		/// <summary>The strategy group-by rows are selected with.</summary>
		SelectionStrategyBase SelectionStrategyGroupByRow { get; }

		/// <summary>The strategy columns are selected with.</summary>
		SelectionStrategyBase SelectionStrategyColumn { get; }
	}
}
