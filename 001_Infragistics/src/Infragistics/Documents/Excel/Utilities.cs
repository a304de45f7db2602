using System;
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
	}
}
