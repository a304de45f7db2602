namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// The operators of formulas, as the function factory holds their calc functions (one per value, 15 in
	/// all). The short names stand for the same operators.
	/// </summary>
	internal enum UltraCalcOperatorFunction
	{
		Add = 0,
		Subtract = 1,
		Multiply = 2,
		Divide = 3,
		Equal = 4,
		NotEqual = 5,
		GreaterThanOrEqual = 6,
		GreaterThan = 7,
		LessThanOrEqual = 8,
		LessThan = 9,
		Concatenate = 10,
		Exponent = 11,
		Percent = 12,
		UnaryMinus = 13,
		UnaryPlus = 14,

		Plus = Add,
		Minus = Subtract,
		Eq = Equal,
		NE = NotEqual,
		GE = GreaterThanOrEqual,
		GT = GreaterThan,
		LE = LessThanOrEqual,
		LT = LessThan,
		Concat = Concatenate,
		Expon = Exponent,
	}
}
