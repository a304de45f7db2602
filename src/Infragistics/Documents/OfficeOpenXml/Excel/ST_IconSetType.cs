namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// The values of the simple type IconSetType of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_IconSetType
	{
		_3Arrows,
		_3ArrowsGray,
		_3Flags,
		_3TrafficLights1,
		_3TrafficLights2,
		_3Signs,
		_3Symbols,
		_3Symbols2,
		_4Arrows,
		_4ArrowsGray,
		_4RedToBlack,
		_4Rating,
		_4TrafficLights,
		_5Arrows,
		_5ArrowsGray,
		_5Rating,
		_5Quarters,
		_3Stars,
		_3Triangles,
		_5Boxes,
		_NoIcons,
	}
}
