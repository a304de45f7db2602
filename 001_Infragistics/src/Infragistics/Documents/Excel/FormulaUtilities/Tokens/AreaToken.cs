using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// A reference to a rectangle of cells of the formula's worksheet (MS-XLS PtgArea): A1:B2,
	/// $A:$A, 1:3.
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

		#region Properties

		public CellAddressRange CellAddressRange
		{
			get { return this.cellAddressRange; }
			set { this.cellAddressRange = value; }
		}

		public override bool AreRelativeAddressesOffsets
		{
			get { return false; }
		}

		public override bool HasRelativeAddresses
		{
			get { return this.cellAddressRange != null && this.cellAddressRange.HasRelativeAddresses; }
		}

		public override Token Token
		{
			get
			{
				switch ( this.TokenClass )
				{
					case TokenClass.Reference:
						return Token.AreaR;
					case TokenClass.Array:
						return Token.AreaA;
					default:
						return Token.AreaV;
				}
			}
		}

		#endregion // Properties

		#region Methods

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

		public override CellReferenceToken CreateEquivalentRefErrorToken()
		{
			return new AreaErrToken( this.TokenClass );
		}

		/// <summary>
		/// Gets the calc reference of the region in the context's worksheet; #REF! when the area leaves the sheet.
		/// </summary>
		public override object GetCalcValue( FormulaContext context )
		{
			Worksheet worksheet = this.GetWorksheetContainingReference( context );
			WorksheetRegionAddress address = this.cellAddressRange.ToAbsoluteAddress( context, this.AreRelativeAddressesOffsets, true );
			if ( worksheet == null || address.IsValid == false )
				return ExcelReferenceError.Instance;

			return worksheet.GetCachedRegion( address ).CalcReference;
		}

		public override bool IsEquivalentTo( FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext )
		{
			if ( base.IsEquivalentTo( sourceContext, comparisonToken, comparisonContext ) == false )
				return false;

			AreaToken other = (AreaToken)comparisonToken;
			return this.cellAddressRange.ToAbsolute( sourceContext, this.AreRelativeAddressesOffsets ).ToOffset( sourceContext )
				.Equals( other.cellAddressRange.ToAbsolute( comparisonContext, other.AreRelativeAddressesOffsets ).ToOffset( comparisonContext ) );
		}

		/// <summary>
		/// Writes the two corners joined by a colon; an area of whole columns as the columns alone (A:C), of
		/// whole rows as the rows alone (1:3).
		/// </summary>
		public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
		{
			CellAddress topLeft = this.cellAddressRange.TopLeftCellAddress;
			CellAddress bottomRight = this.cellAddressRange.BottomRightCellAddress;
			WorksheetCellAddress origin = context.OwningCellAddress;
			int originRow = origin.IsValid ? origin.RowIndex : -1;
			int originColumn = origin.IsValid ? origin.ColumnIndex : -1;
			bool offsets = this.AreRelativeAddressesOffsets;

			int maxRow = Workbook.GetMaxRowCount( context.CurrentFormat ) - 1;
			int maxColumn = Workbook.GetMaxColumnCount( context.CurrentFormat ) - 1;

			bool wholeColumns = offsets == false && topLeft.RowAddressIsRelative == false && bottomRight.RowAddressIsRelative == false &&
				topLeft.Row == 0 && bottomRight.Row == maxRow;
			bool wholeRows = offsets == false && topLeft.ColumnAddressIsRelative == false && bottomRight.ColumnAddressIsRelative == false &&
				topLeft.Column == 0 && bottomRight.Column == maxColumn;

			if ( wholeColumns && wholeRows == false )
			{
				return
					CellAddress.GetColumnString( topLeft.Column, topLeft.ColumnAddressIsRelative, context.CurrentFormat, originColumn, offsets, context.CellReferenceMode ) + ":" +
					CellAddress.GetColumnString( bottomRight.Column, bottomRight.ColumnAddressIsRelative, context.CurrentFormat, originColumn, offsets, context.CellReferenceMode );
			}

			if ( wholeRows && wholeColumns == false )
			{
				return
					CellAddress.GetRowString( topLeft.Row, topLeft.RowAddressIsRelative, context.CurrentFormat, originRow, offsets, context.CellReferenceMode ) + ":" +
					CellAddress.GetRowString( bottomRight.Row, bottomRight.RowAddressIsRelative, context.CurrentFormat, originRow, offsets, context.CellReferenceMode );
			}

			return topLeft.ToString( context, offsets ) + ":" + bottomRight.ToString( context, offsets );
		}

		#endregion // Methods
	}
}
