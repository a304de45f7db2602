/*
 * Matches sessions to presenters, creates a folder for each matched session under the rooms
 * presentation root, and copies the one PDF found in each folder to two web targets. Run only
 * wraps AgendaDataPresentaionDirCreate. That method reads sessions and presenters, then works in
 * three passes: match and create folders while filling the OK list, copy PDFs for the OK sessions
 * while filling the ERR list, and finally print the ERR sessions and write them to an issues file.
 * The OK and ERR lists are class fields created in the constructor and are shared by the passes.
 * Several steps call Tools.Pause.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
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
    public class SubA5_coreApps_AgendaDirCreate_cls
    {
        // Daten (Modul-Lokal) -----------------------
        CLAs_cls CLAs_Obj;

        /// <summary>
        /// Full session list as read. Matched presenters are attached to its rows.
        /// </summary>
        AgendaData_cls AgendaData1_ElriZo___Objs;
        /// <summary>
        /// Sessions whose folder exists. This is the input of the copy pass.
        /// </summary>
        AgendaData_cls AgendaData1_ElriZoOK__Objs;
        /// <summary>
        /// Sessions whose PDF step failed. This is the input of the issues report.
        /// </summary>
        AgendaData_cls AgendaData1_ElriZoERR_Objs;
        AgendaData_cls AgendaData2_DoubleDutch_Objs;

        PresenterData_cls PresenterData_ElriZo_Objs;


        //==================================================
        //--- Default Constructor
        //--------------------------------------------------
        public SubA5_coreApps_AgendaDirCreate_cls(ref CLAs_cls CLAs_Obj_p)
        {
            // Created here, not in ResetToDefaultValues, so a second call to Run adds to lists
            // that still hold the first run's entries.
            AgendaData1_ElriZoOK__Objs = new AgendaData_cls();
            AgendaData1_ElriZoERR_Objs = new AgendaData_cls();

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

            // Any exception that escapes the inner handlers ends the whole run, including the
            // issues report.
            try
            {
                //-------------------------------
                //---Read Data:
                AgendaDataPresentaionDirCreate();
            }
            catch (Exception ex)
            {
                retVal.Ex = ex;
            }

            //---arrival 
            return retVal;
        }//END:  public JF_Return_cls Run()


        // ########################################################################################################################################
        private void AgendaDataPresentaionDirCreate()
        {
            // Reused across the passes. path1 is the session folder, path2 the web file and path3
            // the web folder file.
            string path1 = "";
            string path2 = "";
            string path3 = "";


            AgendaData1_ElriZo___Objs = AgendaDataRead(CLAs_Obj.D02_ElriZoExport_DP);
            PresenterData_ElriZo_Objs = PresenterDataRead(CLAs_Obj.D02_ElriZoExport_DP, ref AgendaData1_ElriZo___Objs); //read all Data to work later in this moudle with AgendaData1_ElriZoError_Objs other wise if you use ONLY the Link Obj later you have error

            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '=', "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "Action", "Agenda Data Presentaion Dir Create", true, "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "ROOT DIR", CLAs_Obj.D02_ElriZoExport_DP, true, "");
            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '=', "");
            // Sessions with an empty speaker ID are skipped entirely. They get no error message
            // and appear in neither list.
            foreach (var ae in AgendaData1_ElriZo___Objs.DataList)
            {
                bool FLAG_Work = false;
                if (!string.IsNullOrEmpty(ae.C08_SpeakerIDs.Value))
                {
                    foreach (var po in PresenterData_ElriZo_Objs.DataList)
                    {
                        // The whole speaker ID string must equal one presenter's ID. The break
                        // keeps the first matching presenter.
                        if (ae.C08_SpeakerIDs.Value == po.C13_SpeakerID.Value)
                        {
                            FLAG_Work = true;
                            ae.zzSpeakerEMailAdress = po.C15_PresenterEmail.Value;
                            ae.zzPresenter = po;
                            break;
                        }//END: if (ae.C08_SpeakerIDs.Value == po.C13_SpeakerID.Value)
                    }//END: foreach (var po in PresenterData_ElriZo_Objs.DataList)



                    //-----------------------------------
                    //---PrintLine
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "Presentation", string.Format("{0} // Room:{1} // Company:{2} // Presenter:{3} {4} // Titel:{5}",
                        ae.C03_StartDateTime,
                        ae.C07_RoomName,
                        ae.zzPresenter.C04_Company.Value, 
                        ae.zzPresenter.C01_FirstName.Value, ae.zzPresenter.C02_LastName.Value,
                        ae.C01_Name.Value), true, "");



                    // FLAG_Work is true only when the inner loop found a matching presenter.
                    if (FLAG_Work == true)
                    {
                        // The indexer builds the session's own folder path under the rooms export
                        // root. A session with an error from reading (no valid start) gets no folder.
                        path1 = ae[CLAs_Obj.D07_PresentationsExportForRooms_DP];
                        // The status check comes first, so no folder is created for a session that
                        // already has an error.
                        if (ae.ResStatus.ResultIsEverythingOk && JF_ToolsFile.DirCreate(path1).ResultIsEverythingOk)
                        {
                            AgendaData1_ElriZoOK__Objs.DataList.Add(ae);
                        }
                        else
                        {
                            // Only the message is set here, so this session is not added to the
                            // ERR list.
                            ae.ResStatus.ErrMsg = "Create Dir";
                        }
                    }
                    else
                    {
                        ae.ResStatus.ErrMsg = "Presenter found:NO";
                    }

                }//END: if (ae.C08_SpeakerIDs.Value != "")
            }//END: foreach (var ae in AgendaData1_ElriZo___Objs.DataList


            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '=', "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "Presentations OK", string.Format("{0} (n)", AgendaData1_ElriZoOK__Objs.DataList.Count), true, "");
            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '=', "");
            int i = 0;
            // Only sessions whose folder was created reach this pass. i counts them for the
            // "n/total" progress text.
            foreach (var ae in AgendaData1_ElriZoOK__Objs.DataList)
            {
                i += 1;
                // Rebuilt through the same indexer as in the first pass, so it names the folder
                // created there.
                path1 = ae[CLAs_Obj.D07_PresentationsExportForRooms_DP];
                // The same PDF goes to two targets built from two different roots. Each target is
                // checked and copied on its own below.
                path2 = ae.get_PresentationToWeb_DPNE(CLAs_Obj.D08_PresentationsToWeb_DP);
                path3 = ae.get_PresentationToWebFolder_DPNE(CLAs_Obj.D08_PresentationsToWebFoder_DP);


                // Only the top level of the session folder is searched, so PDFs in subfolders are
                // not counted.
                ReadOnlyCollection<string> F = JF_ToolsFile.FileFindAllFilesInSubDir(path1, "*.pdf", Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
                if (F != null)
                {
                    // Exactly one PDF is required, because it is copied to a single target name. A
                    // count of two or more sets ErrMsg and adds the session to the ERR list; the
                    // file search gives null, not an empty list, when there is no PDF.
                    if (F.Count == 1)
                    {
                        try
                        {
                            bool FLAG_Issue = false;
                            try
                            {
                                // A source file path longer than 259 characters or a folder path
                                // longer than 247 characters marks an issue. Both checks run
                                // before any copy.
                                if (F[0].Length > 259)
                                {
                                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ISSUE Copy pdf source", F[0], true, "");
                                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ISSUE source path to file to long", F[0], true, "");
                                    FLAG_Issue = true;
                                }//END: if (F[0].Length > 259)

                                if (path1.Length > 247)
                                {
                                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ISSUE Copy pdf source", F[0], true, "");
                                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ISSUE source path to long", path1, true, "");
                                    FLAG_Issue = true;
                                }//END: if (path1.Length > 247)
                            }
                            catch (Exception)
                            {
                            }//END: try

                            if (FLAG_Issue == true)
                            {
                                // The session's folder is opened for inspection, and then the loop
                                // pauses.
                                JF_Tools_OS.DirShowWithExplorer(path1);
                                Tools.Pause("ISSUE happend please check", true);
                                // The session is skipped without being added to the ERR list, so
                                // it does not appear in the issues file.
                                continue;
                            }//END: if (FLAG_Issue == true)

                            // FileInfo does not require the files to exist. For a missing target,
                            // LastWriteTime returns the 1601 default, which never equals the
                            // source's time, so the file is copied.
                            FileInfo F1 = new FileInfo(F[0]);
                            FileInfo F2 = new FileInfo(path2);
                            FileInfo F3 = new FileInfo(path3);

                            bool CopyFlag = true;
                            // A target whose last write time equals the source's is treated as
                            // already current, and its copy is skipped.
                            if (DateTime.Compare(F2.LastWriteTime, F1.LastWriteTime) == 0)
                            {
                                CopyFlag = false;
                            }
                            else
                            {
                                CopyFlag = true;
                            }//END if (DateTime.Compare(F2.LastWriteTime, F1.LastWriteTime).Equals(0)) Then

                            if (CopyFlag == true)
                            {
                                // Overwrites an existing target.
                                File.Copy(F[0], path2, true);
                                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintOK, string.Format("Presentation Copy {0,2}/{1,3}", i, AgendaData1_ElriZoOK__Objs.DataList.Count), ae.ToString(), true, "");
                                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintOK, string.Format("Document {0,2}/{1,3}", i, AgendaData1_ElriZoOK__Objs.DataList.Count), path2, true, "");
                                Tools.Pause("Copy Done", false);
                            }
                            else
                            {
                                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintOK, string.Format("Presentation Exist OK {0,2}/{1,3}", i, AgendaData1_ElriZoOK__Objs.DataList.Count), ae.ToString(), true, "");
                                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, string.Format("Document {0,2}/{1,3}", i, AgendaData1_ElriZoOK__Objs.DataList.Count), path2, true, "");
                            }//END: if (CopyFlag == true)





                            // Same rule as for the first target, decided independently, so one
                            // target can be copied while the other is left as it is.
                            if (DateTime.Compare(F3.LastWriteTime, F1.LastWriteTime).Equals(0))
                            {
                                CopyFlag = false;
                            }
                            else
                            {
                                CopyFlag = true;
                            }//END if (DateTime.Compare(F3.LastWriteTime, F1.LastWriteTime)) 

                            if (CopyFlag == true)
                            {
                                File.Copy(F[0], path3, true);
                                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintOK, string.Format("Presentation Copy {0,2}/{1,3}", i, AgendaData1_ElriZoOK__Objs.DataList.Count), ae.ToString(), true, "");
                                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintOK, string.Format("Document {0,2}/{1,3}", i, AgendaData1_ElriZoOK__Objs.DataList.Count), path3, true, "");
                                Tools.Pause("Copy Done", false);
                            }
                            else
                            {
                                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintOK, string.Format("Presentation Exist OK {0,2}/{1,3}", i, AgendaData1_ElriZoOK__Objs.DataList.Count), ae.ToString(), true, "");
                                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, string.Format("Document {0,2}/{1,3}", i, AgendaData1_ElriZoOK__Objs.DataList.Count), path3, true, "");
                            }//END: if (CopyFlag == true)

                        }
                        catch (Exception ex)
                        {
                            // A copy failure records its message and exception on the session,
                            // then pauses. The session is added to the ERR list.
                            ae.ResStatus.ErrMsg = string.Format("Copy PDF -//- {0}", ex.Message);
                            // The exception is kept on the session with the message, so the report
                            // and later code can still reach it.
                            ae.ResStatus.Ex = ex;
                            AgendaData1_ElriZoERR_Objs.DataList.Add(ae);

                            // The source and both target paths are printed, because the failure
                            // may have come from either copy.
                            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ISSUE Copy pdf source", F[0], true, "");
                            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ISSUE to ToWeb", path2, true, "");
                            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ISSUE to ToWeb folder", path3, true, "");
                            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "ISSUE Details", JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, ""), true, "");
                            Tools.Pause("Please check ISSUE", true);

                        }//END: try
                    }
                    else
                    {
                        // The message reports the count. For example, 3 PDFs gives "More then 1
                        // .pdf has 3n".
                        ae.ResStatus.ErrMsg = string.Format("More then 1 .pdf has {0}n", F.Count);
                        // This branch also covers a count of zero, if the file search returns an
                        // empty list.
                        AgendaData1_ElriZoERR_Objs.DataList.Add(ae);
                    }//END: if (F.Count == 1) 

                }
                else
                {
                    // A null result from the file search also reaches the issues report.
                    ae.ResStatus.ErrMsg = string.Format("No .pdf found in Dir: {0}", path1);
                    AgendaData1_ElriZoERR_Objs.DataList.Add(ae);
                }//END: if (F != null)



            }//END: foreach (AgendaDataRow_cls ae in AgendaData1_ElriZoOK__Objs.DataList) 

            // Holds the lines that each print call returns, so the issues file repeats what is
            // shown on the console.
            List<string> IssueReport = new List<string>();

            i = 0;
            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '=', "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "Presentation ERROR", string.Format("{0} (n)", AgendaData1_ElriZoERR_Objs.DataList.Count), true, "");
            Tools.PrintLine(Tools.PrintType_enum.DoPrint, '=', "");
            // Builds a five-line block for each failed session: the speaker email with the title,
            // the track/date/location, the error message, the target file name and a separator.
            foreach (var ae in AgendaData1_ElriZoERR_Objs.DataList)
            {
                i += 1;
                path2 = ae.get_PresentationToWeb_DPNE(CLAs_Obj.D08_PresentationsToWeb_DP);

                // Reads the email through zzSpeakerAttendee, not zzPresenter, which is the link
                // set in the first pass.
                IssueReport.Add(Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, string.Format("Presentation ERR {0,2}/{1,2}", i, AgendaData1_ElriZoERR_Objs.DataList.Count), string.Format("{0,-15} {1}", ae.zzSpeakerAttendee.C03_EMail.Value, ae.C01_NameToTitelSort), true, ""));
                IssueReport.Add(Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Session/Room", string.Format("{0,-20} -/DT:{1,-15} -/Room:{2}", ae.C06_SessionTrac.Value, ae.C03_StartDateTime.Value, ae.C05_Location.Value), true, ""));
                IssueReport.Add(Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Issue", string.Format("{0}", ae.ResStatus.ErrMsg), true, ""));
                // Only the name and extension of the web target are reported, not its full path.
                IssueReport.Add(Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Presentation DPNE", string.Format("{0}", JF_ToolsFile.ParsePath_NE(path2)), true, ""));
                IssueReport.Add("------------------------------------------------------------------------------");
            }//END: foreach (AgendaDataRow_cls ae in AgendaData1_ElriZoERR_Objs.DataList) 

            string DPNE = Path.Combine(CLAs_Obj.D09_Issues_DP, "Issues.txt");

            // The plain "Issues.txt" path is passed through ParsePath_NExtendWithDateAndTime,
            // together with the 1900-01-01 value and the YYMMDDHM format, to build the final file
            // name.
            DPNE = JF_ToolsFile.ParsePath_NExtendWithDateAndTime(DPNE, new DateTime(1900, 1, 1), JF_ToolsFile.DateTimeFormat_enum.Format_YYMMDDHM);
            // The file is only written when at least one session failed, so a clean run leaves no
            // issues file.
            if (IssueReport.Count > 0)
            {
                // Written with Windows code page 1252.
                JF_ToolsFile.StringListWriteToFile(IssueReport, DPNE, false, Encoding.GetEncoding(1252));
            }//END: if (IssueReport.Count > 0)
        }//END: private void AgendaDataPresentaionDirCreate()



    }//END: public class SubA5_coreApps_AgendaDirCreate_cls





}//END: namespace JobManager.CmdTools.DravaRix_PLMWeb_to_DoubleDutch_2016_10
