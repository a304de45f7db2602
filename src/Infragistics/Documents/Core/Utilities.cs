using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Infragistics.Documents.Core
{
	/// <summary>
	/// Helpers shared by the Core and Office Open XML parts of the library.
	/// </summary>
	internal static partial class Utilities
	{
		/// <summary>
		/// The system's ANSI code page.
		/// </summary>
		public static Encoding EncodingDefault
		{
			get { return Encoding.Default; }
		}

		/// <summary>
		/// The character that separates the folders of a path on this system (relative paths of external links).
		/// </summary>
		public static char PathDirectorySeparatorChar
		{
			get { return Path.DirectorySeparatorChar; }
		}

		/// <summary>
		/// The file name of an external link as a URI path: the characters a URI does not allow (RFC 3986 2.2, 2.3;
		/// the separators '/', '\\' and ':' stay) are percent-encoded as UTF-8 bytes.
		/// </summary>
		public static string EscapeFileName(string fileName)
		{
			if (fileName == null)
				return null;

			StringBuilder builder = new StringBuilder(fileName.Length);
			foreach (char c in fileName)
			{
				if (IsUriPathChar(c))
				{
					builder.Append(c);
					continue;
				}

				foreach (byte b in Encoding.UTF8.GetBytes(c.ToString()))
					builder.Append('%').Append(b.ToString("X2", CultureInfo.InvariantCulture));
			}

			return builder.ToString();
		}

		private static bool IsUriPathChar(char c)
		{
			if (('a' <= c && c <= 'z') || ('A' <= c && c <= 'Z') || ('0' <= c && c <= '9'))
				return true;

			return "-._~!$&'()*+,;=:@/\\".IndexOf(c) >= 0;
		}

		/// <summary>
		/// The file name of a URI path (the percent-encoded characters decoded).
		/// </summary>
		public static string UnescapeFileName(string fileName)
		{
			if (fileName == null)
				return null;

			return Uri.UnescapeDataString(fileName);
		}

		/// <summary>
		/// The target of an external relationship as the package read it, without the surrounding blanks and with the
		/// Windows folder separators some writers put in file URIs turned into '/'.
		/// </summary>
		public static Uri CleanUri(Uri uri)
		{
			if (uri == null)
				return null;

			string value = uri.OriginalString.Trim().Replace('\\', '/');
			return new Uri(value, UriKind.RelativeOrAbsolute);
		}

		/// <summary>
		/// The bytes of the stream from its current position to its end.
		/// </summary>
		public static byte[] StreamToArray(this Stream stream)
		{
			MemoryStream memoryStream = stream as MemoryStream;
			if (memoryStream != null && memoryStream.Position == 0)
				return memoryStream.ToArray();

			using (MemoryStream copy = new MemoryStream())
			{
				stream.CopyTo(copy);
				return copy.ToArray();
			}
		}

		/// <summary>
		/// English Metric Units per twip: 914400 EMU and 1440 twips make an inch.
		/// </summary>
		private const double EMUsPerTwip = 914400d / 1440d;

		public static double EMUToTwips(long emus)
		{
			return emus / EMUsPerTwip;
		}

		public static long TwipsToEMU(double twips)
		{
			return (long)MidpointRoundingAwayFromZero(twips * EMUsPerTwip);
		}

		public static double MidpointRoundingAwayFromZero(double value)
		{
			return Math.Round(value, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// The exception for a string that is not a valid <typeparamref name="T"/>.
		/// </summary>
		public static FormatException CreateFormatException<T>(this string value)
		{
			return new FormatException(string.Format(CultureInfo.InvariantCulture, "'{0}' is not a valid {1} value.", value, typeof(T).Name));
		}

		/// <summary>
		/// Throws when <paramref name="value"/> lies outside [<paramref name="minValue"/>, <paramref name="maxValue"/>].
		/// </summary>
		public static void VerifyValueInRange<T>(double value, string paramName, double minValue, double maxValue)
		{
			if (value < minValue || value > maxValue)
				throw new ArgumentOutOfRangeException(paramName, value, string.Format(CultureInfo.InvariantCulture, "A {0} must lie between {1} and {2}.", typeof(T).Name, minValue, maxValue));
		}

		/// <summary>
		/// The value of a hexadecimal digit.
		/// </summary>
		public static int GetHexValue(char digit)
		{
			if (digit >= '0' && digit <= '9')
				return digit - '0';
			if (digit >= 'a' && digit <= 'f')
				return digit - 'a' + 10;
			if (digit >= 'A' && digit <= 'F')
				return digit - 'A' + 10;

			throw new FormatException(string.Format(CultureInfo.InvariantCulture, "'{0}' is not a hexadecimal digit.", digit));
		}

		public static void ForEach<T>(IEnumerable<T> items, Action<T> action)
		{
			foreach (T item in items)
				action(item);
		}

		public static Assembly GetAssemblyFromType(Type type)
		{
			return type.Assembly;
		}

		public static void Swap<T>(ref T a, ref T b)
		{
			T temp = a;
			a = b;
			b = temp;
		}

		public static byte[] ComputeMD5Hash(byte[] buffer)
		{
			using (MD5 md5 = MD5.Create())
				return md5.ComputeHash(buffer);
		}

		/// <summary>
		/// Reads UTF-16LE characters up to and including a terminating null character.
		/// </summary>
		public static string ReadNullTerminatedUnicodeString(BinaryReader reader)
		{
			StringBuilder sb = new StringBuilder();

			while (true)
			{
				char c = (char)reader.ReadUInt16();
				if (c == '\0')
					break;

				sb.Append(c);
			}

			return sb.ToString();
		}

		/// <summary>
		/// Writes the string as UTF-16LE characters followed by a null character.
		/// </summary>
		public static void WriteNullTerminatedUnicodeString(BinaryWriter writer, string value)
		{
			if (value != null)
			{
				foreach (char c in value)
					writer.Write((ushort)c);
			}

			writer.Write((ushort)0);
		}

		/// <summary>
		/// Throws an ArgumentNullException for the parameter when the value is null.
		/// </summary>
		public static void VerifyNotNull(object value, string paramName)
		{
			if (value == null)
				throw new ArgumentNullException(paramName);
		}
	}
}
