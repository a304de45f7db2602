/*
 * Counts the cells in a range that meet a criteria, with totalling switched off and no third
 * value-range argument, so MaxArgs is 2 and the total is ignored.
 */
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionCountIf : UltraCalcConditionalFunctionBase
	{
		protected override ExcelCalcValue GetReturnValue( double totalValue, int valueCount )
		{
			return new ExcelCalcValue(valueCount);
		}

		public override string Name
		{
			get { return "countif"; }
		}



		protected override bool ShouldTotalValues
		{
			get { return false; }
		}



		protected override bool SupportsFuncRangeArg
		{
			get { return false; }
		}
	}
}
