using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// SIGN(number): Returns 1 for a positive number, 0 for zero and -1 for a negative number.
	/// </summary>
	internal class UltraCalcFunctionSign : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) => new ExcelCalcValue((double)Math.Sign(d)));
		}

		public override string Name => "sign";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
