using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The kind of change made to a value list.
	/// </summary>
	public enum ValueListChangeType
	{
		ItemAdded,
		ItemsAdded,
		ItemRemoved,
		ItemChanged,
		ListCleared,
		DataBound
	}
}
