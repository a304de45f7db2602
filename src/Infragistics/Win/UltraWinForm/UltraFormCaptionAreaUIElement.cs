/*
 * Lays out a form's caption bar: an optional system-menu icon on the left, a row of caption
 * buttons on the right and a single-line caption text element in the space between. Both elements
 * here find their FormStyleSettings through GetContext, which the parent UltraFormAreaUIElement
 * answers, and take metrics, padding, button set and caption text from it. On each layout the old
 * children are set aside, and the icon element and caption buttons are pulled out of them for
 * reuse when present. The caption text element is created once and kept. The caption area also
 * paints a themed window caption when the form uses the themed border style, and tells glass
 * rendering that it supports glass without text glow.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using System.Collections;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinForm
{
    /// <summary>
    /// UltraFormCaptionAreaUIElement
    /// </summary>
	public class UltraFormCaptionAreaUIElement : UIElement, IElementSupportsGlass
    {
        #region Constructor

        internal UltraFormCaptionAreaUIElement( UltraFormAreaUIElement parent )
            : base( parent )
        {
        }

        #endregion //Constructor

        #region Properties

        /// <summary>
        /// Created on first use and kept across layouts; its text is refreshed in its own
        /// PositionChildElements.
        /// </summary>
        private UltraFormCaptionUIElement CaptionElement
		{
			get
			{
				if ( this.captionElement == null )
					this.captionElement = new UltraFormCaptionUIElement( this );

				return this.captionElement;
			}
		}

        private FormStyleSettings FormStyleSettings
        {
            get
            {
                // Answered by UltraFormAreaUIElement's GetContext override up the element chain;
                // null when no settings are found.
                return this.GetContext( typeof( FormStyleSettings ) ) as FormStyleSettings;
            }
        }

		#endregion //Properties

		#region Methods

		#region GetNonClientHitTestCode

		/// <summary>
		/// GetNonClientHitTestCode
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override int GetNonClientHitTestCode( Point point )
		{
			// HTCAPTION
			return 2;
		}

		#endregion //GetNonClientHitTestCode

		#region InitAppearance

		/// <summary>
		/// InitAppearance
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Caption area appearance comes from the form style settings first, and then the base
			// fills what remains.
			FormStyleSettings formStyleSettings = this.FormStyleSettings;

			if ( null != formStyleSettings )
                formStyleSettings.ResolveCaptionAreaAppearance( ref appearance, ref requestedProps );
            
			base.InitAppearance (ref appearance, ref requestedProps);
		}
		#endregion //InitAppearance

		#region PositionChildElements

		/// <summary>
		/// PositionChildElements
		/// </summary>
		protected override void PositionChildElements()
		{
			Rectangle workRect = this.RectInsideBorders;

			// Take a backup of the child element collection
			//
			UIElementsCollection oldChildElements = this.childElementsCollection;

			// Create a new list
			//
			this.childElementsCollection = null;

			// With both dimensions zero or less, or with no settings, the element ends up with no
			// children, because the collection was already replaced.
			if ( workRect.Height <= 0 && workRect.Width <= 0 )
				return;

			FormStyleSettings formStyleSettings = this.FormStyleSettings;
			if ( formStyleSettings == null )
				return;

			// Make the icon square
			//
			Rectangle iconRect = Rectangle.Empty;

			// The icon takes the full work height. Its width equals that height for Office2013 and
			// is the fixed system menu icon width otherwise.
			bool shouldShowIcon = formStyleSettings.IsSystemMenuVisibleInCaption( true );
			if ( shouldShowIcon )
			{
				iconRect = workRect;

				if ( formStyleSettings.RibbonStyle == RibbonStyle.Office2013 )
					iconRect.Width = iconRect.Height;
				else
					iconRect.Width = FormStyleSettings.UltraFormMetrics.SystemMenuIconSize.Width;

				int topPadding = 0;
                // Nudges apply only when the top padding exceeds 4. The else binds to the glass
                // check: with glass on Windows 10 or later and a Normal window, the icon moves
                // right 5 and up 3, and those 5 pixels are also reserved. Otherwise it moves left
                // 3, and up 3 only in the Normal state.
                if ( formStyleSettings.Metrics.CaptionAreaPaddingTopResolved > 4 )
                    if ( formStyleSettings.IsGlassSupportedResolved && Utilities.IsWin10OrLater )
                    {
                        if ( FormWindowState.Normal == formStyleSettings.FormManager.FormWindowState )
                        {
                            topPadding = 5;
                            iconRect.X += topPadding;
                            iconRect.Y -= 3;
                        }
                    }
                    else
                    {
					    iconRect.X -= 3;

					    if ( FormWindowState.Normal == formStyleSettings.FormManager.FormWindowState )
						    iconRect.Y -= 3;
                    }

				// The text area starts after the icon plus any reserved padding. For example, a 20
				// pixel Office2013 icon with padding 5 moves workRect.X by 25 and narrows it by
				// 25.
				workRect.X		+= iconRect.Width + topPadding;
				workRect.Width	-= iconRect.Width + topPadding;
			}

			// Allocate space for the control box
			//
			Rectangle controlBoxWorkRect = Rectangle.Empty;

			FormCaptionButtons validCaptionButtons = formStyleSettings.GetCaptionAreaButtons( true, false );
			// Space is reserved whenever there are caption buttons or a glass area, so with glass
			// alone a blank block still sits at the right.
			if ( FormCaptionButtons.None != validCaptionButtons || this.FormStyleSettings.HasGlassArea )
			{
				Size captionButtonSize = formStyleSettings.Metrics.GetCaptionButtonsSize( true );

				int cbWidth  = captionButtonSize.Width;
				int cbHeight = captionButtonSize.Height;
				// The block is right-aligned in workRect and vertically centered in it, and its
				// width is taken off the text area.
				controlBoxWorkRect = new Rectangle( workRect.Right - cbWidth,
					workRect.Y, cbWidth, cbHeight);
				DrawUtility.AdjustVAlign( VAlign.Middle, ref controlBoxWorkRect, workRect );

				workRect.Width = workRect.Width - cbWidth;
			}

			// Allocate the space for caption element
			//
			Rectangle captionRect =	workRect;

			// In VS2005 caption text is horizontally centered in the caption rect which
			// includes any space between the icon and the caption and the space between
			// the caption and the caption buttons. We get the widest rect and then resize
			// the captionRect with that rect.
			//
			Rectangle firstRect = captionRect;
			Rectangle secondRect = captionRect;
			Rectangle usableRect = Rectangle.Empty;

            if ( formStyleSettings.RibbonStyle == RibbonStyle.Scenic || formStyleSettings.RibbonStyle == RibbonStyle.Office2013 )
			{
				usableRect = firstRect;
				if ( secondRect.Width > firstRect.Width )
				{
					// measure the string
					//
					AppearanceData appearance = new AppearanceData( );
					AppearancePropFlags requestedCaptionProps = AppearancePropFlags.FontData;
					formStyleSettings.ResolveCaptionAreaAppearance( ref appearance, ref requestedCaptionProps );

					Font font = null;
					// A font returned by CreateFont is owned here and disposed in the finally.
					// When it is null the control's font is used instead, and disposeFont keeps
					// that font from being disposed.
					bool disposeFont = true;
					
					try
					{
						font = appearance.CreateFont( this.Control.Font );

						if ( null == font )
						{
							font = this.Control.Font;
							disposeFont = false;
						}
							
						// The Graphics from CreateGraphics is disposed in its own finally, before
						// the font.
						Graphics graphics = this.Control.CreateGraphics();
						try
						{
							// Make it a little bit wider for visual 
							SizeF size = DrawUtility.MeasureString( graphics, "WWWWWWWW", font );
							float fontWidth = size.Width;
							// If the first rect is narrower than eight W characters in the caption
							// font, the second rect is used.
							if ( firstRect.Width < fontWidth )
								usableRect = secondRect;
						}
						finally 
						{
							if ( graphics != null )
								graphics.Dispose();
						}
					}
					finally
					{
						if ( disposeFont && font != null )
							font.Dispose();
					}
				}
			}
			else
			{
				// Other styles take the wider of the two rects.
				if ( firstRect.Width > secondRect.Width )
					usableRect = firstRect;
				else
					usableRect = secondRect;
            }

			// With no control box block reserved, the text width also loses the icon width, which
			// is zero when no icon is shown.
			if ( controlBoxWorkRect.Width == 0 )
                usableRect.Width -= iconRect.Width;

            // The caption element is added only when some width remains. With top padding above 4
            // in the Normal state it moves up 3 pixels, like the icon.
            if ( usableRect.Width > 0 )
            {
			    // Up the y coordinate of the caption area by 3.
			    //
                if ( formStyleSettings.Metrics.CaptionAreaPaddingTopResolved > 4 && FormWindowState.Normal == formStyleSettings.FormManager.FormWindowState )
				    usableRect.Y -= 3;

                this.CaptionElement.Rect = usableRect;

			    this.ChildElements.Add( this.CaptionElement );
            }

            #region Reposition Control Box Elements

            // Buttons are placed right to left inside the reserved block, each call returning the
            // rect that is left, in the order Close, Maximize, Restore, Minimize, ContextHelp.
            if ( FormCaptionButtons.None != validCaptionButtons)
			{
				if ( (validCaptionButtons & FormCaptionButtons.Close) != 0 )
				{
                    controlBoxWorkRect = PositionCaptionButton( formStyleSettings, controlBoxWorkRect,
                                                                SystemButtonId.Close, oldChildElements );
				}
				if ( (validCaptionButtons & FormCaptionButtons.Maximize) != 0 )
				{
					controlBoxWorkRect = PositionCaptionButton( formStyleSettings, controlBoxWorkRect,
														   SystemButtonId.Maximize, oldChildElements );
				}
				if ( (validCaptionButtons & FormCaptionButtons.Restore) != 0 )
				{
					controlBoxWorkRect = PositionCaptionButton( formStyleSettings, controlBoxWorkRect,
														   SystemButtonId.Restore, oldChildElements );
				}
				if ( (validCaptionButtons & FormCaptionButtons.Minimize) != 0 )
				{
					controlBoxWorkRect = PositionCaptionButton( formStyleSettings, controlBoxWorkRect,
														   SystemButtonId.Minimize, oldChildElements );
				}
				if ( (validCaptionButtons & FormCaptionButtons.ContextHelp ) !=0 )
				{
					controlBoxWorkRect = PositionCaptionButton( formStyleSettings, controlBoxWorkRect,
														   SystemButtonId.ContextHelp, oldChildElements );
				}
			}

            #endregion // Reposition Control Box Elements
            #region Position Icon Elements

            if ( ! iconRect.IsEmpty)
			{
				UltraFormDockArea dockArea = this.Control as UltraFormDockArea;
				UltraFormManager formManager = dockArea == null ? null : dockArea.FormManager;
				// The image and the owner form come from the form manager of the hosting dock
				// area, and both are null when the dock area or its manager is missing.
				Image image = formManager == null ? null : formManager.ControlBoxImage;
				// The owner form comes from the form manager when one is available.
				Form ownerForm = formManager == null ? null : formManager.Form;

				// Recycle the existing element if any.
				// 
				ControlBoxUIElement controlBoxUIElement = (ControlBoxUIElement)ExtractExistingElement( oldChildElements, typeof( ControlBoxUIElement ), true );
				if ( null == controlBoxUIElement )
					controlBoxUIElement = new ControlBoxUIElement( this, image, ownerForm );
				else
					controlBoxUIElement.Initialize( this, image, ownerForm );

				// CenterImage is set on new and recycled elements alike, and the rect is the icon
				// rect after its padding nudges.
				controlBoxUIElement.CenterImage = true;
				controlBoxUIElement.Rect = iconRect;
				this.ChildElements.Add( controlBoxUIElement );
			}

            #endregion // Position Icon Elements
        }

        #endregion // PositionChildElements

        #region PositionSysButton

        private Rectangle PositionCaptionButton( FormStyleSettings formStyleSettings, Rectangle workRect, SystemButtonId id, UIElementsCollection oldElements )
        {
            // Each button gets its own size from the metrics and sits at the right edge of
            // workRect, which then shrinks by that width.
            Size buttonSize = formStyleSettings.Metrics.GetCaptionButtonSize(id);
          
            Rectangle sysButtonRect = new Rectangle(workRect.Right - buttonSize.Width, workRect.Y, buttonSize.Width, buttonSize.Height);
			workRect.Width -= buttonSize.Width;

			UltraFormManager formManager = formStyleSettings.FormManager;
			if ( formManager != null )
			{
                // A 2 pixel gap follows each button when themes are active, or only the Close
                // button otherwise. Office2007 style forms get no gap unless the display style is
                // StandardWithRibbon. Example: workRect X 100, width 90, with a 26 wide themed
                // Close puts Close at X 164 and leaves width 62.
                if ( formStyleSettings.StyleResolved != UltraFormStyle.Office2007
                    || formStyleSettings.FormDisplayStyleResolved == UltraWinToolbars.FormDisplayStyle.StandardWithRibbon )
                {
                    if ( formManager.ThemesActive )
                    {
                        workRect.Width -= 2;
                    }
                    else
                    {
                        if ( id == SystemButtonId.Close )
                            workRect.Width -= 2;
                    }
                }
			}

            // Recycle the existing element if any.
            // 
            UltraFormCaptionButtonUIElement sysMenuBtn = (UltraFormCaptionButtonUIElement)ExtractExistingElement( oldElements, typeof( UltraFormCaptionButtonUIElement ), true, id );
            // Recycled buttons are matched by id and keep their existing settings; only new
            // buttons receive the settings and id, while both get the new rect.
            if ( null == sysMenuBtn )
                sysMenuBtn = new UltraFormCaptionButtonUIElement( this, formStyleSettings, id );

            sysMenuBtn.Rect = sysButtonRect;
			this.ChildElements.Add( sysMenuBtn );

            return workRect;
        }

        #endregion // PositionSysButton

        #region RectInsideBorders

        /// <summary>
        /// RectInsideBorders
        /// </summary>
		public override Rectangle RectInsideBorders
		{
			get
			{
				Rectangle rect = this.Rect;

				FormStyleSettings formStyleSettings = this.FormStyleSettings;

				if ( null != formStyleSettings )
				{
					// The resolved top and bottom padding are removed; without settings 4 and 2
					// are used, so Y 0 and Height 30 become Y 4 and Height 24. The result is then
					// clipped to the parent's inner rect.
					int captionAreaPaddingTopResolved = formStyleSettings.Metrics.CaptionAreaPaddingTopResolved;
					rect.Height -= captionAreaPaddingTopResolved + formStyleSettings.Metrics.CaptionAreaPaddingBottomResolved;
					rect.Y += captionAreaPaddingTopResolved;
				}
				else
				{
					int captionAreaPaddingTopResolved = 4;
					rect.Height -= captionAreaPaddingTopResolved + 2;
					rect.Y += captionAreaPaddingTopResolved;
				}

				// intersect with parent
				//
				if ( this.parentElement != null )
					rect.Intersect( this.parentElement.RectInsideBorders );

				return rect;
			}
		}
		#endregion //RectInsideBorders

		#region UIRole

		/// <summary>
		/// UIRole
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				FormStyleSettings formStyleSettings = this.FormStyleSettings;

				if ( null == formStyleSettings )
					return null;

				// Null with no settings, otherwise the caption area role looked up through the
				// settings' form manager.
				return UltraFormStyleUtils.GetRole( formStyleSettings.FormManager, UltraFormStyleUtils.Role.UltraFormCaptionArea );
			}
		}

		#endregion // UIRole

        #region DrawTheme

        /// <summary>
        /// DrawTheme
        /// </summary>
        /// <param name="drawParams"></param>
        /// <returns></returns>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
			FormStyleSettings formStyleSettings = this.FormStyleSettings;
			UltraFormManager formManager = formStyleSettings.FormManager;
            
            if ( null == formManager )
                return base.DrawTheme(ref drawParams);

            // Only the Themed toolbar border style paints with the XP window theme; a missing
            // manager or any other style falls back to the base theme drawing.
            if ( formManager.CurrentToolbarFormBorderStyle != Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle.Themed )
                return base.DrawTheme(ref drawParams);

            bool hasFocus = formManager.DrawCaptionAsActive;
						
            Rectangle bounds = this.Rect;            			

            ThemedWindow.WindowEnabledState enabledState;

            // Disabled takes precedence over focus; an enabled caption is Active when the manager
            // says to draw it as active, and Inactive otherwise.
            if ( !this.Enabled )
                enabledState = ThemedWindow.WindowEnabledState.Disabled;
            else if ( hasFocus )
                enabledState = ThemedWindow.WindowEnabledState.Active;
            else
                enabledState = ThemedWindow.WindowEnabledState.Inactive;

            // The caption is always drawn as a Normal window over the full Rect, with the invalid
            // rect passed along. Returning true reports that the theme drawing is done.
            XPThemes.Window.DrawWindowCaption( false, ThemedWindow.WindowState.Normal, enabledState, ref drawParams, bounds, drawParams.InvalidRect );
                                                             
            return true;
        }

        #endregion // DrawTheme

        #endregion //Methods

        private UltraFormCaptionUIElement captionElement;

        #region IElementSupportsGlass Members

        /// <summary>
        /// The caption area takes part in glass rendering, but text drawn on it gets no glow.
        /// </summary>
        bool IElementSupportsGlass.ShouldDrawTextWithGlow
        {
            get { return false; }
        }

        bool IElementSupportsGlass.SupportsGlass
        {
            get { return true; }
        }

        #endregion
    }

    #region UltraFormCaptionUIElement class

    /// <summary>
    /// UltraFormCaptionUIElement
    /// </summary>
	public class UltraFormCaptionUIElement : Infragistics.Win.FormattedLinkLabel.FormattedTextUIElement
    {
        #region Constructor

        internal UltraFormCaptionUIElement( UltraFormCaptionAreaUIElement parent )
            : base( parent )
        {
			// Caption text is kept on one line.
			this.WrapText = DefaultableBoolean.False;
        }

        #endregion //Constructor

        #region Properties

        private FormStyleSettings FormStyleSettings
        {
            get
            {
                return this.GetContext( typeof( FormStyleSettings ) ) as FormStyleSettings;
            }
        }

        #endregion //Properties

        #region Methods

        #region InitAppearance

        /// <summary>
        /// InitAppearance
        /// </summary>
        /// <param name="appearance"></param>
        /// <param name="requestedProps"></param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Extract the requested props that we don't want to resolve via
            // the form style settings. We'll resolve them separately.
            //
            FormStyleSettings formStyleSettings = this.FormStyleSettings;
            if ( null != formStyleSettings )
            {
                // Only these font, alignment, image and trimming bits are left for the form style
                // settings to resolve. Every other requested render bit is pulled out before that
                // call and put back afterwards, so the base resolves it. Example: a request for
                // just FontBold and FontSize goes entirely to the settings, with nothing held
                // back.
                AppearancePropFlags overridesProps =
                    AppearancePropFlags.FontName |
                    AppearancePropFlags.TextHAlign |
                    AppearancePropFlags.TextVAlign |
                    AppearancePropFlags.ImageHAlign |
                    AppearancePropFlags.ImageVAlign |
                    AppearancePropFlags.Image |
                    AppearancePropFlags.FontBold |
                    AppearancePropFlags.FontItalic |
                    AppearancePropFlags.FontUnderline |
                    AppearancePropFlags.FontStrikeout |
                    AppearancePropFlags.FontSize |
                    AppearancePropFlags.TextTrimming;

                AppearancePropFlags formStyleSettingsProps = AppearancePropFlags.AllRender & ~( overridesProps );

                AppearancePropFlags requestedFormStyleSettingsProps = requestedProps & formStyleSettingsProps;

                // Now clear out that props from the requested props.
                //
                requestedProps &= ~( requestedFormStyleSettingsProps );

                formStyleSettings.ResolveCaptionAreaAppearance( ref appearance, ref requestedProps );

                // The held-back bits are restored whatever the settings call did to
                // requestedProps.
                requestedProps |= requestedFormStyleSettingsProps;
            }

            base.InitAppearance (ref appearance, ref requestedProps);
            
            // Do not inherit the appearance from other sources such as color defaults,
            // control level AppearanceHolder, etc... 
            // 
            requestedProps = requestedProps & ~(
                AppearancePropFlags.AnyColor | AppearancePropFlags.BackGradientAlignment |
                AppearancePropFlags.BackGradientStyle | AppearancePropFlags.Image |
                AppearancePropFlags.AlphaLevel );
        }

        #endregion //InitAppearance

        #region PositionChildElements

        /// <summary>
        /// PositionChildElements
        /// </summary>
        protected override void PositionChildElements()
        {
			// Get the caption text and set it as the value
			//
			FormStyleSettings formStyleSettings = this.FormStyleSettings;
			// The caption text is refreshed from CurrentCaptionValue on each layout, before the
			// base lays the text out; with no settings the previous Value stays.
			if ( null != formStyleSettings )
				this.Value = formStyleSettings.CurrentCaptionValue;

			base.PositionChildElements();
        }

        #endregion //PositionChildElements

		#endregion //Methods

        /// <summary>
        /// Gets the drawstring flags that will be used.
        /// </summary>
        protected internal override GdiDrawStringFlags GdiDrawStringFlags
        {
            get
            {
                // The settings adjust the base flags for caption drawing.
                return this.FormStyleSettings.GetGdiDrawStringFlagsForCaption( base.GdiDrawStringFlags );
            }
        }
	}

	#endregion //UltraFormCaptionUIElement class
}
