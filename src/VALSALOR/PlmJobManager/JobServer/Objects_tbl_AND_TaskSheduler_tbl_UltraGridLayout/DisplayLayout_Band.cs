/*
 * Sets up the columns of an UltraWinGrid band for display. SetUp visits every column once and
 * matches its key against a fixed set of names, ignoring case. Each match is passed to a setup
 * class for that column. Columns that match nothing get the multi-site coloring, except the
 * process-state columns. Holding Shift while SetUp runs resets the band's columns instead of
 * applying any of this.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using System;
using System.Windows.Forms;

namespace VALSALOR.PlmJobManager.JobServer.Objects_tbl_AND_TaskSheduler_tbl_UltraGridLayout {
	
	public class DisplayLayout_Band {
		
		private static NLog.Logger Debug_NLog = NLog.LogManager.GetCurrentClassLogger();
		
		public DisplayLayout_Band() {
		}
		
		public static void SetUp(ref UltraGridBand UltraGridBand_p, string ProcStateCol_p) {
			// Shift is read at call time, so holding it restores the band's default columns and
			// skips all custom setup below.
			if (Control.ModifierKeys == Keys.Shift) {
				UltraGridBand_p.ResetColumns();
				return;
			}
			string ColName;
			UltraGridColumn UltraGridColumn;
			foreach (UltraGridColumn UltraGridColumn_loopVariable in UltraGridBand_p.Columns) {
				UltraGridColumn = UltraGridColumn_loopVariable;
				ColName = UltraGridColumn.Key;
				// The column is shown only when its key equals ProcStateCol_p, ignoring case, and
				// it is hidden. The lookup goes through the layout's first band by that name.
				if ((string.Compare(ProcStateCol_p, ColName, true) == 0) && (!UltraGridColumn.IsVisibleInLayout)) {
					UltraGridColumn.Layout.Bands[0].Columns[ProcStateCol_p].Hidden = false;
				}
				if (string.Compare(ColName, "ProcessResultCode", true) == 0) {
					ProcessResultCode_Colume.SetUp(ref UltraGridColumn);
				} else if (string.Compare(ColName, "ProcessResultMsg", true) == 0 || string.Compare(ColName, "ProcessLastMsg", true) == 0) {
					ProcessLastMsg_Colume.SetUp(ref UltraGridColumn);
				} else if (string.Compare(ColName, "ProcessProcStateCol", true) == 0 || string.Compare(ColName, "ProcessObjectsProcStateCol", true) == 0) {
					UltraGridColumn.CellAppearance.TextHAlign = HAlign.Left;
					// Each column gets a clone of the shared value list, not the shared instance
					// itself.
					UltraGridColumn.ValueList = (GlobalInststances.JobControl_ProcStateCol_ValueList.Clone());
				} else if (string.Compare(ColName, "ObjectUgMaster_Type", true) == 0) {
					ObjectUgMaster_Type_Colume.SetUp(ref UltraGridColumn);
				} else if (string.Compare(ColName, "ObjectIrLatestRank", true) == 0) {
					Object_IrLatest.SetUp(ref UltraGridColumn);
				} else if (string.Compare(ColName, "ProcessStepControl", true) == 0) {
					Taskscheduler_ProcessStepControl.SetUp(ref UltraGridColumn);
				} else {
					// This ProcStateCol prefix test is case-sensitive, unlike the other name
					// checks.
					if (!(ColName.StartsWith("ProcStateCol") || (string.Compare(ColName, "ProcessState", true) == 0))) {
						MultiSite_Colume_cls.SetUp(ref UltraGridColumn);
					}
				}
			}
		}
	}
}
