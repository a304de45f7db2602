using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// The matrix arithmetic of the array functions (MDETERM, MINVERSE, MMULT, TRANSPOSE, the regression
	/// functions). A matrix is indexed as the array it comes from, [column, row].
	/// </summary>
	internal static class MatrixUtilities
	{
		/// <summary>
		/// Reads the numbers of an array into a matrix; an element that is no number is an error, a hole
		/// (NaN) or 0 as the behaviour says. An error element gives its error.
		/// </summary>
		internal static double[ , ] ConvertArrayToMatrix( ArrayProxy array, NonNumericElementBehavior behavior, out ExcelCalcErrorValue error )
		{
			error = null;
			int columnCount = array.GetLength( 0 );
			int rowCount = array.GetLength( 1 );
			double[ , ] matrix = new double[ columnCount, rowCount ];

			for ( int column = 0; column < columnCount; column++ )
			{
				for ( int row = 0; row < rowCount; row++ )
				{
					ExcelCalcValue value = array[ column, row ];
					if ( value.IsError )
					{
						error = value.ToErrorValue();
						return null;
					}

					double number;
					if ( value.IsNull || value.IsString || value.IsBoolean || value.ToDouble( out number ) == false )
					{
						switch ( behavior )
						{
							case NonNumericElementBehavior.Ignore:
								number = double.NaN;
								break;

							case NonNumericElementBehavior.TreatAsZero:
								number = 0;
								break;

							default:
								error = new ExcelCalcErrorValue( ExcelCalcErrorCode.Value );
								return null;
						}
					}

					matrix[ column, row ] = number;
				}
			}

			return matrix;
		}

		/// <summary>
		/// Gets the determinant of the size x size matrix, by Gaussian elimination with partial pivoting.
		/// </summary>
		internal static double CalculateDeterminant( double[ , ] matrix, int size )
		{
			double[ , ] a = (double[ , ])matrix.Clone();
			double determinant = 1;

			for ( int i = 0; i < size; i++ )
			{
				int pivot = MatrixUtilities.FindPivot( a, i, size );
				if ( a[ pivot, i ] == 0 )
					return 0;

				if ( pivot != i )
				{
					MatrixUtilities.SwapRows( a, pivot, i, size );
					determinant = -determinant;
				}

				determinant *= a[ i, i ];
				for ( int k = i + 1; k < size; k++ )
				{
					double factor = a[ k, i ] / a[ i, i ];
					for ( int j = i; j < size; j++ )
						a[ k, j ] -= factor * a[ i, j ];
				}
			}

			return determinant;
		}

		/// <summary>
		/// Gets the inverse of the size x size matrix, by Gauss-Jordan elimination; a singular matrix gives
		/// #NUM!.
		/// </summary>
		internal static double[ , ] CalculateInverse( double[ , ] matrix, int size, out ExcelCalcErrorValue error )
		{
			error = null;
			double[ , ] a = (double[ , ])matrix.Clone();
			double[ , ] inverse = new double[ size, size ];
			for ( int i = 0; i < size; i++ )
				inverse[ i, i ] = 1;

			for ( int i = 0; i < size; i++ )
			{
				int pivot = MatrixUtilities.FindPivot( a, i, size );
				if ( a[ pivot, i ] == 0 )
				{
					error = new ExcelCalcErrorValue( ExcelCalcErrorCode.Num );
					return null;
				}

				MatrixUtilities.SwapRows( a, pivot, i, size );
				MatrixUtilities.SwapRows( inverse, pivot, i, size );

				double divisor = a[ i, i ];
				for ( int j = 0; j < size; j++ )
				{
					a[ i, j ] /= divisor;
					inverse[ i, j ] /= divisor;
				}

				for ( int k = 0; k < size; k++ )
				{
					if ( k == i )
						continue;

					double factor = a[ k, i ];
					for ( int j = 0; j < size; j++ )
					{
						a[ k, j ] -= factor * a[ i, j ];
						inverse[ k, j ] -= factor * inverse[ i, j ];
					}
				}
			}

			return inverse;
		}

		/// <summary>
		/// Gets the array with its columns and rows exchanged.
		/// </summary>
		internal static ArrayProxy TransposeMatrix( ArrayProxy array )
		{
			int columnCount = array.GetLength( 0 );
			int rowCount = array.GetLength( 1 );
			ExcelCalcValue[ , ] values = new ExcelCalcValue[ rowCount, columnCount ];

			for ( int column = 0; column < columnCount; column++ )
			{
				for ( int row = 0; row < rowCount; row++ )
					values[ row, column ] = new ExcelCalcValue( array[ column, row ].GetResolvedValue() );
			}

			return new ArrayProxy( values );
		}

		// The index of the line, from i on, whose element in column i is largest in size.
		private static int FindPivot( double[ , ] a, int i, int size )
		{
			int pivot = i;
			for ( int k = i + 1; k < size; k++ )
			{
				if ( Math.Abs( a[ k, i ] ) > Math.Abs( a[ pivot, i ] ) )
					pivot = k;
			}

			return pivot;
		}

		private static void SwapRows( double[ , ] a, int first, int second, int size )
		{
			if ( first == second )
				return;

			for ( int j = 0; j < size; j++ )
			{
				double temp = a[ first, j ];
				a[ first, j ] = a[ second, j ];
				a[ second, j ] = temp;
			}
		}
	}
}
