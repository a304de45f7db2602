/*
 * Computes percentile and quartile values of a numeric array by sorting it and interpolating
 * linearly between neighbouring elements. Six registered functions share one static routine and
 * differ only in two flags. The quartile flag turns an integer quartile number into a fraction of
 * 0.25 steps. The exclusive flag narrows the valid k range and rescales k before the lookup. Each
 * function takes exactly two arguments, and k is popped first because it was pushed last.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal abstract class UltraCalcFunctionPercentileBase : BuiltInFunctionBase
    {
        internal static ExcelCalcValue Percentile( ExcelCalcNumberStack numberStack, bool exclusive, bool quartile )
        {
            // Which percentile to find, value of k
            ExcelCalcValue kValue = numberStack.Pop();
            // Array to compare for percentile, Array of array proxies
            ExcelCalcValue aValue = numberStack.Pop();

            // Only k is tested for an error here; errors inside the array surface later through
            // AddValue.
            if ( kValue.IsError )
                return new ExcelCalcValue( kValue.ToErrorValue() );

            double k = kValue.ToDouble( );
            // Quartile numbers are range-checked before conversion. The inclusive form accepts 0
            // up to but not including 5, and the exclusive form accepts 1 up to but not including
            // 4.
            if ( quartile )
            {
                if ( exclusive )
                {
                    if ( k < 1 || k >= 4 )
                        return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );
                }
                else
                {
                    if ( k < 0 || k >= 5 )
                        return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );
                }

                // The cast binds to k before the division, so any fraction is dropped first; for
                // example, a k of 2.7 becomes 2 and then 0.5.
                k = ( int )k/4.0;
            }
            else
            {
                if ( k < 0 || k > 1 )
                    return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

                // The exclusive percentile rejects the endpoints 0 and 1, which are still allowed
                // by the check above.
                if ( exclusive && ( k == 0 || k == 1 ) )
                    return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );
            }

            List<double> values = new List<double>( );
			ExcelCalcValue errorValue;

			// Only numeric entries are gathered from the array. A non-null errorValue is returned
			// at once as the function result.
			errorValue = CalcArgumentHelper.AddValue( aValue,
													  CalcArgumentSource.Direct,
													  CalcArgumentFlags.EnumerableNumericOnlyFlags,
													  values.Add );

			if ( errorValue != null )
				return errorValue;

			if ( values.Count == 0 )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

            // For the exclusive form, k must lie between 1/(n+1) and 1 - 1/(n+1). With 4 values
            // that range is [0.2, 0.8], and anything outside it yields #NUM!.
            double rank = 1.0 / ( values.Count + 1.0 );
            if ( exclusive )
            {
                if ( k < rank || k + rank > 1 )
                    return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );
            }

            // A single value is returned as-is whatever k is, because no interpolation is
            // possible.
            double result = values[0];
            if ( values.Count > 1 )
            {
                // The exclusive k is mapped onto [0, 1] before the lookup. With 4 values, rank =
                // 0.2, so k = 0.2 becomes 0 and k = 0.5 stays 0.5.
                if ( exclusive )
                    k = ( k - rank ) * ( 1.0 / ( 1 - rank * 2 ) );

                values.Sort( );
                rank = 1.0 / ( values.Count - 1.0 );
                // Here rank is the spacing between sorted positions and remainder is the
                // fractional position between index i and i + 1. For {10,20,30,40} with k = 0.5:
                // rank = 1/3, i = (int)1.5 = 1, remainder = 0.5, and the result is 20 + (30 - 20)
                // × 0.5 = 25.
                double remainder = ( k % rank ) / rank;

                int i = ( int )( ( values.Count - 1 ) * k );
                result = values[ i ];

                // When k is 1, i is the last index, so there is no next element and that value is
                // returned unchanged.
                if ( i < values.Count - 1 )
                {
                    if ( remainder != 0 )
                    {
                        result += ( values[ i + 1 ] - values[ i ] ) * remainder;
                    }
                }
            }

            return new ExcelCalcValue( result );
        }

        public override int MaxArgs
        {
            get { return 2; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }
    }

    internal class UltraCalcFunctionPercentile : UltraCalcFunctionPercentileBase
    {
        #region Evaluate

        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            return Percentile( numberStack, false, false );
        }

        #endregion // Evaluate

        #region Name

        public override string Name
        {
            get { return "percentile"; }
        }

        #endregion // Name
    }

    internal class UltraCalcFunctionPercentileInclusive : UltraCalcFunctionPercentileBase
    {
        #region Evaluate

        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            return Percentile( numberStack, false, false );
        }

        #endregion // Evaluate

        #region Name

        public override string Name
        {
            get { return "percentile.inc"; }
        }

        #endregion // Name
    }

    internal class UltraCalcFunctionPercentileExclusive : UltraCalcFunctionPercentileBase
    {
        #region Evaluate

        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            return Percentile( numberStack, true, false );
        }

        #endregion // Evaluate

        #region Name

        public override string Name
        {
            get { return "percentile.exc"; }
        }

        #endregion // Name
    }

    internal class UltraCalcFunctionQuartile : UltraCalcFunctionPercentileBase
    {
        #region Evaluate

        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            return Percentile( numberStack, false, true );
        }

        #endregion // Evaluate

        #region Name

        public override string Name
        {
            get { return "quartile"; }
        }

        #endregion // Name
    }

    internal class UltraCalcFunctionQuartileInclusive : UltraCalcFunctionPercentileBase
    {
        #region Evaluate

        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            return Percentile( numberStack, false, true );
        }

        #endregion // Evaluate

        #region Name

        public override string Name
        {
            get { return "quartile.inc"; }
        }

        #endregion // Name
    }

    internal class UltraCalcFunctionQuartileExclusive : UltraCalcFunctionPercentileBase
    {
        #region Evaluate

        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            return Percentile( numberStack, true, true );
        }

        #endregion // Evaluate

        #region Name

        public override string Name
        {
            get { return "quartile.exc"; }
        }

        #endregion // Name
    }
}
