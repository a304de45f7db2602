/*
 * Computes the equivalent rate per period for growth from a present to a future value over a
 * number of periods, reading the three numbers through
 * CalcFunctionUtilities.CalculateThreeNumbers.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionRRI : BuiltInFunctionBase
    {
        #region Base class overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            return CalcFunctionUtilities.CalculateThreeNumbers(numberStack, true,
                (nper, pv, fv) =>
                {
                    if (nper <= 0)
                        return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

                    // Example: 96 periods growing 10000 to 11000 give 1.1^(1/96) − 1 ≈ 0.000993.
                    double result = Math.Pow(fv / pv, 1 / nper) - 1;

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
            get { return "rri"; }
        }

        #endregion //Base class overrides
    }
}
