using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// What an element draws with during one paint: the graphics and pens of the paint (its
	/// <see cref="DrawCache"/>), the element being drawn, its resolved appearance and the part of it
	/// that is invalid. <see cref="UIElement.DrawElement"/> copies the parameters of its parent,
	/// points the copy at itself (<see cref="InitUIElement"/>) and passes it down by reference.
	/// Rectangles of the element are in element coordinates; <see cref="AdjustForDrawing(ref Rectangle)"/>
	/// moves them by the right-to-left offset of the element into the coordinates the graphics draws in.
	/// </summary>
	public partial struct UIElementDrawParams
	{
		/// <summary>The resolved appearance the element draws with.</summary>
		public AppearanceData AppearanceData;

		internal DrawCache draw;
		internal Region themedElementRegion;

		private UIElement element;
		private Rectangle invalidRect;
		private bool clipText;
		private bool usesThemes;
		private bool forceDrawAsFocused;
		private float zoomFactor;
		private DrawPhase drawPhase;
		private int rightToLeftXOffset;
		private int rightToLeftSwitchesCount;
		private bool drawingTransition;
		private int mirroringThemes;
		private int mirroringBackground;
		private GraphicsState mirroredBackgroundState;
		private Rectangle unmirroredInvalidRect;

		/// <summary>
		/// Creates the parameters of a paint that starts at <paramref name="element"/>.
		/// </summary>
		public UIElementDrawParams(UIElement element, DrawCache drawCache, Rectangle invalidRect, ref AppearanceData appearance,
			bool clipText, bool usesThemes, bool forceDrawAsFocused, float zoomFactor)
		{
			this.AppearanceData = appearance;
			this.draw = drawCache;
			this.themedElementRegion = null;
			this.element = element;
			this.invalidRect = invalidRect;
			this.clipText = clipText;
			this.usesThemes = usesThemes;
			this.forceDrawAsFocused = forceDrawAsFocused;
			this.zoomFactor = zoomFactor <= 0f ? 1f : zoomFactor;
			this.drawPhase = DrawPhase.None;
			this.rightToLeftXOffset = 0;
			this.rightToLeftSwitchesCount = 0;
			this.drawingTransition = false;
			this.mirroringThemes = 0;
		}

		#region Element and paint

		/// <summary>The element being drawn.</summary>
		public UIElement Element
		{
			get { return this.element; }
		}

		/// <summary>The control element of the element being drawn.</summary>
		public ControlUIElementBase ControlElement
		{
			get { return this.element != null ? this.element.ControlElement : null; }
		}

		/// <summary>The graphics of the paint.</summary>
		public Graphics Graphics
		{
			get { return this.draw.Graphics; }
		}

		/// <summary>The pens and brushes of the paint.</summary>
		public DrawCache DrawCache
		{
			get { return this.draw; }
		}

		/// <summary>The part of the element that needs drawing, in drawing coordinates.</summary>
		public Rectangle InvalidRect
		{
			get { return this.invalidRect; }
		}

		/// <summary>How the paint alpha blends.</summary>
		public AlphaBlendMode AlphaBlendMode
		{
			get { return this.draw.AlphaBlendMode; }
		}

		/// <summary>The zoom factor of the paint.</summary>
		public float ZoomFactor
		{
			get { return this.zoomFactor; }
		}

		/// <summary>Whether text is clipped to the element.</summary>
		public bool ClipText
		{
			get { return this.clipText; }
		}

		/// <summary>Whether the element draws with the operating system's themes.</summary>
		public bool UsesThemes
		{
			get { return this.usesThemes; }
		}

		/// <summary>Whether the element is drawn focused even when its control has no focus.</summary>
		public bool ForceDrawAsFocused
		{
			get { return this.forceDrawAsFocused; }
		}

		/// <summary>Whether the paint goes to a printer.</summary>
		public bool IsPrint
		{
			get
			{
				ControlUIElementBase controlElement = this.ControlElement;
				return controlElement != null && controlElement.IsPrint;
			}
		}

		/// <summary>Whether the element being drawn is enabled.</summary>
		public bool IsElementEnabled
		{
			get { return this.element == null || this.element.Enabled; }
		}

		/// <summary>Whether a transition has drawn the element already.</summary>
		public bool DrawingTransition
		{
			get { return this.drawingTransition; }
			set { this.drawingTransition = value; }
		}

		/// <summary>The phase being drawn.</summary>
		public DrawPhase DrawPhase
		{
			get { return this.drawPhase; }
		}

		/// <summary>
		/// The alpha level (0 to 255) of the phase being drawn, from the appearance's alpha of the
		/// part the phase draws.
		/// </summary>
		public short DrawPhaseAlphaLevel
		{
			get
			{
				Alpha alpha;
				switch (this.drawPhase)
				{
					case DrawPhase.BeforeDrawTheme:
					case DrawPhase.AfterDrawTheme:
						alpha = this.AppearanceData.ThemedElementAlpha;
						break;
					case DrawPhase.BeforeDrawBackColor:
					case DrawPhase.AfterDrawBackColor:
						alpha = this.AppearanceData.BackColorAlpha;
						break;
					case DrawPhase.BeforeDrawImageBackground:
					case DrawPhase.AfterDrawImageBackground:
						alpha = this.AppearanceData.ImageBackgroundAlpha;
						break;
					case DrawPhase.BeforeDrawBorders:
					case DrawPhase.AfterDrawBorders:
						alpha = this.AppearanceData.BorderAlpha;
						break;
					case DrawPhase.BeforeDrawImage:
					case DrawPhase.AfterDrawImage:
						alpha = this.AppearanceData.ImageAlpha;
						break;
					case DrawPhase.BeforeDrawForeground:
					case DrawPhase.AfterDrawForeground:
						alpha = this.AppearanceData.ForegroundAlpha;
						break;
					default:
						alpha = Alpha.Default;
						break;
				}
				return DrawUtility.GetAlphaLevel(this.AlphaBlendMode, alpha, this.AppearanceData.AlphaLevel);
			}
		}

		/// <summary>
		/// <paramref name="color"/> blended with the alpha level of the current draw phase.
		/// </summary>
		public Color GetAlphaBlendColor(Color color)
		{
			return DrawUtility.GetAlphaBlendColor(color, this.DrawPhaseAlphaLevel);
		}

		/// <summary>The font of the resolved appearance, made from the control's font.</summary>
		public Font Font
		{
			get
			{
				ControlUIElementBase controlElement = this.ControlElement;
				Font baseFont = controlElement != null && controlElement.Control != null ? controlElement.Control.Font : Control.DefaultFont;
				// a font of its own for every read (callers dispose it), also when the appearance
				// sets no font and the base font is used as it is
				Font font = this.AppearanceData.CreateFont(baseFont, this.zoomFactor);
				return font != null ? font : (Font)baseFont.Clone();
			}
		}

		/// <summary>The brush of the appearance's fore color (enabled or disabled); it belongs to the paint.</summary>
		public Brush TextBrush
		{
			get { return this.draw.GetBackBrush(this.AppearanceData.GetForeColor(this.IsElementEnabled)); }
		}

		/// <summary>The brush of the appearance's back color (enabled or disabled); it belongs to the paint.</summary>
		public Brush BackBrush
		{
			get { return this.draw.GetBackBrush(this.AppearanceData.GetBackColor(this.IsElementEnabled)); }
		}

		/// <summary>
		/// The device context of the graphics. Each read gets it from the graphics, which holds it
		/// until <see cref="System.Drawing.Graphics.ReleaseHdc()"/>.
		/// </summary>
		public IntPtr NativeDC
		{
			get { return this.Graphics.GetHdc(); }
		}

		#endregion Element and paint

		#region Rectangles

		/// <summary>The element's rectangle in drawing coordinates.</summary>
		public Rectangle ElementDrawingRect
		{
			get
			{
				Rectangle rect = this.element.Rect;
				this.AdjustForDrawing(ref rect);
				return rect;
			}
		}

		/// <summary>The element's rectangle inside its borders, in drawing coordinates.</summary>
		public Rectangle ElementDrawingRectInsideBorders
		{
			get
			{
				Rectangle rect = this.element.RectInsideBorders;
				this.AdjustForDrawing(ref rect);
				return rect;
			}
		}

		/// <summary>The visible part of the element's rectangle, in drawing coordinates.</summary>
		public Rectangle ElementDrawingClipRect
		{
			get
			{
				Rectangle rect = this.element.ClipRect;
				this.AdjustForDrawing(ref rect);
				return rect;
			}
		}

		/// <summary>
		/// Moves a rectangle of the element into drawing coordinates: by the right-to-left offset,
		/// then by the zoom factor.
		/// </summary>
		public void AdjustForDrawing(ref Rectangle rect)
		{
			if (this.rightToLeftXOffset != 0)
				rect.Offset(this.rightToLeftXOffset, 0);
			if (this.zoomFactor != 1f)
				rect = Utilities.GetRectangleForZoomFactor(rect, this.zoomFactor, false);
		}

		/// <summary>Moves a region of the element into drawing coordinates.</summary>
		public void AdjustForDrawing(Region region)
		{
			if (region == null)
				return;
			if (this.rightToLeftXOffset != 0)
				region.Translate(this.rightToLeftXOffset, 0);
			if (this.zoomFactor != 1f)
			{
				using (Matrix matrix = new Matrix())
				{
					matrix.Scale(this.zoomFactor, this.zoomFactor);
					region.Transform(matrix);
				}
			}
		}

		#endregion Rectangles

		#region Right to left

		/// <summary>Whether the element is drawn mirrored (an odd number of right-to-left switches above it).</summary>
		public bool RightToLeft
		{
			get { return this.rightToLeftSwitchesCount % 2 == 1; }
		}

		/// <summary>How far the element is moved to mirror it inside its ancestors.</summary>
		public int RightToLeftXOffset
		{
			get { return this.rightToLeftXOffset; }
		}

		/// <summary>How often the right-to-left setting switches from the control element down to the element.</summary>
		public int RightToLeftSwitchesCount
		{
			get { return this.rightToLeftSwitchesCount; }
			set { this.rightToLeftSwitchesCount = value; }
		}

		/// <summary>Whether themed parts are drawn mirrored: the element is right to left and mirroring is on.</summary>
		public bool ShouldMirrorThemedDrawing
		{
			get { return this.RightToLeft && this.mirroringThemes > 0; }
		}

		/// <summary>Starts mirroring themed drawing (themes draw left to right on their own).</summary>
		public void BeginMirroringThemes()
		{
			this.mirroringThemes++;
		}

		/// <summary>Ends what <see cref="BeginMirroringThemes"/> started.</summary>
		public void EndMirroringThemes()
		{
			if (this.mirroringThemes > 0)
				this.mirroringThemes--;
		}

		/// <summary>
		/// Mirrors <paramref name="rect"/> inside the element's rectangle when the element is
		/// drawn right to left.
		/// </summary>
		public void MirrorRectIfNeeded(ref Rectangle rect, bool adjustForDrawing)
		{
			this.MirrorRectIfNeeded(this.element.Rect, ref rect, adjustForDrawing);
		}

		/// <summary>
		/// Mirrors <paramref name="rect"/> inside <paramref name="containerRect"/> when the element
		/// is drawn right to left, and then moves it into drawing coordinates when asked.
		/// </summary>
		public void MirrorRectIfNeeded(Rectangle containerRect, ref Rectangle rect, bool adjustForDrawing)
		{
			if (this.RightToLeft)
			{
				int leftOffset = rect.Left - containerRect.Left;
				rect.X = containerRect.Right - (rect.Width + leftOffset);
			}
			if (adjustForDrawing)
				this.AdjustForDrawing(ref rect);
		}

		/// <summary>
		/// Starts drawing the background mirrored (a right-to-left element's gradients and images run
		/// the other way): the graphics are flipped about the middle of the element's drawing rectangle
		/// and the invalid rectangle with them. Nothing changes for a left-to-right element.
		/// </summary>
		public void BeginMirroringBackground()
		{
			if (this.mirroringBackground++ > 0 || !this.RightToLeft || this.Graphics == null)
				return;

			Rectangle rect = this.ElementDrawingRect;
			this.mirroredBackgroundState = this.Graphics.Save();
			this.Graphics.TranslateTransform(rect.Left + rect.Right, 0);
			this.Graphics.ScaleTransform(-1, 1);

			this.unmirroredInvalidRect = this.invalidRect;
			this.MirrorRectIfNeeded(rect, ref this.invalidRect, false);
		}

		/// <summary>Ends what <see cref="BeginMirroringBackground"/> started.</summary>
		public void EndMirroringBackground()
		{
			if (this.mirroringBackground == 0 || --this.mirroringBackground > 0 || this.mirroredBackgroundState == null)
				return;

			this.Graphics.Restore(this.mirroredBackgroundState);
			this.mirroredBackgroundState = null;
			this.invalidRect = this.unmirroredInvalidRect;
		}

		/// <summary>
		/// Mirrors <paramref name="point"/> inside the element's rectangle when the element is
		/// drawn right to left.
		/// </summary>
		public void MirrorPointIfNeeded(ref Point point)
		{
			if (!this.RightToLeft)
				return;
			Rectangle rect = this.element.Rect;
			point.X = rect.Right - 1 - (point.X - rect.Left);
		}

		/// <summary>Moves a point of the element by the right-to-left offset into drawing coordinates.</summary>
		public void AdjustForRightToLeft(ref Point point)
		{
			point.X += this.rightToLeftXOffset;
		}

		/// <summary>Moves a point of the element by the right-to-left offset into drawing coordinates.</summary>
		public void AdjustForRightToLeft(ref PointF point)
		{
			point.X += this.rightToLeftXOffset;
		}

		/// <summary>Moves a rectangle of the element by the right-to-left offset into drawing coordinates.</summary>
		public void AdjustForRightToLeft(ref Rectangle rect)
		{
			rect.X += this.rightToLeftXOffset;
		}

		/// <summary>Swaps the left and right sides when the element is drawn right to left.</summary>
		public void MirrorBorderSidesIfNeeded(ref Border3DSide sides)
		{
			if (!this.RightToLeft)
				return;
			bool left = (sides & Border3DSide.Left) != 0;
			bool right = (sides & Border3DSide.Right) != 0;
			sides &= ~(Border3DSide.Left | Border3DSide.Right);
			if (left)
				sides |= Border3DSide.Right;
			if (right)
				sides |= Border3DSide.Left;
		}

		#endregion Right to left

		#region Set up by the element

		/// <summary>Records the phase being drawn.</summary>
		public void SetDrawPhase(DrawPhase phase)
		{
			this.drawPhase = phase;
		}

		/// <summary>Points the parameters at the element about to be drawn and its invalid part.</summary>
		internal void InitUIElement(UIElement element, Rectangle invalidRect)
		{
			this.element = element;
			this.invalidRect = invalidRect;
		}

		/// <summary>Sets the mirroring offset of the element, and counts a right-to-left switch when it has one.</summary>
		internal void InitializeRightToLeft(int rightToLeftXOffset, bool bumpRightToLeftSwitchesCount)
		{
			this.rightToLeftXOffset = rightToLeftXOffset;
			if (bumpRightToLeftSwitchesCount)
				this.rightToLeftSwitchesCount++;
		}

		#endregion Set up by the element

		#region Pens and brushes

		/// <summary>The pen of kind <paramref name="penType"/> for <paramref name="color"/>; it belongs to the paint.</summary>
		public Pen GetPen(DrawCache.PenType penType, Color color)
		{
			return this.draw.GetPen(penType, color);
		}

		/// <summary>A new solid brush of <paramref name="color"/>; the caller disposes it.</summary>
		public SolidBrush CreateSolidBrush(Color color)
		{
			return new SolidBrush(color);
		}

		/// <summary>A new hatch brush; the caller disposes it.</summary>
		public HatchBrush CreateHatchBrush(HatchStyle hatchStyle, Color foreColor, Color backColor)
		{
			return new HatchBrush(hatchStyle, foreColor, backColor);
		}

		#endregion Pens and brushes

		#region Drawing

		/// <summary>Fills <paramref name="rect"/> (drawing coordinates) with the appearance's back color and gradient.</summary>
		public void DrawBackColor(Rectangle rect)
		{
			ControlUIElementBase controlElement = this.ControlElement;
			DrawUtility.DrawBackColor(controlElement != null ? controlElement.Control : null, this.Graphics, ref this.AppearanceData,
				rect, this.invalidRect, this.IsElementEnabled, this.AlphaBlendMode, false);
		}

		/// <summary>
		/// Fills <paramref name="rect"/> (drawing coordinates) with the given appearance's back color and gradient,
		/// painting only what falls in <paramref name="invalidRect"/>.
		/// </summary>
		public void DrawBackColor(ref AppearanceData appearance, Rectangle rect, Rectangle invalidRect, bool enabled)
		{
			ControlUIElementBase controlElement = this.ControlElement;
			DrawUtility.DrawBackColor(controlElement != null ? controlElement.Control : null, this.Graphics, ref appearance,
				rect, invalidRect, enabled, this.AlphaBlendMode, false);
		}

		/// <summary>Draws the appearance's background image into the element's rectangle.</summary>
		public void DrawImageBackground()
		{
			this.DrawImageBackground(ref this.AppearanceData, this.ElementDrawingRect, this.invalidRect, this.IsElementEnabled);
		}

		/// <summary>Draws the background image of <paramref name="appearance"/> into <paramref name="rect"/>.</summary>
		public void DrawImageBackground(ref AppearanceData appearance, Rectangle rect, Rectangle invalidRect, bool enabled)
		{
			if (this.draw.PreventBackgroundRendering)
				return;
			ControlUIElementBase controlElement = this.ControlElement;
			DrawUtility.DrawImageBackground(this.Graphics, ref appearance, this.AlphaBlendMode, rect, invalidRect, enabled,
				controlElement != null ? controlElement.Control : null);
		}

		/// <summary>Draws borders of <paramref name="borderStyle"/> round the element in the appearance's border colors.</summary>
		/// <summary>Draws the element's borders (its border style on its sides).</summary>
		public void DrawBorders()
		{
			if (this.element != null)
				this.DrawBorders(this.element.BorderStyle, this.element.BorderSides);
		}

		public void DrawBorders(UIElementBorderStyle borderStyle, Border3DSide sides)
		{
			this.DrawBorders(borderStyle, sides, this.ElementDrawingRect);
		}

		/// <summary>Draws borders of <paramref name="borderStyle"/> round <paramref name="rect"/> in the appearance's border colors.</summary>
		public void DrawBorders(UIElementBorderStyle borderStyle, Border3DSide sides, Rectangle rect)
		{
			this.MirrorBorderSidesIfNeeded(ref sides);
			short alphaLevel = DrawUtility.GetAlphaLevel(this.AlphaBlendMode, this.AppearanceData.BorderAlpha, this.AppearanceData.AlphaLevel);
			DrawUtility.DrawBorders(this.Graphics, borderStyle, sides,
				DrawUtility.GetAlphaBlendColor(this.AppearanceData.BorderColor, alphaLevel),
				this.AppearanceData.BorderColor2,
				DrawUtility.GetAlphaBlendColor(this.AppearanceData.BorderColor3DBase, alphaLevel),
				rect, this.invalidRect, false, this.draw, this.IsPrint);
		}

		/// <summary>Draws borders of <paramref name="borderStyle"/> round <paramref name="rect"/> in one color.</summary>
		public void DrawBorders(UIElementBorderStyle borderStyle, Border3DSide sides, Color borderColor, Rectangle rect, Rectangle invalidRect)
		{
			this.MirrorBorderSidesIfNeeded(ref sides);
			DrawUtility.DrawBorders(this.Graphics, borderStyle, sides, borderColor, borderColor, borderColor,
				rect, invalidRect, false, this.draw, this.IsPrint);
		}

		/// <summary>Draws borders of <paramref name="borderStyle"/> round <paramref name="rect"/> in the given border and 3D base colors.</summary>
		public void DrawBorders(UIElementBorderStyle borderStyle, Border3DSide sides, Color borderColor, Color borderColor3DBase, Rectangle rect, Rectangle invalidRect)
		{
			this.MirrorBorderSidesIfNeeded(ref sides);
			DrawUtility.DrawBorders(this.Graphics, borderStyle, sides, borderColor, borderColor, borderColor3DBase,
				rect, invalidRect, false, this.draw, this.IsPrint);
		}

		/// <summary>Draws the borders of a button of the element's size.</summary>
		public void DrawButtonBorders(UIElementButtonStyle buttonStyle, UIElementButtonState buttonState)
		{
			this.DrawButtonBorders(buttonStyle, buttonState, Border3DSide.All, this.element.Rect, this.invalidRect, false);
		}

		/// <summary>Draws the borders of a button round <paramref name="rect"/> (element coordinates).</summary>
		public void DrawButtonBorders(UIElementButtonStyle buttonStyle, UIElementButtonState buttonState, Border3DSide sides,
			Rectangle rect, Rectangle invalidRect, bool isDefault = false)
		{
			this.AdjustForDrawing(ref rect);
			this.MirrorBorderSidesIfNeeded(ref sides);
			DrawUtility.DrawButtonBorders(this.Graphics, buttonStyle, buttonState, sides,
				this.AppearanceData.BorderColor3DBase, this.AppearanceData.BorderColor, rect, invalidRect, false, null,
				isDefault, this.draw, this.IsPrint, this.AppearanceData.BorderColor2);
		}

		/// <summary>Draws the borders of a button shaped by <paramref name="region"/>.</summary>
		public void DrawButtonRegion(ImageRegion region, UIElementButtonStyle buttonStyle, UIElementButtonState buttonState, bool isDefault)
		{
			DrawUtility.DrawButtonBorders(this.Graphics, buttonStyle, buttonState, Border3DSide.All,
				this.AppearanceData.BorderColor3DBase, this.AppearanceData.BorderColor, this.ElementDrawingRect, this.invalidRect,
				false, region, isDefault, this.draw, this.IsPrint, this.AppearanceData.BorderColor2);
		}

		/// <summary>
		/// Draws <paramref name="image"/> into <paramref name="rect"/> (drawing coordinates), stretched or at its own size
		/// centred, with the appearance's image alpha; grayed when the element is disabled and <paramref name="drawDisabled"/>.
		/// </summary>
		public void DrawImage(Image image, Rectangle rect, bool stretch, ImageAttributes imageAttributes, bool drawDisabled)
		{
			if (image == null)
				return;
			Rectangle destRect = rect;
			if (!stretch)
			{
				Size size = image.Size;
				destRect = new Rectangle(rect.X + (rect.Width - size.Width) / 2, rect.Y + (rect.Height - size.Height) / 2, size.Width, size.Height);
			}
			if (drawDisabled && !this.IsElementEnabled)
			{
				using (Image disabled = DrawUtility.CreateDisabledImage(image, this.AppearanceData.GetBackColor(false), imageAttributes))
					this.Graphics.DrawImage(disabled, destRect);
				return;
			}
			short alphaLevel = DrawUtility.GetAlphaLevel(this.AlphaBlendMode, this.AppearanceData.ImageAlpha, this.AppearanceData.AlphaLevel);
			if (alphaLevel <= 0)
				return;
			ImageAttributes attributes = imageAttributes;
			bool ownAttributes = false;
			if (alphaLevel < 255)
			{
				if (attributes == null)
				{
					attributes = new ImageAttributes();
					ownAttributes = true;
				}
				ColorMatrix matrix = new ColorMatrix();
				matrix.Matrix33 = alphaLevel / 255f;
				attributes.SetColorMatrix(matrix);
			}
			try
			{
				if (attributes == null)
					this.Graphics.DrawImage(image, destRect);
				else
					this.Graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
			}
			finally
			{
				if (ownAttributes)
					attributes.Dispose();
			}
		}

		/// <summary>
		/// Draws the <paramref name="srcRect"/> part of <paramref name="image"/> (pixels) into
		/// <paramref name="destRect"/> (drawing coordinates) with the image attributes (colour remaps), if any.
		/// </summary>
		public void DrawImage(Image image, Rectangle destRect, Rectangle srcRect, ImageAttributes imageAttributes)
		{
			if (image == null)
				return;
			if (imageAttributes == null)
				this.Graphics.DrawImage(image, destRect, srcRect, GraphicsUnit.Pixel);
			else
				this.Graphics.DrawImage(image, destRect, srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel, imageAttributes);
		}

		/// <summary>
		/// Draws <paramref name="image"/> at its size times <paramref name="zoomFactor"/>, centred in <paramref name="rect"/>.
		/// </summary>
		public void DrawZoomedImage(Image image, Rectangle rect, ImageAttributes imageAttributes, float zoomFactor)
		{
			if (image == null)
				return;
			Size size = new Size((int)Math.Round(image.Width * zoomFactor), (int)Math.Round(image.Height * zoomFactor));
			Rectangle destRect = new Rectangle(rect.X + (rect.Width - size.Width) / 2, rect.Y + (rect.Height - size.Height) / 2, size.Width, size.Height);
			this.DrawImage(image, destRect, true, imageAttributes);
		}

		/// <summary>As the overload, drawn grayed when the element is disabled.</summary>
		public void DrawImage(Image image, Rectangle rect, bool stretch, ImageAttributes imageAttributes)
		{
			this.DrawImage(image, rect, stretch, imageAttributes, true);
		}

		/// <summary>Draws <paramref name="text"/> into <paramref name="rect"/> (element coordinates) with the appearance's font, color and alignment.</summary>
		public void DrawString(Rectangle rect, string text, bool multiLine, bool wrapText)
		{
			if (string.IsNullOrEmpty(text))
				return;
			this.MirrorRectIfNeeded(ref rect, true);
			using (StringFormat format = new StringFormat())
			{
				if (!multiLine || !wrapText)
					format.FormatFlags |= StringFormatFlags.NoWrap;
				if (this.RightToLeft)
					format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
				format.Alignment = this.AppearanceData.TextHAlign == HAlign.Center ? StringAlignment.Center
					: this.AppearanceData.TextHAlign == HAlign.Right ? StringAlignment.Far : StringAlignment.Near;
				format.LineAlignment = this.AppearanceData.TextVAlign == VAlign.Middle ? StringAlignment.Center
					: this.AppearanceData.TextVAlign == VAlign.Bottom ? StringAlignment.Far : StringAlignment.Near;
				format.Trimming = StringTrimming.EllipsisCharacter;
				using (Font font = this.Font)
				using (SolidBrush brush = new SolidBrush(this.AppearanceData.GetForeColor(this.IsElementEnabled)))
					this.Graphics.DrawString(text, font, brush, rect, format);
			}
		}

		/// <summary>Draws the focus rectangle round the element.</summary>
		public void DrawFocusRectangle()
		{
			this.DrawFocusRectangle(this.element.RectInsideBorders);
		}

		/// <summary>Draws the focus rectangle round <paramref name="rect"/> (element coordinates).</summary>
		public void DrawFocusRectangle(Rectangle rect)
		{
			this.AdjustForDrawing(ref rect);
			if (rect.Width <= 0 || rect.Height <= 0)
				return;
			Color backColor = this.AppearanceData.GetBackColor(this.IsElementEnabled);
			ControlPaint.DrawFocusRectangle(this.Graphics, rect, this.AppearanceData.GetForeColor(this.IsElementEnabled),
				backColor.IsEmpty ? SystemColors.Control : backColor);
		}

		/// <summary>
		/// Draws the arrow of a scroll button into <paramref name="rect"/> (drawing coordinates). The arrow is sized
		/// from <paramref name="baseSize"/>, or from the system's scroll arrow size when <paramref name="baseArrowSizeOnSystemSize"/>.
		/// </summary>
		public void DrawArrowIndicator(ScrollButton direction, Rectangle rect, Size baseSize, UIElementButtonState buttonState,
			UIElementButtonStyle buttonStyle, UIElementButtonType buttonType, bool baseArrowSizeOnSystemSize, bool allowDisabled)
		{
			this.DrawArrowIndicator(direction, rect, baseSize, buttonState, buttonStyle, buttonType, baseArrowSizeOnSystemSize, allowDisabled, false);
		}

		/// <summary>
		/// Draws the arrow of a scroll button into <paramref name="rect"/> (drawing coordinates), shifted by
		/// <paramref name="offset"/> (a pressed button's image offset).
		/// </summary>
		public void DrawArrowIndicator(ScrollButton direction, Rectangle rect, Size baseSize, Size offset,
			bool baseArrowSizeOnSystemSize, bool allowDisabled, bool outline)
		{
			if (baseArrowSizeOnSystemSize)
				baseSize = SystemInformation.VerticalScrollBarArrowHeight > 0
					? new Size(SystemInformation.VerticalScrollBarWidth, SystemInformation.VerticalScrollBarArrowHeight)
					: baseSize;
			rect.Offset(offset.Width, offset.Height);
			bool enabled = !allowDisabled || this.IsElementEnabled;
			Color color = enabled ? this.AppearanceData.GetForeColor(true) : SystemColors.GrayText;
			if (color.IsEmpty)
				color = SystemColors.ControlText;
			this.DrawArrow(direction, rect, baseSize, color, outline);
		}

		/// <summary>Draws the arrow of a push button's drop down part, sized from <paramref name="rect"/>.</summary>
		public void DrawArrowIndicator(ScrollButton direction, Rectangle rect, UIElementButtonState buttonState)
		{
			this.DrawArrowIndicator(direction, rect, rect.Size, buttonState, UIElementButtonStyle.Button, UIElementButtonType.PushButton, false, true);
		}

		/// <summary>As the overload; <paramref name="outline"/> draws the arrow as an outline instead of filled.</summary>
		public void DrawArrowIndicator(ScrollButton direction, Rectangle rect, Size baseSize, UIElementButtonState buttonState,
			UIElementButtonStyle buttonStyle, UIElementButtonType buttonType, bool baseArrowSizeOnSystemSize, bool allowDisabled, bool outline)
		{
			if (baseArrowSizeOnSystemSize)
				baseSize = SystemInformation.VerticalScrollBarArrowHeight > 0
					? new Size(SystemInformation.VerticalScrollBarWidth, SystemInformation.VerticalScrollBarArrowHeight)
					: baseSize;
			Size offset = DrawCache.GetButtonImageOffset(buttonState, buttonStyle, buttonType);
			rect.Offset(offset.Width, offset.Height);
			bool enabled = !allowDisabled || this.IsElementEnabled;
			Color color = enabled ? this.AppearanceData.GetForeColor(true) : SystemColors.GrayText;
			if (color.IsEmpty)
				color = SystemColors.ControlText;
			this.DrawArrow(direction, rect, baseSize, color, outline);
		}

		/// <summary>Draws the thin chevron arrow of the Windows 8 scroll buttons into <paramref name="rect"/>.</summary>
		public void DrawWindows8ArrowIndicator(ScrollButton direction, Rectangle rect, Size baseSize, bool pressed, bool allowDisabled)
		{
			if (baseSize.IsEmpty)
				baseSize = rect.Size;
			bool enabled = !allowDisabled || this.IsElementEnabled;
			Color color = !enabled ? SystemColors.GrayText : pressed ? SystemColors.HighlightText : this.AppearanceData.GetForeColor(true);
			if (color.IsEmpty)
				color = SystemColors.ControlText;
			this.DrawArrow(direction, rect, baseSize, color, true);
		}

		/// <summary>Draws the arrow of a scroll button in the operating system's theme, falling back to a plain arrow.</summary>
		public void DrawXPStyleArrowIndicator(ScrollButton direction, UIElementButtonState buttonState, Rectangle rect)
		{
			this.DrawArrowIndicator(direction, rect, rect.Size, buttonState, UIElementButtonStyle.Flat, UIElementButtonType.PushButton, false, true);
		}

		private void DrawArrow(ScrollButton direction, Rectangle rect, Size baseSize, Color color, bool outline)
		{
			int size = Math.Max(2, Math.Min(Math.Min(baseSize.Width, baseSize.Height), Math.Min(rect.Width, rect.Height)) / 3);
			Point c = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
			Point[] points;
			switch (direction)
			{
				case ScrollButton.Up:
					points = new Point[] { new Point(c.X - size, c.Y + size / 2), new Point(c.X + size, c.Y + size / 2), new Point(c.X, c.Y - size / 2 - 1) };
					break;
				case ScrollButton.Left:
					points = new Point[] { new Point(c.X + size / 2, c.Y - size), new Point(c.X + size / 2, c.Y + size), new Point(c.X - size / 2 - 1, c.Y) };
					break;
				case ScrollButton.Right:
					points = new Point[] { new Point(c.X - size / 2, c.Y - size), new Point(c.X - size / 2, c.Y + size), new Point(c.X + size / 2 + 1, c.Y) };
					break;
				default:
					points = new Point[] { new Point(c.X - size, c.Y - size / 2), new Point(c.X + size, c.Y - size / 2), new Point(c.X, c.Y + size / 2 + 1) };
					break;
			}
			if (outline)
				this.Graphics.DrawLines(this.GetPen(DrawCache.PenType.Solid, color), new Point[] { points[0], points[2], points[1] });
			else
				this.Graphics.FillPolygon(this.draw.GetBackBrush(color), points);
		}

		/// <summary>Draws a check box of the state of <paramref name="source"/> into <paramref name="rect"/>.</summary>
		public void DrawCheckBox(Rectangle rect, IButtonDrawStateSource source)
		{
			this.AdjustForDrawing(ref rect);
			ButtonState state = source.ButtonDrawState;
			if (source.CheckState == CheckState.Checked)
				state |= ButtonState.Checked;
			if (!this.IsElementEnabled)
				state |= ButtonState.Inactive;
			ControlPaint.DrawCheckBox(this.Graphics, rect, state);
		}

		/// <summary>Draws a check box in the indeterminate state into <paramref name="rect"/>.</summary>
		public void DrawMixedCheckBox(Rectangle rect, IButtonDrawStateSource source)
		{
			this.AdjustForDrawing(ref rect);
			ButtonState state = source.ButtonDrawState | ButtonState.Checked;
			if (!this.IsElementEnabled)
				state |= ButtonState.Inactive;
			ControlPaint.DrawMixedCheckBox(this.Graphics, rect, state);
		}

		/// <summary>Draws a radio button of the state of <paramref name="source"/> into <paramref name="rect"/>.</summary>
		public void DrawRadioButton(Rectangle rect, IButtonDrawStateSource source)
		{
			this.AdjustForDrawing(ref rect);
			ButtonState state = source.ButtonDrawState;
			if (source.CheckState == CheckState.Checked)
				state |= ButtonState.Checked;
			if (!this.IsElementEnabled)
				state |= ButtonState.Inactive;
			ControlPaint.DrawRadioButton(this.Graphics, rect, state);
		}

		#endregion Drawing
	
		#region Glyphs

		/// <summary>
		/// The pictures <see cref="DrawControlPaintGlyph"/> draws.
		/// </summary>
		public enum ControlPaintGlyph
		{
			CheckBox,
			CheckedCheckBox,
			MixedCheckBox,
			RadioButton
		}

		private static readonly GlyphInfoBase standardCheckBoxGlyphInfo = new StandardGlyphInfo(GlyphType.CheckBox);
		private static readonly GlyphInfoBase standardRadioButtonGlyphInfo = new StandardGlyphInfo(GlyphType.RadioButton);
		private static readonly GlyphInfoBase office2007CheckBoxGlyphInfo = new StandardGlyphInfo(GlyphType.CheckBox);
		private static readonly GlyphInfoBase office2007RadioButtonGlyphInfo = new StandardGlyphInfo(GlyphType.RadioButton);
		private static readonly GlyphInfoBase scenicRibbonCheckBoxGlyphInfo = new StandardGlyphInfo(GlyphType.CheckBox);
		private static readonly GlyphInfoBase scenicRibbonRadioButtonGlyphInfo = new StandardGlyphInfo(GlyphType.RadioButton);
		private static readonly GlyphInfoBase office2010CheckBoxGlyphInfo = new StandardGlyphInfo(GlyphType.CheckBox);
		private static readonly GlyphInfoBase office2010RadioButtonGlyphInfo = new StandardGlyphInfo(GlyphType.RadioButton);
		private static readonly GlyphInfoBase office2013CheckBoxGlyphInfo = new StandardGlyphInfo(GlyphType.CheckBox);
		private static readonly GlyphInfoBase office2013RadioButtonGlyphInfo = new StandardGlyphInfo(GlyphType.RadioButton);

		// The glyphs of the Office and scenic styles have no pictures of their own: each style's glyph
		// draws the standard check box or radio button.
		public static GlyphInfoBase StandardCheckBoxGlyphInfo { get { return standardCheckBoxGlyphInfo; } }
		public static GlyphInfoBase StandardRadioButtonGlyphInfo { get { return standardRadioButtonGlyphInfo; } }
		public static GlyphInfoBase Office2007CheckBoxGlyphInfo { get { return office2007CheckBoxGlyphInfo; } }
		public static GlyphInfoBase Office2007RadioButtonGlyphInfo { get { return office2007RadioButtonGlyphInfo; } }
		public static GlyphInfoBase ScenicRibbonCheckBoxGlyphInfo { get { return scenicRibbonCheckBoxGlyphInfo; } }
		public static GlyphInfoBase ScenicRibbonRadioButtonGlyphInfo { get { return scenicRibbonRadioButtonGlyphInfo; } }
		public static GlyphInfoBase Office2010CheckBoxGlyphInfo { get { return office2010CheckBoxGlyphInfo; } }
		public static GlyphInfoBase Office2010RadioButtonGlyphInfo { get { return office2010RadioButtonGlyphInfo; } }
		public static GlyphInfoBase Office2013CheckBoxGlyphInfo { get { return office2013CheckBoxGlyphInfo; } }
		public static GlyphInfoBase Office2013RadioButtonGlyphInfo { get { return office2013RadioButtonGlyphInfo; } }

		/// <summary>
		/// The glyph an element draws: the check box or radio button glyph of its component role,
		/// else the standard one.
		/// </summary>
		public static GlyphInfoBase GetGlyphInfo(GlyphType glyphType, UIElement element)
		{
			Infragistics.Win.AppStyling.ComponentRole role = element != null ? element.GetComponentRole() : null;

			return GetGlyphInfo(glyphType, role);
		}

		private static GlyphInfoBase GetGlyphInfo(GlyphType glyphType, Infragistics.Win.AppStyling.ComponentRole role)
		{
			bool radio = glyphType != GlyphType.CheckBox;
			GlyphInfoBase glyph = null;

			if (role != null)
				glyph = radio ? role.RadioButtonGlyphInfo : role.CheckBoxGlyphInfo;

			if (glyph == null)
				glyph = radio ? standardRadioButtonGlyphInfo : standardCheckBoxGlyphInfo;

			return glyph;
		}

		/// <summary>The size of the glyph the element draws.</summary>
		public static Size GetGlyphSize(GlyphType glyphType, UIElement element)
		{
			return GetGlyphInfo(glyphType, element).GlyphSize;
		}

		/// <summary>The size of the glyph an editor draws for the owner.</summary>
		public static Size GetGlyphSize(GlyphType glyphType, EmbeddableEditorOwnerBase owner, object ownerContext, UIElement element)
		{
			Infragistics.Win.AppStyling.ComponentRole role = owner != null ? owner.GetComponentRole(ownerContext) : null;

			if (role == null && element != null)
				role = element.GetComponentRole();

			return GetGlyphInfo(glyphType, role).GlyphSize;
		}

		/// <summary>
		/// Draws a check box, checked or mixed check box or radio button picture in the rectangle (flat
		/// in flat mode, disabled, pushed and checked as the button state says).
		/// </summary>
		public static void DrawControlPaintGlyph(Graphics graphics, ControlPaintGlyph glyph, Rectangle rect, ButtonState buttonState, short alphaLevel, AlphaBlendMode alphaBlendMode, Rectangle invalidRect, ColorRenderMode colorRenderMode, bool flatMode)
		{
			if (rect.Width <= 0 || rect.Height <= 0)
				return;

			if (flatMode)
				buttonState |= ButtonState.Flat;

			switch (glyph)
			{
				case ControlPaintGlyph.CheckedCheckBox:
					ControlPaint.DrawCheckBox(graphics, rect, buttonState | ButtonState.Checked);
					break;
				case ControlPaintGlyph.MixedCheckBox:
					ControlPaint.DrawMixedCheckBox(graphics, rect, buttonState | ButtonState.Checked);
					break;
				case ControlPaintGlyph.RadioButton:
					ControlPaint.DrawRadioButton(graphics, rect, buttonState);
					break;
				default:
					ControlPaint.DrawCheckBox(graphics, rect, buttonState);
					break;
			}
		}

		#endregion // Glyphs

		#region Right to left mirroring

		/// <summary>
		/// Mirrors the point horizontally inside the bounds (for right to left drawing).
		/// </summary>
		public static void MirrorPoint(Rectangle bounds, ref Point point)
		{
			point.X = bounds.Left + bounds.Right - point.X;
		}

		/// <summary>
		/// Mirrors the rectangle horizontally inside the bounds; <paramref name="includeRightEdge"/>
		/// keeps the right edge pixel inside (mirrors around Right - 1).
		/// </summary>
		public static void MirrorRect(Rectangle bounds, ref Rectangle rect, bool includeRightEdge)
		{
			int right = includeRightEdge ? bounds.Right - 1 : bounds.Right;

			rect.X = bounds.Left + right - rect.Right;
		}

		/// <summary>
		/// The transform that mirrors drawing horizontally inside the rectangle, moved by the
		/// adjustment.
		/// </summary>
		public static Matrix GetRightToLeftMirrorMatrix(float adjustment, Rectangle rect)
		{
			return new Matrix(-1f, 0f, 0f, 1f, rect.Left + rect.Right + adjustment, 0f);
		}

		#endregion // Right to left mirroring
}
}
