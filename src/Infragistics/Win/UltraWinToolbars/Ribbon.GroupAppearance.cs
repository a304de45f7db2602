/*
 * Resolves the appearance of a ribbon group's collapsed button and of its caption, and keeps the
 * ribbon's layout in step with the form caption and the container size. Both resolve methods build
 * the result in layers. First come the group's customized images. Next come per-state appearances
 * from the group, tab, contextual tab group and ribbon settings, interleaved with the style role
 * as the resolution order dictates. Then the manager's own appearance is merged, and last come
 * hard-coded defaults for the current toolbar style. A layer fills a property only if it is still
 * flagged in requestedProps and not yet set, and clears the flag once it supplies the value, so
 * earlier layers win. The instance helper gathers the four settings objects and walks parallel
 * id/state arrays, handing each pair to the static helper.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Infragistics.Shared;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.ComponentModel.Design.Serialization;
using Infragistics.Win.Notifications;
using Infragistics.Win.UIAutomation;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// An object that stores appearance information for the UltraToolbarsManager
	/// </summary>
	public partial class Ribbon : Infragistics.Shared.SubObjectBase, ISerializable, IDeserializationCallback, IKeyTipContainer, INotificationBadgeSettingsOwner, IProvideUIAutomation
	{
		#region Methods

		#region Resolution

		#region Group Resolution

		#region ResolveGroupButtonAppearance
		/// <summary>
		/// Fills appearance for the collapsed group button in the given element state, consuming
		/// the flags it satisfies from requestedProps. A null group is accepted: image overrides
		/// and popup state are skipped, and the ribbon-level role and settings are used instead.
		/// </summary>
		internal void ResolveGroupButtonAppearance( RibbonGroup group, UIElementButtonState state, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Image is handled only when requested and not already set. A customized image is
			// preferred over a stock one. Clearing the flag stops the role, settings and defaults
			// below from replacing it.
			if (group != null && 0 != (requestedProps & AppearancePropFlags.Image) && !appearance.HasPropertyBeenSet(AppearancePropFlags.Image))
			{
				if (group.ShouldSerializeRibbonCustomizedCollapsedImage())
				{
					appearance.Image = group.RibbonCustomizedCollapsedImage;
					requestedProps &= ~AppearancePropFlags.Image;
				}
				else if (group.ShouldSerializeRibbonCustomizedStockCollapsedImage())
				{
					appearance.Image = group.RibbonCustomizedStockCollapsedImage;
					requestedProps &= ~AppearancePropFlags.Image;
				}
			}

			// Resolve the Role first; RibbonGroups provide the UIRole to use
			AppStyling.UIRole role;
			
			// Without a group there is no per-group role, so the manager's generic collapsed-group
			// role is looked up.
			if (null == group)
				role = StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.RibbonGroupCollapsed);
			else
				role = group.UIRoleCollapsed;

			// An open or opening group popup is treated as pressed, because the button doesn't receive
			// mouse down events after opening a popup.
			bool isPressed = Utilities.IsPressed(state) || (group != null && (group.IsGroupPopupOpen || group.IsGroupPopupOpening ));
			// Hot tracking counts only if the ribbon allows it, and the pressed test runs first in
			// every branch below, so a pressed button never takes the hot-tracked look.
			bool isHotTracked = Utilities.IsHotTracked( state ) && this.CanHotTrack( null );
			
			RibbonGroupSettings.AppearanceIds[] ids;
			AppStyling.RoleState[] states;

			// The ids and states arrays are parallel and must have equal length, because the
			// helper indexes both with the same i. Pressed resolves PressedCollapsed with the
			// Pressed role state first, then Collapsed with Normal, so pressed values win and
			// plain collapsed values fill the gaps.
			if (isPressed)
			{
				ids = new RibbonGroupSettings.AppearanceIds[] { RibbonGroupSettings.AppearanceIds.PressedCollapsed,
					RibbonGroupSettings.AppearanceIds.Collapsed };
				states = new AppStyling.RoleState[] {AppStyling.RoleState.Pressed, AppStyling.RoleState.Normal};
			}
			else if (isHotTracked)
			{
				ids = new RibbonGroupSettings.AppearanceIds[] { RibbonGroupSettings.AppearanceIds.HotTrackCollapsed,
					RibbonGroupSettings.AppearanceIds.Collapsed };
				states = new AppStyling.RoleState[] {AppStyling.RoleState.HotTracked, AppStyling.RoleState.Normal};
			}
			else
			{
				ids = new RibbonGroupSettings.AppearanceIds[] { RibbonGroupSettings.AppearanceIds.Collapsed };
				states = new AppStyling.RoleState[] { AppStyling.RoleState.Normal };
			}

			// Passing false skips the settings' general Appearance and the extra Normal role pass,
			// so only the per-state collapsed appearances and role states contribute.
			this.ResolveGroupAppearanceHelper( group, ids, states, role, ref appearance, ref requestedProps, false );

			// Determine if we're using the Ordering to apply control info after
			// the style
			AppStyling.ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder( this.ToolbarsManager );

			// The AllRender flags are hidden from the merge and then restored, so the manager's
			// Appearance can supply only properties outside AllRender. Render properties such as
			// colors stay requested for the style defaults below.
			if ( resolutionOrder.UseControlInfo && this.ToolbarsManager.HasAppearance )
			{
				AppearancePropFlags controlInfoProps = requestedProps & AppearancePropFlags.AllRender; // (the core's appearances have no content padding flag)
				requestedProps &= ~controlInfoProps;
				this.toolbarsManager.Appearance.MergeData( ref appearance, ref requestedProps );
				requestedProps |= controlInfoProps;
			}

			#region Modify Appearance

			// Each default block below runs only if its flag is still requested and the property
			// is unset, and then clears the flag. For a style with no block, those properties stay
			// requested for the caller.
			ToolbarStyle usage = this.ToolbarsManager.StyleResolved;

			// Back colors pick pressed, hot-tracked or normal gradients. The border colors check
			// only hot tracking, so a pressed button that is not hot-tracked gets the normal
			// border.
			if ( usage == ToolbarStyle.Office2007 )
			{
				// NOTE: Since all the colors will be merged with the role, we don't need to check for them;
				// they're included in this check
				if ( 0 != (requestedProps & AppearancePropFlags.BackColor) && ! appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
				{
					if ( isPressed )
						appearance.BackColor = Infragistics.Win.Office2007ColorTable.Colors.RibbonGroupButtonPressedGradientDark;
					else if ( isHotTracked )
						appearance.BackColor = Infragistics.Win.Office2007ColorTable.Colors.RibbonGroupButtonHotTrackedGradientDark;
					else
						appearance.BackColor = Infragistics.Win.Office2007ColorTable.Colors.RibbonGroupButtonGradientDark;

					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ( 0 != (requestedProps & AppearancePropFlags.BackColor2) && ! appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) )
				{
					if ( isPressed )
						appearance.BackColor2 = Infragistics.Win.Office2007ColorTable.Colors.RibbonGroupButtonPressedGradientLight;
					else if ( isHotTracked )
						appearance.BackColor2 = Infragistics.Win.Office2007ColorTable.Colors.RibbonGroupButtonHotTrackedGradientLight;
					else
						appearance.BackColor2 = Infragistics.Win.Office2007ColorTable.Colors.RibbonGroupButtonGradientLight;

					requestedProps &= ~AppearancePropFlags.BackColor2;
				}

				if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
					!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
				{
					// GlassTop20 pairs the dark BackColor with the light BackColor2 picked above.
					appearance.BackGradientStyle = GradientStyle.GlassTop20;
					requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}

				if ( 0 != (requestedProps & AppearancePropFlags.BorderColor) && ! appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) )
				{
					if ( isHotTracked )
						appearance.BorderColor = Infragistics.Win.Office2007ColorTable.Colors.RibbonGroupHotTrackedBorderColor;
					else
						appearance.BorderColor = Infragistics.Win.Office2007ColorTable.Colors.RibbonGroupBorderColor;

					requestedProps &= ~AppearancePropFlags.BorderColor;
				}

				if ( 0 != (requestedProps & AppearancePropFlags.BorderColor2) && ! appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2) )
				{
					if ( isHotTracked )
						appearance.BorderColor2 = Infragistics.Win.Office2007ColorTable.Colors.RibbonGroupHotTrackedBorderColor2;
					else
						appearance.BorderColor2 = Infragistics.Win.Office2007ColorTable.Colors.RibbonGroupBorderColor2;

					requestedProps &= ~AppearancePropFlags.BorderColor2;
				}

				if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
				{
					appearance.ForeColor = Office2007ColorTable.Colors.ButtonForeColor;
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}
			}
			else if ( usage == ToolbarStyle.ScenicRibbon )
			{
				// NOTE: Since all the colors will be merged with the role, we don't need to check for them;
				// they're included in this check
				if ( 0 != (requestedProps & AppearancePropFlags.BackColor) && ! appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
				{
					// Unlike the Office2007 block, the border colors here also have a pressed
					// variant, and the gradient style is GlassTop37.
					if ( isPressed )
						appearance.BackColor = Infragistics.Win.ScenicRibbonColorTable.Colors.RibbonGroupButtonPressedGradientDark;
					else if ( isHotTracked )
						appearance.BackColor = Infragistics.Win.ScenicRibbonColorTable.Colors.RibbonGroupButtonHotTrackedGradientDark;
					else
						appearance.BackColor = Infragistics.Win.ScenicRibbonColorTable.Colors.RibbonGroupButtonGradientDark;

					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ( 0 != (requestedProps & AppearancePropFlags.BackColor2) && ! appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) )
				{
					if ( isPressed )
						appearance.BackColor2 = Infragistics.Win.ScenicRibbonColorTable.Colors.RibbonGroupButtonPressedGradientLight;
					else if ( isHotTracked )
						appearance.BackColor2 = Infragistics.Win.ScenicRibbonColorTable.Colors.RibbonGroupButtonHotTrackedGradientLight;
					else
						appearance.BackColor2 = Infragistics.Win.ScenicRibbonColorTable.Colors.RibbonGroupButtonGradientLight;

					requestedProps &= ~AppearancePropFlags.BackColor2;
				}

				if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
					!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
				{
					appearance.BackGradientStyle = GradientStyle.GlassTop37;
					requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}

				if ( 0 != (requestedProps & AppearancePropFlags.BorderColor) && ! appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) )
				{
					if ( isPressed )
						appearance.BorderColor = Infragistics.Win.ScenicRibbonColorTable.Colors.RibbonGroupButtonPressedBorderColor;
					else if ( isHotTracked )
						appearance.BorderColor = Infragistics.Win.ScenicRibbonColorTable.Colors.RibbonGroupButtonHotTrackedBorderColor;
					else
						appearance.BorderColor = Infragistics.Win.ScenicRibbonColorTable.Colors.RibbonGroupButtonBorderColor;

					requestedProps &= ~AppearancePropFlags.BorderColor;
				}

				if ( 0 != (requestedProps & AppearancePropFlags.BorderColor2) && ! appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2) )
				{
					if ( isPressed )
						appearance.BorderColor2 = Infragistics.Win.ScenicRibbonColorTable.Colors.RibbonGroupButtonPressedBorderColor2;
					else if ( isHotTracked )
						appearance.BorderColor2 = Infragistics.Win.ScenicRibbonColorTable.Colors.RibbonGroupButtonHotTrackedBorderColor2;
					else
						appearance.BorderColor2 = Infragistics.Win.ScenicRibbonColorTable.Colors.RibbonGroupButtonBorderColor2;

					requestedProps &= ~AppearancePropFlags.BorderColor2;
				}

				if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
				{
					appearance.ForeColor = ScenicRibbonColorTable.Colors.RibbonGroupButtonForeColor;
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}
			}
			else if ( usage == ToolbarStyle.Office2010 )
			{
				// NOTE: Since all the colors will be merged with the role, we don't need to check for them;
				// they're included in this check
				if ( 0 != (requestedProps & AppearancePropFlags.BackColor) && ! appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
				{
					// BackColor is transparent in every state for this style, so any visible fill
					// comes from BackColor2.
					if (isPressed)
						appearance.BackColor = Color.Transparent;
                    else
                        appearance.BackColor = Color.Transparent;

					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ( 0 != (requestedProps & AppearancePropFlags.BackColor2) && ! appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) )
				{
					// When pressed, the vertical gradient runs from transparent to the pressed
					// dark color. In other states both ends are transparent.
					if ( isPressed )
						appearance.BackColor2 = Infragistics.Win.Office2010ColorTable.Colors.RibbonGroupButtonPressedGradientDark;
					else
                        appearance.BackColor2 = Color.Transparent;

					requestedProps &= ~AppearancePropFlags.BackColor2;
				}

				if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
					!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
				{
					// Vertical gradient from BackColor at the top to BackColor2 at the bottom.
					appearance.BackGradientStyle = GradientStyle.Vertical;
					requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}

				if ( 0 != (requestedProps & AppearancePropFlags.BorderColor) && ! appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) )
				{
					// Border colors distinguish pressed, hot-tracked and normal, with pressed
					// checked first.
					if ( isPressed )
						appearance.BorderColor = Infragistics.Win.Office2010ColorTable.Colors.RibbonGroupButtonPressedBorderColor;
					else if ( isHotTracked )
						appearance.BorderColor = Infragistics.Win.Office2010ColorTable.Colors.RibbonGroupButtonHotTrackedBorderColor;
					else
						appearance.BorderColor = Infragistics.Win.Office2010ColorTable.Colors.RibbonGroupButtonBorderColor;

					requestedProps &= ~AppearancePropFlags.BorderColor;
				}

				if ( 0 != (requestedProps & AppearancePropFlags.BorderColor2) && ! appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2) )
				{
					if ( isPressed )
						appearance.BorderColor2 = Infragistics.Win.Office2010ColorTable.Colors.RibbonGroupButtonPressedBorderColor2;
					else if ( isHotTracked )
						appearance.BorderColor2 = Infragistics.Win.Office2010ColorTable.Colors.RibbonGroupButtonHotTrackedBorderColor2;
					else
						appearance.BorderColor2 = Infragistics.Win.Office2010ColorTable.Colors.RibbonGroupButtonBorderColor2;

					requestedProps &= ~AppearancePropFlags.BorderColor2;
				}

				if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
				{
					// ForeColor comes from the color table whatever the state.
					appearance.ForeColor = Office2010ColorTable.Colors.RibbonGroupButtonForeColor;
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}
			}
			else if ( usage == ToolbarStyle.Office2013 )
			{
				// Same pattern as the Office2010 block, with colors taken from the Office2013
				// color table.
				if ( 0 != (requestedProps & AppearancePropFlags.BackColor) && ! appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
				{
					if (isPressed)
						appearance.BackColor = Color.Transparent;
                    else
                        appearance.BackColor = Color.Transparent;

					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ( 0 != (requestedProps & AppearancePropFlags.BackColor2) && ! appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) )
				{
					// Only the pressed state gets a non-transparent end to the vertical gradient.
					if ( isPressed )
						appearance.BackColor2 = Infragistics.Win.Office2013ColorTable.Colors.RibbonGroupButtonPressedGradientDark;
					else
                        appearance.BackColor2 = Color.Transparent;

					requestedProps &= ~AppearancePropFlags.BackColor2;
				}

				if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
					!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
				{
					appearance.BackGradientStyle = GradientStyle.Vertical;
					requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}

				if ( 0 != (requestedProps & AppearancePropFlags.BorderColor) && ! appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) )
				{
					// Pressed is tested before hot-tracked, so a pressed and hot-tracked button
					// gets the pressed border.
					if ( isPressed )
						appearance.BorderColor = Infragistics.Win.Office2013ColorTable.Colors.RibbonGroupButtonPressedBorderColor;
					else if ( isHotTracked )
						appearance.BorderColor = Infragistics.Win.Office2013ColorTable.Colors.RibbonGroupButtonHotTrackedBorderColor;
					else
						appearance.BorderColor = Infragistics.Win.Office2013ColorTable.Colors.RibbonGroupButtonBorderColor;

					requestedProps &= ~AppearancePropFlags.BorderColor;
				}

				if ( 0 != (requestedProps & AppearancePropFlags.BorderColor2) && ! appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2) )
				{
					if ( isPressed )
						appearance.BorderColor2 = Infragistics.Win.Office2013ColorTable.Colors.RibbonGroupButtonPressedBorderColor2;
					else if ( isHotTracked )
						appearance.BorderColor2 = Infragistics.Win.Office2013ColorTable.Colors.RibbonGroupButtonHotTrackedBorderColor2;
					else
						appearance.BorderColor2 = Infragistics.Win.Office2013ColorTable.Colors.RibbonGroupButtonBorderColor2;

					requestedProps &= ~AppearancePropFlags.BorderColor2;
				}

				if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
				{
					// ForeColor is the same for every button state.
					appearance.ForeColor = Office2013ColorTable.Colors.RibbonGroupButtonForeColor;
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}
			}
			#endregion //Modify Appearance

			// These properties are not relevant to groups
			requestedProps &= ~(AppearancePropFlags)0x3E00008;
			
		}
		#endregion //ResolveGroupButtonAppearance

		#region ResolveGroupCaptionAppearance
		/// <summary>
		/// Fills appearance for a group's caption area, consuming the flags it satisfies. Layering
		/// follows the button method, then adds fixed text and image alignment defaults and
		/// style-based background colors. A null group falls back to the ribbon-level caption role
		/// and is never hot-tracked.
		/// </summary>
		public void ResolveGroupCaptionAppearance( RibbonGroup group, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Customized caption image first, then stock caption image. Either one clears the
			// Image flag so no later layer overrides it.
			if (group != null && 0 != (requestedProps & AppearancePropFlags.Image) && !appearance.HasPropertyBeenSet(AppearancePropFlags.Image))
			{
				if (group.ShouldSerializeRibbonCustomizedCaptionImage())
				{
					appearance.Image = group.RibbonCustomizedCaptionImage;
					requestedProps &= ~AppearancePropFlags.Image;
				}
				else if (group.ShouldSerializeRibbonCustomizedStockCaptionImage())
				{
					appearance.Image = group.RibbonCustomizedStockCaptionImage;
					requestedProps &= ~AppearancePropFlags.Image;
				}
			}

			// Resolve the Role first; RibbonGroups provide the UIRole to use
			AppStyling.UIRole role = group == null
				? StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.RibbonGroupCaption)
				: group.UIRoleCaption;
			
			// Hot tracking comes from the group's own resolved state, not from an element state
			// passed in, because this method takes none.
			bool isHotTracked = group == null ? false : group.IsHotTrackResolved;

			RibbonGroupSettings.AppearanceIds[] ids;
			AppStyling.RoleState[] states;

			// Parallel arrays as in the button method. When hot-tracked, HotTrackCaption with the
			// HotTracked role state is resolved before Caption with Normal.
			if (isHotTracked)
			{
				ids = new RibbonGroupSettings.AppearanceIds[] { RibbonGroupSettings.AppearanceIds.HotTrackCaption,
					RibbonGroupSettings.AppearanceIds.Caption };
				states = new AppStyling.RoleState[] {AppStyling.RoleState.HotTracked, AppStyling.RoleState.Normal};
			}
			else
			{
				ids = new RibbonGroupSettings.AppearanceIds[] { RibbonGroupSettings.AppearanceIds.Caption };
				states = new AppStyling.RoleState[] { AppStyling.RoleState.Normal };
			}

			// false skips the settings' general Appearance pass, leaving only the caption-specific
			// appearances and role states.
			this.ResolveGroupAppearanceHelper( group, ids, states, role, ref appearance, ref requestedProps, false );

			// Determine if we're using the Ordering to apply control info after
			// the style
			AppStyling.ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder( this.ToolbarsManager );

			// As in the button method, the manager's Appearance can supply only flags outside
			// AllRender. The render flags are restored afterwards so the defaults below can fill
			// them.
			if ( resolutionOrder.UseControlInfo && this.ToolbarsManager.HasAppearance )
			{
				AppearancePropFlags controlInfoProps = requestedProps & AppearancePropFlags.AllRender; // (the core's appearances have no content padding flag)
				requestedProps &= ~controlInfoProps;
				this.toolbarsManager.Appearance.MergeData( ref appearance, ref requestedProps );
				requestedProps |= controlInfoProps;
			}
			
			#region Resolve Unresolved Props
			
			// These defaults do not check HasPropertyBeenSet; they apply whenever the flag is
			// still requested. XOR clears the flag only because the test has just shown it is set.
			// For example, requested TextTrimming|TextHAlign becomes TextHAlign after this step.
			if ( 0 != ( requestedProps & AppearancePropFlags.TextTrimming ) )
			{
				appearance.TextTrimming = TextTrimming.EllipsisCharacter;
				requestedProps = requestedProps ^ AppearancePropFlags.TextTrimming;
			}

			if ((requestedProps & AppearancePropFlags.TextHAlign) != 0)
			{
				// Captions default to centered text, vertically middle.
				appearance.TextHAlign = HAlign.Center;
				requestedProps ^= AppearancePropFlags.TextHAlign;
			}

			if ((requestedProps & AppearancePropFlags.TextVAlign) != 0)
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps ^= AppearancePropFlags.TextVAlign;
			}
			
			if ((requestedProps & AppearancePropFlags.ImageHAlign) != 0)
			{
				// Images default to the left edge, vertically middle.
				appearance.ImageHAlign = HAlign.Left;
				requestedProps ^= AppearancePropFlags.ImageHAlign;
			}

			if ((requestedProps & AppearancePropFlags.ImageVAlign) != 0)
			{
				appearance.ImageVAlign = VAlign.Middle;
				requestedProps ^= AppearancePropFlags.ImageVAlign;
			}
			
			#endregion //Resolve Unresolved Props

			#region Modify Appearance

			// Fallback colors for any style not listed in the switch. They are written into the
			// appearance only if BackColor or BackColor2 are still requested after the switch.
			Color bgColor = SystemColors.ControlDark;
			Color bg2Color = SystemColors.Control;

			ToolbarStyle usage = this.ToolbarsManager.StyleResolved;

			switch ( usage )
			{
				case ToolbarStyle.OfficeXP:
				case ToolbarStyle.Office2003:
					// Both XP and 2003 styles use the toolbar gradient from the MS color set.
					bgColor = this.MSColors.ToolbarGradientDark;
					bg2Color = this.MSColors.ToolbarGradientLight;
					break;

				case ToolbarStyle.Office2007:
					// Groups on a contextual tab use the contextual caption colors. The Black
					// scheme swaps which end is light and which is dark, in both the hot-tracked
					// and the normal case.
					if (group != null && group.Tab.ContextualTabGroup != null)
					{
						if (isHotTracked)
						{
							if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black)
							{
								bgColor = Office2007ColorTable.Colors.ContextualTabGroupCaptionHotTrackGradientLight;
								bg2Color = Office2007ColorTable.Colors.ContextualTabGroupCaptionHotTrackGradientDark;
							}
							else
							{
								bgColor = Office2007ColorTable.Colors.ContextualTabGroupCaptionHotTrackGradientDark;
								bg2Color = Office2007ColorTable.Colors.ContextualTabGroupCaptionHotTrackGradientLight;
							}
						}
						else if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black)
						{
							bgColor = Office2007ColorTable.Colors.ContextualTabGroupCaptionGradientLight;
							bg2Color = Office2007ColorTable.Colors.ContextualTabGroupCaptionGradientDark;
						}
						else
						{
							bgColor = Office2007ColorTable.Colors.ContextualTabGroupCaptionGradientDark;
							bg2Color = Office2007ColorTable.Colors.ContextualTabGroupCaptionGradientLight;
						}
					}
					else if (isHotTracked)
					{
						// A hot-tracked plain group caption runs dark to light, the reverse of the
						// normal light-to-dark order below.
						bgColor = Office2007ColorTable.Colors.GroupBoxHotTrackedHeaderAreaGradientDark;
						bg2Color = Office2007ColorTable.Colors.GroupBoxHotTrackedHeaderAreaGradientLight;
					}
					else
					{
						bgColor = Office2007ColorTable.Colors.GroupBoxHeaderAreaGradientLight;
						bg2Color = Office2007ColorTable.Colors.GroupBoxHeaderAreaGradientDark;
					}

					// Office2007 ForeColor is set in all three cases above, contextual or not, if
					// still requested and unset.
					if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
					{
						appearance.ForeColor = Office2007ColorTable.Colors.TabNonSelectedForeColor;
						requestedProps &= ~AppearancePropFlags.ForeColor;
					}
					break;

				// The ribbon groups have transparent backgrounds so that the ribbon tab's background shows through
				case ToolbarStyle.ScenicRibbon:
					// Transparent ends mean the caption draws no fill of its own.
					bgColor = Color.Transparent;
					bg2Color = Color.Transparent;

					if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
					{
						appearance.ForeColor = ScenicRibbonColorTable.Colors.GroupCaptionForeColor;
						requestedProps &= ~AppearancePropFlags.ForeColor;
					}
					break;

				// Office2010 also leaves the caption background transparent and sets only the
				// caption ForeColor.
				case ToolbarStyle.Office2010:
					bgColor = Color.Transparent;
					bg2Color = Color.Transparent;

					if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
					{
						appearance.ForeColor = Office2010ColorTable.Colors.GroupCaptionForeColor ;
						requestedProps &= ~AppearancePropFlags.ForeColor;
					}
					break;

				// Office2013 follows the same pattern with its own caption ForeColor.
				case ToolbarStyle.Office2013:
					bgColor = Color.Transparent;
					bg2Color = Color.Transparent;

					if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
					{
						appearance.ForeColor = Office2013ColorTable.Colors.GroupCaptionForeColor;
						requestedProps &= ~AppearancePropFlags.ForeColor;
					}
					break;
			}

			// The colors chosen in the switch or the fallbacks are applied here, after every other
			// layer has had its chance.
			if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
			{
				appearance.BackColor = bgColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ((requestedProps & AppearancePropFlags.BackColor2) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
			{
				appearance.BackColor2 = bg2Color;
				requestedProps &= ~AppearancePropFlags.BackColor2;
			}

			// Because BackGradientStyle is a single flag, this equality test behaves the same as a
			// nonzero test.
			if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
			{
				appearance.BackGradientStyle = GradientStyle.Vertical;
				requestedProps &= ~AppearancePropFlags.BackGradientStyle;
			}

			// The Role won't set this if the system is in a high-contrast mode
			if (0 != (requestedProps & AppearancePropFlags.BorderColor) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) && Infragistics.Win.Utilities.IsHighContrast)
			{
				// ControlDark is used only when a border color is still requested and unset and
				// high-contrast mode is on. XOR clears the flag that was just tested.
				appearance.BorderColor = SystemColors.ControlDark;
				requestedProps ^= AppearancePropFlags.BorderColor;
			}

			#endregion //Modify Appearance

			// These properties are not relevant to Groups since we don't render the background the same way as a normal appearance resolution
			requestedProps &= ~(AppearancePropFlags)0x3E00008;
		}
		#endregion //ResolveGroupCaptionAppearance

		#region ResolveGroupAppearanceHelper

		/// <summary>
		/// Used to resolve the individual appearances in the RibbonGroup/RibbonGroupTool/Tool styles. You must call
		/// Resolve on the role separately if you wish it to be included in the resolution.
		/// </summary>
		private void ResolveGroupAppearanceHelper( RibbonGroup group, RibbonGroupSettings.AppearanceIds[] ids, AppStyling.RoleState[] states,
			AppStyling.UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool includeAppearance )
		{
			// A null group leaves tab, contextual tab group and their settings null, so only the
			// ribbon-level settings take part.
			RibbonTab tab = group == null ? null : group.Tab;
			ContextualTabGroup tabGroup = tab == null ? null : tab.ContextualTabGroup;

			// Each settings object is read only when its owner reports it has one, and otherwise
			// stays null. Both helpers skip null settings.
			RibbonGroupSettings groupSettings = group != null && group.HasSettings ? group.Settings : null;
			RibbonGroupSettings tabSettings = tab != null && tab.HasGroupSettings ? tab.GroupSettings : null;
			RibbonGroupSettings tabGroupSettings = tabGroup != null && tabGroup.HasGroupSettings ? tabGroup.GroupSettings : null;
			RibbonGroupSettings ribbonSettings = this.HasGroupSettings ? this.GroupSettings : null;

			// determine if we're merging appearances last or not
			AppStyling.ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this.ToolbarsManager);

			// Pairs are resolved in array order, so the first id/state pair fills properties
			// first. Later pairs only fill what is still requested.
			for ( int i = 0; i < ids.Length; i++ )
			{
				ResolveGroupAppearanceHelper( ref appearance, ref requestedProps, groupSettings, tabSettings,
					tabGroupSettings, ribbonSettings, ids[i], role, states[i], resolutionOrder );
			}

			// The two resolve methods above pass false, so this block does not run for them. When
			// true, the general Appearance of each settings level is layered after the per-id
			// appearances, with the role's Normal state before or after it, as the resolution
			// order says.
			if ( includeAppearance )
			{
				if ( resolutionOrder.UseStyleBefore && role != null )
					role.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );

				// Only merge the appearance if the resolution order is ControlInfo.
				//
				if ( resolutionOrder.UseControlInfo )
				{
					// For the RibbonGroup, we want the FontData from the RibbonGroup's settings
					// to override the FontData of our role. Since the FontData is resolved by the 
					// role(s) before our apperance, we need ot temporarily clear out the FontSize
					// flag before merging our appearances, then restoring it once we're done
					const AppearancePropFlags Font = AppearancePropFlags.FontSize;
					// FontSize is withheld while the group, tab and contextual tab group
					// appearances merge, so none of those three can supply it. It is restored
					// before the ribbon-level merge, which can.
					AppearancePropFlags savedProps = requestedProps & Font;
					requestedProps &= ~savedProps;

					if ( null != groupSettings && groupSettings.HasAppearance )
						groupSettings.Appearance.MergeData( ref appearance, ref requestedProps );

					if ( null != tabSettings && tabSettings.HasAppearance )
						tabSettings.Appearance.MergeData( ref appearance, ref requestedProps );

					if ( null != tabGroupSettings && tabGroupSettings.HasAppearance )
						tabGroupSettings.Appearance.MergeData( ref appearance, ref requestedProps );

					// Merge back the font.
					requestedProps |= savedProps;

					// Ribbon-wide settings merge last and fill only what the nearer levels left
					// unresolved.
					if ( null != ribbonSettings && ribbonSettings.HasAppearance )
						ribbonSettings.Appearance.MergeData( ref appearance, ref requestedProps );
				}

				// With style-after ordering, the role fills whatever the settings did not.
				if ( resolutionOrder.UseStyleAfter && role != null )
					role.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );
			}
		}
		#endregion //ResolveGroupAppearanceHelper

		#region ResolveGroupAppearanceHelper

		// Resolves only a single item from the settings objects, in the order named
		private static void ResolveGroupAppearanceHelper( ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
			RibbonGroupSettings groupSettings, RibbonGroupSettings tabSettings, RibbonGroupSettings tabGroupSettings, RibbonGroupSettings ribbonSettings,
			RibbonGroupSettings.AppearanceIds appearanceId,	AppStyling.UIRole role,	AppStyling.RoleState state, AppStyling.ResolutionOrderInfo order )
		{
			// For any state other than Normal, the bits in this mask that are currently requested
			// are withheld during this pass and restored at the end. Only a Normal-state pass can
			// supply them, whatever the variable's name suggests.
			bool onlyResolveWhenActive = AppStyling.RoleState.Normal == state;

			// Only an active appearance should have certain properties resolved
			AppearancePropFlags removedFlags = onlyResolveWhenActive 
				? 0 : (AppearancePropFlags)0x2000000 & requestedProps;
			
			// Clear the flags from the settings; we'll be merging them back in this method
			// at the appropriate times
			requestedProps &= ~removedFlags;

			// With style-before ordering, the role for this state resolves first, so its values
			// take precedence over the settings merged below.
			if ( order.UseStyleBefore && role != null )
				role.ResolveAppearance( ref appearance, ref requestedProps, state );
			if ( order.UseControlInfo )
			{
				// For the RibbonGroup, we want the FontData from the RibbonGroup's settings
				// to override the FontData of our role. Since the FontData is resolved by the 
				// role(s) before our apperance, we need ot temporarily clear out the FontSize
				// flag before merging our appearances, then restoring it once we're done
				const AppearancePropFlags Font = AppearancePropFlags.FontSize;
				// FontSize is hidden from the three nearer settings levels and restored for the
				// ribbon level, as in the instance helper.
				AppearancePropFlags savedProps = requestedProps & Font;
				requestedProps &= ~savedProps;

				// The merge order is group, then tab, then contextual tab group, then ribbon, so
				// the nearest level that defines a property wins.
				if (groupSettings != null)
					groupSettings.MergeAppearance( appearanceId, ref appearance, ref requestedProps );

				if (tabSettings != null )
					tabSettings.MergeAppearance( appearanceId, ref appearance, ref requestedProps );

				if ( tabGroupSettings != null )
					tabGroupSettings.MergeAppearance( appearanceId, ref appearance, ref requestedProps );

				// Merge back the font.
				requestedProps |= savedProps;

				if ( ribbonSettings != null )
					ribbonSettings.MergeAppearance( appearanceId, ref appearance, ref requestedProps );
			}
			// With style-after ordering, the role for this state fills only what the settings
			// left.
			if ( order.UseStyleAfter && role != null )
				role.ResolveAppearance( ref appearance, ref requestedProps, state );

			// Merge back in the saved flags
			requestedProps |= removedFlags;
		}
		#endregion //ResolveGroupAppearanceHelper

		#endregion //Group Resolution

		#endregion //Resolution

		#region Private/Internal Methods

		#region VerifyAutoCollapseState
		/// <summary>
		/// Recomputes the ribbon height from current metrics by replaying the container-resized
		/// handler with the container's present size. It does nothing while initializing or when
		/// there is no manager or container.
		/// </summary>
		private void VerifyAutoCollapseState()
		{
			if ( ! Initializing && 
				this.ToolbarsManager != null &&
				this.ToolbarsManager.DockWithinContainer != null )
			{
				// Recalculate the Ribbon Height based on the existing metrics
				this.OnDockWithinContainerResized( this.ToolbarsManager.DockWithinContainer.Size );
			}
		}

		#endregion //VerifyAutoCollaspseState
		
		#region VerifyFormCaption

		/// <summary>
		/// Sets the form associated with the window the Toolbar is associated with to the <br/>
		/// caption value specified by the Ribbon.Caption
		/// </summary>
		private void VerifyFormCaption()
		{
			// VerifyCaption was called - determine if we need to recalc the area.
			// capture teh old value
			//
			string oldText = this.lastDockWithinContainerText;

			// cache the metrics
			//
			int heightBefore = this.Metrics.CaptionAreaHeight;

			// The cached previous text is compared with the current caption, and nothing is done
			// if they match. This method does not update the cached text. The height was read
			// before Dirty, so the comparison below detects whether the new caption changed the
			// caption area height.
			if ( oldText != this.DockWithinContainerCaption )
			{
				// get the new caption hgt ( set the metrics to dirty )
				//
				this.Metrics.Dirty( RibbonMetricsFlags.RibbonCaptionChanged );

				// see if the area height has changed - if so, recalc the dock area
				//
				if ( heightBefore != this.Metrics.CaptionAreaHeight )
				{
					// A height change alters the dock area, so its size is recalculated.
					this.RefreshDockAreaSize();
				}
				else
				{
					// Same height: only the caption element needs repainting, not a layout pass.
					this.DirtyRibbonCaptionElement();
				}
			}
		}
		#endregion //VerifyFormCaption
		
		#endregion //Private/Internal Methods

		#endregion //Methods

		#region Overridden code

		#region GetObjectData
		/// <summary>
		/// Populates a SerializationInfo with the data needed to serialize the object.
		/// </summary>
		/// <param name="info">The SerializationInfo to populate.</param>
		/// <param name="context">The destination for this serialization.</param>
		[SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
		}
		#endregion //GetObjectData
		#region OnDeserialization

		/// <summary>
		/// Invoked after the object has been deserialized.
		/// </summary>
		/// <param name="sender"> 
		/// sender must be a serialized object.
		/// </param>
		protected virtual void OnDeserialization(object sender)
		{
		}
		#endregion //OnDeserialization
		
		#endregion //Overridden Code
	}
}
