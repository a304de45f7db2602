/*
 * Represents a 3-D reference token whose cell reference has become invalid, so it evaluates and
 * prints as #REF! while still carrying its worksheet reference. Formula visitors reach it through
 * the three Accept overloads. The token class picks which RefErr3d record variant it is written
 * as, and ToString joins the sheet part with the error text.
 */
using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
  /// <summary>
  /// Token representing a formula reference error in a 3-d reference (on another worksheet in same workbook)
  /// </summary>
  internal class RefErr3dToken : Ref3DToken
  {
    public RefErr3dToken( TokenClass tokenClass )
      : base( tokenClass )
    { }

    /// <summary>
    /// Stores a zeroed cell address with both flags false; GetCalcValue and ToString here never
    /// read the cell.
    /// </summary>
    public RefErr3dToken( WorksheetReference worksheet )
      : base( worksheet, new CellAddress( 0, false, 0, false ) )
    { }

    public RefErr3dToken( WorksheetReference worksheet, CellAddress cellAddress, TokenClass tokenClass )
      : base( worksheet, cellAddress, tokenClass )
    { }

    #region Base Class Overrides

    public override void Accept( FormulaTokenVisitor visitor )
    {
      visitor.VisitRefErr3DToken( this );
    }

    public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
    {
      return visitor.VisitRefErr3DToken( this );
    }

    public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
    {
      return visitor.VisitRefErr3DToken( this, argument );
    }

    public override bool AreRelativeAddressesOffsets
    {
      get { return false; }
    }

    /// <summary>
    /// Ignores the context and always yields the invalid-reference (#REF!) error.
    /// </summary>
    public override object GetCalcValue( FormulaContext context )
    {
      return ErrorValue.InvalidCellReference.ToCalcErrorValue();
    }

    public override bool IsReferenceError
    {
      get { return true; }
    }

    /// <summary>
    /// The sheet part and #REF! (Sheet1!#REF!): the cell the token keeps is no reference any more.
    /// </summary>
    public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
    {
      // If the sheet part itself resolves to "#REF!", it is returned alone rather than doubled
      // into "#REF!#REF!".
      string worksheetReferenceString = this.WorksheetReference.GetReferenceName( getFormulaStringInfo, false );
      return worksheetReferenceString == "#REF!" ? worksheetReferenceString : worksheetReferenceString + "#REF!";
    }


    public override Token Token
    {
      get
      {
        // Reference, Value and Array classes map to the R, V and A variants of RefErr3d.
        switch ( TokenClass )
        {
          case TokenClass.Reference: return Token.RefErr3dR;
          case TokenClass.Value: return Token.RefErr3dV;
          case TokenClass.Array: return Token.RefErr3dA;
          default: return Token.RefErrV;
        }
      }
    }

    #endregion Base Class Overrides
  }
}
