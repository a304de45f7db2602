namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The values of the simple type BlackWhiteMode of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_BlackWhiteMode
	{
		clr,
		auto,
		gray,
		ltGray,
		invGray,
		grayWhite,
		blackGray,
		blackWhite,
		black,
		white,
		hidden,
	}
}
