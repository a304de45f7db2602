using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using Infragistics.Win.Layout;


namespace Infragistics.Win.UltraWinTree
{
    #region UltraTreeNodeColumnDragManager
    [System.ComponentModel.Browsable(false)]
	public class UltraTreeNodeColumnDragManager : IGridBagLayoutDragManager
	{
		#region DragType enum

		internal enum DragType
		{
			HeaderReposition = 0,
			HeaderSpanResize = 1,
			CellSpanResize = 2,
		}

		#endregion

		#region Private Members

		private UltraTreeNodeColumn column;
		private DragType dragType;


		#endregion

		internal UltraTreeNodeColumnDragManager(UltraTreeNodeColumn column, DragType dragType)
		{
			if ( column == null )
				throw new ArgumentNullException("column");

			this.column = column;
			this.dragType = dragType;
		}

		#region IGridBagLayoutDragManager Implementation


		#region Control

		System.Windows.Forms.Control IGridBagLayoutDragManager.Control
		{
			get
			{
				return this.Control;
			}
		}

		#endregion Control

		#region GetContainerElementContext

		object IGridBagLayoutDragManager.GetContainerElementContext()
		{
			return this.ColumnSet;
		}

		#endregion GetContainerElementContext

		#region GetContainerElementType

		/// <summary>
		/// When headers are in a separate area, header drags are laid out inside that area. Cell
		/// drags, and headers shown inline, are laid out in the node selectable area.
		/// </summary>
		System.Type IGridBagLayoutDragManager.GetContainerElementType()
		{
			if (this.ColumnSet.SettingsResolved.HeadersInSeparateArea &&
				this.dragType != DragType.CellSpanResize)
				return typeof(ColumnHeaderAreaUIElement);

			// The header cell element is child of the NodeSelectionArea so we
			// need to get the node selectable element.
			return typeof(NodeSelectableAreaUIElement);
		}

		#endregion GetContainerElementType

		#region GetLayoutItemElementsFromPoint

		/// <summary>
		/// Returns the header and cell elements for the column under the point. Returns both when
		/// they share a node area, only one when that is all there is, and null when the point is
		/// over neither.
		/// </summary>
		UIElement[] IGridBagLayoutDragManager.GetLayoutItemElementsFromPoint(System.Drawing.Point point)
		{
			
			UltraTreeUIElement treeElement = this.Control.UIElement;
			
			bool inSeparateArea = this.ColumnSet.SettingsResolved.HeadersInSeparateArea;
            UIElement hitElement = treeElement.ElementFromPoint(point);
			UIElement start = hitElement;
			UltraTreeNodeColumnHeaderUIElement headerUIElement = null;
			UltraTreeNodeCellUIElement cellUIElement = null;

			// Get the column header in which the point falls.
			while ( start != null )
			{
				headerUIElement = start as UltraTreeNodeColumnHeaderUIElement;
				if ( headerUIElement != null )
					break;

				start = start.Parent;
			}

			// When headers are in their own area, a header has no matching cell in the same node,
			// so it is returned by itself.
			if ( inSeparateArea && headerUIElement != null )
				return new UIElement[] { headerUIElement };

			// If we didn't find a header element, check for a cell.
			if ( headerUIElement == null )
			{
				start = hitElement;
				while ( start != null )
				{
					cellUIElement = start as UltraTreeNodeCellUIElement;
					if ( cellUIElement != null )
						break;

					start = start.Parent;
				}
			}

			// If we don't find either a header or cell then return null
			if ( headerUIElement == null && cellUIElement == null)
				return null;

			NodeSelectableAreaUIElement nodeArea = null;

			// If a header element was found find the NodeSelectableAreaUIElement for the header element's node.
			// Then see if there is a cell in that node for the same column.
			if (headerUIElement != null)
			{
				nodeArea = headerUIElement.GetAncestor(typeof(NodeSelectableAreaUIElement)) as NodeSelectableAreaUIElement;
				if (nodeArea != null)
				{
					UltraTreeNode node = nodeArea.Node;
					UltraTreeNodeColumn col = headerUIElement.Column;

					cellUIElement = nodeArea.GetDescendant(typeof(UltraTreeNodeCellUIElement), new object[] { node, col }) as UltraTreeNodeCellUIElement;
					if (cellUIElement != null)
						return new UIElement[] { headerUIElement, cellUIElement };

					return new UIElement[] { headerUIElement };
				}
			}
			// If a cell element was found find the NodeSelectableAreaUIElement for the cell element's node.
			// Then see if there is a header in that node for the same column.
			else
			{
				nodeArea = cellUIElement.GetAncestor(typeof(NodeSelectableAreaUIElement)) as NodeSelectableAreaUIElement;
				if (nodeArea != null)
				{
					UltraTreeNode node = nodeArea.Node;
					UltraTreeNodeColumn col = cellUIElement.Column;

					headerUIElement = nodeArea.GetDescendant(typeof(UltraTreeNodeColumnHeaderUIElement), new object[] { node, col }) as UltraTreeNodeColumnHeaderUIElement;
					if (headerUIElement != null)
						return new UIElement[] { headerUIElement, cellUIElement };

					return new UIElement[] { cellUIElement };
				}
			}

			// We may not have found the node element, so we should still return results if we found the header.
			if (headerUIElement != null)
				return new UIElement[] { headerUIElement };

			// If we didn't find result element then return null
			return null;
		}

