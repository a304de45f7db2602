/*
 * Resolves the appearance of an explorer bar group's item area and header, and also scrolls a
 * group into view, resets its properties and reports whether any of them need serializing. Each
 * resolve helper calls its phase method once per layer in a fixed order. The order runs from the
 * state-specific appearances (edit, hot track, active, selected), through the group's own settings
 * and the control-wide GroupSettings, to a final pass that fills defaults for the current view
 * style. The AppearanceData and the AppearancePropFlags mask are passed by ref through every call;
 * a layer fills only properties still in the mask and takes them out, so an earlier layer wins and
 * later phases are skipped once the mask is empty. The ResolutionOrderInfo from StyleUtils decides
 * whether application style roles are merged before or after the control's own appearances, and
 * whether those are used at all. With large images, each layer tries the large appearances first
 * and then the small ones to fill what is left.
 */
#region Using directives

using System;
using Infragistics.Shared;
using Infragistics.Win;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using Infragistics.Win.Design;
using Infragistics.Win.Touch;
using Infragistics.Win.Notifications;

#endregion // Using directives

namespace Infragistics.Win.UltraWinExplorerBar
{
	#region UltraExplorerBarGroup

	public partial class UltraExplorerBarGroup : KeyedSubObjectBase, ISerializable, ISelectableItem, INotificationBadgeProvider
	{
		#region Methods

		#region OnItemsCollectionSorted

		// Marks the visible items as dirty so that the order of the items is
		// re-evaluated after the items collection has been sorted.
		//
		internal void OnItemsCollectionSorted( )
		{
			this.VisibleItemsManager.VisibleItemsDirty = true;
		}

		#endregion // OnItemsCollectionSorted

		#region InternalEnsureGroupInView

		/// <summary>
		/// Brings this group into view. In the explorer bar and VisualStudio2005 toolbox styles it
		/// does this by changing the scroll position. In any other style it selects the group,
		/// unless explorerBarStyleOnly is true, in which case nothing happens. It returns early
		/// when there is no bar, no UI element, no group area element or an empty virtual
		/// rectangle.
		/// </summary>
		internal void InternalEnsureGroupInView( bool explorerBarStyleOnly )
		{
			if ( null == this.ExplorerBar )
				return;

			// Only these two styles scroll groups within one area; every other style takes the
			// selection path below.
			if ( ! this.ExplorerBar.IsExplorerBarStyle && ! this.ExplorerBar.IsVisualStudio2005ToolboxStyle )
			{
				if ( explorerBarStyleOnly )
					return;

				// In these styles the group is made the selected group instead of being scrolled
				// to, and the method ends without touching ScrollPosition.
				this.ExplorerBar.SelectedGroup = this;
				return;
			}

			if ( null == this.ExplorerBar.UIElement )
				return;

			// Before checking if virtualRect is empty, call VerifyChildElements to recalculate virtualRect.
			// 
			UltraExplorerBarUIElement root = this.ExplorerBar.UIElement;
			// Child elements are verified first so virtualRect reflects the current layout; a
			// stale empty rectangle would end the method at the next check.
			if ( null != root )
				root.VerifyChildElements( );

			// An empty rectangle means the group has no laid out position, so there is nothing to
			// scroll to.
			if ( this.VirtualRect == System.Drawing.Rectangle.Empty )
				return;

			// r is the area inside the bar's borders, which the group must fit into.
			System.Drawing.Rectangle r = this.ExplorerBar.UIElement.RectInsideBorders;

			GroupAreaUIElement groupAreaU = 
				this.ExplorerBar.UIElement.GetDescendant( typeof( GroupAreaUIElement ) ) as GroupAreaUIElement;
			if ( null == groupAreaU )
				return;

			// The group area's top plus the bar's top margin is the origin that virtualRect is
			// offset from.
			System.Drawing.Rectangle groupAreaRect = groupAreaU.RectInsideBorders;
			groupAreaRect.Offset( 0, this.ExplorerBar.MarginsResolved.Top );

			// virtR is a shifted copy of the group's rectangle in the bar's coordinates;
			// virtualRect itself keeps its value and is used for heights below.
			System.Drawing.Rectangle virtR = this.virtualRect;
			virtR.Offset( 0, groupAreaRect.Top );

			// The group already lies within r, so the scroll position stays as it is.
			if ( r.Contains( virtR ) )
				return;

			int height = virtualRect.Height;

			// For an expanded group the item area's bottom margins are left out of the height used
			// in the fit test below, so a group that is only too tall by those margins still
			// counts as fitting.
			if ( this.Expanded )
				height -= this.SettingsResolved.ItemAreaInnerMargins.Bottom
					+ this.SettingsResolved.ItemAreaOuterMargins.Bottom;

			int newPosition = this.ExplorerBar.ScrollPosition;

			// If the group's top is above the visible area, its top becomes the scroll position;
			// if its bottom is below, a group that fits is scrolled so its bottom meets r's
			// bottom, and a taller one shows its top. For example, with r from 0 to 300, virtR.Top
			// 500, virtualRect.Height 120 and ScrollPosition 200: 500 - 200 = 300 is not above 0,
			// 300 + 120 = 420 exceeds 300, and 120 fits, so newPosition = 500 - (300 - 120) = 320,
			// which shows the group from 180 to 300.
			if ( virtR.Top - this.ExplorerBar.ScrollPosition < r.Top )
				newPosition = virtR.Top;
			else if ( virtR.Top - this.ExplorerBar.ScrollPosition + virtualRect.Height > r.Bottom )
			{
				newPosition = height <= r.Height
					? virtR.Top - ( r.Height - virtualRect.Height )
					: virtR.Top;
			}

			// When no scroll is needed the scrollbar metrics are not reset either.
			if ( newPosition == this.ExplorerBar.ScrollPosition )
				return;

			// The metrics are reset before ScrollPosition is assigned, so the new position is set
			// after that reset rather than before it.
			this.ExplorerBar.ResetScrollbarMetrics( );
			this.ExplorerBar.ScrollPosition = newPosition;
		}

