/*
 * Writes one text file per room that lists the room's sessions by date and time, plus one combined
 * report across all rooms. Run reads the session list from the export folder into a field and then
 * calls the writer. The writer groups the error-free sessions by room, numbers the rooms in name
 * order and walks each room's sessions by start time. It adds a day header whenever the date
 * differs from the previous session's. Each named room's file is written as soon as that room is
 * done, while the combined report stays in memory and is written once after the last room. An
 * exception ends the run and is handed back in the return object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using static JobManager.CmdTools.DravaRix_PLMWeb_to_DoubleDutch_2016_10.Shared;

namespace JobManager.CmdTools.DravaRix_PLMWeb_to_DoubleDutch_2016_10
{
    /// <summary>
    ///  //######################################################################################################
    ///  //#Main Class part
    /// </summary>
    public class SubA5_coreAppAgendaForRooms_cls
    {
        // Daten (Modul-Lokal) -----------------------
        CLAs_cls CLAs_Obj;

        /// <summary>
        /// Filled by Run before the writer is called. AgendaForRoomsCreateAsTextFiles reads only
        /// this field, so calling it before Run would meet a null list.
        /// </summary>
        AgendaData_cls AgendaData1_ElriZo___Objs;  //read Session List
        PresenterData_cls PresenterData_ElriZo_Objs; //Read presenter List


        //==================================================
        //--- Default Constructor
        //--------------------------------------------------
        public SubA5_coreAppAgendaForRooms_cls(ref CLAs_cls CLAs_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;

            ResetToDefaultValues();
        }//END: Default Constructor

        //==================================================
        //--- ResetVariables
        //--------------------------------------------------
        public void ResetToDefaultValues()
        {

        }//END:  private void ResetVariables()

        //##############################################################################
        public JF_Return_cls Run()
        {
            //---init
            JF_Return_cls retVal = new JF_Return_cls();

            // Reading and writing share one try block, so a failed read skips all writing.
            try
            {
                //-------------------------------
                //---Read Data:
                AgendaData1_ElriZo___Objs = AgendaDataRead(CLAs_Obj.D02_ElriZoExport_DP);


                //-------------------------------
                //---Write Data:
                AgendaForRoomsCreateAsTextFiles();
            }
            catch (Exception ex)
            {
                // The exception is returned rather than thrown, so the caller must check
                // retVal.Ex. Room files written before the failure stay on disk, but the combined
                // report is lost because it is only written at the end.
                retVal.Ex = ex;
            }

            //---arrival 
            return retVal;
        }//END:  public JF_Return_cls Run()

        // ###############################################################
        private void AgendaForRoomsCreateAsTextFiles()
        {


            // Sessions without error (e.g. no valid start) are grouped by room name and ordered by
            // name. The position in this order gives each room file its number.
            var Q2 = (from x in AgendaData1_ElriZo___Objs.DataList
                      where x.ResStatus.ResultIsEverythingOk
                      group x by x.C07_RoomName into a
                      orderby a.Key
                      select new
                      {
                          // The group key is the raw room name, so names that differ only in case
                          // or spacing form separate groups and get separate files.
                          C07_RoomName = a.Key,
                          AgendaEntries = a,
                          Count = a.Count()
                      });



            // Room counter used as the file-name prefix. It only advances for named rooms, so an
            // empty-name group leaves no gap in the numbering.
            int i = 0;
            // Start date of the previous session. The 1900-01-01 start value differs from any real
            // session date, so the first session always gets a day header.
            DateTime xM = new DateTime(1900, 1, 1);
            // Collects lines for every room and is written once after the loop. Its lines carry
            // each session's status output, and it has no day headers.
            JF_ToolsFile.JF_FileProcessing_cls FileProcessing_Issues_Obj = new JF_ToolsFile.JF_FileProcessing_cls(Path.Combine(CLAs_Obj.D05_ElriZoExportForRooms_DP , "_Report2RoomsTxtAll.txt"));

            foreach (var ae in Q2)
            {
                // Sessions with an empty room name are left out of both the room files and the
                // combined report.
                if (!string.IsNullOrEmpty(ae.C07_RoomName))
                {
                    //------------------------------------------
                    //--New File for Room
                    i += 1;
                    // Reset for each room, so every room file starts with its own day header even
                    // when the previous room ended on the same date.
                    xM = new DateTime(1900, 1, 1);

                    Tools.PrintLine(Tools.PrintType_enum.DoPrint, '-', "");


                    JF_ToolsFile.JF_FileProcessing_cls FileProcessing_RoomSessionsByTime_Obj = new JF_ToolsFile.JF_FileProcessing_cls("");
                    // The folder is created before each room file is written. The combined report
                    // in the same folder relies on at least one room having run this call.
                    JF_ToolsFile.DirCreate(CLAs_Obj.D05_ElriZoExportForRooms_DP);
                    // Example: with i = 2 and room "Hall A", the name is "02_" followed by the
                    // room name with forbidden characters replaced by "_", then ".txt". The "00"
                    // format keeps the files in room order up to 99 rooms.
                    FileProcessing_RoomSessionsByTime_Obj.FileDef.File_DPNE = Path.Combine(CLAs_Obj.D05_ElriZoExportForRooms_DP, i.ToString("00") + "_" + JF_ToolsFile.FileNameRemoveForbiddenChars(ae.C07_RoomName, "_") + ".txt");

                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, FileProcessing_RoomSessionsByTime_Obj.FileDef.File_DPNE, true, "");
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, ae.C07_RoomName, true, "");

                    // The room name is the first line of the room file and starts that room's
                    // block in the combined report.
                    FileProcessing_RoomSessionsByTime_Obj.ListOfString_AddString(ae.C07_RoomName);
                    FileProcessing_Issues_Obj.ListOfString_AddString(ae.C07_RoomName);

                    //------------------------------------------
                    //--Output Sessions for room
                    var Q1 = from x in ae.AgendaEntries
                             orderby x.C03_StartDateTime.Value
                             select x;
                    foreach (var ax in Q1)
                    {
                        // Compares only the date part. For example, sessions at 09:00 and 14:00 on
                        // the same day share one header, and a session on the next day adds a
                        // blank line and a new header.
                        if (DateTime.Compare(xM, ax.C03_StartDateTime.Value.Date) != 0)
                        {
                            FileProcessing_RoomSessionsByTime_Obj.ListOfString_AddString("");
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true, "");


                            FileProcessing_RoomSessionsByTime_Obj.ListOfString_AddString(string.Format("{0}", ax.OutputForRoomsDay()));
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("{0}", ax.OutputForRoomsDay()), true, "");
                        }

                        // The room file gets the plain row. The combined report gets the row that
                        // includes the status, and the console echoes the plain row.
                        FileProcessing_RoomSessionsByTime_Obj.ListOfString_AddString(string.Format("{0}", ax.OutputForRooms()));
                        FileProcessing_Issues_Obj.ListOfString_AddString(string.Format("{0}", ax.OutputForRoomsIncStatus()));
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("{0}", ax.OutputForRooms()), true, "");

                        // Updated after every session, so the next comparison is against the most
                        // recent date in this room.
                        xM = ax.C03_StartDateTime.Value.Date;
                    }//END: foreach (AgendaDataRow_cls ax in Q1)




                    //------------------------------------------
                    //--write file for room
                    FileProcessing_RoomSessionsByTime_Obj.FileWriteAllText(false);

                }

            }//END: foreach (AgendaDataRow_cls ae in Q2)


            //============================================
            //--Output 2 Issue files
            FileProcessing_Issues_Obj.FileWriteAllText(false);


        }



    }//END: public class SubA5_coreAppAgendaForRooms_cls



}//END: namespace JobManager.CmdTools.DravaRix_PLMWeb_to_DoubleDutch_2016_10
