using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Infragistics.Shared;

using Infragistics.Win;
using Infragistics.Win.Misc;
using System.Drawing.Drawing2D;


namespace Infragistics.Win.Misc
{

	/// <summary>
	/// UIElement which represents the header of a group box
	/// </summary>
	public class GroupBoxHeaderUIElement : UIElement
	{
		/// <summary>
		/// Created on first use of CaptionElem and reused on every layout pass;
		/// PositionChildElements clears ChildElements and re-adds it each time.
		/// </summary>
		private ImageAndTextUIElementEx imageAndTextUIElementEx;
		private GroupBoxExpansionIndicatorUIElement expansionIndicatorUIElement;
		/// <summary>
		/// Set on a left-button press over the header and cleared on every mouse up, so a toggle
		/// needs both press and release on this element.
		/// </summary>
		private bool receivedMouseDown;
		private bool isDesignMode;
		/// <summary>
		/// Lets IsDesignMode read the group box only once; until a group box is present the cached
		/// false is returned.
		/// </summary>
		private bool hasCheckedForDesignMode;

		/// <summary>
		/// Creates a new instance of GroupBoxHeaderUIElement class
		/// </summary>
		/// <param name="parent"></param>
		public GroupBoxHeaderUIElement(UIElement parent)
			: base(parent)
		{
		}

