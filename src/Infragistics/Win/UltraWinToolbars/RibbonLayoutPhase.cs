/*
 * Lists ribbon layout phases as plain values numbered from zero in declaration order; there are no
 * explicit numbers and no Flags attribute.
 */
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The ribbon layout phase values.
	/// </summary>
	public enum RibbonLayoutPhase
	{
		/// <summary>
		/// Zero, so an unset field of this type holds it.
		/// </summary>
		SkippingWraps,
		PreferredSize,
		PreferredCaptions,
		Captions,
		LargeToolsFull,
		LargeToolsReduced,
		PopupGalleryLarge,
		PopupGallerySmall,
		PopupGalleryPreview,
		MaximumSize,
		CollapseRibbonGroup,
		RemovingToolCaptions,
		CollapsingExpandingGallery,
		RemoveSeparators,
		CollapsingExpandingLargeTools2,
		ReducingPreviewItems,
		IncreasingPreviewItems,
		MinimumSize,
		CollapsingExpandingLargeTools,
		ReduceRowCount
	}
}
