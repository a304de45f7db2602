using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Notifications
{
	/// <summary>
	/// An object that owns notification badge settings.
	/// </summary>
	public interface INotificationBadgeSettingsOwner
	{
		bool HasNotificationBadgeSettings { get; }
		NotificationBadgeSettings NotificationBadgeSettings { get; }
		INotificationBadgeSettingsOwner Parent { get; }
	}
}
