/*
 * Counts arrangements of a chosen number of items from a set when repetition is allowed, as set
 * size raised to the chosen count.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionPermutationA : BuiltInFunctionBase
	{
		#region Base class overrides

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			// The chosen count is the second argument, so it is popped and error-checked before
			// the set size.
			ExcelCalcValue chosenItems = numberStack.Pop();
			if ( chosenItems.IsError )
				return new ExcelCalcValue( chosenItems.ToErrorValue() );

			double intChosenItems = chosenItems.ToDouble();

			ExcelCalcValue numberInSet = numberStack.Pop();
			if ( numberInSet.IsError )
				return new ExcelCalcValue( numberInSet.ToErrorValue() );

			double intNumberInSet = numberInSet.ToDouble();
			if ( intNumberInSet < 0 || intChosenItems < 0 )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

			// Neither number is truncated before Math.Pow. Example: 3 and 2 give 9, while 0 and 0
			// give 1.
			double result = System.Math.Pow( intNumberInSet, intChosenItems );
			return new ExcelCalcValue( result );
		}

		public override string Name
		{
			get { return "permutationa"; }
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
    }
}
