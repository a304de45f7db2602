namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// The values of the simple type Orientation of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_Orientation
	{
		_default,
		portrait,
		landscape,
		maxMin,
		minMax,
	}
}
