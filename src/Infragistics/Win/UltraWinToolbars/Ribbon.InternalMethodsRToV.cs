/*
 * Resolves appearance data for the ribbon's quick access toolbar top and bottom areas, the ribbon
 * area, the tab area and the tab header area, and manages keyboard focus, tab selection and
 * contextual tab consistency on the Ribbon. The resolvers share one protocol: the caller passes an
 * AppearanceData and a set of requested flags, and each source fills a property only while its
 * flag is still requested and it is not yet set, then clears that flag. As a result, earlier
 * sources win over later ones. App-style roles and the control's own appearance settings run in
 * the order given by StyleUtils.GetResolutionOrder, and hard-coded defaults picked by
 * ToolbarsManager.StyleResolved fill whatever remains. Focus moves through SetItemWithFocus, which
 * deactivates the old item before activating the new one, while SetSelectedTab either syncs
 * silently with the tab manager or raises cancelable selection events.
 */
using System;
using Infragistics.Shared;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Notifications;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinToolbars
{
    #region Ribbon Class 

    public partial class Ribbon : SubObjectBase, ISerializable, IDeserializationCallback, IKeyTipContainer, INotificationBadgeSettingsOwner, IProvideUIAutomation
    {
        #region Methods


        #region Internal Methods

        #region ResolveQatTopAreaAppearance

        /// <summary>
        /// Fills the quick access toolbar top area appearance. The sources run in this order: the
        /// role before, the QuickAccessToolbarSettings TopArea appearance, the role after,
        /// glass-area defaults, style defaults, and finally an optional blend with the caption
        /// area. Every step up to the style defaults checks both the requested flag and
        /// HasPropertyBeenSet, so a value already supplied by the caller, the role or the settings
        /// is kept. The closing blend is the one step that rewrites colors without that check.
        /// </summary>
        internal void ResolveQatTopAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            // The resolution order decides whether the role is applied before the control
            // settings, after them, or both. The role can be null, which is why every role call
            // below is guarded.
            ResolutionOrderInfo resOrder = StyleUtils.GetResolutionOrder( this.ToolbarsManager );
            UIRole roleQatTop = StyleUtils.GetRole( ToolbarsManager, StyleUtils.Role.QuickAccessToolbarTop );

            if ( resOrder.UseStyleBefore && roleQatTop != null )
                roleQatTop.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            if ( resOrder.UseControlInfo )
                this.QuickAccessToolbar.Settings.MergeAppearance( QuickAccessToolbarSettings.AppearanceIds.TopArea,
                    ref appearance, ref requestedProps );

            if ( resOrder.UseStyleAfter && roleQatTop != null )
                roleQatTop.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            // Glass-area defaults run before the style switch, so whatever this block resolves is
            // skipped by the style-specific cases below.
            if ( this.IsOnGlassArea )
            {
                Form form = ( this.ToolbarsManager != null ? 
                    this.ToolbarsManager.DockWithinContainer as Form : null );
                // usingOffice2010 is true only when the dock container is a Form that is maximized
                // and the OS is older than Windows 7. Example: a maximized form on Windows 7 or
                // later ends with false, so BackColorAlpha becomes Transparent and the borders
                // take the fixed colors of the else branch further down.
                bool usingOffice2010 = form != null && form.WindowState == FormWindowState.Maximized;
                if ( usingOffice2010 )
                {
                    if ( ToolbarsManagerUtilities.IsWindows7OrLater )
                        usingOffice2010 = false;
                }

                // This is the pattern repeated throughout the file. A default is assigned only
                // when its flag is requested and no earlier source set it, and then the flag is
                // cleared so later steps and the caller treat it as resolved.
                if ( 0 != ( AppearancePropFlags.BackColorAlpha & requestedProps )
                    &&
                    false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColorAlpha ) )
                {
                    if ( usingOffice2010 )
                        appearance.BackColorAlpha = Alpha.UseAlphaLevel;
                    else
                        appearance.BackColorAlpha = Alpha.Transparent;
                    requestedProps &= ~AppearancePropFlags.BackColorAlpha;
                }

                // On a maximized form before Windows 7, the top area gets a flat fixed back color,
                // a partly transparent fill and fixed border colors, instead of the fully
                // transparent look used otherwise.
                if ( usingOffice2010 )
                {
                    if ( 0 != ( AppearancePropFlags.BackColor & requestedProps )
                            &&
                            false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
                    {
                        appearance.BackColor = Color.FromArgb( 104, 119, 133 );
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ( 0 != ( AppearancePropFlags.BackGradientStyle & requestedProps )
                        &&
                        false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
                    {
                        appearance.BackGradientStyle = GradientStyle.None;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }

                    // AlphaLevel 200 is applied only when BackColorAlpha resolved to
                    // UseAlphaLevel, for example from the assignment just above. If the caller or
                    // a role supplied a different BackColorAlpha, AlphaLevel stays requested for
                    // the caller to resolve.
                    if ( 0 != ( AppearancePropFlags.AlphaLevel & requestedProps )
                        &&
                        false == appearance.HasPropertyBeenSet( AppearancePropFlags.AlphaLevel )
                        &&
                        Alpha.UseAlphaLevel == appearance.BackColorAlpha )
                    {
                        appearance.AlphaLevel = 200;
                        requestedProps &= ~AppearancePropFlags.AlphaLevel;
                    }

                    if (( AppearancePropFlags.BorderColor & requestedProps ) != 0
                        && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                    {
                        appearance.BorderColor = Color.FromArgb( 78, 83, 93 );
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }

                    if (0 != (AppearancePropFlags.BorderColor2 & requestedProps)
                        && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                    {
                        appearance.BorderColor2 = Color.FromArgb(105, 113, 130);
                        requestedProps &= ~AppearancePropFlags.BorderColor2;
                    }
                }
                else
                {
                    // Outside the maximized case, only borders are given defaults here. The back
                    // color is left to the style switch, with the alpha already forced to
                    // Transparent above.
                    if (0 != (AppearancePropFlags.BorderColor & requestedProps)
                        && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                    {
                        appearance.BorderColor = Color.FromArgb( 157, 165, 177 );
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }

                    if (0 != (AppearancePropFlags.BorderColor2 & requestedProps)
                        && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                    {
                        // BorderColor2 copies appearance.BorderColor as it stands at this point,
                        // which is either the fixed color just assigned or one set by an earlier
                        // source, so both border edges match.
                        appearance.BorderColor2 = appearance.BorderColor;
                        requestedProps &= ~AppearancePropFlags.BorderColor2;
                    }
                }
            }

            // The style defaults fill only what is still requested and unset. Styles without a
            // case here receive no defaults from this method.
            switch ( this.ToolbarsManager.StyleResolved )
            {
                case ToolbarStyle.Office2000:
                case ToolbarStyle.VisualStudio2005:
                    {
                        Color defaultQATBackColor = this.ToolbarsManager.StyleResolved == ToolbarStyle.OfficeXP ? 
                            UltraToolbarsManager.LightenColor(this.ToolbarsManager.DefaultBackColor) :
                            this.ToolbarsManager.DefaultBackColor;

                        if (0 != (AppearancePropFlags.BackColor & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = defaultQATBackColor;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        // A BorderColor3DBase request is answered by writing BorderColor with the
                        // default back color, and the BorderColor3DBase flag is cleared.
                        if (0 != (AppearancePropFlags.BorderColor3DBase & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            appearance.BorderColor = defaultQATBackColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
                        }
                    }
                    break;
                // OfficeXP, Office2003 and WindowsVista get a vertical gradient from the light to
                // the dark toolbar gradient colors of MSColors.
                case ToolbarStyle.OfficeXP:
                case ToolbarStyle.Office2003:
                case ToolbarStyle.WindowsVista:
                    {
                        if (0 != (AppearancePropFlags.BackColor & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = this.MSColors.ToolbarGradientLight;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if (0 != (AppearancePropFlags.BackColor2 & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                        {
                            appearance.BackColor2 = this.MSColors.ToolbarGradientDark;
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }

                        if (0 != (AppearancePropFlags.BackGradientStyle & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                        {
                            appearance.BackGradientStyle = GradientStyle.Vertical;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }

                        if ((AppearancePropFlags.BorderColor & requestedProps) != 0
                            && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            // Example: with StyleResolved Office2003 the border uses
                            // ToolbarGradientDark, while OfficeXP and WindowsVista use
                            // PopupMenuBorder.
                            appearance.BorderColor = ToolbarsManager.StyleResolved == ToolbarStyle.Office2003
                                ? this.MSColors.ToolbarGradientDark
                                : this.MSColors.PopupMenuBorder;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                    }
                    break;
                // Office2007 draws a gradient from the color table's dark value in BackColor to
                // its light value in BackColor2, using GlassTop20. Upper and lower borders take
                // separate color table entries.
                case ToolbarStyle.Office2007:
                    {


                        if (0 != (AppearancePropFlags.BackColor & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = Office2007ColorTable.Colors.RibbonQATTopBackColorGradientDark;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if (0 != (AppearancePropFlags.BackColor2 & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                        {
                            appearance.BackColor2 = Office2007ColorTable.Colors.RibbonQATTopBackColorGradientLight;
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }

                        if (0 != (AppearancePropFlags.BackGradientStyle & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                        {
                            // In high contrast mode the fill is flat instead of GlassTop20, even
                            // though BackColor2 may already have been filled above.
                            if (Utilities.IsHighContrast == true)
                            {
                                appearance.BackGradientStyle = GradientStyle.None;
                            }
                            else
                            {
                                appearance.BackGradientStyle = GradientStyle.GlassTop20;
                            }
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }

                        if (0 != (AppearancePropFlags.BorderColor & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            appearance.BorderColor = Office2007ColorTable.Colors.RibbonQATBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }

                        if (0 != (AppearancePropFlags.BorderColor2 & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                        {
                            appearance.BorderColor2 = Office2007ColorTable.Colors.RibbonQATLowerBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor2;
                        }
                    }
                    break;
                // ScenicRibbon, Office2010 and Office2013 put the same color in BackColor and
                // BackColor2 and use GradientStyle.None, so the top area is a single flat color.
                case ToolbarStyle.ScenicRibbon:
                    {
                        if (0 != (AppearancePropFlags.BackColor & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = ScenicRibbonColorTable.Colors.RibbonQATTopBackColor;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if (0 != (AppearancePropFlags.BackColor2 & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                        {
                            appearance.BackColor2 = ScenicRibbonColorTable.Colors.RibbonQATTopBackColor;
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }

                        if (0 != (AppearancePropFlags.BackGradientStyle & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                        {
                            appearance.BackGradientStyle = GradientStyle.None;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }
                    }
                    break;
                case ToolbarStyle.Office2010:
                    {
                        if (0 != (AppearancePropFlags.BackColor & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = Office2010ColorTable.Colors.RibbonQATTopBackColor;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if (0 != (AppearancePropFlags.BackColor2 & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                        {
                            appearance.BackColor2 = Office2010ColorTable.Colors.RibbonQATTopBackColor;
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }

                        if (0 != (AppearancePropFlags.BackGradientStyle & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                        {
                            appearance.BackGradientStyle = GradientStyle.None;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }
                    }
                    break;
                case ToolbarStyle.Office2013:
                    {
                        if (0 != (AppearancePropFlags.BackColor & requestedProps)
                            && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = Office2013ColorTable.Colors.RibbonQATTopBackColor; ;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if (0 != (AppearancePropFlags.BackColor2 & requestedProps)
                            && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                        {
                            appearance.BackColor2 = Office2013ColorTable.Colors.RibbonQATTopBackColor;
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }

                        if (0 != (AppearancePropFlags.BackGradientStyle & requestedProps)
                            && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                        {
                            appearance.BackGradientStyle = GradientStyle.None;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }

                        if (( AppearancePropFlags.BorderColor & requestedProps ) != 0
                            && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            // Under Office2013 the top area border defaults to transparent, so no
                            // visible border is drawn unless another source sets one.
                            appearance.BorderColor = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                    }
                    break;
            }

            // The blend runs only for the Office2007 ribbon style when the caption is drawn
            // inactive and the ribbon is not on glass. It resolves caption colors into a fresh
            // AppearanceData and mixes each one found into the QAT color, passing weight .6 for
            // the QAT color and .4 for the caption color. It overwrites whatever the earlier steps
            // produced and leaves requestedProps unchanged.
            if ( false == this.DrawCaptionAsActive && RibbonStyle.Office2007 == this.Style && !IsOnGlassArea )
            {
                // We are going to lighen up the qat if we are not drawing in active mode so that it 
                // lines up with the caption area.
                AppearanceData blendAppearance = new AppearanceData();
                // blendFlags is a separate local, so resolving the caption area clears flags only
                // in this copy and never in the caller's requestedProps.
                AppearancePropFlags blendFlags = AppearancePropFlags.BackColor | AppearancePropFlags.BorderColor | AppearancePropFlags.BackColor2 | AppearancePropFlags.BorderColor2;
                this.ResolveCaptionAreaAppearance( ref blendAppearance, ref blendFlags );
               
                if ( blendAppearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
                    appearance.BackColor = DrawUtility.CombineRgbColors( appearance.BackColor, .6m, blendAppearance.BackColor, .4m );
                if ( blendAppearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
                    appearance.BackColor2 = DrawUtility.CombineRgbColors( appearance.BackColor2, .6m, blendAppearance.BackColor2, .4m );
                if ( blendAppearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
                    appearance.BorderColor = DrawUtility.CombineRgbColors( appearance.BorderColor, .6m, blendAppearance.BorderColor, .4m );
                if ( blendAppearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
                    appearance.BorderColor2 = DrawUtility.CombineRgbColors( appearance.BorderColor2, .6m, blendAppearance.BorderColor2, .4m );
            }
        }

        #endregion // ResolveQatTopAreaAppearance

        #region ResolveQatBottomAreaAppearance

        /// <summary>
        /// Bottom-area counterpart of ResolveQatTopAreaAppearance. It uses the same role and
        /// settings order with the QuickAccessToolbarBottom role and the BottomArea appearance id.
        /// It has no glass-area branch and no caption blend, and WindowsVista has no case here, so
        /// that style gets no bottom-area defaults.
        /// </summary>
        internal void ResolveQatBottomAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
			ResolutionOrderInfo resOrder = StyleUtils.GetResolutionOrder( this.ToolbarsManager );
            UIRole roleQatBottom = StyleUtils.GetRole( ToolbarsManager, StyleUtils.Role.QuickAccessToolbarBottom );

            // As in the top area, the role can be null and is applied before and/or after the
            // settings depending on resOrder.
            if ( resOrder.UseStyleBefore && roleQatBottom != null )
				roleQatBottom.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			if ( resOrder.UseControlInfo )
				this.QuickAccessToolbar.Settings.MergeAppearance( QuickAccessToolbarSettings.AppearanceIds.BottomArea,
					ref appearance, ref requestedProps );

            if ( resOrder.UseStyleAfter && roleQatBottom != null )
                roleQatBottom.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			switch ( this.ToolbarsManager.StyleResolved )
			{
                case ToolbarStyle.Office2000:
                case ToolbarStyle.VisualStudio2005:
                    {                        
                        Color defaultQATBackColor = this.ToolbarsManager.StyleResolved == ToolbarStyle.OfficeXP ? 
                            UltraToolbarsManager.LightenColor(this.ToolbarsManager.DefaultBackColor) :
                            this.ToolbarsManager.DefaultBackColor;

                        if (0 != (AppearancePropFlags.BackColor & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = defaultQATBackColor;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if (0 != (AppearancePropFlags.BorderColor3DBase & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            appearance.BorderColor = defaultQATBackColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
                        }
                    }
                    break;
                
                // OfficeXP and Office2003 share the vertical light-to-dark MSColors gradient, with
                // the border picked per style exactly as in the top area.
                case ToolbarStyle.OfficeXP:
                case ToolbarStyle.Office2003:
				{
                        if (0 != (AppearancePropFlags.BackColor & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = this.MSColors.ToolbarGradientLight;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if (0 != (AppearancePropFlags.BackColor2 & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                        {
                            appearance.BackColor2 = this.MSColors.ToolbarGradientDark;
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }

                        if (0 != (AppearancePropFlags.BackGradientStyle & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                        {
                            appearance.BackGradientStyle = GradientStyle.Vertical;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }

                        if ((AppearancePropFlags.BorderColor & requestedProps) != 0
                            && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            appearance.BorderColor = ToolbarsManager.StyleResolved == ToolbarStyle.Office2003
                                ? this.MSColors.ToolbarGradientDark
                                : this.MSColors.PopupMenuBorder;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                    }
					break;
                // Office2007 draws the bottom area as a vertical gradient from the dark to the
                // light color table value. Both border colors take the same bottom border entry.
                case ToolbarStyle.Office2007:
                    {
                        if (0 != (AppearancePropFlags.BackColor & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = Office2007ColorTable.Colors.RibbonQATBottomBackColorGradientDark;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if (0 != (AppearancePropFlags.BackColor2 & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                        {
                            appearance.BackColor2 = Office2007ColorTable.Colors.RibbonQATBottomBackColorGradientLight;
                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }

                        if (0 != (AppearancePropFlags.BackGradientStyle & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                        {
                            appearance.BackGradientStyle = GradientStyle.Vertical;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }

                        if (0 != (AppearancePropFlags.BorderColor & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            appearance.BorderColor = Office2007ColorTable.Colors.RibbonQATBottomBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }

                        if (0 != (AppearancePropFlags.BorderColor2 & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                        {
                            appearance.BorderColor2 = Office2007ColorTable.Colors.RibbonQATBottomBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor2;
                        }
                    }
                    break;
                
                // ScenicRibbon, Office2010 and Office2013 give the bottom area a flat back color
                // and one border color. BackColor2 gets no default here.
                case ToolbarStyle.ScenicRibbon:
                    {
                        if (0 != (AppearancePropFlags.BackColor & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = ScenicRibbonColorTable.Colors.RibbonQATBottomBackColor;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if (0 != (AppearancePropFlags.BackGradientStyle & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                        {
                            appearance.BackGradientStyle = GradientStyle.None;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }

                        if (0 != (AppearancePropFlags.BorderColor & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            appearance.BorderColor = ScenicRibbonColorTable.Colors.RibbonQATBottomBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                    }
                    break;
                
                case ToolbarStyle.Office2010:
                    {
                        if (0 != (AppearancePropFlags.BackColor & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = Office2010ColorTable.Colors.RibbonQATBottomBackColor;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if (0 != (AppearancePropFlags.BackGradientStyle & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                        {
                            appearance.BackGradientStyle = GradientStyle.None;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }

                        if (0 != (AppearancePropFlags.BorderColor & requestedProps)
                            && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            appearance.BorderColor = Office2010ColorTable.Colors.RibbonQATBottomBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }

                    }
                    break;
                
                case ToolbarStyle.Office2013:
                    {
                        if (0 != (AppearancePropFlags.BackColor & requestedProps)
                            && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = Office2013ColorTable.Colors.RibbonQATBottomBackColor;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if (0 != (AppearancePropFlags.BackGradientStyle & requestedProps)
                            && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                        {
                            appearance.BackGradientStyle = GradientStyle.None;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }

                        if ( ( AppearancePropFlags.BorderColor & requestedProps ) != 0
                            && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            appearance.BorderColor = Office2010ColorTable.Colors.RibbonQATBottomBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                    }
                    break;
            }
        }

        #endregion // ResolveQatBottomAreaAppearance

        #region ResolveRibbonAreaAppearance

        /// <summary>
        /// Resolves the area behind the ribbon's groups. The role and the ribbon's own
        /// RibbonAreaAppearance come first, and BackColor falls back to a fixed value only if none
        /// of them supplied it.
        /// </summary>
        internal void ResolveRibbonAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            ResolutionOrderInfo resOrder = StyleUtils.GetResolutionOrder( this.ToolbarsManager );
            // This GetRole overload writes resOrder through its out parameter, which replaces the
            // value read on the previous line with the one returned alongside the Ribbon role.
            UIRole roleRibbon = StyleUtils.GetRole( ToolbarsManager, StyleUtils.Role.Ribbon, out resOrder );

            if ( resOrder.UseStyleBefore && roleRibbon != null )
                roleRibbon.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            // HasRibbonAreaAppearance is checked before RibbonAreaAppearance is touched, so an
            // appearance object is read only when one is reported.
            if ( resOrder.UseControlInfo && this.HasRibbonAreaAppearance )
                this.RibbonAreaAppearance.MergeData( ref appearance, ref requestedProps );

            if ( resOrder.UseStyleAfter && roleRibbon != null )
                roleRibbon.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
            
            // The BackColor flag is still set here only if no earlier source resolved it. With an
            // Office 2013 style backstage open, the ribbon area takes the application menu content
            // background so it matches the backstage. Otherwise it is transparent.
            if ( 0 != ( AppearancePropFlags.BackColor & requestedProps ) )
            {
                if (IsOffice2013StyleBackStageOpen)
                {
                    appearance.BackColor = Office2013ColorTable.Colors.ApplicationMenu2010ContentAreaBackGroundColor;
                }
                else
                {
                    appearance.BackColor = Color.Transparent;
                }

                // XOR clears the bit because the enclosing if already proved it is set.
                requestedProps ^= AppearancePropFlags.BackColor;
            }
        }

        #endregion // ResolveRibbonAreaAppearance

        #region ResolveTabAreaAppearance

        /// <summary>
        /// Resolves the tab area. An open Office 2013 style backstage forces a transparent
        /// BackColor before any role or setting runs, so neither can override it.
        /// </summary>
        internal void ResolveTabAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            if (0 != (AppearancePropFlags.BackColor & requestedProps) 
                && this.IsOffice2013StyleBackStageOpen )
            {
                appearance.BackColor = Color.Transparent;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            ResolutionOrderInfo resOrder = StyleUtils.GetResolutionOrder( this.ToolbarsManager );
            // As in ResolveRibbonAreaAppearance, the out overload replaces resOrder with the value
            // returned for the RibbonTabItemArea role.
            UIRole roleTab = StyleUtils.GetRole( ToolbarsManager, StyleUtils.Role.RibbonTabItemArea, out resOrder );

            if ( resOrder.UseStyleBefore && roleTab != null )
                roleTab.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            // Take precedence over the Role setting.
            // 
            if ( resOrder.UseControlInfo && this.HasTabAreaAppearance)
                this.TabAreaAppearance.MergeData( ref appearance, ref requestedProps );

            if ( resOrder.UseStyleAfter && roleTab != null )
                roleTab.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
            
            // If Not found set transparent BackColor.
            //
            if ( (0 != (AppearancePropFlags.BackColor & requestedProps))
                && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
            {
                // This fallback runs only when no source set BackColor. On glass, except with the
                // Office2010 ribbon style or an open Office 2013 style backstage, the tab area
                // takes the caption area's back color for the DrawCaptionAsActive state. Because a
                // local props is passed, the caller's requestedProps keeps its BackColor bit on
                // this branch.
                if ( this.IsOnGlassArea 
                    && RibbonStyle.Office2010 != this.Style 
                    && false == this.IsOffice2013StyleBackStageOpen )
                {
                    AppearancePropFlags props = AppearancePropFlags.BackColor;
                    this.ResolveCaptionAreaAppearance( this.DrawCaptionAsActive, false, ref appearance, ref props );
                }
                else
                {
                    appearance.BackColor = Color.Transparent;
                    requestedProps &= ~AppearancePropFlags.BackColor;
                }
            }
        }

        #endregion // ResolveTabAreaAppearance

        #region ResolveTabHeaderAreaAppearance

        /// <summary>
        /// Static and independent of ribbon state. Whenever BackColor is requested it becomes
        /// transparent, even if the caller already set it, and every other property is left
        /// untouched.
        /// </summary>
        internal static void ResolveTabHeaderAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            if ( 0 != (AppearancePropFlags.BackColor & requestedProps) )
            {
                appearance.BackColor = Color.Transparent;
                requestedProps ^= AppearancePropFlags.BackColor;
            }
        }

        #endregion // ResolveTabHeaderAreaAppearance

        #region SetItemWithFocus

        /// <summary>
        /// Moves keyboard focus between ribbon items. The field is updated before Deactivate and
        /// Activate run, so code reached from those calls already reads the new item. Passing null
        /// clears focus, and passing the current item deactivates it and then activates it again.
        /// Each affected item is invalidated so its focus cue is repainted.
        /// </summary>
        internal void SetItemWithFocus( RibbonItem newItemWithFocus )
        {
            RibbonItem oldItemWithFocus = this.itemWithFocus;

            this.itemWithFocus = newItemWithFocus;

            if ( oldItemWithFocus != null )
            {
                oldItemWithFocus.Deactivate( );

                oldItemWithFocus.Invalidate( );
            }

            if ( newItemWithFocus != null )
            {
                newItemWithFocus.Activate( );

                newItemWithFocus.Invalidate( );
            }
        }

        #endregion // SetItemWithFocus

        #region SetNestedItemWithFocus

        /// <summary>
        /// Routes a focus request to the container that owns the item. Group drop-down buttons go
        /// to their group's tab, tools owned by a ribbon group and dialog box launchers go to their
        /// group, and everything else is focused directly. newItemWithFocus must not be null,
        /// because its ItemType is read immediately.
        /// </summary>
        internal void SetNestedItemWithFocus( RibbonItem newItemWithFocus, bool bringIntoView )
        {
            RibbonGroup ribbonGroup = null;

            switch ( newItemWithFocus.ItemType )
            {
                default:
                    this.SetItemWithFocus( newItemWithFocus );
                    return;
                
                case RibbonItemType.RibbonGroupDropDownButton:
                    ((RibbonGroup)newItemWithFocus.Context).Tab.SetNestedItemWithFocus( newItemWithFocus, bringIntoView );
                    return;
                
                case RibbonItemType.RibbonTool:
                    // A tool that is not owned by a ribbon group is focused directly on the
                    // ribbon.
                    ToolBase toolBase = newItemWithFocus.Context as ToolBase;
                    if ( toolBase != null && toolBase.OwnerIsRibbonGroup == true )
                        ribbonGroup = toolBase.OwningRibbonGroup;
                    else
                    {
                        this.SetItemWithFocus( newItemWithFocus );
                        return;
                    }

                    break;

                case RibbonItemType.RibbonGroupDialogBoxLauncher:
                    // The as cast yields null when Context is not a RibbonGroup, and the null
                    // check below then falls back to SetItemWithFocus.
                    ribbonGroup = newItemWithFocus.Context as RibbonGroup;
                    break;
            }

            if( null != ribbonGroup )
                ribbonGroup.SetNestedItemWithFocus( newItemWithFocus, bringIntoView );
            else
                this.SetItemWithFocus( newItemWithFocus );
        }

        #endregion // SetNestedItemWithFocus

        #region SetSelectedTab

        /// <summary>
        /// Convenience overload that never forces events to be skipped. Events are still suppressed
        /// by the display mode and popup checks of the full overload.
        /// </summary>
        internal void SetSelectedTab( RibbonTab tab, bool expandRibbonIfCollapsed )
        {
            this.SetSelectedTab( tab, expandRibbonIfCollapsed, false );
        }

        /// <summary>
        /// Selects a tab along one of two paths. In auto-hide mode, while the tab or auto-hide
        /// popup is open, or when forceSkipEvents is set, the tab manager is updated without Before
        /// or After events, and selectedTab changes only if the tab manager accepted the tab.
        /// Otherwise BeforeRibbonTabSelected can cancel the change. NotifyPropChange runs after
        /// every call that completes normally, even when nothing changed.
        /// </summary>
        internal void SetSelectedTab( RibbonTab tab, bool expandRibbonIfCollapsed, bool forceSkipEvents )
        {
            // The previous flag value is restored in finally rather than reset to false, so a
            // nested call made from an event handler does not clear it early, and an exception
            // still restores it.
            bool oldIsSettingSelectingTab = this.isSettingSelectingTab;
            this.isSettingSelectingTab = true;
            try
            {
                RibbonTab oldSelectedTab = this.SelectedTab;

                if (RibbonDisplayMode.AutoHide == this.DisplayModeResolved || this.IsTabPopupOpen || this.IsAutoHidePopupOpen
                    || forceSkipEvents)
                {
                    InitializeTabManagerSelectedTab(tab, forceSkipEvents);
                    // Compares against the tab manager's selection, because
                    // InitializeTabManagerSelectedTab may not end up selecting the requested tab.
                    if (tab == this.TabManager.SelectedTabItem)
                    {
                        this.selectedTab = tab;

                        // Hides the previous tab's contained controls only when the selection
                        // actually moved to a different tab.
                        if (oldSelectedTab != null && oldSelectedTab != tab)
                            oldSelectedTab.HideContainedControls();

                        // Dirtying the tab area's child elements makes the UI element tree rebuild
                        // for the newly selected tab.
                        UIElement tabAreaElement = this.GetRibbonElement(typeof(RibbonTabAreaUIElement));
                        if (tabAreaElement != null)
                            tabAreaElement.DirtyChildElements();
                    }
                }
                else
                {
                    // Reselecting the current tab raises no events.
                    if (this.selectedTab != tab)
                    {
                        // Fire the appropriate events.
                        // 
                        UltraToolbarsManager tbsMgr = this.ToolbarsManager;
                        if (tbsMgr != null)
                        {
                            BeforeRibbonTabSelectedEventArgs beforeArgs = new BeforeRibbonTabSelectedEventArgs(tab);
                            tbsMgr.FireEvent(ToolbarEventIds.BeforeRibbonTabSelected, beforeArgs);
                            // EnforceOffice2007Resolution makes the change ignore Cancel. Example:
                            // if a handler sets Cancel to true and EnforceOffice2007Resolution is
                            // false, selectedTab is unchanged and AfterRibbonTabSelected does not
                            // fire. If it is true, the selection proceeds and the event fires.
                            if (tbsMgr.EnforceOffice2007Resolution || false == beforeArgs.Cancel)
                            {
                                this.selectedTab = tab;
                                tbsMgr.FireEvent(ToolbarEventIds.AfterRibbonTabSelected, new RibbonTabEventArgs(tab));
                            }
                        }
                        else
                            this.selectedTab = tab;
                    }
                }

                // Scrolls the tab into view only when the selection took effect, differs from the
                // previous tab, and the manager is not loading.
                if (this.selectedTab == tab)
                {
                    if (oldSelectedTab != tab && !this.ToolbarsManager.Loading)
                        this.BringIntoView(tab, false, false);
                }

                // On a legacy-minimized ribbon, selecting a tab can drop the ribbon down. Since &&
                // binds tighter than ||, the condition reads as no agent, or an agent that is
                // neither opening nor open, which prevents a second drop-down.
                if (expandRibbonIfCollapsed && this.IsMinimized_Legacy)
                {
                    if (this.tabMenuAgent == null || !this.tabMenuAgent.IsOpening && !this.tabMenuAgent.IsOpen)
                        this.DropDown();
                }
            }
            finally
            {
                this.isSettingSelectingTab = oldIsSettingSelectingTab;
            }

            this.NotifyPropChange(PropertyIds.SelectedTab);
        }

        #endregion // SetSelectedTab

        #region SelectTabViaDesigner

        /// <summary>
        /// Selects a tab from design-time code through the tab manager without raising selection
        /// events. While the customize dialog is active, the dialog is told which tab is now
        /// SelectedTab.
        /// </summary>
        internal void SelectTabViaDesigner( ITabItem tabItem )
        {
            this.InitializeTabManagerSelectedTab(tabItem, false);

            if (this.TabManager.SelectedTabItem != null && this.toolbarsManager != null && this.toolbarsManager.Customizing)
                this.toolbarsManager.CustomizeDialog.OnTabClicked( this.SelectedTab );
        }

        #endregion // SelectTabViaDesigner 

        #region ToggleItemWithFocus

        /// <summary>
        /// Toggles keyboard focus mode. With nothing focused, it focuses the first available item
        /// and returns whether one was found. With something focused, it clears focus and returns
        /// true.
        /// </summary>
        internal bool ToggleItemWithFocus( )
        {
            if ( this.itemWithFocus == null )
            {
                RibbonItem newItemWithFocus = null;

                // First choice is the selected tab item, which requires the ribbon to be expanded,
                // at least one visible tab and a selected tab.
                if ( !this.IsMinimized_Legacy && this.Tabs.VisibleTabsCount > 0 && this.SelectedTab != null)
                    newItemWithFocus = new RibbonItem( RibbonItemType.TabItem, this.SelectedTab );

                if ( newItemWithFocus == null )
                {
                    // Second choice, in order: the application menu when the file menu style
                    // resolves to ApplicationMenu, else the system menu if shown in the caption,
                    // else an item created by CreateQatItem, which may be null.
                    if ( FileMenuStyle.ApplicationMenu == this.FileMenuStyleResolved )
                        newItemWithFocus = new RibbonItem( RibbonItemType.ApplicationMenu, this );
                    else if ( this.IsSystemMenuVisibleInCaption( true ) )
                        newItemWithFocus = new RibbonItem( RibbonItemType.SystemMenu, this );
                    else
                        newItemWithFocus = this.CreateQatItem( true, null, true, true );
                }

                // Last fallback is the tab item toolbar. If this is also null,
                // SetItemWithFocus(null) leaves nothing focused and the method returns false.
                if ( newItemWithFocus == null )
                    newItemWithFocus = this.CreateTabItemToolbarItem( true, null );

                this.SetItemWithFocus( newItemWithFocus );

                return this.itemWithFocus != null;
            }

            this.SetItemWithFocus( null );
            return true;
        }

        #endregion // ToggleItemWithFocus

        #region VerifyContextualTabs

        /// <summary>
        /// Verifies that the tabs in contextual groups  don't get out of sync with their containing group's Tabs collection.
        /// </summary>
        internal void VerifyContextualTabs()
        {
            // First pass removes from each contextual group's Tabs every entry with a negative
            // Index or whose ContextualTabGroup is a different group.
            for ( int j = 0; j < this.ContextualTabGroups.Count; ++j )
            {
                ContextualTabGroup group = this.ContextualTabGroups[j];

                // Verify that the contextual groups are up to date.
                // 
                int i = group.Tabs.Count - 1;
                // Walks backwards so RemoveAt does not shift entries still to be visited. Example:
                // with 3 tabs, removing index 2 leaves indexes 1 and 0 where they were.
                while ( i >= 0 )
                {
                    if ( group.Tabs[i].Index < 0 || group.Tabs[i].ContextualTabGroup != group )
                        group.Tabs.RemoveAt( i );
                    --i;
                }
            }

            // Verify that the regular tabs reference the proper contextual tab groups.
            // 
            for ( int i = 0; i < this.Tabs.Count; ++i )
            {
                // Second pass runs after the pruning. A tab whose group has a negative Index or
                // belongs to another ribbon loses its group reference. Otherwise, a tab with a
                // negative ContextualTabGroupIndex is appended to its group's Tabs.
                RibbonTab tab = this.Tabs[i];

                if ( tab.ContextualTabGroup != null )
                {
                    if ( tab.ContextualTabGroup.Index < 0 || tab.ContextualTabGroup.Ribbon != this )
                        tab.ContextualTabGroup = null;
                    else if ( tab.ContextualTabGroupIndex < 0 )
                        tab.ContextualTabGroup.Tabs.Add( tab );
                }
            }
        }

        #endregion // VerifyContextualTabs

        #endregion Internal Methods


        #endregion Methods
    }


    #endregion // Ribbon Class

}