		#endregion // InternalEnsureGroupInView

		#region InternalNotifyPropChange

		/// <summary>
		/// Lets other types in the assembly raise a property change notification for this group
		/// with the given id.
		/// </summary>
		internal void InternalNotifyPropChange( PropertyIds propId )
		{
			NotifyPropChange( propId );
		}

		#endregion // InternalNotifyPropChange
		
		#region InternalSetExpanded

		/// <summary>
		/// Assigns the backing field only; no property change notification is raised by this
		/// method.
		/// </summary>
		internal void InternalSetExpanded( bool expanded )
		{
			this.expanded = expanded;
		}

		#endregion // InternalSetExpanded

		#region Reset

		/// <summary>
		/// Restores each property that ShouldSerialize checks to its default; both methods cover
		/// the same twelve properties, so a property added to one belongs in the other too.
		/// </summary>
		internal void Reset()
		{
			this.ResetColumnsSpanned();
			this.ResetEnabled();
			this.ResetExpanded();
			this.ResetItems();
			this.ResetItemSettings();
			this.ResetKey();
			this.ResetNotificationBadgeText();
			this.ResetSettings();
			this.ResetTag();
			this.ResetText();
			this.ResetToolTipText();
			this.ResetVisible();
		}

		#endregion // Reset

		#region ShouldSerialize

		/// <summary>
		/// True as soon as any one property differs from its default; the || chain stops at the
		/// first true result, so the later ShouldSerialize methods are not called.
		/// </summary>
		internal bool ShouldSerialize()
		{
			return this.ShouldSerializeColumnsSpanned()
			|| this.ShouldSerializeEnabled()
			|| this.ShouldSerializeExpanded()
			|| this.ShouldSerializeItems()
			|| this.ShouldSerializeItemSettings()
			|| this.ShouldSerializeKey()
			|| this.ShouldSerializeNotificationBadgeText()
			|| this.ShouldSerializeSettings()
			|| this.ShouldSerializeTag()
			|| this.ShouldSerializeText()
			|| this.ShouldSerializeToolTipText()
			|| this.ShouldSerializeVisible();
		}

		#endregion // ShouldSerialize

		#region Resolve Appearance...

		#region ResolveItemAreaAppearanceHelper

		/// <summary>
		/// Resolves the item area appearance by running the phases in priority order: HotTrack,
		/// Active and Selected when their flags are set, ItemArea for the inner area only, then
		/// Group with this group's Settings, Control with the bar's GroupSettings, and Final with
		/// no settings. Each step is skipped once requestedProps is empty.
		/// </summary>
		internal void ResolveItemAreaAppearanceHelper(
            ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
			bool isHotTracking, bool isActive, bool isSelected,
			bool largeImages,
			bool innerArea )
		{
			UltraExplorerBar bar = this.ExplorerBar;

            // The resolution order is read once and passed to every phase so all of them merge
            // style roles at the same point relative to control appearances.
            Infragistics.Win.AppStyling.ResolutionOrderInfo roi = StyleUtils.GetResolutionOrder(bar);

			if ( isHotTracking && 0 != requestedProps )
                this.ResolveItemAreaAppearancePhase(
                    GroupItemAreaAppearanceResolutionPhase.HotTrack,
                    ref appearance, ref requestedProps, 
                    this.Settings, 
                    isHotTracking, isActive, isSelected, largeImages, innerArea, roi );

			if ( isActive && 0 != requestedProps )
                this.ResolveItemAreaAppearancePhase(
                    GroupItemAreaAppearanceResolutionPhase.Active,
                    ref appearance, ref requestedProps,
                    this.Settings, 
                    isHotTracking, isActive, isSelected, largeImages, innerArea, roi );

			if ( isSelected && 0 != requestedProps )
                this.ResolveItemAreaAppearancePhase(
                    GroupItemAreaAppearanceResolutionPhase.Selected,
                    ref appearance, ref requestedProps, 
                    this.Settings, 
                    isHotTracking, isActive, isSelected, largeImages, innerArea, roi );

			if ( innerArea && 0 != requestedProps )
                this.ResolveItemAreaAppearancePhase(
                    GroupItemAreaAppearanceResolutionPhase.ItemArea,
                    ref appearance, ref requestedProps,
                    this.Settings,
                    isHotTracking, isActive, isSelected, largeImages, innerArea, roi );

			// The group's own base appearance is tried whatever the state flags are, as long as
			// properties remain.
			if ( 0 != requestedProps )
                this.ResolveItemAreaAppearancePhase(
                    GroupItemAreaAppearanceResolutionPhase.Group,
                    ref appearance, ref requestedProps, 
                    this.Settings, 
                    isHotTracking, isActive, isSelected, largeImages, innerArea, roi );

			// The control-wide layer reads the bar's GroupSettings, so without a bar resolution
			// goes from the group's settings straight to the defaults.
			if ( 0 != requestedProps && bar != null)
                this.ResolveItemAreaAppearancePhase(
                    GroupItemAreaAppearanceResolutionPhase.Control,
                    ref appearance, ref requestedProps,
                    bar.GroupSettings, 
                    isHotTracking, isActive, isSelected, largeImages, innerArea, roi );

			// Final gets null settings because it only merges the style after pass and view style
			// defaults and never reads appSettings.
			if ( 0 != requestedProps )
                this.ResolveItemAreaAppearancePhase(
                    GroupItemAreaAppearanceResolutionPhase.Final,
                    ref appearance, ref requestedProps, 
                    null, 
                    isHotTracking, isActive, isSelected, largeImages, innerArea, roi );
		}

