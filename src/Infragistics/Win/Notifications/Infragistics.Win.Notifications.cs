/*
 * Adapts a context object of type T to INotificationBadgeSettingsOwner. Each explicit interface
 * member forwards to a protected abstract counterpart, which a subclass implements using Context,
 * so the interface members stay off the public surface. Disposal drops the held context.
 */
using Infragistics.Shared;

namespace Infragistics.Win.Notifications
{
    public abstract class NotificationSettingsOwnerProxyBase<T> : DisposableObject
        , INotificationBadgeSettingsOwner
    {
        private T context;

        public NotificationSettingsOwnerProxyBase( T context )
        {
            this.context = context;
        }

        protected T Context
        {
            get
            {
                return this.context;
            }
        }

        /// <summary>
        /// Clears the reference to the context. After disposal, Context returns default(T), which
        /// is null when T is a reference type.
        /// </summary>
        protected override void OnDispose()
        {
            this.context = default(T);
        }

        bool INotificationBadgeSettingsOwner.HasNotificationBadgeSettings
        {
            get
            {
                return this.HasNotificationBadgeSettings;
            }
        }

        protected abstract bool HasNotificationBadgeSettings
        {
            get;
        }

        NotificationBadgeSettings INotificationBadgeSettingsOwner.NotificationBadgeSettings
        {
            get
            {
                return this.NotificationBadgeSettings;
            }
        }

        protected abstract NotificationBadgeSettings NotificationBadgeSettings
        {
            get;
        }

        INotificationBadgeSettingsOwner INotificationBadgeSettingsOwner.Parent
        {
            get
            {
                return this.Parent;
            }
        }

        protected abstract INotificationBadgeSettingsOwner Parent
        {
            get;
        }
    }
}
