namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The values of the simple type DispBlanksAs of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_DispBlanksAs
	{
		span,
		gap,
		zero,
	}
}
