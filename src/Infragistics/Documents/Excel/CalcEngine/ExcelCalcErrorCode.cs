namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// The kinds of error a calculation gives: the error values of a cell (ECMA-376 Part 1 "error
	/// values"; MS-XLS BErr) and the circular reference the engine detects.
	/// </summary>
	public enum ExcelCalcErrorCode
	{
		/// <summary>#REF!: a reference that is not valid.</summary>
		Reference = 0,

		/// <summary>#VALUE!: an operand of the wrong type.</summary>
		Value = 1,

		/// <summary>#DIV/0!: a division by zero.</summary>
		Div = 2,

		/// <summary>#N/A: no value is available.</summary>
		NA = 3,

		/// <summary>#NUM!: a number that is not valid for the operation.</summary>
		Num = 4,

		/// <summary>A circular reference.</summary>
		Circularity = 5,

		/// <summary>#NULL!: the intersection of two ranges is empty.</summary>
		Null = 6,

		/// <summary>#NAME?: a name that is not known.</summary>
		Name = 7,
	}
}
