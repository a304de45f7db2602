using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid.Design
{
	/// <summary>
	/// What the grid's designers ask of a grid control: its row layout managers, editor owners and
	/// design-time state.
	/// </summary>
	public interface IGridDesignInfo
	{
		/// <summary>
		/// Returns the layout manager of the band's cell area.
		/// </summary>
		GridBagLayoutManager GetCellAreaGridBagLayoutManager( UltraGridBand band );

		/// <summary>
		/// Returns the layout manager of the band's header area.
		/// </summary>
		GridBagLayoutManager GetHeaderAreaGridBagLayoutManager( UltraGridBand band );

		/// <summary>
		/// Returns the layout manager of the band's summary area.
		/// </summary>
		GridBagLayoutManager GetSummaryAreaGridBagLayoutManager( UltraGridBand band );

		/// <summary>
		/// Makes sure the column scroll regions have their metrics.
		/// </summary>
		void EnsureColScrollRegionMetricsInitialized( );

		/// <summary>
		/// Builds the bands and columns from a data source's structure.
		/// </summary>
		void ExtractDataStructure( object dataSource, string dataMember );

		/// <summary>
		/// Whether the grid acts as in design mode.
		/// </summary>
		bool DesignMode { get; set; }

		/// <summary>
		/// Returns the layout manager of a row's cell area.
		/// </summary>
		GridBagLayoutManager GetCellAreaGridBagLayoutManager( UltraGridRow row );

		/// <summary>
		/// Returns the editor owner of a row's cell in a column.
		/// </summary>
		EmbeddableEditorOwnerBase GetEditorOwner( UltraGridRow row, UltraGridColumn column );

		/// <summary>
		/// Returns the editor owner of a header.
		/// </summary>
		EmbeddableEditorOwnerBase GetEditorOwner( HeaderBase header );

		/// <summary>
		/// Returns the height of a summary item's level.
		/// </summary>
		int GetSummaryHeight( ILayoutItem summaryLayoutItem, int level );

		/// <summary>
		/// Returns the cell area layout manager of a group.
		/// </summary>
		GridBagLayoutManager GetCellAreaHierarchicalGridBagLayoutManager( ILayoutGroup group );

		/// <summary>
		/// Returns the header area layout manager of a group.
		/// </summary>
		GridBagLayoutManager GetHeaderAreaHierarchicalGridBagLayoutManager( ILayoutGroup group );

		/// <summary>
		/// Returns the summary area layout manager of a group.
		/// </summary>
		GridBagLayoutManager GetSummaryAreaHierarchicalGridBagLayoutManager( ILayoutGroup group );

		/// <summary>
		/// Returns the layout manager of a summary row.
		/// </summary>
		GridBagLayoutManager GetSummaryRowLayoutManager( UltraGridSummaryRow summaryRow );

		/// <summary>
		/// The drag strategy of the row layout item being dragged.
		/// </summary>
		GridBagLayoutDragStrategy GridBagLayoutDragStrategy { get; set; }
	}
}
