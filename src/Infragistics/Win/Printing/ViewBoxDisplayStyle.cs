using System;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// Which pages of the thumbnail show the box of the area the preview control shows.
	/// </summary>
	public enum ViewBoxDisplayStyle
	{
		None,
		CurrentPreviewPage,
		AllVisiblePreviewPages
	}
}
