using System;
using System.Runtime.CompilerServices;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// asinh(number)
	/// </summary>
    internal class UltraCalcFunctionASinh : BuiltInFunctionBase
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

            // Wikipedia: Inverse hyperbolic functions
            double ret = Math.Log(dValue + Math.Sqrt(dValue * dValue + 1.0));
            return new ExcelCalcValue(ret);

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
                return "asinh";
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

		/// <summary>
		/// Called to determine if intermediate result arrays may be used.
		/// </summary>
		/// <param name="parameterIndex">The index of the parameter.</param>
		/// <param name="isCreatedFromRegionReference">Wheter the intermediate 
		/// result array was created by getting all cells in region reference.</param>
		/// <returns></returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}

	}

	/// <summary>
	/// atanh(number)
	/// </summary>
    internal class UltraCalcFunctionATanh : BuiltInFunctionBase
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
            double dRetValue;
            // Values of exactly ±1 are mapped straight to infinity, so the division below never
            // meets a zero denominator.
            if (1.0 == dValue)
                dRetValue = double.PositiveInfinity;
            else if (-1.0 == dValue)
                dRetValue = double.NegativeInfinity;
            else
                dRetValue = (Math.Log((1.0 + dValue) / (1.0 - dValue))) / 2.0;

            return new ExcelCalcValue(dRetValue);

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
                return "atanh";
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

		/// <summary>
		/// Called to determine if intermediate result arrays may be used.
		/// </summary>
		/// <param name="parameterIndex">The index of the parameter.</param>
		/// <param name="isCreatedFromRegionReference">Wheter the intermediate
		/// result array was created by getting all cells in region reference.</param>
		/// <returns></returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}
	}
}
