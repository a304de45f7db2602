using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// STDEV(number1,[number2][...])
    /// </summary>
    internal class UltraCalcFunctionStdev : UltraCalcFunctionVar
    {
        

        /// <summary>
        /// Evaluates the function.
        /// </summary>
        /// <param name="numberStack">The number stack.</param>
        /// <param name="argumentCount">The argument count.</param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // Every argument is gathered into one flat list of doubles, and the list is handed to
            // the shared Evaluate with isSamplePopulation true, so the n-1 divisor applies.
            return CalcFunctionUtilities.Calculate(numberStack, argumentCount, CalcArgumentFlags.AnyArray | CalcArgumentFlags.Enumerable, (values) => UltraCalcFunctionStdev.Evaluate(values, true));
        }

        /// <summary>
        /// Called to determine if the specified parameter index can be an
        /// enumerable.
        /// </summary>
        /// <param name="parameterIndex">A zero based index relative to the
        /// list of parameters.</param>
        /// <returns>True if the parameter can be enumerable (i.e. the actual
        /// argument can be a reference).</returns>
        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            // Any argument position may be a reference or range, because STDEV folds all of its
            // arguments into a single set of values.
            return true;
        }

        /// <summary>
        /// Performs the evaluation of the specified values.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="isSamplePopulation">if set to <c>true</c> [is sample population].</param>
        /// <returns></returns>
        internal static ExcelCalcValue Evaluate(List<double> values, bool isSamplePopulation)
        {
            // With fewer than two values the sample form has no divisor, since n-1 is zero. Zero
            // values, or one value in sample mode, therefore give #DIV/0!.
            if (values.Count < 2)
            {
                // A population deviation of a single value is defined and always 0. For example,
                // {5} gives 0, while the sample form of {5} gives #DIV/0!.
                if (!isSamplePopulation && 1 == values.Count)
                    return new ExcelCalcValue(0.0);

                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));
            }
            else
            {
                // DevSq is the sum of squared deviations from the mean. For {2,4} the mean is 3,
                // so the sum is 1+1=2, the sample result is sqrt(2/1)≈1.414 and the population
                // result is sqrt(2/2)=1.
                double dSumSquare = CalcFunctionUtilities.DevSq(values);
                return new ExcelCalcValue(CalcFunctionUtilities.StDev(dSumSquare, values.Count, isSamplePopulation));
            }
        }

        public override string Name
        {
            get
            {
                return "stdev";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return int.MaxValue;
			}
		}

		/// <summary>
		/// Called to determine if intermediate result arrays may be used.
		/// </summary>
		/// <param name="parameterIndex">The index of the parameter.</param>
		/// <param name="isCreatedFromRegionReference">Wheter the intermediate 
		/// result array was created by getting all cells in region reference.</param>
		/// <returns></returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			// Arrays built from every cell of a region reference are refused, and only other
			// intermediate arrays are accepted.
			return false == isCreatedFromRegionReference;
		}

	}
}