		/// <summary>
		/// Override of the abstract BorderStyle property
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraGroupBox groupBox = this.GroupBox;
				if (groupBox == null)
					return UIElementBorderStyle.None;
				return groupBox.HeaderBorderStyleResolved;
			}
			// Ignored on purpose: the border style always comes from the group box's
			// HeaderBorderStyleResolved.
			set
			{
				
			}
		}

		/// <summary>
		/// Returns the GroupBox control
		/// </summary>
		public UltraGroupBox GroupBox
		{
			get
			{
				// Assumes the parent is an UltraGroupBoxUIElement; any other parent makes the cast
				// yield null and this line throw instead of returning null.
				return (Parent as UltraGroupBoxUIElement).GroupBox;
			}
		}

		/// <summary>
		/// Gets the region of the object. 
		/// Used to override to add clipping of the caption element.
		/// </summary>
		public override Region Region
		{
			get
			{
				// If we don't draw as a rounded border, or the header isn't inside, or
				// the header doesn't span the entire control there dont' need to
				// exclude the corners
				// 
				UltraGroupBox groupBox = this.GroupBox;
				// Corners are cut only for a rounded border with the header inside it and spanning
				// the whole content area; otherwise the plain rectangle region is used.
				if (groupBox == null ||
					!groupBox.HeaderSpansEntireContentArea ||
					!groupBox.HeaderIsInsideBorder ||
					groupBox.BorderStyleResolved != GroupBoxBorderStyle.Rounded)
				{
					return base.Region;
				}

				bool excludeTopLeft = false;
				bool excludeTopRight = false;
				bool excludeBottomLeft = false;
				bool excludeBottomRight = false;

				// The two corners cut are the ones on the outer edge of the header: top for a top
				// header, right for a right header, and so on, with the left pair as the fallback.
				if (groupBox.HeaderIsOnTop)
				{
					excludeTopLeft = true;
					excludeTopRight = true;
				}
				else if (groupBox.HeaderIsOnRight)
				{
					excludeTopRight = true;
					excludeBottomRight = true;
				}
				else if (groupBox.HeaderIsOnBottom)
				{
					excludeBottomRight = true;
					excludeBottomLeft = true;
				}
				else
				{
					excludeBottomLeft = true;
					excludeTopLeft = true;
				}

				// Use a graphics path to build a region which is the set of corner
				// regions to exclude.
				// 
				using (GraphicsPath regionExclusionPath = new GraphicsPath())
				{
					Point cornerPoint;
					if (excludeTopLeft)
					{
						// A triangle with a 2 pixel leg at the top-left; for a Rect at (10,20) it
						// is (12,20), (10,20), (10,22).
						cornerPoint = new Point(this.Rect.X + 2, this.Rect.Y);
						Point hPoint = cornerPoint;
						hPoint.Offset(-2, 0);
						Point vPoint = hPoint;
						vPoint.Offset(0, 2);
						regionExclusionPath.AddPolygon(new Point[] { cornerPoint, hPoint, vPoint });
					}

					if (excludeTopRight)
					{
						cornerPoint = new Point(this.Rect.Right - 2, this.Rect.Y);
						Point hPoint = cornerPoint;
						hPoint.Offset(2, 0);
						Point vPoint = hPoint;
						vPoint.Offset(0, 2);
						regionExclusionPath.AddPolygon(new Point[] { cornerPoint, hPoint, vPoint });
					}

					if (excludeBottomLeft)
					{
						// Bottom corners use 3 pixel legs against Rect.Bottom, one past the last
						// drawn row, where the top corners use 2.
						cornerPoint = new Point(this.Rect.X + 3, this.Rect.Bottom);
						Point hPoint = cornerPoint;
						hPoint.Offset(-3, 0);
						Point vPoint = hPoint;
						vPoint.Offset(0, -3);
						regionExclusionPath.AddPolygon(new Point[] { cornerPoint, hPoint, vPoint });
					}

					if (excludeBottomRight)
					{
						cornerPoint = new Point(this.Rect.Right - 3, this.Rect.Bottom);
						Point hPoint = cornerPoint;
						hPoint.Offset(3, 0);
						Point vPoint = hPoint;
						vPoint.Offset(0, -3);
						regionExclusionPath.AddPolygon(new Point[] { cornerPoint, hPoint, vPoint });
					}

					// The region is built from base.Region and returned without disposing it, so
					// ownership passes to the caller; only the path is disposed here.
					Region clipToDrawRegion = base.Region;
					clipToDrawRegion.Exclude(regionExclusionPath);

					return clipToDrawRegion;
				}
			}
		}


		/// <summary>
		/// The UIRole used when drawing the element
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraGroupBox groupBox = this.GroupBox;
				return StyleUtils.GetRole(groupBox, StyleUtils.GetSpecificRole(groupBox, StyleUtils.Role.UltraGroupBoxHeader));
			}
		}

		/// <summary>
		/// Draws the background of the element using the specified appearance. 
		/// Inheritors should override this if they wish to have a custom 
		/// backcolor.
		/// </summary>
		/// <param name="drawParams">The UIElementDrawParams for the drawing operation</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			if (this.GroupBox != null && 
				this.GroupBox.ViewStyleResolved == GroupBoxViewStyle.VisualStudio2005)
			{
				// Gradient shaping for the VS2005 look: almost no color change over the first
				// half, then most of the ramp between 50% and 95%.
				Blend blend = new Blend();
				blend.Factors = new float[] { 0f, 0.1f, 0.35f, 1f, 1f };
				blend.Positions = new float[] { 0f, 0.5f, 0.6f, 0.95f, 1f };
				drawParams.DrawBackColor(ref drawParams.AppearanceData,
										 this.RectInsideBorders,
										 drawParams.InvalidRect,
										 this.Enabled,
										 blend);
			}
			else
				base.DrawBackColor(ref drawParams);
		}

		/// <summary>
		/// Draws the borders
		/// </summary>
		/// <param name="drawParams">The UIElementDrawParams for the drawing operation</param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			UltraGroupBox groupBox = this.GroupBox;
			GroupBoxViewStyle vs = (groupBox != null) ? groupBox.ViewStyleResolved : GroupBoxViewStyle.Default;
			// Only the Office2003 and VisualStudio2005 view styles get the flat light/dark lines;
			// every other style keeps the base border drawing.
			bool supportsSolidBorder = (vs == GroupBoxViewStyle.Office2003) || (vs == GroupBoxViewStyle.VisualStudio2005);

			if (supportsSolidBorder)
			{
				this.DrawSolidBorders(ref drawParams);
			}
			else
				base.DrawBorders(ref drawParams);
		}

		/// <summary>
		/// Override of the parent version of this method to supply it with an
		/// appearance.  Invoked from InitAppearance.
		/// </summary>
		/// <param name="appearance">The appearance to reset</param>
		/// <param name="requestedProps">The props that should be reset</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Throws if GroupBox is null, unlike the other members that check for it.
			this.GroupBox.ResolveHeaderAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Called when the left or right mouse button is pressed.
		/// </summary>
		/// <param name="adjustableArea">True if the mouse pointer was in an area where the element can be resized.</param>
		/// <param name="captureMouseForElement">Used to specify an element to give capture to. To give capture to this element, set its value to the element.</param>
		/// <param name="e">Event arguments</param>
		/// <returns>Return true to cancel further processing of the left or right mouse button event.</returns>
		protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Explicitly taking capture from the base GroupBoxUIElement.
				captureMouseForElement = this;
				this.ReceivedMouseDown = true;

				UltraGroupBox groupBox = this.GroupBox;
				if (groupBox != null)
				{
					groupBox.Focus();
				}
			}

			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}

		/// <summary>
		/// Called when the mouse moves over an element. Gets called when IsMouseOverElement is set to true.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			UltraExpandableGroupBox expandableGroupBox = this.GroupBox as UltraExpandableGroupBox;
			if (expandableGroupBox != null && expandableGroupBox.UseHotTrackingResolved)
			{
				// Hot tracking changes how children draw, so they are redrawn on enter and leave;
				// with hot tracking off nothing is repainted.
				base.DirtyChildElements(true);
			}
		}


		/// <summary>
		/// Called when the mouse moves off an element. Gets called when IsMouseOverElement is set to false.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			UltraExpandableGroupBox expandableGroupBox = this.GroupBox as UltraExpandableGroupBox;
			if (expandableGroupBox != null && expandableGroupBox.UseHotTrackingResolved)
			{
				base.DirtyChildElements(true);
			}
		}

		/// <summary>
		/// Called when a mouse button is released
		/// </summary>
		/// <param name="e">Event arguments</param>
		/// <returns>True to cancel further processing of the event.</returns>
		protected internal override bool OnMouseUp(MouseEventArgs e)
		{
			UltraExpandableGroupBox expandableGroupBox = this.GroupBox as UltraExpandableGroupBox;
			if (expandableGroupBox != null)
			{
				Point mousePosInGroupBoxSpace = new Point(e.X, e.Y);
				// A toggle needs all four: the ToggleExpansion action, a prior left press here, a
				// release inside Rect, and the left button. The release point is compared to Rect
				// in the same coordinates as e.
				bool receivedMouseUpOnHeader = (expandableGroupBox.HeaderClickActionResolved ==
						GroupBoxHeaderClickAction.ToggleExpansion) && this.ReceivedMouseDown &&
						this.Rect.Contains(mousePosInGroupBoxSpace) && e.Button == MouseButtons.Left;

				// Cleared before the action runs, so a release outside the header also ends the
				// pending click.
				this.ReceivedMouseDown = false;

				if (receivedMouseUpOnHeader)
				{
					this.DoHeaderClickAction();
				}
			}
			return base.OnMouseUp(e);
		}

		/// <summary>
		/// Positions the child elements of this group box caption element. 
		/// </summary>
		protected override void PositionChildElements()
		{
			// Layout is rebuilt from scratch on every pass, so the children are only those added
			// below.
			this.ChildElements.Clear();

			UltraGroupBox groupBox = this.GroupBox;
			if (groupBox == null)
				return;

			// Take a copy.
			// 
			Rectangle workRect = this.RectInsideBorders;

			// Account for the padding around our caption.
			// 
			if (groupBox.HeaderIsVertical)
				workRect.Inflate(0, -(groupBox.InsideHeaderCaptionPadding));
			else
				workRect.Inflate(-(groupBox.InsideHeaderCaptionPadding), 0);

			// The indicator is laid out before the caption because it narrows workRect, leaving
			// the caption only the rest of the space.
			if (groupBox.HasExpansionIndicator)
			{
				this.ConfigureExpansionIndicator(groupBox, ref workRect);
			}

			this.ConfigureCaptionElement(groupBox, ref workRect);

			if (groupBox.HasExpansionIndicator)
			{
				// Centered across the header's thickness using the full inner rect, not the padded
				// workRect.
				Rectangle expandoRect = this.ExpansionElem.Rect;
				if (groupBox.HeaderIsHorizontal)
					DrawUtility.AdjustVAlign(VAlign.Middle, ref expandoRect, this.RectInsideBorders);
				else
					DrawUtility.AdjustHAlign(HAlign.Center, ref expandoRect, this.RectInsideBorders);

				ExpansionElem.Rect = expandoRect;
			}

			Rectangle captionRect = this.CaptionElem.Rect;
			if (groupBox.HeaderIsHorizontal)
				DrawUtility.AdjustVAlign(VAlign.Middle, ref captionRect, this.RectInsideBorders);
			else
				DrawUtility.AdjustHAlign(HAlign.Center, ref captionRect, this.RectInsideBorders);

			this.CaptionElem.Rect = captionRect;
		}

		/// <summary>
		/// Used to indicate whether the element should be clipped to its Rect when painting it.
		/// </summary>
		protected override bool ClipSelf
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Does the click action on the header element.
		/// </summary>
		internal void DoHeaderClickAction()
		{
			UltraExpandableGroupBox expandableGroupBox = this.GroupBox as UltraExpandableGroupBox;
			if (expandableGroupBox != null)
			{
				// Only set the expanded property here if the caption
				// is able to give focus or the control is in design mode.
				if (expandableGroupBox.GiveFocus() || this.IsDesignMode)
				{
					expandableGroupBox.Expanded = !expandableGroupBox.Expanded;
				}
			}
		}

		/// <summary>
		/// The UIElement for the caption
		/// </summary>
		internal ImageAndTextUIElementEx CaptionElem
		{
			get
			{
				if (this.imageAndTextUIElementEx == null)
					this.imageAndTextUIElementEx = new ImageAndTextUIElementEx(this);

				return imageAndTextUIElementEx;
			}
		}

		/// <summary>
		/// The UIElement for the expand/collapse indicator
		/// </summary>
		internal GroupBoxExpansionIndicatorUIElement ExpansionElem
		{
			get
			{
				// Returns null whenever there is no indicator, so callers must check; the cached
				// element is kept for later use.
				if (this.GroupBox == null || !this.GroupBox.HasExpansionIndicator)
					return null;

				if (this.expansionIndicatorUIElement == null)
				{
					this.expansionIndicatorUIElement = new GroupBoxExpansionIndicatorUIElement(this);
				}

				return this.expansionIndicatorUIElement;
			}
		}

		internal bool ReceivedMouseDown
		{
			get
			{
				return this.receivedMouseDown;
			}
			set
			{
				this.receivedMouseDown = value;
			}
		}

		private Size CalculateSizeOfImageAndTextElement(
			Image image, UltraGroupBox groupBox, Rectangle workRect)
		{
			Size imageSize = Size.Empty;

			if (image != null)
				imageSize = image.Size;

			bool isVertical = groupBox.HeaderIsVertical;

			// Size needed for the image and the parent's CaptionSize with no padding or border;
			// ContentAlignment only sets the arrangement used for measuring.
			Size calcSize =
				ImageAndTextUIElement.CalculateImageAndTextSize(
				imageSize, 
				((UltraGroupBoxUIElement)this.Parent).CaptionSize, 
				new Size(0,0),
				new Size(0,0),
				new Size(0,0),
				isVertical,
				UIElementBorderStyle.None,
				Border3DSide.All,
				ContentAlignment.MiddleLeft);

			// Only restrict if not to wrap.
			if (!groupBox.WrapText)
			{
				// Without wrapping, the caption's length along the header is capped to the
				// available space; with wrapping it keeps its measured size.
				if (isVertical)
					calcSize.Height = Math.Min(workRect.Height, calcSize.Height);
				else
					calcSize.Width = Math.Min(workRect.Width, calcSize.Width);
			}

			return calcSize;
		}

		private void ConfigureCaptionElement(UltraGroupBox groupBox, ref Rectangle workRect)
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags rendererProps = AppearancePropFlags.AllRender;

			// The header appearance is resolved here so the image and alignments are known before
			// measuring.
			this.InitAppearance(ref appData, ref rendererProps);

			Image image = appData.Image as Image;

			Size imageSize =
				this.CalculateSizeOfImageAndTextElement(image, groupBox, workRect);

			ImageAndTextUIElementEx captionElem = this.CaptionElem;
			captionElem.Text = groupBox.Text;
			captionElem.Image = image;
			captionElem.Rect = new Rectangle(workRect.Location, imageSize);
			captionElem.Vertical = groupBox.HeaderIsVertical;
			captionElem.MultiLine = groupBox.WrapText;
			captionElem.WrapText = groupBox.WrapText;
			captionElem.HotkeyPrefix = (groupBox.UseMnemonic)
				? System.Drawing.Text.HotkeyPrefix.Show
				: System.Drawing.Text.HotkeyPrefix.None;

			// The appearance's text HAlign is applied only when the group box allows it; otherwise
			// the element keeps its existing setting.
			if ( groupBox.ShouldHonorHeaderTextHAlign( ref appData ) )
				captionElem.TextHAlign = appData.TextHAlign;

			captionElem.TextVAlign = appData.TextVAlign;

			captionElem.ImageHAlign = appData.ImageHAlign;
			captionElem.ImageVAlign = appData.ImageVAlign;

			this.ConfigureTextPlacement(groupBox, ref appData);

			// A horizontal header never rotates its text; a vertical one decides this from the
			// orientation setting.
			if (groupBox.HeaderIsHorizontal)
			{
				this.PositionHorizontalCaptionElement(groupBox, workRect);
				captionElem.RotateText = false;
			}
			else
			{
				this.PositionVerticalCaptionElement(groupBox, workRect);
				this.EnforceVerticalTextOrientation(groupBox);
			}

			this.ChildElements.Add(captionElem);
		}

		private void ConfigureExpansionIndicator(UltraGroupBox groupBox, ref Rectangle workRect)
		{
			UltraExpandableGroupBox expandableGroupBox = groupBox as UltraExpandableGroupBox;
			GroupBoxExpansionIndicatorUIElement expansionElem = this.ExpansionElem;
			int borderOffset = groupBox.ExpansionIndicatorOffsetFromBorder;
			int captionOffset = groupBox.ExpansionIndicatorOffsetFromCaption;

			if (expandableGroupBox != null && expansionElem != null)
			{
				// Configure the expansion indicator element 
				// bounds and put it in our child elements collection
				// 
				if (expandableGroupBox.HeaderIsHorizontal)
				{
					if (expandableGroupBox.ExpansionIndicatorResolved == GroupBoxExpansionIndicator.Near)
					{
						Point expansionLoc = workRect.Location;
						expansionLoc.Offset(borderOffset, 0);
						expansionElem.Rect = new Rectangle(expansionLoc, groupBox.ExpansionIndicatorSize);
						// The caption starts captionOffset past the indicator's last pixel: with
						// X=4, borderOffset=2 and width 13, the indicator covers 6..18 and the
						// caption starts at 18+captionOffset.
						workRect.X = expansionElem.Rect.Right - 1 + captionOffset;
					}
					else
					{
						// The far indicator ends borderOffset before the last pixel: Right=100,
						// width 13, offset 2 puts it at X=84.
						Point farExpLoc = new Point(workRect.Right - 1 - groupBox.ExpansionIndicatorSize.Width - borderOffset, workRect.Y);
						expansionElem.Rect = new Rectangle(farExpLoc, groupBox.ExpansionIndicatorSize);
					}

					// Taken off whichever end holds the indicator, so the caption never overlaps
					// it.
					workRect.Width -= (groupBox.ExpansionIndicatorSize.Width + borderOffset + captionOffset);
				}
				else
				{
					if (expandableGroupBox.ExpansionIndicatorResolved == GroupBoxExpansionIndicator.Near)
					{
						Point expansionLoc = workRect.Location;
						expansionLoc.Offset(0, borderOffset);
						expansionElem.Rect = new Rectangle(expansionLoc, groupBox.ExpansionIndicatorSize);
						// Unlike the horizontal case there is no -1, so the vertical gap is one
						// pixel wider.
						workRect.Y = expansionElem.Rect.Bottom + captionOffset;
					}
					else
					{
						Point farExpLoc = new Point(workRect.Left, workRect.Bottom - 1 - groupBox.ExpansionIndicatorSize.Height - borderOffset);
						expansionElem.Rect = new Rectangle(farExpLoc, groupBox.ExpansionIndicatorSize);
					}

					workRect.Height -= (groupBox.ExpansionIndicatorSize.Height + borderOffset + captionOffset);
				}

				// Image
				// 
				expansionElem.HotTracking = expandableGroupBox.UseHotTrackingResolved;
				expansionElem.ImageElem.Image = expandableGroupBox.ExpansionIndicatorImage;

				if (expandableGroupBox.ExpansionIndicatorImageIsCustom)
				{
					expansionElem.ImageElem.Scaled = true;
				}
				else
				{
					expansionElem.ImageElem.Scaled = false;
					expansionElem.ImageElem.CenterImage = true;

					// The built-in glyph is drawn with white as the background and black as the
					// foreground; white becomes transparent and black becomes the header color.
					ColorMap transparency = new ColorMap();
					transparency.OldColor = Color.White;
					transparency.NewColor = Color.Transparent;

					ColorMap foreColor = new ColorMap();
					foreColor.OldColor = Color.Black;
					if (expandableGroupBox.ExpansionIndicatorUsesEmbeddedChevronBitmap)
					{
						AppearanceData appData = new AppearanceData();
						// Only the one fore color needed for the current enabled state is
						// resolved.
						AppearancePropFlags rendererProps = (expandableGroupBox.Enabled) ? AppearancePropFlags.ForeColor : AppearancePropFlags.ForeColorDisabled;
						expandableGroupBox.ResolveHeaderAppearance(ref appData, ref rendererProps);
						foreColor.NewColor = (expandableGroupBox.Enabled) ? appData.ForeColor : appData.ForeColorDisabled;
					}
					else
					{
						foreColor.NewColor = SystemColors.ControlText;
					}

					// Set both colormaps at the same time since the ImageAttributes.SetRemapTable
					// simply replaces the colormaps with new ones.
					// 
					expansionElem.ImageElem.ColorMaps = new ColorMap[] { transparency, foreColor };
				}

				// Child elements
				// 
				this.ChildElements.Add(expansionElem);
			}
		}

		private void ConfigureTextPlacement(UltraGroupBox groupBox, ref AppearanceData appData)
		{
			// Configure the caption text placement. Note that even if we rotate
			// the text, the text placement doesn't change. Just VAlign/HAlign.
			// 
			if (groupBox.HeaderIsVertical)
			{
				// Any image VAlign other than Bottom puts the text below the image; Bottom puts it
				// above, so the image sits at the requested end.
				if (appData.ImageVAlign != VAlign.Bottom)
				{
					this.CaptionElem.TextPlacement = TextPlacement.BelowImage;
				}
				else
				{
					this.CaptionElem.TextPlacement = TextPlacement.AboveImage;
				}
			}
			else
			{
				if (appData.ImageHAlign != HAlign.Right)
				{
					this.CaptionElem.TextPlacement = TextPlacement.RightOfImage;
				}
				else
				{
					this.CaptionElem.TextPlacement = TextPlacement.LeftOfImage;
				}
			}
		}

		private void DrawSolidBorders(ref UIElementDrawParams drawParams)
		{
			UltraGroupBox groupBox = this.GroupBox;
			if (groupBox == null)
				return;
			GroupBoxViewStyle viewStyle = groupBox.ViewStyleResolved;

			bool isOffice2003 = (viewStyle == GroupBoxViewStyle.Office2003);
			bool isVS2005 = (viewStyle == GroupBoxViewStyle.VisualStudio2005);
			// An inner border is drawn only when the header is inside the border and the box is
			// expanded; a collapsed box gets the full outline.
			bool innerBorder = groupBox.HeaderIsInsideBorder && groupBox.IsExpanded;

			if (innerBorder)
			{
				// One dividing line is drawn on the side of the header facing the content.
				Border3DSide border3DSideToDraw = GetBorderSideToDraw(groupBox);

				Pen excludePen = null;
				if (isOffice2003)
					excludePen = GroupBoxUtil.GetOffice2003DarkPen(ref drawParams);
				else if (isVS2005)
					excludePen = GroupBoxUtil.GetVisualStudio2005DarkPen(ref drawParams);
				else
					return;

				// Falls back to the system frame pen if no themed pen is returned.
				if (excludePen == null)
					excludePen = SystemPens.WindowFrame;

				this.DrawSolidLine(ref drawParams, excludePen, border3DSideToDraw);
			}
			else
			{
				// First draw Top and Left Borders
				// 
				Pen penToDrawWith = this.GetPenToDrawBorderSideWith(ref drawParams,
					isOffice2003,
					isVS2005,
					Border3DSide.Top);

				
				this.DrawSolidLine(ref drawParams, penToDrawWith, Border3DSide.Top);
				this.DrawSolidLine(ref drawParams, penToDrawWith, Border3DSide.Left);

				// Get Bottom Pen, default to dark border side
				// 
				penToDrawWith = this.GetPenToDrawBorderSideWith(ref drawParams,
					isOffice2003,
					isVS2005,
					Border3DSide.Right);

				// Now draw Right and Bottom Borders
				// 
				this.DrawSolidLine(ref drawParams, penToDrawWith, Border3DSide.Right);
				this.DrawSolidLine(ref drawParams, penToDrawWith, Border3DSide.Bottom);
			}
		}

		private void DrawSolidLine(ref UIElementDrawParams drawParams, Pen pen, Border3DSide borderSide)
		{
			Point startPoint, endPoint;
			this.GetStartAndEndPointsFromBorder3DSide(out startPoint, out endPoint, borderSide);
			drawParams.Graphics.DrawLine(pen, startPoint, endPoint);
		}

		private void EnforceVerticalTextOrientation(UltraGroupBox groupBox)
		{
			
			GroupBoxVerticalTextOrientation cachedTextOrientation = groupBox.VerticalTextOrientationUnresolved;
			// On the left header, Default counts as BottomToTop; on the right header only an
			// explicit BottomToTop rotates.
			if (groupBox.HeaderIsOnLeft &&
				(cachedTextOrientation == GroupBoxVerticalTextOrientation.Default ||
				 cachedTextOrientation == GroupBoxVerticalTextOrientation.BottomToTop))
			{
				// Text will be going down and needs to be rotated
				// 
				this.CaptionElem.RotateText = true;
			}
			else if (cachedTextOrientation == GroupBoxVerticalTextOrientation.BottomToTop)
			{
				// Text will be going up and needs to be rotated
				// 
				this.CaptionElem.RotateText = true;
			}
			else
			{
				this.CaptionElem.RotateText = false;
			}
		}

		private Border3DSide GetBorderSideToDraw(UltraGroupBox groupBox)
		{
			Border3DSide border3DSideToDraw;

			if (groupBox.HeaderIsOnTop)
			{
				border3DSideToDraw = Border3DSide.Bottom;
			}
			else if (groupBox.HeaderIsOnRight)
			{
				border3DSideToDraw = Border3DSide.Left;
			}
			else if (groupBox.HeaderIsOnBottom)
			{
				border3DSideToDraw = Border3DSide.Top;
			}
			else
			{
                border3DSideToDraw = Border3DSide.Right;
			}
			return border3DSideToDraw;
		}

		private Pen GetPenToDrawBorderSideWith(ref UIElementDrawParams drawParams, 
			bool isOffice2003, 
			bool isVS2005, 
			Border3DSide borderSide)
		{
			bool isTopOrLeft = (borderSide == Border3DSide.Top) || (borderSide == Border3DSide.Left);

			Pen penToDrawWith;
			if (isOffice2003)
			{
				if (isTopOrLeft)
					penToDrawWith = GroupBoxUtil.GetOffice2003LightPen(ref drawParams);
				else
					penToDrawWith = GroupBoxUtil.GetOffice2003DarkPen(ref drawParams);
			}
			else if (isVS2005)
			{
				if (isTopOrLeft)
					penToDrawWith = GroupBoxUtil.GetVisualStudio2005LightPen(ref drawParams);
				else
					penToDrawWith = GroupBoxUtil.GetVisualStudio2005DarkPen(ref drawParams);

			}
			else
				return SystemPens.WindowFrame;
			return penToDrawWith;
		}

		private void GetStartAndEndPointsFromBorder3DSide(out Point ptStart, out Point ptEnd, Border3DSide borderSide)
		{
			Rectangle area = this.Rect;
			switch (borderSide)
			{
				case Border3DSide.Left:
					// Lines stop at Right-1 and Bottom-1 because those are the last pixel columns
					// and rows inside Rect.
					ptStart = new Point(area.Left, (area.Bottom - 1));
					ptEnd = new Point(area.Left, area.Top);
					break;
				case Border3DSide.Top:
					ptStart = new Point(area.Left, area.Top);
					ptEnd = new Point((area.Right - 1), area.Top);
					break;
				case Border3DSide.Right:
					ptStart = new Point((area.Right - 1), area.Top);
					ptEnd = new Point((area.Right - 1), (area.Bottom - 1));
					break;
				case Border3DSide.Bottom:
					ptStart = new Point(area.Left, (area.Bottom - 1));
					ptEnd = new Point((area.Right - 1), (area.Bottom - 1));
					break;
				default:
					// Any other side yields a zero-length line at the origin.
					ptStart = Point.Empty;
					ptEnd = Point.Empty;
					break;
			}
		}

		private void PositionHorizontalCaptionElement(UltraGroupBox groupBox, Rectangle workRect)
		{
			GroupBoxCaptionAlignment captionAlignment = groupBox.CaptionAlignmentResolved;
			HAlign hAlign = HAlign.Default;

			if (captionAlignment == GroupBoxCaptionAlignment.Center)
				hAlign = HAlign.Center;
			else if (captionAlignment == GroupBoxCaptionAlignment.Far)
				hAlign = HAlign.Right;
			else
				hAlign = HAlign.Left;

			Rectangle captionRect = this.CaptionElem.Rect;
			DrawUtility.AdjustHAlign(hAlign, ref captionRect, workRect);

			this.CaptionElem.Rect = captionRect;
		}

		private void PositionVerticalCaptionElement(UltraGroupBox groupBox, Rectangle workRect)
		{
			if (groupBox.HeaderIsOnLeft)
				this.PositionVerticalLeftCaptionElement(groupBox, workRect);
			else
				this.PositionVerticalRightCaptionElement(groupBox, workRect);
		}

		private void PositionVerticalCaptionElementOnBottom(UltraGroupBox groupBox, Rectangle workRect)
		{
			Rectangle captionRect = this.CaptionElem.Rect;
			Rectangle workRectDuplicate = workRect;
			DrawUtility.AdjustVAlign(VAlign.Bottom, ref captionRect, workRectDuplicate);
			this.CaptionElem.Rect = captionRect;
		}

		private void PositionVerticalCaptionElementOnCenter(UltraGroupBox groupBox, Rectangle workRect)
		{
			Rectangle captionRect = this.CaptionElem.Rect;
			DrawUtility.AdjustVAlign(VAlign.Middle, ref captionRect, workRect);
			this.CaptionElem.Rect = captionRect;
		}

		private void PositionVerticalCaptionElementOnTop(UltraGroupBox groupBox, Rectangle workRect)
		{
			Rectangle captionRect = this.CaptionElem.Rect;
			Rectangle workRectDuplicate = workRect;
			DrawUtility.AdjustVAlign(VAlign.Top, ref captionRect, workRectDuplicate);
			this.CaptionElem.Rect = captionRect;
		}

		private void PositionVerticalCaptionElementWhenNearMeansOnBottom(UltraGroupBox groupBox, Rectangle workRect)
		{
			GroupBoxCaptionAlignment captionAlignment = groupBox.CaptionAlignmentResolved;

			if (captionAlignment == GroupBoxCaptionAlignment.Near)
				this.PositionVerticalCaptionElementOnBottom(
					groupBox, workRect);
			else if (captionAlignment == GroupBoxCaptionAlignment.Far)
				this.PositionVerticalCaptionElementOnTop(groupBox, workRect);
			else
				this.PositionVerticalCaptionElementOnCenter(
					groupBox, workRect);
		}

		private void PositionVerticalCaptionElementWhenNearMeansOnTop(UltraGroupBox groupBox, Rectangle workRect)
		{
			GroupBoxCaptionAlignment captionAlignment = groupBox.CaptionAlignmentResolved;

			if (captionAlignment == GroupBoxCaptionAlignment.Near)
				this.PositionVerticalCaptionElementOnTop(
					groupBox, workRect);
			else if (captionAlignment == GroupBoxCaptionAlignment.Far)
				this.PositionVerticalCaptionElementOnBottom(
					groupBox, workRect);
			else
				this.PositionVerticalCaptionElementOnCenter(
					groupBox, workRect);
		}

		private void PositionVerticalLeftCaptionElement(UltraGroupBox groupBox, Rectangle workRect)
		{
			// Only an explicit TopToBottom counts as going down, so Default on the left treats
			// Near as the bottom, matching the rotation rule.
			bool textGoingDown = 
				groupBox.VerticalTextOrientationUnresolved == GroupBoxVerticalTextOrientation.TopToBottom;

			if (textGoingDown)
				this.PositionVerticalCaptionElementWhenNearMeansOnTop(
					groupBox, workRect);
			else
				this.PositionVerticalCaptionElementWhenNearMeansOnBottom(
					groupBox, workRect);
		}

		private void PositionVerticalRightCaptionElement(UltraGroupBox groupBox, Rectangle workRect)
		{
			// On the right only an explicit BottomToTop reverses the ends; Default treats Near as
			// the top.
			bool textGoingUp = 
				groupBox.VerticalTextOrientationUnresolved == GroupBoxVerticalTextOrientation.BottomToTop;

			if (textGoingUp)
				this.PositionVerticalCaptionElementWhenNearMeansOnBottom(
					groupBox, workRect);
			else
				this.PositionVerticalCaptionElementWhenNearMeansOnTop(
					groupBox, workRect);
		}

		private bool IsDesignMode
		{
			get
			{
				UltraGroupBox groupBox = this.GroupBox;
				// A null group box is not cached, so the check is made again once the box is
				// available.
				if (this.hasCheckedForDesignMode || groupBox == null)
					return this.isDesignMode;

				this.isDesignMode = groupBox.IsDesignMode;
				this.hasCheckedForDesignMode = true;

				return this.isDesignMode;
			}
		}
	}
}
