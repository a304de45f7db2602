/*
 * Predicts a value for x from the linear fit of two matrices: GetCompareInfo supplies slope and
 * intercept, and the result is intercept + slope × x, so slope 2, intercept 1 and x 3 give 7.
 */
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionForecast : UltraCalcFunctionTwoMatrixFunction
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcErrorValue error;
			double[,] elements;
			double[,] otherElements;
			UltraCalcFunctionTwoMatrixFunction.GetArguments(numberStack, out error, out elements, out otherElements);
			// x is popped after GetArguments, and an error in x is returned ahead of any error
			// GetArguments reported.
			ExcelCalcValue item = numberStack.Pop();
			if (item.IsError)
				return item;

			double x = item.ToDouble();
			if (error != null)
				return new ExcelCalcValue(error);

			double firstInfo;double secondInfo;double slope;double intercept;
			UltraCalcFunctionTwoMatrixFunction.GetCompareInfo(elements, otherElements,
				out firstInfo, out secondInfo, out slope, out intercept,
				out error);

			if (error != null)
				return new ExcelCalcValue(error);

			return new ExcelCalcValue(intercept + (slope * x));
		}



		public override string Name
		{
			get { return "forecast"; }
		}


		public override int MinArgs
		{
			get { return 3; }
		}

		public override int MaxArgs
		{
			get { return 3; }
		}

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}
	}
}
