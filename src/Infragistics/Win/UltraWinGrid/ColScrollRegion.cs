using System;
using Infragistics.Win.UltraWinScrollBar;
using System.ComponentModel;
using Infragistics.Shared;
using System.Security.Permissions;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Infragistics.Win.UIAutomation;

namespace Infragistics.Win.UltraWinGrid
{

		/// <summary>
		/// A ColScrollRegion is a horizontal division of the column area.
		/// </summary>
	[Serializable()]
	[TypeConverter( typeof( ColScrollRegion.ColScrollRegionTypeConverter))]
	public sealed class ColScrollRegion:ScrollRegionBase, System.Runtime.Serialization.ISerializable
		{
			const int COL_LINE_SCROLL_DELTA = 10;

			internal const int HORIZONTAL_SCROLLBAR_SMALL_CHANGE = 30;

			private VisibleHeadersCollection visibleHeaders;
			private HeaderBase priorHeader;
			private GridItemBase pivotItem;
			private UltraGridCell pivotCell;
			private UltraGridBand lastBand;
			private int overallWidth;
			private int lastBandOrigin;
			private int lastBandExtent;
			private int position;
			private GridItemBase lastPivotItem;
			internal bool fixedToNonFixedAreaBoundaryCrossed;
			private int cachedMaxFixedHeadersRight;
			private bool destroyVisibleHeaders = true;
			private int bandsTotalFixedHeadersExtentVerifiedVersion = -1;

