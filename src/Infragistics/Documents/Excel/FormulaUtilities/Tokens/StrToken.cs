/*
 * Holds a string literal operand of a formula, always in the Value token class. It evaluates to
 * the raw stored text and compares equal to another StrToken only when the texts match. For
 * formula source it prints the text in quotes.
 */
using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
  internal class StrToken : OperandToken
  {
    public StrToken() : base( TokenClass.Value ) { }

    /// <summary>
    /// The parameterless constructor leaves the value null until Value is set.
    /// </summary>
    public StrToken( string value ) : this() { this.value = value; }

    private string value;

    #region Base Class Overrides

    public override void Accept( FormulaTokenVisitor visitor )
    {
      visitor.VisitStrToken( this );
    }

    public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
    {
      return visitor.VisitStrToken( this );
    }

    public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
    {
      return visitor.VisitStrToken( this, argument );
    }

    public override object GetCalcValue( FormulaContext context )
    {
      return this.value;
    }

    /// <summary>
    /// The other token is cast to StrToken only after the base comparison succeeds. The texts are
    /// compared with ordinal, case-sensitive string equality, so "abc" and "ABC" differ.
    /// </summary>
    public override bool IsEquivalentTo( FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext )
    {
      if ( !base.IsEquivalentTo( sourceContext, comparisonToken, comparisonContext ) )
        return false;

      StrToken tokenToCompare = (StrToken) (object) comparisonToken;

      return this.value == tokenToCompare.value;
    }

    public override Token Token
    {
      get { return Token.Str; }
    }

    /// <summary>
    /// For example, the text He said "hi" is written as "He said ""hi""", including the outer
    /// quotes.
    /// </summary>
    public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
    {
      // the string needs to be enclosed in quotes, and the quotes must be escaped by a second quote
      return "\"" + value.Replace( "\"", "\"\"" ) + "\"";
    }

    #endregion Base Class Overrides

    public string Value
    {
      get { return this.value; }
      set { this.value = value; }
    }
  }
}
