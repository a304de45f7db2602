namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The ids of the combo's events.
	/// </summary>
	public enum ComboEventIds
	{
		InitializeLayout,
		MouseEnterElement,
		GestureQueryStatus,
		GestureStarting,
		PanGesture,
		ZoomGesture,
		RotateGesture,
		PressAndTapGesture,
		TwoFingerTapGesture,
		PressAndHoldGesture,
		GestureCompleted,
		InitializeRow,
		BeforeDropDown,
		AfterDropDown,
		AfterCloseUp,
		RowSelected
	}
}
