using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Helpers of the Excel object model and its serialization: resource strings, argument exceptions, passwords,
	/// weak references. (The package and xml helpers of the format-neutral code are Infragistics.Documents.Core.Utilities.)
	/// </summary>
	internal static partial class Utilities
	{
		#region CurrentCulture

		/// <summary>
		/// The culture values are parsed and formatted with when no workbook culture applies.
		/// </summary>
		internal static CultureInfo CurrentCulture
		{
			get { return CultureInfo.CurrentCulture; }
		}

		#endregion // CurrentCulture

		#region CreateArgumentOutOfRangeException

		internal static ArgumentOutOfRangeException CreateArgumentOutOfRangeException( string paramName, object actualValue, string message )
		{
			return new ArgumentOutOfRangeException( paramName, actualValue, message );
		}

		#endregion // CreateArgumentOutOfRangeException

		#region ExtractSecureStringUnicode

		/// <summary>
		/// The UTF-16 bytes of a secure string. The unmanaged copy made to read it is freed; when
		/// <paramref name="zeroUnmanagedCopy"/> is true it is overwritten with zeros first.
		/// </summary>
		internal static byte[] ExtractSecureStringUnicode( SecureString value, bool zeroUnmanagedCopy )
		{
			if ( value == null )
				return null;

			byte[] bytes = new byte[ value.Length * 2 ];
			IntPtr unmanaged = Marshal.SecureStringToGlobalAllocUnicode( value );
			try
			{
				Marshal.Copy( unmanaged, bytes, 0, bytes.Length );
			}
			finally
			{
				if ( zeroUnmanagedCopy )
					Marshal.ZeroFreeGlobalAllocUnicode( unmanaged );
				else
					Marshal.FreeHGlobal( unmanaged );
			}

			return bytes;
		}

		#endregion // ExtractSecureStringUnicode

		#region GetPasswordUnicode

		/// <summary>
		/// The UTF-16 bytes of a password given as a string or as a secure string (the string first); null when
		/// neither is given.
		/// </summary>
		internal static byte[] GetPasswordUnicode( string password, SecureString securePassword )
		{
			if ( password != null )
				return Encoding.Unicode.GetBytes( password );

			if ( securePassword != null )
				return Utilities.ExtractSecureStringUnicode( securePassword, true );

			return null;
		}

		#endregion // GetPasswordUnicode

		#region GetString

		internal static string GetString( string name )
		{
			return SR.GetString( name );
		}

		internal static string GetString( string name, params object[] args )
		{
			return SR.GetString( name, args );
		}

		#endregion // GetString

		#region GetWeakReferenceTarget

		/// <summary>
		/// The target of the weak reference, or null when there is none or it has been collected.
		/// </summary>
		internal static object GetWeakReferenceTarget( WeakReference reference )
		{
			if ( reference == null )
				return null;

			try
			{
				return reference.Target;
			}
			catch ( InvalidOperationException )
			{
				// The reference has been finalized.
				return null;
			}
		}

		#endregion // GetWeakReferenceTarget

		#region VerifyEnumValue

		/// <summary>
		/// Throws an InvalidEnumArgumentException when the value is not one of the values of its enumeration.
		/// </summary>
		internal static void VerifyEnumValue<T>( T value ) where T : struct
		{
			if ( !Enum.IsDefined( typeof( T ), value ) )
				throw new System.ComponentModel.InvalidEnumArgumentException( typeof( T ).Name, Convert.ToInt32( value, CultureInfo.InvariantCulture ), typeof( T ) );
		}

		#endregion // VerifyEnumValue

		#region BinarySearch

		/// <summary>
		/// Searches a sorted list of weak references (references whose target is gone are dropped first) for the item.
		/// Returns the index of an equal item (found is set to it), or the complement of the index the item would be
		/// inserted at; with allowDuplicates an equal item still gives the complement of an insertion index, after the
		/// equal items.
		/// </summary>
		internal static int BinarySearch<T>( List<WeakReference> list, T item, IComparer<T> comparer, bool allowDuplicates, out T found )
			where T : class
		{
			for ( int i = list.Count - 1; i >= 0; i-- )
			{
				if ( Utilities.GetWeakReferenceTarget( list[ i ] ) == null )
					list.RemoveAt( i );
			}

			found = null;
			int low = 0;
			int high = list.Count - 1;
			while ( low <= high )
			{
				int middle = low + ( high - low ) / 2;
				T current = (T)Utilities.GetWeakReferenceTarget( list[ middle ] );
				int comparison = comparer.Compare( current, item );
				if ( comparison == 0 )
				{
					found = current;
					if ( !allowDuplicates )
						return middle;

					low = middle + 1;
				}
				else if ( comparison < 0 )
				{
					low = middle + 1;
				}
				else
				{
					high = middle - 1;
				}
			}

			return ~low;
		}

		#endregion // BinarySearch

		#region ColorFromArgb

		internal static Color ColorFromArgb( int red, int green, int blue )
		{
			return Color.FromArgb( red, green, blue );
		}

		#endregion // ColorFromArgb

		#region ToColorInfo

		internal static WorkbookColorInfo ToColorInfo( Color color )
		{
			return new WorkbookColorInfo( color );
		}

		#endregion // ToColorInfo

		#region VerifyColumnIndex / VerifyRowIndex

		/// <summary>
		/// Throws an ArgumentOutOfRangeException when the column index is outside the columns of the worksheet's format.
		/// </summary>
		internal static void VerifyColumnIndex( Worksheet worksheet, int columnIndex, string paramName )
		{
			if ( columnIndex < 0 || Workbook.GetMaxColumnCount( Utilities.GetFormat( worksheet ) ) <= columnIndex )
				throw Utilities.CreateArgumentOutOfRangeException( paramName, columnIndex, Utilities.GetString( "LE_ArgumentOutOfRangeException_ColumnIndex" ) );
		}

		/// <summary>
		/// Throws an ArgumentOutOfRangeException when the row index is outside the rows of the worksheet's format.
		/// </summary>
		internal static void VerifyRowIndex( Worksheet worksheet, int rowIndex, string paramName )
		{
			if ( rowIndex < 0 || Workbook.GetMaxRowCount( Utilities.GetFormat( worksheet ) ) <= rowIndex )
				throw Utilities.CreateArgumentOutOfRangeException( paramName, rowIndex, Utilities.GetString( "LE_ArgumentOutOfRangeException_RowIndex" ) );
		}

		private static WorkbookFormat GetFormat( Worksheet worksheet )
		{
			return worksheet.Workbook == null ? WorkbookFormat.Excel2007 : worksheet.Workbook.CurrentFormat;
		}

		#endregion // VerifyColumnIndex / VerifyRowIndex

		#region VerifyWorksheetColumnWidthUnit

		internal static void VerifyWorksheetColumnWidthUnit( WorksheetColumnWidthUnit units )
		{
			Utilities.VerifyEnumValue( units );
		}

		#endregion // VerifyWorksheetColumnWidthUnit
	}
}
