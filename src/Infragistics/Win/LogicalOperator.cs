namespace Infragistics.Win
{
	/// <summary>
	/// How the conditions of a group combine: And matches when all match, Or when any matches.
	/// </summary>
	public enum LogicalOperator
	{
		And,
		Or
	}
}
