/*
 * Abstract base for special formula tokens; by default a derived token does not report being a
 * cell reference.
 */
namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
  internal abstract class SpecialFormulaToken : FormulaToken
  {
    public SpecialFormulaToken( TokenClass tokenClass )
      : base( tokenClass )
    { }

    public virtual bool IsCellReference
    {
      get { return false; }
    }
  }
}
