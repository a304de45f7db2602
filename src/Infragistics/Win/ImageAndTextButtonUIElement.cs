/*
 * Holds a button's image, text and layout settings and arranges them inside its borders. Setting
 * Image, Text or Vertical to a new value dirties the child elements, so the next layout pass picks
 * it up. Layout first trims the rectangle for image padding and shadow room, then either feeds
 * every setting to the ImageAndTextUIElementEx child or lets ImageAndTextUIElement build the
 * dependent image and text children.
 */
using System;
using System.Drawing;
using System.Drawing.Text;

namespace Infragistics.Win
{
	/// <summary>
	/// A button that shows an image and a text (laid out as an <see cref="ImageAndTextUIElement"/>
	/// lays out its own) inside its borders.
	/// </summary>
	public partial class ImageAndTextButtonUIElement : ButtonUIElementBase
	{
		#region Private Members

		private Image image;
		private string text = string.Empty;
		private bool vertical;
		private bool wrapText;
		private HotkeyPrefix hotkeyPrefix = HotkeyPrefix.None;
		private ScaleImage scaleImage = ScaleImage.OnlyWhenNeeded;
		private bool useTextPlacement = true;

		#endregion // Private Members

		#region Constructors

		public ImageAndTextButtonUIElement( UIElement parent ) : this( parent, UIElementButtonType.Normal )
		{
		}

		public ImageAndTextButtonUIElement( UIElement parent, UIElementButtonType buttonType ) : base( parent )
		{
			this.ButtonType = buttonType;
		}

		#endregion // Constructors

		#region Properties

		public Image Image
		{
			get { return this.image; }
			set { if ( value != this.image ) { this.image = value; this.DirtyChildElements( ); } }
		}

		public string Text
		{
			get { return this.text; }
			// A null text is stored as empty, so setting null while the text is already empty
			// changes nothing.
			set { value = null != value ? value : string.Empty; if ( value != this.text ) { this.text = value; this.DirtyChildElements( ); } }
		}

		public bool Vertical
		{
			get { return this.vertical; }
			set { if ( value != this.vertical ) { this.vertical = value; this.DirtyChildElements( ); } }
		}

		public bool WrapText
		{
			get { return this.wrapText; }
			// This setter and those below only store the value and do not dirty the child
			// elements, unlike Image, Text and Vertical.
			set { this.wrapText = value; }
		}

		public HotkeyPrefix HotkeyPrefix
		{
			get { return this.hotkeyPrefix; }
			set { this.hotkeyPrefix = value; }
		}

		public ScaleImage ScaleImage
		{
			get { return this.scaleImage; }
			set { this.scaleImage = value; }
		}

		public bool UseTextPlacement
		{
			get { return this.useTextPlacement; }
			set { this.useTextPlacement = value; }
		}

		#endregion // Properties

		#region Layout

		protected override void PositionChildElements( )
		{
			// With no image the rectangle is used as is. A 40x20 rectangle with image padding 2x3
			// shrinks to 36x14, and reserving shadow space makes it 34x12.
			Rectangle rect = this.ImageLayoutRect( this.RectInsideBorders );

			// The ImageAndTextUIElementEx child exists only after a caller has read
			// ImageAndTextElement.
			if ( null != this.imageAndTextElement )
				this.PositionImageAndTextElement( rect );
			else
				ImageAndTextUIElement.PositionImageAndText( this, rect, this.image, this.text, this.vertical, this.wrapText, this.hotkeyPrefix, this.scaleImage, this.useTextPlacement );
		}

		#endregion // Layout
	}
}
