using System;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// The states of the preview thumbnail that its key action mappings require or disallow.
	/// </summary>
	[Flags]
	public enum UltraPrintPreviewThumbnailStates
	{
		None = 0,
		Pages = 0x1,
		HasNextPage = 0x2,
		HasPreviousPage = 0x4,
		ViewingNotFirstPage = 0x8,
		ViewingNotLastPage = 0x10
	}
}
