namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The values of the simple type LightRigDirection of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_LightRigDirection
	{
		tl,
		t,
		tr,
		l,
		r,
		bl,
		b,
		br,
	}
}
