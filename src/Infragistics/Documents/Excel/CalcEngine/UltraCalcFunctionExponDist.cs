/*
 * Computes the exponential distribution for a value x and rate lambda. It returns either the
 * density or the cumulative probability, depending on a boolean third argument. Error arguments
 * propagate in the order x, lambda, cumulative.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionExponDist : BuiltInFunctionBase
    {
        #region Base class overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // Arguments are popped last to first, so cumulative comes off the stack before the
            // rate and x.
            ExcelCalcValue cumulative = numberStack.Pop();
            ExcelCalcValue parameter = numberStack.Pop();
            ExcelCalcValue nonnegative_number = numberStack.Pop();

            // error checking
            if (nonnegative_number.IsError)
                return new ExcelCalcValue(nonnegative_number.ToErrorValue());

            if (parameter.IsError)
                return new ExcelCalcValue(parameter.ToErrorValue());

            if (cumulative.IsError)
                return new ExcelCalcValue(cumulative.ToErrorValue());

            double lambda = parameter.ToDouble();
            double x = nonnegative_number.ToDouble();
            bool cumulativeVal = cumulative.ToBoolean();

            // x must be nonnegative for the function to be computed.
            // alsoparameter cannot be negative.
            if (x < 0 || lambda <= 0)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            double tempVal = Math.Exp(-x * lambda);
            // Both branches share e^(−λx). Example: x = 0.2 and λ = 10 give e^−2 ≈ 0.1353, so the
            // density is about 1.353 and the cumulative value about 0.8647.
            double result = cumulativeVal != true ? lambda * tempVal : 1 - tempVal;

            return new ExcelCalcValue(result);
        }

        public override string Name
        {
            get { return "expondist"; }
        }

        public override int MinArgs
        {
            get { return 3; }
        }

        public override int MaxArgs
        {
            get { return 3; }
        }

        #endregion //Base class overrides
    }
}
