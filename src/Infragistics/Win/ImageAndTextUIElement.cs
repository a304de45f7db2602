using System;
using System.Drawing;
using System.Drawing.Text;

namespace Infragistics.Win
{
	/// <summary>
	/// An element that shows an image and a text side by side (or the text under the image when
	/// vertical), the image placed by the appearance's image alignment and the text in the rest.
	/// The image and the text are its two dependent child elements.
	/// </summary>
	public class ImageAndTextUIElement : UIElement
	{
		#region Private Members

		private const int IMAGE_TEXT_SPACING = 2;

		private Image image;
		private string text = string.Empty;
		private bool vertical;
		private bool wrapText;
		private HotkeyPrefix hotkeyPrefix = HotkeyPrefix.None;
		private ScaleImage scaleImage = ScaleImage.OnlyWhenNeeded;
		private bool useTextPlacement = true;
		private bool drawsBackColor = true;
		private bool drawsImageBackground = true;

		#endregion // Private Members

		#region Constructor

		public ImageAndTextUIElement( UIElement parent ) : base( parent )
		{
		}

		#endregion // Constructor

		#region Properties

		public Image Image
		{
			get { return this.image; }
			set { if ( value != this.image ) { this.image = value; this.DirtyChildElements( ); } }
		}

		public string Text
		{
			get { return this.text; }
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

		/// <summary>
		/// True places image and text by the appearance's alignments; false leaves the text to its
		/// own element's defaults.
		/// </summary>
		public bool UseTextPlacement
		{
			get { return this.useTextPlacement; }
			set { this.useTextPlacement = value; }
		}

		/// <summary>
		/// Whether the element draws its back colour (false leaves it to its parent).
		/// </summary>
		public new bool DrawsBackColor
		{
			get { return this.drawsBackColor; }
			set { this.drawsBackColor = value; }
		}

		/// <summary>
		/// Whether the element draws its background image (false leaves it to its parent).
		/// </summary>
		public new bool DrawsImageBackground
		{
			get { return this.drawsImageBackground; }
			set { this.drawsImageBackground = value; }
		}

		#endregion // Properties

		#region Drawing

		/// <summary>
		/// Draws the back colour when <see cref="DrawsBackColor"/> is true.
		/// </summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			if ( this.drawsBackColor )
				base.DrawBackColor( ref drawParams );
		}

		/// <summary>
		/// Draws the background image when <see cref="DrawsImageBackground"/> is true.
		/// </summary>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
			if ( this.drawsImageBackground )
				base.DrawImageBackground( ref drawParams );
		}

		#endregion // Drawing

		#region Layout

		protected override void PositionChildElements( )
		{
			PositionImageAndText( this, this.RectInsideBorders, this.image, this.text, this.vertical, this.wrapText, this.hotkeyPrefix, this.scaleImage, this.useTextPlacement );
		}

