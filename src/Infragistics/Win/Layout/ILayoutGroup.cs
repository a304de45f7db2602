using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// A group of a grid bag layout: a layout item that holds other items in a layout of its own.
	/// </summary>
	public interface ILayoutGroup
	{
		/// <summary>The layout item the group takes in its parent's layout.</summary>
		ILayoutItem GetLayoutItem( );

		/// <summary>The visible items of the group.</summary>
		List<ILayoutItem> GetVisibleLayoutItems( );

		/// <summary>A point in the group's own layout turned into the layout of the container element.</summary>
		Point OriginToAbsolute( Point clientOrigin, UIElement containerElement );

		/// <summary>A point of the container element's layout turned into the group's own layout.</summary>
		Point OriginToClient( Point absoluteOrigin, UIElement containerElement );

		/// <summary>The span of the group's label.</summary>
		Size LabelSpanSize { get; }

		/// <summary>The resolved constraints of the group's items, taken from all the constraints.</summary>
		Hashtable GetResolvedGCs( Hashtable allConstraints );
	}
}
