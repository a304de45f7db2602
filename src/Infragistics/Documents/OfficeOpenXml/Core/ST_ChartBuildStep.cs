/*
 * A value of the ECMA-376 simple type ChartBuildStep, schema-named.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal enum ST_ChartBuildStep
	{
		category,
	}
}