		/// <summary>
		/// Lays out the dependent image and text elements of <paramref name="owner"/> in the rectangle
		/// (reusing the ones it has).
		/// </summary>
		internal static void PositionImageAndText( UIElement owner, Rectangle rect, Image image, string text, bool vertical, bool wrapText, HotkeyPrefix hotkeyPrefix, ScaleImage scaleImage, bool useTextPlacement )
		{
			ImageAndTextDependentImageUIElement imageElement = null;
			ImageAndTextDependentTextUIElement textElement = null;

			foreach ( UIElement child in owner.ChildElements )
			{
				if ( null == imageElement && child is ImageAndTextDependentImageUIElement )
					imageElement = (ImageAndTextDependentImageUIElement)child;
				else if ( null == textElement && child is ImageAndTextDependentTextUIElement )
					textElement = (ImageAndTextDependentTextUIElement)child;
			}

			owner.ChildElements.Clear( );

			Rectangle textRect = rect;

			if ( null != image )
			{
				Size imageSize = image.Size;
				bool scale = scaleImage == ScaleImage.Always || scaleImage == ScaleImage.Yes
					|| ( scaleImage == ScaleImage.OnlyWhenNeeded && ( imageSize.Width > rect.Width || imageSize.Height > rect.Height ) );

				if ( scale )
				{
					int side = Math.Min( rect.Width, rect.Height );
					imageSize = new Size( side, side );
				}

				AppearanceData appearance = new AppearanceData( );
				AppearancePropFlags flags = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign;
				owner.ResolveAppearance( ref appearance, ref flags );

				Rectangle imageRect = new Rectangle( rect.Location, imageSize );

				if ( vertical )
				{
					DrawUtility.AdjustHAlign( useTextPlacement ? appearance.ImageHAlign : HAlign.Center, ref imageRect, rect );
					textRect = Rectangle.FromLTRB( rect.Left, imageRect.Bottom + IMAGE_TEXT_SPACING, rect.Right, rect.Bottom );
				}
				else
				{
					DrawUtility.AdjustVAlign( useTextPlacement ? appearance.ImageVAlign : VAlign.Middle, ref imageRect, rect );

					if ( useTextPlacement && appearance.ImageHAlign == HAlign.Right )
					{
						imageRect.X = rect.Right - imageSize.Width;
						textRect = Rectangle.FromLTRB( rect.Left, rect.Top, imageRect.Left - IMAGE_TEXT_SPACING, rect.Bottom );
					}
					else if ( string.IsNullOrEmpty( text ) && ( !useTextPlacement || appearance.ImageHAlign == HAlign.Center || appearance.ImageHAlign == HAlign.Default ) )
					{
						DrawUtility.AdjustHAlign( HAlign.Center, ref imageRect, rect );
						textRect = Rectangle.Empty;
					}
					else
						textRect = Rectangle.FromLTRB( imageRect.Right + IMAGE_TEXT_SPACING, rect.Top, rect.Right, rect.Bottom );
				}

				if ( null == imageElement )
					imageElement = new ImageAndTextDependentImageUIElement( owner );

				imageElement.Image = image;
				imageElement.Scaled = scale;
				imageElement.Rect = imageRect;
				owner.ChildElements.Add( imageElement );
			}

			if ( !string.IsNullOrEmpty( text ) && textRect.Width > 0 && textRect.Height > 0 )
			{
				if ( null == textElement )
					textElement = new ImageAndTextDependentTextUIElement( owner, text );

				textElement.Text = text;
				textElement.WrapText = wrapText;
				textElement.MultiLine = wrapText;
				textElement.HotkeyPrefix = hotkeyPrefix;
				textElement.Vertical = vertical && null == image;
				textElement.UseTextPlacement = useTextPlacement;
				textElement.Rect = textRect;
				owner.ChildElements.Add( textElement );
			}
		}

		/// <summary>
		/// The size an image takes in the room of the given image size: scaled to fill it, or down to fit it
		/// when it is larger and the scaling asks for that, keeping its proportions; the Office XP style keeps
		/// room below and right of it for the shadow it draws under a hot tracked image.
		/// </summary>
		public static Size CalculateImageSize( Image image, ScaleImage scaleImage, Size imageSize, bool isOfficeXP )
		{
			if ( null == image )
				return Size.Empty;

			Size size = image.Size;
			bool larger = size.Width > imageSize.Width || size.Height > imageSize.Height;
			bool scale = scaleImage == ScaleImage.Always || scaleImage == ScaleImage.Yes
				|| ( scaleImage == ScaleImage.OnlyWhenNeeded && larger )
				|| ( scaleImage == ScaleImage.UpOnly && !larger );

			if ( scale && size.Width > 0 && size.Height > 0 && imageSize.Width > 0 && imageSize.Height > 0 )
			{
				double factor = Math.Min( (double)imageSize.Width / size.Width, (double)imageSize.Height / size.Height );
				size = new Size( Math.Max( 1, (int)( size.Width * factor ) ), Math.Max( 1, (int)( size.Height * factor ) ) );
			}

			if ( isOfficeXP )
				size += new Size( 1, 1 );

			return size;
		}

