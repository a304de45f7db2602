/*
 * Syncs part attributes into the PLM by building a pipe-separated CSV from mapping metadata and
 * running an external attribute sync command on it. Run loads the mapping list from the Excel file
 * or its XML cache. It then looks up each job object by file name, resolving ref_prt to another
 * row for the item id and DIS_CA3. Each matched object becomes one CSV row under the header that
 * CreateCSVTemplate writes. AttributeSyncExecute runs the tool unless in test mode, then parses
 * its log for each object. The MetaData and AttrSync result sections set along the way are written
 * out through CLAGlobal at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using System.IO;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools.Controller;
using Microsoft.VisualBasic;

namespace JobManager.CmdTools
{
    public class AttributeSyncCustom02_NxToTc_cls
    {
        /// <summary>
        /// Argument holder that supplies the metadata file paths, the job temp folder, the dry-run
        /// setting and the sync program path used below.
        /// </summary>
        private JobManager.CmdTools.NxDataProcessing_2013_09.CLAs_cls CLAs_Obj;

        /// <summary>
        /// Metadata rows matched by Filename. Run fills it and AttrSyncLogFileParse reads it again,
        /// so Run must set it before the log is parsed.
        /// </summary>
        private List<UG_Import_cls> MappingList;

        /// <summary>
        /// Result group holding two sections, MetaData and AttrSync, both created with code "0" in
        /// the constructor and added to each object in Run.
        /// </summary>
        private JobManagerResultSections.ResultSecs_cls ResGroupDefault;
        private JobManagerResultSections.ResultSec_cls RSecMetaData;
        private JobManagerResultSections.ResultSec_cls RSecAttrSync;

        public AttributeSyncCustom02_NxToTc_cls(ref JobManager.CmdTools.NxDataProcessing_2013_09.CLAs_cls CLAs_Obj_p)
        {
            ResGroupDefault = new JobManagerResultSections.ResultSecs_cls("AttrSync", "0");
            RSecMetaData = ResGroupDefault.AddNewResultSection("MetaData", "0");
            RSecAttrSync = ResGroupDefault.AddNewResultSection("AttrSync", "0");
            CLAs_Obj = CLAs_Obj_p;
        }

        //returns
        //JF_Return_cls:
        // ErrMsg is set if the metadata could not be read
        //
        public JF_Return_cls Run()
        {
            // This is returned as is, with ErrMsg set, if the Excel file is missing or no mapping
            // list results. Otherwise it is replaced by the result of JobData2Result_Write.
            JF_Return_cls JF_Return_Obj = new JF_Return_cls();
            //first check metadata
            FileInfo excelinfo;
            // The Excel file is required even when the XML cache is read, because its write time
            // decides which source is used.
            if ((File.Exists(CLAs_Obj.MetaDataFromExcel_DPNE))) {
                excelinfo = new FileInfo(CLAs_Obj.MetaDataFromExcel_DPNE);
            }
            else {
                Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "ExcelFile", "Not Found");
                JF_Return_Obj.ErrMsg = "ExcelFile not Found";
                return JF_Return_Obj;
            }


            //check if file exists

            if ((!File.Exists(CLAs_Obj.MetaDataFromXML_DPNE))) {
                MappingList = AttributeMappingList.prepareMappingList(CLAs_Obj.MetaDataFromExcel_DPNE, ref JF_Return_Obj, CLAs_Obj);
            }
            else {
                FileInfo xmlinfo;
                if ((File.Exists(CLAs_Obj.MetaDataFromXML_DPNE))) {
                    xmlinfo = new FileInfo(CLAs_Obj.MetaDataFromXML_DPNE);
                    //Check times
                    if (DateTime.Compare(excelinfo.LastWriteTime, xmlinfo.LastWriteTime) > 0) {
                        //Excel is newer than xml
                        MappingList = AttributeMappingList.prepareMappingList(CLAs_Obj.MetaDataFromExcel_DPNE, ref JF_Return_Obj, CLAs_Obj);
                    }
                    else {
                        //read from xml
                        JF_ObjectSerialization_cls JF_ObjectSerialization_Obj = new JF_ObjectSerialization_cls();
                        // The XML is read with Encoding.Unicode (UTF-16).
                        MappingList = JF_ObjectSerialization_Obj.ReadFromXML_DPNE<List<UG_Import_cls>>(CLAs_Obj.MetaDataFromXML_DPNE, System.Text.Encoding.Unicode);
                    }
                }
                else {
                    JF_ObjectSerialization_cls JF_ObjectSerialization_Obj = new JF_ObjectSerialization_cls();
                    MappingList = JF_ObjectSerialization_Obj.ReadFromXML_DPNE<List<UG_Import_cls>>(CLAs_Obj.MetaDataFromXML_DPNE, System.Text.Encoding.Unicode);
                }


            }
            // A null list from either source stops the job here, before any object result is set.
            if (MappingList == null) {
                JF_Return_Obj.ErrMsg = "List of Metadata could not be created";
                return JF_Return_Obj;
            }


            //Copy ResultSection from JobProcessor into local ResultSections to be able to set results
            foreach (ObjectData_cls ObjectData_Obj_loop in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values) {
                // This runs before the loops below, which look up RSecMetaData and RSecAttrSync in
                // each object's default group through ResSecGet.
                ObjectData_Obj_loop.ProcessData_Obj.ResGroupCopyAdd(ref ResGroupDefault, true, false);
            }

            //prepare template file for csv
            JF_ToolsFile.JF_FileProcessing_cls CSV_TemplateFile_Obj = new JF_ToolsFile.JF_FileProcessing_cls("");
            // The header lines are added first, so every data row added in the loop follows them
            // in the file.
            CreateCSVTemplate(ref CSV_TemplateFile_Obj);

            UG_Import_cls MetaDataLoop_Obj;
            foreach (ObjectData_cls ObjectData_Obj_loop in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values) {
                // Compares the file name that ParsePath_NE takes from the object's path against
                // Filename, ignoring case but without trimming. When names repeat, the first
                // matching row wins.
                MetaDataLoop_Obj = MappingList.FirstOrDefault(x => x.Filename.ToLower() == JF_ToolsFile.ParsePath_NE(ObjectData_Obj_loop.ObjectFs_DPNE).ToLower());
                if ((MetaDataLoop_Obj == null)) {
                    // A missing row sets MetaData to code 11 and adds no CSV line.
                    // AttrSyncLogFileParse also skips this object.
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("{0} MetaData: not found", ObjectData_Obj_loop.ObjectIr.ir_puid));
                    JobManagerResultSections.ResultSec_cls RSecLoop_Obj = ObjectData_Obj_loop.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecMetaData);
                    RSecLoop_Obj.ResCode = "11";
                    RSecLoop_Obj.ResMsg = "MetaDataNf";
                }
                else {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, string.Format("{0}: OK", ObjectData_Obj_loop.ObjectIr.ir_puid));
                    JobManagerResultSections.ResultSec_cls RSecLoop_Obj = ObjectData_Obj_loop.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecMetaData);
                    RSecLoop_Obj.SetDefaultOk();

                    //Write Data
                    string DIS_CA3 = "";
                    string ItemId = "";
                    // An empty ref_prt means the part uses its own item id and DIS_CA3; otherwise
                    // both come from the row whose Filename equals ref_prt, compared trimmed and
                    // ignoring case. If no row matches, the object is marked as metadata not found
                    // and left out of the CSV.
                    if (MetaDataLoop_Obj.ref_prt == "") {
                        //it is a default part
                        DIS_CA3 = MetaDataLoop_Obj.DIS_CA3;
                        ItemId = MetaDataLoop_Obj.ItemID;
                    }
                    else {
                        //it is a alteranive part reference needs to be used
                        UG_Import_cls MetaDataLoopRef_Obj = MappingList.FirstOrDefault(x => x.Filename.ToLower().Trim() == MetaDataLoop_Obj.ref_prt.ToLower().Trim());
                        if (MetaDataLoopRef_Obj == null) {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("{0} MetaData: reference not found", ObjectData_Obj_loop.ObjectIr.ir_puid));
                            RSecLoop_Obj.ResCode = "11";
                            RSecLoop_Obj.ResMsg = "MetaDataNf";
                            continue;
                        }
                        DIS_CA3 = MetaDataLoopRef_Obj.DIS_CA3;
                        ItemId = MetaDataLoopRef_Obj.ItemID;
                    }

                    //add data
                    AddAttributesToCSVTemplate(MetaDataLoop_Obj, ref CSV_TemplateFile_Obj, DIS_CA3, ItemId);
                }
            }

            //create the csv input file and writes it to file
            string csvInputFile_DPNE = Path.Combine(CLAs_Obj.JobTemp_DP, "01-AttributeSyncInputFile", "SiMo_Mig_AttrSyncInputFile.csv");
            // Creates the 01-AttributeSyncInputFile folder under the job temp path before writing.
            // The CSV is written even if no object matched, and then it holds only the header
            // lines.
            JF_ToolsFile.DirCreate(JF_ToolsFile.ParsePath_DP(csvInputFile_DPNE));
            CSV_TemplateFile_Obj.FileWriteAllText(csvInputFile_DPNE, false);

            //prepare log output file
            string attrSyncLog_DPNE = Path.Combine(CLAs_Obj.JobTemp_DP, "02-AttributeSync.log");
            // In test mode the tool is not started, but the log at this path is still read and
            // parsed.
            AttributeSyncExecute(csvInputFile_DPNE, attrSyncLog_DPNE);

            //The result link to the complete log files of NX attribute sync
            foreach (ObjectData_cls loop_ObjectData_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values) {
                // Every object, matched or not, gets the same link to the sync log.
                loop_ObjectData_Obj.ProcessData_Obj.ProcessResultLink = Tools.JobLog_lnkGen(attrSyncLog_DPNE);
            }

            // The end time is stamped before the results are written, so the written job data
            // includes it.
            CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
            JF_Return_Obj = CLAGlobal.Instance.JobData2Result_Write();

            return JF_Return_Obj;
        }

        //Creates the CSV Template File to be filled with the metadata
        public void CreateCSVTemplate(ref JF_ToolsFile.JF_FileProcessing_cls CSV_TemplateFile_p)
        {
            //settings
            CSV_TemplateFile_p.ListOfString_AddString("#|#");
            CSV_TemplateFile_p.ListOfString_AddString("#01#");
            CSV_TemplateFile_p.ListOfString_AddString("#SiMo UGPART ATTRS");


            // Nineteen column names, each ending in a pipe except the last, so joining them gives
            // a pipe-separated line with no trailing pipe. Within this method, this local list
            // shadows the CLAs_Obj field.
            List<string> CLAs_Obj = new List<string>() { "ITEM.item_id|","REV.item_revision_id|", "ITEM.es4_des_i_string_11|", "REV.es4_des_ir_string_19|", "ITEM.es4_des_i_string_10|", "ITEM.es4_des_i_string_07|", "ITEM.es4_des_i_string_08|", "ITEM.es4_des_i_string_09|", "ITEM.es4_des_i_string_12|", "ITEM.es4_des_i_string_05|", "REV.es4_des_ir_string_09|", "REV.es4_des_ir_string_10|", "ITEM.object_name|", "REV.object_name|", "REV.object_desc|", "ITEM.object_desc|", "REV.es4_n_ir_double_01|", "REV.es4_des_ir_string_13|", "REV.es4_des_ir_string_12" };
            // One type per column, in the same order as the names. A new entry in one list needs a
            // matching entry in the other list and a matching field in AddAttributesToCSVTemplate.
            List<string> StringType_LstStr = new List<string>() { "STRING 128|", "STRING 32|", "STRING 256|", "STRING 1|", "STRING 32|", "STRING 80|", "STRING 80|", "STRING 256|", "STRING 32|", "STRING 80|", "STRING 80|", "STRING 400|", "STRING 128|", "STRING 128|", "STRING 240|", "STRING 240|", "DOUBLE|", "STRING 50|", "STRING 20" };

            string NameString = "";
            foreach (string name in CLAs_Obj) {
                NameString += name;
            }
            // The joined name line is added twice in a row, followed by the type line.
            CSV_TemplateFile_p.ListOfString_AddString(NameString);
            CSV_TemplateFile_p.ListOfString_AddString(NameString);

            string StringTypeString = "";
            foreach (string name in StringType_LstStr) {
                StringTypeString += name;
            }
            CSV_TemplateFile_p.ListOfString_AddString(StringTypeString);

            //generate attribute lines
            string strLineAttr = "";
            // Count - 1 pipes give an empty row with Count fields: with 19 columns the loop runs
            // for i = 1..18 and adds 18 pipes.
            for (int i = 1;i <= CLAs_Obj.Count - 1;i++) {
                strLineAttr += "|";
            }
            CSV_TemplateFile_p.ListOfString_AddString(strLineAttr);

        }

        //adds a line for an item to the CSV Template File
        public void AddAttributesToCSVTemplate(UG_Import_cls MetaData_p, ref JF_ToolsFile.JF_FileProcessing_cls CSV_TemplateFile_p, string DIS_CA3, string ItemId)
        {

            // Fields follow the column order of CreateCSVTemplate, 19 fields separated by 18
            // pipes. ItemId and DIS_CA3 come from the caller because they may belong to the row
            // that ref_prt points to.
            string AttrLine = ItemId + "|";
            AttrLine += MetaData_p.Revision + "|";
            AttrLine += MetaData_p.SourceCADFile + "|";
            AttrLine += MetaData_p.Mark + "|";
            AttrLine += MetaData_p.PTC_ManufactoringID + "|";
            // A MaterialNumber of "-" is written as an empty field.
            if (MetaData_p.MaterialNumber == "-") {
                AttrLine += "|";
            }
            else {
                AttrLine += MetaData_p.MaterialNumber + "|";
            }
            AttrLine += MetaData_p.DIS_CA2 + "|";
            AttrLine += DIS_CA3 + "|";
            AttrLine += MetaData_p.ChangeNumber + "|";
            AttrLine += MetaData_p.ItemNameGer + "|";
            AttrLine += MetaData_p.ItemRevisionNameGer + "|";
            AttrLine += MetaData_p.ItemRevisionDescriptionGer + "|";
            AttrLine += MetaData_p.ItemName + "|";
            AttrLine += MetaData_p.ItemRevisionName + "|";
            AttrLine += MetaData_p.ItemRevisionDescription + "|";
            // The 16th column, ITEM.object_desc, always gets a literal "-".
            AttrLine += "-" + "|";
            AttrLine += MetaData_p.RawSize + "|";
            AttrLine += MetaData_p.Material + "|";
            // The last field, the weight, has no trailing pipe, which matches the header lines.
            AttrLine += MetaData_p.NxCadWeight;

            CSV_TemplateFile_p.ListOfString_AddString(AttrLine);

        }

        //Start the NX-PLM Attribute Sync cmd tool
        private void AttributeSyncExecute(string csvInputFile_DPNE_p, string attrSyncLog_DPNE_p)
        {
            // In test mode nothing below runs up to the log parse: no command is started and no
            // command output files are written.
            if ((!CLAGlobal.Instance.Test)) {
                //Parameter

                string drt = "";
                // A dry-run setting of "TRUE" in any letter case adds no flag. Any other value
                // adds -nodryrun.
                if ((CLAs_Obj.AttrSyncDryRun.ToUpper() == "TRUE")) {
                    drt = "";
                }
                else {
                    drt = "-nodryrun";
                }

                string parameter = CLAGlobal.Instance.ShellExecArguments.Trim( '\'' );

                // The login values u, p and g from CLAGlobal are quoted into the command line. The
                // next line adds the CSV and log paths, with update_mode fixed to MatchOnly.
                parameter = string.Format("-u=\"{0}\" -p=\"{1}\" -g=\"{2}\" ", CLAGlobal.Instance.u, CLAGlobal.Instance.p, CLAGlobal.Instance.g);
                parameter += string.Format("-input=\"{0}\" -update_mode=MatchOnly -log=\"{1}\" {2}", csvInputFile_DPNE_p, attrSyncLog_DPNE_p, drt);

                //control variables
                string processSTD = "";
                string processERROUT = "";
                // The timeout in seconds from ShellMaxDurationSEC is passed to ShellExecute as
                // whole milliseconds, e.g. 600 s becomes 600000.
                TimeSpan processwait = TimeSpan.FromSeconds(CLAGlobal.Instance.ShellMaxDurationSEC);


                string JobLogFile;
                string ErrorLogFile;
                JobLogFile = Path.Combine(CLAs_Obj.JobTemp_DP, "03-CmdJobLog.txt");
                ErrorLogFile = Path.Combine(CLAs_Obj.JobTemp_DP, "04-CmdErrorOutputLog.txt");


                JF_Return_cls ShellExecRes_Obj = new JF_Return_cls();
                try {
                    bool waitForExit = true;
                    // Runs the sync program with waitForExit set to true. Its stdout and stderr
                    // come back through processSTD and processERROUT.
                    ShellExecRes_Obj = Tools.ShellExecute("NX - TC attribute sync", CLAs_Obj.ShellExecProg_AttrSync_DPNE, parameter, ref waitForExit, ref processSTD
                                                          , ref processERROUT, (int)System.Math.Round((Math.Floor(processwait.TotalMilliseconds))), null, null, "", "", "");
                    // A non-zero code or an exception is set on each object's AttrSync section; the
                    // log is still parsed afterwards.
                    if ((ShellExecRes_Obj.ResultCode != 0)) {
                        AttributeSyncCustom01_NxToTc_cls.ResultToObjectsSet(RSecAttrSync, "410", "error executing attr sync");
                    }

                }
                catch (Exception ex) {
                    AttributeSyncCustom01_NxToTc_cls.ResultToObjectsSet(RSecAttrSync, "411", "ex on executing attr sync");
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "exception on executing attr sync: ", ex);
                }

                // Both outputs are appended, not overwritten, to 03-CmdJobLog.txt and
                // 04-CmdErrorOutputLog.txt. A failed write is printed and does not stop the log
                // parse.
                try {
                    File.AppendAllText(JobLogFile, processSTD);
                }
                catch (Exception ex) {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", JobLogFile));
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message);
                }
                try {
                    File.AppendAllText(ErrorLogFile, processERROUT);
                }
                catch (Exception ex) {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file: {0}", ErrorLogFile));
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message);
                }

            }


            //Parse the macro log file and add the seriues results
            JF_ToolsFile.JF_FileProcessing_cls LogFile_cls = new JF_ToolsFile.JF_FileProcessing_cls(attrSyncLog_DPNE_p);
            // The whole tool log is read into ListOfString, which every per-object parse below
            // shares.
            LogFile_cls.FileReadAllText();

            // Parse log
            foreach (ObjectData_cls ObjectData_obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values) {
                // A local copy is needed because C# does not allow a foreach variable to be passed
                // by ref.
                ObjectData_cls ObjectData_obj_ref = ObjectData_obj;
                AttrSyncLogFileParse(ref ObjectData_obj_ref, LogFile_cls.ListOfString);
            }

        }

        //Parse the NX-PLM Macro log and add the results to the ResultGroup partial of the par
        private void AttrSyncLogFileParse(ref ObjectData_cls ObjectData_obj_p, List<string> LogFileLines_p)
        {
            string Filename = ObjectData_obj_p.ObjectFs_DPNE;
            // Finds the object's row the same way Run does. If the object has no row, or its
            // ref_prt row is missing, AttrSync is left unchanged.
            UG_Import_cls MetaData = MappingList.FirstOrDefault(x => x.Filename.ToLower() == JF_ToolsFile.ParsePath_NE(Filename).ToLower());
            if (MetaData != null) {
                string strFnrToSearch = "";
                // The search key is the item id written to the CSV (taken from the referenced row
                // when ref_prt is set), then "/", then the object's own Revision, e.g. item 4711
                // at revision A gives "4711/A".
                if (MetaData.ref_prt == "") {
                    strFnrToSearch = MetaData.ItemID;
                }
                else {
                    UG_Import_cls _MetaData = MappingList.FirstOrDefault(x => x.Filename.ToLower().Trim() == MetaData.ref_prt.ToLower().Trim());
                    if (_MetaData == null) {
                        return;
                    }
                    strFnrToSearch = _MetaData.ItemID;
                }

                // Each line checked before the first match sets code 421. The first line
                // containing the key sets 0 if it contains SUCCESS in any letter case, otherwise
                // 420, and ends the loop. With no match the result stays 421; an empty log sets
                // nothing.
                foreach (string strLogLine in LogFileLines_p) {
                    if (strLogLine.Contains(strFnrToSearch + "/" + MetaData.Revision)) {
                        if (strLogLine.ToUpper().Contains("SUCCESS")) {
                            JobManagerResultSections.ResultSec_cls RS = ObjectData_obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecAttrSync);
                            RS.ResCode = "0";
                            RS.ResMsg = "OK";
                        }
                        else {

                            JobManagerResultSections.ResultSec_cls RS = ObjectData_obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecAttrSync);
                            RS.ResCode = "420";
                            RS.ResMsg = "ERR:No Success in Log";
                        }
                        break;
                    }

                    JobManagerResultSections.ResultSec_cls _RS = ObjectData_obj_p.ProcessData_Obj.ResGroups.Default.ResSecGet(RSecAttrSync);
                    _RS.ResCode = "421";
                    _RS.ResMsg = "ERR: Not found in Log";
                }
            }
        }
    }

}
