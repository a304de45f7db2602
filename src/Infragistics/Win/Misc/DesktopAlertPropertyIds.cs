using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Identifies the properties of the desktop alert and its objects.
	/// </summary>
	public enum DesktopAlertPropertyIds
	{
		/// <summary>
		/// Values are implicit and count from 0 in declaration order. Inserting or reordering
		/// members renumbers every later one, which breaks any value stored as an integer.
		/// </summary>
		AlertButtonAdded,
		AlertButtonsCleared,
		AlertButtonRemoved,
		AlertButtons,
		Appearance,
		Enabled,
		ToolTipText,
		Visible,
		/// <summary>
		/// Undefined is 8, not 0. A zero-initialised value reads as AlertButtonAdded.
		/// </summary>
		Undefined,
		Style,
		MainImageAreaBorderColor,
		AllowMove,
		MultipleWindowDisplayStyle,
		AnimationSpeed,
		AnimationScrollDirectionShow,
		AnimationScrollDirectionAutoClose,
		AnimationStyleShow,
		AnimationStyleAutoClose,
		AutoClose,
		AutoCloseDelay,
		ButtonImageSize,
		ButtonStyle,
		CloseButtonVisible,
		DropDownButtonVisible,
		FixedSize,
		ImageSize,
		Opacity,
		ButtonAppearance,
		ButtonHotTrackAppearance,
		ButtonPressedAppearance,
		CaptionAreaAppearance,
		CaptionAreaImageSize,
		GripAreaAppearance,
		CaptionAppearance,
		CaptionHotTrackAppearance,
		TextAppearance,
		TextHotTrackAppearance,
		FooterTextAppearance,
		FooterTextHotTrackAppearance,
		TreatCaptionAsLink,
		TreatFooterTextAsLink,
		TreatTextAsLink
	}
}
