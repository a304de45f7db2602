namespace Infragistics.Documents.OfficeOpenXml.Word
{
	/// <summary>
	/// The values of the simple type MultiLevelType of ECMA-376 Part 1 (WordprocessingML), named as in the schema.
	/// </summary>
	internal enum ST_MultiLevelType
	{
		singleLevel,
		multilevel,
		hybridMultilevel,
	}
}
