namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// When a scrollable area shows its scroll bars: when its content does not fit (Automatic),
	/// always, or never.
	/// </summary>
	public enum ScrollBarDisplayStyle
	{
		/// <summary>The scroll bars are shown when the content does not fit.</summary>
		Automatic,
		/// <summary>The scroll bars are always shown.</summary>
		Always,
		/// <summary>The scroll bars are never shown.</summary>
		Never
	}
}
