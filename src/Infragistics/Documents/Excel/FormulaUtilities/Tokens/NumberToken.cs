/*
 * Holds a double constant of a formula, always in the value class. The calculation and equivalence
 * tests get the double unchanged, and the formula text gets it formatted in the formula's culture.
 * Visitors reach the token through the three Accept overloads.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// A number constant (MS-XLS PtgNum).
	/// </summary>
	internal class NumberToken : OperandToken
	{
		private double value;

		/// <summary>
		/// Leaves the value at 0 until Value is set.
		/// </summary>
		public NumberToken()
			: base( TokenClass.Value )
		{
		}

		public NumberToken( double value )
			: this()
		{
			this.value = value;
		}

		public double Value
		{
			get { return this.value; }
			set { this.value = value; }
		}

		public override Token Token
		{
			get { return Token.Num; }
		}

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitNumberToken( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitNumberToken( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitNumberToken( this, argument );
		}

		public override object GetCalcValue( FormulaContext context )
		{
			return this.value;
		}

		public override bool IsEquivalentTo( FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext )
		{
			// The doubles are compared exactly, and only once the base test passes.
			return base.IsEquivalentTo( sourceContext, comparisonToken, comparisonContext )
				&& this.value == ( (NumberToken)comparisonToken ).value;
		}

		public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
		{
			// Formatted with the context's culture, so 1.5 reads "1,5" under a culture whose
			// decimal separator is a comma.
			return this.value.ToString( context.Culture );
		}
	}
}