		/// <summary>
		/// The size of a button that shows an image and a text: the parts with the offsets a pressed
		/// button moves them by, their paddings, the button's borders and the outer padding. The
		/// image alignment places the text beside, above or below the image; centred, the two
		/// overlap. A vertical button stacks the text below the image.
		/// </summary>
		public static Size CalculateButtonImageAndTextSize( Size imgSize, Size textSize, Size imagePadding, Size textPadding, Size padding, bool vertical,
			UIElementButtonStyle buttonStyle, UIElementButtonType buttonType, System.Windows.Forms.Border3DSide borderSides, ContentAlignment imageAlignment )
		{
			if ( textSize.Width > 0 && textSize.Height > 0 )
			{
				Size offset = DrawCache.GetButtonTextOffset( default( UIElementButtonState ), buttonStyle, buttonType );
				textSize.Width += offset.Width;
				textSize.Height += offset.Height;

				if ( !textPadding.IsEmpty )
					textSize += new Size( textPadding.Width * 2, textPadding.Height * 2 );
			}

			if ( imgSize.Width > 0 && imgSize.Height > 0 )
			{
				Size offset = DrawCache.GetButtonImageOffset( default( UIElementButtonState ), buttonStyle, buttonType );
				imgSize.Width += offset.Width;
				imgSize.Height += offset.Height;

				if ( !imagePadding.IsEmpty )
					imgSize += new Size( imagePadding.Width * 2, imagePadding.Height * 2 );
			}

			Size total;

			if ( vertical || imageAlignment == ContentAlignment.TopCenter || imageAlignment == ContentAlignment.BottomCenter )
				total = new Size( Math.Max( imgSize.Width, textSize.Width ), imgSize.Height + textSize.Height );
			else if ( imageAlignment == ContentAlignment.MiddleCenter )
				total = new Size( Math.Max( imgSize.Width, textSize.Width ), Math.Max( imgSize.Height, textSize.Height ) );
			else
				total = new Size( imgSize.Width + textSize.Width, Math.Max( imgSize.Height, textSize.Height ) );

			UIElementBorderWidths borders = DrawUtility.CalculateButtonBorderWidths( buttonStyle, default( UIElementButtonState ), borderSides, null, true );
			total.Width += borders.Left + borders.Right;
			total.Height += borders.Top + borders.Bottom;

			if ( !padding.IsEmpty )
				total += new Size( padding.Width * 2, padding.Height * 2 );

			return total;
		}

		/// <summary>
		/// The size of an element that shows an image and a text: the parts with their paddings, the
		/// element's borders and the outer padding, the parts arranged as in
		/// <see cref="CalculateButtonImageAndTextSize"/>.
		/// </summary>
		public static Size CalculateImageAndTextSize( Size imgSize, Size textSize, Size imagePadding, Size textPadding, Size padding, bool vertical,
			UIElementBorderStyle borderStyle, System.Windows.Forms.Border3DSide borderSides, ContentAlignment imageAlignment )
		{
			if ( textSize.Width > 0 && textSize.Height > 0 && !textPadding.IsEmpty )
				textSize += new Size( textPadding.Width * 2, textPadding.Height * 2 );

			if ( imgSize.Width > 0 && imgSize.Height > 0 && !imagePadding.IsEmpty )
				imgSize += new Size( imagePadding.Width * 2, imagePadding.Height * 2 );

			Size total;

			if ( vertical || imageAlignment == ContentAlignment.TopCenter || imageAlignment == ContentAlignment.BottomCenter )
				total = new Size( Math.Max( imgSize.Width, textSize.Width ), imgSize.Height + textSize.Height );
			else if ( imageAlignment == ContentAlignment.MiddleCenter )
				total = new Size( Math.Max( imgSize.Width, textSize.Width ), Math.Max( imgSize.Height, textSize.Height ) );
			else
				total = new Size( imgSize.Width + textSize.Width, Math.Max( imgSize.Height, textSize.Height ) );

			UIElementBorderWidths borders = DrawUtility.CalculateBorderWidths( borderStyle, borderSides );
			total.Width += borders.Left + borders.Right;
			total.Height += borders.Top + borders.Bottom;

			if ( !padding.IsEmpty )
				total += new Size( padding.Width * 2, padding.Height * 2 );

			return total;
		}

