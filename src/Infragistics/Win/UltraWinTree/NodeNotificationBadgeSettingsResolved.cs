/*
 * Resolves the notification badge settings for one tree node by checking override sources from
 * most to least specific. The order is the node's own override, its parent collection's override,
 * the tree's override for the node's level, then the tree-wide override. Each enum property
 * returns the first value that is not Default and falls back to the base default when none is set.
 * ResolveAppearance combines the application style role and these overrides in the order given by
 * the control's component role, then fills anything left unresolved from the default appearance.
 * GetOverrides builds a new list on every call.
 */
using System.Collections.Generic;

using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Shared;
using Infragistics.Win.Notifications;

namespace Infragistics.Win.UltraWinTree
{
    internal class NodeNotificationBadgeSettingsResolved : NotificationBadgeSettingsResolved
    {
        /// <summary>
        /// Kept so that each property read can find the node's overrides, parent collection, level
        /// and control.
        /// </summary>
        private UltraTreeNode node;

        internal NodeNotificationBadgeSettingsResolved(UltraTreeNode node)
            : base(node)
        {
            this.node = node;
        }

        #region Base Class Override

        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // An owner whose HasNotificationBadgeSettings is false is skipped without reading
                // its settings. For example, if the node's override leaves BorderStyle at Default
                // and the level override sets Solid, the result is Solid.
                foreach (INotificationBadgeSettingsOwner notificationBadgeSettingsOwner in this.GetOverrides())
                {
                    // We want to use the first found notification badge settings that has the property set to a specific value
                    if (notificationBadgeSettingsOwner.HasNotificationBadgeSettings &&
                        notificationBadgeSettingsOwner.NotificationBadgeSettings.BorderStyle != UIElementBorderStyle.Default)
                    {
                        return notificationBadgeSettingsOwner.NotificationBadgeSettings.BorderStyle;
                    }
                }
                return base.DefaultBorderStyle;
            }
        }

        public override DefaultableBoolean DisplayShadow
        {
            get
            {
                // Same first-non-Default search as BorderStyle; an explicit False from a more
                // specific owner hides any True set further up the chain.
                foreach (INotificationBadgeSettingsOwner notificationBadgeSettingsOwner in this.GetOverrides())
                {
                    // We want to use the first found notification badge settings that has the property set to a specific value
                    if (notificationBadgeSettingsOwner.HasNotificationBadgeSettings &&
                        notificationBadgeSettingsOwner.NotificationBadgeSettings.DisplayShadow != DefaultableBoolean.Default)
                    {
                        return notificationBadgeSettingsOwner.NotificationBadgeSettings.DisplayShadow;
                    }
                }
                return base.DefaultDisplayShadow;
            }
        }

        public override Infragistics.Win.Notifications.DisplayArea PreferredDisplayArea
        {
            get
            {
                foreach (INotificationBadgeSettingsOwner notificationBadgeSettingsOwner in this.GetOverrides())
                {
                    // We want to use the first found notification badge settings that has the property set to a specific value
                    if (notificationBadgeSettingsOwner.HasNotificationBadgeSettings &&
                        notificationBadgeSettingsOwner.NotificationBadgeSettings.PreferredDisplayArea != DisplayArea.Default)
                    {
                        return notificationBadgeSettingsOwner.NotificationBadgeSettings.PreferredDisplayArea;
                    }
                }
                return base.DefaultPreferredDisplayArea;
            }
        }

        public override DisplayPosition PreferredDisplayPosition
        {
            get
            {
                foreach (INotificationBadgeSettingsOwner notificationBadgeSettingsOwner in this.GetOverrides())
                {
                    // We want to use the first found notification badge settings that has the property set to a specific value
                    if (notificationBadgeSettingsOwner.HasNotificationBadgeSettings &&
                        notificationBadgeSettingsOwner.NotificationBadgeSettings.PreferredDisplayPosition != DisplayPosition.Default)
                    {
                        return notificationBadgeSettingsOwner.NotificationBadgeSettings.PreferredDisplayPosition;
                    }
                }
                return base.DefaultPreferredDisplayPosition;
            }
        }

        public override NotificationBadgeVisibility Visibility
        {
            get
            {
                foreach (INotificationBadgeSettingsOwner notificationBadgeSettingsOwner in this.GetOverrides())
                {
                    // We want to use the first found notification badge settings that has the property set to a specific value
                    if (notificationBadgeSettingsOwner.HasNotificationBadgeSettings &&
                        notificationBadgeSettingsOwner.NotificationBadgeSettings.Visibility != NotificationBadgeVisibility.Default)
                    {
                        return notificationBadgeSettingsOwner.NotificationBadgeSettings.Visibility;
                    }
                }
                return base.DefaultVisibility;
            }
        }

        /// <summary>
        /// The flags mark appearance properties that are still unresolved. Each resolution step
        /// fills some of them in target and clears their bits, so later steps only supply what
        /// earlier ones left open.
        /// </summary>
        public override void ResolveAppearance(ref AppearanceData target, ref AppearancePropFlags flags)
        {
            UIRole uiRole = this.UIRole;

            // Without a control there is no component role. The method then returns with target
            // and flags unchanged, and the default appearance is not merged either.
            if (this.node.Control == null)
                return;

            ComponentRole componentRole = this.node.Control.ComponentRole;

            ResolutionOrderInfo resolutionOrderInfo = componentRole.GetResolutionOrderInfo();

            // The role style is applied before the overrides when the resolution order asks for
            // it, so its values win over any override that sets the same property.
            if (resolutionOrderInfo.UseStyleBefore)
                uiRole.ResolveAppearance(ref target, ref flags, RoleState.Normal);

            if (resolutionOrderInfo.UseControlInfo && 0L != flags)
            {
                foreach (Override notificationBadgeSettingsOwner in this.GetOverrides())
                {
                    this.ResolveAppearanceForOwner(notificationBadgeSettingsOwner, ref target, ref flags);

                    // Stops early once every requested property is resolved, so less specific
                    // overrides are not consulted.
                    if (0L == flags)
                        break;
                }
            }

            // In this order, overrides have already filled their properties, and the role style
            // only supplies what remains.
            if (resolutionOrderInfo.UseStyleAfter && 0L != flags)
                uiRole.ResolveAppearance(ref target, ref flags, RoleState.Normal);

            // Anything still unset after the style and override steps comes from the default
            // appearance.
            if (0L != flags)
                this.MergeDefaultAppearance(ref target, ref flags);
        }
        #endregion // Base Class Override

        /// <summary>
        /// The list order is the priority that every property above relies on, because the first
        /// entry that sets a value wins. An entry is added only when its owner reports that it has
        /// an override, so the list may be empty and the callers then use the defaults.
        /// </summary>
        private List<Override> GetOverrides()
        {
            List<Override> l_OverrideList = new List<Override>();

            if (this.node.HasOverride == true)
                l_OverrideList.Add(this.node.Override);

            TreeNodesCollection parentNodesCollection = this.node.ParentNodesCollection;

            if (parentNodesCollection != null && parentNodesCollection.HasOverride == true)
                l_OverrideList.Add(parentNodesCollection.Override);

            UltraTree ultraTree = this.node.Control;
            if (ultraTree != null)
            {
                // The level-indexed override is read only after HasNodeLevelOverride confirms that
                // one exists for this node's level.
                if (ultraTree.HasNodeLevelOverride(this.node.Level) == true)
                    l_OverrideList.Add(ultraTree.NodeLevelOverrides[this.node.Level]);

                if (ultraTree.HasOverride == true)
                    l_OverrideList.Add(ultraTree.Override);
            }

            return l_OverrideList;
        }
    }
}
