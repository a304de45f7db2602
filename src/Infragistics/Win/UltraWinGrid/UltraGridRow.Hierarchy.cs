using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridRow
	{
		#region Row kind

		/// <summary>
		/// Whether the row is an empty message row.
		/// </summary>
		internal bool IsEmptyMessageRow
		{
			get { return this is UltraGridEmptyMessageRow; }
		}

		/// <summary>
		/// Whether the row has cells: not a group-by row, a summary row, a headers row or an
		/// empty message row.
		/// </summary>
		internal bool SupportsCells
		{
			get
			{
				return ! this.IsGroupByRow && ! this.IsSummaryRow
					&& ! this.IsEmptyMessageRow && ! ( this is HeadersRow );
			}
		}

		/// <summary>
		/// Whether the row is made from an item of the data list: a row with cells that is no
		/// filter row, template add row, place holder row or empty row.
		/// </summary>
		internal bool IsDataRow
		{
			get
			{
				return this.SupportsCells && ! this.IsFilterRow && ! this.IsTemplateAddRow
					&& ! this.IsPlaceHolderRow && ! this.IsEmptyRow;
			}
		}

		/// <summary>
		/// Whether the row is fixed on top of its rows.
		/// </summary>
		internal bool IsFixedTop
		{
			get { return FixedRowStyle.Top == this.FixedResolvedLocation; }
		}

		/// <summary>
		/// Whether the row is fixed at the bottom of its rows.
		/// </summary>
		internal bool IsFixedBottom
		{
			get { return FixedRowStyle.Bottom == this.FixedResolvedLocation; }
		}

		#endregion // Row kind

		#region Grid and activation

		internal UltraGridBase GetGrid( )
		{
			UltraGridLayout layout = this.Layout;
			return null != layout ? layout.Grid : null;
		}

		/// <summary>
		/// Whether the row is the grid's active row.
		/// </summary>
		public bool IsActiveRow
		{
			get
			{
				UltraGridLayout layout = this.Layout;
				return null != layout && this == layout.ActiveRow;
			}
		}

		/// <summary>
		/// Whether the row is the grid's active row, without the active row being verified first.
		/// </summary>
		internal bool IsActiveRowInternal
		{
			get
			{
				UltraGridLayout layout = this.Layout;
				return null != layout && this == layout.ActiveRowInternal;
			}
		}

		/// <summary>
		/// Makes the row the grid's active row. Returns whether it became active.
		/// </summary>
		public bool Activate( )
		{
			UltraGridBase grid = this.GetGrid( );
			if ( null == grid )
				return false;

			grid.ActiveRow = this;
			return this.IsActiveRow;
		}

		#endregion // Grid and activation

		#region Siblings and children

		internal bool HasNextSibling( bool spanBands, IncludeRowTypes includeRowTypes )
		{
			return this.HasNextSibling( spanBands, false, includeRowTypes );
		}

		internal bool HasNextSibling( bool spanBands, bool excludeCardBands, IncludeRowTypes includeRowTypes )
		{
			return null != this.GetSibling( SiblingRow.Next, spanBands, excludeCardBands, includeRowTypes );
		}

		internal bool HasPrevSibling( bool spanBands, IncludeRowTypes includeRowTypes )
		{
			return this.HasPrevSibling( spanBands, false, includeRowTypes );
		}

		internal bool HasPrevSibling( bool spanBands, bool excludeCardBands, IncludeRowTypes includeRowTypes )
		{
			return null != this.GetSibling( SiblingRow.Previous, spanBands, excludeCardBands, includeRowTypes );
		}

		/// <summary>
		/// Whether a child band of the parent row after the row's own holds a row.
		/// </summary>
		internal bool HasSiblingInNextSiblingBand( bool excludeCardBands )
		{
			UltraGridRow parentRow = this.ParentRow;
			if ( null == parentRow || null == parentRow.ChildBands )
				return false;

			for ( UltraGridChildBand childBand = parentRow.ChildBands.GetNextChildBand( this.ParentChildBand, excludeCardBands );
				null != childBand; childBand = parentRow.ChildBands.GetNextChildBand( childBand, excludeCardBands ) )
			{
				if ( null != childBand.Rows.GetFirstRow( IncludeRowTypes.SpecialRows ) )
					return true;
			}

			return false;
		}

		/// <summary>
		/// Whether a child band of the parent row before the row's own holds a row.
		/// </summary>
		internal bool HasSiblingInPrevSiblingBand( bool excludeCardBands )
		{
			UltraGridRow parentRow = this.ParentRow;
			if ( null == parentRow || null == parentRow.ChildBands )
				return false;

			for ( UltraGridChildBand childBand = parentRow.ChildBands.GetPreviousChildBand( this.ParentChildBand, excludeCardBands );
				null != childBand; childBand = parentRow.ChildBands.GetPreviousChildBand( childBand, excludeCardBands ) )
			{
				if ( null != childBand.Rows.GetLastRow( IncludeRowTypes.SpecialRows ) )
					return true;
			}

			return false;
		}

		/// <summary>
		/// Whether the row has a child data row.
		/// </summary>
		public bool HasChild( )
		{
			return this.HasChild( false, IncludeRowTypes.DataRowsOnly );
		}

		internal bool HasChild( bool excludeCardBands, IncludeRowTypes includeRowTypes )
		{
			return null != this.GetChild( ChildRow.First, excludeCardBands, includeRowTypes );
		}

		internal UltraGridRow GetChild( ChildRow child, IncludeRowTypes includeRowTypes )
		{
			return this.GetChild( child, false, includeRowTypes );
		}

		/// <summary>
		/// The first or last row of the row's child bands (of its rows, for a group-by row).
		/// </summary>
		internal UltraGridRow GetChild( ChildRow child, bool excludeCardBands, IncludeRowTypes includeRowTypes )
		{
			UltraGridGroupByRow groupByRow = this as UltraGridGroupByRow;
			if ( null != groupByRow )
			{
				RowsCollection rows = groupByRow.Rows;
				if ( null == rows )
					return null;

				return ChildRow.First == child ? rows.GetFirstRow( includeRowTypes ) : rows.GetLastRow( includeRowTypes );
			}

			ChildBandsCollection childBands = this.ChildBands;
			if ( null == childBands )
				return null;

			return ChildRow.First == child
				? childBands.GetFirstRow( excludeCardBands, includeRowTypes )
				: childBands.GetLastRow( excludeCardBands, includeRowTypes );
		}

		#endregion // Siblings and children

		#region Ancestors

		/// <summary>
		/// The row, or its ancestor row, that is of the band; null when there is none.
		/// </summary>
		internal UltraGridRow GetAncestorRow( UltraGridBand band )
		{
			UltraGridRow row = this;
			while ( null != row && ( row.Band != band || row.IsGroupByRow ) )
				row = row.ParentRow;

			return row;
		}

		/// <summary>
		/// The row's ancestor row of band zero (the row itself for a row of band zero).
		/// </summary>
		internal UltraGridRow GetBand_0_Row( )
		{
			UltraGridRow row = this;
			while ( null != row.ParentRow )
				row = row.ParentRow;

			return row;
		}

		/// <summary>
		/// The number of rows above the row, group-by rows included.
		/// </summary>
		internal int OverallHierarchyLevel
		{
			get
			{
				int level = 0;
				for ( UltraGridRow row = this.ParentRow; null != row; row = row.ParentRow )
					level++;

				return level;
			}
		}

		/// <summary>
		/// The nearest row both rows stand under; null when they have none in common.
		/// </summary>
		internal UltraGridRow GetCommonParent( UltraGridRow row )
		{
			for ( UltraGridRow parent = this.ParentRow; null != parent; parent = parent.ParentRow )
			{
				if ( null != row && row.IsDescendantOf( parent ) )
					return parent;
			}

			return null;
		}

		/// <summary>
		/// Expands every row the row stands under. Returns whether they all are expanded.
		/// </summary>
		internal bool ExpandAncestors( )
		{
			for ( UltraGridRow parent = this.ParentRow; null != parent; parent = parent.ParentRow )
			{
				if ( ! parent.Expanded )
					parent.Expanded = true;

				if ( ! parent.Expanded )
					return false;
			}

			return true;
		}

		#endregion // Ancestors

		#region Data changed

		internal void SetDataChanged( bool dataChanged )
		{
			this.dataChanged = dataChanged;
		}

		#endregion // Data changed
	}
}
