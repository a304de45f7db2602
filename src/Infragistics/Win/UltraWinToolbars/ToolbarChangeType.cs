using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The toolbar change type values.
	/// </summary>
	public enum ToolbarChangeType
	{
		Created,
		Destroyed,
		Resized,
		Docked,
		Undocked,
		StartDrag,
		EndDrag,
		Opened,
		Closed
	}
}
