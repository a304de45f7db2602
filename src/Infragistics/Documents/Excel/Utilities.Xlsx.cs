using System;
using System.Drawing;
using System.Globalization;

namespace Infragistics.Documents.Excel
{
	// The A1 address of one cell, the rectangle of bounds read from a file, distances in twips as EMUs, and the copy
	// of one cell format value.
	internal static partial class Utilities
	{
		#region ParseA1CellAddress

		/// <summary>
		/// Reads an A1 address of one cell (column letters then the row number, each optionally after a '$'). False,
		/// with both indexes -1, when the text is no such address or names a cell outside the format's sheets.
		/// </summary>
		internal static bool ParseA1CellAddress( string address, WorkbookFormat format, CultureInfo culture, out short columnIndex, out int rowIndex )
		{
			columnIndex = -1;
			rowIndex = -1;

			if ( string.IsNullOrEmpty( address ) )
				return false;

			int position = 0;
			int length = address.Length;

			if ( address[ position ] == '$' )
				position++;

			int column = 0;
			int columnStart = position;
			int maxColumnCount = Workbook.GetMaxColumnCount( format );
			for ( ; position < length; position++ )
			{
				char letter = address[ position ];
				if ( 'a' <= letter && letter <= 'z' )
					letter = (char)( letter - 'a' + 'A' );

				if ( letter < 'A' || 'Z' < letter )
					break;

				column = ( column * 26 ) + ( letter - 'A' + 1 );
				if ( column > maxColumnCount )
					return false;
			}

			if ( position == columnStart )
				return false;

			if ( position < length && address[ position ] == '$' )
				position++;

			int row = 0;
			int rowStart = position;
			int maxRowCount = Workbook.GetMaxRowCount( format );
			for ( ; position < length; position++ )
			{
				char digit = address[ position ];
				if ( digit < '0' || '9' < digit )
					return false;

				row = ( row * 10 ) + ( digit - '0' );
				if ( row > maxRowCount )
					return false;
			}

			if ( position == rowStart || row == 0 )
				return false;

			columnIndex = (short)( column - 1 );
			rowIndex = row - 1;
			return true;
		}

		#endregion // ParseA1CellAddress

		#region CreateRectangle

		/// <summary>
		/// The rectangle of bounds given by their left, top, width and height.
		/// </summary>
		internal static Rectangle CreateRectangle( int x, int y, int width, int height )
		{
			return new Rectangle( x, y, width, height );
		}

		#endregion // CreateRectangle

		#region TwipsToEMU

		/// <summary>
		/// A distance in twips as English Metric Units (the DrawingML coordinates).
		/// </summary>
		internal static long TwipsToEMU( double twips )
		{
			return Infragistics.Documents.Core.Utilities.TwipsToEMU( twips );
		}

		#endregion // TwipsToEMU

		#region EMUToTwips

		/// <summary>
		/// A distance in English Metric Units (the DrawingML and Office Art coordinates) as twips.
		/// </summary>
		internal static double EMUToTwips( long emus )
		{
			return Infragistics.Documents.Core.Utilities.EMUToTwips( emus );
		}

		#endregion // EMUToTwips

		#region Points and EMUs

		/// <summary>
		/// A distance in English Metric Units as points (12,700 EMUs a point).
		/// </summary>
		internal static double EMUToPoints( int emus )
		{
			return emus / 12700.0;
		}

		/// <summary>
		/// A distance in points as English Metric Units, rounded to the nearest unit.
		/// </summary>
		internal static int PointsToEMU( double points )
		{
			return (int)Math.Round( points * 12700 );
		}

		#endregion // Points and EMUs

		#region MakeAnglePositiveCoterminal

		/// <summary>
		/// The angle in degrees that ends where <paramref name="degrees"/> does, from 0 to less than 360.
		/// </summary>
		internal static double MakeAnglePositiveCoterminal( double degrees )
		{
			degrees %= 360;
			return degrees < 0 ? degrees + 360 : degrees;
		}

		#endregion // MakeAnglePositiveCoterminal

		#region CopyCellFormatValue

		/// <summary>
		/// Sets one value of the target format to the source format's value.
		/// </summary>
		internal static void CopyCellFormatValue( WorksheetCellFormatData source, WorksheetCellFormatData target, CellFormatValue value )
		{
			target.SetValue( value, source.GetValue( value ) );
		}

		/// <summary>
		/// Sets one value of the target format (a proxy: a table area's or a style's format) to the source format's value.
		/// </summary>
		internal static void CopyCellFormatValue( WorksheetCellFormatData source, WorksheetCellFormatProxy target, CellFormatValue value )
		{
			target.SetValue( value, source.GetValue( value ) );
		}

		#endregion // CopyCellFormatValue

		#region Booleans

		/// <summary>
		/// The defaultable boolean of a value read from a file.
		/// </summary>
		internal static ExcelDefaultableBoolean ToDefaultableBoolean( bool value )
		{
			return value ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;
		}

		/// <summary>
		/// The boolean of a defaultable boolean; null for Default (the attribute is left out).
		/// </summary>
		internal static bool? ToBoolean( this ExcelDefaultableBoolean value )
		{
			switch ( value )
			{
				case ExcelDefaultableBoolean.True:
					return true;

				case ExcelDefaultableBoolean.False:
					return false;

				default:
					return null;
			}
		}

		#endregion // Booleans

		#region CreatePointF

		/// <summary>
		/// The point of an anchor position (percentages of the anchor cell).
		/// </summary>
		internal static PointF CreatePointF( float x, float y )
		{
			return new PointF( x, y );
		}

		#endregion // CreatePointF

		#region GetCurrentAssembly

		/// <summary>
		/// The library's assembly (its embedded resources: the preset styles, themes and shapes).
		/// </summary>
		internal static System.Reflection.Assembly GetCurrentAssembly()
		{
			return typeof( Utilities ).Assembly;
		}

		#endregion // GetCurrentAssembly

		#region IsNumericType

		/// <summary>
		/// Whether the value is of a numeric type (a cell writes it as a number).
		/// </summary>
		internal static bool IsNumericType( object value )
		{
			if ( value == null || value is Enum )
				return false;

			switch ( Type.GetTypeCode( value.GetType() ) )
			{
				case TypeCode.Byte:
				case TypeCode.SByte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return true;

				default:
					return false;
			}
		}

		#endregion // IsNumericType

		#region EnsureMagnificationIsValid

		/// <summary>
		/// A zoom percentage read from a file brought into the range the display options take (10 to 400); 0, which a
		/// file writes for a zoom it does not set, is 100.
		/// </summary>
		internal static void EnsureMagnificationIsValid( ref int magnification )
		{
			if ( magnification == 0 )
				magnification = 100;
			else if ( magnification < 10 )
				magnification = 10;
			else if ( magnification > 400 )
				magnification = 400;
		}

		#endregion // EnsureMagnificationIsValid

		#region RoundUpToMultiple

		/// <summary>
		/// The smallest multiple of <paramref name="multiple"/> that is not below <paramref name="value"/>.
		/// </summary>
		internal static int RoundUpToMultiple( int value, int multiple )
		{
			int remainder = value % multiple;
			return remainder == 0 ? value : value + multiple - remainder;
		}

		#endregion // RoundUpToMultiple
	}
}
