using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Where the value of a combo editor comes from.
	/// </summary>
	public enum EditorWithComboValueSource
	{
		SelectedItem,
		CheckedItems
	}
}
