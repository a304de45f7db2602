using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// A reference to one cell of a named sheet, of this workbook or another (MS-XLS PtgRef3d, 0x3A/0x5A/0x7A).
	/// </summary>
	internal class Ref3DToken : RefToken
	{
		#region Member Variables

		private WorksheetReference worksheetReference;

		#endregion // Member Variables

		#region Constructors

		public Ref3DToken( TokenClass tokenClass )
			: base( tokenClass )
		{
		}

		public Ref3DToken( WorksheetReference worksheetReference, CellAddress cellAddress )
			: base( cellAddress )
		{
			this.worksheetReference = worksheetReference;
		}

		public Ref3DToken( WorksheetReference worksheetReference, CellAddress cellAddress, TokenClass tokenClass )
			: base( cellAddress, tokenClass )
		{
			this.worksheetReference = worksheetReference;
		}

		#endregion // Constructors

		#region Base Class Overrides

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitRef3DToken( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitRef3DToken( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitRef3DToken( this, argument );
		}

		public override CellReferenceToken CreateEquivalentRefErrorToken()
		{
			return new RefErr3dToken( this.worksheetReference, this.CellAddress, this.TokenClass );
		}

		/// <summary>
		/// Gets the calc reference the worksheet reference gives for the cell, or #REF! when the address leaves
		/// the sheet.
		/// </summary>
		public override object GetCalcValue( FormulaContext context )
		{
			WorksheetCellAddress address = this.CellAddress.ToAbsoluteAddress( context, this.AreRelativeAddressesOffsets, true );
			if ( address.IsValid == false )
				return ExcelReferenceError.Instance;

			return this.worksheetReference.GetCalcReference( address );
		}

		public override Token Token
		{
			get
			{
				switch ( this.TokenClass )
				{
					case TokenClass.Reference: return Token.Ref3DR;
					case TokenClass.Array: return Token.Ref3DA;
					default: return Token.Ref3DV;
				}
			}
		}

		/// <summary>
		/// The sheet part, then the address; a sheet that can no longer be named gives #REF! alone.
		/// </summary>
		public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
		{
			string worksheetReferenceString = this.worksheetReference.GetReferenceName( getFormulaStringInfo, false );
			if ( worksheetReferenceString == "#REF!" )
				return worksheetReferenceString;

			return worksheetReferenceString + base.ToString( context, getFormulaStringInfo );
		}

		public override WorksheetReference WorksheetReference
		{
			get { return this.worksheetReference; }
			set { this.worksheetReference = value; }
		}

		#endregion // Base Class Overrides
	}
}
