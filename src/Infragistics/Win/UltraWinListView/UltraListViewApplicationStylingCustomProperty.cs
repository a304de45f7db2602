using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The list view's custom properties of application styling.
	/// </summary>
	public enum UltraListViewApplicationStylingCustomProperty
	{
		ImageTransparentColor,
		DefaultImage
	}
}
