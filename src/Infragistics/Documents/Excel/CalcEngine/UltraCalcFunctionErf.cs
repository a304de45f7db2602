/*
 * Evaluates the error function at one limit, or with two arguments the difference erf(upper) −
 * erf(lower), through ErfUtils.erf. Error arguments are passed through and boolean arguments give
 * #VALUE, with the lower limit checked before the upper.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionErf : BuiltInFunctionBase
    {
        #region Base class overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            double lousy_upper_limit = 0;
            ExcelCalcValue upperLimitValue = null;
            // With two arguments the upper limit is on top of the stack, so it is popped first.
            // lousy_upper_limit stays 0 when that limit is absent and is read only in the
            // two-argument case.
            if (argumentCount == 2)
                upperLimitValue = numberStack.Pop();

            ExcelCalcValue lowerLimitValue = numberStack.Pop();

            // error checking
            if (lowerLimitValue.IsError)
                return new ExcelCalcValue(lowerLimitValue.ToErrorValue());

            if (lowerLimitValue.IsBoolean)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

            if (argumentCount == 2)
            {
				if ( upperLimitValue.IsError )
					return new ExcelCalcValue( upperLimitValue.ToErrorValue() );

				if ( upperLimitValue.IsBoolean )
					return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ) );

                lousy_upper_limit = upperLimitValue.ToDouble();
            }
            
            double lowerLimit = lowerLimitValue.ToDouble();

            double result = ErfUtils.erf(lowerLimit);

            if (argumentCount == 2)   
            {
                // Example: limits 0 and 1 give erf(1) − erf(0) ≈ 0.8427.
                result = ErfUtils.erf(lousy_upper_limit) - result;
            }

            return new ExcelCalcValue(result);
        }

        public override string Name
        {
            get { return "erf"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }

        #endregion //Base class overrides
    }
}
