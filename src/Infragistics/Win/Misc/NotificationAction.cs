using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// What a validator does to notify the user of an invalid value.
	/// </summary>
	public enum NotificationAction
	{
		Default,
		None,
		Image,
		SoundOnly,
		MessageBox,
		ErrorProvider,
		BalloonTooltip
	}
}
