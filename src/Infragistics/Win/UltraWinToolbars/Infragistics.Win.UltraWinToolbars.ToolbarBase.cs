/*
 * Fills in default appearance values for a toolbar tool during one resolution phase. It writes
 * into the caller's AppearanceData and clears from the caller's requestedProps the bit of each
 * property it supplies, so the bits left set on return are the properties this call did not
 * resolve. Ribbon-style buttons are handled first: in the phases that count as ribbon area, a
 * ribbon-button context sends the work to a style-specific resolver on ButtonUIElementBase and the
 * method returns, while a menu call without that context sets menu colors and then continues.
 * Every other call runs the general phase switch, which picks colors from the manager's MSColors
 * table, XP item colors or system colors by phase, tool type, toolbar style and
 * menu-versus-toolbar placement. The two ref parameters are the only shared state, and the ribbon
 * block always runs before the general switch.
 */
#region Using directives

using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win.Notifications;


#endregion Using directives

namespace Infragistics.Win.UltraWinToolbars
{
    public abstract partial class ToolBase : Infragistics.Shared.KeyedSubObjectBase,
        System.IComparable, IKeyTipProvider, IProcessMnemonic, INotificationBadgeProvider, INotificationBadgeSettingsOwner
    {
        /// <summary>
        /// Resolves defaults for the phase in phaseInfo.Phase. A property is filled only while its
        /// bit is in requestedProps. Most branches also skip a property that appearance already
        /// reports as set, but several test only requestedProps: the Tool and ToolOwner
        /// backgrounds, the menu Initial background, the footer fills and the menu FontBold.
        /// Clearing a bit after assigning it is what stops a later step in the same call from
        /// assigning that property again, such as the general switch that runs after the ribbon
        /// menu branch.
        /// </summary>
        internal virtual void ResolveAppearancePhaseDefaults(ref ResolveAppearancePhaseInfo phaseInfo, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            #region Setup

            // Menu resolution is signalled by either a non-null MenuSettings in phaseInfo or an
            // owner that is an application menu area. This flag decides between menu colors and
            // toolbar colors throughout the method.
            bool calledFromResolveMenuAppearance = phaseInfo.MenuSettings != null || this.OwnerIsApplicationMenuAreaBase;
            // The manager supplies the resolved toolbar style, the MSColors table,
            // AlwaysShowMenusExpandedResolved and the default fore color that the general phases
            // read.
            UltraToolbarsManager manager = phaseInfo.Manager;
            // Read once, then passed to every ribbon resolver and used for the disabled fore color
            // in the ToolOwner phase.
            bool isEnabled = this.EnabledResolved;
            // Four button styles count as ribbon buttons. The ribbon block below dispatches among
            // exactly these four, so its last else branch only ever handles
            // Office2007RibbonButton.
            bool isRibbonButton = ((this.ButtonStyle == UIElementButtonStyle.Office2007RibbonButton) ||
                (this.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton) ||
                (this.ButtonStyle == UIElementButtonStyle.Office2010Button) ||
                (this.ButtonStyle == UIElementButtonStyle.Office2013Button));
            // Starts out false for every tool; only the phase switch inside the ribbon block can
            // set it.
            bool isRibbonArea = isRibbonButton && false;

            #endregion //Setup

            #region Office2007 - Ribbon Area Phases

            // Tools with any other button style skip straight to the general phases.
            if (isRibbonButton)
            {
                ResolveAppearanceRibbonButtonInfo ribbonBtnResolveInfo;
                bool useGlyphPartForReflection;

                // Phases not listed here, such as Initial, Tool and Final, leave isRibbonArea
                // false. A ribbon button in those phases is therefore resolved by the general
                // switch alone.
                switch (phaseInfo.Phase)
                {
                    // During hot tracking the ribbon handling applies only when the tool is drawn
                    // active or owns a popup that is currently open. Otherwise a hot-tracked
                    // ribbon button gets the general HotTrack defaults.
                    case AppearanceResolutionPhase.HotTrack:
                        {
                            // PopupTool can be null for a tool without a popup, which the null
                            // check on the next line allows for.
                            PopupToolBase ptb = this.PopupTool;
                            bool drawAsActiveOrPopupOpen = this.DrawAsActive || (ptb != null && ptb.IsOpen);
                            isRibbonArea = drawAsActiveOrPopupOpen;
                            break;
                        }
                    case AppearanceResolutionPhase.Pressed:
                        {
                            // True for every tool that is not a ListTool. A ListTool takes the
                            // ribbon path only when it sits in the application menu 2010
                            // navigation menu.
                            isRibbonArea =
                                !(this is ListTool) ||
                                this.OwnerIsApplicationMenu2010NavigationMenu;
                            break;
                        }
                    // The owner phase always counts as ribbon area for the four ribbon styles.
                    case AppearanceResolutionPhase.ToolOwner:
                        isRibbonArea = true;
                        break;
                }

                // When false, nothing in this block runs and the method continues to the general
                // phases.
                if (isRibbonArea)
                {
                    // The context carries the mouse and state-button flags that drive the ribbon
                    // look. Without it, the menu branch below is used instead.
                    if (phaseInfo.Context is ResolveAppearanceRibbonButtonInfo)
                    {
                        ribbonBtnResolveInfo = (ResolveAppearanceRibbonButtonInfo)phaseInfo.Context;

                        // Reflection through the glyph part is the default. Only the Scenic style
                        // turns it off: while the button is pressed under the mouse, or while it
                        // is a state button in its down state.
                        useGlyphPartForReflection = true;
                        if (this.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
                        {
                            if (ribbonBtnResolveInfo.IsMouseDown && ribbonBtnResolveInfo.IsMouseOver)
                                useGlyphPartForReflection = false;
                            else if (ribbonBtnResolveInfo.IsStateButton && ribbonBtnResolveInfo.IsStateButtonDown)
                                useGlyphPartForReflection = false;
                        }

                        // Each pair of cast values gives one gradient for a large ribbon tool and
                        // another for a small one. Which pair is used depends on
                        // useGlyphPartForReflection.
                        GradientStyle ribbonButtonGradientStyle;
                        if (useGlyphPartForReflection)
                        {
                            ribbonButtonGradientStyle = this.IsLargeRibbonTool ? (GradientStyle)24 : (GradientStyle)25;
                        }
                        else
                        {
                            ribbonButtonGradientStyle = this.IsLargeRibbonTool ? (GradientStyle)12 : (GradientStyle)13;
                        }

                        // Office2010 replaces whatever was chosen above with its own glass
                        // gradient, so for that style the reflection choice has no effect: a large
                        // tool gets GlassBottom20 and a small one GlassBottom37.
                        if (this.ButtonStyle == UIElementButtonStyle.Office2010Button)
                        {
                            if (this.IsLargeRibbonTool)
                                ribbonButtonGradientStyle = GradientStyle.GlassBottom20;
                            else
                                ribbonButtonGradientStyle = GradientStyle.GlassBottom37;
                        }

                        // All four state flags false means an idle button: not pressed, not
                        // hovered and not a state button.
                        if (ribbonBtnResolveInfo.IsMouseDown == false &&
                            ribbonBtnResolveInfo.IsStateButton == false &&
                            ribbonBtnResolveInfo.IsStateButtonDown == false &&
                            ribbonBtnResolveInfo.IsMouseOver == false)
                        {
                            // In high contrast mode an idle ribbon button takes the system control
                            // text color. The XOR clears the ForeColor bit because the condition
                            // has just shown that bit to be set.
                            if (Utilities.IsHighContrast && 0 != (AppearancePropFlags.ForeColor & requestedProps))
                            {
                                appearance.ForeColor = System.Drawing.SystemColors.ControlText;
                                requestedProps ^= AppearancePropFlags.ForeColor;
                            }

                            // Idle buttons on the application menu footer toolbar get their
                            // background here, before the style resolver is called. These fills
                            // test only requestedProps, and the bits they clear are already gone
                            // from requestedProps when it is passed to the resolver.
                            if (this.OwnerIsToolbarInternal && this.OwningToolbarInternal is ApplicationMenuFooterToolbar)
                            {
                                // Scenic, Office2013 and Office2010 footer buttons are made
                                // transparent with no gradient.
                                if (this.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton ||
                                    this.ButtonStyle == UIElementButtonStyle.Office2013Button ||
                                    this.ButtonStyle == UIElementButtonStyle.Office2010Button)
                                {
                                    if (0 != (AppearancePropFlags.BackColor & requestedProps))
                                    {
                                        appearance.BackColor = System.Drawing.Color.Transparent;
                                        requestedProps &= ~AppearancePropFlags.BackColor;
                                    }
                                    if (0 != (AppearancePropFlags.BackColor2 & requestedProps))
                                    {
                                        appearance.BackColor2 = System.Drawing.Color.Transparent;
                                        requestedProps &= ~AppearancePropFlags.BackColor2;
                                    }
                                    if (0 != (AppearancePropFlags.BackGradientStyle & requestedProps))
                                    {
                                        appearance.BackGradientStyle = GradientStyle.None;
                                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                                    }
                                }
                                else
                                {
                                    // The only style left here is Office2007RibbonButton. It gets
                                    // the Office 2007 footer colors, dark to light, with a
                                    // GlassTop50Bright gradient.
                                    if (0 != (AppearancePropFlags.BackColor & requestedProps))
                                    {
                                        appearance.BackColor = Office2007ColorTable.Colors.ApplicationMenuFooterToolGradientDark;
                                        requestedProps &= ~AppearancePropFlags.BackColor;
                                    }
                                    if (0 != (AppearancePropFlags.BackColor2 & requestedProps))
                                    {
                                        appearance.BackColor2 = Office2007ColorTable.Colors.ApplicationMenuFooterToolGradientLight;
                                        requestedProps &= ~AppearancePropFlags.BackColor2;
                                    }
                                    if (0 != (AppearancePropFlags.BackGradientStyle & requestedProps))
                                    {
                                        appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
                                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                                    }
                                }
                            }
                        }

                        // Hands the remaining requested properties to the resolver for the
                        // button's style, with the state flags and the gradient chosen above.
                        // Office2013 receives phaseInfo.DrawAsActive where the other three receive
                        // IsMouseOver.
                        if (this.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
                            ButtonUIElementBase.ResolveScenicRibbonButtonAppearance(ref appearance,
                                ref requestedProps,
                                isEnabled,
                                ribbonBtnResolveInfo.IsMouseDown,
                                ribbonBtnResolveInfo.IsStateButton,
                                ribbonBtnResolveInfo.IsStateButtonDown,
                                ribbonBtnResolveInfo.IsMouseOver,
                                ribbonButtonGradientStyle);
                        else if (this.ButtonStyle == UIElementButtonStyle.Office2010Button)
                            ButtonUIElementBase.ResolveOffice2010ButtonAppearance(ref appearance,
                                ref requestedProps,
                                isEnabled,
                                ribbonBtnResolveInfo.IsMouseDown,
                                ribbonBtnResolveInfo.IsStateButton,
                                ribbonBtnResolveInfo.IsStateButtonDown,
                                ribbonBtnResolveInfo.IsMouseOver,
                                ribbonButtonGradientStyle);
                        else if (this.ButtonStyle == UIElementButtonStyle.Office2013Button)
                            ButtonUIElementBase.ResolveOffice2013ButtonAppearance(ref appearance,
                                ref requestedProps,
                                isEnabled,
                                ribbonBtnResolveInfo.IsMouseDown,
                                ribbonBtnResolveInfo.IsStateButton,
                                ribbonBtnResolveInfo.IsStateButtonDown,
                                phaseInfo.DrawAsActive, 
                                ribbonButtonGradientStyle);
                        else
                            ButtonUIElementBase.ResolveOffice2007RibbonButtonAppearance(ref appearance,
                                ref requestedProps,
                                isEnabled,
                                ribbonBtnResolveInfo.IsMouseDown,
                                ribbonBtnResolveInfo.IsStateButton,
                                ribbonBtnResolveInfo.IsStateButtonDown,
                                ribbonBtnResolveInfo.IsMouseOver,
                                ribbonButtonGradientStyle);

                        // Returning here means the general phase switch never runs for a ribbon
                        // button that has a ribbon-button context.
                        return;
                    }
                    else
                    {
                        // Outside a menu, a ribbon-area call without a ribbon-button context
                        // assigns nothing here and goes on to the general phases.
                        if (calledFromResolveMenuAppearance)
                        {
                            // The backstage resolvers run first. The fore color checks below test
                            // both requestedProps and HasPropertyBeenSet, so they skip any
                            // property these calls have set or removed from requestedProps.
                            if (this.OwnerIsApplicationMenu2010NavigationMenu)
                            {
                                this.ResolveBackStageNavigationMenuItemsAppearance(phaseInfo, ref appearance, ref requestedProps);
                            }
                            else
                            {
                                // An item that is neither in the navigation menu nor on the
                                // backstage goes straight to the menu defaults.
                                if (this.IsOnBackStage)
                                    this.ResolveBackStageItemsAppearance(phaseInfo.Phase, ref appearance, ref requestedProps, isEnabled);
                            }

                            // Menu item text during hot tracking in high contrast uses the system
                            // highlight text color. Otherwise it uses the menu item fore color
                            // from the table matching the button style, and Office2007RibbonButton
                            // falls to the Office 2007 table.
                            if (0 != (AppearancePropFlags.ForeColor & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                            {
                                if (Utilities.IsHighContrast && AppearanceResolutionPhase.HotTrack == phaseInfo.Phase)
                                {
                                    appearance.ForeColor = SystemColors.HighlightText;
                                }
                                else
                                {
                                    if (this.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
                                        appearance.ForeColor = ScenicRibbonColorTable.Colors.MenuItemForeColor;
                                    else if (this.ButtonStyle == UIElementButtonStyle.Office2010Button)
                                        appearance.ForeColor = Office2010ColorTable.Colors.MenuItemForeColor;
                                    else if (this.ButtonStyle == UIElementButtonStyle.Office2013Button)
                                        appearance.ForeColor = Office2013ColorTable.Colors.MenuItemForeColor;
                                    else
                                        appearance.ForeColor = Office2007ColorTable.Colors.MenuItemForeColor;
                                }
                                // The bit is cleared in both cases, so the general phases later in
                                // this call do not replace the color chosen here.
                                requestedProps &= ~AppearancePropFlags.ForeColor;
                            }

                            if (0 != (AppearancePropFlags.ForeColorDisabled & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColorDisabled))
                            {
                                // Office2007RibbonButton has no case here, so its
                                // ForeColorDisabled bit stays requested for the general phases and
                                // the caller.
                                switch (this.ButtonStyle)
                                {
                                    case UIElementButtonStyle.ScenicRibbonButton:
                                        appearance.ForeColorDisabled = ScenicRibbonColorTable.Colors.MenuItemForeColorDisabled;
                                        requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
                                        break;
                                    case UIElementButtonStyle.Office2010Button:
                                        appearance.ForeColorDisabled = Office2010ColorTable.Colors.MenuItemForeColorDisabled;
                                        requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
                                        break;
                                    case UIElementButtonStyle.Office2013Button:
                                        appearance.ForeColorDisabled = Office2013ColorTable.Colors.MenuItemForeColorDisabled;
                                        requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
                                        break;

                                }
                            }

                            // Only the HotTrack phase draws the menu item as active; in the
                            // Pressed and ToolOwner phases drawActive is false.
                            bool drawActive = (phaseInfo.Phase == AppearanceResolutionPhase.HotTrack);

                            // These calls pass false for the mouse-down and state-button flags and
                            // no gradient style, because a menu item on this path has no
                            // ribbon-button context to supply them. Unlike the ribbon path,
                            // control then falls through to the general switch.
                            if (this.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
                                ButtonUIElementBase.ResolveScenicRibbonButtonAppearance(ref appearance,
                                    ref requestedProps,
                                    isEnabled, false, false, false, drawActive);
                            else if (this.ButtonStyle == UIElementButtonStyle.Office2010Button)
                                ButtonUIElementBase.ResolveOffice2010ButtonAppearance(ref appearance,
                                    ref requestedProps,
                                    isEnabled, false, false, false, drawActive);
                            else if (this.ButtonStyle == UIElementButtonStyle.Office2013Button)
                                ButtonUIElementBase.ResolveOffice2013ButtonAppearance(ref appearance,
                                    ref requestedProps,
                                    isEnabled, false, false, false, drawActive);
                            else
                                ButtonUIElementBase.ResolveOffice2007RibbonButtonAppearance(ref appearance,
                                    ref requestedProps,
                                    isEnabled, false, false, false, drawActive);
                        }
                    }
                }
            }

            #endregion //Office2007 - Ribbon Area Phases

            #region General Phases

            // MSColors can be null. Every branch that reads it checks first, and several fall back
            // to XP item colors or system colors when it is null.
            MicrosoftColorTable msColors = manager.MSColors;

            // Reached by non-ribbon tools, by ribbon buttons outside the ribbon-area phases, and
            // by ribbon menu items without a ribbon-button context. For the last group, the bits
            // already cleared above keep this switch from overwriting their values.
            switch (phaseInfo.Phase)
            {
                // The Initial phase supplies either edit-area text defaults or the background of
                // menu items that are not recently used.
                case AppearanceResolutionPhase.Initial:

                    // The edit area gets the window text color and left-aligned text.
                    if (phaseInfo.EditArea)
                    {
                        if (0 != (AppearancePropFlags.ForeColor & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                        {
                            appearance.ForeColor = System.Drawing.SystemColors.WindowText;
                            requestedProps &= ~AppearancePropFlags.ForeColor;
                        }
                        if (0 != (AppearancePropFlags.TextHAlign & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
                        {
                            appearance.TextHAlign = HAlign.Left;
                            requestedProps &= ~AppearancePropFlags.TextHAlign;
                        }
                    }
                    else
                    {
                        // A menu item gets a distinct background only when all of these hold: it
                        // is not drawn active, the manager does not always show menus expanded,
                        // the tool has instance properties, it is not resolved as recently used,
                        // and BackColor is still requested. HasPropertyBeenSet is not consulted
                        // here.
                        if (calledFromResolveMenuAppearance &&
                            (false == phaseInfo.DrawAsActive) &&
                            (true != manager.AlwaysShowMenusExpandedResolved) &&
                            (this.InstanceProps != null) &&
                            (this.RecentlyUsedResolved == false) &&
                            (0 != (AppearancePropFlags.BackColor & requestedProps)))
                        {
                            // Office2000 uses ControlLight and the Vista button style uses the
                            // Vista expanded icon-area color. Any other style leaves BackColor
                            // requested for the Final phase.
                            if (manager.StyleResolved == ToolbarStyle.Office2000)
                            {
                                appearance.BackColor = System.Drawing.SystemColors.ControlLight;
                                requestedProps &= ~AppearancePropFlags.BackColor;
                            }
                            else if (this.ButtonStyle == UIElementButtonStyle.WindowsVistaToolbarButton)
                            {
                                appearance.BackColor = WindowsVistaColorTable.Colors.MenuIconAreaExpandedGradientLight;
                                requestedProps &= ~AppearancePropFlags.BackColor;
                            }
                        }
                    }
                    break;
                // Hot tracking sets either the menu highlight background or, on toolbars and
                // ribbon groups, the tool's highlight gradient.
                case AppearanceResolutionPhase.HotTrack:
                    {
                        if (calledFromResolveMenuAppearance)
                        {
                            // A Vista-style menu item gets its active-item defaults from a shared
                            // helper. Any other menu item gets only a highlight BackColor, and
                            // only when MSColors exists.
                            if (this.ButtonStyle == UIElementButtonStyle.WindowsVistaToolbarButton)
                            {
                                ToolbarsManagerUtilities.ResolveVistaMenuItemAppearanceDefaults(ref appearance, ref requestedProps, PopupItemInfo.Active);
                            }
                            else
                            {
                                if (msColors != null)
                                {
                                    if ((0 != (AppearancePropFlags.BackColor & requestedProps)) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                                    {
                                        appearance.BackColor = msColors.HighlightPopupMenuItem;
                                        requestedProps &= ~AppearancePropFlags.BackColor;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Outside menus, only a tool on a toolbar (ToolbarSettingsBase
                            // present) or in a ribbon group gets hot-track colors here. In each
                            // chain below the type tests run in order, and the first match decides
                            // the color.
                            if (phaseInfo.ToolbarSettingsBase != null || phaseInfo.OwnerSettings is RibbonGroupSettings)
                            {
                                if (msColors != null)
                                {
                                    if (0 != (AppearancePropFlags.BackColor & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                                    {
                                        // For popup tools, a pressed segmented state button
                                        // switches to the pressed color and an open popup uses the
                                        // open-popup gradient. A Vista tool on the main menu bar
                                        // drawn active also looks open. Example: a closed,
                                        // unpressed popup on an ordinary toolbar, not drawn
                                        // active, gets HighlightNotPressedGradientLight.
                                        if (this is PopupToolBase)
                                        {
                                            PopupToolBase myTool = this as PopupToolBase;
                                            bool isOpen = myTool.IsOpen;

                                            if (phaseInfo.DrawAsPressed && myTool.DropDownArrowStyleResolved == DropDownArrowStyle.SegmentedStateButton)
                                                appearance.BackColor = msColors.HighlightPressedGradientDark;
                                            else if (isOpen)
                                                appearance.BackColor = msColors.PopupMenuToolOpenGradientLight;
                                            else if (phaseInfo.DrawAsActive && this.ButtonStyle == UIElementButtonStyle.WindowsVistaToolbarButton && this.IsOnMainMenuBar)
                                                appearance.BackColor = msColors.PopupMenuToolOpenGradientLight;
                                            else
                                                appearance.BackColor = msColors.HighlightNotPressedGradientLight;
                                        }
                                        else if (this is StateButtonTool)
                                        {
                                            // A checked state button keeps a pressed look while
                                            // hot tracked.
                                            StateButtonTool myTool = this as StateButtonTool;

                                            if (myTool.Checked == true)
                                                appearance.BackColor = msColors.HighlightPressedGradientLight;
                                            else
                                                appearance.BackColor = msColors.HighlightNotPressedGradientLight;
                                        }
                                        else if (this is TextEditorToolBase)
                                        {
                                            // Text editor tools stay transparent behind the
                                            // editor.
                                            appearance.BackColor = Color.Transparent;
                                        }
                                        else if ((this is TaskPaneNavigationTool) && this.OwnerIsToolbarInternal
                                             && this.OwningToolbarInternal.OwningTaskPaneToolbar != null
                                             && this.OwningToolbarInternal.OwningTaskPaneToolbar.IsToolDisplayedInNavigationArea(this))
                                        {
                                            // A task pane navigation tool gets these colors only
                                            // when its toolbar belongs to a task pane that shows
                                            // the tool in its navigation area. Otherwise it falls
                                            // to the final else.
                                            if (phaseInfo.DrawAsPressed)
                                                appearance.BackColor = msColors.HighlightPressedTaskPaneNavigationAreaButton;
                                            else
                                                appearance.BackColor = msColors.HighlightNotPressedTaskPaneNavigationAreaButton;
                                        }
                                        else
                                        {
                                            appearance.BackColor = msColors.HighlightNotPressedGradientLight;
                                        }
                                        // The bit is cleared whichever branch assigned the color.
                                        requestedProps &= ~AppearancePropFlags.BackColor;
                                    }

                                    // BackColor2 mirrors the BackColor chain with the other end of
                                    // each gradient. A pressed segmented state button therefore
                                    // runs from HighlightPressedGradientDark to
                                    // HighlightPressedGradientLight, the reverse of the other
                                    // cases. This chain has no text editor case, so text editor
                                    // tools fall to HighlightNotPressedGradientDark.
                                    if (0 != (AppearancePropFlags.BackColor2 & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                                    {
                                        if (this is PopupToolBase)
                                        {
                                            PopupToolBase myTool = this as PopupToolBase;
                                            bool isOpen = myTool.IsOpen;

                                            if (phaseInfo.DrawAsPressed && myTool.DropDownArrowStyleResolved == DropDownArrowStyle.SegmentedStateButton)
                                                appearance.BackColor2 = msColors.HighlightPressedGradientLight;
                                            else if (isOpen)
                                                appearance.BackColor2 = msColors.PopupMenuToolOpenGradientDark;
                                            else if (phaseInfo.DrawAsActive && this.ButtonStyle == UIElementButtonStyle.WindowsVistaToolbarButton && this.IsOnMainMenuBar)
                                                appearance.BackColor2 = msColors.PopupMenuToolOpenGradientDark;
                                            else
                                                appearance.BackColor2 = msColors.HighlightNotPressedGradientDark;
                                        }
                                        else if (this is StateButtonTool)
                                        {
                                            StateButtonTool myTool = this as StateButtonTool;

                                            if (myTool.Checked == true)
                                                appearance.BackColor2 = msColors.HighlightPressedGradientDark;
                                            else
                                                appearance.BackColor2 = msColors.HighlightNotPressedGradientDark;
                                        }
                                        else if ((this is TaskPaneNavigationTool) && this.OwnerIsToolbarInternal
                                              && this.OwningToolbarInternal.OwningTaskPaneToolbar != null
                                              && this.OwningToolbarInternal.OwningTaskPaneToolbar.IsToolDisplayedInNavigationArea(this))
                                        {
                                            if (phaseInfo.DrawAsPressed)
                                                appearance.BackColor2 = msColors.HighlightPressedTaskPaneNavigationAreaButton;
                                            else
                                                appearance.BackColor2 = msColors.HighlightNotPressedTaskPaneNavigationAreaButton;
                                        }
                                        else
                                        {
                                            appearance.BackColor2 = msColors.HighlightNotPressedGradientDark;
                                        }
                                        requestedProps &= ~AppearancePropFlags.BackColor2;
                                    }

                                    // The gradient runs across the tool's arrangement: a
                                    // vertically arranged tool gets Horizontal and a horizontal
                                    // one gets Vertical. Popup tools differ only when vertical and
                                    // open, which gives Vertical. Example: on a vertical toolbar a
                                    // closed popup gets Horizontal and an open one Vertical. Text
                                    // editors get no gradient.
                                    if (0 != (AppearancePropFlags.BackGradientStyle & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                                    {
                                        if (this is TextEditorToolBase)
                                            appearance.BackGradientStyle = GradientStyle.None;
                                        else if (this is PopupToolBase)
                                        {
                                            PopupToolBase myTool = this as PopupToolBase;

                                            if (this.IsArrangedVertically)
                                            {
                                                if (myTool.IsOpen)
                                                    appearance.BackGradientStyle = GradientStyle.Vertical;
                                                else
                                                    appearance.BackGradientStyle = GradientStyle.Horizontal;
                                            }
                                            else
                                                appearance.BackGradientStyle = GradientStyle.Vertical;
                                        }
                                        else if (this.IsArrangedVertically)
                                            appearance.BackGradientStyle = GradientStyle.Horizontal;
                                        else
                                            appearance.BackGradientStyle = GradientStyle.Vertical;

                                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                                    }

                                    // Set only for an open popup in the WindowsVista style whose
                                    // owning toolbar exists and is not the main menu bar. In every
                                    // other case the bit stays requested.
                                    if (0 != (AppearancePropFlags.BackColorAlpha & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColorAlpha))
                                    {
                                        // Make the expanded menu background transparent when a Popup tool is being drawn.
                                        //
                                        if ( this is PopupToolBase )
                                        {
                                            PopupToolBase popupTool = this as PopupToolBase;
                                            bool isOpen = popupTool.IsOpen;

                                            if ( isOpen && phaseInfo.Manager.StyleResolved == ToolbarStyle.WindowsVista )
                                            {
                                                UltraToolbar parentToolbar = this.OwningToolbar;

                                                if ( null != parentToolbar && ! parentToolbar.IsMainMenuBar )
                                                {
                                                    appearance.BackColorAlpha = Alpha.Transparent;
                                                    requestedProps &= ~AppearancePropFlags.BackColorAlpha; 
                                                    // Nothing follows the switch, so this return ends
                                                    // the call just as the break below would, with the
                                                    // bit already cleared.
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                // Pressed defaults apply only to tools not drawn in a menu; menu calls leave every
                // property requested in this phase.
                case AppearanceResolutionPhase.Pressed:

                    if (!calledFromResolveMenuAppearance)
                    {
                        if (phaseInfo.ToolbarSettingsBase != null || phaseInfo.OwnerSettings is RibbonGroupSettings)
                        {
                            if (msColors != null)
                            {
                                // State buttons, popups drawn as pressed and the default case all
                                // pick the highlight pressed color when also drawn active, and the
                                // plain pressed color otherwise. A task pane navigation tool shown
                                // in the navigation area always gets its pressed navigation color.
                                // A popup tool not drawn as pressed falls to the default case.
                                if (0 != (AppearancePropFlags.BackColor & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                                {
                                    if (this is StateButtonTool)
                                    {
                                        StateButtonTool myTool = this as StateButtonTool;
                                        if (phaseInfo.DrawAsActive)
                                            appearance.BackColor = msColors.HighlightPressedGradientLight;
                                        else
                                            appearance.BackColor = msColors.PressedGradientLight;
                                    }
                                    else if (this is PopupToolBase && phaseInfo.DrawAsPressed)
                                    {
                                        if (phaseInfo.DrawAsActive)
                                            appearance.BackColor = msColors.HighlightPressedGradientLight;
                                        else
                                            appearance.BackColor = msColors.PressedGradientLight;
                                    }
                                    else if ((this is TaskPaneNavigationTool) && this.OwnerIsToolbarInternal
                                         && this.OwningToolbarInternal.OwningTaskPaneToolbar != null
                                         && this.OwningToolbarInternal.OwningTaskPaneToolbar.IsToolDisplayedInNavigationArea(this))
                                    {
                                        appearance.BackColor = msColors.HighlightPressedTaskPaneNavigationAreaButton;
                                    }
                                    else
                                    {
                                        if (phaseInfo.DrawAsActive)
                                            appearance.BackColor = msColors.HighlightPressedGradientLight;
                                        else
                                            appearance.BackColor = msColors.PressedGradientLight;
                                    }
                                    requestedProps &= ~AppearancePropFlags.BackColor;
                                }

                                // Same choices as for BackColor, using the dark end of each
                                // gradient.
                                if (0 != (AppearancePropFlags.BackColor2 & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                                {
                                    if (this is StateButtonTool)
                                    {
                                        StateButtonTool myTool = this as StateButtonTool;
                                        if (phaseInfo.DrawAsActive)
                                            appearance.BackColor2 = msColors.HighlightPressedGradientDark;
                                        else
                                            appearance.BackColor2 = msColors.PressedGradientDark;
                                    }
                                    else if (this is PopupToolBase && phaseInfo.DrawAsPressed)
                                    {
                                        if (phaseInfo.DrawAsActive)
                                            appearance.BackColor2 = msColors.HighlightPressedGradientDark;
                                        else
                                            appearance.BackColor2 = msColors.PressedGradientDark;
                                    }
                                    else if ((this is TaskPaneNavigationTool) && this.OwnerIsToolbarInternal
                                          && this.OwningToolbarInternal.OwningTaskPaneToolbar != null
                                          && this.OwningToolbarInternal.OwningTaskPaneToolbar.IsToolDisplayedInNavigationArea(this))
                                    {
                                        appearance.BackColor2 = msColors.HighlightPressedTaskPaneNavigationAreaButton;
                                    }
                                    else
                                    {
                                        if (phaseInfo.DrawAsActive)
                                            appearance.BackColor2 = msColors.HighlightPressedGradientDark;
                                        else
                                            appearance.BackColor2 = msColors.PressedGradientDark;
                                    }
                                    requestedProps &= ~AppearancePropFlags.BackColor2;
                                }

                                // The gradient runs across the arrangement, as in hot tracking,
                                // for every tool type.
                                if (0 != (AppearancePropFlags.BackGradientStyle & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                                {
                                    if (this.IsArrangedVertically)
                                    {
                                        appearance.BackGradientStyle = GradientStyle.Horizontal;
                                    }
                                    else
                                    {
                                        appearance.BackGradientStyle = GradientStyle.Vertical;
                                    }
                                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                                }

                                // Vista-style buttons also get mouse-down border colors, again
                                // only if not already set.
                                if (this.ButtonStyle == UIElementButtonStyle.WindowsVistaToolbarButton)
                                {
                                    if (0 != (AppearancePropFlags.BorderColor & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                                    {
                                        appearance.BorderColor = WindowsVistaColorTable.Colors.ToolBorderMouseDown;
                                        requestedProps &= ~AppearancePropFlags.BorderColor;
                                    }

                                    if (0 != (AppearancePropFlags.BorderColor2 & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                                    {
                                        appearance.BorderColor2 = WindowsVistaColorTable.Colors.ToolBorderMouseDown2;
                                        requestedProps &= ~AppearancePropFlags.BorderColor2;
                                    }
                                }
                            }
                        }

                        // XP colors apply only if BackColor is still requested and unset. That
                        // happens when the block above did not assign it: MSColors is null, or the
                        // tool is neither on a toolbar nor in a ribbon group.
                        if (manager.StyleResolved == ToolbarStyle.OfficeXP)
                        {
                            if (0 != (AppearancePropFlags.BackColor & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                            {
                                // Active and pressed uses the mouse-over highlight; pressed but
                                // not active uses the pressed state-tool color.
                                if (phaseInfo.DrawAsActive)
                                {
                                    appearance.BackColor = XPItemColor.HighlightMouseOver;
                                }
                                else
                                {
                                    appearance.BackColor = XPItemColor.HighlightStateToolPressed;
                                }
                                requestedProps &= ~AppearancePropFlags.BackColor;
                            }
                        }
                    }
                    break;

                case AppearanceResolutionPhase.Tool:
                    // The Tool phase assigns values only for tools drawn active; an inactive tool
                    // leaves every property requested.
                    if (phaseInfo.DrawAsActive)
                    {
                        // For styles other than Office2000, an active tool gets the XP mouse-over
                        // background with no gradient. These checks look only at requestedProps,
                        // not at whether appearance already has a value.
                        if (manager.IsNonOffice2000Style)
                        {
                            if (0 != (AppearancePropFlags.BackColor & requestedProps))
                            {
                                appearance.BackColor = XPItemColor.HighlightMouseOver;
                                requestedProps &= ~AppearancePropFlags.BackColor;
                            }

                            // Prevent gradients
                            if (0 != (AppearancePropFlags.BackGradientStyle & requestedProps))
                            {
                                appearance.BackGradientStyle = GradientStyle.None;
                                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                            }
                            // With MSColors present, a Vista-style menu item under a Vista table
                            // gets the menu highlight border. Otherwise, since DrawAsActive is
                            // true in this branch, DrawAsPressed chooses the mouse-down border
                            // over the highlight border. Without MSColors the XP highlight border
                            // is used.
                            if (0 != (AppearancePropFlags.BorderColor & requestedProps))
                            {
                                if (msColors != null)
                                {
                                    if (calledFromResolveMenuAppearance && this.ButtonStyle == UIElementButtonStyle.WindowsVistaToolbarButton &&
                                        phaseInfo.DrawAsActive && msColors is WindowsVistaColorTable)
                                    {
                                        appearance.BorderColor = WindowsVistaColorTable.Colors.MenuItemBorderHighlight;
                                    }
                                    else if (phaseInfo.DrawAsActive && phaseInfo.DrawAsPressed)
                                        appearance.BorderColor = msColors.ToolBorderMouseDown;
                                    else if (phaseInfo.DrawAsActive)
                                        appearance.BorderColor = msColors.ToolBorderHighlight;
                                    else
                                        appearance.BorderColor = msColors.ToolBorder;
                                }
                                else
                                {
                                    appearance.BorderColor = XPItemColor.HighlightBorder;
                                }

                                requestedProps &= ~AppearancePropFlags.BorderColor;
                            }

                            // BorderColor2 is assigned only under a Vista color table: the menu
                            // highlight for Vista menu items, the mouse-down color when pressed,
                            // and the highlight color otherwise. Its bit is cleared in all cases,
                            // so under other tables this method leaves BorderColor2 unassigned and
                            // no later step fills it.
                            if (0 != (AppearancePropFlags.BorderColor2 & requestedProps))
                            {
                                if (msColors is WindowsVistaColorTable)
                                {
                                    if (calledFromResolveMenuAppearance && this.ButtonStyle == UIElementButtonStyle.WindowsVistaToolbarButton &&
                                        phaseInfo.DrawAsActive)
                                    {
                                        appearance.BorderColor2 = WindowsVistaColorTable.Colors.MenuItemBorderHighlight2;
                                    }
                                    else if (phaseInfo.DrawAsActive && phaseInfo.DrawAsPressed)
                                        appearance.BorderColor2 = WindowsVistaColorTable.Colors.ToolBorderMouseDown2;
                                    else if (phaseInfo.DrawAsActive)
                                        appearance.BorderColor2 = WindowsVistaColorTable.Colors.ToolBorderHighlight2;
                                }

                                requestedProps &= ~AppearancePropFlags.BorderColor2;
                            }
                        }
                        else
                        {
                            // In MS style, text is reversed when selected.
                            if (calledFromResolveMenuAppearance)
                            {
                                // In Office2000 style an active menu item gets the system
                                // highlight background, HighlightText fore color and no gradient.
                                // The XOR clears ForeColor because its bit was just shown to be
                                // set. Active toolbar tools get nothing in this style.
                                if (0 != (AppearancePropFlags.BackColor & requestedProps))
                                {
                                    appearance.BackColor = SystemColors.Highlight;
                                    requestedProps &= ~AppearancePropFlags.BackColor;
                                }
                                if (0 != (AppearancePropFlags.ForeColor & requestedProps))
                                {
                                    appearance.ForeColor = SystemColors.HighlightText;
                                    requestedProps ^= AppearancePropFlags.ForeColor;
                                }

                                if (0 != (AppearancePropFlags.BackGradientStyle & requestedProps))
                                {
                                    appearance.BackGradientStyle = GradientStyle.None;
                                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                                }
                            }
                        }
                    }
                    break;
                // The ToolOwner phase sets tool text color from MSColors and, outside menus,
                // strips the background from toolbar and ribbon group tools.
                case AppearanceResolutionPhase.ToolOwner:
                    {
                        if (msColors != null)
                        {
                            if (0 != (AppearancePropFlags.ForeColor & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                            {
                                // OwningToolbarInternal is read only when OwnerIsToolbarInternal
                                // is true; tools owned by anything else count as not on the main
                                // menu bar.
                                bool isMainMenuBar = this.OwnerIsToolbarInternal ? this.OwningToolbarInternal.IsMainMenuBarInternal : false;

                                // Conditions are tested in order: disabled first, then active and
                                // pressed, then active, with both active cases skipped in the
                                // WindowsVista style. Example: an enabled main-menu-bar tool drawn
                                // active and pressed under any other style gets
                                // MainMenuToolHighlightPressedForecolor. The same tool under
                                // WindowsVista gets MainMenuToolForecolor.
                                if (!isEnabled)
                                    appearance.ForeColor = !isMainMenuBar ? msColors.ToolDisabledForecolor : msColors.MainMenuToolDisabledForecolor;
                                else if (phaseInfo.DrawAsActive && phaseInfo.DrawAsPressed && manager.StyleResolved != ToolbarStyle.WindowsVista)
                                    appearance.ForeColor = !isMainMenuBar ? msColors.ToolHighlightPressedForecolor : msColors.MainMenuToolHighlightPressedForecolor;
                                else if (phaseInfo.DrawAsActive && manager.StyleResolved != ToolbarStyle.WindowsVista)
                                    appearance.ForeColor = !isMainMenuBar ? msColors.ToolHighlightForecolor : msColors.MainMenuToolHighlightForecolor;
                                else if (isMainMenuBar)
                                    appearance.ForeColor = msColors.MainMenuToolForecolor;
                                else if (this.UnderlyingTool is QuickCustomizeTool)
                                    appearance.ForeColor = msColors.QuickCustomizeForecolor;
                                else
                                {
                                    // Under WindowsVista, an ordinary tool in a menu or on a
                                    // bumped-tools toolbar uses the main menu fore color; any
                                    // other tool uses ToolForecolor.
                                    if (manager.StyleResolved == ToolbarStyle.WindowsVista)
                                    {
                                        if (calledFromResolveMenuAppearance == true ||
                                            (OwningToolbar != null && OwningToolbar.IsBumpedToolsToolbar))
                                            appearance.ForeColor = msColors.MainMenuToolForecolor;
                                        else
                                            appearance.ForeColor = msColors.ToolForecolor;
                                    }
                                    else
                                        appearance.ForeColor = msColors.ToolForecolor;
                                }
                                requestedProps &= ~AppearancePropFlags.ForeColor;
                            }
                        }

                        // Outside menus, toolbar and ribbon group tools lose their background:
                        // transparent color, no gradient, no hatch and no background images. These
                        // checks look only at requestedProps.
                        if (!calledFromResolveMenuAppearance)
                        {
                            if (phaseInfo.ToolbarSettingsBase != null || phaseInfo.OwnerSettings is RibbonGroupSettings)
                            {
                                if (0 != (AppearancePropFlags.BackColor & requestedProps))
                                {
                                    appearance.BackColor = System.Drawing.Color.Transparent;
                                    requestedProps &= ~AppearancePropFlags.BackColor;
                                }

                                if (0 != (AppearancePropFlags.BackGradientStyle & requestedProps))
                                {
                                    appearance.BackGradientStyle = GradientStyle.None;
                                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                                }

                                if (0 != (AppearancePropFlags.BackHatchStyle & requestedProps))
                                {
                                    appearance.BackHatchStyle = BackHatchStyle.None;
                                    requestedProps &= ~AppearancePropFlags.BackHatchStyle;
                                }

                                if (0 != (AppearancePropFlags.ImageBackground & requestedProps))
                                {
                                    appearance.ImageBackground = null;
                                    requestedProps &= ~AppearancePropFlags.ImageBackground;
                                }

                                if (0 != (AppearancePropFlags.ImageBackgroundDisabled & requestedProps))
                                {
                                    appearance.ImageBackgroundDisabled = null;
                                    requestedProps &= ~AppearancePropFlags.ImageBackgroundDisabled;
                                }
                            }
                        }

                        break;
                    }
                // The Final phase supplies the fallback for each listed property that is still
                // requested and not yet set.
                case AppearanceResolutionPhase.Final:
                    {
                        if (0 != (AppearancePropFlags.BackColor & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            // For menu backgrounds, a navigation menu as direct or ultimate owner
                            // gives transparency, OfficeXP uses the XP dropped-menu color, and
                            // other styles use MSColors. Without a table the color is the system
                            // highlight or control color by DrawAsActive. Example: an inactive
                            // item with no table and no navigation menu owner, not under OfficeXP,
                            // gets SystemColors.Control.
                            if (calledFromResolveMenuAppearance)
                            {
                                if (this.Owner is NavigationMenu || this.UltimateOwner is NavigationMenu)
                                    appearance.BackColor = System.Drawing.Color.Transparent;
                                else if (manager.StyleResolved == ToolbarStyle.OfficeXP)
                                {
                                    appearance.BackColor = XPItemColor.MenuDroppedBackColor;
                                }
                                else
                                {
                                    if (msColors != null)
                                    {
                                        appearance.BackColor = msColors.MenuDroppedBackColor;
                                    }
                                    else
                                    {
                                        appearance.BackColor = phaseInfo.DrawAsActive
                                            ? SystemColors.Highlight
                                            : SystemColors.Control;
                                    }
                                }
                            }
                            else
                            {
                                // A tool outside a menu takes its own DefaultBackColor.
                                appearance.BackColor = this.DefaultBackColor;
                            }
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if (0 != (AppearancePropFlags.ForeColor & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                        {
                            // Only an active Office2000 menu item uses HighlightText here.
                            if (calledFromResolveMenuAppearance && manager.StyleResolved == ToolbarStyle.Office2000 && phaseInfo.DrawAsActive)
                                appearance.ForeColor = SystemColors.HighlightText;
                            else
                            {
                                // Items in the application menu 2010 navigation menu take a color
                                // chosen by the menu's resolved display style. A display style
                                // other than Office2010 or Office2013 assigns nothing, yet the bit
                                // is still cleared below.
                                if ( this.OwnerIsApplicationMenu2010NavigationMenu )
                                {
                                    var displayStyle = ( this.Owner as NavigationMenu ).ApplicationMenu2010.DisplayStyleResolved;
                                    switch ( displayStyle )
                                    {
                                        case ApplicationMenu2010DisplayStyle.Office2010:
                                            appearance.ForeColor = Office2010ColorTable.Colors.ApplicationMenu2010NavigationAreaItemForeColor;
                                            break;
                                        case ApplicationMenu2010DisplayStyle.Office2013:
                                            appearance.ForeColor = Office2013ColorTable.Colors.ApplicationMenu2010NavigationAreaItemForeColor;
                                            break;
                                    }
                                }
                                else
                                {
                                    appearance.ForeColor = this.DefaultForeColor;
                                }
                            }

                            requestedProps &= ~AppearancePropFlags.ForeColor;
                        }

                        // Only the Office2013 display style supplies a disabled color here;
                        // otherwise the bit stays requested.
                        if (0 != (AppearancePropFlags.ForeColorDisabled & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColorDisabled))
                        {
                            if ( this.OwnerIsApplicationMenu2010NavigationMenu )
                            {
                                var displayStyle = ( this.Owner as NavigationMenu ).ApplicationMenu2010.DisplayStyleResolved;
                                if ( displayStyle == ApplicationMenu2010DisplayStyle.Office2013 )
                                {
                                    appearance.ForeColorDisabled = Office2013ColorTable.Colors.ApplicationMenu2010NavigationAreaItemForeColorDisabled;
                                    requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
                                }
                            }
                        }

                        // Without a color table the border uses the manager's default fore color.
                        if (0 != (AppearancePropFlags.BorderColor & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            if (msColors != null)
                                appearance.BorderColor = msColors.ToolBorder;
                            else
                                appearance.BorderColor = manager.DefaultForeColor;

                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }

                        // Images are centered both ways. Text is vertically centered, left-aligned
                        // in menus and aligned by DefaultTextHAlign elsewhere.
                        if (0 != (AppearancePropFlags.ImageHAlign & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign))
                        {
                            appearance.ImageHAlign = HAlign.Center;
                            requestedProps &= ~AppearancePropFlags.ImageHAlign;
                        }
                        if (0 != (AppearancePropFlags.ImageVAlign & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign))
                        {
                            appearance.ImageVAlign = VAlign.Middle;
                            requestedProps &= ~AppearancePropFlags.ImageVAlign;
                        }
                        if (0 != (AppearancePropFlags.TextHAlign & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
                        {
                            appearance.TextHAlign = calledFromResolveMenuAppearance
                                    ? HAlign.Left
                                    : this.DefaultTextHAlign;
                            requestedProps &= ~AppearancePropFlags.TextHAlign;
                        }
                        if (0 != (AppearancePropFlags.TextVAlign & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
                        {
                            appearance.TextVAlign = VAlign.Middle;
                            requestedProps &= ~AppearancePropFlags.TextVAlign;
                        }
                        // Only the edit area of a combo box tool is affected, and only when the
                        // property is requested and unset.
                        if (phaseInfo.EditArea && this.UnderlyingTool is ComboBoxTool && !appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha) && 0 != (AppearancePropFlags.ThemedElementAlpha & requestedProps))
                        {
                            // We should provide a value by default for the ThemedElementAlpha property for the combo box's editor if
                            // none was provided. Since we won't be rendering the borders of the editors anyways and since the editor
                            // hosts a pure EmbeddableEditorWin control for which the back color has no meaning, making it transparent
                            // makes sense from both theming point of view and also makes it look similar to the way the native combo
                            // box renders.
                            //
                            appearance.ThemedElementAlpha = Alpha.Transparent;
                            requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
                        }

                        // A menu item with a resolved menu description gets bold text. This writes
                        // through FontData and tests only requestedProps.
                        if ( calledFromResolveMenuAppearance && null != this.FormattedDescriptionOnMenuResolved
                             && 0 != ( requestedProps & AppearancePropFlags.FontBold ) )
                        {
                            appearance.FontData.Bold = DefaultableBoolean.True;
                            requestedProps &= ~AppearancePropFlags.FontBold;
                        }

                        // Clears whatever bits this fixed mask covers, so those properties are no
                        // longer reported to the caller as requested, whether or not this method
                        // assigned them a value.
                        requestedProps &= ~(AppearancePropFlags)0x3E00008L;
                        break;
                    }
            }

            #endregion //General Phases
        }
    }
} // Infragistics.Win.UltraWinToolbars
