namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// COVARIANCE.P(array1, array2): the covariance of the pairs of numbers, divided by the number of pairs
	/// (the population form; COVAR under its Excel 2010 name).
	/// </summary>
	internal class UltraCalcFunctionCovarianceP : UltraCalcFunctionCovar
	{
		#region Properties

		#region Public

		public override string Name { get { return "covariance.p"; } }

		#endregion //Public

		#endregion //Properties
	}
}
