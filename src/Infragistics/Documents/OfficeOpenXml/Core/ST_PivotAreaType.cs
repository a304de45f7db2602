/*
 * Two-member enumeration in which normal is zero and none is one.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal enum ST_PivotAreaType
	{
		normal,
		none,
	}
}
