namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// How the group-by box lays its buttons out.
	/// </summary>
	public enum GroupByBoxStyle
	{
		/// <summary>
		/// Each button half a button lower than the one before, joined by connectors.
		/// </summary>
		Full,

		/// <summary>
		/// The buttons on one line.
		/// </summary>
		Compact
	}
}
