/*
 * Builds value-based appearances that color a grid column's cells from formula conditions on other
 * fields of the row. SetUp installs the conditions from SetColorConditionMultiSite when a server
 * setting enables multi-site row coloring, and otherwise clears the column's appearance.
 */
using Infragistics.Win;
using Infragistics.Win.CalcEngine;
using Infragistics.Win.UltraWinGrid;

namespace VALSALOR.PlmJobManager.JobServer.Objects_tbl_AND_TaskSheduler_tbl_UltraGridLayout {
	public class MultiSite_Colume_cls {
		
		public MultiSite_Colume_cls() {
		}
		
		public static ConditionValueAppearance SetColorConditionMultiSite(IFormulaProvider UltraGridColumn_p) {
			ConditionValueAppearance ca = new ConditionValueAppearance();
			
			ConditionGroup hasChangedGreenStatus = new ConditionGroup();
			// Rows whose source site ID differs from the owning site ID get a light blue
			// background with black text.
			FormulaCondition ifChangedGreenStatus = new FormulaCondition(UltraGridColumn_p, "[ObjectFromSiteID]<>[ObjectOwningSiteID]");
			hasChangedGreenStatus.Add(ifChangedGreenStatus);
			
			
			Appearance appGreens = new Appearance(ifChangedGreenStatus.Formula);
			appGreens.BackColor = System.Drawing.Color.FromArgb(94, 174, 255);
			appGreens.ForeColor = System.Drawing.Color.Black;
			
			
			ca.Add(hasChangedGreenStatus, appGreens);
			
			ConditionGroup hasExportRecord = new ConditionGroup();
			// Rows with a non-null ObjectExportRecord get a pale turquoise background with black
			// text.
			FormulaCondition ifExportRecord = new FormulaCondition(UltraGridColumn_p, "[ObjectExportRecord]!=dbnull()");
			hasExportRecord.Add(ifExportRecord);
			
			
			Appearance appExportRecord = new Appearance(ifExportRecord.Formula);
			appExportRecord.BackColor = System.Drawing.Color.PaleTurquoise;
			appExportRecord.ForeColor = System.Drawing.Color.Black;
			
			
			ca.Add(hasExportRecord, appExportRecord);
			
			return ca;
		}
		
		public static ConditionValueAppearance SetColorConditionMultiSiteExportRecord(IFormulaProvider UltraGridColumn_p) {
			// Returns an appearance with no conditions, so assigning it colors nothing.
			ConditionValueAppearance ca = new ConditionValueAppearance();
			
			
			return ca;
		}
		
		public static void SetUp(ref UltraGridColumn UltraGridColumn_p) {
			if (MyAppl_Shared.MyAppl_SettingsGetFromUnity.ServerSettings.ObjectList_MultiSiteObjects_DoColor_Datarows) {
				UltraGridColumn_p.ValueBasedAppearance = SetColorConditionMultiSite(UltraGridColumn_p);
				
			} else {
				// Setting null removes any appearance left by an earlier SetUp once the setting is
				// off.
				UltraGridColumn_p.ValueBasedAppearance = null;
			}
		}
	}
}
