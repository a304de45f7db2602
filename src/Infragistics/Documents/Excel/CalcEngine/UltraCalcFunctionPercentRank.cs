/*
 * Computes the percentile rank of x within a rectangular array, as the relative position of x
 * among the numeric cells, truncated to a given number of digits. The three registered functions
 * share one static routine and differ only in the exclusive flag: "percentrank" and
 * "percentrank.inc" pass false, and "percentrank.exc" passes true. A single pass over the array
 * records several counts: values equal to x, values below x, and the nearest values on either side
 * of x. When x is absent from the array, the rank is interpolated linearly between those two
 * nearest neighbours.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal abstract class UltraCalcFunctionPercentRankBase : BuiltInFunctionBase
    {
        internal static ExcelCalcValue PercentRank( ExcelCalcNumberStack numberStack, int argumentCount, bool exclusive )
        {
            // Arguments are popped in reverse order, so when three arguments are given, the
            // significance comes off the stack first, before x and the array.
            int significance = 3; // default:  3 places

            if ( argumentCount == 3 )
            {
                ExcelCalcValue sigVal = numberStack.Pop();
                significance = sigVal.ToInt();
                // A significance of zero or less is rejected with #NUM!.
                if ( significance < 1 )
                    return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );
            }

            // Both x and the array are popped before x is checked for an error, so that each of
            // them is removed from the stack on every path past this point.
            ExcelCalcValue xValue = numberStack.Pop();
            ExcelCalcValue aValue = numberStack.Pop();

            if ( xValue.IsError )
                return new ExcelCalcValue( xValue.ToErrorValue() );

            double x = xValue.ToDouble();

            // The array argument is read as a two-dimensional proxy of cell values. Its row and
            // column lengths bound the scan, and their product counts every cell, including the
            // non-numeric ones.
            var aDa = aValue.ToArrayProxy( );
		    int rows = aDa.GetLength( 0 );
		    int cols = aDa.GetLength( 1 );

		    // cgtV counts cells equal to x. clsV counts cells below x that are already settled.
		    // clMax is the largest value below x and ceqlMax is how many times it occurs. cgMin is
		    // the smallest value above x and ceqgMin is how many times it occurs. Any error cell
		    // aborts the function with that error. Nulls, strings and booleans are only tallied in
		    // cnull so they can be left out of the total.
		    int cgtV = 0, clsV = 0;
		    //  Count of the number of empty cells or string values
		    int cnull = 0;

		    double cgMin = double.PositiveInfinity;
		    double clMax = double.NegativeInfinity;
		    int ceqgMin = 0, ceqlMax = 0;
		    double aEleVal;

		    for ( int r = 0; r < rows; r++ )
		    {
			    for ( int c = 0; c < cols; c++ )
			    {
                    var aEle = aDa[ r, c ];
				    if ( aEle.IsError )
					    return new ExcelCalcValue( aEle.ToErrorValue() );

				    if ( aEle.IsNull || aEle.IsString || aEle.IsBoolean )
					    cnull++;
				    else
				    {
					    aEleVal = aEle.ToDouble();
					    int comparison = x.CompareTo( aEleVal );
                        // x = aEleVal - NOTE: don't ignore equal value
                        if ( comparison == 0 )
                        {
						    // On the first cell equal to x, the pending copies of clMax are folded
						    // into clsV. The neighbour counts are then cleared, because
						    // interpolation is no longer needed once x has been found.
						    if ( cgtV == 0 )
						    {
							    clsV += ceqlMax;
							    ceqlMax = ceqgMin = 0;
						    }
						    cgtV++;
					    }
                        // x < aEleVal
                        else if ( comparison < 0 )
					    {
						    if ( cgtV == 0 )
						    {
							    // The smallest value above x is tracked only while x has not been
							    // seen. Once cgtV is positive, values above x are simply ignored.
							    comparison = cgMin.CompareTo( aEleVal );
							    if ( comparison == 0 )
								    ceqgMin++;
                                else if ( comparison > 0 )
                                {
								    ceqgMin = 1;
								    cgMin = aEleVal;
							    }
						    }
					    }
                        // x > aEleVal
                        else
					    {
						    // Once x has been found, every smaller value counts directly toward
						    // clsV, with no need to track the nearest one.
						    if ( cgtV > 0 )
						    {
							    clsV++;
						    }
						    else
						    {
							    // While x is unseen, a new larger value below x moves the old
							    // clMax copies into clsV and starts a fresh count of 1. A value
							    // below the current clMax goes straight into clsV.
							    comparison = aEleVal.CompareTo( clMax );
							    if ( comparison < 0 )
								    clsV++;
							    else if ( comparison == 0 )
								    ceqlMax++;
							    else
							    {
								    clsV += ceqlMax;
								    ceqlMax = 1;
								    clMax = aEleVal;
							    }
						    }
					    }
				    }
			    }
		    }

		    //  Total count of valid entries
		    int total = rows * cols - cnull;
            // none of the values seem to be valid
            if ( total == 0 )
                return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.NA ) );

		    // If every valid cell equals x, the result is 1 for a single cell and 0 otherwise,
		    // which keeps the division below from running with only equal values.
		    if ( total == cgtV )
			    return new ExcelCalcValue( total == 1 ? 1d : 0d );

		    // The exclusive form counts one extra value below x and adds two to the total. For
		    // example, with {1,2,3} and x = 2, the inclusive result is 1/2 = 0.5 and the exclusive
		    // result is 2/4 = 0.5.
		    if ( exclusive )
		    {
			    clsV++;
			    total += 2;
		    }
		    double result;
		    if ( cgtV == 0 )
		    {
			    // Interpolation needs a value on both sides of x, so an x outside the range of the
			    // array yields #N/A.
			    if ( ceqgMin == 0 || ceqlMax == 0 )
				    return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.NA ) );
			    // t is the rank of the last copy of clMax, n is the rank one step above it, and rp
			    // is where x falls between clMax and cgMin. For {1,2,4} with x = 3: clsV = 1,
			    // ceqlMax = 1, total = 3, so t = 0.5, n = 1, rp = 0.5, and the result is 0.75.
			    double t = ( clsV + ceqlMax - 1 ) / ( double ) ( total - 1 );
			    double n = ( clsV + ceqlMax ) / ( double ) ( total - 1 );
			    double rp = ( x - clMax ) / ( cgMin - clMax );
			    result = t + rp * ( n - t );
		    }
            else if ( clsV == 0 )
                result = 0;
		    else
			    result = clsV / ( double ) ( total - 1 );
            // The result is truncated to the requested number of digits, so with the default of 3,
            // a value such as 0.6667 becomes 0.666.
            result = MathUtilities.Truncate( result, significance );

            return new ExcelCalcValue( result );
        }

        /// <summary>
        /// The optional third argument is the significance; when only two are passed, it defaults
        /// to 3.
        /// </summary>
        public override int MaxArgs
        {
            get { return 3; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }
    }

    internal class UltraCalcFunctionPercentRank : UltraCalcFunctionPercentRankBase
    {
        #region Evaluate

        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            return PercentRank( numberStack, argumentCount, false );
        }

        #endregion // Evaluate

        #region Name

        public override string Name
        {
            get { return "percentrank"; }
        }

        #endregion // Name
    }

    internal class UltraCalcFunctionPercentRankInclusive : UltraCalcFunctionPercentRankBase
    {
        #region Evaluate

        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            return PercentRank( numberStack, argumentCount, false );
        }

        #endregion // Evaluate

        #region Name

        public override string Name
        {
            get { return "percentrank.inc"; }
        }

        #endregion // Name
    }

    internal class UltraCalcFunctionPercentRankExclusive : UltraCalcFunctionPercentRankBase
    {
        #region Evaluate

        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            return PercentRank( numberStack, argumentCount, true );
        }

        #endregion // Evaluate

        #region Name

        public override string Name
        {
            get { return "percentrank.exc"; }
        }

        #endregion // Name
    }
}
