/*
 * Converts a nominal annual interest rate and a count of compounding periods per year into the
 * effective annual rate, reading both numbers through CalcFunctionUtilities.CalculateTwoNumbers.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionEffect : BuiltInFunctionBase
    {
        #region Base class overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            return CalcFunctionUtilities.CalculateTwoNumbers(numberStack, false,
                (nominal_rate, nperyOrig) =>
                {
                    // The period count is truncated toward zero, so 12.9 acts as 12. Example: rate
                    // 0.12 with 12 periods gives 1.01^12 − 1 ≈ 0.126825.
                    int npery = (int)nperyOrig;
                    double nper = npery;
                    if (nominal_rate <= 0 || nper < 1)
                        return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

                    double result = Math.Pow(1 + nominal_rate / nper, nper) - 1;

                    return new ExcelCalcValue(result);
                });
        }

        public override int MaxArgs
        {
            get { return 2; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override string Name
        {
            get { return "effect"; }
        }

        #endregion //Base class overrides
    }
}
