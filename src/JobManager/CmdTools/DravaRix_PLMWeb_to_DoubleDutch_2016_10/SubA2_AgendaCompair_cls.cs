/*
 * Compares two agenda datasets read from the CLAs_Obj.D03 and D04 folders, then writes room text
 * files and two combined reports into the D05 folder. Run loads both sets into fields,
 * AgendaDataCompair pairs rows and sets a compare status on each, and
 * AgendaForRoomsCreateAsTextFiles builds the room files from the first set only. The later steps
 * read the fields and statuses that the earlier steps set, so they must run in that order. Rows
 * whose status comes after Reffy__OK go to an issues CSV and to the console. Any exception skips
 * the remaining steps and is returned on the result object.
 */
using System;
using System.Linq;
using System.IO;

using VALSALOR.Tools;
using JobManager.CmdTools.Controller;

namespace JobManager.CmdTools.DravaRix_PLMWeb_to_DoubleDutch_2016_10
{
    public class SubA2_AgendaCompair_cls
    {
        /// <summary>
        /// Holds the caller's argument object; its D03, D04 and D05 folder paths drive every read
        /// and write in this class.
        /// </summary>
        CLAs_cls CLAs_Obj;

        /// <summary>
        /// Filled by Run from the D03 folder; its rows get a compare status and are the only rows
        /// written to room files.
        /// </summary>
        Shared.AgendaData_cls AgendaData1_PLMEurope___Objs;
        /// <summary>
        /// Filled by Run from the D04 folder; it is compared and listed in the issues report but
        /// never written to room files.
        /// </summary>
        Shared.AgendaData_cls AgendaData2_DoubleDutch_Objs;
        Shared.PresenterData_cls PresenterData_PLMEurope_Objs;


        /// <summary>
        /// Keeps the reference to the caller's argument object; nothing is read from it until Run.
        /// </summary>
        public SubA2_AgendaCompair_cls(ref CLAs_cls  CLAs_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;
            this.ResetToDefaultValues();
        }
        //--------------------------------------------------------------------------------------------------
        public void ResetToDefaultValues()
        {
        }//void ResetToDefaultValues() 
        //--------------------------------------------------------------------------------------------------
        public JF_Return_cls Run()
        {
            JF_Return_cls JF_Return_Obj = new JF_Return_cls();
            try
            {
                // If either read throws, the compare and room steps are skipped and the exception
                // ends up in JF_Return_Obj.Ex.
                AgendaData1_PLMEurope___Objs = Shared.AgendaDataRead (CLAs_Obj.D03_DoubleDutchImport_DP);
                AgendaData2_DoubleDutch_Objs = Shared.AgendaDataRead (CLAs_Obj.D04_DoubleDutchExport_DP);

                // Room files are written after the compare, so the status column in the
                // combined room file shows each row's compare status.
                AgendaDataCompair();

                AgendaForRoomsCreateAsTextFiles();
            }
            catch (Exception Ex)
            {
                // Exceptions are not rethrown, so the caller must check Ex on the returned object
                // to detect a failure.
                JF_Return_Obj.Ex = Ex;
            }

            return JF_Return_Obj;
        } //Run
        //--------------------------------------------------------------------------------------------------
        private void AgendaDataCompair ()
        {
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Compair", DateTime.Now, true);
            
            int aaa = 0;
            // Each set-1 row takes the first set-2 row, in list order, that still has status
            // Reffn_ERR and passes SlotMatchMe. A match sets both rows to Reffy_WRN, raised to
            // Reffy__OK when SlotIsEqualMe also holds. A claimed set-2 row leaves Reffn_ERR, so it
            // cannot pair with a later set-1 row. A set-1 row with no partner keeps the status it
            // had on reading.
            foreach (Shared.AgendaDataRow_cls AgendaDataRow_1_Obj in AgendaData1_PLMEurope___Objs.DataList)
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "Compair", AgendaDataRow_1_Obj.ToString(), true);

