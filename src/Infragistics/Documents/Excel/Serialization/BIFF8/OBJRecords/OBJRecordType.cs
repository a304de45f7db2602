namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The ft field that starts each sub-record of an OBJ record ([MS-XLS] Obj and its Ft* structures).
	/// </summary>
	internal enum OBJRecordType : ushort
	{
		ftMacro = 0x0004,					// FtMacro
		ftGmo = 0x0006,						// FtGmo
		ftCf = 0x0007,						// FtCf, the clipboard format of a picture
		ftPioGrbit = 0x0008,				// FtPioGrbit
		ftPictFmla = 0x0009,				// FtPictFmla
		ftCbls = 0x000A,					// FtCbls
		ftRbo = 0x000B,						// FtRbo
		ftSbs = 0x000C,						// FtSbs
		ftNts = 0x000D,						// FtNts
		ftSbl = 0x000E,						// ObjLinkFmla of a list, drop-down, spinner or scroll bar (FtSbsFmla)
		ftGboData = 0x000F,					// FtGboData
		ftEdoData = 0x0010,					// FtEdoData
		ftRboData = 0x0011,					// FtRboData
		ftCblsData = 0x0012,				// FtCblsData
		ftLbsData = 0x0013,					// FtLbsData
		ftLbl = 0x0014,						// ObjLinkFmla of a check box or option button (FtCblsFmla)
		ftCmo = 0x0015,						// FtCmo
	}
}
