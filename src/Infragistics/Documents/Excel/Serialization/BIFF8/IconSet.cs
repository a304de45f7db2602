namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	/// <summary>
	/// The icon set of an icon set rule: the iconSet field of its CFMultistate ([MS-XLS] CFMultistate), in the order of
	/// ECMA-376's ST_IconSetType.
	/// </summary>
	internal enum IconSet : byte
	{
		_3Arrows = 0x00,
		_3ArrowsGray = 0x01,
		_3Flags = 0x02,
		_3TrafficLights1 = 0x03,
		_3TrafficLights2 = 0x04,
		_3Signs = 0x05,
		_3Symbols = 0x06,
		_3Symbols2 = 0x07,
		_4Arrows = 0x08,
		_4ArrowsGray = 0x09,
		_4RedToBlack = 0x0A,
		_4Rating = 0x0B,
		_4TrafficLights = 0x0C,
		_5Arrows = 0x0D,
		_5ArrowsGray = 0x0E,
		_5Rating = 0x0F,
		_5Quarters = 0x10,
	}
}
