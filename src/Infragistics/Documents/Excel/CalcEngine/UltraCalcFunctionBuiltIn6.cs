/*
 * Five spreadsheet information functions each pop their single argument from the number stack and
 * classify it rather than calculate with it. TYPE turns the kind of value into a numeric code.
 * ERROR.TYPE turns an error code into a number. ISERR and ISNA test whether the argument is an
 * error, and which one. ISNUMBER reports whether the value converts to a double. None of them
 * returns the incoming error as its result, because an error argument is the data being inspected.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// TYPE(value)
    /// Returns whether an argument passed to the function is an error, a number, a boolean, a string or an array.
    /// </summary>
    internal class UltraCalcFunctionType : BuiltInFunctionBase
    {
        /// <summary>
        /// Evaluates the function.
        /// </summary>
        /// <param name="numberStack">The number stack.</param>
        /// <param name="argumentCount">The argument count.</param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue value = numberStack.Pop();


            int retVal;
            // The checks run in the order error, boolean, string, array, and the first match wins.
            // For example, TRUE gives 4, "abc" gives 2 and an array gives 64.
            if (value.IsError)
                retVal = 16;
            else if (value.IsBoolean)
                retVal = 4;
            else if (value.IsString)
                retVal = 2;
            else if (value.IsArray)
                retVal = 64;
            else
            {
                double dValue;
                // Whatever is left counts as a number, code 1, only if it converts to a double. If
                // the conversion fails, the result is a #VALUE! error rather than a type code.
                if (false == value.ToDouble(out dValue))
                {
                    //Return an error to indicate that the value in the cell passed to the function was not a number
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
                }
                retVal = 1;
            }
            return new ExcelCalcValue(retVal);
        }

        public override string Name
        {
            get
            {
                return "type";
            }
        }

        /// <summary>
        /// MinArgs and MaxArgs are both 1, so Evaluate pops exactly one value and never reads
        /// argumentCount.
        /// </summary>
        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 1;
            }
        }
    }

	/// <summary>
	/// ERROR.TYPE(errortype)
	/// </summary>
	internal class UltraCalcFunctionErrorType : BuiltInFunctionBase
    {
        /// <summary>
        /// Evaluates the function.
        /// </summary>
        /// <param name="numberStack">The number stack.</param>
        /// <param name="argumentCount">The argument count.</param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue value = numberStack.Pop();
            if (value.IsError)
            {
				ExcelCalcErrorValue calcError = value.ToErrorValue();
				// Each listed error code maps to a fixed number, from Null as 1 up to NA as 7. For
				// example, an argument holding the Div code yields 2.
				switch (calcError.Code)
				{
					case ExcelCalcErrorCode.Null:
						return new ExcelCalcValue(1);
					case ExcelCalcErrorCode.Div:
						return new ExcelCalcValue(2);
					case ExcelCalcErrorCode.Value:
						return new ExcelCalcValue(3);
					case ExcelCalcErrorCode.Reference:
						return new ExcelCalcValue(4);
					case ExcelCalcErrorCode.Name:
						return new ExcelCalcValue(5);
					case ExcelCalcErrorCode.Num:
						return new ExcelCalcValue(6);
					case ExcelCalcErrorCode.NA:
						return new ExcelCalcValue(7);
				}
            }
            // This is reached both for a non-error argument and for an error whose code is not one
            // of the seven cases above. Both give #N/A.
            return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
        }

        public override string Name
        {
            get
            {
                // The registered name has no dot, unlike the ERROR.TYPE spelling in the class
                // summary.
                return "errortype";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 1;
            }
        }
    }

	/// <summary>
	/// ISERR(value)
	/// </summary>
    internal class UltraCalcFunctionIsErr : BuiltInFunctionBase
    {
        /// <summary>
        /// Evaluates the function.
        /// </summary>
        /// <param name="numberStack">The number stack.</param>
        /// <param name="argumentCount">The argument count.</param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue value = numberStack.Pop();
            
            bool bValue;
            // Every error code except NA counts as true. So ISERR of #N/A is false, ISERR of a Div
            // error is true, and any non-error is false.
            if (value.IsError)
                bValue = ExcelCalcErrorCode.NA != value.ToErrorValue().Code;
            else
                bValue = false;

            return new ExcelCalcValue(bValue);
        }

        public override string Name
        {
            get
            {
                return "iserr";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 1;
            }
        }
    }

	/// <summary>
	/// ISNA(value)
	/// </summary>
	internal class UltraCalcFunctionIsNa : BuiltInFunctionBase
    {
        /// <summary>
        /// Evaluates the function.
        /// </summary>
        /// <param name="numberStack">The number stack.</param>
        /// <param name="argumentCount">The argument count.</param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue value = numberStack.Pop();
            
            bool bValue;
            // Among errors this is the exact complement of ISERR: only the NA code gives true.
            if (value.IsError)
                bValue = ExcelCalcErrorCode.NA == value.ToErrorValue().Code;
            else
                bValue = false;

            return new ExcelCalcValue(bValue);
        }

        public override string Name
        {
            get
            {
                return "isna";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 1;
            }
        }
    }

    /// <summary>
    /// ISNUMBER(value)
    /// </summary>
    internal class UltraCalcFunctionIsNumber : BuiltInFunctionBase
    {
        /// <summary>
        /// Evaluates the function.
        /// </summary>
        /// <param name="numberStack">The number stack.</param>
        /// <param name="argumentCount">The argument count.</param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            int o = numberStack.Count();
            ExcelCalcValue value = numberStack.Pop();

            // An empty value is answered false directly, without trying a conversion.
            if (value.IsNull)
                return new ExcelCalcValue(false);

            double dValue;
            return new ExcelCalcValue(value.ToDouble(out dValue));
        }

        public override string Name
        {
            get
            {
                return "isnumber";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 1;
            }
        }
    }
}
