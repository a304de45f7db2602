using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The states of a value list drop-down used by its key action mappings.
	/// </summary>
	[Flags]
	public enum ValueListDropDownStates
	{
		None = 0,
		IsDroppedDown = 1,
		HasSelectedItem = 2,
		FirstItemIsSelected = 4,
		LastItemIsSelected = 8,
		HasCheckBoxes = 16
	}
}
