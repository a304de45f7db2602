namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// How the conditions of a column filter combine: all of them (And) or any (Or).
	/// </summary>
	public enum FilterLogicalOperator
	{
		And,
		Or
	}
}
