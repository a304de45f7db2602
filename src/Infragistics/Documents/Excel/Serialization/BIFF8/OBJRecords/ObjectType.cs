namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The type of the object an OBJ record describes: the ot field of its FtCmo ([MS-XLS] FtCmo).
	/// </summary>
	internal enum ObjectType : ushort
	{
		Group = 0x0000,
		Line = 0x0001,
		Rectangle = 0x0002,
		Oval = 0x0003,
		Text = 0x0006,
		Picture = 0x0008,
		CheckBox = 0x000B,
		OptionButton = 0x000C,
		EditBox = 0x000D,
		Spinner = 0x0010,
		Scrollbar = 0x0011,
		ListBox = 0x0012,
		GroupBox = 0x0013,
		ComboBox = 0x0014,
		Comment = 0x0019,
		OfficeArtObject = 0x001E,			// a shape of another kind
	}
}
