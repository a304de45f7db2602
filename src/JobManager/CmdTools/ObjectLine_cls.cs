/*
 * One wide record per part revision, holding identity columns, four tool result groups and three
 * lists of per-checker records, all as strings. The constructor fills every string with "" and
 * pre-allocates fixed numbers of checker slots: 33 CheckMate records, plus 68 CADIQ records in
 * each of the STP and JT lists. Because every slot already exists, code that fills or writes the
 * record can address a checker by index without adding items first. ThirdLine_cls reuses the same
 * type, where its fields carry column titles instead of values.
 */
using System.Collections.Generic;

namespace JobManager.CmdTools {
	/* ============================= *
   * OBJECT CsvLine DECLARATION
   *   - each line will have a
   *     list of PartRevisions-CHECKER-STATUS
   * ============================= */
   public class ObjectLine_cls {
		/// <summary>
		/// Builds the record fully populated: no string property is null, and each checker list is
		/// non-null with its full slot count, so readers need neither null checks nor growth logic.
		/// </summary>
		public ObjectLine_cls() {
			this.PUID = "";
			this.Ir_ID = "";
			this.Ir_Type = "";
			this.Ir_Description = "";
			this.O_Rel_State = "";
			this.O_Rel_State_Date = "";
			this.O_Prj_Info = "";
			this.SIP_DP = "";
			this.PartType = "";

			// Each tool group below repeats the same message, extended-data and link fields, which
			// stay separate per tool even though ThirdLine_cls gives them identical titles.
			this.LTI_O_P_08 = "";
			this.LTI_P_Res_Msg = "";
			this.LTI_P_Res_Ext_Data = "";
			this.LTI_P_Res_LNK = "";
			
			this.TL_O_P_02 = "";
			this.TL_P_Res_Msg = "";
			this.TL_P_Res_Ext_Data = "";
			this.TL_P_Res_LNK = "";
			
			this.CM_O_P_10 = "";
			this.CM_P_Res_Msg = "";
			this.CM_P_Res_Ext_Data = "";
			this.CM_P_Res_LNK = "";
			this.CM_Runtime = "";
			this.CM_LV1 = "";
			this.CM_LV2 = "";
			this.CM_Checkers = new List<CheckMateChecker_csv_cls>();
			// The loop runs for i = 1 through 33 inclusive, so the list ends with 33 entries at
			// indexes 0 to 32. Each entry is a separate instance, so editing one slot never
			// affects another.
			for (var i = 1;i <= 33;i++) {
				CheckMateChecker_csv_cls aCheckMateChecker = new CheckMateChecker_csv_cls();
				this.CM_Checkers.Add(aCheckMateChecker);
			}

			this.CADIQ_O_P_06 = "";
			this.CADIQ_P_Res_Msg = "";
			this.CADIQ_P_Res_Ext_Data = "";
			this.CADIQ_P_Res_LNK = "";
			// VERIFY and VALIDATE Exec Results are recorded seperated in Obj-Prop as it has diff validation mechanism
			// ** STP VERIFY 
			this.CADIQ_STP_VERIFY_LV01 = "";
			this.CADIQ_STP_VERIFY_LV02 = "";
			// ** STP VALIDATE 
			this.CADIQ_STP_Validate_LV01 = "";
			this.CADIQ_STP_Validate_LV02 = "";
			// ** NX VERIFY 
			this.CADIQ_NX_VERIFY_LV01 = "";
			this.CADIQ_NX_VERIFY_LV02 = "";
			this.CapturePrtExecTime = "";
			this.CompareStpExecTime = "";
			this.CADIQ_STP_Checkers = new List<CadiqChecker_csv_cls>();
			// Same pattern with 1 through 68, giving 68 STP slots at indexes 0 to 67.
			for (var i = 1;i <= 68;i++) {
				CadiqChecker_csv_cls aCadiqChecker = new CadiqChecker_csv_cls();
				this.CADIQ_STP_Checkers.Add(aCadiqChecker);
			}
			// The JT list gets its own 68 new instances rather than sharing the STP objects, so
			// filling one list leaves the other untouched.
			this.CADIQ_JT_Checkers = new List<CadiqChecker_csv_cls>();
			for (var i = 1;i <= 68;i++) {
				CadiqChecker_csv_cls aCadiqChecker = new CadiqChecker_csv_cls();
				this.CADIQ_JT_Checkers.Add(aCadiqChecker);
			}
		}
		/// <summary>
		/// Identity columns of the part revision; like every string here they are stored and
		/// returned unchanged, with no trimming or format check.
		/// </summary>
		public string PUID {
			get { return this._PUID; }
			set { this._PUID = value; }
		}
		public string Ir_ID {
			get { return this._Ir_ID; }
			set { this._Ir_ID = value; }
		}
		public string Ir_Type {
			get { return this._Ir_Type; }
			set { this._Ir_Type = value; }
		}
		public string Ir_Description {
			get { return this._Ir_Description; }
			set { this._Ir_Description = value; }
		}
		public string O_Rel_State {
			get { return this._O_Rel_State; }
			set { this._O_Rel_State = value; }
		}
		public string O_Rel_State_Date {
			get { return this._O_Rel_State_Date; }
			set { this._O_Rel_State_Date = value; }
		}
		public string O_Prj_Info {
			get { return this._O_Prj_Info; }
			set { this._O_Prj_Info = value; }
		}
		public string SIP_DP {
			get { return this._SIP_DP; }
			set { this._SIP_DP = value; }
		}
		public string PartType {
			get { return this._PartType; }
			set { this._PartType = value; }
		}

