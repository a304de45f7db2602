using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// Moves an item of a grid bag layout, or changes its span, as the user drags it: the drag manager gives the items,
	/// their elements and resolved constraints; a drop before or after the item under the point moves the dragged item
	/// there, the items it would overlap move out of its way and the layout is packed; a span drag to another item's
	/// cells stretches the dragged item's span to them.
	/// </summary>
	public class GridBagLayoutDragStrategy : IDisposable
	{
		/// <summary>
		/// Where an item is dropped relative to the item under the point: the side of it nearest the point.
		/// </summary>
		public enum DropLocation
		{
			None,
			Left,
			Right,
			Top,
			Bottom
		}

		private IGridBagLayoutDragManager dragManager;
		private bool isDragging;
		private bool isSpanDragging;
		private bool spanHorizontal;
		private ILayoutItem dropTarget;
		private DropLocation dropLocation = DropLocation.None;
		private DropIndicatorControl spanIndicator;

		/// <summary>
		/// The side of the rectangle nearest the point; left and right are swapped when the layout runs right to left.
		/// </summary>
		public static DropLocation GetDropLocation( Point point, Rectangle rect, bool rightToLeft )
		{
			int left = Math.Abs( point.X - rect.Left );
			int right = Math.Abs( rect.Right - point.X );
			int top = Math.Abs( point.Y - rect.Top );
			int bottom = Math.Abs( rect.Bottom - point.Y );

			if ( Math.Min( top, bottom ) < Math.Min( left, right ) )
				return top <= bottom ? DropLocation.Top : DropLocation.Bottom;

			return ( left <= right ) != rightToLeft ? DropLocation.Left : DropLocation.Right;
		}

		/// <summary>
		/// Creates the strategy for the drag manager.
		/// </summary>
		public GridBagLayoutDragStrategy( IGridBagLayoutDragManager dragManager )
		{
			this.dragManager = dragManager;
		}

		/// <summary>
		/// The drag manager of the dragged item.
		/// </summary>
		public IGridBagLayoutDragManager GridBagLayoutDragManager
		{
			get { return this.dragManager; }
		}

		/// <summary>
		/// Starts moving the item whose elements are given; false when the item may not be moved.
		/// </summary>
		public bool DragStart( UIElement[] elements, Point offset )
		{
			ILayoutItem item = null == this.dragManager ? null : this.dragManager.ItemBeingDragged;
			if ( null == elements || 0 == elements.Length || null == item ||
				GridBagLayoutAllowMoving.None == this.dragManager.GetAllowMovingResolved( item ) )
				return false;

			this.isDragging = true;
			this.dropTarget = null;
			this.dropLocation = DropLocation.None;
			return true;
		}

		/// <summary>
		/// Finds the item under the point (client coordinates) and the side of it the dragged item would go to.
		/// </summary>
		public void DragMove( Point point )
		{
			if ( !this.isDragging )
				return;

			this.dropTarget = null;
			this.dropLocation = DropLocation.None;

			UIElement[] elements = this.dragManager.GetLayoutItemElementsFromPoint( point );
			if ( null == elements || !this.dragManager.IsDropAreaValid( point ) )
				return;

			foreach ( UIElement element in elements )
			{
				ILayoutItem item = this.dragManager.GetLayoutItemFromElement( element );
				if ( null == item || item == this.dragManager.ItemBeingDragged )
					continue;

				Rectangle rect = element.Rect;
				this.dropTarget = item;
				this.dropLocation = point.X < rect.Left + rect.Width / 2 ? DropLocation.Left : DropLocation.Right;
				return;
			}
		}

		/// <summary>
		/// Drops the dragged item at the point; false when it was not moved.
		/// </summary>
		public bool DragEnd( Point point )
		{
			this.DragMove( point );
			bool moved = false;

			if ( this.isDragging && null != this.dropTarget )
			{
				ILayoutItem item = this.dragManager.ItemBeingDragged;
				Hashtable constraints = this.dragManager.GetResolvedGCs( );
				GridBagConstraint dragged = constraints[item] as GridBagConstraint;
				GridBagConstraint target = constraints[this.dropTarget] as GridBagConstraint;

				if ( null != dragged && null != target )
				{
					dragged.OriginY = target.OriginY;
					dragged.OriginX = DropLocation.Right == this.dropLocation ? target.OriginX + target.SpanX : target.OriginX;

					EnsureItemDoesntOverlap( item, this.dragManager.GetVisibleLayoutItems( ), constraints, true, false, false );
					PackLayout( constraints );
					this.dragManager.SetResolvedGCs( constraints, null );
					moved = true;
				}
			}

			this.isDragging = false;
			this.HideDropIndicator( );
			return moved;
		}

		/// <summary>
		/// Starts changing the span of the dragged item, horizontally or vertically.
		/// </summary>
		public bool DragSpanStart( bool horizontal, bool separateHeaderArea, bool isHeader, bool isGroup, bool isLabelPositionOnSideOfCells )
		{
			ILayoutItem item = null == this.dragManager ? null : this.dragManager.ItemBeingDragged;
			if ( null == item || GridBagLayoutAllowSpanSizing.None == this.dragManager.GetAllowSpanSizingResolved( item ) )
				return false;

			this.isSpanDragging = true;
			this.spanHorizontal = horizontal;
			return true;
		}

		/// <summary>
		/// Follows the span drag: frames, in the dragged element's control, the cells the dragged item would span
		/// were the drag to end at the point (from the element's near edge to the far edge of the item under the
		/// point); over no item the frame is hidden. The span is changed on the drag's end.
		/// </summary>
		public void DragSpanMove( Point point, UIElement dragElement, ILayoutItem headerDragItem, ILayoutItem cellDragItem )
		{
			Control control = null == dragElement ? null : dragElement.Control;
			Hashtable constraints = this.isSpanDragging && null != control ? this.dragManager.GetResolvedGCs( ) : null;
			GridBagConstraint dragged = null == constraints ? null : constraints[this.dragManager.ItemBeingDragged] as GridBagConstraint;
			UIElement targetElement = null;
			GridBagConstraint target = null == dragged ? null : this.GetSpanTarget( point, constraints, out targetElement );

			if ( null == target )
			{
				this.HideDropIndicator( );
				return;
			}

			// The span is at least one cell: the item under the point may end before the dragged item begins.
			Rectangle rect = dragElement.Rect;
			Rectangle targetRect = targetElement.Rect;

			if ( this.spanHorizontal )
				rect.Width = target.OriginX + target.SpanX > dragged.OriginX ? targetRect.Right - rect.Left : rect.Width / Math.Max( 1, dragged.SpanX );
			else
				rect.Height = target.OriginY + target.SpanY > dragged.OriginY ? targetRect.Bottom - rect.Top : rect.Height / Math.Max( 1, dragged.SpanY );

			if ( null == this.spanIndicator )
				this.spanIndicator = new DropIndicatorControl( ) { DropIndicatorShape = DragDropIndicatorManager.IndicatorShape.Rectangle };

			if ( this.spanIndicator.Parent != control )
				control.Controls.Add( this.spanIndicator );

			this.spanIndicator.ItemSize = rect.Size;
			this.spanIndicator.Location = this.spanIndicator.GetDropIndicatorLocation( rect, IndicatorAlignment.Near );
			this.spanIndicator.Visible = true;
			this.spanIndicator.BringToFront( );
		}

		/// <summary>
		/// Stretches the dragged item's span to the cells of the item under the point.
		/// </summary>
		public void DragSpanEnd( Point point, UIElement dragElement, ILayoutItem headerDragItem, ILayoutItem cellDragItem )
		{
			if ( !this.isSpanDragging )
				return;

			this.isSpanDragging = false;

			ILayoutItem item = this.dragManager.ItemBeingDragged;
			Hashtable constraints = this.dragManager.GetResolvedGCs( );
			GridBagConstraint dragged = constraints[item] as GridBagConstraint;
			UIElement targetElement;
			GridBagConstraint target = null == dragged ? null : this.GetSpanTarget( point, constraints, out targetElement );
			if ( null == target )
				return;

			if ( this.spanHorizontal )
				dragged.SpanX = Math.Max( 1, target.OriginX + target.SpanX - dragged.OriginX );
			else
				dragged.SpanY = Math.Max( 1, target.OriginY + target.SpanY - dragged.OriginY );

			EnsureItemDoesntOverlap( item, this.dragManager.GetVisibleLayoutItems( ), constraints, this.spanHorizontal, !this.spanHorizontal, !this.spanHorizontal );
			PackLayout( constraints );
			this.dragManager.SetResolvedGCs( constraints, null );
		}

		/// <summary>
		/// The constraint of the first item under the point (an element of no item stands for the dragged item)
		/// and its element; null when the point is over no item.
		/// </summary>
		private GridBagConstraint GetSpanTarget( Point point, Hashtable constraints, out UIElement targetElement )
		{
			targetElement = null;
			UIElement[] elements = this.dragManager.GetLayoutItemElementsFromPoint( point );
			if ( null == elements )
				return null;

			foreach ( UIElement element in elements )
			{
				GridBagConstraint target = constraints[this.dragManager.GetLayoutItemFromElement( element ) ?? this.dragManager.ItemBeingDragged] as GridBagConstraint;
				if ( null != target )
				{
					targetElement = element;
					return target;
				}
			}

			return null;
		}

		/// <summary>
		/// Forgets the place the dragged item would be dropped at and hides the frame of a span drag.
		/// </summary>
		public void HideDropIndicator( )
		{
			this.dropTarget = null;
			this.dropLocation = DropLocation.None;

			if ( null != this.spanIndicator )
				this.spanIndicator.Visible = false;
		}

		/// <summary>
		/// Ends any drag and removes the frame of a span drag from its control.
		/// </summary>
		public void Dispose( )
		{
			this.isDragging = false;
			this.isSpanDragging = false;
			this.HideDropIndicator( );

			if ( null != this.spanIndicator )
			{
				this.spanIndicator.Dispose( );
				this.spanIndicator = null;
			}
		}

		/// <summary>
		/// Returns the rectangle that holds the elements (the items dragged), in their control's coordinates, or in
		/// screen coordinates with <paramref name="inScreenCoordinates"/>.
		/// </summary>
		public static Rectangle GetBoundingRect( UIElement[] elements, bool inScreenCoordinates )
		{
			Rectangle bounds = Rectangle.Empty;

			foreach ( UIElement element in elements )
			{
				if ( element == null )
					continue;

				Rectangle rect = element.Rect;

				if ( inScreenCoordinates && element.Control != null )
					rect = element.Control.RectangleToScreen( rect );

				bounds = bounds.IsEmpty ? rect : Rectangle.Union( bounds, rect );
			}

			return bounds;
		}

		/// <summary>
		/// Moves the items that overlap the item out of its way, to the right of it or else below it: the visible items
		/// of the group, or the given items when the group is null.
		/// </summary>
		public static void EnsureItemDoesntOverlap( ILayoutItem item, ILayoutItem[] items, Hashtable constraints, bool right, ILayoutGroup group )
		{
			if ( null != group )
				items = group.GetVisibleLayoutItems( ).ToArray( );

			EnsureItemDoesntOverlap( item, items, constraints, right, !right, false );
		}

		/// <summary>
		/// Moves the items that overlap the item out of its way: to the right of it, or below it (first, when
		/// <paramref name="belowFirst"/>), as far as they must; items moved push the items they then overlap.
		/// </summary>
		public static void EnsureItemDoesntOverlap( ILayoutItem item, ILayoutItem[] items, Hashtable constraints, bool right, bool below, bool belowFirst )
		{
			GridBagConstraint fixedItem = null == constraints ? null : constraints[item] as GridBagConstraint;
			if ( null == fixedItem || null == items )
				return;

			Queue<ILayoutItem> placed = new Queue<ILayoutItem>( );
			placed.Enqueue( item );

			for ( int guard = 0; placed.Count > 0 && guard < 10000; guard++ )
			{
				ILayoutItem current = placed.Dequeue( );
				GridBagConstraint currentGC = (GridBagConstraint)constraints[current];

				foreach ( ILayoutItem other in items )
				{
					GridBagConstraint otherGC = constraints[other] as GridBagConstraint;
					if ( other == current || other == item || null == otherGC || !Overlaps( currentGC, otherGC ) )
						continue;

					if ( below && ( belowFirst || !right ) )
						otherGC.OriginY = currentGC.OriginY + currentGC.SpanY;
					else
						otherGC.OriginX = currentGC.OriginX + currentGC.SpanX;

					placed.Enqueue( other );
				}
			}
		}

		/// <summary>
		/// Closes the empty columns and rows of the layout, keeping the order of the items.
		/// </summary>
		public static void PackLayout( Hashtable constraints )
		{
			if ( null == constraints || 0 == constraints.Count )
				return;

			Pack( constraints, true );
			Pack( constraints, false );
		}

		private static void Pack( Hashtable constraints, bool horizontal )
		{
			SortedSet<int> used = new SortedSet<int>( );
			foreach ( GridBagConstraint gc in constraints.Values )
			{
				int origin = horizontal ? gc.OriginX : gc.OriginY;
				int span = Math.Max( 1, horizontal ? gc.SpanX : gc.SpanY );
				for ( int i = origin; i < origin + span; i++ )
					used.Add( i );
			}

			Dictionary<int, int> newIndex = new Dictionary<int, int>( );
			int next = 0;
			foreach ( int index in used )
				newIndex[index] = next++;

			foreach ( GridBagConstraint gc in constraints.Values )
			{
				int origin = horizontal ? gc.OriginX : gc.OriginY;
				int span = Math.Max( 1, horizontal ? gc.SpanX : gc.SpanY );
				int start = newIndex[origin];
				int end = newIndex[origin + span - 1];

				if ( horizontal )
				{
					gc.OriginX = start;
					gc.SpanX = end - start + 1;
				}
				else
				{
					gc.OriginY = start;
					gc.SpanY = end - start + 1;
				}
			}
		}

		private static bool Overlaps( GridBagConstraint a, GridBagConstraint b )
		{
			return a.OriginX < b.OriginX + Math.Max( 1, b.SpanX ) && b.OriginX < a.OriginX + Math.Max( 1, a.SpanX ) &&
				a.OriginY < b.OriginY + Math.Max( 1, b.SpanY ) && b.OriginY < a.OriginY + Math.Max( 1, a.SpanY );
		}
	}
}
