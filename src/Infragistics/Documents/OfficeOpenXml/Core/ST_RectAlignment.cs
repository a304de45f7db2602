namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The values of the simple type RectAlignment of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_RectAlignment
	{
		tl,
		t,
		tr,
		l,
		ctr,
		r,
		bl,
		b,
		br,
	}
}
