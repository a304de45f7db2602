using System;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class RowsCollection
	{
		#region Fields

		private UltraGridBand band;
		private UltraGridRow parentRow;
		private ScrollCountManagerSparseArray sparseArray;
		private RowsSparseArray unsortedActualRows;
		private RowsCollectionReference calcReference;
		private SummaryValuesCollection summaryValues;

		// The special rows, the rows being added and the cached special and fixed rows.
		private UltraGridRow templateAddRow;
		private UltraGridRow currentAddRow;
		private UltraGridFilterRow filterRow;
		private UltraGridPlaceholderRow placeHolderRow;
		private UltraGridRow firstVisibleCard;
		private UltraGridRow[] cachedSpecialRowsTop;
		private UltraGridRow[] cachedSpecialRowsBottom;
		private UltraGridRow[] cachedFixedRowsTop;
		private UltraGridRow[] cachedFixedRowsBottom;
		private LastListChangedEventInfo listChanged_LastItemAddedNotification;

		// The states and versions the rows were verified at.
		private bool rowsDirty;
		private bool dontSyncRows;
		private bool hasMovedRows;
		internal bool inAddingTemplateAddRow;
		private bool inEnsureFiltersEvaluated;
		private bool inEnsureSortOrder;
		private bool inInitGroupByRows;
		private bool inInitNonGroupByRows;
		private bool inSyncRows;
		internal bool fireInitializeRowsOnAllRow;
		private bool verifiedGroupBySortDirectionAscending;
		private int removedRowsVersion;
		private int rowFiltersVersion;
		internal int sortVersion;
		private int verifyVersion;
		private int verifiedSpecialRowsCacheVersion;
		private int verifiedGrandVersion_EnsureSortOrder;
		private int verifiedGrandVersion_VerifyGroupByVersion;
		private int verifiedGroupByHierarchyBandsVersion;
		private int verifiedGroupByHierarchyVersion;
		private int currentHeaderCheckBoxSynchronizationVersion;

		#endregion // Fields

		#region Constructor

		/// <summary>
		/// Creates the rows of the band under the parent row (null for the rows of band zero).
		/// </summary>
		internal RowsCollection( UltraGridBand band, UltraGridRow parentRow )
		{
			this.band = band;
			this.parentRow = parentRow;
		}

		#endregion // Constructor

		#region Band, layout and parent row

		/// <summary>
		/// The band of the rows.
		/// </summary>
		public UltraGridBand Band
		{
			get { return this.band; }
		}

		/// <summary>
		/// The layout of the rows' band.
		/// </summary>
		public UltraGridLayout Layout
		{
			get { return null != this.band ? this.band.Layout : null; }
		}

		/// <summary>
		/// Whether the rows are made as they are shown, not all at once: the layout's LoadStyle
		/// is LoadOnDemand.
		/// </summary>
		internal bool VirtualModeResolved
		{
			get
			{
				UltraGridLayout layout = this.Layout;
				return null != layout && LoadStyle.LoadOnDemand == layout.LoadStyle;
			}
		}

		/// <summary>
		/// The row the rows stand under: a row of the parent band, or the group-by row whose rows
		/// these are; null for the rows of band zero.
		/// </summary>
		public UltraGridRow ParentRow
		{
			get { return this.parentRow; }
		}

		/// <summary>
		/// Whether these are the rows of band zero.
		/// </summary>
		internal bool IsRootRowsCollection
		{
			get { return null == this.parentRow; }
		}

		/// <summary>
		/// Whether the rows stand under no group-by row.
		/// </summary>
		internal bool IsTopLevel
		{
			get { return ! ( this.parentRow is UltraGridGroupByRow ); }
		}

		/// <summary>
		/// The rows of the band under the same parent data row: these, or those the group-by rows
		/// above these are grouped from.
		/// </summary>
		internal RowsCollection TopLevelRowsCollection
		{
			get
			{
				RowsCollection rows = this;
				while ( rows.parentRow is UltraGridGroupByRow )
					rows = rows.parentRow.ParentCollection;

				return rows;
			}
		}

		/// <summary>
		/// The group-by column the rows are grouped by: the band's group-by column of the rows'
		/// group-by level; null when the rows are data rows.
		/// </summary>
		internal UltraGridColumn GroupByColumn
		{
			get
			{
				if ( null == this.band || ! this.band.HasGroupBySortColumns )
					return null;

				int level = 0;
				for ( UltraGridRow row = this.parentRow; row is UltraGridGroupByRow; row = row.ParentCollection.ParentRow )
					level++;

				SortedColumnsCollection sortedColumns = this.band.SortedColumns;
				return level < sortedColumns.GroupBySortColumnsCount ? sortedColumns[ level ] : null;
			}
		}

		/// <summary>
		/// Whether the rows are group-by rows.
		/// </summary>
		internal bool IsGroupByRows
		{
			get { return null != this.GroupByColumn; }
		}

		#endregion // Band, layout and parent row

		#region Rows

		/// <summary>
		/// The row at the index, in the shown order (the rows are made from the list first when
		/// they are dirty).
		/// </summary>
		public UltraGridRow this[ int index ]
		{
			get
			{
				this.EnsureNotDirty( );
				return this.SparseArray.GetItem( index, true );
			}
		}

		/// <summary>
		/// The number of rows (without the special rows).
		/// </summary>
		public override int Count
		{
			get
			{
				this.EnsureNotDirty( );
				return this.SparseArray.Count;
			}
		}

		/// <summary>
		/// The row at the index.
		/// </summary>
		public override object GetItem( int index )
		{
			return this[ index ];
		}

		#endregion // Rows

		#region Sparse arrays

		/// <summary>
		/// The rows in their shown order, with their scroll counts.
		/// </summary>
		internal ScrollCountManagerSparseArray SparseArray
		{
			get
			{
				if ( null == this.sparseArray )
					this.sparseArray = new ScrollCountManagerSparseArray( this );

				return this.sparseArray;
			}
		}

		/// <summary>
		/// The rows in the order of the data list.
		/// </summary>
		internal RowsSparseArray UnSortedActualRows
		{
			get
			{
				if ( null == this.unsortedActualRows )
					this.unsortedActualRows = new RowsSparseArray( this );

				return this.unsortedActualRows;
			}
		}

		/// <summary>
		/// The scroll positions of the rows: the special rows on top, the rows with their expanded
		/// descendants and the special rows at the bottom.
		/// </summary>
		internal int ScrollCount
		{
			get { return this.GetSpecialRowsScrollCount( true ) + this.SparseArray.ScrollCount + this.GetSpecialRowsScrollCount( false ); }
		}

		/// <summary>
		/// The number of rows shown: the visible special rows and the rows that are not hidden.
		/// </summary>
		internal int VisibleRowCount
		{
			get { return this.GetSpecialRowsVisibleCount( true ) + this.SparseArray.VisibleCount + this.GetSpecialRowsVisibleCount( false ); }
		}

		#endregion // Sparse arrays

		#region Calc manager

		/// <summary>
		/// The reference of the rows in the calc network.
		/// </summary>
		internal RowsCollectionReference CalcReference
		{
			get
			{
				if ( null == this.calcReference && null != this.Layout )
					this.calcReference = new RowsCollectionReference( this );

				return this.calcReference;
			}
		}

		internal IUltraCalcManager CalcManger
		{
			get { return null != this.Layout ? this.Layout.CalcManager : null; }
		}

		#endregion // Calc manager
			#region Visible rows

		/// <summary>
		/// The first card shown in the card area of the rows.
		/// </summary>
		internal UltraGridRow FirstVisibleCard
		{
			get { return this.firstVisibleCard; }
			set { this.firstVisibleCard = value; }
		}

		/// <summary>
		/// The row shown at the visible index: the visible special rows on top, the rows that are
		/// not hidden, then the visible special rows at the bottom; null past the last.
		/// </summary>
		internal UltraGridRow GetRowAtVisibleIndex( int visibleIndex )
		{
			if ( visibleIndex < 0 )
				return null;

			int topCount = this.GetSpecialRowsVisibleCount( true );
			if ( visibleIndex < topCount )
				return this.GetSpecialRowAtVisibleIndex( visibleIndex, true );

			visibleIndex -= topCount;
			UltraGridRow row = this.SparseArray.GetItemAtVisibleIndex( visibleIndex );
			if ( null != row )
				return row;

			return this.GetSpecialRowAtVisibleIndex( visibleIndex - this.SparseArray.VisibleCount, false );
		}

		/// <summary>
		/// The row shown the offset of rows after (before, for a negative offset) the row, null when
		/// there is none.
		/// </summary>
		internal UltraGridRow GetRowAtVisibleIndexOffset( UltraGridRow row, int offset )
		{
			int visibleIndex = this.GetVisibleIndex( row );
			return visibleIndex < 0 ? null : this.GetRowAtVisibleIndex( visibleIndex + offset );
		}

		#endregion // Visible rows

		#region SummaryValues

		/// <summary>
		/// The values of the band's summaries over these rows.
		/// </summary>
		public SummaryValuesCollection SummaryValues
		{
			get
			{
				if ( null == this.summaryValues )
					this.summaryValues = new SummaryValuesCollection( this );

				return this.summaryValues;
			}
		}

		#endregion // SummaryValues
	}
}
