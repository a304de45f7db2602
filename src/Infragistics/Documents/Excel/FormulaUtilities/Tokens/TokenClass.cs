namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// The class of a formula token: what its operand gives to the operator that takes it (MS-XLS,
	/// the ptg classes). Control tokens (Exp, Tbl) have no operand class.
	/// </summary>
	public enum TokenClass
	{
		/// <summary>The token is no operand: a control token.</summary>
		Control = 0x00,

		/// <summary>The operand is a reference.</summary>
		Reference = 0x20,

		/// <summary>The operand is a single value.</summary>
		Value = 0x40,

		/// <summary>The operand is an array of values.</summary>
		Array = 0x60,
	}
}
