#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.FormattedLinkLabel;

#endregion // Using directives


namespace Infragistics.Win
{
		#region ImageAndFormattedTextUIElement


    /// <summary>
    /// UIElement for painting formatted text together with an image positioned according
    /// to the alignment information supplied by its provider.
    /// </summary>
	public class ImageAndFormattedTextUIElement : UIElement
	{
		#region Member Variables

		private ImageAndFormattedTextDependentTextUIElement textElement;
		private ImageAndFormattedTextDependentImageUIElement imageElement;
		private UIElementBorderStyle borderStyle = UIElementBorderStyle.None;
		private IUIElementImageAndFormattedTextProvider provider;

		private bool drawsBackColor;
		private bool drawsImageBackground;
		private bool translateAlignments;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates a new instance of the ImageAndTextUIElement class.
		/// </summary>
		/// <param name="imageAndtextProvider">Provider object.</param>
		/// <param name="parent">The parent element.</param>
		public ImageAndFormattedTextUIElement(IUIElementImageAndFormattedTextProvider imageAndtextProvider, UIElement parent)
			: base(parent)
		{
			this.InitProvider(imageAndtextProvider);

			this.borderStyle = UIElementBorderStyle.None;
		}

		/// <summary>
		/// Protected version of the constructor. This is for derivatives that override the provider's GetImage and GetValue methods
		/// and don't need the element to be created with a parameter object.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		protected ImageAndFormattedTextUIElement(UIElement parent)
			: base(parent)
		{
		}

		#endregion // Constructor

		#region Properties

		#region Public

		#region Provider

		/// <summary>
		/// Returns the object that provides the text and image for the element.
		/// </summary>
		/// <remarks>
		/// <para class="body">The provider provides information about the text and image the element and its child elements should display and the appearance 
		/// that should be use to display them. In addition it indicates whether a border should be drawn around the edge of the element as well as 
		/// whether the area around the image should be filled using the background color or image. The provider can also change the cursor 
		/// for the element and either the text element or image element within it.</para>
		/// </remarks>
		public IUIElementImageAndFormattedTextProvider Provider
		{
			get { return this.provider; }
		}

		#endregion //Provider

		#region BorderStyle
		/// <summary>
		/// Gets or sets the border style.
		/// </summary>
		public override Infragistics.Win.UIElementBorderStyle BorderStyle
		{
			get
			{
				if (this.provider != null && this.borderStyle == UIElementBorderStyle.None)
					return this.provider.GetBorderStyle(this);

				return this.borderStyle;
			}
			set
			{
				if ( !Enum.IsDefined(typeof(Infragistics.Win.UIElementBorderStyle), value) )
					throw new ArgumentException();

				this.borderStyle = value;
			}
		}

		#endregion // BorderStyle

		#region BorderSides

		/// <summary>
		/// Gets or sets the border sides.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				if ( null != this.provider )
					return this.provider.GetBorderSides(this);

