/*
 * Returns the number of areas in a reference argument, as the length of its array proxy group.
 * Errors pass through and any other non-reference gives #VALUE!; the argument is never
 * dereferenced, so Evaluate sees the reference itself.
 */
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionAreas : BuiltInFunctionBase
    {
		internal override bool WillParameterBeDereferenced( int parameterIndex )
		{
			return false;
		}

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue item = numberStack.Pop();
			if (!item.IsReference)
			{
				if (item.IsError)
					return item;

				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			return new ExcelCalcValue(item.ToArrayProxyGroup(false).Length);
        }


        public override string Name
        {
            get { return "areas"; }
        }


        public override int MinArgs
        {
            get { return 1; }
        }


        public override int MaxArgs
        {
            get { return 1; }
        }
    }
}
