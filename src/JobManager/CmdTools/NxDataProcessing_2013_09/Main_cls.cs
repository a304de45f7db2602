/*
 * Dispatches one command-line sub-action of the NX data-processing tool, either to its own JT-list
 * and JT-evaluation routines or to a separate handler object that receives the parsed arguments by
 * reference. The two local JT paths work on a job-data package that they first load from the job
 * root's to-process XML. The input-list path sorts the package's objects into up to three text
 * files. The evaluation path matches each object to its JT log and JT file, archives the JT file,
 * sets result codes and writes a separate result XML. Every path reports through the shared
 * Return_Obj, and MainExecute hands back whatever that field holds when the switch ends.
 */
using System;

using Microsoft.VisualBasic;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using VALSALOR.Tools;
using VALSALOR.Tools.CLA;
using VALSALOR.PlmJobManager.JobServer;
using TraceSource = System.Diagnostics.TraceSource;

using JobManager.CmdTools;
using JobManager.CmdTools.Controller;
using Tools = JobManager.CmdTools.Controller.Tools;
using JobManager.CmdTools.Contracts;
using JobManager.CmdTools.NxDataProcessing_2013_09;
using static VALSALOR.PlmJobManager.JobServer.NameMapping;

namespace JobManager.CmdTools.NxDataProcessing_2013_09
{
    /// <summary>
    /// Holds the parsed arguments plus two shared objects: the job-data package, which is replaced
    /// whenever it is read from XML, and the return object, which most paths overwrite with their
    /// own result.
    /// </summary>
    public class Main_cls:ICmdTool
    {
        /// <summary>
        /// Handed by ref to every handler constructor, so a handler is able to reassign this field
        /// itself, not just change the object.
        /// </summary>
        private CLAs_cls CLAs_Obj;
        private VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls _JobDataObjectsPackage_Obj;
        /// <summary>
        /// Backing field for Return_Obj; its value at the end of MainExecute is what the caller
        /// receives.
        /// </summary>
        private VALSALOR.Tools.JF_Return_cls _Return_Obj;

        public string VersionStamp
        {
            get
            {
                return "(V2018-07-17.01/#LUp:J.Doe)";
            }
        }

        public string CmdToolName
        {
            get
            {
                return "NxDataProcessing_2013_09";
            }
        }

        /// <summary>
        /// Exposes the same CLAs_Obj instance, seen through its base type.
        /// </summary>
        public VALSALOR.Tools.CLA.CLA_Base_cls LocalCLAs
        {
            get
            {
                return CLAs_Obj;
            }
        }

        /// <summary>
        /// Both shared objects are created up front, so MainExecute returns a non-null result even
        /// when no case matches; the empty package is replaced on the first read.
        /// </summary>
        public Main_cls(CLAs_cls CLAs_Obj_p)
        {
            JobDataObjectsPackage_Obj = new VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls();
            Return_Obj = new VALSALOR.Tools.JF_Return_cls();

            CLAs_Obj = CLAs_Obj_p;
        }

        public VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls JobDataObjectsPackage_Obj
        {
            get { return _JobDataObjectsPackage_Obj; }
            set { _JobDataObjectsPackage_Obj = value; }
        }

        public VALSALOR.Tools.JF_Return_cls Return_Obj
        {
            get { return _Return_Obj; }
            set { _Return_Obj = value; }
        }

