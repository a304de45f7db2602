/*
 * Draws and drives one toolbar or ribbon button for the ToolBase it is bound to, taking nearly
 * every visual and behavioral choice from that tool, its popup tool and its UltraToolbarsManager.
 * The overridden BorderSides, BorderStyle, ButtonState and ButtonStyle read the tool's open,
 * active and enabled state, and the draw overrides (InitAppearance, DrawBackColor, DrawBorders,
 * DrawForeground, OnAfterDraw) use them to pick style-specific colors, glows, rounded corners and
 * group separators. Mouse overrides move the manager's active tool and tooltip state. A release
 * inside the rect, or ButtonClick, reaches DoClickProcessing, which drops repeated clicks using
 * two fields before firing the tool's click. For large ribbon tools PositionChildElements splits
 * the rect into image and text areas and adds up to two lazily built text line elements.
 */
using Infragistics.Win;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.VisualStyles;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// A UI Element class that represents a ButtonTool.
    /// </summary>
    public class ButtonToolUIElement : ImageAndTextButtonUIElement
    {
        /// <summary>
        /// Set in the finally block of DoClickProcessing once it gets past its first two checks.
        /// Starting at MinValue makes the first click's time difference far larger than any
        /// double-click interval, so it is never filtered.
        /// </summary>
        private DateTime lastClickProcessedTime = DateTime.MinValue;
        /// <summary>
        /// Set by OnMouseDown and cleared by DoClickProcessing. While it is false, a click arriving
        /// within SystemInformation.DoubleClickTime of the last processed click is ignored. This
        /// stops one release that bubbles up from several child elements from firing the tool more
        /// than once.
        /// </summary>
        private bool mouseDownSinceLastClick = false;
        /// <summary>
        /// Built on first use by TextElementLine1 and only placed into ChildElements by
        /// PositionChildElements for large ribbon tools.
        /// </summary>
        private TextUIElement textElementLine1;
        private TextUIElement textElementLine2;
        /// <summary>
        /// Bound by InitializeElement. Most members dereference it without a null check, so the
        /// element depends on the constructor having been given a tool.
        /// </summary>
        private ToolBase tool;

        #region Constructors

        /// <summary>
        /// Hands the parent and button type to the base element, then binds the tool.
        /// </summary>
        internal ButtonToolUIElement(UIElement parent, ToolBase tool, UIElementButtonType buttonType)
            : base(parent, buttonType)
        {
            // Must run inside the constructor because ButtonStyle and ToolbarsManager dereference
            // the tool as soon as the element is laid out or drawn.
            this.InitializeElement(tool);
        }

        #endregion Constructors

        #region Properties

        #region Public

        /// <summary>
        /// When the tool's popup shows a drop-down arrow and is either open or not segmented, the
        /// button takes its sides from its parent (the popup element) so that button and arrow
        /// frame as one piece. Otherwise it falls back to the base sides.
        /// </summary>
        public override Border3DSide BorderSides
        {
            get
            {
                // A SystemMenuTool gets the zero value, meaning no sides, because the menu element
                // draws its icon.
                if (this.tool is SystemMenuTool)
                    return default(Border3DSide);

                UltraToolbarsManager manager = this.ToolbarsManager;

                if (manager != null && this.tool != null)
                {
                    PopupToolBase popupTool = this.tool.PopupTool;

                    if (popupTool != null && popupTool.DisplayDropDownArrow)
                    {
                        // A segmented arrow on a closed popup skips this block, so the button
                        // keeps its own base sides and frames separately from the arrow.
                        if ( (popupTool.IsOpen || !popupTool.DisplayDropDownArrowSegmented))
                        {
                            switch (this.ButtonStyle)
                            {
                                // If there is an open drop down then the element itself should not have any borders 
                                // (i.e. the drop down arrow element should have the borders).
                                //
                                case UIElementButtonStyle.Office2007RibbonButton:
                                case UIElementButtonStyle.ScenicRibbonButton:
                                case UIElementButtonStyle.Office2010Button:
                                    // The mask keeps only the four edge flags of the parent's
                                    // sides and drops Border3DSide.Middle. For example, a parent
                                    // reporting All yields Left|Top|Right|Bottom.
                                    return this.Parent.BorderSides & (Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom);

                                case UIElementButtonStyle.Office2013Button:
                                    // Office2013Button copies the parent's sides unmasked, Middle
                                    // included.
                                    return Parent.BorderSides;

                                default:
                                    // Non-Office2000 styles also drop Right, so a parent reporting
                                    // All gives Left|Top|Bottom. Office2000 takes the parent's
                                    // sides unchanged.
                                    if (manager.IsNonOffice2000Style)
                                        return this.Parent.BorderSides & (Border3DSide.Left | Border3DSide.Top | Border3DSide.Bottom);
                                    else
                                        return this.Parent.BorderSides;

                            }
                        }
                    }
                }

                return base.BorderSides;
            }
        }

        /// <summary>
        /// The checks run in priority order and the first match wins. A missing manager gives
        /// Default, SystemMenuTool gives None, and a SystemActionTool on a toolbar gives Raised.
        /// ScenicRibbon in high contrast gives Solid. An open popup gives the parent's style in
        /// non-Office2000 styles and InsetSoft otherwise. Everything else comes from the base.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                if (this.tool != null)
                {
                    UltraToolbarsManager manager = this.ToolbarsManager;
                    if (manager == null)
                        return UIElementBorderStyle.Default;

                    if (this.tool is SystemMenuTool)
                        return UIElementBorderStyle.None;

                    if (this.tool is SystemActionTool && this.tool.OwnerIsToolbarInternal)
                        return UIElementBorderStyle.Raised;

                    if (manager.StyleResolved == ToolbarStyle.ScenicRibbon && Utilities.IsHighContrast)
                        return UIElementBorderStyle.Solid;

                    PopupToolBase popupTool = tool.PopupTool;

                    if (popupTool != null && popupTool.IsOpen)
                    {
                        if (manager.IsNonOffice2000Style)
                            return this.Parent.BorderStyle;

                        return UIElementBorderStyle.InsetSoft;
                    }
                }

                return base.BorderStyle;
            }
        }

        /// <summary>
        /// Passes null mouse args, so DoClickProcessing skips its own base.OnMouseUp call. It still
        /// applies every other filter. True is returned whether or not the click was actually
        /// processed.
        /// </summary>
        protected override bool ButtonClick()
        {
            this.DoClickProcessing(null);
            return true;
        }

        /// <summary>
        /// Derives the state used for drawing. The MouseOver flag here means "draw hot" and is tied
        /// to the tool's active state, not to where the pointer is. SystemMenuTool strips hover and
        /// press flags. Button3DOldStyle passes the base state through. An open or active popup
        /// forces MouseOver. The tool's DrawAsActive forces it too, except on a pressed ribbon
        /// button. Any other case clears it.
        /// </summary>
        public override UIElementButtonState ButtonState
        {
            get
            {
                if (this.tool is SystemMenuTool)
                {
                    return base.ButtonState & ~(UIElementButtonState.MouseOver | UIElementButtonState.MouseDown | UIElementButtonState.StateButtonDown);
                }

                if (this.ButtonStyle == UIElementButtonStyle.Button3DOldStyle)
                    return base.ButtonState;

                // The tool is dereferenced without a null check, so this getter depends on a bound
                // tool.
                PopupToolBase popupTool = this.tool.PopupTool;

                if (popupTool != null)
                {
                    // An open popup, or a popup drawn as active, keeps the button part hot even
                    // when the pointer has moved onto the dropped-down menu.
                    if ( popupTool.IsOpen || popupTool.DrawAsActive )
                        return base.ButtonState | UIElementButtonState.MouseOver;
                }

                bool drawAsActive = this.tool.DrawAsActive;
                if (drawAsActive)
                {
                    // A pressed ribbon button keeps its current state instead of getting the mouse over state.
                    bool isRibbonButton = this.tool.ButtonStyle == UIElementButtonStyle.Office2007RibbonButton
                        || this.tool.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton
                        || this.tool.ButtonStyle == UIElementButtonStyle.Office2013Button
                        || this.tool.ButtonStyle == UIElementButtonStyle.Office2010Button;

                    // Example: a ribbon-style tool that is drawn as active with base state
                    // MouseOver|MouseDown fails this test. It falls through to the final return
                    // and keeps its base state, so the pressed look is not replaced by the hot
                    // look.
                    if (!isRibbonButton ||
                        (base.ButtonState & UIElementButtonState.MouseDown) != UIElementButtonState.MouseDown)
                    {
                        return base.ButtonState | UIElementButtonState.MouseOver;
                    }
                }
                else if (this.IsMouseOver && !this.tool.EnabledResolved)
                {
                    // clear out the mouse over flag if the tool is disabled otherwise it will
                    // draw with the pressed emboss.
                    buttonStateValue ^= UIElementButtonState.MouseOver;
                }

                // Clearing MouseOver whenever the tool is not drawn as active means plain pointer
                // hover never produces the hot look from this getter. Only DrawAsActive or the
                // popup branch above can produce it.
                if ( !drawAsActive )
                    return base.ButtonState & ~UIElementButtonState.MouseOver;
				
                return base.ButtonState;
            }
            // Stores the value unchanged. The getter above reshapes it on every read.
            set
            {
                base.ButtonState = value;
            }
        }

        /// <summary>
        /// Always the tool's style, so every style switch in this class follows the tool, not a
        /// setting on the element.
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                return this.tool.ButtonStyle;
            }
        }

        /// <summary>
        /// Clips whenever CalculateRoundCorners reports any corner, so drawing stays inside the
        /// same rounded shape that Region returns.
        /// </summary>
        protected override bool ClipSelf
        {
            get
            {
                Corners roundCorners = this.CalculateRoundCorners();

                if (roundCorners != Corners.None)
                    return true;

                return base.ClipSelf;
            }
        }

        #region TextUIElementLine1
        /// <summary>
        /// Created once with this element as parent. Hotkey prefix, multiline and typographic
        /// formatting are copied from the tool only at creation, so later changes to the tool are
        /// not reapplied to an existing element.
        /// </summary>
        private TextUIElement TextElementLine1
        {
            get
            {
                if (this.textElementLine1 == null)
                {
                    this.textElementLine1 = new Infragistics.Win.TextUIElement(this, null);
                    this.textElementLine1.HotkeyPrefix = this.tool.HotkeyPrefix;
                    this.textElementLine1.MultiLine = true;
                    this.textElementLine1.ShouldUseTypographicFormatString = this.tool.OwnerIsRibbonGroup;
                }

                return this.textElementLine1;
            }
        }
        #endregion TextUIElementLine1

        #region TextUIElementLine2

        /// <summary>
        /// Built the same way as the first line, and added to ChildElements only when the cached
        /// text info reports two lines.
        /// </summary>
        private TextUIElement TextElementLine2
        {
            get
            {
                if (this.textElementLine2 == null)
                {
                    this.textElementLine2 = new Infragistics.Win.TextUIElement(this, null);
                    this.textElementLine2.HotkeyPrefix = this.tool.HotkeyPrefix;
                    this.textElementLine2.MultiLine = true;
                    this.textElementLine2.ShouldUseTypographicFormatString = this.tool.OwnerIsRibbonGroup;
                }

                return this.textElementLine2;
            }
        }

        #endregion TextUIElementLine2

        #region Tool

        /// <summary>
        /// The bound tool. NotificationBadgeProvider returns it as well.
        /// </summary>
        public ToolBase Tool
        {
            get
            {
                return this.tool;
            }
        }

        #endregion Tool

        #region ToolbarsManager
        /// <summary>
        /// Read through the tool on every access, not cached. Callers in this class check the
        /// result for null before using it.
        /// </summary>
        public UltraToolbarsManager ToolbarsManager
        {
            get
            {
                return this.tool.ToolbarsManager;
            }
        }
		#endregion ToolbarsManager

        #endregion Public

        #region Private

        /// <summary>
        /// True when the parent or the grandparent is a ribbon button group. Two levels are checked
        /// so that a button part nested inside a popup element still counts.
        /// </summary>
        private bool IsInButtonGroup
        {
            get
            {
                RibbonButtonGroupUIElement buttonGroup = GetRibbonButtonGroupUIElement();
                return buttonGroup != null;
            }
        }

        /// <summary>
        /// The bound tool itself acts as the badge provider.
        /// </summary>
        protected override Infragistics.Win.Notifications.INotificationBadgeProvider NotificationBadgeProvider
        {
            get
            {
                return Tool;
            }
        }

        /// <summary>
        /// Rounded borders apply only to the Office2007RibbonButton, WindowsVistaToolbarButton,
        /// ScenicRibbonButton and Office2010Button styles, and never in high contrast.
        /// Office2013Button always gets false. Example: an Office2010Button without a popup that is
        /// neither active, state-down nor in the application menu footer returns false, so
        /// CalculateRoundCorners yields None and ClipSelf and Region fall back to the base.
        /// </summary>
        internal bool ShouldDrawRoundedBorders
        {
            get
            {
                ToolBase tool = this.tool;

                if (tool == null)
                    return false;

                switch (tool.ButtonStyle)
                {
                    case UIElementButtonStyle.Office2007RibbonButton:
                    case UIElementButtonStyle.WindowsVistaToolbarButton:
                    case UIElementButtonStyle.ScenicRibbonButton:
                    case UIElementButtonStyle.Office2010Button:
                        // Leaving the switch with break continues to the state checks below. High
                        // contrast returns false.
                        if (!Utilities.IsHighContrast)
                            break;
                        return false;

                    default:
                        return false;
                }

                PopupToolBase popupTool = this.tool.PopupTool;

                // A non-segmented popup never rounds. A segmented one rounds while open or
                // opening, so the button half stays outlined while its menu is shown.
                if (popupTool != null)
                {
                    if (!popupTool.IsSegmentedDropDownArrowStyle)
                        return false;

                    if (popupTool.IsOpen || popupTool.IsOpening)
                        return true;
                }

                // Buttons on the application menu footer toolbar are always rounded, even when
                // idle.
                if (tool.Owner is ApplicationMenuFooterToolbar)
                    return true;

                if ( tool.DrawAsActive || this.IsStateButtonDown )
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Separators are drawn only inside a button group, for a button in Normal state without a
        /// popup. Office2007RibbonButton and ScenicRibbonButton then always draw them. Other styles
        /// draw them only when the tool resolves as first in its group.
        /// </summary>
        internal bool ShouldDrawGroupButtonSeparators
        {
            get
            {
                ToolBase tool = this.tool;

                if (tool == null)
                    return false;

                if (this.IsInButtonGroup == false)
                    return false;

                // KeyActivated is masked off so keyboard activation alone does not hide
                // separators. Any hover or press flag still hides them, leaving that button's own
                // highlight in view.
                UIElementButtonState buttonState = this.ButtonState & ~UIElementButtonState.KeyActivated;

                if (buttonState != UIElementButtonState.Normal)
                    return false;

                if (this.tool != null &&
                    this.tool.PopupTool != null)
                {
                    return false;
                }

                switch (tool.ButtonStyle)
                {
                    case UIElementButtonStyle.Office2007RibbonButton:
                    case UIElementButtonStyle.ScenicRibbonButton:
                        return true;
                }

                return tool.IsFirstInGroupResolved;
            }
        }
        #endregion Private

        #endregion Properties

        #region Methods

        #region Public

        #region ClearMouseOver

        /// <summary>
        /// Resets the state first and then dirties the parent's children so the cleared look is
        /// repainted. It then runs the full OnMouseLeave path so tooltip and active-tool handling
        /// match a real pointer exit.
        /// </summary>
        internal void ClearMouseOver()
        {
            this.ResetButtonState();
            this.Parent.DirtyChildElements();
            this.OnMouseLeave();
        }

        #endregion ClearMouseOver

        #region DrawScenicRibbonPressedShadow
        /// <summary>
        /// Static so other elements can reuse it. The gradient rect starts 1 px above the top and
        /// is 4 px tall, while the filled band starts 1 px below the top and is 2 px tall, inset 1
        /// px on each side. Example: rect (10,20,50,30) gives a brush rect of (11,19,48,4) and a
        /// fill of (11,21,48,2). Only the lower half of the fade is painted, from about alpha 30
        /// down to 0.
        /// </summary>
        internal static void DrawScenicRibbonPressedShadow(ref UIElementDrawParams drawParams, Rectangle rect)
        {
            Rectangle shadowRect = new Rectangle(rect.X + 1, rect.Y - 1, rect.Width - 2, 4);

            // The using block disposes the gradient brush after the single fill.
            using (System.Drawing.Drawing2D.LinearGradientBrush shadowBrush = new System.Drawing.Drawing2D.LinearGradientBrush(shadowRect,
                Color.FromArgb(60, Color.Black),
                Color.FromArgb(0, Color.Black),
                System.Drawing.Drawing2D.LinearGradientMode.Vertical))
            {
                Rectangle solidRect = new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, 2);

                // solid
                drawParams.Graphics.FillRectangle(shadowBrush, solidRect);
            }
        }
        #endregion //DrawScenicRibbonPressedShadow

        #endregion Public

        #region Protected

        /// <summary>
        /// Shadowed images are turned off only for tools on a toolbar that belongs to a task pane
        /// toolbar. Every other placement keeps them.
        /// </summary>
        protected override bool IsShadowImageSupported
        {
            get
            {
                if (this.tool != null &&
                    this.tool.OwnerIsToolbarInternal &&
                    this.tool.OwningToolbarInternal.OwningTaskPaneToolbar != null)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Adds nothing to the base click. Click handling for the tool lives in ButtonClick and
        /// OnMouseUp.
        /// </summary>
        protected internal override void OnClick()
        {
            base.OnClick();
        }

        /// <summary>
        /// A disabled tool swallows double clicks so the base handling never runs for it.
        /// </summary>
        protected internal override void OnDoubleClick(bool adjustableArea)
        {
            if (this.tool != null && !this.tool.EnabledResolved)
                return;

            base.OnDoubleClick(adjustableArea);
        }        

        /// <summary>
        /// Resolves the button's appearance. Whatever this method sets itself is removed from
        /// requestedProps so that the later tool.ResolveAppearance call does not overwrite it.
        /// Steps, in order: an Office2000 checked-button hatch; ribbon segmented-popup handling
        /// that either picks a resolve context or fills a highlight; high-contrast border colors;
        /// tool resolution; darkening of pressed buttons in older styles; and a final alpha
        /// adjustment for the quick access toolbar.
        /// </summary>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraToolbarsManager manager = this.ToolbarsManager;

            if ( manager == null )
                return;

            // In Office2000 style, a state button held down while the pointer is not over it gets
            // a 50 percent hatch over white with no gradient.
            if (manager.StyleResolved == ToolbarStyle.Office2000 &&
                !(this.tool is SystemMenuTool) &&
                this.IsStateButtonDown && 
                !this.IsMouseOver && !this.IsMouseOver)
            {
                appearance.BackHatchStyle = BackHatchStyle.Percent50;
                appearance.BackColor2 = Color.White;
                appearance.BackGradientStyle = GradientStyle.None;

                requestedProps &= ~(AppearancePropFlags.BackHatchStyle | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientStyle);
            }

            // Taken from the ButtonState getter, so the MouseOver flag already reflects the
            // draw-as-active rules above.
            UIElementButtonState buttonState = this.ButtonState;

            bool drawAsActive = this.tool.DrawAsActive;

            object contextInfo = null;
            bool isRibbonButtonStyle;
            switch (this.ButtonStyle)
            {
                case UIElementButtonStyle.Office2007RibbonButton:
                case UIElementButtonStyle.ScenicRibbonButton:
                case UIElementButtonStyle.Office2013Button:
                case UIElementButtonStyle.Office2010Button:
                    isRibbonButtonStyle = true;
                    break;
                default:
                    isRibbonButtonStyle = false;
                    break;
            }

            if (isRibbonButtonStyle)
            {
                // A ribbon button that is drawn as active but whose press has been dragged off the
                // element loses the active look.
                if (drawAsActive && this.IsMouseDown && !this.IsMouseOver)
                    drawAsActive = false;

                // This block only applies when the button is the button half of a popup tool and
                // its parent is the popup element that also holds the arrow.
                PopupToolBase myPopupTool =
                    this.tool == null ? null : this.tool.PopupTool;

                PopupToolUIElement popupElement = this.parentElement as PopupToolUIElement;

                if (myPopupTool != null && popupElement != null)
                {
                    bool isOpenOrOpening = myPopupTool.IsOpen || myPopupTool.IsOpening;

                    // An open or opening popup forces the active look. This overrides the value
                    // computed above for this element.
                    bool myDrawAsActive = myPopupTool.DrawAsActive || isOpenOrOpening;

                    drawAsActive = myDrawAsActive;

                    // While the menu is open or opening, pointer hover over the button half is
                    // ignored.
                    bool isMouseOver = !isOpenOrOpening && this.IsMouseOver;

                    bool isMouseDown = this.IsMouseDown;

                    // Checked counts only for the SegmentedStateButton arrow style.
                    bool isChecked = myPopupTool.DropDownArrowStyle == DropDownArrowStyle.SegmentedStateButton
                            && myPopupTool.Checked;

                    // The arrow highlight colors the button half while the pointer is on the arrow
                    // half: the popup is segmented and active, the pointer is over the popup
                    // element or the popup is open, and the pointer is not over this half. Scenic
                    // style is excluded here but re-admitted below when the popup is open.
                    bool drawArrowHighlight = myPopupTool.IsSegmentedDropDownArrowStyle &&
                        myDrawAsActive &&
                        (popupElement.IsMouseOver || isOpenOrOpening) &&
                        this.ButtonStyle != UIElementButtonStyle.ScenicRibbonButton &&
                        !isMouseOver;

                    if (!drawArrowHighlight &&
                        myPopupTool.IsOpen &&
                        myPopupTool.IsSegmentedDropDownArrowStyle &&
                        myPopupTool.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
                    {
                        drawArrowHighlight = true;
                    }

                    // A checked segmented state button resolves with its own state, with MouseOver
                    // removed unless the pointer is on this half. The exception is a Scenic button
                    // whose arrow highlight is showing.
                    if ( isChecked &&
                        (!drawArrowHighlight || myPopupTool.ButtonStyle != UIElementButtonStyle.ScenicRibbonButton) )
                    {
                        if (isMouseOver == false)
                            buttonState &= ~UIElementButtonState.MouseOver;

                        contextInfo = new ToolBase.ResolveAppearanceRibbonButtonInfo( this.ButtonType, buttonState );
                    }
                    else if ( isMouseDown )
                    {
                        contextInfo = new ToolBase.ResolveAppearanceRibbonButtonInfo( this.ButtonType, buttonState );
                    }
                    else if ( drawArrowHighlight )
                    {
                        // BackColor is filled only when it was requested and nothing of higher
                        // priority set it already. The highlight comes from the cached style
                        // property first, then from the color table matching the button style.
                        if((requestedProps & AppearancePropFlags.BackColor)==AppearancePropFlags.BackColor && !appearance.HasPropertyBeenSet(Infragistics.Win.AppearancePropFlags.BackColor))
                        {
                            Color highlightColor = Color.Empty;
                            UltraToolbarsManager mgr = this.ToolbarsManager;
                            if(mgr != null)
                                highlightColor = (Color)StyleUtils.GetCachedPropertyVal(mgr, StyleUtils.CustomProperty.PopupToolHighlightColor, Color.Empty, Color.Empty, Color.Empty);

                            if(!highlightColor.IsEmpty)
                                appearance.BackColor = highlightColor;
                            else if(this.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
                                appearance.BackColor = ScenicRibbonColorTable.Colors.ButtonHighlightLightenColor;
                            else if (this.ButtonStyle == UIElementButtonStyle.Office2010Button)
                                appearance.BackColor = Office2010ColorTable.Colors.ButtonHighlightBorderInner;
                            else if (this.ButtonStyle == UIElementButtonStyle.Office2013Button)
                                appearance.BackColor = Office2013ColorTable.Colors.ButtonHighlightBorderInner;    
                            else
                                appearance.BackColor = Office2007ColorTable.Colors.ButtonHighlightBorderInner;

                            // we've set it so we don't want the below code to set it
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        // we should clear out the back gradient and hatch styles if 
                        // not set
                        if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle &&
                            !appearance.HasPropertyBeenSet(Infragistics.Win.AppearancePropFlags.BackGradientStyle) )
                        {
                            // The gradient is cleared so the flat highlight color shows unblended.
                            appearance.BackGradientStyle = GradientStyle.None;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }

                        if ((requestedProps & AppearancePropFlags.BackHatchStyle) == AppearancePropFlags.BackHatchStyle &&
                            !appearance.HasPropertyBeenSet(Infragistics.Win.AppearancePropFlags.BackHatchStyle) )
                        {
                            // The hatch is cleared for the same reason as the gradient.
                            appearance.BackHatchStyle = BackHatchStyle.None;
                            requestedProps &= ~AppearancePropFlags.BackHatchStyle;
                        }
                    }
                    else if (!popupElement.IsHotTrackedSegmentedOffice2013RibbonButton() || !isMouseOver)
                    {
                        // In every other case the button half paints a transparent back so the
                        // popup element behind it shows. The only exception is an Office2013
                        // segmented button that is hot tracked while the pointer is on this half.
                        if ((requestedProps & AppearancePropFlags.BackColorAlpha) == AppearancePropFlags.BackColorAlpha &&
                            !appearance.HasPropertyBeenSet(Infragistics.Win.AppearancePropFlags.BackColorAlpha))
                        {
                            appearance.BackColorAlpha = Alpha.Transparent;
                            requestedProps &= ~AppearancePropFlags.BackColorAlpha;
                        }
                    }
                }
            }

            // Fallback context for every case the popup branch did not decide. MouseOver is
            // dropped unless the button is drawn as active.
            if (contextInfo == null)
            {
                if (drawAsActive == false)
                    buttonState &= ~UIElementButtonState.MouseOver;
            
                contextInfo = new ToolBase.ResolveAppearanceRibbonButtonInfo( this.ButtonType, buttonState );
            }

            bool isMouseDownAndOver = this.IsMouseDownAndOver;
            bool isToolPressed = this.tool.IsPressed;

            // In high contrast, only unset requested border colors are replaced. A checked but not
            // pressed-under-pointer tool gets Transparent, a press under the pointer gets
            // ControlDark, and a hot-tracked button gets HighlightText. The XOR clears the flag
            // because the enclosing test has just proved it set.
            if (Utilities.IsHighContrast)
            {
                if ((requestedProps & AppearancePropFlags.BorderColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                {
                    if (isToolPressed && !isMouseDownAndOver)
                    {
                        appearance.BorderColor = Color.Transparent;
                        requestedProps = requestedProps ^ AppearancePropFlags.BorderColor;
                    }
                    else if (isMouseDownAndOver)
                    {
                        appearance.BorderColor = SystemColors.ControlDark;
                        requestedProps = requestedProps ^ AppearancePropFlags.BorderColor;
                    }
                    else
                    {
                        if (this.IsHotTracked)
                        {
                            appearance.BorderColor = SystemColors.HighlightText;
                            requestedProps = requestedProps ^ AppearancePropFlags.BorderColor;
                        }
                    }
                }

                // The two branches cannot both run, because isMouseDownAndOver is false in the
                // first and true in the second. So the XOR never flips the flag back on.
                if ( (requestedProps & AppearancePropFlags.BorderColor2) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                {
                    if (isToolPressed && !isMouseDownAndOver)
                    {
                        appearance.BorderColor2 = Color.Transparent;
                        requestedProps = requestedProps ^ AppearancePropFlags.BorderColor2;
                    }

                    if (isMouseDownAndOver)
                    {
                        appearance.BorderColor2 = SystemColors.ControlDark;
                        requestedProps = requestedProps ^ AppearancePropFlags.BorderColor2;
                    }
                }
            }

            // The pressed argument is true for a checked tool or a press under the pointer. Only
            // properties still present in requestedProps are filled by the tool.
            tool.ResolveAppearance( false, ref appearance, ref requestedProps, drawAsActive, isToolPressed || isMouseDownAndOver, contextInfo);

            UIElementButtonStyle style = Tool.ButtonStyle;
            // True for every style except the four ribbon styles and WindowsVistaToolbarButton.
            // Only those older styles get the darkening below.
            bool notSupportedByExcelStyle;
            
            switch (style)
            {
                case ( UIElementButtonStyle.Office2007RibbonButton ):
                case ( UIElementButtonStyle.Office2010Button ):
                case ( UIElementButtonStyle.ScenicRibbonButton ):
                case ( UIElementButtonStyle.Office2013Button ):
                case ( UIElementButtonStyle.WindowsVistaToolbarButton ):
                    notSupportedByExcelStyle = false;
                    break;
                default:
                    notSupportedByExcelStyle = true;
                    break;
            }
            
            // By operator precedence the inner test reads: press under the pointer, or hover on a
            // checked tool without a popup. Known XP highlight colors switch to the mouse-down
            // highlight. Any other color goes through DarkenColor with 25, or with 30 under
            // VisualStudio2005.
            if ( drawAsActive && manager.IsNonOffice2000Style && notSupportedByExcelStyle )
            {
                if (isMouseDownAndOver || IsMouseOver && isToolPressed && this.tool.PopupTool == null)
                {
                    if (appearance.BackColor == Infragistics.Shared.XPItemColor.HighlightMouseOver || appearance.BackColor == Infragistics.Shared.XPItemColor.HighlightStateToolPressed)
                        appearance.BackColor = Infragistics.Shared.XPItemColor.HighlightMouseDown;
                    else
                    {
                        // Each style lightens by its own amount.
                        if (manager.StyleResolved != ToolbarStyle.VisualStudio2005)
                            appearance.BackColor = UltraToolbarsManager.DarkenColor(appearance.BackColor, 25);
                        else
                            appearance.BackColor = UltraToolbarsManager.DarkenColor(appearance.BackColor, 30);
                    }
                }
            }

            // After resolution, a tool on a quick access toolbar placed above the ribbon drops
            // BackColorAlpha from the flags handed back to the caller.
            QuickAccessToolbar t = this.tool.OwningToolbarBase as QuickAccessToolbar;

            if (t != null && t.Location == QuickAccessToolbarLocation.AboveRibbon)
                requestedProps &= ~AppearancePropFlags.BackColorAlpha;
        }

        /// <summary>
        /// Paints the background. Here popupTool is the tool itself cast to PopupToolBase, not
        /// tool.PopupTool. Popup tools branch by style and may return early or widen the painted
        /// rect. The base background is then drawn unless a branch already painted it. Finally come
        /// the Office2007 ribbon glow, the Scenic pressed shadow and the Office2010 glow, each of
        /// which checks the style on its own.
        /// </summary>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            ToolBase tool = this.tool;

            PopupToolBase popupTool = tool as PopupToolBase;

            // The SystemMenuTool should not draw anything since the menu element draws
            // the icon.
            //
            if (tool is SystemMenuTool)
                return;

            // if we are already drawing the bkgnd then we don't need to do it below
            bool queueBackgroundBehindBorders = true;

            Rectangle rect = this.Rect;

            if (popupTool != null)
            {
                if ( this.ButtonStyle == UIElementButtonStyle.WindowsVistaToolbarButton )
                {
                    PopupToolUIElement popupElement = parentElement as PopupToolUIElement;

                    if ( popupElement != null )
                    {
                        // Fills the invalid area with the resolved back color. This branch always
                        // returns below, so neither the base background nor any glow is drawn for
                        // this case.
                        drawParams.DrawBackColor(drawParams.InvalidRect);

                        bool drawAsActive = popupTool.IsOpen || popupTool.IsOpening;

                        bool isMouseOver = ( drawAsActive == false ) && IsMouseOver;

                        bool isChecked = popupTool.DropDownArrowStyle == 
                            DropDownArrowStyle.SegmentedStateButton && popupTool.Checked;

                        // The extra overlay appears only when the pointer is on the arrow half of
                        // a closed, segmented, active popup whose button half is enabled, not
                        // checked, not hovered and not pressed.
                        if ( popupTool.IsSegmentedDropDownArrowStyle && 
                            drawAsActive == false &&
                            popupTool.DrawAsActive && popupElement.IsMouseOver && isMouseOver == false &&
                             isChecked == false &&
                             this.IsMouseDown == false && this.Enabled )
                        {
                            DrawUtility.DrawWindowsVistaToolbarButtonOverlay( ref drawParams, true, 
                                this.IsMouseDown, popupTool.DropDownArrowStyle == DropDownArrowStyle.SegmentedStateButton,
                                isChecked, popupElement.IsMouseOver );

                            using ( SolidBrush brush = new SolidBrush( WindowsVistaColorTable.Colors.SplitButtonExtraHightlightOverlayColor ) )
                            {
                                Rectangle newRect = this.Rect;
                                // Halving the height limits the extra highlight to the top half of
                                // the button.
                                newRect.Height /= 2;
                                drawParams.Graphics.FillRectangle( brush, newRect );
                            }
                        }

                        return;
                    }
                }
                else if (tool.ButtonStyle == UIElementButtonStyle.Office2007RibbonButton ||
                    tool.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton ||
                    this.tool.ButtonStyle == UIElementButtonStyle.Office2013Button ||
                    tool.ButtonStyle == UIElementButtonStyle.Office2010Button)
                {
                    PopupToolUIElement popupElement = parentElement as PopupToolUIElement;

                    if (popupElement != null)
                    {
                        // Only large ribbon tools, or any Office2013 button, take this path. Small
                        // ribbon popups use the normal background below.
                        if (tool.IsLargeRibbonTool || ButtonStyle == UIElementButtonStyle.Office2013Button)
                        {
                            bool isMouseDown = this.IsMouseDown;

                            bool isChecked =
                                popupTool.DropDownArrowStyle == DropDownArrowStyle.SegmentedStateButton &&
                                popupTool.Checked;

                            // A hot-tracked Office2013 segmented button that is neither checked
                            // nor hovered on this half skips the background, so the popup
                            // element's highlight stays visible.
                            if (popupElement.IsHotTrackedSegmentedOffice2013RibbonButton())
                            {
                                if (isChecked == false && IsMouseOver == false)
                                {
                                    queueBackgroundBehindBorders = false;
                                }
                            }
                            else if ((isChecked || isMouseDown))
                            {
                                // use the rect of the popup element so the highlight draws
                                // for its entire region (which includes its arrow and border).
                                rect = popupElement.Rect;

                                // rect now spans the whole popup element, arrow included. The
                                // Office2007 and Office2010 glows below also use this widened
                                // rect.
                                drawParams.DrawBackColor(ref drawParams.AppearanceData, rect, drawParams.InvalidRect, this.Enabled);
                                queueBackgroundBehindBorders = false;
                            }
                        }
                    }
                }
                else
                {
                    // In other styles a popup button paints no background unless it is checked or
                    // pressed under the pointer, and never while its menu is open.
                    if (tool.IsPressed == false && this.IsMouseDownAndOver == false)
                        return;

                    if (popupTool.IsOpen)
                        return;
                }
            }

            if (queueBackgroundBehindBorders)
                base.DrawBackColor(ref drawParams);

            Color c = drawParams.AppearanceData.BackColor;

            // The Office2007 ribbon glow needs an opaque back color, an enabled tool, no button
            // group and no high contrast. A press under the pointer gives the pressed glow. When
            // not checked, an active, hovered or pressed-down button gives the highlight glow.
            // When checked, the color depends on hover.
            if (c.A == 255 &&
                tool.ButtonStyle == UIElementButtonStyle.Office2007RibbonButton &&
                tool.EnabledResolved && IsInButtonGroup == false && Utilities.IsHighContrast == false)
            {
                Color glowColor = Color.Empty;

                if (this.IsMouseDownAndOver)
                    glowColor = Office2007ColorTable.Colors.ButtonPressedGlow;
                else if (this.IsPressed == false)
                {
                    if ( tool.DrawAsActive || this.IsMouseOver || this.IsMouseDown )
                        glowColor = Office2007ColorTable.Colors.ButtonHighlightGlow;
                }
                else if (this.IsPressed)
                {
                    if (this.IsMouseOver)
                        glowColor = Office2007ColorTable.Colors.ButtonHighlightCheckedGlow;
                    else
                        glowColor = Office2007ColorTable.Colors.ButtonCheckedGlow;
                }

                // Returning on an empty color ends the method. The Scenic and Office2010 sections
                // below cannot apply here anyway, because the style is Office2007RibbonButton.
                if (glowColor.IsEmpty)
                    return;

                DrawUtility.DrawGlowGradient(rect, GlowOrientation.Bottom, drawParams.Graphics,
                 glowColor, ToolBase.OuterGlowColor, 50, 0, 100);
            }

            // We'll just draw a block around the pressed state button similar
            // to the menu tools.
            //
            if (tool.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
            {
                // A Scenic button looks pressed when it is a checked state button in Button
                // display style, or a checked popup whose menu is closed. The shadow uses
                // this.Rect, never the widened rect.
                bool isPressed = false;

                StateButtonTool stateButtonTool = tool as StateButtonTool;
                if ( stateButtonTool != null )
                {
                    isPressed = stateButtonTool.Checked && 
                        stateButtonTool.ToolbarDisplayStyle == StateButtonToolbarDisplayStyle.Button;
                }
                else if (popupTool != null)
                {
                    isPressed = popupTool.Checked && popupTool.IsOpen == false;
                }

                if (isPressed)
                {
                    DrawScenicRibbonPressedShadow(ref drawParams, this.Rect);
                }
            }

            c = drawParams.AppearanceData.BackColor;
            if (c.A == 255 && 
                tool.ButtonStyle == UIElementButtonStyle.Office2010Button &&
                tool.EnabledResolved && 
                IsInButtonGroup == false && 
                Utilities.IsHighContrast == false)
            {
                // The Office2010 glow appears only when the tool is not checked and is active,
                // hovered or pressed down.
                Color glowColor = Color.Empty;

                if (this.IsPressed == false)
                {
                    if (tool.DrawAsActive || this.IsMouseOver || this.IsMouseDown)
                        glowColor = Office2010ColorTable.Colors.ButtonHighlightGlow;
                }

                if (glowColor.IsEmpty)
                    return;

                // For the LargeRibbonTool, we have to apply the effect over a longer amount of space,
                // because the the button is so tall with respect to its image. We compensate by using
                // a less-opaque effect.
                if (this.Tool.IsLargeRibbonTool)
                {
                    DrawUtility.DrawGlowGradient(rect, GlowOrientation.Bottom, drawParams.Graphics, 
                        glowColor, Color.Transparent, 19, 55, 100 );
                }
                else
                {
                    DrawUtility.DrawGlowGradient(rect, GlowOrientation.Bottom, drawParams.Graphics,
                        glowColor, Color.Transparent, 70, 55, 100 );
                }
            }
        }

        /// <summary>
        /// Picks the border painter by style. Office2007RibbonButton always uses the ribbon path.
        /// ScenicRibbonButton, Office2010Button and Office2013Button use it outside high contrast.
        /// WindowsVistaToolbarButton draws its own rounded borders when asked and otherwise none.
        /// All other styles use the base, or drawParams.DrawBorders for an open popup in a
        /// non-Office2000 style.
        /// </summary>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            // The SystemMenuTool should not draw anything since the menu element draws
            // the icon.
            //
            if (this.tool is SystemMenuTool)
                return;

            PopupToolBase popupTool = this.tool.PopupTool;
            UIElementButtonStyle style = this.ButtonStyle;
            bool drawRibbonBorders;

            switch (style)
            {
                case UIElementButtonStyle.Office2007RibbonButton:
                    drawRibbonBorders = true;
                    break;

                case UIElementButtonStyle.WindowsVistaToolbarButton:
                    if (this.ShouldDrawRoundedBorders)
                    {
                        Corners vistaRoundCorners = CalculateRoundCorners();
                        DrawUtility.DrawWindowsVistaToolbarButtonBorders(ref drawParams, vistaRoundCorners);
                    }
                    // Vista buttons return here whether or not rounded borders were drawn, so the
                    // base border painter never runs for them.
                    return;

                case UIElementButtonStyle.ScenicRibbonButton:
                case UIElementButtonStyle.Office2010Button:
                case UIElementButtonStyle.Office2013Button:
                    drawRibbonBorders = Utilities.IsHighContrast == false;
                    break;

                default:
                    drawRibbonBorders = false;
                    break;
            }

            if (drawRibbonBorders)
            {
                // Office2013Button never enters this branch, because ShouldDrawRoundedBorders
                // returns false for it. The final else therefore serves Office2007RibbonButton.
                if (this.ShouldDrawRoundedBorders)
                {
                    UIElementButtonState buttonState = ButtonState;
                    Corners roundCorners = CalculateRoundCorners();
    
                    if (ButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
                        DrawUtility.DrawScenicRibbonButtonBorders(ref drawParams, buttonState, roundCorners);
                    else if (ButtonStyle == UIElementButtonStyle.Office2010Button)
                        DrawUtility.DrawOffice2010ButtonBorders(ref drawParams, buttonState, this.tool.EnabledResolved, roundCorners);
                    else
                    {
                        DrawUtility.DrawOffice2007RibbonButtonBorders(ref drawParams, buttonState, tool.EnabledResolved,
                            roundCorners);

                        // An idle Office2007 button on the application menu footer gets an extra
                        // border in ButtonBorderColor so it stays outlined even at rest.
                        if (buttonState == UIElementButtonState.Normal &&
                            this.tool.Owner is ApplicationMenuFooterToolbar)
                        {
                            DrawUtility.DrawOffice2007RibbonButtonBorders(ref drawParams,
                                roundCorners, 
                                Office2007ColorTable.Colors.ButtonBorderColor,
                                Office2007ColorTable.Colors.ButtonBorderColor,
                                Color.Transparent);
                        }
                    }
                }

                if (this.ShouldDrawGroupButtonSeparators)
                {
                    RibbonButtonGroupUIElement buttonGroup = GetRibbonButtonGroupUIElement();

                    if (buttonGroup != null)
                    {
                        // First and last are found by comparing this button's edges with the
                        // group's edges, the same test CalculateRoundCorners uses.
                        bool isFirstInGroup = this.Rect.Left == buttonGroup.Rect.Left;
                        bool isLastInGroup = this.Rect.Right == buttonGroup.Rect.Right;
                        Rectangle rectInsideBorders = this.RectInsideBorders;
                        Graphics graphics = drawParams.Graphics;
                        bool isScenic = this.Tool.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton;
                        bool isOffice2010 = this.Tool.ButtonStyle == UIElementButtonStyle.Office2010Button;
                        bool isOffice2013 = this.Tool.ButtonStyle == UIElementButtonStyle.Office2013Button;

                        if (isLastInGroup == false)
                        {
                            Pen darkPen;
                            Point start;
                            Point end;

                            if (isScenic)
                            {
                                darkPen = drawParams.GetPen(DrawCache.PenType.Solid, ScenicRibbonColorTable.Colors.ButtonGroupSeparatorDark);
                                start = new Point(rectInsideBorders.Right - 1, rectInsideBorders.Top + 2);
                                end = new Point(rectInsideBorders.Right - 1, rectInsideBorders.Bottom - 3);
                            }
                            else if (isOffice2010)
                            {
                                darkPen = drawParams.GetPen(DrawCache.PenType.Solid, Office2010ColorTable.Colors.ButtonGroupSeparatorDark);
                                start = new Point(rectInsideBorders.Right - 1, rectInsideBorders.Top + 2);
                                end = new Point(rectInsideBorders.Right - 1, rectInsideBorders.Bottom - 3);
                            }
                            else if (isOffice2013)
                            {
                                darkPen = drawParams.GetPen(DrawCache.PenType.Solid, Office2013ColorTable.Colors.ButtonGroupSeparatorDark);
                                start = new Point(rectInsideBorders.Right - 1, rectInsideBorders.Top + 2);
                                end = new Point(rectInsideBorders.Right - 1, rectInsideBorders.Bottom - 3);
                            }
                            else
                            {
                                darkPen = drawParams.GetPen(DrawCache.PenType.Solid, Office2007ColorTable.Colors.ButtonGroupSeparatorDark);
                                start = new Point(rectInsideBorders.Right - 1, rectInsideBorders.Top + 1);
                                end = new Point(rectInsideBorders.Right - 1, rectInsideBorders.Bottom - 2);
                            }

                            graphics.DrawLine(darkPen, start, end);

                            Pen lightPen = null;

                            if (isScenic)
                                lightPen = drawParams.GetPen(DrawCache.PenType.Solid, ScenicRibbonColorTable.Colors.ButtonGroupSeparatorLight);
                            else if (isOffice2010)
                                lightPen = drawParams.GetPen(DrawCache.PenType.Solid, Office2010ColorTable.Colors.ButtonGroupSeparatorLight);
                            else if (isOffice2013)
                                lightPen = drawParams.GetPen(DrawCache.PenType.Solid, Office2013ColorTable.Colors.ButtonGroupSeparatorLight);

                            if (lightPen != null)
                            {
                                start = new Point(rectInsideBorders.Right - 2, rectInsideBorders.Top + 2);
                                end = new Point(rectInsideBorders.Right - 2, rectInsideBorders.Bottom - 3);
                                graphics.DrawLine(lightPen, start, end);
                            }
                        }

                        // Shifts the left separator 1 px right when the group holds nothing but
                        // buttons.
                        int leftOffset = buttonGroup.HasOnlyButtons ? 1 : 0;

                        // Every button except the first draws a light line on its left. Together
                        // with the previous button's dark right line, this forms a two-tone
                        // divider between neighbors.
                        if (isFirstInGroup == false)
                        {
                            Pen leftPen;
                            Point start;
                            Point end;

                            if (isScenic)
                            {
                                leftPen = drawParams.GetPen(DrawCache.PenType.Solid, ScenicRibbonColorTable.Colors.ButtonGroupSeparatorLight);
                                start = new Point(rectInsideBorders.Left + leftOffset, rectInsideBorders.Top + 2);
                                end = new Point(rectInsideBorders.Left + leftOffset, rectInsideBorders.Bottom - 3);
                            }
                            else if (isOffice2010)
                            {
                                leftPen = drawParams.GetPen(DrawCache.PenType.Solid, Office2010ColorTable.Colors.ButtonGroupSeparatorLight);
                                start = new Point(rectInsideBorders.Left + leftOffset, rectInsideBorders.Top + 2);
                                end = new Point(rectInsideBorders.Left + leftOffset, rectInsideBorders.Bottom - 3);
                            }
                            else if (isOffice2013)
                            {
                                leftPen = drawParams.GetPen(DrawCache.PenType.Solid, Office2013ColorTable.Colors.ButtonGroupSeparatorLight);
                                start = new Point(rectInsideBorders.Left + leftOffset, rectInsideBorders.Top + 2);
                                end = new Point(rectInsideBorders.Left + leftOffset, rectInsideBorders.Bottom - 3);
                            }
                            else
                            {
                                leftPen = drawParams.GetPen(DrawCache.PenType.Solid, Office2007ColorTable.Colors.ButtonGroupSeparatorLight);
                                start = new Point(rectInsideBorders.Left + leftOffset, rectInsideBorders.Top + 1);
                                end = new Point(rectInsideBorders.Left + leftOffset, rectInsideBorders.Bottom - 2);
                            }

                            graphics.DrawLine(leftPen, start, end);
                        }
                    }
                }

                // The ribbon path returns here so the base border painter never adds a second
                // border.
                return;
            }

            // An open popup in a non-Office2000 style draws its borders directly from the resolved
            // draw params, bypassing the base element's border logic.
            if (popupTool != null && popupTool.IsOpen)
            {
                UltraToolbarsManager manager = this.ToolbarsManager;

                if (manager != null && manager.IsNonOffice2000Style)
                {
                    drawParams.DrawBorders();
                    return;
                }
            }

            base.DrawBorders(ref drawParams);
        }

        /// <summary>
        /// No image background is drawn for system tools or for tools that have a popup.
        /// </summary>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            if (this.tool is SystemMenuTool || this.tool is SystemActionTool)
                return;

            if (this.tool != null && this.tool.PopupTool != null)
                return;

            base.DrawImageBackground(ref drawParams);
        }

        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            // The SystemMenuTool should not draw anything since the menu element draws
            // the icon.
            //
            if (this.tool is SystemMenuTool)
                return;

            // The base foreground is drawn first so the selection rect and insertion bar land on
            // top of it.
            base.DrawForeground(ref drawParams);

            // the popup already does this if it is for a popup
            //
            PopupToolBase popupTool = this.tool == null ? null : this.tool.PopupTool;
            // Popup tools return here, because their popup element draws these customizing marks.
            if ( popupTool != null )
                return;

            UltraToolbarsManager manager = this.ToolbarsManager;
            if ( manager == null )
                return;

            // The selection rect appears only while the manager reports that this tool is being
            // customized. OnAfterDraw repeats these same two calls.
            if ( manager.CustomizingTool(this.tool) )
                manager.DrawToolSelectionRect(this, ref drawParams, this.tool);

            if ( this.tool != null )
                this.tool.DrawToolInsertionBar(this, ref drawParams);
        }

        /// <summary>
        /// Reports that nothing was drawn with the theme, so the element's own draw overrides paint
        /// every style.
        /// </summary>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            return false;
        }

        /// <summary>
        /// Runs the same popup and manager checks as DrawForeground before drawing the selection
        /// rect and insertion bar.
        /// </summary>
        protected override void OnAfterDraw(ref UIElementDrawParams drawParams)
        {
            PopupToolBase popupTool = this.tool == null ? null : this.tool.PopupTool;
            if ( popupTool != null )
                return;

            UltraToolbarsManager manager = this.ToolbarsManager;
            if ( manager == null )
                return;

            if ( manager.CustomizingTool(this.tool) )
                manager.DrawToolSelectionRect(this, ref drawParams, this.tool);

            if ( this.tool != null )
                this.tool.DrawToolInsertionBar(this, ref drawParams);
        }

        #region OnButtonStateChange

        /// <summary>
        /// After the base handles the change, the parent's children are dirtied for every tool
        /// whose underlying tool is not a StateButtonTool. This is skipped while drawing. The
        /// argument is true when the tool has a popup.
        /// </summary>
        protected override void OnButtonStateChange()
        {
            base.OnButtonStateChange();

            if ( this.tool.UnderlyingTool is StateButtonTool == false && !this.IsDrawing )
                this.Parent.DirtyChildElements(this.tool.PopupTool != null);
        }
		#endregion //OnButtonStateChange
        
        #region OnMouseDown

        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // Set before every other check, so that even an ignored press lets the next
            // DoClickProcessing call bypass its double-click filter.
            this.mouseDownSinceLastClick = true;

            UltraToolbarsManager manager = this.ToolbarsManager;
            // While customizing, or for a disabled tool, the press is reported as handled and the
            // base never sees it.
            if (manager == null || manager.Customizing == true)
                return true;

            if (this.tool.EnabledResolved == false)
                return true;

            // The press makes this tool active through the manager before any forwarding takes
            // place.
            if (manager.ActiveTool != this.tool)
                manager.InternalSetActiveTool(this.tool, true, true, true);

            PopupToolBase popupTool = this.tool.PopupTool;
            // A popup without a segmented arrow acts as one button, so the press is forwarded to
            // the popup element and opens the menu from anywhere on it.
            if (popupTool != null && !popupTool.DisplayDropDownArrowSegmented)
            {
                PopupToolUIElement popup = this.Parent as PopupToolUIElement;

                if (popup != null)
                {
                    return popup.ForwardOnMouseDown(e, adjustableArea, ref captureMouseForElement);
                }
            }

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }
        #endregion //OnMouseDown

        #region OnMouseEnter

        /// <summary>
        /// Ignored while customizing. Popup tools only get base handling, because their element
        /// manages activation. Other tools show a tooltip. Enabled tools then try to become active
        /// and, if that holds, close any open submenu or quick customize dropdown before base hover
        /// handling runs. Disabled tools never reach the base call, so they get no hover state.
        /// </summary>
        protected internal override void OnMouseEnter()
        {
            UltraToolbarsManager manager = this.ToolbarsManager;
            if (manager == null || manager.Customizing)
                return;

            // The popup tool will handle the active tool
            if ( this.tool != null && this.tool.PopupTool != null )
            {
                base.OnMouseEnter();
                return;
            }

            this.tool.DisplayToolTip();

            if (this.tool.EnabledResolved)
            {
                manager.InternalSetActiveTool(this.tool, true, false);
                // Activation can be refused. In that case the method stops without closing
                // submenus or calling the base.
                ToolBase activeTool = manager.ActiveTool;
                if ( activeTool == null || activeTool.Equals(this.tool) == false )
                    return;

                // if someone starts clicking on item A, we don't want the manager to 
                // relinquish its capture if you hover to item B. it should stay captured
                // as you should still interact with those menu items
                //
                manager.AllowToolbarCaptureRelease = false;

                try
                {
                    // Submenus are closed only for tools owned by a toolbar. An open quick
                    // customize dropdown is closed first, in place of sibling submenus.
                    if ( true == this.tool.OwnerIsToolbarInternal )
                    {
                        if (this.tool.OwningToolbarInternal.QuickCustomizeTool != null &&
                            this.tool.OwningToolbarInternal.QuickCustomizeTool.IsOpen)
                        {
                            this.tool.OwningToolbarInternal.QuickCustomizeTool.MenuAgent.CloseDropDown(true);
                        }
                        else
                            this.tool.OwningToolbarInternal.CloseOpenSubmenuTools(this.tool, true);
                    }
                }
                finally
                {
                    // The finally block restores capture release even when closing a dropdown
                    // throws.
                    manager.AllowToolbarCaptureRelease = true;
                }

                base.OnMouseEnter();
            }
        }

        #endregion OnMouseEnter

        #region OnMouseHover

        /// <summary>
        /// Hover is ignored while the button is pressed. Otherwise it turns on the manager's
        /// immediate tooltip mode and shows this tool's tooltip only when no tool is active.
        /// </summary>
        protected internal override void OnMouseHover()
        {
            if (this.IsMouseDown)
                return;

            UltraToolbarsManager manager = this.ToolbarsManager;
            if (manager != null)
            {
                manager.ImmediateToolTipDisplayMode = true;

                if (manager.ActiveTool == null)
                    tool.DisplayToolTip();
            }
        }

        #endregion OnMouseHover

        #region OnMouseLeave

        /// <summary>
        /// While customizing, the base leave always runs, as the comment below explains. Popup
        /// tools also get only the base leave. Other tools drop forced active drawing, hide the
        /// tooltip and end immediate tooltip mode. Then, if enabled, they run the base leave and
        /// deactivate the tool when it is still the manager's active tool.
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            UltraToolbarsManager manager = this.ToolbarsManager;
            if ( manager == null )
                return;

            // we need to always allow the toolbar to 'mouse leave' when in runtime 
            // customization mode or otherwise we won't highlight the appropriate 
            // buttons when this tool is the active tool and we hover over disparate
            // toolbars
            //
            if ( manager.Customizing )
            {
                base.OnMouseLeave();
                return;
            }

            // The popup tool will handle the active tool
            ToolBase tool = this.tool;
            if ( tool != null && tool.PopupTool != null )
            {
                base.OnMouseLeave();
                return;
            }

            if (tool != null)
                tool.ForceDrawAsActive = false;

            tool.HideToolTip();
            
            manager.ImmediateToolTipDisplayMode = false;

            // we didn't actually relinquish active status on a MouseEnter
            // so there's no need to relinquish the status on MouseLeave
            //
            if ( !tool.EnabledResolved )
                return;

            base.OnMouseLeave();

            if ( tool.EnabledResolved == true )
            {
                ToolBase activeTool = manager.ActiveTool;
                // The active tool is compared against both the tool and its UnderlyingTool, so
                // either match counts. The owner may keep the tool active if it holds capture.
                if (activeTool == tool || activeTool == tool.UnderlyingTool)
                {
                    tool.DeactivateToolUnlessOwnerHasCapture();
                }
            }

        }

        #endregion OnMouseLeave

        #region OnMouseMove

        /// <summary>
        /// Does nothing while customizing or when another tool is active. With no active tool it
        /// shows the tooltip and returns without calling the base. Only when this tool is the
        /// active one does it show the tooltip and pass the move on to the base.
        /// </summary>
        protected internal override void OnMouseMove(MouseEventArgs e)
        {
            UltraToolbarsManager manager = this.ToolbarsManager;

            if ( manager == null || manager.Customizing )
                return;

            ToolBase activeTool = manager.ActiveTool;
            if ( activeTool == null )
            {
                // If the mouse is in this position then we are not even in the middle
                // of dragging so by all means display the tool tip
                //
                this.tool.DisplayToolTip();
                return;
            }
            
            if (!activeTool.Equals(tool))
                return;

            // display the tooltip when we start to move the mouse
            //
            this.tool.DisplayToolTip();
            base.OnMouseMove(e);
        }
        #endregion OnMouseMove

        /// <summary>
        /// While customizing, or for a disabled tool, the release is reported as handled. A release
        /// outside the rect goes to the base with no click. A release inside is handed to
        /// DoClickProcessing, which calls the base itself.
        /// </summary>
        protected internal override bool OnMouseUp(MouseEventArgs e)
        {
            UltraToolbarsManager manager = this.ToolbarsManager;
            if (manager == null || manager.Customizing == true)
                return true;

            if (this.tool.EnabledResolved == false)
                return true;

            Rectangle rect = this.Rect;

            if (rect.Contains(new Point(e.X, e.Y)) == false)
                return base.OnMouseUp(e);

            return this.DoClickProcessing(e);
        }
		
        #region PositionChildElements

        /// <summary>
        /// Called to position child elements before they are sized.
        /// </summary>
        protected override void PositionChildElements()
        {
            // Custom layout applies only to large ribbon tools that show no drop-down arrow. The
            // rect is split into an image area on top and a text area below, and up to two
            // centered text lines are placed within the text area.
            base.PositionChildElements();

            ToolBase tool = this.tool;

            if (tool == null || tool.IsLargeRibbonTool == false)
                return;

            PopupToolBase popupTool = tool.PopupTool;

            if (popupTool != null && popupTool.DropDownArrowStyleResolved != DropDownArrowStyle.None)
                return;

            ImageAndTextUIElement imageAndTextRegion =
                             this.GetDescendant(typeof(ImageAndTextUIElement)) as ImageAndTextUIElement;

            if (imageAndTextRegion == null)
                return;

            ToolBase.LargeRibbonButtonTextInfoCache textInfo =
                tool.LargeRibbonButtonTextInfo;

            if (textInfo == null)
                return;

            // Turning off text placement and clearing Text stops the base element from drawing its
            // own text. The two line elements added below show it in its place.
            this.UseTextPlacement = false;
            this.Text = null;

            UIElementBorderWidths borders = DrawUtility.CalculateButtonBorderWidths(
                this.ButtonStyle, UIElementButtonState.Normal, this.BorderSides, this, true);

            // Fixed padding of 4 px under the image and 2 px under the text is added to the border
            // widths calculated for the Normal state.
            int totalImageHeight = tool.ImageSizeResolved.Height + 4 + borders.Top;
            int textHeight = textInfo.TotalTextSize.Height + 2 + borders.Bottom;

            Rectangle globalRect = this.Rect;
            Rectangle imageArea = globalRect;
            Rectangle textArea = globalRect;

            // Spare height is split evenly. Example: rect height 76, image 32 and top border 1
            // give 37; text 26 and bottom border 1 give 29; controlDiff is 10. textArea is first
            // 76-37=39, then 39-5=34 and anchored to the bottom, leaving imageArea 42. With an odd
            // difference, integer division hands the extra pixel to the image.
            int controlDiff = globalRect.Height - (totalImageHeight + textHeight);
            textArea.Height = globalRect.Height - totalImageHeight;
            // When the rect is shorter than needed, controlDiff is zero or negative. The text area
            // is then simply whatever remains below the image height.
            if (controlDiff > 0)
                textArea.Height -= controlDiff / 2;

            textArea.Y = globalRect.Bottom - textArea.Height;
            imageArea.Height -= textArea.Height;

            // The image region always shrinks to the upper area, even when there is no text to
            // place.
            imageAndTextRegion.Rect = imageArea;

            // With no text lines, the method stops after resizing the image region.
            if (textInfo.LineCount == 0)
                return;

            // The whole text block is centered in the text area. Line one is then centered at its
            // top and line two at its bottom.
            Rectangle textBlockArea = new Rectangle(Point.Empty, textInfo.TotalTextSize);
            DrawUtility.AdjustHAlign(HAlign.Center, ref textBlockArea, textArea);
            DrawUtility.AdjustVAlign(VAlign.Middle, ref textBlockArea, textArea);

            Rectangle textRect1 = new Rectangle(Point.Empty, textInfo.Line1Size);
            DrawUtility.AdjustHAlign(HAlign.Center, ref textRect1, textBlockArea);
            DrawUtility.AdjustVAlign(VAlign.Top, ref textRect1, textBlockArea);

            Rectangle textRect2 = new Rectangle(Point.Empty, textInfo.Line2Size);
            DrawUtility.AdjustHAlign(HAlign.Center, ref textRect2, textBlockArea);
            DrawUtility.AdjustVAlign(VAlign.Bottom, ref textRect2, textBlockArea);


            this.TextElementLine1.Text = textInfo.Line1;
            this.TextElementLine1.Rect = textRect1;
            // instead of adding it to display list, which causes TextUIElement to do recalc of StringInfo's
            // add it to the childelements directly (similar to add to displaylist, except no recalc logic)
            //
            this.ChildElements.Add(this.TextElementLine1);

            // The second line element is added only when the cached info reports two lines.
            // Otherwise only line one is added.
            if (textInfo.LineCount == 2)
            {
                this.TextElementLine2.Text = textInfo.Line2;
                this.TextElementLine2.Rect = textRect2;
                this.ChildElements.Add(this.TextElementLine2);
            }
        }

        #endregion //PositionChildElements

        #region Region

        /// <summary>
        /// When any corner is rounded, the hit and paint region is built with the Rounded1 border
        /// style for exactly those corners, matching ClipSelf.
        /// </summary>
        public override Region Region
        {
            get
            {
                Corners roundCorners = this.CalculateRoundCorners();

                if (roundCorners != Corners.None)
                    return DrawUtility.CreateBorderRegion(this.Rect, UIElementBorderStyle.Rounded1, roundCorners);

                return base.Region;
			
            }
        }

        #endregion //Region

        // The UIRole reflects the appearance role of the tool on ribbon groups or on toolbars.
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            // Returns the ribbon-group role or the toolbar role depending on where the tool sits,
            // and null when no tool is bound.
            get
            {
                if (this.tool != null)
                {
                    if (this.tool.OwnerIsRibbonGroup == true)
                    {
                        return this.tool.UIRoleOnRibbonGroups;
                    }
                    else
                    {
                        return this.tool.UIRoleOnToolbars;
                    }
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// No hover notifications while customizing or for popup tools. They stay on when no tool
        /// is bound.
        /// </summary>
        protected override bool WantsMouseHoverNotification
        {
            get
            {
                UltraToolbarsManager manager = this.ToolbarsManager;
                
                if (manager == null || manager.Customizing == true)
                    return false;

                if ( tool != null )
                    return tool.PopupTool == null;

                return true;
            }
        }

        #endregion Protected

        #region Internal

        /// <summary>
        /// Returns None whenever rounded borders are off. Outside a button group: a small popup
        /// rounds Left, a large popup rounds Top, and a button without a popup rounds All. Inside a
        /// group, only edges shared with the group round. Example: a lone button spanning the whole
        /// group without a popup gets Left|Right, while the last button with a popup gets no Right,
        /// leaving that side to its arrow.
        /// </summary>
        private Corners CalculateRoundCorners()
        {
            if (this.ShouldDrawRoundedBorders == false)
                return Corners.None;

            Corners roundCorners = Corners.All;

            switch (this.ButtonStyle)
            {
                case (UIElementButtonStyle.Office2007RibbonButton):
                case (UIElementButtonStyle.ScenicRibbonButton):
                case (UIElementButtonStyle.WindowsVistaToolbarButton):
                case (UIElementButtonStyle.Office2010Button):
                    {

                        PopupToolBase popupTool = this.tool.PopupTool;
                        RibbonButtonGroupUIElement ribbonButtonGroupUIElement = GetRibbonButtonGroupUIElement();

                        if ( ribbonButtonGroupUIElement == null )
                        {
                            if (popupTool != null)
                            {
                                if (popupTool.IsLargeRibbonTool == false)
                                    roundCorners = Corners.Left;
                                else
                                    roundCorners = Corners.Top;
                            }
                        }
                        else
                        {
                            roundCorners = Corners.None;

                            Rectangle rect = this.Rect;
                            if (rect.Left == ribbonButtonGroupUIElement.Rect.Left)
                                roundCorners |= Corners.Left;

                            if (rect.Right == ribbonButtonGroupUIElement.Rect.Right)
                            {
                                if (popupTool == null)
                                    roundCorners |= Corners.Right;
                            }
                        }

                        break;
                    }
            }

            return roundCorners;

        }

        /// <summary>
        /// Runs the click path. It bails out when the left button is not down or there is no
        /// manager. It then applies several filters: customizing, disabled, system menu, a
        /// non-segmented drop-down, and repeat clicks. After that it counts the click, makes the
        /// tool active, closes popups, fires OnToolClick, resets the button state and deactivates
        /// the tool if the pointer has left it.
        /// </summary>
        private bool DoClickProcessing(MouseEventArgs e)
        {
            bool processedClick = false;

            // Captured before any checks, so the repeat filter measures time from the start of
            // this call.
            DateTime current = DateTime.Now;
            DateTime lastClickTime = this.lastClickProcessedTime;

            // The two early returns sit before the try block, so the finally does not run for
            // them. The timestamp and the mouse-down flag are left unchanged.
            if (this.leftButtonDown == false)
                return processedClick;

            UltraToolbarsManager manager = this.ToolbarsManager;
            if (manager == null)
                return false;

            try
            {
                if (manager.Customizing)
                    return processedClick;

                if (this.tool.EnabledResolved == false)
                    return processedClick;

                if (this.tool is SystemMenuTool)
                    return processedClick;

                PopupToolBase popupTool = this.tool.PopupTool;

                // A drop-down whose arrow is not segmented opens its menu on press, so releasing
                // on it fires no click.
                if (popupTool != null && popupTool.DisplayDropDownArrow &&
                    popupTool.DisplayDropDownArrowSegmented == false)
                    return processedClick;

                if (e != null)
                    processedClick = base.OnMouseUp(e);

                // we may be seeing multiple clicks come in here because the mouse up is bubbling
                // up from child elements. Lets keep ourselves from seeing multiple clicks from the
                // same mouse up and bypass processing
                //
                if (this.mouseDownSinceLastClick == false)
                {
                    // Example: with a 500 ms double-click time, a first release processed at t=0
                    // clears the flag. A second bubbled release at t=10 ms gives a diff of 10,
                    // below 500, and is dropped. A fresh press sets the flag and skips this test
                    // entirely.
                    TimeSpan diff = current.Subtract(lastClickTime);
                    if (diff.TotalMilliseconds < SystemInformation.DoubleClickTime)
                        return processedClick;
                }

                // The click is counted before the activation check, so it counts even when
                // activation is later refused.
                this.tool.IncrementClickCount();

                // see if the manager has given us mouse capture
                if (manager.ActiveTool != this.tool)
                {
                    // If the manager still does not make this tool active, no click event fires.
                    manager.InternalSetActiveTool(this.tool, true, true, true);

                    if (manager.ActiveTool != this.tool)
                        return processedClick;
                }

                // All popups are closed before OnToolClick, so no menu is still open while the
                // click handler runs.
                manager.PopupManager.CloseAllPopups(true, true);

                this.DirtyChildElements();

                // Allow the tool to do something as well
                //
                this.tool.OnToolClick();

                // record for return value
                processedClick = true;

                // The click handler may have detached or disposed the control. False is then
                // returned even though the click already fired, and the final state reset is
                // skipped.
                if (manager == null || this.Control == null)
                    return false;

                if (this.Control.IsDisposed)
                    return false;

                this.ResetButtonState();

                // if the tool is still the active item, reset its active state based
                // upon whether the mouse is still over it
                //
                if (manager.ActiveTool == this.tool)
                {
                    Control ctrl = this.Control;
                    if (ctrl != null && ctrl.IsDisposed == false && ctrl.Disposing == false)
                    {
                        // The pointer position is read after the handler has run. If the pointer
                        // is now outside the element, the tool is deactivated.
                        Point pt = ctrl.PointToClient(Control.MousePosition);
                        Rectangle r = this.Rect;

                        if (r.Contains(pt) == false)
                            manager.InternalSetActiveTool(this.tool, false, true);
                    }
                }
            }
            finally
            {
                // Runs for every exit inside the try block. The timestamp is taken after
                // processing, so the repeat window starts when this click finished.
                this.lastClickProcessedTime = DateTime.Now;
                this.mouseDownSinceLastClick = false;
            }

            return processedClick;
        }

        /// <summary>
        /// Checks only the parent and grandparent. Any group further up the tree is not found.
        /// </summary>
        private RibbonButtonGroupUIElement GetRibbonButtonGroupUIElement()
        {
            UIElement parent = this.Parent;

            if (parent is RibbonButtonGroupUIElement)
                return (RibbonButtonGroupUIElement)parent;

            if (parent == null)
                return null;

            parent = parent.Parent;

            return parent as RibbonButtonGroupUIElement;
        }

        /// <summary>
        /// Sets both the tool and PrimaryContext. Typographic formatting on the element follows
        /// whether the tool sits on a ribbon group. A null tool is accepted here, although many
        /// other members dereference the tool unchecked.
        /// </summary>
        internal void InitializeElement(ToolBase tool)
        {
            this.PrimaryContext = tool;
            this.tool = tool;

            if (this.tool != null)
            {
                this.ShouldUseTypographicFormatString = this.tool.OwnerIsRibbonGroup;
            }
        }

        #endregion Internal

        #endregion Methods
    }
}
