/*
 * Computes the Poisson probability of k events for mean λ, either for exactly k or cumulatively
 * for 0 through k. Small cases sum the terms e^−λ·λ^i/i! directly. Large cases build each term
 * relative to the one at floor(λ) and take a ratio, so e^−λ and huge powers and factorials never
 * appear.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionPoisson : BuiltInFunctionBase
	{
		#region Base class overrides

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			ExcelCalcValue cumulative = numberStack.Pop();
			ExcelCalcValue eventCount = numberStack.Pop();
			ExcelCalcValue mean = numberStack.Pop();

			// error checking
			if ( mean.IsError )
				return new ExcelCalcValue( mean.ToErrorValue() );

			if ( eventCount.IsError )
				return new ExcelCalcValue( eventCount.ToErrorValue() );

			if ( cumulative.IsError )
				return new ExcelCalcValue( cumulative.ToErrorValue() );

			// The first argument, popped into mean, gives the event count (truncated to k below);
			// the second, popped into eventCount, gives λ.
			decimal x = mean.ToDecimal();
			double meanValue = eventCount.ToDouble();
			bool cumulativeVal = cumulative.ToBoolean();

			// mean and eventcount must be nonnegative since it is a probability
			if ( x < 0 || ( x >= 1 && meanValue < 0 ) )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

			double lambda = meanValue;
			int k = (int)x;
			double result = 0;

			if ( k > 170 || k * Math.Log10( lambda ) >= 290 )
			{
				// it is too big to handle directly so we will sum from above and below to
				// minimize numerical problems
				double sum = 0;
				double subSum = 0;
				int upperSum = (int)lambda;

				// The term at index upperSum is taken as 1. Upward terms multiply by λ/i up to
				// 2·upperSum and downward terms by (i+1)/λ down to 0. subSum collects the term at
				// k, plus those below k when cumulative, and dividing by sum cancels the common
				// scale.
				sum += 1.0F;
				if ( upperSum == k )
					subSum += 1;

				if ( cumulativeVal && upperSum < k )
					subSum += 1;

				int limit = 2 * upperSum;
				double term = 1.0F;
				bool cont = false;

				for ( int i = ( upperSum + 1 ); !cont && i <= limit; ++i )
				{
					double tempTerm = term * lambda / i;
					sum += tempTerm;
					if ( i == k )
						subSum += tempTerm;

					if ( cumulativeVal && i < k )
						subSum += tempTerm;

					term = tempTerm;
				}

				term = 1;
				cont = false;
				for ( int i = ( upperSum - 1 ); !cont && i >= 0; --i )
				{
					double tempTerm = term * ( i + 1 ) / lambda;
					sum += tempTerm;
					if ( i == k )
						subSum += tempTerm;

					if ( cumulativeVal && i < k )
						subSum += tempTerm;

					term = tempTerm;
				}

				result = subSum / sum;
			}
			else
			{
				// fact must equal i! on each pass, so it is seeded for start and then multiplied
				// by i+1. Example: k = 2 and λ = 1, cumulative, give e^−1·(1 + 1 + 0.5) ≈ 0.9197.
				int start = ( cumulativeVal ) == false ? k : 0;
				double fact = UltraCalcFunctionFact.Factorial( start, 1 );
				double emll = Math.Exp( -lambda );

				for ( int i = start; i <= k; ++i )
				{
					result += emll * Math.Pow( lambda, i ) / fact;
					fact *= ( i + 1 );
				}
			}

			return new ExcelCalcValue( result );
		}

		public override string Name
		{
			get { return "poisson"; }
		}

		public override int MinArgs
		{
			get { return 3; }
		}

		public override int MaxArgs
		{
			get { return 3; }
		}

        #endregion //Base class overrides
    }
}