        /// <summary>
        /// Replaces the whole package with the contents of the job root's to-process XML, so any
        /// in-memory changes made before this call are discarded.
        /// </summary>
        public void JobDataObjectsPackage_Obj_Read()
        {
            JobDataObjectsPackage_Obj = JobDataObjectsPackage_cls.ReadFromXml(CLAGlobal.Instance.JobRoot_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
        }

        /// <summary>
        /// Writes to the result XML type rather than the to-process one, so the input file stays as
        /// it was read.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls JobDataObjectsPackage_Obj_Write()
        {
            return JobDataObjectsPackage_Obj.WriteToXml(CLAGlobal.Instance.JobRoot_DP, JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
        }

        /// <summary>
        /// A sub-action with no matching case falls out of the switch and returns Return_Obj
        /// unchanged. The two JT list and evaluation cases set Return_Obj inside their helper
        /// methods, while the other cases assign the handler's result directly.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls MainExecute()
        {
            switch (CLAs_Obj.SubAction_Enum)
            {
                case CLAs_cls.SubAction_Enums.JTInputListGen:
                    {
                        JTInputListGen(CLAs_Obj.ObjectList_SP_DPNE, CLAs_Obj.ObjectList_AP_DPNE, CLAs_Obj.ObjectList_NP_DPNE);
                        break;
                    }
                case CLAs_cls.SubAction_Enums.JTEvaluateResult:
                    {
                        // On a missing JT directory or log directory the message is written onto
                        // the existing Return_Obj and evaluation is skipped entirely, so no result
                        // XML is produced.
                        if (CLAs_Obj.JT_DP.Equals(""))
                        {
                            Return_Obj.ErrMsg = "No parameter for 'JT_DP' found";
                            break;
                        }
                        if (CLAs_Obj.LogFilesDir.Equals(""))
                        {
                            Return_Obj.ErrMsg = "No parameter for 'JT_Log' found";
                            break;
                        }

                        JTEvaluateResult(CLAs_Obj.JT_DP, CLAs_Obj.LogFilesDir);
                        break;
                    }
                case CLAs_cls.SubAction_Enums.JTUpdateInputListGen:
                    {
                        // CLAGlobal.Instance is copied into a local first because C# cannot pass a
                        // property by ref.
                        ICLAGlobal cLAGlobal_Obj = CLAGlobal.Instance;
                        Return_Obj = new NxDataProcessing_2013_09_04_JTUpdate_cls(ref CLAs_Obj, ref cLAGlobal_Obj).InputListGen();
                        break;
                    }
                case CLAs_cls.SubAction_Enums.JTUpdateLogFileEval:
                    {
                        ICLAGlobal cLAGlobal_Obj = CLAGlobal.Instance;
                        Return_Obj = new NxDataProcessing_2013_09_04_JTUpdate_cls(ref CLAs_Obj, ref cLAGlobal_Obj).JTLogFileEval();
                        break;
                    }
                case CLAs_cls.SubAction_Enums.NXMacroExecute:
                    {
                        NxDataProcessing_2013_09_06_NXMacroExecute_cls nXMacroExecute_Obj = new NxDataProcessing_2013_09_06_NXMacroExecute_cls(ref CLAs_Obj);
                        Return_Obj = nXMacroExecute_Obj.NXMacroExecuteOnAllDatasets();
                        break;
                    }
                case CLAs_cls.SubAction_Enums.ParaSolidExport:
                    {
                        ParaSolidExport_cls parasolid_Obj = new ParaSolidExport_cls(ref CLAs_Obj);
                        Return_Obj = parasolid_Obj.Run();
                        break;
                    }
                case CLAs_cls.SubAction_Enums.StepExport:
                    {
                        StepExport_cls step_Obj = new StepExport_cls(ref CLAs_Obj);
                        Return_Obj = step_Obj.Run();
                        break;
                    }
                case CLAs_cls.SubAction_Enums.StepToNX:
                    {
                        StepToNx_cls step_Obj = new StepToNx_cls(ref CLAs_Obj);
                        Return_Obj = step_Obj.Run();
                        break;
                    }
                case CLAs_cls.SubAction_Enums.NxToTc_UG_Clone:
                    {
                        NxToTc_cls nxToTc_Obj = new NxToTc_cls(ref CLAs_Obj);
                        // The handler is built before the check. If the check fails, only a
                        // message is printed and Return_Obj keeps its earlier value.
                        if (NxToTcRequiredParametersAreSet())
                        {
                            Return_Obj = nxToTc_Obj.Run();
                        }
                        else
                        {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Required Parameters for this process were not set", true);
                        }
                        break;
                    }
                case CLAs_cls.SubAction_Enums.NxFileImport:
                    {
                        NxFileImport_cls nxFileImport_Obj = new NxFileImport_cls(ref CLAs_Obj);
                        Return_Obj = nxFileImport_Obj.Run();
                        break;
                    }
                case CLAs_cls.SubAction_Enums.DxfDwgExport:
                    {
                        DxfDwgExport_cls dxfDwgExport_Obj = new DxfDwgExport_cls(ref CLAs_Obj);
                        Return_Obj = dxfDwgExport_Obj.Run();
                        break;
                    }
                case CLAs_cls.SubAction_Enums.Custom01Export:
                    {
                        NxDataProcessing_2013_09_06_Custom01_cls NxDataProcessing2013_09_06_Obj = new NxDataProcessing_2013_09_06_Custom01_cls(ref CLAs_Obj);
                        Return_Obj = NxDataProcessing2013_09_06_Obj.Run();
                        break;
                    }
                case CLAs_cls.SubAction_Enums.NXJournalExecute:
                    {
                        NXJournalExecute_cls NxJournalExecute_Obj = new NXJournalExecute_cls(ref CLAs_Obj);
                        Return_Obj = NxJournalExecute_Obj.Run();
                        break;
                    }
                case CLAs_cls.SubAction_Enums.AttrSync_Custom01:
                    {
                        AttributeSyncCustom01_NxToTc_cls AttSyncCustom01_NxToTc_Obj = new AttributeSyncCustom01_NxToTc_cls(ref CLAs_Obj);
                        Return_Obj = AttSyncCustom01_NxToTc_Obj.Run();
                        break;
                    }
                case CLAs_cls.SubAction_Enums.NxToTc_tcin_import:
                    {
                        Custom_NxToTc_cls Custom_NxToTc_Obj = new Custom_NxToTc_cls(ref CLAs_Obj);
                        Return_Obj = Custom_NxToTc_Obj.Run();
                        break;
                    }
                case CLAs_cls.SubAction_Enums.AttrSync_Custom02:
                    {
                        AttributeSyncCustom02_NxToTc_cls AttSyncCustom02_NxToTc_Obj = new AttributeSyncCustom02_NxToTc_cls(ref CLAs_Obj);
                        Return_Obj = AttSyncCustom02_NxToTc_Obj.Run();
                        break;
                    }
            }
            return Return_Obj;
        }

        /// <summary>
        /// An empty path argument means that list is not produced. Each DirCreate overwrites
        /// Return_Obj, so the check below sees the result of the last directory that was created;
        /// if all three paths are empty it sees the object from before the call.
        /// </summary>
        private void JTInputListGen(string objectList_SP_DPNE_p, string objectList_AP_DPNE_p, string objectList_NP_DPNE_p)
        {
            JobDataObjectsPackage_Obj_Read();

            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls FileList_SP_Dest_Obj = null;
            if (!objectList_SP_DPNE_p.Equals(""))
            {
                FileList_SP_Dest_Obj = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(objectList_SP_DPNE_p);

                Return_Obj = VALSALOR.Tools.JF_ToolsFile.DirCreate(FileList_SP_Dest_Obj.FileDef.File_DP);
            }

            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls FileList_AP_Dest_Obj = null;
            if (!objectList_AP_DPNE_p.Equals(""))
            {
                FileList_AP_Dest_Obj = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(objectList_AP_DPNE_p);

                Return_Obj = VALSALOR.Tools.JF_ToolsFile.DirCreate(FileList_AP_Dest_Obj.FileDef.File_DP);
            }

            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls FileList_NP_Dest_Obj = null;
            if (!objectList_NP_DPNE_p.Equals(""))
            {
                FileList_NP_Dest_Obj = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(objectList_NP_DPNE_p);

                Return_Obj = VALSALOR.Tools.JF_ToolsFile.DirCreate(FileList_NP_Dest_Obj.FileDef.File_DP);
            }
            
            if (Return_Obj.ResultIsEverythingOk)
            {
                // Clears the directory-creation status before any list is built, so the object
                // does not carry stale state into the file-writing results.
                Return_Obj.ResetToDefaultValues();

                // "SP" and "AP" are compared case-sensitively and the object type
                // case-insensitively. The else-if chain means an SP or AP UGMASTER whose list was
                // not requested drops into the third list. For example, with the SP path empty, an
                // SP UGMASTER fails the first test and the AP test, then goes to the NP list if
                // that list exists.
                foreach (var listItem in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values)
                {
                    if (listItem.ObjectUgMaster_Type.Equals("SP") && listItem.ObjectType.ToUpper().Equals("UGMASTER") && FileList_SP_Dest_Obj != null)
                    {
                        // SP and AP lists get only the CLI name, one per object.
                        FileList_SP_Dest_Obj.ListOfString_AddString(string.Format("{0}", listItem.ObjectCliNameParse_Obj.IrNameCLI));

                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(objectList_SP_DPNE_p) + @": " + listItem.ObjectCliNameParse_Obj.IrNameCLI + " added", true);
                    }
                    else if (listItem.ObjectUgMaster_Type.Equals("AP") && listItem.ObjectType.ToUpper().Equals("UGMASTER") && FileList_AP_Dest_Obj != null)
                    {
                        FileList_AP_Dest_Obj.ListOfString_AddString(string.Format("{0}", listItem.ObjectCliNameParse_Obj.IrNameCLI));

                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(objectList_AP_DPNE_p) + @": " + listItem.ObjectCliNameParse_Obj.IrNameCLI + " added", true);
                    }
                    else if (FileList_NP_Dest_Obj != null)
                    {
                        // Other objects get six semicolon-separated fields: item, revision, CLI
                        // name, master type, object type and object name. For example, item P1 at
                        // revision A starts its line with "P1;A;".
                        FileList_NP_Dest_Obj.ListOfString_AddString(string.Format("{0};{1};{2};{3};{4};{5}", listItem.ObjectIr.ItemName, listItem.ObjectIr.Rev, listItem.ObjectCliName, listItem.ObjectUgMaster_Type, listItem.ObjectType, listItem.ObjectName));

                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(objectList_NP_DPNE_p) + @": " + string.Format("{0};{1};{2};{3};{4};{5}", listItem.ObjectIr.ItemName, listItem.ObjectIr.Rev, listItem.ObjectCliName, listItem.ObjectUgMaster_Type, listItem.ObjectType, listItem.ObjectName) + " added", true);
                    }
                }

                // A list that received no entries is not written. Return_Obj is then taken from
                // each existing list in the order SP, AP, NP, so the last list present decides the
                // returned result.
                if (FileList_SP_Dest_Obj != null)
                {
                    if (! FileList_SP_Dest_Obj.ListOfString_TextString.Equals(""))
                    {
                        FileList_SP_Dest_Obj.FileWriteAllText(false);
                    }

                    Return_Obj = FileList_SP_Dest_Obj.Result;
                }

                if (FileList_AP_Dest_Obj != null)
                {
                    if (!FileList_AP_Dest_Obj.ListOfString_TextString.Equals(""))
                    {
                        FileList_AP_Dest_Obj.FileWriteAllText(false);
                    }

                    Return_Obj = FileList_AP_Dest_Obj.Result;
                }


                if (FileList_NP_Dest_Obj != null)
                {
                    if (!FileList_NP_Dest_Obj.ListOfString_TextString.Equals(""))
                    {
                        FileList_NP_Dest_Obj.FileWriteAllText(false);
                    }

                    Return_Obj = FileList_NP_Dest_Obj.Result;
                }
               
            }
        }

