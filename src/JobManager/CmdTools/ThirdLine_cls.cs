/*
 * Builds a header row by taking a fresh ObjectLine_cls and overwriting each field with its column
 * title. Because ObjectLine_cls supplies the layout, the header has the same shape as a data
 * record: one title per string field, four titles for each of the 33 CheckMate slots, and five for
 * each of the 68 STP and 68 JT CADIQ slots. Several groups reuse the same titles, such as
 * "P.Res.Msg", so a column is told apart only by its position.
 */
using System;

namespace JobManager.CmdTools {
	/* ============================= *
   * OBJECT CsvLine DECLARATION
   *   - each line will have a
   *     list of PartRevisions-CHECKER-STATUS
   * ============================= */
   class ThirdLine_cls {
		public ThirdLine_cls() {
			// Must run before any assignment: every line below dereferences HeaderLine, and the
			// foreach loops rely on the checker lists its constructor allocates.
			this.HeaderLine = new ObjectLine_cls();

			this.HeaderLine.PUID = "PUID";
			this.HeaderLine.Ir_ID = "Ir.ID";
			this.HeaderLine.Ir_Type = "Ir.Type";
			this.HeaderLine.Ir_Description = "Ir.Description";
			this.HeaderLine.O_Rel_State = "O.Rel.State";
			this.HeaderLine.O_Rel_State_Date = "O.Rel.State.Date";
			this.HeaderLine.O_Prj_Info = "O.Prj.Info";
			this.HeaderLine.SIP_DP = "SIP_DPNE";
			this.HeaderLine.PartType = "PartType";

			this.HeaderLine.LTI_O_P_08 = "O.P.08";
			this.HeaderLine.LTI_P_Res_Msg = "P.Res.Msg";
			this.HeaderLine.LTI_P_Res_Ext_Data = "P.Res.Msg.EXT.Data";
			this.HeaderLine.LTI_P_Res_LNK = "P.Res.Lnk";
			
			this.HeaderLine.TL_O_P_02 = "O.P.02";
			this.HeaderLine.TL_P_Res_Msg = "P.Res.Msg";
			this.HeaderLine.TL_P_Res_Ext_Data = "P.Res.Msg.EXT.Data";
			this.HeaderLine.TL_P_Res_LNK = "P.Res.Lnk";
			
			this.HeaderLine.CM_O_P_10 = "O.P.10";
			this.HeaderLine.CM_P_Res_Msg = "P.Res.Msg";
			this.HeaderLine.CM_P_Res_Ext_Data = "P.Res.Msg.EXT.Data";
			this.HeaderLine.CM_P_Res_LNK = "P.Res.Lnk";
			this.HeaderLine.CM_Runtime = "Runtime";
			this.HeaderLine.CM_LV1 = "Level1";
			this.HeaderLine.CM_LV2 = "Level2";
			// Every CheckMate slot gets identical titles, so 33 slots yield 132 title cells
			// repeating Shortname, Status, Error-Count and Max-Error.
			foreach (CheckMateChecker_csv_cls aCheckMateChecker in this.HeaderLine.CM_Checkers) {
				aCheckMateChecker.Shortname = "Shortname";
				aCheckMateChecker.Status = "Status";
				aCheckMateChecker.ErrorCount = "Error-Count";
				aCheckMateChecker.MaxError = "Max-Error";
			}

			this.HeaderLine.CADIQ_O_P_06 = "O.P.06";
			this.HeaderLine.CADIQ_P_Res_Msg = "P.Res.Msg";
			this.HeaderLine.CADIQ_P_Res_Ext_Data = "P.Res.Msg.EXT.Data";
			this.HeaderLine.CADIQ_P_Res_LNK = "P.Res.Lnk";
			
			// VERIFY and VALIDATE Exec Results are recorded seperated in Obj-Prop as it has diff validation mechanism
			// ** STP VERIFY 
			this.HeaderLine.CADIQ_STP_VERIFY_LV01 = "STP_VERIFY_LV01";
			this.HeaderLine.CADIQ_STP_VERIFY_LV02 = "STP_VERIFY_LV02";
			// ** STP VALIDATE 
			this.HeaderLine.CADIQ_STP_Validate_LV01 = "STP_Validate_LV01";
			this.HeaderLine.CADIQ_STP_Validate_LV02 = "STP_Validate_LV02";
			// ** NX VERIFY 
			this.HeaderLine.CADIQ_NX_VERIFY_LV01 = "NX_VERIFY_LV01";
			this.HeaderLine.CADIQ_NX_VERIFY_LV02 = "NX_VERIFY_LV02";
			
			this.HeaderLine.CapturePrtExecTime = "CapturePrtExecTime";
			this.HeaderLine.CompareStpExecTime = "CompareStpExecTime";
			// Each of the 68 STP slots gets five titles, 340 cells in all; the JT loop below does
			// the same, giving another 340.
			foreach (CadiqChecker_csv_cls aCadiqChecker in this.HeaderLine.CADIQ_STP_Checkers) {
				aCadiqChecker.Shortname = "Shortname";
				aCadiqChecker.Status = "Status";
				aCadiqChecker.ErrorCount = "Error-Count";
				aCadiqChecker.MaxError = "Max-Error";
				aCadiqChecker.Runtime = "Runtime";
			}
			foreach (CadiqChecker_csv_cls aCadiqChecker in this.HeaderLine.CADIQ_JT_Checkers) {
				aCadiqChecker.Shortname = "Shortname";
				aCadiqChecker.Status = "Status";
				aCadiqChecker.ErrorCount = "Error-Count";
				aCadiqChecker.MaxError = "Max-Error";
				aCadiqChecker.Runtime = "Runtime";
			}
		}
		/// <summary>
		/// The public setter lets callers replace the whole header record, after which the titles
		/// set here are gone.
		/// </summary>
		public ObjectLine_cls HeaderLine {
			get { return this._HeaderLine; }
			set { this._HeaderLine = value; }
		}
		private ObjectLine_cls _HeaderLine;
	}
}
