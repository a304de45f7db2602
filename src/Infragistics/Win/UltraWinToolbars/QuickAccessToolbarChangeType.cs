using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The quick access toolbar change type values.
	/// </summary>
	public enum QuickAccessToolbarChangeType
	{
		ToolRemoved,
		ToolAdded,
		Location
	}
}
