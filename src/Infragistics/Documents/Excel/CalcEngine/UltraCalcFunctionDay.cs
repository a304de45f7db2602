namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// A class you may use as an example when creating your own CalcFunction
    /// </summary>
    internal class UltraCalcFunctionDay : BuiltInFunctionBase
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
            ExcelCalcValue arg = numberStack.Pop();
            
            // Return the error if any of the arguments are errors
            if (arg.IsError)
                return new ExcelCalcValue(arg.ToErrorValue());

            double num;
            // A null argument or serial zero returns day 0, matching the spreadsheet's day-zero
            // serial, before any date conversion.
            if (arg.IsNull || arg.ToDouble(out num) && 0 == num)
            {
                return new ExcelCalcValue(0);
            }

            // An empty string is not converted to a date; it gives #VALUE!.
            if (arg.IsString && string.IsNullOrEmpty(arg.ToString()))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            }

            System.DateTime dt = arg.ToDateTime();
            return new ExcelCalcValue(dt.Day);
        }
		
        /// <summary>
        /// Gets the value indicating the name of function.
        /// </summary>
        /// <value>A string value indicating the name of function. Typically this is the same string
        /// that is used in a formula, for example &quot;SUM&quot; or &quot;CUSTOMADD&quot;.
        /// The name is case-insensitive.</value>
		public override string Name { get { return "day"; } }
		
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
				return 1;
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