		#endregion GetLayoutItemElementFromPoint

		#region GetLayoutItemFromElement

		ILayoutItem IGridBagLayoutDragManager.GetLayoutItemFromElement(UIElement element)
		{
			// First attempt to get column from element.
			UltraTreeNodeColumn col = element.GetContext(typeof(UltraTreeNodeColumn)) as UltraTreeNodeColumn;
			
			if (col == null)
				return null;

			ILayoutItem item = null;
			switch (this.dragType)
			{
				case DragType.HeaderReposition:
				case DragType.HeaderSpanResize:
					item = col.HeaderLayoutItem;
					break;

				// If we are only resizing a cell, then that is the item to return and not the header.
				case DragType.CellSpanResize:
					item = col.CellLayoutItem;
					break;
			}

			return item;
		}

		#endregion GetLayoutItemFromElement

		#region ItemBeingDragged

		ILayoutItem IGridBagLayoutDragManager.ItemBeingDragged
		{
			get
			{
				ILayoutItem item = null;
				switch (this.dragType)
				{
					case DragType.HeaderReposition:
					case DragType.HeaderSpanResize:
						item = this.column.HeaderLayoutItem;
						break;
					case DragType.CellSpanResize:
						item = this.column.CellLayoutItem;
						break;

					default:
						Debug.Fail("New drag type not dealt with.");
						break;
				}
				
				return item;
			}
		}

		#endregion ItemBeingDragged {get;}

		#region GetResolvedGCs

		/// <summary>
		/// Builds a table from each visible column's header or cell layout item to its resolved
		/// origin and span. The item kind follows the drag type. The dragged column is added even
		/// while hidden, so the layout engine can place it.
		/// </summary>
		System.Collections.Hashtable IGridBagLayoutDragManager.GetResolvedGCs()
		{
			VisibleColumnsCollection cols = this.ColumnSet.VisibleColumns;
			int count = cols.Count;

			// If the column being dragged isn't visible then we have
			// to add it.
			if (this.column != null && !column.Visible)
				count++;

			System.Collections.Hashtable hash = new System.Collections.Hashtable(count, 1.0f);

			for (int i = 0; i < cols.Count; i++)
			{
				UltraTreeNodeColumn col = cols[i];
				LayoutItemBase item = null;

				if (this.dragType == DragType.CellSpanResize)
					item = col.CellLayoutItem;
				else
					item = col.HeaderLayoutItem;

				UltraTreeNodeLayoutInfo info = col.LayoutInfo;
				hash[item] = new GridBagConstraint(
					info.OriginXResolved,
					info.OriginYResolved,
					info.SpanXResolved,
					info.SpanYResolved);
			}

			// True only when the dragged column is hidden, since the count was raised above just
			// in that case.
			if (count > cols.Count)
			{
				LayoutItemBase item = null;

				if (this.dragType == DragType.CellSpanResize)
					item = this.column.CellLayoutItem;
				else
					item = this.column.HeaderLayoutItem;

				UltraTreeNodeLayoutInfo info = this.column.LayoutInfo;
				hash[item] = new GridBagConstraint(
					info.OriginXResolved,
					info.OriginYResolved,
					info.SpanXResolved,
					info.SpanYResolved);

			}

			return hash;
		}

		#endregion GetResolvedGCs

		#region SetResolvedGCs

