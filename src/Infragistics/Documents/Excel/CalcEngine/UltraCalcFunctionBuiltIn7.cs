using System;
using System.Runtime.CompilerServices;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// ISEVEN(expression)
    /// </summary>
    internal class UltraCalcFunctionIsEven : BuiltInFunctionBase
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

            // If an error was passed in then as soon as we are done popping that error off, 
            // simply propagate it up.
            //
            if (value.IsError)
                return new ExcelCalcValue(value.ToErrorValue());

            double dValue;
            // A value that cannot be converted gives #NUM!. Errors have already been passed
            // through unchanged above.
            if (!value.ToDouble(out dValue))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }
            // Truncating first keeps the rule for fractions and negatives. For example, 2.7 becomes
            // 2 and is even, and -1.5 becomes -1 and is odd.
            dValue = Math.Truncate(dValue);
            return new ExcelCalcValue(0 == (dValue % 2.0));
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
                return "iseven";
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
                return 1;
            }
        }
    }

	/// <summary>
	/// ISODD(expression)
	/// </summary>
	internal class UltraCalcFunctionIsOdd : BuiltInFunctionBase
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

            // If an error was passed in then as soon as we are done popping that error off, 
            // simply propagate it up.
            //
            if (value.IsError)
                return new ExcelCalcValue(value.ToErrorValue());

            double dValue;
            if (!value.ToDouble(out dValue))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }
            dValue = Math.Truncate(dValue);
            // In C# the % operator keeps the sign of the dividend, so negative odd numbers give
            // -1. For example, Truncate(-3.2)=-3 gives -1, while -4 gives 0, which is why both 1 and
            // -1 count as odd.
            int iMod = (int)(dValue % 2.0);
			return new ExcelCalcValue(1 == iMod || -1 == iMod);
        }

        public override string Name
        {
            get
            {
                return "isodd";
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
