namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// A class you may use as an example when creating your own CalcFunction
    /// </summary>
    internal class UltraCalcFunctionDDB : BuiltInFunctionBase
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
            // The optional factor defaults to 2.0, which is double-declining balance.
            ExcelCalcValue factor = (argumentCount > 4) ? numberStack.Pop() : new ExcelCalcValue(2.0);
            ExcelCalcValue period = numberStack.Pop();
            ExcelCalcValue life = numberStack.Pop();
            ExcelCalcValue salvage = numberStack.Pop();
            ExcelCalcValue cost = numberStack.Pop();

            // nulls are processed as on Excel
            if (factor.IsNull || period.IsNull || life.IsNull || salvage.IsNull || cost.IsNull)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }
            
            double dFactor, dPeriod, dLife, dSalvage, dCost;
            if (!factor.ToDouble(out dFactor) 
                || !period.ToDouble(out dPeriod) 
                || !life.ToDouble(out dLife) 
                || !salvage.ToDouble(out dSalvage) 
                || !cost.ToDouble(out dCost))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));        
            }

            // beforeAdj is the book value at the start of the period: cost * (1 -
            // factor/life)^(period - 1). For cost 2400, life 10, period 2: 2400 * 0.8 = 1920.
            double beforeAdj = dCost * System.Math.Pow(1 - dFactor / dLife, dPeriod - 1);
            // fullAdj equals beforeAdj * factor/life, the unadjusted depreciation for the period.
            // In the example above it is 1920 * 0.2 = 384.
            double fullAdj = beforeAdj - (beforeAdj * (1 - dFactor / dLife));

            double value;
            // The full amount is used only if it keeps the book value at or above salvage;
            // otherwise depreciation is capped at the amount left above salvage, and never goes
            // negative.
            if (dSalvage <= (beforeAdj - fullAdj))
            {
                value = fullAdj;
            }
            else
            {
                if (beforeAdj - dSalvage > 0)
                {
                    value = beforeAdj - dSalvage;
                }
                else
                {
                    value = 0;
                }
            }

            return new ExcelCalcValue(value);
        }

		/// <summary>
		/// Gets the value indicating the name of function.
		/// </summary>
		/// <value>A string value indicating the name of function. Typically this is the same string
		/// that is used in a formula, for example &quot;SUM&quot; or &quot;CUSTOMADD&quot;.
		/// The name is case-insensitive.</value>
		public override string Name { get { return "ddb"; } }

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
