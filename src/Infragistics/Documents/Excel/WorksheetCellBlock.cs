using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	// The values of a run of BlockSize adjacent cells of a row. A row keeps a block for each run of columns that holds a
	// value; the block is made when a value is first put in one of its cells and the row drops it when its last value
	// goes. Numbers, booleans and dates are kept unboxed; any other value (text, formulas, data tables, error values,
	// ...) is kept as the object it is, with its kind (DataTypeEncoded). The members that need the formula and
	// calculation model stand in WorksheetCellBlock.Join.cs.

	/// <summary>
	/// The values of a run of adjacent cells of a row.
	/// </summary>
	internal sealed partial class WorksheetCellBlock
	{
		#region Constants

		/// <summary>
		/// The number of columns a block covers; the first column of a block is a multiple of it.
		/// </summary>
		internal const int BlockSize = 32;

		#endregion // Constants

		#region Member Variables

		private readonly short firstColumnIndex;
		private readonly DataType[] dataTypes = new DataType[ BlockSize ];
		private readonly CellValue[] values = new CellValue[ BlockSize ];
		private int valueCount;

		#endregion // Member Variables

		#region Constructor

		internal WorksheetCellBlock( short firstColumnIndex )
		{
			this.firstColumnIndex = firstColumnIndex;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The first column of the block.
		/// </summary>
		internal short FirstColumnIndex
		{
			get { return this.firstColumnIndex; }
		}

		/// <summary>
		/// True when no cell of the block holds a value.
		/// </summary>
		internal bool IsEmpty
		{
			get { return this.valueCount == 0; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The first column of the block that covers the column.
		/// </summary>
		internal static short GetBlockFirstColumnIndex( short columnIndex )
		{
			return (short)( columnIndex - columnIndex % BlockSize );
		}

		/// <summary>
		/// True when the cell of the column holds a value.
		/// </summary>
		internal bool DoesCellHaveValue( short columnIndex )
		{
			return this.dataTypes[ columnIndex - this.firstColumnIndex ] != DataType.None;
		}

		/// <summary>
		/// The kind of value the cell of the column holds.
		/// </summary>
		internal DataType GetDataType( short columnIndex )
		{
			return this.dataTypes[ columnIndex - this.firstColumnIndex ];
		}

		/// <summary>
		/// The value of the cell of the column as the block keeps it.
		/// </summary>
		internal CellValue GetCellValue( short columnIndex )
		{
			return this.values[ columnIndex - this.firstColumnIndex ];
		}

		/// <summary>
		/// The columns of the block whose cells hold a value, in order.
		/// </summary>
		internal IEnumerable<short> GetColumnIndexesWithValues()
		{
			for ( int i = 0; i < BlockSize; i++ )
			{
				if ( this.dataTypes[ i ] != DataType.None )
					yield return (short)( this.firstColumnIndex + i );
			}
		}

		/// <summary>
		/// The value of the cell of the column (null when it is empty).
		/// </summary>
		internal object GetValue( short columnIndex )
		{
			int relativeIndex = columnIndex - this.firstColumnIndex;
			return WorksheetCellBlock.GetValue( this.dataTypes[ relativeIndex ], this.values[ relativeIndex ] );
		}

		/// <summary>
		/// The value a data type and cell value stand for.
		/// </summary>
		internal static object GetValue( DataType dataType, CellValue cellValue )
		{
			switch ( dataType )
			{
				case DataType.None:
					return null;

				case DataType.Boolean:
					return cellValue.Data != 0;

				case DataType.Number:
					return cellValue.Number;

				case DataType.DateTime:
					return DateTime.FromBinary( cellValue.Data );

				default:
					return cellValue.EncodedValue;
			}
		}

		/// <summary>
		/// Puts a value in the cell of the column; null empties it.
		/// </summary>
		internal void SetValue( short columnIndex, object value )
		{
			int relativeIndex = columnIndex - this.firstColumnIndex;
			bool hadValue = this.dataTypes[ relativeIndex ] != DataType.None;

			DataType dataType;
			CellValue cellValue;
			WorksheetCellBlock.GetDataType( value, out dataType, out cellValue );

			this.dataTypes[ relativeIndex ] = dataType;
			this.values[ relativeIndex ] = cellValue;

			bool hasValue = dataType != DataType.None;
			if ( hadValue != hasValue )
				this.valueCount += hasValue ? 1 : -1;
		}

		private static void GetDataType( object value, out DataType dataType, out CellValue cellValue )
		{
			if ( value == null || value is DBNull )
			{
				dataType = DataType.None;
				cellValue = default( CellValue );
			}
			else if ( value is bool )
			{
				dataType = DataType.Boolean;
				cellValue = new CellValue( 0d, (bool)value ? 1 : 0, null, DataTypeEncoded.None );
			}
			else if ( value is double )
			{
				dataType = DataType.Number;
				cellValue = new CellValue( (double)value, 0, null, DataTypeEncoded.None );
			}
			else if ( value is DateTime )
			{
				dataType = DataType.DateTime;
				cellValue = new CellValue( 0d, ( (DateTime)value ).ToBinary(), null, DataTypeEncoded.None );
			}
			else
			{
				DataTypeEncoded encoded = value is string ? DataTypeEncoded.String : DataTypeEncoded.Other;
				WorksheetCellBlock.GetDataTypeEncoded( value, ref encoded );

				dataType = DataType.Encoded;
				cellValue = new CellValue( 0d, 0, value, encoded );
			}
		}

		/// <summary>
		/// Tells the kinds of value of the formula and calculation model (formulas, data tables, error values, formatted
		/// text).
		/// </summary>
		static partial void GetDataTypeEncoded( object value, ref DataTypeEncoded encoded );

		#endregion // Methods

		#region DataType

		/// <summary>
		/// The kind of value a cell holds.
		/// </summary>
		internal enum DataType : byte
		{
			/// <summary>The cell is empty.</summary>
			None,

			/// <summary>A boolean, kept in <see cref="CellValue.Data"/> (1 for true).</summary>
			Boolean,

			/// <summary>A double, kept in <see cref="CellValue.Number"/>.</summary>
			Number,

			/// <summary>A date, kept in <see cref="CellValue.Data"/> (<see cref="DateTime.ToBinary"/>).</summary>
			DateTime,

			/// <summary>Any other value, kept as the object it is; <see cref="CellValue.DataTypeEncoded"/> tells its kind.</summary>
			Encoded,
		}

		#endregion // DataType

		#region DataTypeEncoded

		/// <summary>
		/// The kind of an object value a cell holds.
		/// </summary>
		internal enum DataTypeEncoded : byte
		{
			/// <summary>The value is not an object value.</summary>
			None,

			/// <summary>Text (a string or a string of the formatted-string model).</summary>
			String,

			/// <summary>A formula of the cell.</summary>
			Formula,

			/// <summary>A data table the cell is in.</summary>
			DataTable,

			/// <summary>An error value.</summary>
			ErrorValue,

			/// <summary>Any other value (another number type, ...).</summary>
			Other,
		}

		#endregion // DataTypeEncoded

		#region CellValue

		/// <summary>
		/// The value of a cell as a block keeps it; its <see cref="DataType"/> tells which member holds it.
		/// </summary>
		internal struct CellValue
		{
			internal readonly double Number;
			internal readonly long Data;
			internal readonly object EncodedValue;
			internal readonly DataTypeEncoded DataTypeEncoded;

			internal CellValue( double number, long data, object encodedValue, DataTypeEncoded dataTypeEncoded )
			{
				this.Number = number;
				this.Data = data;
				this.EncodedValue = encodedValue;
				this.DataTypeEncoded = dataTypeEncoded;
			}
		}

		#endregion // CellValue
	}
}
