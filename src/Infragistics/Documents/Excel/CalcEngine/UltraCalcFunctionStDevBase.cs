/*
 * Registers the standard-deviation functions "stdev.s", "stdeva", "stdevp", "stdev.p" and
 * "stdevpa". All five accept one or more arguments and share a base that limits when intermediate
 * result arrays are allowed. Each one passes its arguments through
 * CalcFunctionUtilities.Calculate, which flattens them into a list of doubles. The list is then
 * handed to UltraCalcFunctionStdev.Evaluate together with a boolean. The functions differ in two
 * ways only: the boolean is true for "stdev.s" and "stdeva" and false for the three "p" variants,
 * and the "a" variants add the TextObjects and Blanks argument flags.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// This base fixes the argument range at one to int.MaxValue for every standard-deviation
    /// function derived from it.
    /// </summary>
    internal abstract class UltraCalcFunctionStDevBase : BuiltInFunctionBase
    {
        #region MinArgs

        public override int MinArgs
        {
            get { return 1; }
        }

        #endregion // MinArgs

        #region MaxArgs

        public override int MaxArgs
        {
            get { return int.MaxValue; }
        }

        #endregion // MaxArgs

        #region DoesParameterAllowIntermediateResultArray

        /// <summary>
        /// An intermediate result array is allowed for a parameter only when that parameter did not
        /// come from a region reference.
        /// </summary>
        protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
        {
            // the stdev functions use a different approach to convert a region reference to a value. Since the
            // reference can contains null, string or boolean values, the conversion process will not generate an
            // array type if the reference points to a region.
            return ( false == isCreatedFromRegionReference );
        }

        #endregion // DoesParameterAllowIntermediateResultArray
    }

    internal class UltraCalcFunctionStDev_S : UltraCalcFunctionStDevBase
    {
        #region Evaluate

        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            // Only the default argument flags are used here, which is the only difference from the
            // "stdeva" variant below.
            return CalcFunctionUtilities.Calculate( numberStack,
                                                    argumentCount,
                                                    CalcArgumentFlags.FunctionDefaults,
                                                    delegate( List<double> l ) { return UltraCalcFunctionStdev.Evaluate( l, true ); } );
        }

        #endregion // Evaluate

        #region Name

        public override string Name
        {
            get { return "stdev.s"; }
        }

        #endregion // Name
    }

    internal class UltraCalcFunctionStDevA : UltraCalcFunctionStDevBase
    {
        #region Evaluate

        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            // The TextObjects and Blanks flags are added to the defaults. This changes which
            // entries Calculate places in the list; the Evaluate call itself is the same as for
            // "stdev.s".
            return CalcFunctionUtilities.Calculate( numberStack,
                                                    argumentCount,
                                                    CalcArgumentFlags.FunctionDefaults |
                                                    CalcArgumentFlags.TextObjects |
                                                    CalcArgumentFlags.Blanks,
                                                    delegate( List<double> l ) { return UltraCalcFunctionStdev.Evaluate( l, true ); } );
        }

        #endregion // Evaluate

        #region Name

        public override string Name
        {
            get { return "stdeva"; }
        }

        #endregion // Name
    }

    internal class UltraCalcFunctionStDevP : UltraCalcFunctionStDevBase
    {
        #region Evaluate

        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            // Passing false is the only difference from "stdev.s".
            return CalcFunctionUtilities.Calculate( numberStack,
                                                    argumentCount,
                                                    CalcArgumentFlags.FunctionDefaults,
                                                    delegate( List<double> l ) { return UltraCalcFunctionStdev.Evaluate( l, false ); } );
        }

        #endregion // Evaluate

        #region Name

        public override string Name
        {
            get { return "stdevp"; }
        }

        #endregion // Name
    }

    internal class UltraCalcFunctionStDev_P : UltraCalcFunctionStDevBase
    {
        #region Evaluate

        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            // This code is the same as the "stdevp" variant above, just registered under a second
            // name.
            return CalcFunctionUtilities.Calculate( numberStack,
                                                    argumentCount,
                                                    CalcArgumentFlags.FunctionDefaults,
                                                    delegate( List<double> l ) { return UltraCalcFunctionStdev.Evaluate( l, false ); } );
        }

        #endregion // Evaluate

        #region Name

        public override string Name
        {
            get { return "stdev.p"; }
        }

        #endregion // Name
    }

    internal class UltraCalcFunctionStDevPA : UltraCalcFunctionStDevBase
    {
        #region Evaluate

        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            // This combines the extended flags of "stdeva" with the false flag of the "p"
            // variants.
            return CalcFunctionUtilities.Calculate( numberStack,
                                                    argumentCount,
                                                    CalcArgumentFlags.FunctionDefaults |
                                                    CalcArgumentFlags.TextObjects |
                                                    CalcArgumentFlags.Blanks,
                                                    delegate( List<double> l ) { return UltraCalcFunctionStdev.Evaluate( l, false ); } );
        }

        #endregion // Evaluate

        #region Name

        public override string Name
        {
            get { return "stdevpa"; }
        }

        #endregion // Name
    }
}
