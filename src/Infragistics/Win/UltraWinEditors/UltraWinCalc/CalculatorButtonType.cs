namespace Infragistics.Win.UltraWinEditors.UltraWinCalc
{
	/// <summary>
	/// What a calculator button does when pushed: a digit or part of a number, an operator whose
	/// calculation waits for the next value, an action (clear, memory), or an operator that
	/// calculates at once, first at once and then the pending calculations, or the pending ones.
	/// </summary>
	public enum CalculatorButtonType
	{
		Numeric,
		Operator,
		ActionButton,
		OperatorImmediateAction,
		OperatorPerformImmediateThenPendingCalculations,
		OperatorPerformPendingCalculations
	}
}
