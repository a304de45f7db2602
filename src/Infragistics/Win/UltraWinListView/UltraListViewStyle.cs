using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The views of the list view.
	/// </summary>
	public enum UltraListViewStyle
	{
		Details,
		Icons,
		List,
		Tiles,
		Thumbnails,
		LargeIcons,
		MediumIcons,
		SmallIcons
	}
}
