namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// The values of the simple type BorderStyle of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_BorderStyle
	{
		none,
		thin,
		medium,
		dashed,
		dotted,
		thick,
		_double,
		hair,
		mediumDashed,
		dashDot,
		mediumDashDot,
		dashDotDot,
		mediumDashDotDot,
		slantDashDot,
	}
}
