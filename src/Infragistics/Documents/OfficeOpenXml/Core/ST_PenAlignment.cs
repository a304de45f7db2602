namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The values of the simple type PenAlignment of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_PenAlignment
	{
		ctr,
		_in,
	}
}
