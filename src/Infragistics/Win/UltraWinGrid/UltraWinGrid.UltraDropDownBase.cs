using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Base class for the dropdown controls that display grid rows as a list.
	/// </summary>
	public abstract class UltraDropDownBase : UltraGridBase
											 , IFilterableValueList
											 , IValueList
											 , ISelectionManager
											 , IProvideItemImageSize
											 , IDropDownResizeHandleOwner
                                             , IProvideContentsVersion
	{
		private string displayMember = string.Empty;
		private int dropDownWidth = -1;
		private int maxDropDownItems = 8;
		private int minDropDownItems = 1;
		private string valueMember = string.Empty;
		internal UltraGridRow selectedRow;
		private Rectangle lastEditAreaInScreenCoords = Rectangle.Empty;
        private int sortedDisplayMemberListVersion = int.MinValue;
        private int sortedValueMemberListVersion = int.MinValue;
        private int lastFailedPartialMatchVersion = int.MinValue;
		private IValueListOwner owner;
		private bool canDoBinarySearch = true;
		private bool dropdownEventFired = false;
		private int listVersion = int.MinValue;
		private static readonly object notSet = new object();
		private object lastFailedValueMatch = notSet;
		private int lastFailedValueMatchVersion = int.MinValue;
		private object lastFailedTextMatch = notSet;
		private int lastFailedTextMatchVersion = int.MinValue;
		private bool clickedOnColumnHeader = false;
		private ToolTip toolTip;
		private bool includeVerticalScrollbar = false;
		private bool includeHorizontalScrollbar = false;

        private int itemImageSizeVersion = int.MinValue;
        private int lastVerifiedItemImageSizeVersion = int.MaxValue;
        private Size itemImageSize = Size.Empty;

        private List<UltraGridRow> sortedDisplayMemberList;
		private List<UltraGridRow> sortedValueMemberList;
        private string lastFailedPartialMatch;
        private Type lastValueMemberListType;
        private BindingContext bindingContext;
		private bool clickedOnDisabledRow;
		private Rectangle lastRequestedRect = Rectangle.Empty;
		private bool isDropDownAlignedRight;
		private DropDownSearchMethod dropDownSearchMethod;
		private EditAreaDisplayStyle editAreaDisplayStyle;
        private bool isActivatingRowByMouse;

        #region UltraDropDownBase BinarySearchSortComparer

		/// <summary>
		/// Comparer class used when sorting the rows in the dropdown.
		/// </summary>
		private class BinarySearchSortComparer : IComparer<UltraGridRow>
		{
			#region BinarySearchSortComparer() Constructor

			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="ultraDropDownBase">The UltraDropDownBase of the dropdown.</param>
			/// <param name="useText">True if the comparer should use the DisplayMember.</param>
			public BinarySearchSortComparer(UltraDropDownBase ultraDropDownBase, bool useText)
			{
                // The column is resolved once, when the comparer is built. A comparer must not be
                // reused after DisplayMember or ValueMember changes.
                this.column = useText ? ultraDropDownBase.GetDisplayMemberColumnResolved() : ultraDropDownBase.GetValueMemberColumnResolved();
				this.useText = useText;
			}

			#endregion //BinarySearchSortComparer() Constructor

			#region BinarySearchValues

			/// <summary>
			/// Uses the BinarySearch algorithm to find the specified value.
			/// </summary>
			/// <param name="rows">The list of rows to search.</param>
			/// <param name="value">The value to look for. This will either be a string or
			/// a data value.</param>
			/// <returns>The index of the item that contains the value.</returns>
			public int BinarySearchValues(List<UltraGridRow> rows, object value)
			{
				int left = 0;
				int right = rows.Count - 1;

				while (left <= right)
				{
                    // Takes the midpoint as left + half the distance rather than (left + right) /
                    // 2, so the sum cannot overflow on very large lists. For example, left 4 and
                    // right 9 give middle 6.
                    int middle = left + (right - left) / 2;
                    // The row value is passed first, so compare < 0 means the row sorts before the
                    // sought value and the search moves right. The list must have been sorted with
                    // this same comparer and the same column, or the halving skips matches.
                    int compare = CompareHelper(this.GetValue(rows[middle]), value);

					if (compare == 0)
						return middle;

					if (compare < 0)
						left = middle + 1;
					else
						right = middle - 1;
				}

				// Not found: the result is the bitwise complement of the insertion point, so it is
				// always negative. For example, a value that belongs between indexes 2 and 3 ends
				// with left = 3 and returns ~3 = -4.
				return ~left;
			}

			#endregion //BinarySearchValues

			#region GetValue

			private object GetValue(UltraGridRow x)
			{
				return this.useText
					? x.GetCellText(this.column)
					: x.GetCellValue(this.column);
			} 
			#endregion //GetValue

			#region IComparer<UltraGridRow> Members

            /// <summary>
            /// Compares two UltraGridRow objects
            /// </summary>
            /// <param name="x">First row</param>
            /// <param name="y">Second row</param>
            /// <returns>-1 ir x is less than y, 1 if x is greater than y and 0 if they are equal</returns>
			public int Compare(UltraGridRow x, UltraGridRow y)
			{
				if (x == y)
					return 0;

                object xObj = null;
                object yObj = null;
                
                if (x != null)
                    xObj = this.GetValue(x);

                if (y != null)
                    yObj = this.GetValue(y);

                return this.CompareHelper(xObj, yObj);
			}

            private int CompareHelper(object xObj, object yObj)
            {
                // Text comparison ignores case in the current culture, matching DoesTextMatch, so
                // sorting and matching agree.
                if (this.useText)
                    return String.Compare((string)xObj, (string)yObj, true, System.Globalization.CultureInfo.CurrentCulture);

                int compare = CompareDataValue(xObj, yObj, ValueListItemMatchingMode.AllowConvertDataValueToString);
                return compare;
            }

			#endregion

			private UltraGridColumn column;
			private bool useText = true;
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		protected UltraDropDownBase()
		{
		}

		/// <summary>
		/// Creates a combo or drop down whose events <paramref name="eventManager"/> counts and turns on and off.
		/// </summary>
		internal UltraDropDownBase( EventManagerBase eventManager ) : this()
		{
			this.EventManagerInternal = eventManager;
		}

		#endregion Constructor

		#region Event hooks

		/// <summary>
		/// Raises the before drop down notification.
		/// </summary>
		/// <returns>True if the drop down was cancelled.</returns>
		protected abstract bool FireBeforeDropDown();

		/// <summary>
		/// Raises the after close up notification.
		/// </summary>
		protected abstract void FireAfterCloseUp();

		/// <summary>
		/// Raises the after drop down notification.
		/// </summary>
		protected abstract void FireAfterDropDown();

		/// <summary>
		/// Called when a row has been selected.
		/// </summary>
		/// <param name="e">Information about the selected row.</param>
		protected virtual void FireRowSelected(RowSelectedEventArgs e)
		{
		}

		#endregion //Event hooks

		#region Events of the combo and the drop down

		/// <summary>
		/// The object that counts the control's events in progress and turns them on and off.
		/// </summary>
		internal EventManagerBase EventManagerInternal { get; }

		/// <summary>
		/// The control's own id (a value of its event manager's ids) of an event the combo and the drop down share.
		/// </summary>
		internal abstract Enum GetEventId( DropDownEventIds id );

		/// <summary>
		/// Raises an event the combo and the drop down share, unless it is turned off.
		/// </summary>
		internal void FireEvent( DropDownEventIds id, EventArgs e )
		{
			this.FireEvent( this.EventManagerInternal, this.GetEventId( id ), e );
		}

		/// <summary>
		/// Raises an event the combo and the drop down share with a <see cref="CancelEventArgs"/>; returns true when a
		/// handler cancelled it.
		/// </summary>
		internal bool FireCancelableEvent( DropDownEventIds id )
		{
			CancelEventArgs e = new CancelEventArgs();
			this.FireEvent( id, e );
			return e.Cancel;
		}

		/// <summary>
		/// Raised when the layout is initialized, after the data source is bound.
		/// </summary>
		public event InitializeLayoutEventHandler InitializeLayout
		{
			add { this.EventsOptimized.AddHandler( this.GetEventId( DropDownEventIds.InitializeLayout ), value ); }
			remove { this.EventsOptimized.RemoveHandler( this.GetEventId( DropDownEventIds.InitializeLayout ), value ); }
		}

		/// <summary>
		/// Raised when a row is created or its data changes.
		/// </summary>
		public event InitializeRowEventHandler InitializeRow
		{
			add { this.EventsOptimized.AddHandler( this.GetEventId( DropDownEventIds.InitializeRow ), value ); }
			remove { this.EventsOptimized.RemoveHandler( this.GetEventId( DropDownEventIds.InitializeRow ), value ); }
		}

		/// <summary>
		/// Raised before the list drops down; a handler may cancel it.
		/// </summary>
		public event CancelEventHandler BeforeDropDown
		{
			add { this.EventsOptimized.AddHandler( this.GetEventId( DropDownEventIds.BeforeDropDown ), value ); }
			remove { this.EventsOptimized.RemoveHandler( this.GetEventId( DropDownEventIds.BeforeDropDown ), value ); }
		}

		/// <summary>
		/// Raised after the list dropped down.
		/// </summary>
		public event EventHandler AfterDropDown
		{
			add { this.EventsOptimized.AddHandler( this.GetEventId( DropDownEventIds.AfterDropDown ), value ); }
			remove { this.EventsOptimized.RemoveHandler( this.GetEventId( DropDownEventIds.AfterDropDown ), value ); }
		}

		/// <summary>
		/// Raised after the list closed.
		/// </summary>
		public event EventHandler AfterCloseUp
		{
			add { this.EventsOptimized.AddHandler( this.GetEventId( DropDownEventIds.AfterCloseUp ), value ); }
			remove { this.EventsOptimized.RemoveHandler( this.GetEventId( DropDownEventIds.AfterCloseUp ), value ); }
		}

		/// <summary>
		/// Raises the InitializeLayout event.
		/// </summary>
		protected internal override void FireInitializeLayout( InitializeLayoutEventArgs e )
		{
			base.FireInitializeLayout( e );
			this.FireEvent( DropDownEventIds.InitializeLayout, e );
		}

		/// <summary>
		/// Raises the InitializeRow event.
		/// </summary>
		protected internal override void FireInitializeRow( InitializeRowEventArgs e )
		{
			this.FireEvent( DropDownEventIds.InitializeRow, e );
		}

		internal override bool FireCommonEvent( CommonEventIds id, EventArgs e, bool checkInProgress )
		{
			this.RaiseCommonEvent( id, e );

			// The event was raised; a handler's Cancel is read from the event data.
			return true;
		}

		/// <summary>
		/// Returns true while the event with the id (one of the control's own event ids) is being raised.
		/// </summary>
		protected internal override bool IsEventInProgress( Enum eventId )
		{
			return null != eventId && eventId.GetType() == this.GetEventId( DropDownEventIds.InitializeLayout ).GetType()
				&& this.EventManagerInternal.IsInProgress( Convert.ToInt32( eventId ) );
		}

		/// <summary>
		/// True while the InitializeLayout event is being raised.
		/// </summary>
		protected internal override bool InInitializeLayout
		{
			get { return this.IsEventInProgress( this.GetEventId( DropDownEventIds.InitializeLayout ) ); }
		}

		#endregion //Events of the combo and the drop down

		#region Active row

		/// <summary>
		/// The drop down has no row to write back when another row becomes active.
		/// </summary>
		protected internal override bool OnActiveRowCleared( bool update )
		{
			this.currentActiveRow = null;
			return true;
		}

		/// <summary>
		/// Makes the row the active row and scrolls it into view when asked.
		/// </summary>
		protected internal override bool OnActiveRowChange( UltraGridRow newActiveRow, bool scrollIntoView )
		{
			this.currentActiveRow = newActiveRow;

			if ( null != newActiveRow && scrollIntoView && null != this.ActiveRowScrollRegion )
				this.ActiveRowScrollRegion.ScrollRowIntoView( newActiveRow );

			return true;
		}

		/// <summary>
		/// The drop down's main element.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.DisplayLayout.GetUIElement( false ) as ControlUIElementBase; }
		}

		#endregion //Active row

		#region IncludeVerticalScrollbar

		internal bool IncludeVerticalScrollbar
		{
			get { return this.includeVerticalScrollbar; }
		}

		#endregion //IncludeVerticalScrollbar

		#region IncludeHorizontalScrollbar

		internal bool IncludeHorizontalScrollbar
		{
			get { return this.includeHorizontalScrollbar; }
		}

		#endregion //IncludeHorizontalScrollbar

		internal void ReCalculateDropDownSize( bool resizeDropDownForm )
		{
			ReCalculateDropDownSize( resizeDropDownForm, true );
		}

		/// <summary>
		/// Does nothing unless this list is the one currently dropped down. It anchors the new size
		/// at the bottom-left of the edit area, or at the bottom-right when the list opened
		/// right-aligned.
		/// </summary>
		internal void ReCalculateDropDownSize( bool resizeDropDownForm, bool dirtyMetrics )
		{
			if ( !this.IsDroppedDown )
				return;

			bool recalcDropDownSize = false;

			Size newSize = this.CalculateDropDownSize( this.lastEditAreaInScreenCoords, true, ref recalcDropDownSize, dirtyMetrics );

			if ( resizeDropDownForm )
			{
				Control ownerControl = this.owner == null ? null : this.owner.Control;

				if ( null != ownerControl )
				{
					Point testPoint = !this.isDropDownAlignedRight
						? new Point( this.lastEditAreaInScreenCoords.Left, this.lastEditAreaInScreenCoords.Bottom )
						: new Point( this.lastEditAreaInScreenCoords.Right, this.lastEditAreaInScreenCoords.Bottom );

					Rectangle test1 = this.lastRequestedRect;

					Rectangle test = new Rectangle( testPoint, newSize );

					this.lastRequestedRect = test;

					// The drop-down manager is asked to move or resize only when the requested
					// rectangle actually changed and an edit area was recorded, which avoids
					// repeated relayout.
					if ( test != test1 && false == this.lastEditAreaInScreenCoords.IsEmpty )
						DropDownManager.ResetDropDownPositionAndSize( ownerControl, test, this.lastEditAreaInScreenCoords );
				}
			}
		}

		#region CalculateDropDownSize

		private Size CalculateDropDownSize( Rectangle editAreaInScreenCoords, bool determineScrollBarVisibility, ref bool isRecalcRequired )
		{
			return this.CalculateDropDownSize( editAreaInScreenCoords, determineScrollBarVisibility, ref isRecalcRequired, true );
		}
		private Size CalculateDropDownSize( Rectangle editAreaInScreenCoords, bool determineScrollBarVisibility, ref bool isRecalcRequired, bool dirtyMetrics )
		{
			if ( dirtyMetrics )
				this.DisplayLayout.ColScrollRegions.DirtyMetrics();

			// get the work area on the monitor containing the app
			//
			Rectangle monitorWorkArea = UIElement.GetDeskTopWorkArea( editAreaInScreenCoords );

			// set the initial height and width
			//
			int measBelowAvailable = Math.Max( monitorWorkArea.Bottom - editAreaInScreenCoords.Bottom,
				editAreaInScreenCoords.Top - monitorWorkArea.Top );

			Size dropDownSize = new Size( 0, 0 );

			// determine which scroll bars are included
			//
			if ( determineScrollBarVisibility )
			{
				this.includeVerticalScrollbar   = false;
				this.includeHorizontalScrollbar = false;

				Scrollbars sbs = this.DisplayLayout.Scrollbars;

				if ( sbs == Scrollbars.Vertical || sbs == Scrollbars.Both )
					this.includeVerticalScrollbar = true;

				sbs = this.DisplayLayout.Scrollbars;

				if ( sbs == Scrollbars.Horizontal || sbs == Scrollbars.Both )
					this.includeHorizontalScrollbar = true;
			}

			// figure out how many items to display
			//
			int itemsToDisplay = ((IValueList)this).ItemCount;

			// We need to include the number of special rows in our calculation.
			int numSpecialRows;
			UltraGridRow previousRow = null;
			// Also sets previousRow to the last visible top special row, so border merging for the
			// first data row is decided against that row.
			List<UltraGridRow> specialRows = CalculateSpecialRowsInDropDown( ref previousRow, out numSpecialRows );
			// Non-fixed special rows scroll with the data and count as items. Fixed rows are added
			// on top of the count by CalculateSpecialRowsSize.
			itemsToDisplay = itemsToDisplay + numSpecialRows;

			// The maximum is applied first and the minimum second, so the minimum wins. For
			// example, 20 rows plus 1 special row capped at 8 shows 8; 0 rows with a minimum of 1
			// still reserves 1.
			itemsToDisplay = Math.Min( itemsToDisplay, this.MaxDropDownItems );

			itemsToDisplay = Math.Max( itemsToDisplay, this.MinDropDownItems );

			// With automatic scroll bars, a vertical bar is needed whenever there are more rows
			// than visible items.
			if (((IValueList)this).ItemCount > itemsToDisplay && this.DisplayLayout.Scrollbars == Scrollbars.Automatic && determineScrollBarVisibility)
				includeVerticalScrollbar = true;

			// calc the width
			//
			this.DisplayLayout.ColScrollRegions.InitializeMetrics();

			// The width starts from the band header's overall extent. For example, a 300 px header
			// plus a 17 px vertical bar plus 2 × 1 px borders gives 319.
			int width = this.DisplayLayout.SortedBands[0].Header.OverallExtent;

			if ( includeVerticalScrollbar )
				width += this.DisplayLayout.VerticalScrollBarWidthResolved;

			// add non-client size
			//
			width += 2 * this.DisplayLayout.GetBorderThickness( this.DisplayLayout.BorderStyleResolved );
				
			// if DropDownWidth is specified use it
			if ( this.DropDownWidth > 0 )
				dropDownSize.Width = this.DropDownWidth;
			else if (this.DropDownWidth == 0) // synchronize with the control's width
				dropDownSize.Width = editAreaInScreenCoords.Width;
			else
			{
				// -2 means "fit the columns but never narrower than the edit area"; 0 means "match
				// the edit area"; other negative values fit the columns exactly.
				if (this.DropDownWidth == -2)
					dropDownSize.Width = Math.Max(width, editAreaInScreenCoords.Width);
				else
					dropDownSize.Width = width;

				if (width <= 4 && (this is UltraCombo))
					dropDownSize.Width = this.Width;
			}

			// enforce the following
			//
			// AZ-Changed from else if so that size always get maxaxed
			if ( dropDownSize.Width > monitorWorkArea.Width )
				dropDownSize.Width = monitorWorkArea.Width;


            // If the capped or fixed width cuts off columns, a horizontal bar is added. That
            // changes the height, so another pass is requested.
            if (determineScrollBarVisibility && DisplayLayout.Scrollbars == Scrollbars.Automatic && dropDownSize.Width < width)
            {
                this.includeHorizontalScrollbar = true;

                isRecalcRequired = true;
            }

			// prepare to do our min max height calcs
			//
			int height = 0; 
			bool mergeBorders = true;

			UIElementBorderStyle borderBoxRowStyle = this.DisplayLayout.SortedBands[0].BorderStyleRowResolved;
			int rowBorderThickness = this.DisplayLayout.GetBorderThickness( borderBoxRowStyle );

			int itemsCount = 0;

            // The selected index is clamped into the row range so the height walk starts at an
            // existing row. An empty Rows collection still yields 0.
            int selectedIndex = ((IValueList)this).SelectedItemIndex;
            if (selectedIndex < 0)
                selectedIndex = 0;
            else if (selectedIndex >= this.Rows.Count)
                selectedIndex = Math.Max(0, this.Rows.Count - 1);

			// determine where we wnat to position ourselves
			//
			// JJD 2/12/02
			// scroll so that selected item is always displayed in the first possible row
			//
			if (selectedIndex >= 0 && 
				selectedIndex < this.Rows.Count)
			{
				UltraGridRow row = this.Rows[selectedIndex];

				// If row index is -1 then it means that the selected item
				// is child of a collapsed row. Find a row to scroll into view.
				//
				int index = row.VisibleIndex; 

				// A negative VisibleIndex means the row is hidden under a collapsed parent, so the
				// nearest visible sibling after it, or else before it, stands in for it.
				if (index < 0)
				{
					if (row.ParentCollection != null)
					{
						UltraGridRow nextRow = row.ParentCollection.GetRowAtVisibleIndexOffset(row, 1);

						if (nextRow != null)
							row = nextRow;
						else
							row = row.ParentCollection.GetRowAtVisibleIndexOffset(row, -1);
					}

					if (row != null)
						index = row.VisibleIndex;
				}

				// When too few rows remain below the selection to fill the list, the start moves
				// back so the list stays full. For example, with 10 visible rows and 8 items,
				// selection 7 starts at row 2.
				if (this.Rows.VisibleRowCount - index < itemsToDisplay)
				{
					row = this.Rows.GetRowAtVisibleIndex(Math.Max(0, this.Rows.VisibleRowCount - itemsToDisplay));

					selectedIndex = row == null ? Math.Max(0, this.Rows.Count - itemsToDisplay) : row.Index;
				}
			}

            selectedIndex = Math.Max(selectedIndex, 0);

            int totalCount = this.Rows.Count;
			// Whenever every shown item fits within the row count, measuring always starts at row
			// 0. So the scan above only affects the height when the list holds fewer rows than the
			// items it shows.
			if (itemsToDisplay <= totalCount)
				selectedIndex = 0;

            int count = selectedIndex;
            UltraGridRow prevRow = previousRow;

            while (count < totalCount && itemsCount < itemsToDisplay)
            {
                UltraGridRow thisRow = this.Rows[count];

                if (!thisRow.HiddenResolved)
				{
					height += thisRow.TotalHeight;

                    // Initialize the mergeBorders flag appropriately based on the location of the row
                    // in relation to the previos row.
                    prevRow = previousRow;
                    previousRow = thisRow;

                    if (prevRow != null)
                    {
                        // Adjacent rows with no spacing share a border, so one border thickness is
                        // removed per joined pair. For example, three 20 px rows with 1 px borders
                        // measure 60 - 2 = 58.
                        if (prevRow.RowSpacingAfterResolved <= 0 &&
                            thisRow.RowSpacingBeforeResolved <= 0 &&
                            this.DisplayLayout.CanMergeAdjacentBorders(borderBoxRowStyle))
                        {
                            height -= rowBorderThickness;
                        }
                    }
                    else if (thisRow.RowSpacingBeforeResolved > 0)
                    {
                        // Spacing before the first measured row keeps its top border separate,
                        // which changes how the header height is measured below.
                        mergeBorders = false;
                    }

					itemsCount += 1;
                }

                count += 1;
			}

			// make sure there is height at least enough to display one row
			// JJD 2/1/01
			// Scenario was when display layout was set to an empty array.
			// Also make sure we assign the itemsToDisplay flag that is
			// used by the auto scroll bar logic to determine if the
			// vertical scroll bar is required.
            if (height <= 0)
            {
                itemsToDisplay = 1;
                height = itemsToDisplay * (this.DisplayLayout.SortedBands[0].RowHeightResolved);

                // The row gets its border on both sides either way: merged borders count 1 + n
                // borders, separate borders count 2 per row. For a single row both give 2.
                if (this.DisplayLayout.CanMergeAdjacentBorders(borderBoxRowStyle) && this.DisplayLayout.SortedBands[0].RowSpacingBeforeDefault < 1 && this.DisplayLayout.SortedBands[0].RowSpacingAfterDefault < 1)
                    height += rowBorderThickness * (1 + itemsToDisplay);
                else
                    height += rowBorderThickness * (2 * itemsToDisplay);
            }

			// The header height is added only when band 0 has columns. Unmerged row borders make
			// the header keep its own bottom border.
			if ( null != this.DisplayLayout.SortedBands[0].Columns &&
				0 < this.DisplayLayout.SortedBands[0].Columns.Count )
				height += this.DisplayLayout.SortedBands[0].GetTotalHeaderHeight( false == mergeBorders );

			// Add the height of the special rows we have to display.
			//
			bool needScrollBar = CalculateSpecialRowsSize(specialRows, itemsToDisplay, ref height, ref itemsCount);

			// give teh remaining height to the drop down so
			// so we calc the height including non-client size
			//
			dropDownSize.Height = height;

			dropDownSize.Height += 2 * this.DisplayLayout.GetBorderThickness( this.DisplayLayout.BorderStyleResolved );

			// MRS NAS v7.3 - Include the HScrollBar in size calcs
			if (includeHorizontalScrollbar)
			{
				dropDownSize.Height += this.DisplayLayout.HorizontalScrollBarHeightResolved;
			}

			// enforce the maximum
			//
			if ( dropDownSize.Height > measBelowAvailable )
			{
                dropDownSize.Height = measBelowAvailable;

                this.CalculateDropDownSizeAutoScrollbarHelper(determineScrollBarVisibility, monitorWorkArea, ref dropDownSize, ref isRecalcRequired);
			}
			else if (needScrollBar == true)
			{
				// CMBO - take care of special rows.
				this.CalculateDropDownSizeAutoScrollbarHelper(determineScrollBarVisibility, monitorWorkArea, ref dropDownSize, ref isRecalcRequired);
			}

			return dropDownSize;
		}

		/// <summary>
		/// Adds the vertical bar only once, and only when scroll bars are automatic and this pass
		/// decides them. If the wider list then exceeds the monitor, its width is capped and a
		/// horizontal bar is required too.
		/// </summary>
		private void CalculateDropDownSizeAutoScrollbarHelper(bool determineScrollBarVisibility, Rectangle monitorWorkArea, ref Size dropDownSize, ref bool isRecalcRequired)
		{
			// we need a vertical scroll bar
			if (this.DisplayLayout.Scrollbars == Scrollbars.Automatic &&
				false == includeVerticalScrollbar &&
				determineScrollBarVisibility)
			{
				dropDownSize.Width += this.DisplayLayout.VerticalScrollBarWidthResolved;

				includeVerticalScrollbar = true;

				isRecalcRequired = true;

				if ( dropDownSize.Width > monitorWorkArea.Width )
				{
					dropDownSize.Width = monitorWorkArea.Width;

					includeHorizontalScrollbar = true;
				}
			}
		}
		#endregion // CalculateDropDownSize

		#region CalculateSpecialRowsSize
		/// <summary>
		/// Adds special rows while the item budget lasts. Past that budget, fixed rows still add
		/// their height because they never scroll, and any non-fixed row left over means a vertical
		/// bar is needed (the return value).
		/// </summary>
		private bool CalculateSpecialRowsSize(
			List<UltraGridRow> specialRows,
			int itemsToDisplay,
			ref int totalHeight,
			ref int itemsCount)
		{
			if (specialRows == null)
				return false;

			bool retVal = false;

			for (int i = 0; i < specialRows.Count; i++)
			{
				UltraGridRow tmpRow = specialRows[i];

				if (itemsCount < itemsToDisplay)
				{
					totalHeight += tmpRow.TotalHeight;
					itemsCount++;
				}

				// We need a scrollbar if we have some fixed 'special' rows NOT at the very bottom.
				//
				else if (tmpRow.IsFixedBottom || tmpRow.IsFixedTop)
					totalHeight += tmpRow.TotalHeight;
				else 
					retVal = true;
			}

			return retVal;
		}
		#endregion // CalculateSpecialRowsSize

		#region CalculateSpecialRowsInDropDown
		private List<UltraGridRow> CalculateSpecialRowsInDropDown(ref UltraGridRow previousRow, out int numNonFixedRows)
		{
			// We need to fix the height calcs to account for SpecialRows - fixed header rows, summary rows
			// group by rows, filter type row etc.
            numNonFixedRows = 0;
			List<UltraGridRow> rows = new List<UltraGridRow>();

			// The bottom rows are collected first and the top rows second, and only the top pass
			// updates previousRow, so it ends on the last visible top special row.
			CalculateSpecialRowsInDropDownHelper(this.Rows.GetBottomSpecialRows(), false, ref numNonFixedRows, ref previousRow, ref rows);
			CalculateSpecialRowsInDropDownHelper(this.Rows.GetTopSpecialRows(), true, ref numNonFixedRows, ref previousRow, ref rows);
  
            return rows;
		}

		// Changed this method to be called statically and set the
		// number of items and rows by reference as parameters.
		private static void CalculateSpecialRowsInDropDownHelper(
			UltraGridRow[] specialRows,
			bool setPreviousRow,
			ref int numNonFixedRows,
			ref UltraGridRow previousRow,			
			ref List<UltraGridRow> rows)
		{
			if (specialRows == null) return;

			foreach (UltraGridRow tempRow in specialRows)
			{
				if (!tempRow.HiddenResolved)
				{
					if (false == tempRow.IsFixedBottom &&
						false == tempRow.IsFixedTop)
					{
						numNonFixedRows += 1;
					}

					if (setPreviousRow)
						previousRow = tempRow;

					rows.Add(tempRow);
				}
			}
		}
		#endregion // CalculateSpecialRowsInDropDown

		#region DisplayMember

		/// <summary>
		/// The column to display in the text area of the editor.
		/// </summary>
		/// <remarks>
		/// <p class="body">If the editor is bound to a data control and its data source is set then DisplayMember is set by default to the first column in the underlying data control. If this is not the case then attempts to obtain the value of this property will return null.</p>
		/// </remarks>
		[DefaultValue( "" )]
		[LocalizedCategory("LC_Data")]
		[Editor( "System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof( UITypeEditor ) )]
		[LocalizedDescription("LD_UltraDropDownBase_P_DisplayMember")]
		public string DisplayMember
		{
			get
			{
				return this.displayMember;
			}	
			set
			{
				string strippedMemberName = StripMember( value );

				if ( this.displayMember != strippedMemberName )
				{
					this.displayMember = strippedMemberName;

					NotifyPropChange( PropertyIds.DisplayMember );

					this.BumpListVersion();
				}
			}
		}

		/// <summary>
		/// This is the resolved Display Member value after applying the Member Stripping Rules. The Member Stripping Rules is explained in the DisplayMember Property Topic.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note</b>:&nbsp;If <b>DisplayMember</b> value is set to an empty string then the value of the <see cref="ValueMemberResolved"/> property is returned.</para>
		/// </remarks>
		[Browsable( false )]
		[DesignerSerializationVisibilityAttribute( DesignerSerializationVisibility.Hidden )]
		public string DisplayMemberResolved
		{
			get
			{
				// An empty display member falls back to the value member. ValueMemberResolved in
				// turn never reads DisplayMemberResolved, so the two fallbacks cannot loop.
				if ( this.displayMember != null && this.displayMember.Length > 0 )
					return this.displayMember;

				return this.ValueMemberResolved;
            }
		}

		/// <summary>
		/// Returns true if the <see cref="DisplayMember"/> property has been set and needs to be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeDisplayMember()
		{
			return this.displayMember != string.Empty;
		}

		/// <summary>
		/// Restores the <see cref="DisplayMember"/> to its default value.
		/// </summary>
		public void ResetDisplayMember()
		{
			this.DisplayMember = string.Empty;
        }
		#endregion DisplayMember

		#region TooltipTool

		/// <summary>
		/// return tooltip if need
		/// </summary>
		protected internal override ToolTip TooltipTool
		{
			get
			{
				//	[BA - 6/8/05] If we're in designer mode - don't
				//	show the tooltip for the editor.
				//
				if (this.DesignMode)
					return null;

				if ( this.toolTip == null )
					this.toolTip = new ToolTip( this );

				return this.toolTip;
			}
		}

		#endregion //TooltipTool

		#region DropDownWidth

		/// <summary>
		/// Gets or sets the width, in pixels, of the drop down list.
		/// </summary>
		/// <remarks>
		/// <p class="body">Use the DropDownWidth property to specify the width in pixels of the drop down list. The default value is -1. When set to -1, the drop down list will be automatically sized to accommodate all columns.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraDropDownBase_P_DropDownWidth")]
		[LocalizedCategory("LC_Behavior")]
		public int DropDownWidth
		{
			get
			{
				return this.dropDownWidth;
			}
				
			set
			{
				if ( this.dropDownWidth != value )
				{
					this.dropDownWidth = value;

					NotifyPropChange( PropertyIds.DropDownWidth );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="DropDownWidth"/> property has been set and needs to be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeDropDownWidth()
		{
			return this.dropDownWidth != -1;
		}

		/// <summary>
		/// Restores the <see cref="DropDownWidth"/> to its default value
		/// </summary>
		public void ResetDropDownWidth()
		{
			this.DropDownWidth = -1;
		}

		#endregion DropDownWidth

		#region MaxDropDownItems

		/// <summary>
		/// Gets or sets the maximum number of items the drop down window can display.
		/// </summary>
		/// <remarks>
		/// <p class="body">The drop down will display as many rows as this property indicates and display a scroll bar if necessary.</p>
		/// <p class="body">MaxItems in the drop down list must be greater than or equal to the <see cref="MinDropDownItems"/> property setting. This property must not be 0.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraDropDownBase_P_MaxDropDownItems")]
		[LocalizedCategory("LC_Behavior")]
		public int MaxDropDownItems
		{
			get
			{
				return this.maxDropDownItems;
			}				
			set
			{
				if ( this.maxDropDownItems != value )
				{
					// Zero is rejected outright, and any other value must be at least
					// MinDropDownItems. When raising both limits, set the maximum first.
					if ( value == 0 )
					{
						throw new ArgumentOutOfRangeException( Shared.SR.GetString( "LE_ArgumentOutOfRangeException_281" ), Shared.SR.GetString( "LE_ArgumentOutOfRangeException_365" ) );
					}
					else if ( value >= this.minDropDownItems )
					{
						this.maxDropDownItems = value;
					}
					else 
					{
						throw new ArgumentOutOfRangeException( Shared.SR.GetString( "LE_ArgumentOutOfRangeException_281" ), Shared.SR.GetString( "LE_ArgumentOutOfRangeException_283" ) );
					}

					NotifyPropChange( PropertyIds.MaxDropDownItems );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="MaxDropDownItems"/> property has been set and needs to be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeMaxDropDownItems()
		{
			return this.maxDropDownItems != 8;
		}

		/// <summary>
		/// Restores the <see cref="MaxDropDownItems"/> to its default value.
		/// </summary>
		public void ResetMaxDropDownItems()
		{
			this.MaxDropDownItems = 8;
		}

		#endregion MaxDropDownItems

		#region MinDropDownItems

		/// <summary>
		/// Gets or sets the minimum number of items the drop down window can display.
		/// </summary>
		/// <remarks>
		/// <p class="body">If this property is zero the drop down will display items as large as the preference of its <see cref="MaxDropDownItems"/> property and may or may not include a scroll bar. When set to a integer value greater than zero, the drop down will size itself to show at least the number of items specified by this property and will include a scroll bar.</p>
		/// <p class="body">When set to a value greater than zero <see cref="MaxDropDownItems"/> in the drop down list must be greater than or equal to the MaxItems property setting. This property must also be greater than or equal to 0.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraDropDownBase_P_MinDropDownItems")]
		[LocalizedCategory("LC_Behavior")]
		public int MinDropDownItems
		{
			get
			{
				return this.minDropDownItems;
			}

			set
			{
				if ( this.minDropDownItems != value )
				{
					// Must be non-negative and no greater than MaxDropDownItems. When lowering
					// both limits, set the minimum first.
					if ( value < 0 )
					{
						throw new ArgumentOutOfRangeException( Shared.SR.GetString( "LE_ArgumentOutOfRangeException_284" ), Shared.SR.GetString( "LE_ArgumentOutOfRangeException_366" ) );
					}
					else if ( value <= this.maxDropDownItems )
					{
						this.minDropDownItems = value;
					}
					else
					{
						throw new ArgumentOutOfRangeException( Shared.SR.GetString( "LE_ArgumentOutOfRangeException_284" ), Shared.SR.GetString( "LE_ArgumentOutOfRangeException_286" ) );
					}

					NotifyPropChange( PropertyIds.MinDropDownItems );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="MinDropDownItems"/> property has been set and needs to be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeMinDropDownItems()
		{
			return this.minDropDownItems != 1;
		}

		/// <summary>
		/// Restores the <see cref="MinDropDownItems"/> to its default value.
		/// </summary>
		public void ResetMinDropDownItems()
		{
			this.MinDropDownItems = 1;
		}

		#endregion MinDropDownItems

		#region SelectedRow
		/// <summary>
		/// Provides programmatic access to the row currently selected for the dropdown control.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public UltraGridRow SelectedRow
		{
			get
			{
				return this.selectedRow;
			}
			set
			{
				this.SelectedItemChangeHelper( ComboSelectedItemChangeContext.SelectedRow, value );
			}
		}

		#endregion SelectedRow

		#region IsDroppedDown

		/// <summary>
		/// Indicates if the UltraCombo is currently dropped down.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public bool IsDroppedDown
		{
			get 
			{
				if ( this.owner != null && this.owner.Control != null )
				{
					if ( this.ControlForGridDisplay != DropDownManager.GetCurrentDropDownControl( this.owner.Control ) )
						return false;

					return DropDownManager.IsDroppedDown( this.owner.Control );
				}

				return false;
			}
		}
		#endregion IsDroppedDown

		#region ValueMember

		/// <summary>
		/// The column to use for the data value of the dropdown editor.
		/// </summary>
		/// <remarks>
		/// <p class="body">If the editor is bound to a data control and its data source is set then ValueMember is set by default to the first column in the underlying data control. If this is not the case then attempts to obtain the value of this property will return null.</p>
		/// <p class="note"><b>Note</b>: Note: if <b>DropDownStyle</b> is <b>ExclusiveDropDown</b> then the displayed text will be the value specified by DisplayMember and the data value will be the value specified by ValueMember.</p>
		/// </remarks>
		[DefaultValue( "" )]
		[LocalizedCategory("LC_Data")]
		[Editor( "System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof( UITypeEditor ) )]
		[LocalizedDescription("LD_UltraDropDownBase_P_ValueMember")]
		public string ValueMember
		{
			get
			{
				return this.valueMember;
			}	
			set
			{
				string strippedMemberName = StripMember( value );

				if ( this.valueMember != strippedMemberName )
				{
					this.VerifyValueMember(strippedMemberName);

					this.valueMember = strippedMemberName;

					NotifyPropChange( PropertyIds.ValueMember );

					this.BumpListVersion();
				}
			}
		}

		/// <summary>
		/// This is the resolved Display Member value after applying the Member Stripping Rules. The Member Stripping Rules is explained in the ValueMember Property Topic.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note</b>:&nbsp;If the <b>ValueMember</b> value is set to an empty string then the value of the <see cref="DisplayMemberResolved"></see> property is returned.</para>
		/// </remarks>
		[DesignerSerializationVisibilityAttribute( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public string ValueMemberResolved
		{
			get
			{
				if ( this.valueMember != null && this.valueMember.Length > 0 )
					return this.valueMember;
                
				// JDN 12/14/04 Properly resolve ValueMemberResolved
				if (this.displayMember != null && this.displayMember.Length > 0)
					return this.displayMember;
					
				// JDN 12/14/04 Resolve to first column
				UltraGridBand firstBand = this.DisplayLayout.SortedBands[0];
				if (firstBand.Columns.Count != 0) 
					return firstBand.Columns[0].Key;
                
				return null;
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ValueMember"/> property has been set and needs to be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeValueMember()
		{
			return this.valueMember != string.Empty;
		}

		/// <summary>
		/// Restores the <see cref="ValueMember"/> to its default value.
		/// </summary>
		public void ResetValueMember()
		{
			if ( this.valueMember != string.Empty )
			{
				this.valueMember = string.Empty;

				NotifyPropChange( PropertyIds.ValueMember );

				this.BumpListVersion();
			}
		}
		#endregion ValueMember
        
		#region StripMember

		/// <summary>
		/// Keeps only the text after the last dot, so "Orders.Customer.Name" becomes "Name". Text
		/// without a dot is returned whole, and null stays null.
		/// </summary>
		private static string StripMember( string text )
		{
			if ( text == null )
				return null;
			
			string[] pieces = text.Split( new char[] { '.' } );

			int lastPos = pieces.Length - 1;
			
			return pieces[lastPos];
		}
		#endregion StripMember


        #region DoesDataValueMatch

		internal static bool DoesDataValueMatch(object dataValue1, object dataValue2, ValueListItemMatchingMode itemMatchingMode)
		{
			return UltraDropDownBase.CompareDataValue(dataValue1, dataValue2, itemMatchingMode) == 0;
		}
		#endregion //DoesDataValueMatch

		#region ContinueScrolling

		private bool ContinueScrolling( ref Point mouseLoc )
		{
			// Drag scrolling continues only while the left button is held down, and uses the
			// current cursor position rather than the one saved with the message.
			MouseButtons button = MouseButtons.Left;

			if ( ( Control.MouseButtons & button ) != button )
				return false;

			mouseLoc = this.ControlForGridDisplay.PointToClient( Cursor.Position );

			return true;
		}
		#endregion ContinueScrolling

		#region IsReadOnly

		/// <summary>
		/// Used to indicate if the grid is in read only mode
		/// </summary>
		protected virtual bool IsReadOnly
		{
			get
			{
				return false;
			}

		}

		#endregion IsReadOnly

		#region DefaultSize

		/// <summary>
		/// Returns the default size used to initially size the control
		/// </summary>
		protected override  Size DefaultSize
		{
			get
			{
				return new Size( 424, 80 );
			}
		}

		#endregion DefaultSize

		#region ScrollSelectedRowIntoView

		internal void ScrollSelectedRowIntoView(bool force)
		{
            if (this.IsDroppedDown == false || force == true)
            {
                try
                {
					this.BeginUpdate();

                    // Falls back to the first row in view when nothing is selected.
                    UltraGridRow row = this.SelectedRow == null ? this.ActiveRowScrollRegion.FirstRow : this.SelectedRow;

                    if (this.ActiveRowScrollRegion != null && row != null)
                    {
                        this.ActiveRowScrollRegion.ScrollRowIntoView(row);
                        
                        // Check to see if the last row is cut off on the bottom, ignoring
                        // if the first row is cut off at the top or not.
                        if (this.ActiveRowScrollRegion.IsLastScrollableRowVisible(false))
                        {
                            this.ActiveRowScrollRegion.Scroll(RowScrollAction.Top);
                            this.ActiveRowScrollRegion.ScrollRowIntoView(row);
                        }
                    }
                }
				finally
				{
					this.EndUpdate();
				}
            }
		}

		#endregion ScrollSelectedRowIntoView

		#region SelectedItemChangeHelper

		internal virtual void SelectedItemChangeHelper( ComboSelectedItemChangeContext context, object newData )
		{
			// AS - 4/18/02
			// Don't set the selected index while we're processing a text change in case the
			// new filter list contains fewer items. This would result in an assert when the
			// UltraCombo increments its selectIndexNum.
			//
			EditorWithCombo.AutoCompleteInfo info = this.AutoCompleteInfo;
			// While a filtered list is showing and processing text, the selection is left alone
			// because the filtered rows may be fewer than the index expects.
			if (info != null && info.IsFilteredDropDownVisible && info.IsProcessingTextChanged)
				return;

			int				   dataIndex = -1;
			UltraGridRow	   tempRow   = null;

			switch ( context )
			{
				case ComboSelectedItemChangeContext.SelectedIndex:

					dataIndex = (int)newData;
				
					// if the selected index didn't change then 
					// just return
					//
					if (dataIndex == ((IValueList)this).SelectedItemIndex )
						return;

					if ( dataIndex >= 0 && dataIndex < this.Rows.Count )
						tempRow = this.Rows[ dataIndex ];

					break;

				case ComboSelectedItemChangeContext.SelectedRow:
				
					// Convert int, the type of the argument to null if we don't have UltraGridRow.
					// This implements handling of a negative value for the SelectedItemIndex property.
					tempRow = newData as UltraGridRow;

					// if the selected item didn't chnage then 
					// just return
					//
					if ( tempRow == this.selectedRow )
						return;

					dataIndex = tempRow == null ? -1 : this.Rows.IndexOf( tempRow );

					break;
			}
								
			// if we have a row but no valid index throw an exception
			//
			if ( tempRow != null && dataIndex < 0 )
			{
				throw new ArgumentException( Shared.SR.GetString("LE_ArgumentException_287"), Shared.SR.GetString("LE_ArgumentException_367") );
			}
		
			// The old row is deselected before the new one is selected, so at most one row is
			// marked selected at any time.
			if (selectedRow != null)
				selectedRow.Selected = false;

			selectedRow = tempRow;

			this.ActiveRow = tempRow;

			if (selectedRow != null)
				selectedRow.Selected = true;

			((IValueList)this).SelectedItemIndex = dataIndex;

			if (this.selectedRow != null && ((IValueList)this).IsDroppedDown)
				this.ActiveRowScrollRegion.ScrollRowIntoView(this.selectedRow);

			// The owner is notified before FireRowSelected, so handlers of the derived event see
			// the owner already updated.
			if (this.owner != null)
				this.owner.OnSelectedItemChanged();

			// JJD 9/26/06 - DD CDL Support 
			// Fire the event off to the derived classes
			//
			RowSelectedEventArgs e = new RowSelectedEventArgs(this, this.selectedRow);
			this.FireRowSelected( e );
		}
		#endregion SelectedItemChangeHelper

		#region HeaderClickActionDefault

		// Override HeaderClickActionDefault to return HeaderClickAction.Select
		//
		[Browsable(false)]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		internal override HeaderClickAction HeaderClickActionDefault { get { return HeaderClickAction.Select; } }
		#endregion HeaderClickActionDefault

		#region Dispose

		/// <summary>
		/// Disposes of the underlying resources.
		/// </summary>
		/// <param name="disposing">Indicates if Dispose was called.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( this.toolTip != null )
				{
					this.toolTip.Dispose();
					this.toolTip = null;
				}

				// Unhooking the handler breaks the link from the appearance holder back to this
				// control before it is released.
				if (this.dropdownResizeHandleAppearanceHolder != null)
				{
					this.dropdownResizeHandleAppearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
					this.dropdownResizeHandleAppearanceHolder = null;
				}
			}

			base.Dispose( disposing );
		}
		#endregion Dispose

		#region SortedDisplayMemberList

		internal List<UltraGridRow> SortedDisplayMemberList
		{
			get
			{
				if (this.sortedDisplayMemberList == null || this.DoesSortedDisplayMemberListNeedRebuilding())
					this.BuildSortedDisplayMemberList();

				return this.sortedDisplayMemberList;
			}
		}

		#endregion SortedDisplayMemberList

		#region SortedValueMemberList

		internal List<UltraGridRow> SortedValueMemberList
		{
			get
			{
				if (this.sortedValueMemberList == null || this.DoesSortedValueMemberListNeedRebuilding())
					this.BuildSortedValueMemberList();

				return this.sortedValueMemberList;
			}
		}

		#endregion SortedValueMemberList

		#region BuildSortedDisplayMemberList

		/// <summary>
		/// Display text is always a string, so no type check is needed here. The text list can
		/// always be sorted and searched.
		/// </summary>
		private void BuildSortedDisplayMemberList()
		{
			this.sortedDisplayMemberList = new List<UltraGridRow>();

			for (int i = 0; i < this.Rows.Count; i++)
			{
				this.sortedDisplayMemberList.Add(this.Rows[i]);
			}

			Utilities.SortMergeGeneric(this.sortedDisplayMemberList, new BinarySearchSortComparer(this, true));

            this.UpdateSortedDisplayMemberListVersion();
		}

		#endregion BuildSortedDisplayMemberList

		#region BuildSortedValueMemberList

		/// <summary>
		/// Sorts a value-keyed copy of the rows, but only while every non-null, non-DBNull cell
		/// value is IComparable and all share one runtime type. On the first mismatch it stops with
		/// canDoBinarySearch false and leaves the list unsorted and partly filled.
		/// </summary>
		private void BuildSortedValueMemberList()
		{
			this.sortedValueMemberList = new List<UltraGridRow>();

			this.canDoBinarySearch = true;

			UltraGridColumn column = this.GetValueMemberColumnResolved();

			// Reset before the scan; after it this holds the single type shared by the value
			// cells, or stays null when every value is null or DBNull. GetTextHelper treats null
			// as "binary search not possible".
			this.lastValueMemberListType = null;

			for (int i = 0; i < this.Rows.Count; i++)
			{
				UltraGridRow row = this.Rows[i];

				this.sortedValueMemberList.Add(row);

				if ( column != null )
				{
					object dataValue = row.GetCellValue( column );

					if ( dataValue != null && false == ( dataValue is DBNull ) )
					{
						if ( false == ( dataValue is IComparable ) )
						{
							this.canDoBinarySearch = false;
							// Returning here skips the version update, so the next
							// CanDoBinarySearch check rebuilds again and reaches the same false
							// result.
							return;
						}

						Type curType = dataValue.GetType();

						if ( this.lastValueMemberListType == null )
						{
							this.lastValueMemberListType = curType;
						}
						else if ( this.lastValueMemberListType != curType )
						{
							this.canDoBinarySearch = false;
							return;
						}
					}
				}
			}

            // Reached only when all values are comparable and share one type. The merge sort keeps
            // the existing row order among equal keys.
            Utilities.SortMergeGeneric(this.sortedValueMemberList, new BinarySearchSortComparer(this, false));

            this.UpdateSortedValueMemberListVersion();
		}

		#endregion BuildSortedValueMemberList

        #region UpdateSortedListVersion

        private void UpdateSortedDisplayMemberListVersion()
        {
            this.sortedDisplayMemberListVersion = this.GetSortedListVersion();
        }

        #endregion //UpdateSortedListVersion

        #region UpdateSortedValueMemberListVersion

        private void UpdateSortedValueMemberListVersion()
        {
            this.sortedValueMemberListVersion = this.GetSortedListVersion();
        }

        #endregion //UpdateSortedValueMemberListVersion

        #region GetSortedListVersion

        /// <summary>
        /// The cache key is the sum of three counters: the rows' verify version, the rows' sort
        /// version and this control's list version. A change to any one of them changes the sum,
        /// which invalidates both sorted lists and every failed-match cache keyed on it.
        /// </summary>
        private int GetSortedListVersion()
        {
			RowsCollection rows = this.Rows;

            return rows.VerifyVersion
                + rows.sortVersion
                + this.listVersion;
        }
		#endregion //GetSortedListVersion

		#region DoesSortedDisplayMemberListNeedRebuilding

		internal bool DoesSortedDisplayMemberListNeedRebuilding()
		{
			return this.sortedDisplayMemberListVersion != this.GetSortedListVersion();
		}

		#endregion DoesSortedDisplayMemberListNeedRebuilding

		#region DoesSortedValueMemberListNeedRebuilding

		internal bool DoesSortedValueMemberListNeedRebuilding()
		{
			return this.sortedValueMemberListVersion != this.GetSortedListVersion();
		}

		#endregion DoesSortedValueMemberListNeedRebuilding

		#region CompareDataValue

		/// <summary>
		/// Ordering used for sorting and matching: identical references (including two nulls) are
		/// equal, null sorts before everything, DBNull sorts next, and values of the same type use
		/// the grid's default comparison.
		/// </summary>
		private static int CompareDataValue(object dataValue1, object dataValue2, ValueListItemMatchingMode itemMatchingMode)
		{
			if (dataValue1 == dataValue2)
				return 0;

			if (dataValue1 == null)
				return -1;

			if (dataValue2 == null)
				return 1;

            // AS 1/26/01
            // A DBNull doesn't implement IComparable
            // 
            if (dataValue1 is DBNull)
                return -1;

            if (dataValue2 is DBNull)
                return 1;

			if (dataValue1.GetType() == dataValue2.GetType())
				return RowsCollection.RowsSortComparer.DefaultCompare(dataValue1, dataValue2, false, false);
			
			bool convertDataValueToString = itemMatchingMode == ValueListItemMatchingMode.AllowConvertDataValueToString;

			// We don't convert either dataValue to a string so handle this and return.
			//
			if (convertDataValueToString == false)
				return -1;

			// Convert both dataValues to a string and compare.
			//
			string dataValue1String = dataValue1.ToString();
			string dataValue2String = dataValue2.ToString();

			// Mismatched types are compared by their ToString text, ignoring case, in the current
			// culture. For example, the integer 5 and the string "5" match.
			return string.Compare(dataValue1String, dataValue2String, true, System.Globalization.CultureInfo.CurrentCulture);
		}
		#endregion CompareDataValue

		#region GetDisplayMemberColumnResolved

		internal UltraGridColumn GetDisplayMemberColumnResolved()
		{
            // Properly initialize ValueMember if set 
            // to the first column before binding since it could have been
            // set to empty before dataBinding occurred.
			//
            // Make sure the ValueMember is initialized to the first column.
            // This is necessary when UltraDropDown is bound to an array.
            InitializeValueMemberIfToFirstColumn();

			UltraGridColumn retVal = null;
			ColumnsCollection columns = this.DisplayLayout.SortedBands[0].Columns;
			string colName = this.DisplayMemberResolved;
			if (columns.Exists(colName))
				retVal = columns[colName];
			
			return retVal;
		}
		#endregion GetDisplayMemberColumnResolved

		#region GetValueMemberColumnResolved

		private UltraGridColumn GetValueMemberColumnResolved()
		{
            // Properly initialize ValueMember if set 
            // to the first column before binding since it could have been
            // set to empty before dataBinding occurred.
            //
            // Make sure the ValueMember is initialized to the first column.
            // This is necessary when UltraDropDown is bound to an array.
            InitializeValueMemberIfToFirstColumn();

			UltraGridColumn retVal = null;
			ColumnsCollection columns = this.DisplayLayout.SortedBands[0].Columns;
			string colName = this.ValueMemberResolved;
			if (columns.Exists(colName))
				retVal = columns[colName];
			
			return retVal;
		}
		#endregion GetValueMemberColumnResolved

		#region PerformBinarySearch

		private object PerformBinarySearch(object dataValue, ref int index, bool getValue)
		{
			UltraGridColumn column = getValue ? this.GetDisplayMemberColumnResolved() : this.GetValueMemberColumnResolved();

			BinarySearchSortComparer comparer = new BinarySearchSortComparer(this, getValue);

			int foundIndex = getValue ? comparer.BinarySearchValues(this.SortedDisplayMemberList, dataValue) :
				comparer.BinarySearchValues(this.SortedValueMemberList, dataValue);

			if (foundIndex >= 0)
			{
				// The binary search may land anywhere inside a run of equal keys. Stepping back to
				// the first equal entry makes duplicates resolve to the earliest row in sorted
				// order, the same row every time.
				while (--foundIndex >= 0 &&
					(getValue ? this.DoesTextMatch(this.SortedDisplayMemberList[foundIndex].GetCellText(column), (string)dataValue, false) : DoesDataValueMatch(this.SortedValueMemberList[foundIndex].GetCellValue(column), dataValue, this.ItemMatchingMode)))
				{}

				// foundIndex has stopped either at -1 or on the first non-matching entry, so the
				// first match is always one position further on.
				UltraGridRow row = getValue ? this.SortedDisplayMemberList[foundIndex + 1] : this.SortedValueMemberList[foundIndex + 1];

				int rowIndex = row.Index;
				index = rowIndex;
				// The two lookups are crossed: a text search (getValue true) returns the data
				// value of the row, and a value search returns its display text. Index receives
				// the row's position in Rows, not its position in the sorted list.
				return getValue ? ((IValueList)this).GetValue(rowIndex) : ((IValueList)this).GetText(rowIndex);
			}

			index = -1;
			return null;
		}
		#endregion PerformBinarySearch

		#region CanDoBinarySearch

		private bool CanDoBinarySearch
		{
			get
			{
				// Binary search needs the value member to resolve to a column. Reading this
				// property also rebuilds the sorted value list when it is out of date, which sets
				// the flag returned here.
				if (this.DropDownSearchMethod == DropDownSearchMethod.Linear)
					return false;

				UltraGridColumn column = this.GetValueMemberColumnResolved();

				if (column == null)
				{
					return false;
				}

				if (this.sortedValueMemberList == null || this.DoesSortedValueMemberListNeedRebuilding())
					this.BuildSortedValueMemberList();

				return this.canDoBinarySearch;
			}
		}
		#endregion CanDoBinarySearch

		#region BindingContext

		/// <summary>
		/// Indicates the <see cref="System.Windows.Forms.BindingContext"/> in which the control is involved.
		/// </summary>
		public override BindingContext BindingContext
		{
			get
			{
				// A locally created context is used only when no parent context exists while the
				// list manager is being set. Assigning a new context discards the local one.
				BindingContext localBindingContext = this.bindingContext;
				if (localBindingContext == null)
				{
					localBindingContext = base.BindingContext;
					if (localBindingContext == null && this.inSet_ListManager)
					{
						localBindingContext = this.bindingContext = new BindingContext();
					}
				}
				return localBindingContext;
			}
			set
			{
				this.bindingContext = null;
				base.BindingContext = value;
			}
		}
		#endregion BindingContext

		#region DropDownSearchMethod

		/// <summary>
		/// Gets or sets the method that will be used to search through a dropdown's Rows collection.
		/// </summary>
		/// <remarks>
		/// <p class="body">The DropDownSearchMethod property controls the search strategy used by the UltraDropDown in connecting data values with their respective display text and vice versa.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraDropDownBase_P_DropDownSearchMethod")]
		[LocalizedCategory("LC_Behavior")]
		public DropDownSearchMethod DropDownSearchMethod
		{
			get { return this.dropDownSearchMethod; }

			set
			{
				if (this.dropDownSearchMethod != value)
				{
					// verify that the value passed in is valid based on the bounds of the enum
					//
					GridUtils.ValidateEnum("DropDownSearchMethod", typeof(DropDownSearchMethod), value);

					this.dropDownSearchMethod = value;

					this.NotifyPropChange( PropertyIds.DropDownSearchMethod );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="DropDownSearchMethod"/> property has been set and needs to be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeDropDownSearchMethod()
		{
			return this.dropDownSearchMethod != DropDownSearchMethod.Default;
		}

		/// <summary>
		/// Restores the <see cref="DropDownSearchMethod"/> to its default value.
		/// </summary>
		public void ResetDropDownSearchMethod()
		{
			this.DropDownSearchMethod = DropDownSearchMethod.Default;
		}
		#endregion DropDownSearchMethod

		#region EditAreaDisplayStyle

		/// <summary>
		/// Gets or sets how the selected row(s) is displayed within the edit area.
		/// </summary>
		/// <remarks>
		/// <p class="body">Using the EditAreaDisplayStyle property you can specify how the selected row is displayed within the edit area. By default the EditAreaDisplayStyle will display the <see cref="DisplayMember"/> values.</p>
		/// <p class="body"><b>Note</b>&nbsp;the <see cref="UltraCombo"/> can support multiple selection. In this case, the selected rows will be represented with the appropriate delimiters. If more than one row is selected then the <see cref="DynamicEditArea"/> property will have no effect.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraDropDownBase_P_EditAreaDisplayStyle")]
		[LocalizedCategory("LC_Behavior")]
		public EditAreaDisplayStyle EditAreaDisplayStyle
		{
			get { return this.editAreaDisplayStyle; }

			set
			{
				if (this.editAreaDisplayStyle != value)
				{
					// verify that the value passed in is valid based on the bounds of the enum
					//
					GridUtils.ValidateEnum("EditAreaDisplayStyle", typeof(EditAreaDisplayStyle), value);

					this.editAreaDisplayStyle = value;

					if (this.IsHandleCreated)
						this.DisplayLayout.UIElementInternal.DirtyChildElements();
					
					this.NotifyPropChange( PropertyIds.EditAreaDisplayStyle );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="EditAreaDisplayStyle"/> property has been set and needs to be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeEditAreaDisplayStyle()
		{
			return this.editAreaDisplayStyle != EditAreaDisplayStyle.Default;
		}

		/// <summary>
		/// Restores the <see cref="EditAreaDisplayStyle"/> to its default value.
		/// </summary>
		public void ResetEditAreaDisplayStyle()
		{
			this.EditAreaDisplayStyle = EditAreaDisplayStyle.Default;
		}
		#endregion EditAreaDisplayStyle

		#region BumpListVersion

		/// <summary>
		/// Wraps from int.MaxValue back to int.MinValue instead of overflowing, so the version
		/// keeps changing on every bump. The starting value, int.MinValue, is also where the wrap
		/// lands.
		/// </summary>
		private void BumpListVersion()
		{
			if ( this.listVersion < int.MaxValue )
				this.listVersion++;
			else
				this.listVersion = int.MinValue;
		}
		#endregion BumpListVersion

		#region FilterAutoCompleteItems

		internal virtual int FilterAutoCompleteItems(string text, AutoSuggestFilterMode filterMode, bool apply)
		{
			return -1;
		}

		#endregion //FilterAutoCompleteItems

		#region AutoCompleteInfo

		internal virtual EditorWithCombo.AutoCompleteInfo AutoCompleteInfo
		{
			get { return null; }
		}

		#endregion //AutoCompleteInfo

		#region ProcessMouseUp

		internal virtual void ProcessMouseUp(MouseMessageInfo msgInfo, out bool closeDropDown)
		{
			closeDropDown = true;
		}

		#endregion //ProcessMouseUp

		#region SetSelectedIndexBeforeDroppingDown

		internal virtual void SetSelectedIndexBeforeDroppingDown(string text, ref int index)
		{
			IValueList valueList = this;
			if (valueList == null)
				return;

			if (valueList.GetValue(text, ref index) != null)
				valueList.SelectedItemIndex = index;
			else
				valueList.SelectedItemIndex = -1;
		}

		#endregion //SetSelectedIndexBeforeDroppingDown

		#region VerifyValueMember

		// All UltraCombo specific stuff in UltraDropDownBase has been moved to UltraCombo.
		// 
		internal virtual void VerifyValueMember(string newValue)
		{
		}
		#endregion //VerifyValueMember
        
        #region IsActivatingRowByMouse

        internal bool IsActivatingRowByMouse
        {
            get { return this.isActivatingRowByMouse; }
        }

		#endregion //IsActivatingRowByMouse

		#region GetItemImageSize

		Size IProvideItemImageSize.GetItemImageSize(AppStyling.ComponentRole componentRole, ImageList imageList)
		{
			this.VerifyItemImageSize(componentRole, imageList);

			return this.itemImageSize;
		}

		#endregion //GetItemImageSize

		#region VerifyItemImageSize

		private void VerifyItemImageSize(AppStyling.ComponentRole componentRole, ImageList imageList)
		{
            // The cache key adds the image-size version to the list version, so a bump of either
            // one forces the widest and tallest item image to be measured again. The starting
            // values, int.MaxValue and int.MinValue, sum to -1 and so differ from the initial
            // stored key, which forces the first call to measure.
            if (this.lastVerifiedItemImageSizeVersion == this.itemImageSizeVersion + this.listVersion)
				return;

            this.lastVerifiedItemImageSizeVersion = this.itemImageSizeVersion + this.listVersion;

			IValueList items = this;
			int count = items.ItemCount;

			Image image = null;
			Size maxImageSize = Size.Empty;

			// Keeps the largest width and the largest height independently, so the result can be
			// wider than one image and taller than another. With no images it stays Size.Empty.
			for (int i = 0; i < count; i++)
			{
				AppearanceData appData = new AppearanceData();
                AppearancePropFlags flags = AppearancePropFlags.Image;
                componentRole = null;
				items.ResolveItemAppearance(i, ref appData, ref flags, componentRole);

				image = appData.GetImage(imageList);

				if (image != null)
				{
					maxImageSize.Width = Math.Max(maxImageSize.Width, image.Size.Width);
					maxImageSize.Height = Math.Max(maxImageSize.Height, image.Size.Height);
				}
			}

			this.itemImageSize = maxImageSize;
		}

		#endregion //VerifyItemImageSize

		#region BumpItemImageSizeVersion

		internal void BumpItemImageSizeVersion()
		{
			if (this.itemImageSizeVersion == int.MaxValue)
				this.itemImageSizeVersion = int.MinValue;
			else
				this.itemImageSizeVersion++;
		}
		#endregion //BumpItemImageSizeVersion

		#region ItemMatchingMode

		/// <summary>
		/// Gets or sets how the Rows collection will be inspected to determine if a value matches an item in the list.
		/// </summary>
		public ValueListItemMatchingMode ItemMatchingMode
		{
			get
			{
				return this.itemMatchingMode;
			}

			set
			{
				if ( value == this.itemMatchingMode )
					return;

				GridUtils.ValidateEnum( typeof( ValueListItemMatchingMode ), value );

				this.itemMatchingMode = value;

				this.NotifyPropChange( PropertyIds.ItemMatchingMode );
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ItemMatchingMode"/> property has been set and needs to be serialized.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeItemMatchingMode()
		{
			return this.itemMatchingMode != defaultItemMatchingMode;
		}

		/// <summary>
		/// Restores the <see cref="ItemMatchingMode"/> to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetItemMatchingMode()
		{
			this.ItemMatchingMode = ValueListItemMatchingMode.AllowConvertDataValueToString;
		}

		internal const ValueListItemMatchingMode	defaultItemMatchingMode		= ValueListItemMatchingMode.AllowConvertDataValueToString;
		private		 ValueListItemMatchingMode		itemMatchingMode			= defaultItemMatchingMode;
		#endregion //ItemMatchingMode

		#region DropDownResizeHandleStyle

		private DropDownResizeHandleStyle dropDownResizeHandleStyle;

		/// <summary>
		/// Gets / sets how the drop down should display its resizing handle
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_UltraDropDownBase_P_DropDownResizeHandleStyle")]
		[LocalizedCategory("LC_Behavior")]
		public DropDownResizeHandleStyle DropDownResizeHandleStyle
		{
			get { return this.dropDownResizeHandleStyle; }
			set
			{
				if (this.dropDownResizeHandleStyle != value)
				{
					if (!Enum.IsDefined(typeof(DropDownResizeHandleStyle), value))
						throw new InvalidEnumArgumentException("DropDownResizeHandleStyle", (int)value, typeof(DropDownResizeHandleStyle));

					this.dropDownResizeHandleStyle = value;
					this.NotifyPropChange( PropertyIds.DropDownResizeHandleStyle );
				}
			}
		}

		/// <summary>
		/// Restores the <see cref="DropDownResizeHandleStyle"/> to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDropDownResizeHandleStyle()
		{
			this.DropDownResizeHandleStyle = DropDownResizeHandleStyle.Default;
		}

		/// <summary>
		/// Returns true if the <see cref="DropDownResizeHandleStyle"/> property has been set and needs to be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeDropDownResizeHandleStyle()
		{
			return DropDownResizeHandleStyle.Default != this.DropDownResizeHandleStyle;
		}
		#endregion //DropDownResizeHandleStyle

		#region DropDownResizeHandleStyleResolved

		/// <summary>
		/// Returns the resolved value of the <see cref="DropDownResizeHandleStyle"/> property.
		/// The value of the DropDownResizeHandleStyle property, if set, overrides the StyleLibrary's DropDownResizeHandleStyle. If the DropDownResizeHandleStyle isn't set on this instance, then the DropDownResizeHandleStyle from the StyleLibrary will be returned. If no StyleLibrary is explicity assigned to this InstanceProps size, then the DropDownResizeHandleSTyle from the default StyleLibrary is returned. If the DropDownResizeHandleStyle property (and default style library's DropDownResizeHandleStyle) is set to Default or has an invalid value, then the default DropDownResizeHandleStyle(UseScaledResizeHandle) is returned.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_UltraDropDownBase_P_DropDownResizeHandleStyleResolved")]
		[LocalizedCategory("LC_Behavior")]
		[Browsable(false)]
		public DropDownResizeHandleStyle DropDownResizeHandleStyleResolved { get { return DropDownManager.GetResolvedDropDownHandleStyle(this.DropDownResizeHandleStyle); } }
		#endregion //DropDownResizeHandleStyleResolved

		#region DropDownResizeHandleAppearance

		private AppearanceHolder dropdownResizeHandleAppearanceHolder = null;

		/// <summary>
		/// Provides access to the resizing handle appearance
		/// </summary>
		/// <remarks>
		/// <para class="body">This property is used to specify the look of the resizing handle separator line displayed in the full size drop down when the <see cref="DropDownResizeHandleStyle"/> is set to <b>ScaledResizeHandle</b> or <b>ResizeHandle</b>.</para>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_UltraDropDownBase_P_DropDownResizeHandleAppearance")]
		[LocalizedCategory("LC_DropDownResizeHandleAppearance")]
		public AppearanceBase DropDownResizeHandleAppearance
		{
			get
			{
				if (null == this.dropdownResizeHandleAppearanceHolder)
				{
					this.dropdownResizeHandleAppearanceHolder = new AppearanceHolder();
					this.dropdownResizeHandleAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				if (null != this.DisplayLayout)
					this.dropdownResizeHandleAppearanceHolder.Collection = this.DisplayLayout.Appearances;

				return this.dropdownResizeHandleAppearanceHolder.Appearance;
			}

			set
			{
				if (null == this.dropdownResizeHandleAppearanceHolder)
				{
					this.dropdownResizeHandleAppearanceHolder = new AppearanceHolder();
					this.dropdownResizeHandleAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				if (value != this.dropdownResizeHandleAppearanceHolder.Appearance)
				{
					if (null != this.DisplayLayout)
						this.dropdownResizeHandleAppearanceHolder.Collection = this.DisplayLayout.Appearances;

					this.dropdownResizeHandleAppearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.DropDownResizeHandleAppearance, null );
				}
			}
		}

		/// <summary>
		/// Restores the <see cref="DropDownResizeHandleAppearance"/> to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDropDownResizeHandleAppearance()
		{
			if (this.HasDropdownResizeHandleAppearance)
			{
				this.dropdownResizeHandleAppearanceHolder.Reset();

				this.NotifyPropChange( PropertyIds.DropDownResizeHandleAppearance );
			}
		}

		/// <summary>
		/// Returns true if the <see cref="DropDownResizeHandleAppearance"/> property has been set and needs to be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeDropDownResizeHandleAppearance()
        {
			return this.HasDropdownResizeHandleAppearance ? this.dropdownResizeHandleAppearanceHolder.ShouldSerialize() : false;
        }

		/// <summary>
		/// Indicates whether the <see cref="DropDownResizeHandleAppearance"/> property is set.
		/// </summary>
		[Browsable (false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public bool HasDropdownResizeHandleAppearance
		{
			get
			{
				return null != this.dropdownResizeHandleAppearanceHolder ? this.dropdownResizeHandleAppearanceHolder.HasAppearance : false;
			}
		}

		void IDropDownResizeHandleOwner.ResolveDropDownResizeHandleAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags appearancePropFlags)
		{
			// Apply the settings from the UIRole of the AutoCompleteResizeHandle.
			//
			// Get the resolution order which will indicate whether to apply the
			// settings from the UIRole of the grid or local settings.
			//
			Infragistics.Win.AppStyling.ResolutionOrderInfo orderInfo;

			UIRole roleAutoCompleteResizeHandle = StyleUtils.GetRole(this.DisplayLayout, StyleUtils.Role.DropDownDropDownResizeHandle, out orderInfo);

			// Apply the settings from the style settings first if the resolution
			// order indicates we should and the role is defined
			//
			if (null != roleAutoCompleteResizeHandle && orderInfo.UseStyleBefore)
				roleAutoCompleteResizeHandle.ResolveAppearance(ref appearanceData, ref appearancePropFlags, RoleState.Normal);

			// Apply the local settings if the resolution order indicates we should
			//
			if (this.HasDropdownResizeHandleAppearance && orderInfo.UseControlInfo)
			{
				this.DropDownResizeHandleAppearance.MergeData(ref appearanceData, ref appearancePropFlags);
			}
			
			// Apply the settings from the style settings last if the resolution
			// order indicates we should and the role is defined
			//
			if (null != roleAutoCompleteResizeHandle && orderInfo.UseStyleAfter)
				roleAutoCompleteResizeHandle.ResolveAppearance(ref appearanceData, ref appearancePropFlags, RoleState.Normal);
		}
		#endregion //DropDownResizeHandleAppearance

		#region PreferredDropDownSize

		/// <summary>
		/// Gets or sets the preferred drop-down size
		/// </summary>
		public Size PreferredDropDownSize
		{
			get { return this.preferredDropDownSize; }
			set
			{
				if (this.preferredDropDownSize != value)
				{
					this.preferredDropDownSize = value;
					this.NotifyPropChange(ValueListPropIds.PreferredDropDownSize);
				}
			}
		}

		EmbeddableElementDisplayStyle IDropDownResizeHandleOwner.DisplayStyle
		{
			get { return this.Owner != null ? this.Owner.DisplayStyle : EmbeddableElementDisplayStyle.Default; }
		}

		private Size preferredDropDownSize = Size.Empty;

		/// <summary>
		/// Restores the <see cref="PreferredDropDownSize"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetPreferredDropDownSize()
		{
			this.PreferredDropDownSize = Size.Empty;
		}

		/// <summary>
		/// Returns true if the <see cref="PreferredDropDownSize"/> property has been set and needs to be serialized.
		/// </summary>
		protected bool ShouldSerializePreferredDropDownSize()
		{
			return this.preferredDropDownSize != Size.Empty;
		}
		#endregion //PreferredDropDownSize

		#region DropDownResizeHandleOwner implementation

		void IDropDownResizeHandleOwner.FireBeforeDropDownResizeStart()
		{
			this.OnBeforeDropDownResizeStart(EventArgs.Empty);
		}

		void IDropDownResizeHandleOwner.FireAfterDropDownResize()
		{
			this.OnAfterDropDownResize(EventArgs.Empty);
		}

		System.Drawing.Size IDropDownResizeHandleOwner.GetScaledSize(System.Drawing.Size originalSize, bool scaleDown)
		{
			return originalSize;
		}

		/// <summary>
		/// Occurs when the user starts resizing the drop down.
		/// </summary>
		public event EventHandler BeforeDropDownResizeStart;

		/// <summary>
		/// Raises the <see cref="BeforeDropDownResizeStart"/> event.
		/// </summary>
		/// <param name="e"></param>
		[SuppressMessage("Microsoft.Security", "CA2109:ReviewVisibleEventHandlers", Justification = "These methods are meant to be overridden")]
		protected virtual void OnBeforeDropDownResizeStart( EventArgs e)
		{
			if (null != this.BeforeDropDownResizeStart)
				this.BeforeDropDownResizeStart(this, e);
		}

		/// <summary>
		/// Occurs when the user stops resizing the drop down.
		/// </summary>
		public event EventHandler AfterDropDownResize;

		/// <summary>
		/// Raises the <see cref="AfterDropDownResize"/> event.
		/// </summary>
		/// <param name="e"></param>
		[SuppressMessage("Microsoft.Security", "CA2109:ReviewVisibleEventHandlers", Justification = "These methods are meant to be overridden")]
		protected virtual void OnAfterDropDownResize( EventArgs e)
		{
			if (null != this.AfterDropDownResize)
				this.AfterDropDownResize(this, e);
		}
		#endregion //DropDownResizeHandleOwner implementation

		#region EndUpdate

		/// <summary>
		/// Virtual method called when <see cref="UltraControlBase.EndUpdate()"/> is called
		/// </summary>
		/// <param name="invalidate">True to invalidate the control when this method returns</param>
		public override void EndUpdate(bool invalidate)
		{
			// A pending resize is applied only on an invalidating EndUpdate, and the flag is
			// cleared first so the recalculation runs once.
			if (invalidate && this.dropDownSizeNeedsRecalculating)
			{
				this.dropDownSizeNeedsRecalculating = false;
				this.ReCalculateDropDownSize(true);
			}

			base.EndUpdate(invalidate);
		}

		internal bool dropDownSizeNeedsRecalculating = false;
		#endregion //EndUpdate

		// ============================================================================

		#region IValueList Implementation (UltraGridSelect Support)

		bool IValueList.SortByValue
		{
			get
			{
				// Sorting is by display text only when both members are set and name different
				// columns; otherwise text and value come from the same column, so sorting by value
				// gives the same order.
				if (true == ( this.DisplayMember != null && 0 < this.DisplayMember.Length ) &&
					true == ( this.ValueMember != null && 0 < this.ValueMember.Length ) &&
					false == this.DisplayMember.Equals( this.ValueMember ) )
					return false;

				return true;
			}
		}

		/// <summary>
		/// Any exception during keyboard navigation is swallowed, so a failed move leaves the
		/// selection unchanged. Without an active row, the first (or, going back, the last)
		/// activatable row is chosen.
		/// </summary>
		void IValueList.MoveNextItemPreviousItem(bool previous)
		{
			try
			{
				if (this.IsReadOnly)
					return;

				if (this.ActiveRow != null)
				{
					UltraGridAction dir = previous ? UltraGridAction.PrevRow : UltraGridAction.NextRow;

					// perform the next or previous action behavior
					//
					bool endOfTabSequenceHit = false;
					UltraGridRow row = this.DisplayLayout.GetSelectableItem(dir, ref endOfTabSequenceHit, false) as UltraGridRow;

					if (row != null)
						this.SelectedRow = row;

					return;
				}

				// default to first item
				//
				UltraGridRow firstRow = this.Rows.GetFirstLastActivatableRow( false == previous );

				if (firstRow != null)
					this.SelectedRow = firstRow;
			}
			catch (System.Exception)
			{
			}
		}

		#region ActivateItem
		void IValueList.Activate( IValueListOwner owner )
		{
			// JJD 12/11/01
			// If this is a different owner then close up
			// the existing dropped down list
			//
			if ( this.owner != owner )
			{
				if ( this.owner != null && this.IsDroppedDown )
					((IValueList)this).CloseUp();

				this.owner = owner;
			}
		}

		void IValueList.CloseUp()
		{
			if ( this.IsDroppedDown )
				DropDownManager.CloseDropDown( this.owner == null ? null : this.owner.Control );
		}

		void IValueList.DeActivate( IValueListOwner owner )
		{
			// Only the current owner can deactivate; a call from any other owner is ignored.
			if ( this.owner == owner )
			{
				if ( ((IValueList)this).IsDroppedDown )
					((IValueList)this).CloseUp();

				this.owner = null;
			}
		}

		private void OnCloseUp(object sender, EventArgs e)
		{
			// FireAfterCloseUp runs only when a drop down was actually raised, so a close-up
			// without a matching drop-down stays silent. The owner is notified either way.
			if (this.dropdownEventFired)
			{
				this.dropdownEventFired = false;
				this.FireAfterCloseUp();
			}

			if (this.owner != null)
				this.owner.OnCloseUp();
		}

		internal IValueListOwner Owner
		{
			get { return this.owner; }
		}

		/// <summary>
		/// Fired when the ValueList has been modified.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public event ValueListChangedEventHandler ListChanged;

		internal virtual void FireListChanged()
		{
			this.BumpListVersion();

			if (null == this.ListChanged)
				return;

			this.ListChanged( this, new ValueListChangedEventArgs() );
		}


		#endregion ActivateItem

		string IValueList.GetText( int index )
		{
			// Indexes past the end throw, but negative indexes and an unbound layout return an
			// empty string.
			if (index >= this.Rows.Count)
				throw new IndexOutOfRangeException(Shared.SR.GetString("LE_Exception_273"));

			if (index < 0 || this.IsInitializedWithDataSource == false)
				return string.Empty;

			UltraGridColumn column = this.GetDisplayMemberColumnResolved();

			string text = this.Rows[index].GetCellText(column);

			return text;
		}

		void IValueList.ScrollPageUpPageDown(bool pageUp)
		{
			if (this.IsReadOnly)
				return;

			if (this.DisplayLayout.BandZero == null)
				return;

			if (!this.IsDroppedDown)
				return;

			UltraGridAction action = pageUp ? UltraGridAction.PageUpRow : UltraGridAction.PageDownRow;

			UltraGridRow row = this.DisplayLayout.PerformPageUpDownHelper(action, this.SelectedRow);

			// The owner is notified directly here after the SelectedRow setter has already
			// notified it. This runs only when the row actually changed.
			if (row != null && this.SelectedRow != row)
			{
				this.SelectedRow = row;
				this.owner.OnSelectedItemChanged();
			}
		}

		void IValueList.MoveFirstItemLastItem(bool last)
		{
			if (this.IsReadOnly)
				return;

			if (this.Rows.Count == 0)
				return;

			if (last)
				this.SelectedRow = this.Rows.GetLastVisibleRow();
			else
				this.SelectedRow = this.Rows.GetFirstVisibleRow();
		}

		// AS 1/26/01
		internal void InitializeValueMemberIfToFirstColumn()
		{
			// Binds on demand when a data source and binding context exist but no binding manager
			// does yet, so the member columns resolve before they are needed.
			if (this.Initializing == false && this.BindingManager == null && this.DataSource != null && this.BindingContext != null)
				this.DataBind();
		}

		internal bool IsInitializedWithDataSource
		{
			get
			{
				return this.Initializing == false &&
					this.BindingContext != null &&
					this.DisplayLayout.SortedBands.Count > 0 &&
					this.DisplayLayout.SortedBands[0].Columns.Count > 0;
			}
		}

		string IValueList.GetText( object dataValue, ref int index )
		{
			string retVal = this.GetTextHelper(dataValue, ref index);

			// SSP 4/15/04 - UltraCombo enhancements
			// Cache the failed match and stop going through it again and
			// again.
			// 
			if ( -1 == index )
				this.lastFailedValueMatch = dataValue;
			else
				this.lastFailedValueMatch = notSet;

			// The version is stamped after every lookup, not only failed ones, so the cached
			// failure applies only while the rows and members stay unchanged.
			this.lastFailedValueMatchVersion = this.GetSortedListVersion();			

			return retVal;
		}

		private string GetTextHelper( object dataValue, ref int index)
		{
			// 
			UltraCombo uc = this as UltraCombo;
			// While the data source is not loaded, the initial value and its display text are
			// answered from the fields set for that purpose, with index -1 because no row exists
			// yet.
			if ( null != uc && uc.dontLoadDataSource && DoesDataValueMatch( dataValue, uc.dontLoadDataSource_initialDataValue, this.ItemMatchingMode ) )
			{
				index = -1;
				return uc.dontLoadDataSource_initialDisplayText;
			}

			// SSP 4/15/04 - UltraCombo enhancements
			// Cache the failed match and stop going through it again and
			// again.
			// 
			if ( this.lastFailedValueMatch != notSet && this.lastFailedValueMatchVersion == this.GetSortedListVersion( )
				&& object.Equals( this.lastFailedValueMatch, dataValue ) )
			{
				index = -1;
				return null;
			}

			this.lastFailedValueMatch = notSet;

			UltraGridColumn column = this.GetValueMemberColumnResolved();

			if (column != null)
			{
				// The caller's index is tried first as a hint; if that row already holds the
				// value, no search is needed.
				if ( index >= 0 && index < this.Rows.Count )
				{
					if ( DoesDataValueMatch(this.Rows[ index ].GetCellValue(column), dataValue, this.ItemMatchingMode) )
						return ((IValueList)this).GetText(index);
				}

				if (this.CanDoBinarySearch)
				{
					bool canDoBinarySearch = this.lastValueMemberListType != null;

					if ( null != dataValue && canDoBinarySearch )
					{
						Type dataValueType = dataValue.GetType();

						// Added ValueListItemMatchingMode.DataValueMustMatchDataType option.
						// 						
						if ( this.ItemMatchingMode == ValueListItemMatchingMode.AllowConvertDataValueToString || dataValueType != typeof(string) )
							dataValue = ValueConstraint.ValueToDataValue( dataValue, this.lastValueMemberListType, column.FormatInfo, column.Format );
						else
						{
							if ( dataValueType != this.lastValueMemberListType )
							{
								index = -1;
								return null;
							}
						}

						// A value that cannot be converted cannot be binary searched, so the
						// linear scan below handles it.
						if ( null == dataValue )
							canDoBinarySearch = false;
					}
					
					if ( canDoBinarySearch )
					{
						object retValue = this.PerformBinarySearch(dataValue, ref index, false);

						if (index != -1)
							return (string)retValue;

						index = -1;
						return null;
					}
				}

				// JJD 4/26/02
				// Cache off collection since the Rows property
				// could create it if not created yet
				//
				RowsCollection rowsColl = this.Rows;
				// The linear scan returns the first row in Rows order whose value matches. The
				// binary search instead returns the first match in sorted order.
				int			   count		= rowsColl.Count;

				// enumerate through the rows looking for a match
				//
				for ( int i = 0; i < count; i++ )
				{
					UltraGridRow tempRow = rowsColl[i];

					if ( DoesDataValueMatch(tempRow.GetCellValue(column), dataValue, this.ItemMatchingMode) )
					{
						index = i;
						return ((IValueList)this).GetText(i);
					}
				}
			}

			index = -1;
			return null;
		}

		object IValueList.GetValue( int index )
		{
			// Indexes past the end throw, but negative indexes and an unbound layout return null.
			if (index >= this.Rows.Count)
				throw new IndexOutOfRangeException(Shared.SR.GetString("LE_Exception_273"));

			if (index < 0 || this.IsInitializedWithDataSource == false)
				return null;

			UltraGridColumn column = this.GetValueMemberColumnResolved();

			return this.Rows[index].GetCellValue( column );
		}

		object IValueList.GetValue( string text, ref int index )
		{
			object retVal = this.GetValueHelper(text, ref index);

			// SSP 4/15/04 - UltraCombo enhancements
			// Cache the failed match and stop going through it again and
			// again.
			// 
			if ( -1 == index )
				this.lastFailedTextMatch = text;
			else
				this.lastFailedTextMatch = notSet;

			this.lastFailedTextMatchVersion = this.GetSortedListVersion();

			return retVal;
		}
		private object GetValueHelper( string text, ref int index)
		{
			UltraGridColumn column = null;
			if (this.DisplayLayout == null)
			{
				index = -1;
				return null;
			}

			// 
			UltraCombo uc = this as UltraCombo;
			if ( null != uc && uc.dontLoadDataSource && this.DoesTextMatch( text, uc.dontLoadDataSource_initialDisplayText, false ) )
			{
				index = -1;
				return uc.dontLoadDataSource_initialDataValue;
			}

			column = this.GetDisplayMemberColumnResolved();

			if ( column != null )
			{
				// SSP 4/15/04
				// Cache the failed match and stop going through it again and
				// again.
				//
				if ( this.lastFailedTextMatch != notSet && this.lastFailedTextMatchVersion == this.GetSortedListVersion( )
					&& object.Equals( text, this.lastFailedTextMatch ) )
				{
					index = -1;
					return null;
				}

				this.lastFailedTextMatch = notSet;

				if (index >= 0 && index < this.Rows.Count)
				{
					if (this.DoesTextMatch(this.Rows[index].GetCellText(column), text, false))
						return ((IValueList)this).GetValue(index);
				}
                
				// Any method other than Linear uses the sorted display list. Text is always
				// sortable, so unlike the value lookup there is no type check here.
				if (this.DropDownSearchMethod != DropDownSearchMethod.Linear)
				{
					if (this.DoesSortedDisplayMemberListNeedRebuilding())
						this.BuildSortedDisplayMemberList();

					object retValue = this.PerformBinarySearch(text, ref index, true);

					if (index != -1)
						return retValue;
				}
				else
				{
					// JJD 4/26/02
					// Cache off collection since the Rows property
					// could create it if not created yet
					//
					RowsCollection rowsColl = this.Rows;
					int			   count		= rowsColl.Count;

					// enumerate through the rows looking for a match
					//
					for ( int i = 0; i < count; i++ )
					{
						if (this.DoesTextMatch(rowsColl[i].GetCellText(column), text, false))
						{
							index = i;

							return ((IValueList)this).GetValue(i);
						}
					}
				}
			}

			index = -1;
			return null;
		}


		object IValueList.GetValue( string text, ref int index, int beginAtIndex, bool partial )
		{
			object retVal;

			if ( false == partial )
			{
				retVal = ((IValueList)this).GetValue( text, ref index );
				return retVal;
			}
            
			// 
			UltraCombo uc = this as UltraCombo;
            // When nulls are allowed, empty text, null text and the null text all mean "no item",
            // so no row is searched.
            if ( null != uc && DefaultableBoolean.True == uc.AllowNull && ( null == text || 0 == text.Length || text == uc.NullText ) )
			{
                index = -1;
				return null;
			}
            
			UltraGridColumn column;
			
			column = this.GetDisplayMemberColumnResolved();

			if (this.Rows.Count > 0)
			{
				// SSP 4/15/04 - UltraCombo enhancements
				// Use lastFailedTextMatch as well.
				//
				if ( null != this.lastFailedPartialMatch && this.lastFailedPartialMatchVersion == this.GetSortedListVersion( )
					&& text.StartsWith(this.lastFailedPartialMatch) )
				{
					index = -1;
					return null;
				}
				this.lastFailedPartialMatch = null;

				if (beginAtIndex < 0)
					beginAtIndex = 0;

				// beginAtIndex was clamped to 0 above, so only an index past the end throws.
				if (beginAtIndex >= this.Rows.Count)
					throw new IndexOutOfRangeException(Shared.SR.GetString("LE_Exception_277"));

				// The hint is used only when it is greater than 0, so a hint of row 0 is ignored
				// and that row is reached by the loop instead.
				if (index > 0 && index >= beginAtIndex && index < this.Rows.Count)
				{
					if (!partial || !this.Rows[index].HiddenInternal)
					{
						string tempText = this.Rows[index].GetCellText(column);
						if (this.DoesTextMatch(text, tempText, partial))
							return ((IValueList)this).GetValue(index);
					}
				}
				
				for (int i = beginAtIndex; i < this.Rows.Count; i++)
				{
					if (!partial || !this.Rows[i].HiddenInternal)
					{
						string tempText = this.Rows[i].GetCellText(column);
						if (this.DoesTextMatch(text, tempText, partial))
						{
							index = i;
							return ((IValueList)this).GetValue(i);
						}
					}
				}
				// SSP 4/15/04 - UltraCombo enhancements
				//
				if ( 0 == beginAtIndex )
				{
					if ( null != text && 0 == text.Length )
						this.lastFailedPartialMatch = null;
					else
						this.lastFailedPartialMatch = text;
					
					this.lastFailedPartialMatchVersion = this.GetSortedListVersion( );
				}
			}

			index = -1;
			return null;
		}

		// Compares the text either fully or, when partial is true, checks
		// whether the full text starts with the partial text.
		//
		internal bool DoesTextMatch( string partialText, string fullText, bool partial )
		{
			// Incremental search should not match empty strings.
			//
			if ( null == partialText || partial && 0 == partialText.Length )
				return false;

			if ( !partial )
				return 0 == String.Compare( partialText, fullText, true, CultureInfo.CurrentCulture );

			int length = partialText.Length;
			int len = fullText.Length;

			// When the partial text is shorter than the full text, only the leading characters are
			// compared, ignoring case. For example, "ab" matches "Abc". Equal lengths fall back to
			// a full comparison, and a longer partial text never matches.
			return length == len ? this.DoesTextMatch( partialText, fullText, false ) : length < len && 0 == String.Compare( fullText, 0, partialText, 0, length, true, CultureInfo.CurrentCulture );
		}

		bool IValueList.IsDroppedDown
		{
			get
			{
				return this.IsDroppedDown;
			}
		}

		void IValueList.ResolveItemAppearance( int itemIndex, ref AppearanceData appData, ref AppearancePropFlags flags, Infragistics.Win.AppStyling.ComponentRole componentRole )
		{
			RowsCollection rows = this.DisplayLayout.Rows;

			if (itemIndex < 0 || itemIndex >= rows.Count)
				throw new ArgumentOutOfRangeException( Shared.SR.GetString( "LE_ArgumentOutOfRangeException_278" ), Shared.SR.GetString( "LE_ArgumentOutOfRangeException_364" ) );

            UltraGridRow row = this.DisplayLayout.Rows[itemIndex];

			// AS 6/4/02
			// We are going to resolve the appearance from the row based on the display member
			// in case that is being displayed. This way we are able to support cell level,
			// row level, etc. appearance for the display member.
			//

		    UltraGridColumn column = this.GetDisplayMemberColumnResolved();

			Appearance cellCompositeAppearanceToMergeIn = null;
			bool exists;

			if ( null != column )
			{
				exists = this.GetExternalCellAppearance( column, row, out cellCompositeAppearanceToMergeIn );

				if ( exists )
					cellCompositeAppearanceToMergeIn.MergeData( ref appData, ref flags );

				UltraGridCell cell = row.Cells[ column ];
				if (cell.HasAppearance)
					cell.Appearance.MergeData( ref appData, ref flags);
			}
            

			// Now apply the row composite appearance to merge in, by resolving it with overrides, props etc...
			//
			cellCompositeAppearanceToMergeIn = null;
			exists = this.GetExternalRowAppearance( row, out cellCompositeAppearanceToMergeIn );

			if ( exists )
				cellCompositeAppearanceToMergeIn.MergeData( ref appData, ref flags );

			if ( row.HasAppearance )
				row.Appearance.MergeData( ref appData, ref flags );
		}

		int IValueList.SelectedItemIndex
		{
			get
			{
				return this.selectedRow == null ? -1 : this.selectedRow.Index;
			}

			set
			{
				this.SelectedItemChangeHelper( ComboSelectedItemChangeContext.SelectedIndex, value );
			}
				
		}

        int IValueList.ItemCount
        {
            get
            {
                return this.Rows.Count;
            }
        }

		bool IValueList.DropDown( Rectangle editAreaInScreenCoords, int index, string text )
		{
			// UltraCombo raises its BeforeDropDown event itself; other dropdowns
			// abide by the cancel flag returned by FireBeforeDropDown here.
			// 
			if ( false == ( this is UltraCombo ) && this.FireBeforeDropDown( ) )
				return false;

			this.InitializeValueMemberIfToFirstColumn();

			// JJD 2/13/02
			// Reset the UltraGridLayout.cachedRectsIsGood flag.
			//
			// we now use an algorithm that preserves the last
			// know rect since there may be print areas that
			// were registered after our last calculation that
			// we don't want to cover with the dropped down list
			//
			this.ResetFirstDrawFlag();

			this.dropdownEventFired = true;

			// AS - 4/16/02
			// When we're processing a text changed notification, we'll set the selected
			// index as that is going to update the filtered list with the changes so 
			// we shouldn't update it here.
			//
			EditorWithCombo.AutoCompleteInfo info = this.AutoCompleteInfo;
			bool isProcessingTextChanged = (info == null) ? false : info.IsFilteredDropDownVisible;
			IValueList valueList = this;

			// The selection is set once before showing and again afterwards inside BeginUpdate.
			// This runs only when no filtered auto-complete list is visible, because otherwise the
			// filter owns the selection.
			if (valueList != null && isProcessingTextChanged == false)
				this.SetSelectedIndexBeforeDroppingDown(text, ref index);

            // No longer we support setting the RightToLeft property of individual controls
            // in the DropDownManager class.
            // 
			if ( this.ControlForGridDisplay != this )
				this.ControlForGridDisplay.RightToLeft = this.RightToLeft;

			this.ControlForGridDisplay.Font = this.Font;
            
			this.lastEditAreaInScreenCoords = editAreaInScreenCoords;
            bool recalcDropDownSize = false;
			Size calculatedSize = this.CalculateDropDownSize( editAreaInScreenCoords, true, ref recalcDropDownSize );

			// The first pass may add scroll bars that change the size, so a second pass recomputes
			// the size with those flags fixed (false means do not redecide them).
			if ( recalcDropDownSize )
				calculatedSize = this.CalculateDropDownSize( editAreaInScreenCoords, false, ref recalcDropDownSize );

			// A list narrower than the edit area aligns to its right edge. Right-to-left layout
			// reverses the choice.
			bool alignRight = calculatedSize.Width < editAreaInScreenCoords.Width;

			if ( this.RightToLeft == RightToLeft.Yes )
				alignRight = !alignRight;

            if (alignRight)
            {
                this.lastRequestedRect = new Rectangle(
                    new Point(editAreaInScreenCoords.Right, editAreaInScreenCoords.Bottom),
                    calculatedSize);
            }
            else
            {
                this.lastRequestedRect = new Rectangle(
                    new Point(editAreaInScreenCoords.Left, editAreaInScreenCoords.Bottom),
                    calculatedSize);
            }

            // The size is computed in unzoomed units and then zoomed, while the requested location
            // keeps the edit-area corner chosen above.
            calculatedSize.Width = Utilities.GetZoomedValue( calculatedSize.Width, this, false );
            calculatedSize.Height = Utilities.GetZoomedValue( calculatedSize.Height, this, false );
            this.lastRequestedRect = new Rectangle( this.lastRequestedRect.Location, calculatedSize );
            
			this.isDropDownAlignedRight = alignRight;

			DropDownManagerParameters args = new DropDownManagerParameters(

				this.owner.Control, 
				this.ControlForGridDisplay, 
				this.owner.EditControl,
				this.OnCloseUp,
				editAreaInScreenCoords, 
				calculatedSize, 
			  this.lastRequestedRect.Location,
				alignRight);

			args.ClearExisting						= true;
			args.AutoCloseUp						= true;
			args.IgnoreClicksInExclusionArea		= false;
			args.DropDownPosition					= DropDownPosition.BelowExclusionRect;
			args.EatMouseMessageOnAutoCloseup		= true;

			args.DropDownResizeHandleOwner				= this;
			DropDownManager.DropDown( args );

			// If we're in a child element, we need to re-dirty the scrollbars.
			//
			if (this.DisplayLayout != null)
				this.DisplayLayout.GetUIElement(true, true);

			if (this.DisplayLayout != null && this.owner != null)
			{
				for (int i = 0; i < this.DisplayLayout.ColScrollRegions.Count; i ++)
				{
					this.DisplayLayout.ColScrollRegions[i].ScrollBarInfo.ViewStyle = this.owner.ScrollBarViewStyle;
					
				}
				for (int i = 0; i < this.DisplayLayout.RowScrollRegions.Count; i ++)
				{
					this.DisplayLayout.RowScrollRegions[i].ScrollBarInfo.ViewStyle = this.owner.ScrollBarViewStyle;
				}
			}

			// AS - 4/16/02
			// When we're processing a text changed notification, we'll set the selected
			// index as that is going to update the filtered list with the changes so 
			// we shouldn't update it here.
			//
			if (valueList != null && isProcessingTextChanged == false)
			{
				try
				{
					// AS - 4/22/02
					// We need to batch our calcing so the transition from showing to hiding
					// the filtered drop down isn't noticeable.
					this.BeginUpdate();

					this.SetSelectedIndexBeforeDroppingDown(text, ref index);

					// Set force paramater of ScrollSelectedRowIntoView to true because linear
					// searching through a huge combo can be slow especially when there
					// are filter rows.
					//
					this.ScrollSelectedRowIntoView(true);
				}
				finally
				{
					this.EndUpdate();
				}
			}

			this.FireAfterDropDown();

			return true;
		}

		bool IValueList.ShouldDisplayText
		{
			get
			{
				return true;
			}
		}

		bool IValueList.ShouldDisplayImage
		{
			get
			{
                if ( this.EditAreaDisplayStyle == EditAreaDisplayStyle.DisplayText )
					return false;

				return true;
			}
		}

		#endregion IValueList Implementation

		#region IFilterableValueList Implementation

		bool IFilterableValueList.IsItemVisible(int index)
		{
			if (index >= this.Rows.Count)
				throw new IndexOutOfRangeException(Shared.SR.GetString("LE_Exception_273"));

			return !this.Rows[index].HiddenResolved;

		}

		int IFilterableValueList.ApplyFilter(object value, AutoSuggestFilterMode filterMode)
		{
			string text = value as string;

			return this.FilterAutoCompleteItems( text, filterMode, true );
		}

		void IFilterableValueList.RemoveFilter()
		{
			this.FilterAutoCompleteItems(null, AutoSuggestFilterMode.Default, false);
		}

		#endregion IFilterableValueList Implementation

		#region ISelectionManager implementation functions
		bool ISelectionManager.ActivateItem(ISelectableItem item)
		{
			if ( item is ColumnHeader )
			{
				// Header clicks only set a flag that suppresses drag scrolling and closing on
				// mouse-up. The flag is cleared on the next mouse-up.
				this.clickedOnColumnHeader = true;
				return false;
			}

			if ( this.IsReadOnly )
				return true;

			UltraGridRow row = item as UltraGridRow;

			try
			{
                // Cleared in finally, so the flag is true only during the ActiveRow assignment,
                // even if that assignment throws.
                this.isActivatingRowByMouse = true;

				// AM - Need to activate row even if it is 
				// the current active row, this may not be
				// so true but at least this way the prior
				// edit operation is exited.
				//
				if ( row == null || row.IsDisabled )
				{
					this.clickedOnDisabledRow = true;
					return true;
				}
				
				this.ActiveRow = row;

				// Returns true (refuse) when activation did not take, so the selection strategy
				// does not go on to select the row.
				return this.ActiveRow != row;	
			}
			finally
			{
                this.isActivatingRowByMouse = false;
            }
		}
		
		void ISelectionManager.ClearInitialSelection()
		{
		}

		void ISelectionManager.DoDragScrollHorizontal(int timerInterval)
		{

			Point mouseLoc = new Point(0,0);

			if (this.ContinueScrolling(ref mouseLoc))
			{
				this.ActiveColScrollRegion.DoDragScroll(mouseLoc, timerInterval);
			}
		}

		bool ISelectionManager.DoesDragNeedScrollHorizontal(Point mouseLoc, ref int timerInterval)
		{
			if (!this.clickedOnColumnHeader)
				return this.ActiveColScrollRegion.DoesDragNeedScroll(mouseLoc, ref timerInterval);
			return false;
		}

		bool ISelectionManager.DoesDragNeedScrollVertical(Point mouseLoc, ref int timerInterval)
		{
			if (!this.clickedOnColumnHeader)
				return this.ActiveRowScrollRegion.DoesDragNeedScroll(mouseLoc, ref timerInterval);
			return false;
		}

		void ISelectionManager.DoDragScrollVertical(int timerInterval)
		{
			Point mouseLoc = new Point(0,0);

			if (this.ContinueScrolling(ref mouseLoc))
			{
				this.ActiveRowScrollRegion.DoDragScroll(mouseLoc, timerInterval);
			}
		}	

		void ISelectionManager.EnterSnakingMode(ISelectableItem item)
		{
		}

		Control ISelectionManager.GetControl()
		{
			return ControlForGridDisplay;
		}

		ISelectableItem ISelectionManager.GetPivotItem(ISelectableItem item)
		{
			// does not support multi-select
			return null;
		}

		ISelectionStrategy ISelectionManager.GetSelectionStrategy( ISelectableItem item)
		{
			// assume ultra dropdowns are single select only
			if (!(item is UltraGridRow))
			{
				return new SelectionStrategyNone(this);
			}
			return new SelectionStrategySingle(this);
		}

		
		bool ISelectionManager.IsItemSelectableWithCurrentSelection( ISelectableItem item)
		{
			return true;
		}

		bool ISelectionManager.IsMaxSelectedItemsExceeded( ISelectableItem item )
		{
			return false;
		}

		ISelectableItem ISelectionManager.ItemNearestPoint(Point point, ISelectableItem lastItem )
		{
			if (lastItem == null) 
			{
				return null;
			}
			
			Type lastItemType = lastItem.GetType();
			VisibleRow dataRow = new VisibleRow(this.ActiveRowScrollRegion);

            if (GridUtils.IsObjectOfType(lastItemType, typeof(UltraGridRow)) ||
                GridUtils.IsObjectOfType(lastItemType, typeof(UltraGridCell)))
			{
				if (this.ActiveRowScrollRegion == null)
				{
					return lastItem;
				}
				// need to get the row
				// Moved up here as well since the cell may not have been obtained based
				// on the cell algorithm so we have to try to get it using the row one.
				// 
				dataRow = this.ActiveRowScrollRegion.GetNearestSameBandRow(point, (GridItemBase)lastItem);
			}

            if (lastItemType == typeof(UltraGridRow) || typeof(UltraGridRow).IsAssignableFrom(lastItemType))
			{
				if (dataRow == null)
				{
					return lastItem;
				}
				ISelectableItem newItem = dataRow.Row;
				return newItem;
			}
				
			//If none of the above use what was passed in
			return lastItem;
		}

		void ISelectionManager.OnDragEnd(bool cancelled)
		{
			// managed by drag scroll methods
		}

		void ISelectionManager.OnDragMove(ref MouseMessageInfo msginfo)
		{
			// managed by drag scroll methods
		}

		bool ISelectionManager.OnDragStart(ISelectableItem item, Point mousePosition)
		{
			// JJD 7/18/02
			// Don't allow dragging that selects text from column header
			//
			if ( item is ColumnHeader )
				return true;

			return false;
		}

		void ISelectionManager.OnMouseUp(ref MouseMessageInfo msginfo)
		{
			// if it touched the header do nothing
			if (!this.clickedOnColumnHeader && !this.clickedOnDisabledRow)
			{
				bool closeDropDown = true;

				// SSP 4/12/04
				// Added ProcessMouseUp virtual method to encapsulate UltraCombo's MultiSelect related
				// code that should close it up after mouseup.
				//
				this.ProcessMouseUp( msginfo, out closeDropDown );

				if ( closeDropDown )
					((IValueList)this).CloseUp();
			}

			// Both click flags are reset after every mouse-up, so each affects exactly one click.
			this.clickedOnColumnHeader = false;
			this.clickedOnDisabledRow = false;
		}

		bool ISelectionManager.SelectItem(ISelectableItem item, bool clearExistingSelection )
		{
			// If the selected row is same as the row specified then there is
			// nothing to change.
			//
			if ( this.SelectedRow == item as UltraGridRow )
				return false;

			this.SelectedRow = item as UltraGridRow;

			return false;
		}

		bool ISelectionManager.SelectRange(ISelectableItem item, bool clearExistingSelection)
		{
			return false;
		}

		void ISelectionManager.SetInitialSelection(ISelectableItem item)
		{
		}

		void ISelectionManager.SetPivotItem(ISelectableItem item, bool IsRangeSelect)
		{
		}

		void ISelectionManager.TranslateItem(ref ISelectableItem item)
		{
			// Only cells are expected here; the item is replaced by its row because rows are the
			// only selectable unit.
			item = ((UltraGridCell)item).Row;
		}

		bool ISelectionManager.UnselectItem( ISelectableItem item, bool clearExistingSelection )
		{
			return false;
		}

		bool ISelectionManager.UnselectRange(ISelectableItem item, bool clearExistingSelection)
		{
			return false;
		}
		#endregion ISelectionManager implementation functions

		#region IProvideContentsVersion Members

		int IProvideContentsVersion.ContentsVersion
		{
			get { return this.GetSortedListVersion(); }
		}
		#endregion //IProvideContentsVersion Members

		#region OnBasePropChanged

		// When the resize handle appearance is changed we need to notify
		// that the source of the appearance has changed.
		//
		/// <summary>
		/// Called when a property for the appearance or any related object has changed
		/// </summary>
		/// <param name="propChange">Provides information about the property change</param>
		protected override void OnBasePropChanged(Infragistics.Shared.PropChangeInfo propChange)
		{
			try
			{
				// Changes coming from the resize-handle appearance are passed on as a change of
				// that property. Base handling always runs, even if the check throws.
				if (this.HasDropdownResizeHandleAppearance && propChange.Source == this.dropdownResizeHandleAppearanceHolder.RootAppearance)
				{
					this.NotifyPropChange( PropertyIds.DropDownResizeHandleAppearance, propChange );
				}
			}
			finally
			{
				base.OnBasePropChanged(propChange);
			}
		} 
		#endregion //OnBasePropChanged
	}
}
