namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The values of the simple type SparklineType of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_SparklineType
	{
		line,
		column,
		stacked,
	}
}
