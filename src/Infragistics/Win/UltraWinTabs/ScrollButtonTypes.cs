using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// The scroll buttons a tab area shows; the values combine.
	/// </summary>
	[Flags]
	public enum ScrollButtonTypes
	{
		None = 0,
		NextPrevious = 1,
		FirstLast = 2,
		NextPagePreviousPage = 4,
		Thumb = 8,
		Default = 16
	}
}
