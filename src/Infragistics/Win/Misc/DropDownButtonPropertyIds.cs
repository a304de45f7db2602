using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Identifies the properties whose changes the DropDownButton objects report.
	/// </summary>
	public enum DropDownButtonPropertyIds
	{
		Style,
		PopupItem,
		RightAlignPopup
	}
}
