/*
 * Values of the ECMA-376 simple type DdeValueType, schema-named.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal enum ST_DdeValueType
	{
		n,
		nil,
	}
}
