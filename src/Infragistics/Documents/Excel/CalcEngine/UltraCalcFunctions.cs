/*
 * Implements the <=, > and >= comparison operators and the ^ exponent operator for the calc
 * engine. Each Evaluate pops exactly two values, the right operand first and then the left, so it
 * ignores argumentCount and relies on MinArgs and MaxArgs both being 2. An error in the left
 * operand takes precedence over one in the right. Otherwise the comparisons test the sign of
 * ExcelCalcValue.CompareTo(left, right), and the exponent raises left to the power of right. All
 * four take and return plain values, accept intermediate result arrays for every parameter and
 * report themselves as operators.
 */
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.CalcEngine
{


	#region UltraCalcFunctionLE Class

	internal class UltraCalcFunctionLE : BuiltInFunctionBase
	{





		#region Infrastructure

		/// <summary>
		/// For 3 &lt;= 5 the 5 is popped into argument1 and the 3 into argument2, and the result is
		/// true when CompareTo(3, 5) is zero or negative.
		/// </summary>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue argument1 = numberStack.Pop();
			ExcelCalcValue argument2 = numberStack.Pop();

			// Rewrapped as a new value holding the same error, whereas the XL reference operators
			// return the popped value as is.
			if (argument2.IsError)
				return new ExcelCalcValue(argument2.ToErrorValue());

			if (argument1.IsError)
				return new ExcelCalcValue(argument1.ToErrorValue());

			return new ExcelCalcValue(ExcelCalcValue.CompareTo(argument2, argument1) <= 0);
		} // Evaluate()



		public override string Name => "<=";

		public override int MinArgs => 2;

		public override int MaxArgs => 2;

		// 2 parameters can be intermediate result arrays.
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// True for every index and either flag, so both operands accept intermediate result
			// arrays whatever their origin.
			return true;
		} // DoesParameterAllowIntermediateResultArray( parameterIndex, isCreatedFromRegionReference )

		#endregion // Infrastructure



		#region BuiltInFunctionBase implementation

		#region GetExpectedParameterClass

		/// <summary>
		/// Indexes other than 0 and 1 defer to the base class.
		/// </summary>
		internal override TokenClass GetExpectedParameterClass(int index)
		{
			// Parameters 1 and 2 are values
			//
			if (index == 0 || index == 1)
				return TokenClass.Value;

			return base.GetExpectedParameterClass(index);
		} // GetExpectedParameterClass

		#endregion // GetExpectedParameterClass

		internal override bool IsOperator
        {
            get { return true; }
        }

        #region ReturnTokenClass

        internal override TokenClass ReturnTokenClass
        {
            get { return TokenClass.Value; }
        }

        #endregion // ReturnTokenClass

        #endregion // BuiltInFunctionBase implementation

    } // UltraCalcFunctionLE

	#endregion // UltraCalcFunctionLE Class



	#region UltraCalcFunctionGT Class

	internal class UltraCalcFunctionGT : BuiltInFunctionBase
	{





		#region Infrastructure

		/// <summary>
		/// For 5 &gt; 3, argument1 holds 3 and argument2 holds 5; the comparison runs argument2
		/// against argument1, so swapping them would invert the result.
		/// </summary>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue argument1 = numberStack.Pop();
			ExcelCalcValue argument2 = numberStack.Pop();

			// Checked before argument1, so when both sides are errors the left one is reported.
			if (argument2.IsError)
				return new ExcelCalcValue(argument2.ToErrorValue());

			if (argument1.IsError)
				return new ExcelCalcValue(argument1.ToErrorValue());

			// Strictly positive only, so equal values give false.
			return new ExcelCalcValue(ExcelCalcValue.CompareTo(argument2, argument1) > 0);
		} // Evaluate()



		public override string Name => ">";

		public override int MinArgs => 2;

		public override int MaxArgs => 2;

		// 2 parameters can be intermediate result arrays.
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		} // DoesParameterAllowIntermediateResultArray( parameterIndex, isCreatedFromRegionReference )

		#endregion // Infrastructure



		#region GetExpectedParameterClass

		internal override TokenClass GetExpectedParameterClass(int index)
		{
			// Parameters 1 and 2 are values
			//
			if (index == 0 || index == 1)
				return TokenClass.Value;

			return base.GetExpectedParameterClass(index);
		} // GetExpectedParameterClass

		#endregion // GetExpectedParameterClass

		#region ReturnTokenClass

		internal override TokenClass ReturnTokenClass => TokenClass.Value;

		#endregion // ReturnTokenClass

		internal override bool IsOperator
        {
            get { return true; }
        }

    } // UltraCalcFunctionGT

	#endregion // UltraCalcFunctionGT Class



	#region UltraCalcFunctionGE Class

	internal class UltraCalcFunctionGE : BuiltInFunctionBase
	{





		#region Infrastructure

		/// <summary>
		/// Same pop order as the other operators: argument2 is the left operand.
		/// </summary>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue argument1 = numberStack.Pop();
			ExcelCalcValue argument2 = numberStack.Pop();

			if (argument2.IsError)
				return new ExcelCalcValue(argument2.ToErrorValue());

			if (argument1.IsError)
				return new ExcelCalcValue(argument1.ToErrorValue());

			// Equal values give true here, unlike >.
			return new ExcelCalcValue(ExcelCalcValue.CompareTo(argument2, argument1) >= 0);
		} // Evaluate()



		public override string Name => ">=";

		public override int MinArgs => 2;

		public override int MaxArgs => 2;

		// 2 parameters can be intermediate result arrays.
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		} // DoesParameterAllowIntermediateResultArray( parameterIndex, isCreatedFromRegionReference )

		#endregion // Infrastructure



		#region BuiltInFunctionBase implementation

		#region GetExpectedParameterClass

		internal override TokenClass GetExpectedParameterClass(int index)
		{
			// Parameters 1 and 2 are values
			//
			if (index == 0 || index == 1)
				return TokenClass.Value;

			return base.GetExpectedParameterClass(index);
		} // GetExpectedParameterClass

		#endregion // GetExpectedParameterClass

		internal override bool IsOperator
        {
            get { return true; }
        }

        #region ReturnTokenClass

        internal override TokenClass ReturnTokenClass
        {
            get { return TokenClass.Value; }
        }

        #endregion // ReturnTokenClass

        #endregion // BuiltInFunctionBase implementation

    } // UltraCalcFunctionGE

	#endregion // UltraCalcFunctionGE Class



	#region UltraCalcFunctionExpon Class

	internal class UltraCalcFunctionExpon : BuiltInFunctionBase
	{





		#region Infrastructure

		/// <summary>
		/// Errors are checked before numeric conversion, so an error operand keeps its own code
		/// instead of becoming #VALUE!.
		/// </summary>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
            ExcelCalcValue argument1 = numberStack.Pop();
			ExcelCalcValue argument2 = numberStack.Pop();

			if (argument2.IsError)
				return new ExcelCalcValue(argument2.ToErrorValue());

			if (argument1.IsError)
				return new ExcelCalcValue(argument1.ToErrorValue());

			double value1, value2;
			if (!argument1.ToDouble(out value1) || !argument2.ToDouble(out value2))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			double result;

			// Base is the left operand: for 2^3, value2 = 2 and value1 = 3, giving 8. Math.Pow
			// results such as NaN or infinity become #NUM!.
			result = System.Math.Pow(value2, value1);

			// 0 to a negative power divides by zero.
			if (value2 == 0 && value1 < 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));

			// Must follow the zero-base test because Math.Pow(0, -1) is positive infinity, which
			// would otherwise be reported as #NUM! instead of #DIV/0!. A negative base with a
			// fractional power, as in (-8)^0.5, makes Math.Pow return NaN and ends here.
			if (double.IsNaN(result) || double.IsInfinity(result))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			return new ExcelCalcValue(result);
		} // Evaluate()



		public override string Name => "^";

		public override int MinArgs => 2;

		public override int MaxArgs => 2;

		// 2 parameters can be intermediate result arrays.
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		} // DoesParameterAllowIntermediateResultArray( parameterIndex, isCreatedFromRegionReference )

		#endregion // Infrastructure



		#region BuiltInFunctionBase implementation

		#region GetExpectedParameterClass

		internal override TokenClass GetExpectedParameterClass(int index)
		{
			// Parameters 1 and 2 are values
			//
			if (index == 0 || index == 1)
				return TokenClass.Value;

			return base.GetExpectedParameterClass(index);
		} // GetExpectedParameterClass

		#endregion // GetExpectedParameterClass

		internal override bool IsOperator
        {
            get { return true; }
        }

        #region ReturnTokenClass

        internal override TokenClass ReturnTokenClass
        {
            get { return TokenClass.Value; }
        }

        #endregion // ReturnTokenClass

        #endregion // BuiltInFunctionBase implementation

    } // UltraCalcFunctionExpon

	#endregion // UltraCalcFunctionExpon Class
}
