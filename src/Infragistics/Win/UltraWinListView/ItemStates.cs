using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The states of an item that its appearance depends on.
	/// </summary>
	[Flags]
	public enum ItemStates
	{
		None = 0,
		InEditMode = 0x1,
		HotTracking = 0x2,
		Active = 0x4,
		Selected = 0x8
	}
}
