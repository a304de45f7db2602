using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// NOT(logical): reverses a logical value; an error passes through, text that is no logical value gives #VALUE!.
	/// </summary>
	internal class UltraCalcFunctionNot : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value = numberStack.Pop();
			if (value.IsError)
				return new ExcelCalcValue(value.ToErrorValue());

			bool result;
			try
			{
				result = value.ToBoolean();
			}
			catch (FormatException)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			return new ExcelCalcValue(!result);
		}

		public override string Name => "not";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