			/// <summary>
			/// Constructor.
			/// </summary>
			[Browsable(false)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			public ColScrollRegion( int extent ) 
			{
				this.Extent = extent;

				this.destroyVisibleHeaders = true;
			}

			internal ColScrollRegion( ColScrollRegionsCollection colScrollRegions ) : base( colScrollRegions ) 
			{
				destroyVisibleHeaders = true;
			}

			/// <summary>
			/// Marks the visible headers to be destroyed next time 
			/// <see cref="RegenerateVisibleHeaders()"/> is invoked.
			/// </summary>
			internal void SetDestroyVisibleHeaders()
			{
				this.SetDestroyVisibleHeaders( true );
			}

			/// <summary>
			/// Sets the destroy of visible headers
			/// </summary>
			/// <param name="destroy">The value to set destroyVisibleHeaders to.</param>
			internal void SetDestroyVisibleHeaders( bool destroy )
			{
				this.SetDestroyVisibleHeaders( destroy, false );
			}

			/// <summary>
			/// Sets the destroy of visible headers and optionally positions the column
			/// scroll region to its beginning.
			/// </summary>
			/// <param name="destroy">The value to set destroyVisibleHeaders to.</param>
			/// <param name="setScrollToBeginning">If true the scroll position will be reset to the beginning.</param>
			internal void SetDestroyVisibleHeaders( bool destroy, bool setScrollToBeginning )
			{
				SetDestroyVisibleHeaders(destroy, setScrollToBeginning, true);
			}

			internal void SetDestroyVisibleHeaders(bool destroy, bool setScrollToBeginning, bool dirtyElement)
			{
				if (dirtyElement && null != this.Layout)
					this.Layout.DirtyGridElement(false);

				this.destroyVisibleHeaders = destroy;

				if ( setScrollToBeginning )
					this.position = 0;
			}
        
			
			#region ISerializable Members

			[SecurityPermissionAttribute(
				SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
			void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			{
				// first, get the contexts value
				PropertyCategories contextValue = ( context.Context is PropertyCategories )
					? (PropertyCategories)context.Context
					: PropertyCategories.All;

				// see if we should be serialized
				if ((contextValue & PropertyCategories.ColScrollRegions) == 0) 
					return;

				this.GetObjectData(info, context);
			}

			private ColScrollRegion(System.Runtime.Serialization.SerializationInfo info,
				System.Runtime.Serialization.StreamingContext context) : base( info, context ) 
			{
			}

        #endregion

		#region CopyState

		internal static void CopyState(ColScrollRegion target,
			ColScrollRegion source)
		{
			target.Width = source.Width;
			target.Origin = source.Origin;
			target.Scrollbar = source.Scrollbar;
			target.SizingMode = source.SizingMode;
			target.Hidden = source.Hidden;
		}

		#endregion //CopyState

		#region Clone

		internal ColScrollRegion Clone()
		{
			// A shallow copy shares every reference. Only the visible headers get their own copy,
			// cloned with the new owner.
			ColScrollRegion clone = (ColScrollRegion)this.MemberwiseClone();
			if (clone == null)
				return null;

			clone.clonedFromRegion = this;

			if (this.VisibleHeaders == null)
				return null;

			clone.visibleHeaders = this.visibleHeaders.Clone(clone);

			clone.extentLastResize = this.extentLastResize;
			clone.overallWidth = this.overallWidth;
			clone.tagValue = this.Tag;

			// Reset cached values.
			//
			this.lastBand = null;
			this.lastBandExtent= 0;
			this.lastBandOrigin = 0;
			this.originCached = false;
		
			this.scrolling = false;
			this.regeneratedDuringScrolling = false;

			CopyState(clone, this);

			return clone;
		}

		#endregion //Clone

		#region IsExclusive

		internal bool IsExclusive
		{
			get
			{
				return HasExclusiveItems;
			}
		}
		#endregion IsExclusive
		
		#region Position

		/// <summary>
		/// Returns/sets the current position of the scroll thumb.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public int Position 
		{
			get
			{
				return this.position;
			}

			set
			{
				if (value != this.position)
				{
					this.position = value;

					// Clones never raise property change notifications. Only the original region's
					// changes go out.
					if (!this.IsClone)
						this.NotifyPropChange(PropertyIds.Position);
				}
			}
		}
		#endregion Position

		internal new ColScrollRegion ClonedFrom
		{
			get
			{
				return (ColScrollRegion)base.ClonedFrom;
			}
		}
		
		#region OverallWidth

		internal int OverallWidth
		{
			get
			{
				return this.overallWidth;
			}
		}
		#endregion OverallWidth

		#region ExclusiveColScrollRegion

		internal ColScrollRegion ExclusiveColScrollRegion
		{
			get
			{
				if (this.IsClone)
				{
					return ClonedFrom.ExclusiveColScrollRegion;
				}
				else
				{
					// Return a ColScrollRegion only if it's an exclusive column region.
					// Otherwise return null.
					// 
					return this.ExclusiveItems.Count > 0 ? this : null;
				}
			}
		}
		#endregion //ExclusiveColScrollRegion

		internal GridItemBase GetPivotItem( )
		{
			return this.pivotItem;
		}

		#region VerticalScrollBarWidth

		internal int VerticalScrollBarWidth
		{
			get
			{
				UltraGridLayout layout = this.Layout;
				if(layout == null)
					return ScaledSystemInformation.GetVerticalScrollBarWidth(null);

				return layout.VerticalScrollBarWidthResolved;
			}
		}
		#endregion VerticalScrollBarWidth

		#region HorizontalScrollBarHeight

		internal int HorizontalScrollBarHeight
		{
			get
			{
				UltraGridLayout layout = this.Layout;
				if(layout == null)
					return ScaledSystemInformation.GetHorizontalScrollBarHeight(null);

				return layout.HorizontalScrollBarHeightResolved;
			}
		}
		#endregion HorizontalScrollBarHeight

		internal void SetPivotItem( GridItemBase gridItem )
		{
			this.pivotItem = gridItem;

			this.lastPivotItem = gridItem;
			this.fixedToNonFixedAreaBoundaryCrossed = false;
		}

		internal override void SetOriginAndExtent( int origin, int extent )
		{
			bool extentChange = this.Extent != extent;

			base.SetOriginAndExtent( origin, extent );

			// Only a change of extent forces the headers to be rebuilt. A move of the origin alone
			// does not.
			if ( extentChange )
			{
				// Since the extent changed, we need to regenerate the visible headers.
				//
				this.destroyVisibleHeaders = true;

				// If autofit columns is true, then dirty the metrics of the cslrs so the
				// width of the column area gets recomputed.
				// 
				UltraGridLayout layout = this.Layout;
				if ( null != layout && layout.AutoFitAllColumns && layout.ColScrollRegionsAllocated )
					layout.ColScrollRegions.DirtyMetrics( );
			}

		}

		#region SetPivotCell
		internal void SetPivotCell( UltraGridCell newPivotCell )
		{
			this.pivotCell = newPivotCell;

			this.lastPivotItem = newPivotCell;
			this.fixedToNonFixedAreaBoundaryCrossed = false;
		}
		#endregion //SetPivotCell

		#region GetPivotCell

		internal UltraGridCell GetPivotCell( )
		{
			return this.pivotCell;
		}
		
		#endregion //GetPivotCell
		
		#region ResetExclusiveWidth

		/// <summary>
		/// Resets the exclusive width and clears the exclusive items
		/// (used for Card view).
		/// </summary>
		public void ResetExclusiveWidth()
		{
			this.priorHeader = null;
			this.overallWidth = 0;

			this.lastBand = null;
			this.lastBandExtent = 0;
			this.lastBandOrigin = 0;
			this.originCached = false;

			this.ExclusiveItems.InternalClear();
			
			if (this.visibleHeaders != null)
				this.visibleHeaders.InternalClear();

			this.destroyVisibleHeaders = true;
		}

		#endregion // ResetExclusiveWidth

		#region IsActiveScrollRegion

		protected override bool IsVerticalScrollbar
		{
			get { return false; }
		}
		
		public override bool IsActiveScrollRegion
		{
			get 
			{
				if ( null != this.Layout )
					return this == this.Layout.ActiveColScrollRegion;

				return false;
			}
		}
		#endregion // IsActiveScrollRegion

		#region VisibleHeaders

		/// <summary>
		/// Returns a collection of visible headers in the column scroll region.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public VisibleHeadersCollection VisibleHeaders 
		{
			get
			{
				if ( this.visibleHeaders == null )
					this.visibleHeaders = new VisibleHeadersCollection( this );

				return this.visibleHeaders;
			}
		}
		#endregion // VisibleHeaders 

		#region OnHeaderPropChange

		internal void OnHeaderPropChange( VisibleHeader visibleHeader, PropChangeInfo propChange )
		{
			bool notifyBase = false;
			bool dirtyOverallwidth = false;
			bool regenerateVisibleHeaders = false;

			if ( propChange.PropId is PropertyIds )
			{
				switch( (PropertyIds)propChange.PropId )
				{
					case PropertyIds.Level:					
					case PropertyIds.Columns:
					case PropertyIds.Width:
					case PropertyIds.Hidden:
						dirtyOverallwidth = true;
						break;
					case PropertyIds.ValueList:
						if (this.Layout.Bands != null)
						{
							// call the extension since the valuelist prop is similar to the
							// font prop and we want to update the band the col belongs to
							//
							this.Layout.Bands.OnBaseFontChanged();
						}
						notifyBase = true;
						break;
												
					case PropertyIds.Header:
						dirtyOverallwidth = true;
						notifyBase = true;
						break;
													
				}
			}

			if ( notifyBase )
			{
				this.Layout.SynchronizedColListsDirty = true;
				this.Layout.GetColScrollRegions( false ).DirtyMetrics( );
			}
			
			if ( dirtyOverallwidth )
			{
				this.Layout.DirtyGridElement();
			}

			if ( regenerateVisibleHeaders )
			{
				this.Invalidate();
			}
		}
		#endregion OnHeaderPropChange

		#region Rect

		/// <summary>
		/// Returns the rectangle of the ColScrollRegion
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public override Rectangle Rect
		{
			get
			{
				Rectangle rect = this.Layout.DataArea;

				rect.Width = this.Extent;
				// The data area is shifted horizontally so that it starts at this region's origin
				// and is Extent wide.
				rect.Offset( this.Origin - rect.Left, 0 );

				return rect;
			}
		}
		#endregion Rect

		#region AdjustExclusiveWidth

		// Adds the header to the exclusive headers collection and updates the exclusive width.
		//
		internal void AdjustExclusiveWidth( HeaderBase header, ViewStyleBase viewStyle )
		{
			int extent = header.Extent;

			// A header is first in its band when it has width and either no header came before it
			// or the prior one belongs to another band. Zero-width headers are never marked first
			// or last.
			header.FirstItem = extent != 0 && ( null == this.priorHeader || header.Band != priorHeader.Band );
			
			viewStyle.AdjustExclusiveMetrics( this, header, priorHeader );

			if ( extent > 0 )
			{
				// Only the newest header of a band keeps LastItem, so the previous same-band
				// header loses it.
				if ( null != this.priorHeader && header.Band == this.priorHeader.Band )
					this.priorHeader.LastItem = false;

				header.LastItem = true;

				this.priorHeader = header;
				this.UpdateExclusiveWidth( header );
			}

			// Adding an exclusive header invalidates the cached band origin and extent used by
			// GetBandExtent.
			this.lastBand = null;
			try
			{
				this.ExclusiveItems.InternalAdd( header );
			}
			catch ( Exception )
			{
			}
		}
		#endregion // AdjustExclusiveWidth

		#region InitializeFrom

		internal void InitializeFrom( ColScrollRegion csr )
		{
			CopyState(this, csr);

			if (csr.ShouldSerializeTag())
				this.tagValue = csr.Tag;
		}
		#endregion //InitializeFrom

		#region UpdateExclusiveWidth

		internal void UpdateExclusiveWidth( HeaderBase header )
		{
			int newWidth = header.Origin + header.Extent;

			// The overall width only grows here. It is cleared by ResetExclusiveWidth.
			this.overallWidth = Math.Max( this.overallWidth, newWidth );
		}
		#endregion UpdateExclusiveWidth

		#region UpdateExclusiveWidthWithCardBand

		internal void UpdateExclusiveWidthWithCardBand( UltraGridBand band )
		{
			if ( null == band || !band.CardView )
				return;

			if ( band.ParentBand == null )
				return;

			int newWidth;

			if ( this.Layout.ViewStyleImpl.HasMultiRowTiers )
			{
				int origin = this.GetBandOrigin( band.ParentBand );
				int extent = this.GetBandExtent( band.ParentBand );

				// Under multi-row tiers a card band sits right of its parent band, so its width is
				// the parent's end plus one card plus the pre-row area.
				newWidth = origin + extent + band.CalculateRequiredCardAreaWidth( 1 )
					+ band.PreRowAreaExtent;
			}
			else
			{
				newWidth = band.GetOrigin( ) + band.CalculateRequiredCardAreaWidth( 1 );
			}

			this.overallWidth = Math.Max( this.overallWidth, newWidth );
		}
		#endregion // UpdateExclusiveWidthWithCardBand

		#region RegenerateVisibleHeaders
		
		internal void RegenerateVisibleHeaders( )
		{
			// Guards against re-entry, since recreating the header list can reach this method
			// again.
			if ( this.regenerating )
				return;

			if ( this.destroyVisibleHeaders )
			{
				this.destroyVisibleHeaders = false;

				try
				{
					this.regenerating = true;
					
					// Exclusive regions keep the width built by AdjustExclusiveWidth. Other
					// regions get it from the layout.
					if ( !this.HasExclusiveItems )
						this.overallWidth = this.Layout.GetOverallExtent( this );

					this.ResetScrollInfo(  );

					// Reposition the scrollbar if recreating the header list scrolled the region.
					//
					bool scrolled = this.Layout.ViewStyleImpl.RecreateHeaderList( this );
					if ( scrolled )
						this.PositionScrollbar( true );

					// The flag is cleared on both paths so that a failed rebuild does not block
					// every later one.
					this.regenerating = false;
				}
				catch ( Exception )
				{
					this.regenerating = false;
					throw;
				}
			}
		}
		#endregion // RegenerateVisibleHeaders

		#region ShouldSerialize / Reset

		public override bool ShouldSerialize() 
		{
			return base.ShouldSerialize();
		}

		public override void Reset()
		{
			base.Reset();
		}

		#endregion // ShouldSerialize / Reset

		#region GetClientHeight

		/// <summary>
		/// Returns the height of the client area of the ColScrollRegion in pixels.
		/// i.e. the height takes the scrollbar height (if visible) into consideration.
		/// Returns 0 if the region height is smaller than the scrollbar height.
		/// </summary>
		/// <param name="rsr">RowScrollRegion that contains the area for which you want to query
		/// the client height. In other words the visible height of this column scroll region.
		/// Pass in null if you want to query the height from the active row scroll region or
		/// in other words the UltraGrid.ActiveRowScrollRegion property value.</param>
		/// <returns>Returns the height of the client area of the ColScrollRegion in pixels.</returns>
		public int GetClientHeight( RowScrollRegion rsr )
		{
			RowScrollRegion rsr2 = null;
			rsr2 = this.Layout.ValidateRowRegionParam( rsr );

			int height = this.Height;

			if ( this.WillScrollbarBeShown( ) )
				height -= this.HorizontalScrollBarHeight;

			// Clamped to 0 so that a region shorter than its scrollbar does not report a negative
			// height.
			if ( height < 0 )
				height = 0;

			return height;
		}

		#endregion GetClientHeight

		#region GetClientWidth

		/// <summary>
		/// Returns the width of the client area of the ColScrollRegion in pixels.
		/// i.e. the width takes the scrollbar width (if visible) into consideration.
		/// Returns 0 if the column scroll region width is smaller than the scrollbar width.
		/// </summary>
		/// <param name="rsr">RowScrollRegion that contains the area for which you want to query
		/// the client width. In other words the visible width of this column scroll region.
		/// Pass in null if you want to query the width from the active row scroll region or
		/// in other words the UltraGrid.ActiveRowScrollRegion property value.</param>
		/// <returns>Returns the width of the client area of the ColScrollRegion in pixels.</returns>
		public int GetClientWidth( RowScrollRegion rsr )
		{
			if ( this.IsClone )
				return this.ClonedFrom.GetClientWidth( rsr );

			if ( rsr == null )
				rsr = this.Layout.Grid.ActiveRowScrollRegion;

			if ( rsr == null )
				throw new InvalidOperationException( Shared.SR.GetString("LE_InvalidOperationException_46") );

			// The extent is the overall width of the column scroll region which doesn't take
			// into account what part of it is visible, so use the clipped extent.
			//
			int clientWidth = this.ClippedExtent;

			// Take out the vertical scrollbar width only if this is the last visible region
			// and the row scroll region shows its scrollbar.
			//
			if ( this.IsLastVisibleRegion && rsr.WillScrollbarBeShown( ) )
			{
				clientWidth -= this.VerticalScrollBarWidth;
			}

			if ( clientWidth < 0 )
				clientWidth = 0;

			return clientWidth;
		}
		#endregion GetClientWidth


		#region Height

		/// <summary>
		/// Height of the ColScrollRegion in pixels.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public int Height
		{
			get
			{
				Rectangle r = this.Layout.Grid.GridClientAreaRectangle;

				// Don't recreate the UIElement while scrolling or for a clone since that would
				// mark the control for redraw again.
				//
				UIElement mainLayoutUIElem = this.Layout.GetUIElement( !this.scrolling && !this.IsClone );

				if ( mainLayoutUIElem != null )
				{
					DataAreaUIElement dataAreaElement = (DataAreaUIElement)mainLayoutUIElem.GetDescendant(typeof(DataAreaUIElement));

					if ( dataAreaElement != null )
					{
						r = System.Drawing.Rectangle.Intersect( r, dataAreaElement.RectInsideBorders );
					}
				}

				int height = r.Height;

				return System.Math.Max( 0, height );

			}
			
		}
		#endregion Height

		#region Width

		/// <summary>
		/// Width of the ColScrollRegion in pixels.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public int Width
		{
			get
			{
				return this.Extent;
			}

			set
			{
				if ( value != this.Extent )
				{
					this.Extent = value;

					if ( this.Layout != null )
						this.Layout.DirtyGridElement( true );

					this.NotifyPropChange( PropertyIds.Width );
				}
			}
		}
		#endregion Width


		#region Left

		/// <summary>
		/// Left position of the ColScrollRegion in pixels.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public int Left
		{
			get
			{
				return this.Origin;
			}
		}
		#endregion Left
    
		#region Range

		/// <summary>
		/// Hidden range of the ColScrollRegion in pixels.
		/// (i.e the distance that can be scrolled past the left edge of the scroll region)
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public int Range
		{
			get
			{
				int overallExtent;

				if ( this.ExclusiveItems.Count < 1 )
					overallExtent = this.Layout.GetOverallExtent( this );
				else
					overallExtent = this.OverallWidth;

				// Also take into account the row scroll region scrollbar width.
				//
				int scrollbarWidth = this.IsLastVisibleRegion
					&& this.Layout.RowScrollRegions.AreScrollbarsVisible( ScrollbarVisibility.Check )
					? this.VerticalScrollBarWidth : 0;
				// Range is content width minus the visible width. Example: 1000 - (400 - 17) =
				// 617, and never below 0.
				int range = overallExtent - ( this.Extent - scrollbarWidth );

				return System.Math.Max( 0, range );
			}
		}
		#endregion Range

		#region GetUIElement

		/// <summary>
		/// Returns the row/col intersection element of the ColScrollRegion.
		/// </summary>
		/// <param name="rsr">RowScrollRegion that contains the area for which you want to query
		/// the element. Pass in null if you want to use the active row scroll region or
		/// in other words the UltraGrid.ActiveRowScrollRegion property value.</param>
		/// <returns>The row/col intersection element of the ColScrollRegion.</returns>
		public RowColRegionIntersectionUIElement GetUIElement( RowScrollRegion rsr )
		{
			// Don't recreate the UIElement while scrolling or for a clone since that would
			// mark the control for redraw again.
			//
			UIElement mainElement = this.Layout.GetUIElement( !this.scrolling && !this.IsClone );

			RowScrollRegion rsr2 = null;
			rsr2 = this.Layout.ValidateRowRegionParam( rsr );

			RowColRegionIntersectionUIElement cslrElem = 
				(RowColRegionIntersectionUIElement)mainElement.GetDescendant(
				typeof(RowColRegionIntersectionUIElement), new object[] { rsr2, this }	);
			
			return cslrElem;
		}
		#endregion GetUIElement

		#region Scroll
		/// <summary>
		/// Scrolls the column scroll region.
		/// </summary>
		/// <param name="action">One of the ScrollAction enumeration.</param>
		public void Scroll( ColScrollAction action )
		{
			if ( this.IsClone )
				throw new InvalidOperationException( Shared.SR.GetString("LE_InvalidOperationException_47") );

			ScrollEventType scrollEventType = ScrollEventType.SmallDecrement;
			switch ( action )
			{
				case ColScrollAction.LineLeft:
					scrollEventType = ScrollEventType.SmallDecrement;
					break;
				case ColScrollAction.LineRight:
					scrollEventType = ScrollEventType.SmallIncrement;
					break;
				case ColScrollAction.PageLeft:
					scrollEventType = ScrollEventType.LargeDecrement;
					break;
				case ColScrollAction.PageRight:
					scrollEventType = ScrollEventType.LargeIncrement;
					break;
				case ColScrollAction.Left:
					scrollEventType = ScrollEventType.First;
					break;
				case ColScrollAction.Right:
					scrollEventType = ScrollEventType.Last;
					break;
				default:
					throw new InvalidEnumArgumentException( Shared.SR.GetString("LE_ArgumentException_48") );
			}
			
			// lastScrollType is set to EndScroll after the call, so the next scroll starts fresh.
			this.OnScroll( this.ScrollBarInfo, scrollEventType );

			this.lastScrollType = ScrollEventType.EndScroll;
		}

		#endregion Scroll

		#region ScrollCellIntoView

		/// <summary>
		/// Scrolls the cell into view.
		/// </summary>
		/// <param name="cell">Cell to scroll into view.</param>
		/// <param name="rowScrollRegion">RowScrollRegion identifying the row scroll region.</param>
		public void ScrollCellIntoView( UltraGridCell cell, RowScrollRegion rowScrollRegion )
		{
			this.ScrollCellIntoView( cell, rowScrollRegion, false );
		}

		/// <summary>
		/// Scrolls the cell into view.
		/// </summary>
		/// <param name="cell">Cell to scroll into view.</param>
		/// <param name="rowScrollRegion">RowScrollRegion identifying the row scroll region.</param>
		/// <param name="leftAlign">True to left align the cell</param>
		public void ScrollCellIntoView( UltraGridCell cell, RowScrollRegion rowScrollRegion, bool leftAlign )
		{
			if ( cell.Layout != this.Layout )
				throw new InvalidOperationException( Shared.SR.GetString("LE_InvalidOperationException_49") );

			// if the cell is hidden so return w/o scrolling
			//
			if ( cell.InternalHidden ) 
				return;

			RowScrollRegion rsr2 = null;

			rsr2 = this.Layout.ValidateRowRegionParam( rowScrollRegion );

			rsr2.ScrollRowIntoView( cell.Row );
			this.ScrollColIntoView( cell.Column, leftAlign );
		}
		#endregion // ScrollCellIntoView 

		#region ScrollColIntoView

		/// <summary>
		/// Scrolls the specified column into view.
		/// </summary>
		/// <param name="column">Column to scroll into view.</param>
		public void ScrollColIntoView( UltraGridColumn column )
		{
			this.ScrollColIntoView( column, false );
		}

		/// <summary>
		/// Scrolls the specified column into view.
		/// </summary>
		/// <param name="column">Column to scroll into view.</param>
		/// <param name="leftAlign">True to left align the column.</param>
		public void ScrollColIntoView( UltraGridColumn column, bool leftAlign )
		{
			// Delay the scroll.
			//
			if ( this.Layout.Grid.InInitializeLayout 
					&& AllowColSizing.Synchronized == column.Band.AllowColSizingResolved
					&& leftAlign )
			{
				this.Layout.ScrollColIntoViewPending = true;
				return;
			}

			this.ScrollHeaderIntoView( column.Header, leftAlign );
		}
		#endregion // ScrollColIntoView 

		#region ScrollGroupIntoView

		/// <summary>
		/// Scrolls the specified group into view.
		/// </summary>
		/// <param name="group">Group to scroll into view.</param>
		public void ScrollGroupIntoView( UltraGridGroup group )
		{
			this.ScrollGroupIntoView( group, false );
		}

		/// <summary>
		/// Scrolls the specified group into view.
		/// </summary>
		/// <param name="group">Group to scroll into view.</param>
		/// <param name="leftAlign">True to left align the group.</param>
		public void ScrollGroupIntoView( UltraGridGroup group, bool leftAlign )
		{
			this.ScrollHeaderIntoView( group.Header, leftAlign );
		}
		#endregion // ScrollGroupIntoView 


		#region SafeExtent

		internal int SafeExtent
		{
			get
			{
				// Ensure that the metrics are calculated.
				//
				if ( this.Extent == 0 )
					this.Layout.GetUIElement( false, true );

				return this.Extent;
			}
		}
		#endregion // SafeExtent

		#region ClippedExtent

		internal int ClippedExtent
		{
			get
			{
				int clippedExtent = this.SafeExtent;

				if ( clippedExtent > 0 && this.Layout.IsDisplayLayout )
				{
					UIElement mainElement = this.Layout.GetUIElement( false );

					if ( null != mainElement )
					{
						mainElement = mainElement.GetDescendant( typeof( DataAreaUIElement ) );

						if ( null != mainElement )
						{
							Rectangle dataAreaClient = mainElement.RectInsideBorders;

							// If the extent goes over the right boundary of the data area, then 
							// use up till the right boundary of the data area as the extent.
							//
							if ( clippedExtent > dataAreaClient.Right - this.SafeOrigin )
								clippedExtent = dataAreaClient.Right - this.Origin;
						}
						else
							clippedExtent = 0;
					}
				}

				if ( clippedExtent < 0 )
					clippedExtent = 0;

				return clippedExtent;
			}
		}
		#endregion // ClippedExtent

		#region SafeOrigin

		internal int SafeOrigin
		{
			get
			{
				// Ensure that the metrics are calculated.
				//
				if ( this.Extent == 0 )
					this.Layout.GetUIElement( false, true );

				return this.Origin;
			}
		}
		#endregion // SafeOrigin

		#region Index

		/// <summary>
		/// Returns the index of the csr in the csrs collection.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[MergableProperty(false)]
		public int Index
		{
			get
			{
				if ( this.collectionValue == null )
					return -1;

				return ((ColScrollRegionsCollection)this.collectionValue).IndexOf(this);
			}
		}
		#endregion Index

		#region GetBandsTotalFixedHeadersExtent

		internal int GetBandsTotalFixedHeadersExtent( )
		{
			if ( this.Layout == null || this.Layout.SortedBands == null )
				return 0;

			// The total is cached per layout verify version and recomputed only when the layout
			// has been verified again.
			if ( this.bandsTotalFixedHeadersExtentVerifiedVersion != this.Layout.GrandVerifyVersion )
			{
				int bandsTotalFixedHeadersExtent = 0;

				if ( this.Layout.ViewStyleImpl.HasMultiRowTiers )
				{
					// Under multi-row tiers the bands sit side by side, so their fixed areas add
					// up. Otherwise only bands wider than the region count, and the widest fixed
					// area wins.
					for ( int i = 0; i < this.Layout.SortedBands.Count; i++ )
					{
						UltraGridBand band = this.Layout.SortedBands[i];

						if ( band.UseFixedHeadersResolved( this ) )
						{
							int bandTotalExtentAndFixedHeadersExtent = band.PreRowAreaExtent 
								+ band.RowSelectorExtent + band.GetFixedHeadersExtent( this );

							bandsTotalFixedHeadersExtent += bandTotalExtentAndFixedHeadersExtent;
						}
					}
				}
				else
				{
					for ( int i = 0; i < this.Layout.SortedBands.Count; i++ )
					{
						UltraGridBand band = this.Layout.SortedBands[i];

						if ( band.GetExtent( BandOrigin.RowCellArea ) > this.Width
							&& band.UseFixedHeadersResolved( this ) )
						{
							int bandTotalExtentAndFixedHeadersExtent = band.GetOrigin(
								BandOrigin.RowSelector ) 
								+ band.GetFixedHeadersExtent( this );

							bandsTotalFixedHeadersExtent = Math.Max( bandsTotalFixedHeadersExtent, 
								bandTotalExtentAndFixedHeadersExtent );
						}
					}
				}

				this.cachedMaxFixedHeadersRight = bandsTotalFixedHeadersExtent;

				bandsTotalFixedHeadersExtentVerifiedVersion = this.Layout.GrandVerifyVersion;
			}

			return cachedMaxFixedHeadersRight;
		}
		#endregion // GetBandsTotalFixedHeadersExtent

		#region ResetScrollInfo

		/// <summary>
		/// Resets the scroll info.
		/// </summary>
		protected override void ResetScrollInfo( )
		{
			// We can not reset the scrollinfo if we don't have metrics because
			// we can get into infinite loop. So return if the overallwidth is 0.
			//
			if ( this.overallWidth == 0 )
				return;

			// Scrollbar rect need to have been set since we are going to use the 
			// datarect.
			//
			if ( !this.scrollbarRectSet )
				return;

			if ( null == this.Layout || !this.Layout.IsDisplayLayout )
				return;

			int minimum = 0;

			int verticalScrollbarWidth = this.IsLastVisibleRegion
				&& this.Layout.RowScrollRegions.AreScrollbarsVisible( ScrollbarVisibility.Check ) 
				? this.VerticalScrollBarWidth : 0;

			int extent = this.Extent - verticalScrollbarWidth;

			// Also subtract out the presence of fixed headers.
			//
			extent -= this.GetBandsTotalFixedHeadersExtent( );

			// Positioning parameters of the scrollbar.
			//
			int largeChange = (int)( extent * .9f );
			largeChange = Math.Max( 1, largeChange );

			// Scroll maximum follows the convention that the usable top value is Maximum -
			// LargeChange + 1. Example: overallWidth 1000, Extent 400, no vertical scrollbar, no
			// fixed headers gives largeChange 360 and max 360 + 1000 - 400 - 1 = 959, so the
			// highest position is 959 - 360 + 1 = 600, which is overallWidth minus Extent.
			int max = Math.Max( minimum, largeChange + this.overallWidth - ( this.Extent - verticalScrollbarWidth ) - 1 );
			// Clamp the current position into [0, overallWidth - largeChange] before it is checked
			// against the scrollable range below.
			int val = Math.Max( 0, Math.Min( this.Position, this.overallWidth - largeChange ) );

			// If the value is beyond the scrollable range, constrain it and dirty the
			// visible headers.
			//
			if ( val > 0 && val > ( 1 + max ) - largeChange )
			{
				val = Math.Max( minimum, 1 + max - largeChange );
				this.destroyVisibleHeaders = true;
			}

			// A clone only records the clamped position. Setting ScrollBarInfo here would move the
			// real scrollbar while a scroll is being worked out on the copy.
			if ( this.IsClone )
			{
				this.position = val;
				return;
			}

			// The order in which the scrollbar properties are set matters.
			//
			this.ScrollBarInfo.Minimum = minimum;
			this.ScrollBarInfo.Maximum = max;
			this.ScrollBarInfo.LargeChange = largeChange;

			if ( null != this.Layout )
				this.ScrollBarInfo.SmallChange = Math.Min( largeChange, null == this.Layout ? HORIZONTAL_SCROLLBAR_SMALL_CHANGE : this.Layout.ColumnScrollbarSmallChange );

			// Update our position, as well.
			//
			this.ScrollBarInfo.Value =
				this.position = val;
		}
		#endregion // ResetScrollInfo

		#region ScrollHeaderIntoView

		/// <summary>
		/// Scrolls the specified <b>HeaderBase</b> into view.
		/// </summary>
		/// <param name="header">The <b>HeaderBase</b> instance.</param>
		/// <param name="leftAlign">Specifies whether the <b>Header</b> should be left aligned.</param>
		public void ScrollHeaderIntoView ( HeaderBase header, bool leftAlign )
		{
			if ( header.Hidden )
				return;

			if ( header.Band.CardView )
			{
				CardAreaUIElement cardArea = header.Band.CardAreaUIElement;
				// For card view, a column is only scrolled within the card area when that area has
				// a vertical scrollbar.
				if ( !(cardArea != null && cardArea.HasVerticalScrollbar) )
					return;

				ScrollCardColIntoView( header );

				return;
			}

			ColScrollRegion exclusiveCSR = header.ExclusiveColScrollRegion;
			if ( null != exclusiveCSR && this != exclusiveCSR )
				throw new InvalidOperationException( Shared.SR.GetString("LE_InvalidOperationException_50") );

			// If the header is fixed then there is no need to scroll anything, unless it
			// belongs to a child band in a multi-row tier view style.
			//
			if ( header.Band.IsHeaderFixed( this, header ) )
			{
				if ( ! header.Band.Layout.ViewStyleImpl.HasMultiRowTiers 
					|| header.Band.ParentBand == null )
					return;
			}

			Rectangle regionRect = new Rectangle( );
			this.GetRegionRect( ref regionRect, this.Layout.Grid.ActiveRowScrollRegion );

			int clientRight = regionRect.Left + this.GetClientWidth( this.Layout.Grid.ActiveRowScrollRegion );
			if ( clientRight < regionRect.Right )
				regionRect.Width = clientRight - regionRect.Left;

			// The header dimensions are relative, so take the column scroll region origin
			// into account when computing the scrollIntoViewRect.
			//
			Rectangle scrollIntoViewRect = regionRect;
			{
				int x = 0, width = 0;
				header.GetDimensions( PositionDimensions.InsidePreRowSelectors, DimOriginBase.Relative, 
					ref x, ref width, this );

				// Header positions are relative to the region, so the origin is added to bring
				// them into the same space as regionRect.
				x += this.Origin;

				scrollIntoViewRect.X = x;
				scrollIntoViewRect.Width = width;
			}

			if ( ! leftAlign )
			{
				Rectangle intersect = Rectangle.Intersect( scrollIntoViewRect, regionRect );
				// Without left alignment, a header already fully in view is left alone, unless
				// fixed headers cover part of it.
				if ( !intersect.IsEmpty && intersect.Equals( scrollIntoViewRect ) )
				{
					// If a header is in view but scrolled under fixed headers then don't return.
					//
					if ( ! header.Band.UseFixedHeadersResolved( this ) 
						|| ! header.Band.IsHeaderScrolledUnderFixedHeaders( this, header, true, true ) )
						return;
				}
			}

			if ( header.Band.UseFixedHeadersResolved( this ) )
			{
				// Even if we are bringing it into view in left align, make sure the scroll 
				// gets constrained in this cslr.
				//
				this.InternalScroll( System.Windows.Forms.ScrollEventType.EndScroll, 0, scrollIntoViewRect,
					leftAlign, true, header );
			}
			else
				this.InternalScroll( System.Windows.Forms.ScrollEventType.EndScroll, 0, scrollIntoViewRect, leftAlign );
		}


		private static void ScrollCardColIntoView( HeaderBase header )
		{
			UltraGridBand band = header.Band;
			UltraGridColumn column = header.Column;

			if ( null == column || !band.CardView )
				return;

			if ( header.Hidden )
				return;

			int yoffset = band.CardCaptionHeight + ( band.CardSpacingVertical/2 );

			// Use the geometry cached from the last draw.
			//
			int top, bottom;
			if ( band.UseRowLayoutResolved )
			{
				RowLayoutColumnInfo rlci = column.RowLayoutColumnInfo;
				yoffset += rlci.CachedItemRectCell.Top;

				top = yoffset;
				bottom = top + rlci.CachedItemRectCell.Height;
			}
			else
			{
				System.Collections.ICollection orderedCols = band.OrderedHeaders;

				// Go through and add the display height of all the cols
				// that are above this column. Hidden columns are skipped.
				//
				
				// If GroupsDisplayed then count all the columns in the group.
				//
				if ( band.GroupsDisplayed )
				{
					ArrayList newOrderedColsList = new ArrayList( );

					// Skip hidden groups.
					//
					for ( int i = 0; i < band.OrderedHeaders.Count; i++ )
					{
						UltraGridGroup group = band.OrderedHeaders[i].Group;

						if ( null != group && !group.HiddenResolved )
						{
							foreach ( UltraGridColumn group_column in group.ColumnsResolved )
							{
								newOrderedColsList.Add( group_column.Header );
							}
						}
					}

					orderedCols = newOrderedColsList;
				}

				foreach ( HeaderBase currentheader in orderedCols )
				{
					UltraGridColumn col = currentheader.Column;

					if ( null == col || col.HiddenResolved )
						continue;

					if ( col == column )
						break;

					yoffset += col.CardCellHeight;
				}

				top = yoffset;
				bottom = top + column.CardCellHeight;
			}

			CardAreaUIElement cardArea = band.CardAreaUIElement;
			if ( null != cardArea )
			{
				CardAreaScrollRegionUIElement cardAreaUIElement = cardArea.GetDescendant(
					typeof(CardAreaScrollRegionUIElement) ) as CardAreaScrollRegionUIElement;
				if ( null != cardAreaUIElement )
				{
					Rectangle tmpRect = cardAreaUIElement.RectInsideBorders;
					int v = cardArea.CardAreaScrollRegionVerticalOffset;
					int valbottom = v + tmpRect.Height;
					int valtop = v;

					if ( bottom > valbottom )
					{
						// Scroll down so that the cell's bottom meets the view bottom. If the cell
						// is above the view, its top is aligned instead.
						int val = bottom - tmpRect.Height;
						cardArea.CardAreaScrollRegionVerticalOffset = val;
					}
					else if ( top < valtop )
					{
						cardArea.CardAreaScrollRegionVerticalOffset = top;
					}
				}
			}
		}
		#endregion // ScrollHeaderIntoView

		#region ScrollRowIntoView

		/// <summary>
		/// Scrolls a row into view using the UltraGrid.ActiveRowScrollRegion.
		/// </summary>
		/// <param name="row">Row to scroll into view.</param>
		public void ScrollRowIntoView( UltraGridRow row )
		{
			this.ScrollRowIntoView( row, this.Layout.ActiveRowScrollRegion );
		}

		/// <summary>
		/// Scrolls the specified row into view.
		/// </summary>
		/// <param name="row">Row to scroll into view.</param>
		/// <param name="rsr">RowScrollRegion identifying the row scroll region.</param>
		public void ScrollRowIntoView( UltraGridRow row, RowScrollRegion rsr )
		{
			// NOTE: This method doesn't handle the case where the columns of the row
			// are not in contiguous order. This is because we use the first and last 
			// visible column of the row to figure out what part of the row should be
			// visible and scrolled into view if we need to. This is so that if the band 
			// has multi-row tiers, we don't scroll cells of the child band into view
			// instead of the row.
			//

			Rectangle regionRect = rsr.Rect;

			Rectangle scrollIntoViewRect = regionRect;

			HeaderBase headerToScroll = null;

			if ( this.ExclusiveItems.Count > 0 )
			{
				// Find the first visible exclusive header of the row's band.
				//
				foreach ( HeaderBase header in this.ExclusiveItems )
				{
					if ( !header.Hidden
						&& header.Band == row.Band
						&& null != header.GetFirstVisibleCol( true ) )
					{
						headerToScroll = header;
						break;
					}
				}
				
			}
			else
			{
				HeadersCollection headers = row.Band.OrderedHeaders;

				if ( null != headers )
				{
					foreach ( HeaderBase header in headers )
					{
						// If the header from the band is not hidden and if does not belong to any
						// exclusive csr and if it has a visible column then use that header.
						//
						if ( !header.Hidden 
							&& null == header.ExclusiveColScrollRegion
							&& null != header.GetFirstVisibleCol( true ) )
						{
							headerToScroll = header;
							break;
						}
					}
				}
			}

			if ( null == headerToScroll )
				return;

			UltraGridColumn firstVisCol = headerToScroll.GetFirstVisibleCol( true );

			if ( null == firstVisCol )
				return;


			// Get the last visible column of the first column's band. We don't want to
			// go to the last visible column of the first column's parent band because
			// if the band has multi-row tiers then the row spans across the child band
			// as well.
			//
			UltraGridColumn lastVisCol = firstVisCol.Band.Header.GetRelatedVisibleCol( firstVisCol, NavigateType.Last, true );
			// A band with one visible column uses it as both the left and the right end.
			if ( null == lastVisCol )
				lastVisCol = firstVisCol;

			// Compute the left edge of the row's area, the width of it and update the 
			// scrollIntoViewRect.
			//
			scrollIntoViewRect.X = firstVisCol.Header.OverallOrigin - this.Position;
			// Width is first computed as a right edge and then turned into a width.
			scrollIntoViewRect.Width = lastVisCol.Header.OverallOrigin + lastVisCol.Extent - this.Position;
			scrollIntoViewRect.Width -= scrollIntoViewRect.X;

			Rectangle intersect = Rectangle.Intersect( scrollIntoViewRect, regionRect );
			if ( intersect.IsEmpty && Object.Equals( intersect, scrollIntoViewRect ) )
				return;

			this.InternalScroll( System.Windows.Forms.ScrollEventType.EndScroll, 0, scrollIntoViewRect );
		}
		#endregion // ScrollRowIntoView 

		#region OnScroll

		internal override Boolean OnScroll( ScrollBarInfo scrollBar, ScrollEventType scrollType, Boolean exitEditMode, Boolean invalidateRegion )
		{
			// Scrolling can only go ahead once edit mode has ended. If it cannot end, the scroll
			// is canceled on the scrollbar.
			if ( !this.Layout.ExitEditModeHelper( true, true ) )
			{
				scrollBar.CancelScroll( true );
				return false;
			}

			return this.InternalScroll( scrollType, COL_LINE_SCROLL_DELTA );
		}

		#endregion OnScroll

		#region InternalScroll
		
		internal bool InternalScroll( ScrollEventType scrollType, int lineDelta )
		{
			return this.InternalScroll( scrollType, lineDelta, new Rectangle( 0, 0, 0, 0 ) );
		}

		internal bool InternalScroll( ScrollEventType scrollType, int lineDelta, Rectangle scrollIntoViewRect )
		{
			return this.InternalScroll( scrollType, lineDelta, scrollIntoViewRect, false );
		}

		internal bool InternalScroll( ScrollEventType scrollType, int lineDelta, Rectangle scrollIntoViewRect, bool leftAlign )
		{
			return this.InternalScroll( scrollType, lineDelta, scrollIntoViewRect, leftAlign, false, null );
		}

		internal bool InternalScroll( ScrollEventType scrollType, int lineDelta, Rectangle scrollIntoViewRect, 
			bool leftAlign, bool takeIntoAccountFixedHeaders, HeaderBase headerBeingScrolled )
		{
			UltraGrid grid = this.Layout.Grid as UltraGrid;

			// If dirty is triggered during the before scroll event ignore it and mark the grid dirty
			// later. This results in an infinite loop if SynchronousLayout is false.
			// 
			if ( null != grid && null != grid.EventManager && grid.EventManager.InProgress( GridEventIds.BeforeColRegionScroll ) )
				this.dirtyGridElement = true;

			int oldPosition = this.Position;
			// The scroll is worked out on a clone. ScrollHeaders copies the position, width and
			// header list back to this region, so the original stays unchanged if
			// BeforeColRegionScroll cancels.
			ColScrollRegion oldCSR = this.Clone();

			// If the clone call failed, return right away.
			//
			if ( oldCSR == null )
				return false;

			try
			{
				this.regeneratedDuringScrolling = false;
				this.scrolling = true;

				// Flush any pending paint before scrolling.
				//
				bool gridUpdating = this.Layout != null && this.Layout.Grid != null && this.Layout.Grid.IsUpdating;
				Control control = this.Layout == null || this.Layout.Grid == null ? null : this.Layout.Grid.ControlForGridDisplay;
				bool canScrollBits = !gridUpdating && control != null && control.Created;
				if ( canScrollBits )
					control.Update();

				// We modify the headers that are returned from the clone, so these changes will be inherited by the main CSR.
				//
				oldCSR.ScrollHeaders( scrollType, lineDelta, scrollIntoViewRect, leftAlign, takeIntoAccountFixedHeaders,
					headerBeingScrolled );

				this.scrolling = false;
				this.regeneratedDuringScrolling = false;

				// If the scroll didn't yield a different position there is nothing to redraw.
				//
				if ( oldPosition == this.Position )
				{
					this.lastScrollType = scrollType;
					return false;
				}

				this.ResetScrollInfo();

				// Determine the area that needs to be redrawn.
				//
				Rectangle scrollRegion = new Rectangle( 0, 0, 0, 0 );
				this.GetRegionRect( ref scrollRegion, null, false, true );

				// Flush the element so we have the proper alignment with the scrolled rows.
				//
				if ( canScrollBits )
				{

					int drawSequence = this.Layout.DrawSequence;
					control.Update();

					// If the flush repainted an area at least as large as the scroll region,
					// shifting bits is pointless.
					if ( drawSequence != this.Layout.DrawSequence )
					{
						Rectangle thisWasRedrawn = this.Layout.lastPaintRect;

						if ( thisWasRedrawn.Width >= scrollRegion.Width && thisWasRedrawn.Height >= scrollRegion.Height )
							canScrollBits = false;
					}
				}

			
				if ( null != control && control.Created )
				{

					Control gridControl	= this.Layout.Grid.ControlForGridDisplay;
					ColScrollRegionsCollection csrs = this.Layout.ColScrollRegions;
					RowScrollRegionsCollection rsrs	= this.Layout.RowScrollRegions;
					RowColRegionIntersectionUIElement elem = this.GetUIElement( null );
					bool isRightToLeft = null != elem && elem.RightToLeftResolved;
					// The strip of the row scrollbar column is either taken out of the scroll area
					// or repainted separately.
					if ( csrs != null && rsrs != null && this.IsLastVisibleRegion )
					{
						Rectangle rsrRect = scrollRegion;
						rsrRect.X = scrollRegion.Right - this.VerticalScrollBarWidth;
						foreach ( RowScrollRegion rsr in rsrs )
						{
							if ( rsr.WillScrollbarBeShown() )
							{
								scrollRegion.Width = rsrRect.Left - scrollRegion.Left;
							}
							else
							{
								rsrRect.Y = rsr.ZoomedOrigin;
								rsrRect.Height = rsr.ZoomedExtent;
								if ( !gridUpdating )
									gridControl.Invalidate(rsrRect, false);
							}
						}
					}

					short fixedColumns = 0;

					// Adjust the rect for right-to-left and zooming.
					//
					if (elem != null)
					{
						scrollRegion = elem.AdjustRectForRightToLeft(scrollRegion);
						scrollRegion = elem.AdjustRectForZooming( scrollRegion );
					}

					Rectangle scrollableRectangle = scrollRegion;

					// A positive amount means the content moves right, which is a scroll toward
					// the left. Example: position 200 to 150 gives +50. The sign is flipped for
					// right-to-left layouts and then zoomed.
					int amountToScroll = oldPosition - this.Position;

					if (isRightToLeft)
						amountToScroll = -amountToScroll;
						
					// Apply zoom factor to the scrolling distance.
					// 
					UltraControlBase ultraControl = gridControl as UltraControlBase;
					float zoomFactor = null != ultraControl ? ultraControl.ZoomFactor : 1f;
					amountToScroll = Utilities.GetZoomedValue( amountToScroll, zoomFactor, false );

					// The bits that can be shifted are the region minus the strip that will be
					// uncovered. Example: width 400 with amount +50 gives 350 pixels to copy. With
					// amount -50 the copy starts 50 pixels in.
					if ( amountToScroll < 0 )
					{
						scrollableRectangle.X -= amountToScroll;
						scrollableRectangle.Width += amountToScroll;
					}
					else
					{
						scrollableRectangle.Width -= amountToScroll;
					}

					scrollableRectangle = Rectangle.Intersect( scrollableRectangle, scrollRegion );

					// Do the low-level scroll only if it's possible to shift the bits.
					//
					if ( canScrollBits && ! this.Layout.UseFixedHeaders 
						&& this.Layout.IsBackgroundScrollable( false ) 
						&& ! scrollableRectangle.IsEmpty 
						&& ! this.Layout.RowScrollRegions.AreCardsInView 
						&& 0 == zoomFactor % 1
						)
					{
						Rectangle valid = scrollableRectangle;
						Rectangle invalid = scrollableRectangle;

						// valid is where the shifted bits land. invalid is the strip left
						// uncovered on the opposite side, which must be repainted.
						valid.Offset( amountToScroll, 0 );

						if ( amountToScroll < 0 )
						{
							int t = invalid.X;
							invalid.X = valid.Right;
							invalid.Width -= ( invalid.X - t );
						}
						else
						{
							invalid.Width = valid.Left - invalid.Left;
						}

						valid = Rectangle.Intersect(valid, scrollRegion);

						if ( valid.IsEmpty == false )
						{
							invalid = Rectangle.Intersect(invalid, scrollRegion);

							// Update any pending 'Invalid' regions.
							//
							this.cachedScrollOriginValue -= amountToScroll;

							Rectangle tmpRect = Rectangle.Empty;

							if ( !gridUpdating )
							{
								// Flush out the screen first so the elements and the screen stay in synch.
								//
								gridControl.Update( );

								if (null != this.Layout)
									this.Layout.IsScrolling = true;

								// And do the low level scroll to shift the bits.
								//
								if ( gridControl is UltraGridBase )
									((UltraGridBase)gridControl).InternalScrollControl( amountToScroll, 0, scrollRegion, valid, ref tmpRect,
										false, true, true, fixedColumns );
								else
									DrawUtility.ScrollControl(gridControl, amountToScroll, 0, scrollRegion, valid, ref tmpRect, false, true, true, fixedColumns);

								if (null != this.Layout)
									this.Layout.IsScrolling = false;

								// And invalidate the 'invalid' region.
								//
								gridControl.Invalidate( invalid, false );
							}
						}
						else
						{
							// Just completely invalidate it.
							//
							this.cachedScrollOriginValue = SCROLL_ORIGIN_BASE;
							if ( !gridUpdating )
								gridControl.Invalidate(scrollRegion, false);
						}
					}
					else
					{
						this.cachedScrollOriginValue = SCROLL_ORIGIN_BASE;
						if ( !gridUpdating )
							gridControl.Invalidate( scrollRegion, false );
					}

					// Reposition the DataAreaUIElement child elements so that the fixed headers will 
					// get drawn at the appropriate rect.
					//
					UIElement dataArea = this.Layout.UIElementInternal.GetDescendant( typeof( DataAreaUIElement ) );
					if ( null != dataArea )
						dataArea.DirtyChildElements( false );

					// Update the scrollable area immediately to avoid flickering.
					//
					if ( !gridUpdating )
					{
						this.Layout.ScrollingColumns = true;
						gridControl.Update( );
						this.Layout.ScrollingColumns = false;
					}

					// Adjust the cell edit box so it scrolls with the cell value in it.
					//
					UltraGridCell cellToLeaveEditMode = this.Layout.CellInEditMode;
					if ( null != cellToLeaveEditMode )
					{
						// Surround it with try/catch because we don't want to throw an exception if the
						// cell couldn't be repositioned.
						//
						try
						{
							cellToLeaveEditMode.RepositionTextBoxCtl( );
						}
						catch ( Exception )
						{
						}
					}
				}

				this.lastScrollType = scrollType;

				if (null != grid)
					grid.FireEvent(GridEventIds.AfterColRegionScroll, new ColScrollRegionEventArgs( this ));
			}
			finally
			{
				// The clone's header collection is unhooked even when the scroll throws. If it
				// were not, it would keep receiving events after the clone is discarded. The list
				// itself has already been handed to this region by ScrollHeaders.
				if ( null != oldCSR && null != oldCSR.visibleHeaders )
				{
					// Otherwise we might have the visible header coll. leak out
					// and then get called later on when it's events are no longer valid.
					//
					oldCSR.visibleHeaders.Unhook( );
				}
			}

			return true;
		}

		internal void ScrollHeaders( System.Windows.Forms.ScrollEventType scrollType, int lineDelta, Rectangle scrollIntoViewRect, 
			bool leftAlign, bool takeIntoAccountFixedHeaders, HeaderBase headerBeingScrolled )
		{
			// This only runs on a clone, because the results are written back to ClonedFrom at the
			// end.
			if ( this.ClonedFrom == null )
				return;
		
			if ( !scrollIntoViewRect.IsEmpty )
			{
				Rectangle fulRect = new Rectangle(0,0,0,0);
				int pos = 0;

				GetRegionRect( ref fulRect, this.Layout.Grid.ActiveRowScrollRegion, true, false );

				if ( takeIntoAccountFixedHeaders && null != headerBeingScrolled 
					&& headerBeingScrolled.Band.UseFixedHeadersResolved( this ) )
				{
					// Subtract out the fixed headers extent that will reside to the left
					// of the band containing the header being scrolled into view.
					// 
					int leftFixedHeadersAreaExtent = 0;
					if ( headerBeingScrolled.Band.Layout.ViewStyleImpl.HasMultiRowTiers )
					{
						if ( ! headerBeingScrolled.Band.IsHeaderFixed( this, headerBeingScrolled ) )
						{
							for ( UltraGridBand tmpBand = headerBeingScrolled.Band; 
								tmpBand != null; tmpBand = tmpBand.ParentBand )
							{
								leftFixedHeadersAreaExtent += tmpBand.PreRowAreaExtent 
									+ tmpBand.RowSelectorExtent + tmpBand.GetFixedHeadersExtent( this );
							}
						}
					}
					else
					{
						leftFixedHeadersAreaExtent = headerBeingScrolled.Band.GetOrigin( BandOrigin.RowCellArea ) 
							+ headerBeingScrolled.Band.GetFixedHeadersExtent( this , false );
					}

					// The target area starts after the fixed headers to the left of the band, and
					// loses this band's own fixed header width. A header scrolled "into view"
					// would otherwise end up underneath the fixed headers.
					fulRect.X = fulRect.X + leftFixedHeadersAreaExtent;
					fulRect.Width = fulRect.Width - leftFixedHeadersAreaExtent;

					// We also need to take out the fixed headers extents of this band because otherwise
					// part of the header might get covered up under the fixed headers. 
					//
					fulRect.Width = fulRect.Width 
						- headerBeingScrolled.Band.GetFixedHeadersExtent( this, true );
				}

				int width = fulRect.Left + this.GetClientWidth( this.Layout.Grid.ActiveRowScrollRegion );
				if ( width < fulRect.Right )
					fulRect.Width = width - fulRect.Left;

				if ( leftAlign )
				{
					pos = scrollIntoViewRect.Left - fulRect.Left;
				}
				else
				{
					// For non left-aligned scrolls, first scroll just enough to show the right
					// edge. If that hides the left edge, align the left edge instead, so the left
					// edge wins for headers wider than the area.
					if ( scrollIntoViewRect.Right > fulRect.Right )
						pos = scrollIntoViewRect.Right - fulRect.Right;

					if ( scrollIntoViewRect.Left < fulRect.Left + pos )
						pos = scrollIntoViewRect.Left - fulRect.Left;
				}

				// Clamp to [0, Range] so that a scroll into view never goes past either end.
				this.Position = Math.Max( 0, this.Position + pos );

				// Don't go any further than we have to.
				//
				int rngy = this.Range;
				this.Position = Math.Min( this.Position, rngy );
			}
			else
			{
				// Last reachable value under the Maximum - LargeChange + 1 convention used by
				// ResetScrollInfo.
				int maximum = 1 + this.ScrollBarInfo.Maximum - this.ScrollBarInfo.LargeChange;

				switch ( scrollType )
				{
					case System.Windows.Forms.ScrollEventType.SmallDecrement:
						this.Position = Math.Max( 0, this.Position - this.ScrollBarInfo.SmallChange );
						break;

					case System.Windows.Forms.ScrollEventType.SmallIncrement:
						this.Position = Math.Min( maximum, this.Position + this.ScrollBarInfo.SmallChange );
						break;

					case System.Windows.Forms.ScrollEventType.LargeDecrement:
						this.Position = Math.Max( 0, this.Position - this.ScrollBarInfo.LargeChange );
						break;

					case System.Windows.Forms.ScrollEventType.LargeIncrement:
						this.Position = Math.Min( maximum, this.Position + this.ScrollBarInfo.LargeChange );
						break;

						// These two are just the scrollbar being dragged or the mouse-wheel being scrolled
						// So get the new position out of the scrollbar
					case System.Windows.Forms.ScrollEventType.ThumbPosition:
					case System.Windows.Forms.ScrollEventType.ThumbTrack:
						this.Position = this.ScrollBarInfo.Value;
						break;

					case System.Windows.Forms.ScrollEventType.First:
						this.Position = 0;
						break;

					case System.Windows.Forms.ScrollEventType.Last:
						this.Position = maximum;
						break;

					// EndScroll without a target rect changes nothing. It returns before
					// regeneration and events fire.
					case System.Windows.Forms.ScrollEventType.EndScroll:
						return;
				}
			}
		

			this.ResetScrollInfo();

			if ( this.ClonedFrom.Position == this.Position )
			{
				this.ClonedFrom.lastScrollType = scrollType;
			}

			// Regenerate the new visible header list.
			//
			this.destroyVisibleHeaders = true;
			this.RegenerateVisibleHeaders();

			UltraGridBase grid = this.Layout.Grid;
			if ( null != grid )
			{
				int oldPosition = this.Position;

				// Fire the before notification.
				//
				BeforeColRegionScrollEventArgs scrollArgs = new BeforeColRegionScrollEventArgs( this, this.ClonedFrom );
				grid.FireBeforeColRegionScroll( scrollArgs );


				// If dirty was triggered during the before scroll event, mark the grid dirty now.
				// 
				if ( ClonedFrom.dirtyGridElement )
				{
					this.Layout.DirtyGridElement();
					this.dirtyGridElement = false;
				}

				// If the event is canceled then return.
				//
				bool isCanceled = scrollArgs.Cancel;
				if ( isCanceled )
					return;

				// If regenerated due to the before scroll event then regenerate it again
				// because the position must have changed.
				//
				if ( ClonedFrom.regeneratedDuringScrolling )
				{
					this.SetDestroyVisibleHeaders( true );
					this.RegenerateVisibleHeaders();
				}
				else if ( oldPosition != this.Position )
				{
					this.RegenerateVisibleHeaders();
				}
			}

			// Now let's update the orginal colScrollRegion with the changes that were made to the clone.
			//
			this.ClonedFrom.position = this.Position;
			this.ClonedFrom.overallWidth = this.overallWidth;
			this.ClonedFrom.visibleHeaders = this.visibleHeaders; 
		}
		#endregion // InternalScroll

		#region GetRegionRect

		private void GetRegionRect( ref Rectangle regionRect )
		{
			this.GetRegionRect( ref regionRect, null, true, false );
		}

		private void GetRegionRect( ref Rectangle regionRect, RowScrollRegion rsr )
		{
			this.GetRegionRect( ref regionRect, rsr, true, false );
		}

		private void GetRegionRect( ref Rectangle regionRect, RowScrollRegion rsr, bool clipToParent )
		{
			this.GetRegionRect( ref regionRect, rsr, clipToParent, false );
		}

		private void GetRegionRect( ref Rectangle region, RowScrollRegion rowRegion, bool clipToParent, bool clipToDataArea )
		{
			Rectangle parentRect = new Rectangle( 0, 0, 0, 0 );
			UIElement main = null;

			UIElement uiElementInternal = this.Layout.UIElementInternal;
			if ( null != uiElementInternal )
			{
				main = uiElementInternal.GetDescendant( typeof( DataAreaUIElement ) );
				if ( null != main )
					parentRect = main.RectInsideBorders;
			}

			if ( null != rowRegion )
			{
				region.Y = rowRegion.Origin;
				region.Height = rowRegion.Extent;
			}
			else
			{
				if ( null != main )
				{
					region = main.Rect;
				}
				else
				{
					region.Y = this.Layout.RowScrollRegions.GetNextVisibleRegion( null, false ).Origin;
					RowScrollRegion lastVisibleRowRegion = (RowScrollRegion)this.Layout.RowScrollRegions.LastVisibleRegion;
					region.Height = lastVisibleRowRegion.Origin + lastVisibleRowRegion.Extent - region.Y;
				}
			}

			// This has to be offset by the horz offset.
			//
			region.X = this.Origin;
			region.Width = this.Extent;

			// And clip with the data area rect.
			//
			if ( clipToDataArea && null != main )
			{
				region = Rectangle.Intersect( region, parentRect );
			}

			if ( null != rowRegion )
			{
				// If the rowRegion has a scrollbar visible, reduce the width
				// of the region relative to vertical scrollbar size.
				//
				if ( rowRegion.WillScrollbarBeShown() )
				{
					region.Width -= this.VerticalScrollBarWidth;
				}
			}

			// If the colScrollRegion has a scrollbar visible, reduce the height
            // of the region relative to horizontal scrollbar size
			if (this.WillScrollbarBeShown())
			{
				region.Height -= this.HorizontalScrollBarHeight;
			}

			if ( clipToParent )
				this.Layout.ClipToParent( ref region, true );
		}
		#endregion // GetRegionRect

		#region CheckIfSizeChanged

		internal override void CheckIfSizeChanged()
		{
			UltraGrid grid = this.Layout.Grid as UltraGrid;

			if ( null == grid )
				return;

			if ( grid.IsEventInProgress( GridEventIds.AfterColRegionSize ) )
			{
				// don't fire the event because we are already in the event
				//
				this.eventInterrupted = true;
				return;
			}


			// Make sure that the control is visible and we are not in the process
			// of the first draw.
			//
			if ( ! ( grid.Visible && !this.Hidden && !grid.FirstDraw ) )
				return;

			// If the clipped extent differs from the extent at the last resize
			// then fire the AfterColRegionSize event.
			//
			int newClippedExtentLimit = this.ClippedExtent;

			// The event fires only when the clipped extent changes, and at most once per change.
			if ( newClippedExtentLimit == this.extentLastResize )
				return;

			this.extentLastResize = newClippedExtentLimit;

			ColScrollRegionEventArgs e = new ColScrollRegionEventArgs( this );

			grid.FireEvent( GridEventIds.AfterColRegionSize, e );

			// If an event was skipped while a handler was running, the grid is marked dirty so
			// that the size is checked again.
			if ( this.eventInterrupted )
				this.Layout.DirtyGridElement( false, true );
		}
		#endregion CheckIfSizeChanged

		#region GetBandOrigin

		internal int GetBandOrigin( UltraGridBand band )
		{
			if ( !this.HasExclusiveItems )
				return band.GetOrigin( );

			ViewStyleBase vs = this.Layout.ViewStyleImpl;
			if ( !vs.HasMultiRowTiers )
				return band.GetOrigin( );

			// GetBandExtent also fills the origin cache for this band, so it is called before
			// originCached is read.
			if ( this.lastBand != band )
				this.GetBandExtent( band );

			if ( this.originCached )
				return this.lastBandOrigin;

			// With no exclusive header of the band, the band is placed right after its parent
			// band, found recursively. A root band starts at 0.
			return null != band.ParentBand 
				? this.GetBandOrigin( band.ParentBand ) + this.GetBandExtent( band.ParentBand )
				: 0;
		}
		#endregion // GetBandOrigin

		#region GetBandExtent

		internal int GetBandExtent( UltraGridBand band )
		{
			if ( ! this.HasExclusiveItems || band.UseRowLayoutResolved )
				return band.GetExtent( );

			if ( this.lastBand == band )
				return this.lastBandExtent;

			this.lastBand = band;
			// The cached band extent sums the pre-row and row selector area plus every visible
			// exclusive header of that band. Each header's row selector part is left out so it is
			// not counted twice. The origin comes from the first matching header.
			this.lastBandExtent = band.PreRowAreaExtent + band.RowSelectorExtent;
			this.lastBandOrigin = 0;
			this.originCached = false;

			for ( int i = 0; i < this.ExclusiveItems.Count; i++ )
			{
				HeaderBase header = this.ExclusiveItems[i];

				if ( !header.Hidden && header.Band == band )
				{
					if ( !this.originCached )
					{
						this.originCached = true;
						this.lastBandOrigin = header.OverallOrigin - header.Band.PreRowAreaExtent;
					}

					this.lastBandExtent += ( header.Extent - header.RowSelectorExtent );
				}
			}

			return this.lastBandExtent;
		}
		#endregion // GetBandExtent

		#region Split
		/// <summary>
		/// Splits the column scroll region in two at its horizontal mid point.
		/// </summary>
		/// <returns>New ColScrollRegion.</returns>
		public ColScrollRegion Split( )
		{
			return this.Split( 0 );
		}

		/// <summary>
		/// Splits the column scroll region in two. Places the new column scroll region to the left of the column scroll region and resizes
		/// the existing column scroll region so both fit in the original area.
		/// </summary>
		/// <param name="extent">Extent of the new column scroll region in pixels. If 0 is specified the 
		/// region is split in half.</param>
		/// <returns>New ColScrollRegion.</returns>
		public ColScrollRegion Split( int extent )
		{
			// Only an UltraGrid supports splitting.
			//
			UltraGrid grid = this.Layout.Grid as UltraGrid;				
			if ( grid == null )
			throw new NotSupportedException( Shared.SR.GetString("LE_NotSupportedException_51") );

			// Column scroll regions who's SizingMode is fixed can't be split.
			//
			if ( this.SizingMode == SizingMode.Fixed )
				throw new NotSupportedException( Shared.SR.GetString("LE_NotSupportedException_52") );

			if ( this.ClonedFrom != null )
				throw new ArgumentException( Shared.SR.GetString("LE_ArgumentException_53") );

			if ( extent < 0 )
				throw new ArgumentOutOfRangeException( Shared.SR.GetString("LE_ArgumentOutOfRangeException_54") );

			if ( this.Layout.MaxColScrollRegions > 0 && this.Layout.ColScrollRegions.Count >= this.Layout.MaxColScrollRegions )
				throw new InvalidOperationException( Shared.SR.GetString( "LE_InvalidOperationException_55" ) );

			// Make sure to get the UIElement before doing anything. This is because
			// getting the UIElement also computes the metrics.
			//
			this.Layout.GetUIElement( true, true );

			// Get the clipped exent. We also need to add in the splitter bar's
			// width so there is enough room for the new splitter bar.
			//
			int clippedExtent = this.ClippedExtent;
			int cslrCloseToOrigExtent = extent; 
			int splitterBarWidth = this.Layout.ColScrollRegionSplitterBarWidthResolved;

			if ( extent > 0 && clippedExtent < ( cslrCloseToOrigExtent + splitterBarWidth ) )
			{
				throw new InvalidOperationException( Shared.SR.GetString("LE_InvalidOperationException_56") );
			}

			// Example: clipped extent 500, splitter 6, extent 0 gives (500 - 6) / 2 = 247 for this
			// region and 500 - 253 = 247 for the new one. Any odd pixel goes to the new region. An
			// extent that would leave the remainder no wider than the splitter also causes an even
			// split.
			if ( cslrCloseToOrigExtent <= 0 || clippedExtent - cslrCloseToOrigExtent <= splitterBarWidth )
			{
				// Split in half.
				//
				int totalExtent = clippedExtent;
				clippedExtent = ( clippedExtent - splitterBarWidth ) / 2;
				cslrCloseToOrigExtent = totalExtent - ( clippedExtent + splitterBarWidth );
			}
			else if ( cslrCloseToOrigExtent < clippedExtent )
			{
				// This region keeps what is left after the new region and the splitter. Example:
				// 500 - (100 + 6) = 394.
				clippedExtent = clippedExtent - ( cslrCloseToOrigExtent + splitterBarWidth );
			}
			else
			{
				throw new InvalidOperationException( Shared.SR.GetString("LE_InvalidOperationException_56") );
			}

			if ( clippedExtent <= 0 || cslrCloseToOrigExtent <= 0 )
			{
				throw new InvalidOperationException( Shared.SR.GetString( "LE_InvalidOperationException_57" ) );
			}

			int csrsIndex = this.Index;

			ColScrollRegion newClosing = new ColScrollRegion( this.collectionValue as ColScrollRegionsCollection );

			// The new region takes over the left part at the old origin. It is built before the
			// event so that handlers can inspect it, but it is only inserted into the collection
			// if the event is not canceled.
			newClosing.SetOriginAndExtent( this.Origin, cslrCloseToOrigExtent );

			// Fire the BeforeColRegionSplit event before making any modifications
			// to the column scroll regions. Return null if the event is cancelled.
			//
			if ( null != this.Layout.Grid )
			{
				BeforeColRegionSplitEventArgs e = new BeforeColRegionSplitEventArgs( this, newClosing );
				grid.FireEvent( GridEventIds.BeforeColRegionSplit, e );

				if ( e.Cancel )
					return null;
			}

			

			// This region moves right past the new region and the splitter bar.
			this.SetOriginAndExtent( this.Origin + cslrCloseToOrigExtent + splitterBarWidth, clippedExtent );
			
			// Add the new cslr to the collection
			//
			this.Layout.ColScrollRegions.InternalInsert( newClosing, csrsIndex );

			this.Layout.DirtyGridElement();

			this.NotifyPropChange( PropertyIds.Width );

			return newClosing;
		}
		#endregion Split

		#region HorizontalAdjustment

		internal int HorizontalAdjustment
		{
			get
			{
				return this.Origin - this.Position;
			}
		}

		#endregion HorizontalAdjustment
    
		#region WillScrollbarBeShown (internal overridden)
		
		internal override bool WillScrollbarBeShown( ScrollbarVisibility assumeRowScrollbarsVisible )
		{
			// No scrollbar when there are no bands or the first band is in card view.
			if ( this.Layout.SortedBands.Count < 1 || this.Layout.SortedBands[0].CardView )
				return false;

			Scrollbar scroll = this.ScrollbarResolved;

			switch ( scroll )
			{
				case Scrollbar.Show:
					return true;

				case Scrollbar.ShowIfNeeded:
					{
						int scrollWidth = this.VerticalScrollBarWidth;
						int rsrScroll = 0;

						int overallWidth;
						if ( this.ExclusiveItems.Count < 1 )
							overallWidth = this.Layout.GetOverallExtent( this );
						else
							overallWidth = this.OverallWidth;

						// Special case: the content fits in the full extent but not once a row
						// scrollbar takes its width. The row scrollbar only counts for the last
						// visible region, and when it is assumed to be, or actually is, shown.
						if ( overallWidth <= this.Extent && overallWidth > ( this.Extent - scrollWidth )
							&& this.IsLastVisibleRegion )
						{
							if ( ScrollbarVisibility.Visible == assumeRowScrollbarsVisible 
								|| ScrollbarVisibility.Check == assumeRowScrollbarsVisible 
								&& this.Layout.RowScrollRegions.AreScrollbarsVisible( ScrollbarVisibility.Hidden ) )
								rsrScroll = scrollWidth;
						}

						return overallWidth > this.Extent - rsrScroll;
					}

				case Scrollbar.Hide:
					return false;

				default:
					return true;
			}
		}
		#endregion WillScrollbarBeShown (internal overridden)


		
		#region PositionScrollbar (internal overridden)

		internal override void PositionScrollbar( bool resetScrollInfo )
		{
			// The scrollbar is not repositioned while its thumb is being dragged, since that would
			// fight the drag.
			if ( null != scrollBarInfoValue && scrollBarInfoValue.IsThumbInDrag )
				return;

			if ( !this.scrollbarRectSet )
				return;

			if ( this.IsClone )
			{
				// A clone hands positioning to the original, which owns the real scrollbar.
				this.ClonedFrom.PositionScrollbar( resetScrollInfo );
				return;
			}

			this.scrollbarPositionDirty = false;

			// Hide the scrollbar if this column scroll region is hidden.
			//
			bool willShowScrollbar = ! this.Hidden && this.WillScrollbarBeShown(  ScrollbarVisibility.Check );

			this.ShowScrollbar( willShowScrollbar, resetScrollInfo );
		}

		#endregion // PositionScrollbar (internal overridden)

		#region AdjustWidthDuringColSynch

		internal void AdjustWidthDuringColSynch( HeaderBase headerParam, int adjustment )
		{
			// Adjust the metrics of the visible exclusive items.
			// 
			HeaderBase prevHeader = null;
			ViewStyleBase vs = this.Layout.ViewStyleImpl;
			for ( int i = 0; i < this.ExclusiveItems.Count; i++ )
			{
				HeaderBase header = this.ExclusiveItems[i];

				if ( header.Hidden )
					continue;

				vs.AdjustExclusiveMetrics( this, header, prevHeader );
				prevHeader = header;
			}
		}
		
		#endregion // AdjustWidthDuringColSynch

		#region GetNearestSameBandHeader

		internal VisibleHeader GetNearestSameBandHeader( 
			Point point,
			GridItemBase lastGridItem )
		{
			Rectangle clientRect = new Rectangle( 0, 0, 0, 0 );
			this.GetRegionRect( ref clientRect );
			
			UltraGridBand band = lastGridItem.Band;
			
			Type lastItemType = lastGridItem.GetType();
			
			// Get the column and the group from the pivot item and the last grid item.
			//
			UltraGridGroup pivotGroup = null, lastGridGroup = null;
			UltraGridColumn pivotCol = null, lastGridCol = null;
			if ( null != this.pivotItem )
			{
				if ( lastItemType == typeof( GroupHeader ) && this.pivotItem is GroupHeader )
				{
					lastGridGroup = ((GroupHeader)lastGridItem).Group;
					if ( ((GroupHeader)this.pivotItem).IsGroup )
						pivotGroup = ((GroupHeader)this.pivotItem).Group;
				}
				else if ( lastItemType == typeof( ColumnHeader ) && this.pivotItem is ColumnHeader )
				{
					lastGridCol = ((ColumnHeader)lastGridItem).Column;
					if ( ! ((ColumnHeader)this.pivotItem).IsGroup )
						pivotCol = ((ColumnHeader)this.pivotItem).Column;
				}
				else if ( GridUtils.IsObjectOfType( lastItemType, typeof( UltraGridCell ) ) )
				{
					lastGridCol = lastGridItem.GetColumn( );
					pivotCol = this.pivotItem.GetColumn( );
				}
			}
			
			if ( null != pivotCol )
				pivotGroup = pivotCol.GroupResolved;

			if ( null != lastGridCol )
				lastGridGroup = lastGridCol.GroupResolved;

			HeaderBase pivotGroupHeader = null != pivotGroup ? pivotGroup.Header 
				: ( null != pivotCol ? pivotCol.Header : null );

			HeaderBase lastGridGroupHeader = null != lastGridGroup ? lastGridGroup.Header 
				: ( null != lastGridCol ? lastGridCol.Header : null );

			if ( null != pivotGroupHeader && pivotGroupHeader.Band != lastGridItem.Band )
				pivotGroupHeader = null;

			int pivotGroupLeft = 0, pivotGroupRight = 0;
			if ( pivotGroupHeader != null )
			{
				// Screen left of the pivot header. Fixed headers are shifted into the fixed area,
				// and non-fixed headers are kept to the right of it.
				pivotGroupLeft = pivotGroupHeader.OverallOrigin + this.Origin - this.Position;

				if ( pivotGroupHeader.Band.UseFixedHeadersResolved( this ) )
				{
					if ( pivotGroupHeader.Band.IsHeaderFixed( this, pivotGroupHeader ) )
						pivotGroupLeft += pivotGroupHeader.Band.GetFixedHeaders_OriginDelta( this );
					else
					{
						// Check for a restriction from the left fixed area.
						//
						int leftFixedAreaRight = this.Origin + band.GetLeftFixedHeadersAreaRight( this );

						if ( pivotGroupLeft < leftFixedAreaRight )
							pivotGroupLeft = leftFixedAreaRight;
					}
				}

				pivotGroupRight = pivotGroupLeft + pivotGroupHeader.Extent;
			}

			VisibleHeader nextOrLastVisHeader = null;
			VisibleHeader sameGrpOfGridHeader = null;

			// If the point is to the right of the pivot header then search backwards
			// from the last visible header, otherwise search forwards from the first.
			//
			bool searchBackward = point.X > pivotGroupLeft && null != pivotGroupHeader;

			bool useFixedHeaders = band.UseFixedHeadersResolved( this );
			VisibleHeader alternateHeader = null;
			int leftFixedHeadersAreaRight = 0;
			HeaderBase columnBeingPivoted;
			bool isFixedHeaderBeingPivoted = false;
			bool fixedHeaderBeingPivotedFixedOnLeft = false, fixedHeaderBeingPivotedFixedOnRight = false;
			bool leftAreaExtended = false, rightAreaExtended = false;
			int rightFixedHeadersAreaLeft = 0;
			if ( useFixedHeaders )
			{
				columnBeingPivoted = this.lastPivotItem as HeaderBase;

				if ( null == columnBeingPivoted && null != this.pivotCell )
					columnBeingPivoted = this.pivotCell.Column.Header;
			
				if ( null == columnBeingPivoted )
				{
					UltraGridColumn column = lastGridItem.GetColumn( );
					if ( null != column )
						columnBeingPivoted = column.Header;
				}

				isFixedHeaderBeingPivoted = null != columnBeingPivoted 
					&& band.IsHeaderFixed( this, columnBeingPivoted );

				if ( isFixedHeaderBeingPivoted )
				{
					fixedHeaderBeingPivotedFixedOnLeft = ! columnBeingPivoted.FixOnRightResolved;
					fixedHeaderBeingPivotedFixedOnRight = columnBeingPivoted.FixOnRightResolved;
				}
				
				leftFixedHeadersAreaRight = this.Origin + band.GetLeftFixedHeadersAreaRight( this );

				leftAreaExtended = band.AreNonFixedHeadersScrolledUnderneathFixedHeadersLeft( this );
				rightAreaExtended = band.AreNonFixedHeadersScrolledUnderneathFixedHeadersRight( this );

				rightFixedHeadersAreaLeft = this.Origin + band.GetRightFixedHeadersAreaLeft( this );
			}

			int start;
			if ( searchBackward )
				start = this.VisibleHeaders.Count - 1;
			else
				start = 0;

			int incre = searchBackward ? -1 : 1;

			for ( int i = start; i >= 0 && i < this.VisibleHeaders.Count; i += incre )
			{
				VisibleHeader visHeader = this.VisibleHeaders[i];

				// Compare band and hidden flags since we don't really want to include
				// the hidden headers.
				//
				if ( ! visHeader.Header.Hidden && visHeader.Header.Band == band )
				{
					// Get the overall left and right edges of the header.
					//
					int headerLeft = visHeader.Header.OverallOrigin + this.Origin - this.Position;
					int headerRight = headerLeft + visHeader.Header.Extent;
					
					// Add in the extra width of an auto-fit extended last column.
					// 
					UltraGridColumn tmpCol = visHeader.Header.Column;
					if ( null != tmpCol )
						headerRight += tmpCol.AutoFitExtendLastColumn_WidthDelta;
										
					// If using fixed headers then check against the edges of the fixed areas.
					//
					if ( useFixedHeaders )
					{
						bool isFixedHeader = band.IsHeaderFixed( this, visHeader.Header );
						bool isFixedHeaderFixedOnLeft = false, isFixedHeaderFixedOnRight = false;
						if ( isFixedHeader )
						{
							isFixedHeaderFixedOnLeft = ! visHeader.Header.FixOnRightResolved;
							isFixedHeaderFixedOnRight = visHeader.Header.FixOnRightResolved;

							// Fixed headers are always positioned within the fixed headers area.
							//
							if ( isFixedHeaderFixedOnLeft )
							{
								int leftDelta = band.GetFixedHeaders_OriginDelta( this );
								headerLeft += leftDelta;
								headerRight += leftDelta;
							}
							else
							{
								int rightDelta = band.GetRightFixedHeaders_OriginDelta( this );
								headerLeft -= rightDelta;
								headerRight -= rightDelta;
							}
						}
						else
						{
							// Restrict the non-fixed header to the area between the fixed areas.
							//
							headerLeft = Math.Max( headerLeft, leftFixedHeadersAreaRight );
							headerRight = Math.Min( headerRight, rightFixedHeadersAreaLeft );

							// If the non-fixed header is no longer visible then continue on
							// to the next header.
							//
							if ( headerRight - headerLeft <= 0 )
								continue;
						}

						// Set the alternate header.
						//
						if ( ! isFixedHeaderBeingPivoted && headerLeft >= leftFixedHeadersAreaRight 
							&& point.X < leftFixedHeadersAreaRight )
						{
							if ( searchBackward || null == alternateHeader )
								alternateHeader = visHeader;
						}
						
						// If the fixed header boundary has been crossed then check if
						// the point is beyond the header.
						//
						if ( this.fixedToNonFixedAreaBoundaryCrossed )
						{
							if ( fixedHeaderBeingPivotedFixedOnLeft
								&& headerLeft >= leftFixedHeadersAreaRight 
								&& point.X > headerLeft )
							{
								if ( ! searchBackward || null == alternateHeader )
									alternateHeader = visHeader;
							}
							else if ( fixedHeaderBeingPivotedFixedOnRight
								&& headerRight <= rightFixedHeadersAreaLeft 
								&& point.X > headerRight )
							{
								if ( ! searchBackward || null == alternateHeader )
									alternateHeader = visHeader;
							}
						}

						// Skip headers that are scrolled underneath the fixed headers.
						//
						if ( ! isFixedHeader && ! this.fixedToNonFixedAreaBoundaryCrossed
							&& ( ( fixedHeaderBeingPivotedFixedOnLeft && leftAreaExtended ) 
							|| ( fixedHeaderBeingPivotedFixedOnRight && rightAreaExtended ) )
							|| ! isFixedHeaderBeingPivoted 
							&& ( ( isFixedHeaderFixedOnLeft && leftAreaExtended ) 
							|| ( isFixedHeaderFixedOnRight && rightAreaExtended ) ) )
						{
							continue;
						}

						// If this is not a fixed header and it's beneath the fixed headers (from
						// the left) then use the right edge of the left fixed area as its left.
						//
						if ( ! isFixedHeader && headerLeft < leftFixedHeadersAreaRight )
						{
							headerLeft = leftFixedHeadersAreaRight;
						}
					}

					if ( point.X >= headerLeft )
					{
						// If point.X is between the left and right edges
						// of the header then return this visible header.
						//
						if ( point.X <= headerRight )
						{
							return visHeader;
						}
						else if ( null != pivotGroupHeader && searchBackward 
							&& headerLeft >= pivotGroupRight )
						{
							// Going backwards, this header is to the right of the pivot header.
							//
							nextOrLastVisHeader = visHeader;
							break;
						}
					}
					else if ( null != pivotGroupHeader 
						&& ! searchBackward && headerLeft <= pivotGroupLeft )
					{
						// Going forwards, this header is to the left of the pivot header.
						//
						nextOrLastVisHeader = visHeader;
						break;
					}

					// If the header that is the group header to the passed in group
					// is found then return it as a default in case no next cols were found.
					//
					if ( lastGridGroupHeader == visHeader.Header )
						sameGrpOfGridHeader = visHeader;
				}
			}

			// If we didn't find a header then return the alternate header.
			//
			if ( useFixedHeaders && null == nextOrLastVisHeader )
				nextOrLastVisHeader = alternateHeader;

			// Falls back to the header of the last item's own group. May return null.
			return null != nextOrLastVisHeader ? nextOrLastVisHeader : sameGrpOfGridHeader;
		}
		#endregion // GetNearestSameBandHeader

		#region InternalSetLastPivotItem

		internal void InternalSetLastPivotItem( GridItemBase pivotItem )
		{
			this.lastPivotItem = pivotItem;
			this.fixedToNonFixedAreaBoundaryCrossed = false;
		}
		#endregion // InternalSetLastPivotItem

		#region IsPivotItemFixedHeaderItem

		internal bool IsPivotItemFixedHeaderItem( )
		{
			if ( this.lastPivotItem is HeaderBase || this.lastPivotItem is UltraGridCell )
			{
				HeaderBase pivotHeader = this.lastPivotItem as HeaderBase;

				if ( null == pivotHeader )
					pivotHeader = ((UltraGridCell)this.lastPivotItem).Column.Header;

				return pivotHeader.Band.UseFixedHeadersResolved( this ) 
					&& pivotHeader.Band.IsHeaderFixed( this, pivotHeader );
			}

			return false;
		}
		#endregion // IsPivotItemFixedHeaderItem 

		#region FixedHeaders_DragSelectScrollHelper

		internal bool FixedHeaders_DragSelectScrollHelper( Point mouseLoc, out bool doesNeedScroll, 
			ref int timerInterval, bool performScroll )
		{
			Rectangle clientRect = new Rectangle( 0, 0, 0, 0 );
			this.GetRegionRect( ref clientRect, this.Layout.Grid.ActiveRowScrollRegion );

			doesNeedScroll = false;

			if ( this.lastPivotItem is HeaderBase || this.lastPivotItem is UltraGridCell )
			{
				HeaderBase pivotHeader = this.lastPivotItem as HeaderBase;

				if ( null == pivotHeader )
					pivotHeader = ((UltraGridCell)this.lastPivotItem).Column.Header;

				if ( pivotHeader.Band.UseFixedHeadersResolved( this ) )
				{
					int incrementDelta = 0;
					bool fromNonFixedToFixed = false;
					int leftFixedHeadersRight = pivotHeader.Band.GetLeftFixedHeadersAreaRight( this );


					// Calculate the origin of the non-fixed area left.
					//
					int nonFixedAreaLeft = clientRect.Left 
						+ pivotHeader.Band.GetOrigin( BandOrigin.PreRowArea ) - this.Position
						+ pivotHeader.Band.GetFixedHeaders_OriginDelta( this ) 
						+ pivotHeader.Band.GetExtent( BandOrigin.PreRowArea )
						- pivotHeader.Band.GetFixedHeaders_ExtentDelta( this );

					bool leftAreaExtended = pivotHeader.Band.AreNonFixedHeadersScrolledUnderneathFixedHeadersLeft( this );
					bool rightAreaExtended = pivotHeader.Band.AreNonFixedHeadersScrolledUnderneathFixedHeadersRight( this );
					bool isBeingPivotedFixed = pivotHeader.Band.IsHeaderFixed( this, pivotHeader );
					bool isBeingPivotedFixedOnLeft = isBeingPivotedFixed && ! pivotHeader.FixOnRightResolved;
					bool isBeingPivotedFixedOnRight = isBeingPivotedFixed && pivotHeader.FixOnRightResolved;

					int rightFixedHeadersAreaLeft = this.Origin + pivotHeader.Band.GetRightFixedHeadersAreaLeft( this );

					if ( isBeingPivotedFixedOnLeft )
					{
						if ( mouseLoc.X > clientRect.Left + leftFixedHeadersRight )
						{
							if ( mouseLoc.X <= clientRect.Right && leftAreaExtended )
							{
								// If we are not completely scrolled left then scroll to the left.
								//
								if ( ! this.fixedToNonFixedAreaBoundaryCrossed )
								{
									// Dragging a left-fixed pivot into non-fixed columns that sit
									// under the fixed area first jumps back to the start.
									// timerInterval 1 and fromNonFixedToFixed mean the scroll goes
									// all the way at once, not step by step.
									incrementDelta = -25;
									fromNonFixedToFixed = true;
								}
							}
							else if ( mouseLoc.X > clientRect.Right && nonFixedAreaLeft > clientRect.Right )
							{
								incrementDelta = mouseLoc.X - clientRect.Right;
							}

							// The crossing flag is only set when actually scrolling. The probe
							// call from DoesDragNeedScroll passes performScroll false, so it must
							// not change the state.
							if ( performScroll )
								this.fixedToNonFixedAreaBoundaryCrossed = true;
						}
					}
					else if ( isBeingPivotedFixedOnRight )
					{
						if ( mouseLoc.X < rightFixedHeadersAreaLeft - clientRect.Left )
						{
							if ( mouseLoc.X >= clientRect.Left && rightAreaExtended )
							{
								// If we are not completely scrolled right then scroll to the right.
								//
								if ( ! this.fixedToNonFixedAreaBoundaryCrossed )
								{
									incrementDelta = 25;
									fromNonFixedToFixed = true;
								}
							}
							else if ( mouseLoc.X < clientRect.Left && rightAreaExtended )
							{
								// Unlike the other branches, this adds mouseLoc.X to
								// clientRect.Left rather than subtracting.
								incrementDelta = mouseLoc.X + clientRect.Left;
							}

							if ( performScroll )
								this.fixedToNonFixedAreaBoundaryCrossed = true;
						}
						else if ( this.fixedToNonFixedAreaBoundaryCrossed && leftAreaExtended 
							&& mouseLoc.X < clientRect.X + leftFixedHeadersRight )
						{
							incrementDelta = mouseLoc.X - ( clientRect.X + leftFixedHeadersRight );
						}
					}
					else
					{
						if ( mouseLoc.X > clientRect.Right && nonFixedAreaLeft > clientRect.Right )
						{
							incrementDelta = mouseLoc.X - clientRect.Right;
						}
						else if ( leftAreaExtended && mouseLoc.X < clientRect.X + leftFixedHeadersRight )
						{
							incrementDelta = mouseLoc.X - ( clientRect.X + leftFixedHeadersRight );
						}
						else if ( rightAreaExtended && mouseLoc.X > rightFixedHeadersAreaLeft - clientRect.X )
						{
							incrementDelta = mouseLoc.X - ( rightFixedHeadersAreaLeft - clientRect.X );
						}
					}


					// If the computed increment is not 0 then we need to scroll.
					//
					if ( incrementDelta != 0 )
					{
						doesNeedScroll = true;

						// The timer interval gets shorter the farther the mouse is past the edge.
						// Example: 70 pixels out gives 80 ms, 5 pixels out gives 500 ms.
						int absDelta = Math.Abs( incrementDelta );

						if ( fromNonFixedToFixed )
						{
							timerInterval = 1;
						}
						else if ( absDelta > 100 )
						{
							timerInterval = 40;
						}
						else if ( absDelta > 80 )
						{
							timerInterval = 65;
						}
						else if ( absDelta > 60 )
						{
							timerInterval = 80;
						}
						else if ( absDelta > 50 )
						{
							timerInterval = 100;
						}
						else if ( absDelta > 40 )
						{
							timerInterval = 150;
						}
						else if ( absDelta > 20 )
						{
							timerInterval = 200;
						}
						else if ( absDelta > COL_LINE_SCROLL_DELTA )
						{
							timerInterval = 300;
						}
						else if ( absDelta > 6 )
						{
							timerInterval = 400;
						}
						else
						{
							timerInterval = 500;
						}

						if ( performScroll )
						{
							int val = this.ScrollBarInfo.Value;
							int originalValue = val;

							// If we are scrolling from non-fixed to fixed then completely scroll
							//
							if ( fromNonFixedToFixed )
							{
								if ( ! this.Layout.ViewStyleImpl.HasMultiRowTiers )
								{
									if ( incrementDelta < 0 )
										val = 0;
									else
										val = this.Range;
								}
								else
								{
									if ( pivotHeader.Band.ParentBand == null )
									{
										if ( incrementDelta < 0 )
											val = 0;
										else
											val = this.Range;
									}
									else
									{
										int newPos = this.Position;

										int tmpOrigin, tmpExtent;
										UltraGridBand.GetBandOriginExtent_HorizontalViewStyle( pivotHeader.Band.ParentBand,
											this, ref newPos, out tmpOrigin, out tmpExtent );

										// Under multi-row tiers the jump goes only as far as the
										// parent band's position computed by
										// GetBandOriginExtent_HorizontalViewStyle, not to the very
										// end.
										val = this.Position - newPos;
									}
								}
							}
							else
							{
								int signedDelta = incrementDelta > 0 ? 1 : -1;

								int deltaToAdd;
								// The step size follows the timer interval. Example: 500 ms steps
								// 10 pixels, 200 ms or less steps 40.
								if ( timerInterval > 400 )
								{
									deltaToAdd = COL_LINE_SCROLL_DELTA;
								}
								else if ( timerInterval > 300 )
								{
									deltaToAdd = 20;
								}
								else if ( timerInterval > 200 )
								{
									deltaToAdd = HORIZONTAL_SCROLLBAR_SMALL_CHANGE;
								}
								else
								{
									deltaToAdd = 40;
								}

								val += signedDelta * deltaToAdd;

								// Kept within [Minimum, Maximum - 1].
								val = Math.Max( this.ScrollBarInfo.Minimum, 
									Math.Min( this.ScrollBarInfo.Maximum - 1, val ) );
							}

							this.ScrollBarInfo.Value = val;

							this.InternalScroll( ScrollEventType.ThumbTrack, val - originalValue );
						}
					}

					return true;
				}
			}

			return false;
		}
		#endregion // FixedHeaders_DragSelectScrollHelper

		#region DoesDragNeedScroll

		internal bool DoesDragNeedScroll( Point mouseLoc, ref int timerInterval )
		{
			UltraGridBase gridBase = this.Layout.Grid;
			if ( null != gridBase && ! gridBase.ShouldScrollGridOnDragMoveHelper( mouseLoc ) )
				return false;

			// If rows are selected then don't use FixedHeaders_DragSelectScrollHelper for
			// the auto-scroll.
			//
			UltraGrid grid = this.Layout.Grid as UltraGrid;
			bool selectionEmpty = null != grid && grid.HasSelectedBeenAllocated 
				&& grid.Selected.HasRows;

			bool doesNeedScroll;
			// With rows selected the fixed-header helper is bypassed. When the helper handles the
			// pivot, its answer is final even if it is false.
			if ( ! selectionEmpty 
				&& this.FixedHeaders_DragSelectScrollHelper( mouseLoc, out doesNeedScroll, ref timerInterval, false ) )
				return doesNeedScroll;

			// Use the rect in which to do data scrolling.
			//
			Rectangle clientRect = new Rectangle( 0, 0, 0, 0 );
			this.GetRegionRect( ref clientRect, this.Layout.Grid.ActiveRowScrollRegion );

			int absDelta = 0;
			
			// If we are inside of our client area we don't need to scroll so return false.
			//
			if ( mouseLoc.X >= clientRect.Left 
				&& mouseLoc.X <= clientRect.Right )
			{
				return false;
			}

			// Determine how far we are left or right of the left/right boundaries
			// of the client area.
			//
			if ( mouseLoc.X < clientRect.Left )
			{
				absDelta = clientRect.Left - mouseLoc.X;
			}
			else
			{
				absDelta = mouseLoc.X - clientRect.Right;
			}

			if ( absDelta > 100 )
			{
				timerInterval = 40;
			}
			else if ( absDelta > 80 )
			{
				timerInterval = 65;
			}
			else if ( absDelta > 60 )
			{
				timerInterval = 80;
			}
			else if ( absDelta > 50 )
			{
				timerInterval = 100;
			}
			else if ( absDelta > 40 )
			{
				timerInterval = 150;
			}
			else if ( absDelta > 20 )
			{
				timerInterval = 200;
			}
			else if ( absDelta > COL_LINE_SCROLL_DELTA )
			{
				timerInterval = 300;
			}
			else if ( absDelta > 6 )
			{
				timerInterval = 400;
			}
			else
			{
				timerInterval = 500;
			}

			return true;
		}
		#endregion // DoesDragNeedScroll

		#region DoDragScroll

		internal void DoDragScroll( Point mouseLoc, int timerInterval )
		{
			UltraGrid grid = this.Layout.Grid as UltraGrid;
			bool selectionEmpty = null != grid && grid.HasSelectedBeenAllocated 
				&& grid.Selected.HasRows;

			bool doesNeedScroll;
			if ( ! selectionEmpty 
				&& this.FixedHeaders_DragSelectScrollHelper( mouseLoc, out doesNeedScroll, ref timerInterval, true ) )
				return;

			// Use the rect in which to do data scrolling.
			//
			Rectangle regionRect = new Rectangle( 0, 0, 0, 0 );
			this.GetRegionRect( ref regionRect, this.Layout.Grid.ActiveRowScrollRegion );

			// Now determine whether we are sitting on the left or right of the
			// region rect.
			//
			ScrollEventType scrollType = ScrollEventType.SmallDecrement;

			if ( mouseLoc.X < regionRect.Left )
				scrollType = ScrollEventType.SmallDecrement;
			else if ( mouseLoc.X > regionRect.Right )
				scrollType = ScrollEventType.SmallIncrement;
			else
				return;
			
			// Make the delta a function of the timer interval.
			//
			int deltaToAdd;
			// DoDragScroll uses larger steps than the fixed-header path. Example: timerInterval
			// 150 steps 80 pixels.
			if ( timerInterval > 400 )
			{
				deltaToAdd = COL_LINE_SCROLL_DELTA;
			}
			else if ( timerInterval > 300 )
			{
				deltaToAdd = HORIZONTAL_SCROLLBAR_SMALL_CHANGE;
			}
			else if ( timerInterval > 200 )
			{
				deltaToAdd = 50;
			}
			else
			{
				deltaToAdd = 80;
			}

			int val = this.ScrollBarInfo.Value;
			int originalValue = val;

			int signedDelta = scrollType == ScrollEventType.SmallIncrement ? deltaToAdd : -deltaToAdd;
			val += signedDelta;

			// The scrollbar value is clamped into [Minimum, Maximum - 1]. InternalScroll then
			// applies a small scroll in the chosen direction.
			this.ScrollBarInfo.Value = Math.Max( this.ScrollBarInfo.Minimum, 
				Math.Min( this.ScrollBarInfo.Maximum - 1, val < 0 ? 0 : val ) );

			this.InternalScroll( scrollType, deltaToAdd );
		}
		#endregion // DoDragScroll

		#region RaiseScrollPatternScrollPercentPropertyIdChanged

		internal override void RaiseScrollPatternScrollPercentPropertyIdChanged( )
		{
			double oldValue = this.oldScrollPercent;
			double newValue = this.ScrollBarInfo.GetScrollPercent( );
			// Unchanged percentages raise no automation events. oldScrollPercent is only updated
			// once every intersection element has been told.
			if ( oldValue == newValue )
				return;

			foreach ( RowScrollRegion rsr in this.Layout.RowScrollRegions )
			{
				RowColRegionIntersectionUIElement elem = this.GetUIElement( rsr );
				if ( null != elem )
				{
					elem.RaiseUIAutomationPropertyChangedEventInternal( AutomationPropertyIds.ScrollPatternHorizontalScrollPercentPropertyId,
						oldValue, newValue );

					elem.RaiseUIAutomationEventInternal( AutomationEventIds.StructureChangedEventId );
				}
			}

			this.oldScrollPercent = newValue;
		}
		#endregion // RaiseScrollPatternScrollPercentPropertyIdChanged

		#region ColScrollRegionTypeConverter

		/// <summary>
        /// This class supports the designer's code serialization for <b>ColScrollRegion</b> instances.
		/// </summary>
		public sealed class ColScrollRegionTypeConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// <b>Returns whether this converter can convert the object to the specified type.</b>
			/// </summary>
			/// <param name="context"><b>ITypeDescriptor context</b></param>
			/// <param name="destinationType">A <b>Type</b> that represents the type to convert the value to.</param>
			/// <returns>A Boolean indicating whether or not the object can be converted to the specified type.</returns>
			public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType) 
			{
				// Return whether this converter can convert from the given type to 
				// another type.
				//
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
					return true;

				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// <b>Converts a ColScrollRegion instance to another type. </b>
			/// </summary>
			/// <param name="context"><b>ITypeDescriptor context</b></param>
			/// <param name="culture">A <b>CultureInfo</b> that represents the current culture.</param>
			/// <param name="value">Value to Convert</param>
			/// <param name="destinationType">A <b>Type</b> that represents the type to convert the value to.</param>
			/// <returns>The object being converted</returns>
			public override Object ConvertTo (System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value, Type destinationType) 
			{
				if (destinationType == null)
					throw new ArgumentNullException( Shared.SR.GetString("LE_ArgumentNullException_20") );

				// Convert the object if the destination type is an InstanceDescriptor.
				//
				if (	(destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
					&&	(value is ColScrollRegion)	)
				{
					ColScrollRegion s = (ColScrollRegion)value;
					
					// Designer code recreates the region through the public int constructor,
					// passing the extent. Only the width is carried this way.
					System.Reflection.ConstructorInfo ctor = typeof(ColScrollRegion).GetConstructor(
						new Type[] {typeof(int)});

					// Only return the instance descriptor if the constructor is found.
					//
					if (ctor != null)
						return new System.ComponentModel.Design.Serialization.InstanceDescriptor(
							ctor, new object[] {s.Extent}, false);
				}


				// Otherwise, let the base class handle this type of conversion.
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}

		#endregion // ColScrollRegionTypeConverter
    }
}
