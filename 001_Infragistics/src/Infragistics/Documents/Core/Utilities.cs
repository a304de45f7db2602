using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Infragistics.Documents.Core
{
	/// <summary>
	/// Helpers shared by the Core and Office Open XML parts of the library.
	/// </summary>
	internal static class Utilities
	{
		/// <summary>
		/// The system's ANSI code page.
		/// </summary>
		public static Encoding EncodingDefault
		{
			get { return Encoding.Default; }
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
	}
}
