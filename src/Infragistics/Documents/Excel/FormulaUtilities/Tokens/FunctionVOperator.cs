/*
 * Reuses the fixed-argument function token's function, argument count, equivalence check and text,
 * and changes only the token id it reports and the visitor method it calls, so visitors and
 * writers can tell the variable-argument form apart.
 */
namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// The call of a function with a variable number of arguments, or of an add-in function (MS-XLS
	/// 2.5.198.63 PtgFuncVar).
	/// </summary>
	internal class FunctionVOperator : FunctionOperator
	{
		public FunctionVOperator( TokenClass tokenClass )
			: base( tokenClass )
		{
		}

		public FunctionVOperator( Function function, byte argumentCount, TokenClass tokenClass )
			: base( function, argumentCount, tokenClass )
		{
		}

		public override Token Token
		{
			get
			{
				// The class picks the id: reference gives FuncVarR, array gives FuncVarA, and
				// value or any other class falls back to FuncVarV.
				switch ( this.TokenClass )
				{
					case TokenClass.Reference:
						return Token.FuncVarR;
					case TokenClass.Array:
						return Token.FuncVarA;
					default:
						return Token.FuncVarV;
				}
			}
		}

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitFunctionVOperator( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitFunctionVOperator( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitFunctionVOperator( this, argument );
		}
	}
}
