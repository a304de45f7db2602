using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Automation.Provider;

using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Shared;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.Layout;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.Printing;
namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Base class for row display element
	/// </summary>
	public abstract class RowUIElementBase : AdjustableUIElement
	{
		#region Private Members

		private System.Drawing.Rectangle clipSelfRect = System.Drawing.Rectangle.Empty;
		private bool hookedIntoNotifications = false;

		private bool overlapTopBorder = false;
        internal System.Drawing.Rectangle lastClipRect = Rectangle.Empty;
		private bool inFirstCardAreaCol;
		private bool inFirstCardAreaRow;
		private bool inLastCardAreaCol;		
        internal UltraGridRow contextRow;
		internal bool hasMergedCells;
		internal bool topBorderOverlappedWithHeaders = false;
		internal UIElementBorderStyle rowBorderStyle;
		internal bool isMouseOverSelectorOrCellArea = false;
		internal VisibleRow visibleRow = null;

		private SubObjectPropChangeEventHandler subObjectPropChangeHandler;
		private SubObjectDisposedEventHandler rowDisposedHandler;
		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">The parent element</param>
		public RowUIElementBase( UIElement parent ) : base( parent, true, false )
		{
		}
		#endregion Constructor

		#region CreateRowCellAreaUIElement
		/// <summary>
		/// Returns the element that represents the cell area
		/// </summary>
		/// <param name="oldElems">The <see cref="UIElementsCollection"/> that is being repositioned.  May be passed into constructor in order to pull off and existing element to update its rect.</param>
		protected abstract RowCellAreaUIElementBase CreateRowCellAreaUIElement( UIElementsCollection oldElems );
		#endregion CreateRowCellAreaUIElement

		#region CreateRowSelectorUIElement
		/// <summary>
		/// Returns the element that represents the row selector area.
		/// </summary>
		/// <param name="oldElems">The <see cref="UIElementsCollection"/> that is being repositioned.  May be passed into constructor in order to pull off and existing element to update its rect.</param>
		protected abstract RowSelectorUIElementBase CreateRowSelectorUIElement( UIElementsCollection oldElems );
		#endregion CreateRowSelectorUIElement

		#region CreatePreRowAreaUIElement

		/// <summary>
		/// Returns the element that represents the row selector area.
		/// </summary>
		/// <param name="oldElems">The <see cref="UIElementsCollection"/> that is being repositioned.  May be passed into constructor in order to pull off and existing element to update its rect.</param>
		protected abstract PreRowAreaUIElement CreatePreRowAreaUIElement( UIElementsCollection oldElems );
		#endregion CreatePreRowAreaUIElement

		#region CreateUIAutomationProvider
		/// <summary>
		/// Creates the UI automation provider of the row.
		/// </summary>
		protected override IRawElementProviderFragment CreateUIAutomationProvider()
		{
			RowColRegionIntersectionUIElement intersectionElem = this.GetAncestor( typeof( RowColRegionIntersectionUIElement ) ) as RowColRegionIntersectionUIElement;
			if ( null != intersectionElem )
				return intersectionElem.GetRowUiaProviderStub( this.Row ).Provider;

			return null;
		}
		#endregion CreateUIAutomationProvider

		#region UIAutomationProvider
		/// <summary>
		/// Returns the UI automation provider of the row.
		/// </summary>
		public override IRawElementProviderFragment UIAutomationProvider
		{
			get
			{
				return this.CreateUIAutomationProvider( );
			}
		}
		#endregion UIAutomationProvider

		#region IsUiaElement
		/// <summary>
		/// Indicates whether this element is exposed through UI automation.
		/// </summary>
		public override bool IsUiaElement
		{
			get { return true; }
		}
		#endregion IsUiaElement

		#region Row
		internal UltraGridRow Row
		{
			get
			{
				return contextRow;
			}
		}
		#endregion Row

		#region VisibleRow
		internal VisibleRow VisibleRow
		{
			get
			{
				return this.visibleRow;
			}
		}
		#endregion VisibleRow

        /// <summary>
        /// Returns the role associated with this element.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get { return StyleUtils.GetRole(this.Row.BandInternal, StyleUtils.Role.Row); }
        }

		#region InitializeRow

		internal protected void InitializeRow( UltraGridRow row )
		{
			// Handlers for any earlier row are removed before the element is rebound, so a reused
			// element does not receive events from a row it no longer shows.
			this.UnhookRromRowNotifications( );

			// Also set the PrimaryContext of this element.
			// 
			this.PrimaryContext = row;

            this.contextRow = row;
            this.clipSelfRect = Rectangle.Empty;

            // We only need to hook into these events for card rows
            if ( row.IsCard )
            {
                this.hookedIntoNotifications = true;
                row.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                row.SubObjectDisposed += this.RowDisposedHandler;
            }
		}
		#endregion InitializeRow

		#region InitializeVisibleRow

		internal protected void InitializeVisibleRow( VisibleRow visibleRow )
		{
			this.visibleRow = visibleRow;
		}
		#endregion InitializeVisibleRow

		#region GetRowAreaUnderCursor
		private bool GetRowAreaUnderCursor(out RowArea rowArea, UltraGrid grid)
		{
			Point clientPoint = grid.EditorContainerControl.PointToClient( Control.MousePosition );
			UIElement uiElement = this.ElementFromPoint( clientPoint );
			// A point with no element, or one inside the pre-row area, is reported as
			// GroupByRowArea and the method returns false. The DoubleClickRow event is then not
			// fired.
			bool excludePreRowArea = uiElement != null ? uiElement.GetAncestor( typeof(PreRowAreaUIElement)) == null : false;
			if (excludePreRowArea)
			{
				if (uiElement.GetAncestor(typeof(RowSelectorUIElementBase)) != null)
					rowArea = RowArea.RowSelectorArea;
				else if (uiElement.GetAncestor(typeof(RowAutoPreviewUIElement)) != null)
					rowArea = RowArea.RowPreviewArea;
				else if (uiElement.GetAncestor(typeof(CellUIElementBase)) != null)
					rowArea = RowArea.Cell;
				else
					rowArea = RowArea.CellArea;
			}
			else
				rowArea = RowArea.GroupByRowArea;

			return excludePreRowArea;
		}
		#endregion GetRowAreaUnderCursor

		#region OnSubObjectPropChanged
		/// <summary>
		/// Triggred when one of the sub objects fires the SubObjectPropChanged event
		/// </summary>
		protected virtual void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
            this.Row.InvalidateElem(this, true);
		}
		#endregion OnSubObjectPropChanged

		#region OnRowDisposed

		private void OnRowDisposed( SubObjectBase obj )
		{
			this.UnhookRromRowNotifications( );
		}
		#endregion OnRowDisposed

		#region SubObjectPropChangeHandler

		/// <summary>
		/// Returns the event handler.
		/// </summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				// The delegate is created lazily and cached, so subscribing and unsubscribing use
				// the same instance.
				if (this.subObjectPropChangeHandler == null)
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);

				return this.subObjectPropChangeHandler;
			}
		}
		#endregion SubObjectPropChangeHandler

		#region RowDisposedHandler

		/// <summary>
		/// Returns the event handler.
		/// </summary>
		protected SubObjectDisposedEventHandler RowDisposedHandler
		{
			get
			{
				if (this.rowDisposedHandler == null)
					this.rowDisposedHandler = new SubObjectDisposedEventHandler( this.OnRowDisposed );

				return this.rowDisposedHandler;
			}
		}
		#endregion RowDisposedHandler

		#region UnhookRromRowNotifications
		private void UnhookRromRowNotifications()
		{
			// We only listen to row's notifications if it is a card row, so we can skip this if the flag is false.
			if ( this.hookedIntoNotifications == false )
				return;

			// The flag is cleared before the handlers are removed. A second call, for example from
			// dispose after the row was disposed, then returns early.
			this.hookedIntoNotifications = false;

			UltraGridRow row = this.Row;
			if ( row != null )
			{
				// The cached delegate instances are reused so that -= removes exactly the handlers
				// that += added.
				row.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				row.SubObjectDisposed -= this.RowDisposedHandler;
			}
		}
		#endregion UnhookRromRowNotifications

		#region GetItemNearestPoint
        internal Infragistics.Shared.ISelectableItem GetItemNearestPoint( System.Drawing.Point point, Infragistics.Shared.ISelectableItem lastItem )
		{

			// When selection is extended from a row, the result is always this row. When it is
			// extended from anything other than a cell, the result is null.
			if ( lastItem is UltraGridRow )
				return this.Row;

			if ( !( lastItem is UltraGridCell ) )
				return null;

			RowCellAreaUIElement cellsArea = this.GetDescendant( typeof(RowCellAreaUIElement) ) as RowCellAreaUIElement;

			if ( null == cellsArea )
				return null;

			CellUIElementBase nearestElem = null;
			int minDist = 0;

			for (int i = 0; i < cellsArea.ChildElements.Count; i++)
			{
				UIElement uiElem = cellsArea.ChildElements[i];

				CellUIElementBase cellUIElem = uiElem as CellUIElementBase;
                
				if ( null == cellUIElem )
					continue;

				System.Drawing.Rectangle cellRect = cellUIElem.Rect;

				// A cell that contains the point is returned at once, without checking the
				// remaining cells.
				if ( cellRect.Contains( point ) )
					return cellUIElem.Cell;

				// calc dist
				int dist = 0;
				if ( point.X < cellRect.Left )
					dist += cellRect.Left - point.X;
				else if ( point.X > cellRect.Right )
					dist += point.X - cellRect.Right;

				if ( point.Y < cellRect.Top )
					dist += cellRect.Top - point.Y;
				else if ( point.Y > cellRect.Bottom )
					dist += point.Y - cellRect.Bottom;

				if ( null == nearestElem || dist < minDist )
				{
					nearestElem = cellUIElem;
					minDist = dist;
				}
			}

			return null != nearestElem ? nearestElem.Cell : null;
		}
		#endregion GetItemNearestPoint

		#region OverlapTopBorder
		/// <summary>
		/// Initialize the OverlapTopBorder property.
		/// </summary>
		/// <param name="overlapTopBorder"></param>
		internal void InitializeOverlapTopBorder( bool overlapTopBorder )
		{
			this.overlapTopBorder = overlapTopBorder;
			// Setting the overlap flag always resets the header-overlap flag. Callers that need it
			// must set InitializeTopBorderOverlappedWithHeaders afterwards.
			this.topBorderOverlappedWithHeaders = false;
		}

		/// <summary>
		/// Indicates weather the top border of this row should overlap
		/// the bottom border of the row before it.
		/// </summary>
		internal bool OverlapTopBorder { get { return this.overlapTopBorder; } }
		#endregion OverlapTopBorder

		#region TopBorderOverlappedWithHeaders
		
		internal void InitializeTopBorderOverlappedWithHeaders( bool topBorderOverlappedWithHeaders )
		{
			this.topBorderOverlappedWithHeaders = topBorderOverlappedWithHeaders;
		}
		#endregion TopBorderOverlappedWithHeaders

		#region InFirstCardAreaCol
		internal bool InFirstCardAreaCol
		{
			get{ return this.inFirstCardAreaCol; }
			set{ this.inFirstCardAreaCol = value; }
		}	
		#endregion InFirstCardAreaCol

		#region InFirstCardAreaRow
		internal bool InFirstCardAreaRow
		{
			get{ return this.inFirstCardAreaRow; }
			set{ this.inFirstCardAreaRow = value; }
		}	
		#endregion InFirstCardAreaRow

		#region InLastCardAreaCol
		internal bool InLastCardAreaCol
		{
			get{ return this.inLastCardAreaCol; }
			set{ this.inLastCardAreaCol = value; }
		}	
		#endregion InLastCardAreaCol

		#region MergeRowSelectorTop

		private bool MergeRowSelectorTop
		{
			get
			{
				UltraGridRow row = this.Row;

				// If top border of the row is supposed to be overlaped, and top borders
				// of the row selectors are merged with the top border of the pre row area
				// then RowUIElement.LastClipRect needs to be updated to account for that,
				// otherwise row's single pixel top row selector will get clipped. Also
				// if the overlapping needs to be turned off for whatever reason, previous
				// row needs to be invalidated as well, or artifacts can appear.
				//
				bool retVal = true;

				// The result defaults to true and is cleared in three cases. When the visible row
				// has a header, only ExtendFirstColumn and SeparateElement keep the merge. Under a
				// group-by parent, merging happens only when the visible row has no parent visible
				// row. Otherwise the scroll region's visible rows are searched for this row, and
				// row spacing on either side, or a band change on a tier above 0 without a header
				// in a multi-row-tier view, prevents the merge.
				UltraGridRow parentRow = row.ParentRow;
				VisibleRow visibleRow = this.VisibleRow;

				if ( null != visibleRow && visibleRow.HasHeader )
				{
					UltraGridBand band = row.Band;
					if ( null != band )
					{
						switch ( band.RowSelectorHeaderStyleResolved )
						{
							case RowSelectorHeaderStyle.ExtendFirstColumn:
							case RowSelectorHeaderStyle.SeparateElement:
								break;
							case RowSelectorHeaderStyle.Default:
							case RowSelectorHeaderStyle.None:
							case RowSelectorHeaderStyle.ColumnChooserButton:
							case RowSelectorHeaderStyle.ColumnChooserButtonFixedSize:
							default:
								retVal = false;
								break;
						}
					}
				}
					// If parent row is a group by row, then do not merge the row selector top
					// because there will be a separate row selector there (for the group by row).
					//
				else if ( parentRow is UltraGridGroupByRow )
				{
					// Find out if the row we are considering is the first one in its group by
					// ancestors. If it is, then it means we have merged row selectors. If it's not
					// then this row doesn't have a merged single pixel row selector.
					//
					if ( null != visibleRow )
					{
						VisibleRow parentVisibleRow = visibleRow.ParentVisibleRow;
						if ( null != parentVisibleRow )
							retVal = false;
					}
				}
					// Get the info about the band headers from the visible rows collection.
					// Also exclude the band header from counting.
					//
				else
				{
					RowScrollRegion rsr = (RowScrollRegion)this.GetContext( typeof( RowScrollRegion ), true );
					if ( null != rsr )
					{
						VisibleRowsCollection rows = rsr.VisibleRows;

						VisibleRow prevVisibleRow = null;
						// prevVisibleRow holds the entry just before this row in scroll order. The
						// loop stops at the first entry whose Row is this row.
						for ( int i = 0; i < rows.Count; i++ )
						{
							if ( rows[i].Row == row )
							{
                                // If the row is separated from the previous row by row spacing, then do not merge it.
                                if (row.RowSpacingBeforeResolved > 0
                                    || (prevVisibleRow != null 
                                        && prevVisibleRow.Row.RowSpacingAfterResolved > 0))

								{
									retVal = false;
									break;
								}
								else if ( prevVisibleRow != null &&
									row.Band != prevVisibleRow.Band &&
									rows[i].Tier > 0 &&
									false == rows[i].HasHeader
                                    && row.Layout.ViewStyleImpl.HasMultiRowTiers
									)
								{
									// Top left corner of a band header can have rounded corner
									// depeneding on header style. But there are no single pixel row selectors supported 
									// for rows. So always exclude band headers from counting.
									//
									retVal = false;
									break;
								}

								break;
							}		
						
							prevVisibleRow = rows[i];
						}
					}
				}

				return retVal;
			}
		}
		#endregion MergeRowSelectorTop

		#region InitCachedInfo

		internal void InitCachedInfo( UltraGridRow row )
		{
            this.rowBorderStyle = row.BorderStyleResolved;
		}
		#endregion InitCachedInfo

		#region InvalidateIfHotTracked
		internal bool InvalidateIfHotTracked()
		{
			// When the row is hot-tracked, the row and the first hot-tracked cell are invalidated
			// and the method returns true. Otherwise it returns false.
			if ( this.isMouseOverSelectorOrCellArea )
			{
				// Invalidate.
				//
				RowCellAreaUIElementBase.OnMouseEnterLeaveHelper( this, this.isMouseOverSelectorOrCellArea );

				// Invalidate the cell area if it was in response to the mouse hit detection.
				//
				UIElement cellAreaElem = this.GetDescendant( typeof(RowCellAreaUIElementBase) );
				if ( null != cellAreaElem && cellAreaElem.HasChildElements )
				{
					foreach ( UIElement childElem in cellAreaElem.ChildElements )
					{
						CellUIElementBase cellUIElem = childElem as CellUIElementBase;
                        
						if ( null == cellUIElem )
							continue;

						if ( cellUIElem.InvalidateIfHotTracked( ) )
							break;
					}
				}

				return true;
			}

			return false;
		}
		#endregion InvalidateIfHotTracked

		#region GetResolvedClipSelfRect
		internal System.Drawing.Rectangle GetResolvedClipSelfRect( )
		{
			System.Drawing.Rectangle drawRect = this.DrawingClipRect;
			System.Drawing.Rectangle csr = this.DrawingClipSelfRect;
			// An empty clip-self rect leaves the drawing clip rect unchanged, so it is not
			// intersected down to empty.
			if ( !csr.IsEmpty )
				drawRect = System.Drawing.Rectangle.Intersect( drawRect, csr );

			return drawRect;
		}
		#endregion GetResolvedClipSelfRect

		#region Offset
		/// <summary>
		/// Adjusts the element position by the specified offset.
		/// </summary>
		public override void Offset( int deltaX, int deltaY, bool recursive )
		{
			// Offset the clip self rect.
			//
			if ( !this.clipSelfRect.IsEmpty )
				this.clipSelfRect.Offset( deltaX, deltaY );

			base.Offset( deltaX, deltaY, recursive );
		}
		#endregion Offset	
	
		#region OnDispose

		/// <summary>
		/// Disposes the element
		/// </summary>
		protected override void OnDispose( )
		{
			// Call this here instead of overloading OnSubObjectDisposed
			//
			this.UnhookRromRowNotifications( );

			base.OnDispose( );
		}
		#endregion OnDispose	
	
		#region GetContext
		/// <summary>
		/// Returns objects of the specified context type.
		/// </summary>
		/// <param name="type">Indicates the element type</param>
		/// <param name="checkParentElementContexts">If true, element will check on the context of its parent elements (i.e. containing elements)</param>
		/// <returns>The context object. Returns null if not found.</returns> 
		public override object GetContext(System.Type type, bool checkParentElementContexts)
		{
			// We have to check for a null row before getting the parent collection.
			// This function should return null if we don't have the info necessary to make the call.
			//
			if ( typeof( RowsCollection ) == type && this.Row != null )
				return this.Row.ParentCollection;

			if ( typeof( UltraGridBand ) == type && this.Row != null && this.Row.Band != null )
				return this.Row.Band;

			if ( typeof( VisibleRow ) == type && null != this.VisibleRow )
				return this.VisibleRow;

			return base.GetContext( type, checkParentElementContexts );
		}
		#endregion GetContext	
	
		#region RowLayoutDesignerElement
		private bool RowLayoutDesignerElement
		{
			get
			{
				// Use the row layout designer element flag on the DataAreaUIElement to
				// find out whether this element is used by the designer.
				//
				DataAreaUIElement dataArea = (DataAreaUIElement)this.GetAncestor( typeof( DataAreaUIElement ) );
				if ( null != dataArea )
					return dataArea.RowLayoutDesignerElement;

				return false;
			}
		}
		#endregion // RowLayoutDesignerElement

		#region ContinueDescendantSearch

		/// <summary>
		/// Indicates whether a GetDescendant call on this element should continue with its child element or stop prior.
		/// </summary>
		/// <param name="type">Type to search on.</param>
		/// <param name="contexts">Array of contexts.</param>
		/// <returns>true to indicate that the child elements should also be checked.</returns>
		override protected bool ContinueDescendantSearch( Type type, object[] contexts )
		{
			if ( null != contexts )
			{
				UltraGridRow thisRow = this.Row;
				// The first non-null context that is a row, a cell, a non-group header under the
				// conditions below, or a merged cell decides the result. Other contexts are
				// skipped.
				for ( int i = 0; i < contexts.Length; i++ )
				{
					object obj = contexts[i];

					if ( null == obj )
						continue;
	
					if ( obj is UltraGridRow )
						return obj == thisRow;

					// We have to check the type first before trying to cast the object.
					if ( obj is UltraGridCell )
						return ( (UltraGridCell)obj ).Row == thisRow;

					if ( obj is HeaderBase 
						// Don't pass filter elements.
						&& !( obj is GroupHeader )
						)
					{
						// A non-group header is not searched for inside this row unless the band
						// uses row layout with column headers in the same area as the cells.
						if ( thisRow != null && ( !thisRow.Band.UseRowLayoutResolved || thisRow.Band.AreColumnHeadersInSeparateLayoutArea ) )
						    return false;
					}

					// If there is no cell area merged cell (such as merged cell in the group-by
					// row area which contains the drag-n-drop shadow), then don't traverse the into
					// the children.
					if ( obj is MergedCell )
						return false;
				}
			}
			
			return true;
		}
		#endregion // ContinueDescendantSearch

		#region PositionChildElements
		/// <summary>
		/// Determines the child elements' positions
		/// </summary>
		protected override void PositionChildElements()
		{
			UltraGridRow row = this.Row;
			UltraGridBand band = row.BandInternal;

			// Init cached info so we don't need to constanly 
			// lookup some properties.
			//
			this.InitCachedInfo( row );

			if ( row.IsCard )
				this.PositionChildElementsForCardArea( );
			else
			{
				int preRowAreaExtent = row.PreRowAreaExtentResolved;
				int selectorsExtent = row.RowSelectorExtentResolved;

				System.Drawing.Rectangle rect = this.Rect;

				// The old children are kept so the Create methods can pull existing elements out
				// and reuse them. Setting childElementsCollection to null makes ChildElements
				// start a new collection. Whatever was not reused is disposed at the end, so that
				// disposal must come after all elements are created.
				UIElementsCollection oldChildElements = this.ChildElements;
				
			        //set the collection to null so it gets recreated
				this.childElementsCollection = null;
				    
				System.Drawing.Rectangle preRowAreaRect = new System.Drawing.Rectangle();	// declares and initilaizes empty rect

				// Skip the pre-row area for the layout designer element.
				//
				if ( ! this.RowLayoutDesignerElement && preRowAreaExtent > 0 )
				{
					// get a rect the same height as the row but as wide as the max extent
					preRowAreaRect = rect;
					preRowAreaRect.Width = preRowAreaExtent;

					// reduce the incoming rect since the pre-row area is to the left of the
					// selectors or the data areas
					rect.Width -= preRowAreaExtent;
					rect.Offset(preRowAreaExtent, 0);

					// Each area is created only if its rect intersects the parent rect, so areas
					// scrolled out of view get no element.
					if ( preRowAreaRect.IntersectsWith( this.Parent.Rect ) )
					{
						// create the pre-row area element
						PreRowAreaUIElement preRowAreaElem = this.CreatePreRowAreaUIElement( oldChildElements );
					
						// set the pre-row area element's rect
						preRowAreaElem.Rect = preRowAreaRect;

						// add the pre-row area element as a child
						this.ChildElements.Add(preRowAreaElem);
					}
				}

                //  need to add the selectors area
				if ( selectorsExtent > 0 )
				{
					// get a rect the same height as the incoming rect but as wide as the max
					// extent
					System.Drawing.Rectangle selectorsRect = rect;
					selectorsRect.Width = selectorsExtent;

					// reduce the incoming rect since the selectors area is to the left of the
					// data area
					rect.Width -= selectorsExtent;
					rect.Offset(selectorsExtent, 0);

					// Check for the shared border here.
					//

					// If merged border, move the single pixel data area border and expand
					// it so it overlaps the single pixel selectors area border to the left.
					//
					if ( band.Layout.CanMergeAdjacentBorders( this.rowBorderStyle ) )
					{
						// The data area is moved one pixel left and widened by one so its left
						// border is drawn over the selector's right border. Without this, two
						// adjacent single-pixel borders would show as a double line.
						rect.X--; rect.Width++;
					}

					// If top borders of data area and row selectors area need to be merged,
					// then move the top row selector cells up and make sure
					// their height is increased to exclude the top border.
					//
					if (this.overlapTopBorder)
					{
						// With an overlapped top border the selectors start one pixel lower and
						// lose one pixel of height, so they stay below the border shared with the
						// row above. For example, Y 40 and height 20 become Y 41 and height 19.
						selectorsRect.Y++;
						selectorsRect.Height--;
					}

					if ( selectorsRect.IntersectsWith( this.Parent.Rect ) )
					{
						// create the row selector area element
						RowSelectorUIElementBase selectorsAreaElem = this.CreateRowSelectorUIElement( oldChildElements );

						if ( band.Layout.CanMergeAdjacentBorders( band.BorderStyleRowSelectorResolved ) )
						{
							// If row selectors are at left, then extend the left by one pixel so
							// that it can draw over the adjacent border of the band origin.
							// Only the display layout is taken into account for the single border calcs.
							//
							if ( band.GetOrigin( BandOrigin.RowSelector ) == 0 &&
								band.Layout.IsDisplayLayout )
							{
								// Selectors at band origin 0 grow one pixel to the left so they
								// draw over the adjacent border of the band origin. This applies
								// only on the display layout.
								selectorsRect.X--; 
								selectorsRect.Width++;
							}

							// If top borders of the pre-row area and row selectors area need to be
							// merged, then change row selectors rect accordingly.
							//
							if ( this.MergeRowSelectorTop )							
							{
								// This undoes the one-pixel shift above when the selector top
								// merges with the pre-row area top. The selectors then reach the
								// shared top border again.
								selectorsRect.Y--;
								selectorsRect.Height++;
							}
						}

						// set the row selector area element's rect
						selectorsAreaElem.Rect = selectorsRect;

						// add the row selector area element as a child
						this.ChildElements.Add(selectorsAreaElem);
					}

				}
					
				// set the rect for the cell area element if the rect intersects the
				// parent's rect
				if ( rect.IntersectsWith( this.Parent.Rect ) )
				{
					// create the cell area element
					RowCellAreaUIElementBase cellAreaElem = this.CreateRowCellAreaUIElement( oldChildElements );
					cellAreaElem.Rect = rect;

					// add the sell area element as a child
					this.ChildElements.Add(cellAreaElem);
				}

				// This disposes only old elements that were not moved into the new collection.
				// Running it earlier would dispose elements that are still being reused.
				if ( null != oldChildElements )
				{
					oldChildElements.DisposeElements( );                    
				}
			        
					
			}

			// Set up the row element tooltip.
			GridUtils.SetupElementToolTip( this, row.ToolTipText, false );
		}
		#endregion PositionChildElements		

		#region PositionChildElementsForCardArea
		private void PositionChildElementsForCardArea()
		{
			UltraGridRow row = this.Row;
			UIElementsCollection oldChildElements = this.ChildElements;
			
			this.childElementsCollection = null;

			int yPos = 0;

			// add the card caption element
			if ( row.Band.CardSettings.ShowCaption ) 
			{
				CardCaptionUIElement	captionElem = (CardCaptionUIElement)ExtractExistingElement( oldChildElements, typeof(CardCaptionUIElement), true );
				if ( null == captionElem )
					captionElem = new CardCaptionUIElement( this );

				System.Drawing.Rectangle captionRect = this.RectInsideBorders;
				captionRect.Height = row.Band.CardCaptionHeight;

				// Reserve space for card borders.
				//
				if ( UIElementBorderStyle.None == this.rowBorderStyle )
					captionRect.Inflate( -row.Band.CellSpacingResolved, 0 );

				captionElem.Rect = captionRect;
				this.ChildElements.Add( captionElem );

				// increment the yPos 
				yPos += captionRect.Height;
			}

			// A compressed card shows only its caption. No label area or cell area is created.
			if ( !row.IsCardCompressed ) 
			{
				// Check to see if we need to add the label area
				// If the CardLabelWidth is 0, don't add the label area
				//
				bool labelAreaSupported = ! row.Band.UseRowLayoutResolved &&
					row.Band.CardSettings.StyleResolved != CardStyle.MergedLabels;
				// A width of -1 marks a label area that is not supported. A width of 0 means no
				// label element is added, although the cell area is still offset by that width
				// when labels are supported.
				int cardLabelWidth = labelAreaSupported ? 
					row.Band.CardLabelWidthResolved : -1;
	
				if ( labelAreaSupported && cardLabelWidth > 0)
				{
					CardLabelAreaUIElement labelAreaElem = (CardLabelAreaUIElement)ExtractExistingElement(oldChildElements, typeof(CardLabelAreaUIElement), true );
						
					if ( null == labelAreaElem )
						labelAreaElem = new CardLabelAreaUIElement(this);

					// Pass the InFirstCardAreaRow as is to the label element.
					//
					labelAreaElem.InFirstCardAreaRow = this.InFirstCardAreaRow;

					// position the label element
					System.Drawing.Rectangle labelRect = this.RectInsideBorders;
					// The label area and the cell area start below the caption, and their height
					// is reduced by yPos.
					labelRect.Y += yPos;
					labelRect.Height -= yPos;
                    labelRect.Width = cardLabelWidth;

					// Reserve space for card borders.
					//
					if ( UIElementBorderStyle.None == this.rowBorderStyle )
					{
						labelRect.X += row.Band.CellSpacingResolved;
						labelRect.Width -= row.Band.CellSpacingResolved;
					}
					
					labelAreaElem.Rect = labelRect;
                    
					// add the area element
					this.ChildElements.Add(labelAreaElem);
				}					
				
				// add the cell area
				RowCellAreaUIElementBase    cellAreaElem = this.CreateRowCellAreaUIElement( oldChildElements );
	            
				// Set the InFirstCardAreaRow property on the cell area element.
				//
				cellAreaElem.InFirstCardAreaRow = this.InFirstCardAreaRow;

				// Set the InLastCardAreaCol property on the cell area element.
				//
				cellAreaElem.InLastCardAreaCol = this.InLastCardAreaCol;

				// Set the rect
				// Take up the available space from the left over by the label element.
				// Also compress for card borders.
				//
				System.Drawing.Rectangle cellAreaRect = this.RectInsideBorders;
				cellAreaRect.Y += yPos;
				cellAreaRect.Height -= yPos;
				if ( labelAreaSupported )
				{
					cellAreaRect.X += cardLabelWidth;
					cellAreaRect.Width -= cardLabelWidth;
				}
				cellAreaElem.Rect = cellAreaRect;

				// add the element
				this.ChildElements.Add(cellAreaElem);
			}
			
			if ( null != oldChildElements )
			{
				oldChildElements.DisposeElements( );
			}
		}			
		#endregion PositionChildElementsForCardArea

		#region DrawBackColor
		/// <summary>
		/// Draws the row element's background. 
		/// </summary>
		/// <param name="drawParams">Reference to a UIElementDrawParams structure containing the drawing parameters to be used</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}
		#endregion // DrawBackColor

		#region DrawImageBackground
		/// <summary>
		/// Draws the element's background image
		/// </summary>
		/// <param name="drawParams">Reference to a UIElementDrawParams structure containing the drawing parameters to be used</param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
		}
		#endregion // DrawImageBackground

		#region BorderStyle
		/// <summary>
		/// Indicates the border styles of the element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get 
			{ 
				// Only cards have borders around the card but not around non-card rows.
				//
				return this.Row.IsCard ? rowBorderStyle : UIElementBorderStyle.None;
			}
		}
		#endregion BorderStyle

		#region BorderSides
		/// <summary>
		/// Indicates the border sides of the element.
		/// </summary>
		public override Border3DSide BorderSides 
		{
			get 
			{ 
				// Only cards have borders around the card but not around non-card rows.
				//
				return this.Row.IsCard ? Border3DSide.All : 0;
			}
		}
		#endregion BorderSides

		#region ClipChildren
		/// <summary>
		/// Indicates whether or not clipping of the element's immediate children is in effect.
		/// </summary>
		protected override bool ClipChildren 
		{
			get { return this.Row.IsCard ? true : false; }
		}
		#endregion ClipChildren

		#region ClipSelf
		/// <summary>
		/// Indicates whether or not this element has been adjusted to exclude area that it's parent supplied to it.
		/// </summary>
		protected override bool ClipSelf 
		{
			get { return !this.clipSelfRect.IsEmpty; }
		}
		#endregion ClipSelf

		#region Region
		/// <summary>
		/// Returns a copy of the element's region. This property is relevant only if the HasRegion property
		/// returns true. If the element doesn't have a region defined, then the Region property throws an
		/// exception. This property is used by the infragistics control's hit testing logic.
		/// </summary>
		public override System.Drawing.Region Region { get { return this.clipSelfRect.IsEmpty ? base.Region : new System.Drawing.Region( this.clipSelfRect ); } }
		#endregion Region

		#region IntersectInvalidRect
		/// <summary>
		/// Intersects the specified invalid rect with this element's rect.
		/// </summary>
        protected override Rectangle IntersectInvalidRect( Rectangle invalidRect, int rightToLeftOffset, float zoomFactor )
		{
			// An empty clip-self rect means the row is not clipped, so the base behaviour applies.
			// Otherwise the invalid area is limited to the clip-self rect, mirrored inside this
			// element's rect when right-to-left is in effect, shifted by the right-to-left offset
			// and scaled by the zoom factor before intersecting.
			if ( this.clipSelfRect.IsEmpty )
				return base.IntersectInvalidRect( invalidRect, rightToLeftOffset, zoomFactor );

            Rectangle clipRect = this.clipSelfRect;
			// In right-to-left mode the clip rect is mirrored inside rectValue before the offset
			// is applied.
			if ( this.RightToLeftResolved )
				UIElementDrawParams.MirrorRect( this.rectValue, ref clipRect, false );

			clipRect.Offset( rightToLeftOffset, 0 );
            return Rectangle.Intersect(Utilities.GetRectangleForZoomFactor(clipRect, zoomFactor, false), invalidRect);
		}
		#endregion IntersectInvalidRect

		#region InternalSetClipSelfRegion
		internal void InternalSetClipSelfRegion( System.Drawing.Rectangle clipSelfRect )
		{
			this.clipSelfRect = clipSelfRect;
		}
		#endregion InternalSetClipSelfRegion

		#region ClipSelfRect
		internal System.Drawing.Rectangle ClipSelfRect
		{
			get
			{
				return this.clipSelfRect;
			}
		}
		#endregion ClipSelfRect

		#region ApplyAdjustment
		/// <summary>
		/// Overridden. Called to extend or shrink the card right edge.
		/// </summary>
		public override void ApplyAdjustment(Point delta)
		{
			UltraGridCardSettings cardSettings = this.Row.Band.CardSettings;
			Rectangle rect = this.Rect;
			// The new width is written to the band's card settings, not to this element. Every
			// card in the band therefore resizes, and the children are dirtied so the layout is
			// redone.
			cardSettings.Width = rect.Width + delta.X;

			// Invalidate the element's child elements.
			// 
			this.ControlElement.DirtyChildElements( );
		}
		#endregion ApplyAdjustment

		#region GetAdjustmentRange
		/// <summary>
		/// Overridden. Called to determine the adjustment range for an element adjustment.
		/// </summary>
		public override void GetAdjustmentRange(Point point, out UIElementAdjustmentRangeParams range)
		{
			// Initialize the range struct.
			// 
			range = new UIElementAdjustmentRangeParams( );

			// Callers are responsible for determining if supports the specified type of adjustment.
			// 
			if ( this.SupportsLeftRightAdjustmentsFromPoint( point ) ) 
			{	
				// Minimum size
				// ------------
				// Using a minimum width of 20 pixels.
				// 
				System.Drawing.Rectangle bounds = this.Rect;
				// Dragging left may shrink the card to at most 20 pixels wide. For example, a card
				// 150 px wide has a maxDeltaLeft of -130.
				range.maxDeltaLeft = -( bounds.Width - 20 );

				// Maximum size
				// ------------
				// To the right edge of the row / colscrollregion intersection;
				// 
				RowColRegionIntersectionUIElement elem = GetAncestor( typeof( RowColRegionIntersectionUIElement ) ) as RowColRegionIntersectionUIElement;

				if ( null != elem ) 
				{
					bounds = elem.Rect;
					// Dragging right may grow the card up to the right edge of the row and column
					// scroll region intersection. Without that intersection, the parent's right
					// edge is the limit.
					range.maxDeltaRight = bounds.Right - this.Rect.Right;
				}
				else
				{
					// Otherwise to the right edge of the parent element.
					//
					bounds = this.Parent.Rect;

					range.maxDeltaRight = bounds.Right - this.Rect.Right;
				}

				// Callers are responsible for iniitalizing the adjustment range indicators. This typically 
				// involves requesting a draw feedback (XORBar) from the control. Use the Rect value of this
				// element as the range indigator.
				// --------------------------------------------------------------------------------------------
				range.leftRightAdjustmentBar.Height = this.Parent.Rect.Height;
				range.leftRightAdjustmentBar.Width = 0;
				// The feedback bar has zero width and the parent's height. It starts at the card's
				// right edge, one pixel below the parent's top.
				range.leftRightAdjustmentBar.Offset( this.Rect.Right, this.Parent.Rect.Top + 1 );

			}		
		}
		#endregion GetAdjustmentRange	
	
		#region OnElementAdjustmentStart
		/// <summary>
		/// Called to let the element perform any processing before an adjust element is doing an element adjustment.
		/// </summary>
		/// <param name="isUpDownAdjustment">Indicates if the element is doing an up down adjustment</param>
		/// <param name="initialUpDownAdjustmentPointInBottomBorder">Indicates if the initial point of the up down adjustment is in the bottom border of the element.</param>
		/// <param name="isLeftRightAdjustment">Indicates if the element is doing a left right adjustment</param>
		/// <param name="initialLeftRightAdjustmentPointInRightBorder">Indicates if the initial point of the left right adjustment is in the right border of the element.</param>
		protected override void OnElementAdjustmentStart(bool isUpDownAdjustment, bool initialUpDownAdjustmentPointInBottomBorder, bool isLeftRightAdjustment, bool initialLeftRightAdjustmentPointInRightBorder)
		{
			// Any cell edit is ended before a card resize starts.
			this.Row.Band.Layout.ExitEditModeHelper( true, true );
		}
		#endregion OnElementAdjustmentStart	
	
		#region SupportsLeftRightAdjustmentsFromRightBorder
		/// <summary>
		/// Indicates whether left right adjustment is supported from the right border of the element.
		/// </summary>
		protected override bool SupportsLeftRightAdjustmentsFromRightBorder 
		{
			get
			{
				// Card resizing by dragging is not offered when the band uses row layout, or when
				// card AutoFit is on.
				if ( null != this.Row && this.Row.Band.UseRowLayoutResolved )
					return false;

				return this.Row.Band.CardView && this.Row.Band.CardSettings.AllowSizing && this.Row.Band.CardSettings.AutoFit == false;
			}
		}
		#endregion SupportsLeftRightAdjustmentsFromRightBorder	

		#region IsAccessibleElement
		/// <summary>
		/// Indicates whether this element is an accessible element.
		/// </summary>
		public override bool IsAccessibleElement
		{
			get
			{
				// Only the element in the active row and column scroll regions is accessible.
				//
				RowColRegionIntersectionUIElement intersectionElem = this.GetAncestor( typeof( RowColRegionIntersectionUIElement ) ) as RowColRegionIntersectionUIElement;

				// Only the row element in the active row and column scroll regions is reported as
				// accessible, so a row split across several regions appears once.
				return null != intersectionElem &&
					intersectionElem.RowScrollRegion == this.Row.Layout.ActiveRowScrollRegion &&
					intersectionElem.ColScrollRegion == this.Row.Layout.ActiveColScrollRegion;
			}
		}
		#endregion IsAccessibleElement

		#region AccessibilityInstance
		/// <summary>
		/// Returns the accessibility object.
		/// </summary>
		public override System.Windows.Forms.AccessibleObject AccessibilityInstance
		{
			get
			{
                return this.Row.AccessibilityObject;
			}
		}
		#endregion AccessibilityInstance

		#region OnDoubleClick
		/// <summary>
		/// Called when the element is double clicked.
		/// </summary>
		/// <param name="adjustableArea">Indicates whether the adjustable area was clicked.</param>
		protected internal override void OnDoubleClick(bool adjustableArea)
		{
			UltraGridRow row = this.Row;
			if (null != row && null != row.Band && null != row.Band.Layout)
			{
				UltraGrid grid = row.Band.Layout.Grid as UltraGrid;
				// The cursor position is mapped through the control's handle, so nothing is done
				// until that handle exists.
				if (null != grid && grid.EditorContainerControl.IsHandleCreated)
				{
					RowArea rowArea;
					// The DoubleClickRow event fires only when the cursor is outside the pre-row
					// area. The edit template check below runs either way.
					if (this.GetRowAreaUnderCursor(out rowArea, grid))
						grid.FireEvent(GridEventIds.DoubleClickRow, new DoubleClickRowEventArgs(this.Row, rowArea));

					RowEditTemplateUIType rowEditTemplateUIType = 
						row.Band.RowEditTemplateUITypeResolved;
					if ((rowEditTemplateUIType & RowEditTemplateUIType.OnDoubleClickRow) != 0)
						row.ShowEditTemplate(true, TemplateDisplaySource.OnRowDoubleClick);
				}
			}

			base.OnDoubleClick (adjustableArea);
		}
		#endregion OnDoubleClick

		#region DrawingClipSelfRect
		internal System.Drawing.Rectangle DrawingClipSelfRect
		{
			get
			{
				return GridUtils.CalculateDrawingClipSelfRect( this, this.clipSelfRect );
			}
		}
		#endregion

		#region Contains

		/// <summary>
		/// Determines whether a point is contained within the element rect
		/// </summary>
		/// <param name="point"></param>
		/// <param name="ignoreClipping">Ignore logic that excludes areas outside the parent's clipping regions.</param>
		/// <returns></returns>
		public override bool Contains( System.Drawing.Point point, bool ignoreClipping )
		{
		    // When a clip-self rect is set, a point outside its drawing form is never inside the
		    // row, even if it lies inside Rect. The base check runs only after this test passes.
		    if ( ! this.clipSelfRect.IsEmpty )
		    {
		        System.Drawing.Rectangle drawClipSelfRect = this.DrawingClipSelfRect;
		        
		        if ( ! drawClipSelfRect.Contains( point ) )
		            return false;
		    }
		
		    return base.Contains( point, ignoreClipping );
		}
		#endregion // Contains
	}
}
