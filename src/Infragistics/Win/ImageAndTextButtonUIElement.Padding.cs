using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// The button's image padding, the space it keeps for an image shadow, and the element that lays out
	/// its image and text once a caller asks for it (to map the image's colours, for example).
	/// </summary>
	public partial class ImageAndTextButtonUIElement
	{
		private const int SHADOW_OFFSET = 2;

		private Size imagePadding = Size.Empty;
		private bool reserveShadowSpace;
		private ImageAndTextUIElementEx imageAndTextElement;
		private Size scaledImageSize = Size.Empty;
		private Size textPadding = Size.Empty;
		private bool shadowImage;
		private bool multiLine;
		private bool shouldUseTypographicFormatString;
		private TextPlacement textPlacement = TextPlacement.Default;
		private UIElementButtonStyle style = UIElementButtonStyle.Default;

		/// <summary>
		/// The button's style; <c>Default</c> leaves it to the application style.
		/// </summary>
		public UIElementButtonStyle Style
		{
			get { return this.style; }
			set { if ( value != this.style ) { this.style = value; this.DirtyChildElements( ); } }
		}

		/// <summary>
		/// The style set by <see cref="Style"/>, else the one the application style resolves.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get { return this.style != UIElementButtonStyle.Default ? this.style : base.ButtonStyle; }
		}

		/// <summary>
		/// The size the image is scaled to; empty keeps the image's own size.
		/// </summary>
		public Size ScaledImageSize
		{
			get { return this.scaledImageSize; }
			set { if ( value != this.scaledImageSize ) { this.scaledImageSize = value; this.DirtyChildElements( ); } }
		}

		/// <summary>
		/// The space kept round the text on each side.
		/// </summary>
		public Size TextPadding
		{
			get { return this.textPadding; }
			set { if ( value != this.textPadding ) { this.textPadding = value; this.DirtyChildElements( ); } }
		}

		/// <summary>
		/// Whether the image is drawn over a shadow.
		/// </summary>
		public bool ShadowImage
		{
			get { return this.shadowImage; }
			set { if ( value != this.shadowImage ) { this.shadowImage = value; this.DirtyChildElements( ); } }
		}

		/// <summary>
		/// Whether the text may run over several lines.
		/// </summary>
		public bool MultiLine
		{
			get { return this.multiLine; }
			set { if ( value != this.multiLine ) { this.multiLine = value; this.DirtyChildElements( ); } }
		}

		/// <summary>
		/// Whether the text is drawn with the typographic string format.
		/// </summary>
		public bool ShouldUseTypographicFormatString
		{
			get { return this.shouldUseTypographicFormatString; }
			set { this.shouldUseTypographicFormatString = value; }
		}

		/// <summary>
		/// Where the text sits relative to the image.
		/// </summary>
		public TextPlacement TextPlacement
		{
			get { return this.textPlacement; }
			set { if ( value != this.textPlacement ) { this.textPlacement = value; this.DirtyChildElements( ); } }
		}

		/// <summary>
		/// The space kept round the image on each side.
		/// </summary>
		public Size ImagePadding
		{
			get { return this.imagePadding; }
			set
			{
				if ( value != this.imagePadding )
				{
					this.imagePadding = value;
					this.DirtyChildElements( );
				}
			}
		}

		/// <summary>
		/// Whether the image keeps room right of and below it for a drop shadow.
		/// </summary>
		public bool ReserveShadowSpace
		{
			get { return this.reserveShadowSpace; }
			set
			{
				if ( value != this.reserveShadowSpace )
				{
					this.reserveShadowSpace = value;
					this.DirtyChildElements( );
				}
			}
		}

		/// <summary>
		/// Whether the button's image may be drawn over a shadow; the room for the shadow is kept only when it may.
		/// </summary>
		protected virtual bool IsShadowImageSupported
		{
			get { return true; }
		}

		/// <summary>
		/// The child that lays out the button's image and text; once created, the button positions through it.
		/// </summary>
		public ImageAndTextUIElementEx ImageAndTextElement
		{
			get
			{
				if ( null == this.imageAndTextElement )
				{
					this.imageAndTextElement = new ImageAndTextUIElementEx( this );
					this.DirtyChildElements( );
				}

				return this.imageAndTextElement;
			}
		}

		private Rectangle ImageLayoutRect( Rectangle rect )
		{
			if ( null == this.image )
				return rect;

			rect.Inflate( -this.imagePadding.Width, -this.imagePadding.Height );

			if ( this.reserveShadowSpace && this.IsShadowImageSupported )
			{
				rect.Width -= SHADOW_OFFSET;
				rect.Height -= SHADOW_OFFSET;
			}

			return rect;
		}

		private void PositionImageAndTextElement( Rectangle rect )
		{
			ImageAndTextUIElementEx element = this.imageAndTextElement;

			element.Image = this.image;
			element.Text = this.text;
			element.Vertical = this.vertical;
			element.WrapText = this.wrapText;
			element.HotkeyPrefix = this.hotkeyPrefix;
			element.ScaleImage = this.scaleImage;
			element.UseTextPlacement = this.useTextPlacement;
			element.ScaledImageSize = this.scaledImageSize;
			element.ShadowImage = this.shadowImage && this.IsShadowImageSupported;
			element.MultiLine = this.multiLine;
			element.ShouldUseTypographicFormatString = this.shouldUseTypographicFormatString;
			element.TextPlacement = this.textPlacement;
			element.Padding = this.textPadding;
			element.Rect = rect;

			this.ChildElements.Clear( );
			this.ChildElements.Add( element );
		}
	}
}
