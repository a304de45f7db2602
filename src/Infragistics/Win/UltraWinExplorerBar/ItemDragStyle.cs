using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// Where items may be dragged.
	/// </summary>
	public enum ItemDragStyle
	{
		Default,
		None,
		WithinGroupOnly,
		WithinAndAcrossGroups
	}
}
