using System;

namespace Infragistics.Win.Notifications
{
	/// <summary>
	/// The ids of the properties whose changes NotificationSettings reports in its PropChangeInfo.
	/// </summary>
	public enum NotificationSettingsPropertyIds
	{
		Appearance,
		AppearanceLarage,
		AppearanceSmall,
		BorderStyle,
		DisplayShadow,
		PreferredDisplayArea,
		PreferredDisplayPosition,
		Visibility
	}
}