		/// <summary>
		/// Writes every constraint in the table back to its column's layout info, then marks that
		/// column visible. A column that was hidden therefore becomes visible once it is part of a
		/// resolved layout. The keys must be LayoutItemBase instances that own a column, because
		/// item.OwningColumn is read without a null check.
		/// </summary>
		void IGridBagLayoutDragManager.SetResolvedGCs(System.Collections.Hashtable hash, ILayoutGroup newGroup)
		{
			foreach (object key in hash.Keys)
			{
				GridBagConstraint gbc = hash[key] as GridBagConstraint;
				LayoutItemBase item = key as LayoutItemBase;
				UltraTreeNodeColumn col = item.OwningColumn;
				UltraTreeNodeLayoutInfo info = col.LayoutInfo;
				// Since the column could be invisible it wouldn't be
				// in the visible cols list.. so when we do a setResolvedGCs
				// we may be really repositioning the column even though
				// it should still not be visible.
				info.OriginX = gbc.OriginX;
				info.OriginY = gbc.OriginY;
				info.SpanX = gbc.SpanX;
				info.SpanY = gbc.SpanY;
				
				if ( col != null )
					col.Visible = true;
			}
		}

		#endregion SetResolvedGCs

		#region GetVisibleLayoutItems

		/// <summary>
		/// Must list the same items, in the same way, as GetResolvedGCs, so each visible item has a
		/// constraint in that table.
		/// </summary>
		ILayoutItem[] IGridBagLayoutDragManager.GetVisibleLayoutItems()
		{
			VisibleColumnsCollection cols = this.ColumnSet.VisibleColumns;
			int count = cols.Count;

			// If the column being dragged isn't visible then we have
			// to add it.
			if (this.column != null && !column.Visible)
				count++;

			ArrayList contexts = new ArrayList(count);
			for (int i = 0; i < cols.Count; i++)
			{
				UltraTreeNodeColumn col = cols[i];

				switch (this.dragType)
				{
					case DragType.HeaderReposition:
					case DragType.HeaderSpanResize:
						contexts.Add(col.HeaderLayoutItem);
						break;

					case DragType.CellSpanResize:
						contexts.Add(col.CellLayoutItem);
						break;
				}
			}

			if (count > cols.Count)
			{
				// The hidden dragged column is added last, through ItemBeingDragged, so it matches
				// the extra entry in GetResolvedGCs.
				contexts.Add((this as IGridBagLayoutDragManager).ItemBeingDragged);
			}

			return (contexts.ToArray(typeof(ILayoutItem)) as ILayoutItem[]);
		}

		#endregion GetVisibleLayoutItems

		#region GetDragItemSpans

		void IGridBagLayoutDragManager.GetDragItemSpans(out int spanX, out int spanY)
		{
			UltraTreeNodeLayoutInfo info = this.column.LayoutInfo;
			spanX = info.SpanX;
			spanY = info.SpanY;
		}

		#endregion GetDragItemSpans

		#region GetLayoutItemDimensions

		Infragistics.Win.Layout.GridBagLayoutItemDimensionsCollection IGridBagLayoutDragManager.GetLayoutItemDimensions(
			Infragistics.Win.Layout.ILayoutContainer layoutContainer, object containerContext)
		{
			bool separateHeaders = this.ColumnSet.SettingsResolved.HeadersInSeparateArea;

			GridBagLayoutManager layoutManager;

			// This must choose the same container as GetContainerElementType. Otherwise the
			// dimensions would come from a different layout than the element being dragged over.
			if ( separateHeaders == false || this.dragType == DragType.CellSpanResize )
				layoutManager = this.ColumnSet.LayoutManager.NodeLayoutManager;
			else
				layoutManager = this.ColumnSet.LayoutManager.HeaderAreaLayoutManager;

			GridBagLayoutItemDimensionsCollection dims;

			dims = layoutManager.GetLayoutItemDimensions(layoutContainer, null);
				
			return dims;
		}

		
		#endregion GetLayoutItemDimensions
			
		#region GetLayoutContainerRect

		System.Drawing.Rectangle IGridBagLayoutDragManager.GetLayoutContainerRect(UIElement layoutContainerElement)
		{
			return layoutContainerElement.Rect;
		}

		#endregion GetLayoutContainerRect

		#region GetPreferredSize

