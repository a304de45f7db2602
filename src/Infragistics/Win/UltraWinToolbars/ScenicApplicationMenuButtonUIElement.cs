/*
 * Draws the ribbon's application menu button in the ScenicRibbon, Office2010 and Office2013
 * styles. InitAppearance builds the button's appearance in layers: application style role states
 * before and/or after the ribbon's own appearances, then per-style default colors, then a default
 * image, alignments and fore color, and finally the base class. PositionChildElements and
 * GetImageForFileMenuButton both run that same InitAppearance chain to get the image and
 * alignments, and PositionChildElements lays them out in one reused image-and-text child.
 * DrawBorders and Region choose the same rounded corners for Office2010 and ScenicRibbon, so the
 * drawn outline and the clip shape line up. When the button is hosted in an
 * ApplicationMenuControl, or high contrast is on, the custom shape and border drawing are
 * bypassed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ScenicApplicationMenuButtonUIElement Class

	/// <summary>
	/// UIElement derived class used to display the the ScenicRibbon and Office 2010 style application menu button. 
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// ScenicApplicationMenuButtonUIElement class derives from the ApplicationMenuButtonUIElementBase class and is
	/// used to display the ScenicRibbon and Office 2010 style application menu button.
	/// </para>
	/// </remarks>
	public class ScenicApplicationMenuButtonUIElement : ApplicationMenuButtonUIElementBase
	{
        #region Constants

		/// <summary>
		/// The three sides without the bottom. Office2010 uses it in BorderSides, and DrawBorders
		/// uses it for the inner border in every style.
		/// </summary>
		private const Border3DSide TopLeftRight = Border3DSide.Left | Border3DSide.Top | Border3DSide.Right;

        #endregion //Constants

		#region Constructor

		/// <summary>
		/// Internal, so only this assembly creates the element; the parent is passed straight to
		/// the base element.
		/// </summary>
		internal ScenicApplicationMenuButtonUIElement(UIElement parent) : base(parent)
		{
		}

		#endregion Constructor

			#region BorderStyle

		/// <summary>
		/// Returns the border style of the element (read-only).
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			// The order matters: the ApplicationMenuControl host check wins over high contrast.
			// Only the last case yields Rounded1, which DrawBorders and Region then shape with
			// per-style corners.
			get
			{
				if (this.Control is ApplicationMenuControl)
					return UIElementBorderStyle.None;
					
				if (Utilities.IsHighContrast)
					return UIElementBorderStyle.Solid;

				return UIElementBorderStyle.Rounded1;
			}
		}

		#endregion //BorderStyle

			#region ClipSelf

		/// <summary>
		/// Determines whether the element's drawing should be clipped to its rect (read-only).
		/// </summary>
		/// <returns>True if drawing should be clipped.</returns>
		protected override bool ClipSelf
		{
			get
			{
				// False in exactly the two cases where Region returns null, so clipping happens
				// only when a rounded region is built.
				if ( this.Control is ApplicationMenuControl || Utilities.IsHighContrast)
					return false;

				return true;
			}
		}

		#endregion //ClipSelf

			#region BorderSides

		/// <summary>
		/// Identifies which borders to draw.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				// With no manager the style falls back to Default, which takes the base sides.
				// InitAppearance and Region fall back to ScenicRibbon instead.
				ToolbarStyle styleResolved = this.ToolbarsManager != null ? this.ToolbarsManager.StyleResolved : ToolbarStyle.Default;

				switch ( styleResolved )
				{
					// Office2010 leaves the bottom edge undrawn; every other style keeps the base
					// sides.
					case ToolbarStyle.Office2010:
						return TopLeftRight;
				}

                return base.BorderSides;
			}
		}
		#endregion //BorderSides

			#region DrawBorders

        /// <summary>
		/// Responsible for drawing the borders of the element (if any)
		/// </summary>
		/// <param name="drawParams">Current draw params.</param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			// In these two cases the base draws the border, using the None or Solid style returned
			// by BorderStyle.
			if (this.Control is ApplicationMenuControl ||
				Utilities.IsHighContrast)
			{
				base.DrawBorders(ref drawParams);
				return;
			}

			UltraToolbarsManager tManager = this.ToolbarsManager;
			ToolbarStyle styleResolved = (tManager != null) ? tManager.StyleResolved : ToolbarStyle.Default;

			// Office2010 rounds both top corners and ScenicRibbon only the top right. Office2013,
			// Default and any other style keep square corners. Region uses the same mapping.
			Corners corners = Corners.None;

			switch (styleResolved)
			{
				case ToolbarStyle.Office2010: corners = Corners.Top; break;
				case ToolbarStyle.ScenicRibbon: corners = Corners.TopRight; break;
			}

			UIElementBorderStyle borderStyle = this.BorderStyle;
			Rectangle rect = this.Rect;

			// The outer border color comes from the resolved appearance, which the per-style
			// resolvers in InitAppearance fill when nothing else set it.
			Color borderColor = drawParams.AppearanceData.BorderColor;

			drawParams.DrawBorders(
				borderStyle,
				this.BorderSides,
				corners,
				borderColor, Color.Empty, rect,
				drawParams.InvalidRect);

			// Second border.
			Color borderColor2 = drawParams.AppearanceData.BorderColor2;
			// The second border is drawn only when BorderColor2 is set. The Office2010 and
			// Office2013 resolvers supply a default for it; the Scenic resolver supplies none.
			if (!borderColor2.IsEmpty)
			{
				// Insets left, right and top by one pixel while keeping the height, e.g. rect
				// (0,0,60,24) becomes (1,1,58,24).
				Rectangle innerRect = rect;
				innerRect.X++;
				innerRect.Width -= 2; 
				innerRect.Y++;

				// Fixed to TopLeftRight, even for ScenicRibbon, whose outer sides come from
				// base.BorderSides.
				Border3DSide borderSides = TopLeftRight;

				drawParams.DrawBorders(
				borderStyle,
				borderSides,
				corners,
				borderColor2, Color.Empty, innerRect,
				drawParams.InvalidRect);
			}
		}
		#endregion //DrawBorders

			#region InitAppearance

		/// <summary>
		/// Initializes the passed in appearance object.
		/// </summary>
		/// <param name="appearance">Appearance data object.</param>
		/// <param name="requestedProps">Bit mask specifying the proerties to initialize.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			Ribbon ribbon = this.Ribbon;
			// The resolution order decides whether the application style role is consulted before
			// the ribbon's appearances, after them, or both. The steps below fill only properties
			// that are still requested and unset, so earlier sources take precedence.
			ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this.ToolbarsManager);

			UIRole uiRole = this.UIRole;
			// A missing manager is treated as ScenicRibbon here, which routes it to the Scenic
			// color resolver below.
			ToolbarStyle toolbarStyle = this.ToolbarsManager != null ? this.ToolbarsManager.StyleResolved : ToolbarStyle.ScenicRibbon;

			// Covers both mouse hot tracking and keyboard focus on the application menu item, as
			// computed in DrawAsActive.
			bool drawAsActive = this.DrawAsActive;
			// A missing ribbon counts as a closed menu, as ribbon is also tested for null further
			// down.
			bool menuIsOpen = ribbon != null && ((ribbon.HasApplicationMenu2010 && ribbon.ApplicationMenu2010.IsOpen) ||
							  (ribbon.HasApplicationMenu && ribbon.ApplicationMenu.IsOpen));

			// The role is resolved for HotTracked, then Pressed, then Normal, so state-specific
			// role settings land before the normal ones.
			if (resolutionOrder.UseStyleBefore && uiRole != null)
			{
				if (drawAsActive)
					uiRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTracked);

				if (menuIsOpen)
					uiRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Pressed);

				uiRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
			}

			if (resolutionOrder.UseControlInfo)
			{
				if(ribbon != null)
				{
					// The hot-track appearance is skipped in design mode, so a button hovered at
					// design time keeps its normal look.
					if (this.IsHotTracked && ribbon.HasFileMenuButtonHotTrackAppearance && !this.ToolbarsManager.IsDesignMode)
						ribbon.FileMenuButtonHotTrackAppearance.MergeData(ref appearance, ref requestedProps);

					// The active appearance applies while either the classic or the 2010
					// application menu is open.
					if (this.ApplicationMenu2010.IsOpen || this.ApplicationMenu.IsOpen)
					{
						if (ribbon.HasFileMenuButtonActiveAppearance)
							ribbon.FileMenuButtonActiveAppearance.MergeData(ref appearance, ref requestedProps);
					}

					if (ribbon.HasFileMenuButtonAppearance)
						ribbon.FileMenuButtonAppearance.MergeData(ref appearance, ref requestedProps);
				}

                // An explicit ribbon button image overrides any image from later defaults. The XOR
                // only clears the bit because the condition just confirmed it is set.
                if (0 != (requestedProps & AppearancePropFlags.Image) &&
                    ribbon != null && null != ribbon.ApplicationMenuButtonImage)
                {
                    appearance.Image = ribbon.ApplicationMenuButtonImage;
                    requestedProps ^= AppearancePropFlags.Image;
                }
			}

			if (resolutionOrder.UseStyleAfter && uiRole != null)
			{
				if (drawAsActive)
					uiRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTracked);

				if (menuIsOpen)
					uiRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Pressed);
					
				uiRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
			}

			// Only Office2010 and Office2013 have their own tables. Every other style, including a
			// missing manager treated as ScenicRibbon, gets the Scenic colors.
			if (toolbarStyle == ToolbarStyle.Office2010)
				this.ResolveFileMenuButtonDefaultColorsForOffice2010Ribbon(ref appearance, ref requestedProps);
			else if (toolbarStyle == ToolbarStyle.Office2013)
				this.ResolveFileMenuButtonDefaultColorsForOffice2013Ribbon(ref appearance, ref requestedProps);
			else
			this.ResolveApplicationMenuButtonColorsForScenicRibbon(ref appearance, ref requestedProps);

			if (ribbon != null)
			{
				//Set default image
				if ((requestedProps & AppearancePropFlags.Image) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.Image))
				{
					// Used only when no earlier source supplied an image; the two false arguments
					// are passed as they stand.
					appearance.Image = ribbon.ToolbarsManager.GetApplicationMenuButtonImage(false, false);
					requestedProps &= ~AppearancePropFlags.Image;
				}
			}

			if ((requestedProps & AppearancePropFlags.ImageHAlign) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign))
			{
				// Left is the default. With an empty or null resolved caption, the image is
				// centered in Office2010, Office2013 and ScenicRibbon. For example, caption ""
				// gives Center and caption "File" keeps Left.
				appearance.ImageHAlign = HAlign.Left;
				if (ribbon != null)
				{				
					switch (ribbon.ToolbarsManager.StyleResolved)
					{
						case ToolbarStyle.Office2013:
						case ToolbarStyle.Office2010:
							if (string.IsNullOrEmpty(ribbon.FileMenuButtonCaptionResolved))
								appearance.ImageHAlign = HAlign.Center;
							break;
						case ToolbarStyle.ScenicRibbon:
							if (string.IsNullOrEmpty(ribbon.FileMenuButtonCaptionResolved))
								appearance.ImageHAlign = HAlign.Center;
							break;
					}
				}
				// The bit is cleared even when no ribbon exists, so the base never overrides this
				// Left default.
				requestedProps &= ~AppearancePropFlags.ImageHAlign;
			}

			if ((requestedProps & AppearancePropFlags.ImageVAlign) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign))
			{
				// Centers the image vertically unless something earlier set its vertical
				// alignment.
				appearance.ImageVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.ImageVAlign;
			}

			if ((requestedProps & AppearancePropFlags.ForeColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
			{
				// White text is the fallback when no style or ribbon appearance set a fore color.
				appearance.ForeColor = Color.White;
				requestedProps &= ~AppearancePropFlags.ForeColor;			
			}

			if ((requestedProps & AppearancePropFlags.TextHAlign) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
			{
				// This depends on the image resolved earlier in this method: text goes left beside
				// an image, or is centered when it stands alone.
				if (null != appearance.Image)
					appearance.TextHAlign = HAlign.Left;
				else
					appearance.TextHAlign = HAlign.Center;

				requestedProps &= ~AppearancePropFlags.TextHAlign;		
			}

			if ((requestedProps & AppearancePropFlags.TextVAlign) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
			{
				// Centers the text vertically unless something earlier set its vertical alignment.
				appearance.TextVAlign = VAlign.Middle;

				requestedProps &= ~AppearancePropFlags.TextVAlign;		
			}

			// The base receives only the properties that are still requested after all of the
			// defaults above.
			base.InitAppearance(ref appearance, ref requestedProps);
		}

			#endregion //InitAppearance

            #region OnAfterDraw

        /// <summary>
        /// Called after the element has been drawn.
        /// </summary>
        /// <param name="drawParams">The parameters used to draw the element.</param>
        protected override void OnAfterDraw(ref UIElementDrawParams drawParams)
        {
            // The selection rectangle is drawn only for a selected element, and always before the
            // base's after-draw step.
            if (this.IsSelected)
            {
                // restrict the area to draw to just the part inside the border
                Rectangle rect = Rectangle.Inflate(this.RectInsideBorders, -1, -1);

                // Inset one pixel on each side inside the borders, e.g. RectInsideBorders
                // (1,1,58,22) gives (2,2,56,20).
                this.ToolbarsManager.DrawToolSelectionRect(rect, ref drawParams);
            }

            base.OnAfterDraw(ref drawParams);
        }

            #endregion //OnAfterDraw

            #region PositionChildElements

        /// <summary>
        /// Called when child elements should be created
        /// and/or positioned.
        /// </summary>
        protected override void PositionChildElements()
		{
			// The old children are kept and the collection is reset so an existing
			// ImageAndTextUIElementEx can be extracted and reused. No other old child is added
			// back.
			UIElementsCollection oldChildElements = this.ChildElements;

			this.childElementsCollection = null;

			AppearanceData appearance = new AppearanceData();
			Ribbon ribbon = this.Ribbon;
			ToolbarStyle style = this.ToolbarsManager == null ? ToolbarStyle.ScenicRibbon : this.ToolbarsManager.StyleResolved;

			// Only the layout-related properties are requested here; colors are resolved
			// separately when drawing.
			AppearancePropFlags requestedProps =
				AppearancePropFlags.ForeColor |
				AppearancePropFlags.TextHAlign |
				AppearancePropFlags.TextVAlign |
				AppearancePropFlags.ImageHAlign |
				AppearancePropFlags.ImageVAlign |
				AppearancePropFlags.Image;

			// The caption is null when there is no ribbon, which affects the UseTextPlacement
			// choice below.
			String caption = ribbon == null ? null : ribbon.FileMenuButtonCaptionResolved;

			// We need to initialize the appearance object.
			this.InitAppearance(ref appearance, ref requestedProps);

			// The image is resolved through the ribbon's ImageList. Without a ribbon the child
			// gets no image, even if the appearance holds one.
			Image image = null;
			if (ribbon != null)
				image = appearance.GetImage(ribbon.ImageList);		
			
			ImageAndTextUIElementEx imageAndTextElement = (ImageAndTextUIElementEx)UIElement.ExtractExistingElement(
				oldChildElements, 
				typeof( ImageAndTextUIElementEx ), 
				true );

			if ( null == imageAndTextElement )
			{
				imageAndTextElement = new ImageAndTextUIElementEx( this );
			}

			imageAndTextElement.Image = image;
			imageAndTextElement.Text = caption;

			imageAndTextElement.Rect = this.RectInsideBorders;
			// UseTextPlacement is turned off for a blank caption. ScenicRibbon also treats null as
			// blank; Office2010 and Office2013 do not. For example, a caption of "  " turns it off
			// in all three styles, while null turns it off only in ScenicRibbon. The code only
			// ever sets it to false.
			switch (style)
			{
				case ToolbarStyle.ScenicRibbon:
					if (caption == null || caption.Trim() == String.Empty)
						imageAndTextElement.UseTextPlacement = false;
					break;
				case ToolbarStyle.Office2010:
				case ToolbarStyle.Office2013:
					if (caption != null && caption.Trim() == String.Empty)
						imageAndTextElement.UseTextPlacement = false;
					break;
			}
			// The image is drawn at its natural size, never scaled to the button.
			imageAndTextElement.ScaleImage = ScaleImage.Never;

			// The alignments come from the appearance InitAppearance resolved above, including its
			// caption-dependent image centering.
			imageAndTextElement.TextVAlign = appearance.TextVAlign;
			imageAndTextElement.TextHAlign = appearance.TextHAlign;
			imageAndTextElement.ImageVAlign = appearance.ImageVAlign;
			imageAndTextElement.ImageHAlign = appearance.ImageHAlign;

			// The child fills RectInsideBorders, set above, so it never overlaps the border.
			this.ChildElements.Add( imageAndTextElement );

			// Call the base's PositionChildElements. It will take care of positioning the child elements
			//
			base.PositionChildElements( );
		}

            #endregion // PositionChildElements 
		
			#region Region
	
		/// <summary>
		/// Returns the region describing the shape of the ApplicationMenuButtonUIElement.
		/// </summary>
		public override Region Region
		{
			get
			{
				// Returns null in the same two cases where ClipSelf is false.
				if (this.Control is ApplicationMenuControl ||
					Utilities.IsHighContrast)
					return null;

				UltraToolbarsManager tManager = this.ToolbarsManager;
				// The corner mapping matches DrawBorders: Office2010 Top, ScenicRibbon TopRight,
				// and no rounding otherwise.
				ToolbarStyle styleResolved = (tManager != null) ? tManager.StyleResolved : ToolbarStyle.ScenicRibbon;

				Corners corners = Corners.None;

				switch (styleResolved)
				{
					case ToolbarStyle.Office2010: corners = Corners.Top; break;
					case ToolbarStyle.ScenicRibbon: corners = Corners.TopRight; break;
				}

				// BorderStyle is Rounded1 at this point, because the other two cases returned
				// earlier.
				return DrawUtility.CreateBorderRegion(
					this.Rect,
					this.BorderStyle,
					corners);
			}
		}
	
			#endregion //Region

			#region DrawAsActive
			/// <summary>
			/// True in two cases. The first is a hot-tracked button that is not hosted in an
			/// ApplicationMenuControl, has a manager and is not customizing. The second is a button
			/// that is not hot tracked while the ribbon's keyboard focus is on the application menu
			/// item; the customizing check does not apply there.
			/// </summary>
			private bool DrawAsActive
			{
				get
				{
					if (!this.IsHotTracked)
					{
						Ribbon ribbon = this.Ribbon;
						if (ribbon != null && ribbon.ItemWithFocus != null &&
							ribbon.ItemWithFocus.ItemType == RibbonItemType.ApplicationMenu)
							return true;

						return false;
					}

					if (this.Control is ApplicationMenuControl)
					{
						return false;
					}
					else
					{
						UltraToolbarsManager toolbarsManager = ToolbarsManager;
						if (toolbarsManager == null ||
							toolbarsManager.Customizing)
							return false;
					}

					return true;
				}
			}
			#endregion //DrawAsActive

		#region ResolveApplicationMenuButtonColorsForScenicRibbon
        
        /// <summary>
        /// Does nothing without a ribbon, which leaves the back colors, gradient and border to
        /// later sources. Unlike the Office resolvers, it puts the dark gradient color in BackColor
        /// and the light one in BackColor2.
        /// </summary>
        private void ResolveApplicationMenuButtonColorsForScenicRibbon( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			Ribbon ribbon = this.Ribbon;
			if (ribbon == null)
				return;

			if (this.DrawAsActive)
			{
				if ((requestedProps & AppearancePropFlags.BackColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				{
					appearance.BackColor = ScenicRibbonColorTable.Colors.ApplicationMenuButtonHotTrackedBackColorGradientDark;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ((requestedProps & AppearancePropFlags.BackColor2) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
				{
					appearance.BackColor2 = ScenicRibbonColorTable.Colors.ApplicationMenuButtonHotTrackedBackColorGradientLight;
					requestedProps &= ~AppearancePropFlags.BackColor2;
				}
			}
			else
			{
				if ((requestedProps & AppearancePropFlags.BackColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				{
					appearance.BackColor = ScenicRibbonColorTable.Colors.ApplicationMenuButtonBackColorGradientDark;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ((requestedProps & AppearancePropFlags.BackColor2) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
				{
					appearance.BackColor2 = ScenicRibbonColorTable.Colors.ApplicationMenuButtonBackColorGradientLight;
					requestedProps &= ~AppearancePropFlags.BackColor2;
				}
			}
			
			//gradient style
			if ((requestedProps & AppearancePropFlags.BackGradientStyle) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
			{
				// GlassTop50 is the Scenic gradient; the Office resolvers use VerticalBump.
				appearance.BackGradientStyle = GradientStyle.GlassTop50;
				requestedProps &= ~AppearancePropFlags.BackGradientStyle;
			}

			//border color
			if ((requestedProps & AppearancePropFlags.BorderColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
			{
				// Only the outer border color is set here, so DrawBorders draws no inner border
				// for this style unless another source supplies BorderColor2.
				appearance.BorderColor = ScenicRibbonColorTable.Colors.ApplicationMenuButtonBorder;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
		}

		#endregion //ResolveApplicationMenuButtonColorsForScenicRibbon

		#region ResolveFileMenuButtonDefaultColorsForOffice2010Ribbon

		private void ResolveFileMenuButtonDefaultColorsForOffice2010Ribbon( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			Ribbon ribbon = this.Ribbon;
			// These two flags choose only the inner border color; the back colors follow hot
			// tracking and the open state.
			bool isFocusedApplicationMenu = ribbon != null && null != ribbon.ItemWithFocus && ribbon.ItemWithFocus.ItemType == RibbonItemType.ApplicationMenu;
			// Reads ActiveApplicationMenu, whereas the back-color branch below checks both menus
			// directly.
			bool menuIsOpen = ribbon != null && ribbon.ActiveApplicationMenu.IsOpen;

			// The precedence is hot tracked (outside design mode), then either menu open, then
			// normal. The Office2010 table supplies the light color to BackColor and the dark one
			// to BackColor2.
			if ( this.IsHotTracked && !this.ToolbarsManager.IsDesignMode )
			{
				if ( ( requestedProps & AppearancePropFlags.BackColor ) > 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					appearance.BackColor = Office2010ColorTable.Colors.ApplicationMenu2010ButtonHotTrackedBackColorGradientLight;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ( ( requestedProps & AppearancePropFlags.BackColor2 ) > 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
				{
					appearance.BackColor2 = Office2010ColorTable.Colors.ApplicationMenu2010ButtonHotTrackedBackColorGradientDark;
					requestedProps &= ~AppearancePropFlags.BackColor2;
				}
			}
			else if ( this.ApplicationMenu.IsOpen || this.ApplicationMenu2010.IsOpen )
			{
				if ( ( requestedProps & AppearancePropFlags.BackColor ) > 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					appearance.BackColor = Office2010ColorTable.Colors.ApplicationMenu2010ButtonPressedGradientLight;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ( ( requestedProps & AppearancePropFlags.BackColor2 ) > 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
				{
					appearance.BackColor2 = Office2010ColorTable.Colors.ApplicationMenu2010ButtonPressedGradientDark;
					requestedProps &= ~AppearancePropFlags.BackColor2;
				}
			}
			else
			{
				if ( ( requestedProps & AppearancePropFlags.BackColor ) > 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					appearance.BackColor = Office2010ColorTable.Colors.ApplicationMenu2010ButtonBackColorGradientLight;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ( ( requestedProps & AppearancePropFlags.BackColor2 ) > 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
				{
					appearance.BackColor2 = Office2010ColorTable.Colors.ApplicationMenu2010ButtonBackColorGradientDark;
					requestedProps &= ~AppearancePropFlags.BackColor2;
				}
			}

			// Gradient Style 
			if ( ( requestedProps & AppearancePropFlags.BackGradientStyle ) > 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
			{
				appearance.BackGradientStyle = GradientStyle.VerticalBump;
				requestedProps &= ~AppearancePropFlags.BackGradientStyle;
			}

			// Outer border color 
			if ( ( requestedProps & AppearancePropFlags.BorderColor ) > 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				appearance.BorderColor = Office2010ColorTable.Colors.ApplicationMenu2010ButtonOuterBorder;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			// Inner border color 
			if ( ( requestedProps & AppearancePropFlags.BorderColor2 ) > 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor2 ) )
			{
				// A translucent white (alpha 192) inner border marks keyboard focus on a closed
				// menu. Otherwise the table's inner border color is used.
				appearance.BorderColor2 = isFocusedApplicationMenu && !menuIsOpen
					? Color.FromArgb(192, Color.White)
					: Office2010ColorTable.Colors.ApplicationMenu2010ButtonInnerBorder;
				requestedProps &= ~AppearancePropFlags.BorderColor2;
			}
		}

		#endregion //ResolveFileMenuButtonDefaultColorsForOffice2010Ribbon
        
		#region ResolveFileMenuButtonDefaultColorsForOffice2013Ribbon

		/// <summary>
		/// The same as the Office2010 resolver, but reading Office2013ColorTable, whose members
		/// keep the ApplicationMenu2010 names.
		/// </summary>
		private void ResolveFileMenuButtonDefaultColorsForOffice2013Ribbon( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			Ribbon ribbon = this.Ribbon;
			bool isFocusedApplicationMenu = ribbon != null && null != ribbon.ItemWithFocus && ribbon.ItemWithFocus.ItemType == RibbonItemType.ApplicationMenu;
			bool menuIsOpen = ribbon != null && ribbon.ActiveApplicationMenu.IsOpen;

			// Hot tracking outside design mode wins over an open menu, which in turn wins over the
			// normal colors.
			if ( this.IsHotTracked && !this.ToolbarsManager.IsDesignMode )
			{
				if ( ( requestedProps & AppearancePropFlags.BackColor ) > 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					appearance.BackColor = Office2013ColorTable.Colors.ApplicationMenu2010ButtonHotTrackedBackColorGradientLight;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ( ( requestedProps & AppearancePropFlags.BackColor2 ) > 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
				{
					appearance.BackColor2 = Office2013ColorTable.Colors.ApplicationMenu2010ButtonHotTrackedBackColorGradientDark;
					requestedProps &= ~AppearancePropFlags.BackColor2;
				}
			}
			else if ( this.ApplicationMenu.IsOpen || this.ApplicationMenu2010.IsOpen )
			{
				if ( ( requestedProps & AppearancePropFlags.BackColor ) > 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					appearance.BackColor = Office2013ColorTable.Colors.ApplicationMenu2010ButtonPressedGradientLight;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ( ( requestedProps & AppearancePropFlags.BackColor2 ) > 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
				{
					appearance.BackColor2 = Office2013ColorTable.Colors.ApplicationMenu2010ButtonPressedGradientDark;
					requestedProps &= ~AppearancePropFlags.BackColor2;
				}
			}
			else
			{
				if ( ( requestedProps & AppearancePropFlags.BackColor ) > 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					appearance.BackColor = Office2013ColorTable.Colors.ApplicationMenu2010ButtonBackColorGradientLight;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ( ( requestedProps & AppearancePropFlags.BackColor2 ) > 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
				{
					appearance.BackColor2 = Office2013ColorTable.Colors.ApplicationMenu2010ButtonBackColorGradientDark;
					requestedProps &= ~AppearancePropFlags.BackColor2;
				}
			}

			// Gradient Style 
			if ( ( requestedProps & AppearancePropFlags.BackGradientStyle ) > 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
			{
				appearance.BackGradientStyle = GradientStyle.VerticalBump;
				requestedProps &= ~AppearancePropFlags.BackGradientStyle;
			}

			// Outer border color 
			if ( ( requestedProps & AppearancePropFlags.BorderColor ) > 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				appearance.BorderColor = Office2013ColorTable.Colors.ApplicationMenu2010ButtonOuterBorder;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			// Inner border color 
			if ( ( requestedProps & AppearancePropFlags.BorderColor2 ) > 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor2 ) )
			{
				// The same focus rule as Office2010: translucent white only while the item has
				// focus and its menu is closed.
				appearance.BorderColor2 = isFocusedApplicationMenu && !menuIsOpen
					? Color.FromArgb(192, Color.White)
					: Office2013ColorTable.Colors.ApplicationMenu2010ButtonInnerBorder;
				requestedProps &= ~AppearancePropFlags.BorderColor2;
			}
		}

		#endregion //ResolveFileMenuButtonDefaultColorsForOffice2013Ribbon
        
		#region GetImageForFileMenuButton
		/// <summary>
		/// Requests only Image, so the result follows the same precedence as InitAppearance: the
		/// ribbon's explicit image, then style or appearance images, then the manager's default
		/// image.
		/// </summary>
		internal Image GetImageForFileMenuButton()
		{
			AppearanceData appearance = new AppearanceData();

			AppearancePropFlags requestedProps =
				AppearancePropFlags.Image;			

			// We need to initialize the appearance object.
			this.InitAppearance(ref appearance, ref requestedProps);

			Image image = null;
			Ribbon ribbon = this.Ribbon;
			// Returns null when there is no ribbon, because the image can only be resolved through
			// the ribbon's ImageList.
			if (ribbon != null)
				image = appearance.GetImage(ribbon.ImageList);
			
			return image;
		}
		#endregion //GetImageForFileMenuButton

		#region InitAppearanceInternal
		/// <summary>
		/// Makes the protected InitAppearance callable from elsewhere in the assembly with the same
		/// ref semantics, so callers receive the fully layered result.
		/// </summary>
		internal void InitAppearanceInternal(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.InitAppearance(ref appearance, ref requestedProps);
		}
		#endregion //InitAppearanceInternal
	}

	#endregion ScenicApplicationMenuButtonUIElement Class
}
