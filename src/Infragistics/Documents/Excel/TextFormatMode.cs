/*
 * A single public choice, IgnoreCellWidth, which as zero is also the default value.
 */
namespace Infragistics.Documents.Excel
{
	public enum TextFormatMode
	{
		IgnoreCellWidth,
	}
}
