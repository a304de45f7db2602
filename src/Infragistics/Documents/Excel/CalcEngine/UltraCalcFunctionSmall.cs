/*
 * Implements "small" and "large", which return the n-th smallest or n-th largest numeric value of
 * an array. Both functions share the static Calculate method. It pops n and the array, gathers
 * only the numeric entries, sorts them in ascending order and converts n into a zero-based index.
 * "large" reuses Calculate with the large flag set, so the classes share no state.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionSmall : BuiltInFunctionBase
    {
        internal static ExcelCalcValue Calculate( ExcelCalcNumberStack numberStack, bool large )
        {
            ExcelCalcValue k = numberStack.Pop( );
            ExcelCalcValue hare = numberStack.Pop( );

            if ( k.IsError )
                return new ExcelCalcValue( k.ToErrorValue( ) );

            double n = k.ToDouble( );

            List<double> values = new List<double>( );

            ExcelCalcValue errorValue = CalcArgumentHelper.AddValue( hare,
																	 CalcArgumentSource.Direct,
																	 CalcArgumentFlags.EnumerableNumericOnlyFlags,
																	 values.Add );

            if ( errorValue != null )
                return errorValue;

            // The position must be at least 1 and no more than the number of numeric values found;
            // otherwise the result is #NUM!.
            if ( n < 1 )
                return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

            if ( values.Count == 0 || n > values.Count )
                return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

            values.Sort( );
            // Both branches produce a zero-based index into the ascending list. With 5 values and
            // n = 1, large gives index 5 - 1 = 4, the maximum, and small gives index 0, the
            // minimum.
            if ( large )
                n = values.Count - n;
            else
                n -= 1;

            // Any fractional index is truncated by the cast.
            double result = values[ ( int )n ];

            return new ExcelCalcValue( result );
        }

        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            return Calculate( numberStack, false );
        }

        public override int MaxArgs
        {
            get { return 2; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override string Name
        {
            get { return "small"; }
        }
    }

    internal class UltraCalcFunctionLarge : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            return UltraCalcFunctionSmall.Calculate( numberStack, true );
        }

        public override int MaxArgs
        {
            get { return 2; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override string Name
        {
            get { return "large"; }
        }
    }
}
