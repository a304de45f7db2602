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

		/// <summary>
		/// True when the header is drawn again as the mouse enters and leaves it (a themed header shows
		/// its hot tracked state).
		/// </summary>
		protected virtual bool ActiveThemeMouseTracking
		{
			get { return false; }
		}

		/// <summary>
		/// True when the header draws a separator line on its side.
		/// </summary>
		protected virtual bool RequiresSeparator
		{
			get { return false; }
		}

		/// <summary>
		/// The style the header is drawn in.
		/// </summary>
		protected virtual HeaderStyle HeaderStyle
		{
			get { return HeaderStyle.Default; }
		}

		/// <summary>
		/// The button state a themed header is drawn in: none unless a derived header says it is
		/// hot tracked or pressed.
		/// </summary>
		protected virtual UIElementButtonState HeaderState
		{
			get { return UIElementButtonState.None; }
		}

		/// <summary>
		/// Draws the header again for its hot tracked state.
		/// </summary>
		protected internal override void OnMouseEnter( )
		{
			base.OnMouseEnter( );

			if ( this.ActiveThemeMouseTracking )
				this.Invalidate( );
		}

		/// <summary>
		/// Draws the header again without its hot tracked state.
		/// </summary>
		protected internal override void OnMouseLeave( )
		{
			base.OnMouseLeave( );

			if ( this.ActiveThemeMouseTracking )
				this.Invalidate( );
		}
	}
}
