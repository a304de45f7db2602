using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// A reference to a cell of the formula's worksheet (MS-XLS PtgRef): A1, $A$1, R1C1, R[1]C.
	/// </summary>
	internal class RefToken : CellReferenceToken
	{
		#region Member Variables

		private CellAddress cellAddress;

		#endregion // Member Variables

		#region Constructors

		public RefToken( TokenClass tokenClass )
			: base( tokenClass )
		{
		}

		public RefToken( CellAddress cellAddress )
			: this( cellAddress, TokenClass.Reference )
		{
		}

		public RefToken( CellAddress cellAddress, TokenClass tokenClass )
			: base( tokenClass )
		{
			this.cellAddress = cellAddress;
		}

		#endregion // Constructors

		#region Properties

		public CellAddress CellAddress
		{
			get { return this.cellAddress; }
			set { this.cellAddress = value; }
		}

		public override bool AreRelativeAddressesOffsets
		{
			get { return false; }
		}

		public override bool HasRelativeAddresses
		{
			get { return this.cellAddress != null && this.cellAddress.HasRelativeAddresses; }
		}

		public override Token Token
		{
			get
			{
				switch ( this.TokenClass )
				{
					case TokenClass.Reference:
						return Token.RefR;
					case TokenClass.Array:
						return Token.RefA;
					default:
						return Token.RefV;
				}
			}
		}

		#endregion // Properties

		#region Methods

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitRefToken( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitRefToken( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitRefToken( this, argument );
		}

		public override CellReferenceToken CreateEquivalentRefErrorToken()
		{
			return new RefErrToken( this.TokenClass );
		}

		/// <summary>
		/// Gets the calc reference of the cell in the context's worksheet; #REF! when the address leaves the sheet.
		/// </summary>
		public override object GetCalcValue( FormulaContext context )
		{
			Worksheet worksheet = this.GetWorksheetContainingReference( context );
			WorksheetCellAddress address = this.cellAddress.ToAbsoluteAddress( context, this.AreRelativeAddressesOffsets, true );
			if ( worksheet == null || address.IsValid == false )
				return ExcelReferenceError.Instance;

			return worksheet.Rows[ address.RowIndex ].GetCellCalcReference( address.ColumnIndex );
		}

		/// <summary>
		/// Two references are the same when they stand for the same cells relative to their formulas' owning
		/// cells (so the cell below in each formula is the same reference).
		/// </summary>
		public override bool IsEquivalentTo( FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext )
		{
			if ( base.IsEquivalentTo( sourceContext, comparisonToken, comparisonContext ) == false )
				return false;

			RefToken other = (RefToken)comparisonToken;
			return this.cellAddress.ToAbsolute( sourceContext, this.AreRelativeAddressesOffsets ).ToOffset( sourceContext )
				.Equals( other.cellAddress.ToAbsolute( comparisonContext, other.AreRelativeAddressesOffsets ).ToOffset( comparisonContext ) );
		}

		public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
		{
			return this.cellAddress.ToString( context, this.AreRelativeAddressesOffsets );
		}

		#endregion // Methods
	}
}
