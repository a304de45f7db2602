/*
 * Exposes the list view's group-level notification badge settings through the shared proxy base,
 * which holds the control given to the constructor as Context. Each override reads from that one
 * control, so the proxy keeps no state of its own.
 */
#region Using directives


using Infragistics.Win;
using Infragistics.Win.Notifications;

#endregion


namespace Infragistics.Win.UltraWinListView
{
    /// <summary>
    /// Proxy for the UltraListView to return the group level notification settings.
    /// </summary>
    internal class GroupsNotificationBadgeSettingsProxy : NotificationSettingsOwnerProxyBase<UltraListView>
    {

        #region Constructor

        internal GroupsNotificationBadgeSettingsProxy(UltraListView control)
            : base(control) { }

        #endregion Constructor


        #region Base class member overrides

        protected override bool HasNotificationBadgeSettings { get { return this.Context.HasGroupNotificationBadgeSettings; } }

        protected override NotificationBadgeSettings NotificationBadgeSettings { get { return this.Context.GroupNotificationBadgeSettings; } }

        /// <summary>
        /// The control itself stands as the parent owner of these group settings.
        /// </summary>
        protected override INotificationBadgeSettingsOwner Parent { get { return this.Context; } }

        #endregion Base class member overrides

    }
}
