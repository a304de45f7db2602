using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Which part of an item toggles its check state when clicked.
	/// </summary>
	public enum ItemCheckArea
	{
		Item,
		CheckBox
	}
}
