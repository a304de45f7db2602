using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// The start of a reference sub-expression whose value is cached (MS-XLS PtgMemArea, 0x26/0x46/0x66): the
	/// rectangles of the value are kept in Ranges, SizeOfRefSubExpression is the size in bytes of the tokens that
	/// follow it and belong to it. It has no value and no text of its own.
	/// </summary>
	internal class MemAreaOperator : FormulaToken
	{
		private ushort sizeOfRefSubExpression;
		private CellAddressRange[] ranges;

		public MemAreaOperator( TokenClass tokenClass )
			: base( tokenClass )
		{
		}

		public CellAddressRange[] Ranges
		{
			get { return this.ranges; }
			set { this.ranges = value; }
		}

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
