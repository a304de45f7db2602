/*
 * Returns ErfUtils.erf of one numeric argument, obtained through
 * CalcFunctionUtilities.CalculateOneNumber; there is no second limit, so exactly one argument is
 * allowed.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionErfPrecise : BuiltInFunctionBase
    {
        #region Base class overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            return CalcFunctionUtilities.CalculateOneNumber(numberStack, false,
                x =>
                {
                    // Example: an argument of 1 gives about 0.8427.
                    return new ExcelCalcValue(ErfUtils.erf(x));
                });
        }

        public override string Name
        {
            get { return "erf.precise"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }

        #endregion //Base class overrides
    }
}
