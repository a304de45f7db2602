/*
 * Returns the z-score (x − mean) / stDev, reading the three numbers through
 * CalcFunctionUtilities.CalculateThreeNumbers.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionStandardize : BuiltInFunctionBase
    {
        #region Base class overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            return CalcFunctionUtilities.CalculateThreeNumbers(numberStack, true,
                (x, mean, stDev) =>
                {
                    // A zero or negative deviation gives #NUM, which also keeps the division below
                    // from dividing by zero. Example: 42, 40 and 1.5 give 1.3333.
                    if (stDev <= 0)
                        return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

                    return new ExcelCalcValue((x - mean) / stDev);
                });
        }

        public override int MaxArgs
        {
            get { return 3; }
        }

        public override int MinArgs
        {
            get { return 3; }
        }

        public override string Name
        {
            get { return "standardize"; }
        }

        #endregion //Base class overrides
    }
}
