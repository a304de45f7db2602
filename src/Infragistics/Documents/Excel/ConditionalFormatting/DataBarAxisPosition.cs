/*
 * Where a data bar's axis lies: none, placed automatically, or at the midpoint.
 */
namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	public enum DataBarAxisPosition
	{
		None,
		Automatic,
		Midpoint,
	}
}
