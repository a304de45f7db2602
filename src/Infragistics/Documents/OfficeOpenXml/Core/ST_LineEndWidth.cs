namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The values of the simple type LineEndWidth of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_LineEndWidth
	{
		sm,
		med,
		lg,
	}
}
