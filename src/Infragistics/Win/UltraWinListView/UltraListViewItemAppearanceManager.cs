/*
 * Resolves the effective appearance of list view items and subitems by walking a chain of layers
 * in priority order. Each layer fills only the properties still flagged in requestedProps and
 * clears the bits it supplies, so earlier layers win and later ones fill the gaps. The chain ends
 * in hard-coded defaults. Item resolution runs the state phases (edit mode, hot tracking, active,
 * selected), then the item's own appearance and the main column, then the general item settings,
 * the control and the final defaults. Subitem resolution adds the subitem, column and view-level
 * subitem layers ahead of these. Within a layer, application styling is consulted before or after
 * the control's own settings, as the ResolutionOrderInfo from the component role dictates, and
 * static helpers supply property groups and strip bits by context.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Responsible for appearance resolution at the UltraListView level.
	/// </summary>
	internal class UltraListViewItemAppearanceManager
	{
		#region Private Members

		/// <summary>
		/// The owning list view. Every resolution step reads its view style, settings and
		/// appearances afresh on each call, and this class caches none of them, so a changed
		/// setting takes effect on the next resolution.
		/// </summary>
		private UltraListView listView									= null;

		#endregion Private Members

        #region Constructor

		/// <summary>
		/// Every instance method dereferences the list view, so a null argument would only fail
		/// later, at the first resolution call.
		/// </summary>
		internal UltraListViewItemAppearanceManager( UltraListView listView )
		{
			this.listView = listView;
		}

		#endregion Constructor

		#region ResolveItemAppearance

        // Should be used for resolving row-related appearances (e.g., the foreground based appearances used when painting
        // the "items" area)
        internal void ResolveItemAppearance(UltraListViewItem item, ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            // Takes the four state flags from the item itself and forwards them. Callers that need
            // to resolve as if the item were in a different state use the overload that takes the
            // flags explicitly.
            bool isInEditMode = item.IsInEditMode;

            bool isHotTracking = item.IsHotTracking;
            bool isActive = item.IsActive;
            bool isSelected = item.IsSelected;

            this.ResolveItemAppearance(
                item,
                ref appData,
                ref requestedProps,
                isInEditMode,
                isHotTracking,
                isActive,
                isSelected);
        }

        internal void ResolveItemAppearance(
            UltraListViewItem item,
            ref AppearanceData appData,
            ref AppearancePropFlags requestedProps,
            bool isInEditMode,
            bool isHotTracking,
            bool isActive,
            bool isSelected)
        {
            // Packs the booleans into an ItemStates bit set, which the helper unpacks again. For
            // example, a hot tracked, selected item gives HotTracking | Selected. The context is
            // always ItemArea on this path.
            ItemStates itemState = ItemStates.None;
            itemState |= isInEditMode ? ItemStates.InEditMode : ItemStates.None;
            itemState |= isHotTracking ? ItemStates.HotTracking : ItemStates.None;
            itemState |= isActive ? ItemStates.Active : ItemStates.None;
            itemState |= isSelected ? ItemStates.Selected : ItemStates.None;

            this.ResolveItemAppearanceHelper(
                item,
                ref appData,
                ref requestedProps,
                itemState,
                ItemAppearanceResolutionContext.ItemArea);
        }

        /// <summary>
        /// Core item resolution. Phases run from highest to lowest priority, and each one supplies
        /// only properties still requested, so the earlier phase wins. For example, for a hot
        /// tracked, selected item, a fore color set on the hot tracking appearance is used, and the
        /// selected appearance is never asked for it.
        /// </summary>
        internal void ResolveItemAppearanceHelper(
            UltraListViewItem item,
            ref AppearanceData appData,
            ref AppearancePropFlags requestedProps,
            ItemStates itemState,
            ItemAppearanceResolutionContext context)
        {
            bool isInEditMode = (itemState & ItemStates.InEditMode) == ItemStates.InEditMode;
            bool isHotTracking = (itemState & ItemStates.HotTracking) == ItemStates.HotTracking;
            bool isActive = (itemState & ItemStates.Active) == ItemStates.Active;
            bool isSelected = (itemState & ItemStates.Selected) == ItemStates.Selected;

            // Records whether FontSize was asked for, because the bit is removed below and must be
            // put back before the general phases run.
            bool requestFontSize = (requestedProps & AppearancePropFlags.FontSize) == AppearancePropFlags.FontSize;

            // The FontSize is resolved only at the general level, so clear the bit while
            // resolving the state specific appearances.
            requestedProps &= ~AppearancePropFlags.FontSize;

            // Each state phase runs only when the item is in that state, so a state appearance
            // never reaches an item outside that state.
            if (isInEditMode)
                this.ResolveItemAppearanceByPhase(item, ref appData, ref requestedProps, ItemAppearanceResolutionPhase.EditMode, itemState, context);

            if (isHotTracking)
                this.ResolveItemAppearanceByPhase(item, ref appData, ref requestedProps, ItemAppearanceResolutionPhase.HotTracking, itemState, context);

            if (isActive)
                this.ResolveItemAppearanceByPhase(item, ref appData, ref requestedProps, ItemAppearanceResolutionPhase.Active, itemState, context);

            if (isSelected)
                this.ResolveItemAppearanceByPhase(item, ref appData, ref requestedProps, ItemAppearanceResolutionPhase.Selected, itemState, context);

            // The item's own appearance comes after every state phase, so any state-specific
            // appearance overrides it.
            this.ResolveItemAppearanceByPhase(item, ref appData, ref requestedProps, ItemAppearanceResolutionPhase.ItemIndividual, itemState, context);

            // The main column's item appearance is consulted after the item's own appearance, so
            // an item-level value beats a column-level one.
            this.ResolveItemAppearanceByPhase(item, ref appData, ref requestedProps, ItemAppearanceResolutionPhase.MainColumn, itemState, context);

            // If reset earlier, reset the requested prop back...
            if (requestFontSize)
                requestedProps |= AppearancePropFlags.FontSize;

            // Pass a bool of "true" to indicate that we do want to resolve even the ultimate defaults...
            this.ResolveGeneralItemAppearance(item, ref appData, ref requestedProps, true, context);
        }

        // This overload will resolve the effective appearance of the given 
        // subitem, taking into account the column as well as any item-specific
        // appearance for that subitem...
        //
        internal void ResolveSubItemAppearance(UltraListViewItem item, UltraListViewSubItemColumn column, ref AppearanceData appData, ref AppearancePropFlags requestedProps, ItemStates itemState, ItemAppearanceResolutionContext context)
        {
            // When the control has no UltraListViewRole, the control-only resolution order is used
            // and no styling role is available.
            UltraListViewRole componentRole = this.listView.ComponentRole as UltraListViewRole;
            ResolutionOrderInfo resolutionOrderInfo = (componentRole != null) ? componentRole.GetResolutionOrderInfo() : new ResolutionOrderInfo(ResolutionOrder.ControlOnly);

            bool useControlInfo = resolutionOrderInfo.UseControlInfo;

            // These two flags are remembered because both bits are removed temporarily below and
            // restored before the column and general layers.
            bool requestFontSize = (requestedProps & AppearancePropFlags.FontSize) == AppearancePropFlags.FontSize;
            bool requestImage = (requestedProps & AppearancePropFlags.Image) == AppearancePropFlags.Image;

            // The subitem is looked up only when both item and column are given and the item
            // already holds a subitem for that column. Otherwise the subitem's own layer is
            // skipped.
            UltraListViewSubItem subItem = (item != null && column != null && item.SubItems.HasSubItem(column)) ?
                                           item.SubItems[column] :
                                           null;

            // Make sure to remove the FontSize bit, because we resolve those
            // only at the ultimate appearance level 
            // 
            if (useControlInfo)
            {
                // The subitem's own appearance is the first, highest-priority layer. It is merged
                // only when it sets at least one of the still-requested properties.
                requestedProps &= ~AppearancePropFlags.FontSize;

                // We only want to merge in the subitem's data if it has a specificly been set to the
                // appearance we are resolving.
                // 
                if (subItem != null && subItem.HasAppearance && subItem.Appearance.HavePropertiesBeenSet(requestedProps))
                    subItem.Appearance.MergeData(ref appData, ref requestedProps);
            }

            // Image is hidden here so the item's own appearance phase below cannot hand the item's
            // image to the subitem. It is restored before the column layer.
            if (requestImage)
                requestedProps &= ~AppearancePropFlags.Image;

            AppearancePropFlags foregroundProps;

            // State-specific handling applies only when an item is given, the passed state has at
            // least one bit, and the current view lets subitems follow item states.
            bool shouldSubItemsObserveStateSpecificAppearances = item != null && itemState != ItemStates.None && this.ShouldSubItemsObserveStateSpecificAppearances(item);
            if (shouldSubItemsObserveStateSpecificAppearances)
            {
                // Only ForeColor is taken from the state phases. They work on a private copy of
                // that single flag, so no other property is affected.
                if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor)
                {
                    foregroundProps = AppearancePropFlags.ForeColor;

                    if ((itemState & ItemStates.HotTracking) == ItemStates.HotTracking)
                        this.ResolveItemAppearanceByPhase(item, componentRole, resolutionOrderInfo, ref appData, ref foregroundProps, ItemAppearanceResolutionPhase.HotTracking, itemState, context);

                    // The equality check stops after the first phase that supplied the fore color,
                    // because that phase cleared the bit in the copy. Priority is hot tracking,
                    // then active, then selected.
                    if (foregroundProps == AppearancePropFlags.ForeColor && (itemState & ItemStates.Active) == ItemStates.Active)
                        this.ResolveItemAppearanceByPhase(item, componentRole, resolutionOrderInfo, ref appData, ref foregroundProps, ItemAppearanceResolutionPhase.Active, itemState, context);

                    if (foregroundProps == AppearancePropFlags.ForeColor && (itemState & ItemStates.Selected) == ItemStates.Selected)
                        this.ResolveItemAppearanceByPhase(item, componentRole, resolutionOrderInfo, ref appData, ref foregroundProps, ItemAppearanceResolutionPhase.Selected, itemState, context);

                    // A changed copy means a state phase supplied the fore color. The bit is
                    // removed from the main request so no later layer overwrites it.
                    if (foregroundProps != AppearancePropFlags.ForeColor)
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                }

                if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor)
                {
                    // While state appearances apply, the subitem's back color is forced to
                    // transparent and the bit removed, so neither the item's appearance nor the
                    // column can give the subitem a background of its own.
                    appData.BackColor = Color.Transparent;
                    requestedProps &= ~AppearancePropFlags.BackColor;
                }
            }

            // The background bits that are still requested at this point. Only these are hidden
            // and later restored below.
            AppearancePropFlags fullRowSelectProps = BackgroundProperties;
            fullRowSelectProps &= requestedProps;

            bool isEmbeddedEditor = context == ItemAppearanceResolutionContext.EmbeddableEditor;

            // Stripping applies only when resolving for an embeddable editor and the resolved item
            // settings have FullRowSelect turned on.
            bool shouldStripFullRowSelectProperties = isEmbeddedEditor ?
                this.listView.ItemSettingsResolved.FullRowSelect :
                false;

            // Hides background properties from the item's individual appearance. For example, with
            // BackColor | ForeColor requested, only ForeColor reaches the item appearance, and
            // BackColor is restored afterwards for the column and general layers.
            if (shouldStripFullRowSelectProperties && shouldSubItemsObserveStateSpecificAppearances == false)
            {
                requestedProps &= ~fullRowSelectProps;
            }

            // The HavePropertiesBeenSet pre-check skips the phase entirely when the item's
            // appearance sets none of the requested properties.
            if (useControlInfo && item != null && item.HasAppearance && item.Appearance.HavePropertiesBeenSet(requestedProps))
            {
                this.ResolveItemAppearanceByPhase(item, componentRole, resolutionOrderInfo, ref appData, ref requestedProps, ItemAppearanceResolutionPhase.ItemIndividual, itemState, context);
            }

            // Restores exactly the background bits hidden above, so they are still resolved by the
            // layers that follow.
            if (shouldStripFullRowSelectProperties && shouldSubItemsObserveStateSpecificAppearances == false)
            {
                requestedProps |= fullRowSelectProps;
            }

            // Image comes back so the column's and the view's subitem appearances can still supply
            // one.
            if (requestImage)
                requestedProps |= AppearancePropFlags.Image;

            if (useControlInfo && column != null)
            {
                // The column's resolved settings contribute its subitem appearance after the item
                // layer, so item-specific values beat column values.
                column.SettingsResolved.ResolveSubItemAppearance(ref appData, ref requestedProps);
            }

            if (requestFontSize)
                requestedProps |= AppearancePropFlags.FontSize;

            // Pass a bool of "true" to indicate that we do want to resolve even the ultimate defaults...
            this.ResolveGeneralSubItemAppearance(componentRole, resolutionOrderInfo, ref appData, ref requestedProps, true);
        }

        /// <summary>
        /// Convenience overload that looks up the styling role and resolution order itself before
        /// running the general subitem layers.
        /// </summary>
        internal void ResolveGeneralSubItemAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool resolveWithUltimateDefaults)
        {
            UltraListViewRole componentRole = this.listView.ComponentRole as UltraListViewRole;
            ResolutionOrderInfo resolutionOrderInfo = (componentRole != null) ? componentRole.GetResolutionOrderInfo() : new ResolutionOrderInfo(ResolutionOrder.ControlOnly);

            this.ResolveGeneralSubItemAppearance(componentRole, resolutionOrderInfo, ref appData, ref requestedProps, resolveWithUltimateDefaults);
        }

        /// <summary>
        /// General subitem layers: the ListViewSubItem styling role around the view settings'
        /// subitem appearance, then subitem-specific defaults, then the general item layers and,
        /// optionally, the final defaults.
        /// </summary>
        internal void ResolveGeneralSubItemAppearance(UltraListViewRole componentRole, ResolutionOrderInfo resolutionOrder, ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool resolveWithUltimateDefaults)
        {
            bool useStyleBefore = resolutionOrder.UseStyleBefore;
            bool useControlInfo = resolutionOrder.UseControlInfo;
            bool useStyleAfter = resolutionOrder.UseStyleAfter;

            // Subitem styling here always uses the Normal role state. State-specific subitem
            // colors come only from ResolveSubItemAppearance.
            RoleState state = RoleState.Normal;

            UIRole role = (componentRole != null) ? componentRole.GetRole(UltraListViewRoleInfo.ToInteger(UltraListViewApplicationStylingRole.ListViewSubItem)) : null;

            if (useStyleBefore)
            {
                ApplicationStylingUtilities.ResolveAppearance(role, state, ref appData, ref requestedProps);
            }
            if (useControlInfo)
            {
                UltraListViewStyle viewStyle = this.listView.View;
                // Only Details and Tiles views carry a view-level subitem appearance. Every other
                // view skips this layer.
                switch (viewStyle)
                {
                    case UltraListViewStyle.Details:
                        {
                            if (this.listView.ViewSettingsDetails.HasSubItemAppearance &&
                                this.listView.ViewSettingsDetails.SubItemAppearance.HavePropertiesBeenSet(requestedProps))
                                this.listView.ViewSettingsDetails.SubItemAppearance.MergeData(ref appData, ref requestedProps);
                        }
                        break;
                    case UltraListViewStyle.Tiles:
                        {
                            if (this.listView.ViewSettingsTiles.HasSubItemAppearance &&
                                this.listView.ViewSettingsTiles.SubItemAppearance.HavePropertiesBeenSet(requestedProps))
                                this.listView.ViewSettingsTiles.SubItemAppearance.MergeData(ref appData, ref requestedProps);
                        }
                        break;
                    default:
                        break;
                }
            }
            if (useStyleAfter)
            {
                ApplicationStylingUtilities.ResolveAppearance(role, state, ref appData, ref requestedProps);
            }

            // Subitems do not show the default image
            requestedProps &= ~AppearancePropFlags.Image;

            // In the tile view, the subitem foreground color is 128, 128, 128 by default
            //
            if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor &&
                this.listView.View == UltraListViewStyle.Tiles)
            {
                // The gray default is set before the general item layers run. As a result,
                // ItemSettings.Appearance and the control's fore color never reach a tile subitem
                // unless an earlier layer already supplied the color.
                appData.ForeColor = Color.FromArgb(128, 128, 128);

                // Clear bit from requested props so we don't
                // override it later with a system color, etc.
                requestedProps &= ~AppearancePropFlags.ForeColor;
            }

            // Forcing opaque here, ahead of the general item and control layers, keeps an
            // item-level or control ForegroundAlpha from applying to subitems.
            if ((requestedProps & AppearancePropFlags.ForegroundAlpha) == AppearancePropFlags.ForegroundAlpha)
            {
                appData.ForegroundAlpha = Alpha.Opaque;

                // Make sure not to pass the foreground alpha back so it
                // doesn't get set again later...
                requestedProps &= ~AppearancePropFlags.ForegroundAlpha;
            }

            // The general item layers run with no item. The final phase therefore cannot apply the
            // edit-mode border color that depends on an item.
            this.ResolveGeneralItemAppearance(null, ref appData, ref requestedProps, resolveWithUltimateDefaults, ItemAppearanceResolutionContext.ItemArea);

            // A disabled back color still unresolved after all general layers becomes transparent,
            // but only when ultimate defaults were asked for.
            if (resolveWithUltimateDefaults && (requestedProps & AppearancePropFlags.BackColorDisabled) == AppearancePropFlags.BackColorDisabled)
            {
                appData.BackColorDisabled = Color.Transparent;
                requestedProps &= ~AppearancePropFlags.BackColorDisabled;
            }
        }

        /// <summary>
        /// Runs the general item settings, then the control layer, then the final defaults if
        /// requested. Callers that pass false get back the remaining bits still set, so they can
        /// resolve them elsewhere.
        /// </summary>
        internal void ResolveGeneralItemAppearance(UltraListViewItem item, ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool resolveWithUltimateDefaults, ItemAppearanceResolutionContext context)
        {
            UltraListViewRole componentRole = this.listView.ComponentRole as UltraListViewRole;
            ResolutionOrderInfo resolutionOrderInfo = (componentRole != null) ? componentRole.GetResolutionOrderInfo() : new ResolutionOrderInfo(ResolutionOrder.ControlOnly);

            // The ItemGeneral phase reads only list-level settings, so no item is passed to it.
            this.ResolveItemAppearanceByPhase(null, componentRole, resolutionOrderInfo, ref appData, ref requestedProps, ItemAppearanceResolutionPhase.ItemGeneral, ItemStates.None, context);

            // The control's appearance is applied after the general item appearance
            this.ResolveItemAppearanceByPhase(item, componentRole, resolutionOrderInfo, ref appData, ref requestedProps, ItemAppearanceResolutionPhase.Control, ItemStates.None, context);

            // Only the Final phase assigns hard-coded values. Skipping it leaves every unresolved
            // property untouched in appData.
            if (resolveWithUltimateDefaults)
            {
                this.ResolveItemAppearanceByPhase(item, ref appData, ref requestedProps, ItemAppearanceResolutionPhase.Final, ItemStates.None, context);
            }
        }

        /// <summary>
        /// Convenience overload that fetches the role and resolution order on every call.
        /// ResolveItemAppearanceHelper therefore re-fetches them once per phase.
        /// </summary>
        internal void ResolveItemAppearanceByPhase(UltraListViewItem item,
            ref AppearanceData appData,
            ref AppearancePropFlags requestedProps,
            ItemAppearanceResolutionPhase phase,
            ItemStates itemState,
            ItemAppearanceResolutionContext context)
        {
            UltraListViewRole componentRole = this.listView.ComponentRole as UltraListViewRole;
            ResolutionOrderInfo resolutionOrderInfo = (componentRole != null) ? componentRole.GetResolutionOrderInfo() : new ResolutionOrderInfo(ResolutionOrder.ControlOnly);

            this.ResolveItemAppearanceByPhase(item, componentRole, resolutionOrderInfo, ref appData, ref requestedProps, phase, itemState, context);
        }

        /// <summary>
        /// Applies a single phase. Within a phase, styling is resolved before and/or after the
        /// control's own settings, as resolutionOrder says, and some phases then add hard-coded
        /// fallbacks for their state.
        /// </summary>
        internal void ResolveItemAppearanceByPhase(UltraListViewItem item, UltraListViewRole componentRole, ResolutionOrderInfo resolutionOrder, ref AppearanceData appData, ref AppearancePropFlags requestedProps, ItemAppearanceResolutionPhase phase, ItemStates itemState, ItemAppearanceResolutionContext context)
        {
            // With nothing left to resolve, the phase returns at once. Once every bit is resolved,
            // the remaining phases cost almost nothing.
            if (requestedProps == AppearancePropFlags.None)
                return;

            UltraListViewItemSettings itemSettings = this.listView.ItemSettings;
            UltraListViewSettingsBase viewSettings = this.listView.ViewSettings;
            UltraListViewStyle viewStyle = this.listView.View;
            AppearancePropFlags currentProps = AppearancePropFlags.None;

            bool isInEditMode = (itemState & ItemStates.InEditMode) == ItemStates.InEditMode;
            bool isSelected = (itemState & ItemStates.Selected) == ItemStates.Selected;

            // All item phases share the ListViewItem styling role. Only the role state changes per
            // phase; the Control phase switches to the control-area role.
            UIRole role = (componentRole != null) ? componentRole.GetRole(UltraListViewRoleInfo.ToInteger(UltraListViewApplicationStylingRole.ListViewItem)) : null;
            RoleState state = RoleState.Normal;
            bool useStyleBefore = resolutionOrder.UseStyleBefore;
            bool useControlInfo = resolutionOrder.UseControlInfo;
            bool useStyleAfter = resolutionOrder.UseStyleAfter;

            switch (phase)
            {
                case ItemAppearanceResolutionPhase.EditMode:
                    {
                        // The edit-mode phase acts only in the TextArea and EmbeddableEditor
                        // contexts. The ItemArea context, which ResolveItemAppearance uses, skips
                        // it even while the item is being edited.
                        if (isInEditMode &&
                            (context == ItemAppearanceResolutionContext.TextArea || context == ItemAppearanceResolutionContext.EmbeddableEditor))
                        {
                            state = RoleState.EditMode;

                            // A single styling call is made when either styling order is on. The
                            // control's own settings have no edit-mode appearance to merge here.
                            if (useStyleBefore || useStyleAfter)
                                ApplicationStylingUtilities.ResolveAppearance(role, state, ref appData, ref requestedProps);

                            // Resolve the border color
                            currentProps = AppearancePropFlags.BorderColor;
                            // When nothing has set a border color, an edited item gets
                            // SystemColors.WindowText.
                            if ((requestedProps & currentProps) == currentProps && appData.HasPropertyBeenSet(currentProps) == false)
                            {
                                appData.BorderColor = SystemColors.WindowText;
                                requestedProps &= ~currentProps;
                                break;
                            }
                        }
                    }
                    break;
                case ItemAppearanceResolutionPhase.HotTracking:
                    {
                        // Hot tracking has priority over the item/column/group appearances...
                        state = RoleState.HotTracked;

                        if (useStyleBefore)
                            ApplicationStylingUtilities.ResolveAppearance(role, state, ref appData, ref requestedProps);

                        if (useControlInfo && itemSettings.HasHotTrackingAppearance && itemSettings.HotTrackingAppearance.HavePropertiesBeenSet(requestedProps))
                            itemSettings.HotTrackingAppearance.MergeData(ref appData, ref requestedProps);

                        if (useStyleAfter)
                            ApplicationStylingUtilities.ResolveAppearance(role, state, ref appData, ref requestedProps);

                        // These fallbacks apply only to a real item that is neither editing nor
                        // selected. A hot tracked, selected item therefore falls through to the
                        // highlight colors of the Selected phase instead of SystemColors.HotTrack.
                        if (item != null && isInEditMode == false && isSelected == false)
                        {
                            // Fall back to a default forecolor if we're still not painting this item in the proper color...
                            //
                            currentProps = AppearancePropFlags.ForeColor;
                            if ((requestedProps & currentProps) == currentProps && appData.HasPropertyBeenSet(currentProps) == false)
                            {
                                appData.ForeColor = SystemColors.HotTrack;
                                requestedProps &= ~currentProps;
                            }

                            // If still no underlined font, then force an underline, since we typically won't reach the
                            // global (ultimate) defaults...
                            currentProps = AppearancePropFlags.FontUnderline;
                            // Without a font underline from any hot tracking source, underline is
                            // forced on.
                            if ((requestedProps & currentProps) == currentProps && appData.HasPropertyBeenSet(currentProps) == false)
                            {
                                appData.FontData.Underline = DefaultableBoolean.True;
                                requestedProps &= ~currentProps;
                                break;
                            }
                        }
                    }
                    break;
                case ItemAppearanceResolutionPhase.Active:
                    {
                        // Active appearance takes priority over the general item-level and the column-level appearances...
                        state = RoleState.Active;

                        // The Active phase has no hard-coded fallbacks. Anything not set by
                        // styling or ItemSettings.ActiveAppearance passes on to lower phases.
                        if (useStyleBefore)
                            ApplicationStylingUtilities.ResolveAppearance(role, state, ref appData, ref requestedProps);

                        if (useControlInfo && itemSettings.HasActiveAppearance && itemSettings.ActiveAppearance.HavePropertiesBeenSet(requestedProps))
                            itemSettings.ActiveAppearance.MergeData(ref appData, ref requestedProps);

                        if (useStyleAfter)
                            ApplicationStylingUtilities.ResolveAppearance(role, state, ref appData, ref requestedProps);

                    }
                    break;
                case ItemAppearanceResolutionPhase.Selected:
                    {
                        // Selected appearance has priority over item-level/column- level/group level appearances...
                        state = RoleState.Selected;

                        // The item's own SelectedAppearance is consulted before styling and
                        // ItemSettings, so a per-item selected appearance wins over both.
                        if (item != null && item.HasSelectedAppearance && item.SelectedAppearance.HavePropertiesBeenSet(requestedProps))
                            item.SelectedAppearance.MergeData(ref appData, ref requestedProps);

                        if (useStyleBefore)
                            ApplicationStylingUtilities.ResolveAppearance(role, state, ref appData, ref requestedProps);

                        if (useControlInfo && itemSettings.HasSelectedAppearance && itemSettings.SelectedAppearance.HavePropertiesBeenSet(requestedProps))
                            itemSettings.SelectedAppearance.MergeData(ref appData, ref requestedProps);

                        if (useStyleAfter)
                            ApplicationStylingUtilities.ResolveAppearance(role, state, ref appData, ref requestedProps);

                        // The highlight defaults are skipped while editing. A selected item in
                        // edit mode keeps whatever back and fore colors the lower layers give it.
                        if (isInEditMode == false)
                        {
                            currentProps = AppearancePropFlags.BackColor;
                            if ((requestedProps & currentProps) == currentProps && appData.HasPropertyBeenSet(currentProps) == false)
                            {
                                appData.BackColor = SystemColors.Highlight;
                                requestedProps &= ~currentProps;
                            }

                            currentProps = AppearancePropFlags.ForeColor;
                            if ((requestedProps & currentProps) == currentProps && appData.HasPropertyBeenSet(currentProps) == false)
                            {
                                appData.ForeColor = SystemColors.HighlightText;
                                requestedProps &= ~currentProps;
                                break;
                            }
                        }
                    }
                    break;
                case ItemAppearanceResolutionPhase.ItemIndividual:
                    {
                        // The item's own appearance is merged only when control info is in use and
                        // it sets at least one requested property.
                        if (useControlInfo && item != null && item.HasAppearance && item.Appearance.HavePropertiesBeenSet(requestedProps))
                        {
                            item.Appearance.MergeData(ref appData, ref requestedProps);
                            break;
                        }
                    }
                    break;
                case ItemAppearanceResolutionPhase.MainColumn:
                    // In effect, the main column's item appearance is applied only in Details view
                    // and only when an item is given.
                    if (useControlInfo)
                    {
                        if (viewStyle == UltraListViewStyle.Details || viewStyle == UltraListViewStyle.Tiles)
                        {
                            // GroupColumn appearance does not reside at the item level, so if item is null 
                            // then we should not try to resolve this column
                            //
                            if (item != null && this.listView.View == UltraListViewStyle.Details &&
                                this.listView.MainColumn.HasItemAppearance &&
                                this.listView.MainColumn.ItemAppearance.HavePropertiesBeenSet(requestedProps))
                            {
                                this.listView.MainColumn.ItemAppearance.MergeData(ref appData, ref requestedProps);
                                break;
                            }
                        }
                    }

                    break;
                case ItemAppearanceResolutionPhase.ItemGeneral:
                    {
                        // General item settings are resolved in the Normal role state, whatever
                        // the item's actual state.
                        state = RoleState.Normal;

                        if (useStyleBefore)
                            ApplicationStylingUtilities.ResolveAppearance(role, state, ref appData, ref requestedProps);
                        
                        if (useControlInfo && this.listView.ItemSettings.HasAppearance && this.listView.ItemSettings.Appearance.HavePropertiesBeenSet(requestedProps))
                            this.listView.ItemSettings.Appearance.MergeData(ref appData, ref requestedProps);

                        if (useStyleAfter)
                            ApplicationStylingUtilities.ResolveAppearance(role, state, ref appData, ref requestedProps);
                    }
                    break;
                case ItemAppearanceResolutionPhase.Control:
                    {
                        // Only the properties listed in ApplicableControlProperties are taken from the control.
                        UIRole controlRole = (componentRole != null) ? componentRole.GetRole(UltraListViewRoleInfo.ToInteger(UltraListViewApplicationStylingRole.ListViewControlArea)) : null;
                        RoleState controlState = RoleState.Normal;

                        // For example, with ForeColor | BackColor requested, flags becomes
                        // ForeColor and requestedProps keeps only BackColor. If the control
                        // supplies ForeColor, nothing is added back; otherwise ForeColor returns
                        // to the request for the Final phase.
                        AppearancePropFlags flags = ApplicableControlProperties;
                        flags &= requestedProps;

                        // Properties that do not apply, such as back colors, stay in
                        // requestedProps untouched by this phase and are never inherited from the
                        // control.
                        requestedProps &= ~flags;

                        if (useStyleBefore)
                            ApplicationStylingUtilities.ResolveAppearance(controlRole, controlState, ref appData, ref flags);

                        if (useControlInfo && this.listView.HasAppearance && this.listView.Appearance.HavePropertiesBeenSet(flags))
                            this.listView.Appearance.MergeData(ref appData, ref flags);

                        if (useStyleAfter)
                            ApplicationStylingUtilities.ResolveAppearance(controlRole, controlState, ref appData, ref flags);

                        // Make sure to add in the bits we processed but did not
                        // reset
                        requestedProps |= flags;
                    }
                    // Returning here has the same effect as leaving the switch, because no code
                    // follows it.
                    return;

                // The Final phase delegates to the ultimate defaults, which assign a fixed value
                // to every remaining property they know.
                case ItemAppearanceResolutionPhase.Final:
                    {
                        // Here, we resolve any remaining appearance properties that could not be 
                        // found through any other means...
                        //
                        this.ResolveItemAppearanceUltimateDefaults(item, ref appData, ref requestedProps);
                    }
                    break;
            }
        }

        /// <summary>
        /// For each property still requested and not already present in appData, assigns a fixed
        /// value chosen by view style and clears its bit. The HasPropertyBeenSet check means a
        /// value already in appData is never overwritten, even when its bit is still set.
        /// </summary>
        private void ResolveItemAppearanceUltimateDefaults(UltraListViewItemBase item, ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            AppearancePropFlags currentProps = AppearancePropFlags.None;
            UltraListViewStyle style = this.listView.View;
            // Subitems in Tiles view differ in their default fore color. Every other default is
            // the same for items and subitems.
            bool isSubItem = item is UltraListViewSubItem;

            ItemSettingsResolved itemSettingsResolved = this.listView.ItemSettingsResolved;

            currentProps = AppearancePropFlags.BackColor;
            if ((requestedProps & currentProps) == currentProps && appData.HasPropertyBeenSet(currentProps) == false)
            {
                // An unresolved back color becomes transparent, so the item paints no background
                // of its own.
                appData.BackColor = Color.Transparent;
                requestedProps &= ~currentProps;
            }

            currentProps = AppearancePropFlags.ForeColor;
            if ((requestedProps & currentProps) == currentProps && appData.HasPropertyBeenSet(currentProps) == false)
            {
                // Subitems in the tile view have a grayed font by default
                //
                if (isSubItem && style == UltraListViewStyle.Tiles)
                    appData.ForeColor = Color.FromArgb(128, 128, 128);
                else
                    appData.ForeColor = SystemColors.WindowText;

                requestedProps &= ~currentProps;
            }

            currentProps = AppearancePropFlags.BorderColor;
            if ((requestedProps & currentProps) == currentProps && appData.HasPropertyBeenSet(currentProps) == false)
            {
                // In Thumbnails view, the border defaults to SystemColors.Control.
                if (this.listView.View == UltraListViewStyle.Thumbnails)
                {
                    appData.BorderColor = SystemColors.Control;

                    requestedProps &= ~currentProps;
                }

                // The edit-mode check does not recheck the bit. In Thumbnails view, an item in
                // edit mode therefore ends with WindowText, replacing the Control value assigned
                // just above.
                if (item != null && isSubItem == false)
                {
                    UltraListViewItem foundItem = item as UltraListViewItem;
                    if (foundItem != null && foundItem.IsInEditMode)
                    {
                        appData.BorderColor = SystemColors.WindowText;
                        requestedProps &= ~currentProps;
                    }
                }
            }

            // currentProps still holds BorderColor here. Any border color still unresolved after
            // the view and edit-mode checks becomes transparent.
            if ((requestedProps & currentProps) == currentProps && appData.HasPropertyBeenSet(currentProps) == false)
            {
                appData.BorderColor = Color.Transparent;
                requestedProps &= ~currentProps;
            }

            HAlign defaultHAlign = HAlign.Default;

            currentProps = AppearancePropFlags.TextHAlign;
            if ((requestedProps & currentProps) == currentProps && appData.HasPropertyBeenSet(currentProps) == false)
            {
                // Icons and Thumbnails center their text. Every other view aligns it left.
                if (style == UltraListViewStyle.Icons || style == UltraListViewStyle.Thumbnails)
                    defaultHAlign = HAlign.Center;
                else
                    defaultHAlign = HAlign.Left;

                appData.TextHAlign = defaultHAlign;

                requestedProps &= ~currentProps;
            }

            currentProps = AppearancePropFlags.TextVAlign;
            if ((requestedProps & currentProps) == currentProps && appData.HasPropertyBeenSet(currentProps) == false)
            {
                VAlign valign = VAlign.Default;

                // Details, List and Tiles center text vertically, and Icons and Thumbnails put it
                // at the top. Any other style leaves VAlign.Default.
                switch (style)
                {
                    case UltraListViewStyle.Details:
                    case UltraListViewStyle.List:
                    case UltraListViewStyle.Tiles:
                        valign = VAlign.Middle;
                        break;
                    case UltraListViewStyle.Icons:
                    case UltraListViewStyle.Thumbnails:
                        valign = VAlign.Top;
                        break;
                }

                appData.TextVAlign = valign;

                requestedProps &= ~currentProps;
            }

            currentProps = AppearancePropFlags.Image;
            if ((requestedProps & currentProps) == currentProps && appData.HasPropertyBeenSet(currentProps) == false)
            {
                // A missing image falls back to the resolved settings' DefaultImage. Subitems
                // never reach this, because their Image bit is cleared earlier.
                appData.Image = itemSettingsResolved.DefaultImage;
                requestedProps &= ~currentProps;
            }

            currentProps = AppearancePropFlags.ImageHAlign;
            if ((requestedProps & currentProps) == currentProps && appData.HasPropertyBeenSet(currentProps) == false)
            {
                // Images are centered horizontally only in Thumbnails view and placed left in all
                // other views.
                appData.ImageHAlign = (style == UltraListViewStyle.Thumbnails) ? HAlign.Center : HAlign.Left;
                requestedProps &= ~currentProps;
            }

            currentProps = AppearancePropFlags.ImageVAlign;
            if ((requestedProps & currentProps) == currentProps && appData.HasPropertyBeenSet(currentProps) == false)
            {
                appData.ImageVAlign = VAlign.Middle;
                requestedProps &= ~currentProps;
            }

            currentProps = AppearancePropFlags.TextTrimming;
            if ((requestedProps & currentProps) == currentProps && appData.HasPropertyBeenSet(currentProps) == false)
            {
                // Text that does not fit is trimmed with an ellipsis character unless some layer
                // chose another trimming.
                appData.TextTrimming = TextTrimming.EllipsisCharacter;
                requestedProps &= ~currentProps;
            }
        }
		#endregion ResolveItemAppearance

        #region GetImageAreaBorderColorThumbnail

        /// <summary>
        /// Border color for a thumbnail's image area. When selected, only BackColor is resolved
        /// through the full item chain in the TextArea context, so the border matches the selected
        /// back color (SystemColors.Highlight unless a layer sets one). When not selected, it is
        /// SystemColors.Control.
        /// </summary>
        internal Color GetImageAreaBorderColorThumbnail(UltraListViewItem item, bool isSelected)
        {
            if (isSelected)
            {
                AppearanceData appData = new AppearanceData();

                AppearancePropFlags requestedProps = AppearancePropFlags.BackColor;

                // isSelected is always true inside this branch, so the state passed on is always
                // Selected alone, and the other state phases are skipped.
                ItemStates itemState = isSelected ? ItemStates.Selected : ItemStates.None;

                this.ResolveItemAppearanceHelper(
                    item,
                    ref appData,
                    ref requestedProps,
                    itemState,
                    ItemAppearanceResolutionContext.TextArea);

                return appData.BackColor;
            }

            return SystemColors.Control;
        }

        #endregion  //GetImageAreaBorderColorThumbnail

        #region ShouldSubItemsObserveStateSpecificAppearances

        /// <summary>
        /// Subitems follow state-specific appearances only in Details view with full row select,
        /// and in Tiles view, and then only when the item has some state. For example, a selected
        /// item in Details view without full row select returns false, so its subitems keep their
        /// own colors.
        /// </summary>
        internal bool ShouldSubItemsObserveStateSpecificAppearances(UltraListViewItem item)
        {
            UltraListViewStyle currentViewStyle = this.listView.View;
            // The state is read from the item itself, not the state that ResolveSubItemAppearance
            // received.
            ItemStates itemState = item.GetItemState(true);

            switch (currentViewStyle)
            {
                case UltraListViewStyle.List:
                case UltraListViewStyle.Icons:
                    return false;

                case UltraListViewStyle.Details:
                    {
                        bool fullRowSelect = this.listView.ViewSettingsDetails.FullRowSelect;

                        if (fullRowSelect == false)
                            return false;

                        return itemState != ItemStates.None;
                    }

                case UltraListViewStyle.Thumbnails:
                    return false;

                case UltraListViewStyle.Tiles:
                    return itemState != ItemStates.None;

                default:
                    return false;
            }
        }

        #endregion ShouldSubItemsObserveStateSpecificAppearances

        #region MapImageTransparentColor

        /// <summary>
        /// Replaces the element's ColorMaps array with a single map that turns every pixel of
        /// transparentColor into Color.Transparent. Any maps set earlier are discarded.
        /// </summary>
        internal static void MapImageTransparentColor(ImageUIElement imageElement, Color transparentColor)
        {
            imageElement.ColorMaps = new ColorMap[]
				{ new ColorMap
					  { NewColor = System.Drawing.Color.Transparent, 
						OldColor = transparentColor }
				};
        }

        #endregion MapImageTransparentColor

        #region MakeBackColorTransparent

        /// <summary>
        /// Only requested properties are touched. Each one assigned has its bit cleared, so later
        /// resolution cannot put a back color or gradient back. Other background properties stay
        /// requested.
        /// </summary>
        internal static void MakeBackColorTransparent(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if ( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor )
            {
                appearance.BackColor = Color.Transparent;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if ( ( requestedProps & AppearancePropFlags.BackGradientStyle ) == AppearancePropFlags.BackGradientStyle )
            {
                appearance.BackGradientStyle = GradientStyle.None;
                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
            }
        }

        #endregion MakeBackColorTransparent

        #region BackgroundProperties
        /// <summary>
        /// The background group. It is hidden and restored during embedded-editor subitem
        /// resolution with full row select, and it is the only group kept in the TextArea context.
        /// AlphaLevel also belongs to the other groups.
        /// </summary>
        internal static AppearancePropFlags BackgroundProperties
        {
            get
            {
                return
                        AppearancePropFlags.BackColor |
                        AppearancePropFlags.AlphaLevel |
                        AppearancePropFlags.BackColorAlpha |
                        AppearancePropFlags.BackColorDisabled |
                        AppearancePropFlags.BackColor2 |
                        AppearancePropFlags.BackColorDisabled2 |
                        AppearancePropFlags.BackGradientStyle |
                        AppearancePropFlags.BackHatchStyle |
                        AppearancePropFlags.BackGradientAlignment;
            }
        }
        #endregion BackgroundProperties

        #region ForegroundProperties
        /// <summary>
        /// The foreground group, kept alone in the EmbeddableEditor context. It covers fore colors,
        /// alignment, the individual font bits, trimming and cursor.
        /// </summary>
        internal static AppearancePropFlags ForegroundProperties
        {
            get
            {
                return
                        AppearancePropFlags.ForeColor |
                        AppearancePropFlags.FontName |
                        AppearancePropFlags.TextHAlign |
                        AppearancePropFlags.TextVAlign |
                        AppearancePropFlags.AlphaLevel |
                        AppearancePropFlags.ForegroundAlpha |
                        AppearancePropFlags.ForeColorDisabled |
                        AppearancePropFlags.FontBold |
                        AppearancePropFlags.FontItalic |
                        AppearancePropFlags.FontUnderline |
                        AppearancePropFlags.FontStrikeout |
                        AppearancePropFlags.FontSize |
                        AppearancePropFlags.TextTrimming |
                        AppearancePropFlags.Cursor;
            }
        }
        #endregion ForegroundProperties

        #region BorderProperties
        /// <summary>
        /// Border color, border alpha and the 3D base color, plus the shared AlphaLevel bit.
        /// </summary>
        internal static AppearancePropFlags BorderProperties
        {
            get
            {
                return
                        AppearancePropFlags.BorderColor |
                        AppearancePropFlags.AlphaLevel |
                        AppearancePropFlags.BorderAlpha |
                        AppearancePropFlags.BorderColor3DBase;
            }
        }
        #endregion BorderProperties

        #region ImageBackgroundProperties
        /// <summary>
        /// Properties governing the background image: the image itself, its disabled variant,
        /// origin, style, alpha, stretch margins and AlphaLevel.
        /// </summary>
        internal static AppearancePropFlags ImageBackgroundProperties
        {
            get
            {
                return
                        AppearancePropFlags.ImageBackgroundOrigin |
                        AppearancePropFlags.ImageBackgroundStyle |
                        AppearancePropFlags.ImageBackground |
                        AppearancePropFlags.ImageBackgroundAlpha |
                        AppearancePropFlags.AlphaLevel |
                        AppearancePropFlags.ImageBackgroundStretchMargins |
                        AppearancePropFlags.ImageBackgroundDisabled;
            }
        }
        #endregion ImageBackgroundProperties

        #region ImageProperties
        /// <summary>
        /// Foreground image properties: the image, its alignment, its alpha and AlphaLevel.
        /// </summary>
        internal static AppearancePropFlags ImageProperties
        {
            get
            {
                return
                        AppearancePropFlags.ImageHAlign |
                        AppearancePropFlags.ImageVAlign |
                        AppearancePropFlags.Image |
                        AppearancePropFlags.ImageAlpha |
                        AppearancePropFlags.AlphaLevel;
            }
        }
        #endregion ImageProperties

        #region ApplicableControlProperties
        /// <summary>
        /// The filter for the Control phase. Only fore colors, foreground alpha, font data, text
        /// trimming and themed element alpha may come from the control; back colors, borders and
        /// images never do.
        /// </summary>
        internal static AppearancePropFlags ApplicableControlProperties
        {
            get
            {
                AppearancePropFlags props = AppearancePropFlags.None;

                props |= AppearancePropFlags.ForeColor;
                props |= AppearancePropFlags.ForeColorDisabled;
                props |= AppearancePropFlags.ForegroundAlpha;
                props |= AppearancePropFlags.FontData;
                props |= AppearancePropFlags.TextTrimming;
                props |= AppearancePropFlags.ThemedElementAlpha;

                return props;
            }
        }
        #endregion ApplicableControlProperties

        #region RemoveNonApplicablePropertyBits
        /// <summary>
        /// Strips properties from the requestedProps that are not applicable
        /// to the given context.
        /// </summary>
        internal static void RemoveNonApplicablePropertyBits(ItemAppearanceResolutionContext context, ref AppearancePropFlags requestedProps)
        {
            // The default is requestedProps itself, so the final AND leaves any context other than
            // TextArea and EmbeddableEditor unchanged. For example, TextArea with ForeColor |
            // BackColor leaves only BackColor.
            AppearancePropFlags applicableProperties = requestedProps;

            switch (context)
            {
                case ItemAppearanceResolutionContext.TextArea:
                    {
                        applicableProperties = UltraListViewItemAppearanceManager.BackgroundProperties;
                    }
                    break;
                case ItemAppearanceResolutionContext.EmbeddableEditor:
                    {
                        applicableProperties = UltraListViewItemAppearanceManager.ForegroundProperties;
                    }
                    break;
            }

            requestedProps &= applicableProperties;
        }
        #endregion RemoveNonApplicablePropertyBits
	}
}
