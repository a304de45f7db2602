using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The drop down arrow style values.
	/// </summary>
	public enum DropDownArrowStyle
	{
		Standard,
		SegmentedStateButton,
		Segmented,
		None
	}
}