		public string LTI_O_P_08 {
			get { return this._LTI_O_P_08; }
			set { this._LTI_O_P_08 = value; }
		}
		public string LTI_P_Res_Msg {
			get { return this._LTI_P_Res_Msg; }
			set { this._LTI_P_Res_Msg = value; }
		}
		public string LTI_P_Res_Ext_Data {
			get { return this._LTI_P_Res_Ext_Data; }
			set { this._LTI_P_Res_Ext_Data = value; }
		}
		public string LTI_P_Res_LNK {
			get { return this._LTI_P_Res_LNK; }
			set { this._LTI_P_Res_LNK = value; }
		}

		public string TL_O_P_02 {
			get { return this._TL_O_P_02; }
			set { this._TL_O_P_02 = value; }
		}
		public string TL_P_Res_Msg {
			get { return this._TL_P_Res_Msg; }
			set { this._TL_P_Res_Msg = value; }
		}
		public string TL_P_Res_Ext_Data {
			get { return this._TL_P_Res_Ext_Data; }
			set { this._TL_P_Res_Ext_Data = value; }
		}
		public string TL_P_Res_LNK {
			get { return this._TL_P_Res_LNK; }
			set { this._TL_P_Res_LNK = value; }
		}

		/// <summary>
		/// Only the CheckMate group carries a Runtime and two level fields alongside its result
		/// fields; the LTI and TL groups stop at the link field.
		/// </summary>
		public string CM_O_P_10 {
			get { return this._CM_O_P_10; }
			set { this._CM_O_P_10 = value; }
		}
		public string CM_P_Res_Msg {
			get { return this._CM_P_Res_Msg; }
			set { this._CM_P_Res_Msg = value; }
		}
		public string CM_P_Res_Ext_Data {
			get { return this._CM_P_Res_Ext_Data; }
			set { this._CM_P_Res_Ext_Data = value; }
		}
		public string CM_P_Res_LNK {
			get { return this._CM_P_Res_LNK; }
			set { this._CM_P_Res_LNK = value; }
		}
		public string CM_Runtime {
			get { return this._CM_Runtime; }
			set { this._CM_Runtime = value; }
		}
		public string CM_LV1 {
			get { return this._CM_LV1; }
			set { this._CM_LV1 = value; }
		}
		public string CM_LV2 {
			get { return this._CM_LV2; }
			set { this._CM_LV2 = value; }
		}
		/// <summary>
		/// The setter swaps the whole list, so an assigned list can have any length, including
		/// zero, or be null; the 33-slot count only holds for the list the constructor built.
		/// </summary>
		public List<CheckMateChecker_csv_cls> CM_Checkers {
			get { return this._CM_Checkers; }
			set { this._CM_Checkers = value; }
		}

		public string CADIQ_O_P_06 {
			get { return this._CADIQ_O_P_06; }
			set { this._CADIQ_O_P_06 = value; }
		}
		public string CADIQ_P_Res_Msg {
			get { return this._CADIQ_P_Res_Msg; }
			set { this._CADIQ_P_Res_Msg = value; }
		}
		public string CADIQ_P_Res_Ext_Data {
			get { return this._CADIQ_P_Res_Ext_Data; }
			set { this._CADIQ_P_Res_Ext_Data = value; }
		}
		public string CADIQ_P_Res_LNK {
			get { return this._CADIQ_P_Res_LNK; }
			set { this._CADIQ_P_Res_LNK = value; }
		}
		