		/// <summary>
		/// With separate headers, the item's own preferred size already includes its span. Inline,
		/// the label and cell sizes are combined. For example, a Left label of 40x20 with a cell of
		/// 60x18 gives 100x20, and a Top label with the same sizes gives 60x38. Any other label
		/// position returns an empty size.
		/// </summary>
		System.Drawing.Size IGridBagLayoutDragManager.GetPreferredSize(ILayoutItem layoutItem)
		{
			LayoutItemBase item = layoutItem as LayoutItemBase;

			if (item == null)
				return Size.Empty;

			UltraTreeNodeColumn col = item.OwningColumn;
			bool headerSeparateArea = this.ColumnSet.SettingsResolved.HeadersInSeparateArea;
			NodeLayoutLabelPosition labelPosition = col.SettingsResolved.LabelPosition;
			
			// Span is already set in preferredSize
			if ( headerSeparateArea )
				return layoutItem.PreferredSize;
			
			// Calculate preferred size for non separate layout.
			Size labelSize = col.LayoutInfo.PreferredLabelSize;
			Size cellSize = col.LayoutInfo.PreferredCellSize;

			if (labelPosition == NodeLayoutLabelPosition.Left ||
				labelPosition == NodeLayoutLabelPosition.Right)
				return new Size(labelSize.Width + cellSize.Width, Math.Max(labelSize.Height, cellSize.Height));
			else if (labelPosition == NodeLayoutLabelPosition.Top ||
						labelPosition == NodeLayoutLabelPosition.Bottom)
				return new Size(Math.Max(labelSize.Width, cellSize.Width), labelSize.Height + cellSize.Height); 
			else if (labelPosition == NodeLayoutLabelPosition.LabelOnly)
				return labelSize;

			return Size.Empty;
		}

		#endregion GetPreferredSize
			
		#region SetConstraintsOfDragItem

		/// <summary>
		/// Writes the drop position into the column's layout info so the change lasts. Sets Visible
		/// after that, so a column that came from another layout shows up in this one.
		/// </summary>
		void IGridBagLayoutDragManager.SetConstraintsOfDragItem(GridBagConstraint newConstraint)
		{
			// Update the layout info of the column so that
			// the changes are persisted.
			UltraTreeNodeLayoutInfo info = this.column.LayoutInfo;
			info.OriginX = newConstraint.OriginX;
			info.OriginY = newConstraint.OriginY;
			info.SpanX = newConstraint.SpanX;
			info.SpanY = newConstraint.SpanY;

			// If item is being moved to a different column layout manager then
			// the column is currently invisible because it is not in the list of
			// visible columns for this column layout manager.. set its
			// visible=true so it moves back to the visible cols list.

			this.column.Visible = true;
		}

		#endregion SetConstraintsOfDragItem

		#region SetSpanGC

