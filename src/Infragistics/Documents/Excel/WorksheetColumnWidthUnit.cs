/*
 * Lists the units in which a worksheet column width can be given.
 */
namespace Infragistics.Documents.Excel
{
	public enum WorksheetColumnWidthUnit
	{
		Character,
		CharacterPaddingExcluded,
		Character256th,
		Pixel,
		Twip,
		Point,
	}
}
