namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// A class you may use as an example when creating your own CalcFunction
	/// </summary>
	internal class UltraCalcFunctionReplace : BuiltInFunctionBase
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
			// Arguments are popped in reverse order of the formula: newtext, num_chars, start_num,
			// then text.
			ExcelCalcValue arg4 = numberStack.Pop(); // newtext
			ExcelCalcValue arg3 = numberStack.Pop(); // num_chars
			ExcelCalcValue arg2 = numberStack.Pop(); // start_num
			ExcelCalcValue arg1 = numberStack.Pop(); // text

			// Return the error if any of the arguments are errors
			if (arg4.IsError)
				return arg4;
			// Errors are checked from the last argument to the first, so when several arguments
			// are errors the one from newtext wins.
			if (arg3.IsError)
				return arg3;
			if (arg2.IsError)
				return arg2;
			if (arg1.IsError)
				return arg1;

			string newText = arg4.ToString();
			int numChars = arg3.ToInt32();
			// start_num is 1-based in the formula and is converted to a 0-based index here.
			int startPos = arg2.ToInt32() - 1;
			string text = arg1.ToString();

			// A start equal to the text length is allowed and appends newText at the end; anything
			// beyond that, or below 1, gives #VALUE!.
			if (startPos < 0 || startPos > text.Length)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			if (numChars < 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// num_chars is clamped to the remaining length so the second Substring stays in range.
			// For example, REPLACE("abc", 2, 10, "X") gives "aX".
			if (numChars > (text.Length - startPos))
				numChars = text.Length - startPos;

			string ret = text.Substring(0, startPos) + newText + text.Substring(startPos + numChars);

			return new ExcelCalcValue(ret);
		}

		/// <summary>
		/// Gets the value indicating the name of function.
		/// </summary>
		/// <value>A string value indicating the name of function. Typically this is the same string
		/// that is used in a formula, for example &quot;SUM&quot; or &quot;CUSTOMADD&quot;.
		/// The name is case-insensitive.</value>
		public override string Name { get { return "replace"; } }

		/// <summary>
		/// Gets the value indicating the minimum number of arguments that this function may take.
		/// </summary>
		/// <value>A value indicating the minimum number of arguments that this function may take.
		/// It should be a number greater than or equal to zero.</value> 
		public override int MinArgs
		{
			get
			{
				return 4;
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
				return 4;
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
