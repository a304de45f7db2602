namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// The attribute token of a selector function (the PtgAttrIf of IF, the PtgAttrChoose of CHOOSE): it knows
	/// the function token the selector's branches lead to, so evaluation can skip the branches not taken.
	/// </summary>
	internal interface ISelectorFunctionOptimizationToken
	{
		/// <summary>
		/// Gets or sets the index of the selector function's token in the postfix tokens.
		/// </summary>
		ushort SelectorFunctionTokenIndex { get; set; }
	}
}
