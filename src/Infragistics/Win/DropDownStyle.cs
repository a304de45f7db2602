using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Whether the edit portion of a drop-down editor accepts typing.
	/// </summary>
	public enum DropDownStyle
	{
		Default,
		DropDown,
		DropDownList,
		None
	}
}
