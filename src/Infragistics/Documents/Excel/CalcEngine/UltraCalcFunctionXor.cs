/*
 * Evaluates XOR over any number of arguments by counting how many are true. The result is TRUE
 * when that count is odd, so TRUE, FALSE, TRUE gives FALSE.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionXor : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			int num = 0;
			System.Collections.Generic.List<ExcelCalcValue> valueList = CalcFunctionUtilities.GetValueList(argumentCount);
			// The pooled list is handed back in finally on every exit, including the early error
			// returns.
			try
			{
				GetArgumentsInOrder(valueList, numberStack, argumentCount, skipEmptyValues: true);
				// Empty values are skipped, so arguments that are all empty return #VALUE!.
				if (valueList.Count == 0)
				{
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
				}
				for (int i = 0; i < valueList.Count; i++)
				{
					ExcelCalcValue excelCalcValue = valueList[i];
					// The first error in argument order is returned at once, and later arguments
					// are not checked.
					if (excelCalcValue.IsError)
					{
						return new ExcelCalcValue(excelCalcValue.ToErrorValue());
					}
					bool flag;
					if (excelCalcValue.IsString)
					{
						// Text counts only if bool.TryParse accepts it, as with "true" or "FALSE".
						// Any other text returns #VALUE!.
						if (!bool.TryParse(excelCalcValue.ToString(), out flag))
						{
							return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
						}
					}
					else
					{
						flag = excelCalcValue.ToBoolean();
					}
					if (flag)
					{
						num++;
					}
				}
				return new ExcelCalcValue(num % 2 != 0);
			}
			finally
			{
				CalcFunctionUtilities.CacheValueList(valueList);
			}
		}

		public override int MaxArgs => int.MaxValue;

		public override int MinArgs => 1;

		public override string Name => "xor";

		/// <summary>
		/// Parameters built from a region reference do not accept intermediate result arrays, and
		/// all other parameters do.
		/// </summary>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return !isCreatedFromRegionReference;
		}
	}
}