		#endregion // ResolveItemAreaAppearanceHelper

		#region ResolveItemAreaAppearancePhase

		/// <summary>
		/// Merges one layer into appearance. Within one call the order is: the style role for this
		/// phase if UseStyleBefore, the control appearance chosen by the phase, the same phase
		/// again with the small appearances when largeImages is set, and the style role again if
		/// UseStyleAfter. Because only still-requested properties are filled, whichever of style
		/// and control info runs first wins for a property.
		/// </summary>
		internal void ResolveItemAreaAppearancePhase( GroupItemAreaAppearanceResolutionPhase phase,
            ref AppearanceData appearance, ref AppearancePropFlags requestedProps, 
            UltraExplorerBarGroupSettings settings,
            bool isHotTracking, bool isActive, bool isSelected, 
			bool largeImages, bool innerArea,
            Infragistics.Win.AppStyling.ResolutionOrderInfo roi)
        {
            // appSettings stays null when settings is null, as it is for the Final phase.
            UltraExplorerBarGroupAppearances appSettings = null;
            if (settings != null)
                appSettings = largeImages ? settings.AppearancesLarge : settings.AppearancesSmall;
		  
            // && binds tighter than ||, so Group resolves a style role only for the outer area,
            // while the ItemArea phase covers the inner one; Control and Final take no part in
            // this role merge.
            bool resolveStyle = phase == GroupItemAreaAppearanceResolutionPhase.Active ||
                    phase == GroupItemAreaAppearanceResolutionPhase.HotTrack ||
                    phase == GroupItemAreaAppearanceResolutionPhase.Selected ||
                    phase == GroupItemAreaAppearanceResolutionPhase.ItemArea ||
                    phase == GroupItemAreaAppearanceResolutionPhase.Group && !innerArea;

            // The state phases map to their role state; ItemArea and Group use Normal.
            Infragistics.Win.AppStyling.RoleState rs = phase == GroupItemAreaAppearanceResolutionPhase.Active ? Infragistics.Win.AppStyling.RoleState.Active :
                                        phase == GroupItemAreaAppearanceResolutionPhase.HotTrack ? Infragistics.Win.AppStyling.RoleState.HotTracked :
                                        phase == GroupItemAreaAppearanceResolutionPhase.Selected ? Infragistics.Win.AppStyling.RoleState.Selected :
                                        Infragistics.Win.AppStyling.RoleState.Normal;
          
            // The inner and outer areas are styled through separate roles, so each can have its
            // own look.
            StyleUtils.Role role = innerArea ? StyleUtils.Role.GroupItemAreaInner : StyleUtils.Role.GroupItemAreaOuter;
            
			// UseStyleBefore
            if (roi.UseStyleBefore && resolveStyle)
                StyleUtils.MergeAppearanceFromApplication(this.ExplorerBar, ref appearance, ref requestedProps, role, rs);
			
			switch ( phase )
			{
                case GroupItemAreaAppearanceResolutionPhase.HotTrack:
                    // Each state phase merges its appearance only when its state flag holds and
                    // the Has check shows that appearance exists.
                    if (roi.UseControlInfo && isHotTracking && appSettings.HasHotTrackAppearance && 0 != requestedProps)
                        appSettings.HotTrackAppearance.MergeData(ref appearance, ref requestedProps);
                    break;

                case GroupItemAreaAppearanceResolutionPhase.Active:
                    if (roi.UseControlInfo && isActive && appSettings.HasActiveAppearance && 0 != requestedProps)
                        appSettings.ActiveAppearance.MergeData(ref appearance, ref requestedProps);
                    break;

                case GroupItemAreaAppearanceResolutionPhase.Selected:
                    if (roi.UseControlInfo && isSelected && appSettings.HasSelectedAppearance && 0 != requestedProps)
                        appSettings.SelectedAppearance.MergeData(ref appearance, ref requestedProps);
                    break;
                case GroupItemAreaAppearanceResolutionPhase.ItemArea:
                    if (roi.UseControlInfo && innerArea && 0 != requestedProps && appSettings.HasItemAreaAppearance)
                        appSettings.ItemAreaAppearance.MergeData(ref appearance, ref requestedProps);
                    break;
                case GroupItemAreaAppearanceResolutionPhase.Group:
                    if (roi.UseControlInfo && 0 != requestedProps)
                        appSettings.Appearance.MergeData(ref appearance, ref requestedProps);
                    break;

                case GroupItemAreaAppearanceResolutionPhase.Control:
                    // The control layer walks every state inside one call, in the helper's order,
                    // using the bar's GroupSettings. After each large appearance it recurses into
                    // this phase with largeImages false, and that call walks all small states, the
                    // small base appearance and the bar's images. So once a large state appearance
                    // applies, the small layers fill everything they can before the next large
                    // appearance is looked at.
                    if (roi.UseControlInfo)
                    {
                        if (isHotTracking)
                        {
                            if ( appSettings.HasHotTrackAppearance && 0 != requestedProps )
                                appSettings.HotTrackAppearance.MergeData(ref appearance, ref requestedProps);
                            if (largeImages && 0 != requestedProps)
                                this.ResolveItemAreaAppearancePhase(phase, 
                                    ref appearance, ref requestedProps, this.ExplorerBar.GroupSettings,
                                    isHotTracking, isActive, isSelected,
                                    false, innerArea, roi);
                        } 
                        if (isActive)
                        {
                            if ( appSettings.HasActiveAppearance && 0 != requestedProps )
                                appSettings.ActiveAppearance.MergeData(ref appearance, ref requestedProps);
                            if (largeImages && 0 != requestedProps)
                                this.ResolveItemAreaAppearancePhase(phase, 
                                    ref appearance, ref requestedProps, this.ExplorerBar.GroupSettings,
                                    isHotTracking, isActive, isSelected,
                                    false, innerArea, roi);
                        } 
                        if (isSelected)
                        {
                            if ( appSettings.HasSelectedAppearance && 0 != requestedProps )
                                appSettings.SelectedAppearance.MergeData(ref appearance, ref requestedProps);
                            if (largeImages && 0 != requestedProps)
                                this.ResolveItemAreaAppearancePhase(phase, 
                                    ref appearance, ref requestedProps, this.ExplorerBar.GroupSettings,
                                    isHotTracking, isActive, isSelected,
                                    false, innerArea, roi);
                        } 

                        if (innerArea)
                        {
                            if (appSettings.HasItemAreaAppearance && 0 != requestedProps)
                                appSettings.ItemAreaAppearance.MergeData(ref appearance, ref requestedProps);
                            if (largeImages && 0 != requestedProps)
                                this.ResolveItemAreaAppearancePhase(phase,
                                    ref appearance, ref requestedProps, this.ExplorerBar.GroupSettings,
                                    isHotTracking, isActive, isSelected,
                                    false, innerArea, roi);
                        }

                        if (appSettings.HasAppearance && 0 != requestedProps)
                            appSettings.Appearance.MergeData(ref appearance, ref requestedProps);
                        if (largeImages && 0 != requestedProps)
                            this.ResolveItemAreaAppearancePhase(phase,
                                ref appearance, ref requestedProps, this.ExplorerBar.GroupSettings, 
                                isHotTracking, isActive, isSelected, 
                                false, innerArea, roi);

                        // Only Image, ImageBackground and ImageBackgroundDisabled are taken from
                        // the bar's own Appearance; its other properties are not inherited here.
                        if ( null != this.ExplorerBar )
                            UltraExplorerBarUtility.MergeAppearance( this.ExplorerBar.Appearance, 
                                ref appearance, ref requestedProps, 
                                AppearancePropFlags.Image | AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundDisabled );
                    }
                	break;
                
                // Final merges the role with Normal state when UseStyleAfter is set, regardless of
                // the state flags, and then falls back to view style defaults for whatever is
                // still requested.
                case GroupItemAreaAppearanceResolutionPhase.Final:

                    // UseStyleAfter
                    if (roi.UseStyleAfter)
                        StyleUtils.MergeAppearanceFromApplication(this.ExplorerBar, ref appearance, ref requestedProps, 
                            role, Infragistics.Win.AppStyling.RoleState.Normal);

                	// If any of the remaining props are requested then resolve their defaults.
                	if ( 0 != requestedProps )
                	{
                        if (this.ExplorerBar != null)
                        {
                            // In the XP and Office2000 view styles the BackColorAlpha default
                            // depends on the earlier layers: a BackColor that has been set, or a
                            // ControlContainer group, makes it opaque, and anything else is
                            // transparent.
                            if (this.ExplorerBar.IsViewStyleXP || this.ExplorerBar.IsViewStyleOffice2000)
                            {
                                // The back color is opaque when it has been set or when the group is a control container.
                                Alpha backColorAlpha = Alpha.Transparent;
                                if ( appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) 
                                    || GroupStyle.ControlContainer == this.SettingsResolved.Style )
                                    backColorAlpha = Alpha.Opaque;

                                UltraExplorerBarUtility.SetAppearanceAlpha(ref appearance, ref requestedProps, AppearancePropFlags.BackColorAlpha, backColorAlpha);
                            }
                            else if ( this.ExplorerBar.IsViewStyleExplorerBar
                                && 0 != ( ( int )AppearancePropFlags.BackColor & ( int )requestedProps )
                                && ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
                            {
                                // Use themed values for colors that are not set when groups are rendered.
                                //
                                if ( innerArea )
                                    appearance.BackColor = UltraExplorerBarUtility.GetThemedGroupFillColor( this.ExplorerBar );
                                else
                                    appearance.BackColor = UltraExplorerBarUtility.GetThemedGroupBorderColor( this.ExplorerBar );

                                // The themed color is assigned directly rather than merged, so its
                                // flag is cleared by hand to keep the view style defaults below
                                // from overwriting it.
                                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                            }
                        }

                        // Exactly one view style branch runs, and with no bar the XPExplorerBar
                        // defaults are used; a view style that matches none of these gets no
                        // further defaults here.
                        if ( this.ExplorerBar == null || this.ExplorerBar.IsViewStyleExplorerBar )
                            this.ResolveRemainingItemAreaAppearanceDefaults_XPExplorerBar( ref appearance, ref requestedProps, innerArea );
                        else if (this.ExplorerBar.IsViewStyleXP)
                            this.ResolveRemainingItemAreaAppearanceDefaults_XP(ref appearance, ref requestedProps, innerArea);
                        else if (this.ExplorerBar.IsViewStyleOffice2000)
                            this.ResolveRemainingItemAreaAppearanceDefaults_Office2000(ref appearance, ref requestedProps, innerArea);
                        else if (this.ExplorerBar.IsViewStyleOffice2003)
                            this.ResolveRemainingItemAreaAppearanceDefaults_Office2003(ref appearance, ref requestedProps, innerArea);
						else if (this.ExplorerBar.IsViewStyleVisualStudio2005)
							this.ResolveRemainingItemAreaAppearanceDefaults_VisualStudio2005(ref appearance, ref requestedProps, innerArea);
						else if (this.ExplorerBar.IsViewStyleOffice2007)
							this.ResolveRemainingItemAreaAppearanceDefaults_Office2007(ref appearance, ref requestedProps, innerArea);
					}
            		break;
            }

            // For every phase except Control and Final, a large image pass is followed by the same
            // phase with largeImages false and the same settings. For example, if the large
            // HotTrackAppearance sets only ForeColor while BackColor is also requested, the small
            // HotTrackAppearance can still supply BackColor. The recursive call repeats the style
            // merges for the properties still requested.
            if (roi.UseControlInfo && phase != GroupItemAreaAppearanceResolutionPhase.Control && phase != GroupItemAreaAppearanceResolutionPhase.Final && largeImages && 0 != requestedProps)
                this.ResolveItemAreaAppearancePhase(phase, ref appearance, ref requestedProps, settings, 
                    isHotTracking, isActive, isSelected,
                    false, innerArea, roi);

            // UseStyleAfter
            if (roi.UseStyleAfter && resolveStyle)
                StyleUtils.MergeAppearanceFromApplication(this.ExplorerBar, ref appearance, ref requestedProps, 
                    role, rs);
        }