		/// <summary>
		/// Applies a span or preferred-size change to the dragged item. Only the first positive
		/// value among labelSpanX, labelSpanY, spanX and spanY is used, in that order. A preferred
		/// size is applied only when it is zero or more, so a negative argument means "unchanged".
		/// Returns false when none of the spans changed, and then no preferred size is updated
		/// either.
		/// </summary>
		bool IGridBagLayoutDragManager.SetSpanGC(
			ILayoutItem itemBeingDragged,
			int spanX,
			int spanY,
			int labelSpanX,
			int labelSpanY,
			int preferredLabelWidth,
			int preferredLabelHeight,
			int preferredCellWidth,
			int preferredCellHeight)
		{
			// The visible items and resolved constraints are read before anything changes, so the
			// overlap check and packing work on the layout as it was before this resize.
			ILayoutItem[] items = (this as IGridBagLayoutDragManager).GetVisibleLayoutItems();
			Hashtable hash = ((IGridBagLayoutDragManager)this).GetResolvedGCs();
			// This cast needs itemBeingDragged to be a key in the table. GetResolvedGCs only adds
			// the dragged column when it is visible or when it is this manager's own column.
			GridBagConstraint gbc = (GridBagConstraint)hash[itemBeingDragged];
			LayoutItemBase item = itemBeingDragged as LayoutItemBase;
			UltraTreeNodeLayoutInfo layoutInfo;

			if (item != null)
				layoutInfo = item.OwningColumn.LayoutInfo;
			else
				layoutInfo = this.column.LayoutInfo;

			bool spanXChanged = false;
			int prevSpanX = gbc.SpanX;
			int prevSpanY = gbc.SpanY;
			int prevLblSpan = layoutInfo.LabelSpan;

			// We need to adjust both SpanX and Label.SpanX
			// when grab the label edge.
			if (labelSpanX > 0)
			{
				// The label span is part of the whole span, so the total span grows or shrinks by
				// the change in label span. For example, with SpanX 4 and LabelSpan 2, a new
				// labelSpanX of 3 gives SpanX 5.
				gbc.SpanX += (labelSpanX - layoutInfo.LabelSpan);
				layoutInfo.LabelSpan = labelSpanX;
				spanXChanged = true;
			}
			else if (labelSpanY > 0)
			{
				gbc.SpanY += (labelSpanY - layoutInfo.LabelSpan);
				layoutInfo.LabelSpan = labelSpanY;
			}
			else if (spanX > 0)
			{
				gbc.SpanX = spanX;
				spanXChanged = true;
			}
			else if (spanY > 0)
			{
				gbc.SpanY = spanY;
			}

			// If we tried to resize the span and there was no change then
			// return false - this will cause calling functions to exit
			// thus avoid alot of processing for no reason.
			if ( prevSpanX == gbc.SpanX &&
				 prevSpanY == gbc.SpanY  &&
				 prevLblSpan == layoutInfo.LabelSpan )
				return false;

			// The labels don't have to be the same size as the cell, although with the built-in layout managers, 
			// they always will be, but this is something that can change.
			Size preferredLabelSize = item.OwningColumn.SettingsResolved.PreferredLabelSize;
			Size preferredCellSize = item.OwningColumn.SettingsResolved.PreferredCellSize;

			// In order to drag the header and cell independently, we need to set their preferred sizes separately.
			// However, when resizing one of the pieces, there is a setting to forcing the other piece to stay the
			// same size. If resizing the header and this setting is true, then we need to set the cell's size whenever
			// we set the header's size to keep the header and cell the same size.
			bool lockSiblingsSizes = item.OwningColumn.SettingsResolved.LabelDeterminesWidth;

			if (preferredLabelWidth >= 0)
			{
				layoutInfo.PreferredLabelSize = new Size(preferredLabelWidth, preferredLabelSize.Height);

				if (lockSiblingsSizes)
					layoutInfo.PreferredCellSize = new Size(preferredLabelWidth, preferredCellSize.Height);
			}

			if (preferredLabelHeight >= 0)
			{
				layoutInfo.PreferredLabelSize = new Size(preferredLabelSize.Width, preferredLabelHeight);
			}

			if (preferredCellWidth >= 0)
			{
				layoutInfo.PreferredCellSize = new Size(preferredCellWidth, preferredCellSize.Height);

				// See comment above.
				if (lockSiblingsSizes)
					layoutInfo.PreferredLabelSize = new Size(preferredCellWidth, preferredLabelSize.Height);
			}

			if (preferredCellHeight >= 0)
			{
				layoutInfo.PreferredCellSize = new Size(preferredCellSize.Width, preferredCellHeight);
			}

			// Make sure the new constraint doesn't overlap anything.
			GridBagLayoutDragStrategy dragStrategy = 
				this.Control.GridBagLayoutDragManager.GetDragStrategy(this);

			if (dragStrategy != null)
			{
				// The last argument is true only when the vertical span changed, so a horizontal
				// resize is handled differently when overlaps are resolved.
				GridBagLayoutDragStrategy.EnsureItemDoesntOverlap(
					itemBeingDragged, items, hash, true, true, !spanXChanged);

				GridBagLayoutDragStrategy.PackLayout(hash);
			}

			((IGridBagLayoutDragManager)this).SetResolvedGCs(hash, null);

			return true;
		}

		#endregion SetSpanGC

		#region GetAllowMovingResolved

		GridBagLayoutAllowMoving IGridBagLayoutDragManager.GetAllowMovingResolved(ILayoutItem layoutItem)
		{
			return this.ColumnSet.SettingsResolved.AllowColMoving;
		}

		#endregion GetAllowMovingResolved

		#region GetAllowSpanSizingResolved

		GridBagLayoutAllowSpanSizing IGridBagLayoutDragManager.GetAllowSpanSizingResolved(ILayoutItem layoutItem)
		{
			// Determine if the layout item is label or cell, if it is a label then return AllowLabelSpanSizing
			// otherwise return AllowCellSpanSizing;
			if (layoutItem is HeaderLayoutItem)
				return this.ColumnSet.SettingsResolved.AllowLabelSpanSizing;
			else
				return this.ColumnSet.SettingsResolved.AllowCellSpanSizing;
		}

		#endregion GetAllowSpanSizingResolved

		#region IsDropAreaValid

		bool IGridBagLayoutDragManager.IsDropAreaValid(System.Drawing.Point point)
		{
			return true;
		}

		#endregion IsDropAreaValid

		#region GetGroupFromPoint

		ILayoutGroup IGridBagLayoutDragManager.GetGroupFromPoint(System.Drawing.Point point)
		{
			return null;
		}

		#endregion GetGroupFromPoint

		#region ShouldAllowParentGroupChange

		bool IGridBagLayoutDragManager.ShouldAllowParentGroupChange(Infragistics.Win.Layout.ILayoutChildItem item)
		{
			return true;
		}

		#endregion ShouldAllowParentGroupChange

		#endregion IGridBagLayoutDragManager Implementation

		
		#region Control

		internal UltraTree Control
		{
			get { return this.column.Control; }
		}

		#endregion Control

		#region ColumnSet

		internal UltraTreeColumnSet ColumnSet
		{
			get { return this.column.ColumnSet; }
		}