		// VERIFY and VALIDATE Exec Results are recorded seperated in Obj-Prop as it has diff validation mechanism
		// ** STP VERIFY 
		public string CADIQ_STP_VERIFY_LV01 {
			get { return this._CADIQ_STP_VERIFY_LV01; }
			set { this._CADIQ_STP_VERIFY_LV01 = value; }
		}
		public string CADIQ_STP_VERIFY_LV02 {
			get { return this._CADIQ_STP_VERIFY_LV02; }
			set { this._CADIQ_STP_VERIFY_LV02 = value; }
		}
		// ** STP VALIDATE 
		public string CADIQ_STP_Validate_LV01 {
			get { return this._CADIQ_STP_Validate_LV01; }
			set { this._CADIQ_STP_Validate_LV01 = value; }
		}
		public string CADIQ_STP_Validate_LV02 {
			get { return this._CADIQ_STP_Validate_LV02; }
			set { this._CADIQ_STP_Validate_LV02 = value; }
		}
		// ** NX VERIFY 
		public string CADIQ_NX_VERIFY_LV01 {
			get { return this._CADIQ_NX_VERIFY_LV01; }
			set { this._CADIQ_NX_VERIFY_LV01 = value; }
		}
		public string CADIQ_NX_VERIFY_LV02 {
			get { return this._CADIQ_NX_VERIFY_LV02; }
			set { this._CADIQ_NX_VERIFY_LV02 = value; }
		}
		
		public string CapturePrtExecTime {
			get { return this._CapturePrtExecTime; }
			set { this._CapturePrtExecTime = value; }
		}
		public string CompareStpExecTime {
			get { return this._CompareStpExecTime; }
			set { this._CompareStpExecTime = value; }
		}
		/// <summary>
		/// As with CM_Checkers, replacing this list drops the 68 pre-built slots, and code indexing
		/// up to 67 then depends on the new list's length.
		/// </summary>
		public List<CadiqChecker_csv_cls> CADIQ_STP_Checkers {
			get { return this._CADIQ_STP_Checkers; }
			set { this._CADIQ_STP_Checkers = value; }
		}
		/// <summary>
		/// Kept separate from CADIQ_STP_Checkers even though both hold CadiqChecker_csv_cls records
		/// with the same five columns.
		/// </summary>
		public List<CadiqChecker_csv_cls> CADIQ_JT_Checkers {
			get { return this._CADIQ_JT_Checkers; }
			set { this._CADIQ_JT_Checkers = value; }
		}

		/// <summary>
		/// Backing fields for the properties above; the constructor assigns every one through its
		/// property, so none is left null after construction.
		/// </summary>
		private string _PUID;
		private string _Ir_ID;
		private string _Ir_Type;
		private string _Ir_Description;
		private string _O_Rel_State;
		private string _O_Rel_State_Date;
		private string _O_Prj_Info;
		private string _SIP_DP;
		private string _PartType;

		private string _LTI_O_P_08;
		private string _LTI_P_Res_Msg;
		private string _LTI_P_Res_Ext_Data;
		private string _LTI_P_Res_LNK;

		private string _TL_O_P_02;
		private string _TL_P_Res_Msg;
		private string _TL_P_Res_Ext_Data;
		private string _TL_P_Res_LNK;

		private string _CM_O_P_10;
		private string _CM_P_Res_Msg;
		private string _CM_P_Res_Ext_Data;
		private string _CM_P_Res_LNK;
		private string _CM_Runtime;
		private string _CM_LV1;
		private string _CM_LV2;
		private List<CheckMateChecker_csv_cls> _CM_Checkers;

		private string _CADIQ_O_P_06;
		private string _CADIQ_P_Res_Msg;
		private string _CADIQ_P_Res_Ext_Data;
		private string _CADIQ_P_Res_LNK;
		private string _CADIQ_STP_VERIFY_LV01;
		private string _CADIQ_STP_VERIFY_LV02;
		private string _CADIQ_STP_Validate_LV01;
		private string _CADIQ_STP_Validate_LV02;
		private string _CADIQ_NX_VERIFY_LV01;
		private string _CADIQ_NX_VERIFY_LV02;
		private string _CapturePrtExecTime;
		private string _CompareStpExecTime;
		private List<CadiqChecker_csv_cls> _CADIQ_STP_Checkers;
		private List<CadiqChecker_csv_cls> _CADIQ_JT_Checkers;
	}
}
