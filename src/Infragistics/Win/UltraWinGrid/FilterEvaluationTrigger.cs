namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the column's FilterEvaluationTrigger setting: when a value entered in the filter row is applied to the rows.
	/// </summary>
	public enum FilterEvaluationTrigger
	{
		Default,
		OnCellValueChange,
		OnLeaveCell,
		OnEnterKeyOrLeaveCell,
		OnLeaveRow,
		OnEnterKeyOrLeaveRow
	}
}
