/*
 * Bit flags that choose which groups of cell formatting apply; they combine, so 0x3 means
 * alignment and border.
 */
namespace Infragistics.Documents.Excel
{
	[System.Flags]
	public enum WorksheetCellFormatOptions
	{
		ApplyAlignmentFormatting = 0x1,
		ApplyBorderFormatting = 0x2,
		ApplyFillFormatting = 0x4,
		ApplyFontFormatting = 0x8,
		ApplyNumberFormatting = 0x10,
		ApplyProtectionFormatting = 0x20,
		/// <summary>
		/// Zero: no group applies.
		/// </summary>
		None = 0,
	}
}
