namespace Infragistics.Win.UltraWinGrid
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Infragistics.Shared;
	using Infragistics.Win;
	using Infragistics.Win.AppStyling;
	using Infragistics.Win.UltraWinScrollBar;



	/// <summary>
	/// CardAreaUIElement class.
	/// </summary>
	public class CardAreaUIElement : AdjustableUIElement
	{
		private bool hasVerticalScrollbar;

		internal Rectangle lastClipRect;


		internal ScrollBarInfo hScrollBarInfo;
		internal ScrollBarInfo vScrollBarInfo;

		private ScrollBarUIElement hScrollbarElement;
		private ScrollBarUIElement vScrollbarElement;
		private int lastProcessedResizeDelta;

		private int heightAtStartOfResize;

		private UltraGridRow firstVisibleRow;
		private UltraGridBand band;

		// Added a member so it'll return if we are already scrolling.
		//
		private bool currentlyScrolling;

		// Scrollbars accessibility object.
		private AccessibleObject scrollbarAccessibilityObject;

		// Used to notify the calc manager in case the card area is scrolled.
		// 
		private UltraGridRow calcManager_lastFirstVisibleRow;

		private ScrollEventHandler scrollHandler;

		private EventHandler scrollValueChangedHandler;

		// Hook for monitoring the sub object property changes.
		// 
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler;

		// Scroll position to restore after the rows collection is re-initialized.
		//
		private int scrollBarPositionToMaintain = -1;

		internal CardAreaUIElement( UIElement parent ) : base( parent, false, true )
		{
			
		}

		
		/// <summary>
		/// Constructor
		/// </summary>
        public CardAreaUIElement(UIElement parent, UltraGridRow firstRow)
            : this(parent)
		{			
			// call the initialize method
			this.InitializeRow( firstRow );
		}

		/// <summary>
		/// BorderStyle
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get{ return this.Band.BorderStyleCardAreaResolved; }
		}

		/// <summary>
		/// BorderSides
		/// </summary>
		public override Border3DSide BorderSides
		{
			get{ return Border3DSide.All;}
		}


		/// <summary>
		/// Retrieves the up down adjustment range for the row based on the specified point.
		/// </summary>
		/// <param name="point">Point for which the adjustment has to be calculated</param>
		/// <param name="range">UIElementAdjustmentRangeParams which will be filled in if
		/// the adjustment is supported on the point.</param>
		public override void GetAdjustmentRange( Point point, out UIElementAdjustmentRangeParams range )
		{
			range = new UIElementAdjustmentRangeParams( );
			
			if ( this.SupportsUpDownAdjustmentsFromPoint( point ) )
			{
                Rectangle rect = this.Rect;
                // The area may shrink to one pixel high.
                range.maxDeltaUp = -1 * (rect.Height - 1);

                RowColRegionIntersectionUIElement rowColRegionIntersectionUIElement = this.GetAncestor(typeof(RowColRegionIntersectionUIElement)) as RowColRegionIntersectionUIElement;

                if (rowColRegionIntersectionUIElement != null)
                {
                    rect = rowColRegionIntersectionUIElement.Rect;
                    // Growth is limited to the bottom of the enclosing row/column region, or of
                    // the parent when there is none.
                    range.maxDeltaDown = rect.Bottom - this.Rect.Bottom;
                }
                else
                {
                    range.maxDeltaDown = this.Parent.Rect.Bottom - this.Rect.Bottom;
                }

				range.upDownAdjustmentBar.Width  = this.Parent.Rect.Width;
				range.upDownAdjustmentBar.Height = 0;
				range.upDownAdjustmentBar.Offset( this.Parent.Rect.Left, this.Rect.Bottom );
			}
		}

		/// <summary>
		/// Sets appearance properties common to all rows.
		/// </summary>
		/// <param name="appearance">Appearance to fill</param>
		/// <param name="requestedProps">Requested disabled by the subclass</param>
		protected override void InitAppearance(ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps)
		{
			ResolveAppearanceContext context = new ResolveAppearanceContext(
				typeof(CardAreaUIElement), requestedProps );

			context.Role = StyleUtils.GetRole(this.Band, StyleUtils.Role.CardArea, out context.ResolutionOrder);	

			this.Band.ResolveAppearance(ref appearance, ref context);
		}

		/// <summary>
		/// Called on Dispose
		/// </summary>
		protected override void OnDispose()
		{
			// Handlers are removed before disposing so the scroll bars no longer call back into a
			// disposed element.
			if( this.hScrollBarInfo != null )
			{
				this.hScrollBarInfo.Scroll -= this.ScrollHandler;
				this.hScrollBarInfo.ValueChanged -= this.ScrollValueChangedHandler;
				this.hScrollBarInfo.Dispose( );
				this.hScrollBarInfo = null;
			}

			if( this.vScrollBarInfo != null )
			{
				this.vScrollBarInfo.Scroll -= this.ScrollHandler;
				this.vScrollBarInfo.ValueChanged -= this.ScrollValueChangedHandler;
				this.vScrollBarInfo.Dispose( );
				this.vScrollBarInfo = null;
			}

			// Unhook from the sub object property changes.
			// 
			if ( null != this.PrimaryContext )
				((RowsCollection)this.PrimaryContext).SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			base.OnDispose( );
		}

		protected override void OnElementAdjustmentStart( bool isUpDownAdjustment, bool initialUpDownAdjustmentPointInBottomBorder,
														  bool isLeftRightAdjustment, bool initialLeftRightAdjustmentPointInRightBorder )
		{
			// The saved delta and the starting height are the base for every OnNewDeltaY during
			// this drag.
			this.lastProcessedResizeDelta = 0;
			this.heightAtStartOfResize = this.Rect.Height;

			// Exit edit mode when an element resize is started
			this.Band.Layout.ExitEditModeHelper( true, true );
		}

		/// <summary>
		/// Change the row height based on the new delta
		/// </summary>
		/// <param name="newDeltaY"></param>
		protected override void OnNewDeltaY( int newDeltaY )
		{
			base.OnNewDeltaY( newDeltaY );

			// If card sizing style is VariableHeight then we will allow the user to 
			// modify the height of the card area, otherwise we can only allow the setting
			// mutiple rows in card area.
			// 
			if ( this.VariableHeight )
			{
				// Resizes of variable-height card areas are applied only in steps of about one
				// label height. This avoids rebuilding the rows on every mouse move.
				if ( Math.Abs( this.lastProcessedResizeDelta - newDeltaY ) < this.Band.CardLabelHeightDefault )
					return;

				this.InvalidateAfterCardAreaResize( );

				this.lastProcessedResizeDelta = newDeltaY;
			}

			// The new height is measured from the height at the start of the drag, not from the
			// previous step, so deltas do not accumulate.
			int newHeightAvailableForCards = this.heightAtStartOfResize + newDeltaY;
			int oldVisibleRowCount = this.Rows.CardAreaHeight;

			this.Rows.CardAreaHeight = newHeightAvailableForCards;

			// A rebuild is triggered only when the setter changes the resolved value. Small drags
			// inside the same row count cost nothing.
			if ( this.Rows.CardAreaHeight != oldVisibleRowCount )
			{
				this.InvalidateAfterCardAreaResize( );
			}
		}

		/// <summary>
		/// Returns true if the up down adjustments are supported from bottom borders of this element.
		/// </summary>
		protected override bool SupportsUpDownAdjustmentsFromBottomBorder
		{
			get
			{				
				// If card sizing style is VariableHeight then we will allow the user to 
				// modify the height of the card area, otherwise we can only allow the setting
				// mutiple rows in card area. So return true in case of VariableHeight.
				// 
				if ( 0 == this.Band.Index && ! this.Band.HasGroupBySortColumns )
					return false;

				if ( this.VariableHeight )
					return true;

				if ( 1 == this.Band.CardSettings.MaxCardAreaRows )
					return false;

				// A single visible card gives no extra card row to add, so resizing is refused.
				if ( this.Rows.VisibleRowCount < 2 )
					return false;

				return true;
			}
		}
		
		/// <summary>
		/// Get or sets a value indicating whether the element clips its child elements or not. Default value for ViewStyleBase is false.
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}


		#region SupportsVerticalMousePanning

		/// <summary>
		/// Gets a value indicating whether the element supports mouse panning in vertical direction. Used internally by the user interface to determine
		/// if mouse panning in vertical direction is supported. Note: mouse panning arbitration occurs in vertical direction only.
		/// </summary>
		protected override bool SupportsVerticalMousePanning
		{
			get
			{
				return NeedsVerticalScrollbar( this.RectInsideBorders.Height - this.Band.CardAreaHorizontalScrollbarHeightResolved );
			}
		}

		#endregion // SupportsVerticalMousePanning

		#region SupportsHorizontalMousePanning

		/// <summary>
		/// Gets a value indicating whether the element supports mouse panning in horinzontal direction. Used internally by the user interface to determine
		/// if mouse panning in horizontal direction is supported. Note: mouse panning arbitration occurs in vertical direction only.
		/// </summary>
		protected override bool SupportsHorizontalMousePanning
		{
			get
			{
				// The hScrollBarInfo field is checked so the property does not create a scroll bar
				// just to answer this.
				return null != this.hScrollBarInfo && this.HScrollBarInfo.EnabledResolved;
			}
		}

		#endregion // SupportsHorizontalMousePanning

		#region OnMousePanVertical

		/// <summary>
		/// Called when mouse panning is initiated. Invoked only if SupportsVerticalMousePanning returns true. Use SupportsVerticalMousePanning to determine if panning is supported in vertical direction.
		/// </summary>
		/// <param name="delta">Vertical delta for panning.</param>
		protected override void OnMousePanVertical( int delta )
		{
			ScrollBarAction action = delta >= 0 ? ScrollBarAction.SmallIncrement : ScrollBarAction.SmallDecrement;

			this.VScrollBarInfo.PerformAction( action );
		}

		#endregion // OnMousePanVertical

		#region OnMousePanHorizontal		

		/// <summary>
		/// Called when mouse panning is initiated. Invoked only if SupportsHorizontalMousePanning returns true. Use SupportsHorizontalMousePanning to determine if panning is supported in vertical direction.
		/// </summary>
		/// <param name="delta">Horizontal delta for panning.</param>
		protected override void OnMousePanHorizontal( int delta )
		{
			int absDelta = Math.Abs( delta );

			ScrollBarAction action = ScrollBarAction.First;

			if ( delta < 0 )
			{
				// Left
				//
				action = absDelta <= 100 ? ScrollBarAction.SmallDecrement : ScrollBarAction.LargeDecrement;
			}
			else
			{
				// Right
				//
				action = absDelta <= 100 ? ScrollBarAction.SmallIncrement : ScrollBarAction.LargeIncrement;
			}

			this.HScrollBarInfo.PerformAction( action );
		}

		#endregion // OnMousePanHorizontal

		
		protected override void PositionChildElements()
		{
			UIElementsCollection oldChildElements = this.ChildElements;
			// The collection is cleared so ChildElements builds a new one. Existing elements are
			// pulled from the old list and reused.
			this.childElementsCollection = null;

			Rectangle rectInsideBorders = this.RectInsideBorders;
			Rectangle cardAreaScrollRect = rectInsideBorders;

			this.hScrollbarElement = null;
			this.vScrollbarElement = null;

			int scrollBarWidth	= this.VerticalScrollBarWidth;
			int scrollBarHeight = this.HorizontalScrollBarHeight;

			if ( !this.RowLayoutDesignerElement )
			{
				#region Find out what we need and save work if we don't need it

				// The horizontal bar height is reserved before the vertical test, because both
				// bars may show.
				int cardAreaHorizontalScrollbarHeight = this.Band.CardAreaHorizontalScrollbarHeightResolved;

				// Subtract the maximum amount required that is
				// needed for the HScrollBar
				//
				int height = rectInsideBorders.Height - cardAreaHorizontalScrollbarHeight;

				// Return the required height so we don't need to calculate it again.
				//
				int heightRequired = 0;

				// Do vertical scrollbar first, then check for the horiz scrollbar.
				bool needVertScrollbar = this.NeedsVerticalScrollbar( height, out heightRequired );

				this.hasVerticalScrollbar = needVertScrollbar;

				// Adjust the card width based on the width of the vertical scroll bar element if
				// vertical card scroll bar is visible.
				//
				if ( this.Band.Index != 0 && needVertScrollbar && !this.AutoFit )
				{
					// Calculate how much space is required for the card area (including card spacing).
					// 					
					// Add scroll bar width since we need to calculate how much space the card area
					// requires if we do show the vertical scroll bar.
					//
					int requiredCardAreaWidth = this.CalculateRequiredCardAreaWidth( rectInsideBorders.Width + scrollBarWidth );

					// If the width required for the card area exceeds the area available to display it,
					// then expand the area available so the vertical card scroll bar will now appear over
					// the border element on the right side.
					// 
					if ( requiredCardAreaWidth > rectInsideBorders.Width )
					{
						// Increase the card area ui element's width by the vertical scrollbar width.
						//
						Rectangle cardAreaRect = this.Rect;
						cardAreaRect.Width += scrollBarWidth;
						this.Rect = cardAreaRect;

						// Reinit the this.rectInsideBorders as the card area ui element rect has changed.
						//
						rectInsideBorders = this.RectInsideBorders;
						
						// Reinit the cardAreaScrollRect as well which we will use to position the card area scroll region
						// element.
						//
						cardAreaScrollRect = rectInsideBorders;
					}
				}

				#endregion // Find out what we need and save work if we don't need it

				// The horizontal metrics must be set before checking
				// IsCardAreaHorizontalScrollbarVisible, which depends on them.
				this.ResetHorizontalScrollBarMetricsAndValue();

				// Create the HScrollbar if necessary
				//
				if (null != this.Rows && this.Rows.IsCardAreaHorizontalScrollbarVisible )
				{
					ScrollBarUIElement scrollBarUIElement = 
						UIElement.ExtractExistingElement( oldChildElements, typeof( ScrollBarUIElement ), true )
						as ScrollBarUIElement;

					if (null == scrollBarUIElement)
						scrollBarUIElement = new ScrollBarUIElement(this, this.HScrollBarInfo );

					this.hScrollbarElement = scrollBarUIElement;

					Rectangle scrollBarUIElementRect = rectInsideBorders;

					scrollBarUIElementRect.Y = scrollBarUIElementRect.Bottom - scrollBarHeight;
					scrollBarUIElementRect.Height = scrollBarHeight;

					// The horizontal bar stops short of the vertical bar so the two do not overlap
					// in the corner.
					if (needVertScrollbar)
						scrollBarUIElementRect.Width -= scrollBarWidth;

					scrollBarUIElement.Rect = scrollBarUIElementRect;

					this.ChildElements.Add( scrollBarUIElement );

					// decrement the bottom of the scroll region where the rows reside
					//
					cardAreaScrollRect.Height -= scrollBarUIElementRect.Height;
				}

				// if we are going to display the vertical scrollbar (which
				// actually appears over the scroll region) then we need to set
				// its metrics
				//
				if( needVertScrollbar )
				{
					this.ResetVerticalScrollBarMetricsAndValue(height, heightRequired);

					// no need to bother creating it if we are printing
					//
					if(false == this.IsPrinting)
					{
						ScrollBarUIElement scrollBarUIElement = 
							UIElement.ExtractExistingElement( oldChildElements, typeof( ScrollBarUIElement ), true )
							as ScrollBarUIElement;

						if (null == scrollBarUIElement)
							scrollBarUIElement = new ScrollBarUIElement(this, this.VScrollBarInfo );

						this.vScrollbarElement = scrollBarUIElement;

						Rectangle scrollBarUIElementRect = rectInsideBorders;

						// For the Card Area scrollbar - this depends on if the horizontal scrollbar
						// is visible or not, so compensate for this.
						//
						scrollBarUIElementRect.X = scrollBarUIElementRect.Right - scrollBarWidth;
						scrollBarUIElementRect.Width = scrollBarWidth;
						// The full reserved height is subtracted whether or not the horizontal bar
						// is shown.
						scrollBarUIElementRect.Height -= cardAreaHorizontalScrollbarHeight;
						scrollBarUIElement.Rect = scrollBarUIElementRect;
							
						this.ChildElements.Add( scrollBarUIElement );
				
						// decrement the right of the scroll region where the rows reside
						//
						cardAreaScrollRect.Width -= scrollBarUIElementRect.Width;
					}
				}
				else
				{
					// If we no longer need the vertical scroll bar, then make sure to dispose it as well.
					// 
					if ( null != this.vScrollBarInfo )
					{
						this.vScrollBarInfo.Scroll -= this.ScrollHandler;
						this.vScrollBarInfo.ValueChanged -= this.ScrollValueChangedHandler;
						this.vScrollBarInfo.Dispose( );
						this.vScrollBarInfo = null;
					}
				}
			}

			CardAreaScrollRegionUIElement cardAreaScrollRegionUIElement = 
						UIElement.ExtractExistingElement( oldChildElements, typeof( CardAreaScrollRegionUIElement ), true ) as CardAreaScrollRegionUIElement;

			if (null == cardAreaScrollRegionUIElement)
				cardAreaScrollRegionUIElement = new CardAreaScrollRegionUIElement( this );

			cardAreaScrollRegionUIElement.Rect = cardAreaScrollRect;

			this.ChildElements.Add(cardAreaScrollRegionUIElement);

			// Notify calc manager in case the card area is scrolled.
			// 
			this.NotifyCalcManagerHelper( true );
		}

		/// <summary>
		/// Retrieves the context of the specified type.
		/// </summary>         
		/// <param name="type">Type of the context object</param>
		/// <param name="checkParentElementContexts">If true then context will be looked up in the ancestors - parents and their parents.</param>
		/// <returns></returns>
		public override object GetContext(System.Type type, bool checkParentElementContexts)
		{
			if ( null != type )
			{
				if ( this.PrimaryContext != null && typeof( RowsCollection ) == type )
					return this.PrimaryContext;

				if ( this.Band != null && typeof( UltraGridBand ) == type )
					return this.Band;
			}

			// Let the base do it otherwise.
			//
			return base.GetContext(type, checkParentElementContexts);
		}

		/// <summary>
		/// Returns UIRole associated with this element.
		/// </summary>
		public override UIRole UIRole
		{
			get
			{
				return StyleUtils.GetRole(this.Band, StyleUtils.Role.CardArea);
			}
		}


		/// <summary>
		/// The Rows container
		/// </summary>
		public RowsCollection Rows
		{
			get{ return this.PrimaryContext as RowsCollection; }
		}

		#region RowLayoutDesignerElement

		internal bool RowLayoutDesignerElement
		{
			get
			{
				// To get a hold of the DataAreaUIElement, just look up the ui element tree.
				// 
				DataAreaUIElement dataAreaUIElement = (DataAreaUIElement)this.GetAncestor( typeof(DataAreaUIElement) );
				if ( null != dataAreaUIElement )
					return dataAreaUIElement.RowLayoutDesignerElement;

				return false;
			}

		}	

		#endregion // RowLayoutDesignerElement

		internal bool AutoFit																 
		{
			get
			{				 
				return this.Band.CardSettings.AutoFit;
			}
		}  
		
		/// <summary>
		/// The associated Band
		/// </summary>
		internal UltraGridBand Band										 
		{																	 
			get{ return this.band; }		  	
		} // Band		  

		internal int CardCaptionHeight								  
		{
			get{return this.Band.CardCaptionHeight;}
		}

		internal int CardHeight
		{
            get { return this.Band.CardHeight; }
		}


		internal int CardSpacing										  
		{																	  
			get{ return this.Band.CardSpacingResolved; }		  	
		} 

		internal int CardWidth
		{
			get
			{
				if ( !this.AutoFit )
					return this.Band.CardWidthResolved;

				int width = this.WidthAvailableForCards;

				// -1 because the number of card "gaps" is 1 less than the
				// number of cards.
				width -= (this.TotalColsInCardArea - 1) * this.Band.CardSpacingHorizontal;

				// With AutoFit, the width is shared evenly after removing the gaps between cards.
				// For example, 500 wide, 3 columns and spacing 10 gives (500 - 20) / 3 = 160.
				return width / this.TotalColsInCardArea;
			}
		}

		internal UltraGridRow FirstVisibleRow
		{
			get
			{
				// The cached row is used only while it is still visible. A row that is filtered or
				// collapsed has VisibleIndex -1.
				if (this.firstVisibleRow != null && this.firstVisibleRow.VisibleIndex > -1)
					return this.firstVisibleRow;

				// FirstVisibleRowIndex resets firstVisibleRow as a side effect, so this read must
				// come before returning the field.
				int index = this.FirstVisibleRowIndex;

				if ( index < 0 )
					return null;

				return this.firstVisibleRow;
			}
		}

		/// <summary>
		/// Zero based index
		/// </summary>
		internal int FirstVisibleRowIndex	
		{
			get
			{
				if (this.firstVisibleRow != null && this.firstVisibleRow.VisibleIndex > -1)
					return this.firstVisibleRow.VisibleIndex;

				UltraGridRow row = null;

				if (this.firstVisibleRow == null)
					row = this.Rows.GetFirstVisibleRow();
				else if (this.firstVisibleRow.Index < 0)
					row = this.Rows.GetFirstVisibleRow();
				else if ( this.CanFitAllVisibleRows() )
					row = this.Rows.GetFirstVisibleRow();
				else
				{
					// A row that is no longer visible is replaced by a neighbour, the next one if
					// possible, otherwise the previous, otherwise the first. This keeps the scroll
					// position close to where it was.
					row = this.Rows.GetRowAtVisibleIndexOffset(this.firstVisibleRow, 1);
					if (row == null)
					{
						row = this.Rows.GetRowAtVisibleIndexOffset(this.firstVisibleRow, -1);

						if (row == null)
							row = this.Rows.GetFirstVisibleRow();
					}						
				}

				if (row == null)
					return -1;

				// set the local firstVisibleRow here as well as the first visible card in
				// the rows collection so both stay in sync.
				this.firstVisibleRow = row;
				this.Rows.FirstVisibleCard = row;

				return row.VisibleIndex;
			}
		}

		internal bool FixedHeight													  
		{
			get
			{				
				if ( CardStyle.VariableHeight != this.Band.CardSettings.StyleResolved )
					return CardStyle.Compressed != this.Band.CardSettings.StyleResolved;
				else
					return false;
			}
		}
		
		internal UltraGrid Grid										 
		{
			get{ return (UltraGrid)this.Control; }
		}

		internal int HeightAvailableForCards								 
		{																	 
			get{ return this.Band.GetHeightAvailableForCards( this.Rect.Height ); }	
		} // HeightAvailableForCards


		internal int LabelWidth																  
		{
			get{return this.Band.CardLabelWidthResolved;}
		}
		
		internal bool MergedLabels																  
		{
			get{return CardStyle.MergedLabels == this.Band.CardSettings.StyleResolved;}
		}

		// Scrollbars accessibility object.
		//
		internal AccessibleObject ScrollbarAccessibilityObject
		{
			get
			{
				if (this.scrollbarAccessibilityObject == null)
				{
					// The accessible parent is the grid for root rows, otherwise the owning parent
					// row.
					if (this.Rows.ParentRow == null)
						this.scrollbarAccessibilityObject = this.HScrollBarInfo.CreateAccessibilityInstance (this.band.Layout.Grid.AccessibilityObject);
					else
						this.scrollbarAccessibilityObject = this.HScrollBarInfo.CreateAccessibilityInstance (this.Rows.ParentRow.AccessibilityObject);
				}
				return this.scrollbarAccessibilityObject;
			}
		}

				
		internal ScrollBarInfo HScrollBarInfo
		{
			get
			{
				if (this.hScrollBarInfo == null)
				{
					this.hScrollBarInfo = new ScrollBarInfo( this.Grid, 
						Orientation.Horizontal, this.Grid.DisplayLayout.Appearances);

					this.hScrollBarInfo.Scroll += this.ScrollHandler;
					this.hScrollBarInfo.ValueChanged += this.ScrollValueChangedHandler;

					// Handlers are hooked once when the bar is created lazily and removed again in
					// OnDispose.
					this.hScrollBarInfo.PriorityScrolling = this.Grid.DisplayLayout.PriorityScrolling;
				}
				
				return this.hScrollBarInfo;
			}
		}

		/// <summary>
		/// Note: this function will work only when we want to maintain the scroll position after a 
		/// rows collection is invalidated and then re-initialized. After a rows collection is rebound,
		/// this method must be called to save the currently position of the scroll bar so that it
		/// be restored once the new rows collection is created.
		/// </summary>
		internal void MaintainScrollPositionHelper( )
		{
			// Only a live horizontal bar can supply a position. A value of -1 means nothing to
			// restore.
			if ( null != this.hScrollBarInfo && !this.hScrollBarInfo.Disposed )
				this.scrollBarPositionToMaintain = this.hScrollBarInfo.Value;
		}
	
		internal ScrollBarInfo VScrollBarInfo
		{
			get
			{
				if (this.vScrollBarInfo == null)
				{	
					this.vScrollBarInfo = new ScrollBarInfo( this.Grid, Orientation.Vertical, this.Grid.DisplayLayout.Appearances );
					this.vScrollBarInfo.Scroll += this.ScrollHandler;
					this.vScrollBarInfo.ValueChanged += this.ScrollValueChangedHandler;
				}
				
				return this.vScrollBarInfo;
			}
		}


		/// <summary>
		/// Total cols calculated for this band which actually fit into the card area. 
		/// This can be less than the cols created by the widths of the cards
		/// </summary>
		internal int TotalColsInCardArea
		{
			get 
			{
				Rectangle cardAreaRect = this.RectInsideBorders;

				// IF this is not a single row area
				//
				if (this.TotalRowsInCardArea > 1)
					return this.GetTotalColsInCardArea( cardAreaRect.Width );

				// get the max height necessary - include space for the vert scrollbar if needed, and
				// see if we return 1, 2 or the value calculated by GetTotalColsInCardArea
				int heightNecessary = 0;
				int height = cardAreaRect.Height - this.Band.CardAreaHorizontalScrollbarHeightResolved;

				// if the width fits calculation we do with a scrollbar is equal to
				// the width if we don't display a scrollbar, then return it since
				// if the width and thus the number of cards in a "column" is the
				// same anyway, we know it will definitely fit in the row
				//
				int numColsWithoutVScroll = this.GetTotalColsInCardArea( cardAreaRect.Width );
				int numColsWithVScroll = this.GetTotalColsInCardArea( cardAreaRect.Width - this.VerticalScrollBarWidth );

				// If reserving the scroll bar width does not change the column count, the answer
				// is the same either way and no height check is needed.
				if ( numColsWithVScroll == numColsWithoutVScroll )
					return numColsWithVScroll;

                // Variable and compressed cards need the tallest card in the range that would be
                // visible to decide whether the bar, and therefore its width, is needed.
                if (this.VariableHeight || Compressed)
                {
                    int visibleCards = this.GetTotalVisibleCards(numColsWithoutVScroll);
                    int firstIndex = this.FirstVisibleRowIndex;

                    // The max height can only occur on one of the visible cards, so find the
                    // max height of all the cards in the visible cards range.
                    // 
                    for (int i = firstIndex; i < firstIndex + visibleCards; i++)
                    {
                        // This assumes every index in the visible range maps to a row.
                        UltraGridRow row = this.Rows.GetRowAtVisibleIndex(i);
                        heightNecessary = Math.Max(heightNecessary, row.CardHeight);
                    }

                    heightNecessary += this.band.CardAreaMarginsResolved;

                    if (heightNecessary > height)
                        return numColsWithVScroll;
                }
                else
                {
                    heightNecessary = this.band.CardHeight;

                    heightNecessary += this.band.CardAreaMarginsResolved;

                    if (heightNecessary > height)
                        return numColsWithVScroll;
                }

				return numColsWithoutVScroll;
			}
		}
		
		private int GetTotalColsInCardArea(int cardAreaWidth)
		{
			if (this.FixedHeight)
			{
				// The number of required columns is based on the number of visible rows and the number of rows to be shown
				int requiredColumns = this.Rows.VisibleRowCount / this.TotalRowsInCardArea;

				if ( this.Rows.VisibleRowCount % this.TotalRowsInCardArea != 0 )
					requiredColumns ++;

				// Get the maximum number of columns we can fit into the shown area.
				int possibleColumns = this.Band.GetTotalColsInCardArea( cardAreaWidth );
                
				// Return the minimum of the required and possible columns, since
				// that is all of the columns actually required.
				return Math.Min( possibleColumns, requiredColumns );
			}
			else
				return this.GetTotalColumnsNeededWithAdjustment( this.FirstVisibleRow , this.Band.GetTotalColsInCardArea( cardAreaWidth ) );
		}


		/// <summary>
		/// Total rows calculated for this band which actually fit into the card area. 
		/// This can be less than the calculated rows by the associated cards heights
		/// </summary>
		internal int TotalRowsInCardArea									
		{
			get
			{
				return this.Rows.GetTotalActualRowsInCardArea( this.Rect.Height );								
			}			
		}

		/// <summary>
		/// calculated for this band and the available width in the card area. 
		/// </summary>
		internal int TotalVisibleCards			
		{
			get { return this.GetTotalVisibleCards( this.TotalColsInCardArea ); }
		}

		private int GetTotalVisibleCards( int totalColsInCardArea )
		{
			if ( this.FixedHeight )
			{
				int numNecessaryToFillAllDisplayableRows = this.TotalRowsInCardArea * totalColsInCardArea;				
			
				// We need to account for how many cards we actually have to display
				// and don't just use the avail. space to determine how many we can
				// display.
				return Math.Min( this.Rows.VisibleRowCount - this.FirstVisibleRowIndex, numNecessaryToFillAllDisplayableRows );
			}

			return this.NumberOfVariableHeightCardsDisplayableInColumns( totalColsInCardArea );
		}


		internal bool VariableHeight																  
		{
			get{return CardStyle.VariableHeight == this.Band.CardSettings.StyleResolved;}
		}

		internal bool Compressed																  
		{
			get{return CardStyle.Compressed == this.Band.CardSettings.StyleResolved ;}
		}

		internal int WidthAvailableForCards									
		{																	
			get
			{
				Rectangle rectInsideBorders = RectInsideBorders;

				int totalHeightNecessaryForCards = rectInsideBorders.Height - this.Band.CardAreaHorizontalScrollbarHeightResolved;
				int availableWidth = rectInsideBorders.Width;
				
				if ( NeedsVerticalScrollbar( totalHeightNecessaryForCards ) )
					availableWidth -= this.VerticalScrollBarWidth;

				return this.Band.GetWidthAvailableForCards( availableWidth );
			}
		} // WidthAvailableForCards

		 
		internal int CardAreaScrollRegionVerticalOffset									
		{
			get
			{
				// No vertical bar means no offset. Reading the property through VScrollBarInfo
				// would create one.
				if( null == this.vScrollBarInfo )
					return 0;

				return this.VScrollBarInfo.Value;
			}
			set
			{
				// Values outside the bar's range are ignored and do not raise an exception.
				if( value >= this.VScrollBarInfo.Minimum && 
					value <= this.VScrollBarInfo.Maximum )
				{
					this.VScrollBarInfo.Value = value;

					// The parent is dirtied so the card region is repositioned at the new offset.
					if ( this.Parent != null )
						this.Parent.DirtyChildElements(true);
				}
					
			}
		} // CardAreaScrollRegionVerticalOffset
		
		internal bool HasVerticalScrollbar												  
		{
			get { return this.hasVerticalScrollbar; }
		}
		
		private bool IsPrinting																  
		{
			get
			{
				// No need to actually grab the Grid, we can check the layout
				// since the band cannot exist without the layout.
				//
				UltraGridBand band = Band;
				if ( null == band )
					return false;

				UltraGridLayout layout = band.Layout;
				if ( null == layout )
					return false;

				return layout.IsPrintLayout;
			}
		}


		internal int VerticalScrollBarWidth
		{
			get
			{
				UltraGridLayout gridLayout = (null != this.band ) ? this.band.Layout : null;

				if (null == gridLayout)
					return ScaledSystemInformation.GetVerticalScrollBarWidth( this.Control );

				return gridLayout.VerticalScrollBarWidthResolved;
			}
		}

		internal int HorizontalScrollBarHeight
		{
			get
			{
				UltraGridLayout gridLayout = (null != this.band ) ? this.band.Layout : null;

				if (null == gridLayout)
					return ScaledSystemInformation.GetHorizontalScrollBarHeight( null );

				return gridLayout.HorizontalScrollBarHeightResolved;
			}
		}

		#region CalculateRequiredCardAreaWidth

		internal int CalculateRequiredCardAreaWidth( int availableWidth )
		{
			if ( this.AutoFit )
				return availableWidth;

			// This is the number of whole card widths that fit after removing the merged label
			// area and both margins. It is capped by MaxCardAreaCols when that is positive.
			int totalColumnsThatFit = ( availableWidth - this.Band.CardMergedLabelAreaWidth
				- 2 * this.Band.CardAreaMarginsResolved ) / this.Band.CardWidthResolved;

			UltraGridBand bandLocal = this.Band;

			int maxCardAreaColsResolved = bandLocal.CardSettings.MaxCardAreaCols;
			if ( maxCardAreaColsResolved > 0 )
				totalColumnsThatFit = Math.Min( maxCardAreaColsResolved, totalColumnsThatFit );

			int totalColumnsRequired = this.GetTotalColumnsNeededWithAdjustment( this.FirstVisibleRow, totalColumnsThatFit );

			// At least one column is always laid out, even when not even one card width fits.
			totalColumnsRequired = Math.Max( totalColumnsRequired, 1 );

			int requiredCardAreaWidth = bandLocal.CalculateRequiredCardAreaWidth( totalColumnsRequired );

			// Columns are dropped until the width fits or only one column remains. A single column
			// may still exceed availableWidth.
			for ( ; requiredCardAreaWidth > availableWidth && totalColumnsRequired > 1; 
				requiredCardAreaWidth = bandLocal.CalculateRequiredCardAreaWidth( --totalColumnsRequired ) )
			{			
			}
 
			Rectangle rectInsideBorders = this.RectInsideBorders;
			int totalHeightNecessaryForCards = rectInsideBorders.Height - this.Band.CardAreaHorizontalScrollbarHeightResolved;
			// Room for the vertical bar is added, because it overlays the card area's right edge.
			if ( this.NeedsVerticalScrollbar( totalHeightNecessaryForCards ) )
				requiredCardAreaWidth += this.VerticalScrollBarWidth;

			return requiredCardAreaWidth;
		}
		#endregion // CalculateRequiredCardAreaWidth

		#region DoesDragNeedScrollHorizontal
		internal bool DoesDragNeedScrollHorizontal( Point mouseLoc, ref int timerInterval )
		{
			bool needToScrollHorizontally;
			bool needToScrollVertically;

			this.DoesDragNeedScroll( mouseLoc, ref timerInterval, 
				out needToScrollHorizontally, out needToScrollVertically );

			return needToScrollHorizontally;
		}
		#endregion // DoesDragNeedScrollHorizontal

		#region DoesDragNeedScrollVertical
		internal bool DoesDragNeedScrollVertical( Point mouseLoc, ref int timerInterval )
		{
			bool needToScrollHorizontally;
			bool needToScrollVertically;

			this.DoesDragNeedScroll( mouseLoc, ref timerInterval, 
				out needToScrollHorizontally, out needToScrollVertically );

			return needToScrollVertically;
		}
		#endregion DoesDragNeedScrollVertical

		#region ScrollCardVertically
		internal void ScrollCardVertically( Point mouseLoc )
		{
			if( !this.HasVerticalScrollbar || null == this.VScrollBarInfo )
				return;

			Rectangle rectInsideBorders = this.RectInsideBorders;
			ScrollBarInfo scrollBarInfo = this.VScrollBarInfo;
			int min = scrollBarInfo.Minimum;

			int max = scrollBarInfo.Maximum;

			// The largest offset reachable is Maximum - (LargeChange - 1). For example, Maximum 95
			// and LargeChange 35 gives 61.
			if( 0 < scrollBarInfo.LargeChange )				
				max -= ( scrollBarInfo.LargeChange - 1 );
			
			if ( min >= max )
				return;

			int scrollRate = 0;
			if ( mouseLoc.Y < rectInsideBorders.Y )
			{
				// While dragging outside the area, the vertical offset moves 10 pixels per call
				// toward the mouse. Inside the area the rate is 0, so the offset stays put.
				scrollRate = -10;
			}
			else if ( mouseLoc.Y > rectInsideBorders.Bottom )
				scrollRate = 10;
			
			int newOffset = Math.Min ( max,
				Math.Max( min, this.CardAreaScrollRegionVerticalOffset + scrollRate ) );

			this.CardAreaScrollRegionVerticalOffset = newOffset;

		}
		#endregion ScrollCardVertically
 
		#region DoesDragNeedScroll
		private void DoesDragNeedScroll( Point mouseLoc, ref int timerInterval,
			out bool needsToScrollHorizontally, out bool needsToScrollVertically )
		{
			needsToScrollHorizontally = false;
			needsToScrollVertically	  = false;

			Rectangle rect = this.RectInsideBorders;
			UltraGridBand band = this.Band;

			UltraGridBase grid = band.Layout.Grid;
			if ( null != grid && !grid.ShouldScrollGridOnDragMoveHelper( mouseLoc ) )
			{
				return;
			}


			// The merged label strip on the left is not a drop target for cards, so it is treated
			// as outside the area and can trigger scrolling.
			int cardMergeLabelAreaWidth = band.CardMergedLabelAreaWidth;
			if ( cardMergeLabelAreaWidth > 0 )
			{
				rect.Width -= cardMergeLabelAreaWidth;
				rect.X += cardMergeLabelAreaWidth;
			}

			if ( rect.Contains ( mouseLoc ) )
				return;

			// get the distance to the left and right
			//
			int xDist = 0;
			int yDist = 0;
			if ( mouseLoc.X < rect.Left )
				xDist = rect.Left - mouseLoc.X;
			else if ( rect.Right < mouseLoc.X )
				xDist = mouseLoc.X - rect.Right;

			if ( mouseLoc.Y < rect.Top )
				yDist = rect.Top - mouseLoc.Y;
			else if ( rect.Bottom < mouseLoc.Y )
				yDist = mouseLoc.Y - rect.Bottom;

			// The larger of the two distances sets the speed. A farther mouse gives a shorter
			// interval and faster scrolling.
			int closestDist = Math.Max ( xDist, yDist );

			// get the timer interval to use to move to the next row
			// the further the mouse, the faster the move should be
			//
			if ( closestDist > 100 )			
				timerInterval = 40;			
			else if ( closestDist > 80 )			
				timerInterval = 65;			
			else if ( closestDist > 60 )			
				timerInterval = 80;			
			else if ( closestDist > 50 )			
				timerInterval = 100;			
			else if ( closestDist > 40 )			
				timerInterval = 150;			
			else if ( closestDist > 20 )			
				timerInterval = 200;			
			else if ( closestDist > 10 )			
				timerInterval = 300;			
			else if ( closestDist > 6 )			
				timerInterval = 400;			
			else			
				timerInterval = 500;	

			needsToScrollHorizontally = xDist > 0;
			needsToScrollVertically	  = yDist > 0;
		}
		#endregion DoesDragNeedScroll			 
		
		#region GetColumnRelativeToColumn
		internal UltraGridRow GetColumnRelativeToColumn( UltraGridRow firstRowInReferenceColumn, 
															 int columnsToOffset )
		{
			// Only rows of this card area's collection can be offset. Rows from other collections
			// yield null.
			if ( firstRowInReferenceColumn.ParentCollection != this.Rows )
				return null;

			if ( 0 == columnsToOffset )
				return firstRowInReferenceColumn;

			if (this.FixedHeight)
			{
				int offset = this.TotalRowsInCardArea;

				// With fixed height, a column is exactly TotalRowsInCardArea cards, so moving by
				// columns is a plain index offset. An offset off either end clamps to the first or
				// last visible row.
				UltraGridRow newFirstRow = this.Rows.GetRowAtVisibleIndexOffset( firstRowInReferenceColumn, columnsToOffset * offset );

				// If we were unable to get a new first row through
				// the offset, we need to set the first row to the
				// first visible row or last visible row depending on
				// the direction of the scroll.
				//
				if ( null == newFirstRow )
				{
					if ( (columnsToOffset * offset) < 0 )
						newFirstRow = this.Rows.GetFirstVisibleRow();
					else 
						newFirstRow = this.Rows.GetLastVisibleRow();
				}

				return newFirstRow;
			}
			else
			{
				bool isGoingForward = ( columnsToOffset > 0 );

				UltraGridRow topRow = null;

				if ( isGoingForward )
					topRow = firstRowInReferenceColumn;
				else
					topRow = this.Rows.GetRowAtVisibleIndexOffset( firstRowInReferenceColumn, -1 );

				int absColumnsToScroll = Math.Abs ( columnsToOffset );
				UltraGridRow newFirstRow = null;

				for ( ; absColumnsToScroll > 0 && null != topRow; absColumnsToScroll-- )
				{				
					UltraGridRow bottomRow = null;
                    bool firstRowInCardArea = true;
                    
					int availableHeight = this.HeightAvailableForCards;
                    bool isFirstCardInRow = true;
					while ( firstRowInCardArea && null != topRow )
					{
						// Break out if there is no room for the card unless it
						// is the first card in the column.
                        if (topRow.CardHeight > availableHeight && !isFirstCardInRow)
                        {
                            firstRowInCardArea = false;
							break;
						}
                        isFirstCardInRow = false;
						availableHeight -= ( topRow.CardHeight + this.Band.CardSpacingVertical );
						if ( availableHeight < 1 )
							firstRowInCardArea = false;

						if ( !isGoingForward )
							bottomRow = topRow;

						topRow = this.Rows.GetRowAtVisibleIndexOffset( topRow, isGoingForward ? 1 : -1 );
					}

					if ( null != bottomRow )
						newFirstRow = bottomRow;
				}

				// When scrolling forward, return the row that starts the next column.
				//
				if ( isGoingForward && null != topRow )
					return topRow;

				return newFirstRow;
			}
		}
		#endregion // GetColumnRelativeToColumn

		#region GetFirstCardInColumnContainingRow
		internal UltraGridRow GetFirstCardInColumnContainingRow( UltraGridRow targetRow )
		{
			if ( targetRow.ParentCollection != this.Rows )
				return null;
			
			if (this.FixedHeight)
			{
				// With fixed height, columns start at multiples of the rows per column. For
				// example, index 7 with 3 rows per column is offset 1, so the column starts at
				// index 6.
				int offset = targetRow.VisibleIndex % this.TotalRowsInCardArea;
				return this.Rows.GetRowAtVisibleIndexOffset( targetRow, -1 * offset );
			}
			else
			{
				// Columns are measured from the current first visible card, forward or backward
				// depending on which side the target lies.
				bool isGoingForward = targetRow.Index >= this.firstVisibleRow.Index;
				UltraGridRow startRow = null;

				if (isGoingForward)
					startRow = this.firstVisibleRow;
				else
				{
					startRow = this.Rows.GetRowAtVisibleIndexOffset(this.firstVisibleRow, -1);
					if (null == startRow)
						return null;
				}

				if (null == startRow)
					return null;

				UltraGridRow bottomRow = startRow;

				// Adjust for first column - which might not have as many rows as the column
				// we are checking
				//
				bool foundLastPotentialFirstRow=false;
				while ( bottomRow != null && false == foundLastPotentialFirstRow )
				{
					UltraGridRow topRow = null;

					// Keep adding rows until we no longer have room for any more
					// including at least 1 more row in case of a no fit
					//
					bool firstRowInCardArea = true;

					int availableHeight = this.HeightAvailableForCards;
                    bool firstRowInColumn = true;
					while ( firstRowInCardArea && null != bottomRow )
					{
						// Break out if there is no room for the card unless it
						// is the first card in the column.
                        if (bottomRow.CardHeight > availableHeight && ! firstRowInColumn)
						{
							firstRowInCardArea = false;
							break;
						}
                        firstRowInColumn = false;
						availableHeight -= ( bottomRow.CardHeight + this.Band.CardSpacingVertical );
						if ( availableHeight < 1 )
							firstRowInCardArea = false;

						if ( isGoingForward )
						{
							if ( null == topRow )
								topRow = bottomRow;
						}
						else
							topRow = bottomRow;

						// if we got our targetRow while going forward, then break out
						// of the loop
						if ( bottomRow == targetRow )
						{
							foundLastPotentialFirstRow = true;
							if ( isGoingForward )
								break;
						}

						bottomRow = this.Rows.GetRowAtVisibleIndexOffset( bottomRow, isGoingForward ? 1 : -1 );
					}

					if ( foundLastPotentialFirstRow )
						return topRow;
				}
			}

			return null;			
		}
		#endregion // GetFirstCardInColumnContainingRow

		#region GetItemNearestPoint

		internal ISelectableItem GetItemNearestPoint( Point point, ISelectableItem lastItem )
		{
			CardAreaScrollRegionUIElement cardAreaScrollRegionUIElement =
				this.GetDescendant(typeof(CardAreaScrollRegionUIElement)) as CardAreaScrollRegionUIElement;

			if ( null != cardAreaScrollRegionUIElement )
				return cardAreaScrollRegionUIElement.GetItemNearestPoint( point, lastItem );

			return null;
		}

		#endregion // GetItemNearestPoint

		#region GetLastCardInColumnContainingRow
		internal UltraGridRow GetLastCardInColumnContainingRow( UltraGridRow targetRow )
		{
			if ( targetRow.ParentCollection != this.Rows )
				return null;

			UltraGridRow firstCardInRow = this.GetFirstCardInColumnContainingRow( targetRow );

			if (this.FixedHeight)
			{
				// A last column that is not full ends at the last visible row.
				if ( (  firstCardInRow.VisibleIndex + this.TotalRowsInCardArea > this.Rows.VisibleRowCount ) )
					return this.Rows.GetLastVisibleRow();

				return this.Rows.GetRowAtVisibleIndexOffset( firstCardInRow, this.TotalRowsInCardArea - 1 );
			}
			
			UltraGridRow crawlBottomRow = firstCardInRow;
			UltraGridRow lastCardInRow = null;

			bool foundRowToShowFullHeight = true;

			int currSpace = this.HeightAvailableForCards;

			// Keep adding rows until we no longer have room for any more
			//
            int numberRowsInColumn = 0;
			while ( foundRowToShowFullHeight && null != crawlBottomRow )
			{
                // Break out of the loop only if the row's height is too high and we've
                // already added a row to the column
                if ( crawlBottomRow.CardHeight > currSpace && numberRowsInColumn >= 1 )
				{
					foundRowToShowFullHeight = false;
					break;
				}

				numberRowsInColumn++;
				currSpace -= ( crawlBottomRow.CardHeight + this.Band.CardSpacingVertical );
				if ( currSpace < 1 )
					foundRowToShowFullHeight = false;

				lastCardInRow = crawlBottomRow;
				crawlBottomRow = this.Rows.GetRowAtVisibleIndexOffset( crawlBottomRow, 1 );
			}

			return lastCardInRow;
			
		}

		#endregion // GetLastCardInColumnContainingRow

		#region GetRelatedVisibleCard

		internal UltraGridRow GetRelatedVisibleCard( UltraGridRow row, NavigateType navType, bool includeNonActivateable )
		{
			switch ( navType )
			{
				case NavigateType.First:
					return this.Rows.GetFirstVisibleRow( );

				case NavigateType.Last:
					return this.Rows.GetLastVisibleRow( );
				
				case NavigateType.Next:
					return this.Rows.GetRowAtVisibleIndexOffset( row, 1 );

				case NavigateType.Prev:
					return this.Rows.GetRowAtVisibleIndexOffset( row, -1 );

				case NavigateType.Above:
                    // Moving up from the top card of a column does not wrap into the previous
                    // column.
                    if (this.GetFirstCardInColumnContainingRow(row) == row)
						return null;
					return this.Rows.GetRowAtVisibleIndexOffset( row, -1 );

				case NavigateType.Below:
					// Moving down from the bottom card of a column does not wrap into the next
					// column.
					if ( this.GetLastCardInColumnContainingRow( row ) == row )
						return null;
					return this.Rows.GetRowAtVisibleIndexOffset( row, 1 );

				case NavigateType.Topmost:
					return this.GetFirstCardInColumnContainingRow( row );
					
				case NavigateType.Bottommost:
					return this.GetLastCardInColumnContainingRow( row );


				default:
					return null;

			}
		}

		#endregion // GetRelatedVisibleCard

		#region GetTotalColumnsNeeded
		internal int GetTotalColumnsNeeded( UltraGridRow	firstVisibleRow, int maxAvailableColumns )
		{
			if ( this.FixedHeight )
			{
				int numColumnsNeeded = maxAvailableColumns;

				// Adjust for the case where the last column doesn't have enough
				// rows to fill the card area.
				// 
				while ( ( numColumnsNeeded * this.TotalRowsInCardArea ) > 
					( this.Rows.VisibleRowCount + this.TotalRowsInCardArea - 1 ) )
				{
					numColumnsNeeded --;
				}
				
				return numColumnsNeeded;
			}

			int remainingUnusedColumns = maxAvailableColumns;

			UltraGridRow topRow = firstVisibleRow;

			// Each pass fills one column from the top row down. The column count used is the
			// number of passes completed before rows ran out.
			for ( ; remainingUnusedColumns > 0 && null != topRow; remainingUnusedColumns-- )
			{
				bool firstRowInCardArea = true;
                bool firstRowInColumn = true;
				int availableHeight = this.HeightAvailableForCards;
				while ( firstRowInCardArea && null != topRow )
				{
					// Break out if there is no room for the card unless it
					// is the first card in the column.
                    if (topRow.CardHeight > availableHeight && !firstRowInColumn)
					{
						firstRowInCardArea = false;
						break;
					}
                    firstRowInColumn = false;
                    availableHeight -= (topRow.CardHeight + this.Band.CardSpacingVertical);
					// Spacing is charged after every card, so the column closes once less than one
					// pixel remains.
					if ( availableHeight < 1 )
						firstRowInCardArea = false;

					topRow = this.Rows.GetRowAtVisibleIndexOffset( topRow, 1 );
				}
			}

			return maxAvailableColumns - remainingUnusedColumns;
		}
		#endregion // GetTotalColumnsNeeded

		#region GetTotalColumnsNeededWithAdjustments

		/// <summary>
		/// This walks the first visible row backwards while the cards still fit in the available
		/// columns. Trailing empty space is thereby filled with earlier cards, and the first
		/// visible row is moved to match. The firstVisibleRow argument is not used; the search
		/// always starts from FirstVisibleRow.
		/// </summary>
		internal int GetTotalColumnsNeededWithAdjustment( UltraGridRow firstVisibleRow, int maxAvailableColumns )
		{
			int columnsNeeded = 0;

			UltraGridRow currentTopRow = this.FirstVisibleRow;
			UltraGridRow adjustedTopRow = this.FirstVisibleRow;

			// if there is a little more room between columns, move the
			// row back additional amount to fit. keep repeating until
			// we can no longer fit
			//
			while ( null != currentTopRow && 0 <= currentTopRow.VisibleIndex &&
				columnsNeeded <= maxAvailableColumns )
			{
				// One extra column is allowed so that overflow can be detected. If the cards from
				// this top row need more than maxAvailableColumns, the previous candidate is the
				// last one that fits.
				columnsNeeded = this.GetTotalColumnsNeeded( currentTopRow, maxAvailableColumns + 1 );

				if ( columnsNeeded <= maxAvailableColumns )
				{
					adjustedTopRow = currentTopRow;

					// Fixed-height cards step back a whole column of rows at a time. Variable
					// cards step back one card.
					int index = this.FixedHeight ? 
						( -1 * this.TotalRowsInCardArea ) : -1;

					// adjust the top row now
					UltraGridRow attemptedAdjustment = 
						this.Rows.GetRowAtVisibleIndexOffset( currentTopRow, index );

					// The offset call returns the same row when it cannot move further back, which
					// ends the search at the first row.
					if ( attemptedAdjustment == currentTopRow ) // couldn't move back by one, break
						currentTopRow = null;
					else
						currentTopRow = attemptedAdjustment;
				}
			}

			// While printing, the tracked first row is left as it is, so printing does not scroll
			// the on-screen card area.
			if ( !this.IsPrinting && this.firstVisibleRow != adjustedTopRow )
			{
				this.firstVisibleRow = adjustedTopRow;
			}

			// The count from the last probe can be one over the limit, so it is capped.
			return Math.Min( columnsNeeded, maxAvailableColumns );
		}

		#endregion // GetTotalColumnsNeededWithAdjustment
		

		#region CanFitAllVisibleRows
		private bool CanFitAllVisibleRows()										
		{
			return this.CanFitAllVisibleRows(this.Rows);			
		}

		/// <summary>
		/// This is a quick capacity check using the band's column and row counts for the whole
		/// element rectangle.
		/// </summary>
		private bool CanFitAllVisibleRows( RowsCollection rows )
		{
			if ( rows != null )
			{

				UltraGridBand caBand = rows.Band;			
				int totalColsInCardArea = caBand.GetTotalColsInCardArea( this.Rect.Width );
				int totalRowsInCardArea = caBand.GetTotalRowsInCardArea( this.Rect.Height );	

				if ( totalColsInCardArea * totalRowsInCardArea >= rows.VisibleRowCount )
					return true;
			}
			return false;
		}
		#endregion CanFitAllVisibleRows

		#region InitializeRow
		protected internal void InitializeRow( UltraGridRow row )
		{
			// If the primary context was already set to a different rows collection
			// then unhook from it.
			// 
			if ( this.PrimaryContext != null )
			{
				RowsCollection newRowsCollection = null;
				if ( row != null )
					newRowsCollection = row.ParentCollection;

				// If row is null then we can't do anything. Keep the previous primary context.
				// 
				if ( row != null && (RowsCollection)this.PrimaryContext != newRowsCollection )
				{
					((RowsCollection)this.PrimaryContext).SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.PrimaryContext = null;
				}
			}

			// The first card stored in the collection survives rebuilds of this element, so it is
			// the source of the scroll position.
			UltraGridRow currentFirstCard = null != row ? row.ParentCollection.FirstVisibleCard : null;

			// A stored first card that is no longer visible, or a collection that fits entirely,
			// resets to a valid first card.
			if ( ( null != currentFirstCard && currentFirstCard.VisibleIndex < 0 ) ||
				( null != row && this.CanFitAllVisibleRows(row.ParentCollection) ) )
			{
				// The first visible card must be set through the rows collection since
				// this one will be invalidated often for properties changes in the band
				// or layout.
				//
				if ( this.CanFitAllVisibleRows(row.ParentCollection) )
					row.ParentCollection.FirstVisibleCard = row.ParentCollection.GetFirstVisibleRow();

				this.firstVisibleRow = row.ParentCollection.FirstVisibleCard;
			}

			// Hook for monitoring the sub object property changes.
			// 
			if ( null == this.PrimaryContext )
			{
				// The first call must pass a non-null row, since its collection becomes the
				// primary context.
				this.PrimaryContext = row.ParentCollection;
				this.firstVisibleRow = row.ParentCollection.FirstVisibleCard;
				this.band = row.Band;

				row.ParentCollection.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
			// Maintain the new parent collection's first visible card so if the card
			// area gets rebound, it maintains its scroll position.
			//
			else if ( null != row && null != row.ParentCollection )
			{
				this.firstVisibleRow = row.ParentCollection.FirstVisibleCard;
			}

			// The row layout designer always shows the first row.
			if ( this.RowLayoutDesignerElement && null != row && null != row.ParentCollection && row.ParentCollection.Count > 0 )
				this.firstVisibleRow = row.ParentCollection[0];
		}
		#endregion InitializeRow

		#region RefreshFirstVisibleCard
		internal void RefreshFirstVisibleCard( )										
		{
			if ( null == this.Rows )
				return;

			UltraGridRow resultRow = this.Rows.FirstVisibleCard;

			// Children are dirtied only when the first card actually changed.
			if ( resultRow != this.firstVisibleRow )						
			{
				this.firstVisibleRow = resultRow;
				this.DirtyChildElements();
			}
		}
		#endregion RefreshFirstVisibleCard

		#region ResetHorizontalScrollBarMetricsAndValue																	  
		internal void ResetHorizontalScrollBarMetricsAndValue() 
		{
            // We shouldn't be setting up the scrollbars if we are in the row layout designer.
            // 
            if ( this.RowLayoutDesignerElement )
                return;

			this.HScrollBarInfo.ScrollBarLook = this.Band != null ?
				this.Band.Layout.ScrollBarLook : null;			
        
			// Compressed cards have per-card heights, so their range comes from the rows
			// collection. Other styles compute it here.
			if (CardStyle.Compressed == this.Band.CardSettings.StyleResolved)
			{
                // Don't recompute the scroll bar metrics while the scrolling code is executing.
                //
                if ( !this.currentlyScrolling )
                {
					int totalVisibleCards = this.TotalVisibleCards;

					int numVisibleRows = this.Rows.VisibleRowCount;

					int middleRow;
					int cardAreaScrollRange = this.Rows.CalculateCardAreaScrollRange ( 
						this.HeightAvailableForCards,
						this.FirstVisibleRowIndex, 
						out middleRow );
                                                                            
					this.HScrollBarInfo.Minimum = 0;
					this.HScrollBarInfo.SmallChange = 1;

					this.HScrollBarInfo.LargeChange = Math.Max ( 1, this.TotalColsInCardArea );

					// The range is capped at the last row index and is never below Minimum. An
					// empty or single-row collection therefore yields Maximum 0.
					this.HScrollBarInfo.Maximum = Math.Max ( this.HScrollBarInfo.Minimum, Math.Min( cardAreaScrollRange, numVisibleRows - 1 ) );

					bool needsHScrollBar = false;
					bool needsLeftScrollOnly = false;

					int firstVisibleRowIndex = null != this.FirstVisibleRow ? this.FirstVisibleRow.VisibleIndex : -1;
					if ( firstVisibleRowIndex < 0 )
					{
						// With no resolved first row, both flags are set, which disables the bar
						// below.
						needsHScrollBar = needsLeftScrollOnly = true;
					}
					else
					{
						if ( 0 == firstVisibleRowIndex )
							needsLeftScrollOnly = true;

						if ( firstVisibleRowIndex + totalVisibleCards >= numVisibleRows )  
							needsHScrollBar = true;
					}
					// The bar is disabled only when the first card is at the start and the end is
					// already on screen, meaning everything fits.
					if ( needsHScrollBar && needsLeftScrollOnly )
					{
						this.HScrollBarInfo.Enabled = false;
					}
					else
					{
						this.HScrollBarInfo.Enabled = true;
						if ( needsLeftScrollOnly )
						{
							this.HScrollBarInfo.Value = 0;
						}
						else if ( needsHScrollBar ) 
						{
							// Set the value to LargeChange away from Maximum.
							// 
							this.HScrollBarInfo.Value = this.HScrollBarInfo.Maximum - this.HScrollBarInfo.LargeChange + 1;
						}
						else
						{
							// For a scroll position in the middle, the thumb is kept strictly off
							// both ends, between Minimum + 1 and Maximum.
							if ( middleRow <= this.HScrollBarInfo.Minimum )
								middleRow = 1 + this.HScrollBarInfo.Minimum;

							if ( middleRow > this.HScrollBarInfo.Maximum )
								middleRow = this.HScrollBarInfo.Maximum;

							this.HScrollBarInfo.Value = middleRow;
						}
					}
                }
            }
			else
			{
				this.HScrollBarInfo.SmallChange = 1;
				this.HScrollBarInfo.LargeChange = Math.Max ( 1, this.TotalColsInCardArea );
						
				this.HScrollBarInfo.Minimum = 0;

				// If there are no rows or the first visible row hasn't been determined
				// yet then disable the scroll bar.
				//
				if ( this.Rows.VisibleRowCount < 1 || this.FirstVisibleRowIndex < 0 )
				{
					this.HScrollBarInfo.Maximum = 0;
					this.HScrollBarInfo.Value = 0;
					this.HScrollBarInfo.Enabled = false;
					return;
				}

				if (this.FixedHeight)
				{
					// Each scroll position is a whole card column. This is a ceiling division: 10
					// visible rows with 3 rows per column gives (10 + 2) / 3 - 1 = 3, so positions
					// 0 to 3 cover 4 columns.
					this.HScrollBarInfo.Maximum = (this.Rows.VisibleRowCount + this.TotalRowsInCardArea - 1) / this.TotalRowsInCardArea - 1;

					int firstCardIndex = this.FirstVisibleRowIndex;

					// if we are in a state where the card position is offset by row
					// walk back to the nearest "column start" to determine the new 
					// index 
					//
					if ( false == this.IsPrinting )
					{
						// The first card may sit part way into a column, or past the last full
						// page. Step back one column at a time until its column index is no
						// greater than Maximum + 1 - LargeChange, so the last page stays full. The
						// tracked first row is moved along with it.
						for ( ; firstCardIndex > 0 && ( firstCardIndex / this.TotalRowsInCardArea ) > 
							( this.HScrollBarInfo.Maximum + 1 - this.HScrollBarInfo.LargeChange );  )
						{
							firstCardIndex = Math.Max( 0, firstCardIndex - this.TotalRowsInCardArea );
							this.firstVisibleRow = this.Rows.GetRowAtVisibleIndex( firstCardIndex );	
						}
					
					}
                        
					int div = this.TotalRowsInCardArea;
					// The scroll value is a column index, so the first card index is divided by
					// the rows per column. For example, card 7 with 3 rows per column gives value
					// 2.
					this.HScrollBarInfo.Value = firstCardIndex / div;

					if ( firstCardIndex > 0 )
					{
						// A first card past index 0 must never show the thumb at Minimum, because
						// scrolling left would then appear impossible. Value is bumped to 1, and
						// Maximum is raised to at least 2 so that value stays legal.
						if ( this.HScrollBarInfo.Value <= this.HScrollBarInfo.Minimum )
						{
							int newStartPos = 1 + this.HScrollBarInfo.Minimum;
							// when we bump up due to a resize, make sure that we bump the position
							// as well
							this.HScrollBarInfo.Maximum = Math.Max ( 1 + newStartPos, this.HScrollBarInfo.Maximum );
							this.HScrollBarInfo.Value = newStartPos;
						}
						
						this.HScrollBarInfo.Enabled = true;
					}
					// it is possible that all of the columns are displayed, if
					// this is the case, then make sure that we disable since the value has nowhere to go
					//
					else if ( this.HScrollBarInfo.Minimum == this.HScrollBarInfo.Maximum + 1 - this.HScrollBarInfo.LargeChange )
						this.HScrollBarInfo.Enabled = false;
					else
						this.HScrollBarInfo.Enabled = true;
				}
				else
				{
					int numCardsDisplayed = this.TotalVisibleCards;

					if ( 0 == this.FirstVisibleRowIndex && numCardsDisplayed == this.Rows.VisibleRowCount )                
						this.HScrollBarInfo.Enabled = false;
					else
					{
						this.HScrollBarInfo.Enabled = true;                    
						// This is the average number of cards per column on the current page, at
						// least 1. It is used to turn a row count into an approximate column range
						// for variable-height cards.
						int numColumnsPerPage = Math.Max ( 1, this.TotalVisibleCards / this.TotalColsInCardArea );
						// This is a ceiling division of the visible rows by the cards per column,
						// minus 1, so it gives the last column index.
						this.HScrollBarInfo.Maximum = ( this.Rows.VisibleRowCount + numColumnsPerPage - 1) / numColumnsPerPage - 1;


						bool needsFullLastPage = false;
						// When the current page reaches the last row, the thumb is pinned to the
						// end. Otherwise it is derived from the first row index.
						if ( this.FirstVisibleRow.VisibleIndex + this.TotalVisibleCards >= this.Rows.VisibleRowCount )
							needsFullLastPage = true;


						if ( needsFullLastPage )
						{
							// Maximum - LargeChange + 1 is the largest value whose page still fits
							// inside the range. For example, Maximum 9 and LargeChange 3 gives 7.
							this.HScrollBarInfo.Value = this.HScrollBarInfo.Maximum - this.HScrollBarInfo.LargeChange + 1;
						}					
						else
						{
							this.HScrollBarInfo.Value = this.FirstVisibleRowIndex / numColumnsPerPage;
						}

						// This is the same rule as in the fixed-height branch: a scrolled area
						// must never report the thumb at Minimum.
						if ( null != this.FirstVisibleRow && this.FirstVisibleRow.VisibleIndex > 0
							&& this.HScrollBarInfo.Value <= this.HScrollBarInfo.Minimum )
						{
							int newStartPos = 1 + this.HScrollBarInfo.Minimum;
							// when we bump up due to a resize, make sure that we bump the position
							// as well
							this.HScrollBarInfo.Maximum = Math.Max ( 1 + newStartPos, this.HScrollBarInfo.Maximum );
							this.HScrollBarInfo.Value	  = newStartPos;
						}
					}
				}
			}

			// Restore the scroll position that was saved by MaintainScrollPositionHelper.
			// 
			if ( this.scrollBarPositionToMaintain >= 0 && null != this.hScrollBarInfo )
			{
				int scrollBarNewPosition = this.scrollBarPositionToMaintain;
				// The saved position is cleared before the re-entrant call below. The nested
				// ResetHorizontalScrollBarMetricsAndValue therefore does not restore it again and
				// loop.
				this.scrollBarPositionToMaintain = -1;

				// A restore is only attempted when the new range has at least two positions.
				if ( 0 <= this.HScrollBarInfo.Minimum && 0 < this.HScrollBarInfo.Maximum )
				{
					// Make sure the scroller gets reinitialized.
					this.HScrollBarInfo.Value = 0;

					// The saved position is replayed as a thumb drag so that the first visible
					// card moves. The metrics are then recomputed for the new first card.
					this.OnScroll( this.HScrollBarInfo, new ScrollEventArgs( ScrollEventType.ThumbPosition, scrollBarNewPosition ) );
					this.ResetHorizontalScrollBarMetricsAndValue( );
				}
			}
		}
		#endregion ResetHorizontalScrollBarMetricsAndValue

		#region ScrollCardIntoView
		internal void ScrollCardIntoView( UltraGridRow rowToScroll, bool exitEditMode )
		{
			UltraGridRow currFirstVisibleRow = this.firstVisibleRow;
			RowUIElementBase visibleRowElement = null;
			int cardsFullyVisisble = 0;

			if ( rowToScroll.ParentCollection != this.Rows )
				return;

			CardAreaScrollRegionUIElement scrollRegion = 
				this.GetDescendant(typeof(CardAreaScrollRegionUIElement)) as CardAreaScrollRegionUIElement;

			if ( null == scrollRegion )
				return;

			// Every row element is counted until the target is found. The loop returns early if
			// the target is already shown with a non-empty clip rectangle.
			for ( int i = 0; i < scrollRegion.ChildElements.Count; i++ )
			{
				if ( scrollRegion.ChildElements[i] is RowUIElementBase )
				{
					visibleRowElement = scrollRegion.ChildElements[i] as RowUIElementBase;

					// Check to see if the row element is fully visible. We need
					// to first check if the rowElement's row is rowToScroll 
					// before accessing rowElement's ClipRect property. ClipRect
					// can be empty if the rowElement is in the process of being
					// used for a different row.
					//
                    if (visibleRowElement.Row == rowToScroll)
                    {
                        Rectangle clipRect = visibleRowElement.ClipRect;
                        if (!clipRect.IsEmpty)
                            return;
                    }

					cardsFullyVisisble++;
				}
			}

			if ( exitEditMode && null != this.Band.Layout.ActiveCell )
			{
				this.Band.Layout.ExitEditModeHelper( true, true );
			}

			UltraGridRow firstCardInTargetColumn = this.GetFirstCardInColumnContainingRow ( rowToScroll );

			if ( null == firstCardInTargetColumn )
				return;
				
			// When moving forward with more than one card on screen, the target column is placed
			// as the last column rather than the first, so scrolling is minimal.
			if ( cardsFullyVisisble > 1 && currFirstVisibleRow.Index < firstCardInTargetColumn.Index )
			{
				UltraGridRow potentialNewTopCard = this.GetColumnRelativeToColumn( 
					firstCardInTargetColumn,
					-1 * ( this.TotalColsInCardArea - 1 ) );

				if ( null != potentialNewTopCard )
					firstCardInTargetColumn = potentialNewTopCard;
			}			
			
			// The collection's first card is set first. RefreshFirstVisibleCard then copies it and
			// dirties the children only on a change.
			this.Rows.FirstVisibleCard = firstCardInTargetColumn;
			this.RefreshFirstVisibleCard();
		}

		#endregion // ScrollCardIntoView

		#region ScrollCardArea
		internal bool ScrollCardArea ( int columnsToScroll )
		{
			UltraGridRow newFirstRow = this.GetColumnRelativeToColumn ( this.firstVisibleRow, columnsToScroll );
			if ( newFirstRow != null )
			{
				// Both copies of the first card are kept in sync, as in FirstVisibleRowIndex.
				this.Rows.FirstVisibleCard = newFirstRow;
				this.firstVisibleRow = newFirstRow;
				this.DirtyChildElements ( );
				
				return true;
			}
			return false;
		} // ScrollCardArea
		#endregion // ScrollCardArea

		#region NeedsVerticalScrollbar

		private bool NeedsVerticalScrollbar( int cardAreaHeight )
		{
			int temp = 0;
			return this.NeedsVerticalScrollbar( cardAreaHeight, out temp );
		}

		private bool NeedsVerticalScrollbar( int cardAreaHeight, out int heightRequired )
		{
			heightRequired = 0;

			// Only a single row card area can have a vertical scrollbar.
			// 
			int rowCount = this.TotalRowsInCardArea;			
			if ( 1 != rowCount )
				return false;

			// The vertical scrollbar will be dependent on the height of all of the visible cards.
				
			UltraGridBand band = this.Band;

			if ( this.VariableHeight )
			{
				int firstCardIndex	= this.FirstVisibleRowIndex;
				int totalCards		= this.TotalColsInCardArea;

				for ( int i = firstCardIndex; i < firstCardIndex + totalCards; ++i )
				{
					UltraGridRow currentRow = this.Rows.GetRowAtVisibleIndex( i );

					if ( null != currentRow )
						heightRequired = Math.Max( heightRequired, currentRow.CardHeight );
				}

				// Margins are added once to the tallest card in view to get the height the area
				// must show.
				heightRequired += band.CardAreaMarginsResolved;
			}
			else if ( this.Compressed )
			{
				int firstCardIndex	= this.FirstVisibleRowIndex;
				int totalCards		= this.TotalVisibleCards;
				for ( int i = firstCardIndex; i < firstCardIndex + totalCards; i++ )
				{
					UltraGridRow currentRow = this.Rows.GetRowAtVisibleIndex( i );

					if ( null != currentRow )
						heightRequired = Math.Max( heightRequired, currentRow.CardHeight );
				}

				heightRequired += band.CardAreaMarginsResolved;
			}
			else			
				heightRequired = band.CardHeight + band.CardAreaMarginsResolved;

			return heightRequired > cardAreaHeight;
		}

		#endregion // NeedsVerticalScrollbar

		#region ResetVerticalScrollBarMetricsAndValue
		private void ResetVerticalScrollBarMetricsAndValue( int cardAreaHeight, int cardHeight ) 
		{
			// We shouldn't be setting up the scrollbars if we are in the row layout designer.
			// 
			if ( this.RowLayoutDesignerElement )
				return;

			UltraGridBand band = this.Band;

			int totalHeightNecessary = cardHeight + band.CardAreaMarginsResolved;
			
			// If the card plus margins fits the given height, the scroll bar metrics are left
			// untouched.
			if( totalHeightNecessary <= cardAreaHeight )
				return;

			this.VScrollBarInfo.ScrollBarLook = band != null ? 
				band.Layout.ScrollBarLook : null;

			this.VScrollBarInfo.Minimum = 0;
			
			int maxValue = totalHeightNecessary;
			bool isPrinting = IsPrinting;
			// When printing, the full card height is used as the range rather than only the part
			// that overflows.
			if ( false == isPrinting )
				maxValue -= cardAreaHeight;

			// The small step is about a tenth of the overflow, plus one, so it is never zero. For
			// example, a card 250 high in a 200 high area with margins 10 gives maxValue 60, small
			// change 7 and large change 35.
			int smallChange = Math.Max ( 1, maxValue / 10 + 1 );

			this.VScrollBarInfo.LargeChange = Math.Max ( 1, smallChange * 5 );
			this.VScrollBarInfo.SmallChange = smallChange;

			// The value is clamped before Maximum changes so that it never points past the new
			// scrollable overflow after the area grows.
			if ( this.VScrollBarInfo.Value > maxValue )
				this.VScrollBarInfo.Value = maxValue;

			// Maximum is widened by LargeChange because the thumb covers LargeChange units.
			// Without it, the last maxValue pixels of the card could not be reached.
			maxValue += this.VScrollBarInfo.LargeChange;

			this.VScrollBarInfo.Maximum = maxValue;
		}
		#endregion ResetVerticalScrollBarMetricsAndValue

		#region OnMouseWheel
		internal bool OnMouseWheel( MouseEventArgs e )
		{
			// A positive wheel delta, meaning a forward turn, scrolls up or left.
			ScrollBarAction action = e.Delta <= 0 ? ScrollBarAction.SmallIncrement : ScrollBarAction.SmallDecrement;

			Point loc = new Point( e.X, e.Y );

			bool returnValue = false;

			// The horizontal bar takes the wheel only when the mouse is over it. Anywhere else in
			// the area, the vertical bar gets the wheel when it exists.
			if ( null != this.hScrollBarInfo && this.hScrollBarInfo.EnabledResolved && null != this.hScrollbarElement && 
				this.hScrollbarElement.Rect.Contains( loc ) )
			{
				this.HScrollBarInfo.PerformAction( action );
				returnValue = true;
			}
			else if ( null != this.vScrollbarElement && this.Rect.Contains( loc ) )
			{
				this.VScrollBarInfo.PerformAction( action );
				returnValue = true;
			}
				
			return returnValue;
		}
		#endregion OnMouseWheel

		#region InvalidateAfterCardAreaResize

		private void InvalidateAfterCardAreaResize( )
		{
			// Let the row scroll region recreate its visible rows.
			//
			RowColRegionIntersectionUIElement rowColRegionIntersectionUIElement = 
				this.GetAncestor(typeof(RowColRegionIntersectionUIElement)) as RowColRegionIntersectionUIElement;

			if ( null != rowColRegionIntersectionUIElement )
			{
				// Rows in the card area change height when it is resized, so the row scroll region
				// must rebuild its visible rows.
				rowColRegionIntersectionUIElement.RowScrollRegion.SetDestroyVisibleRows( );

				// Also dirty the data area element
				//
				DataAreaUIElement dataAreaUIElement = this.GetAncestor(typeof(DataAreaUIElement)) as DataAreaUIElement;

				if ( null != dataAreaUIElement )
					dataAreaUIElement.DirtyChildElements( );
			}
		}

		#endregion // InvalidateAfterCardAreaResize

		#region NumberOfVariableHeightCardsDisplayableInColumns

		private int NumberOfVariableHeightCardsDisplayableInColumns( int availableColumns )
		{
			int returnValue = 0;

			int remainingUnusedColumns = availableColumns;

			UltraGridRow topRow = this.firstVisibleRow;

			for ( ; remainingUnusedColumns > 0 && null != topRow; remainingUnusedColumns-- )
			{
				bool firstRowInCardArea = true;
				bool firstRowInColumn = true;
				int availableHeight = this.HeightAvailableForCards;
                    
				while ( firstRowInCardArea && null != topRow )
				{
					// Break out if there is no room for the card unless it
					// is the first card in the column.
                    if (topRow.CardHeight > availableHeight && !firstRowInColumn)
					{
						firstRowInCardArea = false;
						break;
					}

					firstRowInColumn = false;
                    
					availableHeight -= ( topRow.CardHeight + this.Band.CardSpacingVertical );
					if ( availableHeight < 1 )
						firstRowInCardArea = false;
                        
					topRow = this.Rows.GetRowAtVisibleIndexOffset( topRow, 1 );
					
					// increment the returnValue
					returnValue++;
				}
			}
			return returnValue;

		}

		#endregion // NumberOfVariableHeightCardsDisplayableInColumns

		#region NotifyCalcManagerHelper

        private void NotifyCalcManagerHelper( bool onlyIfFirstCardChanged )
        {
            // Calls to this method are in the hot path through the card area ui element recreation code,
            // therefore the notification can be limited to the cases where the first visible card has changed.
            // 
            UltraGridBand band = this.Band;
			UltraGridLayout layout = null != band ? band.Layout : null;
			if ( null == layout )
				return;

            // When passed false, this always notifies.
            if ( !onlyIfFirstCardChanged || this.calcManager_lastFirstVisibleRow != this.firstVisibleRow )
            {
                this.calcManager_lastFirstVisibleRow = this.firstVisibleRow;

                ViewStyleBase.OnAfterRowListCreated_ProcessBand( band );
            }			
		}

		#endregion // NotifyCalcManagerHelper

		protected ScrollEventHandler ScrollHandler									
		{
			get
			{
				if (null == this.scrollHandler)
					this.scrollHandler = new ScrollEventHandler( this.OnScroll );

				return this.scrollHandler;
			}
		}

		protected EventHandler ScrollValueChangedHandler
		{
			get
			{
				if ( null == this.scrollValueChangedHandler )
					this.scrollValueChangedHandler = new EventHandler( this.OnScrollValueChanged );

				return this.scrollValueChangedHandler;
			}
		}

		private void OnScrollValueChanged( object sender, EventArgs args )
		{
		}

		private void OnScroll( object sender, ScrollEventArgs args ) 
		{				
			// Edit mode ends before any scroll, so the editor is not left at a card that moves.
			this.Band.Layout.ExitEditModeHelper( true, true );

			if ( sender == this.hScrollBarInfo )
			{
				try
				{
					// EndScroll carries no movement. Every other event moves the first card by the
					// difference between the new and current values, counted in columns.
					if ( args.Type != ScrollEventType.EndScroll )
					{
						// While the scrolling is in progress the firstVisibleRow should be updated.
						UltraGridRow newFirstRow = 
							this.GetColumnRelativeToColumn( 
							this.firstVisibleRow, 
							args.NewValue - this.HScrollBarInfo.Value );

						if ( null != newFirstRow )
						{
							UltraGridRow currFirstRow = this.Rows.FirstVisibleCard;

							this.Rows.FirstVisibleCard = newFirstRow;
                        
							// Track the top card.
							//
							this.firstVisibleRow = newFirstRow;

							// AfterCardsScroll is fired and calc is notified only when the first
							// card really changed.
							if ( currFirstRow != this.Rows.FirstVisibleCard )
							{
								ViewStyleBase.OnAfterRowListCreated_ProcessBand( this.Band );
								UltraGrid grid = this.Rows.Band.Layout.Grid as UltraGrid;
								grid.FireEvent( GridEventIds.AfterCardsScroll, new AfterCardsScrollEventArgs( this.Rows ) );
							}
						}
					}						
				}
				catch
				{
					return;
				}
			}

			this.DirtyChildElements(  );
		}

		
		protected virtual void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			this.DirtyChildElements( );
		}

		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if ( null == this.subObjectPropChangeHandler )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}

	}
}
