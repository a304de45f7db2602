using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The part of an item whose appearance is resolved.
	/// </summary>
	public enum ItemAppearanceResolutionContext
	{
		TextArea,
		ItemArea,
		EmbeddableEditor,
		Image
	}
}
