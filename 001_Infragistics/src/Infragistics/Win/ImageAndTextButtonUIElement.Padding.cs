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

			if ( this.reserveShadowSpace )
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
			element.Rect = rect;

			this.ChildElements.Clear( );
			this.ChildElements.Add( element );
		}
	}
}
