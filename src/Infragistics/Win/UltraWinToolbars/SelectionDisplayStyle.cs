namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// How a gallery shows its selected item.
	/// </summary>
	public enum SelectionDisplayStyle
	{
		/// <summary>The setting of the item's group or gallery decides.</summary>
		Default,
		/// <summary>The whole item is highlighted.</summary>
		HighlightEntireItem,
		/// <summary>Only the item's image is highlighted.</summary>
		HighlightImageOnly,
	}
}
