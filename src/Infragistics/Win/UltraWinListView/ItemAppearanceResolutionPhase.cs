using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The steps of resolving an item's appearance.
	/// </summary>
	public enum ItemAppearanceResolutionPhase
	{
		EditMode,
		HotTracking,
		Active,
		Selected,
		ItemIndividual,
		MainColumn,
		ItemGeneral,
		Control,
		Final
	}
}
