namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// COVARIANCE.P(array1, array2): the population covariance, as COVAR.
	/// </summary>
	internal class UltraCalcFunctionCovarianceP : UltraCalcFunctionCovar
	{
		public override string Name
		{
			get { return "covariance.p"; }
		}
	}
}
