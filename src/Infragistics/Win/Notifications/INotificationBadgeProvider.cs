/*
 * Declares what an element that shows a notification badge must supply: its badge bounds, the
 * owner of its badge settings, the resolved settings, an app-styling role and the badge text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.Notifications
{
	/// <summary>
	/// An element that shows a notification badge.
	/// </summary>
	public interface INotificationBadgeProvider
	{
		Rectangle GetNotificationBadgeBounds();
		/// <summary>
		/// The owner has a Parent of the same interface type, so owners form a chain upward.
		/// </summary>
		Infragistics.Win.Notifications.INotificationBadgeSettingsOwner NotificationBadgeOwner { get; }
		Infragistics.Win.Notifications.NotificationBadgeSettingsResolved NotificationBadgeSettingsResolved { get; }
		Infragistics.Win.AppStyling.ComponentRole ComponentRole { get; }
		string NotificationBadgeText { get; }
	}
}
