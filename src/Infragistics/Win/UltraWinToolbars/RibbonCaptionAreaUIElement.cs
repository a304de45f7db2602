using System;
using System.Collections;
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars {

	#region RibbonCaptionAreaUIElement

	/// <summary>
	/// UIElement that represents the the caption area, including the space for controls such as the QuickAccessToolbar,
	/// quick customize tool and contextual tab group captions.
	/// </summary>
	public class RibbonCaptionAreaUIElement : UIElement, IElementSupportsGlass
	{
		#region Private Vars

		private RibbonCaptionUIElement captionElement			= null;
		private QatTopAreaUIElement qatAreaElement				= null;
		private QatQuickCustomizeToolUIElement customizeElement	= null;
		private RibbonAutoHideBarUIElement autoHideElement      = null;


		internal const int SCENIC_CONTEXTUALTABGROUP_LEFT_ADJUSTMENT  = +2;

		internal const int SCENIC_CONTEXTUALTABGROUP_WIDTH_ADJUSTMENT = +5;

		internal const int SCENIC_CONTEXTUALTABGROUP_BAR_HEIGHT = 4;

		internal const int OFFICE2013_CONTEXTUALTABGROUP_BAR_HEIGHT = 6;

		internal Rectangle captionAreaRectIncludingContextualTabGroups = Rectangle.Empty;

		#endregion //Private Vars

		#region Constructor

		internal RibbonCaptionAreaUIElement( RibbonAreaUIElement parent )
			: base( parent ) { }

		#endregion //Constructor

		#region Base Class Overrides

		#region IsUiaDelegatingElement

        /// <summary>
        /// Returns true.
        /// </summary>
        public override bool IsUiaDelegatingElement
        {
            get
            {
                return true;
            }
        }

		#endregion //IsUiaDelegatingElement

		#region ContinueDescendantSearch
		
		/// <summary>
		/// Indicates whether sub element search should continue before going to the specified element type and context combination.
		/// </summary>
		/// <param name="type">The type of element trying to be added.</param>
		/// <param name="contexts">An array associated with the element being added.</param>
		/// <returns>True if descendant search should continue; otherwise false.</returns>
		protected override bool ContinueDescendantSearch(Type type, object[] contexts)
		{
			//If trying to add a GroupUIElement it would normally just search above the ribbon area 
			//element for an element that matches. We want it to search within the ribbon area first.
			//
			if ( type == typeof(RibbonGroupUIElement) ||
				 type == typeof(TaskPaneToolbarUIElement) )
				return false;

			// only the toolbars hosted in the caption area are searched for here
			if ( contexts != null )
			{
				for ( int i = 0; i < contexts.Length; i++ )
				{
					UltraToolbarBase toolbar = contexts[i] as UltraToolbarBase;

					if ( toolbar != null )
						return toolbar is QuickAccessToolbar || toolbar is RibbonTabItemToolbar;
				}
			}

			return true;
		} 

		#endregion //ContinueDescendantSearch

		#region GetNonClientHitTestCode

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override int GetNonClientHitTestCode(System.Drawing.Point point)
		{
			return NativeWindowMethods.HTCAPTION;
		}
		#endregion //GetNonClientHitTestCode	
    
		#region InitAppearance

		/// <summary>
		/// Initializes the AppearanceData structure passed in to represent the appearance of the element
		/// </summary>
		/// <param name="appearance">AppearanceData struct to init</param>
		/// <param name="requestedProps">Indicates which properties are being requested</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps ) 
		{
            Ribbon ribbon = this.Ribbon;

            if ( null != ribbon )
                ribbon.ResolveCaptionAreaAppearance(ref appearance, ref requestedProps);

            base.InitAppearance(ref appearance, ref requestedProps);
		}
		#endregion // InitAppearance
    
		#region DrawBorders

		/// <summary>
		/// Draws the border of the caption area.
		/// </summary>
		/// <param name="drawParams">Drawing paramaters</param>
		protected override void DrawBorders( ref UIElementDrawParams drawParams )
		{
            Ribbon ribbon = this.Ribbon;

            if (Utilities.IsHighContrast == false &&
                !ribbon.IsOnGlassArea &&
                ribbon.ToolbarsManager.Style != ToolbarStyle.Office2010 &&
                ribbon.ToolbarsManager.Style != ToolbarStyle.Office2013 )
            {
                Color requestedBorderColor2 = drawParams.AppearanceData.BorderColor2;
                Color requestedBorderColor = drawParams.AppearanceData.BorderColor;
                Color color = SystemColors.InactiveCaption;

                switch (this.Ribbon.ToolbarsManager.StyleResolved)
                {
                    case ToolbarStyle.Office2003:
                        if (requestedBorderColor2 == Color.Empty)
                            requestedBorderColor2 = Office2003Colors.ToolbarGradientDark;

                        if (requestedBorderColor == Color.Empty)
                            requestedBorderColor = Office2003Colors.ToolbarGradientLight;

                        break;
                    case ToolbarStyle.Office2007:
                        if (requestedBorderColor2 == Color.Empty)
                            requestedBorderColor2 = Office2007ColorTable.Colors.RibbonCaptionAreaBottomInnerBorder;

                        if (requestedBorderColor == Color.Empty)
                            requestedBorderColor = Office2007ColorTable.Colors.RibbonCaptionAreaBottomOuterBorder;

                        color = Office2007ColorTable.Colors.RibbonCaptionAreaInactive;
                        break;
                    default:
                        if (requestedBorderColor2 == Color.Empty)
                            requestedBorderColor2 = SystemColors.Control;

                        if (requestedBorderColor == Color.Empty)
                            requestedBorderColor = SystemColors.ControlLightLight;

                        break;
                }

                if (!this.Ribbon.DrawCaptionAsActive && !this.Ribbon.IsOnGlassArea)
                {
                    requestedBorderColor2 = DrawUtility.CombineRgbColors(requestedBorderColor2, 0.6M, color, 0.4M);
                    requestedBorderColor = DrawUtility.CombineRgbColors(requestedBorderColor, 0.6M, color, 0.4M);
                }

                Pen pen1 = drawParams.GetPen(DrawCache.PenType.Solid, requestedBorderColor2);
                Pen pen2 = drawParams.GetPen(DrawCache.PenType.Solid2, requestedBorderColor);

                Rectangle rect = drawParams.Element.Rect;
                Point p1 = new Point(rect.Left, rect.Bottom - 2);
                Point p2 = new Point(rect.Right, rect.Bottom - 2);

                Point p3 = new Point(rect.Left, rect.Bottom - 1);
                Point p4 = new Point(rect.Right, rect.Bottom - 1);

                drawParams.Graphics.DrawLine(pen1, p1, p2);
                drawParams.Graphics.DrawLine(pen2, p3, p4);
            }

            base.DrawBorders(ref drawParams);
        }

        #endregion // DrawBorders

        #region PositionChildElements
		/// <summary>
		/// Positions the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// position the child elements within the non border rect
			Rectangle localRect = this.RectInsideBorders;

			// this will clear the focus within all sub elements quickly
            ArrayList oldElements = childElementsCollection != null ? new ArrayList( childElementsCollection ) : null;
            // Clearing the collection first means each pass starts empty; existing child elements
            // are reused only when pulled back out of oldElements through ExtractExistingElement.
            childElementsCollection = null;

			// Both width and height must be non-positive to stop here; a strip with zero height
			// but positive width still goes through layout.
			if (localRect.Height <= 0 && localRect.Width <= 0)
			{
				return;
			}

			Ribbon ribbon = this.Ribbon;

			if ( null == ribbon )
				return;

            UltraToolbarsDockArea dockArea = this.Control as UltraToolbarsDockArea;
            // This is true when the ribbon is in auto-hide display mode but this dock area is not
            // the auto-hide host. In that case the strip shows only the window buttons and the
            // auto-hide bar.
            bool isAutoHideRibbon = ribbon.DisplayModeResolved == RibbonDisplayMode.AutoHide && null != dockArea && !dockArea.IsAutoHideRibbon;

            bool isOffice2013StyleBackStageOpen = ribbon.IsOffice2013StyleBackStageOpen;

			Rectangle systemMenuRect = Rectangle.Empty;

			int paddingTopResolved = ribbon.Metrics.CaptionAreaPaddingTopResolved;

			if (ribbon.IsSystemMenuVisibleInCaption( true ) && !isAutoHideRibbon && !isOffice2013StyleBackStageOpen )
			{
				systemMenuRect = localRect;
				systemMenuRect.Width = Infragistics.Win.UltraWinToolbars.Ribbon.RibbonMetrics.SystemMenuIconSize.Width;

				int extraSystemMenuLeftMargin = 0;

				// Extra top padding above 4 pixels moves the system menu icon. On Windows 10 or
				// later with glass it shifts 5 right and 3 up in the normal window state;
				// otherwise it shifts 2 left, and 3 up when normal.
				if (paddingTopResolved > 4)
				{
                    UltraToolbarsManager tbManager = ribbon.ToolbarsManager;

                    if (tbManager.IsGlassSupportedResolved && Utilities.IsWin10OrLater )
                    {
                        if (tbManager.FormWindowState == System.Windows.Forms.FormWindowState.Normal)
                        {
                            extraSystemMenuLeftMargin = 5;
                            systemMenuRect.X += extraSystemMenuLeftMargin;
                            systemMenuRect.Y -= 3;
                        }
                    }
                    else
					{
						systemMenuRect.X -= 2;

						if (ribbon.ToolbarsManager.FormWindowState == System.Windows.Forms.FormWindowState.Normal)
							systemMenuRect.Y -= 3;
					}
				}

				// The 5-pixel Windows 10 margin is taken out of the remaining space as well as the
				// icon width, so later elements start to the right of the shifted icon.
				localRect.X += systemMenuRect.Width + extraSystemMenuLeftMargin;
				localRect.Width -= systemMenuRect.Width + extraSystemMenuLeftMargin;
			}

			FormCaptionButtons buttons = ribbon.GetCaptionAreaButtons( true, isAutoHideRibbon );

			Rectangle captionButtonRect = Rectangle.Empty;

			// Space for the window buttons is reserved even when no buttons are shown if the form
			// has a glass area. The system still draws its own buttons there.
			if ( FormCaptionButtons.None != buttons || this.Ribbon.ToolbarsManager.HasGlassArea)
			{
                Size captionSize = ribbon.Metrics.GetCaptionButtonsSize( true, isAutoHideRibbon );
				int width = captionSize.Width;
				int height = captionSize.Height;

				// This rectangle spans every window button. The per-button layout at the end
				// consumes it from the right, one button at a time.
				captionButtonRect = new Rectangle(localRect.Right - width, localRect.Y, width, height);

				// center the rect within the caption area
				DrawUtility.AdjustVAlign(VAlign.Middle, ref captionButtonRect, localRect);
	
				// remove the width of the buttons so that the contextual tab groups 
				// don't get drawn there
				localRect.Width -= width;
			}

            if (isAutoHideRibbon && !isOffice2013StyleBackStageOpen)
			{
				Size size = ribbon.Metrics.GetCaptionButtonSize(SystemButtonId.RibbonDisplayOptions);
				// The auto-hide bar fills the whole remaining width. It takes its Y from the
				// button strip, so it lines up with the window buttons.
				Rectangle autoHideRect = new Rectangle( localRect.X, captionButtonRect.Y, localRect.Width, size.Height );

				if (0 < autoHideRect.Width)
				{
					this.AutoHideElement.Rect = autoHideRect;
					this.ChildElements.Add(this.AutoHideElement);
				}
			}
			else
			{
                Rectangle captionRect = localRect;
                Rectangle rectContextTabGrps = Rectangle.Empty;

				#region Positioning of Non-auto-hide elements

                // When the Office 2013 style backstage is open, the orb, quick access toolbar and
                // contextual tab groups are skipped and only the caption is placed.
                if (false == isOffice2013StyleBackStageOpen)
                {

                    if (ribbon.FileMenuButtonStyleResolved == FileMenuButtonStyle.Orb)
                    {
                        Size orbBtnSize = Infragistics.Win.UltraWinToolbars.Ribbon.RibbonMetrics.ApplicationMenuButtonSize;
                        localRect.X += orbBtnSize.Width;
                        localRect.Width -= orbBtnSize.Width;
                    }

                    #region Qat Above The Ribbon

                    if (ribbon.IsQatAboveRibbon)
                    {

                        // position the Quick Access Toolbar
                        int qatWidth = ribbon.Metrics.QatExtentOnTop;

                        bool qatHasExtent = qatWidth > 0;

                        Rectangle qatRect = localRect;
                        qatRect.Width = qatWidth;

                        // The toolbar is stretched upward by the overlap, keeping its bottom edge
                        // where it was while letting it reach into the top padding.
                        qatRect.Y -= ribbon.Metrics.QatCaptionAreaOverlapResolved;
                        qatRect.Height += ribbon.Metrics.QatCaptionAreaOverlapResolved;

						// -3 to remove the title bar padding for the ribbon on glass when
						// we're in normal state.
						//
                        if (ribbon.Style == RibbonStyle.Scenic || ribbon.Style == RibbonStyle.Office2010 )
                        {
                            if (ribbon.IsOnGlassArea)
                            {
                                if (ribbon.ToolbarsManager.FormWindowState == System.Windows.Forms.FormWindowState.Normal)
                                {
                                    qatRect.Y -= 3;
                                }
                            }
                        }


						if ( ribbon.Style == RibbonStyle.Scenic || ribbon.Style == RibbonStyle.Office2010 )
						{
							// Scenic and Office2010 put a leading separator before the toolbar: 10
							// pixels wide for Scenic, 4 for Office2010. The space is reserved even
							// in high contrast, where no image is drawn.
							int separatorWidth = 10;

							if ( !Utilities.IsHighContrast )
							{
								// For Office2010 this Scenic element is replaced just below; only
								// the final instance is added.
								ImageUIElement topSep = new ImageUIElement(this, ribbon.ToolbarsManager.QatTopSeparatorBitmap);

								if (ribbon.Style == RibbonStyle.Office2010)
								{
									topSep = new ImageUIElement(this, ribbon.ToolbarsManager.Office2010QATTopSeparatorBitmap);
									separatorWidth = 4;
								}

								topSep.CenterImage = true;
								topSep.Rect = new Rectangle(qatRect.X, qatRect.Y, separatorWidth, qatRect.Height);
								this.ChildElements.Add(topSep);
							}

							qatRect.X += separatorWidth;

							localRect.X += separatorWidth;
							localRect.Width -= separatorWidth;
						}
						
						// With the orb, the toolbar starts 7 pixels further left and is 7
						// narrower, so it tucks against the orb. For example, an extent of 100
						// becomes 93.
						if (qatHasExtent && ribbon.FileMenuButtonStyleResolved == FileMenuButtonStyle.Orb)
                        {
                            qatWidth = qatWidth - 7;
                            qatRect.X = qatRect.X - 7;
                        }



                        // Check to see if there is enough room to render the QatArea
                        //
                        if (qatWidth <= localRect.Width)
                        {

                            // adjust the rect used to calculate how much space will be left for the caption element
                            localRect.X += qatWidth;
                            localRect.Width -= qatWidth;

                            // during design time the Qat will not (necessarily) have the correct width/height
                            // so give it the width/height of the area at this point
                            this.QatAreaElement.Rect = qatRect;
                            	

							if ( qatHasExtent )
							{
								this.ChildElements.Add(this.QatAreaElement);

								// A 1-pixel gap follows the toolbar, and it applies only when the
								// toolbar is actually shown.
								localRect.X += 1;
								localRect.Width -= 1;

								if ( ribbon.Style == RibbonStyle.Office2010 )
								{
									if ( !Utilities.IsHighContrast )
									{
										ImageUIElement topSep = new ImageUIElement(this, ribbon.ToolbarsManager.Office2010QATTopSeparatorBitmap);
										topSep.CenterImage = true;
										topSep.Rect = new Rectangle(localRect.X, qatRect.Y, 4, qatRect.Height);
										this.ChildElements.Add(topSep);
									}

									localRect.X += 4;
									localRect.Width -= 4;
								}
							}

                            // Position the Quick Access Toolbar's Customize area
                            Rectangle quickCustomizeRect = localRect;
                            quickCustomizeRect.Width = ribbon.Metrics.QatCustomizeButtonWidth;

                            // The customize button is dropped when the space left is narrower than
                            // the button. It takes its Y and height from the inner area of the
                            // toolbar.
                            if (localRect.Width >=  quickCustomizeRect.Width)
                            {
                                Rectangle outerQatRect = this.QatAreaElement.RectInsideBorders;
                                quickCustomizeRect.Y = outerQatRect.Y;
                                quickCustomizeRect.Height = outerQatRect.Height;

                                // adjust the rect used to calculate how much space will be left for the caption text
                                localRect.X += quickCustomizeRect.Width + 2;
                                // The extra 2 pixels leave a gap between the customize button and
                                // the caption text.
                                localRect.Width -= quickCustomizeRect.Width + 2;

                                // set then element's rect and add it to the collection.
                                this.CustomizeElement.Rect = quickCustomizeRect;
                                this.ChildElements.Add(this.CustomizeElement);

								if ( ribbon.Style == RibbonStyle.Scenic )
								{
									if ( !Utilities.IsHighContrast )
									{
										ImageUIElement topSep = new ImageUIElement(this, ribbon.ToolbarsManager.QatTopSeparatorBitmap);
										topSep.CenterImage = true;
										topSep.Rect = new Rectangle(localRect.X, qatRect.Y, 10, qatRect.Height);
										this.ChildElements.Add(topSep);
									}

									localRect.X += 10;
									localRect.Width -= 10;
								}
                            }
                        }
                    }
                    #endregion //Qat Above The Ribbon

                    // Now position the caption element itself (let it fill in the rest of the area)
                    captionRect = localRect;

                    rectContextTabGrps = localRect;

                    // This covers the full element height from the top, not only the padded inner
                    // area, for use when painting the contextual tab group band.
                    this.captionAreaRectIncludingContextualTabGroups = localRect;

                    this.captionAreaRectIncludingContextualTabGroups.Y = this.Rect.Y;
                    this.captionAreaRectIncludingContextualTabGroups.Height = this.Rect.Height;

                    #region Contextual Tab Groups
                    // Contextual group captions are positioned only when there is width left after
                    // the toolbar.
                    if (ribbon.Metrics.ShowContextualTabGroupCaptions && localRect.Width > 0)
                    {
                        // the area covered by the contextual tab group captions
                        Rectangle tabGroupCaptionsRect = Rectangle.Empty;

                        if (ribbon.ContextualTabGroups.Count > 0 )
                        {
                            Infragistics.Win.UltraWinTabs.ITabItem leftTabItem = ribbon.TabManager.FirstDisplayedTabItem;

                            // added this so that we can simply check if the group is null or not
                            ContextualTabGroup cachedTabGroup = null;

                            // Since the position of the caption entry has the overlap removed
                            // we need to add back the overlap for calculations whenever we
                            // adjust the top/bottom of that rect.
                            // 
                            Rectangle captionRectWithOverlap = captionRect;
                            // The caption rect lost a pixel of overlap with the tabs, so that
                            // pixel is added back before it is used to clip the group captions.
                            captionRectWithOverlap.Height += 1;

                            // Since we can't rely on the contextualtabgroup.Tabs collection
                            // we need to calculate the intersecting region for the groups.
                            // When we find a tab item from a group that intersects that 
                            // group's caption then we'll split the caption region.
                            // 
                            Rectangle tabGroupRect = Rectangle.Empty;

                            // Visible tabs are walked left to right. Runs of adjacent tabs that
                            // share a contextual group are merged into one rectangle, and a group
                            // caption is placed whenever the run ends.
                            while (leftTabItem != null)
                            {
                                RibbonTab tab = leftTabItem as RibbonTab;

                                if (tab != null)
                                {
                                    // we need to run this at least once to handle the case where the
                                    // tab at diff display index is part of a contextual tab group
                                    //
                                    if (tab.ContextualTabGroup != null || cachedTabGroup != null)
                                    {
                                        // Get the ui element for this tab to process
                                        UIElement tabElement = ribbon.TabManager.GetUIElement(leftTabItem);

                                        Rectangle tabRect = tabElement == null ? Rectangle.Empty : tabElement.Rect;


                                        // The group changed, so the cached run is finished. If the
                                        // new tab overlaps the run's bounds, the overlap is
                                        // trimmed from the new tab, or else from the end of the
                                        // run, so the two captions don't overlap.
                                        if (tab.ContextualTabGroup != cachedTabGroup && cachedTabGroup != null)
                                        {
                                            if (tabRect.IntersectsWith(tabGroupRect))
                                            {
                                                if (tabRect.Left < tabGroupRect.Right)
                                                {
                                                    int delta = tabGroupRect.Right - tabRect.Left;
                                                    tabRect.X += delta;
                                                    tabRect.Width -= delta;
                                                }
                                                else if (tabRect.Right > tabGroupRect.Left)
                                                {
                                                    int delta = tabRect.Right - tabGroupRect.Left;
                                                    tabGroupRect.X += delta;
                                                    tabGroupRect.Width -= delta;
                                                }
                                            }

                                            PositionTabGroupCaptionElement(oldElements, cachedTabGroup, tabGroupRect, captionRectWithOverlap, ref tabGroupCaptionsRect);

                                            //We have moved on from the ContextualTabGroup in question
                                            cachedTabGroup = null;
                                        }
                                        else
                                        {
                                            // adjoining items in the same group are kept adjacent without
                                            // any spacing between them
                                            if (cachedTabGroup == null)
                                            {
                                                // At the start of a run, negative inter-tab spacing
                                                // (overlapping tabs) is removed from the first tab's
                                                // left edge. For example, spacing -2 moves X right
                                                // by 2 and cuts 2 from the width. The first visible
                                                // tab is left as it is.
                                                if (leftTabItem != ribbon.TabManager.FirstVisibleTabItem)
                                                {
                                                    if (ribbon.TabManager.InterTabSpacingResolved < 0)
                                                    {
                                                        tabRect.X += -ribbon.TabManager.InterTabSpacingResolved;
                                                        tabRect.Width -= -ribbon.TabManager.InterTabSpacingResolved;
                                                    }
                                                }
                                            }
                                        }

                                        //If UIElement does not exist then there are no more tab items to process
                                        if (tabElement == null)
                                            break;

                                        if (cachedTabGroup == null)
                                        {
                                            tabGroupRect = tabRect;
                                        }
                                        else
                                        {
                                            tabGroupRect = Rectangle.Union(tabGroupRect, tabRect);
                                        }

                                        // This can be null for a tab outside any group. The next
                                        // tab then starts no run unless it has a group of its own.
                                        cachedTabGroup = tab.ContextualTabGroup;
                                    }
                                }

                                leftTabItem = ribbon.TabManager.GetNextVisibleTabItemInRow(leftTabItem);
                            }

                            // This closes the last run when the walk ends while still inside a
                            // group.
                            if (cachedTabGroup != null)
                            {
                                PositionTabGroupCaptionElement(oldElements, cachedTabGroup, tabGroupRect, captionRectWithOverlap, ref tabGroupCaptionsRect);
                            }
                        }

                        //Check if the tabGroupCaptionsRect is not empty
                        if (!tabGroupCaptionsRect.IsEmpty)
                        {
                            // Take out the left over space
                            captionRect.Width = (tabGroupCaptionsRect.Left - captionRect.Left);
                            rectContextTabGrps.X = tabGroupCaptionsRect.Right;
                            rectContextTabGrps.Width = (localRect.Right - tabGroupCaptionsRect.Right);

                            if (ribbon.Style == RibbonStyle.Scenic || ribbon.Style == RibbonStyle.Office2013 || ribbon.Style == RibbonStyle.Office2010 )
                            {
                                // Scenic, Office2013 and Office2010 keep a 3-pixel gap after the
                                // last group caption.
                                rectContextTabGrps.X += 3;
                                rectContextTabGrps.Width -= 3;
                            }
                        }
                    }
                    #endregion //Contextual Tab Groups
                }

				#endregion //Positioning of Non-auto-hide elements


                Rectangle rect;

                // Set the correct rect for the caption
                // If there's not enough space for the caption text to the left of the
                // ct group captions, then put it to their right.
                //
                if ((ribbon.Style == RibbonStyle.Scenic || ribbon.Style == RibbonStyle.Office2013 || ribbon.Style == RibbonStyle.Office2010) &&
                    (captionRect.Width < rectContextTabGrps.Width))
                {
                    AppearanceData cachedAppearance = new AppearanceData();
                    AppearancePropFlags cachedRequestProperties = AppearancePropFlags.FontData;

                    ribbon.ResolveCaptionAreaAppearance(ref cachedAppearance, ref cachedRequestProperties);
                    Font scaledFont = null;
                    // This tracks whether scaledFont was created here and so must be disposed. The
                    // control's own font must never be disposed.
                    bool scaledFontIsLocalCopy = true;
                    try
                    {
                        scaledFont = cachedAppearance.CreateFont(this.Control.Font);
                        if (scaledFont == null)
                        {
                            scaledFont = this.Control.Font;
                            scaledFontIsLocalCopy = false;
                        }

                        Graphics g = this.Control.CreateGraphics();
                        try
                        {
                            string sampleText;
                            if (ribbon.Style == RibbonStyle.Scenic)
                            {
                                // Scenic measures a fixed sample width instead of the real caption
                                // text.
                                sampleText = "WWWWWWWW";
                            }
                            else
                            {
                                sampleText = ribbon.Metrics.ParsedRibbonCaption.GetText(true);
                            }

                            SizeF captionTextSize = DrawUtility.MeasureString(g, sampleText, scaledFont);



                            float captionTextWidth = captionTextSize.Width;

                            if (captionRect.Width < captionTextWidth)
                            {
                                rect = rectContextTabGrps;
                            }
                            else
                                rect = captionRect;
                        }
                        finally
                        {
                            g.Dispose();
                        }
                    }
                    finally
                    { // we need to cleanup the font
                        if (scaledFontIsLocalCopy && scaledFont != null)
                        { scaledFont.Dispose(); scaledFont = null; }
                    }

                }
                else
                {
                    switch (ribbon.Style)
                    {
                        case RibbonStyle.Scenic:
                        case RibbonStyle.Office2013:
                        case RibbonStyle.Office2010:
                            // simply pick the largest of the two.
                            rect = captionRect;
                            if (captionRect.Width < rectContextTabGrps.Width)
                                rect = rectContextTabGrps;
                            break;
                        // Other styles use the left space only when it is strictly wider; on a tie
                        // the right space wins.
                        default:
                            if (captionRect.Width > rectContextTabGrps.Width)
                            {
                                rect = captionRect;
                            }
                            else
                            {
                                rect = rectContextTabGrps;
                            }
                            break;
                    }
                }

                if (rect.Width > 0)
                {
                    // This matches the system menu's 3-pixel upward shift for tall top padding in
                    // the normal window state, so the caption lines up with it.
                    if (paddingTopResolved > 4)
                    {
                        if (ribbon.ToolbarsManager.FormWindowState == System.Windows.Forms.FormWindowState.Normal)
                            rect.Y -= 3;
                    }

                    this.CaptionElement.Rect = rect;
                    this.ChildElements.Add(this.CaptionElement);
                }

            }


			// position the caption buttons. do this last because we need to know
			// how much of the caption remaining so we can align the buttons 
			// with the theme
			if ( FormCaptionButtons.None != buttons)
			{
				bool hasClose	= (0 != (buttons & FormCaptionButtons.Close));
				bool hasMax		= (0 != (buttons & FormCaptionButtons.Maximize));
				bool hasRestore	= (0 != (buttons & FormCaptionButtons.Restore));
				bool hasMin		= (0 != (buttons & FormCaptionButtons.Minimize));
				bool hasHelp	= (0 != (buttons & FormCaptionButtons.ContextHelp));
                bool hasRibbonDisplayOption = 0 != (buttons & FormCaptionButtons.RibbonDisplayOptions);
				// This is true only when the help button and the ribbon display options button
				// appear together with at least one of minimize, maximize or restore.
				bool moveMinMaxRestoreInFrontOfHelp = hasHelp && hasRibbonDisplayOption && (hasMin || hasMax || hasRestore);

				// Office 2013 places the context help button after the ribbon display options button
				bool swapCloseWithHelp = moveMinMaxRestoreInFrontOfHelp && hasClose &&
					this.Ribbon.ToolbarsManager.StyleResolved == Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2013;

				if (hasClose)
					captionButtonRect = PositionCaptionButton(ribbon, captionButtonRect, SystemButtonId.Close, oldElements);

				if (hasMax)
					captionButtonRect = PositionCaptionButton(ribbon, captionButtonRect, SystemButtonId.Maximize, oldElements);

				if (hasRestore)
					captionButtonRect = PositionCaptionButton(ribbon, captionButtonRect, SystemButtonId.Restore, oldElements);

				if (hasMin)
					captionButtonRect = PositionCaptionButton(ribbon, captionButtonRect, SystemButtonId.Minimize, oldElements);

				if (hasHelp && !swapCloseWithHelp)
					captionButtonRect = PositionCaptionButton(ribbon, captionButtonRect, SystemButtonId.ContextHelp, oldElements);

				if (hasRibbonDisplayOption)
					captionButtonRect = PositionCaptionButton(ribbon, captionButtonRect, SystemButtonId.RibbonDisplayOptions, oldElements);

				if (swapCloseWithHelp)
					captionButtonRect = PositionCaptionButton(ribbon, captionButtonRect, SystemButtonId.ContextHelp, oldElements);

			}

			if (!systemMenuRect.IsEmpty)
			{
				SystemMenuTool systemMenuTool = ribbon.ToolbarsManager.CaptionSystemMenu;

				if (systemMenuTool != null)
				{
					UIElement existingElement = UIElement.ExtractExistingElement(oldElements, systemMenuTool.GetToolbarUIElementType(), true, systemMenuTool) as UIElement;

					existingElement = systemMenuTool.GetToolbarUIElement(this, existingElement, systemMenuTool.DrawAsActive, systemMenuTool.IsPressed);
					existingElement.Rect = systemMenuRect;

					this.ChildElements.Add(existingElement);
				}
			}
		}

		/// <summary>
		/// Places one window button at the right edge of workRect and returns workRect narrowed by
		/// the button's width plus any padding. The returned Y and height stay unchanged.
		/// </summary>
		private Rectangle PositionCaptionButton(Ribbon ribbon, Rectangle workRect, SystemButtonId id, ArrayList oldElements)
		{
			Size buttonSize = ribbon.Metrics.GetCaptionButtonSize(id);
			Rectangle buttonRect = new Rectangle(workRect.Right - buttonSize.Width, workRect.Y, buttonSize.Width, buttonSize.Height);

			// remove the width of the button so that the contextual tab groups 
			// don't get drawn there
			workRect.Width -= buttonSize.Width;

			// Need to verify the general UIManager in case there is no manager on the form.
			UltraToolbarsManager tbManager = ribbon.ToolbarsManager;
			// A 2-pixel gap is added after every button when themes are active, and otherwise only
			// after Close. This is skipped for the Office2007 style unless the form display style
			// is StandardWithRibbon.
			if (null != tbManager && 
				(tbManager.StyleResolved != ToolbarStyle.Office2007 || tbManager.FormDisplayStyleResolved == FormDisplayStyle.StandardWithRibbon))
			{
				// This padding is more a property of themes than the explicit style so check
				// to see if the skin is enabled.
				//
				if (tbManager.ThemesActive)
					workRect.Width -= 2;
				else if (id == SystemButtonId.Close)
					workRect.Width -= 2;
			}
	
			RibbonCaptionButtonUIElement captionButtonElement = 
				UIElement.ExtractExistingElement(oldElements, typeof(RibbonCaptionButtonUIElement), true, id) as RibbonCaptionButtonUIElement;

			// An existing button element is matched by its id and reinitialized for reuse; a new
			// one is created only when none matches.
			if ( null == captionButtonElement )
				captionButtonElement = new RibbonCaptionButtonUIElement(this, ribbon, id);
			else
				captionButtonElement.InitializeElement(ribbon);

			captionButtonElement.Rect = buttonRect;
			this.ChildElements.Add(captionButtonElement);

			return workRect;
		}

		/// <summary>
		/// Places the caption for one contextual tab group above the tabs in tabItemRect, clipped
		/// to captionRect. The caption's bounds are added to contextGroupsRect.
		/// </summary>
		internal void PositionTabGroupCaptionElement(ArrayList oldElements, ContextualTabGroup tabGroup, Rectangle tabItemRect, Rectangle captionRect, ref Rectangle contextGroupsRect)
		{
			// position the current ContextualTabGroup
			Rectangle groupCaptionRect = tabItemRect;
			groupCaptionRect.Y = captionRect.Y;

			if (this.Ribbon.Style == RibbonStyle.Scenic || this.Ribbon.Style == RibbonStyle.Office2013 || this.Ribbon.Style == RibbonStyle.Office2010 )
			{
				// For these styles the caption is widened to reach 2 pixels left and 3 right of
				// the tabs. For example, tabs at X 100, width 60, give a caption at X 98, width
				// 65.
				groupCaptionRect.X -= 2;
				groupCaptionRect.Width += 5;
			}

			groupCaptionRect.Intersect(captionRect);

			// since we might not have found any tabs in this group, we
			// need to skip it since it would cover the whole caption area.
			if (groupCaptionRect.Width == 0)
				return;

			if (this.Ribbon.Style == RibbonStyle.Office2010)
			{
				if (this.Ribbon.ToolbarsManager.FormWindowState == System.Windows.Forms.FormWindowState.Maximized)
				{
					groupCaptionRect.Y = this.Ribbon.Metrics.CaptionAreaPaddingTopResolved + 1;
					// From here on, the caption's height ends at the top of the tabs, with a
					// 1-pixel gap except for Office2010 when maximized. A caption below the tabs'
					// top would come out with a negative height.
					groupCaptionRect.Height = tabItemRect.Y - groupCaptionRect.Y;
				}
				else
				{
					groupCaptionRect.Y = 4;
					groupCaptionRect.Height = tabItemRect.Y - groupCaptionRect.Y - 1;
				}
			}
			else if (this.Ribbon.Style == RibbonStyle.Scenic)
			{
				groupCaptionRect.Y = SCENIC_CONTEXTUALTABGROUP_BAR_HEIGHT;
				groupCaptionRect.Height = tabItemRect.Y - groupCaptionRect.Y - 1;
			}
			else if (this.Ribbon.Style == RibbonStyle.Office2013)
			{
				groupCaptionRect.Height = tabItemRect.Y - groupCaptionRect.Y - 1;
			}
			else
			{
				groupCaptionRect.Y = captionRect.Y;
				groupCaptionRect.Height = captionRect.Height;
			}

			ContextualTabGroupCaptionUIElement elem = UIElement.ExtractExistingElement(oldElements, typeof(ContextualTabGroupCaptionUIElement), true, tabGroup) as ContextualTabGroupCaptionUIElement;

			if (elem == null)
				elem = new ContextualTabGroupCaptionUIElement(this);

			elem.Initialize(tabGroup);
			elem.Rect = groupCaptionRect;
			this.ChildElements.Add(elem);

			// use the union of the rects used to display
			// the contextualTabGroup captions
			if ( contextGroupsRect.IsEmpty )
				contextGroupsRect = groupCaptionRect;
			else
				contextGroupsRect = Rectangle.Union(groupCaptionRect, contextGroupsRect);

		}
		#endregion // PositionChildElements
    
		#region RectInsideBorders

		/// <summary>
		/// Gets the rectangle that is inside the borders of this element including all scroll, window, and deadspace region.
		/// Use this method instead of the RectInsideBorders, which only takes into account the border style, when positioning and
		/// resizing child elements, calculating scrollable extent, etc. so that the scroll, window and deadspace region is considered.
		/// <seealso cref="UIElement.RectInsideBorders"/>
		/// </summary>
		public override Rectangle RectInsideBorders
		{
			get
			{
				Rectangle rect = this.Rect;

				Ribbon ribbon = this.Ribbon;

				if (ribbon != null)
				{
					int paddingTop = ribbon.Metrics.CaptionAreaPaddingTopResolved;

					// The top padding and bottom padding are taken out of the height, and the top
					// padding also moves Y down. With no ribbon, it falls back to 4 pixels at the
					// top and 2 at the bottom.
					rect.Height -= (paddingTop + ribbon.Metrics.CaptionAreaPaddingBottomResolved);
					rect.Y += paddingTop;
				}
				else
				{
					int offsetTop = 4;

					rect.Height -= (offsetTop + 2);
					rect.Y += offsetTop;
				}

				if (this.parentElement != null)
					rect.Intersect(this.parentElement.RectInsideBorders);

				return rect;
			}
		}
		#endregion //RectInsideBorders	

		#region UIRole

		/// <summary>
		/// Returns or sets the element's role.
		/// </summary>
		/// <remarks>
		/// <para class="body">The role of the element will determine what appearance will be used and the dimensions of the element.</para>
		/// <para class="body">The UIRole may be established on this element directly or at a parent element level.</para>
		/// </remarks>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{ 
			get
			{ 
				Ribbon ribbon = this.Ribbon;

				if (ribbon == null)
					return null;

				return StyleUtils.GetRole(ribbon.ToolbarsManager, StyleUtils.Role.RibbonCaptionArea); 
			} 
		}

		#endregion //UIRole

		#region DrawTheme
		/// <summary>
		/// Draws the theme background for the element
		/// </summary>
		/// <param name="drawParams">Struct used to pass required values</param>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams ) 
		{
			Ribbon			ribbon	= this.Ribbon;
			// The ribbon is dereferenced without a null check, even though other members of this
			// class check it.
			UltraToolbarsManager tbManager = ribbon.ToolbarsManager;
			

			if ( null == tbManager )
				return base.DrawTheme( ref drawParams );
            
			// Only the themed form border style draws the system caption theme; all other styles
			// use the base drawing.
			if ( tbManager.CurrentToolbarFormBorderStyle != ToolbarFormBorderStyle.Themed )
				return base.DrawTheme( ref drawParams );

			bool isActive = tbManager.DrawCaptionAsActive;

			Rectangle rect = this.Rect;

			ThemedWindow.WindowEnabledState enabledState = !this.Enabled ? 
				ThemedWindow.WindowEnabledState.Disabled :
				isActive ? ThemedWindow.WindowEnabledState.Active : ThemedWindow.WindowEnabledState.Inactive;

			XPThemes.Window.DrawWindowCaption( false, ThemedWindow.WindowState.Normal, enabledState, ref drawParams, rect, drawParams.InvalidRect );

			return true;
		}
		#endregion //DrawTheme

		#region DrawBackColor
		/// <summary>
		/// Draws the back color and texture for the element.
		/// </summary>
		/// <param name="drawParams">Structure that contains the graphics and clipping information.</param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// Office2010 with a vertical gradient skips the back color fill entirely.
			if (this.Ribbon.Style == RibbonStyle.Office2010 && drawParams.AppearanceData.BackGradientStyle == GradientStyle.Vertical)
				return;

			base.DrawBackColor(ref drawParams);


		}
		#endregion //DrawBackColor
		#endregion //Base Class Overrides

		#region Properties

		private RibbonAutoHideBarUIElement AutoHideElement
		{
			get
			{
				if (this.autoHideElement == null)
				{
					this.autoHideElement = new RibbonAutoHideBarUIElement(this);
				}

				return this.autoHideElement;
			}
		}

		private RibbonCaptionUIElement CaptionElement
		{
			get 
			{
				if ( null == this.captionElement )
					this.captionElement = new RibbonCaptionUIElement(this);

				return this.captionElement; 
			}
		}

		private QatQuickCustomizeToolUIElement CustomizeElement
		{
			get 
			{
				// The element is rebuilt whenever the quick access toolbar's customize tool
				// instance changes, so it never points to an old tool.
				if ( null == this.customizeElement || 
					 this.customizeElement.Tool != this.Ribbon.QuickAccessToolbar.QuickCustomizeTool )
				{
					this.customizeElement = new QatQuickCustomizeToolUIElement(this, this.Ribbon.QuickAccessToolbar.QuickCustomizeTool);
				}
				return this.customizeElement;
			}
		}

		private QatTopAreaUIElement QatAreaElement 
		{
			get 
			{
				if ( null == this.qatAreaElement )
					this.qatAreaElement = new QatTopAreaUIElement(this);

				return this.qatAreaElement; 
			}
		}

		private Ribbon Ribbon
		{
			// This returns null when no Ribbon context is found. Some callers check for that and
			// others do not.
			get	{ return this.GetContext(typeof(Ribbon)) as Ribbon; }
		}
		#endregion //Properties

        #region IElementSupportsGlass Members

        bool IElementSupportsGlass.ShouldDrawTextWithGlow
        {
            get { return null != this.Ribbon && this.Ribbon.DrawCaptionTextWithGlow; }
        }

        bool IElementSupportsGlass.SupportsGlass
        {
            get 
            {
                Ribbon ribbon = this.Ribbon;

                // Glass is never used at design time.
                return !ribbon.IsDesignMode && ribbon.IsOnGlassArea;
            }
        }

        #endregion //IElementSupportsGlass Members
    }
	#endregion //RibbonCaptionAreaUIElement
}
