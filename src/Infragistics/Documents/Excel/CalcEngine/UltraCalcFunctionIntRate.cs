namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// A class you may use as an example when creating your own CalcFunction
    /// </summary>
    internal class UltraCalcFunctionIntRate : BuiltInFunctionBase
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
            // basis is optional and defaults to 0. With five arguments it is popped first.
            double basis = 0;
            if (argumentCount > 4
                && !numberStack.Pop().ToDouble(out basis))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            // Only basis values 0 to 4 are accepted.
            if (basis < 0 || basis > 4)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            double redemption, investment;
            if (!numberStack.Pop().ToDouble(out redemption)
                || !numberStack.Pop().ToDouble(out investment))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            if (investment <= 0 || redemption <= 0)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            // The value popped here is bound to "settlement", and the next one to "maturity". The
            // comparisons and day counts below use these local names as bound, so the ordering
            // check and the sign of the day difference follow this binding.
            ExcelCalcValue vSettlement = numberStack.Pop();
            System.DateTime settlement = vSettlement.ToDateTime();

            ExcelCalcValue vMaturity = numberStack.Pop();
            System.DateTime maturity = vMaturity.ToDateTime();

            // The local "maturity" must be strictly earlier than the local "settlement"; an equal
            // date also gives #NUM!, which keeps the day count away from zero.
            if (maturity >= settlement)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            double days;
            double daysPerYear;

            // Bases 0 and 4 count days with the 30/360 rule; basis 4 selects the alternate
            // end-of-month method.
            if (basis == 0 || basis == 4)
            {
                ExcelCalcValue val4 = UltraCalcFunctionDays360.EvaluateHelper(maturity, settlement, basis == 4);
                if (!val4.ToDouble(out days))
                {
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
                }

                daysPerYear = 360;
            }
            else
            {
                // Bases 1, 2 and 3 count actual days and use the year lengths 365.2422, 360 and
                // 365 respectively.
                if (basis == 1)
                {
                    daysPerYear = 365.2422;
                }
                else if (basis == 2)
                {
                    daysPerYear = 360;
                }
                else
                {
                    daysPerYear = 365;
                }

                System.TimeSpan diff = settlement - maturity;
                // TimeSpan.Days drops any time-of-day fraction, leaving whole days only.
                days = diff.Days;
            }

            // The result is simple interest annualised. For example, investment 1000000,
            // redemption 1014420, 144 days on basis 2 gives 0.01442 * 360 / 144 = 0.03605.
            return new ExcelCalcValue(
                ((redemption - investment) / investment)
                * (daysPerYear / days)
                );
        }

		/// <summary>
		/// Gets the value indicating the name of function.
		/// </summary>
		/// <value>A string value indicating the name of function. Typically this is the same string
		/// that is used in a formula, for example &quot;SUM&quot; or &quot;CUSTOMADD&quot;.
		/// The name is case-insensitive.</value>
		public override string Name { get { return "intrate"; } }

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
				return 5;
			}
		}
		#endregion //Evaluate
    }
}
