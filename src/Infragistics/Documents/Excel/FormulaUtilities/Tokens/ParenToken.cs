using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// The parentheses around the operand before it in the postfix tokens (MS-XLS PtgParen): it
	/// changes nothing in the calculation, only the text of the formula.
	/// </summary>
	internal class ParenToken : FormulaToken
	{
		public ParenToken()
			: base( TokenClass.Control )
		{
		}

		public override Token Token
		{
			get { return Token.Paren; }
		}

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitParenToken( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitParenToken( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitParenToken( this, argument );
		}

		// The string generator writes the parentheses around the operand's text; the token alone has none.
		public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
		{
			return string.Empty;
		}
	}
}
