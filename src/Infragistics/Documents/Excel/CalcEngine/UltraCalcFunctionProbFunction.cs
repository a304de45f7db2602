/*
 * Returns the probability that a value from one range lies between a lower and an optional upper
 * limit, using a parallel range of probabilities. Both ranges are walked together in enumeration
 * order. Zero-probability pairs are skipped, positive probabilities are summed, and those whose
 * value falls within the limits are added to the result. Amounts are kept as decimal, so the
 * exact-total-of-1 check is not upset by binary rounding.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionProbFunction : BuiltInFunctionBase
    {
        #region Base class overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            decimal upperLimit=0;
            if (argumentCount == 4)
                upperLimit = numberStack.Pop().ToDecimal();

            decimal lowerLimit = numberStack.Pop().ToDecimal();

            // With three arguments the upper limit equals the lower, so only values exactly equal
            // to it count.
            if ( argumentCount < 4 )
                upperLimit = lowerLimit;

            ArrayProxy probabilities = numberStack.Pop().ToArrayProxy();
            ArrayProxy values = numberStack.Pop().ToArrayProxy();

            int valuesCount = probabilities.GetLength(0) * probabilities.GetLength(1);
            int probabilitiesCount = values.GetLength(0) * values.GetLength(1);

            // Both ranges must hold the same number of cells (rows × columns), or the result is
            // #N/A.
            if ( valuesCount != probabilitiesCount )
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

            decimal sum = 0.0M;
            decimal result = 0.0M;
            var probabilityEnumerator = ((IEnumerable<ExcelCalcValue>)probabilities).GetEnumerator();
            var valuesEnumerator = ((IEnumerable<ExcelCalcValue>)values).GetEnumerator();
            while ( probabilityEnumerator.MoveNext() )
            {
                valuesEnumerator.MoveNext();

                // Check if there are any errors in the input arrays, and pass them on if there are.
                ExcelCalcValue probability = probabilityEnumerator.Current;
                if ( probability.IsError )
                    return new ExcelCalcValue(probability.ToErrorValue());

                ExcelCalcValue value = valuesEnumerator.Current;
                if ( value.IsError )
                    return new ExcelCalcValue(value.ToErrorValue());

                decimal valueAsDecimal = probability.ToDecimal();
                
                // Excel returns a #NUM error if any probability in the x_prob range is less than zero or greater than one.
                if ( valueAsDecimal < 0.0M || valueAsDecimal > 1.0M )
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

                // A zero-probability pair is skipped before the type checks, so text or booleans
                // there are let through. For positive probabilities, a text value gives #NUM and a
                // boolean in either range gives #DIV/0!.
                if ( valueAsDecimal > 0.0M )
                {
                    if ( value.IsString )
                        return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
                    if ( value.IsBoolean || probability.IsBoolean )
                        return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));

                    sum += valueAsDecimal;

                    decimal valueAsDecimal2 = value.ToDecimal();
                    if ( lowerLimit <= valueAsDecimal2 && valueAsDecimal2 <= upperLimit )
                        result += valueAsDecimal;
                }
            }

            // Example: values {1, 2, 3} with probabilities {0.2, 0.3, 0.5} and limits 2 and 3
            // total exactly 1 and return 0.8.
            if ( sum != 1.0M )
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            return new ExcelCalcValue(result);
        }

        public override int MaxArgs
        {
            get { return 4; }
        }

        public override int MinArgs
        {
            get { return 3; }
        }

        public override string Name
        {
            get { return "prob"; }
        }

        #endregion //Base class overrides
    }
}
