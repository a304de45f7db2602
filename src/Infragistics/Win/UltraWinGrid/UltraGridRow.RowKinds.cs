using System.Drawing;
using Infragistics.Win.Layout;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The settings a row resolves for itself and its cells, and the element that draws it. The special rows (the
	/// filter row, the summary, empty, empty message and placeholder rows) and the group-by rows resolve them their
	/// own way.
	/// </summary>
	public partial class UltraGridRow
	{
		#region Row kinds

		/// <summary>Whether the row is the filter row of its rows collection.</summary>
		public virtual bool IsFilterRow
		{
			get { return false; }
		}

		/// <summary>Whether the row shows summaries of its rows collection.</summary>
		public virtual bool IsSummaryRow
		{
			get { return false; }
		}

		/// <summary>Whether the row is an empty row filling the space below the rows.</summary>
		public virtual bool IsEmptyRow
		{
			get { return false; }
		}

		/// <summary>Whether the row is the placeholder of a collapsed child rows collection.</summary>
		public virtual bool IsPlaceHolderRow
		{
			get { return false; }
		}

		/// <summary>Whether the row is an empty row shown with the alternate row appearance.</summary>
		internal virtual bool IsAlternateEmptyRow
		{
			get { return false; }
			set { }
		}

		#endregion // Row kinds

		#region Cells

		/// <summary>
		/// Creates the cell of the column.
		/// </summary>
		internal virtual UltraGridCell CreateCell( UltraGridColumn column )
		{
			return new UltraGridCell( this.Cells, column );
		}

		/// <summary>
		/// The activation of the row's cell of the column: the least of the column's, the row's and the cell's own.
		/// </summary>
		internal virtual Activation GetResolvedCellActivation( UltraGridColumn column )
		{
			Activation resolved = column.ActivationResolved;

			if ( (int)this.activation > (int)resolved )
				resolved = this.activation;

			return resolved;
		}

		/// <summary>
		/// Whether the row's cell of the column is hidden.
		/// </summary>
		internal virtual bool IsCellHidden( UltraGridColumn column )
		{
			if ( column.Hidden )
				return true;

			UltraGridCell cell = this.GetCellIfAllocated( column );
			return null != cell && cell.Hidden;
		}

		/// <summary>
		/// The editor that shows and edits the row's cell of the column.
		/// </summary>
		public virtual EmbeddableEditorBase GetEditorResolved( UltraGridColumn column )
		{
			return column.EditorResolved;
		}

		/// <summary>
		/// The value list of the row's cell of the column.
		/// </summary>
		public virtual IValueList GetValueListResolved( UltraGridColumn column )
		{
			return column.ValueList;
		}

		internal virtual GridEmbeddableEditorOwnerInfoBase GetEditorOwnerInfo( UltraGridColumn column )
		{
			return column.EditorOwnerInfo;
		}

		#endregion // Cells

		#region Sizes and spacing

		/// <summary>
		/// The height of the row: a card's is its card area's; else its own height while it is set
		/// and the band's heights have not changed since, else the band's row height.
		/// </summary>
		internal virtual int BaseHeight
		{
			get
			{
				// A card stands for the card area of its rows among the visible rows.
				if ( this.IsCard && null != this.ParentCollection )
					return this.ParentCollection.CardAreaHeight;

				if ( this.rootHeight > 0 && ! this.IsRowHeightDirty )
					return this.rootHeight;

				return this.BandInternal.RowHeightResolved;
			}
		}

		/// <summary>
		/// The height of the row's preview area below its cells.
		/// </summary>
		public virtual int AutoPreviewHeight
		{
			get { return 0; }
		}

		/// <summary>
		/// The space before the row: its own, else the band's.
		/// </summary>
		internal virtual int RowSpacingBeforeResolvedBase
		{
			get { return this.rowSpacingBefore >= 0 ? this.rowSpacingBefore : this.BandInternal.RowSpacingBeforeDefault; }
		}

		/// <summary>
		/// The space after the row: its own, else the band's.
		/// </summary>
		internal virtual int RowSpacingAfterResolvedBase
		{
			get { return this.rowSpacingAfter >= 0 ? this.rowSpacingAfter : this.BandInternal.RowSpacingAfterDefault; }
		}

		/// <summary>Whether a special row separator is drawn above the row.</summary>
		internal virtual bool HasSpecialRowSeparatorBefore
		{
			get { return false; }
		}

		/// <summary>Whether a special row separator is drawn below the row.</summary>
		internal virtual bool HasSpecialRowSeparatorAfter
		{
			get { return false; }
		}

		internal virtual int RowSelectorExtentResolved
		{
			get { return this.BandInternal.RowSelectorExtent; }
		}

		internal virtual int PreRowAreaExtentResolved
		{
			get { return this.BandInternal.PreRowAreaExtent; }
		}

		/// <summary>
		/// The row layout of the row's own cells, for fitting the row's height to them.
		/// </summary>
		internal RowAutoSizeLayoutManagerHolder RowAutoSizeLayoutManagerHolder
		{
			get
			{
				if ( null == this.rowAutoSizeLayoutManagerHolder )
					this.rowAutoSizeLayoutManagerHolder = new RowAutoSizeLayoutManagerHolder( this );

				return this.rowAutoSizeLayoutManagerHolder;
			}
		}

		/// <summary>
		/// The layout manager of the row's cells in the row layout: the band's.
		/// </summary>
		internal virtual LayoutManagerBase LayoutManager
		{
			get { return this.BandInternal.RowLayoutManager; }
		}

		#endregion // Sizes and spacing

		#region Appearance settings

		internal virtual UIElementBorderStyle BorderStyleResolved
		{
			get { return this.BandInternal.BorderStyleRowResolved; }
		}

		/// <summary>
		/// The border style of the row's cells.
		/// </summary>
		public virtual UIElementBorderStyle BorderStyleCellResolved
		{
			get { return this.BandInternal.BorderStyleCellResolved; }
		}

		/// <summary>
		/// The prompt the row shows while it has no values, null for a data row.
		/// </summary>
		internal virtual string RowPromptResolved
		{
			get { return null; }
		}

		internal virtual DefaultableBoolean HasHeadersOverride
		{
			get { return DefaultableBoolean.Default; }
		}

		/// <summary>
		/// Where the row is fixed: the location its rows collection fixed it at, else the side of
		/// the fixed rows when it is one of them and its rows can show fixed rows, else not fixed.
		/// </summary>
		internal virtual FixedRowStyle FixedResolvedLocation
		{
			get
			{
				RowsCollection rows = this.ParentCollection;
				if ( FixedRowStyle.Default == this.fixedResolvedLocationOverride && this.Fixed && rows.SupportsFixedRows )
					return rows.FixedRows.TopFixed ? FixedRowStyle.Top : FixedRowStyle.Bottom;

				return this.fixedResolvedLocationOverride;
			}
		}

		internal virtual void OnActiveStateChanged( bool activated )
		{
			this.InvalidateItemAllRegions( );
		}

		#endregion // Appearance settings

		#region Element

		/// <summary>
		/// Creates the element that draws the row.
		/// </summary>
		internal virtual UIElement CreateRowUIElement( UIElement parent )
		{
			return new RowUIElement( parent );
		}

		/// <summary>
		/// Gives the element the row it draws.
		/// </summary>
		internal virtual void InitializeUIElement( UIElement elem )
		{
			( (RowUIElementBase)elem ).InitializeRow( this );
		}

		/// <summary>
		/// Whether the element can draw the row.
		/// </summary>
		internal virtual bool IsUIElementCompatible( UIElement parent, UIElement elem )
		{
			return elem is RowUIElement;
		}

		/// <summary>
		/// Whether the element already draws this row.
		/// </summary>
		internal virtual bool HasSameContext( UIElement parent, UIElement elem )
		{
			RowUIElementBase rowElement = elem as RowUIElementBase;
			return null != rowElement && this == rowElement.Row;
		}

		internal virtual void AdjustUIElementRect( ref Rectangle elemRect )
		{
		}

		internal virtual void AfterElementAdded( UIElement addedRowElem, UIElementsCollection oldElems, ref Rectangle actualRectOccupiedByRowRelatedElements )
		{
		}

		internal virtual void AdjustCellUIElementRect( RowCellAreaUIElementBase rowCellAreaElem, UltraGridColumn column, ref Rectangle cellElemRect )
		{
		}

		#endregion // Element
	}
}
