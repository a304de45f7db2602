/*
 * Turns a record type read from the stream into a new, empty object of the matching record class
 * through one switch, and publishes that switch as a static delegate typed on the generic record
 * base. Each call builds a fresh instance, so no record object is shared between two reads. Adding
 * a record type takes both a member in BIFF8RecordType and a case here; a member without a case is
 * handled the same as a number the enum does not know.
 */
using System;
using Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	/// <summary>
	/// A record of a BIFF8 workbook stream ([MS-XLS] 2.4), loaded by the .xls load manager and saved by the .xls save
	/// manager.
	/// </summary>
	internal abstract class Biff8RecordBase : BiffRecordBase<BIFF8RecordType, WorkbookLoadManagerExcel2003, WorkbookSaveManagerExcel2003>
	{
		/// <summary>
		/// The callback that creates the record of a type for loading; null for a record type that is skipped.
		/// </summary>
		public static readonly Func<BIFF8RecordType, BiffRecordBase<BIFF8RecordType, WorkbookLoadManagerExcel2003, WorkbookSaveManagerExcel2003>> CreateBiffRecordCallback = Biff8RecordBase.CreateBiffRecord;

		/// <summary>
		/// The return type is the generic base rather than Biff8RecordBase, which lets the method
		/// be assigned to the delegate field above.
		/// </summary>
		private static BiffRecordBase<BIFF8RecordType, WorkbookLoadManagerExcel2003, WorkbookSaveManagerExcel2003> CreateBiffRecord( BIFF8RecordType type )
		{
			// The cases run mostly in alphabetical order of the member names. Their order has no
			// effect, since each case matches one exact value.
			switch ( type )
			{
				// ACTIVEXMARKER has the value 0xFFFF and, unlike the other cases, stands for no
				// record of the file, yet it is created the same way here.
				case BIFF8RecordType.ACTIVEXMARKER: return new ACTIVEXMARKERRecord();
				case BIFF8RecordType.ARRAY: return new ARRAYRecord();
				case BIFF8RecordType.AUTOFILTER: return new AUTOFILTERRecord();
				// The data of AUTOFILTER12 goes on in records of type 0x087F (ContinueFrt12)
				// instead of the stream's usual continue type, as the stream's GetContinueType
				// chooses, and each condition there starts with its own FrtRefHeader.
				case BIFF8RecordType.AUTOFILTER12: return new AUTOFILTER12Record();
				case BIFF8RecordType.AUTOFILTERINFO: return new AUTOFILTERINFORecord();
				case BIFF8RecordType.BACKUP: return new BACKUPRecord();
				case BIFF8RecordType.BLANK: return new BLANKRecord();
				case BIFF8RecordType.BOF: return new BOFRecord();
				case BIFF8RecordType.BOOLERR: return new BOOLERRRecord();
				case BIFF8RecordType.BOUNDSHEET: return new BOUNDSHEETRecord();
				case BIFF8RecordType.COLINFO: return new COLINFORecord();
				case BIFF8RecordType.DBCELL: return new DBCELLRecord();
				case BIFF8RecordType.DIMENSIONS: return new DIMENSIONSRecord();
				case BIFF8RecordType.DSF: return new DSFRecord();
				case BIFF8RecordType.DV: return new DVRecord();
				case BIFF8RecordType.DVAL: return new DVALRecord();
				case BIFF8RecordType.DXF: return new DXFRecord();
				case BIFF8RecordType.EOF: return new EOFRecord();
				case BIFF8RecordType.EXCEL9FILE: return new EXCEL9FILERecord();
				case BIFF8RecordType.EXTERNNAME: return new EXTERNNAMERecord();
				case BIFF8RecordType.EXTERNSHEET: return new EXTERNSHEETRecord();
				case BIFF8RecordType.EXTSST: return new EXTSSTRecord();
				case BIFF8RecordType.FEAT11: return new FEAT11Record();
				case BIFF8RecordType.FEAT12: return new FEAT12Record();
				case BIFF8RecordType.FILEPASS: return new FILEPASSRecord();
				case BIFF8RecordType.FILESHARING: return new FILESHARINGRecord();
				case BIFF8RecordType.FONT: return new FONTRecord();
				case BIFF8RecordType.FORMAT: return new FORMATRecord();
				case BIFF8RecordType.FORMULA: return new FORMULARecord();
				case BIFF8RecordType.HLINK: return new HLINKRecord();
				case BIFF8RecordType.HLINKTOOLTIP: return new HLINKTOOLTIPRecord();
				case BIFF8RecordType.HORIZONTALPAGEBREAKS: return new HORIZONTALPAGEBREAKSRecord();
				case BIFF8RecordType.INDEX: return new INDEXRecord();
				case BIFF8RecordType.INTERFACEEND: return new INTERFACEENDRecord();
				case BIFF8RecordType.INTERFACEHDR: return new INTERFACEHDRRecord();
				case BIFF8RecordType.ITERATION: return new ITERATIONRecord();
				case BIFF8RecordType.LABEL: return new LABELRecord();
				case BIFF8RecordType.LABELSST: return new LABELSSTRecord();
				case BIFF8RecordType.LEFTMARGIN: return new LEFTMARGINRecord();
				case BIFF8RecordType.LIST12: return new LIST12Record();
				case BIFF8RecordType.MERGEDCELLS: return new MERGEDCELLSRecord();
				case BIFF8RecordType.MMS: return new MMSRecord();
				case BIFF8RecordType.MULBLANK: return new MULBLANKRecord();
				case BIFF8RecordType.MSODRAWING: return new MSODRAWINGRecord();
				case BIFF8RecordType.MSODRAWINGGROUP: return new MSODRAWINGGROUPRecord();
				case BIFF8RecordType.MSODRAWINGSELECTION: return new MSODRAWINGSELECTIONRecord();
				case BIFF8RecordType.MULRK: return new MULRKRecord();
				case BIFF8RecordType.NAME: return new NAMERecord();
				case BIFF8RecordType.NAMEEXT: return new NAMEEXTRecord();
				case BIFF8RecordType.NOTE: return new NOTERecord();
				case BIFF8RecordType.NUMBER: return new NUMBERRecord();
				case BIFF8RecordType.OBJ: return new OBJRecord();
				case BIFF8RecordType.OBJPROTECT: return new OBJPROTECTRecord();
				case BIFF8RecordType.OBPROJ: return new OBPROJRecord();
				case BIFF8RecordType.OLESIZE: return new OLESIZERecord();
				case BIFF8RecordType.PAGELAYOUTINFO: return new PAGELAYOUTINFORecord();
				case BIFF8RecordType.PALETTE: return new PALETTERecord();
				case BIFF8RecordType.PANE: return new PANERecord();
				case BIFF8RecordType.PASSWORD: return new PASSWORDRecord();
				case BIFF8RecordType.PLS: return new PLSRecord();
				case BIFF8RecordType.PRECISION: return new PRECISIONRecord();
				case BIFF8RecordType.PRINTGRIDLINES: return new PRINTGRIDLINESRecord();
				case BIFF8RecordType.PRINTHEADERS: return new PRINTHEADERSRecord();
				case BIFF8RecordType.PROT4REV: return new PROT4REVRecord();
				case BIFF8RecordType.PROT4REVPASS: return new PROT4REVPASSRecord();
				case BIFF8RecordType.PROTECT: return new PROTECTRecord();
				case BIFF8RecordType.RECALCID: return new RECALCIDRecord();
				case BIFF8RecordType.REFMODE: return new REFMODERecord();
				case BIFF8RecordType.REFRESHALL: return new REFRESHALLRecord();
				case BIFF8RecordType.RK: return new RKRecord();
				case BIFF8RecordType.ROW: return new ROWRecord();
				case BIFF8RecordType.RSTRING: return new RSTRINGRecord();
				// This class keeps the member's name Record1904 (Date1904 in the specification) as
				// it stands, without the Record suffix the other classes add to the type name.
				case BIFF8RecordType.Record1904: return new Record1904();
				case BIFF8RecordType.SAVERECALC: return new SAVERECALCRecord();
				case BIFF8RecordType.SCENPROTECT: return new SCENPROTECTRecord();
				case BIFF8RecordType.SCL: return new SCLRecord();
				case BIFF8RecordType.SELECTION: return new SELECTIONRecord();
				case BIFF8RecordType.SETUP: return new SETUPRecord();
				case BIFF8RecordType.SHEETEXT: return new SHEETEXTRecord();
				case BIFF8RecordType.SHRFMLA: return new SHRFMLARecord();
				// SORTDATA12 also goes on in ContinueFrt12 records, the same way as AUTOFILTER12.
				case BIFF8RecordType.SORTDATA12: return new SORTDATA12Record();
				case BIFF8RecordType.SST: return new SSTRecord();
				case BIFF8RecordType.STANDARDWIDTH: return new STANDARDWIDTHRecord();
				case BIFF8RecordType.STRING: return new STRINGRecord();
				case BIFF8RecordType.STYLE: return new STYLERecord();
				case BIFF8RecordType.STYLEEXT: return new STYLEEXTRecord();
				case BIFF8RecordType.SUPBOOK: return new SUPBOOKRecord();
				case BIFF8RecordType.TABID: return new TABIDRecord();
				case BIFF8RecordType.TABLE: return new TABLERecord();
				case BIFF8RecordType.TABLESTYLE: return new TABLESTYLERecord();
				case BIFF8RecordType.TABLESTYLEELEMENT: return new TABLESTYLEELEMENTRecord();
				case BIFF8RecordType.TABLESTYLES: return new TABLESTYLESRecord();
				case BIFF8RecordType.TEMPLATE: return new TEMPLATERecord();
				case BIFF8RecordType.THEME: return new THEMERecord();
				case BIFF8RecordType.TOPMARGIN: return new TOPMARGINRecord();
				case BIFF8RecordType.TXO: return new TXORecord();
				case BIFF8RecordType.USERBVIEW: return new USERBVIEWRecord();
				case BIFF8RecordType.USERSVIEWBEGIN: return new USERSVIEWBEGINRecord();
				case BIFF8RecordType.USERSVIEWEND: return new USERSVIEWENDRecord();
				case BIFF8RecordType.USESELFS: return new USESELFSRecord();
				case BIFF8RecordType.VBAOBJECTNAME: return new VBAOBJECTNAMERecord();
				case BIFF8RecordType.VCENTER: return new VCENTERRecord();
				case BIFF8RecordType.VERTICALPAGEBREAKS: return new VERTICALPAGEBREAKSRecord();
				case BIFF8RecordType.WINDOW1: return new WINDOW1Record();
				case BIFF8RecordType.WINDOW2: return new WINDOW2Record();
				case BIFF8RecordType.WINDOWPROTECT: return new WINDOWPROTECTRecord();
				case BIFF8RecordType.XF: return new XFRecord();
				case BIFF8RecordType.XFEXT: return new XFEXTRecord();
				// Any other value falls here, including numbers that are not members of the enum,
				// such as the ContinueFrt12 type 0x087F.
				default: return null;
			}
		}
	}
}
