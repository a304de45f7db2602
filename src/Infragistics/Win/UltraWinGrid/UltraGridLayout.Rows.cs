using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;
using Infragistics.Win.CalcEngine;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridLayout
	{
		#region InitializeRow suspension

		/// <summary>
		/// Whether InitializeRow is held back for the row.
		/// </summary>
		internal bool IsInitializeRowSuspendedFor( UltraGridRow row )
		{
			return row == this.initializeRowSuspendedFor
				|| ( null != this.initializeRowSuspendedFor_List && this.initializeRowSuspendedFor_List.Contains( row ) );
		}

		/// <summary>
		/// Holds InitializeRow back for the row until ResumeInitializeRowFor. Returns true when it
		/// was held back already; the caller that gets false resumes it.
		/// </summary>
		internal bool SuspendInitializeRowFor( UltraGridRow row )
		{
			if ( this.IsInitializeRowSuspendedFor( row ) )
				return true;

			// One row at a time is the common case; more rows go to the list.
			if ( null == this.initializeRowSuspendedFor )
				this.initializeRowSuspendedFor = row;
			else
			{
				if ( null == this.initializeRowSuspendedFor_List )
					this.initializeRowSuspendedFor_List = new List<UltraGridRow>( );

				this.initializeRowSuspendedFor_List.Add( row );
			}

			return false;
		}

		internal void ResumeInitializeRowFor( UltraGridRow row )
		{
			if ( row == this.initializeRowSuspendedFor )
				this.initializeRowSuspendedFor = null;
			else if ( null != this.initializeRowSuspendedFor_List )
				this.initializeRowSuspendedFor_List.Remove( row );
		}

		#endregion // InitializeRow suspension

		#region Cached scroll counts

		/// <summary>
		/// Whether the scroll counts of rows and child bands are cached, between BeginCaching and
		/// EndCaching.
		/// </summary>
		internal bool IsCachingChildBandsInfo
		{
			get { return this.cacheListenerCount > 0; }
		}

		/// <summary>
		/// Drops the cached scroll counts the row's new scroll count changes: the row's own, and
		/// those of its ancestor rows and of the child bands holding them.
		/// </summary>
		internal void ResetCachedScrollCounts( UltraGridRow row )
		{
			for ( UltraGridRow r = row; null != r; r = r.ParentRow )
			{
				CachedRowInfo rowInfo;
				if ( null != this.cachedRowData && this.cachedRowData.TryGetValue( r, out rowInfo ) )
					rowInfo.ScrollCount = -1;

				UltraGridRow parentRow = r.ParentRow;
				if ( null != this.cachedChildBandsData && null != parentRow && null != parentRow.childBands )
					this.cachedChildBandsData.Remove( parentRow.childBands );
			}
		}

		#endregion // Cached scroll counts

		#region UseOptimizedDataResetMode

		/// <summary>
		/// When true, a reset of a data source in virtual mode keeps the rows without first
		/// looking up which of their list objects are still in the list.
		/// </summary>
		[ Browsable( false ) ]
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool UseOptimizedDataResetMode
		{
			get { return this.useOptimizedDataResetMode; }
			set { this.useOptimizedDataResetMode = value; }
		}

		#endregion // UseOptimizedDataResetMode

		#region Paging

		/// <summary>
		/// The row a page up or down from the row, in the row's band: the first or last row fully
		/// in view in the active row scroll region, after scrolling it a page when the row is that
		/// row already.
		/// </summary>
		internal UltraGridRow PerformPageUpDownHelper( UltraGridAction actionCode, UltraGridRow row )
		{
			RowScrollRegion rsr = this.ActiveRowScrollRegion;
			UltraGridBand band = null != row ? row.Band : this.BandZero;
			if ( null == rsr || null == band )
				return null;

			bool pageUp = UltraGridAction.PageUpRow == actionCode || UltraGridAction.PageUpCell == actionCode;

			// A cell moves to a row that has cells, so group-by rows are passed over.
			bool nonGroupByRowsOnly = UltraGridAction.PageUpCell == actionCode || UltraGridAction.PageDownCell == actionCode;

			UltraGridRow target = pageUp ? rsr.GetFirstVisibleRow( band, nonGroupByRowsOnly, true ) : rsr.GetLastVisibleRow( band, nonGroupByRowsOnly, true );
			if ( null == target || target == row )
			{
				rsr.Scroll( pageUp ? RowScrollAction.PageUp : RowScrollAction.PageDown );
				target = pageUp ? rsr.GetFirstVisibleRow( band, nonGroupByRowsOnly, true ) : rsr.GetLastVisibleRow( band, nonGroupByRowsOnly, true );
			}

			return null != target ? target : row;
		}

		#endregion // Paging

		#region Multi-cell operations

		/// <summary>
		/// Copies, cuts, deletes or pastes the selected cells, or undoes or redoes the last change.
		/// Returns whether the operation was done.
		/// </summary>
		internal bool PerformMultiCellOperation( MultiCellOperation operation )
		{
			return new MultiCellOperationInfo( this ).PerformMultiCellOperation( operation );
		}

		#endregion // Multi-cell operations

		#region Filter operators

		/// <summary>
		/// Fills the list with the filter operators of the items, each under its name.
		/// </summary>
		internal void LoadFilterOperatorValueList( ValueList valueList, FilterOperatorDropDownItems items )
		{
			foreach ( FilterComparisionOperator filterOperator in Enum.GetValues( typeof( FilterComparisionOperator ) ) )
			{
				// The items' flags follow the operators' order.
				FilterOperatorDropDownItems item = (FilterOperatorDropDownItems)( 1 << (int)filterOperator );
				if ( item == ( items & item ) )
					valueList.ValueListItems.Add( filterOperator, this.GetFilterComparisonOperatorName( filterOperator ) );
			}
		}

		#endregion // Filter operators

		#region Loading

		/// <summary>
		/// Reads a saved layout from the stream with the formatter and takes its settings of the
		/// categories.
		/// </summary>
		internal void LoadHelper( Stream stream, PropertyCategories propertyCategories, IFormatter formatter )
		{
			UltraGridLayout loadedLayout = (UltraGridLayout)formatter.Deserialize( stream );

			loadedLayout.OnDeserializationComplete( false );

			this.CopyFrom( loadedLayout, propertyCategories );
		}

		#endregion // Loading

		#region Masked editing

		// A character or an edit the mask of the cell being edited refuses raises the grid's Error event; a handler
		// that cancels it keeps the mask editor from beeping.
		private void OnMaskEditControlInvalidChar( object sender, InvalidCharEventArgs e )
		{
			if ( this.FireMaskError( e.Char, e.DisplayChar, null ) )
				e.Beep = false;
		}

		private void OnMaskEditControlInvalidOperation( object sender, InvalidOperationEventArgs e )
		{
			if ( this.FireMaskError( '\0', null, e.Message ) )
				e.Beep = false;
		}

		// Returns true when a handler of the Error event cancelled it.
		private bool FireMaskError( char invalidChar, DisplayCharBase displayChar, string errorText )
		{
			UltraGrid grid = this.Grid as UltraGrid;
			if ( null == grid )
				return false;

			ErrorEventArgs e = new ErrorEventArgs( new MaskErrorInfo( grid.ActiveCellInternal, invalidChar, displayChar, errorText ) );
			grid.FireEvent( GridEventIds.Error, e );
			return e.Cancel;
		}

		#endregion // Masked editing

		#region Calc manager

		/// <summary>
		/// Moves the references of the columns' and summaries' formulas from the old calc manager
		/// to the grid's current one.
		/// </summary>
		internal void RehookWithCalcManager( IUltraCalcManager oldCalcManager )
		{
			if ( null == this.sortedBands )
				return;

			foreach ( UltraGridBand band in this.sortedBands )
			{
				foreach ( UltraGridColumn column in band.Columns )
					column.FormulaHolder.ReaddReferenceToCalcNetwork( oldCalcManager );

				if ( band.HasSummaries )
				{
					foreach ( SummarySettings summary in band.Summaries )
						summary.FormulaHolder.ReaddReferenceToCalcNetwork( oldCalcManager );
				}
			}
		}

		/// <summary>
		/// Drops the layout's root reference, so it is made again under the grid's current name.
		/// </summary>
		internal void RecreateCalcReference( )
		{
			this.calcReference = null;
		}

		#endregion // Calc manager

		#region Scroll regions

		/// <summary>
		/// The height of the box the row scroll regions are split with, above the vertical
		/// scroll bar.
		/// </summary>
		internal int RowScrollRegionSplitBoxHeightResolved
		{
			get { return this.AdjustForTouchMode( DpiUtilities.ConvertToScaledDpi( this.grid, 6 ), false ); }
		}

		/// <summary>
		/// The height of the bar between two row scroll regions.
		/// </summary>
		internal int RowScrollRegionSplitterBarHeightResolved
		{
			get { return this.AdjustForTouchMode( DpiUtilities.ConvertToScaledDpi( this.grid, 4 ), false ); }
		}

		/// <summary>
		/// Positions the grid's element again after the scroll regions changed their extents.
		/// </summary>
		internal void UpdateUIElementRect( )
		{
			this.DirtyGridElement( true, true );
		}

		/// <summary>
		/// Links each column of a band whose columns are sized together with the column at the
		/// same position in the nearest such band above it, once the lists were marked dirty.
		/// </summary>
		internal void ValidateSynchronizedColLists( )
		{
			if ( !this.synchronizedColListsDirty || null == this.sortedBands )
				return;

			this.synchronizedColListsDirty = false;

			SynchedBandAbove synchedBandAbove = null;
			foreach ( UltraGridBand band in this.sortedBands )
			{
				if ( band.HiddenResolved || AllowColSizing.Synchronized != band.AllowColSizingResolved )
					continue;

				foreach ( HeaderBase header in band.OrderedColumnHeaders )
					header.AddColsToSyncColsList( synchedBandAbove );

				synchedBandAbove = new SynchedBandAbove( band, synchedBandAbove );
			}
		}

		#endregion // Scroll regions
	}
}
