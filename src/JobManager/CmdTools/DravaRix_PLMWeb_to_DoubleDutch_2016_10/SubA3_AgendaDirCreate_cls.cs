/*
 * Matches agenda sessions to presenters and attendees, copies each matched session's single PDF to
 * its web path, and writes the failed sessions to an issues file. Run calls one method that makes
 * three passes. The first pass reads agenda, presenter and attendee data and collects rows with a
 * confirmed speaker into the OK list. The second pass copies PDFs for the OK rows and moves
 * failures into the ERR list. The third pass turns the ERR rows into issue lines. The OK and ERR
 * lists are created once in the constructor and never cleared, so a second Run on the same
 * instance appends to rows from the first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace JobManager.CmdTools.DravaRix_PLMWeb_to_DoubleDutch_2016_10
{
    public class SubA3_AgendaDirCreate_cls
    {
        private CLAs_cls CLAs_Obj;
        /// <summary>
        /// Agenda rows read from the DoubleDutch import directory; the first pass walks them and
        /// writes speaker match results back onto each row.
        /// </summary>
        private Shared.AgendaData_cls AgendaData1_PLMEurope___Objs;
        /// <summary>
        /// Rows that passed the presenter match with an OK status; the second pass reads them.
        /// </summary>
        private Shared.AgendaData_cls AgendaData1_PLMEuropeOK__Objs;
        /// <summary>
        /// Rows whose PDF lookup or copy failed in the second pass; the issue file is built only
        /// from these.
        /// </summary>
        private Shared.AgendaData_cls AgendaData1_PLMEuropeERR_Objs;
        private Shared.AttendeeData_cls Attendiees_Objs;
        private Shared.AgendaData_cls AgendaData2_DoubleDutch_Objs;
        private Shared.PresenterData_cls PresenterData_PLMEurope_Objs;
        /// <summary>
        /// Creates the OK, ERR and attendee containers; the agenda and presenter fields stay unset
        /// until Run reads them.
        /// </summary>
        public SubA3_AgendaDirCreate_cls(ref CLAs_cls CLAs_Obj_p)
        {
            this.AgendaData1_PLMEuropeOK__Objs = new Shared.AgendaData_cls();
            this.AgendaData1_PLMEuropeERR_Objs = new Shared.AgendaData_cls();
            this.Attendiees_Objs = new Shared.AttendeeData_cls();
            this.CLAs_Obj = CLAs_Obj_p;
            this.ResetToDefaultValues();
        }
        public void ResetToDefaultValues()
        {
        }
        /// <summary>
        /// Any exception from the whole pass is caught and stored in JFReturn.Ex instead of being
        /// thrown, so the caller must inspect Ex. Files copied before the failure stay in place.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Run()
        {
            VALSALOR.Tools.JF_Return_cls JFReturn = new VALSALOR.Tools.JF_Return_cls();
            try
            {
                // use AgendaData and load Dirs with dara
                this.AgendaDataPresentaionDirCreate();
            }
            catch (Exception ex_cast)
            {
                JFReturn.Ex = ex_cast;
            }
            return JFReturn;
        }
        /// <summary>
        /// The agenda must be read before the presenter data, because the agenda object is passed
        /// by reference into the presenter read.
        /// </summary>
        private void AgendaDataPresentaionDirCreate()
        {
            string str_Dir = "";
            string Str_Presentations_ToWeb_Path;
            // read AgendaData.txt from DoubleDutch_Import dir
            this.AgendaData1_PLMEurope___Objs = Shared.AgendaDataRead(CLAs_Obj.D03_DoubleDutchImport_DP);
            // read Speaker ID from PresenterData.txt from PLMEurope_Export dir
            this.PresenterData_PLMEurope_Objs = Shared.PresenterDataRead(CLAs_Obj.D02_ElriZoExport_DP, ref AgendaData1_PLMEurope___Objs);
            // read Attendees for picture and eMail from Attendee.txt
            // search in Attendees for FirstName and Family Name
            // copy path sessions files to Dir/Presentation dir
            this.Attendiees_Objs = Shared.AttendeeDataRead(CLAs_Obj.D02_ElriZoExport_DP);
            // copy EMail adress from Attendee
            JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '=', "");
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "Action", "Agenda Data Presentaion Dir Create", true);
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "ROOT DIR", CLAs_Obj.D02_ElriZoExport_DP, true);
            JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '=', "");
            Shared.AgendaDataRow_cls _Row;
            // First pass: rows with an empty speaker ID are skipped entirely. They get no error
            // text and land in neither list.
            foreach (Shared.AgendaDataRow_cls _Row0 in this.AgendaData1_PLMEurope___Objs.DataList)
            {
                _Row = _Row0;
                // found speaker and attendee pair
                // special DRAVARIX
                var FoundPresenter = false;
                // CompareString with false compares binary and case-sensitive, and Visual Basic
                // treats a null string as empty, so a null speaker ID is skipped too.
                if (Operators.CompareString(_Row.C08_SpeakerIDs.Value, "", false) != 0)
                {
                    // Speaker for Session found  
                    // -> DoublePrint
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "Presentation", _Row.ToString(), true);
                    // -> find Speaker ID and Attendee for Picture and E-Mail
                    foreach (Shared.PresenterDataRow_cls _PresenterValue_Data in this.PresenterData_PLMEurope_Objs.DataList)
                    {
                        // The row's speaker ID must equal the presenter's ID exactly. Every
                        // presenter with that ID is processed, not only the first one.
                        if (Operators.CompareString(_Row.C08_SpeakerIDs.Value, _PresenterValue_Data.C13_SpeakerID.Value, false) == 0)
                        {
                            // C08_SpeakerIDs.value = SpeakerID in Presenter.txt -> Session found
                            // PLM Europe special case
                            foreach (Shared.AttendeeDataRow_cls _Attendee_Value in this.Attendiees_Objs.DataList)
                            {
                                // Compair FirstName and LastName 
                                if (Operators.CompareString(_PresenterValue_Data.C01_FirstName.ValueForCompair, _Attendee_Value.C01_FirstName.ValueForCompair, false) == 0 & Operators.CompareString(_PresenterValue_Data.C02_LastName.ValueForCompair, _Attendee_Value.C02_LastName.ValueForCompair, false) == 0)
                                {
                                    // -> Copy Email Adress to Speaker Attendee
                                    FoundPresenter = true;
                                    // An exact first-name and last-name match wins outright. Both
                                    // counters are forced to 1, this attendee's email and record
                                    // are kept, and the remaining attendees are not examined.
                                    _Row.zzSpeakerEMailAdress = _Attendee_Value.C03_EMail.Value;
                                    _Row.zzSpeakerAttendee = _Attendee_Value;
                                    _Row.zzSpeakerFoundNTimesByFirstName = 1;
                                    _Row.zzSpeakerFoundNTimesByLastName = 1;
                                    break;
                                }
                                else
                                {
                                    // On a partial match, last-name and first-name hits are
                                    // counted separately. Each hit overwrites the email and
                                    // attendee, so the last hit in attendee order is what stays on
                                    // the row.
                                    if (Operators.CompareString(_PresenterValue_Data.C02_LastName.ValueForCompair, _Attendee_Value.C02_LastName.ValueForCompair, false) == 0)
                                    {
                                        _Row.zzSpeakerFoundNTimesByLastName = _Row.zzSpeakerFoundNTimesByLastName + 1;
                                        _Row.zzSpeakerEMailAdress = _Attendee_Value.C03_EMail.Value;
                                        _Row.zzSpeakerAttendee = _Attendee_Value;
                                    }
                                    if (Operators.CompareString(_PresenterValue_Data.C01_FirstName.ValueForCompair, _Attendee_Value.C01_FirstName.ValueForCompair, false) == 0)
                                    {
                                        _Row.zzSpeakerFoundNTimesByFirstName = _Row.zzSpeakerFoundNTimesByFirstName + 1;
                                        _Row.zzSpeakerEMailAdress = _Attendee_Value.C03_EMail.Value;
                                        _Row.zzSpeakerAttendee = _Attendee_Value;
                                    }
                                }
                            }
                        }
                        // PLM Europe special. 1.Speaker : 
                        //  'zzSpeakerAttendee' must have an Atendee that for the speaker pictur and email
                        if (!FoundPresenter)
                        {
                            // This block sits inside the presenter loop, so it runs after every
                            // presenter, including ones whose ID did not match. It accepts a
                            // speaker only when both counters are at most 1 and at least one is 1.
                            // For example, one attendee sharing the last name and none sharing the
                            // first name gives counts of 1 and 0, which is accepted. Two attendees
                            // sharing the last name give 2 and 0, which is rejected. With 1 and 1
                            // from different attendees, the attendee kept is whichever came later.
                            if (_Row.zzSpeakerFoundNTimesByLastName == 1 & _Row.zzSpeakerFoundNTimesByFirstName == 1)
                            {
                                FoundPresenter = true;
                            }
                            if (_Row.zzSpeakerFoundNTimesByLastName == 1 & _Row.zzSpeakerFoundNTimesByFirstName == 0)
                            {
                                FoundPresenter = true;
                            }
                            if (_Row.zzSpeakerFoundNTimesByLastName == 0 & _Row.zzSpeakerFoundNTimesByFirstName == 1)
                            {
                                FoundPresenter = true;
                            }
                        }
                    }
                    // FoundPresenter reflects every presenter checked for this row. Matches on the
                    // row's counters can also add up across several presenters with the same ID.
                    if (FoundPresenter)
                    {
                        // Create Presentaion Directory
                        str_Dir = _Row[CLAs_Obj.D07_PresentationsExportForRooms_DP];
                        JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, " Presenter found..OK", true);
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "Create Dir", string.Format("{0} ... ", str_Dir), true);
                        // Only rows whose status is still OK go on to the copy pass; the others
                        // get the "Create Dir" text.
                        if (_Row.ResStatus.ResultIsEverythingOk)
                        {
                            // print goodle
                            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "OK", true);
                            // add AgendaObek to good Obek
                            this.AgendaData1_PLMEuropeOK__Objs.DataList.Add(_Row);
                        }
                        else
                        {
                            _Row.ResStatus.ErrMsg = "Create Dir";
                        }
                    }
                    else
                    {
                        // Rows without an accepted speaker get this message but are not added to
                        // the ERR list, so they never appear in the issue file.
                        _Row.ResStatus.ErrMsg = "Presenter found:NO";
                    }
                }
            }
            JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '=', "");
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "Presentations OK", string.Format("{0} (n)", this.AgendaData1_PLMEuropeOK__Objs.DataList.Count), true);
            JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '=', "");
            int n = 0;
            // Second pass: n is the 1-based position used in the "n/total" progress labels.
            foreach (Shared.AgendaDataRow_cls _Row0 in this.AgendaData1_PLMEuropeOK__Objs.DataList)
            {
                _Row = _Row0;
                n = n + 1;
                str_Dir = _Row[CLAs_Obj.D07_PresentationsExportForRooms_DP];
                // The destination file path under the web root is built by the row from the D08
                // directory.
                Str_Presentations_ToWeb_Path = _Row.get_PresentationToWeb_DPNE(CLAs_Obj.D08_PresentationsToWeb_DP);
                //Copy *.pdf from Download dir to PlM_Europe dir
                ReadOnlyCollection<string> FilesValues;
                // Only the room directory itself is searched; PDFs in its subdirectories are not
                // found.
                FilesValues = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(str_Dir, "*.pdf", Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
                // A null result takes the "No .pdf found" branch. An empty collection instead
                // reaches the count check below.
                if (FilesValues is object)
                {
                    // Exactly one PDF is required; zero or several give an error text and the row
                    // is added to the error list.
                    if (FilesValues.Count == 1)
                    {
                        // copy....
                        // and check if if files same date
                        try
                        {
                            // FileInfo on a file that does not exist reports a fixed default
                            // LastWriteTime, so a missing destination normally compares unequal
                            // and gets copied.
                            FileInfo fileInfo_dst = new System.IO.FileInfo(Str_Presentations_ToWeb_Path);
                            FileInfo fileInfo_src = new System.IO.FileInfo(FilesValues[0]);
                            var NeedFileCopy = true;
                            // Only exact equality skips the copy. A source that is newer or older
                            // than the destination both trigger an overwrite. On Windows,
                            // File.Copy keeps the source's last write time, so a rerun on an
                            // unchanged PDF lands in the skip branch.
                            if (DateTime.Compare(fileInfo_dst.LastWriteTime, fileInfo_src.LastWriteTime) == 0)
                            {
                                // time the same dont overwright
                                NeedFileCopy = false;
                            }
                            if (NeedFileCopy)
                            {
                                //overwright..
                                File.Copy(FilesValues[0], Str_Presentations_ToWeb_Path, true);
                                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, string.Format("Presentation Copy {0,2}/{1,3}", n, this.AgendaData1_PLMEuropeOK__Objs.DataList.Count), _Row.ToString(), true);
                                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, string.Format("Document {0,2}/{1,3}", n, this.AgendaData1_PLMEuropeOK__Objs.DataList.Count), Str_Presentations_ToWeb_Path, true);
                                JobManager.CmdTools.Controller.Tools.Pause("Copy Done");
                            }
                            else
                            {
                                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, string.Format("Presentation Exist OK {0,2}/{1,3}", n, this.AgendaData1_PLMEuropeOK__Objs.DataList.Count), _Row.ToString(), true);
                                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, string.Format("Document {0,2}/{1,3}", n, this.AgendaData1_PLMEuropeOK__Objs.DataList.Count), Str_Presentations_ToWeb_Path, true);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure is caught per row: the message and exception go onto the
                            // row, the row joins the ERR list, and the loop continues with the
                            // next row.
                            _Row.ResStatus.ErrMsg = string.Format("Copy PDF -//- {0}", ex.Message);
                            _Row.ResStatus.Ex = ex;
                            this.AgendaData1_PLMEuropeERR_Objs.DataList.Add(_Row);
                        }
                    }
                    else
                    {
                        // This text uses the actual count, so a directory with zero PDFs also ends
                        // up here, reporting 0.
                        _Row.ResStatus.ErrMsg = string.Format("More then 1 .pdf has {0}n", FilesValues.Count);
                        this.AgendaData1_PLMEuropeERR_Objs.DataList.Add(_Row);
                    }
                }
                else
                {
                    _Row.ResStatus.ErrMsg = string.Format("No .pdf found in Dir: {0}", str_Dir);
                    // Write Session Err to own issue OK file
                    this.AgendaData1_PLMEuropeERR_Objs.DataList.Add(_Row);
                }
            }
            // Issue File
            List<string> _IssueStringList = new List<string>();
            n = 0;
            JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '=', "");
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "Presentation ERROR", string.Format("{0} (n)", this.AgendaData1_PLMEuropeERR_Objs.DataList.Count), true);
            JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '=', "");
            // Third pass: PrintObjectValue both prints a line and returns its text, and that text
            // is collected for the issue file.
            foreach (Shared.AgendaDataRow_cls _Row0 in this.AgendaData1_PLMEuropeERR_Objs.DataList)
            {
                _Row = _Row0;
                n = n + 1;
                Str_Presentations_ToWeb_Path = _Row.get_PresentationToWeb_DPNE(CLAs_Obj.D08_PresentationsToWeb_DP);
                // zzSpeakerAttendee is read here. Rows reach the ERR list only after passing the
                // presenter match, which is where that field is assigned.
                _IssueStringList.Add(JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, string.Format("Presentation ERR {0,2}/{1,2}", n, this.AgendaData1_PLMEuropeERR_Objs.DataList.Count), string.Format("{0,-15} {1}", _Row.zzSpeakerAttendee.C03_EMail.Value, _Row.C01_NameToTitelSort), true));
                _IssueStringList.Add(JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Session/Room", string.Format("{0,-20} -/DT:{1,-15} -/Room:{2}", _Row.C06_SessionTrac.Value, _Row.C03_StartDateTime.Value, _Row.C05_Location.Value), true));
                _IssueStringList.Add(JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Issue", string.Format("{0}", _Row.ResStatus.ErrMsg), true));
                _IssueStringList.Add(JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Presentation DPNE", string.Format("{0}", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(Str_Presentations_ToWeb_Path)), true));
                // Each error row adds six lines: four labelled lines, an arrow marker, and a blank
                // separator.
                _IssueStringList.Add("-> ");
                _IssueStringList.Add("");
            }
            // write _IssueStringList do Issue File
            var _IssueFile = System.IO.Path.Combine(CLAs_Obj.D09_Issues_DP, "Issues.txt");
            // The helper extends "Issues.txt" with a date-and-time part in the YYMMDDHM format,
            // using the DateTime value passed here.
            _IssueFile = VALSALOR.Tools.JF_ToolsFile.ParsePath_NExtendWithDateAndTime(_IssueFile, new DateTime(1900, 1, 1), VALSALOR.Tools.JF_ToolsFile.DateTimeFormat_enum.Format_YYMMDDHM);
            // No issue file is written when there are no error rows.
            if (_IssueStringList.Count > 0)
            {
                // Lines are written with code page 1252 (Windows-1252); false is passed as the
                // helper's third argument.
                VALSALOR.Tools.JF_ToolsFile.StringListWriteToFile(_IssueStringList, _IssueFile, false, System.Text.Encoding.GetEncoding(1252));
            }
        }
    }
}
