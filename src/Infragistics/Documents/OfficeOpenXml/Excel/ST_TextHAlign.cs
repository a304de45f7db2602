/*
 * Horizontal text alignment values; left is the only member.
 */
namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	internal enum ST_TextHAlign
	{
		left,
	}
}
