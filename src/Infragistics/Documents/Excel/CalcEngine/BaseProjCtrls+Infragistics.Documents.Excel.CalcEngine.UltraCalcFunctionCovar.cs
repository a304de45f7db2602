/*
 * Computes the covariance of two number matrices. The mean of each is taken, the products of
 * paired deviations are summed, and the sum is divided by the count, or by count minus one when
 * the shared overload is called with isSample true.
 */
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionCovar : UltraCalcFunctionTwoMatrixFunction
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return Evaluate(numberStack, argumentCount, false);
		}



		static internal ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount, bool isSample)
		{
			ExcelCalcErrorValue error;
			double[,] elements;
			double[,] otherElements;
			UltraCalcFunctionTwoMatrixFunction.GetArguments(numberStack, out error, out elements, out otherElements);
			if (error != null)
				return new ExcelCalcValue(error);

			int count;
			double totalOfElements;
			double totalOfOtherElements;
			UltraCalcFunctionTwoMatrixFunction.GetTotals(elements, otherElements, out count, out totalOfElements, out totalOfOtherElements);

			// No values, or a single value for a sample, gives #DIV/0!.
			if (count == 0 || (count == 1 && isSample))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));

			double average1 = totalOfElements / count;
			double average2 = totalOfOtherElements / count;

			double sumOfProducts = UltraCalcFunctionTwoMatrixFunction.SumElements(elements, otherElements,
				(element1, element2) => (element1 - average1) * (element2 - average2));

			// For example, 1, 2, 3 paired with 2, 4, 6 has means 2 and 4 and a product sum of 4,
			// giving 4/3 here and 2 as a sample.
			return new ExcelCalcValue(sumOfProducts / (count - ((isSample == false) ? 0 : ((double)1))));
		}

		public override string Name
		{
			get { return "covar"; }
		}
	}
}
