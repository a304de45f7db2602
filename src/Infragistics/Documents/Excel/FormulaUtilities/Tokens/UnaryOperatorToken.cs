namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// An operator of one operand (MS-XLS PtgUplus, PtgUminus, PtgPercent). The operators are shared
	/// instances, one of the value class and one of the array class.
	/// </summary>
	internal abstract class UnaryOperatorToken : FormulaToken
	{
		protected UnaryOperatorToken( TokenClass tokenClass )
			: base( tokenClass )
		{
		}

		/// <summary>
		/// Gets the precedence of the operator in formula text: an operator of higher precedence binds first.
		/// </summary>
		public abstract int Precedence { get; }

		/// <summary>
		/// Gets whether operators of the same precedence bind from the right.
		/// </summary>
		public virtual bool IsRightAssociative
		{
			get { return false; }
		}

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitUnaryOperatorToken( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitUnaryOperatorToken( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitUnaryOperatorToken( this, argument );
		}
	}
}
