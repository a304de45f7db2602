namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The marker of a data point.
	/// </summary>
	public enum MarkerStyle
	{
		Automatic,
		None,
		Circle,
		Dash,
		Diamond,
		Dot,
		Picture,
		Plus,
		Square,
		Star,
		Triangle,
		X,
	}
}
