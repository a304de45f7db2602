/*
 * Fills in the default appearance values that an explorer bar group still lacks for its headers,
 * item areas, scroll buttons and navigation overflow buttons. There is one method per look (XP,
 * Office 2000, Office 2003, Visual Studio 2005), plus shared "All" passes. Every method takes an
 * AppearanceData and a set of requested property flags by reference. The inline blocks give a
 * property a value only when its flag is still requested and the appearance has not already set
 * it, then clear that flag. UltraExplorerBarUtility.SetAppearanceColor is handed the same ref
 * flags in turn. Within a method, values for a particular state (pressed, hot-tracked, selected,
 * active, edit mode) are tried before the plain fallback values.
 */
using System.Runtime.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;																						
using System.Windows.Forms;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;







using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.Notifications;
using Infragistics.Win.Design;

namespace Infragistics.Win.UltraWinExplorerBar
{
	public partial class UltraExplorerBarGroup : KeyedSubObjectBase, ISelectableItem, ISerializable, INotificationBadgeProvider
    {
		#region Private/internal methods

		#region Scroll Buttons

		#region ResolveRemainingScrollButtonAppearanceDefaults_XP

        /// <summary>
        /// Supplies XP-look scroll button defaults: a light-to-control system color gradient,
        /// disabled colors, text colors, a 3D border base, a vertical gradient and an opaque back
        /// color. It returns at once when nothing is requested or the group is not attached to an
        /// explorer bar.
        /// </summary>
        internal void ResolveRemainingScrollButtonAppearanceDefaults_XP(ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps)
		{
			// An empty flag set means every property is already resolved, so there is nothing to
			// fill in.
			if (0 == requestedProps)
				return;

			UltraExplorerBar explorerBar = this.ExplorerBar;

			if (explorerBar == null)
				return;

			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, SystemColors.ControlLightLight);
			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor2, SystemColors.Control);
			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColorDisabled, SystemColors.ControlLightLight);
			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColorDisabled2, SystemColors.Control);
			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.ForeColor, SystemColors.ControlText);
			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.ForeColorDisabled, SystemColors.GrayText);

			// BorderColor3DBase follows the second gradient color when the appearance has no
			// explicit gradient style of its own. That is the case where the vertical default
			// below will apply. Otherwise it follows BackColor.
			Color borderDefault;
			// This reads BackColor and BackColor2 after the calls above, so it sees either the
			// caller's colors or the system defaults just applied. For example, with nothing set,
			// BackColor2 resolves to SystemColors.Control and the border base becomes Control as
			// well.
			if (null != explorerBar && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
				borderDefault = appearance.BackColor2;
			else
				borderDefault = appearance.BackColor;

            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BorderColor3DBase, borderDefault);

            // This test is repeated throughout the file: the property must still be requested and
            // not already set on the appearance. The flag is then removed so that no later step
            // overrides the value.
            if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
            {
                appearance.BackGradientStyle = GradientStyle.Vertical;
                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
            }

			// An explicitly set alpha on the appearance is left untouched; only a still-requested,
			// unset alpha becomes opaque.
			if ((requestedProps & AppearancePropFlags.BackColorAlpha) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColorAlpha))
			{
				appearance.BackColorAlpha = Alpha.Opaque;
				requestedProps &= ~AppearancePropFlags.BackColorAlpha;
			}
		}

		#endregion ResolveRemainingScrollButtonAppearanceDefaults_XP

		#region ResolveRemainingNavigationOverflowButtonAppearanceDefaults_XP

		/// <summary>
		/// Static because it needs no group state: the overflow button's back color defaults to
		/// transparent in the XP look, and nothing else is filled in here.
		/// </summary>
		internal static void ResolveRemainingNavigationOverflowButtonAppearanceDefaults_XP(ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps)
		{
			if (0 == requestedProps)
				return;

			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, Color.Transparent);
		}

		#endregion ResolveRemainingNavigationOverflowButtonAppearanceDefaults_XP

		#region ResolveRemainingItemAreaAppearanceDefaults_Office2000

		/// <summary>
		/// The Office 2000 item area only gets the standard control back color. The innerArea
		/// argument does not change the result.
		/// </summary>
		internal void ResolveRemainingItemAreaAppearanceDefaults_Office2000(ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps, bool innerArea)
		{
			if (0 == requestedProps)
				return;

			UltraExplorerBar explorerBar = this.ExplorerBar;

			// When the group is not yet attached to an explorer bar, no default is applied and the
			// BackColor flag stays requested.
			if (explorerBar == null)
				return;

			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, Control.DefaultBackColor);
		}

		#endregion ResolveRemainingItemAreaAppearanceDefaults_Office2000

		#region ResolveRemainingItemAreaAppearanceDefaults_Office2003

		/// <summary>
		/// The Office 2003 item area takes its back color from the Office 2003 navigation pane
		/// palette. Unlike the Office 2000 version, this works without an owning explorer bar, and
		/// innerArea has no effect here either.
		/// </summary>
		internal void ResolveRemainingItemAreaAppearanceDefaults_Office2003(ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps, bool innerArea)
		{
			if (0 == requestedProps)
				return;

			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, Office2003Colors.OutlookNavPaneItemAreaBackcolor);
		}

		#endregion ResolveRemainingItemAreaAppearanceDefaults_Office2003

		#region ResolveRemainingHeaderAppearanceDefaults_Office2000

		/// <summary>
		/// Office 2000 headers are flat: they use the control back color with no second gradient
		/// color and no gradient style. When the header is hot-tracked, the hot-track system color
		/// is offered for the text first.
		/// </summary>
		internal void ResolveRemainingHeaderAppearanceDefaults_Office2000(ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps)
		{
			if (0 == requestedProps)
				return;

			// This comes before the general ForeColor default below. Once a hot-tracked header's
			// ForeColor is filled here, the later ControlText call finds the flag already handled.
			if (this.IsHeaderHotTracking)
			{
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.ForeColor, SystemColors.HotTrack);
			}

			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, Control.DefaultBackColor);
			// Color.Empty is given as the second color so that no gradient partner is supplied;
			// this matches the GradientStyle.None default set below.
			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor2, Color.Empty);
			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColorDisabled, Control.DefaultBackColor);
			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.ForeColor, SystemColors.ControlText);
			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.ForeColorDisabled, SystemColors.GrayText);

			if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
			{
				appearance.BackGradientStyle = GradientStyle.None;
				requestedProps &= ~AppearancePropFlags.BackGradientStyle;
			}
		}

		#endregion ResolveRemainingHeaderAppearanceDefaults_Office2000

		#region ResolveRemainingNavigationOverflowButtonAppearanceDefaults_Office2000

		/// <summary>
		/// Identical in effect to the XP overflow button method: only a transparent back color is
		/// supplied.
		/// </summary>
		internal static void ResolveRemainingNavigationOverflowButtonAppearanceDefaults_Office2000(ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps)
		{
			if (0 == requestedProps)
				return;

			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, Color.Transparent);
		}

		#endregion ResolveRemainingNavigationOverflowButtonAppearanceDefaults_Office2000

		#region ResolveRemainingHeaderAppearanceDefaults_Office2003
		/// <summary>
		/// Office 2003 header defaults follow a fixed order. First come the pressed or hot-tracked
		/// colors, then the selected colors, and finally either the navigation pane header set or
		/// the ordinary group header set. The navigation pane header (isNavigationPaneHeader) skips
		/// the hot and selected colors entirely and gets its own larger Arial font.
		/// </summary>
		internal void ResolveRemainingHeaderAppearanceDefaults_Office2003(ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps, bool isHotTracking, bool isSelected, bool isNavigationPaneHeader)
		{
			if (0 == requestedProps)
				return;

			// explorerBar is used only for DPI scaling of the font sizes further down; there is no
			// null check before that use.
			UltraExplorerBar explorerBar = this.ExplorerBar;

			// A hot-tracked header counts as pressed when it is also selected, or when the left
			// mouse button is down at the moment of resolving. Control.MouseButtons reads the
			// current global button state, so the same header can resolve differently from one
			// paint to the next.
			if (isHotTracking && false == isNavigationPaneHeader)
			{
				if (isSelected || (Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left)
				{
					// Pressed gradient runs dark-to-light, the reverse of the hot-tracked gradient
					// in the else branch, so the header looks pushed in.
					UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
						AppearancePropFlags.BackColor, Office2003Colors.OutlookNavPanePressedGroupHeaderGradientDark);
					UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
						AppearancePropFlags.BackColor2, Office2003Colors.OutlookNavPanePressedGroupHeaderGradientLight);
					UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
						AppearancePropFlags.ForeColor, Office2003Colors.OutlookNavPanePressedGroupHeaderForecolor);
				}
				else
				{
					UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
						AppearancePropFlags.BackColor, Office2003Colors.OutlookNavPaneHotGroupHeaderGradientLight);
					UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
						AppearancePropFlags.BackColor2, Office2003Colors.OutlookNavPaneHotGroupHeaderGradientDark);
					UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
						AppearancePropFlags.ForeColor, Office2003Colors.OutlookNavPaneHotGroupHeaderForecolor);
				}
			}

			// Selected colors are offered after the hot-tracked ones. For a header that is both
			// hot and selected, the pressed branch above has already been taken, because
			// isSelected makes it count as pressed.
			if (isSelected && false == isNavigationPaneHeader)
			{
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
					AppearancePropFlags.BackColor, Office2003Colors.OutlookNavPaneSelectedGroupHeaderGradientLight);
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
					AppearancePropFlags.BackColor2, Office2003Colors.OutlookNavPaneSelectedGroupHeaderGradientDark);
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
					AppearancePropFlags.ForeColor, Office2003Colors.OutlookNavPaneSelectedGroupHeaderForecolor);
			}

			// The navigation pane header always uses the "current group" colors and a bold
			// 13-point Arial font scaled for DPI. It receives no cursor default.
			if (isNavigationPaneHeader)
			{
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
					AppearancePropFlags.BackColor, Office2003Colors.OutlookNavPaneCurrentGroupHeaderGradientLight);
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
					AppearancePropFlags.BackColor2, Office2003Colors.OutlookNavPaneCurrentGroupHeaderGradientDark);
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
					AppearancePropFlags.BackColorDisabled, SystemColors.Control);
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
					AppearancePropFlags.ForeColor, Office2003Colors.OutlookNavPaneCurrentGroupHeaderForecolor);
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
					AppearancePropFlags.ForeColorDisabled, SystemColors.GrayText);

				if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
				{
					appearance.BackGradientStyle = GradientStyle.Vertical;
					requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}

				if ((requestedProps & AppearancePropFlags.FontName) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.FontName))
				{
					appearance.FontData.Name = "Arial";
					requestedProps &= ~AppearancePropFlags.FontName;
				}

				if ((requestedProps & AppearancePropFlags.FontSize) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.FontSize))
				{
					// The point size is scaled for the explorer bar's DPI rather than used as a
					// raw 13; the scaling itself happens in DpiUtilities.ConvertToScaledDpi.
					appearance.FontData.SizeInPoints = DpiUtilities.ConvertToScaledDpi(explorerBar, 13);
					requestedProps &= ~AppearancePropFlags.FontSize;
				}

				if ((requestedProps & AppearancePropFlags.FontBold) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.FontBold))
				{
					appearance.FontData.Bold = DefaultableBoolean.True;
					requestedProps &= ~AppearancePropFlags.FontBold;
				}
			}
			else
			{
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
					AppearancePropFlags.BackColor, Office2003Colors.OutlookNavPaneGroupHeaderGradientLight);
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
					AppearancePropFlags.BackColor2, Office2003Colors.OutlookNavPaneGroupHeaderGradientDark);
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
					AppearancePropFlags.BackColorDisabled, SystemColors.Control);
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
					AppearancePropFlags.ForeColor, Office2003Colors.OutlookNavPaneGroupHeaderForecolor);
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
					AppearancePropFlags.ForeColorDisabled, SystemColors.GrayText);

				if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
				{
					appearance.BackGradientStyle = GradientStyle.Vertical;
					requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}

				if ((requestedProps & AppearancePropFlags.FontName) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.FontName))
				{
					appearance.FontData.Name = "Tahoma";
					requestedProps &= ~AppearancePropFlags.FontName;
				}

				if ((requestedProps & AppearancePropFlags.FontSize) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.FontSize))
				{
					appearance.FontData.SizeInPoints = DpiUtilities.ConvertToScaledDpi(explorerBar, 8.25f);
					requestedProps &= ~AppearancePropFlags.FontSize;
				}

				if ((requestedProps & AppearancePropFlags.FontBold) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.FontBold))
				{
					appearance.FontData.Bold = DefaultableBoolean.True;
					requestedProps &= ~AppearancePropFlags.FontBold;
				}

				if ((requestedProps & AppearancePropFlags.Cursor) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.Cursor))
				{
					appearance.Cursor = Cursors.Hand;
					requestedProps &= ~AppearancePropFlags.Cursor;
				}
			}
		}

		#endregion ResolveRemainingHeaderAppearanceDefaults_Office2003

		#region ResolveRemainingNavigationOverflowButtonAppearanceDefaults_Office2003

		/// <summary>
		/// Static counterpart of the Office 2003 header logic for the overflow button. Pressed
		/// (selected or left button down) and hot gradients are offered first, then the selected
		/// gradient, then a single fallback back color. Only the gradient style is fixed at
		/// Vertical; fonts and text colors are not touched.
		/// </summary>
		internal static void ResolveRemainingNavigationOverflowButtonAppearanceDefaults_Office2003(ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps, bool isHotTracking, bool isSelected)
		{
			if (0 == requestedProps)
				return;

			if (isHotTracking)
			{
				// As with headers, pressed reverses the gradient direction: dark first, then
				// light.
				if (isSelected || (Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left)
				{
					UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
						AppearancePropFlags.BackColor, Office2003Colors.OutlookNavPanePressedOverflowButtonGradientDark);
					UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
						AppearancePropFlags.BackColor2, Office2003Colors.OutlookNavPanePressedOverflowButtonGradientLight);
				}
				else
				{
					UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
						AppearancePropFlags.BackColor, Office2003Colors.OutlookNavPaneHotOverflowButtonGradientLight);
					UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
						AppearancePropFlags.BackColor2, Office2003Colors.OutlookNavPaneHotOverflowButtonGradientDark);
				}
			}

			if (isSelected)
			{
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
					AppearancePropFlags.BackColor, Office2003Colors.OutlookNavPaneSelectedOverflowButtonGradientLight);
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
					AppearancePropFlags.BackColor2, Office2003Colors.OutlookNavPaneSelectedOverflowButtonGradientDark);
			}

			// The fallback BackColor and disabled back color come last, after any state-specific
			// colors above.
			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
				AppearancePropFlags.BackColor, Office2003Colors.OutlookNavPaneOverflowButtonBackcolor);
			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
				AppearancePropFlags.BackColorDisabled, SystemColors.Control);

			if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
			{
				appearance.BackGradientStyle = GradientStyle.Vertical;
				requestedProps &= ~AppearancePropFlags.BackGradientStyle;
			}
		}

		#endregion ResolveRemainingNavigationOverflowButtonAppearanceDefaults_Office2003

		#region ResolveRemainingScrollButtonAppearanceDefaults_Office2000
        /// <summary>
        /// Office 2000 scroll buttons mirror the Office 2000 header: flat control back color, no
        /// second color, no gradient and an opaque alpha. No owning explorer bar is needed.
        /// </summary>
        internal void ResolveRemainingScrollButtonAppearanceDefaults_Office2000(ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps)
		{
			if (0 == requestedProps)
				return;

			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, Control.DefaultBackColor);
			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor2, Color.Empty);
			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColorDisabled, Control.DefaultBackColor);
			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.ForeColor, SystemColors.ControlText);
			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.ForeColorDisabled, SystemColors.GrayText);

			if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
			{
				appearance.BackGradientStyle = GradientStyle.None;
				requestedProps &= ~AppearancePropFlags.BackGradientStyle;
			}
			
			if ((requestedProps & AppearancePropFlags.BackColorAlpha) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColorAlpha))
			{
				appearance.BackColorAlpha = Alpha.Opaque;
				requestedProps &= ~AppearancePropFlags.BackColorAlpha;
			}
		}
		#endregion ResolveRemainingScrollButtonAppearanceDefaults_Office2000
		#region ResolveRemainingScrollButtonAppearanceDefaults_Office2003
		/// <summary>
		/// Office 2003 scroll buttons use the toolbar gradient, a transparent border and system
		/// text colors. The gradient style depends on whether the group is enabled.
		/// </summary>
		internal void ResolveRemainingScrollButtonAppearanceDefaults_Office2003(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (0 == requestedProps)
				return;

			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
				AppearancePropFlags.BackColor, Office2003Colors.ToolbarGradientLight);
			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
				AppearancePropFlags.BackColor2, Office2003Colors.ToolbarGradientDark);
			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
				AppearancePropFlags.BorderColor, Color.Transparent);
			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
				AppearancePropFlags.BackColorDisabled, SystemColors.Control);
			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
				AppearancePropFlags.ForeColor, SystemColors.ControlText);
			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, 
				AppearancePropFlags.ForeColorDisabled, SystemColors.GrayText);


			if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
			{
                // A disabled group gets GradientStyle.None, so only the single back color shows.
                // An enabled group draws the toolbar gradient vertically.
                appearance.BackGradientStyle = EnabledResolved ? GradientStyle.Vertical : GradientStyle.None;
				requestedProps &= ~AppearancePropFlags.BackGradientStyle;
			}

			if ((requestedProps & AppearancePropFlags.BackColorAlpha) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColorAlpha))
			{
				appearance.BackColorAlpha = Alpha.Opaque;
				requestedProps &= ~AppearancePropFlags.BackColorAlpha;
			}
		}
		#endregion ResolveRemainingScrollButtonAppearanceDefaults_Office2003

		#endregion Scroll Buttons

		#region ResolveRemainingHeaderAppearanceDefaults_All

		/// <summary>
		/// Shared alignment, trimming and cursor defaults for group headers in every look. There is
		/// no early return on an empty flag set; each block tests its own flag, so an empty set
		/// simply changes nothing.
		/// </summary>
		internal void ResolveRemainingHeaderAppearanceDefaults_All(ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps)
		{
			UltraExplorerBar explorerBar = this.ExplorerBar;

			if (explorerBar == null)
				return;

			if ((requestedProps & AppearancePropFlags.TextHAlign) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
			{
				// Left-aligned text is used for the toolbox, explorer bar, Outlook navigation pane
				// and Visual Studio 2005 toolbox styles; any other style centers the header text.
				if (explorerBar == null || explorerBar.IsToolboxStyle || explorerBar.IsExplorerBarStyle || explorerBar.IsOutlookNavigationPaneStyle || explorerBar.IsVisualStudio2005ToolboxStyle)
					appearance.TextHAlign = HAlign.Left;
				else
					appearance.TextHAlign = HAlign.Center;

				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if ((requestedProps & AppearancePropFlags.TextVAlign) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}
			
			if ((requestedProps & AppearancePropFlags.ImageHAlign) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign))
			{
				// The image is centered only when the Outlook navigation pane style is in use and
				// the pane is collapsed; otherwise it sits at the left.
				bool isCollapsed = explorerBar == null ? false : explorerBar.IsOutlookNavigationPaneStyle && explorerBar.IsNavigationPaneCollapsed;

				appearance.ImageHAlign = isCollapsed ? HAlign.Center : HAlign.Left;
				requestedProps &= ~AppearancePropFlags.ImageHAlign;
			}

			if ((requestedProps & AppearancePropFlags.ImageVAlign) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign))
			{
				// && binds tighter than ||, so this reads as "no explorer bar, or explorer bar
				// view style with large header images". Only that case puts the image at the
				// bottom; every other case centers it vertically.
				if (explorerBar == null || explorerBar.IsViewStyleExplorerBar && explorerBar.UseLargeGroupHeaderImagesResolved)
					appearance.ImageVAlign = VAlign.Bottom;
				else
					appearance.ImageVAlign = VAlign.Middle;

				requestedProps &= ~AppearancePropFlags.ImageVAlign;
			}

			if ((requestedProps & AppearancePropFlags.TextTrimming) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.TextTrimming))
			{
				// Long header text is cut with an ellipsis at a character boundary, limited to the
				// lines that fit.
				appearance.TextTrimming = TextTrimming.EllipsisCharacterWithLineLimit;
				requestedProps &= ~AppearancePropFlags.TextTrimming;
			}

            // The cursor default applies only in listbar style. A disabled group gets the default
            // arrow, so it does not look clickable.
            if (explorerBar != null && explorerBar.IsListbarStyle && (requestedProps & AppearancePropFlags.Cursor) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.Cursor))
            {
                appearance.Cursor = this.EnabledResolved ? Cursors.Hand : Cursors.Default;
                requestedProps &= ~AppearancePropFlags.Cursor;
            }
		}

		#endregion ResolveRemainingHeaderAppearanceDefaults_All
		#region ResolveRemainingNavigationOverflowButtonAppearanceDefaults_All

		/// <summary>
		/// Static, and takes the group explicitly, because it may run with no group at all. With a
		/// group, the image comes from the group's own resolved header appearance. The image is
		/// placed left, and its vertical alignment follows the same large-image rule as headers.
		/// </summary>
		internal static void ResolveRemainingNavigationOverflowButtonAppearanceDefaults_All(ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps, UltraExplorerBarGroup group)
		{
			if (null != group && (requestedProps & AppearancePropFlags.Image) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.Image))
			{
                // A fresh AppearanceData and a request for Image alone ensure that only the
                // header's image is looked up. The button's own appearance and its other flags
                // stay untouched by the header resolution.
                AppearanceData temp = new AppearanceData();

				AppearancePropFlags requestPropsConverted = AppearancePropFlags.Image;
				// The header image is resolved for the overflow button's hot-tracking and selected
				// state, and at the size the explorer bar uses for overflow button images.
				group.ResolveHeaderAppearance(ref temp, ref requestPropsConverted, false,
					group.IsNavigationOverflowButtonHotTracking, false, group.Selected, group.ExplorerBar.UseLargeNavigationOverflowButtonImages, false);

				// When the header resolves no image, the Image flag is left requested so that a
				// later step can still supply one.
				if (temp.Image != null)
				{
					appearance.Image = temp.Image;
                    requestedProps &= ~AppearancePropFlags.Image; 
				}
			}
			
			if ((requestedProps & AppearancePropFlags.ImageHAlign) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign))
			{
				appearance.ImageHAlign = HAlign.Left;
				requestedProps &= ~AppearancePropFlags.ImageHAlign;
			}

			if ((requestedProps & AppearancePropFlags.ImageVAlign) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign))
			{
				// With no group there is no explorer bar to consult, so the image goes to the
				// bottom, the same result as the explorer bar null case below.
				if (group == null)
					appearance.ImageVAlign = VAlign.Bottom;
				else if (group.ExplorerBar == null || group.ExplorerBar.IsViewStyleExplorerBar && group.ExplorerBar.UseLargeGroupHeaderImagesResolved)
					appearance.ImageVAlign = VAlign.Bottom;
				else
					appearance.ImageVAlign = VAlign.Middle;

				requestedProps &= ~AppearancePropFlags.ImageVAlign;
			}
		}

		#endregion ResolveRemainingNavigationOverflowButtonAppearanceDefaults_All
		#region ResolveRemainingHeaderAppearanceDefaults_VisualStudio2005

		/// <summary>
		/// Visual Studio 2005 header defaults take their colors from the shared
		/// VisualStudio2005ColorTable. Navigation pane style groups that are not the pane header
		/// first get hot, pressed and selected back colors and a hand cursor. Edit mode then forces
		/// white, and after that the active, toolbox or plain back color is applied. Border, text,
		/// disabled colors, gradient and a bold 8-point Tahoma font scaled for DPI finish the pass.
		/// </summary>
		internal void ResolveRemainingHeaderAppearanceDefaults_VisualStudio2005(ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps, bool isHotTracking, bool isSelected, bool isNavigationPaneHeader)
		{
			if (0 == requestedProps)
				return;

			UltraExplorerBar explorerBarResolved = this.ExplorerBar;

			if (this.ExplorerBar == null)
				return;

			VisualStudio2005ColorTable colorTable = VisualStudio2005ColorTable.Colors;

			if (explorerBarResolved.IsOutlookNavigationPaneStyle && false == isNavigationPaneHeader)
			{
				if (isHotTracking)
				{
					// Pressed means selected, or the left mouse button down at resolve time, the
					// same rule as in the Office 2003 header.
					if (isSelected || (Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left)
					{
						UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
							AppearancePropFlags.BackColor, colorTable.ToolboxItemHotTrackingAndCheckedBackColor);
					}
					else
					{
						UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
							AppearancePropFlags.BackColor, colorTable.ToolboxItemHotTrackingBackColor);
					}
				}

				if (isSelected)
				{
					UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
						AppearancePropFlags.BackColor, colorTable.ToolboxItemCheckedBackColor);
				}

				if ((requestedProps & AppearancePropFlags.Cursor) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.Cursor))
				{
					appearance.Cursor = Cursors.Hand;
					requestedProps &= ~AppearancePropFlags.Cursor;
				}
			}

			// In edit mode both gradient colors are offered as white, so the header shows a solid
			// white background. They come before the active and toolbox colors below, which are
			// tried only afterwards.
			if (this.IsInEditMode)
			{
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, Color.White);
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor2, Color.White);
			}

			// An active group that is not the navigation pane header gets the checked-item back
			// color with no second gradient color from this branch. The toolbox gradient is
			// reserved for inactive headers in the Visual Studio 2005 toolbox style.
			if (Active && false == isNavigationPaneHeader)
			{
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
					AppearancePropFlags.BackColor, colorTable.ToolboxItemCheckedBackColor);
			}
			else if (explorerBarResolved.IsVisualStudio2005ToolboxStyle)
			{
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
					AppearancePropFlags.BackColor, colorTable.ToolboxGroupHeaderGradientLight);
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
					AppearancePropFlags.BackColor2, colorTable.ToolboxGroupHeaderBackColor);

				// The toolbox branch chooses Vertical here. Because the flag is cleared, the
				// Horizontal default further down applies only to the other two branches.
				if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
				{
					appearance.BackGradientStyle = GradientStyle.Vertical;
					requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}
			}
			else
			{
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
					AppearancePropFlags.BackColor, colorTable.ToolboxGroupHeaderBackColor);
			}

			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
				AppearancePropFlags.BackColorDisabled, SystemColors.ControlLightLight);
			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
				AppearancePropFlags.BackColorDisabled2, SystemColors.Control);

			// Only an active group that is not the pane header gets a visible item border; all
			// other headers get a transparent border color.
			if (false == isNavigationPaneHeader && this.Active)
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
					AppearancePropFlags.BorderColor, colorTable.ToolboxItemBorderColor);
			else
				UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
					AppearancePropFlags.BorderColor, Color.Transparent);

			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
				AppearancePropFlags.ForeColor, SystemColors.ControlText);
			UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
				AppearancePropFlags.ForeColorDisabled, SystemColors.GrayText);

			if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
			{
				appearance.BackGradientStyle = GradientStyle.Horizontal;
				requestedProps &= ~AppearancePropFlags.BackGradientStyle;
			}

			if ((requestedProps & AppearancePropFlags.FontName) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.FontName))
			{
				appearance.FontData.Name = "Tahoma";
				requestedProps &= ~AppearancePropFlags.FontName;
			}

			if ((requestedProps & AppearancePropFlags.FontBold) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.FontBold))
			{
				appearance.FontData.Bold = DefaultableBoolean.True;
				requestedProps &= ~AppearancePropFlags.FontBold;
			}

			if ((requestedProps & AppearancePropFlags.FontSize) != 0 && false == appearance.HasPropertyBeenSet(AppearancePropFlags.FontSize))
			{
				// Scaled for the explorer bar's DPI. explorerBarResolved is the same instance
				// checked for null at the top, so it is non-null here.
				appearance.FontData.SizeInPoints = DpiUtilities.ConvertToScaledDpi(explorerBarResolved, 8f);
				requestedProps &= ~AppearancePropFlags.FontSize;
			}
		}
        #endregion ResolveRemainingHeaderAppearanceDefaults_VisualStudio2005
        #endregion Private/internal methods
    }
}
