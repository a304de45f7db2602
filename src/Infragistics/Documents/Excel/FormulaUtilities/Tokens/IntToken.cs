/*
 * Holds an unsigned 16-bit integer constant as a value-class operand; it is calculated as a
 * double, compared by value, and written as text in the context's culture.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// An integer constant from 0 to 65535 (MS-XLS PtgInt).
	/// </summary>
	internal class IntToken : OperandToken
	{
		private ushort value;

		/// <summary>
		/// The value stays 0 until the other constructor or the Value setter gives one.
		/// </summary>
		public IntToken()
			: base( TokenClass.Value )
		{
		}

		public IntToken( ushort value )
			: this()
		{
			this.value = value;
		}

		public ushort Value
		{
			get { return this.value; }
			set { this.value = value; }
		}

		public override Token Token
		{
			get { return Token.Int; }
		}

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitIntToken( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitIntToken( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitIntToken( this, argument );
		}

		public override object GetCalcValue( FormulaContext context )
		{
			// Calculation works with doubles, so the constant is widened: 65535 becomes 65535.0.
			return (double)this.value;
		}

		public override bool IsEquivalentTo( FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext )
		{
			// Equivalence needs the base check to pass and then equal values; the && keeps the
			// cast from running when the base check fails.
			return base.IsEquivalentTo( sourceContext, comparisonToken, comparisonContext )
				&& this.value == ( (IntToken)comparisonToken ).value;
		}

		public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
		{
			// Formats with the context's culture; for example, 42 is written as "42".
			return this.value.ToString( context.Culture );
		}
	}
}
