using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win
{
    /// <summary>
    /// Holds scrolling information for value list.
    /// This just sets the private members on the ValueListDropDown class and saves the
    /// implementation in the main drop-down code.
    /// </summary>
    internal class ValueListDropDownScrollManager
    {
		#region Declarations

		/// <summary>
		/// May be null; RecalculateMetrics and ScrollExtent call through it without checks.
		/// </summary>
		private ValueListDropDown control; // The ValueListDropDown this manager is associated with
		private ScrollBarInfo vScrollBar;
		private int scrollPosition;
		private bool isDirty;
		// for auto-scrolling
		private Timer dragScrollTimer = null;
		private int dragScrollLines; // amount to change scrollbar value
		private int dragScrollInterval;
		private ScrollBarViewStyle viewStyle;

		// cached extent of all the items
		// 
		private Size? cachedScrollExtent = null;

		/// <summary>
		/// Used as the first tick interval and as the ceiling of the exponential curve in
		/// GetDragScrollTimerInterval.
		/// </summary>
		internal const int dragScrollTimerInterval = 250; // should be at least twice the default repeat rate
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="control">ValueListDropDown with which we are associated</param>
		internal ValueListDropDownScrollManager(ValueListDropDown control)
		{
			// Starting dirty makes the first VScrollBarInfo access set the range and change
			// values.
			this.isDirty = true;
			this.viewStyle = ScrollBarViewStyle.Standard;
			
			this.control = control;

			// Attach the valuelist's sub object prop changed listener so we can clear the
			// cache when the valuelist changes.
			//
			ValueList valueList = null != this.control ? this.control.ValueList : null;
			// Subscribed here and removed in Dispose; without the removal the value list would
			// keep this manager alive.
			if ( null != valueList )
				valueList.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(valueList_SubObjectPropChanged);
		}
		#endregion

		#region VScrollBarInfo

		/// <summary>
		/// ScrollBarInfo associated with the the combodropdown
		/// </summary>
		internal ScrollBarInfo VScrollBarInfo
		{
			get
			{
				if (this.vScrollBar == null)
				{
					// Handlers and settings are attached only once, at lazy creation; later
					// ViewStyle changes go straight to the scroll bar.
					this.vScrollBar = new ScrollBarInfo(control, Orientation.Vertical, null);
					this.vScrollBar.Scroll += new ScrollEventHandler(this.OnScroll);
					this.vScrollBar.ValueChanged += new EventHandler(this.OnScrollValueChanged);
					this.vScrollBar.SetFocusOnClick = false;
					this.vScrollBar.ViewStyle = this.viewStyle;
				}

				// Recalculation runs on every access while dirty. RecalculateMetrics clears
				// isDirty before it reads VScrollBarInfo itself, so it does not recurse.
				if (this.isDirty)
					RecalculateMetrics();

				return this.vScrollBar;
			}
		}
		#endregion

		#region ScrollPosition

		/// <summary>
		/// Retrieves the scrollbar's scrollposition
		/// </summary>
		/// <seealso cref="SetScrollPosition"/>
		internal int ScrollPosition 
		{
			get
			{
				this.VerifyScrollPosition();
				return this.scrollPosition;
			}
		}

		/// <summary>
		/// The value is clamped before it reaches the scroll bar, so DoDragScroll can pass
		/// positions past either end.
		/// </summary>
		internal void SetScrollPosition( int newValue )
		{
			this.scrollPosition = newValue;

			// validates the scroll position to account for any potential increase in viewable area
			this.VerifyScrollPosition();

			this.VScrollBarInfo.Value = this.scrollPosition;
		}
		
		internal void VerifyScrollPosition()
		{
			// make sure the scroll position isn't greater than the maximum allowed for the current size
			// of the dropdown. this could occur if the control is enlarged and then the user hides the
			// dropdown
			// validates the scroll position to account for any potential increase in viewable area
			// get the height of the valuelist panel (this also gets the height of the borders)
			if (control != null)
			{
				int logicalDropDownHeight = control.GetDropDownHeight(0, false, true);
				Size size = ScrollExtent;

				// if the height of the items is less than the dropdown then reset the position
				if (size.Height <= logicalDropDownHeight)
				{
					this.scrollPosition = 0;
					return;
				}
			}

			int pos = this.scrollPosition;

			// otherwise we want to ensure that the last item in the list is onscreen, if possible
			scrollPosition = Math.Min(pos, this.VScrollBarInfo.MaximumDragValue);
			scrollPosition = Math.Max(scrollPosition, VScrollBarInfo.Minimum);
		}
		#endregion

		#region OnScroll

		private void OnScroll( object sender, ScrollEventArgs e )
		{
			if ( sender == this.vScrollBar )
			{
				// Only the upper bound is clamped here; the lower bound is left to the scroll bar.
				int value1 = Math.Min( e.NewValue, this.VScrollBarInfo.MaximumDragValue );
				this.scrollPosition = value1;

				// The true argument forces child elements to be rebuilt on every scroll event,
				// including while the thumb is being dragged.
				this.control.UIElement.DirtyChildElements(true);
			}
		}

		#endregion

		#region OnScrollValueChanged

		private void OnScrollValueChanged( object sender, EventArgs args )
		{
			this.VerifyScrollValue( );

			// Keep the scroll position in sync when the value is set via code.
			if ( sender == this.VScrollBarInfo )
				this.scrollPosition = this.VScrollBarInfo.Value;

			control.UIElement.DirtyChildElements();

			this.control.InternalNotifyAccessibleClients( AccessibleEvents.Reorder, -1 );
		}

		/// <summary>
		/// Pulls an out-of-range value back to MaximumDragValue; setting Value raises ValueChanged
		/// again, which re-enters OnScrollValueChanged once with an in-range value.
		/// </summary>
		private void VerifyScrollValue()
		{
			ScrollBarInfo sbInfo = this.VScrollBarInfo;

			if ( sbInfo.Value > sbInfo.MaximumDragValue )
				sbInfo.Value = sbInfo.MaximumDragValue;
		}

		#endregion // OnScrollValueChanged

		#region IsDirty

        internal bool IsDirty
        {
            get
            {
                return this.isDirty;
            }
            // Setting true also drops the cached scroll extent; setting false leaves the cache as
            // it is.
            set
            {
				this.isDirty = value;

				// Reset the cache.
				//
				if ( this.isDirty )
					this.cachedScrollExtent = null;
            }
        }
		#endregion

		#region RecalculateMetrics

		internal void RecalculateMetrics( )
		{
			// Only recalculate when the metrics are dirty.
			//
			if (isDirty)
			{
				this.isDirty = false;
				// Scroll units are item indexes, not pixels. Example: 10 items give a range of 0
				// to 9; 0 or 1 items still give a maximum of 1.
				int itemCount = control.Items.Count;

				// Math.Max accounts for the fact that Items.Count may be 0.
				int numItems = Math.Max(itemCount - 1, 1);

				// set the viewable area to take advantage of a page down click
				VScrollBarInfo.SmallChange = 1;

				ValueList list = control.ValueList;
				int maxDropDownItems = this.MaxDropDownItemsResolved;

				// determine the large change based on variable row heights
				if (list.DrawMode == DrawMode.OwnerDrawVariable)
				{
					
					bool fixedHeight = false;
					int itemHeight = 0;

					// determine whether or not we have a fixed item height since that would
					// allow us to optimize the large change a bit more
					list.ItemMetrics.GetItemHeightInfo(out fixedHeight, out itemHeight);

					// With variable heights there is no single page size, so a page is one item.
					if (!fixedHeight)
					{
						// arbitrary but needed to determine how long the scroll bar is
						maxDropDownItems = 1;
					}
				}

				VScrollBarInfo.LargeChange = maxDropDownItems;

				// get the selected item and set the maximum value to said value
				VScrollBarInfo.Minimum = 0;
				VScrollBarInfo.Maximum = numItems;
			}
		}
		#endregion

		#region ScrollExtent

		/// <summary>
		/// Returns the total extent used by all the items in the associated items collection
		/// </summary>
		/// <remarks>
		/// This will return the smallest size required to display all the items of the associated item collection, this method is very similar to getting the AutoSize on an item control in the .NET framework.
		/// </remarks>
		/// <returns>The total extent of the associated items collection.</returns>
		public Size ScrollExtent
		{
			get
			{
				// Use the cached metrics if the items that are visible and total height
				// have not changed.
				//
				bool constraintsChanged = false;
				// GetItems reports whether the visible items or constraints changed; the cache is
				// used only when they did not.
				ValueListDropDownItemsCollection items = control.GetItems( out constraintsChanged );
				if ( ! constraintsChanged && cachedScrollExtent.HasValue )
					return cachedScrollExtent.Value;

				ValueList list = control.ValueList;
				int len = items.Count;

				ValueListItemMetrics metrics = list.ItemMetrics;

				Size size = Size.Empty;

				for (int i = 0; i < len; i++)
				{
					ValueListItem item = items[i];
					
					// pass in the index so the item does not need to be searched for
					//
					Size itemSize = metrics.GetItemSize(item, i);
					
					size.Width = Math.Max(size.Width, itemSize.Width);
					// The extent is the widest item by the sum of all heights. Example: items of
					// 80x16, 120x16 and 90x20 give 120x52, plus 5 for the MRU divider.
					size.Height += itemSize.Height;
				}
				
				// Include the height of the MRU divider element if there are MRU items as well.
				//
				if (control.HasMRUItems)
					size.Height += ValueListItemMetrics.mruDividerHeight;

				// Cache the result.
				//
				cachedScrollExtent = size;

				return size;
			}

		}

		/// <summary>
		/// Method used to determine whether or not a scroll bar is needed to display the items (uses the ScrollExtent and not the max drop down items).
		/// </summary>
		/// <param name="viewableAreaHeight">The height of the viewable area for the items.</param>
		/// <returns>True when the height of the viewable area is less than the scroll extent.</returns>
		public bool NeedsVerticalScrollbar(int viewableAreaHeight)
		{
			Size scroll = this.ScrollExtent;
			// Equal heights need no scroll bar; only a strictly taller extent does.
			return viewableAreaHeight < scroll.Height;
		}

		#endregion

		#region Auto-Scrolling

		#region DragScrollTimer

		internal Timer DragScrollTimer 
		{
			get 
			{
				if (this.dragScrollTimer == null) 
				{
					// Created disabled; OnDragScrollPositionChanged starts it with the 250 ms
					// interval, and the first tick then switches it to the computed rate.
					this.dragScrollTimer = Utilities.CreateTimer();					
					this.dragScrollTimer.Enabled = false;
					this.dragScrollTimer.Interval = dragScrollTimerInterval;
					this.dragScrollTimer.Tick += new EventHandler(this.OnDragScrollTimerTick);
				}

				return this.dragScrollTimer;
			}
		}
		#endregion

		#region KillDragScrollTimer

		/// <summary>
		/// With destroy false the timer is only stopped and can be restarted; with destroy true it
		/// is unhooked, disposed and recreated on next use.
		/// </summary>
		internal void KillDragScrollTimer( bool destroy )
		{
			if ( null != this.dragScrollTimer )
			{
				this.dragScrollTimer.Stop( );

				if ( destroy )
				{
					this.dragScrollTimer.Tick -= new EventHandler(this.OnDragScrollTimerTick);
					this.dragScrollTimer.Dispose( );
					this.dragScrollTimer = null;
				}
			}
		}

		#endregion // KillDragScrollTimer

		#region OnDragScrollTimerTick

		private void OnDragScrollTimerTick(object sender, EventArgs e)
		{
			// Guards against a tick arriving after the timer was destroyed.
			if ( null == this.dragScrollTimer )
				return;

			if (this.dragScrollLines != 0)
				this.DoDragScroll(this.dragScrollLines);

			this.dragScrollTimer.Interval = this.dragScrollInterval;
		}

		#endregion

		#region OnDragScrollPositionChanged

		/// <summary>
		/// Invoke this method whenever the drag scroll position changes.
		/// It will keep track of the magnitude and the timer intervals
		/// accordingly. Make sure to call the DoDragScrolling method after
		/// preforming the drag scroll.
		/// </summary>
		/// <param name="magnitude">
		/// The drag magntitude (in pixels).
		/// </param>
		/// <param name="sign">
		/// The sign of the drag magnitude. positive if below the dropdown area in a vertical dropdown.
		/// </param>
		public void OnDragScrollPositionChanged(int magnitude, int sign)
		{
			// A zero magnitude stops scrolling; a positive sign scrolls down one line per tick and a
			// negative sign up, since lines is sign.
			if (magnitude == 0)
			{
                this.dragScrollLines = 0;
				this.DragScrollTimer.Stop();
			}
			else 
			{
				this.dragScrollLines = sign;
				this.dragScrollInterval = GetDragScrollTimerInterval(magnitude);
				this.DragScrollTimer.Start();
			}
		}
		#endregion

		#region GetDragScrollTimerInterval
		/// <summary>
		/// Maps drag distance to a tick interval on an exponential curve: a distance of 0 gives 250
		/// ms and a fifth of the screen height gives 5 ms. Example: with an 800 pixel working area,
		/// a scope of 160 and a distance of 80 give about 35 ms.
		/// </summary>
		private static int GetDragScrollTimerInterval(int distance)
		{
			// The delta interval for the Log equation
			int dragScrollTimerDeltaInterval = 5;
			// The change in the interval that will yield the change in the distance
			double distanceLogInterval = Math.Log(dragScrollTimerInterval / dragScrollTimerDeltaInterval);
			// The search scope of distance for the equation to yield results.
			Rectangle screen = Utilities.GetPrimaryScreen().WorkingArea;
			double distanceLogSearchScope = screen.Height * 0.2;  // a fifth of the working area height
			
			// Scale the distance relative to the search scope
			double result = distance / distanceLogSearchScope;
			result = Math.Abs(result * distanceLogInterval);

			// Return the state of the result on the exponential curve, the higher the distance, the lower the return number.
			int retVal = (int)(dragScrollTimerInterval / Math.Pow(Math.E, result));
			// get the minimum repeat rate
			retVal = Math.Max(retVal, 1);

			return retVal;
		}
		#endregion

		#region DoDragScroll

		/// <summary>
		/// Invoke this method to preform the drag scrolling after calling OnDragScrollPositionChanged.
		/// </summary>
		/// <param name="lines">
		/// The lines of increment or decrement. Pos for increments, neg for decrements.
		/// </param>
		public void DoDragScroll(int lines)
		{
			// ScrollPosition revalidates first, so the step starts from a clamped position.
			int newPos = ScrollPosition + lines;
			SetScrollPosition( newPos );
		}
		#endregion // Auto-Scrolling
		#endregion

		#region Dispose

        // Makes sure that all the event's are detached so that there are no references to this item, allowing garbage collection.
		public void Dispose( )
        {
			#region Timer Events
			// If it exists, disable drag scroll timer and disconnect event handler.
			//
			this.KillDragScrollTimer( true );
			#endregion

			#region VScrollbarInfo Events

			if (this.vScrollBar != null)
			{
				// Disconnect the Scroll and ValueChanded event handlers.
				//
				this.vScrollBar.Scroll -= new ScrollEventHandler(this.OnScroll);
				this.vScrollBar.ValueChanged -= new EventHandler(this.OnScrollValueChanged);
				// The field is not cleared, so accessing VScrollBarInfo after Dispose returns the
				// disposed instance.
				this.vScrollBar.Dispose();
			}
			#endregion

			#region ControlEvents/Disconnect

			ValueList valueList = null != this.control ? this.control.ValueList : null;
			if ( null != valueList )
				valueList.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler(valueList_SubObjectPropChanged);
			#endregion
        }
        #endregion

        #region Support Methods
        #region ScrollBarLook

		public ScrollBarLook ScrollBarLook
		{
			get
			{
				return VScrollBarInfo.ScrollBarLook;
			}
			set
			{
				VScrollBarInfo.ScrollBarLook = value;
			}
		}

		#endregion

		#region ViewStyle

		public ScrollBarViewStyle ViewStyle
		{
			get
			{
				return VScrollBarInfo.ViewStyle;
			}
			set
			{
				VScrollBarInfo.ViewStyle = value;
			}
		}
		#endregion

		// The actual max drop down items is never allowed to go below one.
		// 
		#region MaxDropDownItemsResolved
		/// <summary>
		/// Gets the resolved number of items displayed in vertical dropdown of a combobox.  This property is calculated each time it is called, accounting for the current size of the dropdown at the time it was called, which may be dependent upon size, border width, scrollbar width, the item height, etc.  
		/// </summary>
		public int MaxDropDownItemsResolved
		{
			get
			{
				// With no resize handle the dropdown uses the configured count whenever it is
				// hidden, has zero height, or the items fit.
				bool fallbackToSpecifiedMax = control.ValueList.DropDownResizeHandleStyleResolved == DropDownResizeHandleStyle.None;

				// Account for the control not being visible or sized, in which case
				// the specified value is used.
				//
				if (fallbackToSpecifiedMax && (control.Height == 0 || false == control.Visible))
					return control.MaxDropDownItems;

				Size viewableArea = ValueListItemMetrics.GetItemAreaSize(control);
				// The height in logical pixels is zoomed before being compared with item heights.
				int viewableRect = Utilities.GetZoomedValue(viewableArea.Height, control, true);
				int maxDropDownItems = control.MaxDropDownItems;
				int itemHeight = control.GetItemHeight();
				// Divides by the item height below; a zero item height would make that division
				// give infinity or NaN.
				int maxHeight = itemHeight * maxDropDownItems;

				if (fallbackToSpecifiedMax && maxHeight <= viewableRect)
					return maxDropDownItems;

				// calculate how many items need to be removed between the max and viewable height
				int heightRemoved = maxHeight - viewableRect;

				//number of items removed from the list
				int numItemsRemoved = (int)Math.Ceiling( heightRemoved / (double)itemHeight );

				//adjust the resulting maxDropDownItems
				maxDropDownItems = Math.Max( maxDropDownItems - numItemsRemoved, 1 );

				return maxDropDownItems;
			}
		}
		#endregion //MaxDropDownItemsResolved

		internal bool HasVScrollBarInfo
		{
			get { return this.vScrollBar != null; }
		}

		private void valueList_SubObjectPropChanged( PropChangeInfo propChange )
		{
			// Reset the cache.
			//
			this.cachedScrollExtent = null;
		}
        #endregion
    }
}