		#endregion // ResolveItemAreaAppearancePhase

		#region ResolveHeaderAppearanceHelper

		/// <summary>
		/// Resolves a regular group header, not a navigation pane header.
		/// </summary>
		internal void ResolveHeaderAppearanceHelper(
			ref AppearanceData appearance, ref  AppearancePropFlags requestedProps,
			bool isEditing, bool isHotTracking, bool isActive, bool isSelected, 
			bool largeImages )
		{
            this.ResolveHeaderAppearanceHelper(ref appearance, ref requestedProps, isEditing, isHotTracking, isActive, isSelected, largeImages, false);
		}

		/// <summary>
		/// Picks the style role from isNavigationPaneHeader and asks for complete resolution,
		/// including the Final defaults.
		/// </summary>
		internal void ResolveHeaderAppearanceHelper(
			ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
			bool isEditing, bool isHotTracking, bool isActive, bool isSelected, 
			bool largeImages, bool isNavigationPaneHeader )
		{
            StyleUtils.Role role = isNavigationPaneHeader ? 
                StyleUtils.Role.NavigationPaneHeader : StyleUtils.Role.GroupHeader;

            this.ResolveHeaderAppearanceHelper(ref appearance, ref requestedProps, isEditing, isHotTracking, isActive, isSelected, largeImages, 
                true, isNavigationPaneHeader, role);
		}

