using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The states a group header is drawn in.
	/// </summary>
	public enum GroupHeaderState
	{
		Active,
		HotTracking,
		Selected
	}
}