				return 0;
			}
		}

		#endregion // BorderSides

		#region TextElement
 
		/// <summary>
		/// Gets the text element for this element
		/// </summary>
		public ImageAndFormattedTextDependentTextUIElement TextElement 
		{
			get 
			{
				if (this.textElement == null || this.textElement.Disposed )
					this.textElement = new ImageAndFormattedTextDependentTextUIElement(this);

				return this.textElement;
			}
		}

		#endregion // TextElement

		#region ImageElement

		/// <summary>
		/// Gets the image element for this element
		/// </summary>
		public ImageAndFormattedTextDependentImageUIElement ImageElement 
		{
			get 
			{
				if (this.imageElement == null || this.imageElement.Disposed )
					this.imageElement = new ImageAndFormattedTextDependentImageUIElement(this);

				return this.imageElement;
			}
		}

		#endregion // ImageElement

		#region ClipChildren 
	
		/// <summary>
		/// Gets a boolean to indicate whether any child elements should clip this UIElement.
		/// </summary>
		protected override bool ClipChildren { get { return true; } }

		#endregion // ClipChildren

		#region Cursor

		/// <summary>
		/// Gets the cursor to use when the cursor is over the UI Element
		/// </summary>
		public override System.Windows.Forms.Cursor Cursor
		{
			get
			{
				System.Windows.Forms.Cursor cursor = null;

				if (this.provider != null)
					cursor = this.provider.GetCursor(this);

				if (cursor != null)
					return cursor;

				return base.Cursor;
			}
		}

		#endregion //Cursor

		#region DrawsBackColor

		/// <summary>
		/// Returns or sets whether the background color specified by the provider should be drawn (defaults to false)
		/// </summary>
		public virtual bool DrawsBackColor
		{
			get { return this.drawsBackColor; }
			set
			{
				if (this.drawsBackColor == value)
					return;

				this.drawsBackColor = value;

				if (!this.IsDrawing)
					this.Invalidate();
			}
		}

		#endregion // DrawsBackColor

		#region DrawsImageBackground

		/// <summary>
		/// Returns or sets whether the image background color specified by the provider should be drawn (defaults to false)
		/// </summary>
		public virtual bool DrawsImageBackground
		{
			get { return this.drawsImageBackground; }
			set
			{
				if (this.drawsImageBackground == value)
					return;

				this.drawsImageBackground = value;

				if (!this.IsDrawing)
					this.Invalidate();
			}
		}

		#endregion // DrawsImageBackground

		#region TranslateAlignments



		/// <summary>
		/// Specifies if Alignments should be translated when positioning child elements.
		/// </summary>
		public bool TranslateAlignments
		{
			get {return this.translateAlignments;}
			set {this.translateAlignments = value;}
		}

		#endregion //TranslateAlignments

		#endregion // Public

		#region Protected

		#region ChildElementRect
 
		/// <summary>
		/// Gets the rectangle that should be used to position the element's child elements.
		/// </summary>
		protected virtual System.Drawing.Rectangle ChildElementRect { get { return this.RectInsideBorders; } }

		#endregion // ChildElementRect

		#endregion // Protected

		#endregion // Properties

		#region Methods

		#region Virtual Methods

		#region AdjustImageAttributes

		/// <summary>
		/// Called to adjust image attributes of the child image element.
		/// </summary>
		/// <remarks>
		/// <para class="body">Derived classes may override this method to change the ImageAttributes for the child image element. This can be done to alter colors 
		/// of the image being drawn or to limit the displayed portions of the image.</para>
		/// </remarks>
		/// <param name="drawParams">Structure containing info needed for painting the element.</param>
		/// <param name="attributes">ImageAttributes object which will be used when drawing the image. As part of the normal painting process the Opacity of this object is set based
		/// on the enabled state of the element. Derived classes may change this or set other attributes such as color matrix in order to change how the image is displayed.</param>
		protected internal virtual void AdjustImageAttributes(ref UIElementDrawParams drawParams, System.Drawing.Imaging.ImageAttributes attributes)
		{
		}

		#endregion //AdjustImageAttributes


		#endregion // Virtual Methods

		#region Override Methods

		#region InitAppearance

		/// <summary>
		/// Used to setup the appearance for the specified element.
		/// </summary>
		/// <param name="appearance">An AppearanceData structure to initialize</param>
		/// <param name="requestedProps">Structure indicating the appearance properties being requested.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			IUIElementImageAndFormattedTextProvider provider = this.provider;

			if (provider != null)
				provider.InitElementAppearance(this, ref appearance, ref requestedProps);
		}

		#endregion // InitAppearance

		#endregion // Override Methods

		#region Non-Overriden Methods

		#region InitProvider

		/// <summary>
		/// Method used to init or replace the provider for the element.
		/// </summary>
		/// <param name="provider">Provider object.</param>
		/// <remarks>
		/// <para class="body">Normally this method only needs to be called once after the element is created, however it can be called 
		/// again after the element is created to assign a new provider object to it.</para>
		/// </remarks>
		public void InitProvider(IUIElementImageAndFormattedTextProvider provider)
		{
			if (provider == null)
				throw new ArgumentNullException();

			this.provider = provider;
		}

		#endregion // InitProvider
 
		#endregion // Non-Overriden Methods

		#region Overridden Methods

		#region PositionChildElements

		/// <summary>
		/// Called in response to PositionChildElements
		/// </summary>
		protected override void PositionChildElements()
		{
			// clear these elements out
			// 
			this.ChildElements.Clear();

			IUIElementImageAndFormattedTextProvider provider = this.provider;

			// With no provider there is nothing to show, so the element stays without children.
			if ( provider == null )
				return;

            // The child layout area starts as the rect inside the borders, shrunk by the
            // provider's padding on every side; with a 100x40 area and padding (4,2) the text and
            // image share 92x36 at offset (4,2).
            Rectangle rect = this.ChildElementRect;

			Size padding = provider.GetPadding(this);

			rect.Inflate(-padding.Width, -padding.Height);
            
            // get the appearance of this element
            // 
			AppearanceData appData = new AppearanceData();
			// Only the four alignment properties are requested, because only the alignments are
			// used to place the children.
			AppearancePropFlags flags = AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign |
							AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign;

			provider.InitElementAppearance(this, ref appData, ref flags);

            Image img = provider.GetImage(this);

			VAlign vAlign = appData.ImageVAlign;
			HAlign hAlign = appData.ImageHAlign;

			// if the specified halign/valign is default then use Left and Middle
			// since this is a single image
			// 
			if (hAlign == HAlign.Default)
				hAlign = HAlign.Left;

			if (vAlign == VAlign.Default)
				vAlign = VAlign.Middle;

			TextPlacement textPlacement = provider.GetTextPlacement(this);

			bool useTextPlacement = provider.UseTextPlacement(this);


			// With no image the whole padded area goes to the text.
			if (null != img)
			{
				ImageUIElementBase imageElement = this.ImageElement;

				// Shadow settings are assigned before the size is computed, because
				// ReserveShadowSpace is read back below to grow the image size.
				ImageElement.Shadowed = provider.ShadowImage(this);
				ImageElement.ReserveShadowSpace = provider.ReserveShadowSpace(this);

				// Get the image size
				// 
				System.Drawing.Size imageSize = img.Size;
				
				// Get the ScaledImageSize and ScaleImage to resize the image
				// 
				System.Drawing.Size scaledImageSize = provider.GetScaledImageSize(this);
				ScaleImage scaleImage = provider.ScaleImage(this);

				// With OnlyWhenNeeded the image is scaled only when the scaled size is smaller
				// than the image in either dimension, so a small image is never stretched up.
				switch (scaleImage)
				{
					case ScaleImage.Never:
						imageElement.Scaled = false;
						break;
					case ScaleImage.Always:
						imageElement.Scaled = true;
						break;
					case ScaleImage.OnlyWhenNeeded:
                        if (scaledImageSize.Width < imageSize.Width || scaledImageSize.Height < imageSize.Height)
							imageElement.Scaled = true;
						else
							imageElement.Scaled = false;
						break;
				}

				if (imageElement.Scaled)
					imageSize = scaledImageSize;
				
				// if we're going to reserve space for the shadow then add to the size of the image
				if (this.ImageElement.ReserveShadowSpace)
				{
					// Reserving shadow space adds 2 pixels to each dimension here, while
					// CalculateImageSize adds only 1, so measured and laid-out sizes can differ by
					// a pixel.
					imageSize.Width += 2;
					imageSize.Height += 2;
				}

				// Only try to draw if we have a relatively sensible image size
				// 
                if (imageSize.Width > 0 && imageSize.Height > 0)
				{
					// if we're supposed to use the text placement, figure out the 
					// alignments based on it
					// 
					if (useTextPlacement)
					{
						switch (textPlacement)
						{
							// if we're supposed to use the text paramter then
							// override the alignment using the method specified
							// 
							case TextPlacement.RightOfImage:
								hAlign = HAlign.Left;
								break;
							case TextPlacement.LeftOfImage:
								hAlign = HAlign.Right;
								break;
							case TextPlacement.AboveImage:
								vAlign = VAlign.Bottom;
								break;
							case TextPlacement.BelowImage:
								vAlign = VAlign.Top;
								break;
						}
					}

                    // Image padding is added on both sides; a 16x16 image with padding (2,1) needs
                    // a 20x18 display rect.
                    Size imagePadding = provider.GetImagePadding(this);

                    Size fullSize = imageSize;
                    fullSize.Height += imagePadding.Height * 2;
                    fullSize.Width += imagePadding.Width * 2;

                    Rectangle imageDisplayRect = new Rectangle(rect.Location, fullSize);

                    // these lines align the display rect based on the specified alignment info
                    // 
					DrawUtility.AdjustHAlign(hAlign, ref imageDisplayRect, rect);
					DrawUtility.AdjustVAlign(vAlign, ref imageDisplayRect, rect);
                   
                    // if the provider has requested image alignment, adjust the display rect accordingly
					// unless the image needs to fill the whole area
					// 
					if ( ! imageElement.IsRenderingAreaLargerThanImage )
						provider.AdjustImageDisplayRect(this, ref imageDisplayRect);

					// The image element gets the display rect minus its padding, while the text
					// area is reduced by the full padded display rect.
					Rectangle imageRect = imageDisplayRect;
					imageRect.Inflate(-imagePadding.Width, -imagePadding.Height);

					imageElement.Rect = imageRect;
					this.ChildElements.Add(imageElement);
				
					// if the image is wider then the rect that we have so far then 
					// adjust the text location based on the text placement 
					// 
					if (useTextPlacement)
					{
						switch (textPlacement)
						{
							// Default placement is treated like RightOfImage, so the text goes to
							// the right of the image.
							case TextPlacement.Default:
							case TextPlacement.RightOfImage:
								rect.Width -= imageDisplayRect.Width;
								rect.X += imageDisplayRect.Width;
								break;
							case TextPlacement.LeftOfImage:
								rect.Width -= imageDisplayRect.Width;
								break;
							case TextPlacement.AboveImage:
								rect.Height -= imageDisplayRect.Height;
								break;
							case TextPlacement.BelowImage:
								rect.Height -= imageDisplayRect.Height;
								rect.Y += imageDisplayRect.Height;
								break;
						}						
					}
					else
					{
						// otherwise, if the image is not dealt with based on the 
						// text placement then the alignments specified beforehand 
						// effectively stand
						// 
						if (vAlign != Infragistics.Win.VAlign.Middle || hAlign != Infragistics.Win.HAlign.Center)
						{
							// A horizontally centred image gives up height at the top or bottom;
							// otherwise width is given up at the left or right, and vertical
							// alignment is ignored.
							if (hAlign == Infragistics.Win.HAlign.Center)
							{
								switch (vAlign)
								{
									case Infragistics.Win.VAlign.Top:
										rect.Height -= imageDisplayRect.Height;
										rect.Y += imageDisplayRect.Height;
										break;
									case Infragistics.Win.VAlign.Bottom:
										rect.Height -= imageDisplayRect.Height;
										break;
								}
							}
							else
							{
								switch (hAlign)
								{
									case Infragistics.Win.HAlign.Left:
										rect.Width -= imageDisplayRect.Width;
										rect.X += imageDisplayRect.Width;
										break;
									case Infragistics.Win.HAlign.Right:
										rect.Width -= imageDisplayRect.Width;
										break;
								}
							}
						}
					}
				}
			}			
	
			// When the image uses up the whole area, or the padding leaves nothing, no text
			// element is added.
			if (rect.Width <= 0 || rect.Height <= 0)
				return;

			this.TextElement.Rect = rect;
			this.ChildElements.Add(this.TextElement);           
		}

		#endregion // PositionChildElements

		#region DrawBackColor

		/// <summary>
		/// Called in response to DrawBackColor
		/// </summary>
		/// <param name="drawParams">Structure containing info needed for painting the element.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			if (!this.drawsBackColor)
				return;

			base.DrawBackColor(ref drawParams);
		}

		#endregion // DrawBackColor	

		#region DrawImageBackground

		/// <summary>
		/// Draws the background for the image
		/// </summary>
		/// <param name="drawParams">Structure containing values specifying the current element state and how it should be painted.</param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			if (!this.drawsImageBackground)
				return;

			base.DrawImageBackground(ref drawParams);
		}

		#endregion // DrawImageBackground

		#endregion // Overridden Methods

		#region New Virtual Methods

		#region IntersectChildElementInvalidRect

		/// <summary>
		/// Intersects the invalidRect with the child element's rect.
		/// </summary>
		/// <param name="element">Child element whose rect is going to be used for intersection.</param>
		/// <param name="invalidRect">Invalid rect to be intersected with the child element's rect.</param>
		/// <returns>Returns the resulting rect.</returns>
		protected virtual Rectangle IntersectChildElementInvalidRect(UIElement element, Rectangle invalidRect)
		{
			return Rectangle.Intersect(invalidRect, element.Rect);
		}

		#endregion // IntersectChildElementRect

		#region BeforeDrawChild

		/// <summary>
		/// Called before the child element is drawn.
		/// </summary>
		/// <param name="drawParams"></param>
		/// <param name="phase"></param>
		protected virtual void BeforeDrawChild(ref UIElementDrawParams drawParams, DrawPhase phase)
		{
		}

		#endregion // BeforeDrawChild

		#region AfterDrawChild

		/// <summary>
		/// Called after the child element has been drawn.
		/// </summary>
		/// <param name="drawParams"></param>
		/// <param name="phase"></param>
		protected virtual void AfterDrawChild(ref UIElementDrawParams drawParams, DrawPhase phase)
		{
		}

		#endregion // AfterDrawChild

		#region WantsDrawNotifications

		/// <summary>
		/// Indicates whether this element would like notifications of child element painting.
		/// </summary>
		protected virtual bool WantsDrawNotifications
		{
			get { return false; }
		}

		#endregion // WantsDrawNotifications

		#region CalculateTextSize

        /// <summary>
        /// Calculates the preferred size of the specified text using the specified font and text painting parameters.
        /// </summary>
        /// <param name="text">The text for which to calculate the preferred size.</param>
        /// <param name="g"><see cref="Graphics"/> instance which will be used to draw the Text.</param>
        /// <param name="font">The font to draw the text with</param>
        /// <param name="appearance">An <see cref="AppearanceData"/> structure with non zero (null/empty) weak properties marked specified.</param>
        /// <param name="wrapText">Used to determine whether the text will be wrapped to fit in the
        /// control's layout area.</param>
        /// <param name="layoutArea">Specifies the layout area (in pixels) for the text</param>
        /// <returns>The text size.</returns>
        public static System.Drawing.Size CalculateTextSize(ParsedFormattedTextValue text,
            System.Drawing.Graphics g, System.Drawing.Font font, ref AppearanceData appearance,
            bool wrapText, System.Drawing.Size layoutArea)
        {
            return CalculateTextSize(text, g, font, ref appearance, wrapText, GdiDrawStringFlags.None, layoutArea);
        }

        internal static System.Drawing.Size CalculateTextSize(ParsedFormattedTextValue text,
            System.Drawing.Graphics g, System.Drawing.Font font, ref AppearanceData appearance,
            bool wrapText, GdiDrawStringFlags drawStringFlags, System.Drawing.Size layoutArea)
        {
            StringFormat stringFormat = null;

            Font currentFont = null;

            Size textSize = Size.Empty;

            // Empty or null formatted text measures as Size.Empty before any font or Graphics is
            // touched.
            if (0 >= (null != text ? text.RootNode.GetText(true).Length : 0))
                return Size.Empty;

            if (null == g || null == font)
                return Size.Empty;
				
            try
            {
                // The appearance may make its own font; that font is used for measuring and
                // disposed in the finally block, while the font passed in is left alone.
                currentFont = appearance.CreateFont(font);

                if (null != currentFont)
                    font = currentFont;

                stringFormat = new System.Drawing.StringFormat();

                if (!wrapText)
                    stringFormat.FormatFlags |= System.Drawing.StringFormatFlags.NoWrap;


                // Only the layout width limits wrapping; the layout height is not passed to the
                // measurement.
                textSize = text.CalcSize(g, font, ref appearance,
                    layoutArea.Width, wrapText == false ? DefaultableBoolean.False : DefaultableBoolean.True, drawStringFlags);
            }
            finally
            {
                if (null != currentFont)
                    currentFont.Dispose();

                if (null != stringFormat)
                    stringFormat.Dispose();
            }

            return textSize;
        }

        /// <summary>
        /// Calculates the preferred size of the specified text using the specified font and text painting parameters.
        /// </summary>
        /// <param name="text">The text for which to calculate the preferred size.</param>
        /// <param name="control">A <see cref="Control"/> instance.</param>
        /// <param name="appearance">An <see cref="AppearanceData"/> structure with non zero (null/empty) weak properties marked specified.</param>
        /// <param name="wrapText">Used to determine whether the text will be wrapped to fit in the
        /// control's layout area.</param>
        /// <param name="layoutArea">Specifies the layout area (in pixels) for the text</param>
        /// <returns>The text size.</returns>
        public static System.Drawing.Size CalculateTextSize(ParsedFormattedTextValue text, 
            System.Windows.Forms.Control control, ref AppearanceData appearance, bool wrapText, Size layoutArea)
		{
			Graphics g = null;
			Font controlFont = control.Font;

			try
			{
				// The cached Graphics must always be given back, so the release sits in finally
				// and covers the early return and any exception.
				g = DrawUtility.GetCachedGraphics(control);
				if ( null == g )
					return Size.Empty;

				return CalculateTextSize(text, g, controlFont, ref appearance, wrapText, layoutArea);
			}
			finally
			{
				if ( null != g )
					DrawUtility.ReleaseCachedGraphics(g);
			}						
		}

		#endregion // CalculateTextSize

		#region CalculateImageSize

        /// <summary>
        /// Calculates the preferred size of the image element
        /// </summary>
        /// <param name="img">The image that the image element will contain</param>
        /// <param name="scaleimage">the ScaleImage behavior to be used</param>
        /// <param name="scaledImageSize">the size to be used if scaling</param>
        /// <param name="reserveShadowSpace">whether to reserve room for a shadow</param>
        /// <returns>The image element size.</returns>
        public static System.Drawing.Size CalculateImageSize(System.Drawing.Image img, ScaleImage scaleimage, System.Drawing.Size scaledImageSize, bool reserveShadowSpace)
        {
            System.Drawing.Size imageSize = System.Drawing.Size.Empty;
            
            if (null != img)
            {
                bool scaleimg = false;

                imageSize = img.Size;

                switch (scaleimage)
                {
                    case ScaleImage.Always:
                        scaleimg = true;
                        break;

                    case ScaleImage.OnlyWhenNeeded:
                        // This uses the same OnlyWhenNeeded rule as PositionChildElements, so
                        // measured and laid-out sizes agree on scaling.
                        if (scaledImageSize.Width < imageSize.Width || scaledImageSize.Height < imageSize.Height)
                            scaleimg = true;

                        break;
                }

                if (scaleimg)
                    imageSize = scaledImageSize;

                if (reserveShadowSpace)
                {
                    // A reserved shadow adds 1 pixel to each dimension here; PositionChildElements
                    // adds 2.
                    imageSize.Width += 1;
                    imageSize.Height += 1;
                }
            }

            return imageSize;
        }

		#endregion CalculateImageSize

		#region CalculateImageAndTextSize

        /// <summary>
        /// Calculates the preferred total size of the image and text elements
        /// </summary>		
        /// <param name="imgSize">size of the image element</param>
        /// <param name="textSize">size of the text element</param>
        /// <param name="imagePadding">padding for the image element</param>
        /// <param name="textPadding">padding for the text element</param>
        /// <param name="padding">padding for the image and text elements</param>
        /// <param name="borderStyle">the border style</param>
        /// <param name="borderSides">the border sides</param>
        /// <param name="textPlacement">placement of the text relative to the image</param>
        /// <returns>The calulated size.</returns>
        public static System.Drawing.Size CalculateImageAndTextSize(System.Drawing.Size imgSize, System.Drawing.Size textSize, 
            System.Drawing.Size imagePadding, System.Drawing.Size textPadding, System.Drawing.Size padding, 
            UIElementBorderStyle borderStyle, System.Windows.Forms.Border3DSide borderSides, TextPlacement textPlacement)
        {
            UIElementBorderWidths borders = DrawUtility.CalculateBorderWidths(borderStyle, borderSides);

            return InternalCalculateImageAndTextSize(imgSize, textSize, imagePadding, textPadding,
                padding, textPlacement, borders, false);
        }

        /// <summary>
        /// Calculates the preferred total size of the image and text elements
        /// </summary>		
        /// <param name="imgSize">size of the image element</param>
        /// <param name="textSize">size of the text element</param>
        /// <param name="imagePadding">padding for the image element</param>
        /// <param name="textPadding">padding for the text element</param>
        /// <param name="padding">padding for the image and text elements</param>
        /// <param name="borderStyle">the border style</param>
        /// <param name="borderSides">the border sides</param>
        /// <param name="imageAlignment">where the image is placed; the text is placed in the next available area.</param>
        /// <returns>The calulated size.</returns>
        public static System.Drawing.Size CalculateImageAndTextSize(System.Drawing.Size imgSize, System.Drawing.Size textSize, 
            System.Drawing.Size imagePadding, System.Drawing.Size textPadding, System.Drawing.Size padding, 
            UIElementBorderStyle borderStyle, System.Windows.Forms.Border3DSide borderSides, System.Drawing.ContentAlignment imageAlignment)
        {
            TextPlacement textPlacement;
            UIElementBorderWidths borders = DrawUtility.CalculateBorderWidths(borderStyle, borderSides);

            // The image's corner or edge decides where the text goes: left-side alignments put the
            // text to the right, right-side ones to the left, and the centre ones above or below.
            switch (imageAlignment)
            {
                case System.Drawing.ContentAlignment.TopLeft:
                    textPlacement = TextPlacement.RightOfImage;
                    break;
                case System.Drawing.ContentAlignment.TopCenter:
                    textPlacement = TextPlacement.BelowImage;
                    break;
                case System.Drawing.ContentAlignment.TopRight:
                    textPlacement = TextPlacement.LeftOfImage;
                    break;
                case System.Drawing.ContentAlignment.MiddleLeft:
                    textPlacement = TextPlacement.RightOfImage;
                    break;
                case System.Drawing.ContentAlignment.MiddleCenter:
                    textPlacement = TextPlacement.Default;
                    break;
                case System.Drawing.ContentAlignment.MiddleRight:
                    textPlacement = TextPlacement.LeftOfImage;
                    break;
                case System.Drawing.ContentAlignment.BottomLeft:
                    textPlacement = TextPlacement.RightOfImage;
                    break;
                case System.Drawing.ContentAlignment.BottomCenter:
                    textPlacement = TextPlacement.AboveImage;
                    break;
                case System.Drawing.ContentAlignment.BottomRight:
                    textPlacement = TextPlacement.LeftOfImage;
                    break;
                default:
                    textPlacement = TextPlacement.Default;
                    break;
            }

            // Only MiddleCenter, or a value outside the nine alignments, gives Default placement,
            // and it is then measured as overlapping text and image.
            return InternalCalculateImageAndTextSize(imgSize, textSize, imagePadding, textPadding,
                padding, textPlacement, borders, textPlacement == TextPlacement.Default);
        }

        /// <summary>
        /// Calculates the preferred total size of the image and text elements of a button
        /// </summary>		
        /// <param name="imgSize">size of the image element</param>
        /// <param name="textSize">size of the text element</param>
        /// <param name="imagePadding">padding for the image element</param>
        /// <param name="textPadding">padding for the text element</param>
        /// <param name="padding">padding for the image and text elements</param>
        /// <param name="buttonStyle">the button style</param>
        /// <param name="buttonType">the button type</param>
        /// <param name="borderSides">the border sides</param>
        /// <param name="imageAlignment">where the image is placed; the text is placed in the next available area.</param>
        /// <returns>The calulated button size.</returns>
        public static System.Drawing.Size CalculateButtonImageAndTextSize(System.Drawing.Size imgSize, System.Drawing.Size textSize, 
            System.Drawing.Size imagePadding, System.Drawing.Size textPadding, System.Drawing.Size padding, 
            UIElementButtonStyle buttonStyle, UIElementButtonType buttonType, System.Windows.Forms.Border3DSide borderSides, 
            System.Drawing.ContentAlignment imageAlignment)
        {
            System.Drawing.Size offset;
            // Press offsets are added only to parts that are present, so a missing text or image
            // does not add extra size.
            if (textSize.Width > 0 && textSize.Height > 0)
            {
                // Account for the text offset that buttons use when they are depressed
                offset = DrawCache.GetButtonTextOffset(default(UIElementButtonState), buttonStyle, buttonType, true);
                textSize.Width += offset.Width;
                textSize.Height += offset.Height;
            }

            if (imgSize.Width > 0 && imgSize.Height > 0)
            {
                // Account for the image offset that buttons use when they are depressed
                offset = DrawCache.GetButtonImageOffset(default(UIElementButtonState), buttonStyle, buttonType, true);
                imgSize.Width += offset.Width;
                imgSize.Height += offset.Height;
            }

            // Button borders are measured in the default button state.
            UIElementBorderWidths borders = DrawUtility.CalculateButtonBorderWidths(buttonStyle, default(UIElementButtonState), borderSides, null, true);
            TextPlacement textPlacement;

            switch (imageAlignment)
            {
                case System.Drawing.ContentAlignment.TopLeft:
                    textPlacement = TextPlacement.RightOfImage;
                    break;
                case System.Drawing.ContentAlignment.TopCenter:
                    textPlacement = TextPlacement.BelowImage;
                    break;
                case System.Drawing.ContentAlignment.TopRight:
                    textPlacement = TextPlacement.LeftOfImage;
                    break;
                case System.Drawing.ContentAlignment.MiddleLeft:
                    textPlacement = TextPlacement.RightOfImage;
                    break;
                case System.Drawing.ContentAlignment.MiddleCenter:
                    textPlacement = TextPlacement.Default;
                    break;
                case System.Drawing.ContentAlignment.MiddleRight:
                    textPlacement = TextPlacement.LeftOfImage;
                    break;
                case System.Drawing.ContentAlignment.BottomLeft:
                    textPlacement = TextPlacement.RightOfImage;
                    break;
                case System.Drawing.ContentAlignment.BottomCenter:
                    textPlacement = TextPlacement.AboveImage;
                    break;
                case System.Drawing.ContentAlignment.BottomRight:
                    textPlacement = TextPlacement.LeftOfImage;
                    break;
                default:
                    textPlacement = TextPlacement.Default;
                    break;
            }

            return InternalCalculateImageAndTextSize(imgSize, textSize, imagePadding, textPadding,
                padding, textPlacement, borders, textPlacement == TextPlacement.Default);
        }

        /// <summary>
        /// Calculates the preferred total size of the image and text elements of a button
        /// </summary>		
        /// <param name="imgSize">size of the image element</param>
        /// <param name="textSize">size of the text element</param>
        /// <param name="imagePadding">padding for the image element</param>
        /// <param name="textPadding">padding for the text element</param>
        /// <param name="padding">padding for the image and text elements</param>
        /// <param name="buttonStyle">the button style</param>
        /// <param name="buttonType">the button type</param>
        /// <param name="borderSides">the border sides</param>
        /// <param name="textPlacement">the text placement</param>
        /// <returns>The calulated button size.</returns>
        public static System.Drawing.Size CalculateButtonImageAndTextSize(System.Drawing.Size imgSize, System.Drawing.Size textSize, 
            System.Drawing.Size imagePadding, System.Drawing.Size textPadding, System.Drawing.Size padding, 
            UIElementButtonStyle buttonStyle, UIElementButtonType buttonType, System.Windows.Forms.Border3DSide borderSides, 
            TextPlacement textPlacement)
        {
            System.Drawing.Size offset;
            if (textSize.Width > 0 && textSize.Height > 0)
            {
                // Account for the text offset that buttons use when they are depressed
                offset = DrawCache.GetButtonTextOffset(default(UIElementButtonState), buttonStyle, buttonType, true);
                textSize.Width += offset.Width;
                textSize.Height += offset.Height;
            }

            if (imgSize.Width > 0 && imgSize.Height > 0)
            {
                // Account for the image offset that buttons use when they are depressed
                offset = DrawCache.GetButtonImageOffset(default(UIElementButtonState), buttonStyle, buttonType, true);
                imgSize.Width += offset.Width;
                imgSize.Height += offset.Height;
            }

            UIElementBorderWidths borders = DrawUtility.CalculateButtonBorderWidths(buttonStyle, default(UIElementButtonState), borderSides, null, true);

            // With an explicit placement, Default is measured side by side, not overlapping,
            // unlike the ContentAlignment overload.
            return InternalCalculateImageAndTextSize(imgSize, textSize, imagePadding, textPadding,
                padding, textPlacement, borders, false);
        }

        private static System.Drawing.Size InternalCalculateImageAndTextSize(System.Drawing.Size imgSize, 
            System.Drawing.Size textSize, System.Drawing.Size imagePadding, System.Drawing.Size textPadding, 
            System.Drawing.Size padding, TextPlacement textPlacement, Infragistics.Win.UIElementBorderWidths borders,
            bool overlap)
        {
            System.Drawing.Size totalSize = Size.Empty;

            // Check both the height and width of the image to make sure
            // that we actually have something
            // 
            if (!imgSize.IsEmpty && !imagePadding.IsEmpty && imgSize.Width > 0 && imgSize.Height > 0)
            {
                imgSize.Width += imagePadding.Width * 2;
                imgSize.Height += imagePadding.Height * 2;
            }

            if (!textSize.IsEmpty && !textPadding.IsEmpty && textSize.Width > 0 && textSize.Height > 0)
            {
                textSize.Width += textPadding.Width * 2;
                textSize.Height += textPadding.Height * 2;
            }

            // Overlapping parts take the larger of each dimension; side by side, the widths add
            // and the height is the larger, and stacked parts do the opposite.
            if (overlap)
            {
                totalSize.Width = Math.Max(textSize.Width, imgSize.Width);
                totalSize.Height = Math.Max(imgSize.Height, textSize.Height);
            }
            else
            {
                switch (textPlacement)
                {
                    case TextPlacement.AboveImage:
                    case TextPlacement.BelowImage:
                        totalSize.Width += Math.Max(textSize.Width, imgSize.Width);
                        totalSize.Height += textSize.Height + imgSize.Height;
                        break;
                    default:
                        totalSize.Height += Math.Max(textSize.Height, imgSize.Height);
                        totalSize.Width += textSize.Width + imgSize.Width;
                        break;
                }
            }

            // Border widths are added after the content and the outer padding last, on both sides;
            // 50x20 content with 1-pixel borders and padding (3,3) gives 58x28.
            totalSize.Width += borders.Left + borders.Right;
            totalSize.Height += borders.Top + borders.Bottom;

            if (!padding.IsEmpty)
            {
                totalSize.Width += padding.Width * 2;
                totalSize.Height += padding.Height * 2;
            }

            return totalSize;
        }

		#endregion //CalculateImageAndTextSize

		#endregion // New Virtual Methods

		#endregion //Methods

		#region ImageAndFormattedTextDependentImageUIElement
 
		/// <summary>
		/// Image element that is nested within an ImageAndTextUIElement.
		/// </summary>
		public class ImageAndFormattedTextDependentImageUIElement : Infragistics.Win.ImageUIElementBase
		{
			#region Member Variables

			private ImageAndFormattedTextUIElement imageAndTextElement;

			#endregion // Member Variables

			#region Constructor

			/// <summary>
			/// Creates a new instance of the ImageAndFormattedTextDependentImageUIElement class
			/// </summary>
			/// <param name="parent">The parent element.</param>
			public ImageAndFormattedTextDependentImageUIElement(ImageAndFormattedTextUIElement parent)
				: base(parent)
			{
				this.imageAndTextElement = parent;
			}

			#endregion // Constructor

			#region Properties

			#region Overridden Properties

			#region Image

			/// <summary>
			/// The image to be displayed for this element.
			/// </summary>
			/// <remarks>
			/// <para class="body">This property returns the image provided by the 
			/// element's parent <see cref="ImageAndFormattedTextUIElement.Provider"/>. Setting this property will throw a 
			/// <see cref="NotSupportedException"/>.</para>
			/// </remarks>
			public override System.Drawing.Image Image 
			{ 
				// The image always comes from the parent's provider; this element stores no image
				// of its own.
				get 
				{ 
					IUIElementImageAndFormattedTextProvider provider = this.imageAndTextElement.Provider;

					if (null != provider)
						return provider.GetImage(this.imageAndTextElement);

					return null;
				}
				set { throw new NotSupportedException(SR.GetString("LE_NotSupportedException_41")); }
			}

			#endregion // Image

			#endregion // Overridden Properties

			#endregion // Properties

			#region Methods

			#region Virtual Methods

			#region Non-Public Methods

			#region AdjustImageDisplayRect

            /// <summary>
            /// Adjusts the display rect of the image.
            /// </summary>
            /// <param name="displayRect">Display rect of the image.</param>
			protected override void AdjustImageDisplayRect(ref System.Drawing.Rectangle displayRect)
			{
				IUIElementImageAndFormattedTextProvider provider = this.imageAndTextElement.Provider;

				if (null != provider)
					provider.AdjustImageDisplayRect(this.imageAndTextElement, ref displayRect);
			}


			#endregion // AdjustImageDisplayRect

			#endregion // Non-Public Methods

			#endregion // Virtual Methods

			#region Override Methods

			#region GetImageAttributes

			/// <summary>
			/// Returns the ImageAttributes used for painting
			/// </summary>
			/// <param name="drawParams">Structure containing info needed for painting the element.</param>
			/// <returns>An ImageAttributes object used for painting.</returns>
			protected internal override System.Drawing.Imaging.ImageAttributes GetImageAttributes(ref UIElementDrawParams drawParams)
			{
				// The parent gets the last say on the attributes, after the base has set them.
				System.Drawing.Imaging.ImageAttributes attributes = base.GetImageAttributes(ref drawParams);

				if (null != this.imageAndTextElement)
					this.imageAndTextElement.AdjustImageAttributes(ref drawParams, attributes);

				return attributes;
			}

			#endregion // GetImageAttributes

			#region InitAppearance

			/// <summary>
			/// Initializes the appearance.
			/// </summary>
			/// <param name="appearance"><see cref="AppearanceData"/> struct to initialize.</param>
			/// <param name="requestedProps"><see cref="AppearancePropFlags"/> structure indicating the appearance properties being requested.</param>
			protected override void InitAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
			{
				IUIElementImageAndFormattedTextProvider provider = this.imageAndTextElement.Provider;

				if (provider != null)
				{
					// The shadow settings are taken from the provider again before each appearance
					// pass, so they follow the provider even between layouts.
					this.ReserveShadowSpace = provider.ReserveShadowSpace(this.imageAndTextElement);
					this.Shadowed = provider.ShadowImage(this.imageAndTextElement);
				}

				base.InitAppearance(ref appearance, ref requestedProps);
			}

			#endregion // InitAppearance

			#region IntersectInvalidRect


			/// <summary>
			/// Intersects the InvalidRect with this element's rect.
			/// </summary>
			/// <param name="invalidRect">Invalid Rect to be intersected with this element's rect.</param>
			/// <param name="rightToLeftOffset">Right to Left offset to be substracted from the original Rects when calling Rectangle.Intersect.</param>
			/// <param name="zoomFactor">Scaling factor.</param>
			/// <returns>Resulted intersection.</returns>
			protected override System.Drawing.Rectangle IntersectInvalidRect(System.Drawing.Rectangle invalidRect, int rightToLeftOffset, float zoomFactor = 1.0f)
			{
				if (null != this.imageAndTextElement)
					return this.imageAndTextElement.IntersectChildElementInvalidRect(this, invalidRect);

				return base.IntersectInvalidRect(invalidRect, rightToLeftOffset, zoomFactor);
			}

			#endregion // IntersectInvalidRect

			#region DrawImage

			/// <summary>
			/// Renders the image.
			/// </summary>
			/// <param name="drawParams">Structure containing values specifying the current element state and how it should be painted.</param>
			protected override void DrawImage(ref UIElementDrawParams drawParams)
			{
				ImageAndFormattedTextUIElement imgAndTextElem = this.imageAndTextElement;

				bool wantsNotifications = imgAndTextElem != null && imgAndTextElem.WantsDrawNotifications;

				if (wantsNotifications)
					imgAndTextElem.BeforeDrawChild(ref drawParams, DrawPhase.BeforeDrawImage);

				base.DrawImage(ref drawParams);

				if (wantsNotifications)
					imgAndTextElem.AfterDrawChild(ref drawParams, DrawPhase.AfterDrawImage);
			}

			#endregion // DrawImage

			#endregion // Override Methods

			#endregion // Methods

			#region Properties

			#region Overridden Properties

			#region ClipSelf

			/// <summary>
			/// Indicates whether this element restricts the <see cref="UIElement.ClipRect"/> of child elements to its interior.
			/// </summary>
			protected override bool ClipSelf
			{
				get
				{
					// When the parent wants draw notifications the image does not clip itself, so
					// the parent's hooks can draw outside the image rect.
					if (null != this.imageAndTextElement)
						return !this.imageAndTextElement.WantsDrawNotifications;

					return base.ClipSelf;
				}
			}

			#endregion // ClipSelf

			#endregion // Overridden Properties

			#endregion // Properties
		}

		#endregion // ImageAndFormattedTextDependentImageUIElement		
 
		#region ImageAndFormattedTextDependentTextUIElement

		/// <summary>
		/// Text element that is nested within an ImageAndTextUIElement.
		/// </summary>
		public class ImageAndFormattedTextDependentTextUIElement : FormattedTextUIElement
		{
			#region Member Variables

			private ImageAndFormattedTextUIElement imageAndTextElement;

			#endregion // Member Variables

			#region Constructor

			/// <summary>
			/// Creates a new instance of the ImageAndFormattedTextDependentTextUIElement class
			/// </summary>
			/// <param name="parent">The parent element.</param>
			public ImageAndFormattedTextDependentTextUIElement(ImageAndFormattedTextUIElement parent)
				: base(parent)
			{
				this.imageAndTextElement = parent;
			}

			#endregion // Constructor

			#region Methods

			#region Override Methods
			#region InitCustomAppearance

			/// <summary>
			/// Obtains the appearance props from the role for a custom area such as a relative cell link or date button.
			/// </summary>
			/// <param name="appData"><see cref="AppearanceData"/> structure to resolve</param>
			/// <param name="flags"><see cref="AppearancePropFlags"/> for which to resolve the value</param>
			/// <param name="customArea">The custom area</param>
			protected override void InitCustomAppearance(ref  AppearanceData appData, ref AppearancePropFlags flags, string customArea)
			{
				string roleName = null;
				AppStyling.RoleState roleState = AppStyling.RoleState.Normal;

				// handle the various custom areas
				switch (customArea)
				{
					case "Link":
						roleName = "Link";
						roleState = AppStyling.RoleState.Normal;
						break;
					case "ActiveLink":
						roleName = "Link";
						roleState = AppStyling.RoleState.Pressed;
						break;
					case "HotTrackedLink":
						roleName = "Link";
						roleState = AppStyling.RoleState.HotTracked;
						break;
					case "VisitedLink":
						roleName = "Link";
						roleState = AppStyling.RoleState.VisitedLink;
						break;
					default:
						return;
				}

				AppStyling.ResolutionOrderInfo orderInfo;
				AppStyling.UIRole role = AppStyling.StyleUtilities.GetRole(this, roleName, out orderInfo);

				// The role is applied only when the resolution order uses the style, either before
				// or after.
				if (orderInfo.UseStyleBefore || orderInfo.UseStyleAfter)
				{
					if (role != null)
						role.ResolveAppearance(ref appData, ref flags, roleState);
				}
			}

			#endregion //InitCustomAppearance
			#endregion // Override Methods
			#endregion // Methods

			#region Properties

			#region Public

			#region Value

			/// <summary>
			/// Returns or sets the element's text value (readonly)
			/// </summary>
			public override ParsedFormattedTextValue Value
			{
				get
				{
					IUIElementImageAndFormattedTextProvider provider = this.imageAndTextElement.Provider;

					if (null == provider)
						return null;

					// apply the text padding to the root node's style
					//
					ParsedFormattedTextValue value = provider.GetValue(this.imageAndTextElement);

					if (null == value)
						return null;
					
					// Padding is applied the same on both sides: Width for left and right, Height
					// for top and bottom.
					Size padding = this.Padding;
					value.RootNode.Style.Padding = new StyleInfo.MarginsInfo(padding.Width, padding.Height, padding.Width, padding.Height);
					return value;
				}
				set
				{
					throw new NotSupportedException(SR.GetString("LE_NotSupportedException_45"));
				}
			}
			#endregion //Value

			#region WrapText

			/// <summary>
			/// Returns or sets whether the text should be wrapped within the layout area of the element
			/// </summary>			
			public override DefaultableBoolean WrapText
			{
				get
				{
					IUIElementImageAndFormattedTextProvider provider = this.imageAndTextElement.Provider;

					if (null == provider)
						return DefaultableBoolean.False;

					return provider.WrapText(this.imageAndTextElement);
				}
				set
				{
					throw new NotSupportedException(SR.GetString("LE_NotSupportedException_46"));
				}
			}		

			#endregion // WrapText

			#region Padding

			/// <summary>
			/// Returns or sets the padding for the text when drawn (in pixels).
			/// </summary>
			/// <remarks>
			/// <para class="body">This property determines the amount of space that should be included around the text when it is drawn. The top and left values
			/// determine the amount of space to be left before drawing the text and the right and bottom values determine the amount of space to leave after 
			/// the text is drawn.</para>
			/// </remarks>
			public System.Drawing.Size Padding
			{
				get
				{
					IUIElementImageAndFormattedTextProvider provider = this.imageAndTextElement.Provider;

					if (null == provider)
						return System.Drawing.Size.Empty;

					return provider.GetTextPadding(this.imageAndTextElement);
				}
				set
				{
					throw new NotSupportedException(SR.GetString("LE_NotSupportedException_44"));
				}
			}
			#endregion //Padding

			#endregion // Public

			#endregion // Properties		
        
			#region Overridden Methods

			#region IntersectInvalidRect


			/// <summary>
			/// Intersects the InvalidRect with this element's rect.
			/// </summary>
			/// <param name="invalidRect">Invalid Rect to be intersected with this element's rect.</param>
			/// <param name="rightToLeftOffset">Right to Left offset to be substracted from the original Rects when calling Rectangle.Intersect.</param>
			/// <param name="zoomFactor">Scaling factor.</param>
			/// <returns>Resulted intersection.</returns>
			protected override System.Drawing.Rectangle IntersectInvalidRect(System.Drawing.Rectangle invalidRect, int rightToLeftOffset, float zoomFactor = 1.0f)
			{
				if (null != this.imageAndTextElement)
					return this.imageAndTextElement.IntersectChildElementInvalidRect(this, invalidRect);

				return base.IntersectInvalidRect(invalidRect, rightToLeftOffset, zoomFactor);
			}

			#endregion // IntersectInvalidRect

			#region DrawForeground

			/// <summary>
			/// Draws the text.
			/// </summary>
			/// <param name="drawParams">Parameters for drawing.</param>
			protected override void DrawForeground(ref UIElementDrawParams drawParams)
			{
				ImageAndFormattedTextUIElement imgAndTextElem = this.imageAndTextElement;

				bool wantsNotifications = imgAndTextElem != null && imgAndTextElem.WantsDrawNotifications;

				if (wantsNotifications)
					imgAndTextElem.BeforeDrawChild(ref drawParams, DrawPhase.BeforeDrawForeground);

				base.DrawForeground(ref drawParams);

				if (wantsNotifications)
					imgAndTextElem.AfterDrawChild(ref drawParams, DrawPhase.AfterDrawForeground);
			}

			#endregion // DrawForeground

			#region InitAppearance

			/// <summary>
			/// Used to setup the appearance for the specified element.
			/// </summary>
			/// <param name="appData">An AppearanceData structure to initialize</param>
			/// <param name="flags">Structure indicating the appearance properties being requested.</param>
			protected override void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
			{
				// The provider sets the text appearance first and the base resolves after it.
				imageAndTextElement.Provider.InitElementAppearance(this, ref appData, ref flags);

				base.InitAppearance(ref appData, ref flags);
			}

			#endregion // InitAppearance

			#endregion
		}

		#endregion // ImageAndFormattedTextDependentTextUIElement
	}

    #endregion ImageAndFormattedTextUIElement
}