                foreach (Shared.AgendaDataRow_cls AgendaDataRow_2_Obj in AgendaData2_DoubleDutch_Objs.DataList)
                {
                    ++aaa;
                    // Skips set-2 rows already claimed by an earlier set-1 row.
                    if (AgendaDataRow_2_Obj.CompairStatus == Shared.AgendaDataRow_cls.CompairStatus_Enum.Reffn_ERR)
                    {
                        if (AgendaDataRow_1_Obj.SlotMatchMe(AgendaDataRow_2_Obj))
                        {
                            AgendaDataRow_1_Obj.CompairStatus = Shared.AgendaDataRow_cls.CompairStatus_Enum.Reffy_WRN;
                            AgendaDataRow_2_Obj.CompairStatus = Shared.AgendaDataRow_cls.CompairStatus_Enum.Reffy_WRN;
                            if (AgendaDataRow_1_Obj.SlotIsEqualMe(AgendaDataRow_2_Obj))
                            {
                                AgendaDataRow_1_Obj.CompairStatus = Shared.AgendaDataRow_cls.CompairStatus_Enum.Reffy__OK;
                                AgendaDataRow_2_Obj.CompairStatus = Shared.AgendaDataRow_cls.CompairStatus_Enum.Reffy__OK;
                            }

                            // Stops at the first match, so one set-1 row claims at most one set-2
                            // row.
                            break;
                        }
                    }
                } //foreach (Shared.AgendaDataRow_cls AgendaDataRow_2_Obj in AgendaData2_DoubleDutch_Objs.DataList)

                aaa = 0;
            } //foreach (Shared.AgendaDataRow_cls AgendaDataRow_1_Obj in AgendaData1_PLMEurope___Objs.DataList)


            // Both listing calls append to this one in-memory list, so the CSV holds set-1 issues
            // first, then set-2 issues, and is written once at the end.
            JF_ToolsFile.JF_FileProcessing_cls RoomTxtAll_fp = new JF_ToolsFile.JF_FileProcessing_cls(Path.Combine(CLAs_Obj.D05_ElriZoExportForRooms_DP , "_Report1Issues.csv"));

            AgendaDataCompairListIsues(AgendaData1_PLMEurope___Objs, "DravaRixAgenda", RoomTxtAll_fp);
            AgendaDataCompairListIsues(AgendaData2_DoubleDutch_Objs, "DoubleDutch", RoomTxtAll_fp);

