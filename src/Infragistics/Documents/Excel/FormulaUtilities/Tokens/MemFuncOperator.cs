using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// The start of a reference sub-expression whose value is calculated (MS-XLS PtgMemFunc). It has no value and no text; SizeOfRefSubExpression is the size in bytes of the tokens
	/// that follow it and belong to it.
	/// </summary>
	internal class MemFuncOperator : FormulaToken
	{
		private ushort sizeOfRefSubExpression;

		public MemFuncOperator( TokenClass tokenClass )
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
			get { return Token.MemFunc; }
		}

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitMemFuncOperator( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitMemFuncOperator( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitMemFuncOperator( this, argument );
		}

		public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
		{
			return string.Empty;
		}
	}
}
