using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The show gallery item text values.
	/// </summary>
	public enum ShowGalleryItemText
	{
		Default,
		Always,
		OnlyInDropDown
	}
}
