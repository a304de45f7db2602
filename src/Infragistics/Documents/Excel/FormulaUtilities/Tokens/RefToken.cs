using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// A reference to one cell of the formula's sheet (MS-XLS PtgRef, 0x24/0x44/0x64): its row and column,
	/// each absolute or relative.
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

		#region Base Class Overrides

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

		/// <summary>
		/// False: the relative parts of the address are positions on the sheet, not offsets (see RefNToken).
		/// </summary>
		public override bool AreRelativeAddressesOffsets
		{
			get { return false; }
		}

		public override CellReferenceToken CreateEquivalentRefErrorToken()
		{
			return new RefErrToken( this.TokenClass );
		}

		/// <summary>
		/// Gets the calc reference of the cell on the sheet the token refers to, or #REF! when the address
		/// leaves the sheet or the sheet is not one of this workbook.
		/// </summary>
		public override object GetCalcValue( FormulaContext context )
		{
			WorksheetCellAddress address = this.CellAddress.ToAbsoluteAddress( context, this.AreRelativeAddressesOffsets, true );
			if ( address.IsValid == false )
				return ExcelReferenceError.Instance;

			Worksheet worksheet = this.GetWorksheetContainingReference( context );
			if ( worksheet == null )
				return ExcelReferenceError.Instance;

			return worksheet.Rows[ address.RowIndex ].GetCellCalcReference( address.ColumnIndex );
		}

		public override bool HasRelativeAddresses
		{
			get { return this.cellAddress.HasRelativeAddresses; }
		}

		/// <summary>
		/// Equivalent when both refer to the same cell of the same sheet, counted from their own formulas.
		/// </summary>
		public override bool IsEquivalentTo( FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext )
		{
			if ( base.IsEquivalentTo( sourceContext, comparisonToken, comparisonContext ) == false )
				return false;

			RefToken other = (RefToken)comparisonToken;
			if ( this.Is3DReference == false && sourceContext.Worksheet != comparisonContext.Worksheet )
				return false;

			if ( this.WorksheetReference != other.WorksheetReference )
				return false;

			return this.CellAddress.ToAbsolute( sourceContext, this.AreRelativeAddressesOffsets ).Equals(
				other.CellAddress.ToAbsolute( comparisonContext, other.AreRelativeAddressesOffsets ) );
		}

		public override Token Token
		{
			get
			{
				switch ( this.TokenClass )
				{
					case TokenClass.Reference: return Token.RefR;
					case TokenClass.Array: return Token.RefA;
					default: return Token.RefV;
				}
			}
		}

		public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
		{
			return this.CellAddress.ToString( context, this.AreRelativeAddressesOffsets );
		}

		#endregion // Base Class Overrides

		#region Properties

		public CellAddress CellAddress
		{
			get { return this.cellAddress; }
			set { this.cellAddress = value; }
		}

		#endregion // Properties
	}
}
