/*
 * Implements the drop-down arrow segment of a popup tool as a UI element. It lays out a down arrow
 * inside its rectangle, and for large ribbon tools one or two caption lines as well. It picks its
 * appearance, borders, rounded corners and clip region from the tool's button style and popup
 * state. The tool is kept as the element's primary context and every property reads it back
 * through Tool, so the tool must be assigned before layout or drawing. CalculateRoundCorners feeds
 * DrawBorders, ClipSelf and Region, so the border outline, the clip and the region share one
 * corner set, and ButtonState feeds both border drawing and appearance resolution.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    using Infragistics.Win;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Child element of a popup tool's visual that shows the drop-down arrow part; mouse-down is
    /// handed to a parent PopupToolUIElement when there is one, while hover is tracked here.
    /// </summary>
    public class PopupToolDropDownButtonUIElement : UIElement
    {
        // Fields
        private ArrowUIElement arrowElement;
        /// <summary>
        /// Set only by OnMouseEnter and OnMouseLeave; InitAppearance uses it to tell hovering over
        /// this segment apart from hovering over the rest of the parent.
        /// </summary>
        private bool isMouseOver;
        /// <summary>
        /// Both caption elements are created lazily by their properties and reused across layout
        /// passes; only their Text and Rect are refreshed each pass.
        /// </summary>
        private TextUIElement textElementLine1;
        private TextUIElement textElementLine2;

        // Methods
        internal PopupToolDropDownButtonUIElement(UIElement parent, ToolBase tool) : base(parent)
        {
            // Tool and ToolbarsManager read everything back from this context, so a context that
            // is not a ToolBase makes Tool null.
            this.PrimaryContext = tool;
        }

        /// <summary>
        /// Returns the corners to round, or None for a square outline. Inside a ribbon button group
        /// only the right corners are rounded, and only when this element's right edge meets the
        /// group's right edge: with both at x=200 the result is Right, and with this element ending
        /// at 180 it is None. Outside a group, large ribbon tools get Bottom, Scenic and Office2010
        /// styles get None, and any other rounded style gets Right.
        /// </summary>
        private Corners CalculateRoundCorners()
        {
            // ShouldDrawRoundedBorders is true only when PopupTool is non-null, so the PopupTool
            // reads further down are reached only with a popup tool present.
            if (!this.ShouldDrawRoundedBorders)
            {
                return Corners.None;
            }
            PopupToolBase popupTool = this.Tool.PopupTool;
            Corners none = Corners.None;
            bool flag = false;
            RibbonButtonGroupUIElement ancestor = this.GetAncestor(typeof(RibbonButtonGroupUIElement)) as RibbonButtonGroupUIElement;
            if (ancestor != null)
            {
                none = Corners.None;
                // Only the group's last element touches the group's right edge, so only that
                // element gets the rounded right corners.
                flag = base.Rect.Right == ancestor.Rect.Right;
                if (flag && (popupTool != null))
                {
                    none |= Corners.Right;
                }
                return none;
            }
            if (this.Tool.PopupTool.IsLargeRibbonTool)
            {
                return Corners.Bottom;
            }
            if ((this.Tool.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton) || (this.Tool.ButtonStyle == UIElementButtonStyle.Office2010Button))
            {
                return Corners.None;
            }
            return Corners.Right;
        }

        /// <summary>
        /// For the four ribbon-like popup styles the back color is painted only when it is not
        /// transparent. Large ribbon tools paint using the parent popup element's rectangle,
        /// limited by the invalid rect; other tools use the base painting over this element's own
        /// rect. Any other style, a missing popup tool or a parent that is not a PopupToolUIElement
        /// paints no back color here. The Scenic pressed shadow below is drawn in every case.
        /// </summary>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            ToolBase tool = this.Tool;
            PopupToolBase popupTool = tool.PopupTool;
            PopupToolUIElement popupToolElement = this.parentElement as PopupToolUIElement;
            if ((popupTool != null) && (popupToolElement != null))
            {
                if ((popupTool.ButtonStyle == UIElementButtonStyle.Office2007RibbonButton) || (popupTool.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton) || (popupTool.ButtonStyle == UIElementButtonStyle.Office2013Button) || (popupTool.ButtonStyle == UIElementButtonStyle.Office2010Button))
                {
                    if (drawParams.AppearanceData.BackColorAlpha != Alpha.Transparent)
                    {
                        if (popupTool.IsLargeRibbonTool)
                        {
                            drawParams.DrawBackColor(ref drawParams.AppearanceData, popupToolElement.Rect, drawParams.InvalidRect, this.Enabled);
                        }
                        else
                        {
                            base.DrawBackColor(ref drawParams);
                        }
                    }
                }
            }
            // Scenic style draws a pressed shadow for a checked state button shown as a button, or
            // for a non-large popup tool that is checked or open.
            if (tool.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
            {
                bool drawPressedShadow = false;
                StateButtonTool stateButtonTool = tool as StateButtonTool;
                if (stateButtonTool != null)
                {
                    drawPressedShadow = stateButtonTool.Checked && (stateButtonTool.ToolbarDisplayStyle == StateButtonToolbarDisplayStyle.Button);
                }
                else if ((popupTool != null) && !popupTool.IsLargeRibbonTool)
                {
                    drawPressedShadow = popupTool.Checked || popupTool.IsOpen;
                }
                if (drawPressedShadow)
                {
                    ButtonToolUIElement.DrawScenicRibbonPressedShadow(ref drawParams, this.Rect);
                }
            }
        }

        /// <summary>
        /// The Office2007, Vista, Scenic and Office2010 styles draw borders through dedicated
        /// routines, using the corners from CalculateRoundCorners. Any other style falls through to
        /// the base border drawing.
        /// </summary>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            UIElementButtonStyle buttonStyle = this.Tool.ButtonStyle;
            bool isOffice2007 = buttonStyle == UIElementButtonStyle.Office2007RibbonButton;
            bool isVista = buttonStyle == UIElementButtonStyle.WindowsVistaToolbarButton;
            bool isScenic = buttonStyle == UIElementButtonStyle.ScenicRibbonButton;
            bool isOffice2010 = buttonStyle == UIElementButtonStyle.Office2010Button;
            if (isOffice2007 || isVista || isScenic || isOffice2010)
            {
                if (this.ShouldDrawRoundedBorders)
                {
                    UIElementButtonState buttonState = this.ButtonState;
                    Corners corners = this.CalculateRoundCorners();
                    if (isOffice2007)
                    {
                        DrawUtility.DrawOffice2007RibbonButtonBorders(ref drawParams, buttonState, this.Tool.EnabledResolved, corners);
                        return;
                    }
                    if (isScenic)
                    {
                        // In high contrast mode Scenic and Office2010 fall back to the base border
                        // drawing, which uses the Solid style returned by BorderStyle.
                        if (Utilities.IsHighContrast)
                        {
                            base.DrawBorders(ref drawParams);
                            return;
                        }
                        DrawUtility.DrawScenicRibbonButtonBorders(ref drawParams, buttonState, corners);
                        return;
                    }
                    if (isOffice2010)
                    {
                        if (Utilities.IsHighContrast)
                        {
                            base.DrawBorders(ref drawParams);
                            return;
                        }
                        DrawUtility.DrawOffice2010ButtonBorders(ref drawParams, buttonState, this.Tool.EnabledResolved, corners);
                        return;
                    }
                    if (isVista)
                    {
                        DrawUtility.DrawWindowsVistaToolbarButtonBorders(ref drawParams, corners);
                    }
                }
                // For the four styles above, no border at all is drawn while
                // ShouldDrawRoundedBorders is false.
                return;
            }
            base.DrawBorders(ref drawParams);
        }

        /// <summary>
        /// Left empty so that no image background is painted behind the arrow.
        /// </summary>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
        }

        /// <summary>
        /// Looks only at the parent and the grandparent and returns null when neither is a ribbon
        /// button group.
        /// </summary>
        private RibbonButtonGroupUIElement GetRibbonButtonGroupUIElement()
        {
            UIElement parent = this.Parent;
            if (parent is RibbonButtonGroupUIElement)
            {
                return (RibbonButtonGroupUIElement)parent;
            }
            if (parent == null)
            {
                return null;
            }
            parent = parent.Parent;
            return (parent as RibbonButtonGroupUIElement);
        }

        /// <summary>
        /// Chooses one of three ways to fill the appearance. Full ribbon-button resolution through
        /// the popup tool is used when the segmented popup is open or opening, or is a checked
        /// segmented state button. The same resolution is used when the tool is active and the
        /// pointer is over the rest of the parent but not this segment; there, except for
        /// Office2013, a flat highlight fill is used instead. Otherwise the back color is made
        /// transparent, unless this is a hot-tracked segmented Office2013 button under the pointer.
        /// </summary>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            PopupToolBase popupTool = (this.Tool == null) ? null : this.Tool.PopupTool;
            PopupToolUIElement popupToolElement = this.parentElement as PopupToolUIElement;
            bool resolveAsRibbonButton = false;
            bool useHighlightColor = false;
            bool isOpen = false;
            if (popupTool != null)
            {
                if ((popupTool.ButtonStyle == UIElementButtonStyle.Office2007RibbonButton) || (popupTool.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton) || (popupTool.ButtonStyle == UIElementButtonStyle.Office2010Button) || (popupTool.ButtonStyle == UIElementButtonStyle.Office2013Button))
                {
                    if (popupTool.IsSegmentedDropDownArrowStyle && (popupToolElement != null))
                    {
                        // Open or opening takes priority over the hover and checked cases below.
                        isOpen = popupTool.IsOpen || popupTool.IsOpening;
                        if (isOpen)
                        {
                            resolveAsRibbonButton = true;
                        }
                        else if (popupTool.DrawAsActive && popupToolElement.IsMouseOver)
                        {
                            // Only when the pointer is on the other part of the parent; hovering
                            // this segment itself leaves resolveAsRibbonButton false and ends up
                            // in the transparent branch or the Office2013 exception.
                            if (!this.IsMouseOver)
                            {
                                resolveAsRibbonButton = true;
                                if (popupTool.ButtonStyle != UIElementButtonStyle.Office2013Button)
                                {
                                    // Office2013 keeps full resolution instead of the flat
                                    // highlight.
                                    useHighlightColor = true;
                                }
                            }
                        }
                        else if ((popupTool.DropDownArrowStyleResolved == DropDownArrowStyle.SegmentedStateButton) && popupTool.Checked)
                        {
                            resolveAsRibbonButton = true;
                        }
                    }
                }
            }
            if (resolveAsRibbonButton)
            {
                if (!useHighlightColor)
                {
                    UIElementButtonState buttonState = this.ButtonState;
                    if (isOpen)
                    {
                        buttonState &= ~UIElementButtonState.MouseOver;
                    }
                    object context = new ToolBase.ResolveAppearanceRibbonButtonInfo(UIElementButtonType.Toggle, buttonState);
                    // Active unless the parent is a hot-tracked segmented Office2013 button, but
                    // an open popup always counts as active.
                    bool isActive = (popupTool.DrawAsActive && !popupToolElement.IsHotTrackedSegmentedOffice2013RibbonButton()) || popupTool.IsOpen;
                    popupTool.ResolveAppearance(false, ref appearance, ref requestedProps, isActive, popupTool.IsPressed, context);
                }
                else
                {
                    // Each property is written only if it was requested and not already set, and
                    // its flag is then cleared from requestedProps. That marks it as resolved, so
                    // base.InitAppearance does not overwrite it.
                    if (((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        if (popupTool.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
                        {
                            // Scenic uses its own highlight color; the other styles that reach
                            // this branch use the Office2007 table's inner highlight border color.
                            appearance.BackColor = ScenicRibbonColorTable.Colors.ButtonHighlightLightenColor;
                        }
                        else
                        {
                            appearance.BackColor = Office2007ColorTable.Colors.ButtonHighlightBorderInner;
                        }
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                    if (((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                    {
                        // The highlight is a flat fill: no gradient and no hatch.
                        appearance.BackGradientStyle = GradientStyle.None;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }
                    if (((requestedProps & AppearancePropFlags.BackHatchStyle) == AppearancePropFlags.BackHatchStyle) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackHatchStyle))
                    {
                        appearance.BackHatchStyle = BackHatchStyle.None;
                        requestedProps &= ~AppearancePropFlags.BackHatchStyle;
                    }
                }
            }
            else if ((popupToolElement == null) || !popupToolElement.IsHotTrackedSegmentedOffice2013RibbonButton() || !this.isMouseOver)
            {
                // A transparent alpha leaves the segment unfilled in its ordinary state;
                // DrawBackColor then skips painting for the ribbon-like styles.
                if (((requestedProps & AppearancePropFlags.BackColorAlpha) == AppearancePropFlags.BackColorAlpha) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColorAlpha))
                {
                    appearance.BackColorAlpha = Alpha.Transparent;
                    requestedProps &= ~AppearancePropFlags.BackColorAlpha;
                }
            }
            // Runs last so the base fills only the properties still flagged in requestedProps.
            base.InitAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Points a reused element at a different tool; the cached arrow and caption elements are
        /// kept and refreshed on the next layout pass.
        /// </summary>
        internal void InitializeElement(ToolBase tool)
        {
            this.PrimaryContext = tool;
        }

        /// <summary>
        /// Clicks on the arrow segment are routed to the parent popup tool element when there is
        /// one, so the popup decides what a press does; otherwise default handling applies.
        /// </summary>
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            PopupToolUIElement parent = this.Parent as PopupToolUIElement;
            if (parent != null)
            {
                return parent.ForwardOnMouseDown(e, adjustableArea, ref captureMouseForElement);
            }
            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }

        protected internal override void OnMouseEnter()
        {
            this.isMouseOver = true;
            base.OnMouseEnter();
        }

        protected internal override void OnMouseLeave()
        {
            this.isMouseOver = false;
            base.OnMouseLeave();
        }

        protected override void PositionChildElements()
        {
            bool isLargeRibbonTool;
            Rectangle rect = this.Rect;
            Rectangle containingRect = new Rectangle(0, 0, 0, 0);
            this.ChildElements.Clear();
            // Reading ArrowElement re-initializes the arrow size first, so the image size read
            // here matches the current tool state.
            containingRect.Size = this.ArrowElement.Image.Size;
            ToolBase tool = this.Tool;
            if (tool == null)
            {
                isLargeRibbonTool = false;
            }
            else
            {
                isLargeRibbonTool = tool.IsLargeRibbonTool;
            }
            bool flag = isLargeRibbonTool;
            ToolBase.LargeRibbonButtonTextInfoCache largeRibbonButtonTextInfo = tool.LargeRibbonButtonTextInfo;
            if (flag && ((largeRibbonButtonTextInfo != null) && (largeRibbonButtonTextInfo.LineCount != 0)))
            {
                Rectangle dRect = new Rectangle(Point.Empty, largeRibbonButtonTextInfo.TotalTextSize);
                DrawUtility.AdjustHAlign(Infragistics.Win.HAlign.Center, ref dRect, rect);
                DrawUtility.AdjustVAlign(Infragistics.Win.VAlign.Middle, ref dRect, rect);
                Rectangle rectangle4 = new Rectangle(Point.Empty, largeRibbonButtonTextInfo.Line1Size);
                DrawUtility.AdjustHAlign(Infragistics.Win.HAlign.Center, ref rectangle4, dRect);
                DrawUtility.AdjustVAlign(Infragistics.Win.VAlign.Top, ref rectangle4, dRect);
                Rectangle rectangle5 = new Rectangle(Point.Empty, largeRibbonButtonTextInfo.Line2Size);
                DrawUtility.AdjustHAlign(Infragistics.Win.HAlign.Center, ref rectangle5, dRect);
                DrawUtility.AdjustVAlign(Infragistics.Win.VAlign.Bottom, ref rectangle5, dRect);
                // With one caption line the arrow is centred in the second-line box, below the
                // caption; with two lines it is right-aligned within that box.
                if (largeRibbonButtonTextInfo.LineCount < 2)
                {
                    DrawUtility.AdjustHAlign(Infragistics.Win.HAlign.Center, ref containingRect, rectangle5);
                    DrawUtility.AdjustVAlign(Infragistics.Win.VAlign.Middle, ref containingRect, rectangle5);
                }
                else
                {
                    DrawUtility.AdjustHAlign(Infragistics.Win.HAlign.Right, ref containingRect, rectangle5);
                    DrawUtility.AdjustVAlign(Infragistics.Win.VAlign.Middle, ref containingRect, rectangle5);
                }
                this.TextElementLine1.Text = largeRibbonButtonTextInfo.Line1;
                this.TextElementLine1.Rect = rectangle4;
                this.ChildElements.Add(this.TextElementLine1);
                // The second caption element is added only when there are exactly two lines.
                if (largeRibbonButtonTextInfo.LineCount == 2)
                {
                    this.TextElementLine2.Text = largeRibbonButtonTextInfo.Line2;
                    this.TextElementLine2.Rect = rectangle5;
                    this.ChildElements.Add(this.TextElementLine2);
                }
            }
            else
            {
                // Centres the arrow with integer division: a rect at (10,20) of 30x40 and a 7x4
                // arrow give an offset of x = 10 + 23/2 = 21 and y = 20 + 36/2 = 38.
                containingRect.Offset(rect.Left + ((rect.Width - containingRect.Width) / 2), rect.Top + ((rect.Height - containingRect.Height) / 2));
            }
            // The arrow is always the last child added, after any caption elements.
            this.ArrowElement.Rect = containingRect;
            this.ChildElements.Add(this.ArrowElement);
        }

        // Properties
        public override Border3DSide BorderSides
        {
            get
            {
                // With a tool but no manager, no sides are returned. When the popup is open, or
                // its arrow is not segmented, and the manager is not in Office2000 style, the
                // parent's sides are used with the left side masked off.
                if (this.Tool != null)
                {
                    if (this.ToolbarsManager == null)
                    {
                        return default(Border3DSide);
                    }
                    PopupToolBase popupTool = this.Tool.PopupTool;
                    if (((popupTool != null) && (popupTool.IsOpen || !popupTool.DisplayDropDownArrowSegmented)) && this.Tool.ToolbarsManager.IsNonOffice2000Style)
                    {
                        return (this.Parent.BorderSides & (Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom));
                    }
                }
                return base.BorderSides;
            }
        }

        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // In high contrast the Office2007, 2010 and 2013 styles always use a Solid border.
                // Otherwise Office2000 shows InsetSoft while open, RaisedSoft while the tool is
                // active and None when idle. All other styles copy the parent's border style.
                if (this.ToolbarsManager == null)
                {
                    return UIElementBorderStyle.Default;
                }
                switch (this.ToolbarsManager.StyleResolved)
                {
                    case ToolbarStyle.Office2007:
                    case ToolbarStyle.Office2010:
                    case ToolbarStyle.Office2013:
                        if (Utilities.IsHighContrast)
                        {
                            return UIElementBorderStyle.Solid;
                        }
                        break;
                }
                PopupToolBase popupTool = this.Tool.PopupTool;
                if ((popupTool != null) && popupTool.IsOpen)
                {
                    if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000)
                    {
                        return UIElementBorderStyle.InsetSoft;
                    }
                    return this.Parent.BorderStyle;
                }
                if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000)
                {
                    if (this.Tool.IsActiveTool)
                    {
                        return UIElementBorderStyle.RaisedSoft;
                    }
                    return UIElementBorderStyle.None;
                }
                return this.Parent.BorderStyle;
            }
        }

        protected override bool ClipSelf
        {
            get
            {
                // Clipping is turned on whenever any corner is rounded, so painting stays inside
                // the rounded Region below.
                if (this.CalculateRoundCorners() != Corners.None)
                {
                    return true;
                }
                return base.ClipSelf;
            }
        }

        public override Region Region
        {
            get
            {
                Corners corners = this.CalculateRoundCorners();
                if (corners != Corners.None)
                {
                    // Builds the rounded region from the same corner set used by DrawBorders, so
                    // the clip matches the drawn outline.
                    return DrawUtility.CreateBorderRegion(this.Rect, UIElementBorderStyle.Rounded1, corners);
                }
                return base.Region;
            }
        }

        public ToolBase Tool
        {
            get
            {
                // Null when the primary context is missing or is not a ToolBase.
                return (this.PrimaryContext as ToolBase);
            }
        }

        public UltraToolbarsManager ToolbarsManager
        {
            get
            {
                // Throws if Tool is null; callers that reach this check Tool first or assume one.
                return this.Tool.ToolbarsManager;
            }
        }

        internal ArrowUIElement ArrowElement
        {
            get
            {
                // The arrow size comes from the popup tool when present, otherwise ExtraLarge for
                // tools using large images and Small for the rest.
                ArrowUIElement.ArrowSize size;
                if (this.Tool.PopupTool != null)
                {
                    size = this.Tool.PopupTool.ArrowSize;
                }
                else if (this.Tool.UseLargeImagesOnToolbarResolved)
                {
                    size = ArrowUIElement.ArrowSize.ExtraLarge;
                }
                else
                {
                    size = ArrowUIElement.ArrowSize.Small;
                }
                // Reading this property has a side effect: on later reads the existing arrow is
                // re-initialized rather than recreated.
                if (this.arrowElement == null)
                {
                    this.arrowElement = new ArrowUIElement(this, this.Tool.ToolbarsManager, ArrowUIElement.ArrowOrientation.Down, size);
                }
                else
                {
                    this.arrowElement.Initialize(ArrowUIElement.ArrowOrientation.Down, size);
                }
                return this.arrowElement;
            }
        }

        private UIElementButtonState ButtonState
        {
            get
            {
                // Open, opening or checked gives StateButtonDown alone and returns at once, so
                // MouseOver is never combined with it. An active tool gives MouseOver, and any
                // other case gives no flags.
                UIElementButtonState normal = 0;
                PopupToolBase popupTool = this.Tool.PopupTool;
                if (popupTool != null)
                {
                    if (popupTool.IsOpen || (popupTool.IsOpening || popupTool.Checked))
                    {
                        normal |= UIElementButtonState.StateButtonDown;
                        return normal;
                    }
                    if (popupTool.DrawAsActive)
                    {
                        normal |= UIElementButtonState.MouseOver;
                    }
                }
                return normal;
            }
        }

        private bool IsInButtonGroup
        {
            get
            {
                // True only when a button group is the parent or the grandparent.
                return (this.GetRibbonButtonGroupUIElement() != null);
            }
        }

        internal bool IsMouseOver
        {
            get
            {
                return this.isMouseOver;
            }
        }

        /// <summary>
        /// Rounded borders need one of the four ribbon-like styles, a segmented drop-down arrow and
        /// a tool that is active, checked, open or opening. For example, an idle segmented
        /// Office2010 tool returns false, so DrawBorders draws nothing for it and no clip is
        /// applied.
        /// </summary>
        internal bool ShouldDrawRoundedBorders
        {
            get
            {
                ToolBase tool = this.Tool;
                if (tool == null)
                {
                    return false;
                }
                UIElementButtonStyle buttonStyle = tool.ButtonStyle;
                switch (buttonStyle)
                {
                    case UIElementButtonStyle.Office2007RibbonButton:
                    case UIElementButtonStyle.ScenicRibbonButton:
                    case UIElementButtonStyle.Office2010Button:
                        break;

                    default:
                        if (buttonStyle != UIElementButtonStyle.Office2013Button)
                        {
                            return false;
                        }
                        break;
                }
                PopupToolBase popupTool = this.Tool.PopupTool;
                return (((popupTool != null) && (popupTool.IsSegmentedDropDownArrowStyle && (tool.DrawAsActive || (popupTool.Checked || (popupTool.IsOpen || popupTool.IsOpening))))) && true);
            }
        }

        private TextUIElement TextElementLine1
        {
            get
            {
                // Typographic formatting, hotkey prefix and multi-line are copied from the tool
                // only when the element is first created and are not refreshed for a later tool.
                if (this.textElementLine1 == null)
                {
                    this.textElementLine1 = new TextUIElement(this, null);
                    this.textElementLine1.ShouldUseTypographicFormatString = this.Tool.OwnerIsRibbonGroup;
                    this.textElementLine1.HotkeyPrefix = this.Tool.HotkeyPrefix;
                    this.textElementLine1.MultiLine = true;
                }
                return this.textElementLine1;
            }
        }

        private TextUIElement TextElementLine2
        {
            get
            {
                if (this.textElementLine2 == null)
                {
                    this.textElementLine2 = new TextUIElement(this, null);
                    this.textElementLine2.ShouldUseTypographicFormatString = this.Tool.OwnerIsRibbonGroup;
                    this.textElementLine2.TextHAlign = Infragistics.Win.HAlign.Left;
                    this.textElementLine2.HotkeyPrefix = this.Tool.HotkeyPrefix;
                    this.textElementLine2.MultiLine = true;
                }
                return this.textElementLine2;
            }
        }
    }
}
