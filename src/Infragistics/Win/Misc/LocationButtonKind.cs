using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The buttons of a navigation bar location.
	/// </summary>
	public enum LocationButtonKind
	{
		Text,
		DropDown
	}
}
