using System;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// Where the page numbers of a print preview are shown.
	/// </summary>
	public enum PageNumberDisplayStyle
	{
		/// <summary>The default for the control (the preview shows them below each page, the thumbnail to the left of each row).</summary>
		Default,
		/// <summary>No page numbers are shown.</summary>
		None,
		/// <summary>The page number is shown below each page.</summary>
		BelowEachPage,
		/// <summary>The page numbers are shown to the left of each row of pages.</summary>
		LeftOfRow
	}
}
