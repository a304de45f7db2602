using System;

namespace Infragistics.Win.Notifications
{
	/// <summary>
	/// When a notification badge is shown.
	/// </summary>
	public enum NotificationBadgeVisibility
	{
		Default,
		NonNullOrEmpty,
		Never
	}
}
