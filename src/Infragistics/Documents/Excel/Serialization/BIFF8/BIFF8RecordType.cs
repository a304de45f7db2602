namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	/// <summary>
	/// The type of a record of a BIFF8 workbook stream: the value of the record header's type field ([MS-XLS]
	/// Record Enumeration). Where the specification gives a record another name, it follows the member.
	/// </summary>
	internal enum BIFF8RecordType : ushort
	{
		FORMULA = 0x0006,
		EOF = 0x000A,
		PRECISION = 0x000E,					// CalcPrecision
		REFMODE = 0x000F,					// CalcRefMode
		ITERATION = 0x0011,					// CalcIter
		PROTECT = 0x0012,
		PASSWORD = 0x0013,
		EXTERNSHEET = 0x0017,
		NAME = 0x0018,						// Lbl
		WINDOWPROTECT = 0x0019,
		VERTICALPAGEBREAKS = 0x001A,
		HORIZONTALPAGEBREAKS = 0x001B,
		NOTE = 0x001C,
		SELECTION = 0x001D,
		Record1904 = 0x0022,				// Date1904
		EXTERNNAME = 0x0023,
		LEFTMARGIN = 0x0026,
		RIGHTMARGIN = 0x0027,
		TOPMARGIN = 0x0028,
		PRINTHEADERS = 0x002A,				// PrintRowCol
		PRINTGRIDLINES = 0x002B,			// PrintGrid
		FILEPASS = 0x002F,
		FONT = 0x0031,
		WINDOW1 = 0x003D,
		BACKUP = 0x0040,
		PANE = 0x0041,
		PLS = 0x004D,
		FILESHARING = 0x005B,
		OBJ = 0x005D,
		SAVERECALC = 0x005F,
		TEMPLATE = 0x0060,
		OBJPROTECT = 0x0063,
		COLINFO = 0x007D,					// ColInfo
		VCENTER = 0x0084,
		BOUNDSHEET = 0x0085,				// BoundSheet8
		PALETTE = 0x0092,
		FILTERMODE = 0x009B,				// FilterMode
		AUTOFILTERINFO = 0x009D,
		AUTOFILTER = 0x009E,
		STANDARDWIDTH = 0x0099,			// DxGCol
		SCL = 0x00A0,
		SETUP = 0x00A1,
		MULRK = 0x00BD,
		MULBLANK = 0x00BE,
		MMS = 0x00C1,
		OBPROJ = 0x00D3,
		RSTRING = 0x00D6,
		DBCELL = 0x00D7,				// DBCell
		SCENPROTECT = 0x00DD,
		OLESIZE = 0x00DE,
		XF = 0x00E0,
		INTERFACEHDR = 0x00E1,
		INTERFACEEND = 0x00E2,
		MERGEDCELLS = 0x00E5,
		MSODRAWINGGROUP = 0x00EB,
		MSODRAWING = 0x00EC,
		MSODRAWINGSELECTION = 0x00ED,
		SST = 0x00FC,
		LABELSST = 0x00FD,
		EXTSST = 0x00FF,
		TABID = 0x013D,
		USESELFS = 0x0160,
		DSF = 0x0161,
		USERBVIEW = 0x01A9,
		USERSVIEWBEGIN = 0x01AA,
		USERSVIEWEND = 0x01AB,
		SUPBOOK = 0x01AE,
		PROT4REV = 0x01AF,
		DVAL = 0x01B2,
		TXO = 0x01B6,
		REFRESHALL = 0x01B7,
		HLINK = 0x01B8,
		VBAOBJECTNAME = 0x01BA,				// CodeName
		PROT4REVPASS = 0x01BC,
		DV = 0x01BE,
		EXCEL9FILE = 0x01C0,
		RECALCID = 0x01C1,
		DIMENSIONS = 0x0200,
		BLANK = 0x0201,
		NUMBER = 0x0203,
		LABEL = 0x0204,
		BOOLERR = 0x0205,
		STRING = 0x0207,
		ROW = 0x0208,
		INDEX = 0x020B,
		ARRAY = 0x0221,
		TABLE = 0x0236,
		WINDOW2 = 0x023E,
		RK = 0x027E,
		STYLE = 0x0293,
		FORMAT = 0x041E,
		SHRFMLA = 0x04BC,
		HLINKTOOLTIP = 0x0800,
		BOF = 0x0809,
		SHEETEXT = 0x0862,
		FEATHEADR11 = 0x0871,				// FeatHdr11
		FEAT11 = 0x0872,
		LIST12 = 0x0877,
		FEAT12 = 0x0878,
		XFEXT = 0x087D,					// XFExt
		AUTOFILTER12 = 0x087E,
		PAGELAYOUTINFO = 0x088B,			// PLV
		DXF = 0x088D,
		TABLESTYLES = 0x088E,
		TABLESTYLE = 0x088F,
		TABLESTYLEELEMENT = 0x0890,
		STYLEEXT = 0x0892,
		NAMEEXT = 0x0894,					// NameCmt
		SORTDATA12 = 0x0895,				// SortData
		THEME = 0x0896,

		/// <summary>
		/// Not a record of the file: the save writes no bytes for it and only notes on the workbook that its sheets
		/// had ActiveX controls.
		/// </summary>
		ACTIVEXMARKER = 0xFFFF,
	}
}