		#endregion // Layout

		#region Measuring

		/// <summary>
		/// Measures strings as the owner draws them (GDI or GDI+ by its text rendering mode).
		/// </summary>
		public sealed class MeasureStringCallback
		{
			private TextRenderingMode textRenderingMode;

			private MeasureStringCallback( TextRenderingMode textRenderingMode )
			{
				this.textRenderingMode = textRenderingMode;
			}

			/// <summary>
			/// The callback that measures as the owner's element draws.
			/// </summary>
			public static MeasureStringCallback CreateDelegate( EmbeddableEditorOwnerBase owner, object ownerContext )
			{
				return new MeasureStringCallback( null != owner ? owner.GetTextRenderingMode( ownerContext ) : TextRenderingMode.Default );
			}

			internal Size Measure( Graphics graphics, string text, Font font, StringFormat format )
			{
				bool gdi = this.textRenderingMode == TextRenderingMode.GDI
					|| ( this.textRenderingMode == TextRenderingMode.Default && !DrawUtility.UseGDIPlusTextRendering );

				if ( gdi )
				{
					System.Windows.Forms.TextFormatFlags flags = System.Windows.Forms.TextFormatFlags.NoPadding;

					if ( format.HotkeyPrefix == HotkeyPrefix.None )
						flags |= System.Windows.Forms.TextFormatFlags.NoPrefix;
					else if ( format.HotkeyPrefix == HotkeyPrefix.Hide )
						flags |= System.Windows.Forms.TextFormatFlags.HidePrefix;

					return System.Windows.Forms.TextRenderer.MeasureText( graphics, text, font, new Size( int.MaxValue, int.MaxValue ), flags );
				}

				return Size.Ceiling( graphics.MeasureString( text, font, PointF.Empty, format ) );
			}
		}

		/// <summary>
		/// The size of the text in the font on one line (vertical text: the sizes swapped), the hot key
		/// prefix treated as given; measured by the callback when there is one.
		/// </summary>
		public static Size CalculateTextSize( string text, HotkeyPrefix hotkeyPrefix, bool vertical, Graphics graphics, Font font, ref AppearanceData appearance, MeasureStringCallback callback )
		{
			if ( string.IsNullOrEmpty( text ) || null == font || null == graphics )
				return Size.Empty;

			using ( StringFormat format = new StringFormat( StringFormat.GenericDefault ) )
			{
				format.HotkeyPrefix = hotkeyPrefix;
				format.FormatFlags |= StringFormatFlags.NoWrap;

				if ( vertical )
					format.FormatFlags |= StringFormatFlags.DirectionVertical;

				Size size = null != callback
					? callback.Measure( graphics, text, font, format )
					: Size.Ceiling( graphics.MeasureString( text, font, PointF.Empty, format ) );

				if ( vertical && null != callback )
					size = new Size( size.Height, size.Width );

				return size;
			}
		}

		/// <summary>
		/// The size of the text measured with the draw string flags (see the overload with a callback), measured
		/// without one.
		/// </summary>
		public static Size CalculateTextSize( string text, HotkeyPrefix hotkeyPrefix, bool vertical, Graphics graphics, Font font, ref AppearanceData appearance,
			bool isIconTitle = false, GdiDrawStringFlags gdiDrawStringFlags = GdiDrawStringFlags.None, Size availableSize = default( Size ) )
		{
			return CalculateTextSize( text, hotkeyPrefix, vertical, graphics, font, ref appearance, null, isIconTitle, gdiDrawStringFlags, availableSize );
		}

