namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// An operator between two operands (MS-XLS PtgAdd ... PtgRange). The operators are shared
	/// instances, one of the value class and one of the array class.
	/// </summary>
	internal abstract class BinaryOperatorToken : FormulaToken
	{
		protected BinaryOperatorToken( TokenClass tokenClass )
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

		/// <summary>
		/// Gets whether the operator takes and gives references (the range, union and intersection operators).
		/// </summary>
		public virtual bool IsReferenceOperator
		{
			get { return false; }
		}

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitBinaryOperatorToken( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitBinaryOperatorToken( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitBinaryOperatorToken( this, argument );
		}
	}
}
