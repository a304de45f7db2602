namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// COVARIANCE.S(array1, array2): the covariance of the pairs of numbers, divided by the number of pairs
	/// less one (the sample form); a single pair gives #DIV/0!.
	/// </summary>
	internal class UltraCalcFunctionCovarianceS : UltraCalcFunctionCovar
	{
		#region Methods

		#region Protected

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return UltraCalcFunctionCovar.Evaluate(numberStack, argumentCount, true);
		}

		#endregion //Protected

		#endregion //Methods

		#region Properties

		#region Public

		public override string Name { get { return "covariance.s"; } }

		#endregion //Public

		#endregion //Properties
	}
}
