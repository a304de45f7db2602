namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The values of the simple type TextUnderlineType of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_TextUnderlineType
	{
		none,
		words,
		sng,
		dbl,
		heavy,
		dotted,
		dottedHeavy,
		dash,
		dashHeavy,
		dashLong,
		dashLongHeavy,
		dotDash,
		dotDashHeavy,
		dotDotDash,
		dotDotDashHeavy,
		wavy,
		wavyHeavy,
		wavyDbl,
	}
}
