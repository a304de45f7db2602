/*
 * Averages the values whose criteria cells match by dividing the conditional total by the match
 * count, giving #DIV/0! when nothing matched.
 */
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionAverageIf : UltraCalcConditionalFunctionBase
	{
		protected override ExcelCalcValue GetReturnValue( double totalValue, int valueCount )
		{
			if (valueCount == 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));

			return new ExcelCalcValue(totalValue / valueCount);
		}


		public override string Name
		{
			get { return "averageif"; }
		}
	}
}
