/*
 * Represents a cell reference token whose relative row and column parts are offsets, and reports
 * this through AreRelativeAddressesOffsets. Everything else comes from RefToken; this class adds
 * only visitor dispatch and the choice of RefN variant by token class.
 */
using System;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
  internal class RefNToken : RefToken
  {
    public RefNToken( TokenClass tokenClass )
      : base( tokenClass )
    { }

    public RefNToken( CellAddress cellAddress )
      : base( cellAddress )
    { }

    public RefNToken( CellAddress cellAddress, TokenClass tokenClass )
      : base( cellAddress, tokenClass )
    { }

    #region Base Class Overrides

    public override void Accept( FormulaTokenVisitor visitor )
    {
      visitor.VisitRefNToken( this );
    }

    public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
    {
      return visitor.VisitRefNToken( this );
    }

    public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
    {
      return visitor.VisitRefNToken( this, argument );
    }

    public override bool AreRelativeAddressesOffsets
    {
      // Unlike the RefErr tokens, which return false, this one tells callers to read the relative
      // parts of the address as offsets.
      get { return true; }
    }

    public override Token Token
    {
      get
      {
        switch ( TokenClass )
        {
          case TokenClass.Reference: return Token.RefNR;
          case TokenClass.Value: return Token.RefNV;
          case TokenClass.Array: return Token.RefNA;
          default: return Token.RefNV;
        }
      }
    }

    #endregion Base Class Overrides
  }
}
