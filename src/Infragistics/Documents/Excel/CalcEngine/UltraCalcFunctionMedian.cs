using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// A class you may use as an example when creating your own CalcFunction
    /// </summary>
    internal class UltraCalcFunctionMedian : BuiltInFunctionBase
    {
        #region Evaluate
        /// <summary>
        /// Evaluates the CalcFunction.  This method gets called every time the associated
        /// formula needs to be evaluated, such as when the <see cref="Workbook.CalculationManager"/>
        /// wants to calculate the formula, or when <see cref="Worksheet.PerformAction(WorksheetAction)"/> gets called
        /// with the <see cref="WorksheetAction.CalculateSheet"/> argument, or when <see cref="Workbook.Calculate()"/>
        /// gets called.  In each case, before this method is called, a <see cref="Workbook.BeforeCalculate"/> 
        /// event will be fired, which you may cancel, and after that call completes, a corresponding
        /// <see cref="Workbook.AfterCalculate"/> event will be fired.
        /// </summary>
        /// <param name="numberStack">An <see cref="ExcelCalcNumberStack"/> from which you may pop the arguments,
        /// and which you must use to push the return value.</param>
        /// <param name="argumentCount"></param>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // All arguments, including ranges and arrays, are flattened into one list of numbers.
            List<double> list = new List<double>();

            // On failure the helper leaves the error value on the stack, and that error is popped
            // and returned as the result.
            if (!ExcelCalcFunction.PopArrayList(numberStack, argumentCount, list, true, true))
                return numberStack.Pop();      // ErrorString

            // Sorting is needed to pick the middle element. Duplicates are kept, so {1, 2, 2}
            // gives 2.
            list.Sort();

            int count = list.Count;
            // If no numeric values remain after flattening, the result is #NUM!.
            if (count == 0)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            int halfCount = count / 2;
            double value;
            // With an odd count the middle element is used; with an even count the two middle
            // elements are averaged. For example, {1, 3, 5, 7} gives (3 + 5) / 2 = 4.
            if (0 != (count % 2))
            {
                value = list[halfCount];
            }
            else
            {
                double d = list[halfCount - 1] + list[halfCount];
                value = d / 2;
            }

            return new ExcelCalcValue(value);
        }

        /// <summary>
        /// Return true if the specified parameter may be an array in an array formula
        /// </summary>
        /// <returns></returns>
        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            return true;
        }
		
        /// <summary>
        /// Gets the value indicating the name of function.
        /// </summary>
        /// <value>A string value indicating the name of function. Typically this is the same string
        /// that is used in a formula, for example &quot;SUM&quot; or &quot;CUSTOMADD&quot;.
        /// The name is case-insensitive.</value>
		public override string Name { get { return "median"; } }
		
		/// <summary>
		/// Gets the value indicating the minimum number of arguments that this function may take.
		/// </summary>
        /// <value>A value indicating the minimum number of arguments that this function may take.
        /// It should be a number greater than or equal to zero.</value> 
		public override int MinArgs
		{
			get
			{
				return 1;
			}
		}
		
		/// <summary>
		/// Gets a value indicating the maximum number of arguments that this function may take.
		/// </summary>
        /// <value>A value indicating the maximum number of arguments that this function may take.
        /// To specify an unlimited number of arguments, you may use <see cref="Int32.MaxValue"/>.</value> 
		public override int MaxArgs
		{
			get
			{
				return Int32.MaxValue;
			}
		}
		#endregion //Evaluate

		#region DoesParameterAllowIntermediateResultArray
		/// <summary>
		/// Evaluates whether the first argument may be an array in an array formula evaluation.
		/// </summary>
		/// <param name="parameterIndex">A zero-based integer indicating which argument</param>
		/// <param name="isCreatedFromRegionReference">A value indicating whether the region
		/// reference</param>
		/// <returns>A value indicating whether the specified argument is allowed to return an array
		/// for use in an Array Formula evaluation.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// Arrays are allowed, but not arrays that come from a region reference.
			return !isCreatedFromRegionReference;
		}
		#endregion //DoesParameterAllowIntermediateResultArray
    }
}
