namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// What a resize of a row layout item changed.
	/// </summary>
	public enum RowLayoutItemResizeType
	{
		/// <summary>
		/// The item's size changed.
		/// </summary>
		SizeChange,

		/// <summary>
		/// The item's horizontal span changed.
		/// </summary>
		SpanXChange,

		/// <summary>
		/// The item's vertical span changed.
		/// </summary>
		SpanYChange,

		/// <summary>
		/// The span of the item's label changed.
		/// </summary>
		LabelSpanChange
	}
}
