/*
 * Registers the variance functions "var.s", "vara", "varp", "var.p" and "varpa", each accepting
 * one to int.MaxValue arguments. Each one passes its arguments through
 * CalcFunctionUtilities.Calculate, which gathers them into a list of doubles. That list goes to
 * UltraCalcFunctionVar.Evaluate along with a boolean, which is true for "var.s" and "vara" and
 * false for the three "p" variants. The "a" variants also add the TextObjects and Blanks flags,
 * which change which entries reach the list.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Unlike the standard-deviation base, this class does not override
    /// DoesParameterAllowIntermediateResultArray, so region-reference parameters follow the
    /// inherited behaviour.
    /// </summary>
    internal abstract class UltraCalcFunctionVarBase : BuiltInFunctionBase
    {
        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return int.MaxValue; }
        }
    }

    internal class UltraCalcFunctionVar_S : UltraCalcFunctionVarBase
    {
        #region Evaluate

        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            // Only the default argument flags are used, and true is passed to the shared variance
            // routine.
            return CalcFunctionUtilities.Calculate( numberStack,
                                                    argumentCount,
                                                    CalcArgumentFlags.FunctionDefaults,
                                                    delegate( List<double> l ) { return UltraCalcFunctionVar.Evaluate( l, true ); } );
        }

        #endregion // Evaluate

        #region Name

        public override string Name
        {
            get { return "var.s"; }
        }

        #endregion // Name
    }

    internal class UltraCalcFunctionVarA : UltraCalcFunctionVarBase
    {
        #region Evaluate

        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            // The TextObjects and Blanks flags widen what Calculate collects; the Evaluate call
            // itself is the same as for "var.s".
            return CalcFunctionUtilities.Calculate( numberStack,
                                                    argumentCount,
                                                    CalcArgumentFlags.FunctionDefaults |
                                                    CalcArgumentFlags.TextObjects |
                                                    CalcArgumentFlags.Blanks,
                                                    delegate( List<double> l ) { return UltraCalcFunctionVar.Evaluate( l, true ); } );
        }

        #endregion // Evaluate

        #region Name

        public override string Name
        {
            get { return "vara"; }
        }

        #endregion // Name
    }

    internal class UltraCalcFunctionVarP : UltraCalcFunctionVarBase
    {
        #region Evaluate

        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            // Passing false is the only difference from "var.s".
            return CalcFunctionUtilities.Calculate( numberStack,
                                                    argumentCount,
                                                    CalcArgumentFlags.FunctionDefaults,
                                                    delegate( List<double> l ) { return UltraCalcFunctionVar.Evaluate( l, false ); } );
        }

        #endregion // Evaluate

        #region Name

        public override string Name
        {
            get { return "varp"; }
        }

        #endregion // Name
    }

    internal class UltraCalcFunctionVar_P : UltraCalcFunctionVarBase
    {
        #region Evaluate

        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            // This code is the same as the "varp" variant above, registered under a second name.
            return CalcFunctionUtilities.Calculate( numberStack,
                                                    argumentCount,
                                                    CalcArgumentFlags.FunctionDefaults,
                                                    delegate( List<double> l ) { return UltraCalcFunctionVar.Evaluate( l, false ); } );
        }

        #endregion // Evaluate

        #region Name

        public override string Name
        {
            get { return "var.p"; }
        }

        #endregion // Name
    }

    internal class UltraCalcFunctionVarPA : UltraCalcFunctionVarBase
    {
        #region Evaluate

        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            // This combines the extended flags of "vara" with the false flag of the "p" variants.
            return CalcFunctionUtilities.Calculate( numberStack,
                                                    argumentCount,
                                                    CalcArgumentFlags.FunctionDefaults |
                                                    CalcArgumentFlags.TextObjects |
                                                    CalcArgumentFlags.Blanks,
                                                    delegate( List<double> l ) { return UltraCalcFunctionVar.Evaluate( l, false ); } );
        }

        #endregion // Evaluate

        #region Name

        public override string Name
        {
            get { return "varpa"; }
        }

        #endregion // Name
    }
}
