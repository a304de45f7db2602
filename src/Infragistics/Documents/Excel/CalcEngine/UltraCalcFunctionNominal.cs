/*
 * Turns an effective annual rate and a count of compounding periods per year back into the nominal
 * annual rate, reading the numbers through CalcFunctionUtilities.CalculateTwoNumbers.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionNominal : BuiltInFunctionBase
    {
        #region Base class overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            return CalcFunctionUtilities.CalculateTwoNumbers(numberStack, false,
                (effect_rate, nperyOrig) =>
                {
                    int npery = (int)nperyOrig;
                    double nper = npery;
                    if (effect_rate <= 0 || nper < 1)
                        return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

                    // The period count was truncated to a whole number above. Example: effective
                    // rate 0.126825 with 12 periods gives (1.126825^(1/12) − 1) × 12 ≈ 0.12.
                    double result = (Math.Pow(effect_rate + 1, 1 / nper) - 1) * nper;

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
            get { return "nominal"; }
        }

        #endregion //Base class overrides
    }
}
