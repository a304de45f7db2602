using System;
using System.Collections.Generic;
using System.Text;

using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
	#region NUMERIC FUNCTIONS

	#region Floor

	/// <summary>
	/// ExcelCalcFunction-derived object that calculates the floor function. 
	/// Implementation of 'FLOOR(number, [significance])' excel spreadsheet function.
	/// </summary>
	internal class UltraCalcFunctionFloor : BuiltInFunctionBase
	{
		#region Overridden methods

		/// <summary>
		/// Evaluates the 'FLOOR(number, [significance])' function.
		/// </summary>
		/// <param name="numberStack">Stack containing the function's parameters. Will contain
		/// at least as many values as the MinArgs.</param>
		/// <param name="argumentCount">Number of arguments</param>
		/// <returns>An ExcelCalcValue that can be either a double, an error, or a reference.</returns>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// The significance defaults to 1 when only one argument is given, so FLOOR(x) rounds
			// down to a whole number.
			double significance = 1;

			// Get 'significance' argument.
			if (argumentCount > 1)
			{
				// Arguments come off the stack last-first, so the optional significance is popped
				// before the number.
				ExcelCalcValue significanceValue = numberStack.Pop();
				if (significanceValue.IsError)
					return new ExcelCalcValue(significanceValue.ToErrorValue());

				if (!significanceValue.ToDouble(out significance))
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}

			// Get 'number' argument.
			ExcelCalcValue numberValue = numberStack.Pop();
			if (numberValue.IsError)
				return new ExcelCalcValue(numberValue.ToErrorValue());
			
			double number;
			if (!numberValue.ToDouble(out number))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// This pair is checked before the zero-significance test so that FLOOR(0, 0) gives 0
			// instead of the #DIV/0! that any other number with a zero significance produces.
			if (number == 0 && significance == 0)
				// Even though this is not documented in the Excel help pages, number 0,
				// significance 0 == 0.
				return new ExcelCalcValue(0);

			if (significance == 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));

			int numberSignum = number < 0 ? -1 : 1;
			int significanceSignum = significance < 0 ? -1 : 1;

			// A positive number with a negative significance is rejected with #NUM. A negative
			// number with either sign of significance is allowed. A zero number never reaches this
			// rejection, because a zero significance was already handled above and any multiple of
			// zero is zero.
			if (number != 0 && significance != 0 && numberSignum > 0 && significanceSignum < 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// The quotient goes through RoundToExcelDisplayValue before Math.Floor, so the floor
			// is taken of the rounded quotient rather than the raw division result. Signs carry
			// through the division: FLOOR(-7, 2) is Floor(-3.5) = -4, times 2 gives -8, and
			// FLOOR(-7, -2) is Floor(3.5) = 3, times -2 gives -6.
			double result = Math.Floor(MathUtilities.RoundToExcelDisplayValue(number / significance)) * significance;
			return new ExcelCalcValue(result);
		}

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		public override string Name
		{
			get { return "floor"; }
		}

		/// <summary>
		/// Gets the minimum number of arguments required by the function.
		/// </summary>
		public override int MinArgs
		{
			get { return 1; }
		}

		/// <summary>
		/// Gets the maximum number of arguments required by the function.
		/// </summary>
		public override int MaxArgs
		{
			get { return 2; }
		}

		/// <summary>
		/// Gets whether this function's parameters can contain intermediate result arrays.
		/// </summary>
		/// <param name="parameterIndex">The index of the parameter to check.</param>
		/// <param name="isCreatedFromRegionReference">If the parameter only contains cell references, whether those cell references were from a range in the source formula. This is only valid if we are also most likely to return false.</param>
		/// <returns>True if intermediate result arrays are allowed, otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// Indexed parameters can contain arrays.
			return true;
		}

		#endregion
	}

	#endregion

	#region Ceiling

	/// <summary>
	/// ExcelCalcFunction-derived object that calculates the ceiling function. 
	/// Implementation of 'CEILING(number, [significance])' excel spreadsheet function.
	/// </summary>
	internal class UltraCalcFunctionCeiling : BuiltInFunctionBase
	{
		#region Overridden methods

		/// <summary>
		/// Evaluates the 'CEILING(number, [significance])' function.
		/// </summary>
		/// <param name="numberStack">Stack containing the function's parameters. Will contain
		/// at least as many values as the MinArgs.</param>
		/// <param name="argumentCount">Number of arguments</param>
		/// <returns>An ExcelCalcValue that can be either a double, an error, or a reference.</returns>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// The significance defaults to 1 when only one argument is given, so CEILING(x) rounds
			// up to a whole number.
			double significance = 1;

			// Get 'significance' argument.
			if (argumentCount > 1)
			{
				// Arguments come off the stack last-first, so the optional significance is popped
				// before the number.
				ExcelCalcValue significanceValue = numberStack.Pop();
				if (significanceValue.IsError)
					return new ExcelCalcValue(significanceValue.ToErrorValue());

				if (!significanceValue.ToDouble(out significance))
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}

			// Get 'number' argument.
			ExcelCalcValue numberValue = numberStack.Pop();
			if (numberValue.IsError)
				return new ExcelCalcValue(numberValue.ToErrorValue());
			
			double number;
			if (!numberValue.ToDouble(out number))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// Unlike FLOOR, a zero significance gives 0 for every number, never #DIV/0!. Because
			// this returns first, the later test's significance != 0 clause is always true when it
			// runs.
			if (significance == 0)
				// A significance of 0 results in 0.
				return new ExcelCalcValue(0);

			int numberSignum = number < 0 ? -1 : 1;
			int significanceSignum = significance < 0 ? -1 : 1;

			if (number != 0 && significance != 0 && numberSignum > 0 && significanceSignum < 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// As in FLOOR, the quotient is passed through RoundToExcelDisplayValue before rounding
			// up. CEILING(7, 2) is Ceiling(3.5) = 4, times 2 gives 8, and CEILING(-7, 2) is
			// Ceiling(-3.5) = -3, times 2 gives -6.
			double result = Math.Ceiling(MathUtilities.RoundToExcelDisplayValue(number / significance)) * significance;
			return new ExcelCalcValue(result);
		}

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		public override string Name
		{
			get { return "ceiling"; }
		}

		/// <summary>
		/// Gets the minimum number of arguments required by the function.
		/// </summary>
		public override int MinArgs
		{
			get { return 1; }
		}

		/// <summary>
		/// Gets the maximum number of arguments required by the function.
		/// </summary>
		public override int MaxArgs
		{
			get { return 2; }
		}

		/// <summary>
		/// Gets whether this function's parameters can contain intermediate result arrays.
		/// </summary>
		/// <param name="parameterIndex">The index of the parameter to check.</param>
		/// <param name="isCreatedFromRegionReference">If the parameter only contains cell references, whether those cell references were from a range in the source formula. This is only valid if we are also most likely to return false.</param>
		/// <returns>True if intermediate result arrays are allowed, otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// Indexed parameters can contain arrays.
			return true;
		}

		#endregion
	}

	#endregion

	#region Rand

	/// <summary>
	/// ExcelCalcFunction-derived object that calculates the rand function. 
	/// Implementation of 'RAND()' excel spreadsheet function.
	/// </summary>
	internal class UltraCalcFunctionRand : BuiltInFunctionBase
	{
		#region Member Variables

		/// <summary>
		/// A single Random is created per function instance and reused, so successive evaluations
		/// yield the next values in one sequence rather than restarting it each time.
		/// </summary>
		private Random random = new Random();

		#endregion

		#region Overridden methods

		/// <summary>
		/// Evaluates the 'RAND()' function.
		/// </summary>
		/// <param name="numberStack">Stack containing the function's parameters. Will contain
		/// at least as many values as the MinArgs.</param>
		/// <param name="argumentCount">Number of arguments</param>
		/// <returns>An ExcelCalcValue that can be either a double, an error, or a reference.</returns>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// Because of the random nature of this formulas results we need to mark the cell recalculation state as dirty 
			// so that the cells wont be cached but instead recalculated. This needs to be taken care of in outside world 
			// since the formula interpreter does not have the knlowedge of the referencing cells.
			return new ExcelCalcValue(this.random.NextDouble());
		}

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		public override string Name
		{
			get { return "rand"; }
		}

		/// <summary>
		/// Gets the minimum number of arguments required by the function.
		/// </summary>
		public override int MinArgs
		{
			get { return 0; }
		}

		/// <summary>
		/// Gets the maximum number of arguments required by the function.
		/// </summary>
		public override int MaxArgs
		{
			get { return 0; }
		}

		#endregion
	}

	#endregion

	#region Ln

	/// <summary>
	/// ExcelCalcFunction-derived object that calculates the ln function. 
	/// Implementation of 'LN(number)' excel spreadsheet function.
	/// </summary>
	internal class UltraCalcFunctionLn : BuiltInFunctionBase
	{
		#region Overridden methods

		/// <summary>
		/// Evaluates the 'LN(number)' function.
		/// </summary>
		/// <param name="numberStack">Stack containing the function's parameters. Will contain
		/// at least as many values as the MinArgs.</param>
		/// <param name="argumentCount">Number of arguments</param>
		/// <returns>An ExcelCalcValue that can be either a double, an error, or a reference.</returns>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue calcValue = numberStack.Pop();
			if (calcValue.IsError)
				return new ExcelCalcValue(calcValue.ToErrorValue());

			double number;
			if (!calcValue.ToDouble(out number))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// Math.Log(0) returns negative infinity and a negative number gives NaN; both cases are
			// turned into #NUM here.
			double result = Math.Log(number);
			if (double.IsInfinity(result) || double.IsNaN(result))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			return new ExcelCalcValue(result);
		}

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		public override string Name
		{
			get { return "ln"; }
		}

		/// <summary>
		/// Gets the minimum number of arguments required by the function.
		/// </summary>
		public override int MinArgs
		{
			get { return 1; }
		}

		/// <summary>
		/// Gets the maximum number of arguments required by the function.
		/// </summary>
		public override int MaxArgs
		{
			get { return 1; }
		}

		/// <summary>
		/// Gets whether this function's parameters can contain intermediate result arrays.
		/// </summary>
		/// <param name="parameterIndex">The index of the parameter to check.</param>
		/// <param name="isCreatedFromRegionReference">If the parameter only contains cell references, whether those cell references were from a range in the source formula. This is only valid if we are also most likely to return false.</param>
		/// <returns>True if intermediate result arrays are allowed, otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// Indexed parameters can contain arrays.
			return true;
		}

		#endregion
	}

	#endregion

	#region Log10

	/// <summary>
	/// ExcelCalcFunction-derived object that calculates the log10 function. Implementation of 
	/// 'LOG10(number)' excel spreadsheet function.
	/// </summary>
	internal class UltraCalcFunctionLog10 : BuiltInFunctionBase
	{
		#region Overridden methods

		/// <summary>
		/// Evaluates the 'LOG10(number)' function.
		/// </summary>
		/// <param name="numberStack">Stack containing the function's parameters. Will contain
		/// at least as many values as the MinArgs.</param>
		/// <param name="argumentCount">Number of arguments</param>
		/// <returns>An ExcelCalcValue that can be either a double, an error, or a reference.</returns>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue calcValue = numberStack.Pop();
			if (calcValue.IsError)
				return new ExcelCalcValue(calcValue.ToErrorValue());

			double number;
			if (!calcValue.ToDouble(out number))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// Zero and negative numbers are sent to #NUM here, before Math.Log10 would return
			// negative infinity or NaN.
			if (number <= 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			return new ExcelCalcValue(Math.Log10(number));
		}

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		public override string Name
		{
			get { return "log10"; }
		}

		/// <summary>
		/// Gets the minimum number of arguments required by the function.
		/// </summary>
		public override int MinArgs
		{
			get { return 1; }
		}

		/// <summary>
		/// Gets the maximum number of arguments required by the function.
		/// </summary>
		public override int MaxArgs
		{
			get { return 1; }
		}

		/// <summary>
		/// Gets whether this function's parameters can contain intermediate result arrays.
		/// </summary>
		/// <param name="parameterIndex">The index of the parameter to check.</param>
		/// <param name="isCreatedFromRegionReference">If the parameter only contains cell references, whether those cell references were from a range in the source formula. This is only valid if we are also most likely to return false.</param>
		/// <returns>True if intermediate result arrays are allowed, otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// Indexed parameters can contain arrays.
			return true;
		}

		#endregion
	}

	#endregion

	#region Log

	/// <summary>
	/// ExcelCalcFunction-derived object that calculates the log function. Implementation of 
	/// 'LOG(number, [base])' excel spreadsheet function.
	/// </summary>
	internal class UltraCalcFunctionLog : BuiltInFunctionBase
	{
		#region Overridden methods

		/// <summary>
		/// Evaluates the 'LOG(number, [base])' function.
		/// </summary>
		/// <param name="numberStack">Stack containing the function's parameters. Will contain
		/// at least as many values as the MinArgs.</param>
		/// <param name="argumentCount">Number of arguments</param>
		/// <returns>An ExcelCalcValue that can be either a double, an error, or a reference.</returns>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue calcValueBase = null;
			// The base is popped only when it was supplied, so the stack stays balanced. Both
			// values are popped before either is checked for an error.
			if (argumentCount == 2)
				calcValueBase = numberStack.Pop();

			ExcelCalcValue calcValueNumber = numberStack.Pop();
			// An error in the number is reported ahead of an error in the base.
			if (calcValueNumber.IsError)
				return new ExcelCalcValue(calcValueNumber.ToErrorValue());

			if (calcValueBase != null && calcValueBase.IsError)
				return new ExcelCalcValue(calcValueBase.ToErrorValue());

			double b;
			// With one argument the base defaults to 10, so LOG(100) is 2.
			if (calcValueBase == null)
				b = 10;
			else if (!calcValueBase.ToDouble(out b))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			double x;
			if (!calcValueNumber.ToDouble(out x))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// A non-positive number or base is rejected before Math.Log(x, b) would return
			// negative infinity or NaN.
			if (x <= 0 || b <= 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// A base of 1 has a logarithm of 0 to divide by.
			if (b == 1)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));

			return new ExcelCalcValue(Math.Log(x, b));
		}

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		public override string Name
		{
			get { return "log"; }
		}

		/// <summary>
		/// Gets the minimum number of arguments required by the function.
		/// </summary>
		public override int MinArgs
		{
			get { return 1; }
		}

		/// <summary>
		/// Gets the maximum number of arguments required by the function.
		/// </summary>
		public override int MaxArgs
		{
			get { return 2; }
		}

		/// <summary>
		/// Gets whether this function's parameters can contain intermediate result arrays.
		/// </summary>
		/// <param name="parameterIndex">The index of the parameter to check.</param>
		/// <param name="isCreatedFromRegionReference">If the parameter only contains cell references, whether those cell references were from a range in the source formula. This is only valid if we are also most likely to return false.</param>
		/// <returns>True if intermediate result arrays are allowed, otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// Indexed parameters can contain arrays.
			return true;
		}

		#endregion
	}

	#endregion

	#region NPV

	/// <summary>
	/// ExcelCalcFunction-derived object that calculates the NPV function. 
	/// Implementation of 'NPV(rate,nPerSeriesValue[1..number of series values])' excel spreadsheet function.
	/// </summary>
	internal class UltraCalcFunctionNPV : BuiltInFunctionBase
    {
        /// <summary>
        /// Returns whether a parameter allows the values to be enumerable (IExcelCalcReferenceCollection).
        /// </summary>
        /// <param name="parameterIndex">The index in the ParameterTokens of the parameter to check.</param>
        /// <returns>True if the parameter accepts enumerable values, otherwise false.</returns>
        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            // MinArgs is 2, so this is true for parameter index 1 and above. The rate at index 0
            // must be a single value, while every later cash-flow argument may be a range.
            return (this.MinArgs - 1) <= parameterIndex;
        }

        #region Overridden methods

        /// <summary>
        /// Evaluates the 'NPV(rate,nPerSeriesValue[1..number of series values])' function.
        /// </summary>
        /// <param name="numberStack">Stack containing the function's parameters. Will contain
        /// at least as many values as the MinArgs.</param>
        /// <param name="argumentCount">Number of arguments</param>
        /// <returns>An ExcelCalcValue that can be either a double, an error, or a reference.</returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			double npvAmount = 0;
            // Periods are counted from 1, so the first cash flow is already discounted by one full
            // period.
            int index = 1;

            int valuesCount = argumentCount - 1;
			ExcelCalcValue[] excelCalcValues = new ExcelCalcValue[valuesCount];
			// The stack yields the cash flows last-first, so slot 0 of this array holds the final
			// argument. The loop below walks the array from the top down to restore formula order.
			for (int i = 0; i < argumentCount - 1; i++)
			{
				excelCalcValues[i] = numberStack.Pop();
			}
			double rate;
			// The rate is popped only after all the cash flows, because it is the first argument
			// and so sits deepest on the stack.
			if (!numberStack.Pop().ToDouble(out rate))
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}
			// From here on, rate holds the growth factor 1 + r, which is raised to the period
			// number for each discount.
			rate = rate + 1;

			// The loop runs in formula order so that the period exponent in index rises with each
			// value. NPV(0.1, 110, 121) = 110 / 1.1^1 + 121 / 1.1^2 = 100 + 100 = 200.
			for (int i = valuesCount; i > 0; i--)
			{
				ExcelCalcValue excelCalcValue = excelCalcValues[i - 1];
				if (excelCalcValue.IsReference && excelCalcValue.ToReference().IsEnumerable)
				{
					IExcelCalcReferenceCollection childReferences = excelCalcValue.ToReference().References;

					foreach (IExcelCalcReference excelReference in childReferences)
					{
						ExcelCalcValue childCalcValue = excelReference.Value;
						if (childCalcValue.IsError)
						{
							return new ExcelCalcValue(childCalcValue.ToErrorValue());
						}

						double value;
						if (childCalcValue.ToDouble(out value))
						{
							// A value that does not convert to a double is skipped without
							// advancing index, so the following number is discounted by the same
							// period. An error inside a range stops the whole calculation and
							// returns that error.
							npvAmount += value / Math.Pow(rate, index++);
						}
					}
				}
				else
				{
					if (excelCalcValue.IsError)
					{
						return new ExcelCalcValue(excelCalcValue.ToErrorValue());
					}

					double value;
					if (excelCalcValue.ToDouble(out value))
					{
						// The same rule holds for a single argument: index advances only when a
						// value converts to a double.
						npvAmount += value / Math.Pow(rate, index++);
					}
				}
			}

			return new ExcelCalcValue(npvAmount);
		}
		#endregion // Overridden methods


		#region Overridden properties

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		public override string Name
		{
			get { return "npv"; }
		}

		/// <summary>
		/// Gets the minimum number of arguments required by the function.
		/// </summary>
		public override int MinArgs
		{
			get { return 2; }
		}

		/// <summary>
		/// Gets the maximum number of arguments required by the function.
		/// </summary>
		public override int MaxArgs
		{
			get 
			{ 
				return int.MaxValue; 
			}
		}
		#endregion // Overridden properties
	}

	#endregion

	#region FV

	/// <summary>
	/// ExcelCalcFunction-derived object that calculates the Future Value function. 
	/// Implementation of 'FV(rate, number of periods, payment amount per period[, start of period if 1 else end of period])' excel spreadsheet function.
	/// </summary>
	internal class UltraCalcFunctionFV : BuiltInFunctionBase
	{
		#region Overridden methods

		/// <summary>
		/// Evaluates the 'FV(rate, number of periods, payment amount per period[, start of period if 1 else end of period])' function.
		/// </summary>
		/// <param name="numberStack">Stack containing the function's parameters. Will contain
		/// at least as many values as the MinArgs.</param>
		/// <param name="argumentCount">Number of arguments</param>
		/// <returns>An ExcelCalcValue that can be either a double, an error, or a reference.</returns>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			int startOfPeriodOption = 0;

			if (argumentCount == 5)
			{
				ExcelCalcValue calcValue = numberStack.Pop();
				// The error value itself is returned here rather than wrapped in a new
				// ExcelCalcValue, unlike the starting-value check below.
				if (calcValue.IsError)
					return calcValue;
				// Only an error value is checked here. Any other value is converted with ToInt32
				// and treated as true when nonzero.
				startOfPeriodOption = calcValue.ToInt32();
			}

			double startingValue = 0;
			if (argumentCount >= 4)
			{
				ExcelCalcValue calcValue = numberStack.Pop();
				if (calcValue.IsError)
					return new ExcelCalcValue(calcValue.ToErrorValue());

				if (!calcValue.ToDouble(out startingValue))
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}

			// These three are popped in reverse of their formula order: payment first, then period
			// count, then rate. The error checks below then report them in formula order.
			ExcelCalcValue startPeriodCalcValue = numberStack.Pop();
			ExcelCalcValue endPeriodCalcValue = numberStack.Pop();
			ExcelCalcValue interestRatePerPeriodCalcValue = numberStack.Pop();

			if (interestRatePerPeriodCalcValue.IsError)
				return interestRatePerPeriodCalcValue;

			if (endPeriodCalcValue.IsError)
				return endPeriodCalcValue;

			if (startPeriodCalcValue.IsError)
				return startPeriodCalcValue;

			double endPeriod;
			double startPeriod;
			double interestRatePerPeriod;
			
			if (!startPeriodCalcValue.ToDouble(out startPeriod) ||
				!endPeriodCalcValue.ToDouble(out endPeriod) ||
				!interestRatePerPeriodCalcValue.ToDouble(out interestRatePerPeriod))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// The argument order is rate, then the second formula argument as the period count,
			// then the third formula argument as the payment. The variable names startPeriod and
			// endPeriod hold the payment and the period count respectively.
			return new ExcelCalcValue(CalculateFV(interestRatePerPeriod, endPeriod, startPeriod, startingValue, startOfPeriodOption));
		}

		internal static double CalculateFV(double rate, double period, double payment, double startingValue, int option)
		{
			double paymentValue = payment;
			double rateValue = 1 + rate;
			double exponentValue;
			// Any nonzero option is treated as payment at the beginning of the period. It adds one
			// period to the growth term, and the extra payment is subtracted again below.
			if (option != 0)
			{
				exponentValue = period + 1;
			}
			else
			{
				exponentValue = period;
			}

			// The formula is -(pmt * ((1+r)^(n+type) - 1) / r - type * pmt + pv * (1+r)^n). With r
			// = 0.1, n = 2, pmt = -100 and pv = 0, end-of-period gives -(-100 * 2.1) = 210.
			// Beginning-of-period gives -(-100 * 3.31 + 100) = 231.
			if (rate == 0)
				return (startingValue + payment * period) * -1;

			double nominator = paymentValue * ((Math.Pow(rateValue, exponentValue) - 1) / (rate)) - ((option != 0) ? payment : 0) + startingValue * Math.Pow(1 + rate, period);
			return nominator * -1;
		}

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		public override string Name
		{
			get { return "fv"; }
		}

		/// <summary>
		/// Gets the minimum number of arguments required by the function.
		/// </summary>
		public override int MinArgs
		{
			get { return 3; }
		}

		/// <summary>
		/// Gets the maximum number of arguments required by the function.
		/// </summary>
		public override int MaxArgs
		{
			get 
			{ 
				return 5; 
			}
		}
		/// <summary>
		/// Gets whether this function's parameters can contain intermediate result arrays.
		/// </summary>
		/// <param name="parameterIndex">The index of the parameter to check.</param>
		/// <param name="isCreatedFromRegionReference">If the parameter only contains cell references, whether those cell references were from a range in the source formula. This is only valid if we are also most likely to return false.</param>
		/// <returns>True if intermediate result arrays are allowed, otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// Indexed parameters can contain arrays.
			return true;
		}
		#endregion
	}

	#endregion

	#region PV

	/// <summary>
	/// ExcelCalcFunction-derived object that calculates the Present Value function. 
	/// Implementation of 'PV(rate, number of periods, payment amount per period[, start of period if 1 else end of period])' excel spreadsheet function.
	/// </summary>
	internal class UltraCalcFunctionPV : BuiltInFunctionBase
    {
        #region Overridden methods

        /// <summary>
        /// Evaluates the 'PV(rate, number of periods, payment amount per period[, start of period if 1 else end of period])' function.
        /// </summary>
        /// <param name="numberStack">Stack containing the function's parameters. Will contain
        /// at least as many values as the MinArgs.</param>
        /// <param name="argumentCount">Number of arguments</param>
        /// <returns>An ExcelCalcValue that can be either a double, an error, or a reference.</returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			int startOfPeriodOption = 0;

			if (argumentCount == 5)
			{
				// Any nonzero value selects beginning-of-period payments.
				startOfPeriodOption = numberStack.Pop().ToInt32();
			}

			double startingValue = 0;
			if (argumentCount >= 4)
			{
				ExcelCalcValue calcValue = numberStack.Pop();
				if (!calcValue.ToDouble(out startingValue))
				{
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
				}
			}
			double payment;
			double endPeriod;
			double interestPerPeriod;
			// The || chain pops payment, then period count, then rate. If a conversion fails, the
			// remaining arguments stay unpopped, and the result is #NUM either way.
			if (!numberStack.Pop().ToDouble(out payment) ||
				!numberStack.Pop().ToDouble(out endPeriod) ||
				!numberStack.Pop().ToDouble(out interestPerPeriod))
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}

			if (startOfPeriodOption != 0)
			{
				// For payments at the beginning of each period, each payment is worth one period
				// more. Scaling it by (1 + r) before the annuity formula accounts for that.
				payment = payment * (1 + interestPerPeriod);
			}

			// PV is -(pmt * (1 - (1+r)^-n) / r + fv / (1+r)^n). PV(0.1, 2, -100) = -(-100 *
			// 0.17355 / 0.1) = 173.55.
			if (interestPerPeriod == 0)
				return new ExcelCalcValue((payment * endPeriod + startingValue) * -1);

			double result = (((payment * (1 - Math.Pow(1 + interestPerPeriod, -endPeriod)) / interestPerPeriod)) + (startingValue / Math.Pow(1 + interestPerPeriod, endPeriod))) * -1;
			return new ExcelCalcValue(result);
		}

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		public override string Name
		{
			get { return "pv"; }
		}

		/// <summary>
		/// Gets the minimum number of arguments required by the function.
		/// </summary>
		public override int MinArgs
		{
			get { return 3; }
		}

		/// <summary>
		/// Gets the maximum number of arguments required by the function.
		/// </summary>
		public override int MaxArgs
		{
			get
			{
				return 5;
			}
		}
		#endregion
	}

	#endregion

	#region PMT

	/// <summary>
	/// ExcelCalcFunction-derived object that calculates the PMT function. 
	/// Implementation of 'PMT(rate, number of periods, discount[, starting value[, end of(0) or beginning of(1)]])' excel spreadsheet function.
	/// </summary>
	internal class UltraCalcFunctionPmt : BuiltInFunctionBase
	{
		#region Overridden methods
		/// <summary>
		/// Evaluates the 'PMT(rate, number of periods, discount[, starting value[, end of(0) or beginning of(1)]])' function.
		/// </summary>
		/// <param name="numberStack">Stack containing the function's parameters. Will contain
		/// at least as many values as the MinArgs.</param>
		/// <param name="argumentCount">Number of arguments</param>
		/// <returns>An ExcelCalcValue that can be either a double, an error, or a reference.</returns>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			int startingOfPeriodOption = 0;

			if (argumentCount == 5)
			{
				startingOfPeriodOption = numberStack.Pop().ToInt32();
			}

			double startingValue = 0;
			if (argumentCount >= 4)
			{
				ExcelCalcValue calcValue = numberStack.Pop();
				if (!calcValue.ToDouble(out startingValue))
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}
			double discount;
			double endPeriod;
			double interestRatePerPeriod;
			// The variable discount receives the third formula argument (the present value), and
			// endPeriod receives the period count.
			if (!numberStack.Pop().ToDouble(out discount) ||
				!numberStack.Pop().ToDouble(out endPeriod) ||
				!numberStack.Pop().ToDouble(out interestRatePerPeriod))
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}

			if (startingValue != 0 && interestRatePerPeriod != 0)
			{
				// A nonzero future value (startingValue here) is turned into the per-period amount
				// needed to reach it: fv * r / (1 - (1+r)^n). For beginning-of-period payments it
				// is then discounted one more period.
				startingValue = startingValue * interestRatePerPeriod / (1 - Math.Pow(interestRatePerPeriod + 1, endPeriod));
				if (startingOfPeriodOption != 0)
				{
					startingValue = startingValue / (interestRatePerPeriod + 1);
				}
			}

			if (interestRatePerPeriod != 0)
			{
				if (startingOfPeriodOption == 0)
				{
					// PMT is -(pv * r / (1 - (1+r)^-n) - fvPart). PMT(0.1, 2, 173.55) = -(173.55 *
					// 0.5762) = -100.
					return new ExcelCalcValue(((discount * (interestRatePerPeriod / (1 - Math.Pow(interestRatePerPeriod + 1, -endPeriod))) - startingValue) * -1));
				}
				
				// For beginning-of-period payments the present value is first divided by (1 + r),
				// because every payment arrives one period earlier.
				return new ExcelCalcValue(((discount / (1 + interestRatePerPeriod) * (interestRatePerPeriod / (1 - Math.Pow(interestRatePerPeriod + 1, -endPeriod))) - startingValue) * -1));
			}
			else
			{
				// With a zero rate there is no interest, so the present and future values are
				// simply spread evenly over the periods.
				return new ExcelCalcValue(((discount + startingValue) / endPeriod) * -1);
			}
		}

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		public override string Name
		{
			get { return "pmt"; }
		}

		/// <summary>
		/// Gets the minimum number of arguments required by the function.
		/// </summary>
		public override int MinArgs
		{
			get { return 3; }
		}

		/// <summary>
		/// Gets the maximum number of arguments required by the function.
		/// </summary>
		public override int MaxArgs
		{
			get
			{
				return 5;
			}
		}
		#endregion
	}

	#endregion

	#region NPER

	/// <summary>
	/// ExcelCalcFunction-derived object that calculates the NPER function. 
	/// Implementation of 'NPER(rate, discount[, starting value[, end of(0) or beginning of(1)]])' excel spreadsheet function.
	/// </summary>
	internal class UltraCalcFunctionNPer : BuiltInFunctionBase
	{
		#region Overridden methods
		/// <summary>
		/// Evaluates the 'NPER(rate, discount[, starting value[, end of(0) or beginning of(1)]])' function.
		/// </summary>
		/// <param name="numberStack">Stack containing the function's parameters. Will contain
		/// at least as many values as the MinArgs.</param>
		/// <param name="argumentCount">Number of arguments</param>
		/// <returns>An ExcelCalcValue that can be either a double, an error, or a reference.</returns>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			int startingOfPeriodOption = 0;

			if (argumentCount == 5)
			{
				startingOfPeriodOption = numberStack.Pop().ToInt32();
			}

			double startingValue = 0;
			if (argumentCount >= 4)
			{
				ExcelCalcValue calcValue = numberStack.Pop();
				if (!calcValue.ToDouble(out startingValue))
				{
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
				}
			}
			double payment;
			double discount;
			double discountRatePerPeriod;
			// The variable payment receives the third formula argument, discount receives the
			// second, and discountRatePerPeriod receives the rate. They are passed on to
			// Financial.NPer as Rate, Pmt and PV in that order.
			if (!numberStack.Pop().ToDouble(out payment) ||
				!numberStack.Pop().ToDouble(out discount) ||
				!numberStack.Pop().ToDouble(out discountRatePerPeriod))
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}

			// A rate of -1 or below makes 1 + rate zero or negative, which the period count cannot
			// be solved from, so #NUM is returned here.
			if (discountRatePerPeriod <= -1)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}
			// With no payment, the present and future values must have opposite signs.
			if (discount == 0 && (discountRatePerPeriod == 0 || payment * startingValue >= 0))
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}

			// The integer is cast directly to DueDate. In that enum, 0 is EndOfPeriod and 1 is
			// BegOfPeriod.
			Microsoft.VisualBasic.DueDate dueDate = (Microsoft.VisualBasic.DueDate)startingOfPeriodOption;

			double result = Microsoft.VisualBasic.Financial.NPer(discountRatePerPeriod, discount, payment, startingValue, dueDate);
			return new ExcelCalcValue(result);
		}

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		public override string Name
		{
			get { return "nper"; }
		}

		/// <summary>
		/// Gets the minimum number of arguments required by the function.
		/// </summary>
		public override int MinArgs
		{
			get { return 3; }
		}

		/// <summary>
		/// Gets the maximum number of arguments required by the function.
		/// </summary>
		public override int MaxArgs
		{
			get
			{
				return 5;
			}
		}
		#endregion
	}

	#endregion

	#region Even

	/// <summary>
	/// ExcelCalcFunction-derived object that calculates the Even function. 
	/// Implementation of 'EVEN([number])' excel spreadsheet function.
	/// </summary>
	internal class UltraCalcFunctionEven : BuiltInFunctionBase
	{
		#region Overridden methods
		/// <summary>
		/// Evaluates the 'EVEN([number])' function.
		/// </summary>
		/// <param name="numberStack">Stack containing the function's parameters. Will contain
		/// at least as many values as the MinArgs.</param>
		/// <param name="argumentCount">Number of arguments</param>
		/// <returns>An ExcelCalcValue that can be either a double, an error, or a reference.</returns>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{

			ExcelCalcValue calcValue = numberStack.Pop();
			if (calcValue.IsError)
				return new ExcelCalcValue(calcValue.ToErrorValue());

			double number;
			if (!calcValue.ToDouble(out number))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// Rounding is done on the absolute value and the sign is restored afterwards, so
			// negative numbers move away from zero: EVEN(-1.5) is -2.
			double rounded = Math.Ceiling(Math.Abs(number));
			// For a whole number, IEEERemainder by 2 is 0 when it is even and ±1 when it is odd,
			// so adding its absolute value lifts odd numbers to the next even one. EVEN(2.5):
			// Ceiling gives 3, plus 1 gives 4. EVEN(4) stays 4. EVEN(0) is 0.
			double result = rounded + Math.Abs(Math.IEEERemainder(rounded, 2));

			if (number < 0)
				result = result * -1;

			return new ExcelCalcValue(result);
		}

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		public override string Name
		{
			get { return "even"; }
		}

		/// <summary>
		/// Gets the minimum number of arguments required by the function.
		/// </summary>
		public override int MinArgs
		{
			get { return 1; }
		}

		/// <summary>
		/// Gets the maximum number of arguments required by the function.
		/// </summary>
		public override int MaxArgs
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Gets whether this function's parameters can contain intermediate result arrays.
		/// </summary>
		/// <param name="parameterIndex">The index of the parameter to check.</param>
		/// <param name="isCreatedFromRegionReference">If the parameter only contains cell references, whether those cell references were from a range in the source formula. This is only valid if we are also most likely to return false.</param>
		/// <returns>True if intermediate result arrays are allowed, otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// Indexed parameters can contain arrays.
			return true;
		}
		#endregion
	}

	#endregion

	#region Odd

	/// <summary>
	/// ExcelCalcFunction-derived object that calculates the Odd function. 
	/// Implementation of 'ODD([number])' excel spreadsheet function.
	/// </summary>
	internal class UltraCalcFunctionOdd : BuiltInFunctionBase
	{
		#region Overridden methods

		/// <summary>
		/// Evaluates the 'ODD([number])' function.
		/// </summary>
		/// <param name="numberStack">Stack containing the function's parameters. Will contain
		/// at least as many values as the MinArgs.</param>
		/// <param name="argumentCount">Number of arguments</param>
		/// <returns>An ExcelCalcValue that can be either a double, an error, or a reference.</returns>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue calcValue = numberStack.Pop();
			if (calcValue.IsError)
				return calcValue;

			double number;
			if (!calcValue.ToDouble(out number))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// Round the absolute value up, add one if the rounded value is even, and
			// restore the sign at the end.
			double rounded = Math.Ceiling(Math.Abs(number));
			double result = Math.Abs(Math.IEEERemainder(rounded, 2));

			// ODD(1.5): Ceiling gives 2, which is even, so the result is 3. ODD(3) stays 3. ODD(0)
			// becomes 1, and ODD(-2) becomes -3.
			if (result == 0)
				rounded += 1;

			if (number < 0)
				rounded *= -1;

			return new ExcelCalcValue(rounded);
		}

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		public override string Name
		{
			get { return "odd"; }
		}

		/// <summary>
		/// Gets the minimum number of arguments required by the function.
		/// </summary>
		public override int MinArgs
		{
			get { return 1; }
		}

		/// <summary>
		/// Gets the maximum number of arguments required by the function.
		/// </summary>
		public override int MaxArgs
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Gets whether this function's parameters can contain intermediate result arrays.
		/// </summary>
		/// <param name="parameterIndex">The index of the parameter to check.</param>
		/// <param name="isCreatedFromRegionReference">If the parameter only contains cell references, whether those cell references were from a range in the source formula. This is only valid if we are also most likely to return false.</param>
		/// <returns>True if intermediate result arrays are allowed, otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// Indexed parameters can contain arrays.
			return true;
		}
		#endregion
	}

	#endregion

	#region PPMT

	/// <summary>
	/// ExcelCalcFunction-derived object that calculates the PPMT function. 
	/// Implementation of 'PPMT(rate, per, nPerians, buffer[, startingValue[, payment]])' excel spreadsheet function.
	/// </summary>
	internal class UltraCalcFunctionPPmt : BuiltInFunctionBase
	{
		#region Overridden methods

		/// <summary>
		/// Evaluates the 'PPMT(rate, per, nPerians, buffer[, startingValue[, payment]])' function.
		/// </summary>
		/// <param name="numberStack">Stack containing the function's parameters. Will contain
		/// at least as many values as the MinArgs.</param>
		/// <param name="argumentCount">Number of arguments</param>
		/// <returns>An ExcelCalcValue that can be either a double, an error, or a reference.</returns>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			double result = 0;
			double startingOfPeriodOption = 0;
			double startingValue = 0;
			double rate, per, nPer, finalValue;

			// The || chain pops the arguments last-first. The optional type is popped only when
			// six arguments are given, and the starting value only when at least five are. A
			// failed conversion stops the chain and returns #NUM.
			if ((argumentCount == 6 && (!numberStack.Pop().ToDouble(out startingOfPeriodOption))) ||
				(argumentCount >= 5 && (!numberStack.Pop().ToDouble(out startingValue))) ||
				!numberStack.Pop().ToDouble(out finalValue) ||
				!numberStack.Pop().ToDouble(out nPer) ||
				!numberStack.Pop().ToDouble(out per) ||
				!numberStack.Pop().ToDouble(out rate))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// The period must lie in the range (0, nPer]. Fractional values are allowed as long as
			// they stay in range, so per = 0.5 with nPer = 2 passes.
			if (nPer <= 0 || per <= 0 || per > nPer)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// The option is read as a double and cast to int, which truncates, so 1.9 becomes 1
			// (BegOfPeriod) and 0.9 becomes 0.
			Microsoft.VisualBasic.DueDate option = (Microsoft.VisualBasic.DueDate)(int)startingOfPeriodOption;

			// finalValue holds the fourth formula argument and startingValue holds the fifth. They
			// are passed to Financial.PPmt in the PV and FV positions.
			result = Microsoft.VisualBasic.Financial.PPmt(rate, per, nPer, finalValue, startingValue, option);
			return new ExcelCalcValue(result);
		}

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		public override string Name
		{
			get { return "ppmt"; }
		}

		/// <summary>
		/// Gets the minimum number of arguments required by the function.
		/// </summary>
		public override int MinArgs
		{
			get { return 4; }
		}

		/// <summary>
		/// Gets the maximum number of arguments required by the function.
		/// </summary>
		public override int MaxArgs
		{
			get 
			{
				return 6;
			}
		}
		#endregion
	}

	#endregion

	#region IPMT

	/// <summary>
	/// ExcelCalcFunction-derived object that calculates the IPMT function. 
	/// Implementation of 'IPMT(rate, per, nPerians, buffer[, startingValue[, payment]])' excel spreadsheet function.
	/// </summary>
	internal class UltraCalcFunctionIPmt : BuiltInFunctionBase
	{
		#region Overridden methods

		/// <summary>
		/// Evaluates the 'IPMT(rate, per, nPerians, buffer[, startingValue[, payment]])' function.
		/// </summary>
		/// <param name="numberStack">Stack containing the function's parameters. Will contain
		/// at least as many values as the MinArgs.</param>
		/// <param name="argumentCount">Number of arguments</param>
		/// <returns>An ExcelCalcValue that can be either a double, an error, or a reference.</returns>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			double startingOfPeriodOption = 0;
			double startingValue = 0;
			double rate, per, nPer, payment;

			// The arguments are popped in the same last-first order as PPMT. The optional
			// arguments are taken only when the argument count reaches them.
			if ((argumentCount == 6 && (!numberStack.Pop().ToDouble(out startingOfPeriodOption))) ||
				(argumentCount >= 5 && (!numberStack.Pop().ToDouble(out startingValue))) ||
				!numberStack.Pop().ToDouble(out payment) ||
				!numberStack.Pop().ToDouble(out nPer) ||
				!numberStack.Pop().ToDouble(out per) ||
				!numberStack.Pop().ToDouble(out rate))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			//-----------------The Excel error checks ---------------------
			//The number of periods and the period cannot be less than or equal 
			//to zero. Also, the period cannot be greater than the number of periods.
			if (nPer <= 0 || per <= 0 || per > nPer)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}
			
			double result = 0;
			// The double option is truncated to int before the cast to DueDate, so any value from
			// 1 up to (but not including) 2 selects BegOfPeriod.
			Microsoft.VisualBasic.DueDate option = (Microsoft.VisualBasic.DueDate)(int)startingOfPeriodOption;
			result = Microsoft.VisualBasic.Financial.IPmt(rate, per, nPer, payment, startingValue, option);
			return new ExcelCalcValue(result);
		}

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		public override string Name
		{
			get { return "ipmt"; }
		}

		/// <summary>
		/// Gets the minimum number of arguments required by the function.
		/// </summary>
		public override int MinArgs
		{
			get { return 4; }
		}

		/// <summary>
		/// Gets the maximum number of arguments required by the function.
		/// </summary>
		public override int MaxArgs
		{
			get 
			{
				return 6;
			}
		}
		#endregion
	}

	#endregion

	#endregion

	#region TEXT FUNCTIONS

	#region LOWER

	/// <summary>
	/// ExcelCalcFunction-derived object that calculates the lower function. 
	/// Implementation of 'LOWER(string)' excel spreadsheet function.
	/// </summary>
	internal class UltraCalcFunctionLower : BuiltInFunctionBase
	{
		#region Overridden methods

		/// <summary>
		/// Evaluates the 'LOWER(string)' function.
		/// </summary>
		/// <param name="numberStack">Stack containing the function's parameters. Will contain
		/// at least as many values as the MinArgs.</param>
		/// <param name="argumentCount">Number of arguments</param>
		/// <returns>An ExcelCalcValue that can be either a double, an error, or a reference.</returns>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue calcValue = numberStack.Pop();
			if (calcValue.IsError)
				return calcValue;

			// ToLower with no arguments uses the current culture's casing rules.
			return new ExcelCalcValue(calcValue.ToString().ToLower());
		}

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		public override string Name
		{
			get { return "lower"; }
		}

		/// <summary>
		/// Gets the minimum number of arguments required by the function.
		/// </summary>
		public override int MinArgs
		{
			get { return 1; }
		}

		/// <summary>
		/// Gets the maximum number of arguments required by the function.
		/// </summary>
		public override int MaxArgs
		{
			get { return 1; }
		}

		/// <summary>
		/// Gets whether this function's parameters can contain intermediate result arrays.
		/// </summary>
		/// <param name="parameterIndex">The index of the parameter to check.</param>
		/// <param name="isCreatedFromRegionReference">If the parameter only contains cell references, whether those cell references were from a range in the source formula. This is only valid if we are also most likely to return false.</param>
		/// <returns>True if intermediate result arrays are allowed, otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// Indexed parameters can contain arrays.
			return true;
		}

		#endregion
	}

	#endregion

	#region Upper

	/// <summary>
	/// ExcelCalcFunction-derived object that calculates the upper function. 
	/// Implementation of 'UPPER(string)' excel spreadsheet function.
	/// </summary>
	internal class UltraCalcFunctionUpper : BuiltInFunctionBase
	{
		#region Overridden methods

		/// <summary>
		/// Evaluates the 'UPPER(string)' function.
		/// </summary>
		/// <param name="numberStack">Stack containing the function's parameters. Will contain
		/// at least as many values as the MinArgs.</param>
		/// <param name="argumentCount">Number of arguments</param>
		/// <returns>An ExcelCalcValue that can be either a double, an error, or a reference.</returns>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue calcValue = numberStack.Pop();
			if (calcValue.IsError)
				return calcValue;

			// ToUpper with no arguments uses the current culture's casing rules.
			return new ExcelCalcValue(calcValue.ToString().ToUpper());
		}

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		public override string Name
		{
			get { return "upper"; }
		}

		/// <summary>
		/// Gets the minimum number of arguments required by the function.
		/// </summary>
		public override int MinArgs
		{
			get { return 1; }
		}

		/// <summary>
		/// Gets the maximum number of arguments required by the function.
		/// </summary>
		public override int MaxArgs
		{
			get { return 1; }
		}

		/// <summary>
		/// Gets whether this function's parameters can contain intermediate result arrays.
		/// </summary>
		/// <param name="parameterIndex">The index of the parameter to check.</param>
		/// <param name="isCreatedFromRegionReference">If the parameter only contains cell references, whether those cell references were from a range in the source formula. This is only valid if we are also most likely to return false.</param>
		/// <returns>True if intermediate result arrays are allowed, otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// Indexed parameters can contain arrays.
			return true;
		}

		#endregion
	}

	#endregion

	#region Left

	/// <summary>
	/// ExcelCalcFunction-derived object that calculates the left function. 
	/// Implementation of 'Left(string, [num_chars])' excel spreadsheet function.
	/// </summary>
	internal class UltraCalcFunctionLeft : BuiltInFunctionBase
	{
		#region Overridden methods

		/// <summary>
		/// Evaluates the 'Left(string, [num_chars])' function.
		/// </summary>
		/// <param name="numberStack">Stack containing the function's parameters. Will contain
		/// at least as many values as the MinArgs.</param>
		/// <param name="argumentCount">Number of arguments</param>
		/// <returns>An ExcelCalcValue that can be either a double, an error, or a reference.</returns>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// The character count defaults to 1, so LEFT(text) returns only the first character.
			int size = 1;
			if (argumentCount > 1)
			{
				ExcelCalcValue sizeValue = numberStack.Pop();
				if (sizeValue.IsError)
					return new ExcelCalcValue(sizeValue.ToErrorValue());

				// A negative count gives #VALUE, but 0 is allowed and yields an empty string.
				size = sizeValue.ToInt32();
				if (size < 0)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			ExcelCalcValue value = numberStack.Pop();
			if (value.IsError)
				return new ExcelCalcValue(value.ToErrorValue());

			string valueString = value.ToString();
			// Math.Min keeps Substring inside the string. LEFT("abc", 5) gives "abc", and
			// LEFT("abc", 0) gives "".
			return new ExcelCalcValue(valueString.Substring(0, Math.Min(size, valueString.Length)));
		}

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		public override string Name
		{
			get { return "left"; }
		}

		/// <summary>
		/// Gets the minimum number of arguments required by the function.
		/// </summary>
		public override int MinArgs
		{
			get { return 1; }
		}

		/// <summary>
		/// Gets the maximum number of arguments required by the function.
		/// </summary>
		public override int MaxArgs
		{
			get { return 2; }
		}

		/// <summary>
		/// Gets whether this function's parameters can contain intermediate result arrays.
		/// </summary>
		/// <param name="parameterIndex">The index of the parameter to check.</param>
		/// <param name="isCreatedFromRegionReference">If the parameter only contains cell references, whether those cell references were from a range in the source formula. This is only valid if we are also most likely to return false.</param>
		/// <returns>True if intermediate result arrays are allowed, otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// Indexed parameters can contain arrays.
			return !isCreatedFromRegionReference;
		}

		#endregion
	}

	#endregion

	#region Right

	/// <summary>
	/// ExcelCalcFunction-derived object that calculates the right function. 
	/// Implementation of 'right(string, [num_chars])' excel spreadsheet function.
	/// </summary>
	internal class UltraCalcFunctionRight : BuiltInFunctionBase
	{
		#region Overridden methods

		/// <summary>
		/// Evaluates the 'right(string, [num_chars])' function.
		/// </summary>
		/// <param name="numberStack">Stack containing the function's parameters. Will contain
		/// at least as many values as the MinArgs.</param>
		/// <param name="argumentCount">Number of arguments</param>
		/// <returns>An ExcelCalcValue that can be either a double, an error, or a reference.</returns>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// The character count defaults to 1, so RIGHT(text) returns only the last character.
			int size = 1;
			if (argumentCount > 1)
			{
				ExcelCalcValue sizeValue = numberStack.Pop();
				if (sizeValue.IsError)
					return new ExcelCalcValue(sizeValue.ToErrorValue());

				size = sizeValue.ToInt32();
				if (size < 0)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			// Only the default of 1 or a value already checked above reaches this point, so this
			// test repeats the earlier one.
			if (size < 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			ExcelCalcValue value = numberStack.Pop();
			if (value.IsError)
				return new ExcelCalcValue(value.ToErrorValue());

			string valueString = value.ToString();
			// When the count is larger than the text, the start index is clamped to 0 and the
			// whole string is returned. RIGHT("abc", 2) starts at index 1 and gives "bc". A count
			// of 0 starts at the length and gives "".
			int startIndex = size > valueString.Length ? 0 : valueString.Length - size;
			return new ExcelCalcValue(valueString.Substring(startIndex));
		}

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		public override string Name
		{
			get { return "right"; }
		}

		/// <summary>
		/// Gets the minimum number of arguments required by the function.
		/// </summary>
		public override int MinArgs
		{
			get { return 1; }
		}

		/// <summary>
		/// Gets the maximum number of arguments required by the function.
		/// </summary>
		public override int MaxArgs
		{
			get { return 2; }
		}

		/// <summary>
		/// Gets whether this function's parameters can contain intermediate result arrays.
		/// </summary>
		/// <param name="parameterIndex">The index of the parameter to check.</param>
		/// <param name="isCreatedFromRegionReference">If the parameter only contains cell references, whether those cell references were from a range in the source formula. This is only valid if we are also most likely to return false.</param>
		/// <returns>True if intermediate result arrays are allowed, otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// Indexed parameters can contain arrays.
			return !isCreatedFromRegionReference;
		}

		#endregion
	}

	#endregion

	#region Mid

	/// <summary>
	/// ExcelCalcFunction-derived object that calculates the mid function. 
	/// Implementation of 'mid(string, [start_num[, num_chars]])' excel spreadsheet function.
	/// </summary>
	internal class UltraCalcFunctionMid : BuiltInFunctionBase
	{
		#region Overridden methods

		/// <summary>
		/// Evaluates the 'mid(string, [start_num[, num_chars]])' function.
		/// </summary>
		/// <param name="numberStack">Stack containing the function's parameters. Will contain
		/// at least as many values as the MinArgs.</param>
		/// <param name="argumentCount">Number of arguments</param>
		/// <returns>An ExcelCalcValue that can be either a double, an error, or a reference.</returns>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// With fewer than three arguments the length stays 0, so MID(text) and MID(text,
			// start) return an empty string whenever start lies within the text.
			int size = 0;
			if (argumentCount > 2)
			{
				ExcelCalcValue sizeValue = numberStack.Pop();
				if (sizeValue.IsError)
					return new ExcelCalcValue(sizeValue.ToErrorValue());

				size = sizeValue.ToInt32();
				if (size < 0)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			int start = 1;
			if (argumentCount > 1)
			{
				ExcelCalcValue startValue = numberStack.Pop();
				if (startValue.IsError)
					return new ExcelCalcValue(startValue.ToErrorValue());

				start = startValue.ToInt32();
				// Start positions below 1 are rejected with #VALUE, which keeps start - 1 a valid
				// Substring index.
				if (start < 1)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			ExcelCalcValue value = numberStack.Pop();
			if (value.IsError)
				return new ExcelCalcValue(value.ToErrorValue());

			string valueString = value.ToString();
			// start is 1-based. A start beyond the end gives "" rather than an error, so
			// MID("abc", 4, 1) returns "".
			if (start > valueString.Length)
				return new ExcelCalcValue(string.Empty);

			// A span that runs past the end is cut at the end: MID("abcdef", 5, 10) gives "ef".
			// When the span fits, MID("abcdef", 2, 3) gives "bcd".
			if (start + size - 1 > valueString.Length)
				return new ExcelCalcValue(valueString.Substring(start - 1));

			return new ExcelCalcValue(valueString.Substring(start - 1, size));
		}

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		public override string Name
		{
			get { return "mid"; }
		}

		/// <summary>
		/// Gets the minimum number of arguments required by the function.
		/// </summary>
		public override int MinArgs
		{
			get { return 1; }
		}

		/// <summary>
		/// Gets the maximum number of arguments required by the function.
		/// </summary>
		public override int MaxArgs
		{
			get { return 3; }
		}

		/// <summary>
		/// Gets whether this function's parameters can contain intermediate result arrays.
		/// </summary>
		/// <param name="parameterIndex">The index of the parameter to check.</param>
		/// <param name="isCreatedFromRegionReference">If the parameter only contains cell references, whether those cell references were from a range in the source formula. This is only valid if we are also most likely to return false.</param>
		/// <returns>True if intermediate result arrays are allowed, otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// Indexed parameters can contain arrays.
			return true;
		}

		#endregion
	}

	#endregion

	#region Trim

	/// <summary>
	/// ExcelCalcFunction-derived object that calculates the trim function. 
	/// Implementation of 'trim(string)' excel spreadsheet function.
	/// </summary>
	internal class UltraCalcFunctionTrim : BuiltInFunctionBase
	{
		#region Overridden methods

		/// <summary>
		/// Evaluates the 'trim(string)' function.
		/// </summary>
		/// <param name="numberStack">Stack containing the function's parameters. Will contain
		/// at least as many values as the MinArgs.</param>
		/// <param name="argumentCount">Number of arguments</param>
		/// <returns>An ExcelCalcValue that can be either a double, an error, or a reference.</returns>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value = numberStack.Pop();
			if (value.IsError)
				return new ExcelCalcValue(value.ToErrorValue());

			// The string.Trim call removes leading and trailing whitespace first. The loop then
			// only has to collapse the runs of whitespace inside the string.
			string valueString = value.ToString().Trim();
			StringBuilder stringBuilder = new StringBuilder(valueString.Length);
			bool lastCharWasWhiteSpace = false;
			for (int i = 0; i < valueString.Length; i++)
			{
				char c = valueString[i];
				bool isCurrentCharWhiteSpace = char.IsWhiteSpace(c);

				// Need to strip out excess whitespace
				if (!lastCharWasWhiteSpace || !isCurrentCharWhiteSpace)
					stringBuilder.Append(c);

				lastCharWasWhiteSpace = isCurrentCharWhiteSpace;
			}

			return new ExcelCalcValue(stringBuilder.ToString());
		}

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		public override string Name
		{
			get { return "trim"; }
		}

		/// <summary>
		/// Gets the minimum number of arguments required by the function.
		/// </summary>
		public override int MinArgs
		{
			get { return 1; }
		}

		/// <summary>
		/// Gets the maximum number of arguments required by the function.
		/// </summary>
		public override int MaxArgs
		{
			get { return 1; }
		}

		/// <summary>
		/// Gets whether this function's parameters can contain intermediate result arrays.
		/// </summary>
		/// <param name="parameterIndex">The index of the parameter to check.</param>
		/// <param name="isCreatedFromRegionReference">If the parameter only contains cell references, whether those cell references were from a range in the source formula. This is only valid if we are also most likely to return false.</param>
		/// <returns>True if intermediate result arrays are allowed, otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// Indexed parameters can contain arrays.
			return true;
		}

		#endregion
	}

	#endregion

	#region Len

	/// <summary>
	/// ExcelCalcFunction-derived object that calculates the length function. 
	/// Implementation of 'len(string)' excel spreadsheet function.
	/// </summary>
	internal class UltraCalcFunctionLen : BuiltInFunctionBase
	{
		#region Overridden methods

		/// <summary>
		/// Evaluates the 'len(string)' function.
		/// </summary>
		/// <param name="numberStack">Stack containing the function's parameters. Will contain
		/// at least as many values as the MinArgs.</param>
		/// <param name="argumentCount">Number of arguments</param>
		/// <returns>An ExcelCalcValue that can be either a double, an error, or a reference.</returns>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value = numberStack.Pop();
			if (value.IsError)
				return new ExcelCalcValue(value.ToErrorValue());

			// The length counted is the number of UTF-16 chars in the value's string form, so a
			// character outside the Basic Multilingual Plane counts as 2.
			return new ExcelCalcValue(value.ToString().Length);
		}

		/// <summary>
		/// Gets the name of the function.
		/// </summary>
		public override string Name
		{
			get { return "len"; }
		}

		/// <summary>
		/// Gets the minimum number of arguments required by the function.
		/// </summary>
		public override int MinArgs
		{
			get { return 1; }
		}

		/// <summary>
		/// Gets the maximum number of arguments required by the function.
		/// </summary>
		public override int MaxArgs
		{
			get { return 1; }
		}

		/// <summary>
		/// Gets whether this function's parameters can contain intermediate result arrays.
		/// </summary>
		/// <param name="parameterIndex">The index of the parameter to check.</param>
		/// <param name="isCreatedFromRegionReference">If the parameter only contains cell references, whether those cell references were from a range in the source formula. This is only valid if we are also most likely to return false.</param>
		/// <returns>True if intermediate result arrays are allowed, otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// Indexed parameters can contain arrays.
			return true;
		}

		#endregion
	}

	#endregion

	#endregion

}
