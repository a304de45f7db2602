using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// The start of a reference sub-expression whose value was cached as its areas, Ranges (MS-XLS PtgMemArea). It has no value and no text; SizeOfRefSubExpression is the size in bytes of the tokens
	/// that follow it and belong to it.
	/// </summary>
	internal class MemAreaOperator : FormulaToken
	{
		private ushort sizeOfRefSubExpression;

		public MemAreaOperator( TokenClass tokenClass )
			: base( tokenClass )
		{
		}

		/// <summary>
		/// Gets or sets the areas the sub-expression gave when it was last calculated.
		/// </summary>
		public CellAddressRange[] Ranges { get; set; }

		public ushort SizeOfRefSubExpression
		{
			get { return this.sizeOfRefSubExpression; }
			set { this.sizeOfRefSubExpression = value; }
		}

		public override Token Token
		{
			get { return Token.MemArea; }
		}

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitMemAreaOperator( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitMemAreaOperator( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitMemAreaOperator( this, argument );
		}

		public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
		{
			return string.Empty;
		}
	}
}
