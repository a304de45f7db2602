/*
 * Represents a same-sheet cell reference that has become invalid. It carries no address, evaluates
 * to the #REF! error and always prints as "#REF!". It is written as the RefErr variant that
 * matches its token class, and visitors dispatch to it through the three Accept overloads.
 */
using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
  internal class RefErrToken : CellReferenceToken
  {
    public RefErrToken( TokenClass tokenClass )
      : base( tokenClass )
    { }

    public override void Accept( FormulaTokenVisitor visitor )
    {
      visitor.VisitRefErrToken( this );
    }

    public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
    {
      return visitor.VisitRefErrToken( this );
    }

    public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
    {
      return visitor.VisitRefErrToken( this, argument );
    }

    public override bool AreRelativeAddressesOffsets
    {
      get { return false; }
    }

    /// <summary>
    /// This is already a reference-error token, so the same instance is returned instead of a new
    /// one, and callers share it.
    /// </summary>
    public override CellReferenceToken CreateEquivalentRefErrorToken()
    {
      return this;
    }

    public override object GetCalcValue( FormulaContext context )
    {
      return ErrorValue.InvalidCellReference.ToCalcErrorValue();
    }

    public override bool IsReferenceError
    {
      get { return true; }
    }

    public override Token Token
    {
      get
      {
        switch ( TokenClass )
        {
          case TokenClass.Reference: return Token.RefErrR;
          case TokenClass.Value: return Token.RefErrV;
          case TokenClass.Array: return Token.RefErrA;
          default: return Token.RefErrV;
        }
      }
    }

    /// <summary>
    /// No sheet or cell part is written, unlike the 3-D form.
    /// </summary>
    public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
    {
      return "#REF!";
    }
  }
}
