using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Shared;

using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Computes scroll bar ranges for the list view and keeps the stored scroll position within
	/// them. Metrics are rebuilt lazily whenever IsDirty is set.
	/// </summary>
	internal class UltraListViewScrollManager
	{		
		internal enum ScrollSource
		{
			None,
			ScrollBar,
			MouseWheel,
			MousePan
		}

		private UltraListView listView;
		private ScrollBarInfo vScrollBar;
		private ScrollBarInfo hScrollBar;
		private Point scrollPosition = Point.Empty;
		private bool isDirty = true;


		/// <summary>
		/// Initializes a new instance of the UltraListViewScrollManager class.
		/// </summary>
		internal UltraListViewScrollManager(UltraListView listView)
		{
			this.listView = listView;
		}
	

		#region Properties

		internal ScrollBarInfo VScrollBarInfo
		{
			get
			{
				if (this.vScrollBar == null)
				{
					// Both bars are created on first access and hooked to OnScroll and
					// OnScrollValueChanged, so every value change updates scrollPosition.
					this.vScrollBar = new ScrollBarInfo(this.listView, Orientation.Vertical, listView.Appearances);
					this.vScrollBar.Scroll += new ScrollEventHandler(OnScroll);
					this.vScrollBar.ValueChanged += new EventHandler(OnScrollValueChanged);
				}

				if (this.isDirty)
				{
					// RecalculateMetrics reads HScrollBarInfo and VScrollBarInfo again; it clears
					// isDirty first, so that nested read does not recurse.
					this.RecalculateMetrics();
				}

				return this.vScrollBar;
			}
		}

		internal ScrollBarInfo HScrollBarInfo
		{
			get
			{
				if (this.hScrollBar == null)
				{
					this.hScrollBar = new ScrollBarInfo(this.listView, Orientation.Horizontal, listView.Appearances);                    
					this.hScrollBar.Scroll += new ScrollEventHandler(OnScroll);
                    hScrollBar.ValueChanged += new EventHandler(OnScrollValueChanged);
				}

				if (this.isDirty)
				{
					RecalculateMetrics();
				}
				return this.hScrollBar;
			}
		}

		internal Point ScrollPosition
		{
			get
			{
				// verify scroll position
				this.VerifyScrollPosition();

				return this.scrollPosition;
			}
		}

		/// <summary>
		/// Clamps the stored position to each bar's MaximumDragValue. An axis whose scroll bar is
		/// not needed is reset to 0.
		/// </summary>
		internal void VerifyScrollPosition()
		{
			int x = this.scrollPosition.X;
			int y = this.scrollPosition.Y;
			
			Size itemAreaSize = listView.Metrics.ItemViewableAreaSize;

			// make sure scroll position doesn't go out of range.
			x = Math.Min(x, HScrollBarInfo.MaximumDragValue);
			y = Math.Min(y, VScrollBarInfo.MaximumDragValue);
			
			// make sure scrollbars are actually visible; if not, reset values
			bool horizNotVisible = !listView.Metrics.NeedsScrollbarHorizontal;
			bool vertNotVisible = !listView.Metrics.NeedsScrollbarVertical;

			if ( horizNotVisible )
				x = 0;
			if ( vertNotVisible )
				y = 0;

			this.scrollPosition = new Point( x, y );
		}

		#endregion Properties

		#region Private/Internal Methods

		/// <summary>
		/// Icon view can always scroll. Otherwise the default alignment blocks horizontal scrolling
		/// and TopToBottom blocks vertical scrolling.
		/// </summary>
		internal bool CanScroll(Orientation orientation)
		{
			// you can always scroll icon view
			if (listView.View == UltraListViewStyle.Icons)
				return true;

            ItemSettingsResolved isr = listView.ItemSettingsResolved;
			switch (orientation)
			{
				case Orientation.Horizontal:
                    if (ItemAlignment.Default == isr.Alignment)
						return false;
					else
						return true;
				case Orientation.Vertical:
					if (listView.ItemSettingsResolved.Alignment == ItemAlignment.TopToBottom)
						return false;
					else
						return true;
				default: return false;
			}
		}

		private void OnScroll( object sender, ScrollEventArgs e)
		{
			if (sender == hScrollBar)
				this.OnHorizontalScroll(e);
			else
			if (sender == vScrollBar)
				this.OnVerticalScroll(e);
		}

		private void OnHorizontalScroll(ScrollEventArgs args)
		{
            // The value is clamped before snapping, so the snapped value can never exceed
            // MaximumDragValue.
            int newValue = Math.Min(args.NewValue, this.HScrollBarInfo.MaximumDragValue);
			// If the user is using multi-column lists and the scroll is meant to "snap" to an item
			// find the item that should be at the specified x-coordinate.
			if (args.Type == ScrollEventType.ThumbPosition && listView.ItemSettingsResolved.IsMultiColumnList && 
				newValue > 0)
			{
				// the column width will be the amount that we should snap to
				int colWidth = listView.ItemSettingsResolved.ColumnWidthList;

				// adjust the value by subtracting the remainder
				newValue = (newValue / colWidth) * colWidth;
				// The snapped value is written back into the event args so the scroll bar thumb
				// lands on the same column edge. For example, with colWidth 120 a value of 250
				// becomes 240.
				args.NewValue = newValue;
			}
			
            this.scrollPosition.X = newValue;
			
			// Any leftover offset on an axis that cannot scroll is cleared so items are not drawn
			// shifted.
			if (this.scrollPosition.Y > 0 && !this.CanScroll(Orientation.Vertical))
				this.scrollPosition.Y = 0;

			listView.UIElement.DirtyChildElements(true);
		}

		private void OnVerticalScroll(ScrollEventArgs args)
		{
            int newValue = Math.Min(args.NewValue, this.VScrollBarInfo.MaximumDragValue);
			this.scrollPosition.Y = newValue;
			
			if (this.scrollPosition.X > 0 && !this.CanScroll(Orientation.Horizontal))
				this.scrollPosition.X = 0;

			listView.UIElement.DirtyChildElements(true);
		}

        /// <summary>
        /// Clamps both bars before reading the value, so scrollPosition never takes a value beyond
        /// MaximumDragValue.
        /// </summary>
        private void OnScrollValueChanged(object sender, EventArgs args)
        {
            this.VerifyScrollValue();

            if (sender == HScrollBarInfo)
                this.scrollPosition.X = HScrollBarInfo.Value;
            else
                if (sender == VScrollBarInfo)
                this.scrollPosition.Y = VScrollBarInfo.Value;

            listView.UIElement.DirtyChildElements();
        }

        private void VerifyScrollValue()
        {
            ScrollBarInfo hScrollBar = this.HScrollBarInfo;
            if (hScrollBar.Value > hScrollBar.MaximumDragValue)
                hScrollBar.Value = hScrollBar.MaximumDragValue;

            ScrollBarInfo vScrollBar = this.VScrollBarInfo;
            if (vScrollBar.Value > vScrollBar.MaximumDragValue)
                vScrollBar.Value = vScrollBar.MaximumDragValue;
        }

		internal void Scroll( Orientation orientation, ScrollEventType scrollEventType)
		{
			// do default - assume scroll source was from scrollbar
			Scroll( orientation, scrollEventType, ScrollSource.ScrollBar );
		}

		/// <summary>
		/// The mouse wheel multiplies the vertical small change by the system wheel line count, but
		/// only while no explicit vertical small change is set. Scroll event types other than the
		/// four step types give an amount of 0, which leaves the value unchanged.
		/// </summary>
		internal void Scroll( Orientation orientation, ScrollEventType scrollEventType, ScrollSource scrollSource )
		{
			int amount = 0;
			ScrollBarInfo scrollbar = ( orientation == Orientation.Horizontal ) ? this.HScrollBarInfo : this.VScrollBarInfo;
			int smallChange = scrollbar.SmallChange;

			// this if statement allows for mouse wheel to control scrolling of height, but disallows horizontal scroll
			if( 
				(
					scrollSource == ScrollSource.MouseWheel
					&&
					orientation == Orientation.Vertical
				)
				&&			
				!this.listView.ShouldSerializeScrollbarSmallChangeVertical()
			)
			{
				smallChange = smallChange * SystemInformation.MouseWheelScrollLines;
			}

			switch (scrollEventType)
			{
				case ScrollEventType.SmallDecrement: amount = smallChange * -1; break;
				case ScrollEventType.SmallIncrement: amount = smallChange; break;
				case ScrollEventType.LargeDecrement: amount = scrollbar.LargeChange * -1; break;
				case ScrollEventType.LargeIncrement: amount = scrollbar.LargeChange; break;
			}

			this.Scroll( orientation, amount, scrollSource );
		}

		/// <summary>
		/// The delta is negated, so wheeling forward (positive delta) scrolls up. For example,
		/// delta 120, wheel delta 120, 3 lines and 20 pixels per item gives -60. A fractional notch
		/// still moves at least one line.
		/// </summary>
		static internal int MouseWheelDeltaToPixels( int delta, int linesPerDelta, int pixelsPerItem )
		{
			if ( delta == 0 )
				return 0;

			delta = delta * -1;
			int sign = ( delta > 0 ) ? 1 : -1;
			int absDelta = Math.Abs( delta );
			double deltaValue = absDelta / (double) SystemInformation.MouseWheelScrollDelta;
			double linesItems = deltaValue * linesPerDelta;
			int linesItems2;

			linesItems2 = (int)Math.Max( linesItems, 1 );

			return linesItems2 * pixelsPerItem * sign;
		}

		/// <summary>
		/// The result is clamped to Minimum..MaximumDragValue. The bar is only set when the value
		/// actually changes, because setting it raises ValueChanged.
		/// </summary>
		internal void Scroll( Orientation orientation, int pixels, ScrollSource scrollSource )
		{
			UltraListViewItem item = this.listView.ActiveItem;

			// Throw out user interface scroll messages while in edit mode.
			// The hscrollbar can be reset as you are entering data.
			//
			if (item != null && item.IsInEditMode)
				return;


			ScrollBarInfo scrollbar = ( orientation == Orientation.Horizontal ) ? this.HScrollBarInfo : this.VScrollBarInfo;
			int smallChange = scrollbar.SmallChange;
			int currentValue = scrollbar.Value;

			int newValue = currentValue + pixels;
            newValue = Math.Min(newValue, scrollbar.MaximumDragValue);
			newValue = Math.Max( newValue, scrollbar.Minimum );

			// Have to check to make sure we are not scrolling past the end. 
			//
			if (newValue != currentValue)
			{
				scrollbar.Value = newValue;
			}
		}

		internal bool IsDirty
		{
			get
			{
				return this.isDirty;
			}
			set
			{
				this.isDirty = value;
			}
		}

		private void RecalculateMetrics()
		{
			// cache these values
			int horizSmallChange = this.listView.ScrollbarSmallChangeHorizontal;
			int vertSmallChange = this.listView.ScrollbarSmallChangeVertical;

			if (this.isDirty)
			{
				// Reset the dirty flag since the code below references the dirty property 
				// of the scrollbars which will cause recursion.
				//
				this.isDirty = false;

				ItemSettingsResolved itemSettings = this.listView.ItemSettingsResolved;

				Size containerSize	= this.listView.Metrics.ItemContainerSize;
				Size viewableAreaSize			= this.listView.Metrics.ItemViewableAreaSize;

				if ( listView.IsViewIconic )
				{
					Size iconSize = Size.Empty;

					iconSize = itemSettings.GetItemSizeIconic( false );

					// A small change of 0 or less means it is unset, so 16 pixels is used instead.
					HScrollBarInfo.SmallChange = ( horizSmallChange > 0 ) ? horizSmallChange : 16;
					
					// This is the number of whole icons that fit across the view, at least 1. A
					// zero icon size would otherwise divide by zero.
					int horiz = ( iconSize.Width > 0 ) ? viewableAreaSize.Width / iconSize.Width : 1;
					horiz = Math.Max( horiz, 1 );
					HScrollBarInfo.LargeChange = iconSize.Width;

					VScrollBarInfo.SmallChange = ( vertSmallChange > 0 ) ? vertSmallChange : 16;
					
					int vert = ( iconSize.Height > 0 ) ? viewableAreaSize.Height / iconSize.Height : 1;
					vert = Math.Max( vert, 1 );
					VScrollBarInfo.LargeChange = iconSize.Height;

					// make sure minimums are set to {0;0) for iconic view
					this.HScrollBarInfo.Minimum = 0;
					this.VScrollBarInfo.Minimum = 0;

					// set maxes  
					// Subtracted column width/item width from view.
					// a) Subtracted the column width in the width case because the 
					//    the scrolling logic accounts for the column width.
					// b) Subtracted the item width for height because otherwise 
					//    the scrolling logic scrolls an empty area plus a 
					//    scrollbar changes don't come in right.
                    int temp = containerSize.Width - iconSize.Width * ( horiz - 1 );
					temp = Math.Max( temp, 1 );
					HScrollBarInfo.Maximum = Math.Max( 1, temp );

                    temp = containerSize.Height - iconSize.Height * (vert - 1);
					temp = Math.Max( temp, 1 );
					VScrollBarInfo.Maximum = Math.Max( 1, temp );
				}
				else
				{
					bool isMultiColumn = itemSettings.IsMultiColumnList;
                    // The multi-column list is based on the SubItems[0] column width as well (like with Report and Tiles view).
                    //
					int columnWidth = isMultiColumn ? itemSettings.ColumnWidthList : 0;
					int rowHeight = this.listView.ItemMetrics.ItemHeightList;
					rowHeight = Math.Max( rowHeight, 1 );

					if ( horizSmallChange > 0 )
						HScrollBarInfo.SmallChange = horizSmallChange;
					else
						HScrollBarInfo.SmallChange = isMultiColumn ? columnWidth : 4;
					
					HScrollBarInfo.LargeChange = viewableAreaSize.Width;

                    // If the viewing area is smaller than a column, we want to keep the same small change 
                    // for horizontal scrolling.
                    //
                    if (isMultiColumn && viewableAreaSize.Width < columnWidth)
                    {
                        // When the view is narrower than one column, both steps move by exactly
                        // one column so snapping still lands on column edges.
                        this.hScrollBar.SmallChange = this.hScrollBar.LargeChange = columnWidth;
                    }

					int vertSmall;
					if ( vertSmallChange > 0 )
						vertSmall = vertSmallChange;
					else
						vertSmall = rowHeight;

					int largeChange = viewableAreaSize.Height;
					// The large change is rounded down to whole rows, with at least one row. For
					// example, a height of 250 and a row of 20 gives 240.
					largeChange = largeChange / vertSmall * vertSmall;

					if (largeChange == 0)
					{
						largeChange = vertSmall;
					}

					VScrollBarInfo.LargeChange = largeChange;
					VScrollBarInfo.SmallChange = vertSmall;

					// make sure minimums are set to 0
					this.HScrollBarInfo.Minimum = 0;
					this.VScrollBarInfo.Minimum = 0;

					// set maxes  
					int temp = containerSize.Width;

					if (columnWidth > 0)
					{
						// For horizontal scrolling, see what remainder is in the viewable area and then extend the
						// scrollbar to have room for the leftover column. This is needed because of the column
						// width snapping we do.
						//
						temp += viewableAreaSize.Width >= columnWidth ? viewableAreaSize.Width % columnWidth : 0;
					}

					// make sure the maximums are legit.
					//
					temp = Math.Max( temp, 1 );


					HScrollBarInfo.Maximum = temp;

					temp = containerSize.Height;

					// Removing the partial row remainder keeps the vertical maximum aligned to
					// whole rows.
					temp = temp - (viewableAreaSize.Height % rowHeight);
                    
					temp = Math.Max( temp, 1 );
					VScrollBarInfo.Maximum = temp;					
				}
			}
		}

		#endregion Private/Internal Methods
	}
}
