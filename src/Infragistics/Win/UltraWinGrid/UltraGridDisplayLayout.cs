namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The layout a grid control shows, its DisplayLayout; the grid ties it to itself when it
	/// creates it.
	/// </summary>
	public class UltraGridDisplayLayout : UltraGridLayout
	{
		internal UltraGridDisplayLayout()
		{
		}
	}
}
