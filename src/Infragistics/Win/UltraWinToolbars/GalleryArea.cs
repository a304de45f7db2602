using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The area of a gallery tool an item is shown in: the gallery's drop down or its preview on the ribbon.
	/// </summary>
	public enum GalleryArea
	{
		/// <summary>The gallery's drop down.</summary>
		DropDown,
		/// <summary>The gallery's preview.</summary>
		Preview
	}
}
