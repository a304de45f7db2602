namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// A class you may use as an example when creating your own CalcFunction
    /// </summary>
    internal class UltraCalcFunctionDB : BuiltInFunctionBase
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
            // The optional month argument defaults to 12, meaning a full first year.
            int month = 12;
            if (argumentCount > 4)
            {
                month = numberStack.Pop().ToInt32();
            }

            // Arguments are popped in reverse: month (if present), period, life, salvage, cost.
            int period = numberStack.Pop().ToInt32();
            if (period <= 0)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));        
            }

            double life;
            if (!numberStack.Pop().ToDouble(out life) || life <= 0)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            double salvageValue, initialCost;
            if (!numberStack.Pop().ToDouble(out salvageValue) || !numberStack.Pop().ToDouble(out initialCost))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            // The fixed rate is 1 - (salvage/cost)^(1/life), rounded to three decimals. For cost
            // 1000000, salvage 100000, life 6: 1 - 0.1^(1/6) = 0.319 after rounding. A cost of
            // zero divides by zero here.
            double rate = System.Math.Round(1 - System.Math.Pow(salvageValue / initialCost, 1 / life), 3);

            // A partial first year can spill into period life + 1, so that period is allowed, but
            // nothing beyond it.
            if (period > life + 1)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            // With a full first year (month 12) there is no spill-over, so period life + 1 is also
            // rejected.
            if (period == life + 1 && month == 12)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            double depreciation = 0;
            double totalDepretiation = 0;
            double book = initialCost;

            // Depreciation is built up period by period because each period applies the rate to
            // the declining book value. Only the last period's amount is returned.
            for (int i = 1; i <= period; i++)
            {
                if (i == 1)
                {
                    // The first period is prorated by month/12. For example, month 7 takes 7/12 of
                    // a full year's depreciation.
                    depreciation = book * rate * (month / 12.0);
                }
                else if (i == life + 1 && month < 12)
                {
                    // The spill-over period takes the remaining (12 - month)/12 of a year.
                    depreciation = book * rate * (12.0 - month) / 12.0;
                }
                else
                {
                    depreciation = book * rate;
                }

                totalDepretiation += depreciation;

                book -= depreciation;
            }

            return new ExcelCalcValue(depreciation);
        }

		/// <summary>
		/// Gets the value indicating the name of function.
		/// </summary>
		/// <value>A string value indicating the name of function. Typically this is the same string
		/// that is used in a formula, for example &quot;SUM&quot; or &quot;CUSTOMADD&quot;.
		/// The name is case-insensitive.</value>
		public override string Name { get { return "db"; } }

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
