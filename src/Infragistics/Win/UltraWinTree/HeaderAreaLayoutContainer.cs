/*
 * Places column header elements inside a column header area for a layout manager that calls back
 * through ILayoutContainer. For each positioned item, PositionItem keeps only header items whose
 * owning column wants its label positioned. It reuses a header element found among the previous
 * children or builds a new one, nudges the rectangle to share borders when the column set merges
 * them, and adds the element to the header area's children. GetBounds reports the rectangle given
 * at construction. The three-argument constructor is the one that supplies the element and old
 * children that PositionItem works with.
 */
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Layout;
using System.Drawing;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// A container that manages the layout of a column header area element
	/// </summary>
	internal class HeaderAreaLayoutContainer : ILayoutContainer
	{
		#region Member Variables

		private ColumnHeaderAreaUIElement headerAreaUIElement;
		/// <summary>
		/// Children kept from the previous arrangement, searched for header elements to reuse; the
		/// two shorter constructors leave it null.
		/// </summary>
		private UIElementsCollection oldElements;
		private System.Drawing.Rectangle containerRect = System.Drawing.Rectangle.Empty;

		#endregion //Member Variables

		#region Constructors

		internal HeaderAreaLayoutContainer() 
		{
			this.Initialize(
				null, 
				System.Drawing.Rectangle.Empty, 
				null);
		}

		internal HeaderAreaLayoutContainer(Size containerSize)
		{
			// Bounds start at the origin, so a size of 200x20 gives (0,0,200,20).
			Rectangle rect = new Rectangle(System.Drawing.Point.Empty, containerSize);
			this.Initialize(null, rect, null);
		}

		internal HeaderAreaLayoutContainer(ColumnHeaderAreaUIElement headerAreaUIElement, System.Drawing.Rectangle containerRect, UIElementsCollection oldElements)
		{
			this.Initialize(headerAreaUIElement, containerRect, oldElements);
		}

		#endregion //Constructors

		#region Init

		private void Initialize(ColumnHeaderAreaUIElement headerAreaUIElement, System.Drawing.Rectangle containerRect, UIElementsCollection oldElements)
		{
			this.headerAreaUIElement = headerAreaUIElement;
			this.containerRect = containerRect;
			this.oldElements = oldElements;
		}

		#endregion Init

		#region ILayoutContainer Members

		void ILayoutContainer.PositionItem(ILayoutItem item, System.Drawing.Rectangle rect, object containerContext)
		{
			HeaderLayoutItem headerItem = item as HeaderLayoutItem;
			UltraTreeNodeColumn column = headerItem != null ? headerItem.OwningColumn : null;

			if (column == null)
				return;

			if (headerItem != null)
			{
				if (!column.LayoutInfo.ShouldPositionLabelElement)
					return;

				UltraTreeNodeColumnHeaderUIElement colHeaderUIElement = NodeSelectableAreaUIElement.InternalExtractExistingElement(this.oldElements, typeof(UltraTreeNodeColumnHeaderUIElement), true) as UltraTreeNodeColumnHeaderUIElement;

				if (colHeaderUIElement == null)
					colHeaderUIElement = new UltraTreeNodeColumnHeaderUIElement(this.headerAreaUIElement, column);
				else
					colHeaderUIElement.Initialize(column);

				UltraTreeColumnSet columnSet = column.ColumnSet;

				// Border merging widens the rectangle left and up by one pixel, using the
				// container bounds to spare items on its top or left edge.
				if (columnSet != null &&
					columnSet.CanMergeAdjacentBorders(column.SettingsResolved.BorderStyleColumnHeader) == true)
					NodeLayoutContainer.AdjustRectForBorderSides(ref rect, item, this.containerRect);

				colHeaderUIElement.Rect = rect;
				this.headerAreaUIElement.ChildElements.Add(colHeaderUIElement);
			}
		}

		Rectangle ILayoutContainer.GetBounds(object containerContext)
		{
			return this.containerRect;
		}

		#endregion
	}

}