		#endregion ColumnSet


		#region GetMouseOffSet

		/// <summary>
		/// Returns the offset from the cursor to the top-left corner of the union of the dragged
		/// elements. For example, a union at (100,50) with the cursor at (130,60) gives (-30,-10).
		/// Returns an empty point for a null or empty array.
		/// </summary>
		internal Point GetMouseOffSet(UIElement[] dragElements, Point cursorPos)
		{
			System.Windows.Forms.Control parentControl = ((IGridBagLayoutDragManager)this).Control;

			if (dragElements == null || dragElements.Length == 0)
				return Point.Empty;

			Rectangle r = dragElements[0].DrawingRect;
			for (int i = 1; i < dragElements.Length; i++)
			{
				r = Rectangle.Union(r, dragElements[i].DrawingRect);
			}

			Point pt = new Point(r.X, r.Y);

			Point ptDragMouseOffset = new Point(pt.X - cursorPos.X, pt.Y - cursorPos.Y);

			return ptDragMouseOffset;
		}

		#endregion GetMouseOffSet
	}

	#endregion UltraTreeNodeColumnDragManager


	#region ColumnBorderStyleCache Class

	internal class ColumnBorderStyleCache
	{
		public UIElementBorderStyle borderStyleCell;
		public UIElementBorderStyle borderStyleColumnHeader;
		int versionNumber = int.MinValue;

		public void Reset()
		{
			this.borderStyleCell = UIElementBorderStyle.Default;
			this.borderStyleColumnHeader = UIElementBorderStyle.Default;
		}

		/// <summary>
		/// Clears the cached border styles whenever the settings' border-style version differs. The
		/// starting value int.MinValue makes the first check with settings clear the cache.
		/// </summary>
		public void VerifyVersionNumber(UltraTreeColumnSettings columnSettings)
		{
			if (columnSettings != null &&
				columnSettings.BorderStyleVersionNumber != this.versionNumber)
			{
				this.versionNumber = columnSettings.BorderStyleVersionNumber;
				this.Reset();
			}
		}
	}

	#endregion ColumnBorderStyleCache Class

	#region ColumnHeaderAreaUIElement

	public class ColumnHeaderAreaUIElement : UIElement
	{
		private UltraTreeColumnSet columnSet;

		// Cache for the header rects. The header rects are never positioned individually, 
		// so there is no need to make the column header UIElements be recreated, just to get
		// their bounds.
		private Dictionary<UltraTreeNodeColumn, Rectangle> headerRects = null;

		// Stores the node in case this header element is for a group.
		private UltraTreeNode node;

		public ColumnHeaderAreaUIElement(UltraTreeUIElement parent, UltraTreeColumnSet columnSet)
			: base( parent )
        {
            this.Initialize(columnSet, null);
        }

        public ColumnHeaderAreaUIElement( NodeClientAreaUIElement parent, UltraTreeColumnSet columnSet )
            : this(parent, columnSet, null)
        {
        }

        public ColumnHeaderAreaUIElement(NodeClientAreaUIElement parent, UltraTreeColumnSet columnSet, UltraTreeNode node)
            : base(parent)
        {
            this.Initialize(columnSet, node);
        }
        
		public void Initialize(UltraTreeColumnSet columnSet)
        {
            this.Initialize(columnSet, null);
        }

        public void Initialize(UltraTreeColumnSet columnSet, UltraTreeNode node)
		{
            this.columnSet = columnSet;
            this.PrimaryContext = this.columnSet;

            this.node = node;
        }


		#region ColumnSet

        public UltraTreeColumnSet ColumnSet
        {
            get
            {
                return this.columnSet;
            }
        }

		#endregion ColumnSet

        // UltraTree convenience property
        public UltraTree UltraTree
        {
            get
            {
                return (this.Control is UltraTree) ? (UltraTree)this.Control : null;
            }
        }

		#region DesignMode

		internal bool DesignMode
		{
			get
			{
				return this.UltraTree.IsDesignMode;
			}
		}

		#endregion DesignMode

        #region IsInNodeClientArea
		
        internal bool IsInNodeClientArea
        {
            get
            {
				return this.Parent is NodeClientAreaUIElement;
            }
        }

		#endregion IsInNodeClientArea

		#region BorderSides

		/// <summary>
		/// Returns the border sides used in conjunction with the border style to determine which borders become 3d <see cref="BorderSides"/>
		/// </summary>
		public override System.Windows.Forms.Border3DSide BorderSides
		{
			get
			{
				return 0;
			}		
		}

		#endregion // BorderSides