		/// <summary>
		/// The size of the text measured with the draw string flags (GDI or GDI+, right to left, ...)
		/// the text is drawn with: on one line, or, for an icon title, wrapped within the available
		/// width and centred. Measured by the callback when there is one.
		/// </summary>
		public static Size CalculateTextSize( string text, HotkeyPrefix hotkeyPrefix, bool vertical, Graphics graphics, Font font, ref AppearanceData appearance, MeasureStringCallback callback,
			bool isIconTitle, GdiDrawStringFlags gdiDrawStringFlags, Size availableSize = default( Size ) )
		{
			if ( null != callback || string.IsNullOrEmpty( text ) || null == font || null == graphics )
				return CalculateTextSize( text, hotkeyPrefix, vertical, graphics, font, ref appearance, callback );

			using ( StringFormat format = new StringFormat( StringFormat.GenericDefault ) )
			{
				format.HotkeyPrefix = hotkeyPrefix;

				if ( vertical )
					format.FormatFlags |= StringFormatFlags.DirectionVertical;

				if ( isIconTitle && availableSize.Width > 0 )
				{
					format.Alignment = StringAlignment.Center;
					return Size.Ceiling( DrawUtility.MeasureString( graphics, text, font, availableSize.Width, format, gdiDrawStringFlags ) );
				}

				format.FormatFlags |= StringFormatFlags.NoWrap;
				return Size.Ceiling( DrawUtility.MeasureString( graphics, text, font, PointF.Empty, format, gdiDrawStringFlags ) );
			}
		}

		/// <summary>
		/// The size of the text as the control draws it with the appearance's font: wrapped within the available
		/// width when <paramref name="wrapText"/> (and the width is given), else on one line.
		/// </summary>
		public static Size CalculateTextSize( string text, HotkeyPrefix hotkeyPrefix, bool vertical, System.Windows.Forms.Control control, ref AppearanceData appearance, bool wrapText, Size availableSize )
		{
			if ( string.IsNullOrEmpty( text ) || null == control )
				return Size.Empty;

			Graphics graphics = DrawUtility.GetCachedGraphics( control );
			try
			{
				Font createdFont = appearance.CreateFont( control.Font );
				Font font = createdFont ?? control.Font;
				using ( createdFont )
				using ( StringFormat format = new StringFormat( StringFormat.GenericDefault ) )
				{
					format.HotkeyPrefix = hotkeyPrefix;

					if ( vertical )
						format.FormatFlags |= StringFormatFlags.DirectionVertical;

					if ( wrapText && availableSize.Width > 0 )
						return Size.Ceiling( graphics.MeasureString( text, font, availableSize.Width, format ) );

					format.FormatFlags |= StringFormatFlags.NoWrap;
					return Size.Ceiling( graphics.MeasureString( text, font, PointF.Empty, format ) );
				}
			}
			finally
			{
				DrawUtility.ReleaseCachedGraphics( graphics );
			}
		}

		#endregion // Measuring

		#region Dependent elements

		/// <summary>
		/// The image of an image-and-text element.
		/// </summary>
		public class ImageAndTextDependentImageUIElement : ImageUIElementBase
		{
			private Image image;

			public ImageAndTextDependentImageUIElement( UIElement parent ) : base( parent )
			{
			}

			public override Image Image
			{
				get { return this.image; }
				set { if ( value != this.image ) { this.image = value; this.Invalidate( ); } }
			}
		}

		/// <summary>
		/// The text of an image-and-text element.
		/// </summary>
		public class ImageAndTextDependentTextUIElement : TextUIElementBase
		{
			public ImageAndTextDependentTextUIElement( UIElement parent, string text ) : base( parent, text )
			{
			}
		}

		#endregion // Dependent elements
	}
}
