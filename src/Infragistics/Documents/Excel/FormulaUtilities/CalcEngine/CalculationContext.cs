using System.Diagnostics.CodeAnalysis;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
    [SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags")]
    [SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
    internal struct CalculationContext
    {
        // We only need to maintain the expected token class so we don't breach the boundaries of a formula's reference.
        // Nothing else needs to be maintained, so we can do this rather than modifying the ReferenceCountStack.
        public TokenClass ExpectedTokenClass;
        public ExcelCalcNumberStack NumberStack;
        // True when the value of the reference has been or will be requested for calculation;
        // false when only the reference itself is used and no value is desired.
        public bool WillUseValueInCalculations;

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public CalculationContext(ExcelCalcNumberStack numberStack, TokenClass expectedParameterClass)
        {
            this.ExpectedTokenClass = expectedParameterClass;
            this.NumberStack = numberStack;
            // Starts false. The caller sets it when the value is needed, and GetValue requires it
            // before registering dynamic references.
            this.WillUseValueInCalculations = false;
        }

        public static IExcelCalcReference GetFormulaOwner(ref CalculationContext calculationContext)
        {
            // Null when no number stack is attached, as in a default-constructed context.
            if (calculationContext.NumberStack == null)
                return null;

            return calculationContext.NumberStack.FormulaOwner;
        }
    }
}
