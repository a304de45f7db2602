using System;

namespace Infragistics.Win
{
	/// <summary>
	/// What a list item is matched by.
	/// </summary>
	public enum ListItemMatchMode
	{
		DataValue,
		DisplayText
	}
}
