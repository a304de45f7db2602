using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// A reference to a rectangle of cells of the formula's sheet (MS-XLS PtgArea, 0x25/0x45/0x65): its
	/// top-left and bottom-right cells, each row and column absolute or relative.
	/// </summary>
	internal class AreaToken : CellReferenceToken
	{
		#region Member Variables

		private CellAddressRange cellAddressRange;

		#endregion // Member Variables

		#region Constructors

		public AreaToken( TokenClass tokenClass )
			: base( tokenClass )
		{
		}

		public AreaToken( CellAddressRange range )
			: this( range, TokenClass.Reference )
		{
		}

		public AreaToken( CellAddressRange range, TokenClass tokenClass )
			: base( tokenClass )
		{
			this.cellAddressRange = range;
		}

		#endregion // Constructors

		#region Base Class Overrides

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitAreaToken( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitAreaToken( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitAreaToken( this, argument );
		}

		/// <summary>
		/// False: the relative parts of the range are positions on the sheet, not offsets (see AreaNToken).
		/// </summary>
		public override bool AreRelativeAddressesOffsets
		{
			get { return false; }
		}

		public override CellReferenceToken CreateEquivalentRefErrorToken()
		{
			return new AreaErrToken( this.TokenClass );
		}

		/// <summary>
		/// Gets the calc reference of the region on the formula's sheet, or #REF! when the range leaves the
		/// sheet or the formula has no worksheet.
		/// </summary>
		public override object GetCalcValue( FormulaContext context )
		{
			WorksheetRegionAddress address = this.CellAddressRange.ToAbsoluteAddress( context, this.AreRelativeAddressesOffsets, true );
			if ( address.IsValid == false )
				return ExcelReferenceError.Instance;

			Worksheet worksheet = this.GetWorksheetContainingReference( context );
			if ( worksheet == null )
				return ExcelReferenceError.Instance;

			return worksheet.GetCachedRegion( address ).CalcReference;
		}

		public override bool HasRelativeAddresses
		{
			get { return this.cellAddressRange.HasRelativeAddresses; }
		}

		/// <summary>
		/// Equivalent when both refer to the same cells of the same sheet, counted from their own formulas.
		/// </summary>
		public override bool IsEquivalentTo( FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext )
		{
			if ( base.IsEquivalentTo( sourceContext, comparisonToken, comparisonContext ) == false )
				return false;

			AreaToken other = (AreaToken)comparisonToken;
			if ( this.Is3DReference == false && sourceContext.Worksheet != comparisonContext.Worksheet )
				return false;

			if ( this.WorksheetReference != other.WorksheetReference )
				return false;

			return this.CellAddressRange.ToAbsolute( sourceContext, this.AreRelativeAddressesOffsets ).Equals(
				other.CellAddressRange.ToAbsolute( comparisonContext, other.AreRelativeAddressesOffsets ) );
		}

		public override Token Token
		{
			get
			{
				switch ( this.TokenClass )
				{
					case TokenClass.Reference: return Token.AreaR;
					case TokenClass.Array: return Token.AreaA;
					default: return Token.AreaV;
				}
			}
		}

		/// <summary>
		/// The two corners joined by the range operator (A1:B2, or R1C1:R2C2).
		/// </summary>
		public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
		{
			return
				this.CellAddressRange.TopLeftCellAddress.ToString( context, this.AreRelativeAddressesOffsets ) + ":" +
				this.CellAddressRange.BottomRightCellAddress.ToString( context, this.AreRelativeAddressesOffsets );
		}

		#endregion // Base Class Overrides

		#region Properties

		public CellAddressRange CellAddressRange
		{
			get { return this.cellAddressRange; }
			set { this.cellAddressRange = value; }
		}

		#endregion // Properties
	}
}
