using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// A class you may use as an example when creating your own CalcFunction
    /// </summary>
    internal class UltraCalcFunctionDays360 : BuiltInFunctionBase
    {
        // start_date
        // end_date
        // method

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
            // The method defaults to false, the US (NASD) rule. With three arguments it is on top
            // of the stack and popped first.
            bool method = false;

            if (argumentCount > 2)
            {
                // Return the error if the method argument is an error
                if (numberStack.Peek().IsError)
                    return new ExcelCalcValue(numberStack.Pop().ToErrorValue());

                method = numberStack.Pop().ToBoolean();
            }

            // end_date is popped before start_date because the stack is reversed.
            DateTime endDate = numberStack.Pop().ToDateTime();

            DateTime startDate = numberStack.Pop().ToDateTime();

            return EvaluateHelper(startDate, endDate, method);
        }

        /// <summary>
        /// This is shared with INTRATE, which passes basis 4 as method = true. Both dates are put
        /// into 30-day months and compared as year*360 + month*30 + day.
        /// </summary>
        internal static ExcelCalcValue EvaluateHelper(DateTime startDate, DateTime endDate, bool method)
        {
            // if start is end of month it becomes 30th
            // if end is end of month becomes 30th unless start is before 30th 
            // and method is USA/NASD (basis=0) which makes it 1st of next month
            if (startDate.Day == 31)
            {
                startDate = new DateTime(startDate.Year, startDate.Month, 30);
            }

            if (endDate.Day == 31)
            {
                if (!method) // USA/NASD method
                {
                    // Under the US rule, an end date on the 31st becomes the 1st of the next month
                    // when the start day is before the 30th. December rolls into January of the
                    // next year.
                    if (startDate.Day < 30)
                    {
                        int year = endDate.Month >= 12 ? endDate.Year + 1 : endDate.Year;
                        int month = (endDate.Month >= 12) ? 1 : endDate.Month + 1;
                        endDate = new DateTime(year, month, 1);
                    }
                    else
                    {
                        endDate = new DateTime(endDate.Year, endDate.Month, 30);
                    }
                }
                else
                {
                    endDate = new DateTime(endDate.Year, endDate.Month, 30);
                }
            }

            // Worked example: Jan 30 to Feb 28 of the same year gives (2*30 + 28) - (1*30 + 30) =
            // 28.
            return new ExcelCalcValue(
                (endDate.Year * 360 + endDate.Month * 30 + endDate.Day)
                - (startDate.Year * 360 + startDate.Month * 30 + startDate.Day)
                );
        }
		
        /// <summary>
        /// Gets the value indicating the name of function.
        /// </summary>
        /// <value>A string value indicating the name of function. Typically this is the same string
        /// that is used in a formula, for example &quot;SUM&quot; or &quot;CUSTOMADD&quot;.
        /// The name is case-insensitive.</value>
		public override string Name { get { return "days360"; } }
		
		/// <summary>
		/// Gets the value indicating the minimum number of arguments that this function may take.
		/// </summary>
        /// <value>A value indicating the minimum number of arguments that this function may take.
        /// It should be a number greater than or equal to zero.</value> 
		public override int MinArgs
		{
			get
			{
				return 2;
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
				return 3;
			}
		}
		#endregion //Evaluate
    }
}
