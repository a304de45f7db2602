using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.AppStyling;
using Infragistics.Win.Notifications;
using System.Windows.Automation.Provider;


namespace Infragistics.Win.UltraWinExplorerBar
{
    #region UltraExplorerBarGroupHeaderUIElement Class
    /// <summary>
    /// A UI element that represents a group header in an UltraExplorerBar.
    /// </summary>
	public class UltraExplorerBarGroupHeaderUIElement : ButtonUIElement, IToolTipItem
    {
        #region Constructor

        /// <summary>
        /// Creates a new UltraExplorerBarGroupHeaderUIElement instance.
        /// </summary>
        /// <param name="parent">The parent UIElement.</param>
        public UltraExplorerBarGroupHeaderUIElement( UIElement parent )
            : base( parent )
        {
            this.InitializeElement();
        }

        /// <summary>
        /// Performs initialization tasks for this UI element.
        /// </summary>
        internal void InitializeElement()
        {
		    if ( this.Group != null && this.Group.SettingsResolved.ShowToolTips )
			{
				// The header acts as its own tooltip item only while the group allows tooltips;
				// call again after that setting changes.
				this.ToolTipItem = this;
			}
			else
			{
				this.ToolTipItem = null;
			}
		}

        /// <summary>
        /// Performs initialization tasks for this UI element.
        /// </summary>
        /// <param name="group">The associated group item.</param>
        internal void InitializeElement( UltraExplorerBarGroup group )
        {
            // The context must be set before InitializeElement, which reads the group's settings
            // through Group.
            this.PrimaryContext = group;
            this.InitializeElement();
        }
        #endregion Constructor

        #region BorderSides Property

        /// <summary>
        /// Gets which sides of the element should have borders drawn on them, based on the group's viewstyle
        /// </summary>
        public override System.Windows.Forms.Border3DSide BorderSides
        {
            get
            {
                UltraExplorerBar explorerBar = this.ExplorerBar;
                if ( explorerBar == null )
                    return Border3DSide.All;

                UltraExplorerBarGroup group = this.Group;
                UltraExplorerBarViewStyle viewStyle = explorerBar.ViewStyleResolved;

                bool outlookNavigationPaneStyle =  explorerBar.IsOutlookNavigationPaneStyle;

                switch ( viewStyle )
                {
                    case UltraExplorerBarViewStyle.OutlookNavigationPane:

                        // In the Outlook navigation pane only a bottom border separates stacked
                        // headers. The last header in the group header area has none when the
                        // overflow button area is hidden, because nothing sits below it.
                        if ( explorerBar.NavigationOverflowButtonAreaVisible || !this.IsLastHeaderInNavigationGroupHeaderArea )
                            return Border3DSide.Bottom;

                        // Zero means no sides, so no border is drawn.
                        return 0;

                    case UltraExplorerBarViewStyle.Office2000:
                    
                        // In Office 2000 style only the active group's header gets a full border;
                        // others fall through to the base button borders.
                        if ( group != null && group.Active )
                            return Border3DSide.All;

                        break;

                    case UltraExplorerBarViewStyle.VisualStudio2005ToolboxStyle:

                        // The toolbox style behaves like Office 2000 headers unless the bar is
                        // also in the Outlook navigation pane layout, in which case the Outlook
                        // border rules apply.
                        if ( !outlookNavigationPaneStyle )
                        {
                            return Border3DSide.All;
                        }

                        if ( explorerBar.NavigationOverflowButtonAreaVisible || !this.IsLastHeaderInNavigationGroupHeaderArea )
                            return Border3DSide.Bottom;

                        return 0;
                        
                }

                return base.BorderSides;
            }
        }

        #endregion // BorderSides Property

        #region InitAppearance

        /// <summary>
        /// Used to get the appearance data for the element
        /// </summary>
        /// <param name="appearance">The AppearanceData instance that should be populated with the resolved UI element appearance.</param>
        /// <param name="requestedProps">AppearancePropFlags recognized by the resolve method</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            if (this.Group == null || this.ExplorerBar == null )
                return;

            this.Group.ResolveHeaderAppearance( ref appearance, ref requestedProps, false, this.Group.IsHeaderHotTracking, this.Group.Active, this.Group.Selected, this.Group.IsDisplayingLargeHeaderImages, this.IsNavigationPaneHeader );

            //swap backcolors if headers mouse down look is xp and not explorerbarstyle as such
            if (!this.Group.ExplorerBar.IsExplorerBarStyle && this.Group.ExplorerBar.IsViewStyleXP && this.IsMouseDownAndOver )
            {
                if ( appearance.BackGradientStyle != Infragistics.Win.GradientStyle.None )
                {
                    Color c = appearance.BackColor2;
                    appearance.BackColor2 = appearance.BackColor;
                    appearance.BackColor  = c;
                }
            }
		}

        #endregion //InitAppearance

        #region DrawFocusRectangle

        /// <summary>
        /// Draws a dotted rectangle at the edges of the element
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawFocus(ref UIElementDrawParams drawParams)
        {
			drawParams.DrawFocusRectangle( UltraExplorerBarUtility.RectMinusPadding( this.RectInsideBorders, this.ExplorerBar.Metrics.Header.FocusRectPadding ) );
        }

        /// <summary>
        ///  Property: DrawsFocusRect
        ///  Gets a value determining whether the element draws focus rectangles
        /// </summary>
        protected override bool DrawsFocusRect
        {
            get
            {
                UltraExplorerBar explorerBar = this.ExplorerBar;

                if( explorerBar == null )
                    return false;

                if ( explorerBar.IsOutlookNavigationPaneStyle )
                {
                    // In the navigation pane style only the active group's header outside the
                    // navigation pane header draws a focus rectangle.
                    if ( explorerBar.Focused && explorerBar.ActiveGroup == this.Group )
                        return !this.IsNavigationPaneHeader;

                    return false;
                }
                else if ( explorerBar.IsVisualStudio2005ToolboxStyle )
                {
                    return false;
                }

                if ( explorerBar.Focused )
                    return explorerBar.ActiveGroup == this.Group;

                return false;
            }
        }
        #endregion //DrawFocusRectangle

