namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the layout's RowConnectorStyle: how the lines that join a row to its children are drawn.
	/// </summary>
	public enum RowConnectorStyle
	{
		Default,
		None,
		Dotted,
		Inset,
		Raised
	}
}
