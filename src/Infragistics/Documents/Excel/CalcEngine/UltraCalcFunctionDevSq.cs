/*
 * Registers two spreadsheet functions, "devsq" and "sumsq", that each accept one or more arguments
 * and reduce them to a single number. Both hand the popped arguments to
 * CalcFunctionUtilities.Calculate with the default argument flags. Calculate flattens the
 * arguments into a list of doubles and invokes the delegate on that list. The delegate's result,
 * or an error value it builds, is what the function returns. Neither class keeps any state, so
 * each call depends only on the stack contents and the argument count.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// The "devsq" function handles the empty and single-value lists itself and hands every larger
    /// list to CalcFunctionUtilities.DevSq.
    /// </summary>
    internal class UltraCalcFunctionDevSq : BuiltInFunctionBase
    {
        #region Evaluate

        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            return CalcFunctionUtilities.Calculate( numberStack,
                                                    argumentCount,
                                                    CalcArgumentFlags.FunctionDefaults,
                                                    delegate( List<double> values )
                                                    {
                                                        // A list can be empty, for example when every
                                                        // argument was filtered out by the argument flags,
                                                        // so this returns #DIV/0! rather than a number.
                                                        if ( values.Count == 0 )
                                                            return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Div ) );
                                                        // A single value has no deviation from itself, so 0
                                                        // is returned directly without calling DevSq.
                                                        if ( values.Count == 1 )
                                                            return new ExcelCalcValue( 0d );
                                                        double retVal = CalcFunctionUtilities.DevSq( values );
                                                        return new ExcelCalcValue( retVal );
                                                    } );
        }

        #endregion // Evaluate

        #region Name

        public override string Name
        {
            get { return "devsq"; }
        }

        #endregion // Name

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
    }

    /// <summary>
    /// The "sumsq" function adds the squares of every collected value; for the values 3 and 4 the
    /// result is 9 + 16 = 25.
    /// </summary>
    internal class UltraCalcFunctionSumSq : BuiltInFunctionBase
    {
        #region Evaluate

        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            return CalcFunctionUtilities.Calculate( numberStack,
                                                    argumentCount,
                                                    CalcArgumentFlags.FunctionDefaults,
                                                    delegate( List<double> values )
                                                    {
                                                        // Unlike devsq, an empty list is not an error here
                                                        // and yields 0.
                                                        if ( values.Count == 0 )
                                                            return new ExcelCalcValue( 0d );
                                                        double retVal = 0;
                                                        for ( int i = 0; i < values.Count; i++ )
                                                            retVal += ( values[ i ] * values[ i ] );
                                                        return new ExcelCalcValue( retVal );
                                                    } );
        }

        #endregion // Evaluate

        #region Name

        public override string Name
        {
            get { return "sumsq"; }
        }

        #endregion // Name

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
    }
}
