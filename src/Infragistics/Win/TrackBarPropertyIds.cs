namespace Infragistics.Win
{
	/// <summary>
	/// The properties of a track bar editor and its button, tickmark and midpoint settings, as their change notifications name them.
	/// </summary>
	public enum TrackBarPropertyIds
	{
		ButtonLocation,
		ButtonSettings,
		ButtonSize,
		ButtonSpacing,
		DecrementButtonAppearance,
		DecrementButtonHotTrackAppearance,
		DecrementButtonPressedAppearance,
		IncrementButtonAppearance,
		IncrementButtonHotTrackAppearance,
		IncrementButtonPressedAppearance,
		LargeChange,
		MaxButtonAppearance,
		MaxButtonHotTrackAppearance,
		MaxButtonPressedAppearance,
		MidpointSettings,
		MidpointValue,
		MinButtonAppearance,
		MinButtonHotTrackAppearance,
		MinButtonPressedAppearance,
		Orientation,
		ShowIncrementButtons,
		ShowMinMaxButtons,
		SmallChange,
		ThumbAppearance,
		ThumbHotTrackAppearance,
		ThumbOffset,
		ThumbPressedAppearance,
		TickmarkAppearance,
		TickmarkExtent,
		TickmarkFrequency,
		TickmarkLocation,
		TickmarkSettingsMajor,
		TickmarkSettingsMinor,
		TickmarkThickness,
		TickmarkVisible,
		TrackAppearance,
		TrackClickAction,
		TrackOffset,
		TrackThickness,
		ViewStyle
	}
}
