/*
 * Acts as the root UI element of a toolbars dock area. It lays out that area's children in
 * stacking order: the ribbon, the navigation toolbar and the MDI parent main menu bar first, then
 * each dock row's toolbars, then the design-time buttons, and last the resize border strips of a
 * rounded form. Floating areas take a separate path that shows either a ribbon popup, a backstage,
 * or a single toolbar. Mouse overrides track a toolbar drag through the toolbarBeingDragged field.
 * OnDragToolbarBegin or TransferToolbarDragCapture sets that field, and mouse up, capture abort or
 * the manager ending the drag clears it. Right clicks can open the toolbar list popup. Glyphs,
 * appearance and tooltips are resolved from the manager's style.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.AppStyling;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Every manager lookup goes through the dock area given to the constructor, so that dock area
	/// must not be null; the base constructor call already reads its ToolbarsManager.
	/// </summary>
	public class UltraToolbarsDockAreaUIElement : ControlUIElementBase
	{
		/// <summary>
		/// Set once in the constructor and never replaced; layout, hit testing and drawing all read
		/// the dock position, rows and flags from it.
		/// </summary>
		private UltraToolbarsDockArea		ultraToolbarsDockArea = null;
		/// <summary>
		/// Names the toolbar whose drag this element is driving. It stays non-null only while a
		/// drag began here and the manager still reports that toolbar as dragged.
		/// </summary>
		private UltraToolbar				toolbarBeingDragged = null;
		/// <summary>
		/// Only read back through IsPopupArea; nothing in this element's own layout or mouse
		/// handling depends on it.
		/// </summary>
		private bool						isPopupArea = false;
		
		/// <summary>
		/// Holds up to five slots, created on first use by InitBorderElement. For top and bottom
		/// areas, slot 0 is the top or bottom edge, slots 1 and 2 are the left and right sides, and
		/// slots 3 and 4 are the corners. For left and right areas, slot 0 is the side strip and
		/// slot 1 is the bottom corner.
		/// </summary>
		private UltraToolbarsDockAreaResizeUIElement[]	resizeAreas = null;
		
		/// <summary>
		/// The dock area serves both as the owning control and as the source of the manager handed
		/// to the base element.
		/// </summary>
		internal UltraToolbarsDockAreaUIElement( UltraToolbarsDockArea ultraToolbarsDockArea, bool isPopupArea ) 
			: base( ultraToolbarsDockArea, ultraToolbarsDockArea.ToolbarsManager )
		{
			this.ultraToolbarsDockArea = ultraToolbarsDockArea;
			this.isPopupArea = isPopupArea;
		}

        #region Base Class Overrides

        /// <summary>
        /// Only applies when the ribbon is in this area, the form is maximized and the Quick Access
        /// Toolbar sits above the ribbon. A point higher than 2 plus the caption padding that lands
        /// on the QAT top area is pushed down to that boundary. For example, with padding 3, a
        /// point at Y=1 becomes Y=5.
        /// </summary>
        protected override System.Drawing.Point AdjustMousePosition(System.Drawing.Point clientPt)
        {
            if (this.ultraToolbarsDockArea.IsRibbonVisibleInDockArea &&
                this.ToolbarsManager != null &&
                this.ToolbarsManager.CurrentFormWindowState == FormWindowState.Maximized &&
                this.ToolbarsManager.Ribbon.QuickAccessToolbar.Location == QuickAccessToolbarLocation.AboveRibbon)
            {
                int captionAreaPaddingTop = this.ToolbarsManager.Ribbon.Metrics.CaptionAreaPaddingTopResolved;

                if (clientPt.Y < 2 + captionAreaPaddingTop)
                {
                    // The hit test uses the unadjusted point; the Y value is only changed when
                    // that element is the QAT top area.
                    UIElement element = this.ElementFromPoint(clientPt, false, UIElementInputType.Unknown);

                    if ( element is QatTopAreaUIElement )
                        clientPt.Y = 2 + captionAreaPaddingTop;
                }
            }

            return clientPt;
        }

		/// <summary>
		/// Follows the manager's resolved touch setting whenever a manager exists, and falls back
		/// to the base value only when there is none.
		/// </summary>
		public override bool AreTouchMetricsEnabled
		{
			get
			{
				if (this.ToolbarsManager != null)
					return this.ToolbarsManager.TouchMetricsEnabledResolved;

				return base.AreTouchMetricsEnabled;
			}
		}

        /// <summary>
        /// The glass helper paints the regioned area itself and reports true in that case; only
        /// when it declines does the ordinary back color get drawn.
        /// </summary>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            if (!ToolbarsManagerUtilities.DrawRegionedAreaForGlass(this.ultraToolbarsDockArea, this, ref drawParams))
                base.DrawBackColor(ref drawParams);
        }

        /// <summary>
        /// Same fallback pattern as DrawBackColor, applied to the background image.
        /// </summary>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            if (!ToolbarsManagerUtilities.DrawRegionedBackgroundImageForGlass(this.ultraToolbarsDockArea, this, ref drawParams))
                base.DrawImageBackground(ref drawParams);
        }

        /// <summary>
        /// Always reports no border, whatever the resolved appearance asks for.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return UIElementBorderStyle.None;
			}
		}

		/// <summary>
		/// Capacity hint for the child element array.
		/// </summary>
		protected override int ChildElementArrayCapacity
		{
			get
			{
				return 5;
			}
		}

		/// <summary>
		/// Only the Office2007 toolbar style switches tooltips to the Office2007 display style;
		/// every other style, or a missing manager, keeps the base default.
		/// </summary>
		protected override Infragistics.Win.ToolTipDisplayStyle DefaultToolTipDisplayStyle
		{
			get
			{
				// If TBar uses Office2007 style, then return the ToolTipDisplayStyle.Office2007
				//
				if (this.ToolbarsManager != null && this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2007)
				{
					return Infragistics.Win.ToolTipDisplayStyle.Office2007;
				
				}
				return base.DefaultToolTipDisplayStyle;
			}
		}

        /// <summary>
        /// Retrieves the appropriate check box or radio button glyph info
        /// </summary>
        protected internal override bool GetGlyphInfo(GlyphType glyphType, out GlyphInfoBase glyphInfo)
        {
            // Use the ComponentRole check if supported.
            //
            Infragistics.Win.AppStyling.ComponentRole currentComponentRole = this.ComponentRole;
            // The app-styling role wins only when its resolution order uses styles before or after
            // and it actually supplies a glyph for the requested type. A null glyph from the role
            // falls through to the style-based lookup below.
            if (currentComponentRole != null)
            {
                Infragistics.Win.AppStyling.ResolutionOrderInfo roi = currentComponentRole.GetResolutionOrderInfo();
                if (roi.UseStyleBefore || roi.UseStyleAfter)
                {
                    glyphInfo = null;
                    switch (glyphType)
                    {
                        case GlyphType.CheckBox:
                            glyphInfo = currentComponentRole.CheckBoxGlyphInfo;
                            break;
                        case GlyphType.RadioButton:
                            glyphInfo = currentComponentRole.RadioButtonGlyphInfo;
                            break;
                    }

                    if (glyphInfo != null)
                        return true;
                }
            }
            
            // Each supported style maps check boxes and radio buttons to its own static glyph
            // info. The result is true only when that static value is non-null. Other glyph types
            // break out of the switch.
            switch (this.ToolbarsManager.StyleResolved)
            {
                case ToolbarStyle.Office2007:
                    switch (glyphType)
                    {
                        case GlyphType.CheckBox:
                            glyphInfo = UIElementDrawParams.Office2007CheckBoxGlyphInfo;
                            return glyphInfo != null;
                        case GlyphType.RadioButton:
                            glyphInfo = UIElementDrawParams.Office2007RadioButtonGlyphInfo;
                            return glyphInfo != null;
                    }
                    break;

                case ToolbarStyle.ScenicRibbon:
                    switch (glyphType)
                    {
                        case GlyphType.CheckBox:
                            glyphInfo = UIElementDrawParams.ScenicRibbonCheckBoxGlyphInfo;
                            return glyphInfo != null;
                        case GlyphType.RadioButton:
                            glyphInfo = UIElementDrawParams.ScenicRibbonRadioButtonGlyphInfo;
                            return glyphInfo != null;
                    }
                    break;

                case ToolbarStyle.Office2010:
                    switch (glyphType)
                    {
                        case GlyphType.CheckBox:
                            glyphInfo = UIElementDrawParams.Office2010CheckBoxGlyphInfo;
                            return glyphInfo != null;
                        case GlyphType.RadioButton:
                            glyphInfo = UIElementDrawParams.Office2010RadioButtonGlyphInfo;
                            return glyphInfo != null;
                    }
                    break;

                case ToolbarStyle.Office2013:
                    switch (glyphType)
                    {
                        case GlyphType.CheckBox:
                            glyphInfo = UIElementDrawParams.Office2013CheckBoxGlyphInfo;
                            return glyphInfo != null;
                        case GlyphType.RadioButton:
                            glyphInfo = UIElementDrawParams.Office2013RadioButtonGlyphInfo;
                            return glyphInfo != null;
                    }
                    break;
            }

            // Reached for styles not listed above, or for glyph types other than check box and
            // radio button; the out value is always assigned before returning.
            glyphInfo = null;
            return false;
        }

        /// <summary>
        /// All appearance resolution is delegated to the manager for this dock area; with no
        /// manager, the appearance is left untouched.
        /// </summary>
        protected override void InitAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
		{
			if (this.ToolbarsManager == null)
				return;

			this.ToolbarsManager.ResolveDockAreaAppearance(this.ultraToolbarsDockArea, ref appearance, ref requestedProps);
		}

		/// <summary>
		/// The tool resize rectangle is only drawn while customizing and while a tool resize is in
		/// progress, after the element's own drawing.
		/// </summary>
		protected override void OnAfterDraw(ref UIElementDrawParams drawParams)
		{
			// When the user is resizing a tool (only in customize mode), draw the tool resize
			// rectangle
			//
			if (this.ToolbarsManager != null)
			{
				if ( this.ToolbarsManager.Customizing && this.ToolbarsManager.ToolBeingResized != null )
				{
					this.ToolbarsManager.OnDrawToolResizeRect( this.Control, ref drawParams ) ;
				}
			}
		}

		/// <summary>
		/// The toolbar drag is ended only if the manager still considers this toolbar dragged, so a
		/// drag the manager has already finished is not ended twice.
		/// </summary>
		protected internal override void OnCaptureAborted()
		{
			if (this.toolbarBeingDragged != null && this.ToolbarsManager != null)
			{
				if ( this.ToolbarsManager.IsToolbarBeingDragged( this.toolbarBeingDragged ) )
				{
					this.ToolbarsManager.OnDragToolbarEnd() ;
				}
			}

			// Cleared unconditionally so a later mouse move cannot resume a drag after capture is
			// lost.
			this.toolbarBeingDragged = null;


			// In customize mode, a lost capture also ends any tool drag or tool resize. Otherwise,
			// these would be left open with nothing to finish them.
			if ( this.ToolbarsManager != null )
			{
				if ( this.ToolbarsManager.Customizing )
				{
					if ( this.ToolbarsManager.ToolBeingDragged != null )
					{
						this.ToolbarsManager.OnDragToolEnd() ;
					}

					if ( this.ToolbarsManager.ToolBeingResized != null )
					{
						this.ToolbarsManager.OnResizeToolEnd() ;
					}
				}
			}
			
			base.OnCaptureAborted();
		}

		/// <summary>
		/// Does nothing while customizing or without a manager; in both cases base.OnMouseEnter is
		/// skipped as well.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			if (null == this.ToolbarsManager)
				return;

			if (this.ToolbarsManager.Customizing)
				return;

			// When the mouse enters a floating toolbar whose quick customize menu is open,
			// cancel the pending closeup of that menu.
			//
			if ( this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Floating &&
				this.ultraToolbarsDockArea.DockRows.Count == 1 &&
				this.ultraToolbarsDockArea.DockRows[ 0 ].Toolbars.Count == 1 )
			{
				// Only a floating area holding exactly one row with exactly one toolbar reaches
				// this point, so index 0 is always valid here.
				UltraToolbarBase tb = this.ultraToolbarsDockArea.DockRows[ 0 ].Toolbars[ 0 ];
				
				if (tb != null &&
					tb.RootToolbars != null)
				{
					// Cache the root toolbars
					//
					UltraToolbarBase[] rootToolbarsCache	= tb.RootToolbars;

					// Cancels the pending closeup for the first root toolbar whose quick customize
					// menu is open, then stops; later root toolbars are not checked.
					foreach ( UltraToolbarBase rootTB in rootToolbarsCache )
					{
						if ( rootTB != null &&
							rootTB.QuickCustomizeTool != null &&
							rootTB.QuickCustomizeTool.IsOpen )
						{
							this.ToolbarsManager.DropdownCloseupManager.CancelPendingCloseup( rootTB.QuickCustomizeTool.MenuAgent );
							break;
						}
					}
				}
			}

			base.OnMouseEnter();
		}

		/// <summary>
		/// Drives an active drag. Moves are forwarded to the manager only while this element still
		/// holds mouse capture. If capture has moved elsewhere, the drag is ended instead. The base
		/// handler is never called here.
		/// </summary>
		protected internal override void OnMouseMove( System.Windows.Forms.MouseEventArgs e )
		{
			if (this.toolbarBeingDragged != null && this.ToolbarsManager != null &&
				this.ToolbarsManager.IsToolbarBeingDragged( this.toolbarBeingDragged ) )
			{
				if ( this == this.ControlElement.ElementWithMouseCapture )
				{
					this.ToolbarsManager.OnDragToolbarMove();
				}
				else
				{
					// The field is not cleared on this path; it is cleared on a later move, once
					// the manager no longer reports the toolbar as dragged.
					this.ToolbarsManager.OnDragToolbarEnd() ;
				}
			}
			else
				this.toolbarBeingDragged = null;
		}

		/// <summary>
		/// Any toolbar drag started here finishes on button release. The field is then cleared
		/// before the base handler runs.
		/// </summary>
		protected internal override bool OnMouseUp( System.Windows.Forms.MouseEventArgs e )
		{
			if (this.toolbarBeingDragged != null && this.ToolbarsManager != null)
			{
				if ( this.ToolbarsManager.IsToolbarBeingDragged( this.toolbarBeingDragged ) )
				{
					this.ToolbarsManager.OnDragToolbarEnd() ;
				}
			}

			this.toolbarBeingDragged = null;

			return base.OnMouseUp( e );
		}

		/// <summary>
		/// Right clicks may show a toolbar list and return true. A QAT quick customize tool without
		/// bumped tools returns false without calling the base. Everything else goes to the base
		/// handler.
		/// </summary>
		protected override bool OnPreMouseDown(ref MouseMessageInfo msgInfo)
		{
			if (this.ToolbarsManager.IsDesignMode)
				this.ToolbarsManager.EnsureComponentIsSelectedInDesigner();

			// Tests the right-button bit, so a press that combines right with other buttons also
			// takes this path.
			if ((msgInfo.Buttons & MouseButtons.Right) == MouseButtons.Right)
			{
				// When the user right-clicks while in customize mode, show the list of
				// toolbars. This is useful for those toolbars that have been hidden using
				// the ShowInList property
				//
				if (this.ToolbarsManager.Customizing && this.ToolbarsManager.CustomizeDialog.ShouldDisplayToolbarList)
				{
					// Message coordinates are client coordinates; the customize dialog list
					// expects screen coordinates.
					System.Drawing.Point pt = new Point(msgInfo.X, msgInfo.Y);
					Point screenPt = this.Control.PointToScreen(pt);

					this.ToolbarsManager.CustomizeDialog.DisplayToolbarList( screenPt );
						
					return true;
				}

                // Make sure the DockArea isn't disabled
                //
                if (!this.ToolbarsManager.Customizing && !this.ToolbarsManager.IsDesignMode && this.ToolbarsManager.Enabled)
				{
					// When the user right-clicks in the dock area, display the popup menu
					// containing the toolbar names.
					//
					System.Drawing.Point pt = new Point(msgInfo.X, msgInfo.Y);

					// Hit-tests for the mouse down/up input type; the element found decides both
					// the tool context and the exclusions below.
					UIElement uiElement = this.ElementFromPoint(pt, false, UIElementInputType.MouseDownUp);

					// Cache the ToolBase because we use it in more than one place.
					// 
					ToolBase toolBase = uiElement != null ? uiElement.GetContext(typeof(ToolBase)) as ToolBase : null;
					// A QAT quick customize tool whose toolbar has no bumped tools gets neither
					// the toolbar list nor the base handling.
					if (toolBase is QatQuickCustomizeTool)
					{
						
						QatQuickCustomizeTool customizeTool = (QatQuickCustomizeTool)toolBase;

						if (customizeTool.Toolbar != null && customizeTool.Toolbar.ToolsHaveBeenBumped == false)
							return false;
					}

					// A click on a tool always starts as a candidate for the list. A click on
					// empty dock area counts only when the dock area is not restricted to tools.
					bool shouldDisplayToolbarList = toolBase == null ?
						!ultraToolbarsDockArea.OnlyShowToolbarListForTools :
						true;

					// Inside a ribbon menu agent's popup area, the list is forced on. The checks
					// after this can still turn it back off.
					if (ultraToolbarsDockArea.OwningMenuAgent != null &&
						ultraToolbarsDockArea.OwningMenuAgent is RibbonMenuAgentBase)
					{
						shouldDisplayToolbarList = true;
					}

					// A tool editing text under an editor text element keeps the right click for
					// itself, so no list is shown.
					if (toolBase != null && toolBase.IsToolInEditMode 
						&& uiElement is EditorWithTextDisplayTextUIElement)
					{
						shouldDisplayToolbarList = false;
					}


					// Right clicks on ribbon caption buttons never open the toolbar list.
					if (uiElement != null && uiElement.GetAncestor(typeof(RibbonCaptionButtonUIElement)) != null)
					{
						shouldDisplayToolbarList = false;
					}

					if (uiElement != null)
					{
						// The ribbon auto-hide bar is excluded in the same way.
						if (uiElement.GetAncestor(typeof(RibbonAutoHideBarUIElement)) != null)
							shouldDisplayToolbarList = false;

						UltraToolbarBase mb = uiElement.GetContext(typeof(UltraToolbarBase)) as UltraToolbarBase;

						// The MDI parent main menu bar also suppresses the list, even when a tool
						// on it was clicked.
						if (mb is MdiParentMainMenuBar)	
							shouldDisplayToolbarList = false;
					}

					if (shouldDisplayToolbarList)
					{
						// When no tool was clicked, use the root popup tool of the ribbon group
						// under the mouse.
						//
						if (toolBase == null && uiElement != null)
						{
							// With no tool under the mouse, the ribbon group is found from either
							// its caption area or its collapsed group button. A group with no
							// owning popup tool supplies its own root popup tool. Otherwise, the
							// underlying group's root popup tool is used, which may still be null.
							RibbonGroupCaptionAreaUIElement captionAreaElement = uiElement.GetAncestor(typeof(RibbonGroupCaptionAreaUIElement)) as RibbonGroupCaptionAreaUIElement;
							RibbonGroup group = captionAreaElement != null ? captionAreaElement.Group : null;

							if (group == null)
							{
								RibbonGroupButtonUIElement groupButtonElement = uiElement.GetAncestor(typeof(RibbonGroupButtonUIElement)) as RibbonGroupButtonUIElement;
								group = groupButtonElement != null ? groupButtonElement.Group : null;
							}

							if (group != null && group.OwningPopupTool == null)
								toolBase = group.GetRootPopupTool();
							else if (group != null && group.UnderlyingGroup != null)
								toolBase = group.UnderlyingGroup.GetRootPopupTool();
						}

						// The list is placed at the screen position of the click, with this
						// control as owner.
						this.ToolbarsManager.ShowToolbarListPopup( this.Control.PointToScreen( pt ), toolBase, this.Control );
						return true;
					}
				}
			}
			// Left clicks, and right clicks that none of the cases above handled, fall to the base
			// behaviour.
			return base.OnPreMouseDown ( ref msgInfo );
		}

		/// <summary>
		/// Returns the dock area's role, or null when no dock area is set.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				if ( this.ultraToolbarsDockArea != null )
						return this.ultraToolbarsDockArea.UIRole; 

				return null;
            }
		}

		protected override void PositionChildElements()
		{
			// An auto-hide ribbon area follows the docked layout even when its dock area reports
			// Floating.
			bool isAutoHideRibbon = this.ultraToolbarsDockArea.IsAutoHideRibbon;

			// floating areas are positioned differently than docked areas
			if (this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Floating && false == isAutoHideRibbon)
			{
				// Floating areas bypass every step below, including the border strips and designer
				// buttons.
				this.PositionChildElementsFloating();
				return;
			}

			// The old children are kept in newElements while the collection is detached. The Add
			// calls below then build a fresh list, and ExtractExistingElement reuses old elements
			// of a matching type. Old elements that are not extracted are not added back.
			UIElementsCollection newElements = this.ChildElements;

			this.childElementsCollection = null;

			// Top and bottom areas are inset by the manager's horizontal dock area padding. For
			// example, 0,0,800,100 with padding L2 T1 R2 B1 becomes 2,1,796,98.
			Rectangle availableAreaRect = this.RectInsideBorders;
			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( manager != null && ( this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Top || this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Bottom ) )
			{
				Padding borders = manager.DockAreaHorizontal.Borders;
				availableAreaRect = new Rectangle( availableAreaRect.X + borders.Left, availableAreaRect.Y + borders.Top,
					availableAreaRect.Width - borders.Horizontal, availableAreaRect.Height - borders.Vertical );
			}
			// The MDI parent's manager decides the rounded form layout. This manager is used
			// instead when there is no parent manager, or when this form is rounded and the
			// parent's is not.
			UltraToolbarsManager mdiParentManager = manager != null ? manager.MdiParentManagerInternal : null;
			bool usingMdiParentManager = false;

			if (mdiParentManager == null || (false == mdiParentManager.IsFormRounded && manager.IsFormRounded))
				mdiParentManager = manager;

			if (mdiParentManager != null && mdiParentManager.IsFormRounded)
			{
				// Border elements are laid out for the top area, and for any area that carries a
				// resizing area. The flag set here also forces the ribbon step and the final
				// addition of resize elements.
				if (this.ultraToolbarsDockArea.ContainsResizingArea || this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Top)
				{
					usingMdiParentManager = true;

					// Each corner resize element is an 8 by 8 square.
					int cornerSize = 8;

					// The bottom dock area is fetched by using the DockedPosition value as an
					// index into the manager's array; its height decides whether side strips and
					// corners are needed.
					UltraToolbarsDockArea bottomDockArea = manager.GetDockAreas()[(int)DockedPosition.Bottom];

					switch (this.ultraToolbarsDockArea.DockedPosition)
					{
						case DockedPosition.Top:
						case DockedPosition.Bottom:
							{
								// Corners and side strips are only created next to left or right
								// areas that have their own resizing area.
								UltraToolbarsDockArea leftDockArea = mdiParentManager.GetValidDockArea(DockedPosition.Left);
								UltraToolbarsDockArea rightDockArea = mdiParentManager.GetValidDockArea(DockedPosition.Right);

								bool useLeftCorner = leftDockArea != null && leftDockArea.ContainsResizingArea;
								bool useRightCorner = rightDockArea != null && rightDockArea.ContainsResizingArea;

								int borderThickness = manager.RoundedFormBorderWidth;

								if (this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Top)
								{
									int topBorderThickness;
									// Over glass, the top border strip is fixed at 4 pixels
									// instead of the form's border width.
									if (this.ToolbarsManager.HasGlassArea)
										topBorderThickness = 4;
									else
										topBorderThickness = borderThickness;

									// top border should be the first element
									this.InitBorderElement(0, 12, new Rectangle(
										availableAreaRect.X, availableAreaRect.Top, availableAreaRect.Width, topBorderThickness));

									// Corner elements occupy slots 3 and 4. A slot whose corner is
									// not needed is disposed, so a stale element is not added at
									// the end.
									if (useLeftCorner)
									{
										this.InitBorderElement(
											3, 13,
											new Rectangle(availableAreaRect.X, availableAreaRect.Y, cornerSize, cornerSize));
									}
									else
										this.UnInitBorderElement(3);

									if (useRightCorner)
									{
										this.InitBorderElement(
											4, 14,
											new Rectangle(availableAreaRect.Right - cornerSize, availableAreaRect.Y, cornerSize, cornerSize));
									}
									else
										this.UnInitBorderElement(4);

								}
								else
								{
									// The bottom edge strip exists only when the manager includes
									// a bottom resize area.
									if (this.ToolbarsManager.ShouldIncludeResizeArea(DockedPosition.Bottom))
									{
										this.InitBorderElement(
											0, 15,
											new Rectangle(availableAreaRect.X, availableAreaRect.Bottom - borderThickness, availableAreaRect.Width, borderThickness));
									}
									else
										this.UnInitBorderElement(0);

									if (useLeftCorner)
									{
										this.InitBorderElement(
											3, 16,
											new Rectangle(availableAreaRect.X, availableAreaRect.Bottom - cornerSize, cornerSize, cornerSize));
									}
									else
										this.UnInitBorderElement(3);

									if (useRightCorner)
									{
										this.InitBorderElement(
											4, 17,
											new Rectangle(availableAreaRect.Right - cornerSize, availableAreaRect.Bottom - cornerSize, cornerSize, cornerSize));
									}
									else
										this.UnInitBorderElement(4);
								}


								// Side strips are always added for the top area. The bottom area
								// gets them only when the bottom dock area is taller than the
								// border. For example, with thickness 4, a bottom area of height 4
								// is just the border and gets none.
								if (this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Top ||
									bottomDockArea.Size.Height > borderThickness)
								{
									if (useLeftCorner)
									{
										this.InitBorderElement(
											1, 10,
											new Rectangle(availableAreaRect.X, availableAreaRect.Y, borderThickness, availableAreaRect.Height));
									}
									else
										this.UnInitBorderElement(1);

									if (useRightCorner)
									{
										this.InitBorderElement(
											2, 11,
											new Rectangle(availableAreaRect.Right - borderThickness, availableAreaRect.Y, borderThickness, availableAreaRect.Height));
									}
									else
										this.UnInitBorderElement(2);
								}
								else
								{
									this.UnInitBorderElement(1);
									this.UnInitBorderElement(2);
								}

								// Toolbars must not overlap the side strips. For example, width
								// 800 with thickness 4 and both corners becomes X+4 and width 792.
								if (useLeftCorner)
								{
									availableAreaRect.Width -= borderThickness;
									availableAreaRect.X += borderThickness;
								}

								if (useRightCorner)
								{
									availableAreaRect.Width -= borderThickness;
								}

								// Keeps toolbars in the bottom area above the bottom resize strip.
								if (this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Bottom && this.ToolbarsManager.ShouldIncludeResizeArea(DockedPosition.Bottom))
									availableAreaRect.Height -= borderThickness;
							}
							break;
						// The left area gets a full-height side strip in slot 0. When the
						// outermost bottom area is exactly one border thick, it also gets a corner
						// in slot 1. That corner reaches below this area's bottom: with bottom 500
						// and thickness 4, it spans Y 496 to 504.
						case DockedPosition.Left:
						{
							int borderThickness = manager.RoundedFormBorderWidth;

							InitBorderElement(0, 10, new Rectangle(availableAreaRect.X, availableAreaRect.Y, borderThickness, availableAreaRect.Height));

							if (bottomDockArea != null && bottomDockArea.IsOutermostDockArea && bottomDockArea.Size.Height == borderThickness)
							{
								InitBorderElement(1, 16, new Rectangle(availableAreaRect.X, availableAreaRect.Bottom + borderThickness - cornerSize, cornerSize, cornerSize));
							}
							else
								this.UnInitBorderElement(1);

							// Toolbars start to the right of the left strip.
							availableAreaRect.X += borderThickness;
							availableAreaRect.Width -= borderThickness;
						}
						break;
						// Mirrors the left case at the right edge; only the width shrinks, because
						// the strip sits at the far side.
						case DockedPosition.Right:
						{
							int borderThickness = manager.RoundedFormBorderWidth;

							InitBorderElement(0, 11, new Rectangle(availableAreaRect.Right - borderThickness, availableAreaRect.Y, borderThickness, availableAreaRect.Height));

							if (bottomDockArea != null && bottomDockArea.IsOutermostDockArea && bottomDockArea.Size.Height == borderThickness)
							{
								InitBorderElement(1, 17, new Rectangle(availableAreaRect.Right - cornerSize, availableAreaRect.Bottom + borderThickness - cornerSize, cornerSize, cornerSize));
							}
							else
								this.UnInitBorderElement(1);

							availableAreaRect.Width -= borderThickness;
						}
						break;
					}
				}
				else
				{
					// Areas that have no resizing area and are not the top area first drop every
					// slot. A later InitBorderElement therefore builds a fresh element.
					if (this.resizeAreas != null)
					{
						for (int i = 0, count = this.resizeAreas.Length; i < count; i++)
							this.UnInitBorderElement(i);
					}

					DockedPosition position = this.ultraToolbarsDockArea.DockedPosition;
					int borderThickness = manager.RoundedFormBorderWidth;

					// Side strips are added again only where the neighbouring left or right area
					// has a resizing area, and only for areas taller than the border.
					if (position == DockedPosition.Top ||
						(position == DockedPosition.Bottom && this.ultraToolbarsDockArea.Size.Height > borderThickness))
					{
						UltraToolbarsDockArea leftDockArea = this.ToolbarsManager.GetValidDockArea(DockedPosition.Left);

						if (leftDockArea != null && leftDockArea.ContainsResizingArea)
						{
							this.InitBorderElement(1, 10, new Rectangle(availableAreaRect.X, availableAreaRect.Y, borderThickness, availableAreaRect.Height));
							availableAreaRect.Width -= borderThickness;
							availableAreaRect.X += borderThickness;
						}
						else
							this.UnInitBorderElement(1);

						UltraToolbarsDockArea rightDockArea = this.ToolbarsManager.GetValidDockArea(DockedPosition.Right);

						if (rightDockArea != null && rightDockArea.ContainsResizingArea)
						{
							this.InitBorderElement(2, 11, new Rectangle(availableAreaRect.Right - borderThickness, availableAreaRect.Y, borderThickness, availableAreaRect.Height));
							availableAreaRect.Width -= borderThickness;
						}
						else
							this.UnInitBorderElement(2);
					}
				}
			}

			// Place the ribbon for the manager above the dock area.
			if (usingMdiParentManager || (null != manager && manager.HasRibbon && manager.Ribbon.VisibleResolved))
			{
				// when the dock area has the dockedposition of top, draw the ribbon right above the toolbars
				if (this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Top || isAutoHideRibbon)
				{
					// Get any existing RibbonAreaUIElements
					RibbonAreaUIElement existingRibbonElement = UIElement.ExtractExistingElement(newElements, typeof(RibbonAreaUIElement), true) as RibbonAreaUIElement;
			
					// It might not exist, in which case, we need to create a new one
					if (existingRibbonElement == null)
						existingRibbonElement = new RibbonAreaUIElement(this);
					
                    // Non-auto-hide ribbons, and auto-hide ribbons on a themed border, take the
                    // full width inside the borders. They ignore the side-strip narrowing applied
                    // above. Other auto-hide border styles keep the narrowed rectangle.
                    Rectangle ribbonRect = availableAreaRect;

					// If we are in auto hide mode then adjust the rect to the
					// borders since we need to keep the resize above
					if (isAutoHideRibbon)
					{
						// Only the Themed case changes the rectangle; all the other listed border
						// styles leave it as it was.
						switch (manager.CurrentToolbarFormBorderStyle)
						{
							case ToolbarFormBorderStyle.None:
							case ToolbarFormBorderStyle.Office2007:
							{
								break;
							}
							case ToolbarFormBorderStyle.Themed:
							{
								ribbonRect.X = RectInsideBorders.X;
								ribbonRect.Width = RectInsideBorders.Width;
								break;
							}
							case ToolbarFormBorderStyle.NonThemed:
							{
								break;
							}
							case ToolbarFormBorderStyle.ScenicRibbon:
							{
								break;
							}
							case ToolbarFormBorderStyle.Office2010:
							{
								break;
							}
							case ToolbarFormBorderStyle.Office2013:
							{
								break;
							}
						}
					}
					else
					{
						// A docked ribbon always spans the full inner width.
						ribbonRect.X = RectInsideBorders.X;
						ribbonRect.Width = RectInsideBorders.Width;
					}
										
					// In case it doesn't fit in the dock area, use the whole available height.
					ribbonRect.Height = Math.Min(ribbonRect.Height, manager.Ribbon.Metrics.GetRibbonHeight( isAutoHideRibbon ));
					
					// Set the element's rect and add it to the manager's child elements
					existingRibbonElement.Rect = ribbonRect;
					// The ribbon is added first so it sits before the toolbars in child order.
					this.ChildElements.Add(existingRibbonElement);
					
					// Adjust the available area to account for the ribbon area
					availableAreaRect.Y += ribbonRect.Height;
					// Everything laid out later starts below the ribbon.
					availableAreaRect.Height -= ribbonRect.Height;
				}
			}

			// place the navigation toolbar
			if (manager != null && manager.HasNavigationToolbar && manager.NavigationToolbar.VisibleResolved &&
				this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Top)
			{
				// Get any existing NavigationToolbarUIElements
				NavigationToolbarUIElement existingNavToolbarElement =
					UIElement.ExtractExistingElement(newElements, typeof(NavigationToolbarUIElement), true) as NavigationToolbarUIElement;
		
				// It might not exist, in which case, we need to create a new one
				if (existingNavToolbarElement == null)
					existingNavToolbarElement = new NavigationToolbarUIElement(this, manager.NavigationToolbar, this.ultraToolbarsDockArea);
				else
					existingNavToolbarElement.InitializeElement(manager.NavigationToolbar);

				// The navigation toolbar stacks directly under the ribbon, clipped to the
				// remaining height.
				Rectangle newRect = availableAreaRect;

				newRect.Height = Math.Min(newRect.Height, manager.NavigationToolbar.Height);
                
				existingNavToolbarElement.Rect = newRect;
				ChildElements.Add(existingNavToolbarElement);
				
				availableAreaRect.Y += newRect.Height;
				availableAreaRect.Height -= newRect.Height;
			}

			// Position the MainMenuBar for an mdiParent when the dock area contains it
			//
			if (ultraToolbarsDockArea.IsMdiParentMenuBarInDockArea)
			{
				// The MDI parent's main menu bar comes next. Extraction is keyed on that bar, so
				// it only reuses the element that was built for it.
				MdiParentMainMenuBar mdiParentMainMenuBar = ultraToolbarsDockArea.ToolbarsManager.MdiParentMainMenuBar;
				ToolbarUIElement existingToolbarElement =
						UIElement.ExtractExistingElement(newElements, typeof(ToolbarUIElement), true, mdiParentMainMenuBar) as ToolbarUIElement;

				// It might not exist, in which case, we need to create a new one
				if (existingToolbarElement == null)
					existingToolbarElement = new ToolbarUIElement(this, mdiParentMainMenuBar, this.ultraToolbarsDockArea);
					
				Rectangle newRect = availableAreaRect;
				newRect.Height = Math.Min(newRect.Height, mdiParentMainMenuBar.Height);
				existingToolbarElement.Rect = newRect;
				ChildElements.Add(existingToolbarElement);
					
				// The rows below start after the menu bar.
				availableAreaRect.Y += newRect.Height;
				availableAreaRect.Height -= newRect.Height;
			}

			// calculate the starting x and y coordinates based on the dock area
			int startingMergedEdge;

			// Top and left rows grow away from the near edge; bottom and right rows grow inward
			// from the far edge.
			switch (this.ultraToolbarsDockArea.DockedPosition)
			{
				default:
				case DockedPosition.Top:
					startingMergedEdge = availableAreaRect.Top;
					break;
				case DockedPosition.Bottom:
					startingMergedEdge = availableAreaRect.Bottom;
					break;
				case DockedPosition.Left:
					startingMergedEdge = availableAreaRect.Left;
					break;
				case DockedPosition.Right:
					startingMergedEdge = availableAreaRect.Right;
					break;
			}

			// loop through each row
			foreach (DockRow row in this.ultraToolbarsDockArea.DockRows)
			{
				// Reduce the gap between the rows when MS colors are used
				// 
				int gapBetweenRows = row.Padding;
				
				// With MS colors, the gap between rows is halved, rounding up: padding 5 gives 3,
				// and padding 4 gives 2.
				if ( null != this.ToolbarsManager.MSColors )
					gapBetweenRows = ( gapBetweenRows + 1 ) / 2;

				// A row whose cached height is 0 is skipped entirely: no elements are added, and
				// the edge does not advance.
				int rowHeight = row.CachedLogicalHeight;

				if (rowHeight != 0)
				{
					// Cached positions are read at i + 1 for every visible toolbar. The array must
					// therefore hold one entry beyond the last toolbar.
					Rectangle[] toolbarPositions = row.CachedToolbarPositions;

					for (int i=0; i<row.Toolbars.Count; i++)
					{
						// rowHeight is overwritten per toolbar. After the loop, it holds the last
						// toolbar's height, visible or not, and that value advances the edge.
						rowHeight = toolbarPositions[i].Height;

						UltraToolbarBase toolbar = row.Toolbars[i];

						if (toolbar.VisibleResolved)
						{
							bool bumpingOccurred = toolbar.ToolsHaveBeenBumped == true;
							bool isLastToolbarInRow = i == row.Toolbars.Count - 1;

							// When tools have been bumped from the last toolbar on its line,
							// extend the toolbar to the end of the available area.
							//
							bool extendToEnd = bumpingOccurred && ( isLastToolbarInRow || toolbarPositions[i].Y != toolbarPositions[i+1].Y ) && toolbar.FillEntireRowResolved == false;

							UIElement newElement;

							// Elements are extracted by type only, so any existing element of that
							// type is reused and re-initialized for the current toolbar.
							if (toolbar is UltraTaskPaneToolbar)
							{
								newElement = (TaskPaneToolbarUIElement)
									(UIElement.ExtractExistingElement(newElements, typeof(TaskPaneToolbarUIElement), true));
			
								if (newElement == null)
									newElement = new TaskPaneToolbarUIElement(this, toolbar as UltraTaskPaneToolbar, this.ultraToolbarsDockArea);
								else
									((TaskPaneToolbarUIElement)newElement).InitializeElement(toolbar as UltraTaskPaneToolbar);
							}
							else
							{
								newElement = (ToolbarUIElement)
									(UIElement.ExtractExistingElement(newElements, typeof(ToolbarUIElement), true));
			
								if (newElement == null)
									newElement = new ToolbarUIElement(this, toolbar, this.ultraToolbarsDockArea);	
								else
									((ToolbarUIElement)newElement).InitializeElement(toolbar);
							}

                            // Along the row, vertical areas measure from the available Y and
                            // horizontal areas from the available X.
                            int mergedEdgePos = this.IsVertical ? availableAreaRect.Y : availableAreaRect.X;

							// If fill entire row is enabled then we should give the tbar all of the 
							// remaining area.
							//
							int mergedEdgeAvailableArea;
							
							// A fill-row toolbar gets all of the remaining length from the start
							// of the area. Other toolbars use their cached offset and width.
							if (toolbar.FillEntireRowResolved)
							{
								mergedEdgeAvailableArea = this.IsVertical ? availableAreaRect.Height : availableAreaRect.Width;
							}
							else
							{
								mergedEdgePos += toolbarPositions[i].X;
								mergedEdgeAvailableArea = toolbarPositions[i].Width;
							}

                            Rectangle newRect = new Rectangle();
                            
							// In vertical areas, the row height becomes the width. Extending or
							// overflowing sets the height to reach the available bottom. For
							// example, a bottom of 410 and a position of 360 give 50, which may be
							// shorter than the cached length.
							if (this.IsVertical)
							{
								newRect.Width = rowHeight;
								newRect.Height = mergedEdgeAvailableArea;

								if (extendToEnd || newRect.Height > availableAreaRect.Height)
								{
									newRect.Height = availableAreaRect.Bottom - mergedEdgePos;
								}

							}
							else
							{
								// Horizontal counterpart: the width is clipped or extended to the
								// available right edge.
								newRect.Width = mergedEdgeAvailableArea;

								newRect.Height = rowHeight;

								if (extendToEnd || newRect.Width > availableAreaRect.Width)
								{
									newRect.Width = availableAreaRect.Right - mergedEdgePos;
								}
							}

							// for horizontal floating toolbars that are on the same row
							// (one window), we don't want to put extra padding around them
							int nextRowStartHeight = (toolbarPositions[i + 1].Y - toolbarPositions[i].Y == 0) ?
								0 : toolbarPositions[i + 1].Y - toolbarPositions[i].Y;

							// position the toolbar depending which dock area it is in
							switch ( this.ultraToolbarsDockArea.DockedPosition )
							{
								default:
								case DockedPosition.Top:
									newRect.X = mergedEdgePos;
									newRect.Y = startingMergedEdge + (row.Padding + 1) / 2;
									startingMergedEdge += nextRowStartHeight;
									break;
								case DockedPosition.Bottom:
									newRect.X = mergedEdgePos;
									newRect.Y = startingMergedEdge - (row.Padding / 2 + newRect.Height);
									startingMergedEdge -= nextRowStartHeight;
									break;

								case DockedPosition.Left:
									newRect.X = startingMergedEdge + (row.Padding + 1) / 2;
									newRect.Y = mergedEdgePos;
									startingMergedEdge += nextRowStartHeight;
									break;

								case DockedPosition.Right:
									newRect.X = startingMergedEdge - (rowHeight + row.Padding / 2);
									newRect.Y = mergedEdgePos;
									startingMergedEdge -= nextRowStartHeight;
									break;
							}

							newElement.Rect = newRect;
							this.ChildElements.Add(newElement);
						}
					}
					// After each row, the edge moves by the last toolbar's height plus the gap.
					// For example, at the top, edge 30, height 26 and gap 2 give 58.
					switch (this.ultraToolbarsDockArea.DockedPosition)
					{
						default:
						case DockedPosition.Top:
							startingMergedEdge += rowHeight + gapBetweenRows;
							break;

						case DockedPosition.Bottom:
                            startingMergedEdge -= (rowHeight + gapBetweenRows);
							break;

						case DockedPosition.Left:
							startingMergedEdge += (rowHeight + gapBetweenRows);
							break;

						case DockedPosition.Right:
							startingMergedEdge -= (rowHeight + gapBetweenRows);
							break;
					}
				}
			}

			// Design-time buttons are laid left to right along the bottom of the space left over.
			// Slot 0 creates a new toolbar, slot 1 shows or hides the ribbon, slot 2 toggles
			// Office2007 compatibility, and slot 3 designs the mini toolbar. Slots 1 and 2 depend
			// on Office2007 style support, and slot 2 also needs a visible ribbon.
			if (this.ultraToolbarsDockArea.DisplayDesignerButtons)
			{
				Rectangle avail = availableAreaRect;

				for (int i = 0; i < 4; i++)
				{
					string label = null; 
					Size buttonSize = Size.Empty;

					ImageAndTextButtonExUIElement buttonElement = null;

					if (i == 0)
					   {
						buttonElement =
							(Infragistics.Win.UltraWinToolbars.Design.NewToolbarButtonUIElement)
							(UIElement.ExtractExistingElement(newElements, typeof(Infragistics.Win.UltraWinToolbars.Design.NewToolbarButtonUIElement), true));
				
						if (buttonElement == null)
							buttonElement = new Infragistics.Win.UltraWinToolbars.Design.NewToolbarButtonUIElement(this);

						label = SR.GetString("NewToolbarButtonCaption");
						buttonSize = this.ToolbarsManager.NewToolbarButtonSize;

					}
					else if (i == 1)
					{
						if (ToolbarsManager.SupportsOffice2007ViewStyle)
						{
							buttonElement =
								(Infragistics.Win.UltraWinToolbars.Design.ShowRibbonButtonUIElement)
								(UIElement.ExtractExistingElement(newElements, typeof(Infragistics.Win.UltraWinToolbars.Design.ShowRibbonButtonUIElement), true));
				
							if (buttonElement == null)
								buttonElement = new Infragistics.Win.UltraWinToolbars.Design.ShowRibbonButtonUIElement(this);

							if (!this.ToolbarsManager.Ribbon.Visible)
								label = SR.GetString("ShowRibbonButtonCaption");
							else
								label = SR.GetString("HideRibbonButtonCaption");

							buttonSize = this.ToolbarsManager.ShowRibbonButtonSize;
						}
					}
					else if (i == 2)
					{
						if (ToolbarsManager.Ribbon.Visible 
							&& ToolbarsManager.SupportsOffice2007ViewStyle)
						{
							buttonElement =
								(Infragistics.Win.UltraWinToolbars.Design.Office2007UICompatibilityButtonUIElement)
								(UIElement.ExtractExistingElement(newElements, typeof(Infragistics.Win.UltraWinToolbars.Design.Office2007UICompatibilityButtonUIElement), true));
				
							if (buttonElement == null)
								buttonElement = new Infragistics.Win.UltraWinToolbars.Design.Office2007UICompatibilityButtonUIElement(this);

							if (!this.ToolbarsManager.Office2007UICompatibility)
								label = SR.GetString("EnableOffice2007UICompatibility");
							else
								label = SR.GetString("DisableOffice2007UICompatibility");

							buttonSize = this.ToolbarsManager.ToggleOffice2007CompatibilityButtonSize;
						}

					}
					else if (i == 3)
					{
						buttonElement =
							(Infragistics.Win.UltraWinToolbars.Design.DesignMiniToolbarButtonUIElement)
							(UIElement.ExtractExistingElement(newElements, typeof(Infragistics.Win.UltraWinToolbars.Design.DesignMiniToolbarButtonUIElement), true));
				
						if (buttonElement == null)
							buttonElement = new Infragistics.Win.UltraWinToolbars.Design.DesignMiniToolbarButtonUIElement(this);

						label = SR.GetString("DesignMiniToolbar");
						buttonSize = this.ultraToolbarsDockArea.ToolbarsManager.DesignMiniToolbarButtonSize;
					}

                    // Skipped slots leave buttonElement null, so they take up no space.
                    if (buttonElement != null)
					{
						buttonElement.ImageAndTextElement.Text = label;
						buttonElement.Style = UIElementButtonStyle.WindowsXPCommandButton;

						buttonElement.ImageAndTextElement.UseTextPlacement = false;

						buttonElement.ImageAndTextElement.TextHAlign = HAlign.Center;
						buttonElement.ImageAndTextElement.TextVAlign = VAlign.Middle;
						buttonElement.ImageAndTextElement.ImageHAlign = HAlign.Left;
						buttonElement.ImageAndTextElement.ImageVAlign = VAlign.Middle;

						// Each button sits 4 pixels after the previous one. With avail X 0 and
						// width 100, the button is at X 4, and the next starts at 108.
						Rectangle buttonRect = new Rectangle(avail.X + 4, avail.Bottom - buttonSize.Height, buttonSize.Width, buttonSize.Height);
						avail.X += buttonSize.Width + 4;
						avail.Width -= buttonSize.Width + 4;

						buttonElement.ButtonState |= UIElementButtonState.MouseOver; // so that the button will be drawn
						buttonElement.Rect = buttonRect;
						this.ChildElements.Add(buttonElement);
					}
				}
				
			}

			// Resize elements are added last, after all other children. On glass, only the
			// elements marked as top are added.
			if (usingMdiParentManager || (null != mdiParentManager && mdiParentManager.IsFormRounded))
			{
				if (this.resizeAreas != null)
				{
					// If the manager is on a glass area then we only want to add the 
					// top elements.
					//
					bool onGlass = this.ToolbarsManager.HasGlassArea;

					for (int i = 0, count = this.resizeAreas.Length; i < count; i++)
					{
						if (null != this.resizeAreas[i])
						{
							if (!onGlass || (onGlass && this.resizeAreas[i].IsTop))
								this.ChildElements.Add(this.resizeAreas[i]);
						}
					}
				}
			}
		}

		/// <summary>
		/// The owning menu agent chooses the content. A ribbon tab shows its selected tab page. A
		/// ribbon group popup reuses the page built for that group. A backstage shows its main
		/// element. Anything else shows the single toolbar of row 0. Each fills the inner
		/// rectangle.
		/// </summary>
		protected void PositionChildElementsFloating()
		{
			UIElementsCollection newElements = this.ChildElements;
			this.childElementsCollection = null;

			if (this.ultraToolbarsDockArea.OwningMenuAgent is RibbonTabMenuAgent)
			{
				RibbonTabMenuAgent menuAgent = this.ultraToolbarsDockArea.OwningMenuAgent as RibbonTabMenuAgent;

				// Get any existing RibbonTabPageUIElement
				RibbonTabPageUIElement tabPage = (RibbonTabPageUIElement)(UIElement.ExtractExistingElement(newElements, typeof(RibbonTabPageUIElement), true));
				
				// It might not exist, in which case, we need to create a new one
				if (tabPage == null)
					tabPage = new RibbonTabPageUIElement(this);

				tabPage.Initialize(menuAgent.Ribbon.SelectedTab);

				tabPage.Rect = this.RectInsideBorders;
				ChildElements.Add(tabPage);
			}
			else if (this.ultraToolbarsDockArea.OwningMenuAgent is RibbonGroupMenuAgent)
			{
				RibbonGroupMenuAgent menuAgent = this.ultraToolbarsDockArea.OwningMenuAgent as RibbonGroupMenuAgent;

				// Get any existing RibbonTabPageUIElement
				RibbonTabPageUIElement tabPage = (RibbonTabPageUIElement)(UIElement.ExtractExistingElement(newElements, typeof(RibbonTabPageUIElement), true, menuAgent.Group));
				
				// It might not exist, in which case, we need to create a new one
				if (tabPage == null)
					tabPage = new RibbonTabPageUIElement(this);

				tabPage.Initialize(menuAgent.Group.Tab, menuAgent);
				
				tabPage.Rect = this.RectInsideBorders;
				ChildElements.Add(tabPage);
			}
            else if (this.ultraToolbarsDockArea.OwningMenuAgent is BackStageMenuAgent)
            {
                BackStageMenuAgent menuAgent = this.ultraToolbarsDockArea.OwningMenuAgent as BackStageMenuAgent;

                // Get any existing BackStageMainUIElement
                BackStageMainUIElement backStageMain = (BackStageMainUIElement)(UIElement.ExtractExistingElement(newElements, typeof(BackStageMainUIElement), true));

                // It might not exist, in which case, we need to create a new one
                if (backStageMain == null)
                    backStageMain = new BackStageMainUIElement(this, menuAgent.ApplicationMenu2010);

                backStageMain.Rect = this.RectInsideBorders;
                ChildElements.Add(backStageMain);
            }
			else
			{
				// This case requires at least one row holding at least one toolbar.
				DockRow row = this.ultraToolbarsDockArea.DockRows[0];
				UltraToolbarBase toolbar = row.Toolbars[0];
				
				// Convert the toolbarElement to a task pane toolbar element and back 
				// if needed when reused
				//
				UIElement toolbarElement;
				if (toolbar is UltraTaskPaneToolbar)
				{
					toolbarElement = (TaskPaneToolbarUIElement)
						(UIElement.ExtractExistingElement(newElements, typeof(TaskPaneToolbarUIElement), true));
			
					if (toolbarElement == null)
						toolbarElement = new TaskPaneToolbarUIElement(this, toolbar as UltraTaskPaneToolbar, this.ultraToolbarsDockArea);
					else
						((TaskPaneToolbarUIElement)toolbarElement).InitializeElement(toolbar as UltraTaskPaneToolbar );

				}
				else
				{
					toolbarElement = (ToolbarUIElement)
						(UIElement.ExtractExistingElement(newElements, typeof(ToolbarUIElement), true));
			
					if (toolbarElement == null)
						toolbarElement = new ToolbarUIElement(this, toolbar, this.ultraToolbarsDockArea);
					else
						((ToolbarUIElement)toolbarElement).InitializeElement(toolbar );
				}


				Rectangle rect = this.RectInsideBorders;

				// Without a control-container tearaway owner, a visible caption shrinks the
				// rectangle by 1 pixel at the top and bottom, and otherwise it is left as is. A
				// control-container tearaway is instead shifted 1 pixel right and down without
				// shrinking.
				if ( null == toolbar.TearawayToolOwnerInternal 
					|| false == toolbar.TearawayToolOwnerInternal.IsControlContainer )
				{
					if ( toolbar.ShowFloatingWindowCaption )
					{
						rect.Inflate( 0, -1 );
					}
					else
					{
						rect.Inflate( 0, 0 );
					}
				}
				else
				{
					rect.Offset( 1, 1 );
				}

				toolbarElement.Rect = rect;
				ChildElements.Add( toolbarElement );
			}
		}

        #endregion Base Class Overrides

        #region ResizeAreas

        /// <summary>
        /// The array is allocated with five slots on first use, and an element is created only when
        /// a slot is empty. Later calls for a filled slot only move its rectangle; the hit-test
        /// code given at creation is kept.
        /// </summary>
        private void InitBorderElement( int index, int hitTestCode, Rectangle rect )
        {
            if (this.resizeAreas == null)
                this.resizeAreas = new UltraToolbarsDockAreaResizeUIElement[5];

            if ( this.resizeAreas[index] == null )
                this.resizeAreas[index] = new UltraToolbarsDockAreaResizeUIElement(this, this.ultraToolbarsDockArea, hitTestCode);

            this.resizeAreas[index].Rect = rect;
        }

		/// <summary>
		/// Repaints every live resize element; empty slots and a never-allocated array are skipped.
		/// </summary>
		internal void InvalidateResizeAreas()
		{
			if (null != this.resizeAreas)
			{
				for (int i = 0, count = this.resizeAreas.Length; i < count; i++)
				{
					if (null != this.resizeAreas[i])
						this.resizeAreas[i].Invalidate();
				}
			}
		}
	
		/// <summary>
		/// Disposes the slot's element and clears the slot, so the next InitBorderElement creates a
		/// new element. An empty slot or missing array is a no-op.
		/// </summary>
		private void UnInitBorderElement(int index)
		{
			if (this.resizeAreas == null)
				return;

            if ( this.resizeAreas[index] == null )
                return;

            this.resizeAreas[index].Dispose();

            this.resizeAreas[index] = null;
        }

        #endregion //ResizeAreas

        #region UltraToolbarsDockAreaUIElement Specific Properties

        /// <summary>
        /// True only for left and right docking; floating, top and bottom count as horizontal.
        /// </summary>
        public bool IsVertical
		{
			get
			{
				return this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Left ||
					this.ultraToolbarsDockArea.DockedPosition == DockedPosition.Right;
			}
		}
		#endregion UltraToolbarsDockAreaUIElement Specific Properties


		#region Private/Internal Properties

		/// <summary>
		/// Reads through the dock area on every call, so the result can be null; most callers here
		/// check for that.
		/// </summary>
		public UltraToolbarsManager ToolbarsManager
		{
			get
			{
				return this.ultraToolbarsDockArea.ToolbarsManager;
			}
		}

		#endregion  Private/Internal Properties
	
		internal bool IsPopupArea
		{
			get { return this.isPopupArea; }
		}

		#region TransferToolbarDragCapture

		/// <summary>
		/// Only records the toolbar. Capturing the mouse is left to the caller, or to
		/// TransferToolbarDragCapture.
		/// </summary>
		internal void OnDragToolbarBegin(UltraToolbar toolbar)
		{
			this.toolbarBeingDragged = toolbar;
		}

		/// <summary>
		/// Hands an active drag to another dock area element. Nothing happens unless this element
		/// is dragging, holds control-level capture and has a non-null target.
		/// </summary>
		internal void TransferToolbarDragCapture( UltraToolbarsDockAreaUIElement dockAreaToReceiveCapture )
		{
			// If we don't have the capture or if we aren't currently dragging, then just get out
			if ( null == this.toolbarBeingDragged )
				return;
			else if( this != ControlUIElementBase.ControlElementWithMouseCapture )
				return;

			if ( null == dockAreaToReceiveCapture )
				return;

			UltraToolbar beingDragged = this.toolbarBeingDragged;

			// Clearing the field before TerminateCapture matters: should the capture loss reach
			// OnCaptureAborted, its check on this field skips OnDragToolbarEnd, and the drag keeps
			// going.
			this.toolbarBeingDragged = null;

			// Stop dragging
			this.TerminateCapture();

			// Start dragging in the new dock area
			dockAreaToReceiveCapture.OnDragToolbarBegin( beingDragged );

            // The target captures the mouse for itself. Its OnMouseMove then forwards moves while
            // its own toolbarBeingDragged is set.
            dockAreaToReceiveCapture.CaptureMouseForElement(dockAreaToReceiveCapture);
        }

		#endregion // TransferToolbarDragCapture
	}
}