        /// <summary>
        /// First pass: every object starts as code "1" with a no-log message. Non-UGMASTER objects
        /// end with code "2", and UGMASTER objects go through the log lookup and JT archiving.
        /// Second pass: every object gets its interpreted process state and an end time. The
        /// package is then written as the result XML, and that write result becomes Return_Obj.
        /// </summary>
        private void JTEvaluateResult(string jt_DP_p, string jtLog_DP_p)
        {
            NxDataProcessing_2013_09_05_JTLogEval_cls nxDataProcessing_2013_09_05_JTLogEval_Obj = new NxDataProcessing_2013_09_05_JTLogEval_cls();
            JobDataObjectsPackage_Obj_Read();
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectDataItem_Obj in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values)
            {
                VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectData_Obj = objectDataItem_Obj;
                objectData_Obj.ProcessData_Obj.ProcessResultCode = "1";
                objectData_Obj.ProcessData_Obj.ProcessResultMsg = "[JTLog:No JT log file found]";

                // Compared against the enum member's name, so the match is exact and
                // case-sensitive.
                if (string.Equals(objectData_Obj.ObjectType, UgDataSetTypeNamesTc_Enum.UGMASTER.ToString()))
                {
                    string jtLog_DP = jtLog_DP_p;
                    string dataRoot_TemplateFilename = objectData_Obj.ObjectIr.ItemName;
                    // A slash-separated item name is split into a subfolder path and a file stem.
                    // For example, "A/B/C" splits into three parts, length1 is 1, and the loop
                    // appends A then B, giving a log folder of jtLog_DP\A\B with the stem "C".
                    if (objectData_Obj.ObjectIr.ItemName.Contains("/"))
                    {
                        string[] dataRoot_TemplateFilename_List = objectData_Obj.ObjectIr.ItemName.Split('/');
                        dataRoot_TemplateFilename = dataRoot_TemplateFilename_List[dataRoot_TemplateFilename_List.Length - 1];
                        int length1 = dataRoot_TemplateFilename_List.Length - 2;
                        for (int i = 0; i <= length1; i++)
                        {
                            jtLog_DP = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Path.Combine(jtLog_DP, dataRoot_TemplateFilename_List[i]));
                        }
                    }

                    string jtLog_DPNE = "";
                    // The search uses the stem, an underscore wildcard and the revision. For
                    // example, stem C and revision 02 give "C_*02*.log". When nothing is found the
                    // returned path fails File.Exists and the object keeps code "1".
                    jtLog_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(jtLog_DP, dataRoot_TemplateFilename + "_*" + objectData_Obj.ObjectIr.Rev + "*.log");

                    if (File.Exists(jtLog_DPNE))
                    {
                        // The log parser receives the object by ref and may rewrite its result
                        // code and message.
                        nxDataProcessing_2013_09_05_JTLogEval_Obj.JTLogFileParse(jtLog_DPNE, ref objectData_Obj, JTGen.NXNativ);
                    }

                    // When the parsed log says no JT data was needed, the JT search and archiving
                    // are skipped and the object keeps the code and message from the log parse.
                    if (!objectData_Obj.ProcessData_Obj.ProcessResultMsg.Contains("Did not need to generate jt data"))
                    {
                        string jt_DPNE = "";
                        // The first search runs from the JT root using the whole item name with
                        // separators turned into wildcards. For example, "A/B/C" at revision 02
                        // becomes "A*B*C*02*.jt".
                        jt_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(jt_DP_p, GetSearchStringForItemId(objectData_Obj.ObjectIr.ItemName) + "*" + objectData_Obj.ObjectIr.Rev + "*.jt");
                        // Fallback for slash-separated names only: the search is repeated inside
                        // the folder path derived from the name, using just the last part. For
                        // example, it searches jt_DP_p\A\B for "C*02*.jt".
                        if (!File.Exists(jt_DPNE) && objectData_Obj.ObjectIr.ItemName.Contains("/"))
                        {
                            string jt_DP = jt_DP_p;

                            string[] dataRoot_TemplateFilename_List = objectData_Obj.ObjectIr.ItemName.Split('/');
                            dataRoot_TemplateFilename = dataRoot_TemplateFilename_List[dataRoot_TemplateFilename_List.Length - 1];
                            int length1 = dataRoot_TemplateFilename_List.Length - 2;
                            for (int i = 0; i <= length1; i++)
                            {
                                jt_DP = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Path.Combine(jt_DP, dataRoot_TemplateFilename_List[i]));
                            }
                            jt_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(jt_DP, GetSearchStringForItemId(dataRoot_TemplateFilename) + "*" + objectData_Obj.ObjectIr.Rev + "*.jt");
                        }

                        // Called even when no JT file was found; the archive step records that
                        // case as code "5".
                        JTFilesMoveToArchive(jt_DPNE, CLAGlobal.Instance.JobMgrDataOrg_Root_DP, ref objectData_Obj);
                    }
                }
                else
                {
                    objectData_Obj.ProcessData_Obj.ProcessResultCode = "2";
                    objectData_Obj.ProcessData_Obj.ProcessResultMsg = "[JT:Object is not a UGMASTER type]";
                }
            }

            // Runs only after every object has its final result code, because the interpreted
            // state is computed from those codes together with the job-level data.
            ProcessStateInterpreted_cls ProcessStateInterpreted_Obj = new ProcessStateInterpreted_cls();
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectDataItem_Obj in JobDataObjectsPackage_Obj.ObjectDataSet_Obj.Values)
            {
                VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectData_Obj = objectDataItem_Obj;
                // Copies the job's process-state column name onto each object before its status is
                // interpreted.
                objectData_Obj.ObjectDataTableProcStateCol = JobDataObjectsPackage_Obj.JobData_Obj.ProcessProcStateCol;
                objectData_Obj.ObjectProcStateColStatusCur = ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref objectData_Obj, JobDataObjectsPackage_Obj.JobData_Obj);

                objectData_Obj.ProcessData_Obj.ProcessTimeEnd = DateTime.Now;
            }

            // The whole-process end time is set just before the write so that it is saved in the
            // result XML.
            JobDataObjectsPackage_Obj.JobData_Obj.ProcessEntireTimeEnd = DateTime.Now;

            Return_Obj = JobDataObjectsPackage_Obj_Write();
        }

        /// <summary>
        /// Moves the found JT file into the archive root under a name built from item and revision,
        /// passed through the forbidden-character filter with "_" as the replacement. It appends a
        /// tag to the existing result message rather than replacing it, so text from the log parse
        /// is kept. Codes: "0" archived, "6" exception, "5" no file.
        /// </summary>
        private void JTFilesMoveToArchive(string jtFile_DPNE_p, string jtExport_DP_p, ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectDataItem_Obj_p)
        {
            if (File.Exists(jtFile_DPNE_p))
            {
                string jtFile_DPNE = Path.Combine(jtExport_DP_p, VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars(objectDataItem_Obj_p.ObjectIr.ItemName + "." + objectDataItem_Obj_p.ObjectIr.Rev + ".jt", "_"));
                try
                {

                    // The target's folder is created when missing, so a name that keeps path
                    // separators after filtering still lands in an existing directory.
                    if (!Directory.Exists(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(jtFile_DPNE)))
                    {
                        Directory.CreateDirectory(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(jtFile_DPNE));
                    }

                    // Copy with overwrite and then delete the source, which acts as a move that
                    // replaces an earlier archive file of the same name. If the copy succeeds but
                    // the delete throws, the archive copy stays while code "6" is recorded.
                    File.Copy(jtFile_DPNE_p, jtFile_DPNE, true);

                    File.Delete(jtFile_DPNE_p);


                    objectDataItem_Obj_p.ProcessData_Obj.ProcessResultMsg += "[JT:OK]";
                    objectDataItem_Obj_p.ProcessData_Obj.ProcessResultCode = "0";
                    // The archived path is stored as the result link only on success.
                    objectDataItem_Obj_p.ProcessData_Obj.ProcessResultLink = jtFile_DPNE;
                }
                catch (Exception ex)
                {
                    objectDataItem_Obj_p.ProcessData_Obj.ProcessResultMsg += "[JT:" + ex.Message + "]";
                    objectDataItem_Obj_p.ProcessData_Obj.ProcessResultCode = "6";
                }
            }
            else
            {
                objectDataItem_Obj_p.ProcessData_Obj.ProcessResultMsg += "[JT:No jt file found]";
                objectDataItem_Obj_p.ProcessData_Obj.ProcessResultCode = "5";
            }
        }

        /// <summary>
        /// Replaces each listed separator or punctuation character with '*', so a file whose name
        /// uses different separators still matches the wildcard search. Letters and digits are
        /// kept. For example, "AB-12_x.y" becomes "AB*12*x*y".
        /// </summary>
        private string GetSearchStringForItemId(string strToReplace_p)
        {
            return strToReplace_p.Replace('/', '*').Replace('\\', '*').Replace(';', '*').Replace(':', '*').Replace('_', '*').Replace('-', '*').Replace('#', '*').Replace('.', '*').Replace(',', '*').Replace('+', '*').Replace('!', '*').Replace('§', '*').Replace('%', '*').Replace('&', '*').Replace('(', '*').Replace(')', '*').Replace('=', '*').Replace('?', '*').Replace(' ', '*');
        }

        public bool NxToTcRequiredParametersAreSet()
        {
            bool returnValue = true;

            return returnValue;
        }
    }
}
