using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The kinds of element that show a navigation bar location.
	/// </summary>
	public enum LocationElementKind
	{
		DropDownButton,
		TextButton,
		ListItem
	}
}
