using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// The start of a reference sub-expression whose value is an error (MS-XLS PtgMemErr). It has no value and no text; SizeOfRefSubExpression is the size in bytes of the tokens
	/// that follow it and belong to it.
	/// </summary>
	internal class MemErrOperator : FormulaToken
	{
		private ushort sizeOfRefSubExpression;

		public MemErrOperator( TokenClass tokenClass )
			: base( tokenClass )
		{
		}

		public ushort SizeOfRefSubExpression
		{
			get { return this.sizeOfRefSubExpression; }
			set { this.sizeOfRefSubExpression = value; }
		}

		public override Token Token
		{
			get { return Token.MemErr; }
		}

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitMemErrOperator( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitMemErrOperator( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitMemErrOperator( this, argument );
		}

		public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
		{
			return string.Empty;
		}
	}
}
