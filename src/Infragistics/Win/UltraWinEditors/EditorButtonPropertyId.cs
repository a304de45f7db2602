using System;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// The ids of the properties whose changes EditorButton reports in its PropChangeInfo.
	/// </summary>
	public enum EditorButtonPropertyId
	{
		AcceleratedInterval,
		AccelerationEnabled,
		AccelerationThreshold,
		AccessibleDescription,
		AccessibleName,
		Appearance,
		Appearances,
		ButtonStyle,
		ButtonsLeft,
		ButtonsRight,
		CanSpinFirst,
		CanSpinLast,
		CanSpinNextItem,
		CanSpinNextPage,
		CanSpinPreviousItem,
		CanSpinPreviousPage,
		CheckState,
		Control,
		DisplayStyle,
		DropDownResizeHandleAppearance,
		DropDownResizeHandleStyle,
		EditorButton,
		Enabled,
		InitialDelay,
		Interval,
		Orientation,
		PressedAppearance,
		SpinButtonType,
		Text,
		Visible,
		Width
	}
}
