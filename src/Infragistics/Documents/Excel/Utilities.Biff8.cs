using System;
using System.Diagnostics;

namespace Infragistics.Documents.Excel
{
	// The bit fields, numbers and strings of the .xls records ([MS-XLS]): flags and groups of bits of a field (bit 0
	// the lowest), little-endian values of a buffer, RK numbers, fixed-point values.
	internal static partial class Utilities
	{
		#region Bits

		internal static bool TestBit( long value, int bit )
		{
			return ( value & ( 1L << bit ) ) != 0;
		}

		/// <summary>
		/// The value of the bits from firstBit to lastBit (both included), shifted down to bit 0.
		/// </summary>
		internal static int GetBits( long value, int firstBit, int lastBit )
		{
			long mask = ( 1L << ( lastBit - firstBit + 1 ) ) - 1;
			return (int)( ( value >> firstBit ) & mask );
		}

		internal static void SetBit( ref byte value, bool isSet, int bit )
		{
			uint result = value;
			Utilities.SetBit( ref result, isSet, bit );
			value = (byte)result;
		}

		internal static void SetBit( ref ushort value, bool isSet, int bit )
		{
			uint result = value;
			Utilities.SetBit( ref result, isSet, bit );
			value = (ushort)result;
		}

		internal static void SetBit( ref uint value, bool isSet, int bit )
		{
			if ( isSet )
				value |= 1u << bit;
			else
				value &= ~( 1u << bit );
		}

		/// <summary>
		/// Puts the value in the bits from firstBit to lastBit (both included), leaving the other bits as they are.
		/// </summary>
		internal static void AddBits( ref ushort value, int bits, int firstBit, int lastBit )
		{
			uint result = value;
			Utilities.AddBits( ref result, bits, firstBit, lastBit );
			value = (ushort)result;
		}

		internal static void AddBits( ref uint value, int bits, int firstBit, int lastBit )
		{
			uint mask = (uint)( ( ( 1L << ( lastBit - firstBit + 1 ) ) - 1 ) << firstBit );
			value = ( value & ~mask ) | ( ( (uint)bits << firstBit ) & mask );
		}

		#endregion // Bits

		#region Buffer values

		internal static byte GetByte( byte[] data, ref int index )
		{
			return data[ index++ ];
		}

		internal static ushort GetUInt16( byte[] data, ref int index )
		{
			ushort value = BitConverter.ToUInt16( data, index );
			index += 2;
			return value;
		}

		internal static uint GetUInt32( byte[] data, ref int index )
		{
			uint value = BitConverter.ToUInt32( data, index );
			index += 4;
			return value;
		}

		#endregion // Buffer values

		#region RK numbers

		/// <summary>
		/// The formula of a cell value as it is stored (null when the value is no single-cell formula).
		/// </summary>
		internal static SingleTargetFormula FormulaFromCellValueRaw( object value )
		{
			return value as SingleTargetFormula;
		}

		/// <summary>
		/// The number of an RkNumber ([MS-XLS] RkNumber): bit 0 fX100 (the number is 100 times the value), bit 1
		/// fInt (bits 2-31 are a signed integer, else the high 30 bits of an IEEE 754 double).
		/// </summary>
		internal static double DecodeRKValue( uint rk )
		{
			double value;
			if ( ( rk & 0x02 ) != 0 )
				value = (int)rk >> 2;
			else
				value = BitConverter.Int64BitsToDouble( (long)( rk & 0xFFFFFFFC ) << 32 );

			if ( ( rk & 0x01 ) != 0 )
				value /= 100;

			return value;
		}

		/// <summary>
		/// Gives the RkNumber of the value when one holds it exactly: as an integer or a double whose low 34 bits are
		/// zero, either of them possibly times 100.
		/// </summary>
		internal static bool TryEncodeRKValue( double value, out uint rk )
		{
			for ( int fX100 = 0; fX100 <= 1; fX100++ )
			{
				double number = fX100 == 0 ? value : value * 100;

				if ( number == Math.Floor( number ) && number >= -( 1 << 29 ) && number < ( 1 << 29 ) )
				{
					rk = ( (uint)(int)number << 2 ) | 0x02 | (uint)fX100;
					if ( Utilities.DecodeRKValue( rk ) == value )
						return true;
				}

				long bits = BitConverter.DoubleToInt64Bits( number );
				if ( ( bits & 0x3FFFFFFFFL ) == 0 )
				{
					rk = (uint)( bits >> 32 ) | (uint)fX100;
					if ( Utilities.DecodeRKValue( rk ) == value )
						return true;
				}
			}

			rk = 0;
			return false;
		}

		#endregion // RK numbers

		#region Other values

		/// <summary>
		/// Divides the numerator and the denominator by their greatest common divisor (150/100 becomes 3/2).
		/// </summary>
		internal static void ReduceFraction( ref int numerator, ref int denominator )
		{
			int a = Math.Abs( numerator );
			int b = Math.Abs( denominator );
			while ( b != 0 )
			{
				int rest = a % b;
				a = b;
				b = rest;
			}

			if ( a > 1 )
			{
				numerator /= a;
				denominator /= a;
			}
		}

		internal static System.Collections.Generic.HashSet<System.Drawing.Rectangle> CreateRectangleHashSet()
		{
			return new System.Collections.Generic.HashSet<System.Drawing.Rectangle>();
		}

		/// <summary>
		/// The code page of the encoding (1200 for UTF-16), as the CODEPAGE record holds it.
		/// </summary>
		internal static int EncodingGetCodePage( System.Text.Encoding encoding )
		{
			return encoding.CodePage;
		}

		internal static short ConstrainShort( int value )
		{
			return (short)Math.Max( short.MinValue, Math.Min( short.MaxValue, value ) );
		}

		internal static ushort ConstrainUShort( int value )
		{
			return (ushort)Math.Max( ushort.MinValue, Math.Min( ushort.MaxValue, value ) );
		}

		/// <summary>
		/// A 16.16 fixed-point value ([MS-OSHARED] FixedPoint: a signed integral part and a fraction of 65536ths).
		/// </summary>
		internal static float FromFixedPoint16_16Value( uint value )
		{
			return (float)( (int)value / 65536.0 );
		}

		internal static T? ToNullable<T>( T value ) where T : struct
		{
			return value;
		}

		/// <summary>
		/// The text with its carriage returns taken out as <see cref="StringElement.RemoveCarriageReturns"/> takes
		/// them out: a carriage return before a line feed or at the end is dropped, another one becomes a line feed.
		/// </summary>
		internal static string RemoveCarriageReturns( string value )
		{
			if ( value == null || value.IndexOf( '\r' ) < 0 )
				return value;

			System.Text.StringBuilder text = new System.Text.StringBuilder( value.Length );
			for ( int i = 0; i < value.Length; i++ )
			{
				if ( value[ i ] != '\r' )
					text.Append( value[ i ] );
				else if ( i + 1 < value.Length && value[ i + 1 ] != '\n' )
					text.Append( '\n' );
			}

			return text.ToString();
		}

		[Conditional( "DEBUG" )]
		internal static void DebugFail( string message )
		{
			Debug.Fail( message );
		}

		#endregion // Other values
	}
}
