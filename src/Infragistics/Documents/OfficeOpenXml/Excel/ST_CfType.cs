namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// The values of the simple type CfType of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_CfType
	{
		expression,
		cellIs,
		colorScale,
		dataBar,
		iconSet,
		top10,
		uniqueValues,
		duplicateValues,
		containsText,
		notContainsText,
		beginsWith,
		endsWith,
		containsBlanks,
		notContainsBlanks,
		containsErrors,
		notContainsErrors,
		timePeriod,
		aboveAverage,
	}
}
