/*
 * Reuses the inherited erfc evaluation and one-argument limits, changing only the function name it
 * reports.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionErfcPrecise : UltraCalcFunctionErfc
    {
        #region Base class overrides

        public override string Name
        {
            get { return "erfc.precise"; }
        }

        #endregion //Base class overrides
    }
}