		#region BorderStyle

		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return UIElementBorderStyle.None;
			}
		}

		#endregion // BorderStyle

		#region ClipSelf
		protected override bool ClipSelf
		{
			get
			{
				return true;
			}
		}
		#endregion ClipSelf

		#region Node

		/// <summary>
		/// Returns the column set's parent node, if applicable. Will be null if this element is not for a group.
		/// </summary>
		public UltraTreeNode Node
		{
			get { return this.node; }
		}

		#endregion Node

		#region PositionChildElements
		/// <summary>
		/// Rebuilds all children each time through the header area layout manager. Old children are
		/// passed in so they can be reused. The header rect cache is dropped here because those
		/// rects come from this layout.
		/// </summary>
		protected override void PositionChildElements()
		{
			UltraTreeColumnSet columnSet = this.columnSet;
			ColumnSetSettingsResolved settings = columnSet.SettingsResolved;
			UltraTree tree = this.UltraTree;

			// Get the rect inside the borders
			Rectangle rect = this.RectInsideBorders;

			// Get the child elements for their cache.
			UIElementsCollection oldChildren = this.ChildElements;

			// We are regenerating all the child elements, so we need to clear the headerRects
			// cache.
			this.childElementsCollection = null;
			this.headerRects = null;

            // Lay out the header area through the column set's header area layout manager.
            ColumnSetLayoutManager tempLayoutManager = columnSet.LayoutManager;
            GridBagLayoutManager tempLayoutManager2 = tempLayoutManager.HeaderAreaLayoutManager;

			Size headerAreaSize = tempLayoutManager.HeaderAreaSize;

            // The container is sized to the layout manager's header area size, not the element's
            // full rect, and it is anchored at the top-left inside the borders.
            HeaderAreaLayoutContainer tempLayoutContainer = new HeaderAreaLayoutContainer(this, new Rectangle(new Point(rect.Left, rect.Top), headerAreaSize), oldChildren);
            tempLayoutManager2.LayoutContainer(tempLayoutContainer, null);
        }
		#endregion PositionChildElements
		
		#region GetContext

		/// <summary>
		/// Gets the context for the ColumnHeaderAreaUIElement
		/// </summary>
		/// <param name="type">The type of object specifying the context to get</param>
		/// <param name="checkParentElementContexts">True if parent elements should also be checked for the context.</param>
		/// <returns>Returns the context of the specified type assicated with this element or a null reference if the type cannot be found.</returns>
		/// <seealso cref="UIElement.PrimaryContext"/>
		public override object GetContext(Type type, bool checkParentElementContexts)
		{
			if (type != null)
			{
				if (type == typeof(UltraTreeColumnSet) || type.IsSubclassOf(typeof(UltraTreeColumnSet)))
					return this.columnSet;

				if (type == typeof(UltraTreeNode) || type.IsSubclassOf(typeof(UltraTreeNode)))
				    return this.Node;
			}

			return base.GetContext(type, checkParentElementContexts);
		}
		#endregion GetContext

		#region DrawBackColor

		/// <summary>
		/// Prevents the back color from being drawn
		/// </summary>
		/// <param name="drawParams">An instance of the UIElementDrawParams object.</param>
		/// <see cref="UIElementDrawParams"/>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
		}

		#endregion DrawBackColor

		#region DrawImageBackground

		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
		}

		#endregion DrawImageBackground

		#region ClipChildren
		protected override bool ClipChildren
		{
			get
			{
				// turn on the ClipChildren flag so the that the 
				// ClipRectChildren is used to clip the children if
				// the child element rects overlap into sibling
				// clip rects. This is required when text from a
				// header overflows into the next one and they
				// become partially overlapped
				return true;
			}
		}
		#endregion ClipChildren

		#region ClipRectChildren
		protected override Rectangle ClipRectChildren
		{
			get
			{
				// Get the control element's rect and return that as the 
				// child element's clip rects. This will clip the
				// child elements if they overlap into sibling
				// clip rects.
				UIElement headerAreaUIElement = this.ControlElement;

				// An empty control rect falls back to the base clip rect, so the children are
				// still clipped.
				Rectangle headerAreaRect = headerAreaUIElement != null 
					? headerAreaUIElement.RectInsideBorders
					: Rectangle.Empty;

				if (headerAreaRect.IsEmpty)
				{
					return base.ClipRectChildren;
				}

				return headerAreaRect;
			}
		}
		#endregion ClipRectChildren

		#region GetHeaderRect

		/// <summary>
		/// Makes sure the children are positioned and then returns the column's header rect,
		/// caching it until the next layout. A missing header gives an empty rect that is not
		/// cached, so the lookup is tried again next time.
		/// </summary>
		internal Rectangle GetHeaderRect(UltraTreeNodeColumn column)
		{
			this.VerifyChildElements();

			// Cache for the header rects. The header rects are never positioned individually, 
			// so there is no need to make the column header UIElements be recreated, just to get
			// their bounds.
			if (this.headerRects == null)
				this.headerRects = new Dictionary<UltraTreeNodeColumn, Rectangle>();

			// Check the cache first.
			Rectangle headerRect;

			if (this.headerRects.TryGetValue(column, out headerRect))
				return headerRect;

			// Make the header UIElement get created, if it is not already.
			UltraTreeNodeColumnHeaderUIElement headerUIElement =
				this.GetDescendant(typeof(UltraTreeNodeColumnHeaderUIElement), column) as UltraTreeNodeColumnHeaderUIElement;

			headerRect = (headerUIElement == null) ? Rectangle.Empty : headerUIElement.Rect;

			if (headerUIElement != null)
                this.headerRects.Add(column, headerRect);

			return headerRect;
		}

		#endregion GetHeaderRect

		#region CreateUIAutomationProvider

        protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider()
        {
            return new ColumnHeaderAreaUIElement.ColumnHeaderAreaUIElementUiaProviderStub( this ).Provider;
        }

        /// <inheritdoc />
        public override bool IsUiaElement
        {
            get { return true; }
        }

        /// <summary>
        /// An element that belongs to a node uses the node's own provider stub, so the header area
        /// inside each node keeps one provider for that node.
        /// </summary>
        public override System.Windows.Automation.Provider.IRawElementProviderFragment UIAutomationProvider
        {
            get
            {
                if ( this.Node != null )
                    return this.Node.GetColumnHeaderAreaUiaProviderStub().Provider;

                return base.UIAutomationProvider;
            }
        }

        #endregion CreateUIAutomationProvider

		#region ColumnHeaderAreaUIElementUiaProviderStub Class

		internal class ColumnHeaderAreaUIElementUiaProviderStub : UIElement.UIElementUIAProviderStub
		{
			internal ColumnHeaderAreaUIElementUiaProviderStub( ColumnHeaderAreaUIElement columnHeaderAreaUIElement )
				: base( columnHeaderAreaUIElement )
			{
			}

			public ColumnHeaderAreaUIElement ColumnHeaderAreaUIElement
			{
				get { return this.Context as ColumnHeaderAreaUIElement; }
			}

			/// <summary>
			/// The ID includes the parent node's ID, so header areas inside different nodes get
			/// different IDs.
			/// </summary>
			protected override string GetAutomationId()
			{
				UltraTreeNode parentNode = this.ColumnHeaderAreaUIElement.Node;

				if ( parentNode != null )
					return String.Format( "Node {0} Column Headers", parentNode.GetUiaProviderStub().GetAutomationIDInternal() );
				else
					return "Column Headers";
			}

			public override System.Windows.Automation.ControlType GetControlType()
			{
				return System.Windows.Automation.ControlType.Header;
			}

			protected override bool GetIsKeyboardFocusable()
			{
				return false;
			}

			/// <summary>
			/// A top-level header area reports the tree as its UI Automation parent. One inside a
			/// node client area reports the node's element, and falls back to the base parent when
			/// that element cannot be found.
			/// </summary>
			public override System.Windows.Automation.Provider.IRawElementProviderFragment GetParent()
			{
				// this needs to be the UltraTree if this element is not inside a node client area
				if ( this.ColumnHeaderAreaUIElement.IsInNodeClientArea == false )
					return this.ColumnHeaderAreaUIElement.UltraTree.UIAutomationProvider;
				else
				{
					UltraTreeNode parentNode = this.ColumnHeaderAreaUIElement.GetContext( typeof( UltraTreeNode ) ) as UltraTreeNode;

					// find the node's corresponding UIElement so that it can set the provider fragment
					NodeClientAreaUIElement nodeClientAreaElement = this.ColumnHeaderAreaUIElement.GetAncestor( typeof( NodeClientAreaUIElement ) ) as NodeClientAreaUIElement;

					if ( nodeClientAreaElement != null )
					{
						TreeNodeUIElement parentTreeNodeUiElement = nodeClientAreaElement.GetNodeElement( parentNode );
						if ( parentTreeNodeUiElement != null )
							return parentTreeNodeUiElement.UIAutomationProvider;
					}
				}

				return base.GetParent();
			}
		}

		#endregion // ColumnHeaderAreaUIElementUiaProviderStub Class
	}

	#endregion ColumnHeaderAreaUIElement
}
