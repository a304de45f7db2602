using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// What the width of a column is fitted to when it is sized automatically.
	/// </summary>
	[Flags]
	public enum ColumnAutoSizeMode
	{
		None = 0,
		Default = 0x1,
		VisibleItems = 0x2,
		AllItems = 0x4,
		Header = 0x8,
		VisibleItemsAndHeader = VisibleItems | Header
	}
}
