/*
 * Represents a cell range tied to a worksheet reference inside a parsed formula, reached by
 * visitors through the three Accept overloads. GetCalcValue resolves the range to an absolute
 * address and passes it to the worksheet reference for the calc engine, or returns a reference
 * error when the address is invalid. ToString puts the sheet's reference name before the base
 * range text. CreateEquivalentRefErrorToken swaps this token for an AreaErr3DToken that keeps the
 * same sheet, range and class.
 */
#region Using directives

using System;

using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.CalcEngine;


#endregion Using directives

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	internal class Area3DToken : AreaToken
	{
		#region Ctor

		/// <summary>
		/// Leaves the worksheet reference null until the WorksheetReference setter assigns it, and
		/// both ToString and GetCalcValue dereference it.
		/// </summary>
		public Area3DToken ( TokenClass tokenClass )
			: base( tokenClass )
		{
		}

		public Area3DToken ( WorksheetReference worksheetReference, CellAddressRange range )
			: base( range )
		{

			this.worksheetReference = worksheetReference;
		}

		public Area3DToken ( WorksheetReference worksheetReference, CellAddressRange range, TokenClass tokenClass )
			: base( range, tokenClass )
		{

			this.worksheetReference = worksheetReference;
		}

		#endregion //Ctor

		#region Delegated

		#region FormulaTokenVisitor methods

		public override void Accept ( FormulaTokenVisitor visitor ) { visitor.VisitArea3DToken( this ); }
		public override TResult Accept<TResult> ( FormulaTokenVisitor<TResult> visitor ) { return visitor.VisitArea3DToken( this ); }
		public override TResult Accept<TArgument, TResult> ( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument ) { return visitor.VisitArea3DToken( this, argument ); }

		#endregion	// FormulaTokenVisitor methods

		#region AreRelativeAddressesOffsets

		/// <summary>
		/// GetCalcValue passes this false value to ToAbsoluteAddress, while AreaNToken reports true
		/// for the same flag.
		/// </summary>
		public override bool AreRelativeAddressesOffsets { get { return false; } }

		#endregion	// AreRelativeAddressesOffsets

		#region CreateEquivalentRefErrorToken

		public override CellReferenceToken CreateEquivalentRefErrorToken()
		{
			return new AreaErr3DToken( this.worksheetReference, this.CellAddressRange, this.TokenClass );
		}

		#endregion	// CreateEquivalentRefErrorToken

		#region GetCalcValue

		public override object GetCalcValue( FormulaContext context )
		{
			CellAddressRange cellAddressRange = this.CellAddressRange;

			WorksheetRegionAddress absAddress = cellAddressRange.ToAbsoluteAddress( context, this.AreRelativeAddressesOffsets, true );
			// An address that cannot be resolved returns the shared reference error instance, and
			// the worksheet reference is never asked for a calc reference.
			if ( !absAddress.IsValid )
				return Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.ExcelReferenceError.Instance;

			return worksheetReference.GetCalcReference( absAddress );
		}

		#endregion	// GetCalcValue

		#region Token

		public override Token Token
		{
			get
			{
				switch ( this.TokenClass )
				{
					case TokenClass.Reference:

						return Token.Area3DR;


					case TokenClass.Value:

						return Token.Area3DV;


					case TokenClass.Array:

						return Token.Area3DA;
				}
				// Any class other than Reference, Value or Array falls back to the value form
				// Area3DV.
				return Token.Area3DV;
			}
		}

		#endregion //Token

		#region ToString
		
		public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
		{
			string worksheetReferenceStr = this.worksheetReference.GetReferenceName( getFormulaStringInfo, false );
			// When the sheet itself resolves to #REF!, the range text is dropped and the whole
			// result is just #REF!.
			if ( worksheetReferenceStr == "#REF!" )
				return worksheetReferenceStr;

			return worksheetReferenceStr + base.ToString( context, getFormulaStringInfo );
		}

		#endregion //ToString

		#region WorksheetReference

		public override WorksheetReference WorksheetReference
		{
			get { return this.worksheetReference; }
			set 
			{ 
				this.worksheetReference = value;
			}
		}

		#endregion //WorksheetReference

		#endregion //Delegated

		#region Member Varibles

		/// <summary>
		/// Set by the two range constructors or by the WorksheetReference setter, and the subclass
		/// AreaErr3DToken reads it through that property.
		/// </summary>
		WorksheetReference worksheetReference;

		#endregion //Member Varibles
	}
}
