/*
 * Two-member enumeration in which showItemsWithDataAtTop is zero and none is one.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal enum ST_SlicerCacheCrossFilter
	{
		showItemsWithDataAtTop,
		none,
	}
}
