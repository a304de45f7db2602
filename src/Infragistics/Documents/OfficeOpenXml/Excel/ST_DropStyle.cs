/*
 * An enum with one value, combo, which is therefore its default (0).
 */
namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	internal enum ST_DropStyle
	{
		combo,
	}
}
