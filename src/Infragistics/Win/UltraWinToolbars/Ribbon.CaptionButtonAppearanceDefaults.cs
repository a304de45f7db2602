/*
 * Fills in default appearance values for ribbon caption buttons, one resolution phase per call.
 * The method first records in SuppressGlowDictionary, keyed by MenuId, whether the hot-tracked or
 * pressed appearance already carries background settings. It then applies defaults for the button
 * style, using at most one of three mutually exclusive style branches. Next come extra defaults
 * for the RibbonDisplayOptions button and, when OS themes are not in use, defaults taken from the
 * MS color table or from fixed ribbon colors. Almost every block fills a property only while its
 * request bit is set and the appearance has no value for it yet, then clears that bit, so within
 * one call an earlier block wins over a later one.
 */
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.Notifications;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UltraWinToolbars;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
    public partial class Ribbon : SubObjectBase, ISerializable, IDeserializationCallback, IKeyTipContainer, INotificationBadgeSettingsOwner, IProvideUIAutomation
    {
        /// <summary>
        /// Reads phaseInfo and updates appearance and requestedProps through their references.
        /// Phase, MenuId, ButtonStyle and the DrawAsActive and DrawAsPressed flags together choose
        /// which defaults apply. Callers see requestedProps shrink as defaults are assigned. A
        /// property whose bit is cleared here should be treated as resolved, even if this method
        /// chose to assign it nothing.
        /// </summary>
        private void ResolveCaptionButtonAppearancePhaseDefaults(ref ResolveCaptionButtonAppearancePhaseInfo phaseInfo, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Only the non-themed block near the end reads this value. There it picks the OfficeXP
            // fallbacks and drops the highlight fore colors for WindowsVista.
            ToolbarStyle styleResolved = this.ToolbarsManager.StyleResolved;
            CaptionButtonAppearanceResolutionPhase phase = phaseInfo.Phase;
            // This bookkeeping runs for every button style, before any style branch can return
            // early. The Tool, ToolOwner and Final phases leave the dictionary entry as it was.
            switch (phase)
            {
                case CaptionButtonAppearanceResolutionPhase.Initial:
                    // Each Initial pass resets the flag for this button, so a value recorded
                    // during an earlier resolution does not carry over.
                    this.SuppressGlowDictionary[phaseInfo.MenuId] = false;
                    break;
                case CaptionButtonAppearanceResolutionPhase.HotTrack:
                    // Records only when the button is hovered but not pressed. A button that is
                    // both active and pressed is recorded in the Pressed phase instead.
                    if (!phaseInfo.DrawAsPressed && phaseInfo.DrawAsActive)
                    {
                        // True when any of BackColor, ImageBackground or BackColor2 has already
                        // been set at this point. That means a hot-track background was supplied
                        // before these defaults run. Example: a hot-track appearance with only
                        // BackColor set stores true for this MenuId.
                        this.SuppressGlowDictionary[phaseInfo.MenuId] = appearance.HavePropertiesBeenSet(AppearancePropFlags.BackColor | AppearancePropFlags.ImageBackground | AppearancePropFlags.BackColor2);
                        break;
                    }
                    break;
                case CaptionButtonAppearanceResolutionPhase.Pressed:
                    // This is the same test as the HotTrack case, applied to the pressed state.
                    // When the button is active and pressed, this later phase overwrites the value
                    // stored during HotTrack only if the HotTrack branch ran.
                    if (phaseInfo.DrawAsPressed)
                    {
                        this.SuppressGlowDictionary[phaseInfo.MenuId] = appearance.HavePropertiesBeenSet(AppearancePropFlags.BackColor | AppearancePropFlags.ImageBackground | AppearancePropFlags.BackColor2);
                        break;
                    }
                    break;
            }
            // Each style branch below handles only the phases it lists. Any other phase falls
            // through to the shared blocks after the branches.
            if (phaseInfo.ButtonStyle == UIElementButtonStyle.Office2010Button)
            {
                phase = phaseInfo.Phase;
                switch (phase)
                {
                    case CaptionButtonAppearanceResolutionPhase.HotTrack:
                        // The request bit is tested with a literal mask, and the named BackColor
                        // flag is cleared. The Close button takes fixed ARGB literals, while every
                        // other MenuId takes the color-table entry.
                        if (((long)requestedProps & 1L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = phaseInfo.MenuId != SystemButtonId.Close ? Office2010ColorTable.Colors.RibbonCaptionButtonHotTrackedGradientLight : Color.FromArgb(byte.MaxValue, 132, 130);
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }
                        // The same pattern applies: assign only if the bit is still requested and
                        // the appearance has no BackColor2 yet, then drop the request. As in the
                        // BackColor block, only the Close button uses a literal color here.
                        if (((long)requestedProps & 67108864L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                        {
                            appearance.BackColor2 = phaseInfo.MenuId != SystemButtonId.Close ? Office2010ColorTable.Colors.RibbonCaptionButtonHotTrackedGradientDark : Color.FromArgb(227, 97, 98);
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }
                        // Hot track in this style uses a Vertical gradient between BackColor and
                        // BackColor2. Pressed uses Circular instead.
                        if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                        {
                            appearance.BackGradientStyle = GradientStyle.Vertical;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }
                        // The border is the last default for this phase. BorderColor2 and
                        // BorderColor3DBase stay requested and are left for later blocks to fill.
                        if (((long)requestedProps & 4L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            appearance.BorderColor = phaseInfo.MenuId != SystemButtonId.Close ? Office2010ColorTable.Colors.RibbonCaptionButtonHotTrackedBorderColor : Color.FromArgb(155, 61, 61);
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                            break;
                        }
                        break;
                    case CaptionButtonAppearanceResolutionPhase.Pressed:
                        // This mirrors the HotTrack case with the pressed color-table entries. The
                        // Close button again gets literal colors instead.
                        if (((long)requestedProps & 1L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = phaseInfo.MenuId != SystemButtonId.Close ? Office2010ColorTable.Colors.RibbonCaptionButtonPressedGradientLight : Color.FromArgb(242, 119, 118);
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }
                        if (((long)requestedProps & 67108864L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                        {
                            appearance.BackColor2 = phaseInfo.MenuId != SystemButtonId.Close ? Office2010ColorTable.Colors.RibbonCaptionButtonPressedGradientDark : Color.FromArgb(218, 97, 99);
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }
                        if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                        {
                            // The pressed state switches the gradient to Circular. That shape,
                            // together with the pressed colors, separates it visually from hot
                            // track.
                            appearance.BackGradientStyle = GradientStyle.Circular;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }
                        if (((long)requestedProps & 4L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            // Close uses the same literal border color as in HotTrack. Only its
                            // background colors differ between the two states.
                            appearance.BorderColor = phaseInfo.MenuId != SystemButtonId.Close ? Office2010ColorTable.Colors.RibbonCaptionButtonPressedBorderColor : Color.FromArgb(155, 61, 61);
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                            break;
                        }
                        break;
                    case CaptionButtonAppearanceResolutionPhase.Final:
                        // In the Final phase, everything still requested is made transparent or
                        // set to no gradient. A button left without hot-track or pressed values
                        // therefore draws no background or border.
                        if (((long)requestedProps & 1L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }
                        if (((long)requestedProps & 67108864L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                        {
                            appearance.BackColor2 = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }
                        if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                        {
                            appearance.BackGradientStyle = GradientStyle.None;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }
                        if (((long)requestedProps & 4L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            appearance.BorderColor = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                        if (((long)requestedProps & 68719476736L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                        {
                            appearance.BorderColor2 = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BorderColor2;
                        }
                        // Only the RibbonDisplayOptions button gets a fore color here. For other
                        // buttons the ForeColor bit stays requested, so the non-themed Final block
                        // can still assign DefaultForeColor.
                        if (phaseInfo.MenuId == SystemButtonId.RibbonDisplayOptions && ((long)requestedProps & 2L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                        {
                            appearance.ForeColor = Office2010ColorTable.Colors.RibbonCaptionAreaActiveForeColor;
                            requestedProps &= ~AppearancePropFlags.ForeColor;
                        }
                        // ThemedElementAlpha is assigned without a HasPropertyBeenSet check, so it
                        // replaces any earlier value. The XOR toggles the named flag, which clears
                        // it only while that bit is set.
                        if (((long)requestedProps & 2147483648L) > 0L)
                        {
                            appearance.ThemedElementAlpha = Alpha.Transparent;
                            requestedProps ^= AppearancePropFlags.ThemedElementAlpha;
                            break;
                        }
                        break;
                }
            }
            else if (phaseInfo.ButtonStyle == UIElementButtonStyle.Office2013Button)
            {
                // The 2013 style also handles Initial, unlike the 2010 and 2007 branches. Its hot
                // and pressed defaults cover only BackColor and ForeColor.
                phase = phaseInfo.Phase;
                switch (phase)
                {
                    case CaptionButtonAppearanceResolutionPhase.Initial:
                        // The inactive fore color applies only when the caption is not drawn
                        // active. When the caption is active, the ForeColor bit stays requested
                        // until the Final case below assigns the active color.
                        if (((long)requestedProps & 2L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) && !this.DrawCaptionAsActive)
                        {
                            appearance.ForeColor = Office2013ColorTable.Colors.RibbonCaptionAreaInactiveForeColor;
                            requestedProps &= ~AppearancePropFlags.ForeColor;
                            break;
                        }
                        break;
                    case CaptionButtonAppearanceResolutionPhase.HotTrack:
                        // Only BackColor and ForeColor are filled for hot track here. Gradient and
                        // border bits remain requested, and the non-themed block further down may
                        // fill them.
                        if (((long)requestedProps & 1L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = Office2013ColorTable.Colors.RibbonCaptionButtonHotTrackedGradientLight;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }
                        if (((long)requestedProps & 2L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                        {
                            // Hot-tracked and pressed buttons both use SelectedTabForeColor, so
                            // the glyph color matches between the two states.
                            appearance.ForeColor = Office2013ColorTable.Colors.SelectedTabForeColor;
                            requestedProps &= ~AppearancePropFlags.ForeColor;
                            break;
                        }
                        break;
                    case CaptionButtonAppearanceResolutionPhase.Pressed:
                        if (((long)requestedProps & 1L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            // Pressed reuses the same two-property pattern as HotTrack, with the
                            // pressed background entry.
                            appearance.BackColor = Office2013ColorTable.Colors.RibbonCaptionButtonPressedGradientLight;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }
                        if (((long)requestedProps & 2L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                        {
                            appearance.ForeColor = Office2013ColorTable.Colors.SelectedTabForeColor;
                            requestedProps &= ~AppearancePropFlags.ForeColor;
                            break;
                        }
                        break;
                    case CaptionButtonAppearanceResolutionPhase.Final:
                        // The 2013 Final adds BorderColor3DBase and, unlike the 2010 branch, gives
                        // every button a fore color. The only exception is ForeColor already set,
                        // for example by the inactive case in Initial.
                        if (((long)requestedProps & 1L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }
                        if (((long)requestedProps & 67108864L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                        {
                            appearance.BackColor2 = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }
                        if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                        {
                            appearance.BackGradientStyle = GradientStyle.None;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }
                        if (((long)requestedProps & 4L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            appearance.BorderColor = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                        if (((long)requestedProps & 68719476736L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                        {
                            appearance.BorderColor2 = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BorderColor2;
                        }
                        if (((long)requestedProps & 1073741824L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase))
                        {
                            appearance.BorderColor3DBase = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
                        }
                        if (((long)requestedProps & 2L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                        {
                            // This runs only if ForeColor is still requested and unset. An
                            // inactive caption's color assigned during Initial stays in place.
                            appearance.ForeColor = Office2013ColorTable.Colors.RibbonCaptionAreaActiveForeColor;
                            requestedProps &= ~AppearancePropFlags.ForeColor;
                        }
                        if (((long)requestedProps & 2147483648L) > 0L)
                        {
                            appearance.ThemedElementAlpha = Alpha.Transparent;
                            requestedProps ^= AppearancePropFlags.ThemedElementAlpha;
                            break;
                        }
                        break;
                }
            }
            else if (phaseInfo.ButtonStyle == UIElementButtonStyle.Office2007RibbonButton)
            {
                // The 2007 ribbon style fills the full set of hot and pressed properties,
                // including both extra border colors. The shared RibbonDisplayOptions and
                // non-themed blocks therefore find most bits already cleared.
                phase = phaseInfo.Phase;
                switch (phase)
                {
                    case CaptionButtonAppearanceResolutionPhase.HotTrack:
                        if (((long)requestedProps & 1L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            // This branch puts the Dark entry in BackColor and the Light entry in
                            // BackColor2, the reverse of the 2010 branch. It draws them with
                            // GlassTop50Bright rather than a plain vertical gradient.
                            appearance.BackColor = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedGradientDark;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }
                        if (((long)requestedProps & 67108864L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                        {
                            appearance.BackColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedGradientLight;
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }
                        if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                        {
                            appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }
                        if (((long)requestedProps & 4L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            appearance.BorderColor = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                        if (((long)requestedProps & 68719476736L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                        {
                            appearance.BorderColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedBorderColor2;
                            requestedProps &= ~AppearancePropFlags.BorderColor2;
                        }
                        if (((long)requestedProps & 1073741824L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase))
                        {
                            // The inner border color goes into BorderColor3DBase. Hot track and
                            // pressed each use their own inner-border entry.
                            appearance.BorderColor3DBase = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedBorderInner;
                            requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
                            break;
                        }
                        break;
                    case CaptionButtonAppearanceResolutionPhase.Pressed:
                        if (((long)requestedProps & 1L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            // The pressed state repeats the hot-track sequence with the pressed
                            // table entries. The gradient style stays GlassTop50Bright.
                            appearance.BackColor = Office2007ColorTable.Colors.RibbonCaptionButtonPressedGradientDark;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }
                        if (((long)requestedProps & 67108864L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                        {
                            appearance.BackColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonPressedGradientLight;
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }
                        if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                        {
                            appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }
                        if (((long)requestedProps & 4L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            appearance.BorderColor = Office2007ColorTable.Colors.RibbonCaptionButtonPressedBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                        if (((long)requestedProps & 68719476736L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                        {
                            appearance.BorderColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonPressedBorderColor2;
                            requestedProps &= ~AppearancePropFlags.BorderColor2;
                        }
                        if (((long)requestedProps & 1073741824L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase))
                        {
                            appearance.BorderColor3DBase = Office2007ColorTable.Colors.RibbonCaptionButtonPressedBorderInner;
                            requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
                            break;
                        }
                        break;
                    case CaptionButtonAppearanceResolutionPhase.Final:
                        // The Final phase clears the background, gradient and all three border
                        // colors to transparent or none for any property still requested and
                        // unset.
                        if (((long)requestedProps & 1L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }
                        if (((long)requestedProps & 67108864L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                        {
                            appearance.BackColor2 = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }
                        if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                        {
                            appearance.BackGradientStyle = GradientStyle.None;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }
                        if (((long)requestedProps & 4L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            appearance.BorderColor = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                        if (((long)requestedProps & 68719476736L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                        {
                            appearance.BorderColor2 = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BorderColor2;
                        }
                        if (((long)requestedProps & 1073741824L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase))
                        {
                            appearance.BorderColor3DBase = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
                        }
                        // As in the 2010 branch, only RibbonDisplayOptions gets a fore color from
                        // the color table here. Other buttons keep the ForeColor bit for later
                        // blocks.
                        if (phaseInfo.MenuId == SystemButtonId.RibbonDisplayOptions && ((long)requestedProps & 2L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                        {
                            appearance.ForeColor = Office2007ColorTable.Colors.RibbonCaptionAreaForeColor;
                            requestedProps &= ~AppearancePropFlags.ForeColor;
                        }
                        if (((long)requestedProps & 2147483648L) > 0L)
                        {
                            appearance.ThemedElementAlpha = Alpha.Transparent;
                            requestedProps ^= AppearancePropFlags.ThemedElementAlpha;
                            break;
                        }
                        break;
                }
            }
            // This block runs after the style branch whatever the button style is. It fills only
            // what is still requested, so for the 2007 ribbon style the hot and pressed
            // assignments below find their bits already cleared.
            if (phaseInfo.MenuId == SystemButtonId.RibbonDisplayOptions)
            {
                phase = phaseInfo.Phase;
                switch (phase)
                {
                    case CaptionButtonAppearanceResolutionPhase.HotTrack:
                        UIElementButtonStyle buttonStyle1 = phaseInfo.ButtonStyle;
                        // The return leaves the whole method, not just the switch. For 2010 and
                        // 2013 hot-tracked buttons, the non-themed block below is skipped as well.
                        if (buttonStyle1 == UIElementButtonStyle.Office2010Button || buttonStyle1 == UIElementButtonStyle.Office2013Button)
                            return;
                        // This matters only for styles without a branch above. Those styles get
                        // the 2007 ribbon hot-track colors on the display-options button.
                        if (((long)requestedProps & 1L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedGradientDark;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }
                        if (((long)requestedProps & 67108864L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                        {
                            appearance.BackColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedGradientLight;
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }
                        if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                        {
                            appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }
                        if (((long)requestedProps & 4L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            appearance.BorderColor = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                        if (((long)requestedProps & 68719476736L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                        {
                            appearance.BorderColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedBorderColor2;
                            requestedProps &= ~AppearancePropFlags.BorderColor2;
                        }
                        if (((long)requestedProps & 1073741824L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase))
                        {
                            appearance.BorderColor3DBase = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedBorderInner;
                            requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
                            break;
                        }
                        break;
                    case CaptionButtonAppearanceResolutionPhase.Pressed:
                        UIElementButtonStyle buttonStyle2 = phaseInfo.ButtonStyle;
                        // Like the HotTrack case, this returns for the 2010 and 2013 styles and
                        // skips every later default for the pressed phase.
                        if (buttonStyle2 == UIElementButtonStyle.Office2010Button || buttonStyle2 == UIElementButtonStyle.Office2013Button)
                            return;
                        // The pressed defaults use the 2007 table for any other style. They only
                        // take effect where the earlier style branch left the bits requested.
                        if (((long)requestedProps & 1L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = Office2007ColorTable.Colors.RibbonCaptionButtonPressedGradientDark;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }
                        if (((long)requestedProps & 67108864L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                        {
                            appearance.BackColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonPressedGradientLight;
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }
                        if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                        {
                            appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }
                        if (((long)requestedProps & 4L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            appearance.BorderColor = Office2007ColorTable.Colors.RibbonCaptionButtonPressedBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                        if (((long)requestedProps & 68719476736L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                        {
                            appearance.BorderColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonPressedBorderColor2;
                            requestedProps &= ~AppearancePropFlags.BorderColor2;
                        }
                        if (((long)requestedProps & 1073741824L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase))
                        {
                            appearance.BorderColor3DBase = Office2007ColorTable.Colors.RibbonCaptionButtonPressedBorderInner;
                            requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
                            break;
                        }
                        break;
                    case CaptionButtonAppearanceResolutionPhase.Final:
                        // The Final case has no early return, so it runs for every style. After
                        // the 2010, 2013 or 2007 Final cases, most of these bits are already
                        // cleared, and only image and alignment remain to be filled.
                        if (((long)requestedProps & 1L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }
                        if (((long)requestedProps & 67108864L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                        {
                            appearance.BackColor2 = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }
                        if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                        {
                            appearance.BackGradientStyle = GradientStyle.None;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }
                        if (((long)requestedProps & 4L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            appearance.BorderColor = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                        if (((long)requestedProps & 68719476736L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                        {
                            appearance.BorderColor2 = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BorderColor2;
                        }
                        if (((long)requestedProps & 1073741824L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase))
                        {
                            appearance.BorderColor3DBase = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
                        }
                        // Like the style branches, this sets the alpha without a
                        // HasPropertyBeenSet check. It toggles the flag with XOR.
                        if (((long)requestedProps & 2147483648L) > 0L)
                        {
                            appearance.ThemedElementAlpha = Alpha.Transparent;
                            requestedProps ^= AppearancePropFlags.ThemedElementAlpha;
                        }
                        if (((long)requestedProps & 256L) > 0L)
                        {
                            // The caption-button image is fetched from ToolbarsManager and
                            // assigned whenever Image is still requested. There is no
                            // HasPropertyBeenSet check, so an image already set on the appearance
                            // is replaced.
                            appearance.Image = this.ToolbarsManager.GetCaptionButtonImage(SystemButtonId.RibbonDisplayOptions, false);
                            requestedProps ^= AppearancePropFlags.Image;
                        }
                        if (((long)requestedProps & 128L) > 0L)
                        {
                            // The image is centered both ways. These alignments are also assigned
                            // without checking whether they were set, and are cleared by XOR.
                            appearance.ImageVAlign = VAlign.Middle;
                            requestedProps ^= AppearancePropFlags.ImageVAlign;
                        }
                        if (((long)requestedProps & 64L) > 0L)
                        {
                            appearance.ImageHAlign = HAlign.Center;
                            requestedProps ^= AppearancePropFlags.ImageHAlign;
                            break;
                        }
                        break;
                }
            }
            // Fallback defaults are used when OS themes are off. They draw on MSColors when
            // available and on fixed XP or ribbon colors otherwise. Because this block comes last,
            // it only sees properties that every earlier block left requested.
            if (!this.ToolbarsManager.UseOsThemesResolved)
            {
                // MSColors can be null. Each case below checks the local before reading table
                // entries, and some fall back to XPItemColor or ToolbarsManager defaults.
                MicrosoftColorTable msColors = this.MSColors;
                phase = phaseInfo.Phase;
                switch (phase)
                {
                    case CaptionButtonAppearanceResolutionPhase.HotTrack:
                        // When MSColors is null, hot track adds nothing here, and the request bits
                        // are left for the caller.
                        if (msColors != null)
                        {
                            if (((long)requestedProps & 1L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                            {
                                appearance.BackColor = msColors.HighlightNotPressedGradientLight;
                                requestedProps &= ~AppearancePropFlags.BackColor;
                            }
                            if (((long)requestedProps & 67108864L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                            {
                                appearance.BackColor2 = msColors.HighlightNotPressedGradientDark;
                                requestedProps &= ~AppearancePropFlags.BackColor2;
                            }
                            if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                            {
                                appearance.BackGradientStyle = GradientStyle.Vertical;
                                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                                break;
                            }
                            break;
                        }
                        break;
                    case CaptionButtonAppearanceResolutionPhase.Pressed:
                        if (msColors != null)
                        {
                            // While the mouse is over it, the pressed button takes the
                            // highlight-pressed gradient. Otherwise it takes the plain pressed
                            // gradient, for example when the button is held down but the pointer
                            // has left it.
                            if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                            {
                                if (phaseInfo.DrawAsActive)
                                    appearance.BackColor = msColors.HighlightPressedGradientLight;
                                else
                                    appearance.BackColor = msColors.PressedGradientLight;
                                requestedProps &= ~AppearancePropFlags.BackColor;
                            }
                            if ((requestedProps & AppearancePropFlags.BackColor2) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                            {
                                if (phaseInfo.DrawAsActive)
                                    appearance.BackColor2 = msColors.HighlightPressedGradientDark;
                                else
                                    appearance.BackColor2 = msColors.PressedGradientDark;
                                requestedProps &= ~AppearancePropFlags.BackColor2;
                            }
                            if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                            {
                                appearance.BackGradientStyle = GradientStyle.Vertical;
                                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                            }
                            // Only the WindowsVistaToolbarButton style gets the two mouse-down
                            // border colors. Those come from the static Vista table, not from
                            // msColors.
                            if (phaseInfo.ButtonStyle == UIElementButtonStyle.WindowsVistaToolbarButton)
                            {
                                if ((requestedProps & AppearancePropFlags.BorderColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                                {
                                    appearance.BorderColor = WindowsVistaColorTable.Colors.ToolBorderMouseDown;
                                    requestedProps &= ~AppearancePropFlags.BorderColor;
                                }
                                if ((requestedProps & AppearancePropFlags.BorderColor2) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                                {
                                    appearance.BorderColor2 = WindowsVistaColorTable.Colors.ToolBorderMouseDown2;
                                    requestedProps &= ~AppearancePropFlags.BorderColor2;
                                }
                            }
                        }
                        // The OfficeXP fallback applies only if BackColor is still requested.
                        // Example: with msColors non-null, the block above has already cleared the
                        // bit, so this is skipped. With msColors null, an active button gets
                        // HighlightMouseOver and an inactive one gets HighlightStateToolPressed.
                        if (styleResolved == ToolbarStyle.OfficeXP && (requestedProps & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = !phaseInfo.DrawAsActive ? XPItemColor.HighlightStateToolPressed : XPItemColor.HighlightMouseOver;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                            break;
                        }
                        break;
                    case CaptionButtonAppearanceResolutionPhase.Tool:
                        // The Tool phase applies only to an active button in a style other than
                        // Office2000. An inactive button, or any Office2000 button, gets nothing
                        // in this phase.
                        if (phaseInfo.DrawAsActive && this.ToolbarsManager.IsNonOffice2000Style)
                        {
                            // These assignments skip the HasPropertyBeenSet check. They replace
                            // values already on the appearance, giving a flat HighlightMouseOver
                            // background with no gradient.
                            if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                            {
                                appearance.BackColor = XPItemColor.HighlightMouseOver;
                                requestedProps &= ~AppearancePropFlags.BackColor;
                            }
                            if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                            {
                                appearance.BackGradientStyle = GradientStyle.None;
                                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                            }
                            if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                            {
                                // A pressed button takes the mouse-down border from msColors, and
                                // a merely active one takes the highlight border. Without a color
                                // table, XPItemColor.HighlightBorder is used.
                                if (msColors != null)
                                {
                                    if (phaseInfo.DrawAsActive && phaseInfo.DrawAsPressed)
                                        appearance.BorderColor = msColors.ToolBorderMouseDown;
                                    else if (phaseInfo.DrawAsActive)
                                        appearance.BorderColor = msColors.ToolBorderHighlight;
                                    else
                                        appearance.BorderColor = msColors.ToolBorder;
                                }
                                else
                                    appearance.BorderColor = XPItemColor.HighlightBorder;
                                requestedProps &= ~AppearancePropFlags.BorderColor;
                            }
                            if ((requestedProps & AppearancePropFlags.BorderColor2) != 0)
                            {
                                // The second border color comes from the static Vista table, and
                                // only when msColors is a WindowsVistaColorTable.
                                if (msColors is WindowsVistaColorTable)
                                {
                                    if (phaseInfo.DrawAsActive && phaseInfo.DrawAsPressed)
                                        appearance.BorderColor2 = WindowsVistaColorTable.Colors.ToolBorderMouseDown2;
                                    else if (phaseInfo.DrawAsActive)
                                        appearance.BorderColor2 = WindowsVistaColorTable.Colors.ToolBorderHighlight2;
                                }
                                // The BorderColor2 request is cleared whether or not a value was
                                // assigned. For non-Vista tables the property is left unset but is
                                // no longer requested.
                                requestedProps &= ~AppearancePropFlags.BorderColor2;
                                break;
                            }
                            break;
                        }
                        break;
                    case CaptionButtonAppearanceResolutionPhase.ToolOwner:
                        // Fore color in the ToolOwner phase follows the pressed and active state.
                        // The WindowsVista style always uses the plain ToolForecolor, even when
                        // the button is active or pressed.
                        if (msColors != null && (requestedProps & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                        {
                            if (phaseInfo.DrawAsActive && phaseInfo.DrawAsPressed && styleResolved != ToolbarStyle.WindowsVista)
                                appearance.ForeColor = msColors.ToolHighlightPressedForecolor;
                            else if (phaseInfo.DrawAsActive && styleResolved != ToolbarStyle.WindowsVista)
                                appearance.ForeColor = msColors.ToolHighlightForecolor;
                            else
                                appearance.ForeColor = msColors.ToolForecolor;
                            requestedProps &= ~AppearancePropFlags.ForeColor;
                        }
                        // The owner level gets no background at all. BackColor, gradient, hatch
                        // and both background images are cleared without a HasPropertyBeenSet
                        // check, so values already present are replaced.
                        if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                        {
                            appearance.BackColor = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }
                        if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                        {
                            appearance.BackGradientStyle = GradientStyle.None;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }
                        if ((requestedProps & AppearancePropFlags.BackHatchStyle) != 0)
                        {
                            appearance.BackHatchStyle = BackHatchStyle.None;
                            requestedProps &= ~AppearancePropFlags.BackHatchStyle;
                        }
                        if ((requestedProps & AppearancePropFlags.ImageBackground) != 0)
                        {
                            appearance.ImageBackground = null;
                            requestedProps &= ~AppearancePropFlags.ImageBackground;
                        }
                        if ((requestedProps & AppearancePropFlags.ImageBackgroundDisabled) != 0)
                        {
                            appearance.ImageBackgroundDisabled = null;
                            requestedProps &= ~AppearancePropFlags.ImageBackgroundDisabled;
                            break;
                        }
                        break;
                    case CaptionButtonAppearanceResolutionPhase.Final:
                        // The Final phase picks different BackColor and BorderColor rules for a
                        // maximized MDI child than for ordinary ribbon caption buttons. The
                        // remaining properties below apply to both.
                        if (phaseInfo.IsMaximizedMdiChild)
                        {
                            if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                            {
                                // OfficeXP lightens the manager's DefaultBackColor. With a color
                                // table the background is transparent, and otherwise
                                // DefaultBackColor is used as it is.
                                if (styleResolved == ToolbarStyle.OfficeXP)
                                    appearance.BackColor = UltraToolbarsManager.LightenColor(this.ToolbarsManager.DefaultBackColor);
                                else if (this.MSColors != null)
                                    appearance.BackColor = Color.Transparent;
                                else
                                    appearance.BackColor = this.ToolbarsManager.DefaultBackColor;
                                requestedProps &= ~AppearancePropFlags.BackColor;
                            }
                        }
                        else
                        {
                            if (((long)requestedProps & 1L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                            {
                                // Pressed is checked before active. Example: DrawAsPressed and
                                // DrawAsActive both true gives the pressed gradient color. Only
                                // when both are false is the background transparent.
                                if (phaseInfo.DrawAsPressed)
                                    appearance.BackColor = Office2007ColorTable.Colors.RibbonCaptionButtonPressedGradientDark;
                                else if (phaseInfo.DrawAsActive)
                                    appearance.BackColor = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedGradientDark;
                                else
                                    appearance.BackColor = Color.Transparent;
                                requestedProps &= ~AppearancePropFlags.BackColor;
                            }
                        }
                        // BackColor2 is not split by MDI state, so a maximized MDI child also gets
                        // the ribbon gradient colors for it. The pressed-then-active order is the
                        // same.
                        if (((long)requestedProps & 67108864L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                        {
                            if (phaseInfo.DrawAsPressed)
                                appearance.BackColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonPressedGradientLight;
                            else if (phaseInfo.DrawAsActive)
                                appearance.BackColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedGradientLight;
                            else
                                appearance.BackColor2 = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }
                        if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                        {
                            // Any fore color still requested falls back to the manager's
                            // DefaultForeColor.
                            appearance.ForeColor = this.ToolbarsManager.DefaultForeColor;
                            requestedProps &= ~AppearancePropFlags.ForeColor;
                        }
                        if (phaseInfo.IsMaximizedMdiChild)
                        {
                            // For a maximized MDI child the border comes from the table's
                            // ToolBorder. Without a table it uses DefaultForeColor, so the border
                            // takes the text color.
                            if ((requestedProps & AppearancePropFlags.BorderColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                            {
                                if (msColors != null)
                                    appearance.BorderColor = msColors.ToolBorder;
                                else
                                    appearance.BorderColor = this.ToolbarsManager.DefaultForeColor;
                                requestedProps &= ~AppearancePropFlags.BorderColor;
                            }
                        }
                        else
                        {
                            if (((long)requestedProps & 4L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                            {
                                // Ordinary caption buttons get the ribbon pressed or hot-tracked
                                // border, and transparent when the button is neither pressed nor
                                // active.
                                if (phaseInfo.DrawAsPressed)
                                    appearance.BorderColor = Office2007ColorTable.Colors.RibbonCaptionButtonPressedBorderColor;
                                else if (phaseInfo.DrawAsActive)
                                    appearance.BorderColor = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedBorderColor;
                                else
                                    appearance.BorderColor = Color.Transparent;
                                requestedProps &= ~AppearancePropFlags.BorderColor;
                            }
                        }
                        // Image and text are centered both ways for any of these alignments not
                        // yet set.
                        if ((requestedProps & AppearancePropFlags.ImageHAlign) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign))
                        {
                            appearance.ImageHAlign = HAlign.Center;
                            requestedProps &= ~AppearancePropFlags.ImageHAlign;
                        }
                        if ((requestedProps & AppearancePropFlags.ImageVAlign) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign))
                        {
                            appearance.ImageVAlign = VAlign.Middle;
                            requestedProps &= ~AppearancePropFlags.ImageVAlign;
                        }
                        if ((requestedProps & AppearancePropFlags.TextHAlign) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
                        {
                            appearance.TextHAlign = HAlign.Center;
                            requestedProps &= ~AppearancePropFlags.TextHAlign;
                        }
                        if ((requestedProps & AppearancePropFlags.TextVAlign) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
                        {
                            appearance.TextVAlign = VAlign.Middle;
                            requestedProps &= ~AppearancePropFlags.TextVAlign;
                        }
                        if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                        {
                            // A gradient is drawn only for a pressed or active button, which
                            // matches the non-transparent colors chosen above. An idle button gets
                            // no gradient.
                            if (phaseInfo.DrawAsPressed || phaseInfo.DrawAsActive)
                                appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
                            else
                                appearance.BackGradientStyle = GradientStyle.None;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }
                        if (((long)requestedProps & 68719476736L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                        {
                            // BorderColor2 follows the same pressed, active, idle priority as the
                            // background colors.
                            if (phaseInfo.DrawAsPressed)
                                appearance.BorderColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonPressedBorderColor2;
                            else if (phaseInfo.DrawAsActive)
                                appearance.BorderColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedBorderColor2;
                            else
                                appearance.BorderColor2 = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BorderColor2;
                        }
                        if (((long)requestedProps & 1073741824L) > 0L && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase))
                        {
                            // The inner 3D border uses the pressed or hot-tracked inner-border
                            // entries, and transparent when the button is idle.
                            if (phaseInfo.DrawAsPressed)
                                appearance.BorderColor3DBase = Office2007ColorTable.Colors.RibbonCaptionButtonPressedBorderInner;
                            else if (phaseInfo.DrawAsActive)
                                appearance.BorderColor3DBase = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedBorderInner;
                            else
                                appearance.BorderColor3DBase = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
                        }
                        // The alpha is set unconditionally and its flag is toggled with XOR,
                        // matching the other Final cases.
                        if (((long)requestedProps & 2147483648L) > 0L)
                        {
                            appearance.ThemedElementAlpha = Alpha.Transparent;
                            requestedProps ^= AppearancePropFlags.ThemedElementAlpha;
                        }
                        // The bits that are zero in this literal mask are cleared from
                        // requestedProps, whether or not a value was assigned above. Those
                        // properties are dropped from the request after the last phase.
                        requestedProps &= (AppearancePropFlags)(-65011721L);
                        break;
                }
            }
        }
    }
}
