using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionColumns : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// A non-reference value that is not an error falls through and is converted to an
			// array group.
			ExcelCalcValue item = numberStack.Pop();
			if (!item.IsReference && item.IsError)
				return item;

			ArrayProxy[] proxyGroup = item.ToArrayProxyGroup(false);
			// More than one area gives #REF!.
			if (proxyGroup.Length != 1)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));

			// Dimension 0 is columns, so B2:D5 gives 3.
			return new ExcelCalcValue(proxyGroup[0].GetLength(0));
		}


		public override string Name
		{
			get { return "columns"; }
		}


		public override int MinArgs
		{
			get { return 1; }
		}

        public override int MaxArgs
        {
            get { return 1; }
        }

		// This formula only uses the reference, it does not use any of the values within the reference.
		// It should not dereference it.
		internal override bool WillParameterBeDereferenced( int parameterIndex )
		{
			return false;
		}
	}
}
