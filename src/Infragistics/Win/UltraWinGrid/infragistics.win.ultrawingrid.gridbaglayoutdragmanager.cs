/*
 * Connects a grid band's row layout, meaning its columns and, in group layout, its groups, to the
 * generic gridbag drag interface so that headers and cells can be moved or span-resized by
 * dragging. A constructor records the item being dragged and a drag type. The drag type decides
 * whether header or content layout items stand for each column or group, and which container
 * element type is searched. The interface members turn UI elements and points into layout items
 * and return resolved constraints as a hashtable keyed by layout item. They also write changed
 * constraints back into each item's row layout info, firing cancellable before-events and then
 * after-events. SetSpanGC takes a snapshot of every row layout info in the band before it raises
 * its cancellable resize event, so a cancel can restore everything; that snapshot is cleared
 * before the method continues.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.Design;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Summary description for GridBagLayoutDragManager.
	/// </summary>
	public class GridBagLayoutDragManager : IGridBagLayoutDragManager
	{
		#region Private Vars

		/// <summary>
		/// The column or group being dragged. It is never null after construction, and Band, Grid
		/// and most lookups are derived from it.
		/// </summary>
		private IProvideRowLayoutColumnInfo itemBeingDragged;
		/// <summary>
		/// Chooses content layout items and the row cell area for CellSpanResize, and header layout
		/// items for the other two drag types.
		/// </summary>
		private GridBagLayoutDragType dragType;
		internal bool isGroupByButtonBeingDragged;
		/// <summary>
		/// Copies of every group's and column's row layout info, keyed by the group or column
		/// object; filled by CacheRowLayoutInfo inside SetSpanGC and set back to null after the
		/// before-resize event.
		/// </summary>
		private Hashtable cachedRowLayoutInfo;

		#endregion Private Vars

		#region Constructors

		/// <summary>
		/// Creates an instance of the GridBagLayoutDragManager class.
		/// The dragType is assumed to be HeaderReposition.
		/// </summary>
		/// <param name="columnBeingDragged"></param>
		public GridBagLayoutDragManager( UltraGridColumn columnBeingDragged )
            : this( columnBeingDragged, GridBagLayoutDragType.HeaderReposition )
		{
		}

		/// <summary>
		/// Creates an instance of the GridBagLayoutDragManager class
		/// </summary>
		/// <param name="columnBeingDragged">The ultra grid column being dragged.</param>
		/// <param name="dragType">The drag type.</param>
        public GridBagLayoutDragManager( UltraGridColumn columnBeingDragged, GridBagLayoutDragType dragType )
            : this( (IProvideRowLayoutColumnInfo)columnBeingDragged, dragType )
		{
		}

		/// <summary>
		/// Creates an instance of the GridBagLayoutDragManager class. 
		/// The dragType is assumed to be HeaderReposition.
		/// </summary>
		/// <param name="groupBeingDragged"></param>
		public GridBagLayoutDragManager( UltraGridGroup groupBeingDragged )
			: this( groupBeingDragged, GridBagLayoutDragType.HeaderReposition )
		{
		}

		/// <summary>
		/// Creates an instance of the GridBagLayoutDragManager class
		/// </summary>
		/// <param name="groupBeingDragged">The ultra grid group being dragged.</param>
		/// <param name="dragType">The drag type.</param>
		public GridBagLayoutDragManager( UltraGridGroup groupBeingDragged, GridBagLayoutDragType dragType )
            : this( (IProvideRowLayoutColumnInfo)groupBeingDragged, dragType )
		{
		}

		/// <summary>
		/// Every public constructor ends here; columns and groups both reach it through
		/// IProvideRowLayoutColumnInfo.
		/// </summary>
		internal GridBagLayoutDragManager( IProvideRowLayoutColumnInfo itemBeingDragged, GridBagLayoutDragType dragType )
		{
            // Checking here matters because Band, Grid and nearly every member dereference this
            // field without checking it.
            if ( itemBeingDragged == null )
                throw new ArgumentNullException( "itemBeingDragged" );

			this.itemBeingDragged = itemBeingDragged;
            this.dragType = dragType;
		}

		#endregion Constructors

		#region IGridBagLayoutDragManager Members

		Control IGridBagLayoutDragManager.Control
		{
			// Needs the band to belong to a layout with a grid, since Grid is null otherwise;
			// GetDragElements converts the mouse position into this control's client coordinates.
			get { return this.Grid.EditorContainerControl; }
		}

		object IGridBagLayoutDragManager.GetContainerElementContext()
		{
			// The band is the context that container elements must carry; IsPointInValidLayoutArea
			// tests candidate containers against it.
			return this.Band;
		}

		Type IGridBagLayoutDragManager.GetContainerElementType()
		{
			return this.GetContainerElementType();
		}

		protected virtual Type GetContainerElementType()
		{
			// Virtual so a subclass can search a different container; the default depends on the
			// drag type and on whether headers have their own area.
			return GridBagLayoutDragManager.GetContainerElementType( this.itemBeingDragged, this.dragType );
		}

		UIElement[] IGridBagLayoutDragManager.GetLayoutItemElementsFromPoint( Point point )
		{
			// The point is in control coordinates, as the virtual overload expects.
			return this.GetDragElements( point );
		}

		ILayoutItem IGridBagLayoutDragManager.GetLayoutItemFromElement( UIElement element )
		{
			// Header elements resolve through their column header or group header, and cell
			// elements through their column; any other element gives null. The provider found is
			// then mapped to a header or content layout item according to the drag type.
			IProvideRowLayoutColumnInfo rowLayoutColumnInfoProvider = null;

			// First check whether its a header
			HeaderUIElement headerUIElement = element as HeaderUIElement;

			if ( headerUIElement != null )
			{
				// The header element's own context is tried as a column header first; a
				// GroupHeader is only looked for by type when that fails.
				ColumnHeader columnHeader = headerUIElement.GetContext() as ColumnHeader;

				if ( columnHeader != null )
					rowLayoutColumnInfoProvider = columnHeader.GetColumn();
				else
				{
					GroupHeader groupHeader = headerUIElement.GetContext( typeof( GroupHeader ) ) as GroupHeader;

					if ( groupHeader != null )
						rowLayoutColumnInfoProvider = groupHeader.Group;
				}

			}
			else
			{
				// If not see if its in a layout area
				CellUIElementBase cellUIElementBase = element as CellUIElementBase;

				if ( cellUIElementBase != null )
				{
					// We have a cell. Use it to get the column
					rowLayoutColumnInfoProvider = cellUIElementBase.GetContext( typeof( UltraGridColumn ) ) as UltraGridColumn;

					if ( rowLayoutColumnInfoProvider == null )
						return null;
				}	
			}

			// Reached with null for elements that are neither headers nor cells, and for headers
			// with neither kind of header context.
			if ( rowLayoutColumnInfoProvider == null )
				return null;

            return this.GetLayoutItem( rowLayoutColumnInfoProvider );
		}

		ILayoutItem IGridBagLayoutDragManager.ItemBeingDragged
		{
			get
			{
				// Header or content layout item depending on the drag type, so it matches the keys
				// used in GetResolvedGCs.
				return this.GetLayoutItem( this.itemBeingDragged );
			}
		}

		Hashtable IGridBagLayoutDragManager.GetResolvedGCs()
		{
			return this.GetResolvedGCs();
		}

		protected virtual Hashtable GetResolvedGCs()
		{
            // With no band there is nothing to resolve, and the caller receives null rather than
            // an empty table.
            if ( this.Band == null )
                return null;

            object layoutItem = null;
			RowLayoutColumnInfo rlci = null;

			UltraGridColumn[] columns = this.GetVisibleColumns();
			// Sized for the visible columns with a load factor of 1; in group layout the visible
			// groups are added too, and the table grows to hold them.
			Hashtable hash = new Hashtable( columns.Length, 1 );

			// Groups take part only in GroupLayout style; they are entered before the columns, and
			// their constraints come from RowLayoutGroupInfo rather than RowLayoutColumnInfo.
			if ( this.Band.RowLayoutStyle == RowLayoutStyle.GroupLayout )
			{
				UltraGridGroup[] groups = this.GetVisibleGroups();
				for ( int i = 0; i < groups.Length; i++ )
				{
					UltraGridGroup group = groups[ i ];
					layoutItem = this.GetLayoutItem( group );
					rlci = group.RowLayoutGroupInfo;
					hash[ layoutItem ] = new GridBagConstraint(
						rlci.OriginXResolved,
						rlci.OriginYResolved,
						rlci.SpanXResolved,
						rlci.SpanYResolved );
				}
			}
			       
            for ( int i = 0; i < columns.Length; i++ )
			{
				UltraGridColumn column = columns[ i ];
                layoutItem = this.GetLayoutItem( column );
				rlci = column.RowLayoutColumnInfo;

                // Each value is built from the resolved origin and span, so defaults already
                // applied by the band are what the drag strategy sees.
                hash[ layoutItem ] = new GridBagConstraint(
						rlci.OriginXResolved,
						rlci.OriginYResolved,
						rlci.SpanXResolved,
                        rlci.SpanYResolved );
			}

			// Make sure gridbag constraint for LayoutItem being dragged is 
			// stored in the Hashtable.
            layoutItem = this.GetLayoutItem( this.itemBeingDragged );

            // A dragged item that is not visible in the layout was skipped above, yet it still
            // needs an entry so its constraint can be looked up during and after the drag.
            if ( hash.ContainsKey( layoutItem ) == false )
			{
                rlci = this.itemBeingDragged.RowLayoutColumnInfo;
                hash[ layoutItem ] = new GridBagConstraint(
						rlci.OriginXResolved,
						rlci.OriginYResolved,
						rlci.SpanXResolved,
						rlci.SpanYResolved );
			}

			return hash;
		}

        /// <summary>
        /// Writes the dropped positions back in a fixed order. First the dragged item's info is
        /// copied and its new constraint applied, so handlers see the proposed position. Then the
        /// before position event fires; on cancel only the copy is restored and nothing else
        /// changes. Otherwise every constraint is written, the item is reparented if needed, and
        /// the after event fires.
        /// </summary>
        void IGridBagLayoutDragManager.SetResolvedGCs( Hashtable hash, ILayoutGroup newGroup )
        {
            UltraWinGrid.UltraGrid grid = this.Grid as UltraWinGrid.UltraGrid;
            UltraGridColumn column = this.itemBeingDragged as UltraGridColumn;
            UltraGridGroup group = this.itemBeingDragged as UltraGridGroup;

            if ( column == null && group == null )
            {
                // An item that is neither a column nor a group, such as a group layout item, is
                // treated as its associated group.
                ILayoutChildItem layoutChildItem = this.itemBeingDragged as ILayoutChildItem;
                group = layoutChildItem == null ? null : layoutChildItem.AssociatedGroup as UltraGridGroup;
            }

			UltraGridGroup previousGroup = null;
			bool setGroup = false;

			// The dragged item is never null here, so the snapshot and the events depend only on
			// the grid being an UltraGrid; with any other grid the constraints are still applied
			// below, but no events fire.
			if ( this.itemBeingDragged != null && grid != null )
			{
				RowLayoutColumnInfo rowLayoutColumnInfoCopy;

				// The copy is created for the same owner as the original, so InitializeFrom can
				// later put the original back.
				if ( column != null )
					rowLayoutColumnInfoCopy = new RowLayoutColumnInfo( column );
				else
					rowLayoutColumnInfoCopy = new RowLayoutColumnInfo( group );

				rowLayoutColumnInfoCopy.InitializeFrom( this.itemBeingDragged.RowLayoutColumnInfo );

				// Set the indicated spans on the original object, to fire the column moved events
				ILayoutItem layoutItem = this.GetLayoutItem( this.itemBeingDragged );
				// GetResolvedGCs always adds the dragged item, so the key is present when the
				// table came from there.
				GridBagConstraint gc = (GridBagConstraint)hash[ layoutItem ];
				this.itemBeingDragged.RowLayoutColumnInfo.Initialize( gc.OriginX, gc.OriginY, gc.SpanX, gc.SpanY );

				if ( newGroup != null )
				{
					// A reparent is requested only when the dragged item is a layout child whose
					// current parent differs from the drop group. The band can also act as the
					// drop group; casting it to UltraGridGroup gives null, so the item's
					// ParentGroup becomes null.
					ILayoutChildItem layoutGroupChildItem = ( (IGridBagLayoutDragManager)this ).ItemBeingDragged as ILayoutChildItem;
					if ( ( layoutGroupChildItem != null )
						&& ( layoutGroupChildItem.ParentGroup != newGroup ) )
					{
						previousGroup = newGroup as UltraGridGroup;
						setGroup = true;
					}
				}

				if ( column != null )
				{
					// The event arguments carry a one-element header array for the moved column.
					ColumnHeader[] columnHeaders = new ColumnHeader[] { column.Header };
					BeforeColPosChangedEventArgs e = new BeforeColPosChangedEventArgs( PosChanged.Moved, columnHeaders, PosChangedType.Moved );
					grid.FireBeforeColPosChanged( e );

					if ( e.Cancel == true )
					{
						// Reset the gridbagconstraints back to what they were previously
						this.itemBeingDragged.RowLayoutColumnInfo.InitializeFrom( rowLayoutColumnInfoCopy );
						// Up to this point only the dragged item's info has changed, so restoring
						// its copy undoes the whole move.
						return;
					}
				}
				else
				{
					GroupHeader[] groupHeaders = new GroupHeader[] { group.Header };
					BeforeGroupPosChangedEventArgs e = new BeforeGroupPosChangedEventArgs( PosChanged.Moved, groupHeaders, PosChangedType.Moved );
					grid.FireBeforeGroupPosChanged( e );

					if ( e.Cancel == true )
					{
						// Reset the gridbagconstraints back to what they were previously
						this.itemBeingDragged.RowLayoutColumnInfo.InitializeFrom( rowLayoutColumnInfoCopy );
						return;
					}
				}
			}

            // Writes every entry in the table, including the dragged item again, and then marks
            // the band's cached layout as dirty.
            this.SetResolvedGCsInternal( hash, previousGroup, setGroup );

			// After-events fire only when the before-event was not cancelled, because cancellation
			// returns earlier.
			if ( this.itemBeingDragged != null && grid != null )
			{
				if ( column != null )
				{
					ColumnHeader[] columnHeaders = new ColumnHeader[] { column.Header };
					AfterColPosChangedEventArgs e = new AfterColPosChangedEventArgs( PosChanged.Moved, columnHeaders, PosChangedType.Moved );
					grid.FireAfterColPosChanged( e );
				}
				else
				{
					GroupHeader[] groupHeaders = new GroupHeader[] { group.Header };
					AfterGroupPosChangedEventArgs e = new AfterGroupPosChangedEventArgs( PosChanged.Moved, groupHeaders, PosChangedType.Moved );
					grid.FireAfterGroupPosChanged( e );
				}
			}
        }

        ILayoutItem[] IGridBagLayoutDragManager.GetVisibleLayoutItems()
		{
            // Groups come first, and only in GroupLayout; columns follow. This is the same order
            // as GetResolvedGCs, and the dragged item is kept even when it is hidden.
            List<ILayoutItem> list = new List<ILayoutItem>( this.Band.Columns.Count );

			if ( this.Band.RowLayoutStyle == RowLayoutStyle.GroupLayout )
			{
				foreach ( UltraGridGroup group in this.Band.Groups )
				{
					// Even if the group is NOT visible, we need to add it to the layout items if we
					// are currently dragging it.
					if ( group == this.itemBeingDragged || group.IsVisibleInLayout == true )
						list.Add( this.GetLayoutItem( group ) );
				}
			}

			foreach ( UltraGridColumn column in this.Band.Columns )
			{
				if ( column == this.itemBeingDragged || column.IsVisibleInLayout == true )
					list.Add( this.GetLayoutItem( column ) );
			}

			return list.ToArray();
		}

		void IGridBagLayoutDragManager.GetDragItemSpans( out int spanX, out int spanY )
		{
            // Reads the resolved spans of the layout item that stands for the dragged item under
            // the current drag type.
            RowLayoutColumnInfo rci = this.GetDragItemRowLayoutColumnInfo();

			spanX = rci.SpanXResolved;
			spanY = rci.SpanYResolved;
		}

        Infragistics.Win.Layout.GridBagLayoutItemDimensionsCollection IGridBagLayoutDragManager.GetLayoutItemDimensions( ILayoutContainer layoutContainer, object containerContext )
        {
            return this.GetLayoutItemDimensions( layoutContainer, containerContext );
        }

        protected virtual Infragistics.Win.Layout.GridBagLayoutItemDimensionsCollection GetLayoutItemDimensions( ILayoutContainer layoutContainer, object containerContext )
		{
            // With no band the caller receives null.
            if ( this.Band == null )
                return null;

			Infragistics.Win.Layout.GridBagLayoutManager gbLayout = null;

            // Headers in their own area are measured by the band's header layout manager. A cell
            // span resize, or headers that share the cell area, use the cell area manager.
            if ( this.AreColumnHeadersInSeparateArea == true &&
                this.dragType != GridBagLayoutDragType.CellSpanResize )
            {
				gbLayout = this.Band.HeaderLayoutManager as Infragistics.Win.Layout.GridBagLayoutManager;
            }
            else
            {
				gbLayout = this.CellAreaLayoutManager;
            }

			// The manager is queried with a null context, not with the context passed in.
			return gbLayout.GetLayoutItemDimensions( layoutContainer, null );
		}

        Rectangle IGridBagLayoutDragManager.GetLayoutContainerRect( UIElement layoutContainerElement )
        {
            // The row cell area and band headers report their row layout area rectangle, and a
            // card label area reports its whole rectangle; any other element gives
            // Rectangle.Empty.
            RowCellAreaUIElement rowCellAreaUIElement = layoutContainerElement as RowCellAreaUIElement;
            if ( rowCellAreaUIElement != null )
                return rowCellAreaUIElement.GetRowLayoutAreaRect();

            BandHeadersUIElement bandHeadersUIElement = layoutContainerElement as BandHeadersUIElement;
            if ( bandHeadersUIElement != null )
                return bandHeadersUIElement.GetRowLayoutAreaRect();

            CardLabelAreaUIElement cardLabelAreaUIElement = layoutContainerElement as CardLabelAreaUIElement;
            if ( cardLabelAreaUIElement != null )
                return layoutContainerElement.Rect;

            return Rectangle.Empty;
        }

        Size IGridBagLayoutDragManager.GetPreferredSize( ILayoutItem layoutItem )
		{
			// When headers share the cell area, the label size is folded into the item size along
			// the label's side. For example, a cell of 100x20 with a 60x20 label gives 160x20 for
			// Left or Right and 100x40 for Top or Bottom. Any other label position leaves the size
			// unchanged.
			Size size = layoutItem.PreferredSize;

			if ( this.AreColumnHeadersInSeparateArea == false )
			{
                IProvideRowLayoutColumnInfo layoutProvider = layoutItem as IProvideRowLayoutColumnInfo;
                LabelPosition labelPosition = layoutProvider.RowLayoutColumnInfo.LabelPositionResolved;

				Size preferredHeaderSize = layoutItem is UltraGridColumn || layoutItem is GroupLayoutItemBase
					? layoutProvider.PreferredHeaderSize							// columns and groups - we want the preferred size of the header
					: layoutProvider.PreferredSize;								// headers - use preferred size of column/group which is the preferred header size

				if ( labelPosition == LabelPosition.Left || labelPosition == LabelPosition.Right )
				{
					size.Width += preferredHeaderSize.Width;
					size.Height = Math.Max( size.Height, preferredHeaderSize.Height );
				}
				else if ( labelPosition == LabelPosition.Top || labelPosition == LabelPosition.Bottom )
				{
					size.Height += preferredHeaderSize.Height;
					size.Width = Math.Max( size.Width, preferredHeaderSize.Width );
				}
			}

			return size;
		}

        void IGridBagLayoutDragManager.SetConstraintsOfDragItem( GridBagConstraint newConstraint )
		{
			// Sets the unresolved OriginX, OriginY, SpanX and SpanY; nothing changes when no row
			// layout info can be found for the dragged item.
			RowLayoutColumnInfo rci = this.GetDragItemRowLayoutColumnInfo();

			if ( rci == null )
				return;

			rci.OriginX = newConstraint.OriginX;
			rci.OriginY = newConstraint.OriginY;
			rci.SpanX = newConstraint.SpanX;
			rci.SpanY = newConstraint.SpanY;
		}

        /// <summary>
        /// Only one span argument is applied, with this precedence: labelSpanX, labelSpanY, spanX,
        /// spanY; a value above zero means use it. A label span change moves the overall span by
        /// the label difference. For example, SpanX 4 with LabelSpan 1 and labelSpanX 2 gives SpanX
        /// 5 and LabelSpan 2. The method returns true only when a change was written back.
        /// </summary>
        bool IGridBagLayoutDragManager.SetSpanGC( ILayoutItem itemBeingDragged,
            int spanX, int spanY, int labelSpanX, int labelSpanY,
            int preferredLabelWidth, int preferredLabelHeight,
            int preferredCellWidth, int preferredCellHeight )
        {
            ILayoutItem[] layoutItemArray = ( (IGridBagLayoutDragManager)this ).GetVisibleLayoutItems();
            Hashtable hash = ( (IGridBagLayoutDragManager)this ).GetResolvedGCs();

            GridBagConstraint gbConstraint = (GridBagConstraint)hash[ itemBeingDragged ];

            RowLayoutColumnInfo itemRlci = UltraGridBand.GetRowLayoutColumnInfo( itemBeingDragged );

			// The snapshot is taken before LabelSpan or the preferred sizes are touched, so a
			// cancelled event can restore them; constraint changes stay in the local table until
			// SetResolvedGCsInternal.
			this.CacheRowLayoutInfo();

			// Set for horizontal changes (labelSpanX or spanX). It guides the overlap check and
			// the choice of preferred size reported to handlers.
			bool setLabelSpan = false;

			int spanXLast = gbConstraint.SpanX;
			int spanYLast = gbConstraint.SpanY;
			int labelSpanLast = itemRlci.LabelSpan;

			Size originalSize;

			// The size before the drag: the cell size for a column, the header size for a header,
			// and Size.Empty for anything else.
			if ( itemBeingDragged is UltraGridColumn )
				originalSize = ( (UltraGridColumn)itemBeingDragged ).CellSizeResolved;
			else if ( itemBeingDragged is HeaderBase )
				originalSize = ( (HeaderBase)itemBeingDragged ).SizeResolved;
			else
				originalSize = Size.Empty;

			if ( labelSpanX > 0 )
			{
				gbConstraint.SpanX += ( labelSpanX - itemRlci.LabelSpan );
				itemRlci.LabelSpan = labelSpanX;
				setLabelSpan = true;
			}
			else if ( labelSpanY > 0 )
			{
				gbConstraint.SpanY += ( labelSpanY - itemRlci.LabelSpan );
				itemRlci.LabelSpan = labelSpanY;
			}
			else if ( spanX > 0 )
			{
				gbConstraint.SpanX = spanX;
				setLabelSpan = true;
			}
			else if ( spanY > 0 )
				gbConstraint.SpanY = spanY;

			// A request that changes nothing returns false before any preferred size is set or any
			// event is raised.
			if ( spanXLast == gbConstraint.SpanX &&
				spanYLast == gbConstraint.SpanY &&
				labelSpanLast == itemRlci.LabelSpan )
			{
				// No span values were modified, return so we dont have the overhead
				// of doing all of the other checks when we know the span hasn't changed
				return false;
			}

			// A negative preferred value leaves that dimension as it is. Zero is stored, and is
			// later replaced by the original size only in the value reported to the event.
			if ( preferredLabelWidth >= 0 )
				itemRlci.PreferredLabelSize = new Size( preferredLabelWidth, itemRlci.PreferredLabelSize.Height );

			if ( preferredLabelHeight >= 0 )
				itemRlci.PreferredLabelSize = new Size( itemRlci.PreferredLabelSize.Width, preferredLabelHeight );

			if ( preferredCellWidth >= 0 )
				itemRlci.PreferredCellSize = new Size( preferredCellWidth, itemRlci.PreferredCellSize.Height );

			if ( preferredCellHeight >= 0 )
				itemRlci.PreferredCellSize = new Size( itemRlci.PreferredCellSize.Width, preferredCellHeight );

            // The table is passed with all visible items so the resized constraint is checked
            // against them before anything is written back.
            GridBagLayoutDragStrategy.EnsureItemDoesntOverlap( itemBeingDragged, layoutItemArray, hash, setLabelSpan, null );

            RowLayoutItemResizeType resizeType = RowLayoutItemResizeType.SizeChange;

			UltraGrid grid = this.Grid as UltraGrid;
			if ( grid != null )
			{
				LabelPosition labelPosition = itemRlci.LabelPositionResolved;

				// Determine whether we are sizing the label or not based on the 
				// label position and the setLabelSpan variable.
				bool settingLabel = ( labelPosition == LabelPosition.Left || labelPosition == LabelPosition.Right );

				Size preferredSize;

				// A cell span resize reports the cell's preferred size. When the label side
				// matches the direction of change, the label size is reported; otherwise the two
				// sizes are mixed. For example, with the label on Top and a spanX change, the
				// width comes from the cell and the height from the label.
				if ( this.dragType == GridBagLayoutDragType.CellSpanResize )
					preferredSize = itemRlci.PreferredCellSize;
				else if ( settingLabel == setLabelSpan )
					preferredSize = itemRlci.PreferredLabelSize;
				else if ( setLabelSpan )
					preferredSize = new Size( itemRlci.PreferredCellSize.Width, itemRlci.PreferredLabelSize.Height );
				else
					preferredSize = new Size( itemRlci.PreferredLabelSize.Width, itemRlci.PreferredCellSize.Height );

				// Zero means no preferred size, so the size before the drag is reported instead.
				if ( preferredSize.Width == 0 )
					preferredSize.Width = originalSize.Width;

				if ( preferredSize.Height == 0 )
					preferredSize.Height = originalSize.Height;

				int newSpan;
				int originalSpan;

				// The X span is checked first, so a change to both spans is reported as an X
				// change.
				if ( spanXLast != gbConstraint.SpanX )
				{
					resizeType = RowLayoutItemResizeType.SpanXChange;
					// newSpan takes the value after the change and originalSpan the value before
					// it; the event args receive them in that order.
					newSpan = gbConstraint.SpanX;
					originalSpan = spanXLast;
				}
				else if ( spanYLast != gbConstraint.SpanY )
				{
					resizeType = RowLayoutItemResizeType.SpanYChange;
					newSpan = gbConstraint.SpanY;
					originalSpan = spanYLast;
				}
				else
				{
					// When neither span changed, only the label span did, and its new and old
					// values are reported.
					resizeType = RowLayoutItemResizeType.SpanYChange;
					newSpan = itemRlci.LabelSpan;
					originalSpan = labelSpanLast;
				}

				// Keeps the span offered to handlers, so an edited e.NewSpan can be spotted after
				// the event.
				int previousSpan = newSpan;
                BeforeRowLayoutItemResizedEventArgs e = new BeforeRowLayoutItemResizedEventArgs( itemBeingDragged, originalSize, preferredSize, resizeType, newSpan, originalSpan );
                grid.FireEvent( GridEventIds.BeforeRowLayoutItemResized, e );

				// The finally block clears the snapshot whether or not the event was cancelled, so
				// it never outlives this call.
				try
				{
					if ( e.Cancel == true )
					{
						// Restores every group and column in the band, undoing LabelSpan and
						// preferred-size edits made above.
						this.RestoreRowLayoutInfo();
						return false;
					}
				}
				finally
				{
					this.cachedRowLayoutInfo = null;
				}

				// A handler replaced the span. It is applied to the constraint or the label span
				// according to the resize type, and the overlap check is repeated.
				if ( e.NewSpan != previousSpan )
				{
					switch ( resizeType )
					{
						case RowLayoutItemResizeType.SpanXChange:
							gbConstraint.SpanX = e.NewSpan;
							break;

						case RowLayoutItemResizeType.SpanYChange:
							gbConstraint.SpanY = e.NewSpan;
							break;

						case RowLayoutItemResizeType.LabelSpanChange:
							itemRlci.LabelSpan = e.NewSpan;
							break;
					}

                    GridBagLayoutDragStrategy.EnsureItemDoesntOverlap( itemBeingDragged, layoutItemArray, hash, setLabelSpan, null );
				}
			}

            // Writes all constraints back without reparenting and marks the band's cached layout
            // as dirty.
            this.SetResolvedGCsInternal( hash, null, false );

			if ( grid != null )
			{
                AfterRowLayoutItemResizedEventArgs e = new AfterRowLayoutItemResizedEventArgs( itemBeingDragged, resizeType );
                grid.FireEvent( GridEventIds.AfterRowLayoutItemResized, e );
			}

			return true;
        }
        GridBagLayoutAllowMoving IGridBagLayoutDragManager.GetAllowMovingResolved( ILayoutItem layoutItem )
        {
            // Decided by the dragged item's context, group or column, not by the layoutItem
            // argument.
            if ( this.itemBeingDragged.RowLayoutColumnInfo.ContextType == RowLayoutColumnInfoContext.Group )
				return this.Band.AllowRowLayoutGroupMovingResolved;

			return this.Band.AllowRowLayoutColMovingResolved;
        }

        Layout.GridBagLayoutAllowSpanSizing IGridBagLayoutDragManager.GetAllowSpanSizingResolved( ILayoutItem layoutItem )
        {
            // Headers follow the band's label span sizing setting, other row layout providers its
            // cell span sizing setting, and anything else allows no span sizing.
            HeaderBase header = layoutItem as HeaderBase;
            if ( header != null )
				return header.Band.AllowRowLayoutLabelSpanSizingResolved;

            IProvideRowLayoutColumnInfo rowLayoutColumnInfoProvider = layoutItem as IProvideRowLayoutColumnInfo;

            if ( rowLayoutColumnInfoProvider != null )
                return rowLayoutColumnInfoProvider.Band.AllowRowLayoutCellSpanSizingResolved;

            return GridBagLayoutAllowSpanSizing.None;
        }

        bool IGridBagLayoutDragManager.IsDropAreaValid( Point point )
        {
            // A drop over the column chooser is rejected; with no grid every point is accepted.
            UltraGridBase gridBase = this.Grid;
            if ( gridBase != null )
            {
                if ( gridBase.IsOverColumnChooser( point, false ) == true )
                    return false;
            }

            return true;
        }

        ILayoutGroup IGridBagLayoutDragManager.GetGroupFromPoint( Point point )
        {
            UltraGridBand band = this.Band;
            // Groups exist only in GroupLayout, so any other style gives null.
            if ( band.RowLayoutStyle != RowLayoutStyle.GroupLayout )
                return null;

            UltraGridBase grid = band.Layout.Grid;
            UIElement containerElement = this.UIElement;

            // A group under the point wins. Otherwise a group container whose band context is this
            // band makes the band itself the target group, and anything else gives null.
            ILayoutGroup groupFound = grid.GetLayoutGroupFromPointInternal( point, containerElement );
            if ( groupFound != null )
                return groupFound;

            UIElement layoutGroupContainer = grid.GetLayoutGroupContainerElement( point, containerElement );
            if ( layoutGroupContainer != null )
            {
                UltraGridBand bandFound = layoutGroupContainer.GetContext(typeof(UltraGridBand)) as UltraGridBand;
                if ( bandFound != null && bandFound == band ) 
                    return bandFound;
            }

            return null;
        }

        bool IGridBagLayoutDragManager.ShouldAllowParentGroupChange( ILayoutChildItem item )
        {
            return this.ShouldAllowParentGroupChange( item );
        }

        protected virtual bool ShouldAllowParentGroupChange( ILayoutChildItem item )
        {
            UltraGridGroup group = null;
            UltraGridColumn column = null;
            // A header can belong to a group or a column, so both are read from it; a group layout
            // item gives its group, and any other item is tried as a column.
            HeaderBase header = item as HeaderBase;

            if ( header != null )
            {
                group = header.Group;
                column = header.Column;
            }
            else
            {
                GroupLayoutItemBase groupLayoutItem = item as GroupLayoutItemBase;
                if ( groupLayoutItem != null )
                    group = groupLayoutItem.Group;
                else
                    column = item as UltraGridColumn;
            }

            if ( column != null )
            {
                // Of the column moving settings, only WithinBand allows a column to change its
                // parent group.
                AllowColMoving allowGroupChange = column.Band.AllowColMovingResolved;

                switch ( allowGroupChange )
                {
                    case AllowColMoving.WithinGroup:
                    case AllowColMoving.NotAllowed:
                        return false;

                    case AllowColMoving.WithinBand:
                        return true;

                    default:
                        return false;
                }
            }
            else if ( group != null )
                return group.AllowParentGroupChangeResolved;
            else
                return false;
        }

        #endregion IGridBagLayoutDragManager Members

        #region Properties

        internal bool AreColumnHeadersInSeparateArea
        {
            get 
            {
                // Depends only on the dragged item's band; an item with no band counts as having
                // separate header areas.
                return GridBagLayoutDragManager.GetAreColumnHeadersInSeparateArea( this.itemBeingDragged );
            }
        }

        #endregion Properties

        #region Static methods

        public static Point GetMouseOffSet( UIElement[] dragElements )
		{
            // With no elements the offset is zero, so the drag indicator is drawn with no offset
            // from the mouse.
            if ( dragElements == null || dragElements.Length == 0 )
            {
                return new Point(0, 0);
            }

            return GridUtils.GetDragIndicatorOffset( dragElements );
		}

		/// <summary>
		/// Chooses the elements that make up the drag image. A header in a dragging column chooser
		/// comes first, then a group-by button. Otherwise the container under the mouse gives the
		/// header alone, the header and its cell, or a group's full set of elements. Null means
		/// nothing suitable was found.
		/// </summary>
		public virtual UIElement[] GetDragElements( IProvideRowLayoutColumnInfo itemBeingDragged, bool isGroupByButton )
		{
			UltraGridBase grid = this.Grid;
			UIElement gridView = this.UIElement;

			// First check to see if we are dragging from the column chooser. In that
			// case we just want to drag the header from the column chooser
			UltraGridColumnChooser draggingColumnChooser = grid.GetDraggingColumnChooser();

			if ( draggingColumnChooser != null )
			{
				UIElement headerElementFromColumnChooser = draggingColumnChooser.GetHeaderUIElement( (UltraGridColumn)itemBeingDragged );

                // If the chooser has no header for the item, the search goes on with the normal
                // cases.
                if ( headerElementFromColumnChooser != null )
                {
                    return new UIElement[] { headerElementFromColumnChooser };
                }
			}

			if ( isGroupByButton )
			{
				UIElement groupByButtonElem = gridView.GetDescendant( typeof( GroupByButtonUIElement ), itemBeingDragged.Header );
				
				// For a group-by drag, no button for the item's header means nothing is dragged.
				if ( groupByButtonElem == null )
					return null;

				return new UIElement[] { groupByButtonElem };
			}

			// Uses the live mouse position, not a passed point, to find the container being
			// dragged from.
			Point controlMousePos = ( (IGridBagLayoutDragManager)this ).Control.PointToClient( Control.MousePosition );

			Type layoutContainerType = ( (IGridBagLayoutDragManager)this ).GetContainerElementType();

			UIElement placeHolder = gridView.ElementFromPoint( controlMousePos );

			UIElement layoutContainerElem = null;

			// A container above the element under the mouse is used when there is one; otherwise
			// the first container of that type in the grid is used.
			if ( placeHolder != null )
				layoutContainerElem = placeHolder.GetAncestor( layoutContainerType );
			else
				layoutContainerElem = gridView.GetDescendant( layoutContainerType );

			UIElement containerElem = null;

			if ( layoutContainerElem != null )
				containerElem = layoutContainerElem;
			else
				containerElem = gridView;

			if ( containerElem != null )
			{
                UIElement header = containerElem.GetDescendant( typeof( HeaderUIElement ), itemBeingDragged.Header );

                if ( header != null )
				{
					bool areColumnHeadersInSeparateArea = GridBagLayoutDragManager.GetAreColumnHeadersInSeparateArea( itemBeingDragged );

					GroupHeader groupHeader = header.GetContext(typeof(GroupHeader)) as GroupHeader;
					UltraGridGroup group = groupHeader == null ? null : groupHeader.Group;
					if ( group != null )
					{
						// A group header drags the group together with the headers, and in a
						// shared area the cells, of everything inside it.
						return GridBagLayoutDragManager.GetDragElements( group, containerElem, areColumnHeadersInSeparateArea, null );
					}
					else
					{
						if ( areColumnHeadersInSeparateArea )
						{
							return new UIElement[] { header };
						}
						else
						{
							// In a shared area the column's cell is looked up with the item itself
							// as context; if there is none, the header is dragged alone.
							UIElement cell = containerElem.GetDescendant( typeof( CellUIElementBase ), itemBeingDragged );

							if ( cell != null )
							{
								
								return new UIElement[] { header, cell };
							}

							return new UIElement[] { header };
						}
					}
				}
			}

			return null;
		}

        /// <summary>
        /// Used with a point in control coordinates. A group-by button wins, and a group header is
        /// handled next. With separate header areas only the header is returned. Otherwise a header
        /// and a cell of the same column, both inside the same layout container, are paired.
        /// </summary>
        protected virtual UIElement[] GetDragElements( Point pointInControlCoords )
        {
            UIElement placeHolder = this.UIElement;

            placeHolder = placeHolder.ElementFromPoint( pointInControlCoords );

            if ( placeHolder == null )
                return null;

            GroupByButtonUIElement groupByButtonElem = placeHolder.GetAncestor( typeof( GroupByButtonUIElement ) ) as GroupByButtonUIElement;

            if ( groupByButtonElem != null )
            {
                return new UIElement[] { groupByButtonElem };
            }

            UIElement headerUIElement = placeHolder.GetAncestor( typeof( HeaderUIElement ) );

            if ( headerUIElement != null )
            {
                GroupHeader groupHeader = headerUIElement.GetContext(typeof(GroupHeader)) as GroupHeader;

                if ( groupHeader != null )
                {
                    ControlUIElementBase controlElementBase = placeHolder.ControlElement;
                    bool rightToLeft = controlElementBase != null && controlElementBase.RightToLeftResolved;
					// The pointer's position inside the group header, adjusted for right-to-left,
					// chooses a drop location. If the group for that location is the header's own
					// group, only the header is dragged; otherwise the whole group is.
					GridBagLayoutDragStrategy.DropLocation dropLocation = GridBagLayoutDragStrategy.GetDropLocation(pointInControlCoords, headerUIElement.Rect, rightToLeft );
                    UltraGridGroup groupResolved = ((ILayoutChildItem)groupHeader).GetDropGroup( dropLocation ) as UltraGridGroup;

                    if ( groupResolved == groupHeader.Group )
                    {
                        return new UIElement[] { headerUIElement };
                    }

                    return GridBagLayoutDragManager.GetDragElements( groupHeader.Group, this.GetLayoutContainingElement( placeHolder ), this.AreColumnHeadersInSeparateArea, null );
                }
            }

            // If the columns lie in a separate area, only the header itself is dragged

            if ( this.AreColumnHeadersInSeparateArea )
            {
                if ( headerUIElement == null )
                    return null;

                return new UIElement[] { headerUIElement };
            }

            UIElement cellUIElement = placeHolder.GetAncestor( typeof( CellUIElementBase ) );

            // Neither a header nor a cell lies under the point, so there is nothing to drag.
            if (headerUIElement == null && cellUIElement == null )
                return null;

            UIElement gridBagLayoutUIElement = this.GetLayoutContainingElement( placeHolder );

            if ( gridBagLayoutUIElement == null )
                return null;

			if ( headerUIElement != null )
			{
				// Pointing at a header finds the cell of its column inside the same container;
				// either part missing means no drag.
				ColumnHeader header = headerUIElement.GetContext( typeof( ColumnHeader ) ) as ColumnHeader;
				UltraGridColumn headerColumn = header == null ? null : header.Column;

				if ( headerColumn == null )
					return null;

				cellUIElement = gridBagLayoutUIElement.GetDescendant( typeof( CellUIElementBase ), headerColumn );

				if ( cellUIElement == null )
					return null;
			}
			else
			{
				// Pointing at a cell finds its column's header inside the same container; the cell
				// needs a column with a header.
				UltraGridCell context = cellUIElement.GetContext( typeof( UltraGridCell ) ) as UltraGridCell;
				if ( context == null || context.Column == null || context.Column.Header == null )
					return null;

				headerUIElement = gridBagLayoutUIElement.GetDescendant( typeof( HeaderUIElement ), context.Column.Header );

				if ( headerUIElement == null )
					return null;
			}

			return new UIElement[] { headerUIElement, cellUIElement };
        }

        private UIElement GetLayoutContainingElement( UIElement element )
        {
            if ( element == null )
                return null;

            // Finds the ancestor of the container type chosen for the current drag.
            return element.GetAncestor( ( (IGridBagLayoutDragManager)this ).GetContainerElementType() );
        } 

        /// <summary>
        /// True only when the point lies under a container of the expected type that carries this
        /// band as context, and the band has a layout with an UltraGrid.
        /// </summary>
        internal bool IsPointInValidLayoutArea( Point pointInControlCoords )
        {
            if ( this.Band == null || this.Band.Layout == null )
                return false;

            UltraGrid grid = this.Band.Layout.Grid as UltraGrid;

            if ( grid == null )
                return false;

            UIElement placeHolder = this.UIElement.ElementFromPoint( pointInControlCoords );

            if ( placeHolder == null )
                return false;

            Type tnagetType = ( (IGridBagLayoutDragManager)this ).GetContainerElementType();

            placeHolder = placeHolder.GetAncestor( tnagetType );

            if ( placeHolder== null )
                return false;

            // get the container context
            object context = ( (IGridBagLayoutDragManager)this ).GetContainerElementContext();

            if ( placeHolder.HasContext( context, true ) )
                return true;

            return false;
        }

        private void CacheRowLayoutInfo()
        {
            // Every group and column in the band is copied, visible or not, keyed by the object
            // itself so RestoreRowLayoutInfo can match them.
            this.cachedRowLayoutInfo = new Hashtable();

            foreach ( UltraGridGroup group in this.Band.Groups )
            {
                RowLayoutColumnInfo rciCopy = new RowLayoutColumnInfo( group );
                rciCopy.InitializeFrom( group.RowLayoutGroupInfo );
                this.cachedRowLayoutInfo[group] = rciCopy;
            }

            foreach (UltraGridColumn column in this.Band.columns)
			{
				RowLayoutColumnInfo rciCopy = new RowLayoutColumnInfo( column );
				rciCopy.InitializeFrom( column.RowLayoutColumnInfo );

				this.cachedRowLayoutInfo[ column ] = rciCopy;
			}
		}

		/// <summary>
		/// Needs CacheRowLayoutInfo to have run on the same band with the same members, since each
		/// copy is looked up by its group or column.
		/// </summary>
		private void RestoreRowLayoutInfo()
		{
            foreach ( UltraGridGroup group in this.Band.Groups )
            {
                RowLayoutColumnInfo rci = this.cachedRowLayoutInfo[ group ] as RowLayoutColumnInfo;
                group.RowLayoutGroupInfo.InitializeFrom( rci );
            }

            foreach (UltraGridColumn column in this.Band.columns)
			{
				RowLayoutColumnInfo rci = this.cachedRowLayoutInfo[ column ] as RowLayoutColumnInfo;
				column.RowLayoutColumnInfo.InitializeFrom( rci );
			}
		}

        private void SetResolvedGCsInternal( Hashtable hash, UltraGridGroup newGroup, bool setGroup )
        {
            foreach (object layoutItemObject in hash.Keys)
			{
				GridBagConstraint gc = (GridBagConstraint)hash[ layoutItemObject ];
				RowLayoutColumnInfo rlci = UltraGridBand.GetRowLayoutColumnInfo( layoutItemObject as ILayoutItem );
				// Each entry's constraint is written into the row layout info of the item it
				// belongs to.
				rlci.Initialize( gc.OriginX, gc.OriginY, gc.SpanX, gc.SpanY );

				// Only the dragged item's info is reparented, and only when a group change was
				// requested.
				if ( setGroup == true && this.itemBeingDragged.RowLayoutColumnInfo == rlci )
				{
					rlci.ParentGroup = newGroup;
				}
			}

			// Marks the band's cached layout data as dirty after the writes, so resolved values
			// are worked out again.
			this.Band.DirtyRowLayoutCachedInfo();
		}

        internal static bool GetAreColumnHeadersInSeparateArea( IProvideRowLayoutColumnInfo iProvideRowLayoutColumnInfo )
        {
            // With no band, headers are treated as being in a separate area.
            if ( iProvideRowLayoutColumnInfo.Band == null )
                return true;

            return iProvideRowLayoutColumnInfo.Band.AreColumnHeadersInSeparateLayoutArea;
        }

        internal static UIElement GetContainerElement( UIElement element )
        {
            // Ancestors are checked in this order: band headers, card label area, row cell area;
            // only then is the element itself tested against the same three types.
            UIElement containerElement = element.GetAncestor( typeof( BandHeadersUIElement ) ) as BandHeadersUIElement;

            if ( containerElement != null )
                return containerElement;

            containerElement = element.GetAncestor( typeof( CardLabelAreaUIElement ) ) as CardLabelAreaUIElement;

            if ( containerElement != null )
                return containerElement;

            containerElement = element.GetAncestor( typeof( RowCellAreaUIElement ) ) as RowCellAreaUIElement;

            if ( containerElement != null )
                return containerElement;

            containerElement = element as BandHeadersUIElement;

            if ( containerElement != null )
                return containerElement;

            containerElement = element as CardLabelAreaUIElement;

            if ( containerElement != null )
                return containerElement;

            containerElement = element as RowCellAreaUIElement;

            if ( containerElement != null )
                return containerElement;

            return null;
        }

        internal static Type GetContainerElementType( IProvideRowLayoutColumnInfo iProvideRowLayoutColumnInfo, GridBagLayoutDragType dragType )
        {
            bool span = ( dragType == GridBagLayoutDragType.CellSpanResize );

            // With separate headers, a non-span drag uses the card label area in card view and the
            // band headers otherwise. A cell span resize, or headers that share the cell area,
            // always use the row cell area.
            if ( GridBagLayoutDragManager.GetAreColumnHeadersInSeparateArea( iProvideRowLayoutColumnInfo ) )
            {
                if ( iProvideRowLayoutColumnInfo.Band != null && iProvideRowLayoutColumnInfo.Band.CardView )
                {
                    if ( !span )
                        return typeof( CardLabelAreaUIElement );
                    else
                        return typeof( RowCellAreaUIElement );
                }
                else
                {
                    if ( !span )
                        return typeof( BandHeadersUIElement );
                    else
                        return typeof( RowCellAreaUIElement );
                }
            }

            return typeof( RowCellAreaUIElement );
        }

		#endregion Static methods

        #region Private/Internal Properties

        private UltraGridBand Band
        {
            // Comes from the dragged item and may be null.
            get { return this.itemBeingDragged.Band; }
        }

        protected internal virtual UltraGridBase Grid
        {
            get
            {
                // Null when there is no band or the band has no layout.
                if ( this.Band != null && this.Band.Layout != null )
                    return this.Band.Layout.Grid;

                return null;
            }
        }

        private UltraGridColumn[] GetVisibleColumns()
        {
            // Visible columns in collection order, used to build the resolved constraint table.
            List<UltraGridColumn> list = new List<UltraGridColumn>(this.Band.Columns.Count);

            for ( int i = 0; i < this.Band.Columns.Count; i++ )
            {
                UltraGridColumn column = this.Band.Columns[i];

                if ( column.IsVisibleInLayout )
                    list.Add( column );
            }

            return list.ToArray();
        }

		private GridBagLayoutManager CellAreaLayoutManager
		{
			get
			{
				// Obtained through the grid's IGridDesignInfo; assumes the band has a layout.
				if ( this.Band != null )
                    return ( (IGridDesignInfo)this.Band.Layout.Grid ).GetCellAreaGridBagLayoutManager( this.Band );

				return null;
			}
		}

        internal static RowLayoutColumnInfo GetRowLayoutColumnInfo( ILayoutItem layoutItem )
        {
			return UltraGridBand.GetRowLayoutColumnInfo( layoutItem );
		}

        /// <summary>
        /// Looks up the row layout info of the layout item that stands for the dragged item under
        /// the current drag type.
        /// </summary>
        protected internal RowLayoutColumnInfo GetDragItemRowLayoutColumnInfo()
        {
            return GridBagLayoutDragManager.GetRowLayoutColumnInfo( ( (IGridBagLayoutDragManager)this ).ItemBeingDragged );
        }

        protected internal virtual ILayoutItem GetLayoutItem( IProvideRowLayoutColumnInfo rowLayoutColumnInfoProvider )
        {
            return GridBagLayoutDragManager.GetLayoutItem( rowLayoutColumnInfoProvider, this.dragType );
        }

        internal static ILayoutItem GetLayoutItem( IProvideRowLayoutColumnInfo rowLayoutColumnInfoProvider, GridBagLayoutDragType dragType )
        {
            // Header drags use each item's header layout item and cell span resizes use its
            // content layout item; every constraint table is keyed the same way.
            if ( dragType == GridBagLayoutDragType.CellSpanResize )
                return rowLayoutColumnInfoProvider.ContentLayoutItem;

            return rowLayoutColumnInfoProvider.HeaderLayoutItem;
        }

		private static UltraGridColumn GetColumn( ILayoutItem layoutItem )
		{
			UltraGridColumn gridColumn = layoutItem as UltraGridColumn;

			if ( gridColumn != null )
				return gridColumn;

			ColumnHeader columnHeader = layoutItem as ColumnHeader;

			if ( columnHeader != null)
				return columnHeader.Column;

			RowLayoutColumnInfo rowLayoutColumnInfo = layoutItem as RowLayoutColumnInfo;

			if ( rowLayoutColumnInfo != null)
				return rowLayoutColumnInfo.Column;

			return null;
		}

        protected GridBagLayoutDragType DragType
        {
            get { return this.dragType; }
        }

        /// <summary>
        /// Collects a group's drag elements depth-first into one shared list. This includes the
        /// group header and each visible column's header, plus its cell when headers share the
        /// area. Child group headers are added, and each child group is then recursed into. The
        /// Contains checks keep an element from being added twice, since each recursive call adds
        /// its own group header first, even with separate header areas.
        /// </summary>
        private static UIElement[] GetDragElements( UltraGridGroup group, 
            UIElement containerElement, 
            bool areColumnHeadersInSeparateArea,
            List<UIElement> dragElements )
        {
            if ( null == dragElements )
                dragElements = new List<UIElement>();

            // Get the group UIE
            //
            UIElement headerUIE = containerElement.GetDescendant( typeof( HeaderUIElement ), group.Header );

            if ( null != headerUIE && !dragElements.Contains( headerUIE ) )
                dragElements.Add( headerUIE );

            // First get the headers of all the columns for the group
            //
            foreach ( UltraGridColumn column in group.GetLayoutVisibleColumns() )
            {
                // Get headers of all the columns in the group
                //
                headerUIE = containerElement.GetDescendant( typeof( HeaderUIElement ), column.Header );
                if ( null != headerUIE && !dragElements.Contains( headerUIE ) )
                    dragElements.Add( headerUIE );

                // If the band's column headers are not in separate area, get the descendent
                // cell uielement of the column
                //
                if ( !areColumnHeadersInSeparateArea )
                {
                    headerUIE = containerElement.GetDescendant( typeof( CellUIElementBase ), column );
                    if ( null != headerUIE && !dragElements.Contains( headerUIE ) )
                        dragElements.Add( headerUIE );
                }
            }

            // Get the header uielements of all the groups.
            //
            foreach ( UltraGridGroup childGroup in group.GetLayoutVisibleGroups() )
            {
                if ( !areColumnHeadersInSeparateArea )
                {
                    headerUIE = containerElement.GetDescendant( typeof( HeaderUIElement ), childGroup.Header );
                    if ( null != headerUIE && !dragElements.Contains( headerUIE ) )
                        dragElements.Add( headerUIE );
                }

                // The array returned by the recursive call is not used; its elements are already
                // in the shared list.
                GridBagLayoutDragManager.GetDragElements( childGroup, containerElement, areColumnHeadersInSeparateArea, dragElements );
            }

            return dragElements.ToArray( );
        }

        private UltraGridGroup[] GetVisibleGroups()
        {
            // Visible groups in collection order, used only in GroupLayout.
            List<UltraGridGroup> list = new List<UltraGridGroup>(this.Band.Groups.Count);

            for ( int i = 0; i < this.Band.Groups.Count; i++ )
            {
                UltraGridGroup group = this.Band.Groups[i];

                if ( group.IsVisibleInLayout )
                    list.Add( group );
            }

            return list.ToArray();
        }

		#region GridView

		protected virtual UIElement UIElement
		{
			get
			{
				UltraGridBase grid = this.Grid;

				// The display control's main element is used when it implements
				// IUltraControlElement; otherwise the layout's element is used. Both need Grid to
				// be non-null.
				IUltraControlElement uiElementProvider = grid.ControlForGridDisplay as IUltraControlElement;

				if ( uiElementProvider != null )
					return uiElementProvider.MainUIElement;

				return grid.DisplayLayout.UIElementInternal;
			}
		}

		#endregion GridView

        #endregion Private/Internal Properties

        #region Enums

        /// <summary>
        /// HeaderReposition is the default of the public constructors. Both header drag types use
        /// header layout items, while CellSpanResize uses content layout items and the row cell
        /// area.
        /// </summary>
        public enum GridBagLayoutDragType
        {
            HeaderReposition,
            HeaderSpanResize,
            CellSpanResize
        }

		#endregion Enums
	}
}
