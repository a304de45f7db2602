/*
 * Builds the header and cell elements of one node's selectable area for a layout manager that
 * calls back through ILayoutContainer. Initialize pulls every existing cell element out of the
 * previous children into a dictionary keyed by column. PositionItem can then give each column back
 * its own cell before falling back to type-based reuse or a new element. PositionItem drops items
 * outside the node's clip rectangle and adjusts each rectangle for merged borders and even height.
 * In the OutlookExpress view style it also lines cells up with their column headers, which can
 * widen the node elements. AdjustRectForBorderSides is static and is also used by the header area
 * container.
 */
using System.Collections.Generic;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Layout;
using System.Drawing;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// A container that manages the layout of a node element
	/// </summary>
	internal class NodeLayoutContainer : ILayoutContainer
	{
		#region Member Variables

		private NodeSelectableAreaUIElement nodeUIElement;
		private UIElementsCollection oldElements;
		private System.Drawing.Rectangle containerRect = System.Drawing.Rectangle.Empty;
		/// <summary>
		/// Copied from the node element; an empty rectangle turns clipping off in PositionItem.
		/// </summary>
		private System.Drawing.Rectangle clipRect = System.Drawing.Rectangle.Empty;

		#endregion //Member Variables

		#region Constructors

		internal NodeLayoutContainer() 
		{
			this.Initialize(
				null, 
				System.Drawing.Rectangle.Empty, 
				null);
		}

		internal NodeLayoutContainer(Size containerSize)
		{
			Rectangle rect = new Rectangle(System.Drawing.Point.Empty, containerSize);
			this.Initialize(null, rect, null);
		}

		internal NodeLayoutContainer(NodeSelectableAreaUIElement nodeUIElement, System.Drawing.Rectangle containerRect, UIElementsCollection oldElements)
		{
			this.Initialize(nodeUIElement, containerRect, oldElements);
		}

		#endregion //Constructors

		#region Init
		/// <summary>
		/// Cell elements from the previous pass, keyed by column; Dictionary.Add throws if two old
		/// cells report the same column.
		/// </summary>
		private Dictionary<UltraTreeNodeColumn, UltraTreeNodeCellUIElement> cellElements;

		private void Initialize(NodeSelectableAreaUIElement nodeUIElement, System.Drawing.Rectangle containerRect, UIElementsCollection oldElements)
		{
			this.nodeUIElement = nodeUIElement;
			this.containerRect = containerRect;
			this.oldElements = oldElements;
			this.clipRect = nodeUIElement == null ? Rectangle.Empty : nodeUIElement.ClipRect;

			// Created once per instance and cleared on later calls, sized from the old children
			// count.
			if (this.cellElements == null)
			{
				int initialCapacity = this.oldElements != null ? this.oldElements.Count : 0;
				this.cellElements = new Dictionary<UltraTreeNodeColumn, UltraTreeNodeCellUIElement>(initialCapacity);
			}
			
			if (this.oldElements != null )
			{
				this.cellElements.Clear();

				//	While enumerating the collection, we add cells to a list, which we 
				//  remove afterwards.
				List<UIElement> oldElementsToRemove = new List<UIElement>();

				foreach (UIElement element in this.oldElements)
				{
					UltraTreeNodeCellUIElement cellUIElement = element as UltraTreeNodeCellUIElement;
					if ( cellUIElement != null )
					{
						this.cellElements.Add(cellUIElement.Column, cellUIElement);
						oldElementsToRemove.Add(element);
					}
				}

				foreach (UIElement element in oldElementsToRemove)
					this.oldElements.Remove(element);
			}
		}

		#endregion Init

		#region ILayoutContainer Members

		void ILayoutContainer.PositionItem(ILayoutItem item, System.Drawing.Rectangle rect, object containerContext)
		{
			// Items not meeting the clip rectangle get no element; with a clip of (0,0,100,20), an
			// item at (150,0,50,20) is skipped.
			if (!this.clipRect.IsEmpty)
			{
				if (!this.clipRect.IntersectsWith(rect))
					return;
			}

			HeaderLayoutItem headerItem = item as HeaderLayoutItem;
			CellLayoutItem cellItem = item as CellLayoutItem;
			UltraTreeNodeColumn column = headerItem != null ? headerItem.OwningColumn : (cellItem != null ? cellItem.OwningColumn : null);

			if (column == null)
				return;

			if (headerItem != null)
			{
				UltraTreeNodeColumnHeaderUIElement colHeaderUIElement = NodeSelectableAreaUIElement.InternalExtractExistingElement(this.oldElements, typeof(UltraTreeNodeColumnHeaderUIElement), true) as UltraTreeNodeColumnHeaderUIElement;

				if (colHeaderUIElement == null)
					colHeaderUIElement = new UltraTreeNodeColumnHeaderUIElement(this.nodeUIElement, column);
				else
					colHeaderUIElement.Initialize(column);

				UltraTreeColumnSet columnSet = column.ColumnSet;

				if (columnSet != null &&
					columnSet.CanMergeAdjacentBorders(column.SettingsResolved.BorderStyleColumnHeader) == true)
					NodeLayoutContainer.AdjustRectForBorderSides(ref rect, item, this.containerRect);

				if (columnSet != null)
					columnSet.LayoutManager.AdjustRectForEvenHeight(ref rect, item);				

				colHeaderUIElement.Rect = rect;
				this.nodeUIElement.ChildElements.Add(colHeaderUIElement);
			}
			else
			{
				if (cellItem != null)
				{
					if (!column.LayoutInfo.ShouldPositionCellElement)
						return;

					UltraTreeNodeCellUIElement cellUIElement = null;
					// A cell element that already belonged to this column is preferred; otherwise
					// any leftover cell element in the old children is tried.
					if ( this.cellElements != null && this.cellElements.ContainsKey(column))
						cellUIElement = this.cellElements[column];
					else	
						cellUIElement = NodeSelectableAreaUIElement.InternalExtractExistingElement(this.oldElements, typeof(UltraTreeNodeCellUIElement), true) as UltraTreeNodeCellUIElement;

					if (cellUIElement == null)
						cellUIElement = new UltraTreeNodeCellUIElement(this.nodeUIElement, column);
					else
						cellUIElement.Initialize(this.nodeUIElement.Node, column);

					UltraTreeColumnSet columnSet = column.ColumnSet;

					if (columnSet != null &&
						columnSet.CanMergeAdjacentBorders(column.SettingsResolved.BorderStyleCell) == true)
						NodeLayoutContainer.AdjustRectForBorderSides(ref rect, item, this.containerRect);

					if (columnSet != null)
						columnSet.LayoutManager.AdjustRectForEvenHeight(ref rect, item);

					// Runs last so that, in OutlookExpress, the header's X and width replace the X
					// and width set by the earlier steps.
					this.AdjustRectForOutlookExpress(this.nodeUIElement, cellUIElement, ref rect);

					cellUIElement.Rect = rect;
					this.nodeUIElement.ChildElements.Add(cellUIElement);
				}
			}
		}

		Rectangle ILayoutContainer.GetBounds(object containerContext)
		{
			return this.containerRect;
		}

		#endregion

		#region Helper Methods

		/// <summary>
		/// With a zero left inset and the item not at the container's left edge, the rectangle
		/// grows one pixel leftward, and likewise upward for a zero top inset, so it overlaps its
		/// neighbour's border; for example (50,10,40,20) inside a container at (0,0) becomes
		/// (49,9,41,21), with right and bottom edges unchanged.
		/// </summary>
		internal static void AdjustRectForBorderSides(ref System.Drawing.Rectangle rect, ILayoutItem item, Rectangle containerRect)
		{
			IGridBagConstraint cellItem = item as IGridBagConstraint;
			Layout.Insets insets = cellItem.Insets;

			// Have to expand the cell o the next line (and column) will reset its 
			// border color
			if (insets.Left == 0 && rect.X > containerRect.X)
			{
				rect.X--;
				rect.Width++;
			}

			if (insets.Top == 0 && rect.Y > containerRect.Y)
			{
				rect.Y--;
				rect.Height++;
			}
		}
		
		#region AdjustRectForOutlookExpress

		/// <summary>
		/// Only acts when the owning control is an UltraTree resolving to the OutlookExpress view
		/// style and its element tree has a column header area.
		/// </summary>
		private void AdjustRectForOutlookExpress(NodeSelectableAreaUIElement nodeElement, UltraTreeNodeCellUIElement cellElement, ref Rectangle rect)
		{
			if (this.nodeUIElement == null)
				return;
		
			UltraTree tree = this.nodeUIElement.Control as UltraTree;

			if (tree == null ||
				tree.ViewStyleResolved != ViewStyle.OutlookExpress)
				return;

			ColumnHeaderAreaUIElement headerArea = tree.UIElement == null ? null : tree.UIElement.GetDescendant(typeof(ColumnHeaderAreaUIElement)) as ColumnHeaderAreaUIElement;
			if ( headerArea == null )
				return;

			Rectangle hdrRect = headerArea.GetHeaderRect(cellElement.Column);

			// An empty header rectangle for the column leaves the cell rectangle as it was.
			if (!hdrRect.IsEmpty)
			{
				rect.X = hdrRect.X;
				rect.Width = hdrRect.Width;

				// If the header reaches past the node element, the node element widens by the
				// difference, e.g. header right 300 and node right 280 widens it by 20; the
				// enclosing TreeNodeUIElement is then checked against its own right edge.
				int expand = hdrRect.Right - nodeElement.Rect.Right;

				if (expand > 0)
				{
					Rectangle r = nodeElement.Rect;
					r.Width += expand;
					nodeElement.Rect = r;

					TreeNodeUIElement nodeUIElement = nodeElement.GetAncestor(typeof(TreeNodeUIElement)) as TreeNodeUIElement;
					if (nodeUIElement != null)
					{
						r = nodeUIElement.Rect;
						expand = hdrRect.Right - r.Right;
						if (expand > 0)
						{
							r.Width += expand;
							nodeUIElement.Rect = r;
						}
					}
				}
			}
		}
		#endregion //AdjustRectForOutlookExpress

		#endregion Helper Methods//
	}
}
