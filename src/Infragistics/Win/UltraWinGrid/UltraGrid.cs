using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinGrid.Design;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The grid control: shows the rows of its data source in bands, columns and cells, lets the
	/// user select, edit, sort, filter, group and print them, and raises the grid's events.
	/// </summary>
	[ToolboxItem( true )]
	[DefaultEvent( "InitializeLayout" )]
	[LicenseProvider( typeof( UltraLicenseProvider ) )]
	[GridLicense( "UltraGrid" )]
	public class UltraGrid : UltraGridBase, IUltraLicensedComponent, ISelectionManager
	{
		#region Member Variables

		private UltraLicense license;
		private GridEventManager eventManager;
		private Selected selected;
		private Selected initialSelection;
		private UltraGridCell activeCell;
		private HeaderBase activeHeader;
		private PrintManager printManager;
		private DragEffect dragEffect;
		private ValueList swapDropDown;
		private GridKeyActionMappings keyActionMappings;
		private AsyncExportStatusDisplay asyncExportStatusDisplay;
		private UltraGridLayout printLayout;
		private UpdateMode updateMode = UpdateMode.OnRowChangeOrLostFocus;
		private bool syncWithCurrencyManager = true;
		private Icon rowModifiedIcon;
		private Icon activeRowModifiedIcon;
		private Cursor spanResizeCursorHoriz;
		private Cursor spanResizeCursorVert;
		private Image defaultDropIndicatorDownArrowImage;
		private Image colorizableDropIndicatorDownArrowImage;
		private ToolTip toolTip;
		private Dictionary<object, object> printToRealMap;

		/// <summary>
		/// True once the ClickCell event was raised for the current mouse press.
		/// </summary>
		internal bool hasFiredCellClick;

		/// <summary>
		/// True while the control handles its Leave.
		/// </summary>
		internal bool inOnLeave;

		/// <summary>
		/// True when the cell's editor took the last key down itself.
		/// </summary>
		internal bool editorWantedLastKeyDown;

		/// <summary>
		/// True while a print layout is built, so its rows are not initialized again.
		/// </summary>
		internal bool Printing_DontInitializeRows;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the grid. The grid is a licensed component: without a licence the constructor
		/// throws <see cref="LicenseException"/>.
		/// </summary>
		public UltraGrid()
		{
			try
			{
				this.license = LicenseManager.Validate( typeof( UltraGrid ), this ) as UltraLicense;
			}
			catch ( System.IO.FileNotFoundException )
			{
			}

			this.eventManager = new GridEventManager( this );
		}

		#endregion // Constructor

		#region IUltraLicensedComponent

		UltraLicense IUltraLicensedComponent.License
		{
			get { return this.license; }
		}

		#endregion // IUltraLicensedComponent

		#region Dispose

		/// <summary>
		/// Releases the print manager, the drag effect, the swap drop down and the tool tip.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( null != this.swapDropDown )
				{
					this.swapDropDown.Dispose();
					this.swapDropDown = null;
				}

				if ( null != this.toolTip )
				{
					this.toolTip.Dispose();
					this.toolTip = null;
				}

				if ( null != this.asyncExportStatusDisplay )
				{
					this.asyncExportStatusDisplay.Dispose();
					this.asyncExportStatusDisplay = null;
				}

				this.printManager = null;
				this.dragEffect = null;
			}

			base.Dispose( disposing );
		}

		#endregion // Dispose

		#region Events

		/// <summary>
		/// Raised when the layout is initialized, after the data source is bound.
		/// </summary>
		public event InitializeLayoutEventHandler InitializeLayout
		{
			add { this.EventsOptimized.AddHandler( GridEventIds.InitializeLayout, value ); }
			remove { this.EventsOptimized.RemoveHandler( GridEventIds.InitializeLayout, value ); }
		}

		/// <summary>
		/// Raised when a row is created or its data changes.
		/// </summary>
		public event InitializeRowEventHandler InitializeRow
		{
			add { this.EventsOptimized.AddHandler( GridEventIds.InitializeRow, value ); }
			remove { this.EventsOptimized.RemoveHandler( GridEventIds.InitializeRow, value ); }
		}

		/// <summary>
		/// Raised when the user clicks the button of a cell whose column shows a button.
		/// </summary>
		public event CellEventHandler ClickCellButton
		{
			add { this.EventsOptimized.AddHandler( GridEventIds.ClickCellButton, value ); }
			remove { this.EventsOptimized.RemoveHandler( GridEventIds.ClickCellButton, value ); }
		}

		/// <summary>
		/// Raised when the user changes the value of a cell in edit mode.
		/// </summary>
		public event CellEventHandler CellChange
		{
			add { this.EventsOptimized.AddHandler( GridEventIds.CellChange, value ); }
			remove { this.EventsOptimized.RemoveHandler( GridEventIds.CellChange, value ); }
		}

		/// <summary>
		/// Raised when the user picks an item from a cell's list.
		/// </summary>
		public event CellEventHandler CellListSelect
		{
			add { this.EventsOptimized.AddHandler( GridEventIds.CellListSelect, value ); }
			remove { this.EventsOptimized.RemoveHandler( GridEventIds.CellListSelect, value ); }
		}

		/// <summary>
		/// Raised after a row's changes were written to the data source.
		/// </summary>
		public event RowEventHandler AfterRowUpdate
		{
			add { this.EventsOptimized.AddHandler( GridEventIds.AfterRowUpdate, value ); }
			remove { this.EventsOptimized.RemoveHandler( GridEventIds.AfterRowUpdate, value ); }
		}

		/// <summary>
		/// Raised after a row was added.
		/// </summary>
		public event RowEventHandler AfterRowInsert
		{
			add { this.EventsOptimized.AddHandler( GridEventIds.AfterRowInsert, value ); }
			remove { this.EventsOptimized.RemoveHandler( GridEventIds.AfterRowInsert, value ); }
		}

		/// <summary>
		/// Raised before the selection changes.
		/// </summary>
		public event BeforeSelectChangeEventHandler BeforeSelectChange
		{
			add { this.EventsOptimized.AddHandler( GridEventIds.BeforeSelectChange, value ); }
			remove { this.EventsOptimized.RemoveHandler( GridEventIds.BeforeSelectChange, value ); }
		}

		/// <summary>
		/// Raised after the selection changed.
		/// </summary>
		public event AfterSelectChangeEventHandler AfterSelectChange
		{
			add { this.EventsOptimized.AddHandler( GridEventIds.AfterSelectChange, value ); }
			remove { this.EventsOptimized.RemoveHandler( GridEventIds.AfterSelectChange, value ); }
		}

		/// <summary>
		/// Raised before rows are deleted.
		/// </summary>
		public event BeforeRowsDeletedEventHandler BeforeRowsDeleted
		{
			add { this.EventsOptimized.AddHandler( GridEventIds.BeforeRowsDeleted, value ); }
			remove { this.EventsOptimized.RemoveHandler( GridEventIds.BeforeRowsDeleted, value ); }
		}

		/// <summary>
		/// Raised after rows were deleted.
		/// </summary>
		public event EventHandler AfterRowsDeleted
		{
			add { this.EventsOptimized.AddHandler( GridEventIds.AfterRowsDeleted, value ); }
			remove { this.EventsOptimized.RemoveHandler( GridEventIds.AfterRowsDeleted, value ); }
		}

		/// <summary>
		/// Raised before a cell enters edit mode.
		/// </summary>
		public event CancelEventHandler BeforeEnterEditMode
		{
			add { this.EventsOptimized.AddHandler( GridEventIds.BeforeEnterEditMode, value ); }
			remove { this.EventsOptimized.RemoveHandler( GridEventIds.BeforeEnterEditMode, value ); }
		}

		/// <summary>
		/// Raised on an error of several cells' data, of a mask or of printing; a handler that cancels it keeps the grid's
		/// own message box (or a mask's beep) from showing.
		/// </summary>
		public event ErrorEventHandler Error
		{
			add { this.EventsOptimized.AddHandler( GridEventIds.Error, value ); }
			remove { this.EventsOptimized.RemoveHandler( GridEventIds.Error, value ); }
		}

		/// <summary>
		/// The object that counts the events in progress and turns events on and off.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public GridEventManager EventManager
		{
			get { return this.eventManager; }
		}

		/// <summary>
		/// Raises a grid event: calls the handlers registered for it, unless the event is turned off.
		/// </summary>
		internal void FireEvent( GridEventIds id, EventArgs e )
		{
			this.FireEvent( this.eventManager, id, e );
		}

		internal override bool FireCommonEvent( CommonEventIds id, EventArgs e, bool checkInProgress )
		{
			if ( checkInProgress && this.IsEventInProgress( id ) )
				return false;

			this.RaiseCommonEvent( id, e );

			// The event was raised; a handler's Cancel is read from the event data.
			return true;
		}

		/// <summary>
		/// Raises the InitializeRow event.
		/// </summary>
		protected internal override void FireInitializeRow( InitializeRowEventArgs e )
		{
			this.FireEvent( GridEventIds.InitializeRow, e );
		}

		/// <summary>
		/// Raises the InitializeLayout event.
		/// </summary>
		protected internal override void FireInitializeLayout( InitializeLayoutEventArgs e )
		{
			base.FireInitializeLayout( e );
			this.FireEvent( GridEventIds.InitializeLayout, e );
		}

		/// <summary>
		/// Raises the AfterColPosChanged event.
		/// </summary>
		protected internal override void FireAfterColPosChanged( AfterColPosChangedEventArgs e )
		{
			this.FireCommonEvent( CommonEventIds.AfterColPosChanged, e );
		}

		/// <summary>
		/// Raises the BeforeColPosChanged event.
		/// </summary>
		protected internal override void FireBeforeColPosChanged( BeforeColPosChangedEventArgs e )
		{
			this.FireCommonEvent( CommonEventIds.BeforeColPosChanged, e );
		}

		/// <summary>
		/// Raises the BeforeColRegionScroll event.
		/// </summary>
		protected internal override void FireBeforeColRegionScroll( BeforeColRegionScrollEventArgs e )
		{
			this.FireEvent( GridEventIds.BeforeColRegionScroll, e );
		}

		/// <summary>
		/// Returns true while the event with the id, a <see cref="GridEventIds"/> or a
		/// <see cref="CommonEventIds"/> value, is being raised.
		/// </summary>
		protected internal override bool IsEventInProgress( Enum eventId )
		{
			if ( eventId is CommonEventIds )
			{
				GridEventIds gridEventId;
				if ( !Enum.TryParse( eventId.ToString(), out gridEventId ) )
					return false;

				eventId = gridEventId;
			}

			return eventId is GridEventIds && this.eventManager.InProgress( (GridEventIds)eventId );
		}

		/// <summary>
		/// True while the InitializeLayout event is being raised.
		/// </summary>
		protected internal override bool InInitializeLayout
		{
			get { return this.eventManager.InProgress( GridEventIds.InitializeLayout ); }
		}

		#endregion // Events

		#region Active row, cell and header

		/// <summary>
		/// Ends the editing of the active row, by the update mode, before another row becomes active.
		/// Returns false when the active row cannot be left.
		/// </summary>
		protected internal override bool OnActiveRowCleared( bool update )
		{
			UltraGridRow oldActiveRow = this.currentActiveRow;

			if ( null == oldActiveRow )
				return true;

			if ( null != this.activeCell && !this.ExitActiveCellEditMode() )
				return false;

			if ( update && UpdateMode.OnUpdate != this.updateMode && UpdateMode.OnCellChange != this.updateMode )
			{
				if ( !oldActiveRow.Disposed && oldActiveRow.DataChanged && !oldActiveRow.Update() )
					return false;
			}

			this.activeCell = null;
			this.currentActiveRow = null;
			oldActiveRow.InvalidateItemAllRegions();
			return true;
		}

		/// <summary>
		/// Makes the row the active row and scrolls it into view when asked.
		/// </summary>
		protected internal override bool OnActiveRowChange( UltraGridRow newActiveRow, bool scrollIntoView )
		{
			this.currentActiveRow = newActiveRow;

			if ( null != newActiveRow )
			{
				newActiveRow.InvalidateItemAllRegions();

				if ( scrollIntoView && null != this.ActiveRowScrollRegion )
					this.ActiveRowScrollRegion.ScrollRowIntoView( newActiveRow );
			}

			return true;
		}

		/// <summary>
		/// Ends the edit mode of the active cell; returns false when the cell stays in edit mode.
		/// </summary>
		private bool ExitActiveCellEditMode()
		{
			UltraGridCell cell = this.activeCell;

			if ( null == cell || !cell.IsInEditMode )
				return true;

			cell.ExitEditMode();
			return !cell.IsInEditMode;
		}

		/// <summary>
		/// The active cell, or null. Setting it makes its row the active row.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraGridCell ActiveCell
		{
			get
			{
				this.EnsureTempActiveRowAssigned();
				return this.activeCell;
			}
			set
			{
				if ( value == this.activeCell )
					return;

				if ( !this.ExitActiveCellEditMode() )
					return;

				if ( null != value )
				{
					if ( this.ActiveRow != value.Row )
					{
						this.ActiveRow = value.Row;

						if ( this.ActiveRow != value.Row )
							return;
					}

					this.ActiveHeader = null;
				}

				UltraGridCell oldActiveCell = this.activeCell;
				this.activeCell = value;

				if ( null != oldActiveCell && !oldActiveCell.Disposed )
					oldActiveCell.InvalidateItemAllRegions();

				if ( null != value )
					value.InvalidateItemAllRegions();
			}
		}

		/// <summary>
		/// The active cell without first assigning a pending active row.
		/// </summary>
		internal UltraGridCell ActiveCellInternal
		{
			get { return this.activeCell; }
		}

		/// <summary>
		/// The active header, or null.
		/// </summary>
		internal HeaderBase ActiveHeader
		{
			get { return this.activeHeader; }
			set
			{
				if ( value == this.activeHeader )
					return;

				HeaderBase oldActiveHeader = this.activeHeader;

				if ( null != oldActiveHeader && oldActiveHeader.IsInEditMode )
				{
					oldActiveHeader.ExitEditMode();

					if ( oldActiveHeader.IsInEditMode )
						return;
				}

				this.activeHeader = value;

				if ( null != value )
					this.activeCell = null;

				this.Invalidate();
			}
		}

		/// <summary>
		/// Makes a row chosen by the keyboard or the data source the active row once the user
		/// stops moving.
		/// </summary>
		internal void EnsureTempActiveRowAssigned()
		{
			UltraGridRow tempRow = this.TempActiveRow;

			if ( null == tempRow || tempRow == this.currentActiveRow )
				return;

			bool scrollIntoView = this.tempActiveRow_ScrollIntoView;
			this.TempActiveRow = null;

			if ( tempRow.IsStillValid )
				this.SetActiveRow( tempRow, scrollIntoView );
		}

		/// <summary>
		/// Returns true when the active cell is the first cell a Shift+Tab can reach.
		/// </summary>
		internal bool IsActiveCellFirstVisibleCell()
		{
			UltraGridCell cell = this.ActiveCell;

			if ( null == cell )
				return false;

			UltraGridRow firstRow = this.Rows.GetFirstVisibleRow();
			return cell.Row == firstRow && cell.Column == cell.Band.GetFirstVisibleCol( this.ActiveColScrollRegion, false );
		}

		/// <summary>
		/// Returns true when the active cell is the last cell a Tab can reach.
		/// </summary>
		internal bool IsActiveCellLastVisibleCell()
		{
			UltraGridCell cell = this.ActiveCell;

			if ( null == cell )
				return false;

			UltraGridRow lastRow = this.Rows.GetLastVisibleRow();
			return cell.Row == lastRow && cell.Column == cell.Band.GetLastVisibleCol( this.ActiveColScrollRegion, false );
		}

		/// <summary>
		/// Scrolls the active cell, or else the active row, into view.
		/// </summary>
		internal void ScrollActiveItemIntoView()
		{
			UltraGridRow row = this.ActiveRow;

			if ( null == row )
				return;

			if ( null != this.ActiveRowScrollRegion )
				this.ActiveRowScrollRegion.ScrollRowIntoView( row );

			if ( null != this.activeCell && null != this.ActiveColScrollRegion )
				this.ActiveColScrollRegion.ScrollColIntoView( this.activeCell.Column, true );
		}

		#endregion // Active row, cell and header

		#region Update mode and data

		/// <summary>
		/// When the changes of a row are written to the data source.
		/// </summary>
		[DefaultValue( UpdateMode.OnRowChangeOrLostFocus )]
		public UpdateMode UpdateMode
		{
			get { return this.updateMode; }
			set { this.updateMode = value; }
		}

		/// <summary>
		/// Whether the active row follows the position of the data source's currency manager.
		/// </summary>
		[DefaultValue( true )]
		public bool SyncWithCurrencyManager
		{
			get { return this.syncWithCurrencyManager; }
			set { this.syncWithCurrencyManager = value; }
		}

		/// <summary>
		/// Whether the active row follows the currency manager after a row was deleted.
		/// </summary>
		internal bool SyncWithCurrencyManagerAfterRowDeletionResolved
		{
			get { return this.syncWithCurrencyManager; }
		}

		/// <summary>
		/// Deletes the selected rows, asking the user first when displayPrompt is true.
		/// </summary>
		internal bool DeleteSelectedRows( bool displayPrompt )
		{
			if ( !this.HasSelectedBeenAllocated || !this.selected.HasRows )
				return false;

			this.DisplayLayout.DeleteSelectedRows( true, displayPrompt );
			return true;
		}

		/// <summary>
		/// Raises the Error event for a data error and, unless a handler cancels it, shows the
		/// message.
		/// </summary>
		internal void InternalHandleDataError( DataErrorInfo dataError )
		{
			this.InternalHandleDataError( dataError, false );
		}

		/// <summary>
		/// Raises the Error event for a data error and, unless a handler cancels it or
		/// suppressErrorMessagePrompt is true, shows the message.
		/// </summary>
		internal void InternalHandleDataError( DataErrorInfo dataError, bool suppressErrorMessagePrompt )
		{
			if ( null == dataError )
				return;

			this.RaiseErrorEvent( new ErrorEventArgs( dataError ), suppressErrorMessagePrompt );
		}

		/// <summary>
		/// Raises the Error event for an operation on several cells and, unless a handler cancels it
		/// or suppressErrorMessagePrompt is true, shows the message.
		/// </summary>
		internal void InternalHandleMultiCellOperationError( MultiCellOperationErrorInfo errorInfo, bool suppressErrorMessagePrompt )
		{
			if ( null == errorInfo )
				return;

			this.RaiseErrorEvent( new ErrorEventArgs( errorInfo ), suppressErrorMessagePrompt );
		}

		private void RaiseErrorEvent( ErrorEventArgs e, bool suppressErrorMessagePrompt )
		{
			this.FireEvent( GridEventIds.Error, e );

			if ( !e.Cancel && !suppressErrorMessagePrompt && !string.IsNullOrEmpty( e.ErrorText ) )
				MessageBox.Show( this, e.ErrorText, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error );
		}

		#endregion // Update mode and data

		#region Selection

		/// <summary>
		/// The selected rows, cells and columns.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public Selected Selected
		{
			get
			{
				if ( null == this.selected )
				{
					this.selected = new Selected();
					this.selected.Initialize( this );
				}

				return this.selected;
			}
		}

		/// <summary>
		/// True once the selection object exists.
		/// </summary>
		internal bool HasSelectedBeenAllocated
		{
			get { return null != this.selected; }
		}

		/// <summary>
		/// The selection object, or null when nothing was ever selected.
		/// </summary>
		internal Selected SelectedIfAllocated
		{
			get { return this.selected; }
		}

		/// <summary>
		/// A copy of the current selection without the items of one kind.
		/// </summary>
		private Selected CopySelection( bool rows, bool cells, bool columns )
		{
			Selected copy = new Selected();

			if ( null == this.selected )
				return copy;

			if ( rows && this.selected.HasRows )
				copy.Rows.InternalSetList( this.selected.Rows );

			if ( cells && this.selected.HasCells )
				copy.Cells.InternalSetList( this.selected.Cells );

			if ( columns && this.selected.HasColumns )
				copy.Columns.InternalSetList( this.selected.Columns );

			return copy;
		}

		/// <summary>
		/// Makes newSelection the selection, raising BeforeSelectChange and AfterSelectChange.
		/// Returns true when a handler cancelled the change.
		/// </summary>
		internal bool SelectNewSelection( Type type, Selected newSelection )
		{
			BeforeSelectChangeEventArgs e = new BeforeSelectChangeEventArgs( type, newSelection );
			this.FireEvent( GridEventIds.BeforeSelectChange, e );

			if ( e.Cancel )
				return true;

			Selected current = this.Selected;

			// Items that leave the selection lose their flag, the new ones get it.
			ArrayList oldItems = new ArrayList();
			if ( current.HasRows )
			{
				foreach ( GridItemBase item in current.Rows )
					oldItems.Add( item );
			}
			if ( current.HasCells )
			{
				foreach ( GridItemBase item in current.Cells )
					oldItems.Add( item );
			}
			if ( current.HasColumns )
			{
				foreach ( GridItemBase item in current.Columns )
					oldItems.Add( item );
			}

			current.SetRows( newSelection.Rows );
			current.SetCells( newSelection.Cells );
			current.SetColumns( newSelection.Columns );

			foreach ( GridItemBase item in oldItems )
			{
				if ( !current.IsItemInCollection( item ) )
					item.InternalSelect( false );
			}

			foreach ( GridItemBase item in current.Rows )
				item.InternalSelect( true );

			foreach ( GridItemBase item in current.Cells )
				item.InternalSelect( true );

			foreach ( GridItemBase item in current.Columns )
				item.InternalSelect( true );

			this.FireEvent( GridEventIds.AfterSelectChange, new AfterSelectChangeEventArgs( type ) );
			return false;
		}

		/// <summary>
		/// Selects the cells and nothing else. Returns true when a handler cancelled the change.
		/// </summary>
		internal bool SelectNewSelection( IList<UltraGridCell> cells )
		{
			Selected newSelection = new Selected();

			foreach ( UltraGridCell cell in cells )
				newSelection.Cells.InternalAdd( cell );

			return this.SelectNewSelection( typeof( UltraGridCell ), newSelection );
		}

		/// <summary>
		/// Selects or unselects one item; clearExistingSelection drops the rest of the selection.
		/// Returns true when a handler cancelled the change.
		/// </summary>
		internal bool InternalSelectItem( ISelectableItem item, bool clearExistingSelection, bool select )
		{
			GridItemBase gridItem = item as GridItemBase;

			if ( null == gridItem )
				return false;

			Selected newSelection = clearExistingSelection ? new Selected() : this.CopySelection( true, true, true );

			if ( select )
				gridItem.AddToCollection( newSelection );
			else
				gridItem.RemoveFromCollection( newSelection );

			return this.SelectNewSelection( item.GetType(), newSelection );
		}

		/// <summary>
		/// Selects or unselects the items from the pivot item to the item. Returns true when a
		/// handler cancelled the change.
		/// </summary>
		internal bool InternalSelectRange( ISelectableItem item, bool clearExistingSelection, bool select )
		{
			GridItemBase gridItem = item as GridItemBase;

			if ( null == gridItem )
				return false;

			Selected newSelection = clearExistingSelection ? new Selected() : this.CopySelection( true, true, true );

			gridItem.CalcSelectionRange( newSelection, clearExistingSelection, select, this.initialSelection ?? new Selected() );

			return this.SelectNewSelection( item.GetType(), newSelection );
		}

		/// <summary>
		/// Makes the item the pivot of range selections in the scroll regions it pivots on.
		/// </summary>
		internal void SetPivotItem( ISelectableItem item, bool isRangeSelect )
		{
			GridItemBase gridItem = item as GridItemBase;

			if ( null == gridItem || isRangeSelect )
				return;

			if ( gridItem.PivotOnRowScrollRegion && null != this.ActiveRowScrollRegion )
				this.ActiveRowScrollRegion.SetPivotItem( gridItem );

			if ( gridItem.PivotOnColScrollRegion && null != this.ActiveColScrollRegion )
				this.ActiveColScrollRegion.SetPivotItem( gridItem );
		}

		/// <summary>
		/// Clears the selected cells. Returns true when a handler cancelled the change.
		/// </summary>
		internal bool ClearSelectedCells()
		{
			if ( null == this.selected || !this.selected.HasCells )
				return false;

			return this.SelectNewSelection( typeof( UltraGridCell ), this.CopySelection( true, false, true ) );
		}

		/// <summary>
		/// Clears the selected rows. Returns true when a handler cancelled the change.
		/// </summary>
		internal bool ClearSelectedRows()
		{
			if ( null == this.selected || !this.selected.HasRows )
				return false;

			return this.SelectNewSelection( typeof( UltraGridRow ), this.CopySelection( false, true, true ) );
		}

		/// <summary>
		/// Clears the selected columns. Returns true when a handler cancelled the change.
		/// </summary>
		internal bool ClearSelectedColumns()
		{
			if ( null == this.selected || !this.selected.HasColumns )
				return false;

			return this.SelectNewSelection( typeof( ColumnHeader ), this.CopySelection( true, true, false ) );
		}

		/// <summary>
		/// Clears the whole selection. Returns true when a handler cancelled the change.
		/// </summary>
		internal bool ClearAllSelected()
		{
			return this.ClearAllSelected( false );
		}

		/// <summary>
		/// Clears the whole selection; unless keepPivotItem is true the scroll regions' pivot items
		/// are dropped as well. Returns true when a handler cancelled the change.
		/// </summary>
		internal bool ClearAllSelected( bool keepPivotItem )
		{
			if ( !keepPivotItem )
			{
				if ( null != this.ActiveRowScrollRegion )
					this.ActiveRowScrollRegion.SetPivotItem( null );
			}

			if ( null == this.selected || ( !this.selected.HasRows && !this.selected.HasCells && !this.selected.HasColumns ) )
				return false;

			return this.SelectNewSelection( typeof( GridItemBase ), new Selected() );
		}

		#endregion // Selection

		#region ISelectionManager

		bool ISelectionManager.ActivateItem( ISelectableItem item )
		{
			UltraGridCell cell = item as UltraGridCell;
			if ( null != cell )
			{
				this.ActiveCell = cell;
				return this.ActiveCell != cell;
			}

			UltraGridRow row = item as UltraGridRow;
			if ( null != row )
			{
				this.ActiveRow = row;
				return this.ActiveRow != row;
			}

			HeaderBase header = item as HeaderBase;
			if ( null != header )
			{
				this.ActiveHeader = header;
				return this.ActiveHeader != header;
			}

			return false;
		}

		void ISelectionManager.ClearInitialSelection()
		{
			this.initialSelection = null;
		}

		void ISelectionManager.DoDragScrollHorizontal( int timerInterval )
		{
			Point mouseLoc = this.EditorContainerControl.PointToClient( Control.MousePosition );
			this.ActiveColScrollRegion.DoDragScroll( mouseLoc, timerInterval );
		}

		bool ISelectionManager.DoesDragNeedScrollHorizontal( Point mouseLoc, ref int timerInterval )
		{
			return this.ActiveColScrollRegion.DoesDragNeedScroll( mouseLoc, ref timerInterval );
		}

		bool ISelectionManager.DoesDragNeedScrollVertical( Point mouseLoc, ref int timerInterval )
		{
			return this.ActiveRowScrollRegion.DoesDragNeedScroll( mouseLoc, ref timerInterval );
		}

		void ISelectionManager.DoDragScrollVertical( int timerInterval )
		{
			Point mouseLoc = this.EditorContainerControl.PointToClient( Control.MousePosition );
			this.ActiveRowScrollRegion.DoDragScroll( mouseLoc, timerInterval );
		}

		void ISelectionManager.EnterSnakingMode( ISelectableItem item )
		{
		}

		Control ISelectionManager.GetControl()
		{
			return this.ControlForGridDisplay;
		}

		ISelectableItem ISelectionManager.GetPivotItem( ISelectableItem item )
		{
			GridItemBase gridItem = item as GridItemBase;

			if ( null == gridItem )
				return null;

			if ( gridItem.PivotOnColScrollRegion )
				return this.ActiveColScrollRegion.GetPivotItem();

			return this.ActiveRowScrollRegion.PivotItemInternal;
		}

		ISelectionStrategy ISelectionManager.GetSelectionStrategy( ISelectableItem item )
		{
			GridItemBase gridItem = item as GridItemBase;

			if ( null == gridItem )
				return new SelectionStrategyNone( this );

			return gridItem.SelectionStrategyDefault;
		}

		bool ISelectionManager.IsItemSelectableWithCurrentSelection( ISelectableItem item )
		{
			return true;
		}

		/// <summary>
		/// True when selecting the row or cell would take the selected rows or cells past their band's
		/// MaxSelectedRows or MaxSelectedCells; a maximum of 0 or less (not set) is no limit, and headers have
		/// none.
		/// </summary>
		bool ISelectionManager.IsMaxSelectedItemsExceeded( ISelectableItem item )
		{
			if ( null == item || item.IsSelected )
				return false;

			int max, count;
			UltraGridRow row = item as UltraGridRow;
			UltraGridCell cell = item as UltraGridCell;

			if ( null != row )
			{
				max = row.Band.MaxSelectedRowsResolved;
				count = null != this.selected && this.selected.HasRows ? this.selected.Rows.Count : 0;
			}
			else if ( null != cell )
			{
				max = cell.Band.MaxSelectedCellsResolved;
				count = null != this.selected && this.selected.HasCells ? this.selected.Cells.Count : 0;
			}
			else
				return false;

			return max > 0 && count >= max;
		}

		ISelectableItem ISelectionManager.ItemNearestPoint( Point point, ISelectableItem lastItem )
		{
			GridItemBase gridItem = lastItem as GridItemBase;

			if ( null == gridItem || null == this.ActiveRowScrollRegion )
				return lastItem;

			VisibleRow visibleRow = this.ActiveRowScrollRegion.GetNearestSameBandRow( point, gridItem );

			if ( null == visibleRow || null == visibleRow.Row )
				return lastItem;

			UltraGridCell cell = lastItem as UltraGridCell;
			if ( null != cell )
				return visibleRow.Row.Cells[ cell.Column ];

			return lastItem is UltraGridRow ? visibleRow.Row : lastItem;
		}

		/// <summary>
		/// Ends the drag of headers at the mouse position: a row layout drag moves the item there, else the drag
		/// effect drops the headers where its last move found them a place; the column choosers take the columns
		/// dropped on them. A cancelled drag drops nothing.
		/// </summary>
		void ISelectionManager.OnDragEnd( bool cancelled )
		{
			Point mouseLoc = this.EditorContainerControl.PointToClient( Control.MousePosition );
			GridBagLayoutDragStrategy layoutDrag = this.gridBagLayoutDragStrategy;

			if ( null != layoutDrag )
			{
				try
				{
					if ( !cancelled )
						layoutDrag.DragEnd( mouseLoc );
				}
				finally
				{
					this.ResetGridBagLayoutDragStrategy();
				}
			}

			// While a row layout drag runs the drag effect follows no move (DragMoveHelper), so it only ends.
			if ( null != this.dragEffect && null != this.dragEffect.DragStrategy )
			{
				if ( cancelled || null != layoutDrag )
					this.dragEffect.OnCancelMode();
				else
					this.dragEffect.OnLeftButtonUp( mouseLoc );
			}

			this.ColumnChooser_OnDragEnd( cancelled, mouseLoc );
		}

		/// <summary>
		/// Moves the dragged headers to the mouse, scrolling the column region when the mouse is past its edge.
		/// </summary>
		void ISelectionManager.OnDragMove( ref MouseMessageInfo msginfo )
		{
			Point mouseLoc = new Point( msginfo.X, msginfo.Y );
			ISelectionManager selectionManager = this;
			int timerInterval = 0;

			if ( null != this.ActiveColScrollRegion && selectionManager.DoesDragNeedScrollHorizontal( mouseLoc, ref timerInterval ) )
				selectionManager.DoDragScrollHorizontal( timerInterval );

			this.DragMoveHelper( mouseLoc, false );
		}

		/// <summary>
		/// Starts dragging a selected column or group header (the header's StartDrag, which asks for the
		/// selection the band's select type needs); false for the other items, which the grid does not drag.
		/// </summary>
		bool ISelectionManager.OnDragStart( ISelectableItem item, Point mousePosition )
		{
			ColumnHeader columnHeader = item as ColumnHeader;
			if ( null != columnHeader )
				return columnHeader.StartDrag();

			GroupHeader groupHeader = item as GroupHeader;
			return null != groupHeader && groupHeader.StartDrag();
		}

		/// <summary>
		/// Ends the mouse press: the next click of a cell raises ClickCell again.
		/// </summary>
		void ISelectionManager.OnMouseUp( ref MouseMessageInfo msginfo )
		{
			this.hasFiredCellClick = false;
		}

		bool ISelectionManager.SelectItem( ISelectableItem item, bool clearExistingSelection )
		{
			return this.InternalSelectItem( item, clearExistingSelection, true );
		}

		bool ISelectionManager.SelectRange( ISelectableItem item, bool clearExistingSelection )
		{
			return this.InternalSelectRange( item, clearExistingSelection, true );
		}

		void ISelectionManager.SetInitialSelection( ISelectableItem item )
		{
			GridItemBase gridItem = item as GridItemBase;

			this.initialSelection = new Selected();

			if ( null != gridItem && null != this.selected )
				gridItem.SetInitialSelection( this.selected, this.initialSelection );
		}

		void ISelectionManager.SetPivotItem( ISelectableItem item, bool isRangeSelect )
		{
			this.SetPivotItem( item, isRangeSelect );
		}

		void ISelectionManager.TranslateItem( ref ISelectableItem item )
		{
		}

		bool ISelectionManager.UnselectItem( ISelectableItem item, bool clearExistingSelection )
		{
			return this.InternalSelectItem( item, clearExistingSelection, false );
		}

		bool ISelectionManager.UnselectRange( ISelectableItem item, bool clearExistingSelection )
		{
			return this.InternalSelectRange( item, clearExistingSelection, false );
		}

		#endregion // ISelectionManager

		#region Keyboard

		/// <summary>
		/// The keys the grid maps to its actions.
		/// </summary>
		[Browsable( false )]
		public GridKeyActionMappings KeyActionMappings
		{
			get
			{
				if ( null == this.keyActionMappings )
					this.keyActionMappings = new GridKeyActionMappings();

				return this.keyActionMappings;
			}
		}

		/// <summary>
		/// Returns the grid's key action mappings.
		/// </summary>
		protected internal override KeyActionMappingsBase GetKeyActionMappings()
		{
			return this.KeyActionMappings;
		}

		/// <summary>
		/// Returns the grid's current <see cref="UltraGridState"/> flags, which decide the mapped
		/// action of a key.
		/// </summary>
		protected internal override long GetCurrentState()
		{
			UltraGridState state = UltraGridState.Default;

			if ( null != this.ActiveRow )
				state |= UltraGridState.Row;

			return (long)state;
		}

		/// <summary>
		/// Performs a grid action, as if the keys with the shift and control states were pressed. Returns true when it
		/// was performed.
		/// </summary>
		public bool PerformAction( UltraGridAction actionCode, bool shiftKeyDown = false, bool ctlKeyDown = false )
		{
			return this.PerformKeyAction( actionCode, shiftKeyDown, ctlKeyDown );
		}

		/// <summary>
		/// Performs a grid action as if the keys with the shift and control states were pressed.
		/// </summary>
		protected internal override bool PerformKeyAction( Enum actionCode, bool shiftKeyDown, bool ctlKeyDown )
		{
			if ( !( actionCode is UltraGridAction ) )
				return false;

			UltraGridRow row = this.ActiveRow;
			UltraGridCell cell = this.activeCell;

			switch ( (UltraGridAction)actionCode )
			{
				case UltraGridAction.EnterEditMode:
					if ( null == cell )
						return false;
					return cell.EnterEditMode();

				case UltraGridAction.ExitEditMode:
				case UltraGridAction.ExitEditModeKeepingModifiedValue:
					return this.ExitActiveCellEditMode();

				case UltraGridAction.ToggleEditMode:
					if ( null == cell )
						return false;
					return cell.IsInEditMode ? this.ExitActiveCellEditMode() : cell.EnterEditMode();

				case UltraGridAction.NextRow:
				case UltraGridAction.BelowRow:
					return this.ActivateSiblingRow( row, true );

				case UltraGridAction.PrevRow:
				case UltraGridAction.AboveRow:
					return this.ActivateSiblingRow( row, false );

				case UltraGridAction.FirstRowInGrid:
				case UltraGridAction.FirstRowInBand:
					return this.ActivateRow( this.Rows.GetFirstVisibleRow() );

				case UltraGridAction.LastRowInGrid:
				case UltraGridAction.LastRowInBand:
					return this.ActivateRow( this.Rows.GetLastVisibleRow() );

				case UltraGridAction.ExpandRow:
					if ( null == row )
						return false;
					row.Expanded = true;
					return true;

				case UltraGridAction.CollapseRow:
					if ( null == row )
						return false;
					row.Expanded = false;
					return true;

				case UltraGridAction.DeleteRows:
					return this.DeleteSelectedRows( true );

				case UltraGridAction.CommitRow:
					return null != row && row.Update();
			}

			return false;
		}

		private bool ActivateRow( UltraGridRow row )
		{
			if ( null == row )
				return false;

			this.ActiveRow = row;
			return this.ActiveRow == row;
		}

		private bool ActivateSiblingRow( UltraGridRow row, bool next )
		{
			UltraGridRow target = null == row
				? this.Rows.GetFirstVisibleRow()
				: row.GetSibling( next ? SiblingRow.Next : SiblingRow.Previous, false, false );

			return this.ActivateRow( target );
		}

		/// <summary>
		/// Hands a key the grid did not handle to the active cell's editor.
		/// </summary>
		internal void ForwardKeyToEditorHelper( KeyEventArgs e )
		{
			UltraGridCell cell = this.activeCell;

			if ( null == cell || !cell.IsInEditMode )
				return;

			EmbeddableEditorBase editor = cell.EditorResolved;

			if ( null != editor && editor.IsInEditMode )
				editor.ProcessOwnerKeyDown( e );
		}

		/// <summary>
		/// Hands a key to the value list of the active cell while the list is dropped down.
		/// </summary>
		internal void ForwardToValueListHelper( KeyEventArgs e )
		{
			UltraGridCell cell = this.activeCell;

			if ( null == cell || !cell.IsInEditMode )
				return;

			IValueList valueList = cell.Column.ValueList;

			if ( null == valueList || !valueList.IsDroppedDown )
				return;

			switch ( e.KeyCode )
			{
				case Keys.Down:
				case Keys.Up:
					valueList.MoveNextItemPreviousItem( Keys.Up == e.KeyCode );
					e.Handled = true;
					break;
				case Keys.PageDown:
				case Keys.PageUp:
					valueList.ScrollPageUpPageDown( Keys.PageUp == e.KeyCode );
					e.Handled = true;
					break;
				case Keys.Home:
				case Keys.End:
					valueList.MoveFirstItemLastItem( Keys.End == e.KeyCode );
					e.Handled = true;
					break;
				case Keys.Escape:
					valueList.CloseUp();
					e.Handled = true;
					break;
			}
		}

		/// <summary>
		/// True when the grid or the editor in it has the focus.
		/// </summary>
		internal bool HasFocus
		{
			get { return this.ContainsFocus; }
		}

		/// <summary>
		/// The action of a click on a header when no override sets one.
		/// </summary>
		internal override HeaderClickAction HeaderClickActionDefault
		{
			get { return HeaderClickAction.Select; }
		}

		#endregion // Keyboard

		#region Caption, tool tip and images

		/// <summary>
		/// True when the display layout shows a caption: the grid has a text.
		/// </summary>
		internal bool HasCaption
		{
			get { return !string.IsNullOrEmpty( this.Text ); }
		}

		/// <summary>
		/// True once the grid's tool tip exists.
		/// </summary>
		internal bool HasTooltipTool
		{
			get { return null != this.toolTip; }
		}

		/// <summary>
		/// The tool tip the grid shows for its buttons and cells.
		/// </summary>
		protected internal override ToolTip TooltipTool
		{
			get
			{
				if ( null == this.toolTip )
					this.toolTip = new ToolTip( this );

				return this.toolTip;
			}
		}

		/// <summary>
		/// The row selector image of a row with changes not yet written.
		/// </summary>
		internal Icon RowModifiedIcon
		{
			get
			{
				if ( null == this.rowModifiedIcon )
					this.rowModifiedIcon = SystemIcons.Application;

				return this.rowModifiedIcon;
			}
		}

		/// <summary>
		/// The row selector image of the active row with changes not yet written.
		/// </summary>
		internal Icon ActiveRowModifiedIcon
		{
			get
			{
				if ( null == this.activeRowModifiedIcon )
					this.activeRowModifiedIcon = SystemIcons.Application;

				return this.activeRowModifiedIcon;
			}
		}

		/// <summary>
		/// The cursor shown while the span of a row layout item is changed horizontally.
		/// </summary>
		internal Cursor SpanResizeCursorHoriz
		{
			get
			{
				if ( null == this.spanResizeCursorHoriz )
					this.spanResizeCursorHoriz = Cursors.SizeWE;

				return this.spanResizeCursorHoriz;
			}
		}

		/// <summary>
		/// The cursor shown while the span of a row layout item is changed vertically.
		/// </summary>
		internal Cursor SpanResizeCursorVert
		{
			get
			{
				if ( null == this.spanResizeCursorVert )
					this.spanResizeCursorVert = Cursors.SizeNS;

				return this.spanResizeCursorVert;
			}
		}

		/// <summary>
		/// The arrow drawn above the drop position of dragged headers.
		/// </summary>
		internal Image DefaultDropIndicatorDownArrowImage
		{
			get
			{
				if ( null == this.defaultDropIndicatorDownArrowImage )
					this.defaultDropIndicatorDownArrowImage = CreateDownArrowImage( Color.Red );

				return this.defaultDropIndicatorDownArrowImage;
			}
		}

		/// <summary>
		/// The drop indicator arrow in a colour the drop indicator's appearance replaces.
		/// </summary>
		internal Image ColorizableDropIndicatorDownArrowImage
		{
			get
			{
				if ( null == this.colorizableDropIndicatorDownArrowImage )
					this.colorizableDropIndicatorDownArrowImage = CreateDownArrowImage( Color.Black );

				return this.colorizableDropIndicatorDownArrowImage;
			}
		}

		private static Image CreateDownArrowImage( Color color )
		{
			Bitmap bitmap = new Bitmap( 9, 9 );

			using ( Graphics g = Graphics.FromImage( bitmap ) )
			using ( Brush brush = new SolidBrush( color ) )
			{
				g.Clear( Color.Transparent );
				g.FillPolygon( brush, new Point[] { new Point( 0, 0 ), new Point( 8, 0 ), new Point( 4, 8 ) } );
			}

			return bitmap;
		}

		#endregion // Caption, tool tip and images

		#region Dragging

		/// <summary>
		/// The drag image and drop indicators of dragged headers.
		/// </summary>
		internal DragEffect DragEffect
		{
			get
			{
				if ( null == this.dragEffect )
					this.dragEffect = new DragEffect( this );

				return this.dragEffect;
			}
		}

		/// <summary>
		/// Moves the dragged item to the mouse position, in client coordinates.
		/// </summary>
		internal void DragMoveHelper( Point mouseLoc, bool isMultiSelectColumnChooser )
		{
			if ( null != this.gridBagLayoutDragStrategy )
				this.gridBagLayoutDragStrategy.DragMove( mouseLoc );
			else
				this.DragEffect.OnDragMove( mouseLoc, isMultiSelectColumnChooser );
		}

		/// <summary>
		/// Starts dragging a column or a group in a band laid out as a row layout.
		/// </summary>
		internal void StartGridBagLayoutDrag( IProvideRowLayoutColumnInfo item, bool isGroupByButton )
		{
			this.ResetGridBagLayoutDragStrategy();

			GridBagLayoutDragManager dragManager = new GridBagLayoutDragManager( item, GridBagLayoutDragManager.GridBagLayoutDragType.HeaderReposition );
			this.gridBagLayoutDragStrategy = new GridBagLayoutDragStrategy( dragManager );

			UIElement element = item.Header.GetUIElement( this.ActiveRowScrollRegion, this.ActiveColScrollRegion, false );
			UIElement[] elements = null == element ? new UIElement[ 0 ] : new UIElement[] { element };

			Point offset = Point.Empty;
			if ( null != element )
			{
				Point mouseLoc = this.EditorContainerControl.PointToClient( Control.MousePosition );
				offset = new Point( mouseLoc.X - element.Rect.X, mouseLoc.Y - element.Rect.Y );
			}

			if ( !this.gridBagLayoutDragStrategy.DragStart( elements, offset ) )
				this.ResetGridBagLayoutDragStrategy();
		}

		/// <summary>
		/// Starts dragging the column or group of the header in a band laid out as a row layout.
		/// </summary>
		internal void StartGridBagLayoutDrag( HeaderBase header, bool isGroupByButton )
		{
			this.StartGridBagLayoutDrag( header.RowLayoutColumnInfoProvider, isGroupByButton );
		}

		/// <summary>
		/// Starts changing the span of a row layout item from its header. Returns false when it
		/// cannot start.
		/// </summary>
		internal bool StartRowLayoutSpanResizeDrag( IProvideRowLayoutColumnInfo item, bool horizontal, bool isHeader )
		{
			this.ResetGridBagLayoutDragStrategy();

			GridBagLayoutDragManager dragManager = new GridBagLayoutDragManager( item,
				isHeader ? GridBagLayoutDragManager.GridBagLayoutDragType.HeaderSpanResize : GridBagLayoutDragManager.GridBagLayoutDragType.CellSpanResize );

			this.gridBagLayoutDragStrategy = new GridBagLayoutDragStrategy( dragManager );

			if ( !this.gridBagLayoutDragStrategy.DragSpanStart( horizontal, false, isHeader, item is UltraGridGroup, false ) )
			{
				this.ResetGridBagLayoutDragStrategy();
				return false;
			}

			return true;
		}

		/// <summary>
		/// Shows the new span of the item being resized at the mouse position.
		/// </summary>
		internal void DragSpanMove( Point mouseLoc, UIElement dragElement, HeaderBase header, ILayoutItem cellItem )
		{
			if ( null != this.gridBagLayoutDragStrategy )
				this.gridBagLayoutDragStrategy.DragSpanMove( mouseLoc, dragElement, header, cellItem );
		}

		/// <summary>
		/// Applies the new span of the item being resized and ends the resize.
		/// </summary>
		internal void DragSpanEnd( Point mouseLoc, UIElement dragElement, HeaderBase header, ILayoutItem cellItem )
		{
			if ( null == this.gridBagLayoutDragStrategy )
				return;

			try
			{
				this.gridBagLayoutDragStrategy.DragSpanEnd( mouseLoc, dragElement, header, cellItem );
			}
			finally
			{
				this.ResetGridBagLayoutDragStrategy();
			}
		}

		/// <summary>
		/// Ends any row layout drag.
		/// </summary>
		internal void ResetGridBagLayoutDragStrategy()
		{
			GridBagLayoutDragStrategy strategy = this.gridBagLayoutDragStrategy;
			this.gridBagLayoutDragStrategy = null;

			if ( null != strategy )
				( (IDisposable)strategy ).Dispose();
		}

		/// <summary>
		/// The list of the columns a header can swap places with.
		/// </summary>
		internal ValueList SwapDropDown
		{
			get
			{
				if ( null == this.swapDropDown )
					this.swapDropDown = new ValueList();

				return this.swapDropDown;
			}
		}

		/// <summary>
		/// True once the swap list exists.
		/// </summary>
		internal bool HasSwapDropDown
		{
			get { return null != this.swapDropDown; }
		}

		#endregion // Dragging

		#region Row edit template

		/// <summary>
		/// Turns the template's proxy controls on or off by the row's and their cells' activation.
		/// </summary>
		internal static void VerifyRowEditTemplateProxyEnabledStates( UltraGridRow row )
		{
			UltraGridRowEditTemplate template = null == row ? null : row.RowEditTemplateResolved;

			if ( null != template && template.Row == row )
				template.VerifyProxyEnabledStates();
		}

		#endregion // Row edit template

		#region Printing and exporting

		/// <summary>
		/// The grid prints.
		/// </summary>
		protected internal override bool SupportsPrinting
		{
			get { return true; }
		}

		/// <summary>
		/// Lays out and prints the grid's pages.
		/// </summary>
		internal PrintManager PrintManager
		{
			get
			{
				if ( null == this.printManager )
					this.printManager = new PrintManager( this );

				return this.printManager;
			}
		}

		/// <summary>
		/// The copy of the display layout that is printed.
		/// </summary>
		protected internal override UltraGridLayout PrintLayout
		{
			get { return this.printLayout; }
		}

		/// <summary>
		/// Fills layout, a new layout, with a copy of the display layout and its rows, to print or
		/// export it without changing what the grid shows.
		/// </summary>
		internal void PrepareForExport( UltraGridLayout layout, bool isExport )
		{
			this.Printing_DontInitializeRows = true;

			try
			{
				// The layout takes the grid's data source as a print or export copy.
				layout.InitializeForExport( this, isExport );
				layout.CopyFrom( this.DisplayLayout, PropertyCategories.All );
				this.MapPrintItems( this.DisplayLayout.Rows, layout.Rows );

				if ( !isExport )
					this.printLayout = layout;
			}
			finally
			{
				this.Printing_DontInitializeRows = false;
			}
		}

		/// <summary>
		/// Pairs the copy's rows, bands, columns and summaries with the display layout's, by their
		/// list objects and keys.
		/// </summary>
		private void MapPrintItems( RowsCollection realRows, RowsCollection printRows )
		{
			if ( null == this.printToRealMap )
				this.printToRealMap = new Dictionary<object, object>();

			this.printToRealMap[ printRows ] = realRows;

			UltraGridBand realBand = realRows.Band;
			UltraGridBand printBand = printRows.Band;
			this.printToRealMap[ printBand ] = realBand;

			foreach ( UltraGridColumn printColumn in printBand.Columns )
			{
				if ( realBand.Columns.Exists( printColumn.Key ) )
					this.printToRealMap[ printColumn ] = realBand.Columns[ printColumn.Key ];
			}

			foreach ( SummarySettings printSettings in printBand.Summaries )
			{
				if ( realBand.Summaries.Exists( printSettings.Key ) )
					this.printToRealMap[ printSettings ] = realBand.Summaries[ printSettings.Key ];
			}

			int count = Math.Min( realRows.Count, printRows.Count );
			for ( int i = 0; i < count; i++ )
			{
				UltraGridRow realRow = realRows[ i ];
				UltraGridRow printRow = printRows[ i ];
				this.printToRealMap[ printRow ] = realRow;
				this.printToRealMap[ realRow ] = printRow;

				if ( realRow.HasChild() && printRow.HasChild() )
				{
					for ( int c = 0; c < realRow.ChildBands.Count && c < printRow.ChildBands.Count; c++ )
						this.MapPrintItems( realRow.ChildBands[ c ].Rows, printRow.ChildBands[ c ].Rows );
				}
			}
		}

		private object GetMapped( object item )
		{
			object mapped;

			if ( null == item || null == this.printToRealMap || !this.printToRealMap.TryGetValue( item, out mapped ) )
				return null;

			return mapped;
		}

		/// <summary>
		/// The display layout's row a printed or exported row stands for.
		/// </summary>
		internal UltraGridRow GetRowFromPrintRow( UltraGridRow printRow )
		{
			return this.GetMapped( printRow ) as UltraGridRow;
		}

		/// <summary>
		/// The printed or exported row of a display layout's row.
		/// </summary>
		internal UltraGridRow GetPrintRowFromRow( UltraGridRow row, UltraGridLayout printLayout, bool includeHidden )
		{
			UltraGridRow printRow = this.GetMapped( row ) as UltraGridRow;

			if ( null == printRow || printRow.Layout != printLayout || ( !includeHidden && printRow.HiddenResolved ) )
				return null;

			return printRow;
		}

		/// <summary>
		/// The display layout's rows collection a printed or exported rows collection stands for.
		/// </summary>
		internal RowsCollection GetRowsFromPrintRows( RowsCollection printRows, bool includeHidden )
		{
			return this.GetMapped( printRows ) as RowsCollection;
		}

		/// <summary>
		/// The display layout's column a printed or exported column stands for.
		/// </summary>
		internal UltraGridColumn GetColumnFromPrintColumn( UltraGridColumn printColumn )
		{
			return this.GetMapped( printColumn ) as UltraGridColumn;
		}

		/// <summary>
		/// The display layout's summary a printed or exported summary stands for.
		/// </summary>
		internal SummarySettings GetSummarySettingsFromPrintSummarySettings( SummarySettings printSettings )
		{
			return this.GetMapped( printSettings ) as SummarySettings;
		}

		/// <summary>
		/// True once the control that shows the progress of exports exists.
		/// </summary>
		internal bool HasAsyncExportStatusDisplay
		{
			get { return null != this.asyncExportStatusDisplay; }
		}

		/// <summary>
		/// The control that shows the progress of exports running in the background.
		/// </summary>
		internal AsyncExportStatusDisplay AsyncExportStatusDisplay
		{
			get
			{
				if ( null == this.asyncExportStatusDisplay )
				{
					this.asyncExportStatusDisplay = new AsyncExportStatusDisplay();
					this.asyncExportStatusDisplay.Grid = this;
				}

				return this.asyncExportStatusDisplay;
			}
		}

		#endregion // Printing and exporting

		#region Control

		/// <summary>
		/// The grid's main element.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.DisplayLayout.GetUIElement( false ) as ControlUIElementBase; }
		}

		/// <summary>
		/// Ends the active cell's edit mode and writes the active row by the update mode when the
		/// grid loses the focus.
		/// </summary>
		protected override void OnLeave( EventArgs e )
		{
			this.inOnLeave = true;

			try
			{
				base.OnLeave( e );

				if ( UpdateMode.OnRowChangeOrLostFocus == this.updateMode || UpdateMode.OnCellChangeOrLostFocus == this.updateMode )
				{
					this.ExitActiveCellEditMode();

					UltraGridRow row = this.currentActiveRow;
					if ( null != row && !row.Disposed && row.DataChanged )
						row.Update();
				}
			}
			finally
			{
				this.inOnLeave = false;
			}
		}

		#endregion // Control
	}
}
