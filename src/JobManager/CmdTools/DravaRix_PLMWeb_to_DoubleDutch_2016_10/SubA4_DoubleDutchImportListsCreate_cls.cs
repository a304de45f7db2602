/*
 * Builds the DoubleDutch import lists in two steps: attendees first, then the agenda. Attendee
 * data from the export directory, its cancellation list and the DoubleDutch export are merged by
 * AttendeeDataWrite into the D03 import directory. Agenda rows are then read from the export
 * directory and written out for DoubleDutch in the same D03 directory, which is where
 * SubA3_AgendaDirCreate_cls reads its agenda from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace JobManager.CmdTools.DravaRix_PLMWeb_to_DoubleDutch_2016_10
{
    public class SubA4_DoubleDutchImportListsCreate_cls
    {
        // Read Data_PLMEUROPE_EXPORT This data ae sessions from Double Dutch
        private Shared.AgendaData_cls AgendaData_PLMEuropeExport_Objs;
        // Write Agenda_DD_Import.. The file for double dutch import
        private Shared.AgendaData_cls AgendaData_DataDoubleDutchImport_Objs;
        private Shared.AttendeeData_cls AttendeeDataPLMEuropeExport_Objs;
        private Shared.AttendeeData_cls AttendeeDataDoubleDutchExport_Objs;
        private Shared.AttendeeData_cls AttendeeDataPLMEuropeExportStorno_Objs;
        private Shared.AttendeeData_cls AttendeeDataDoubleDutchImport_Objs;
        private CLAs_cls CLAs_Obj;
        public SubA4_DoubleDutchImportListsCreate_cls(ref CLAs_cls CLAs_Obj_p)
        {
            this.CLAs_Obj = CLAs_Obj_p;
            this.ResetToDefaultValues();
        }
        public void ResetToDefaultValues()
        {
        }
        public VALSALOR.Tools.JF_Return_cls Run()
        {
            VALSALOR.Tools.JF_Return_cls JFReturn = new VALSALOR.Tools.JF_Return_cls();
            try
            {
                // Attendee List
                this.AttendeeDataPLMEuropeExport_Objs = Shared.AttendeeDataRead(CLAs_Obj.D02_ElriZoExport_DP);
                // A separate read of the same export directory loads the cancelled attendee
                // entries.
                this.AttendeeDataPLMEuropeExportStorno_Objs = Shared.AttendeeDataReadStorno(CLAs_Obj.D02_ElriZoExport_DP);
                this.AttendeeDataDoubleDutchExport_Objs = Shared.AttendeeDataRead(CLAs_Obj.D04_DoubleDutchExport_DP);
                string DoubleDutchImport_DP = CLAs_Obj.D03_DoubleDutchImport_DP;
                // All three attendee sets and the target directory are passed by reference, so
                // AttendeeDataWrite may change them.
                this.AttendeeDataDoubleDutchImport_Objs = Shared.AttendeeDataWrite(ref this.AttendeeDataPLMEuropeExport_Objs, ref this.AttendeeDataPLMEuropeExportStorno_Objs, ref this.AttendeeDataDoubleDutchExport_Objs, ref DoubleDutchImport_DP);
                // Agenda List
                this.AgendaData_PLMEuropeExport_Objs = Shared.AgendaDataRead(CLAs_Obj.D02_ElriZoExport_DP);
                // If the attendee step throws, this agenda step is skipped, and the exception ends
                // up in JFReturn.Ex.
                this.AgendaData_DataDoubleDutchImport_Objs = Shared.DoubleDutchAgendaDataWrite(ref this.AgendaData_PLMEuropeExport_Objs, CLAs_Obj.D03_DoubleDutchImport_DP);
            }
            catch (Exception ex_cast)
            {
                JFReturn.Ex = ex_cast;
            }
            return JFReturn;
        }
    }
}
