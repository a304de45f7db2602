/*
 * Computes the correlation of two numeric matrices taken from the stack. GetArguments yields both
 * arrays or an error, GetTotals gives the pair count and both sums, and SumElements folds squares
 * and cross products into sums of deviations. The result is the cross deviation divided by the
 * square root of the product of the two deviations.
 */
using System;
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionCorrel : UltraCalcFunctionTwoMatrixFunction
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcErrorValue error;
            double[,] elements;
            double[,] otherElements;
            // An error from either argument is returned before any arithmetic is done.
            UltraCalcFunctionTwoMatrixFunction.GetArguments(numberStack, out error, out elements, out otherElements);
            if (error != null)
            {
                return new ExcelCalcValue(error);
            }
            int count;
            double total;
            double otherTotal;
            UltraCalcFunctionTwoMatrixFunction.GetTotals(elements, otherElements, out count, out total, out otherTotal);
            double sumOfSquares = UltraCalcFunctionTwoMatrixFunction.SumElements(elements, element => element * element);
            double otherSumOfSquares = UltraCalcFunctionTwoMatrixFunction.SumElements(otherElements, element => element * element);
            // Sums of squared deviations from the single-pass formula: values 1,2,3 give 14 - 36/3
            // = 2.
            double deviation = sumOfSquares - (total * total) / count;
            double otherDeviation = otherSumOfSquares - (otherTotal * otherTotal) / count;
            // Pairs (1,2),(2,4),(3,6) give 28 - 6*12/3 = 4, with deviations 2 and 8.
            double crossDeviation = UltraCalcFunctionTwoMatrixFunction.SumElements(elements, otherElements, (element1, element2) => element1 * element2) - (total * otherTotal) / count;
            // A constant series has zero spread, so the correlation is undefined and gives
            // #DIV/0!.
            if ((count == 0) || (deviation == 0.0) || (otherDeviation == 0.0))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));
            }
            // Gives a result between -1 and 1.
            double x = crossDeviation / (Math.Sqrt(deviation) * Math.Sqrt(otherDeviation));
            // For those pairs 4 / (sqrt 2 * sqrt 8) = 1, as expected for perfectly linear data.
            return new ExcelCalcValue(x);
        }


        public override string Name
        {
            get { return "correl"; }
        }
    }
}
