/*
 * Draws a button inside an embeddable editor and, on a left click, opens a pen input panel through
 * the element's ink provider, first putting the editor into edit mode when the owner allows it.
 * Almost every member first finds the hosting editor element through GetEditorElement, then asks
 * that element's owner for the display style, enabled and read-only state, button style and
 * appearance. InitAppearance fills colors from a fixed palette for each display style and returns
 * early for those styles. Other styles go through the app-styling role, the owner's button
 * appearance and the base class, in that order. The role is created on first use and kept in a
 * field, and the mouse handlers pass mouse down, up and double-click events on to the editor
 * element.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using UltraWinEditors = global::Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win
{
    /// <summary>
    /// A <see cref="ButtonUIElementBase"/> implementation for embeddable editor buttons.
    /// </summary> 
    public class InkEditorPopupButtonUIElement :
        ImageAndTextButtonUIElement
    {
        #region Member Variables

        /// <summary>
        /// Empty until the UIRole getter first runs, which builds it for this element under the
        /// role name "InkEditorPopupButton" and reuses it on later reads.
        /// </summary>
        private AppStyling.UIRoleCache roleCache;

        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="InkEditorPopupButtonUIElement"/> instance
        /// </summary>
        /// <param name="parentElement">The parent UIElement.</param>
        /// <param name="image">The image to use for the button</param>
        /// <param name="buttonType">The type of the button.</param>
        public InkEditorPopupButtonUIElement(UIElement parentElement, Image image, UIElementButtonType buttonType)
            : base(parentElement, buttonType)
        {
            // The image can later be replaced on the same instance through Initialize.
            this.Image = image;

            // The image keeps its own size instead of being stretched to the button. With text
            // placement off, the alignment defaults set in the finally block of InitAppearance
            // decide where the image sits.
            this.ScaleImage = ScaleImage.Never;
            this.UseTextPlacement = false;
        }

        #endregion Constructor

        #region Overrides

        #region InitAppearance

        /// <summary>
        /// Initializes the <see cref="AppearanceData"/> with the appropriate information for this item.
        /// </summary>
        /// <param name="appearance">An <see cref="AppearanceData"/> that should be initialized.</param>
        /// <param name="requestedProps">An <b>AppearancePropFlags</b> enumeration indicating which values are being requested.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The finally block runs on every exit path, including the null-editor fallback and
            // each display-style case that returns early. So the image alignment and cursor
            // defaults are applied in every case, but only for properties that are still requested
            // and not already set.
            try
            {
                // Null when the button is not placed under an EmbeddableUIElementBase. In that
                // case nothing owner-specific can be resolved.
                EmbeddableUIElementBase editorElement = this.GetEditorElement();

                // If we can't get a valid editor element, resort to the base ButtonUIElement's functionality
                if (editorElement == null)
                {
                    // Plain button appearance. The finally block still adds the centered image and
                    // hand cursor defaults afterward.
                    base.InitAppearance(ref appearance, ref requestedProps);
                    return;
                }

                // Cache this value and use it in a couple places.
                EmbeddableElementDisplayStyle displayStyle = editorElement.Owner.GetDisplayStyle(editorElement.OwnerContext);

                // Computed once and shared by every style below. It is true for a latched state
                // button, or while the mouse button is held down with the pointer still over the
                // element.
                bool isPressed = this.IsStateButtonDown || this.IsMouseDownAndOver;

                // Every case except Standard resolves its own colors and returns. Only Standard,
                // and any display style not listed here, reach the role, owner and base resolution
                // after the switch.
                switch (displayStyle)
                {
                    case EmbeddableElementDisplayStyle.Standard:
                        {
                            // Standard takes no palette colors here. It leaves the switch so the
                            // app-styling role, the owner's Button appearance and the base class
                            // decide everything.
                            break;
                        }
                    // Office2000 uses a flat background with system highlight colors while the
                    // editor is drawn active, and system control colors otherwise.
                    case EmbeddableElementDisplayStyle.Office2000:
                        {
                            appearance.BackGradientStyle = GradientStyle.None;
                            // Clearing a flag from requestedProps marks that property as resolved.
                            // Any later resolution step skips it, so whatever is set here cannot
                            // be overridden.
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;

                            // The highlight colors apply only when the shared editor utility says
                            // the editor should be drawn active. Otherwise the fallbacks below
                            // fill the colors in.
                            if (UltraWinEditors.Utilities.DrawAsActive(editorElement))
                            {
                                // A held-down button gets the mouse-down highlight. A hovered or
                                // merely active one gets the mouse-over highlight.
                                if (isPressed)
                                    appearance.BackColor = Infragistics.Shared.XPItemColor.HighlightMouseDown;
                                else
                                    appearance.BackColor = Infragistics.Shared.XPItemColor.HighlightMouseOver;

                                // Locks the highlight so the SystemColors.Control fallback below
                                // does not replace it.
                                requestedProps &= ~AppearancePropFlags.BackColor;

                                // Without themes the pressed highlight needs a contrasting text color.
                                if (isPressed && !XPThemes.IsThemeActive)
                                {
                                    // The cast yields null for a host control that is not an
                                    // UltraControlBase. The fore color is then left to the
                                    // fallback below.
                                    UltraControlBase control = this.Control as UltraControlBase;

                                    // The contrasting HighlightText color is used only when the
                                    // control itself is not resolving to OS themes, on top of the
                                    // earlier check that no XP theme is active.
                                    if (control != null && !control.UseOsThemesResolved)
                                    {
                                        appearance.ForeColor = SystemColors.HighlightText;
                                        requestedProps &= ~AppearancePropFlags.ForeColor;
                                    }
                                }
                            }

                            // Fallback for when the editor is not drawn active. The background
                            // becomes SystemColors.Control only if nothing set it and the caller
                            // still asks for it.
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
                                (requestedProps & AppearancePropFlags.BackColor) != 0)
                            {
                                appearance.BackColor = SystemColors.Control;
                                requestedProps &= ~AppearancePropFlags.BackColor;
                            }

                            // Same fallback rule for the text color. When the pressed-highlight
                            // branch above already set HighlightText, that flag is cleared and
                            // this block does nothing.
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) &&
                                (requestedProps & AppearancePropFlags.ForeColor) != 0)
                            {
                                appearance.ForeColor = SystemColors.ControlText;
                                requestedProps &= ~AppearancePropFlags.ForeColor;
                            }

                            // Returns without the role, owner or base resolution. Any property
                            // still requested, other than those set by the finally block, is left
                            // for the caller.
                            return;
                        }
                    // Both styles share this case. The inner if chains only choose which palette
                    // supplies the colors; the structure is the same for each.
                    case EmbeddableElementDisplayStyle.VisualStudio2005:
                    case EmbeddableElementDisplayStyle.Office2003:
                        {
                            // We are going to create a shiney bevel around the button so
                            // lets make the background gradient vertical
                            //
                            appearance.BackGradientStyle = GradientStyle.Vertical;
                            // Fixing the gradient style to Vertical makes BackColor the top and
                            // BackColor2 the bottom of the fill for all three states below.
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;

                            // The highlight gradients are used only when the editor is drawn
                            // active. Otherwise the toolbar or drop-down gradient further down is
                            // used.
                            if (UltraWinEditors.Utilities.DrawAsActive(editorElement))
                            {
                                // Not pressed: the light highlight color is on top and the dark
                                // one at the bottom.
                                if (!isPressed)
                                {
                                    if (displayStyle == EmbeddableElementDisplayStyle.Office2003)
                                    {
                                        appearance.BackColor = Office2003Colors.HighlightNotPressedGradientLight;
                                        appearance.BackColor2 = Office2003Colors.HighlightNotPressedGradientDark;
                                    }
                                    else if (displayStyle == EmbeddableElementDisplayStyle.VisualStudio2005)
                                    {
                                        appearance.BackColor = VisualStudio2005ColorTable.Colors.HighlightNotPressedGradientLight;
                                        appearance.BackColor2 = VisualStudio2005ColorTable.Colors.HighlightNotPressedGradientDark;
                                    }
                                }
                                else
                                {
                                    // Pressed: the dark and light colors are assigned the other
                                    // way round, so the vertical gradient flips. It runs
                                    // dark-to-light instead of light-to-dark, which makes the
                                    // button look pushed in.
                                    if (displayStyle == EmbeddableElementDisplayStyle.Office2003)
                                    {
                                        appearance.BackColor = Office2003Colors.HighlightMouseDownGradientDark;
                                        appearance.BackColor2 = Office2003Colors.HighlightMouseDownGradientLight;
                                    }
                                    else if (displayStyle == EmbeddableElementDisplayStyle.VisualStudio2005)
                                    {
                                        appearance.BackColor = VisualStudio2005ColorTable.Colors.HighlightMouseDownGradientDark;
                                        appearance.BackColor2 = VisualStudio2005ColorTable.Colors.HighlightMouseDownGradientLight;
                                    }
                                }

                                // Both gradient ends are locked whichever state branch ran, so no
                                // later step can mix in a different color.
                                requestedProps &= ~AppearancePropFlags.BackColor2;
                                requestedProps &= ~AppearancePropFlags.BackColor;
                            }
                            else
                            {
                                // Idle look: Office2003 uses the toolbar gradient and
                                // VisualStudio2005 uses the drop-down button gradient.
                                if (displayStyle == EmbeddableElementDisplayStyle.Office2003)
                                {
                                    appearance.BackColor = Office2003Colors.ToolbarGradientLight;
                                    appearance.BackColor2 = Office2003Colors.ToolbarGradientDark;
                                }
                                else if (displayStyle == EmbeddableElementDisplayStyle.VisualStudio2005)
                                {
                                    appearance.BackColor = VisualStudio2005ColorTable.Colors.DropDownButtonGradientLight;
                                    appearance.BackColor2 = VisualStudio2005ColorTable.Colors.DropDownButtonGradientDark;
                                }

                                // Locks both ends of the idle gradient as well.
                                requestedProps &= ~AppearancePropFlags.BackColor;
                                requestedProps &= ~AppearancePropFlags.BackColor2;
                            }

                            // Like the other palette cases, this returns before the role, owner
                            // and base resolution.
                            return;
                        }
                    // Office2007 picks each color by priority: pressed first, then active (focused
                    // edit mode or hover), then drawn active, then the idle fallback. Each
                    // property is touched only if the caller still requests it.
                    case EmbeddableElementDisplayStyle.Office2007:
                        {
                            // The state with the lowest priority. It decides the colors only when
                            // the button is neither pressed nor active.
                            bool drawAsActive = UltraWinEditors.Utilities.DrawAsActive(editorElement);

                            // Edit mode counts only while the host control holds focus. For
                            // example, an editor left in edit mode after focus moves to another
                            // control gives false here.
                            bool isEditorInEditMode = editorElement.IsInEditMode;
                            if (isEditorInEditMode)
                            {
                                // A null host control also makes isEditorInEditMode false, so the
                                // button falls back to the hover or drawn-active look.
                                Control parentControl = editorElement.Owner.GetControl(editorElement.OwnerContext);
                                isEditorInEditMode = parentControl != null && parentControl.ContainsFocus;
                            }

                            // Hovering the button alone is enough to count as active, even when
                            // the editor is not in edit mode.
                            bool isMouseOver = this.IsMouseOver;
                            bool isActive = isEditorInEditMode || isMouseOver;

                            // Only this property has an unconditional idle fallback,
                            // EditorBackColor. So there is always a solid background even when no
                            // gradient is set.
                            if ((AppearancePropFlags.BackColor & requestedProps) != 0)
                            {
                                if (isPressed)
                                    appearance.BackColor = Office2007ColorTable.Colors.EditorButtonPressedGradientDark;
                                else if (isActive)
                                    appearance.BackColor = Office2007ColorTable.Colors.EditorButtonActiveGradientDark;
                                else if (drawAsActive)
                                    appearance.BackColor = Office2007ColorTable.Colors.EditorButtonGradientDark;
                                else
                                    appearance.BackColor = Office2007ColorTable.Colors.EditorBackColor;

                                requestedProps &= ~AppearancePropFlags.BackColor;
                            }
                            // There is no idle second color. When none of the three states
                            // applies, the color stays empty and BackColor2 is left requested for
                            // the caller.
                            if ((AppearancePropFlags.BackColor2 & requestedProps) != 0)
                            {
                                Color color = Color.Empty;
                                if (isPressed)
                                    color = Office2007ColorTable.Colors.EditorButtonPressedGradientLight;
                                else if (isActive)
                                    color = Office2007ColorTable.Colors.EditorButtonActiveGradientLight;
                                else if (drawAsActive)
                                    color = Office2007ColorTable.Colors.EditorButtonGradientLight;

                                // Assigns and clears the flag only when a state color was chosen,
                                // so an empty color is never stored.
                                if (!color.IsEmpty)
                                {
                                    appearance.BackColor2 = color;
                                    requestedProps &= ~AppearancePropFlags.BackColor2;
                                }
                            }

                            // The glass gradient is set only for the pressed, active or
                            // drawn-active states. An idle button keeps the solid EditorBackColor
                            // fill.
                            if ((AppearancePropFlags.BackGradientStyle & requestedProps) != 0 &&
                                (isPressed || isActive || drawAsActive))
                            {
                                appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
                                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                            }

                            // Set up the disabled fore and back colors.
                            if ((AppearancePropFlags.BackColorDisabled & requestedProps) != 0)
                            {
                                // The disabled back color does not depend on any state. It is
                                // filled whenever the caller requests it.
                                appearance.BackColorDisabled = Office2007ColorTable.Colors.EditorBackColorDisabled;
                                requestedProps &= ~AppearancePropFlags.BackColorDisabled;
                            }
                            // The drop-down arrow color is used as the button's fore color in
                            // every state.
                            if ((AppearancePropFlags.ForeColor & requestedProps) != 0)
                            {
                                appearance.ForeColor = Office2007ColorTable.Colors.EditorDropDownButtonArrow;
                                requestedProps &= ~AppearancePropFlags.ForeColor;
                            }
                            if ((AppearancePropFlags.ForeColorDisabled & requestedProps) != 0)
                            {
                                // The disabled text color likewise ignores the state flags.
                                appearance.ForeColorDisabled = Office2007ColorTable.Colors.EditorForeColorDisabled;
                                requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
                            }

                            // Same priority order as the background. An idle button gets a
                            // transparent border, so it blends into the editor.
                            if ((AppearancePropFlags.BorderColor & requestedProps) != 0)
                            {
                                Color borderColor = Color.Empty;
                                if (isPressed)
                                    borderColor = Office2007ColorTable.Colors.EditorButtonPressedBorder;
                                else if (isActive)
                                    borderColor = Office2007ColorTable.Colors.EditorButtonActiveBorder;
                                else if (drawAsActive)
                                    borderColor = Office2007ColorTable.Colors.EditorBorder;
                                else
                                    borderColor = Color.Transparent;

                                appearance.BorderColor = borderColor;
                                requestedProps &= ~AppearancePropFlags.BorderColor;
                            }
                            // Unlike the outer border, the inner border has no drawn-active color.
                            // Only pressed and active buttons show one; all other states get a
                            // transparent inner border.
                            if ((AppearancePropFlags.BorderColor2 & requestedProps) != 0)
                            {
                                Color borderColor2 = Color.Empty;

                                if (isPressed)
                                    borderColor2 = Office2007ColorTable.Colors.EditorButtonPressedBorderInner;
                                else if (isActive)
                                    borderColor2 = Office2007ColorTable.Colors.EditorButtonActiveBorderInner;
                                else
                                    borderColor2 = Color.Transparent;

                                appearance.BorderColor2 = borderColor2;
                                requestedProps &= ~AppearancePropFlags.BorderColor2;
                            }

                            // Returns before the role, owner and base resolution, as the other
                            // palette cases do.
                            return;
                        }
                    // All Vista appearance work is delegated to the shared static resolver. The
                    // argument after IsMouseDown is true for any button type other than
                    // PushButton. State and hover flags are passed separately.
                    case EmbeddableElementDisplayStyle.WindowsVista:
                        {
                            ButtonUIElementBase.ResolveWindowsVistaButtonAppearance(ref appearance, ref requestedProps,
                                this.Enabled, this.IsMouseDown, this.ButtonType != UIElementButtonType.PushButton,
                                this.IsStateButtonDown, this.IsMouseOver);
                            return;
                        }
                    // Follows the Office2007 rules with the ScenicRibbon palette. The drawn-active
                    // state uses the hot-track-editor gradient, and there is no inner-border step,
                    // so BorderColor2 stays requested on return.
                    case EmbeddableElementDisplayStyle.ScenicRibbon:
                        {
                            // Calculate if the editor is active.
                            bool drawAsActive = UltraWinEditors.Utilities.DrawAsActive(editorElement);

                            // Edit mode counts only while the host control contains focus, exactly
                            // as in the Office2007 case.
                            bool isEditorInEditMode = editorElement.IsInEditMode;
                            if (isEditorInEditMode)
                            {
                                Control parentControl = editorElement.Owner.GetControl(editorElement.OwnerContext);
                                isEditorInEditMode = parentControl != null && parentControl.ContainsFocus;
                            }

                            // Hovering the button by itself makes the button active.
                            bool isMouseOver = this.IsMouseOver;
                            bool isActive = isEditorInEditMode || isMouseOver;

                            // Priority is pressed, then active, then drawn active, then the plain
                            // editor back color.
                            if ((AppearancePropFlags.BackColor & requestedProps) != 0)
                            {
                                if (isPressed)
                                    appearance.BackColor = ScenicRibbonColorTable.Colors.EditorButtonPressedGradientDark;
                                else if (isActive)
                                    appearance.BackColor = ScenicRibbonColorTable.Colors.EditorButtonActiveGradientDark;
                                else if (drawAsActive)
                                    appearance.BackColor = ScenicRibbonColorTable.Colors.EditorButtonHotTrackEditorGradientDark;
                                else
                                    appearance.BackColor = ScenicRibbonColorTable.Colors.EditorBackColor;

                                requestedProps &= ~AppearancePropFlags.BackColor;
                            }

                            // No idle second color. BackColor2 stays requested when none of the
                            // three states applies.
                            if ((AppearancePropFlags.BackColor2 & requestedProps) != 0)
                            {
                                Color color = Color.Empty;

                                if (isPressed)
                                    color = ScenicRibbonColorTable.Colors.EditorButtonPressedGradientLight;
                                else if (isActive)
                                    color = ScenicRibbonColorTable.Colors.EditorButtonActiveGradientLight;
                                else if (drawAsActive)
                                    color = ScenicRibbonColorTable.Colors.EditorButtonHotTrackEditorGradientLight;

                                // Stores the color and clears the flag only when a state color was
                                // picked.
                                if (!color.IsEmpty)
                                {
                                    appearance.BackColor2 = color;
                                    requestedProps &= ~AppearancePropFlags.BackColor2;
                                }
                            }

                            // The glass gradient applies only in the three non-idle states. An
                            // idle button keeps a solid fill.
                            if ((AppearancePropFlags.BackGradientStyle & requestedProps) != 0 &&
                                (isPressed || isActive || drawAsActive))
                            {
                                appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
                                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                            }

                            if ((AppearancePropFlags.BackColorDisabled & requestedProps) != 0)
                            {
                                // The disabled back color comes from the palette regardless of
                                // state.
                                appearance.BackColorDisabled = ScenicRibbonColorTable.Colors.EditorBackColorDisabled;
                                requestedProps &= ~AppearancePropFlags.BackColorDisabled;
                            }

                            if ((AppearancePropFlags.ForeColor & requestedProps) != 0)
                            {
                                // The arrow color from the palette serves as the fore color in
                                // every state.
                                appearance.ForeColor = ScenicRibbonColorTable.Colors.EditorDropDownButtonArrow;
                                requestedProps &= ~AppearancePropFlags.ForeColor;
                            }

                            if ((AppearancePropFlags.ForeColorDisabled & requestedProps) != 0)
                            {
                                // The disabled text color from the palette, independent of state.
                                appearance.ForeColorDisabled = ScenicRibbonColorTable.Colors.EditorForeColorDisabled;
                                requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
                            }

                            // An idle button gets a transparent outer border. The three other
                            // states take their border from the palette in priority order.
                            if ((AppearancePropFlags.BorderColor & requestedProps) != 0)
                            {
                                Color borderColor = Color.Empty;

                                if (isPressed)
                                    borderColor = ScenicRibbonColorTable.Colors.EditorButtonPressedBorder;
                                else if (isActive)
                                    borderColor = ScenicRibbonColorTable.Colors.EditorButtonActiveBorder;
                                else if (drawAsActive)
                                    borderColor = ScenicRibbonColorTable.Colors.EditorBorder;
                                else
                                    borderColor = Color.Transparent;

                                appearance.BorderColor = borderColor;
                                requestedProps &= ~AppearancePropFlags.BorderColor;
                            }

                            // Returns before the role, owner and base resolution, leaving
                            // BorderColor2 unresolved.
                            return;
                        }
                    // Support for the Office 2010 color provider
                    case EmbeddableElementDisplayStyle.Office2010:
                        {
                            // Office2010 matches the Office2007 rules with its own palette, using
                            // the hot-track-editor gradient for the drawn-active state.
                            bool drawAsActive = UltraWinEditors.Utilities.DrawAsActive(editorElement);

                            // Edit mode counts only while the host control contains focus.
                            bool isEditorInEditMode = editorElement.IsInEditMode;
                            if (isEditorInEditMode)
                            {
                                Control parentControl = editorElement.Owner.GetControl(editorElement.OwnerContext);
                                isEditorInEditMode = parentControl != null && parentControl.ContainsFocus;
                            }

                            // Hovering the button is enough to count as active.
                            bool isMouseOver = this.IsMouseOver;
                            bool isActive = isEditorInEditMode || isMouseOver;

                            // Priority is pressed, then active, then drawn active, then the plain
                            // editor back color.
                            if ((AppearancePropFlags.BackColor & requestedProps) != 0)
                            {
                                if (isPressed)
                                    appearance.BackColor = Office2010ColorTable.Colors.EditorButtonPressedGradientDark;
                                else if (isActive)
                                    appearance.BackColor = Office2010ColorTable.Colors.EditorButtonActiveGradientDark;
                                else if (drawAsActive)
                                    appearance.BackColor = Office2010ColorTable.Colors.EditorButtonHotTrackEditorGradientDark;
                                else
                                    appearance.BackColor = Office2010ColorTable.Colors.EditorBackColor;

                                requestedProps &= ~AppearancePropFlags.BackColor;
                            }

                            // An idle button gets no second color, so BackColor2 stays requested.
                            if ((AppearancePropFlags.BackColor2 & requestedProps) != 0)
                            {
                                Color color = Color.Empty;

                                if (isPressed)
                                    color = Office2010ColorTable.Colors.EditorButtonPressedGradientLight;
                                else if (isActive)
                                    color = Office2010ColorTable.Colors.EditorButtonActiveGradientLight;
                                else if (drawAsActive)
                                    color = Office2010ColorTable.Colors.EditorButtonHotTrackEditorGradientLight;

                                // Stores the color and clears the flag only when a state color was
                                // picked.
                                if (!color.IsEmpty)
                                {
                                    appearance.BackColor2 = color;
                                    requestedProps &= ~AppearancePropFlags.BackColor2;
                                }
                            }

                            if ((AppearancePropFlags.BackGradientStyle & requestedProps) != 0 &&
                                (isPressed || isActive || drawAsActive))
                            {
                                // Office2010 uses a plain vertical gradient instead of the glass
                                // gradient, and only in the three non-idle states.
                                appearance.BackGradientStyle = GradientStyle.Vertical;
                                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                            }

                            if ((AppearancePropFlags.BackColorDisabled & requestedProps) != 0)
                            {
                                // The disabled back color comes from the palette regardless of
                                // state.
                                appearance.BackColorDisabled = Office2010ColorTable.Colors.EditorBackColorDisabled;
                                requestedProps &= ~AppearancePropFlags.BackColorDisabled;
                            }

                            if ((AppearancePropFlags.ForeColor & requestedProps) != 0)
                            {
                                // The arrow color from the palette is the fore color in every
                                // state.
                                appearance.ForeColor = Office2010ColorTable.Colors.EditorDropDownButtonArrow;
                                requestedProps &= ~AppearancePropFlags.ForeColor;
                            }

                            if ((AppearancePropFlags.ForeColorDisabled & requestedProps) != 0)
                            {
                                // The disabled text color from the palette, independent of state.
                                appearance.ForeColorDisabled = Office2010ColorTable.Colors.EditorForeColorDisabled;
                                requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
                            }

                            // An idle button gets a transparent outer border.
                            if ((AppearancePropFlags.BorderColor & requestedProps) != 0)
                            {
                                Color borderColor = Color.Empty;

                                if (isPressed)
                                    borderColor = Office2010ColorTable.Colors.EditorButtonPressedBorder;
                                else if (isActive)
                                    borderColor = Office2010ColorTable.Colors.EditorButtonActiveBorder;
                                else if (drawAsActive)
                                    borderColor = Office2010ColorTable.Colors.EditorBorder;
                                else
                                    borderColor = Color.Transparent;

                                appearance.BorderColor = borderColor;
                                requestedProps &= ~AppearancePropFlags.BorderColor;
                            }

                            // The inner border is drawn only for pressed or active buttons. A
                            // drawn-active or idle button gets a transparent one.
                            if ((AppearancePropFlags.BorderColor2 & requestedProps) != 0)
                            {
                                Color borderColor2 = Color.Empty;

                                if (isPressed)
                                    borderColor2 = Office2010ColorTable.Colors.EditorButtonPressedBorderInner;
                                else if (isActive)
                                    borderColor2 = Office2010ColorTable.Colors.EditorButtonActiveBorderInner;
                                else
                                    borderColor2 = Color.Transparent;

                                appearance.BorderColor2 = borderColor2;
                                requestedProps &= ~AppearancePropFlags.BorderColor2;
                            }

                            // Returns before the role, owner and base resolution.
                            return;
                        }
                    // Support for the Office 2013 color provider
                    case EmbeddableElementDisplayStyle.Office2013:
                        {
                            // Office2013 follows the Office2010 rules with its own palette. Like
                            // ScenicRibbon, it has no inner-border step, so BorderColor2 stays
                            // requested.
                            bool drawAsActive = UltraWinEditors.Utilities.DrawAsActive(editorElement);

                            // Edit mode counts only while the host control contains focus.
                            bool isEditorInEditMode = editorElement.IsInEditMode;
                            if (isEditorInEditMode)
                            {
                                Control parentControl = editorElement.Owner.GetControl(editorElement.OwnerContext);
                                isEditorInEditMode = parentControl != null && parentControl.ContainsFocus;
                            }

                            // Hovering the button alone makes the button active.
                            bool isMouseOver = this.IsMouseOver;
                            bool isActive = isEditorInEditMode || isMouseOver;

                            // Priority is pressed, then active, then drawn active, then the plain
                            // editor back color.
                            if ((AppearancePropFlags.BackColor & requestedProps) != 0)
                            {
                                if (isPressed)
                                    appearance.BackColor = Office2013ColorTable.Colors.EditorButtonPressedGradientDark;
                                else if (isActive)
                                    appearance.BackColor = Office2013ColorTable.Colors.EditorButtonActiveGradientDark;
                                else if (drawAsActive)
                                    appearance.BackColor = Office2013ColorTable.Colors.EditorButtonHotTrackEditorGradientDark;
                                else
                                    appearance.BackColor = Office2013ColorTable.Colors.EditorBackColor;

                                requestedProps &= ~AppearancePropFlags.BackColor;
                            }

                            // An idle button gets no second color, so BackColor2 stays requested.
                            if ((AppearancePropFlags.BackColor2 & requestedProps) != 0)
                            {
                                Color color = Color.Empty;

                                if (isPressed)
                                    color = Office2013ColorTable.Colors.EditorButtonPressedGradientLight;
                                else if (isActive)
                                    color = Office2013ColorTable.Colors.EditorButtonActiveGradientLight;
                                else if (drawAsActive)
                                    color = Office2013ColorTable.Colors.EditorButtonHotTrackEditorGradientLight;

                                // Stores the color and clears the flag only when a state color was
                                // picked.
                                if (!color.IsEmpty)
                                {
                                    appearance.BackColor2 = color;
                                    requestedProps &= ~AppearancePropFlags.BackColor2;
                                }
                            }

                            if ((AppearancePropFlags.BackGradientStyle & requestedProps) != 0 &&
                                (isPressed || isActive || drawAsActive))
                            {
                                // A vertical gradient is set only in the three non-idle states, as
                                // in Office2010.
                                appearance.BackGradientStyle = GradientStyle.Vertical;
                                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                            }

                            if ((AppearancePropFlags.BackColorDisabled & requestedProps) != 0)
                            {
                                // The disabled back color comes from the palette regardless of
                                // state.
                                appearance.BackColorDisabled = Office2013ColorTable.Colors.EditorBackColorDisabled;
                                requestedProps &= ~AppearancePropFlags.BackColorDisabled;
                            }

                            if ((AppearancePropFlags.ForeColor & requestedProps) != 0)
                            {
                                // The arrow color from the palette is the fore color in every
                                // state.
                                appearance.ForeColor = Office2013ColorTable.Colors.EditorDropDownButtonArrow;
                                requestedProps &= ~AppearancePropFlags.ForeColor;
                            }

                            if ((AppearancePropFlags.ForeColorDisabled & requestedProps) != 0)
                            {
                                // The disabled text color from the palette, independent of state.
                                appearance.ForeColorDisabled = Office2013ColorTable.Colors.EditorForeColorDisabled;
                                requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
                            }

                            // An idle button gets a transparent outer border.
                            if ((AppearancePropFlags.BorderColor & requestedProps) != 0)
                            {
                                Color borderColor = Color.Empty;

                                if (isPressed)
                                    borderColor = Office2013ColorTable.Colors.EditorButtonPressedBorder;
                                else if (isActive)
                                    borderColor = Office2013ColorTable.Colors.EditorButtonActiveBorder;
                                else if (drawAsActive)
                                    borderColor = Office2013ColorTable.Colors.EditorBorder;
                                else
                                    borderColor = Color.Transparent;

                                appearance.BorderColor = borderColor;
                                requestedProps &= ~AppearancePropFlags.BorderColor;
                            }

                            // Returns before the role, owner and base resolution.
                            return;
                        }
                }

                // Reached only for Standard and for any unlisted display style. The resolution
                // order for the owner and context decides whether app-style settings come before
                // or after the owner's own appearance, and whether that appearance is used at all.
                AppStyling.ResolutionOrderInfo roInfo =
                    AppStyling.StyleUtilities.GetResolutionOrder(editorElement.Owner,
                        editorElement.OwnerContext);

                // Read through the UIRole property, which creates and caches the role on first
                // access.
                AppStyling.UIRole role = this.UIRole;

                // A null role skips the state-specific pass. The Normal passes below still receive
                // the role and the resolution order.
                if (role != null)
                {
                    // The Pressed and HotTracked role states are resolved before the Normal
                    // passes. Each pass clears the flags it fills, so state-specific values win
                    // over normal ones.
                    if (roInfo.UseStyleBefore || roInfo.UseStyleAfter)
                    {
                        // When the button is both pressed and hovered, Pressed runs first. The
                        // properties it fills are no longer requested when HotTracked runs.
                        if (isPressed == true)
                            role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Pressed);

                        // Hover styling fills only what the pressed state, if applied, left
                        // requested.
                        if (this.IsMouseOver == true)
                            role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.HotTracked);
                    }
                }

                // The true argument selects the pass that runs before the owner's appearance, so
                // app-style Normal settings resolved here take precedence over the owner.
                AppStyling.StyleUtilities.ResolveAppearance(true, roInfo, role, ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

                // The owner's Button-area appearance is consulted only when the resolution order
                // allows control settings. It receives the editor element's hot-tracking state so
                // it can return hover-specific values.
                if (roInfo.UseControlInfo == true)
                {
                    // get the element's appearance
                    //
                    editorElement.Owner.ResolveAppearance(editorElement.OwnerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.Button, editorElement.IsHotTracking);
                }

                // The after pass (false) fills anything that both the before pass and the owner
                // left requested.
                AppStyling.StyleUtilities.ResolveAppearance(false, roInfo, role, ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

                // The base class runs last and supplies defaults for whatever is still requested.
                base.InitAppearance(ref appearance, ref requestedProps);
            }
            finally
            {
                // These default values are resolved last so they are not overwritten by anything.

                // Set the image alignment to be in the center since it will
                // be aligned with the text 
                //
                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign) &&
                     (requestedProps & AppearancePropFlags.ImageHAlign) != 0)
                {
                    // Centers the image horizontally unless an earlier step already chose an
                    // alignment.
                    appearance.ImageHAlign = HAlign.Center;
                    requestedProps &= ~AppearancePropFlags.ImageHAlign;
                }

                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign) &&
                     (requestedProps & AppearancePropFlags.ImageVAlign) != 0)
                {
                    // Centers the image vertically under the same condition.
                    appearance.ImageVAlign = VAlign.Middle;
                    requestedProps &= ~AppearancePropFlags.ImageVAlign;
                }

                if (!appearance.HasPropertyBeenSet(AppearancePropFlags.Cursor) &&
                    (requestedProps & AppearancePropFlags.Cursor) != 0)
                {
                    // A hand cursor marks the button as clickable unless some earlier resolution
                    // set a cursor.
                    appearance.Cursor = Cursors.Hand;
                    requestedProps &= ~AppearancePropFlags.Cursor;
                }
            }
        }

        #endregion //InitAppearance

        #region OnMouseDown

        /// <summary>
        /// Called when the mouse goes down.
        /// </summary>
        /// <param name="e"><see cref="System.Windows.Forms.MouseEventArgs"/></param>
        /// <param name="adjustableArea">true if the the mouse went down over the adjustable area</param>
        /// <param name="captureMouseForElement">Default is null. If set to an element then that element and its child elements receive mouse move and up notifications.</param>
        /// <returns>Returns true if the mouse down event was handled in which case no other elements receive drag strip notifications. Default implementation returns false.</returns>
        protected internal override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
        {
            // The editor element, the ink provider and the element's editor are all needed to open
            // the panel. If any of them is null, the click is treated as an ordinary button press.
            EmbeddableUIElementBase embUIElement = this.GetEditorElement();
            IInkProvider provider = this.InkProvider;
            EmbeddableEditorBase editorBase = embUIElement != null ? embUIElement.Editor : null;

            if (null == embUIElement || null == provider || null == editorBase)
                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

            // let the embedded element know that a mouse event occurred
            //
            bool handled = false;
            // The editor element hears about the mouse down before any enabled or read-only check.
            // Its result is what this method returns when it does not open the panel.
            handled = embUIElement.RaiseMouseDownEvent(this, e, true);

            // make sure the parent control is enabled	and not Readonly
            //
            if (!embUIElement.Owner.IsEnabled(embUIElement.OwnerContext) ||
                embUIElement.Owner.IsReadOnly(embUIElement.OwnerContext))
                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

            // Only a left click on a clickable button can open the panel. Any other button, or a
            // button that cannot be clicked, gets the base behavior.
            if (e.Button == MouseButtons.Left && this.CanClickButton)
            {
                // only respond if the input panel is not already up
                if ( false == provider.IsUltraPenInputPanelPoppedUp)
                {
                    // be sure that we are in edit mode if the editor supports it
                    //
                    bool isElementInEditMode = editorBase.IsInEditMode && embUIElement == editorBase.ElementBeingEdited;
                    // Edit mode is entered only when this element is not already the one being
                    // edited and the owner allows entering edit mode on a click. For example, an
                    // editor in edit mode for another element fails the first test, so edit mode
                    // is entered for this element.
                    if (false == isElementInEditMode && embUIElement.Owner.EnterEditModeOnClick(embUIElement.OwnerContext))
                    {
                        // If entering edit mode fails, the check below returns the earlier handled
                        // result without opening the panel.
                        editorBase.EnterEditMode(embUIElement);

                        // return if we could not get into edit mode
                        //
                        if (false == editorBase.IsInEditMode)
                            return handled;
                    }
					
                    // Once the editor is in edit mode, the panel opens and the method returns
                    // true. No other element then receives drag strip notifications for this
                    // press.
                    if (editorBase.IsInEditMode)
                    {
                        // This element is passed to the provider as the button that requested the
                        // panel.
                        provider.PopupUltraPenInputPanel(this);
                        return true;
                    }
                    else
                        return handled;
                }
                else
                    return handled;
            }
			
            // Reached for non-left buttons or when the button cannot be clicked.
            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }

        #endregion // OnMouseDown

        #region OnMouseUp

        /// <summary>
        /// Called when the mouse is released.
        /// </summary>
        /// <param name="e"><see cref="System.Windows.Forms.MouseEventArgs"/></param>
        /// <returns>Returns true if the event was handled in which case no further drag strip notifications are sent. Default is false.</returns>
        protected internal override bool OnMouseUp( System.Windows.Forms.MouseEventArgs e )
        {
            // if the user releases the left button let the embedded element know
            //
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // The editor element is looked up only for releases that include the left button.
                // Other releases go straight to the base implementation.
                EmbeddableUIElementBase embUIElement = this.GetEditorElement();

                if (embUIElement != null)
                {
                    // The editor element is told about the release, and the method then returns
                    // false without calling the base implementation.
                    embUIElement.RaiseMouseUpEvent(this, e, true);

                    return false;
                }
            }

            // Base handling applies when no editor element exists or the left button was not
            // involved.
            return base.OnMouseUp(e);
        }

        #endregion // OnMouseUp

        #region OnDoubleClick

        /// <summary>
        /// Called when double click has been recognized on this element.
        /// </summary>
        /// <param name="adjustableArea">A boolean flag indicating if the user double clicked in the adjustable area of this button.</param> 
        protected internal override void OnDoubleClick(bool adjustableArea)
        {
            // Just raise the event, which does nothing if the element
            // is not inside an EmbeddableUIElementBase.
            EmbeddableUIElementBase embUIElement = this.GetEditorElement();

            // Without an editor element, the double click reaches only the base implementation.
            if (embUIElement != null)
            {
                // The editor element raises its double-click event before the base handler runs.
                embUIElement.RaiseDoubleClickEvent(this, true);
            }

            // Base double-click handling runs whether or not an editor element was found.
            base.OnDoubleClick(adjustableArea);
        }

        #endregion // OnDoubleClick

        #region ButtonStyle

        /// <summary>
        /// Returns the default for the button style.
        /// </summary>
        /// <remarks>
        /// <para class="body">The Standard display style uses the style provided by the owner, the WindowsVista display style uses <b>WindowsVistaButton</b> and all other display styles use <b>Flat</b>.</para>
        /// </remarks>
        /// <seealso cref="UIElementButtonStyle"/>
        public override UIElementButtonStyle ButtonStyle
        {
            // The button style follows the editor element's display style. Without an editor
            // element, the base style is used.
            get
            {
                EmbeddableUIElementBase embUIElement = this.GetEditorElement();

                if (embUIElement != null)
                {
                    // The display style is resolved by the owner for this element's context.
                    EmbeddableElementDisplayStyle displayStyle = embUIElement.Owner.GetDisplayStyle(embUIElement.OwnerContext);

                    switch (displayStyle)
                    {
                        // Standard lets the owner decide the button style.
                        case EmbeddableElementDisplayStyle.Standard:
                            {
                                // Get the buttons style via the context. If that returns false, use
                                // the base style.
                                //
                                UIElementButtonStyle style = UIElementButtonStyle.Button3D;

                                // Button3D is only a placeholder for the out parameter. The
                                // owner's bool result decides whether its style or the base style
                                // is returned.
                                return embUIElement.Owner.GetButtonStyle(embUIElement.OwnerContext, out style)
                                    ? style
                                    : base.ButtonStyle;
                            }
                        case EmbeddableElementDisplayStyle.WindowsVista:
                            // Vista always draws as a Vista button.
                            return UIElementButtonStyle.WindowsVistaButton;
                        default:
                            {
                                // Every other display style, including the palette styles handled
                                // in InitAppearance, draws as a flat button.
                                return UIElementButtonStyle.Flat;
                            }
                    }
                }

                // No editor element means no owner to consult, so the base style applies.
                return base.ButtonStyle;
            }
        }
        #endregion // ButtonStyle

        #region DrawBorders

        /// <summary>
        /// Draws the borders for the element.
        /// </summary>
        /// <param name="drawParams">The draw parameters.</param>
        /// <remarks>
        /// <p class="body">When this method is called, it is assumed that the border drawing region has already been set.</p>
        /// </remarks>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            // Fixed at false and passed to the shared border routine together with the editor
            // element found for this button. That element may be null.
            bool hasBorders = false;
            UltraWinEditors.Utilities.DrawButtonBorders(ref drawParams, this.GetEditorElement(), hasBorders);
        }

        #endregion // DrawBorders

        #region UIRole

        /// <summary>
        /// Returns the role associated with the element.
        /// </summary>
        /// <value>A <see cref="AppStyling.UIRole"/> derived instance or null.</value>
        /// <seealso cref="AppStyling.UIRole"/>
        public override AppStyling.UIRole UIRole
        {
            // The role is created once per element and reused on every later read.
            get
            {
                // An empty cache means this is the first access.
                if (this.roleCache.IsEmpty)
                    this.roleCache = new AppStyling.UIRoleCache(this, "InkEditorPopupButton");

                return this.roleCache.Role;
            }
        }
        #endregion // UIRole

        #region IsButtonStyleMouseActive

        // The OnMouseEnter methods of the base class will not be ran if this property returns false, so we should derive from it.

        /// <summary>
        /// Gets a value indicating whether the button can draw a mouse-aware state, like HotTracked, MouseDown, Selected and MouseOver.
        /// </summary>
        /// <remarks>
        /// <p class="body">When this property returns true, it indicates that the button will use UIElement states to draw a mouse-aware UI. If this property returns false, then the button cannot draw a mouse-aware UI and the implementation should not be relying on any element states from returning true.</p>
        /// </remarks>
        /// <seealso cref="UIElement.State"/>
        protected override bool IsButtonStyleMouseActive
        {
            // Mouse-aware states drive the colors of the palette styles in InitAppearance. Those
            // styles need this property to return true so the base class tracks hover and press.
            get
            {
                EmbeddableUIElementBase embUIElement = this.GetEditorElement();
                if ( embUIElement != null )
                {
                    // The display style is resolved from the owner for the editor element's
                    // context.
                    EmbeddableElementDisplayStyle displayStyle = embUIElement.Owner.GetDisplayStyle( embUIElement.OwnerContext );

                    switch ( displayStyle )
                    {
                        case EmbeddableElementDisplayStyle.Office2007:
                        case EmbeddableElementDisplayStyle.WindowsVista:
                        case EmbeddableElementDisplayStyle.ScenicRibbon:
                        case EmbeddableElementDisplayStyle.Office2010:
                        case EmbeddableElementDisplayStyle.Office2013:
                            // Only these five display styles force mouse-aware drawing. Standard,
                            // Office2000, Office2003 and VisualStudio2005 defer to the base value.
                            return true;
                    }
                }

                // Also the result when there is no editor element.
                return base.IsButtonStyleMouseActive;
            }
        }
        #endregion // IsButtonStyleMouseActive

        #endregion // Overrides

        #region Public Methods

        #region Initialize

        // We need to be able to change the image without creating a new instance of the button.
        /// <summary>
        /// Initializes this element with the given settings.
        /// </summary>
        /// <param name="image">The image for the button.</param>
        public void Initialize( Image image )
        {
            // Replaces the image on the existing instance, so the caller does not need to build a
            // new element to change it.
            this.Image = image;
        }
        #endregion // Initialize

        #endregion // Public Methods

        #region Private Methods

        #region GetEditorElement

        /// <summary>
        /// Starts from the closest EmbeddableUIElementBase ancestor. If that element's type differs
        /// from the type its editor reports through GetEmbeddableElementType, the search continues
        /// upward from it for an ancestor of the reported type. When no such ancestor exists, the
        /// closest one is still returned. The result is null only when there is no embeddable
        /// ancestor at all.
        /// </summary>
        private EmbeddableUIElementBase GetEditorElement()
        {
            EmbeddableUIElementBase embUIElement = this.GetAncestor(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;

            if (embUIElement != null)
            {
                Type embUIElementType = embUIElement.Editor.GetEmbeddableElementType();

                if (embUIElementType != embUIElement.GetType())
                {
                    // we found the closest ancestor but it wasn't the correct type, find the correct ancestor
                    EmbeddableUIElementBase matchingElement = embUIElement.GetAncestor(embUIElementType) as EmbeddableUIElementBase;

                    if (matchingElement != null)
                        embUIElement = matchingElement;
                }
            }

            return embUIElement;
        }
        #endregion //GetEditorElement

        #endregion // Private Methods
    }
}
