using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Identifies the properties whose changes the ControlBase objects report.
	/// </summary>
	public enum ControlBasePropertyIds
	{
		AutoSize,
		ImageList,
		Appearances,
		Appearance,
		HotTrackAppearance,
		UseHotTracking,
		HotTracking,
		WrapText,
		ImageSize,
		ImageTransparentColor,
		UseMnemonic,
		Padding
	}
}
