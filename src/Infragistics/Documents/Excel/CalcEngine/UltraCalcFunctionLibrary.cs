/*
 * Implements a set of built-in spreadsheet functions for the calc engine: regression statistics,
 * paired-array sums, SUMPRODUCT, TRANSPOSE, VLOOKUP, a binomial range, AVERAGEA, and ceiling and
 * floor variants. Each class reports its formula name and argument limits. Its Evaluate pops
 * arguments from the number stack last argument first and returns either a result or an error
 * value. The two-array functions share UltraCalcFunctionTwoMatrixFunction: GetArguments pops and
 * shape-checks two arrays, GetTotals counts and totals the usable pairs and marks any pair holding
 * a NaN as NaN in both arrays, and SumElements then folds a callback over the pairs that remain.
 * The rounding functions divide by the significance, round to a whole multiple, multiply back and
 * pass the product through MathUtilities.RoundToExcelDisplayValue.
 */
using System;
using System.Linq;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Returns the least-squares slope of the first formula argument (known Ys) against the second
	/// (known Xs).
	/// </summary>
	internal class UltraCalcFunctionSlope : UltraCalcFunctionTwoMatrixFunction
	{
		#region Methods

		#region Protected

		/// <summary>
		/// GetCompareInfo also works out the y-intercept, but only the slope is returned. Example:
		/// Ys {2,4,6} and Xs {1,2,3} give averages 4 and 2, a numerator of 4 and a denominator of
		/// 2, so the slope is 2.
		/// </summary>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			double regressionLineSlope;
			double regressionLineYIntercept;
			ExcelCalcErrorValue error;
			UltraCalcFunctionSlope.GetCompareInfo(numberStack, out regressionLineSlope, out regressionLineYIntercept, out error);

			if (error != null)
				return new ExcelCalcValue(error);

			return new ExcelCalcValue(regressionLineSlope);
		}

		#endregion //Protected

		#endregion //Methods

		#region Properties

		#region Public


		public override string Name
		{
			get { return "slope"; }
		}

		#endregion // Public

		#endregion //Properties
	}


	/// <summary>
	/// Computes the standard error of the predicted y values, using the same pairing and NaN rules
	/// as the other two-array functions.
	/// </summary>
	internal class UltraCalcFunctionSteyx : UltraCalcFunctionTwoMatrixFunction
	{
		#region Methods

		#region Protected

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcErrorValue error;
			double[,] knownYs;
			double[,] knownXs;
			UltraCalcFunctionTwoMatrixFunction.GetArguments(numberStack, out error, out knownYs, out knownXs);

			if (error != null)
				return new ExcelCalcValue(error);

			int bothMatricesElementCount;
			double knownYTotal;
			double knownXTotal;
			// GetTotals must run before the sums below. It sets both entries of an unusable pair
			// to NaN, so the single-array sums skip the same pairs as the paired sum.
			UltraCalcFunctionTwoMatrixFunction.GetTotals(knownYs, knownXs, out bothMatricesElementCount, out knownYTotal, out knownXTotal);

			// The formula divides by n - 2, so fewer than three usable pairs gives #DIV/0!. The
			// count is taken after NaN pairs are dropped, so three pairs with one NaN also fails.
			if (bothMatricesElementCount < 3)				
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));

			double knownYAverage = knownYTotal / bothMatricesElementCount;
			double knownXAverage = knownXTotal / bothMatricesElementCount;

			// These are the cross-deviation sum Sxy and the squared-deviation sums Syy and Sxx,
			// each taken about the averages of the usable pairs only.
			double xyDiffSumTemp = UltraCalcFunctionTwoMatrixFunction.SumElements(knownYs, knownXs, delegate(double elementY, double elementX)
				{
					return ((elementY - knownYAverage) * (elementX - knownXAverage));
				} );

			double yDiffSquaredSum = UltraCalcFunctionTwoMatrixFunction.SumElements(knownYs, delegate(double element)
				{
					return (Math.Pow(element - knownYAverage, 2));
				} );

			double xDiffSquaredSum = UltraCalcFunctionTwoMatrixFunction.SumElements(knownXs, delegate(double element)
				{
					return (Math.Pow(element - knownXAverage, 2));
				} );

			// Sxx is zero when every usable x is the same value. Dividing by it would be
			// meaningless, so #DIV/0! is returned.
			if (xDiffSquaredSum == 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));

			double brackets1 = 1.0 / (bothMatricesElementCount - 2);
			double brackets2 = yDiffSquaredSum - ((xyDiffSumTemp * xyDiffSumTemp) / xDiffSquaredSum);
			// The result is sqrt((Syy - Sxy²/Sxx) / (n - 2)). Example: Ys {2,4,6} and Xs {1,2,3}
			// give Sxy 4, Syy 8 and Sxx 2, so 8 - 16/2 = 0 and the result is 0 for points that
			// fall on a line.
			double result = Math.Sqrt(brackets1 * brackets2);

			return new ExcelCalcValue(result);
		}

		#endregion //Protected

		#endregion //Methods

		#region Properties

		#region Public
		
		public override string Name
		{
			get { return "steyx"; }
		}
		
		#endregion //Public

		#endregion // Properties
	}


	/// <summary>
	/// The shared conditional base does the matching and totalling. Here the total is returned
	/// unchanged, and valueCount plays no part.
	/// </summary>
	internal class UltraCalcFunctionSumIf : UltraCalcConditionalFunctionBase
	{
		protected override ExcelCalcValue GetReturnValue(double totalValue, int valueCount)
		{
			return new ExcelCalcValue(totalValue);
		}

		public override string Name { get { return "sumif"; } }
	}


	/// <summary>
	/// Multiplies same-shaped arrays element by element and adds up all the products.
	/// </summary>
	internal class UltraCalcFunctionSumproduct : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// Slots are filled in pop order, so slot 0 holds the last formula argument. The order
			// does not change the result, because the products are taken across every slot.
			double[][,] sumMatrices = new double[argumentCount][,];
			int height = 0;
			int width = 0;
			int argumentIndex = 0;

			try
			{
				for (; argumentIndex < argumentCount; argumentIndex++)
				{
					ExcelCalcValue value = numberStack.Pop();
					
					if ( value.IsError )
						return value;

					ExcelCalcErrorValue error;
					// Non-numeric entries become zero here, so a text cell zeroes its whole
					// product term instead of raising an error.
					double[,] tempMatrix = MatrixUtilities.ConvertArrayToMatrix(value.ToArrayProxy(), NonNumericElementBehavior.TreatAsZero, out error);

					if (error != null)
						return new ExcelCalcValue(error);

					// The first array popped fixes the shape. Every later array must match it
					// exactly in both dimensions, or the result is #VALUE!.
					if (argumentIndex == 0)
					{
						height = tempMatrix.GetLength(0);
						width = tempMatrix.GetLength(1);
					}
					else
					{
						if (height != tempMatrix.GetLength(0) || width != tempMatrix.GetLength(1))
							return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
					}

					sumMatrices[argumentIndex] = tempMatrix;
				}
			}
			finally // if we stopped early, the arguments not yet read must be popped off the stack
			{
				// The finally block also runs after a normal loop. Then argumentIndex already
				// equals argumentCount and the pre-increment skips the loop. After an early return
				// at index k, argument k has already been popped, so popping starts at k + 1 and
				// this call leaves none of its arguments on the stack.
				for (argumentIndex++; argumentIndex < argumentCount; argumentIndex++)
				{
					numberStack.Pop();
				}
			}

			// Example: {1,2} and {3,4} give 1*3 + 2*4 = 11. With a single argument, each product
			// is just the element itself, so the result is a plain sum.
			double totalProduct = 0.0;

			for (int i = 0; i < height; i++)
			{
				for (int j = 0; j < width; j++)
				{
					double productElementSum = 1.0;

					for (int k = 0; k < argumentCount; k++)
					{
						productElementSum *= sumMatrices[k][i, j];
					}

					totalProduct += productElementSum;
				}
			}
			
			return new ExcelCalcValue(totalProduct);
		}
		
		
		#region Properties

		#region Public

		public override string Name
		{
			get { return "sumproduct"; }
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return int.MaxValue; }
		}

		#endregion //Public

		#region Protected 

		/// <summary>
		/// Every parameter index accepts an intermediate result array.
		/// </summary>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}

		#endregion //Protected

		#endregion //Properties

	}

	
	/// <summary>
	/// In the callback, element1 comes from the first formula argument and element2 from the
	/// second. Example: {3} and {1} give 9 - 1 = 8.
	/// </summary>
	internal class UltraCalcFunctionSumx2my2 : UltraCalcFunctionTwoMatrixFunction
	{
		#region Methods

		#region Protected

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return this.EvaluateHelper(
				numberStack, (element1, element2) => element1 * element1 - element2 * element2) ;
		}

		#endregion //Protected

		#endregion //Methods

		#region Properties

		#region Public


		public override string Name
		{
			get { return "sumx2my2"; }
		}

		#endregion Public

		#endregion //Properties
	}


	/// <summary>
	/// Example: first argument {3} and second {1} give 9 + 1 = 10. Pairs with a NaN on either side
	/// are left out of the sum.
	/// </summary>
	internal class UltraCalcFunctionSumx2py2 : UltraCalcFunctionTwoMatrixFunction
	{
		#region Methods

		#region Protected

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return this.EvaluateHelper(
				numberStack, (element1, element2) => element1 * element1 + element2 * element2) ;
		}

		#endregion //Protected

		#endregion //Methods

		#region Properties

		#region Public

		public override string Name
		{
			get { return "sumx2py2"; }
		}

		#endregion Public

		#endregion //Properties
	}


	/// <summary>
	/// Example: first argument {3} and second {1} give (3 - 1)² = 4. The order of the arguments
	/// does not change the square.
	/// </summary>
	internal class UltraCalcFunctionSumxmy2 : UltraCalcFunctionTwoMatrixFunction
	{
		#region Methods

		#region Protected

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return this.EvaluateHelper(
				numberStack, (element1, element2) => Math.Pow(element1 - element2, 2));
		}

		#endregion //Protected

		#endregion //Methods

		#region Properties

		#region Public

		public override string Name
		{
			get { return "sumxmy2"; }
		}

		#endregion Public

		#endregion //Properties
	}


	/// <summary>
	/// Takes exactly one argument. An error argument is passed straight back; any other value is
	/// turned into an array and transposed through MatrixUtilities.
	/// </summary>
	internal class UltraCalcFunctionTranspose : BuiltInFunctionBase
	{
		#region Methods

		#region Protected

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue argument = numberStack.Pop();

			if (argument.IsError)
				return argument;

			return new ExcelCalcValue(MatrixUtilities.TransposeMatrix(argument.ToArrayProxy()));
		}

		#endregion //Protected

		#endregion //Methods

		#region Properties

		#region Public

		
		public override string Name
		{
			get { return "transpose"; }
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return 1; }
		}

		#endregion //Public
		
		#endregion //Properties
	}


	/// <summary>
	/// Base for functions that take exactly two same-shaped arrays and work only on the element
	/// pairs where both values are usable.
	/// </summary>
	internal abstract class UltraCalcFunctionTwoMatrixFunction : BuiltInFunctionBase
	{
		#region Nested Types

		/// <summary>
		/// Callback applied to one array's element; SumElements adds up what it returns.
		/// </summary>
		protected delegate double SumElementCallback1(double element1);
		/// <summary>
		/// Callback applied to the elements at the same position in both arrays; SumElements adds
		/// up what it returns.
		/// </summary>
		protected delegate double SumElementCallback2(double element1, double element2);

		#endregion //Nested Types

		#region Methods

		#region Protected

		/// <summary>
		/// No GetTotals call is needed here, because the paired SumElements already skips any pair
		/// with a NaN on either side.
		/// </summary>
		protected ExcelCalcValue EvaluateHelper(ExcelCalcNumberStack numberStack, SumElementCallback2 callback)
		{
			ExcelCalcErrorValue error;
			double[,] knownYs;
			double[,] knownXs;
			UltraCalcFunctionTwoMatrixFunction.GetArguments(numberStack, out error, out knownYs, out knownXs);

			if (error != null)
				return new ExcelCalcValue(error);

			double result = SumElements(knownYs, knownXs, callback);

			return new ExcelCalcValue(result);
		}
		
		// Invalid data is excluded from all parts of the calculation, including the total counts,
		// so that the function still returns a reasonable value when some entries are invalid.
		protected static double CalculatePearsonsCorrelationCoefficient(ExcelCalcNumberStack numberStack, out ExcelCalcErrorValue error)
		{
			error = null;

			ExcelCalcErrorValue errorTemp;
			double[,] array1;
			double[,] array2;
			// The error value is reported through the out parameter, and 0.0 is returned with it.
			// Callers must check error before they use the number.
			UltraCalcFunctionTwoMatrixFunction.GetArguments(numberStack, out errorTemp, out array1, out array2);

			// If we had an error, stop now and just return the values.
			if (errorTemp != null)
			{
				error = errorTemp;
				return 0.0;
			}
				

			int matrixEntryCount;
			double array1Total;
			double array2Total;
			// GetTotals has to come first. It marks both halves of a bad pair as NaN, so temp1 and
			// temp2 cover the same pairs as sum1.
			GetTotals(array1, array2, out matrixEntryCount, out array1Total, out array2Total);
			
			// If no usable pair remains, the count is 0 and both averages become NaN. Every sum
			// then skips all entries and returns 0, so the zero check below returns #DIV/0!.
			double array1Average = array1Total / matrixEntryCount;
			double array2Average = array2Total / matrixEntryCount;

			double sum1 = SumElements(array1, array2, delegate(double element1, double element2)
			{
				return (element1 - array1Average) * (element2 - array2Average);
			});

			double temp1 = SumElements(array1, delegate(double element)
			{
				return (Math.Pow(element - array1Average, 2));
			});

			double temp2 = SumElements(array2, delegate(double element)
			{
				return (Math.Pow(element - array2Average, 2));
			});

			// The result is r = Sxy / sqrt(Sxx * Syy). The root is zero when either array is
			// constant over the usable pairs.
			double sqrtRoot = Math.Sqrt(temp1 * temp2);

			if (sqrtRoot == 0)
			{
				error = new ExcelCalcErrorValue(ExcelCalcErrorCode.Div);
				return 0.0;
			}
			// Example: Ys {2,4,6} and Xs {1,2,3} give 4 / sqrt(8 * 2) = 1.
			return sum1 / sqrtRoot;
		}

		/// <summary>
		/// Pops two array arguments and converts them to same-shaped double matrices. matrix1 is
		/// the first formula argument and matrix2 the second.
		/// </summary>
		protected static void GetArguments(
			ExcelCalcNumberStack numberStack, 
			out ExcelCalcErrorValue error, 
			out double[,] matrix1, 
			out double[,] matrix2)
		{
			error = null;
			matrix1 = null;
			matrix2 = null;

			// The last formula argument sits on top of the stack. So firstArgument is the second
			// formula argument, and secondArgument is the first.
			ExcelCalcValue firstArgument = numberStack.Pop();
			ExcelCalcValue secondArgument = numberStack.Pop();

			// Errors are checked in formula order, so when both arguments are errors, the first
			// argument's error is reported.
			if (secondArgument.IsError)
			{
				error = secondArgument.ToErrorValue();
				return;
			}

			if (firstArgument.IsError)
			{
				error = firstArgument.ToErrorValue();
				return;
			}

			// Despite the crossed names, firstArray is the first formula argument, so it becomes
			// matrix1.
			ArrayProxy firstArray = secondArgument.ToArrayProxy();
			int height1 = firstArray.GetLength(0);
			int width1 = firstArray.GetLength(1);

			ArrayProxy secondArray = firstArgument.ToArrayProxy();
			int height2 = secondArray.GetLength(0);
			int width2 = secondArray.GetLength(1);

			// Shapes must match exactly, not just in element count. A 1x3 and a 3x1 array give
			// #N/A.
			if (height1 != height2 || width1 != width2)
			{
				error = new ExcelCalcErrorValue(ExcelCalcErrorCode.NA);
				return;
			}

			// If this conversion fails, matrix2 stays null. Callers must stop on error before
			// touching either matrix.
			matrix1 = MatrixUtilities.ConvertArrayToMatrix(firstArray, NonNumericElementBehavior.Ignore, out error);

			if (error != null)
				return;

			matrix2 = MatrixUtilities.ConvertArrayToMatrix(secondArray, NonNumericElementBehavior.Ignore, out error);
		}

		/// <summary>
		/// Pops two arrays and runs the regression below. The slope and intercept stay 0 whenever
		/// error is set.
		/// </summary>
		protected static void GetCompareInfo(ExcelCalcNumberStack numberStack, 
			out double regressionLineSlope, out double regressionLineYIntercept, out ExcelCalcErrorValue error)
		{
			error = null;
			regressionLineSlope = 0;
			regressionLineYIntercept = 0;

			double[,] knownYs;
			double[,] knownXs;
			UltraCalcFunctionTwoMatrixFunction.GetArguments(numberStack, out error, out knownYs, out knownXs);

			if (error != null)
				return;

			double knownYAverage;
			double knownXAverage;
			UltraCalcFunctionTwoMatrixFunction.GetCompareInfo(knownYs, knownXs, out knownYAverage, out knownXAverage, out regressionLineSlope, out regressionLineYIntercept, out error);
		}

		/// <summary>
		/// Computes the least-squares slope and intercept of Ys against Xs. The input matrices must
		/// have the same shape, and GetTotals overwrites bad pairs in both with NaN.
		/// </summary>
		protected static void GetCompareInfo(double[,] knownYs, double[,] knownXs, 
			out double knownYAverage, out double knownXAverage,
			out double regressionLineSlope, out double regressionLineYIntercept, out ExcelCalcErrorValue error)
		{
			error = null;
			regressionLineSlope = 0;
			regressionLineYIntercept = 0;

			int bothMatricesElementCount;
			double knownYTotal;
			double knownXTotal;
			GetTotals(knownYs, knownXs, out bothMatricesElementCount, out knownYTotal, out knownXTotal);

			knownYAverage = knownYTotal / bothMatricesElementCount;
			knownXAverage = knownXTotal / bothMatricesElementCount;

			// C# does not let anonymous methods capture out parameters, so the averages are copied
			// into locals for the callbacks.
			double knownYAverageCopy = knownYAverage;
			double knownXAverageCopy = knownXAverage;
			double numerator = SumElements(knownYs, knownXs, delegate(double elementY, double elementX)
				{
					return ((elementY - knownYAverageCopy) * (elementX - knownXAverageCopy));
				} );

			double denominator = SumElements(knownXs, delegate(double elementX)
				{
					return (Math.Pow(elementX - knownXAverageCopy, 2));
				} );

			// The denominator is zero when all usable x values are equal or no usable pair
			// remains. In that case #DIV/0! is reported and both outputs stay 0.
			if (denominator == 0)
			{
				error = new ExcelCalcErrorValue(ExcelCalcErrorCode.Div);
				return;
			}

			regressionLineSlope = numerator / denominator;
			// The line passes through the two averages. Example: averages 4 and 2 with slope 2
			// give an intercept of 4 - 2*2 = 0.
			regressionLineYIntercept = knownYAverage - (regressionLineSlope * knownXAverage);			
		}

		/// <summary>
		/// The loop bounds come from matrix1 only, so matrix2 must have the same shape, as
		/// GetArguments enforces. Example: a 2x2 pair with one NaN entry gives elementCount 3, and
		/// the totals leave that position out.
		/// </summary>
		protected static void GetTotals(double[,] matrix1, double[,] matrix2, out int elementCount, out double total1, out double total2)
		{
			int length1 = matrix1.GetLength(0);
			int length2 = matrix1.GetLength(1);

			elementCount = length1 * length2;
			total1 = 0;
			total2 = 0;

			for (int i = 0; i < length1; i++)
			{
				for (int j = 0; j < length2; j++)
				{								
					double d1 = matrix1[i, j];
					double d2 = matrix2[i, j];
					
					if (double.IsNaN(d1) || double.IsNaN(d2))					
					{
						elementCount--;
						// Both entries are set to NaN so that later single-array SumElements calls
						// skip the partner value as well.
						matrix1[i, j] = double.NaN;
						matrix2[i, j] = double.NaN;

						continue;
					}

					total1 += d1;
					total2 += d2;
				}
			}
		}


		/// <summary>
		/// Adds callback(value) over every non-NaN entry. It returns 0 when no entry is usable.
		/// </summary>
		protected static double SumElements(double[,] matrix, SumElementCallback1 callback)
		{
			int length1 = matrix.GetLength(0);
			int length2 = matrix.GetLength(1);

			double sum = 0;

			for (int i = 0; i < length1; i++)
			{
				for (int j = 0; j < length2; j++)
				{
					double temp = matrix[i, j];

					if (double.IsNaN(temp)==false)
						sum += callback(temp);
				}
			}

			return sum;
		}

		/// <summary>
		/// Adds callback(a, b) over the positions where both values are non-NaN, using matrix1's
		/// shape for both arrays.
		/// </summary>
		protected static double SumElements(double[,] matrix1, double[,] matrix2, SumElementCallback2 callback)
		{
			int length1 = matrix1.GetLength(0);
			int length2 = matrix1.GetLength(1);

			double sum = 0;

			for (int i = 0; i < length1; i++)
			{
				for (int j = 0; j < length2; j++)
				{
					double temp1 = matrix1[i, j];
					double temp2 = matrix2[i, j];

					if (double.IsNaN(temp1)==false && double.IsNaN(temp2) == false)
						sum += callback(temp1, temp2);
				}
			}

			return sum;
		}

		#endregion //Protected

		#endregion //Methods

		#region Properties

		#region Public // UltraCalcFunctionTwoMatrixFunction

		/// <summary>
		/// Every two-array function takes exactly two arguments.
		/// </summary>
		public override int MinArgs
		{
			get { return 2; }
		}

		public override int MaxArgs
		{
			get { return 2; }
		}

		#endregion //Public // UltraCalcFunctionTwoMatrixFunction

		#endregion //Properties
	}


	/// <summary>
	/// Searches the first column of a table for a value and returns the entry in the same row from
	/// the requested column.
	/// </summary>
	internal class UltraCalcFunctionVLookup : UltraCalcFunctionLookupBase
	{
		#region Methods

		#region Protected

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// Pop the arguments off the stack.
			ExcelCalcValue rangeLookupArg = null;
			// The optional fourth argument sits on top of the stack, so it is popped before the
			// three required ones. After popping, errors are checked in formula order, and the
			// earliest failing argument is returned.
			if (argumentCount == 4)
				rangeLookupArg = numberStack.Pop();

			ExcelCalcValue columnIndexNumArg = numberStack.Pop();
			ExcelCalcValue table_arrayArg = numberStack.Pop();
			ExcelCalcValue lookup_valueArg = numberStack.Pop();

			// Check for errors.
			if (lookup_valueArg.IsError)
				return lookup_valueArg;
			if (table_arrayArg.IsError)
				return table_arrayArg;
			if (columnIndexNumArg.IsError)
				return columnIndexNumArg;
			if (rangeLookupArg != null && rangeLookupArg.IsError)
				return rangeLookupArg;

			// Check the value type.
			if (lookup_valueArg.IsArray)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

			// An array, an array group or a null lookup value cannot be matched, so each gives
			// #N/A.
			if (lookup_valueArg.IsArrayGroup)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

			if (lookup_valueArg.IsNull)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));


			ArrayProxy tableArray = table_arrayArg.ToArrayProxy(false);


			// Check the column index value.
			double columnIndexDouble;
			// A column index that does not convert to a number gives #VALUE!.
			if (columnIndexNumArg.ToDouble(out columnIndexDouble) == false)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			if (columnIndexDouble < 1.0f)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// The index is checked before flooring and then made zero-based. A value of 0.5 is
			// rejected, while 2.7 becomes 1, which is the second column.
			int col_index_num = (int)Math.Floor(columnIndexDouble) - 1;


			// Parse the range_lookup parameter.
			bool rangeLookup;
			// When only three arguments are given, rangeLookupArg is null here. A value that
			// cannot be parsed gives #VALUE!.
			if (UltraCalcFunctionLookupBase.TryParseRangeLookupArg(rangeLookupArg, out rangeLookup) == false)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));


			// Search for a matching value. 
			//
			int rowLength = tableArray.GetLength(1);

			// The search walks from the table's top-left cell. Match type 1 is used for an
			// approximate lookup and 0 for an exact one.
			int location2 = UltraCalcFunctionLookupBase.LookupValue(
				tableArray.GetIterator(0, 0), lookup_valueArg, rangeLookup ? 1 : 0);

			// This proxy is indexed [column, row], so dimension 1 is the row count. A negative
			// position means no match, and both cases give #N/A.
			if (location2 < 0 || rowLength <= location2)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));


			// Get the cell to return.
			int columnLength = tableArray.GetLength(0);
			// A column index past the table's width gives #REF!, not #N/A.
			if (columnLength <= col_index_num)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));

			ExcelCalcValue result = tableArray[col_index_num, location2];
			// The found entry is flagged as a dynamic reference before it is resolved, and the
			// resolved value is what gets returned.
			result.IsDynamicReference = true;
			return new ExcelCalcValue(result.GetResolvedValue());
		}

		#endregion //Protected

		#endregion //Methods

		#region Properties

		#region Public

		
		public override string Name
		{
			get { return "vlookup"; }
		}
		
		#endregion //Public
		
		#endregion //Properties
	}


	/// <summary>
	/// Registers the same computation as its base class under the name binom.dist.
	/// </summary>
	internal class UltraCalcFunctionBinom_Dist : UltraCalcFunctionBinomDist
	{
		#region Properties

		#region Public

		public override string Name { get { return "binom.dist"; } }

		#endregion //Public

		#endregion //Properties
	}

	/// <summary>
	/// Registers the same computation as its base class under the name binom.inv.
	/// </summary>
	internal class UltraCalcFunctionBinom_Inv : UltraCalcFunctionCritBinom
	{
		#region Properties

		#region Public

		public override string Name { get { return "binom.inv"; } }

		#endregion //Public

		#endregion //Properties
	}

	/// <summary>
	/// Takes n, p, r and an optional upper bound, and hands them to
	/// UltraCalcFunctionBinomDist.BinomDist.
	/// </summary>
	internal class UltraCalcFunctionBinom_Dist_Range : BuiltInFunctionBase
	{
		#region BinomDistRange

		#region Methods

		#region Protected

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// Get Arguments
			int upperBound = 0;
			ExcelCalcValue argument;
			// Arguments are popped in reverse order: the optional upper bound, then r, p and n.
			// The integer ones are truncated through a decimal cast, so 2.9 becomes 2.
			if (argumentCount == 4)
			{
				argument = numberStack.Pop();
				if (argument.IsError)
					return new ExcelCalcValue(argument.ToErrorValue());

				upperBound = (int)argument.ToDecimal();
			}

			argument = numberStack.Pop();
			if (argument.IsError)
				return new ExcelCalcValue(argument.ToErrorValue());

			int r = (int)argument.ToDecimal();

			argument = numberStack.Pop();
			if (argument.IsError)
				return new ExcelCalcValue(argument.ToErrorValue());

			double p = argument.ToDouble();

			argument = numberStack.Pop();
			if (argument.IsError)
				return new ExcelCalcValue(argument.ToErrorValue());

			int n = (int)argument.ToDecimal();

			// With three arguments, both bounds are r. When the upper bound equals r, the call is
			// the same as the general one below.
			if (argumentCount == 3 || upperBound == r)
			{
				return UltraCalcFunctionBinomDist.BinomDist(n, p, r, r);
			}

			// Calculate the result
			return UltraCalcFunctionBinomDist.BinomDist(n, p, r, upperBound);
		}

		#endregion //Protected

		#endregion //Methods

		#region Properties

		#region Public

		public override string Name { get { return "binom.dist.range"; } }

		public override int MinArgs { get { return 3; } }

		public override int MaxArgs { get { return 4; } }

		#endregion //Public

		#endregion //Properties

		#endregion BinomDistRange
	}

	#region AverageA

	/// <summary>
	/// Averages its arguments through the shared Average evaluator. Empty references are skipped,
	/// null values count as zero, indirect strings count as zero, and booleans inside arrays are
	/// ignored.
	/// </summary>
	internal class UltraCalcFunctionAverageA : BuiltInFunctionBase
	{
		#region Methods

		#region Protected

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.Calculate(numberStack, argumentCount,
				CalcArgumentFlags.SkipEmptyReferences | 
				CalcArgumentFlags.TreatIndirectStringsAsZero | 
				CalcArgumentFlags.IgnoreArrayBoolean |
				CalcArgumentFlags.TreatNullAsZero, 
				UltraCalcFunctionAverage.Evaluate);

		}
		
		#endregion //Protected

		#endregion //Methods

		#region Properties

		#region Public

		/// <summary>
		/// Every parameter may be an enumerable range or array.
		/// </summary>
		public override bool CanParameterBeEnumerable(int parameterIndex)
		{
			return true;
		}


		public override string Name
		{
			get { return "averagea"; }
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return int.MaxValue; }
		}

		#endregion //Public

		#endregion //Properties

	}

	#endregion // AverageA

	#region CeilingPrecise
	/// <summary>
	/// Rounds a number up to the nearest multiple of the significance, whatever the sign of the
	/// significance.
	/// </summary>
	internal class UltraCalcFunctionCeilingPrecise : BuiltInFunctionBase
	{
		#region Methods 
		#region Protected

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue significance = null;

			if (argumentCount == 2)
				significance = numberStack.Pop();

			ExcelCalcValue number = numberStack.Pop();

			if (number.IsError)
				return new ExcelCalcValue(number.ToErrorValue());

			if (significance != null && significance.IsError)
				return new ExcelCalcValue(significance.ToErrorValue());

			double n = number.ToDouble();
			double s = significance != null ? significance.ToDouble() : 1.0;
			// Only the size of the significance matters; its sign is dropped.
			if (s < 0)
				s = s * -1;

			// A zero number or a zero significance returns 0. This also avoids dividing by zero
			// below.
			if ((n == 0) ||
				(s == 0))
			{
				return new ExcelCalcValue(0.0);
			}

			// Examples with significance 2: 4.3 gives ceil(2.15) * 2 = 6, and -4.3 gives
			// ceil(-2.15) * 2 = -4, which rounds negative numbers toward zero.
			double roundedValue =
				MathUtilities.RoundToExcelDisplayValue(Math.Ceiling(n / s) * s);

			return new ExcelCalcValue(roundedValue);
		}


		#endregion //Protected
		#endregion //Methods 
		#region Properties 
		#region Public

		public override string Name
		{
			get { return "ceiling.precise"; }
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return 2; }
		}
		#endregion //Public
		#endregion //Properties 

	}
	#endregion //CeilingPrecise

	#region IsoCeiling 

	/// <summary>
	/// Computes the same result as UltraCalcFunctionCeilingPrecise, registered under the name
	/// iso.ceiling.
	/// </summary>
	internal class UltraCalcFunctionIsoCeiling : BuiltInFunctionBase
	{
		#region Methods 
		#region Protected

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue significance = null;

			if (argumentCount == 2)
				significance = numberStack.Pop();

			ExcelCalcValue number = numberStack.Pop();

			if (number.IsError)
				return new ExcelCalcValue(number.ToErrorValue());

			if (significance != null && significance.IsError)
				return new ExcelCalcValue(significance.ToErrorValue());

			double n = number.ToDouble();
			double s = significance != null ? significance.ToDouble() : 1.0;
			if (s < 0)
				s = s * -1;

			if ((n == 0) ||
				(s == 0))
			{
				return new ExcelCalcValue(0.0);
			}

			double roundedValue = 
				MathUtilities.RoundToExcelDisplayValue(Math.Ceiling(n / s) * s);

			return new ExcelCalcValue(roundedValue);

		}


		#endregion //Protected
		#endregion //Methods 
		#region Properties 
		#region Public

		public override string Name
		{
			get { return "iso.ceiling"; }
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return 2; }
		}
		#endregion //Public
		#endregion //Properties 

	}
	#endregion //IsoCeiling

	#region EcmaCeiling

	/// <summary>
	/// Rounds using the significance with its sign kept, and rejects a negative significance for a
	/// positive number.
	/// </summary>
	internal class UltraCalcFunctionEcmaCeiling : BuiltInFunctionBase
	{
		#region Methods 
		#region Protected
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue significance = null;

			if (argumentCount == 2)
				significance = numberStack.Pop();

			ExcelCalcValue number = numberStack.Pop();

			if (number.IsError)
				return new ExcelCalcValue(number.ToErrorValue());

			if (significance != null && significance.IsError)
				return new ExcelCalcValue(significance.ToErrorValue());

			double n = number.ToDouble();
			double s = significance != null ? significance.ToDouble() : 1.0;

			if ((n == 0) ||
				(s == 0))
			{
				return new ExcelCalcValue(0.0);
			}

			// Examples: n 4.3 with s -2 gives #NUM!. n -4.3 with s -2 gives ceil(2.15) * -2 = -6,
			// and n -4.3 with s 2 gives ceil(-2.15) * 2 = -4.
			if (s < 0 && n > 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			double roundedValue =
				MathUtilities.RoundToExcelDisplayValue(Math.Ceiling(n / s) * s);

			return new ExcelCalcValue(roundedValue);

		}


		#endregion //Protected
		#endregion //Methods 
		#region Properties 
		#region Public

		public override string Name
		{
			get { return "ecma.ceiling"; }
		}

		public override int MinArgs
		{
			get { return 2; }
		}

		public override int MaxArgs
		{
			get { return 2; }
		}


		#endregion //Public
		#endregion //Properties 
	}
	#endregion //EcmaCeiling

	#region CeilingMath

	/// <summary>
	/// Rounds up to a multiple of the significance. A nonzero mode makes negative numbers round
	/// away from zero instead.
	/// </summary>
	internal class UltraCalcFunctionCeilingMath : BuiltInFunctionBase
	{
		#region Methods 
		#region Protected

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue mode = null;
			ExcelCalcValue significance = null;

			// Arguments are popped last first: mode, then significance, then number. Any of them
			// that was not supplied stays null and takes its default.
			if (argumentCount == 3)
				mode = numberStack.Pop();

			if (argumentCount >= 2)
				significance = numberStack.Pop();

			ExcelCalcValue number = numberStack.Pop();

			if (number.IsError)
				return new ExcelCalcValue(number.ToErrorValue());

			if (significance != null && significance.IsError)
				return new ExcelCalcValue(significance.ToErrorValue());

			if (mode != null && mode.IsError)
				return new ExcelCalcValue(mode.ToErrorValue());

			double n = number.ToDouble();
			// The sign of the significance is ignored, and the default significance is 1.
			double s = significance != null ? Math.Abs(significance.ToDouble()) : 1.0;
			double m = mode != null ? mode.ToDouble() : 0.0;

			if ((n == 0) ||
				(s == 0))
			{
				return new ExcelCalcValue(0.0);
			}

			double value = n / s;
			// Example with s 2: -4.3 gives -2.15. With a nonzero mode, floor gives -3 and the
			// result is -6; with mode 0, ceiling gives -2 and the result is -4. Positive numbers
			// always take the ceiling.
			if (n < 0 && m != 0)
				value = Math.Floor(value);
			else
				value = Math.Ceiling(value);

			return new ExcelCalcValue(MathUtilities.RoundToExcelDisplayValue(value * s));
		}


		#endregion //Protected
		#endregion //Methods 
		#region Properties
		#region Public

		public override string Name
		{
			get { return "ceiling.math"; }
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return 3; }
		}

		#endregion //Public
		#endregion //Properties
	}
	#endregion //CeilingMath

	#region FloorPrecise


	/// <summary>
	/// Rounds a number down to the nearest multiple of the size of the significance.
	/// </summary>
	internal class UltraCalcFunctionFloorPrecise : BuiltInFunctionBase
	{
		#region Methods
		#region Protected

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue significance = null;

			if (argumentCount == 2)
				significance = numberStack.Pop();

			ExcelCalcValue number = numberStack.Pop();

			if (number.IsError)
				return new ExcelCalcValue(number.ToErrorValue());

			if (significance != null && significance.IsError)
				return new ExcelCalcValue(significance.ToErrorValue());

			double n = number.ToDouble();
			double s = significance != null ? Math.Abs(significance.ToDouble()) : 1.0;

			if ((n == 0) ||
				(s == 0))
			{
				return new ExcelCalcValue(0.0);
			}

			// Examples with significance 2 or -2: 4.3 gives floor(2.15) * 2 = 4, and -4.3 gives
			// floor(-2.15) * 2 = -6, which rounds negative numbers away from zero.
			double roundedValue = 
				MathUtilities.RoundToExcelDisplayValue(Math.Floor(n / s) * s);

			return new ExcelCalcValue(roundedValue);
		}


		#endregion //Protected
		#endregion //Methods 
		#region Properties 
		#region Public

		public override string Name
		{
			get { return "floor.precise"; }
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return 2; }
		}

		#endregion //Public
		#endregion //Properties 
	}
	#endregion //FloorPrecise

	#region FloorMath

	/// <summary>
	/// Rounds down to a multiple of the significance. A nonzero mode makes negative numbers round
	/// toward zero instead.
	/// </summary>
	internal class UltraCalcFunctionFloorMath : BuiltInFunctionBase
	{
		#region Methods 
		#region Protected

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue mode = null;
			ExcelCalcValue significance = null;

			if (argumentCount == 3)
				mode = numberStack.Pop();

			if (argumentCount >= 2)
				significance = numberStack.Pop();

			ExcelCalcValue number = numberStack.Pop();

			if (number.IsError)
				return new ExcelCalcValue(number.ToErrorValue());

			if (significance != null && significance.IsError)
				return new ExcelCalcValue(significance.ToErrorValue());

			if (mode != null && mode.IsError)
				return new ExcelCalcValue(mode.ToErrorValue());

			double n = number.ToDouble();
			double s = significance != null ? Math.Abs(significance.ToDouble()) : 1.0;
			double m = mode != null ? mode.ToDouble() : 0.0;

			if ((n == 0) ||
				(s == 0))
			{
				return new ExcelCalcValue(0.0);
			}

			double value = n / s;
			// Example with s 2: -4.3 gives -2.15. With a nonzero mode, ceiling gives -2 and the
			// result is -4; with mode 0, floor gives -3 and the result is -6. Positive numbers
			// always take the floor.
			if (n < 0 && m != 0)
				value = Math.Ceiling(value);
			else
				value = Math.Floor(value);

			return new ExcelCalcValue(MathUtilities.RoundToExcelDisplayValue(value * s));
		}

		#endregion //Protected
		#endregion //Methods
		#region Properties 
		#region Public

		public override string Name
		{
			get { return "floor.math"; }
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return 3; }
		}
		#endregion //Public
		#endregion //Properties

	}
	#endregion //FloorMath
}
