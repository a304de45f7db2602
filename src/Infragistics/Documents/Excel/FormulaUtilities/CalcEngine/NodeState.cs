namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	/// <summary>
	/// Where a reference stands in the depth-first walk that sorts the calculation network. The values fit in
	/// the two bits RefBase keeps for them.
	/// </summary>
	internal enum NodeState : byte
	{
		NotVisited = 0,
		Visiting = 1,
		Visited = 2,
	}
}