		/// <summary>
		/// Runs the header phases in the order Edit, HotTrack, Active, Selected, Header, Control
		/// and Final. Each state phase runs only when its flag is set, and every phase runs only
		/// while requestedProps is non-empty. With resolveCompletely false, Final is skipped and
		/// unresolved properties stay in requestedProps for the caller.
		/// </summary>
		internal void ResolveHeaderAppearanceHelper(
			ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
			bool isEditing, bool isHotTracking, bool isActive, bool isSelected, 
			bool largeImages, bool resolveCompletely, bool isNavigationPaneHeader,
			StyleUtils.Role role )
		{
            Infragistics.Win.AppStyling.ResolutionOrderInfo roi = StyleUtils.GetResolutionOrder(this.ExplorerBar);

			if ( isEditing && 0 != requestedProps )
                this.ResolveHeaderAppearancePhase(
                    GroupHeaderAppearanceResolutionPhase.Edit,
                    ref appearance, ref requestedProps, 
                    this.Settings,
                    isEditing, isHotTracking, isActive, isSelected, largeImages, isNavigationPaneHeader, roi, role);

			if ( isHotTracking && 0 != requestedProps )
                this.ResolveHeaderAppearancePhase(
                    GroupHeaderAppearanceResolutionPhase.HotTrack,
                    ref appearance, ref requestedProps,
                    this.Settings, 
                    isEditing, isHotTracking, isActive, isSelected, largeImages, isNavigationPaneHeader, roi, role);

			if ( isActive && 0 != requestedProps )
                this.ResolveHeaderAppearancePhase(
                    GroupHeaderAppearanceResolutionPhase.Active,
                    ref appearance, ref requestedProps,
                    this.Settings,
                    isEditing, isHotTracking, isActive, isSelected, largeImages, isNavigationPaneHeader, roi, role);

			if ( isSelected && 0 != requestedProps )
                this.ResolveHeaderAppearancePhase(
                    GroupHeaderAppearanceResolutionPhase.Selected,
                    ref appearance, ref requestedProps, 
                    this.Settings, 
                    isEditing, isHotTracking, isActive, isSelected, largeImages, isNavigationPaneHeader, roi, role);

			// The Header phase runs with this group's own Settings whatever the state flags are,
			// as long as properties remain.
			if ( 0 != requestedProps )
                this.ResolveHeaderAppearancePhase(
                    GroupHeaderAppearanceResolutionPhase.Header,
                    ref appearance, ref requestedProps, 
                    this.Settings, 
                    isEditing, isHotTracking, isActive, isSelected, largeImages, isNavigationPaneHeader, roi, role);

			UltraExplorerBar bar = this.ExplorerBar;
			// The control layer needs the bar for its GroupSettings, so it is skipped when there
			// is none.
			if ( 0 != requestedProps && bar != null )
                this.ResolveHeaderAppearancePhase(
                    GroupHeaderAppearanceResolutionPhase.Control,
                    ref appearance, ref requestedProps, 
                    bar.GroupSettings, 
                    isEditing, isHotTracking, isActive, isSelected, largeImages, isNavigationPaneHeader, roi, role);

			if ( 0 != requestedProps && resolveCompletely )
                this.ResolveHeaderAppearancePhase(
                    GroupHeaderAppearanceResolutionPhase.Final,
                    ref appearance, ref requestedProps, 
                    null, 
                    isEditing, isHotTracking, isActive, isSelected, largeImages, isNavigationPaneHeader, roi, role);
		}

