/*
 * Drives a popup gallery tool's item interaction. It handles activating, clicking and keyboard
 * navigation of items across groups in the dropdown and the preview, shows the group-filter list
 * under the filter bar, resolves appearances for the filter bar, group area and preview item area,
 * and supplies sizing helpers. Most item and group state is kept by
 * SettingsOwner.ExtraSharedProps, which belongs to the underlying gallery tool when there is one
 * and to this instance otherwise, so every instance of a tool sees the same active item and
 * groups. The delayItemDeactivation and itemDeactivationPending fields let ClickItem hold back any
 * leave-deactivation raised while it closes popups and replay it after the click event fires.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinToolbars
{
    public partial class PopupGalleryTool : PopupMenuTool, ISerializable
    {
        #region Constant Members

        /// <summary>
        /// The amount to indent the popup from the filter bar
        /// </summary>
        private const int FILTER_BAR_INDENT = 7;

        #endregion //Constant Members

        // == Internal API =======================================================================
        #region Internal API

        #region CanActivateItem

        internal bool CanActivateItem(GalleryToolItem item, GalleryToolItemGroup group, GalleryArea itemLocation)
        {
            // True only when hot tracking is allowed, the item is not already active for this
            // group and area, the filter list is not dropped down and the manager is not
            // customizing. ShowFilterListPopup sets FilterListDropedDown before it drops the list,
            // so hovering the items under the open list activates nothing.
            return CanHotTrackItems &&
                item.IsActive(this, group, itemLocation) == false &&
                FilterListDropedDown == false &&
                ToolbarsManager.Customizing == false;
        }

        #endregion //CanActivateItem

        #region ClearActiveItem

        /// <summary>
        /// Clears the active item and group for the given area, and also the filter bar's active
        /// flag, so that nothing stays highlighted. The leave handling in the shared settings runs
        /// only when leftItemArea is true; a plain clear without leaving keeps the area's other
        /// state.
        /// </summary>
        internal void ClearActiveItem(bool leftItemArea, GalleryArea itemLocation)
        {
            this.IsFilterBarActive = false;
            this.SetActiveItemInternal(null, itemLocation);
            this.SetGroupWithActiveItem(null, itemLocation);

            if (leftItemArea)
            {
                // ClickItem sets delayItemDeactivation while it closes popups. A leave raised in
                // that window is only recorded here, and ClickItem replays it after the
                // GalleryToolItemClick event has fired.
                if (this.delayItemDeactivation)
                {
                    this.itemDeactivationPending = true;
                }
                else
                {
                    this.SettingsOwner.ExtraSharedProps.DeactivateItemOnLeave(this, itemLocation);
                }
            }
        }

        #endregion //ClearActiveItem

        #region ClickItem

        /// <summary>
        /// Guards come first: the item must be in this tool's Items, the manager must not be
        /// customizing, and a given group must contain the item. Any failure returns without
        /// closing popups or firing the event. The shared default group is turned into null, so
        /// handlers see no group for items that sit in it.
        /// </summary>
        internal void ClickItem(GalleryToolItem item, GalleryToolItemGroup group, GalleryArea itemLocation)
        {
            if (false == this.Items.Contains(item))
                return;

            UltraToolbarsManager mgr = this.ToolbarsManager;
            if (true == mgr.Customizing)
                return;

            if (null != group)
            {
                if (false == group.Items.Contains(item))
                    return;
                else if (group == this.SettingsOwner.ExtraSharedProps.defaultGroup)
                    group = null;
            }

            // Drops any stale pending flag left by an earlier clear, so that only a leave raised
            // during this click is replayed at the end.
            this.itemDeactivationPending = false;

            // We do not want to deactivate the item until the popup closes.
            this.delayItemDeactivation = true;

            // An open gallery first gives up being the active tool, so the click ends its menu
            // session before all popups close.
            if (this.IsOpen)
            {
                // Once we have hit mouse up on an item in the gallery, we should close the popup.
                mgr.InternalSetActiveTool(null, false, true);
            }

            // Any ClearActiveItem(true, ...) raised while the popups close only sets
            // itemDeactivationPending, because delayItemDeactivation is true here. The flag is
            // reset right after, so leaves after this call act at once again.
            mgr.PopupManager.CloseAllPopups(true);
            this.delayItemDeactivation = false;

            // Marks the preview and dropdown child elements dirty so they are rebuilt with the new
            // selection. An element that has not been created is skipped.
            this.DirtyPreviewContents();
            this.DirtyDropDownContents();

            // Only the StateButton item style records the clicked item as the selection. Other
            // styles just fire the event.
            if (this.ItemStyle == Infragistics.Win.UltraWinToolbars.ItemStyle.StateButton)
                this.SelectedItem = item;

            // The event fires after the popups have closed and SelectedItem has been updated, so
            // handlers see the final state.
            GalleryToolItemEventArgs e = new GalleryToolItemEventArgs(this, group, item, itemLocation);
            mgr.FireEvent(ToolbarEventIds.GalleryToolItemClick, e);

            // Replays the leave deactivation recorded during CloseAllPopups, after handlers have
            // run, and clears the flag first so it runs only once.
            if (this.itemDeactivationPending)
            {
                this.itemDeactivationPending = false;
                this.SettingsOwner.ExtraSharedProps.DeactivateItemOnLeave(this, itemLocation);
            }
        }

        #endregion //ClickItem

        #region GetAccessibleObject

        /// <summary>
        /// For the dropdown, an accessible object exists only while the tool is open and its
        /// item-area menu item has been created; otherwise null. The preview uses the tool's own
        /// accessible object, and any other area returns null.
        /// </summary>
        internal System.Windows.Forms.AccessibleObject GetAccessibleObject(GalleryArea area)
        {
            switch (area)
            {
                case GalleryArea.DropDown:
                    if (this.ItemAreaMenuItem != null && this.IsOpen)
                        return this.ItemAreaMenuItem.AccessibilityObject;
                    return null;
                case GalleryArea.Preview:
                    return this.AccessibilityObject;
                default:
                    return null;
            }
        }

        #endregion //GetAccessibleObject

        #region GetAllGroups

        /// <summary>
        /// Delegates to the shared settings owner, so every instance of the tool returns the same
        /// groups.
        /// </summary>
        internal List<GalleryToolItemGroup> GetAllGroups()
        {
            return this.SettingsOwner.ExtraSharedProps.GetAllGroups();
        }

        #endregion //GetAllGroups

        #region GetAllVisibleGroups

        /// <summary>
        /// Delegates to the shared settings owner. HasVisibleItems, GetMinimumHeight and
        /// GetMaximumItemColumnsForItem all build on this list.
        /// </summary>
        internal List<GalleryToolItemGroup> GetAllVisibleGroups()
        {
            return this.SettingsOwner.ExtraSharedProps.GetAllVisibleGroups();
        }

        #endregion //GetAllVisibleGroups

        #region GetFirstVisibleGroup

        /// <summary>
        /// With a selected group filter the search is limited to that filter's groups. Without one
        /// it runs over the tool's own Groups, passing true as an extra argument that the filter's
        /// collection does not take. mustHaveItems is passed through in both cases.
        /// </summary>
        internal GalleryToolItemGroup GetFirstVisibleGroup(bool mustHaveItems)
        {
            GalleryToolItemGroupFilter filter = this.SelectedGroupFilter;

            if (null == filter)
                return this.Groups.FindFirstGroup(true, mustHaveItems);
            else
                return filter.Groups.FindFirstGroup(mustHaveItems);
        }

        #endregion //GetFirstVisibleGroup

        #region GetLastVisibleGroup

        /// <summary>
        /// Mirror of GetFirstVisibleGroup that searches from the end, limited to the selected
        /// filter's groups when a filter is selected.
        /// </summary>
        internal GalleryToolItemGroup GetLastVisibleGroup(bool mustHaveItems)
        {
            GalleryToolItemGroupFilter filter = this.SelectedGroupFilter;

            if (null == filter)
                return this.Groups.FindLastGroup(true, mustHaveItems);
            else
                return filter.Groups.FindLastGroup(mustHaveItems);
        }

        #endregion //GetLastVisibleGroup

        #region GetVisibleGroup

        /// <summary>
        /// Searches from startIndex in steps of increment, so 1 scans forward and -1 scans
        /// backward. TryNavigateInDropDown calls this repeatedly, each time starting from the group
        /// after the last one it tried.
        /// </summary>
        internal GalleryToolItemGroup GetVisibleGroup(int startIndex, int increment, bool mustHaveItems)
        {
            GalleryToolItemGroupFilter filter = this.SelectedGroupFilter;

            if (null == filter)
                return this.Groups.FindGroup(startIndex, increment, true, mustHaveItems);
            else
                return filter.Groups.FindGroup(startIndex, increment, mustHaveItems);
        }

        #endregion //GetVisibleGroup

        #region HasVisibleItems

        /// <summary>
        /// Returns true at the first visible group with at least one item. It returns false when
        /// there are no visible groups or all of them are empty.
        /// </summary>
        internal bool HasVisibleItems()
        {
            foreach (GalleryToolItemGroup group in this.GetAllVisibleGroups())
            {
                if (group.Items.Count > 0)
                    return true;
            }

            return false;
        }

        #endregion //HasVisibleItems

        #region HookupAllSubObjects

        /// <summary>
        /// Delegates to the shared settings owner, so hookup is done once for all instances.
        /// </summary>
        internal void HookupAllSubObjects()
        {
            this.SettingsOwner.ExtraSharedProps.HookupAllSubObjects();
        }

        #endregion //HookupAllSubObjects

        #region GetMaximumItemColumnsForItem

        /// <summary>
        /// Takes the largest value reported by any visible group, for example 5 for groups
        /// reporting 3, 5 and 2. It returns 0 when there are no visible groups.
        /// </summary>
        private int GetMaximumItemColumnsForItem()
        {
            int columns = 0;

            foreach (GalleryToolItemGroup group in this.GetAllVisibleGroups())
            {
                int groupColumns = group.GetMaximumItemColumnsForItem();

                if (groupColumns > columns)
                    columns = groupColumns;
            }

            return columns;
        }

        #endregion //GetMaximumItemColumnsForItem

        #region GetMinimumHeight

        /// <summary>
        /// Sums each visible group's required height at the given width (passing false), adds the
        /// filter bar height when the bar is shown, and adds 2. For example, groups needing 40 and
        /// 60 with a shown 20-high bar give 122. With no groups and no bar the result is 2.
        /// </summary>
        internal int GetMinimumHeight(int width)
        {
            int height = 0;

            foreach (GalleryToolItemGroup group in this.GetAllVisibleGroups())
                height += group.GetRequiredHeight(width, false);

            int filterBarHeight = this.ShowFilterBarResolved ? this.FilterBarHeight : 0;

            return height + filterBarHeight + 2;
        }

        #endregion //GetMinimumHeight

        #region GetPreviewUIElement

        /// <summary>
        /// Reuses previousElement only when its exact runtime type is GalleryPreviewUIElement, so a
        /// derived element type is not reused, and reinitializes it for this tool. Otherwise it
        /// creates a new element under parentElement. Either way the result is cached in
        /// previewUIElement and returned.
        /// </summary>
        private UIElement GetPreviewUIElement(ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed)
        {
            this.previewUIElement = (previousElement != null && previousElement.GetType() == typeof(GalleryPreviewUIElement)) ?
                previousElement as GalleryPreviewUIElement : null;

            if (null == this.previewUIElement)
                this.previewUIElement = new GalleryPreviewUIElement(parentElement, (PopupGalleryTool)tool);
            else
                this.previewUIElement.InitializeElement((PopupGalleryTool)tool);

            return this.previewUIElement;
        }

        #endregion //GetPreviewUIElement

        #region ResolveFilterBarAppearance

        /// <summary>
        /// The resolution order is computed once and shared by both passes. When drawAsActive is
        /// true, the hot-track pass runs before the normal pass so that its values take the
        /// requested properties first. The defaults below only fill flags still set in
        /// requestedProps and clear each flag they fill.
        /// </summary>
        internal protected virtual void ResolveFilterBarAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole filterBarUIRole, bool drawAsActive)
        {
            ResolutionOrderInfo roi = StyleUtils.GetResolutionOrder(this.ToolbarsManager);

            if (drawAsActive)
                this.ResolveHotTrackFilterBarAppearance(ref appearance, ref requestedProps, filterBarUIRole, ref roi);

            this.ResolveFilterBarAppearance(ref appearance, ref requestedProps, filterBarUIRole, ref roi);
        }

        /// <summary>
        /// Layers the sources by the manager's resolution order: the filter bar role in Normal
        /// state before and/or after the control-level FilterBarAppearance, then built-in defaults
        /// for the resolved toolbar style. The defaults touch only flags still requested, so
        /// anything set earlier wins.
        /// </summary>
        private void ResolveFilterBarAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole filterBarUIRole, ref ResolutionOrderInfo roi)
        {
            if (roi.UseStyleBefore && filterBarUIRole != null)
                filterBarUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            if (roi.UseControlInfo && this.HasFilterBarAppearance)
                this.FilterBarAppearance.MergeData(ref appearance, ref requestedProps);

            if (roi.UseStyleAfter && filterBarUIRole != null)
                filterBarUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            // Styles not listed get no color defaults from this switch and keep whatever the role
            // and control appearance supplied.
            switch (this.ToolbarsManager.StyleResolved)
            {
                // Office2000 and VisualStudio2005 take their filter bar colors from system colors,
                // so they follow the Windows color scheme.
                case ToolbarStyle.Office2000:
                case ToolbarStyle.VisualStudio2005:

                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        appearance.BackColor = SystemColors.ControlDark;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                    {
                        appearance.BorderColor = SystemColors.ControlDarkDark;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }

                    if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                    {
                        appearance.ForeColor = SystemColors.ControlText;
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }

                    break;

                // OfficeXP and Office2003 supply back and fore colors from the MSColors table but
                // no border color.
                case ToolbarStyle.OfficeXP:
                case ToolbarStyle.Office2003:
                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        appearance.BackColor = this.MSColors.ToolbarGradientDark;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                    {
                        appearance.ForeColor = this.MSColors.ToolForecolor;
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }

                    break;

                case ToolbarStyle.Office2007:

                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        appearance.BackColor = Office2007ColorTable.Colors.PopupGalleryFilterBarBackColor;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                    {
                        appearance.BorderColor = Office2007ColorTable.Colors.PopupGalleryFilterBarBorderColor;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }

                    if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                    {
                        appearance.ForeColor = Office2007ColorTable.Colors.PopupGalleryFilterBarForeColor;
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }

                    break;

                // ScenicRibbon, Office2010 and Office2013 paint a vertical gradient from the
                // table's light color in BackColor to its dark color in BackColor2.
                case ToolbarStyle.ScenicRibbon:
                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        appearance.BackColor = ScenicRibbonColorTable.Colors.PopupGalleryFilterBarGradientLight;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
                    {
                        appearance.BackColor2 = ScenicRibbonColorTable.Colors.PopupGalleryFilterBarGradientDark;
                        requestedProps &= ~AppearancePropFlags.BackColor2;
                    }

                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                    {
                        appearance.BackGradientStyle = GradientStyle.Vertical;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }

                    if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                    {
                        appearance.BorderColor = ScenicRibbonColorTable.Colors.PopupGalleryFilterBarBorderColor;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }

                    if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                    {
                        appearance.ForeColor = ScenicRibbonColorTable.Colors.PopupGalleryFilterBarForeColor;
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }

                    break;

                case ToolbarStyle.Office2010:
                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        appearance.BackColor = Office2010ColorTable.Colors.PopupGalleryFilterBarGradientLight;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
                    {
                        appearance.BackColor2 = Office2010ColorTable.Colors.PopupGalleryFilterBarGradientDark;
                        requestedProps &= ~AppearancePropFlags.BackColor2;
                    }

                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                    {
                        appearance.BackGradientStyle = GradientStyle.Vertical;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }

                    if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                    {
                        appearance.BorderColor = Office2010ColorTable.Colors.PopupGalleryFilterBarBorderColor;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }

                    if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                    {
                        appearance.ForeColor = Office2010ColorTable.Colors.PopupGalleryFilterBarForeColor;
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }

                    break;

                case ToolbarStyle.Office2013:
                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        appearance.BackColor = Office2013ColorTable.Colors.PopupGalleryFilterBarGradientLight;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
                    {
                        appearance.BackColor2 = Office2013ColorTable.Colors.PopupGalleryFilterBarGradientDark;
                        requestedProps &= ~AppearancePropFlags.BackColor2;
                    }

                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                    {
                        appearance.BackGradientStyle = GradientStyle.Vertical;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }

                    if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                    {
                        appearance.BorderColor = Office2013ColorTable.Colors.PopupGalleryFilterBarBorderColor;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }

                    if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                    {
                        appearance.ForeColor = Office2013ColorTable.Colors.PopupGalleryFilterBarForeColor;
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }

                    break;
            }

            // Applies to every style: unless already resolved, filter bar text that does not fit
            // is trimmed with an ellipsis.
            if ((requestedProps & AppearancePropFlags.TextTrimming) != 0)
            {
                appearance.TextTrimming = TextTrimming.EllipsisCharacter;
                requestedProps &= ~AppearancePropFlags.TextTrimming;
            }
        }

        #endregion //ResolveFilterBarAppearance

        #region ResolveGroupAreaAppearance

        // If no appearances were resolved from the PopupGalleryGroupHeader role, then we
        // should at least apply some default styling info for our scene.
        //
        internal protected virtual void ResolveGroupAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole groupAreaUIRole)
        {
            // The resolution order only decides whether the role is used at all: the role is
            // resolved once in Normal state if either the before or the after slot is on. No
            // control-level appearance is merged here.
            ResolutionOrderInfo roi = StyleUtils.GetResolutionOrder(this.ToolbarsManager);

            if (null != groupAreaUIRole)
            {
                if (roi.UseStyleBefore || roi.UseStyleAfter)
                    groupAreaUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
            }

            // Border colors are picked by the tool's button style, not the toolbar style. Any
            // button style other than ScenicRibbon, Office2010 or Office2013 falls back to the
            // Office2007 colors, so a border color is always filled if requested.
            UIElementButtonStyle buttonStyle = this.ButtonStyle;

            if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
            {
                if (buttonStyle == UIElementButtonStyle.ScenicRibbonButton)
                {
                    appearance.BorderColor = ScenicRibbonColorTable.Colors.PopupGalleryGroupHeaderBorderColor;
                }
                else if (buttonStyle == UIElementButtonStyle.Office2010Button)
                {
                    appearance.BorderColor = Office2010ColorTable.Colors.PopupGalleryGroupHeaderBorderColor;
                }
                else if (buttonStyle == UIElementButtonStyle.Office2013Button)
                {
                    appearance.BorderColor = Office2013ColorTable.Colors.PopupGalleryGroupHeaderBorderColor;
                }
                else
                {
                    appearance.BorderColor = Office2007ColorTable.Colors.PopupGalleryGroupHeaderBorderColor;
                }

                requestedProps &= ~AppearancePropFlags.BorderColor;
            }

            // Same fallback rule as the border color above, applied to BorderColor2.
            if ((requestedProps & AppearancePropFlags.BorderColor2) != 0)
            {
                if (buttonStyle == UIElementButtonStyle.ScenicRibbonButton)
                {
                    appearance.BorderColor2 = ScenicRibbonColorTable.Colors.PopupGalleryGroupHeaderBorderColor2;
                }
                else if (buttonStyle == UIElementButtonStyle.Office2010Button)
                {
                    appearance.BorderColor2 = Office2010ColorTable.Colors.PopupGalleryGroupHeaderBorderColor2;
                }
                else if (buttonStyle == UIElementButtonStyle.Office2013Button)
                {
                    appearance.BorderColor2 = Office2013ColorTable.Colors.PopupGalleryGroupHeaderBorderColor2;
                }
                else
                {
                    appearance.BorderColor2 = Office2007ColorTable.Colors.PopupGalleryGroupHeaderBorderColor2;
                }

                requestedProps &= ~AppearancePropFlags.BorderColor2;
            }
        }

        #endregion //ResolveGroupAreaAppearance

        #region ResolveHotTrackPreviewItemAreaAppearance

        /// <summary>
        /// Hot-tracked preview item area: role in Active state before and/or after
        /// HotTrackPreviewItemAreaAppearance, by resolution order. Only BackColor gets a default,
        /// and only for Office2007, ScenicRibbon, Office2010 and Office2013; other styles keep what
        /// earlier steps resolved.
        /// </summary>
        internal void ResolveHotTrackPreviewItemAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole previewItemAreaUIRole)
        {
            ResolutionOrderInfo roi = StyleUtils.GetResolutionOrder(this.ToolbarsManager);

            if (roi.UseStyleBefore && previewItemAreaUIRole != null)
                previewItemAreaUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Active);

            if (roi.UseControlInfo && this.HasHotTrackPreviewItemAreaAppearance)
                this.HotTrackPreviewItemAreaAppearance.MergeData(ref appearance, ref requestedProps);

            if (roi.UseStyleAfter && previewItemAreaUIRole != null)
                previewItemAreaUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Active);

            switch (this.ToolbarsManager.StyleResolved)
            {
                case ToolbarStyle.Office2007:
                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        appearance.BackColor = Office2007ColorTable.Colors.PopupGalleryPreviewItemAreaHotTrackedBackColor;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                    break;

                case ToolbarStyle.ScenicRibbon:
                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        appearance.BackColor = ScenicRibbonColorTable.Colors.PopupGalleryPreviewItemAreaHotTrackedBackColor;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                    break;

                case ToolbarStyle.Office2010:
                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        appearance.BackColor = Office2010ColorTable.Colors.PopupGalleryPreviewItemAreaHotTrackedBackColor;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                    break;

                case ToolbarStyle.Office2013:
                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        appearance.BackColor = Office2013ColorTable.Colors.PopupGalleryPreviewItemAreaHotTrackedBackColor;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                    break;
            }
        }

        #endregion //ResolveHotTrackPreviewItemAreaAppearance

        #region ResolvePreviewItemAreaAppearance

        /// <summary>
        /// Normal-state counterpart of the hot-track method above, using RoleState.Normal and
        /// PreviewItemAreaAppearance. Again only BackColor is defaulted, and only for the four
        /// styles listed in the switch.
        /// </summary>
        internal void ResolvePreviewItemAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole previewItemAreaUIRole)
        {
            UltraToolbarsManager mgr = this.ToolbarsManager;
            ResolutionOrderInfo roi = StyleUtils.GetResolutionOrder(mgr);

            if (roi.UseStyleBefore && previewItemAreaUIRole != null)
                previewItemAreaUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            if (roi.UseControlInfo && this.HasPreviewItemAreaAppearance)
                this.PreviewItemAreaAppearance.MergeData(ref appearance, ref requestedProps);

            if (roi.UseStyleAfter && previewItemAreaUIRole != null)
                previewItemAreaUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            switch (mgr.StyleResolved)
            {
                case ToolbarStyle.Office2007:
                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        appearance.BackColor = Office2007ColorTable.Colors.PopupGalleryPreviewItemAreaBackColor;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                    break;

                case ToolbarStyle.ScenicRibbon:
                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        appearance.BackColor = ScenicRibbonColorTable.Colors.PopupGalleryPreviewItemAreaBackColor;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                    break;
                case ToolbarStyle.Office2010:
                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        appearance.BackColor = Office2010ColorTable.Colors.PopupGalleryPreviewItemAreaBackColor;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                    break;

                case ToolbarStyle.Office2013:
                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        appearance.BackColor = Office2013ColorTable.Colors.PopupGalleryPreviewItemAreaBackColor;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                    break;
            }
        }

        #endregion //ResolvePreviewItemAreaAppearance

        #region SetActiveItemInternal

        /// <summary>
        /// Passes this instance to the shared settings owner so it can record the active item for
        /// the given area.
        /// </summary>
        internal void SetActiveItemInternal(GalleryToolItem item, GalleryArea itemLocation)
        {
            this.SettingsOwner.ExtraSharedProps.SetActiveItem(this, item, itemLocation);
        }

        #endregion //SetActiveItemInternal

        #region SetGroupWithActiveItem

        /// <summary>
        /// Like SetActiveItemInternal, but for the group holding the active item. ClearActiveItem
        /// calls both with null.
        /// </summary>
        internal void SetGroupWithActiveItem(GalleryToolItemGroup group, GalleryArea itemLocation)
        {
            this.SettingsOwner.ExtraSharedProps.SetGroupWithActiveItem(this, group, itemLocation);
        }

        #endregion //SetGroupWithActiveItem

        #region ShowFilterListPopup

        /// <summary>
        /// Rebuilds the filter menu on every call, one item per entry in GroupFilters in collection
        /// order, and remembers the item for SelectedGroupFilter. With no selected filter, or one
        /// not in GroupFilters, the first menu item found by GetFirstMenuItem is used instead.
        /// </summary>
        internal void ShowFilterListPopup(Control owningControl, Rectangle filterBarRect, bool activateFirstItem)
        {
            this.FilterListMenuAgent.MenuItems.Clear();

            MenuItemBase selectMenuItem = null;

            // add menu items for each filter
            foreach (GalleryToolItemGroupFilter filter in this.GroupFilters)
            {
                GalleryToolFilterMenuItem fmi = new GalleryToolFilterMenuItem(filter);

                if (filter == this.SelectedGroupFilter)
                    selectMenuItem = fmi;

                this.FilterListMenuAgent.MenuItems.Add(fmi);
            }

            if (selectMenuItem == null)
                selectMenuItem = this.FilterListMenuAgent.MenuItems.GetFirstMenuItem(true, true);

            // show popup
            Point pt = new Point(filterBarRect.X, filterBarRect.Bottom);
            // The drop point is the filter bar's bottom-left corner, converted to screen
            // coordinates and shifted right by FILTER_BAR_INDENT. For example, a bar at (10, 30)
            // sized 150x20 in a control whose screen origin is (100, 200) gives (10, 50), then
            // (110, 250), then (117, 250).
            pt = owningControl.PointToScreen(pt);
            pt.Offset(FILTER_BAR_INDENT, 0);

            // The filter bar rectangle is moved into screen coordinates by the control's screen
            // origin and passed as the exclusion area, below which the list is placed.
            Rectangle exclusionRect = filterBarRect;
            exclusionRect.Offset(owningControl.PointToScreen(Point.Empty));

            // Set before dropping down, so CanActivateItem blocks item hot tracking while the list
            // is shown.
            this.FilterListDropedDown = true;
            this.FilterListMenuAgent.DropDown(owningControl,
                pt,
                exclusionRect,
                DropDownPosition.BelowExclusionRect,
                false,
                true,
                this.ToolbarsManager.RightAlignedMenusResolved,
                true);

            // The keyboard path asks for an active item, so the current filter, or the first item
            // as the fallback, starts highlighted.
            if (activateFirstItem)
                this.FilterListMenuAgent.ActivateMenuItem(selectMenuItem);
        }

        #endregion //ShowFilterListPopup

        #region TryNavigate

        /// <summary>
        /// Dispatches by the start location's area. The result is an item location, the selected
        /// filter when the dropdown moves up onto the filter bar, or null, which is also returned
        /// for any other area.
        /// </summary>
        internal object TryNavigate(GalleryToolItem.ItemLocationInfo startLocation, NavigationAction navigationAction, bool wrapAround)
        {
            GalleryArea location = startLocation.ItemLocation;

            if (location == GalleryArea.DropDown)
                return this.TryNavigateInDropDown(startLocation, navigationAction, wrapAround);

            if (location == GalleryArea.Preview)
                return this.TryNavigateInPreview(startLocation, navigationAction, wrapAround);

            return null;
        }

        #endregion //TryNavigate

        #region TryNavigateInDropDown

        /// <summary>
        /// Returns an ItemLocationInfo for the next item. When moving Up past the top group while
        /// the filter bar is shown it returns SelectedGroupFilter instead, so the caller can move
        /// focus to the bar. It returns null when nothing fits or the dropdown menu item has not
        /// been created.
        /// </summary>
        internal object TryNavigateInDropDown(GalleryToolItem.ItemLocationInfo startLocation, NavigationAction navigationAction, bool wrapAround)
        {
            // if the menu hasn't been created just return
            if (this.ItemAreaMenuItem == null)
                return null;

            // Right, Down and Home scan groups forward from index 0 with these defaults.
            int firstIndex = 0;
            int increment = 1;

            switch (navigationAction)
            {
                // Backward actions start from the last group of the selected filter, or of the
                // tool's groups, and scan with increment -1. An empty tool group list starts at 0
                // rather than -1.
                case NavigationAction.Left:
                case NavigationAction.Up:
                case NavigationAction.End:
                    {
                        GalleryToolItemGroupFilter filter = this.SelectedGroupFilter;

                        if (filter != null)
                        {
                            firstIndex = filter.Groups.Count - 1;
                        }
                        else
                        {
                            if (this.Groups.Count == 0)
                                firstIndex = 0;
                            else
                                firstIndex = this.Groups.Count - 1;
                        }

                        increment = -1;
                    }
                    break;
                // Paging is handed to the menu item, together with the start group and the start
                // item's virtual Y. With no start group it passes null and -1.
                case NavigationAction.PageDown:
                    {
                        GalleryToolItemGroup group = startLocation.Group;
                        if (group == null)
                            return this.ItemAreaMenuItem.GetPageDownItem(null, -1);

                        return this.ItemAreaMenuItem.GetPageDownItem(group, group.GetVirtualLocation(startLocation.Item).Y);
                    }
                case NavigationAction.PageUp:
                    {
                        GalleryToolItemGroup group = startLocation.Group;
                        if (group == null)
                            return this.ItemAreaMenuItem.GetPageUpItem(null, -1);

                        return this.ItemAreaMenuItem.GetPageUpItem(group, group.GetVirtualLocation(startLocation.Item).Y);
                    }
            }

            // With the filter bar active there is nothing above it, so Up yields no target.
            if (NavigationAction.Up == navigationAction && this.IsFilterBarActive)
                return null;

            GalleryToolItemGroup nextGroup;
            GalleryToolItem.ItemLocationInfo nextItemInfo;

            // Home and End jump to the first or last visible group with items and let that group
            // choose its first or last item. The column argument -1 means no column preference.
            if (NavigationAction.Home == navigationAction ||
                NavigationAction.End == navigationAction)
            {
                nextGroup = this.GetVisibleGroup(firstIndex, increment, true);

                if (nextGroup != null)
                {
                    nextItemInfo = nextGroup.NavigateFromItem(new GalleryToolItem.ItemLocationInfo(null, this, null, GalleryArea.DropDown),
                            navigationAction,
                            -1,
                            wrapAround);

                    if (nextItemInfo != null)
                        return nextItemInfo;
                    else
                        return null;
                }
                else
                    return null;
            }

            // The start item's virtual X is carried into neighboring groups so vertical moves stay
            // in about the same column. It stays -1 when there is no start group.
            int x = -1;

            GalleryToolItemGroup startGroup = startLocation.Group;

            if (startGroup != null)
            {
                x = startGroup.GetVirtualLocation(startLocation.Item).X;

                // The start group gets the first chance; only when it has no further item in that
                // direction does the scan move on to the neighboring groups.
                nextItemInfo = startGroup.NavigateFromItem(startLocation, navigationAction, wrapAround);

                if (nextItemInfo != null)
                    return nextItemInfo;

                // Skips past the start group so the loop never asks it again.
                firstIndex = startGroup.VisibleIndex + increment;
            }

            // Walks visible groups with items in the increment direction, skipping groups that
            // give no target, until GetVisibleGroup runs out and returns null.
            do
            {
                nextGroup = this.GetVisibleGroup(firstIndex, increment, true);

                if (nextGroup != null)
                {
                    nextItemInfo = nextGroup.NavigateFromItem(
                        new GalleryToolItem.ItemLocationInfo(null, this, null, GalleryArea.DropDown), 
                        navigationAction,
                        x,
                        wrapAround);

                    if (nextItemInfo != null)
                        return nextItemInfo;

                    firstIndex = nextGroup.VisibleIndex + increment;
                }
            } while (nextGroup != null);

            // Reaching here means the scan found no group. Up past the first group lands on the
            // filter bar, represented by the selected filter, when the bar is shown.
            if (nextGroup == null && NavigationAction.Up == navigationAction && this.ShowFilterBarResolved)
                return this.SelectedGroupFilter;

            return null;
        }

        #endregion //TryNavigateInDropDown

        #region TryNavigateInPreview

        internal GalleryToolItem.ItemLocationInfo TryNavigateInPreview(GalleryToolItem.ItemLocationInfo startLocation, NavigationAction navigationAction, bool wrapAround)
        {
            // With the preview hidden there is nothing to navigate to, and null is returned.
            if (this.IsPreviewVisible == false)
                return null;

            // PreviewInfo picks the next preview item. The result is wrapped with a null group
            // because preview items are addressed without one.
            GalleryToolItem item = this.PreviewInfo.NavigateFromItem(startLocation.Item, navigationAction, wrapAround);

            if (null == item)
                return null;

            return new GalleryToolItem.ItemLocationInfo(item, this, null, GalleryArea.Preview);
        }

        #endregion //TryNavigateInPreview

        #region VerifyGroupsInSelectedFilter

        internal void VerifyGroupsInSelectedFilter()
        {
            // Delegates to the shared settings owner, so the check runs against the groups shared
            // by all instances.
            this.SettingsOwner.ExtraSharedProps.VerifyGroupsInSelectedFilter();
        }

        #endregion // VerifyGroupsInSelectedFilter

        #endregion //Internal API

        #region Private Methods

        #region DirtyDropDownContents

        private void DirtyDropDownContents()
        {
            // Only an element that has already been created is marked; its children are rebuilt on
            // the next layout.
            if (this.DropDownItemAreaUIElement != null)
                this.DropDownItemAreaUIElement.DirtyChildElements();
        }

        #endregion //DirtyDropDownContents

        #region DirtyPreviewContents

        private void DirtyPreviewContents()
        {
            // Same rule as DirtyDropDownContents, for the preview element.
            if (this.PreviewUIElement != null)
                this.PreviewUIElement.DirtyChildElements();
        }

        #endregion //DirtyPreviewContents

        #region GetDropDownColumnsNeededToSpanWidth

        /// <summary>
        /// Turns a pixel width into a column count by ceiling division. A resizable dropdown first
        /// loses the resolved vertical scroll bar width, then the group padding width is taken off.
        /// Column width is item width plus item padding, at least 1. For example, 200 minus padding
        /// 10 leaves 190, a 40+8 column is 48, and (189 / 48) + 1 = 4. A remaining width of 0 still
        /// yields 1 because integer division truncates toward zero.
        /// </summary>
        private int GetDropDownColumnsNeededToSpanWidth(int width)
        {
            // Use the vertical scroll bar width rather than a constant value.
            //
            if (this.AllowResizeDropDown)
            {
                UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
                width -= ScrollBarLook.GetVerticalScrollBarWidthResolved(
                    toolbarsManager != null ? toolbarsManager.DockWithinContainer : null,
                    null, 
                    toolbarsManager != null ? toolbarsManager.ComponentRole : null);
            }

            width -= this.GroupItemAreaPadding.Width;

            // determine number of columns spaned for width
            const int CMinItemWidth = 1;
            int columnWidth = Math.Max(CMinItemWidth, this.ItemSizeInDropDownResolved.Width + this.ItemPadding.Width);

            return ((width - 1) / columnWidth) + 1;
        }

        #endregion //GetDropDownColumnsNeededToSpanWidth

        #region RefreshOpenDropDowns

        private void RefreshOpenDropDowns()
        {
            // Refreshes every instance of this tool that shares SharedProps and is currently open.
            // Closed instances are left alone.
            foreach (PopupGalleryTool tool in this.SharedProps.ToolInstances)
            {
                if (tool.IsOpen)
                    tool.RefreshDropDownContents();
            }
        }

        #endregion //RefreshOpenDropDowns

        #region ResetExtraSharedPropsCache

        internal void ResetExtraSharedPropsCache()
        {
            // The gallery's shared props sit in the slot right after the base class's own extra
            // props. If that slot does not hold a GalleryToolExtraSharedProps, nothing is reset.
            GalleryToolExtraSharedProps extraSharedProps = this.GetExtraSharedProps(base.ExtraSharedPropsCount) as GalleryToolExtraSharedProps;

            if (null != extraSharedProps)
                extraSharedProps.ResetCache();
        }

        #endregion //ResetExtraSharedPropsCache

        #endregion //Private Methods

        #region SerializedProps

        /// <summary>
        /// Created lazily on first read, with this tool as owner, and then kept for later reads.
        /// </summary>
        private GalleryToolExtraSharedProps SerializedProps
        {
            get
            {
                if (this.serializedProps == null)
                    this.serializedProps = new GalleryToolExtraSharedProps(this);

                return this.serializedProps;
            }
        }

        #endregion //SerializedProps

        #region SettingsOwner

        /// <summary>
        /// An instance backed by a PopupGalleryTool underlying tool reads and writes that tool's
        /// settings. Without one, or when the underlying tool is another type, the instance uses
        /// its own.
        /// </summary>
        private PopupGalleryTool SettingsOwner
        {
            get
            {
                return this.UnderlyingTool as PopupGalleryTool ?? this;
            }
        }

        #endregion //SettingsOwner

        #region CreateFilterBarAccessibleObject

        /// <summary>
        /// Creates an instance of a System.Windows.Forms.AccessibleObject that is specific to the filter bar. 
        /// </summary>
        /// <returns>Newly created instance of a System.Windows.Forms.AccessibleObject that is specific to the filter bar.</returns>
        protected virtual System.Windows.Forms.AccessibleObject CreateFilterBarAccessibleObject()
        {
            // Derived tools can override this to supply a different accessible object for the
            // filter bar. The default wraps this tool in a DropDownFilterBarAccessibleObject and
            // returns its AccessibleObject.
            return new DropDownFilterBarAccessibleObject(this).AccessibleObject;
        }

        #endregion // CreateFilterBarAccessibleObject
    }
}
