namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// A class you may use as an example when creating your own CalcFunction
    /// </summary>
    internal class UltraCalcFunctionSYD : BuiltInFunctionBase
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
            // Syd returns the sum-of-years' digits depreciation of an asset for a specified period.
            // SYD(cost,salvage,life,per)
            // Syd = ((cost - salvage) * (life - per + 1) * 2)/(life * (life + 1))

            // Remarks
            // - SYD calculates the sum-of-years' depreciation of an asset for a given period based 
            // on the cost of the asset, the salvage value of the asset at the end of the 
            // depreciable life of the asset (sometimes called the salvage value of the asset), 
            // and the life of the asset.

            double per = numberStack.Pop().ToDouble();
            // Period is popped first, then life, then salvage, then cost; a period of zero or less
            // returns #NUM!.
            if (per <= 0)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            double life = numberStack.Pop().ToDouble();
            // A life of zero or less would make the denominator life * (life + 1) zero or
            // negative, so it returns #NUM!.
            if (life <= 0 || per > life)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            double salvageValue, initialCost;
            // If the salvage value fails to convert, the cost is left unpopped because of
            // short-circuit evaluation.
            if (!numberStack.Pop().ToDouble(out salvageValue) || !numberStack.Pop().ToDouble(out initialCost))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            // Worked example: cost 30000, salvage 7500, life 10, period 1 gives 22500 * 10 * 2 /
            // (10 * 11) = 4090.91.
            return new ExcelCalcValue(((initialCost - salvageValue) * (life - per + 1) * 2.0) / (life * (life + 1)));
        }
		
        /// <summary>
        /// Gets the value indicating the name of function.
        /// </summary>
        /// <value>A string value indicating the name of function. Typically this is the same string
        /// that is used in a formula, for example &quot;SUM&quot; or &quot;CUSTOMADD&quot;.
        /// The name is case-insensitive.</value>
        public override string Name { get { return "syd"; } }
		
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
