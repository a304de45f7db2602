/*
 * Returns the complementary error function of one numeric argument, using
 * CalcFunctionUtilities.CalculateOneNumber to obtain the number and ErfUtils.erfc to compute it.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionErfc : BuiltInFunctionBase
    {
        #region Base class overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            return CalcFunctionUtilities.CalculateOneNumber(numberStack, false,
                x =>
                {
                    // Example: an argument of 1 gives about 0.1573, which is 1 − erf(1).
                    return new ExcelCalcValue(ErfUtils.erfc(x));
                });
        }

        public override string Name
        {
            get { return "erfc"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }

        #endregion //Base class overrides
    }
}
