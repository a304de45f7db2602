/*
 * Computes how many periods an investment needs to grow from a present to a future value at a
 * fixed rate per period, reading the three numbers through
 * CalcFunctionUtilities.CalculateThreeNumbers.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionPDuration : BuiltInFunctionBase
    {
        #region Base class overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            return CalcFunctionUtilities.CalculateThreeNumbers(numberStack, true,
                (rate, pv, fv) =>
                {
                    // All three must be positive so every logarithm below is defined and the
                    // divisor ln(1 + rate) is nonzero.
                    if (rate <= 0 || pv <= 0 || fv <= 0)
                        return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

                    // Example: rate 0.025, present 2000 and future 2200 give ln 1.1 / ln 1.025 ≈
                    // 3.86.
                    double result = (Math.Log(fv) - Math.Log(pv)) / Math.Log(1 + rate);

                    return new ExcelCalcValue(result);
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
            get { return "pduration"; }
        }

        #endregion //Base class overrides
    }
}
