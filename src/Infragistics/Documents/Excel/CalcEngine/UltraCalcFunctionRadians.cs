/*
 * Converts an angle in degrees to radians by multiplying by pi/180; CalculateOneNumber reads the
 * number.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// RADIANS(number): Converts degrees to radians.
	/// </summary>
	internal class UltraCalcFunctionRadians : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// 180 gives pi, and 90 gives about 1.5708.
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) => new ExcelCalcValue(d * Math.PI / 180.0));
		}

		public override string Name => "radians";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
