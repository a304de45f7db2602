using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// An <see cref="ImageAndTextUIElement"/> whose owner sets the alignments of the image and of
	/// the text itself (rather than leaving them to the appearance), the size a scaled image takes
	/// and whether the text runs over several lines. The image sits at its alignment in the
	/// element; the text takes the side left free (beside the image, or above or below it when the
	/// image is centred horizontally, over it when centred both ways).
	/// </summary>
	public class ImageAndTextUIElementEx : ImageAndTextUIElement
	{
		#region Private Members

		private const int IMAGE_TEXT_SPACING = 2;

		// The offset of the shadow DrawUtility.CreateShadowImage draws under an image.
		private const int IMAGE_SHADOW_DEPTH = 2;

		private ImageAndTextDependentImageUIElement imageElement;
		private ImageAndTextDependentTextUIElement textElement;
		private Size scaledImageSize = Size.Empty;
		private Size imagePadding = Size.Empty;
		private bool multiLine;
		private bool rotateText;
		private bool shouldUseTypographicFormatString;
		private HAlign imageHAlign = HAlign.Default;
		private VAlign imageVAlign = VAlign.Default;
		private HAlign textHAlign = HAlign.Default;
		private VAlign textVAlign = VAlign.Default;
		private Size padding = Size.Empty;
		private bool reserveShadowSpace;
		private bool shadowImage;
		private Image shadowSource;
		private Image shadowedImage;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates a new instance of an <see cref="ImageAndTextUIElementEx"/>
		/// </summary>
		/// <param name="parent">The parent <see cref="UIElement"/></param>
		public ImageAndTextUIElementEx( UIElement parent ) : base( parent )
		{
		}

		#endregion // Constructor

		#region Properties

		/// <summary>The element that draws the image (its colour maps are set by the owner).</summary>
		public ImageAndTextDependentImageUIElement ImageElement
		{
			get
			{
				if ( null == this.imageElement )
					this.imageElement = new ImageAndTextDependentImageUIElement( this );

				return this.imageElement;
			}
		}

		/// <summary>The size of the image when it is scaled; empty scales it to the element's smaller side.</summary>
		public Size ScaledImageSize
		{
			get { return this.scaledImageSize; }
			set { if ( value != this.scaledImageSize ) { this.scaledImageSize = value; this.DirtyChildElements( ); } }
		}

		/// <summary>The space left round the image, on each side.</summary>
		public Size ImagePadding
		{
			get { return this.imagePadding; }
			set { if ( value != this.imagePadding ) { this.imagePadding = value; this.DirtyChildElements( ); } }
		}

		/// <summary>The element that draws the text (the owner sets its tracking and focus options).</summary>
		public ImageAndTextDependentTextUIElement TextElement
		{
			get
			{
				if ( null == this.textElement )
					this.textElement = new ImageAndTextDependentTextUIElement( this, this.Text );

				return this.textElement;
			}
		}

		/// <summary>True turns the text (see TextUIElementBase.RotateText).</summary>
		public bool RotateText
		{
			get { return this.rotateText; }
			set { this.rotateText = value; }
		}

		/// <summary>True draws the text with the typographic string format (see TextUIElementBase).</summary>
		public bool ShouldUseTypographicFormatString
		{
			get { return this.shouldUseTypographicFormatString; }
			set { this.shouldUseTypographicFormatString = value; }
		}

		/// <summary>True lets the text run over several lines.</summary>
		public bool MultiLine
		{
			get { return this.multiLine; }
			set { this.multiLine = value; }
		}

		/// <summary>The horizontal alignment of the image (Default is left).</summary>
		public HAlign ImageHAlign
		{
			get { return this.imageHAlign; }
			set { if ( value != this.imageHAlign ) { this.imageHAlign = value; this.DirtyChildElements( ); } }
		}

		/// <summary>Where the text sits relative to the image; other than Default it decides the image's alignment.</summary>
		public TextPlacement TextPlacement
		{
			get { return this.textPlacement; }
			set { if ( value != this.textPlacement ) { this.textPlacement = value; this.DirtyChildElements( ); } }
		}

		private TextPlacement textPlacement = TextPlacement.Default;

		/// <summary>
		/// True reads the text placement as a vertical element's, turned a quarter clockwise: the text right of the
		/// image stands below it, the text below it stands left of it.
		/// </summary>
		public bool TranslateAlignments
		{
			get { return this.translateAlignments; }
			set { if ( value != this.translateAlignments ) { this.translateAlignments = value; this.DirtyChildElements( ); } }
		}

		private bool translateAlignments;

		/// <summary>The vertical alignment of the image (Default is middle).</summary>
		public VAlign ImageVAlign
		{
			get { return this.imageVAlign; }
			set { if ( value != this.imageVAlign ) { this.imageVAlign = value; this.DirtyChildElements( ); } }
		}

		/// <summary>The horizontal alignment of the text.</summary>
		public HAlign TextHAlign
		{
			get { return this.textHAlign; }
			set { this.textHAlign = value; }
		}

		/// <summary>The vertical alignment of the text.</summary>
		public VAlign TextVAlign
		{
			get { return this.textVAlign; }
			set { this.textVAlign = value; }
		}

		/// <summary>
		/// The room left free inside the element's edges: its width on the left and right, its height above and below.
		/// </summary>
		public Size Padding
		{
			get { return this.padding; }
			set { if ( value != this.padding ) { this.padding = value; this.DirtyChildElements( ); } }
		}

		/// <summary>
		/// Whether the image takes the room of its shadow whether or not the shadow is drawn, so the content does not
		/// move when it is.
		/// </summary>
		public bool ReserveShadowSpace
		{
			get { return this.reserveShadowSpace; }
			set { if ( value != this.reserveShadowSpace ) { this.reserveShadowSpace = value; this.DirtyChildElements( ); } }
		}

		/// <summary>
		/// Whether the image is drawn over a shadow.
		/// </summary>
		public bool ShadowImage
		{
			get { return this.shadowImage; }
			set { if ( value != this.shadowImage ) { this.shadowImage = value; this.DirtyChildElements( ); } }
		}

		#endregion // Properties

		#region Layout

		/// <summary>
		/// Places the image at its alignment and the text in the room the image leaves, inside
		/// the <see cref="UIElement.ChildElementRect"/>.
		/// </summary>
		protected override void PositionChildElements( )
		{
			this.ChildElements.Clear( );

			Rectangle rect = this.ChildElementRect;
			rect.Inflate( -this.padding.Width, -this.padding.Height );
			Rectangle textRect = rect;
			Image image = this.Image;

			if ( null != image )
			{
				if ( this.shadowImage )
					image = this.GetShadowedImage( image );

				Size imageSize = image.Size;
				if ( this.reserveShadowSpace && !this.shadowImage )
					imageSize += new Size( IMAGE_SHADOW_DEPTH, IMAGE_SHADOW_DEPTH );
				ScaleImage scaleImage = this.ScaleImage;
				bool scale = scaleImage == ScaleImage.Always || scaleImage == ScaleImage.Yes
					|| ( scaleImage == ScaleImage.OnlyWhenNeeded && ( imageSize.Width > rect.Width || imageSize.Height > rect.Height ) );

				if ( scale )
				{
					if ( !this.scaledImageSize.IsEmpty )
						imageSize = this.scaledImageSize;
					else
					{
						int side = Math.Min( rect.Width, rect.Height );
						imageSize = new Size( side, side );
					}
				}

				Rectangle imageRect = new Rectangle( rect.Location, new Size( imageSize.Width + 2 * this.imagePadding.Width, imageSize.Height + 2 * this.imagePadding.Height ) );
				HAlign hAlign = this.imageHAlign == HAlign.Default ? HAlign.Left : this.imageHAlign;
				VAlign vAlign = this.imageVAlign == VAlign.Default ? VAlign.Middle : this.imageVAlign;

				switch ( this.textPlacement )
				{
					case TextPlacement.RightOfImage: hAlign = HAlign.Left; break;
					case TextPlacement.LeftOfImage: hAlign = HAlign.Right; break;
					case TextPlacement.BelowImage: hAlign = HAlign.Center; vAlign = VAlign.Top; break;
					case TextPlacement.AboveImage: hAlign = HAlign.Center; vAlign = VAlign.Bottom; break;
				}

				if ( string.IsNullOrEmpty( this.Text ) && this.imageHAlign == HAlign.Default && this.textPlacement == TextPlacement.Default )
					hAlign = HAlign.Center;

				DrawUtility.AdjustHAlign( hAlign, ref imageRect, rect );
				DrawUtility.AdjustVAlign( vAlign, ref imageRect, rect );

				if ( hAlign == HAlign.Left )
					textRect = Rectangle.FromLTRB( imageRect.Right + IMAGE_TEXT_SPACING, rect.Top, rect.Right, rect.Bottom );
				else if ( hAlign == HAlign.Right )
					textRect = Rectangle.FromLTRB( rect.Left, rect.Top, imageRect.Left - IMAGE_TEXT_SPACING, rect.Bottom );
				else if ( vAlign == VAlign.Top )
					textRect = Rectangle.FromLTRB( rect.Left, imageRect.Bottom + IMAGE_TEXT_SPACING, rect.Right, rect.Bottom );
				else if ( vAlign == VAlign.Bottom )
					textRect = Rectangle.FromLTRB( rect.Left, rect.Top, rect.Right, imageRect.Top - IMAGE_TEXT_SPACING );

				ImageAndTextDependentImageUIElement imageElement = this.ImageElement;
				imageElement.Image = image;
				imageElement.Scaled = scale;
				imageRect.Inflate( -this.imagePadding.Width, -this.imagePadding.Height );
				imageElement.Rect = imageRect;
				this.ChildElements.Add( imageElement );
			}

			string text = this.Text;

			if ( !string.IsNullOrEmpty( text ) && textRect.Width > 0 && textRect.Height > 0 )
			{
				ImageAndTextDependentTextUIElement textElement = this.TextElement;

				textElement.Text = text;
				textElement.WrapText = this.WrapText;
				textElement.MultiLine = this.multiLine;
				textElement.RotateText = this.rotateText;
				textElement.ShouldUseTypographicFormatString = this.shouldUseTypographicFormatString;
				textElement.HotkeyPrefix = this.HotkeyPrefix;
				textElement.Vertical = this.Vertical;
				textElement.UseTextPlacement = this.UseTextPlacement;
				textElement.TextHAlign = this.textHAlign;
				textElement.TextVAlign = this.textVAlign;
				textElement.Rect = textRect;
				this.ChildElements.Add( textElement );
			}
		}

		private Image GetShadowedImage( Image image )
		{
			if ( image != this.shadowSource || this.shadowedImage == null )
			{
				if ( this.shadowedImage != null )
					this.shadowedImage.Dispose( );

				this.shadowSource = image;
				this.shadowedImage = DrawUtility.CreateShadowImage( image, Color.Transparent, null );
			}

			return this.shadowedImage;
		}

		#endregion // Layout
	}
}
