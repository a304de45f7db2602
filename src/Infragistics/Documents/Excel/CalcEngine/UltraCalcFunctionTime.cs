using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// A class you may use as an example when creating your own CalcFunction
    /// </summary>
    internal class UltraCalcFunctionTime : BuiltInFunctionBase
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
            // Arguments are popped in reverse: second, minute, then hour. Errors are checked in
            // formula order, so the hour's error takes precedence.
            ExcelCalcValue arg3 = numberStack.Pop(); // second
            ExcelCalcValue arg2 = numberStack.Pop(); // minute
            ExcelCalcValue arg1 = numberStack.Pop(); // hour
            
            // Return the error if any of the arguments are errors
            if (arg1.IsError)
                return arg1;
            if (arg2.IsError)
                return arg2;
            if (arg3.IsError)
                return arg3;

            int second = arg3.ToInt32();
            int minute = arg2.ToInt32();
            int hour = arg1.ToInt32();

            int maxVal = Int16.MaxValue;
            // Each component must be between 0 and 32767 inclusive; anything else gives #NUM!.
            if (second < 0 || minute < 0 || hour < 0 || second > maxVal || minute > maxVal || hour > maxVal)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            // According to the excel doc, the values for h, m, and s are
            // allowed to be arbitrarily large.
            minute = minute + (second / 60);
            // Overflow carries upward: 90 seconds becomes 1 minute 30 seconds, and 150 minutes
            // becomes 2 hours 30 minutes.
            second = second % 60;

            hour = hour + (minute / 60);
            minute = minute % 60;

            // Whole days are dropped, so TIME(25,0,0) equals TIME(1,0,0), which is 1/24.
            hour = hour % 24;

            // Generate a timespan
            TimeSpan span = new TimeSpan(hour, minute, second);
            double result = ExcelCalcValue.TimeOfDayToExcelDate(span, false);

            return new ExcelCalcValue(result);
        }
		
        /// <summary>
        /// Gets the value indicating the name of function.
        /// </summary>
        /// <value>A string value indicating the name of function. Typically this is the same string
        /// that is used in a formula, for example &quot;SUM&quot; or &quot;CUSTOMADD&quot;.
        /// The name is case-insensitive.</value>
		public override string Name { get { return "time"; } }
		
		/// <summary>
		/// Gets the value indicating the minimum number of arguments that this function may take.
		/// </summary>
        /// <value>A value indicating the minimum number of arguments that this function may take.
        /// It should be a number greater than or equal to zero.</value> 
		public override int MinArgs
		{
			get
			{
				return 3;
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
			return true;
		}
		#endregion //DoesParameterAllowIntermediateResultArray

    }
}
