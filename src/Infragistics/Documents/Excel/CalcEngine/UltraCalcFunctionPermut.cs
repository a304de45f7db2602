/*
 * Counts ordered selections for PERMUT. Evaluate pops both arguments, returns the first error it
 * meets, truncates them to int, rejects negatives or a chosen count above the set size with #NUM,
 * and hands the rest to Permutations.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Implements PERMUT: n!/(n-k)!, with both arguments truncated toward zero.
	/// </summary>
	internal class UltraCalcFunctionPermut : BuiltInFunctionBase
	{
		#region Base class overrides

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			// The chosen count is popped first because the arguments come off the stack in reverse
			// order.
			ExcelCalcValue chosen = numberStack.Pop();
			if ( chosen.IsError )
				return new ExcelCalcValue( chosen.ToErrorValue() );

			// The cast truncates toward zero, so 2.9 becomes 2.
			int numberChosen = (int)chosen.ToDecimal();

			ExcelCalcValue number = numberStack.Pop();
			if ( number.IsError )
				return new ExcelCalcValue( number.ToErrorValue() );

			int numberInSet = (int)number.ToDecimal();

			if ( numberInSet < 0 || numberChosen < 0 || numberChosen > numberInSet )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

			double result = Permutations( numberInSet, numberChosen );

			return new ExcelCalcValue( result );
		}

		public override string Name
		{
			get { return "permut"; }
		}

		public override int MinArgs
		{
			get { return 2; }
		}

		public override int MaxArgs
		{
			get { return 2; }
		}

        #endregion //Base class overrides

		#region Static Methods

        /// <summary>
        /// Multiplies n down through k factors. Returns NaN when k exceeds n.
        /// </summary>
        internal static double Permutations(int n, int k)
        {
            if (k > n)
                return double.NaN;

            double resultTotal = 1;

            // For example, n 5 and k 2 multiply 5 by 4 for 20, while k 0 skips the loop and
            // returns 1.
            while ( k != 0 && k >= 0 )
            {
                resultTotal *= n;
                n--;
                k--;
            }

            return resultTotal;
        }

        #endregion //Static Methods
    }
}