            RoomTxtAll_fp.FileWriteAllText(false);
        }//private void AgendaDataCompair()
        //--------------------------------------------------------------------------------------------------
        private void AgendaDataCompairListIsues(Shared.AgendaData_cls AgendaData_p, string Key_p, JF_ToolsFile.JF_FileProcessing_cls RoomTxtAll_fp_p)
        {
            foreach (Shared.AgendaDataRow_cls AgendaDataRow_Obj in AgendaData_p.DataList)
            {
                string ResultLine;
                // The header is added only while the list is empty, so it appears once, built from
                // the first row seen in either call; if both sets are empty nothing is added.
                if (RoomTxtAll_fp_p.ListOfString.Count == 0)
                {
                    ResultLine = string.Format("Key;{0}", AgendaDataRow_Obj.OutputForRoomsIncStatusHeader());
                    RoomTxtAll_fp_p.ListOfString_AddString(ResultLine);
                }

                // Relies on the enum's declared order: only statuses after Reffy__OK are listed.
                if (AgendaDataRow_Obj.CompairStatus > Shared.AgendaDataRow_cls.CompairStatus_Enum.Reffy__OK)
                {
                    ResultLine = string.Format("{0};{1}", Key_p, AgendaDataRow_Obj.OutputForRoomsIncStatus());
                    RoomTxtAll_fp_p.ListOfString_AddString(ResultLine);

                    // Listed Reffy_WRN rows print as warnings; any other listed status prints as
                    // an error.
                    if (AgendaDataRow_Obj.CompairStatus == Shared.AgendaDataRow_cls.CompairStatus_Enum.Reffy_WRN)
                    {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintWRN, ResultLine);
                    }
                    else
                    {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, ResultLine);
                    }
                }
            }
        }//private void AgendaDataCompairListIsues()
        //--------------------------------------------------------------------------------------------------
        private void AgendaForRoomsCreateAsTextFiles() //Room
        {
            // Groups set-1 rows by room name, with the groups in room-name sort order, which fixes
            // the order in which room files are numbered.
            var AgendaData_TempGr = 
                from AgendaDataRow_cls_temp in AgendaData1_PLMEurope___Objs.DataList
                orderby AgendaDataRow_cls_temp.C07_RoomName
                group AgendaDataRow_cls_temp
                by AgendaDataRow_cls_temp.C07_RoomName into AgendaDataRow_cls_temp_group
                select new
                {
                    C07_RoomName = AgendaDataRow_cls_temp_group.Key,
                    AgendaEntries = AgendaDataRow_cls_temp_group,
                    Count = AgendaDataRow_cls_temp_group.Count()
                };

            // Counts only rooms with a non-empty name, so file numbers run 01, 02 and so on
            // without gaps.
            int roomN = 0;
            // Sentinel date, so the first slot processed gets a day heading.
            DateTime LastStartDateTime_date = new DateTime(1900,1,1);

            // Collects every room's name and its slots with their compare status, without day
            // headings, and is written only after all rooms are done.
            JF_ToolsFile.JF_FileProcessing_cls RoomTxtAll_fp = new JF_ToolsFile.JF_FileProcessing_cls (Path.Combine(CLAs_Obj.D05_ElriZoExportForRooms_DP, "_Report2RoomsTxtAll.txt"));

            foreach (var AgendaData_TempGr_Obj in AgendaData_TempGr)
            {
                // Rows with a null or empty room name fall into one group that is left out of
                // every file.
                if (!string.IsNullOrEmpty(AgendaData_TempGr_Obj.C07_RoomName))
                {
                    ++roomN;
                    Tools.PrintLine(Tools.PrintType_enum.DoPrint, '-');
                    JF_ToolsFile.JF_FileProcessing_cls RoomTxt_fp = new JF_ToolsFile.JF_FileProcessing_cls("");

                    JF_ToolsFile.DirCreate(CLAs_Obj.D05_ElriZoExportForRooms_DP);
                    // The name is the two-digit room number, an underscore and the room name
                    // passed through FileNameRemoveForbiddenChars with "_"; for example, the third
                    // room, HallB, gives 03_HallB.txt.
                    RoomTxt_fp.FileDef.File_DPNE = Path.Combine(CLAs_Obj.D05_ElriZoExportForRooms_DP , roomN.ToString("00") + "_" + JF_ToolsFile.FileNameRemoveForbiddenChars(AgendaData_TempGr_Obj.C07_RoomName, "_") + ".txt");

                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, RoomTxt_fp.FileDef.File_DPNE);
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, AgendaData_TempGr_Obj.C07_RoomName);

                    RoomTxt_fp.ListOfString_AddString(AgendaData_TempGr_Obj.C07_RoomName);
                    RoomTxtAll_fp.ListOfString_AddString(AgendaData_TempGr_Obj.C07_RoomName);

                    // Slots are written in start-time order within the room.
                    foreach (Shared.AgendaDataRow_cls A2_Slot in AgendaData_TempGr_Obj.AgendaEntries.OrderBy(ae => ae.C03_StartDateTime.Value))
                    {
                        // Compares against the date of the previously written slot, in this room
                        // or an earlier one, because the value is not reset per room; a new date
                        // adds a blank line and a day heading.
                        if (DateTime.Compare(LastStartDateTime_date, A2_Slot.C03_StartDateTime.Value.Date) != 0)
                        {
                            RoomTxt_fp.ListOfString_AddString("");
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "");

                            RoomTxt_fp.ListOfString_AddString(string.Format("{0}", A2_Slot.OutputForRoomsDay()));
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("{0}", A2_Slot.OutputForRoomsDay()));
                        }

                        RoomTxt_fp.ListOfString_AddString(string.Format("{0}", A2_Slot.OutputForRooms()));
                        RoomTxtAll_fp.ListOfString_AddString(string.Format("{0}", A2_Slot.OutputForRoomsIncStatus()));

                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("{0}", A2_Slot.OutputForRooms()));

                        LastStartDateTime_date = A2_Slot.C03_StartDateTime.Value.Date;
                    }

                    // Each room file is written as soon as its room is done.
                    RoomTxt_fp.FileWriteAllText(false);
                }
            } //foreach (var AgendaData_TempGr_Obj in AgendaData_TempGr)

            RoomTxtAll_fp.FileWriteAllText(false);

        }//private void AgendaForRoomsCreateAsTextFiles()
        //--------------------------------------------------------------------------------------------------
    } //public class SubA2_AgendaCompair_cls
} //namespace JobManager.CmdTools.DravaRix_PLMWeb_to_DoubleDutch_2016_10
