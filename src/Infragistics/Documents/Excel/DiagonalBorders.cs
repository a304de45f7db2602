/*
 * Bit flags for diagonal borders, combinable with bitwise OR.
 */
namespace Infragistics.Documents.Excel
{
	[System.Flags]
	public enum DiagonalBorders
	{
		Default = 0x1,
		DiagonalDown = 0x2,
		DiagonalUp = 0x4,
		None = 0,
		/// <summary>
		/// All three bits set, 0x7.
		/// </summary>
		All = Default | DiagonalDown | DiagonalUp,
	}
}