        #region DrawTheme
        /// <summary>
        /// draws the specified item based on theme type
        /// </summary>
        /// <param name="drawParams">drawparameters</param>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            if (this.ExplorerBar == null)
                return false;

            if (!this.ExplorerBar.ThemesActive)
                return false;

            if ( this.ExplorerBar.IsViewStyleOffice2000 || this.ExplorerBar.IsViewStyleXP )
                return false;

            // Only explorer-bar style uses the system theme background; every other style returns
            // false so the element draws itself.
            if ( this.ExplorerBar.IsViewStyleExplorerBar )
                return XPThemes.Explorer.DrawBackground( ThemedExplorer.BackgroundType.NormalGroupHeader, 
					ref drawParams, this.RectInsideBorders, drawParams.InvalidRect );

            return false;
        }
        #endregion // DrawTheme


        #region OnClick

        /// <summary>
        /// Called when a mouse click occurs.
        /// </summary>
        protected internal override void OnClick()
        {
            try
            {
				// The base click runs in finally so the button's own click processing happens even
				// when the group's header click handler throws.
				this.Group.DoHeaderClick();
            }
            finally
            {
                base.OnClick( );
            }
        }

        #endregion // OnClick

        #region OnDoubleClick

        /// <summary>
        /// Called when a double click occurs.
        /// </summary>
        /// <param name="adjustableArea">Indicates if doubleclick occured over adjustable area.</param>
        protected internal override void OnDoubleClick( bool adjustableArea )
        {
            // A double click is handled as one more single click, so a double click on an
            // expandable header toggles it twice.
            this.OnClick();
        }

        #endregion // OnDoubleClick

        #region OnMouseDown

        /// <summary>
        /// Called when a mouse down event occurs
        /// </summary>
        /// <param name="e">Instance of the MouseEventArgs</param>
        /// <param name="adjustableArea">Indicates if mousedown occured over adjustable area.</param>
        /// <param name="captureMouseForElement">Indicates if the element wants the capture the mouse for itself</param>
        protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
        {
            if ( this.Group == null || this.Group.ExplorerBar == null )
                return true;

            // Subclasses that return false skip activation and mouse-button recording entirely and
            // fall back to the base button behaviour.
            if ( !this.ShouldActivateGroupOnMouseDown )
                return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

            // check and see if the mousedown was made with the appropriate
            // mouse button
            if( (e.Button & MouseButtons.Left ) == MouseButtons.Left &&
                this.Group.IsActivateable && 
                this.ExplorerBar != null )
            {
                // Click also activates the group
                //

                this.ExplorerBar.ActiveGroup = Group;
            }

            // record the mouse down
            this.Group.lastMouseButtonDownOnHeader = e.Button;

            // Only Outlook headers outside the navigation pane header go through base button
            // handling (pressed look and capture). Returning false elsewhere leaves the mouse
            // uncaptured.
            if ( this.ExplorerBar.IsOutlookNavigationPaneStyle && !this.IsNavigationPaneHeader )
                return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

            return false;
        }
        #endregion // OnMouseDown

        #region OnMouseEnter

        /// <summary>
        /// Called when the mouse cursor enters the element.
        /// </summary>
        protected internal override void OnMouseEnter()
        {
            try
			{
				base.OnMouseEnter( );
            }
            finally
            {
                // This runs in finally so the hot-tracking height, the button state and the
                // repaint stay in step with the mouse even if the base handler throws.
                bool headerHeightCouldChange = this.VerifyHeaderHeightForHotTracking();
                
                // The state is derived from the explorer bar's mouse-button tracking rather than
                // taken from the base class, so header drag and press looks follow HeaderState.
                this.ButtonState = this.HeaderState;
                
				if ( null != this.ExplorerBar )
				{
					// Invalidate just this element if the header height isn't going to
					// change, otherwise invalidate the group element so the space under
					// the header that's freed up for rendering is invalidated as well.
					//
					if ( headerHeightCouldChange )
					{
						GroupAreaUIElement groupAreaElem = this.GetAncestor( typeof( GroupAreaUIElement ) ) as GroupAreaUIElement;
						if ( null != groupAreaElem )
							groupAreaElem.DirtyChildElements( !this.ExplorerBar.IsAnimationActive );
					}
					else
						this.DirtyChildElements( !this.ExplorerBar.IsAnimationActive );
				}
            }
        }
        #endregion // OnMouseEnter

        #region OnMouseLeave

        /// <summary>
        /// Called when the mouse cursor leaves the element.
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            UltraExplorerBarGroup group = this.Group;

            if ( group == null || group.ExplorerBar == null )
                return;

            try
            {
				base.OnMouseLeave( );
            }
            finally
            {
                // Mirrors OnMouseEnter: the height may shrink back once hot tracking ends, so the
                // freed space below the header must be repainted too.
                bool headerHeightCouldChange = this.VerifyHeaderHeightForHotTracking();
                
                this.ButtonState = this.HeaderState;
                
				if ( null != this.ExplorerBar )
				{
					// Invalidate just this element if the header height isn't going to
					// change, otherwise invalidate the group element so the space under
					// the header that's freed up for rendering is invalidated as well.
					//
					if ( headerHeightCouldChange )
					{
						GroupAreaUIElement groupAreaElem = this.GetAncestor( typeof( GroupAreaUIElement ) ) as GroupAreaUIElement;
						if ( null != groupAreaElem )
							groupAreaElem.DirtyChildElements(  !this.ExplorerBar.IsAnimationActive );
					}
					else
						this.DirtyChildElements( !this.ExplorerBar.IsAnimationActive );
				}
            }
        }
        #endregion // OnMouseLeave

        #region OnMouseUp
        /// <summary>
        /// This method handles the mouse up event.
        /// </summary>
        /// <param name="e">Information about the mouse event</param>
        protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            // Right mouse up outside design mode shows the header context menu and reports the
            // event as handled, so the base button never sees it.
            if ( ( e.Button & MouseButtons.Right ) == MouseButtons.Right &&
                    this.ExplorerBar != null &&
                    !this.ExplorerBar.IsDesignMode )
                    {
                this.ExplorerBar.ShowGroupHeaderContextMenu( this.Group, this.IsNavigationPaneHeader );
                return true;
            }
            return base.OnMouseUp(e);
        }
        #endregion // OnMouseUp

        #region ButtonStyle

        /// <summary>
        /// Returns the button style. Overriden.
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get 
            {
                return this.Group.SettingsResolved.HeaderButtonStyle;
            }
        }
        #endregion // ButtonStyle

        #region UIRole

        /// <summary>
        /// Returns the appropriate UI role for the header.
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                StyleUtils.Role role = this.IsNavigationPaneHeader ? StyleUtils.Role.NavigationPaneHeader : StyleUtils.Role.GroupHeader;

                return StyleUtils.GetRole( this.ExplorerBar, role );
            }
        }
        #endregion // UIRole

        #region ExplorerBar

        /// <summary>
        /// Returns the explorer bar instance this element is associated with.
        /// </summary>
        public virtual UltraExplorerBar ExplorerBar
        {
            get
            {
                if ( this.Group == null || this.Group.ExplorerBar == null )
                    return null;

                // The bar is read from the owning control, not from the group, so it is null when
                // the control is not an UltraExplorerBar even if the group has a bar.
                return this.Control as UltraExplorerBar;
            }
        }

        #endregion // ExplorerBar

        #region Group

        /// <summary>
        /// Returns the group item associated with this element.
        /// </summary>
        public UltraExplorerBarGroup Group
        {
            get
            {
                // An explicitly set primary context wins; otherwise the group is taken from a
                // parent GroupUIElement, and null is returned when neither exists.
                if (this.PrimaryContext is UltraExplorerBarGroup)
                    return this.PrimaryContext as UltraExplorerBarGroup;

                GroupUIElement groupUI = this.parentElement as GroupUIElement;

                if ( groupUI != null )
                    return groupUI.Group;

                return null;
            }
        }
        #endregion // Group

        #region HeaderState

        internal UIElementButtonState HeaderState
        {
            get
            {
                if ( null == this.ExplorerBar )
                    return default( UIElementButtonState );

                // A disabled group always reports Inactive regardless of mouse position.
                if ( !this.Group.Enabled )
                    return UIElementButtonState.Inactive;

                bool mouseOver      = this.IsMouseOver;
                // The left-button state comes from the whole control, so a press that started
                // elsewhere and moved over this header still reads as MouseDownAndOver.
                bool mouseButtonDown = this.ExplorerBar.IsLeftMouseButtonDown;

                if( mouseOver && mouseButtonDown )
                    return UIElementButtonState.MouseDownAndOver;
                else if( mouseOver )
                    return UIElementButtonState.MouseOver;
                else if( mouseButtonDown )
                    return UIElementButtonState.MouseDown;

                return default( UIElementButtonState );
            }
        }
        #endregion // HeaderState

        #region ImageList

        /// <summary>
        /// Returns the ImageList that has been resolved according to the current UseLargeImagesResolved
        /// </summary>
        internal ImageList ImageList
        {
            get
            {
                if ( this.ExplorerBar.UseLargeGroupHeaderImagesResolved )
                    return this.ExplorerBar.ImageListLarge;

                return this.ExplorerBar.ImageListSmall;
            }
        }
        #endregion //ImageList

        #region IsNavigationPaneHeader

        /// <summary>
        /// Returns true if the header is headerUIElement of the navgation pane.
        /// </summary>
        protected internal virtual bool IsNavigationPaneHeader
        {
            get
            {
                NavigationAreaUIElement navigationAreaUIElement = this.GetAncestor( typeof( NavigationAreaUIElement ) ) as NavigationAreaUIElement;
                
                // In the Outlook style, the header with no NavigationAreaUIElement ancestor is the
                // one shown at the top of the navigation pane; other styles never have one.
                if ( this.ExplorerBar.IsOutlookNavigationPaneStyle )
                    return navigationAreaUIElement == null;

                return false;
            }
        }

        #endregion // IsNavigationPaneHeader

        #region IsTextFullyVisible

        internal bool IsTextFullyVisible
        {
            get
            {
                // A group with no text never needs a tooltip for truncation.
                if ( null == this.Group.Text )
                    return true;

                EmbeddableUIElementBase embeddableUIElement 
							= this.GetDescendant( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase;

                if ( embeddableUIElement != null )
                    return embeddableUIElement.IsDataFullyVisible;
                else
                    return true;
            }
        }

        #endregion // IsTextFullyVisible

        #region ToolTipLocation

        internal Point ToolTipLocation
        {
            get
            {
				// Offset the cursor location a little.
				// 
                Point location = Cursor.Position;
                // Moves the tooltip 20 pixels below the cursor so it does not cover the pointer.
                location.Offset( 0, 20 );
                return location;
            }
        }

        #endregion // ToolTipLocation

        #region ToolTipMaxWidth

        internal int ToolTipMaxWidth
        {
            get
            {
                // 120 pixels is used when neither a text nor an embeddable element is found.
                int maxWidth = 120;

                TextUIElement textUIElement = this.GetDescendant( typeof( TextUIElement ) ) as TextUIElement;

                if ( null == textUIElement )
                {
                    EmbeddableUIElementBase embeddableUIElement 
						= this.GetDescendant( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase;

                    if ( null != embeddableUIElement )
                        maxWidth = embeddableUIElement.Rect.Width;
                }
                else
                    maxWidth = textUIElement.Rect.Width;

                return maxWidth;
            }
        }

        #endregion // ToolTipMaxWidth	
    
        #region IsToolTipTextExplicitlySet
        internal bool IsToolTipTextExplicitlySet
        {
            get
            {
                return null != this.Group.ToolTipText && this.Group.ToolTipText.Length > 0;
            }
        }
        #endregion //IsToolTipTextExplicitlySet

        #region ShouldDrawPressed
        internal bool ShouldDrawPressed
        {
            get
            {
                // Only the toolbox layout with Office 2000 look draws the pressed offset; in that
                // case text and image shift by one pixel right and down.
                if ( !this.ExplorerBar.IsToolboxStyle )
                    return false;

                if ( this.ExplorerBar.IsViewStyleOffice2000 )
                    return this.IsMouseDownAndOver;

                return false;
            }
        }
        #endregion //ShouldDrawPressed

		#region TextPaddingResolved
		private Padding TextPaddingResolved
		{
			get
			{
				return this.IsNavigationPaneHeader 
					? this.ExplorerBar.Metrics.Header.TextPaddingNavigationPaneHeader 
					: this.ExplorerBar.Metrics.Header.TextPadding;
			}
		}
		#endregion // TextPaddingResolved

		#region IsLastHeaderInNavigationGroupHeaderArea
		private bool IsLastHeaderInNavigationGroupHeaderArea
		{
			get
			{
				if ( !this.ExplorerBar.IsOutlookNavigationPaneStyle || this.IsNavigationPaneHeader )
					return false;

				// Example: with 5 headers in the navigation group header area, the header at
				// VisibleIndex 4 is the last.
				return this.Group.VisibleIndex == this.ExplorerBar.Metrics.NavigationPane.NavigationGroupHeaderCount - 1;
			}
		}
		#endregion // IsLastHeaderInNavigationGroupHeaderArea
   
		#region GetEmbeddableUIElement

		private EmbeddableUIElementBase GetEmbeddableUIElement( UIElementsCollection oldElements )
		{
			EmbeddableUIElementBase result = null;

			EmbeddableEditorBase editor = this.Group.SettingsResolved.Editor;

			if ( null != editor )
			{
				Type viewType = this.Group.SettingsResolved.Editor.GetEmbeddableElementType( );
				// An existing embeddable element of the editor's type is reused and handed to
				// GetEmbeddableElement to be reinitialised.
				result = UIElement.ExtractExistingElement( oldElements, viewType, true ) as EmbeddableUIElementBase;

				result = editor.GetEmbeddableElement( this, this.Group.ExplorerBar.EditorOwner, this.Group,
					true, false, false, false, result );
			}

			return result;
		}

		#endregion // GetEmbeddableUIElement

        #region GetImageUIElement
        private ImageUIElement GetImageUIElement( UIElementsCollection oldElements, Image image )
        {
            ImageUIElement intermediateElement = UIElement.ExtractExistingElement( oldElements, typeof( ImageUIElement ), true ) as ImageUIElement;

            if ( intermediateElement == null )
            {
                intermediateElement = new ImageUIElement( this, image );
            }
            else
            {
                intermediateElement.Image = image;
				
				// Clear the color maps so we don't assume it was the right
				// one for the image.
				//
				intermediateElement.ColorMaps = null;
            }

            intermediateElement.Enabled = this.Group.EnabledResolved;

            return intermediateElement;
        }
        #endregion // GetImageUIElement

        #region GetExpansionButtonUIElement
        private ExpansionButtonUIElement GetExpansionButtonUIElement( UIElementsCollection oldElements )
        {
            ExpansionButtonUIElement intermediateElement = UIElement.ExtractExistingElement( oldElements, typeof( ExpansionButtonUIElement ), true ) as ExpansionButtonUIElement;

            if ( intermediateElement == null )
			{
                intermediateElement = new ExpansionButtonUIElement( this );
			}

            return intermediateElement;
        }
        #endregion // GetExpansionButtonUIElement

		#region GetGroupExpansionIndicatorUIElement
		private GroupExpansionIndicatorUIElement GetGroupExpansionIndicatorUIElement( UIElementsCollection oldElements )
		{
			GroupExpansionIndicatorUIElement intermediateElement = UIElement.ExtractExistingElement( oldElements, typeof( GroupExpansionIndicatorUIElement ), true ) as GroupExpansionIndicatorUIElement;
            
			if ( intermediateElement == null )
			{
                intermediateElement = new GroupExpansionIndicatorUIElement( this );
			}

			return intermediateElement;
		}
		#endregion // GetGroupExpansionIndicatorUIElement

        #region PositionTextElement

        private void PositionTextElement( UIElement textElement, ref AppearanceData appData )
        {
			UltraExplorerBar eb = this.ExplorerBar;
			// Themed drawing covers the whole rect, so text is placed inside the full rect;
			// otherwise it stays inside the borders.
			Rectangle headerRect = null != eb && !eb.ThemesActive ? this.RectInsideBorders : this.Rect;

			int textY = headerRect.Y + TextPaddingResolved.Top;
			int textHeight = headerRect.Height - ( TextPaddingResolved.Top + TextPaddingResolved.Bottom );

			int imageDifferenceInWidth = 0;

			// If the image is center aligned, then it doesn't affect the available text space
			//
			if ( null != appData.Image && appData.ImageHAlign != HAlign.Center )
			{
				Size groupHeaderImageSize = this.Group.ExplorerBar.GroupHeaderImageSize;
				imageDifferenceInWidth = groupHeaderImageSize.Width;
			}

			int textAvailableWidth = UltraExplorerBarUtility.GetWidthAvailableForHeaderText(
				this.Group, headerRect.Width, ref appData, this.IsNavigationPaneHeader );
			int textX2 = this.GetTextElementLeft( ref appData );

			// In Visual Studio 2005 style, adjust the text rect by the expansion indicator width and space offset
			// on either sides of the text.
			//
			if ( this.ExplorerBar.IsVisualStudio2005ToolboxStyle )
			{
				HeaderMetrics headerMetrics = this.ExplorerBar.Metrics.Header;

				if ( this.Group.IsInEditMode || !this.Group.SettingsResolved.ShowExpansionIndicator )
				{
					// Add the additional space after the expansion indicator or in place of it being
					// there in edit mode.
					//
					int additionalSpace = this.Group.IsInEditMode ? 0 : imageDifferenceInWidth 
						+ headerMetrics.ExpansionIndicatorHorizontalOffset;

					textX2 = headerRect.Left + additionalSpace;
					textAvailableWidth = headerRect.Width - additionalSpace;
				}
				else
				{
					// Example: offset 4 and indicator 9 reserve 13 pixels, and 17 when an image
					// sits between the indicator and the text.
					int excessSpace = headerMetrics.ExpansionIndicatorHorizontalOffset
						+ headerMetrics.ExpansionIndicatorWidthAndHeight;

					// There is both the image and expansion indicator on the left, so add additional 
					// space requirement.
					//
					if ( null != appData.Image )
						excessSpace += headerMetrics.ExpansionIndicatorHorizontalOffset;


					textX2 += excessSpace;
					textAvailableWidth -= excessSpace;
				}
			}

			textElement.Rect = new System.Drawing.Rectangle( textX2, textY, textAvailableWidth, textHeight );

			// Adjust height for maximum lines
			this.AdjustHeightForMaxLines( ref textElement );

			if ( this.ShouldDrawPressed )
				textElement.Rect = new System.Drawing.Rectangle( textElement.Rect.Left + 1, textElement.Rect.Top + 1, textElement.Rect.Width, textElement.Rect.Height );
		}
        #endregion // PositionTextElement

        #region GetTextElementLeft

		private int GetTextElementLeft( ref AppearanceData appData )
		{
			int imageDifferenceInWidth = 0;
			if ( null != appData.Image && appData.ImageHAlign != HAlign.Center )
			{
				Size groupHeaderImageSize = this.Group.ExplorerBar.GroupHeaderImageSize;
				imageDifferenceInWidth = groupHeaderImageSize.Width;
			}

			Rectangle groupHeaderRect = this.RectInsideBorders;
			int textX = groupHeaderRect.Left;
			
			// In a left voffset situation there is an additional offset
			// on the left side of the image
			//
			if ( null != appData.Image && appData.ImageHAlign == HAlign.Left )
				textX += ExplorerBar.Metrics.Header.ImagePadding.Left
						+ imageDifferenceInWidth + ExplorerBar.Metrics.Header.PaddingBetweenTextAndImage.Left;
			else
				textX += TextPaddingResolved.Left;

			return textX;
		}
        #endregion // GetTextElementLeft

        #region AdjustHeightForMaxLines

        private void AdjustHeightForMaxLines( ref UIElement textElement )
        {
            int maxLines = this.Group.SettingsResolved.MaxLines;

            // A single line keeps the rect from PositionTextElement; MaxLines 0 or below is not
            // special-cased here.
            if ( maxLines == 1 )
                return;

			AppearanceData appearanceData = new AppearanceData() ;
			AppearancePropFlags flags;
			flags = AppearancePropFlags.FontName |
				AppearancePropFlags.TextVAlign |
				AppearancePropFlags.FontBold |
				AppearancePropFlags.FontItalic |
				AppearancePropFlags.FontUnderline |
				AppearancePropFlags.FontStrikeout |
				AppearancePropFlags.FontSize;

			this.InitAppearance( ref appearanceData, ref flags );

			Font font = this.ExplorerBar.Font;
			Font altFont = null;
			
			if ( appearanceData.HasFontData )
			{
				altFont = appearanceData.CreateFont( font );

				if ( null != altFont )
					font = altFont;
			}
			
			Graphics textGraphics = DrawUtility.GetCachedGraphics( this.ExplorerBar );

			System.Drawing.SizeF textSizeF = DrawUtility.MeasureString( textGraphics, this.Group.Text, font,
					DrawUtility.GetGdiDrawStringFlags( this ) );

			Size textSize = new Size( (int)textSizeF.Width, (int)textSizeF.Height ) ;
			// The cached graphics must be released once measuring is done; the temporary font is
			// disposed as it was created only for measuring.
			DrawUtility.ReleaseCachedGraphics( textGraphics );

			if ( null != altFont )
				altFont.Dispose( );

			// Text that fits on one line needs no extra lines and stays single-line.
			if ( textSize.Width < textElement.Rect.Width )
				return;

			int maxHeight = textSize.Height;
			// Example: a 15-pixel line and MaxLines 3 cap the rect at 45 pixels; a 60-pixel rect
			// with middle alignment moves down by 7.
			maxHeight *= maxLines;

			if ( textElement.Rect.Height > maxHeight )
			{
				int offset = 0;

				if ( appearanceData.TextVAlign == VAlign.Middle )
				{
					offset = ( textElement.Rect.Height - maxHeight ) / 2;
				}
				else if ( appearanceData.TextVAlign == VAlign.Bottom )
				{
					offset = textElement.Rect.Height - maxHeight;
				}

				textElement.Rect = new Rectangle( textElement.Rect.Left, textElement.Rect.Top + offset, textElement.Rect.Width, maxHeight );
			}

            if ( textElement is TextUIElement )
            {
                ((TextUIElement)(textElement)).MultiLine      = true;
                ((TextUIElement)(textElement)).WrapText = true;
            }
        }

        #endregion // AdjustHeightForMaxLines

        #region InitializeImageUIElement
        private void InitializeImageUIElement( ImageUIElement imageElement, ref AppearanceData appData )
        {
            Padding imagePadding = this.ExplorerBar.Metrics.Header.ImagePadding;

            Rectangle groupHeaderRect = this.RectInsideBorders;

            Size groupHeaderImageSize = this.Group.ExplorerBar.GroupHeaderImageSize;
            int imageWidth  = groupHeaderImageSize.Width;
            int imageHeight = groupHeaderImageSize.Height; 

            // first position the element horizontally

            // calculate the left of the image rect depending on the specified halign
            // defaults to left justified
            int imageX = groupHeaderRect.Left + imagePadding.Left;

            if ( appData.ImageHAlign == HAlign.Right )
            {
                // A right-aligned image is placed left of the expand button, its paddings and the
                // gap to the text.
                imageX = groupHeaderRect.Right - this.ExplorerBar.Metrics.Header.ExpandButtonPadding.Right -
                        this.ExplorerBar.Metrics.Header.ExpandButtonSize.Width - 
                        this.ExplorerBar.Metrics.Header.ExpandButtonPadding.Left -
                        imagePadding.Right - imagePadding.Left -
                        this.ExplorerBar.Metrics.Header.PaddingBetweenTextAndImage.Right -
                        imageWidth;
            }
            else if ( appData.ImageHAlign == HAlign.Center )
            {
                // Example: a 100-wide rect at left 0 and a 16-wide image give imageX 42.
                imageX = (groupHeaderRect.Left + groupHeaderRect.Width / 2 - imageWidth / 2);   
            }
			else if ( this.ExplorerBar.IsVisualStudio2005ToolboxStyle )
			{
				if ( this.Group.SettingsResolved.ShowExpansionIndicator )
				{
					HeaderMetrics headerMetrics = this.ExplorerBar.Metrics.Header;
					// In the toolbox style a left image moves past the indicator, with the
					// horizontal offset applied on both its sides.
					imageX += headerMetrics.ExpansionIndicatorHorizontalOffset + headerMetrics.ExpansionIndicatorHorizontalOffset + headerMetrics.ExpansionIndicatorWidthAndHeight;
				}
			}

            // now position the element vertically
            // calculate the top of the image rect depending on the specified valign
            // explicity defaults to top justified
            int imageY = groupHeaderRect.Top + imagePadding.Top;

            if ( appData.ImageVAlign == VAlign.Middle )
            {
                imageY = (groupHeaderRect.Top + groupHeaderRect.Height / 2 - imageHeight / 2);
            }
            else if ( appData.ImageVAlign == VAlign.Bottom )
            {
                imageY = groupHeaderRect.Bottom - imagePadding.Bottom - imageHeight;
            }

			Color transparentColor = this.ExplorerBar.ImageTransparentColor;

			UltraExplorerBarUtility.ApplyTransparentColor( imageElement, transparentColor );

            imageElement.Scaled   = true;

            imageElement.Enabled = Group.EnabledResolved;
            imageElement.Shadowed = false;

            imageElement.Rect     = new System.Drawing.Rectangle( imageX, imageY, imageWidth, imageHeight ); 

            if ( this.ShouldDrawPressed )
                imageElement.Rect = new Rectangle( imageElement.Rect.Left + 1, imageElement.Rect.Top + 1, imageElement.Rect.Width, imageElement.Rect.Height );
        }
        #endregion // InitializeImageUIElement

        #region PositionExpansionButtonUIElement
        private void PositionExpansionButtonUIElement( ExpansionButtonUIElement expansionButtonElement, ref AppearanceData appData )
        {
            Rectangle groupHeaderRect = this.RectInsideBorders;

            // first position the element horizontally
            int expansionButtonX = groupHeaderRect.Right - this.ExplorerBar.Metrics.Header.BorderThickness.Right
                                   - this.ExplorerBar.Metrics.Header.ExpandButtonPadding.Right
                                   - this.ExplorerBar.Metrics.Header.ExpandButtonSize.Width;


            // position it vertically
            int expansionButtonY = 0;

            if ( this.ExplorerBar.IsViewStyleExplorerBar )
                expansionButtonY = (this.ExplorerBar.Metrics.Header.BorderThickness.Top);

            // In explorer-bar style the top border is added before halving, which moves the button
            // down by half the border.
            expansionButtonY = groupHeaderRect.Top + 
                               ( expansionButtonY + groupHeaderRect.Height - 
                                 this.ExplorerBar.Metrics.Header.ExpandButtonSize.Height ) /
                                 2;

            expansionButtonElement.Rect = new System.Drawing.Rectangle( expansionButtonX, expansionButtonY,
                                                                        this.ExplorerBar.Metrics.Header.ExpandButtonSize.Width,
                                                                        this.ExplorerBar.Metrics.Header.ExpandButtonSize.Height );
        }
        #endregion // PositionExpansionButtonUIElement

		#region PositionGroupExpansionIndicatorUIElement
		private void PositionGroupExpansionIndicatorUIElement( ExpansionIndicatorUIElement expansionIndicatorElement, ref AppearanceData appData )
		{
			HeaderMetrics headerMetrics = this.ExplorerBar.Metrics.Header;
			Rectangle headerRect = this.RectInsideBorders;
			int left = headerRect.Left + headerMetrics.ExpansionIndicatorHorizontalOffset;
			int top = headerRect.Top + ( headerRect.Height - headerMetrics.ExpansionIndicatorWidthAndHeight ) / 2;
            
			expansionIndicatorElement.Rect = new Rectangle( left, top, headerMetrics.ExpansionIndicatorWidthAndHeight, headerMetrics.ExpansionIndicatorWidthAndHeight );
		}
		#endregion // PositionGroupExpansionIndicatorUIElement

        #region VerifyHeaderHeightForHotTracking
		private bool VerifyHeaderHeightForHotTracking( )
		{
			// The cached header height must be dirtied before VerifyVisibleGroups runs; otherwise
			// the manager sees no height change and keeps its stale layout. The return value tells
			// the mouse handlers to invalidate the whole group area rather than just this header.
			if ( this.Group.DoesHeaderHeightChangeWithState( GroupHeaderState.HotTracking ) )
			{
				// Caching must be dirtied before calling VerifyVisibileGroups otherwise the caching
				// won't be dirtied as the header height will not be considered to have changed.
				// 
				this.Group.DirtyCachedHeaderHeight( );

				VisibleGroupsManager visibleGroupsMgr = this.ExplorerBar.VisibleGroupsManager;
				visibleGroupsMgr.VisibleGroupsDirty = true;
				visibleGroupsMgr.VerifyVisibleGroups( );

				return true;
			}

			return false;
		}
        #endregion // VerifyHeaderHeightForHotTracking

        #region IToolTipItem Interface Implementation

        #region GetToolTipInfo

        ToolTipInfo IToolTipItem.GetToolTipInfo( System.Drawing.Point mousePosition, Infragistics.Win.UIElement element, Infragistics.Win.UIElement previousToolTipElement, ToolTipInfo toolTipInfo ) 
        {
			UltraExplorerBar eb = this.ExplorerBar;

			// Show tool tip always if the navigation pane is collapsed.
			//
			if ( !eb.IsNavigationPaneCollapsed )
			{
				if ( !this.Group.EnabledResolved || !this.Group.SettingsResolved.ShowToolTips )
					return toolTipInfo;

				// Without explicit tooltip text, a tooltip appears only when the caption is
				// truncated.
				if ( !this.IsToolTipTextExplicitlySet && this.IsTextFullyVisible )
					return toolTipInfo;
			}

			toolTipInfo.ToolTipText = this.Group.ToolTipTextResolved;
			toolTipInfo.Location = this.ToolTipLocation;

			// The width is limited only for multi-line headers so the tooltip wraps like the
			// header text.
			if ( this.Group.SettingsResolved.MaxLines > 1 )
			{
				toolTipInfo.MaxWidth = this.ToolTipMaxWidth;
			}

            return toolTipInfo;
        }

        #endregion // GetToolTipInfo

        #endregion // IToolTipItem Interface Implementation

        #region PositionChildElements

        /// <summary>
        /// Overriden. Creates and positions the child elements of the header.
        /// </summary>
        protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.ChildElements;

			this.childElementsCollection = null;

			UltraExplorerBar eb = this.ExplorerBar;
			Rectangle rect = this.RectInsideButtonBorders;

			bool outlookHeader = eb.IsOutlookNavigationPaneStyle;
			bool isNavigationPaneHeader = outlookHeader && this.IsNavigationPaneHeader;
			bool navigationPaneCollapsed = outlookHeader && eb.IsNavigationPaneCollapsed;
			bool navigationPaneHeaderCollapsed = isNavigationPaneHeader && navigationPaneCollapsed;

			// Get the AppearanceData
			//
			AppearanceData appData = new AppearanceData();
			// Only alignment and image properties are requested here; the layout below needs
			// nothing else from the appearance.
			AppearancePropFlags userControlsFlag = AppearancePropFlags.TextHAlign |
				AppearancePropFlags.TextVAlign |
				AppearancePropFlags.ImageHAlign |
				AppearancePropFlags.ImageVAlign |
				AppearancePropFlags.Image	;
			this.InitAppearance( ref appData,  ref userControlsFlag );

			UIElement textUIElement = null;
            
			// Display a TextUIElement instead of an EmbeddableUIElement for the group
			// headers outside the navigation pane header.
			//
			if ( outlookHeader && !isNavigationPaneHeader )
			{
				// Headers outside the navigation pane header use a plain TextUIElement. A reused
				// element has MultiLine and WrapText reset because AdjustHeightForMaxLines may
				// have turned them on in an earlier pass.
				TextUIElement textElement  = UIElement.ExtractExistingElement( oldElements, typeof( TextUIElement ), true ) as TextUIElement;

				if ( null == textElement )
					textElement  = new TextUIElement( this, this.Group.Text );
                else
				{
					textElement.Text		= this.Group.Text;
					textElement.MultiLine = false;
					textElement.WrapText	= false;
				}
   
                if ( this.Group.SettingsResolved.UseMnemonics )
					textElement.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
				else
					textElement.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;

				textUIElement = textElement;
			}
			else
			{
				textUIElement = this.GetEmbeddableUIElement( oldElements );
			}

            // When the navigation pane is collapsed no text element is added at all, for every
            // header in the Outlook style, not only the navigation pane header. A group that
            // resolves no editor has no text element either.
            if ( !navigationPaneCollapsed && null != textUIElement )
            {
			    this.PositionTextElement( textUIElement, ref appData );
			    this.ChildElements.Add( textUIElement );
            }

            // Configure a child element for the image, if present.
			bool hasImage = ( null != appData.Image );

			// In Visual Studio 2005 toolbox style the image is dropped while the group is in edit
			// mode, so the editor gets the space the image would have taken.
			bool isVisualStudio2005ToolBox = eb.IsVisualStudio2005ToolboxStyle;

			// Don't show the image if in edit mode.
			//
			if ( isVisualStudio2005ToolBox && this.Group.IsInEditMode )
				hasImage = false;

			// Don't show the image in a collapsed navigation pane header.
			//
			if ( navigationPaneHeaderCollapsed )
				hasImage = false;

			if ( hasImage )
            {
				ImageUIElement imageElement = this.GetImageUIElement( oldElements, appData.GetImage( this.ImageList ) );
                
                this.InitializeImageUIElement( imageElement, ref appData );
                this.ChildElements.Add( imageElement );
            }

			// The explorer bar style gets an expand button on the right, while the Visual Studio
			// 2005 toolbox style gets a +/- indicator on the left; other view styles get neither
			// even when ShowExpansionIndicator is true.
			if ( !navigationPaneHeaderCollapsed && this.Group.SettingsResolved.ShowExpansionIndicator )
			{
				if ( eb.IsExplorerBarStyle )
				{
					ExpansionButtonUIElement expansionButtonElement = this.GetExpansionButtonUIElement( oldElements );
					this.PositionExpansionButtonUIElement( expansionButtonElement, ref appData );
					this.ChildElements.Add( expansionButtonElement );
				}
					
				// Show the +/- button indicator in Visual Studio 2005 style.
				//
				else if ( isVisualStudio2005ToolBox && !this.Group.IsInEditMode )
				{
					GroupExpansionIndicatorUIElement groupExpansionIndicatorElement = this.GetGroupExpansionIndicatorUIElement( oldElements );
					this.PositionGroupExpansionIndicatorUIElement( groupExpansionIndicatorElement, ref appData );
					this.ChildElements.Add( groupExpansionIndicatorElement );
				}
			}

			// Add the NavigationPaneExpansionButtonUIElement element for expanding and collapsing the
			// navigation pane area.
			//
			if ( isNavigationPaneHeader && eb.NavigationPaneExpansionButtonVisibleResolved )
			{
				// The button shows the collapse glyph while the pane is expanded and the expand
				// glyph while it is collapsed.
				bool collapseButtonvisible = !eb.IsNavigationPaneCollapsed;

				NavigationPaneExpansionButtonUIElement npbe = null;

				// Retrieve the existing element if available.
				//
				npbe = UIElement.ExtractExistingElement( oldElements,
					typeof( NavigationPaneExpansionButtonUIElement ), true )
					as NavigationPaneExpansionButtonUIElement;

				// If we didn't find one, create a new one.
				//
				if ( null == npbe )
					npbe = new NavigationPaneExpansionButtonUIElement( this, collapseButtonvisible );
				else
					npbe.Initialize( collapseButtonvisible );

				// Position the element.
				//
				this.PositionNavigationPaneExpansionButtonUIElement( npbe );

				// Finally add the element to our children.
				//
				this.ChildElements.Add( npbe );
			}
		}

		#endregion PositionChildElements

		#region Accessibility

		/// <summary>
		/// Returns true since the element is accessible.
		/// </summary>
		public override bool IsAccessibleElement
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Returns the accessible object that represents the header.
		/// </summary>
		public override System.Windows.Forms.AccessibleObject AccessibilityInstance
		{
			get
			{
				if ( !this.IsNavigationPaneHeader )
					return this.Group.AccessibilityObject;

				return this.Group.NavigationPaneHeaderAccesibleObject;
			}
		}

		#endregion // Accessibility

		#region PositionNavigationPaneExpansionButtonUIElement

		private static readonly int navigationPaneExpansionButtonPadding = 2;

		private void PositionNavigationPaneExpansionButtonUIElement( NavigationPaneExpansionButtonUIElement expansionButtonElement )
		{
			UltraExplorerBar explorerBar = this.ExplorerBar;
			Metrics metrics = explorerBar.Metrics;
			Rectangle rectInsideBorders = this.RectInsideBorders;
			Rectangle rectInside = this.RectInsideButtonBorders;
			Padding borderWidths = metrics.Header.BorderThickness;
			Size buttonSize = explorerBar.NavigationPaneExpansionButtonUIElementSize;
			// The button is kept at least 2 pixels shorter than the inner height, and square
			// within that limit, so it fits in short headers.
			buttonSize.Width = Math.Min( buttonSize.Width, rectInside.Height - 2 );
			buttonSize.Height = Math.Min( buttonSize.Height, rectInside.Height - 2 );

			Rectangle tmpRect = rectInsideBorders;

			// Set the x and y position.
			//
			tmpRect.X = tmpRect.Right - ( borderWidths.Right + navigationPaneExpansionButtonPadding + buttonSize.Width );
			// Example: a rect at Y 10 and 30 high with a 16-high button gives Y 10 + 15 - 8 = 17.
			tmpRect.Y = tmpRect.Y + rectInsideBorders.Height / 2;
			tmpRect.Y = tmpRect.Y - buttonSize.Height / 2;

			// Set the size.
			//
			tmpRect.Size = buttonSize;

			expansionButtonElement.Rect = tmpRect;
		}

		#endregion // PositionNavigationPaneExpansionButtonUIElement

		#region ShouldActivateGroupOnMouseDown

		/// <summary>
		/// Returns true if mouse down on the element activates the group.
		/// </summary>
		protected virtual bool ShouldActivateGroupOnMouseDown
		{
			get
			{
				return true;
			}
		}

		#endregion // ShouldActivateGroupOnMouseDown

		#region NotificationBadgeProvider

		/// <summary>
		/// Return the INotificationBadgeProvider for our element
		/// </summary>
		protected override INotificationBadgeProvider NotificationBadgeProvider
		{
			get
			{
				return this.Group;
			}
		}

		#endregion //NotificationBadgeProvider

		#region CreateUIAutomationProvider

		/// <summary>
		/// Returns a new UIA provider for a given element.
		/// </summary>

		protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider()
		{
			// A new provider is returned on each call; the stub comes from the selected group
			// header whichever header asks.
			return this.Group.GetSelectedGroupHeaderUiaProviderStub().Provider;
		}

		/// <summary>
		/// Gets the UIA provider for a given element.
		/// </summary>
		public override IRawElementProviderFragment UIAutomationProvider
		{
			get
			{
				return CreateUIAutomationProvider( );
			}
		}

		/// <summary>
		/// For a given element, this property controls whether the element will 
		/// appear on the UIA tree.
		/// </summary>
		public override bool IsUiaElement
		{
			get
			{
				// only show UIA tree elements for Outlook group headers
				if ( this.ExplorerBar.IsOutlookNavigationPaneStyle == false )
				{
					return false;
				}

				// and only do this for elements outside of the navigation group header area
				bool outsideNavigationGroupHeaderArea = false;
				// Only the selected header outside the navigation group header area appears in the
				// UIA tree.
				UIElement parent = this.GetAncestor( typeof( NavigationGroupHeaderAreaUIElement ) );
				if ( parent == null )
				{
					outsideNavigationGroupHeaderArea = true;
				}

				// only populate UIA tree with the selected group header in an Outlook instance
				if ( outsideNavigationGroupHeaderArea )
				{
					return this.Group.Selected;
				}

				return false;
			}
		}

		#endregion //CreateUIAutomationProvider
    }
	#endregion //UltraExplorerBarGroupHeaderUIElement Class

}
