namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// A class you may use as an example when creating your own CalcFunction
    /// </summary>
    internal class UltraCalcFunctionValue : BuiltInFunctionBase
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
            // The single argument is popped first; an error argument is passed through as its own
            // error value rather than being parsed.
            ExcelCalcValue val = numberStack.Pop();
            if (val.IsError)
            {
                return new ExcelCalcValue(val.ToErrorValue());
            }

            bool success = false;
            double number = 0.0;
            string str = val.Value as string;
            if (str != null)
            {
                // Trimming first lets currency markers at either end be detected even when padded
                // with spaces.
                str = str.Trim();
                // A trailing "kr" suffix is removed before parsing, so "100kr" parses as 100.
                if (str.EndsWith("kr"))
                {
                    str = str.Substring(0, str.Length - 2);
                }
                else if (str.StartsWith("R$") || str.StartsWith("S/"))
                {
                    str = str.Substring(2, str.Length - 2);
                }
                else
                {
                    // Only when no multi-character marker matched are single currency characters
                    // trimmed from both ends, e.g. "$1,234" becomes "1,234".
                    str = str.Trim(CurrencySymbols);
                }

                // Parsing uses the stack's culture, so group and decimal separators follow that
                // culture rather than the machine's.
                success = MathUtilities.DoubleTryParse(str, numberStack.Culture, out number);
            }

            if (!success)
            {
                // Non-string values, or strings that did not parse, fall back to the value's own
                // numeric conversion, so numbers, dates and booleans still convert.
                success = val.ToDouble(out number);
            }

            if (!success)
            {
                // A value that neither parse path accepts yields #VALUE!.
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            }

            return new ExcelCalcValue(number);
        }
		
        /// <summary>
        /// Gets the value indicating the name of function.
        /// </summary>
        /// <value>A string value indicating the name of function. Typically this is the same string
        /// that is used in a formula, for example &quot;SUM&quot; or &quot;CUSTOMADD&quot;.
        /// The name is case-insensitive.</value>
		public override string Name { get { return "value"; } }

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

        /// <summary>
        /// Single-character currency symbols trimmed from both ends of the text; multi-character
        /// markers are handled separately above.
        /// </summary>
        private static readonly char[] CurrencySymbols = { '$', '\u0080', '£', '¤', '¥', '৲', '৳', '฿', '៛', '₠', '₡', '₢', '₣', '₤', '₦', '₧', '₨', '₩', '₪', '₫', '€', '₭', '₮', '₯', '﷼', '﹩', '＄', '￡', '￥', '￦' };
    }
}
