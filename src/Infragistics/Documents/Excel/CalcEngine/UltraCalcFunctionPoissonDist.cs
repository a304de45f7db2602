/*
 * Shares all of the Poisson evaluation and argument limits, changing only the function name it
 * reports.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionPoissonDist : UltraCalcFunctionPoisson
	{
		#region Base class overrides

		public override string Name
		{
			get { return "poisson.dist"; }
		}

        #endregion //Base class overrides
    }
}
