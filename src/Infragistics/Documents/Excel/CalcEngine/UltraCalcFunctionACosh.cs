/*
 * Computes the inverse hyperbolic cosine of its one argument. An error argument is passed straight
 * through. An argument that cannot become a double, or one below 1, gives a Num error. Any other
 * value goes through the closed-form logarithm.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Represents the 'ACOSH' function
	/// </summary>
	internal class UltraCalcFunctionACosh : BuiltInFunctionBase
	{
		#region Methods
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue numberValue = numberStack.Pop();

			if (numberValue.IsError)
				return new ExcelCalcValue(numberValue.ToErrorValue());

			double number;
			if (!numberValue.ToDouble(out number))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			if (number < 1)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// ln(x + sqrt(x² − 1)). For example, 1 gives ln(1 + 0) = 0, and the check above keeps
			// the square root's operand from going negative.
			double result = System.Math.Log(number + System.Math.Sqrt(number * number - 1));
			return new ExcelCalcValue(result);
		}

		/// <summary>
		/// Allows an intermediate result array for the argument, whatever its source.
		/// </summary>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}

		#endregion

		#region Properties

		public override string Name { get { return "acosh"; } }
		public override int MinArgs { get { return 1; } }
		public override int MaxArgs { get { return 1; } }

		#endregion
	}
}
