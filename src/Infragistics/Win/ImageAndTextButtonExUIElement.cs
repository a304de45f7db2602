using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// A button whose image and text are laid out by one <see cref="ImageAndTextUIElementEx"/>
	/// child, which its owner sets up (image, text and their alignments) through
	/// <see cref="ImageAndTextElement"/>. The child fills the <see cref="UIElement.ChildElementRect"/>
	/// (the rectangle inside the button borders unless a subclass takes room from it).
	/// </summary>
	public class ImageAndTextButtonExUIElement : ButtonUIElementBase
	{
		#region Private Members

		private ImageAndTextUIElementEx imageAndTextElement;
		private UIElementButtonStyle style = UIElementButtonStyle.Default;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates a new button in the given parent element.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		public ImageAndTextButtonExUIElement( UIElement parent ) : base( parent )
		{
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The element that lays out and draws the button's image and text.
		/// </summary>
		public ImageAndTextUIElementEx ImageAndTextElement
		{
			get
			{
				if ( null == this.imageAndTextElement )
					this.imageAndTextElement = new ImageAndTextUIElementEx( this );

				return this.imageAndTextElement;
			}
		}

		/// <summary>
		/// The style the owner gives the button (the toolbars' designer buttons are Windows XP command buttons);
		/// <c>Default</c>, the default, leaves <see cref="ButtonStyle"/> to the application style.
		/// </summary>
		public UIElementButtonStyle Style
		{
			get { return this.style; }
			set
			{
				if ( this.style != value )
				{
					this.style = value;
					this.Invalidate( );
				}
			}
		}

		/// <summary>
		/// The <see cref="Style"/> when one is set, else the style the application style resolves.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get { return this.style != UIElementButtonStyle.Default ? this.style : base.ButtonStyle; }
		}

		#endregion // Properties

		#region Base Class Overrides

		/// <summary>
		/// The rectangle inside the button borders.
		/// </summary>
		protected override Rectangle ChildElementRect
		{
			get { return this.RectInsideButtonBorders; }
		}

		/// <summary>
		/// Places the image and text element in the child element rectangle.
		/// </summary>
		protected override void PositionChildElements( )
		{
			this.ChildElements.Clear( );

			ImageAndTextUIElementEx element = this.ImageAndTextElement;
			element.Rect = this.ChildElementRect;
			this.ChildElements.Add( element );
		}

		#endregion // Base Class Overrides
	}
}
