using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// When a drop down button shows.
	/// </summary>
	public enum DropDownButtonVisible
	{
		Default,
		Always,
		IfHasChildren
	}
}
