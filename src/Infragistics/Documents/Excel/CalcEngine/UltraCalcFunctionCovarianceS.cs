namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// COVARIANCE.S(array1, array2): the sample covariance (divided by one less than the number of pairs); fewer
	/// than two pairs give #DIV/0!.
	/// </summary>
	internal class UltraCalcFunctionCovarianceS : UltraCalcFunctionCovar
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return UltraCalcFunctionCovar.Evaluate(numberStack, argumentCount, true);
		}

		public override string Name
		{
			get { return "covariance.s"; }
		}
	}
}
