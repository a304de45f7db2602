/*
 * Two-member enumeration in which variant is zero and lpstr is one.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal enum ST_VectorBaseType
	{
		variant,
		lpstr,
	}
}
