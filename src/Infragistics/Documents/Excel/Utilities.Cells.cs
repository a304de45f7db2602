using System;
using System.Collections.Generic;
using System.Globalization;

namespace Infragistics.Documents.Excel
{
	// Helpers of the worksheet's cells.
	internal static partial class Utilities
	{
		/// <summary>
		/// Removes the cell of the row and column from the list (the list holds cell objects, which stand for their
		/// row and column); true when it held one.
		/// </summary>
		internal static bool RemoveCell( List<WorksheetCell> cells, WorksheetRow row, short columnIndex )
		{
			if ( cells == null || row == null )
				return false;

			int index = cells.FindIndex( cell => cell.Row == row && cell.ColumnIndexInternal == columnIndex );
			if ( index < 0 )
				return false;

			cells.RemoveAt( index );
			return true;
		}

		/// <summary>
		/// Removes the cells whose rows no longer belong to their worksheet (their rows were removed).
		/// </summary>
		internal static void RemoveDisconnectedCells( List<WorksheetCell> cells )
		{
			if ( cells != null )
				cells.RemoveAll( cell => cell.Row.WasRemoved );
		}

		/// <summary>
		/// Throws an InvalidEnumArgumentException for the parameter when the value is not one of the values of its
		/// enumeration.
		/// </summary>
		internal static void VerifyEnumValue<T>( T value, string paramName ) where T : struct
		{
			if ( !Enum.IsDefined( typeof( T ), value ) )
				throw new System.ComponentModel.InvalidEnumArgumentException( paramName, Convert.ToInt32( value, CultureInfo.InvariantCulture ), typeof( T ) );
		}
	}
}
