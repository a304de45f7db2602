namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// A class you may use as an example when creating your own CalcFunction
    /// </summary>
    internal class UltraCalcFunctionFind : BuiltInFunctionBase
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
            // start_num is optional and defaults to the first character, index 0.
            int startIndex = 0;

            // start_num
            if (argumentCount > 2)
            {
                // Return the error if any of the arguments are errors
                if (numberStack.Peek().IsError)
                    return new ExcelCalcValue(numberStack.Pop().ToErrorValue());

                // start_num is converted from 1-based to 0-based; a value below 1 gives #VALUE!.
                startIndex = numberStack.Pop().ToInt32() - 1;
                if (startIndex < 0)
                {
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
                }
            }

            // within_text
            if (numberStack.Peek().IsError)
                return new ExcelCalcValue(numberStack.Pop().ToErrorValue());

            string inString = numberStack.Pop().ToString();

            // A start past the last character is rejected before searching. This also means an
            // empty within_text always gives #VALUE!, even when find_text is empty.
            if (startIndex > inString.Length - 1)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            }

            // find_text
            if (numberStack.Peek().IsError)
                return new ExcelCalcValue(numberStack.Pop().ToErrorValue());

            int pos = -1;

            string findString = numberStack.Pop().ToString();

            // An empty find_text skips the search. pos is set to startIndex here and gets +1 below,
            // so FIND returns start_num.
            if (findString.Length == 0)
            {
                // QUIRK: Microsoft Excel considers an empty findString to be LOCATED at start_num
                pos = startIndex;
            }
            else
            {
                // IndexOf with a string argument uses the current culture's case-sensitive
                // comparison, not ordinal matching.
                pos = inString.IndexOf(findString, startIndex);
            }

            if (pos != -1)
            {
                // The 0-based index is converted back to the 1-based position a formula expects.
                return new ExcelCalcValue(pos + 1);
            }

            return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
        }
		
        /// <summary>
        /// Gets the value indicating the name of function.
        /// </summary>
        /// <value>A string value indicating the name of function. Typically this is the same string
        /// that is used in a formula, for example &quot;SUM&quot; or &quot;CUSTOMADD&quot;.
        /// The name is case-insensitive.</value>
        public override string Name
        {
            get
            {
                return "find";
            }
        }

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
