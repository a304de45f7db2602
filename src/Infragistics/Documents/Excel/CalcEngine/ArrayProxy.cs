using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// A two-dimensional array of calculation values: an array constant, the result of an array operation, or
	/// (in a derived class) the cells of a region. It is indexed [column, row]; it enumerates row by row.
	/// </summary>
	internal class ArrayProxy : IEnumerable<ExcelCalcValue>
	{
		#region Member Variables

		private readonly ExcelCalcValue[ , ] values;

		#endregion // Member Variables

		#region Constructors

		protected ArrayProxy()
		{
		}

		/// <summary>
		/// Creates an array over the values, indexed [column, row].
		/// </summary>
		public ArrayProxy( ExcelCalcValue[ , ] values )
		{
			this.values = values;
		}

		#endregion // Constructors

		#region Indexer

		/// <summary>
		/// Gets the value at the column and row of the array.
		/// </summary>
		public virtual ExcelCalcValue this[ int x, int y ]
		{
			get { return this.values[ x, y ] ?? ExcelCalcValue.Empty; }
		}

		#endregion // Indexer

		#region GetLength

		/// <summary>
		/// Gets the number of columns (dimension 0) or rows (dimension 1) of the array.
		/// </summary>
		public virtual int GetLength( int dimension )
		{
			return this.values.GetLength( dimension );
		}

		#endregion // GetLength

		#region ToArray

		/// <summary>
		/// Gets a copy of the values of the array, indexed [column, row].
		/// </summary>
		public ExcelCalcValue[ , ] ToArray()
		{
			int columnCount = this.GetLength( 0 );
			int rowCount = this.GetLength( 1 );
			ExcelCalcValue[ , ] values = new ExcelCalcValue[ columnCount, rowCount ];
			for ( int column = 0; column < columnCount; column++ )
			{
				for ( int row = 0; row < rowCount; row++ )
					values[ column, row ] = this[ column, row ];
			}

			return values;
		}

		#endregion // ToArray

		#region GetIterator

		/// <summary>
		/// Gets the values of one line of the array with their positions along it: the dimension given is
		/// held at the index (GetIterator(0, 0) is the first column, GetIterator(1, 0) the first row).
		/// </summary>
		public IEnumerable<KeyValuePair<int, ExcelCalcValue>> GetIterator( int fixedDimension, int fixedIndex )
		{
			int length = this.GetLength( fixedDimension == 0 ? 1 : 0 );
			for ( int i = 0; i < length; i++ )
			{
				ExcelCalcValue value = fixedDimension == 0 ? this[ fixedIndex, i ] : this[ i, fixedIndex ];
				yield return new KeyValuePair<int, ExcelCalcValue>( i, value );
			}
		}

		#endregion // GetIterator

		#region IterateValues

		/// <summary>
		/// Gets whether the values the array gives out are taken back and given out again, so a caller
		/// that holds one must release it (ExcelCalcNumberStack.OnReusableValueReleased) when done. The
		/// arrays here make a value for each request and keep none.
		/// </summary>
		public virtual bool AreValuesReusable
		{
			get { return false; }
		}

		/// <summary>
		/// Gets the value at the position of the context.
		/// </summary>
		public ExcelCalcValue GetValue( ArrayValueContext context )
		{
			return this[ context.X, context.Y ];
		}

		/// <summary>
		/// Calls the callback with each value of the array and its position, row by row; empty values are left
		/// out when skipEmptyValues is set.
		/// </summary>
		public void IterateValues( bool skipEmptyValues, Action<ExcelCalcValue, ArrayValueContext> callback )
		{
			int columnCount = this.GetLength( 0 );
			int rowCount = this.GetLength( 1 );
			for ( int row = 0; row < rowCount; row++ )
			{
				for ( int column = 0; column < columnCount; column++ )
				{
					ExcelCalcValue value = this[ column, row ];
					if ( skipEmptyValues && value.IsNull )
						continue;

					callback( value, new ArrayValueContext( column, row ) );
				}
			}
		}

		#endregion // IterateValues

		#region IEnumerable<ExcelCalcValue> Members

		public IEnumerator<ExcelCalcValue> GetEnumerator()
		{
			int columnCount = this.GetLength( 0 );
			int rowCount = this.GetLength( 1 );
			for ( int row = 0; row < rowCount; row++ )
			{
				for ( int column = 0; column < columnCount; column++ )
					yield return this[ column, row ];
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion // IEnumerable<ExcelCalcValue> Members
	}
}
