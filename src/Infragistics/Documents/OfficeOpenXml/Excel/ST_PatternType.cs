namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// The values of the simple type PatternType of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_PatternType
	{
		none,
		solid,
		mediumGray,
		darkGray,
		lightGray,
		darkHorizontal,
		darkVertical,
		darkDown,
		darkUp,
		darkGrid,
		darkTrellis,
		lightHorizontal,
		lightVertical,
		lightDown,
		lightUp,
		lightGrid,
		lightTrellis,
		gray125,
		gray0625,
	}
}
