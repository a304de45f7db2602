namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// A token that gives an operand: a constant, an array, a name or a reference.
	/// </summary>
	internal abstract class OperandToken : FormulaToken
	{
		protected OperandToken( TokenClass tokenClass )
			: base( tokenClass )
		{
		}

		/// <summary>
		/// Gets the value the operand gives the calculation in the context of its formula.
		/// </summary>
		public abstract object GetCalcValue( FormulaContext context );
	}
}
