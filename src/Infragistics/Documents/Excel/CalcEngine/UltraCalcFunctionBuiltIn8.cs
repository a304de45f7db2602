using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Globalization;
using Microsoft.VisualBasic;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// IRR(value1, value2, guess)
    /// </summary>
    internal class UltraCalcFunctionIRR : BuiltInFunctionBase
    {
        /// <summary>
        /// Evaluates the function.
        /// </summary>
        /// <param name="numberStack">The number stack.</param>
        /// <param name="argumentCount">The argument count.</param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // This tolerance serves three checks: replacing a near-zero guess, testing convergence
            // of the Newton step, and rejecting a factor that has collapsed to zero.
            double CCOST_EPSILON = .0000001; 
			double dGuess = .1;

            if (argumentCount == 2)
            {
                ExcelCalcValue value = numberStack.Pop();
                if (!value.ToDouble(out dGuess))
                {
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
                }
                
                // A guess of zero, or nearly zero, is replaced with the 10% default.
                if (Math.Abs(dGuess) < CCOST_EPSILON)
                {
                    dGuess = .1;
                }
            }
            // From here on the loop works in the growth factor x = 1 + rate, so a 10% guess
            // becomes 1.1. The answer is turned back into a rate by subtracting 1.
            dGuess = dGuess + 1.0;   

            ExcelCalcValue valueArr = numberStack.Pop();
            
            if (!valueArr.IsArrayRaw)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            }

            double dNPV = 0;
            double dDVal = 0;
            double dValue = 0;

            // This is Newton's method with at most 20 steps. If it has not converged by then, the
            // result is #NUM!.
            for (int i=0; i < 20; i++)
            {
                bool setHighestPower = true;

                int iCountVal = 0;
                bool dPosFound = false;
                bool dNegFound = false;

				// The cash flows are read again on every pass, because the polynomial has to be
				// re-evaluated at the new factor each time.
				ArrayProxy valueArrayProxy = valueArr.ToArrayProxy();
				foreach(ExcelCalcValue tempValue in valueArrayProxy)
				{
					if ( tempValue.ToDouble(out dValue))
					{
						if (dValue < 0)
						{
							dNegFound = true;
						}
	                    
						if (dValue > 0)
						{
							dPosFound = true;
						}
	                    
						iCountVal++;

                        // The first numeric value is the coefficient of the highest power, so
                        // Horner's scheme starts the polynomial value here and the derivative at
                        // 0.
                        if (setHighestPower)
                        {
                            setHighestPower = false;
                            dNPV = dValue;
                            dDVal = 0;
                            continue;
                        }

                        // One Horner step for the derivative and the value together. The
                        // derivative update has to use the old dNPV, so it must run before dNPV is
                        // reassigned.
                        dDVal = dNPV + (dDVal * dGuess);
						dNPV = dValue + (dNPV * dGuess);
					} // if value is double
				} // foreach element in the excelcalcvalue array

				// Let?s make sure we have "useful" values: You know, more than two values, with at least one positive and one negative value, eh?
				if (iCountVal < 2 || !dNegFound || !dPosFound)
				{
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
				}

				// The Newton step is value divided by derivative. For the flows -100 and 110 at
				// x=1.1, the polynomial is -100x+110 = 0 and the derivative is -100, so the step
				// is 0, x stays 1.1 and the rate returned is 0.1.
				double ccost = dNPV/dDVal;
				dGuess = dGuess - ccost;

				if (Math.Abs(ccost) < CCOST_EPSILON)
				{
					return new ExcelCalcValue(dGuess -1.0);
				}

				// A factor near zero means the rate is near -100%. The next pass would divide by
				// it, so the search stops with #NUM!.
				if (Math.Abs(dGuess) < CCOST_EPSILON)
				{
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));  //That smells like a divide by zero error to me
				}
			}

			return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
        }

        /// <summary>
        /// Called to determine if the specified parameter index can be an
        /// enumerable.
        /// </summary>
        /// <param name="parameterIndex">A zero based index relative to the
        /// list of parameters.</param>
        /// <returns>True if the parameter can be enumerable (i.e. the actual
        /// argument can be a reference).</returns>
        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            // Only the cash-flow argument may be a range. The guess must be a single value.
            return ( 0 == parameterIndex);
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <returns>The function name.</returns>
        /// <remarks>
        /// <p class="body">The <b>Name</b> is what will need to be typed into a cell's formula to invoke this function, 
        /// for example =AVERAGE(A1:A25)</p>
        /// </remarks>
        public override string Name
        {
            get
            {
                return "irr";
            }
        }

        /// <summary>
        /// Gets the minimum number of arguments allowed
        /// </summary>
        /// <remarks>
        /// <p class="body">Each Function defines a minimum number of arguments (required) as well as a 
        /// maximum number of arguments (optional). This makes it possible to enumerate groups of functions by 
        /// their definintion</p>
        /// </remarks>
        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Gets the maximum number of arguments allowed
        /// </summary>
        /// <returns>Number of arguments</returns>
        /// <remarks>
        /// <p class="body">Each Function defines a minimum number of arguments (required) as well as a 
        /// maximum number of arguments (optional). This makes it possible to enumerate groups of functions by 
        /// their definintion</p>
        /// </remarks>
        public override int MaxArgs
        {
            get
            {
                return 2;
            }
        }
    }

    /// <summary>
    /// RATE(nper, pmt, pv[fv[type[guess]]])
    /// </summary>
    internal class UltraCalcFunctionRate : BuiltInFunctionBase
    {
        const int ITMAX = 110;
		const double CEPS = 0.0000000001;

        /// <summary>
        /// Evaluates the function.
        /// </summary>
        /// <param name="numberStack">The number stack.</param>
        /// <param name="argumentCount">The argument count.</param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            double iFv = 0.0;
            double iPv = 0.0;
            double iPmt = 0.0;
            double iTerm = 0.0;
            int iType = 0;
            double dGuess = .1;
            if (argumentCount < MinArgs || argumentCount > MaxArgs)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            }

            // Arguments are popped from last to first, so an optional guess is taken before type,
            // fv, and then pv, pmt and nper.
            if (argumentCount == 6 && !numberStack.Pop().ToDouble(out dGuess))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }
            if (argumentCount >= 5)
            {
                iType = numberStack.Pop().ToInt();
                // The type flag must be 0, meaning payment at the end of each period, or 1,
                // meaning payment at the start. Any other value gives #VALUE!.
                if (iType < 0 || iType > 1)
                {
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
                }
            }
            if (argumentCount >= 4 && !numberStack.Pop().ToDouble(out iFv))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            if (argumentCount >= 3)
            {
                if (!numberStack.Pop().ToDouble(out iPv) ||
                    !numberStack.Pop().ToDouble(out iPmt) ||
                    !numberStack.Pop().ToDouble(out iTerm))
                {
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
                }
                
                if (iTerm <= 0)
                {
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
                }
            }

            // f is the standard annuity balance equation, fv + pmt(1+i·type)((1+i)^n−1)/i +
            // pv(1+i)^n, and its root is the rate. It divides by i, so a rate of exactly 0 gives a
            // non-finite value.
            Func<double,double> f = i => iFv + iPmt*(1+i*iType)*(Math.Pow(1+i,iTerm)-1)/i + iPv*Math.Pow(1+i,iTerm);
            // df is the derivative of f with respect to i, which Newton's method below needs.
            Func<double, double> df = i => iPmt*(iTerm*i*Math.Pow(1+i,iTerm-1+iType)-Math.Pow(1+i,iTerm)+1)/(i*i)+iTerm*iPv*Math.Pow(1+i,iTerm-1);


            double rate = dGuess;

            // This is Newton's method with at most 40 steps. ITMAX and CEPS are not used here.
            for(int i=0; i < 40; i++)
            {
                double fVal = f(rate);
                double dfVal = df(rate);

                // A derivative that is zero, or below the smallest positive double, would make the
                // step infinite, so the search stops and returns #NUM!.
                if (Math.Abs(dfVal)<= double.Epsilon)
                    break;

                double newRate = rate - fVal/dfVal;
                // Convergence is reached when two successive rates differ by no more than 1e-8.
                if(Math.Abs(newRate-rate)<=0.00000001)
                {
                    return new ExcelCalcValue(newRate);
                }

                rate = newRate;
            }

            
            return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
        }

        public override string Name
        {
            get
            {
                return "rate";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 3;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 6;
            }
        }
    }

    /// <summary>
    /// DateAdd is a VBA type of function name: dateadd(string interval,number,datestring or datetime object)
    /// Used within a VB program to add/subtract a # of days, weeks, months or years
    /// </summary>
    internal class UltraCalcFunctionDateAdd : BuiltInFunctionBase
    {
        /// <summary>
        /// Evaluates the function.
        /// </summary>
        /// <param name="numberStack">The number stack.</param>
        /// <param name="argumentCount">The argument count.</param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // Arguments are popped in reverse order: the date first, then the count, and the
            // interval string last.
            DateTime date = numberStack.Pop().ToDateTime();
            double dNum;
            if (!numberStack.Pop().ToDouble(out dNum))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }
                        
            // The interval text is lower-cased and trimmed before it is passed to
            // DateAndTimeDateAdd.
            string s = numberStack.Pop().ToString().ToLower().Trim();

            DateTime dateTime = CalcManagerUtilities.DateAndTimeDateAdd(s, dNum, date);

            return new ExcelCalcValue(dateTime);
        }

        public override string Name
        {
            get
            {
                return "dateadd";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 3;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 3;
            }
        }
    }

	/// <summary>
	/// DATEDIFF(interval,date1,date2)
	/// </summary>
	internal class UltraCalcFunctionDateDiff : BuiltInFunctionBase
    {
        /// <summary>
        /// Evaluates the function.
        /// </summary>
        /// <param name="numberStack">The number stack.</param>
        /// <param name="argumentCount">The argument count.</param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // The first value popped is the last formula argument, date2. The call below passes it
            // as the end of the interval, so the order comes out as date1 to date2.
            ExcelCalcValue valueDate1 = numberStack.Pop();                               
            ExcelCalcValue valueDate2 = numberStack.Pop();				
			string interval = numberStack.Pop().ToString().ToLower().Trim();

            ExcelCalcErrorValue errorValue;
            // A blank date gives #NUM! instead of being converted to a DateTime.
            if (valueDate1.IsNull || valueDate2.IsNull)
            {
                errorValue = new ExcelCalcErrorValue(ExcelCalcErrorCode.Num);
                return new ExcelCalcValue( errorValue);
            }
            
            DateTime date1 = valueDate1.ToDateTime();
			DateTime date2 = valueDate2.ToDateTime();

			long datediff = DateDiffInvariant( numberStack.Culture,interval,date2,date1);

			return new ExcelCalcValue(datediff);
		}

		private static double Fix( double number)
		{
			if(number >= 0)
				return Math.Floor(number);

			return -Math.Floor(-number);

		}
        
        public override string Name
        {
            get
            {
                return "datediff";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 3;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 3;
            }
        }

		/// <summary>
		/// Creates a <see cref="FirstWeekOfYear"/> enumeration value from <see cref="CalendarWeekRule"/>
		/// </summary>
		/// <param name="calendarWeekRule"></param>
		/// <returns></returns>
		internal static FirstWeekOfYear GetFirstWeekOfYear( CalendarWeekRule calendarWeekRule )
		{
			switch ( calendarWeekRule )
			{
				// Each .NET CalendarWeekRule is mapped to the matching Visual Basic
				// FirstWeekOfYear value. Any other value falls back to Jan1.
				case CalendarWeekRule.FirstDay:	// who is the first week of year
					return FirstWeekOfYear.Jan1;
				case CalendarWeekRule.FirstFullWeek:
					return FirstWeekOfYear.FirstFullWeek;
				case CalendarWeekRule.FirstFourDayWeek:
					return FirstWeekOfYear.FirstFourDays;
				default:
					Debug.Assert( false, "Unkonw calendar week rule, VB sets Jan1 to be default for FirstWeekOfYear" );
					return FirstWeekOfYear.Jan1;
			}
		}

		/// <summary>
		/// Returns the difference between two specified dates/times, using the specified culture.
		/// </summary>
		/// <param name="culture">Culture to be used when performing the comparsiing.</param>
		/// <param name="interval">Description of interval. <br/>
		/// VB provides functionality for converting a string to the DateInterval.</param>
		/// <param name="date1">Start of the interval.</param>
		/// <param name="date2">End of the Interval.</param>
		/// <returns></returns>
		internal static long DateDiffInvariant( CultureInfo culture, string interval,DateTime date1, DateTime date2 )
		{
			// DayOfWeek counts from Sunday=0, while the Visual Basic FirstDayOfWeek enumeration
			// counts from Sunday=1, so the day is shifted by one. For example, Monday goes from 1
			// to 2.
			FirstDayOfWeek firstDayOfWeek		= (FirstDayOfWeek)(int)( culture.DateTimeFormat.FirstDayOfWeek + 1 );
			FirstWeekOfYear eFirstWeekOfYear	= GetFirstWeekOfYear( culture.DateTimeFormat.CalendarWeekRule );


			long value = CalcManagerUtilities.DateAndTimeDateDiff(interval, date1, date2,firstDayOfWeek,eFirstWeekOfYear );
			return value;
		}

		internal static long DateDiffInvariant(CultureInfo culture, DateInterval interval, DateTime date1, DateTime date2)
		{
			FirstDayOfWeek firstDayOfWeek = (FirstDayOfWeek)(int)(culture.DateTimeFormat.FirstDayOfWeek + 1);
			FirstWeekOfYear eFirstWeekOfYear = GetFirstWeekOfYear(culture.DateTimeFormat.CalendarWeekRule);

			long value = CalcManagerUtilities.DateAndTimeDateDiff(interval, date1, date2, firstDayOfWeek, eFirstWeekOfYear);
			return value;
		}
	}
}
