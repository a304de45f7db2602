using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Identifies the properties of an <see cref="UltraPeekPopup"/> in its property change notifications.
	/// </summary>
	public enum PeekPopupPropertyIds
	{
		None,
		Appearance,
		Appearances,
		AutoHideDelay,
		ButtonStyle,
		Caption,
		CaptionAppearance,
		CaptionMargin,
		Content,
		ContentMargin,
		PeekLocation,
		Style
	}
}
