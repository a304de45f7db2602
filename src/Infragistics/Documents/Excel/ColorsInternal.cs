/*
 * Four System.Drawing colours kept as read-only static fields, each taken from the Color property
 * of the same name.
 */
using System.Drawing;

namespace Infragistics.Documents.Excel
{
	// The fixed colours the serialization uses.
	internal static class ColorsInternal
	{
		public static readonly Color Black = Color.Black;
		public static readonly Color Empty = Color.Empty;
		public static readonly Color Green = Color.Green;
		public static readonly Color White = Color.White;
	}
}
