using System;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// A layout item that can stand in a group of a grid bag layout.
	/// </summary>
	public interface ILayoutChildItem
	{
		/// <summary>The group the item stands for, if it is a group's own item.</summary>
		ILayoutGroup AssociatedGroup { get; }

		/// <summary>The group the item stands in, null at the top level.</summary>
		ILayoutGroup ParentGroup { get; }

		/// <summary>The group an item dropped at the location of this item goes into.</summary>
		ILayoutGroup GetDropGroup( GridBagLayoutDragStrategy.DropLocation dropLocation );
	}
}
