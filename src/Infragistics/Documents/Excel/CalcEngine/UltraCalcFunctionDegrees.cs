/*
 * Converts radians to degrees for DEGREES: the one number from CalculateOneNumber is multiplied by
 * 180 and divided by Math.PI, so π gives 180 and 1 gives about 57.2958.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// DEGREES(number): Converts radians to degrees.
	/// </summary>
	internal class UltraCalcFunctionDegrees : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) => new ExcelCalcValue(d * 180.0 / Math.PI));
		}

		public override string Name => "degrees";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
