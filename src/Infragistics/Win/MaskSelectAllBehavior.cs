using System;

namespace Infragistics.Win
{
	/// <summary>
	/// What select all selects in a masked editor: every character, or only the characters entered.
	/// </summary>
	public enum MaskSelectAllBehavior
	{
		SelectAllCharacters,
		SelectEnteredCharacters
	}
}
