using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// The start of a reference sub-expression whose value was not cached (MS-XLS PtgMemNoMem). It has no value and no text; SizeOfRefSubExpression is the size in bytes of the tokens
	/// that follow it and belong to it.
	/// </summary>
	internal class MemNoMemOperator : FormulaToken
	{
		private ushort sizeOfRefSubExpression;

		public MemNoMemOperator( TokenClass tokenClass )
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
			get { return Token.MemNoMem; }
		}

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitMemNoMemOperator( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitMemNoMemOperator( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitMemNoMemOperator( this, argument );
		}

		public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
		{
			return string.Empty;
		}
	}
}
