using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// What a <see cref="GridBagLayoutDragStrategy"/> asks of the control whose layout item is dragged: the items,
	/// their elements and constraints, and where the dragged item may go.
	/// </summary>
	public interface IGridBagLayoutDragManager
	{
		/// <summary>The control the item is dragged in.</summary>
		Control Control { get; }

		/// <summary>The item being dragged.</summary>
		ILayoutItem ItemBeingDragged { get; }

		/// <summary>Whether and how the item may be moved.</summary>
		GridBagLayoutAllowMoving GetAllowMovingResolved( ILayoutItem layoutItem );

		/// <summary>Whether and how the item's spans may be changed.</summary>
		GridBagLayoutAllowSpanSizing GetAllowSpanSizingResolved( ILayoutItem layoutItem );

		/// <summary>The resolved constraints of the visible items, by item.</summary>
		Hashtable GetResolvedGCs( );

		/// <summary>Applies the constraints, moving the dragged item into the group when one is given.</summary>
		void SetResolvedGCs( Hashtable hash, ILayoutGroup newGroup );

		/// <summary>The group under the point, or null.</summary>
		ILayoutGroup GetGroupFromPoint( Point point );

		/// <summary>The layout item an element shows, or null.</summary>
		ILayoutItem GetLayoutItemFromElement( UIElement element );

		/// <summary>The elements of layout items under the point (client coordinates), or null.</summary>
		UIElement[] GetLayoutItemElementsFromPoint( Point point );

		/// <summary>The visible layout items.</summary>
		ILayoutItem[] GetVisibleLayoutItems( );

		/// <summary>The dimensions of the items laid out in the container.</summary>
		GridBagLayoutItemDimensionsCollection GetLayoutItemDimensions( ILayoutContainer layoutContainer, object containerContext );

		/// <summary>The rectangle of the layout container element.</summary>
		Rectangle GetLayoutContainerRect( UIElement layoutContainerElement );

		/// <summary>The preferred size of the item.</summary>
		Size GetPreferredSize( ILayoutItem layoutItem );

		/// <summary>The type of the element that holds the layout.</summary>
		Type GetContainerElementType( );

		/// <summary>The context of the element that holds the layout.</summary>
		object GetContainerElementContext( );

		/// <summary>Whether an item may be dropped at the point.</summary>
		bool IsDropAreaValid( Point point );

		/// <summary>Sets the spans and preferred sizes of the dragged item; false when they are refused.</summary>
		bool SetSpanGC( ILayoutItem itemBeingDragged, int spanX, int spanY, int labelSpanX, int labelSpanY, int preferredLabelWidth, int preferredLabelHeight, int preferredCellWidth, int preferredCellHeight );

		/// <summary>Whether the item may leave its group.</summary>
		bool ShouldAllowParentGroupChange( ILayoutChildItem item );

		/// <summary>The spans the dragged item takes.</summary>
		void GetDragItemSpans( out int spanX, out int spanY );

		/// <summary>Sets the constraint of the dragged item.</summary>
		void SetConstraintsOfDragItem( GridBagConstraint newConstraint );
	}
}
