using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Identifies the properties whose changes the Panel objects report.
	/// </summary>
	public enum PanelPropertyIds
	{
		Enabled,
		LargeChange,
		Maximum,
		Minimum,
		SmallChange,
		Value,
		Visible,
		GesturesEnabled,
		AutoSize,
		BackColor,
		Appearance,
		HorizontalScrollProperties,
		ScrollBarLook,
		VerticalScrollProperties,
		AutoScroll,
		AutoScrollMargin,
		AutoScrollMinSize,
		AutoSizeMode,
		BorderStyle
	}
}
