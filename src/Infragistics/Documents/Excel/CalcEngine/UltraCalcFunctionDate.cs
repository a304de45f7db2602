namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// A class you may use as an example when creating your own CalcFunction
	/// </summary>
	internal class UltraCalcFunctionDate : BuiltInFunctionBase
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
			// Arguments are popped in reverse: day, month, then year.
			ExcelCalcValue dayV = numberStack.Pop();
			ExcelCalcValue monthV = numberStack.Pop();
			ExcelCalcValue yearV = numberStack.Pop();

			// Each argument is checked for an error and converted in year, month, day order, so
			// the year's error takes precedence.
			if (yearV.IsError)
				return yearV;

			double otemp;
			if (!yearV.ToDouble(out otemp))
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			if (monthV.IsError)
				return monthV;

			double omonth; 
			if (!monthV.ToDouble(out omonth))
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			if (dayV.IsError)
				return dayV;

			double oday;
			if (!dayV.ToDouble(out oday))
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

            // Fractional inputs are floored, so a day of 15.9 becomes 15.
            int year = (int)System.Math.Floor(otemp);
			int month = (int)System.Math.Floor(omonth);
            int day = (int)System.Math.Floor(oday);

			// A year below 1900 is read as an offset from 1900, so 99 becomes 1999. A negative
			// year stays below 1900 and fails later.
			if (year < 1900)
			{
				year += 1900;
			}

			int newMonth, yearsOver, daysInMonth;
			while (true)
			{
				// Months below 1 roll back into earlier years; for example, month 0 of 2020
				// becomes December 2019.
				if (month < 1)
				{
					yearsOver = (month - 12) / 12;
					year += yearsOver;
					month -= yearsOver * 12;
				}

				// Months above 12 roll over into later years; for example, month 14 of 2020
				// becomes February 2021.
				newMonth = month - 1;
				yearsOver = newMonth / 12;
				if (yearsOver > 0)
				{
					year += yearsOver;
					month = (newMonth % 12) + 1;
				}

				// The year is checked inside the loop because DateTime.DaysInMonth throws for
				// years beyond 9999.
				if (10000 <= year || year < 1)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

				daysInMonth = System.DateTime.DaysInMonth(year, month);
				// Days below 1 borrow from the preceding months. For example, March 0 becomes
				// the last day of February.
				if (day < 1)
				{
					--month;
					day += (month < 1) ? 31 : System.DateTime.DaysInMonth(year, month);
					continue;
				}
				// Days past the end of the month carry into the following months. For example,
				// January 40 becomes February 9.
				if (day <= daysInMonth)
					break;

				day -= daysInMonth;

				++month;
			}

			// A date that falls before 1900 after normalisation gets #NUM! here.
			if (year < 1900)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			Workbook workbook = ExcelCalcFunction.GetWorkbook(numberStack);
			// In the 1904 date system, dates before 1904 cannot be represented and give #NUM!.
			if (null != workbook && DateSystem.From1904 == workbook.DateSystem)
			{
				if (year < 1904)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}

            if (10000 <= year)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// month and day have been normalised into valid ranges by this point.
			System.DateTime dt = new System.DateTime(year, month, day);
			return new ExcelCalcValue(dt);
		}
		
		/// <summary>
		/// Gets the value indicating the name of function.
		/// </summary>
		/// <value>A string value indicating the name of function. Typically this is the same string
		/// that is used in a formula, for example &quot;SUM&quot; or &quot;CUSTOMADD&quot;.
		/// The name is case-insensitive.</value>
		public override string Name { get { return "date"; } }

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
