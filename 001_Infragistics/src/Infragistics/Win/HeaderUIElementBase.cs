using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The base of the header elements of the grid, tree and list view (column headers, group by
	/// buttons, captions): an element the user can resize horizontally and vertically as its
	/// subclass allows. Touch gestures do not start a pan over it (a drag of a header moves it).
	/// </summary>
	public abstract class HeaderUIElementBase : AdjustableUIElement
	{
		/// <summary>
		/// Creates a header element.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		/// <param name="supportsLeftRightAdjustments">True when the header can be resized horizontally.</param>
		/// <param name="supportsUpDownAdjustments">True when the header can be resized vertically.</param>
		protected HeaderUIElementBase( UIElement parent, bool supportsLeftRightAdjustments, bool supportsUpDownAdjustments )
			: base( parent, supportsLeftRightAdjustments, supportsUpDownAdjustments )
		{
		}
	}
}