		#endregion // ResolveHeaderAppearanceHelper

		#region ResolveHeaderAppearancePhase

		/// <summary>
		/// Merges one header layer. Around the control appearance for the phase, it merges the
		/// Expanded role state when the group resolves as expanded, and then the phase's own role
		/// state, before or after according to the resolution order. For large images it repeats
		/// the phase with the small appearances.
		/// </summary>
		internal void ResolveHeaderAppearancePhase( 
			GroupHeaderAppearanceResolutionPhase phase,
			ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
			UltraExplorerBarGroupSettings settings,
			bool isEditing, bool isHotTracking, bool isActive, bool isSelected,
			bool largeImages, bool isNavigationPaneHeader,
            Infragistics.Win.AppStyling.ResolutionOrderInfo roi,
			StyleUtils.Role role )
		{
			// A navigation pane header uses no edit, hot track, active or selected appearance.
			// With these flags cleared, the state phases and the Control layer merge none of them,
			// and the Office2003, VisualStudio2005 and Office2007 defaults treat it as a plain
			// header.
			if ( isNavigationPaneHeader )
			{
				isEditing = false;
				isHotTracking = false;
				isActive = false;
				isSelected = false;
			}

            UltraExplorerBarGroupAppearances appSettings = null;
            if (settings != null)
                appSettings = largeImages ? settings.AppearancesLarge : settings.AppearancesSmall;

			// Per-phase style roles apply only to the GroupHeader and NavigationPaneHeader roles;
			// any other role gets style only through the Expanded state and the Final phase.
			bool resolveStyle = false;
			if ( StyleUtils.Role.GroupHeader == role )
			{
				resolveStyle = 
					phase == GroupHeaderAppearanceResolutionPhase.Active ||
					phase == GroupHeaderAppearanceResolutionPhase.Edit ||
					phase == GroupHeaderAppearanceResolutionPhase.HotTrack ||
					phase == GroupHeaderAppearanceResolutionPhase.Selected ||
					phase == GroupHeaderAppearanceResolutionPhase.Header;
			}      

            // rs follows the phase even for a navigation pane header, but that role resolves a
            // phase role only in the Header phase, where rs is Normal.
            Infragistics.Win.AppStyling.RoleState rs = 
                phase == GroupHeaderAppearanceResolutionPhase.Active ? Infragistics.Win.AppStyling.RoleState.Active :
                phase == GroupHeaderAppearanceResolutionPhase.Edit ? Infragistics.Win.AppStyling.RoleState.EditMode :
                phase == GroupHeaderAppearanceResolutionPhase.HotTrack ? Infragistics.Win.AppStyling.RoleState.HotTracked :
                phase == GroupHeaderAppearanceResolutionPhase.Selected ? Infragistics.Win.AppStyling.RoleState.Selected :
                Infragistics.Win.AppStyling.RoleState.Normal;

			// For the navigation pane role only the Header phase merges a phase role state.
			if ( StyleUtils.Role.NavigationPaneHeader == role )
			{
				resolveStyle = GroupHeaderAppearanceResolutionPhase.Header == phase;
			}

			// UseStyleBefore
			if ( roi.UseStyleBefore && this.ExpandedResolved )
				StyleUtils.MergeAppearanceFromApplication(this.ExplorerBar, ref appearance, ref requestedProps, 
					role, Infragistics.Win.AppStyling.RoleState.Expanded );
			
            // UseStyleBefore
            if (roi.UseStyleBefore && resolveStyle)
                StyleUtils.MergeAppearanceFromApplication(this.ExplorerBar, ref appearance, ref requestedProps, 
                    role, rs);

			switch ( phase ) 
			{
                case GroupHeaderAppearanceResolutionPhase.Edit:
                    if (roi.UseControlInfo && isEditing && appSettings.HasEditAppearance && 0 != requestedProps)
                        appSettings.EditAppearance.MergeData(ref appearance, ref requestedProps);
                    break;

                case GroupHeaderAppearanceResolutionPhase.HotTrack:
                    if (roi.UseControlInfo && isHotTracking && appSettings.HasHeaderHotTrackAppearance && 0 != requestedProps)
                        appSettings.HeaderHotTrackAppearance.MergeData(ref appearance, ref requestedProps);
                    break;

                case GroupHeaderAppearanceResolutionPhase.Active:
                    if (roi.UseControlInfo && isActive && appSettings.HasActiveHeaderAppearance && 0 != requestedProps)
                        appSettings.ActiveHeaderAppearance.MergeData(ref appearance, ref requestedProps);
                	break;

                case GroupHeaderAppearanceResolutionPhase.Selected:
                    if (roi.UseControlInfo && isSelected && appSettings.HasSelectedHeaderAppearance && 0 != requestedProps)
                        appSettings.SelectedHeaderAppearance.MergeData(ref appearance, ref requestedProps);
                	break;

                case GroupHeaderAppearanceResolutionPhase.Header:
                    if (roi.UseControlInfo && 0 != requestedProps)
                    {
                        // The Header phase merges the appearance matching the header kind: the
                        // navigation pane header appearance or the normal header appearance.
                        if (isNavigationPaneHeader)
                            appSettings.NavigationPaneHeaderAppearance.MergeData(ref appearance, ref requestedProps);
                        else
                            appSettings.HeaderAppearance.MergeData(ref appearance, ref requestedProps);
                    }
                	break;

                // Same scheme as the item area control layer. It merges the state appearances of
                // the bar's GroupSettings in helper order, then the header appearance for the
                // header kind. Each large appearance is followed by a recursive small pass through
                // all of them, and the bar's images come last.
                case GroupHeaderAppearanceResolutionPhase.Control:
                    if (roi.UseControlInfo)
                    {
                        UltraExplorerBarGroupSettings exBarGroupSettings = this.ExplorerBar.GroupSettings;

                        if (settings != null)
                            appSettings = largeImages ? settings.AppearancesLarge : settings.AppearancesSmall;

                        if (isEditing)
                        {
                            if (appSettings.HasEditAppearance && 0 != requestedProps)
                                appSettings.EditAppearance.MergeData(ref appearance, ref requestedProps);
                            if (largeImages && 0 != requestedProps)
                                this.ResolveHeaderAppearancePhase(phase, ref appearance, ref requestedProps, exBarGroupSettings,
                                    isEditing, isHotTracking, isActive, isSelected,
                                    false, isNavigationPaneHeader, roi, role);
                        }

						if ( isHotTracking )
						{
							if ( appSettings.HasHeaderHotTrackAppearance && 0 != requestedProps )
								appSettings.HeaderHotTrackAppearance.MergeData( ref appearance, ref requestedProps );
							
							if ( largeImages && 0 != requestedProps )
								this.ResolveHeaderAppearancePhase( phase, ref appearance, ref requestedProps, exBarGroupSettings,
									isEditing, isHotTracking, isActive, isSelected,
									false, isNavigationPaneHeader, roi, role);
						} 

                        if (isActive)
                        {
                            if (appSettings.HasActiveHeaderAppearance && 0 != requestedProps)
                                appSettings.ActiveHeaderAppearance.MergeData(ref appearance, ref requestedProps);
                            if (largeImages && 0 != requestedProps)
                                this.ResolveHeaderAppearancePhase(phase, ref appearance, ref requestedProps, exBarGroupSettings,
                                    isEditing, isHotTracking, isActive, isSelected,
                                    false, isNavigationPaneHeader, roi, role);
                        } 

                        if (isSelected)
                        {
                            if (appSettings.HasSelectedHeaderAppearance && 0 != requestedProps)
                                appSettings.SelectedHeaderAppearance.MergeData(ref appearance, ref requestedProps);
                            if (largeImages && 0 != requestedProps)
                                this.ResolveHeaderAppearancePhase(phase, ref appearance, ref requestedProps, exBarGroupSettings,
                                    isEditing, isHotTracking, isActive, isSelected,
                                    false, isNavigationPaneHeader, roi, role);
                        } 

                        if (isNavigationPaneHeader)
                        {
                            if (appSettings.HasNavigationPaneHeaderAppearance && 0 != requestedProps)
                                appSettings.NavigationPaneHeaderAppearance.MergeData(ref appearance, ref requestedProps);
                            if (largeImages && 0 != requestedProps)
                                this.ResolveHeaderAppearancePhase(phase, ref appearance, ref requestedProps, exBarGroupSettings,
                                    isEditing, isHotTracking, isActive, isSelected,
                                    false, isNavigationPaneHeader, roi, role);                        
                        }
                        else
                        {
                            if (appSettings.HasHeaderAppearance && 0 != requestedProps)
                                appSettings.HeaderAppearance.MergeData(ref appearance, ref requestedProps);
                            if (largeImages && 0 != requestedProps)
                                this.ResolveHeaderAppearancePhase(phase, ref appearance, ref requestedProps, exBarGroupSettings,
                                    isEditing, isHotTracking, isActive, isSelected,
                                    false, isNavigationPaneHeader, roi, role);
                        }

                        if ( null != this.ExplorerBar )
                            UltraExplorerBarUtility.MergeAppearance( this.ExplorerBar.Appearance, 
                                ref appearance, ref requestedProps, 
                                AppearancePropFlags.Image | AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundDisabled );
                    }

                	break;
				case GroupHeaderAppearanceResolutionPhase.Final:

                    // UseStyleAfter
                    if (roi.UseStyleAfter)
                        StyleUtils.MergeAppearanceFromApplication(this.ExplorerBar, ref appearance, ref requestedProps, 
                            role, Infragistics.Win.AppStyling.RoleState.Normal);

					// If any of the remaining props are requested then resolve their defaults. 
					// 
					if ( 0 != requestedProps )
					{
						// The defaults shared by all view styles are resolved before the view
						// specific ones, so they take precedence for any property both would set.
						this.ResolveRemainingHeaderAppearanceDefaults_All( 
							ref appearance, ref requestedProps );

						// Only the Office2003, VisualStudio2005 and Office2007 defaults receive
						// the hot track, selected and navigation pane flags; with no bar the
						// XPExplorerBar defaults are used.
						if ( this.ExplorerBar == null || this.ExplorerBar.IsViewStyleExplorerBar )
							this.ResolveRemainingHeaderAppearanceDefaults_XPExplorerBar( 
								ref appearance, ref requestedProps );
						else if ( this.ExplorerBar.IsViewStyleXP )
							this.ResolveRemainingHeaderAppearanceDefaults_XP(
								ref appearance, ref requestedProps );
						else if ( this.ExplorerBar.IsViewStyleOffice2000 )
							this.ResolveRemainingHeaderAppearanceDefaults_Office2000( 
								ref appearance, ref requestedProps );
						else if ( this.ExplorerBar.IsViewStyleOffice2003 )
							this.ResolveRemainingHeaderAppearanceDefaults_Office2003(
								ref appearance, ref requestedProps,
								isHotTracking, isSelected, isNavigationPaneHeader );
						else if ( this.ExplorerBar.IsViewStyleVisualStudio2005 )
							this.ResolveRemainingHeaderAppearanceDefaults_VisualStudio2005( 
								ref appearance, ref requestedProps,
								isHotTracking, isSelected, isNavigationPaneHeader );
						else if ( this.ExplorerBar.IsViewStyleOffice2007 )
							this.ResolveRemainingHeaderAppearanceDefaults_Office2007( 
								ref appearance, ref requestedProps,
								isHotTracking, isSelected, isNavigationPaneHeader );
					}
					
					break;
			}

            // As for the item area, each non-Control, non-Final phase repeats with largeImages
            // false so the small header appearances fill what the large ones left.
            if (roi.UseControlInfo && phase != GroupHeaderAppearanceResolutionPhase.Control && phase != GroupHeaderAppearanceResolutionPhase.Final && largeImages && 0 != requestedProps)
                this.ResolveHeaderAppearancePhase(phase, ref appearance, ref requestedProps, settings, 
                                isEditing, isHotTracking, isActive, isSelected,
                                false, isNavigationPaneHeader, roi, role);

			// The Expanded role state is merged ahead of the phase's role state both before and
			// after control info, so Expanded outranks the phase state for any property both
			// define.
			if ( roi.UseStyleAfter && this.ExpandedResolved )
				StyleUtils.MergeAppearanceFromApplication(this.ExplorerBar, ref appearance, ref requestedProps, 
					role, Infragistics.Win.AppStyling.RoleState.Expanded );

			// UseStyleAfter
			if ( roi.UseStyleAfter && resolveStyle )
                StyleUtils.MergeAppearanceFromApplication(this.ExplorerBar, ref appearance, ref requestedProps, 
					role, rs);
		}

		#endregion // ResolveHeaderAppearancePhase

		#endregion // Resolve Appearance...

		#endregion // Methods
	}

	#endregion // UltraExplorerBarGroup
}
