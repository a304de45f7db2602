using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// How the selected location of a navigation bar changed.
	/// </summary>
	public enum SelectedLocationChangeKind
	{
		Expanded,
		PreviousLocationSelected,
		EditModeExit,
		Programmatic,
		PathParsed,
		TextButtonClicked,
		ChildLocationSelected
	}
}
