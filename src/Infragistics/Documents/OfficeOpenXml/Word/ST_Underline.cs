namespace Infragistics.Documents.OfficeOpenXml.Word
{
	/// <summary>
	/// The values of the simple type Underline of ECMA-376 Part 1 (WordprocessingML), named as in the schema.
	/// </summary>
	internal enum ST_Underline
	{
		single,
		words,
		_double,
		thick,
		dotted,
		dottedHeavy,
		dash,
		dashedHeavy,
		dashLong,
		dashLongHeavy,
		dotDash,
		dashDotHeavy,
		dotDotDash,
		dashDotDotHeavy,
		wave,
		wavyHeavy,
		wavyDouble,
		none,
	}
}
