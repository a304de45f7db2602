/*
 * Repairs part files for each job object by looking up the object's current .prt file in a
 * database, extracting check data from both the before-RF file and the after-RF file with an
 * external program, comparing their part histories, and copying the before-RF file over the
 * after-RF file only when the combined result is OK and carries no warning. Run drives the loop.
 * It collects each step's ResultSec_cls into one ResultSecs_cls per object, and that object's
 * codes and message become its process result. PrtFileNameFromTcGet must run before the before-RF
 * path is built, because it stores the node name that path uses. The database connection, command
 * and SQL text are created or read once and then reused for every object until Dispose. At the end
 * the job data is handed back to CLAGlobal and written out.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using JobManager.CmdTools.CustomCmdTools_2016_04;
using JobManager.CmdTools.TcExtractData_2013_10;
using JobManagerResultSections;

namespace JobManager.CmdTools
{
    /// <summary>
    /// Holds one database connection, one command and one cached SQL text across all objects of a
    /// job. Create it, call Run, then Dispose so an open connection gets closed.
    /// </summary>
    public class RefileRepair_PrtOverwrite_cls : IDisposable
    {
        /// <summary>
        /// Selects which of the two part files CBDataExtract works on. Its ToString text, such as
        /// "prt_before_rf", becomes the section name and part of every output file name, so
        /// renaming a member changes those names.
        /// </summary>
        public enum PrtFyleType
        {
            prt_before_rf = 0,
            prt_after_rf = 1
        }

        /// <summary>
        /// Command-line settings supplied by the constructor. DryRun decides whether
        /// PrtFileOverwrite copies anything, and TcSQL_DP is the folder searched for SQL files.
        /// </summary>
        private CustomCmdTools_2016_04.CLAs_cls CLAs_Obj;

        private System.Data.Common.DbConnection _dbConnection;
        private System.Data.Common.DbCommand _cmd;
        private SiteDef_cls _siteDef_Obj;
        /// <summary>
        /// Set by PrtFileNameFromTcGet from the .prt row it read last. Run then uses it to turn a
        /// drive path into a share path for the before-RF file.
        /// </summary>
        private string _nodeName;
        /// <summary>
        /// Cache for the SQL file contents. SQLCommandTextGet reads the file only while this is
        /// null, so every later call returns the same text, whatever file name it is given.
        /// </summary>
        private string _SQL_Text;

        private System.Data.Common.DbConnection dbConnection
        {
            get { return _dbConnection; }
            set { _dbConnection = value; }
        }

        private System.Data.Common.DbCommand cmd
        {
            get { return _cmd; }
            set { _cmd = value; }
        }

        private SiteDef_cls siteDef_Obj
        {
            get { return _siteDef_Obj; }
            set { _siteDef_Obj = value; }
        }

        private string nodeName
        {
            get { return _nodeName; }
            set { _nodeName = value; }
        }

        private string SQL_Text
        {
            get { return _SQL_Text; }
            set { _SQL_Text = value; }
        }

        /// <summary>Initialise</summary>
        public RefileRepair_PrtOverwrite_cls(ref CustomCmdTools_2016_04.CLAs_cls CLAs_Obj_p)
        {
            // Both the connection and the command start out null, which lets ConnectToDB create
            // them lazily on first use.
            dbConnection = null;
            cmd = null;
            nodeName = "";
            SQL_Text = null;

            CLAs_Obj = CLAs_Obj_p;
        }

        /// <summary>Main tasks</summary>
        public JF_Return_cls Run()
        {
            bool JobDataIsName2;
            JobDataObjectsPackage_cls JobData_Obj;


            // If result data already holds objects, those objects are processed again and their
            // earlier result codes are kept. Otherwise the objects to process are taken and their
            // codes are reset below.
            if (CLAGlobal.Instance.JobData2Result.ObjectDataSet_Obj.Count > 0)
            {
                JobDataIsName2 = false;
                JobData_Obj = CLAGlobal.Instance.JobData2Result;
            }
            else
            {
                JobDataIsName2 = true;
                JobData_Obj = CLAGlobal.Instance.JobData1ToProcess;
            }

            //SiteDef: es wird eine von allen Objekten unabhängige Db-Connection erzeugt, es kann aber auch sein, das die Connection
            //vom Prozessanbieter aufgrund der Wordset-UID erzeugt werden muss oder für jedes Objekt individuell!
            siteDef_Obj = CLAGlobal.Instance.GetSiteDefObjOfJobPackage();

            foreach (ObjectData_cls ObjectDataItem_Obj in JobData_Obj.ObjectDataSet_Obj.Values)
            {
                ObjectData_cls ObjectDataCur_Obj = ObjectDataItem_Obj;

                if (JobDataIsName2)
                {
                    // Resets the result only for fresh input, so each object starts with code "0"
                    // and an empty message before its sections are added.
                    ObjectDataCur_Obj.ProcessData_Obj.ProcessResultCode = "0";
                    ObjectDataCur_Obj.ProcessData_Obj.ProcessResultMsg = "";
                }

                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint,
                                          "-------------------------------------------------------------------------------", true);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint,
                                          string.Format("Object: [{0}]", ObjectDataCur_Obj.ObjectCliName), true);

                // Collects every section for this one object. The overwrite check and the final
                // codes read the combined state of this collection.
                ResultSecs_cls ResultSecs_Obj = new ResultSecs_cls("RfRepair", "101");

                NamedRef_Info_cls NamedRefFilenameFromTc_Obj = new NamedRef_Info_cls(ObjectDataCur_Obj.ObjectCliName);

                {
                    // Fills NamedRefFilenameFromTc_Obj with the after-RF file path and also sets
                    // the nodeName field, so this call has to come before the before-RF path is
                    // built below.
                    ResultSecs_Obj.ResultSec_Objs.Add(PrtFileNameFromTcGet(ObjectDataCur_Obj,ref NamedRefFilenameFromTc_Obj));
                }

                string modelfilePrtAfterRf_DPNE = NamedRefFilenameFromTc_Obj.NamedRefFileName_DPNE;
                bool modelfilePrtAfterRf_Exists = File.Exists(modelfilePrtAfterRf_DPNE);

               string modelfilePrtBeforeRf_DPNE = ObjectDataCur_Obj.ObjectFs_DPNE;

               // A drive path is rewritten as a share on the node. For example, node "srv1" and
               // path "D:\parts\a.prt" give "\\srv1\D$\parts\a.prt".
               if (!modelfilePrtBeforeRf_DPNE.StartsWith(@"\\"))
               {
                   modelfilePrtBeforeRf_DPNE = string.Format(@"\\{0}\{1}", nodeName, modelfilePrtBeforeRf_DPNE.Replace(':', '$'));
               }

               // Replaces one fixed host name in the path with another before the existence check,
               // so the check and the copy both use the replaced host.
               if (modelfilePrtBeforeRf_DPNE.Contains("fileserver-old.example"))
               {
                   modelfilePrtBeforeRf_DPNE = modelfilePrtBeforeRf_DPNE.Replace("fileserver-old.example", "fileserver-new.example");
               }
               bool modelfilePrtBeforeRf_Exists = File.Exists(modelfilePrtBeforeRf_DPNE);

                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint,
                                          string.Format("File before RF: [{0}]", modelfilePrtBeforeRf_DPNE), true);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint,
                                          string.Format("File before RF exists: [{0}]",
                                                        modelfilePrtBeforeRf_Exists.ToString()), true);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint,
                                          string.Format("File after RF: [{0}]", modelfilePrtAfterRf_DPNE), true);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint,
                                          string.Format("File after RF exists: [{0}]",
                                                        modelfilePrtAfterRf_Exists.ToString()), true);


                // CBDataExtract fills this with the XML path it aimed for. If extraction failed,
                // that file may not exist, and PartHistoryCheck then treats the before-RF data as
                // missing.
                string CbXmlFileBeforeRf_DPNE = "";
                ResultSecs_Obj.ResultSec_Objs.Add(CBDataExtract(modelfilePrtBeforeRf_DPNE,
                                                                      modelfilePrtBeforeRf_Exists,
                                                                      PrtFyleType.prt_before_rf,
                                                                      ref CbXmlFileBeforeRf_DPNE,ref ObjectDataCur_Obj));

                string CbXmlFileAfterRf_DPNE = "";
                ResultSecs_Obj.ResultSec_Objs.Add(CBDataExtract(modelfilePrtAfterRf_DPNE,
                                                                      modelfilePrtAfterRf_Exists,
                                                                      PrtFyleType.prt_after_rf,
                                                                      ref CbXmlFileAfterRf_DPNE,ref ObjectDataCur_Obj));

                // Only the first seven characters of the item name reach the history check, and
                // there they appear only in verbose log lines.
                ResultSecs_Obj.ResultSec_Objs.AddRange(PartHistoryCheck(
                                                            CbXmlFileBeforeRf_DPNE,
                                                            CbXmlFileAfterRf_DPNE,
                                                            ObjectDataCur_Obj.ObjectIr.ItemName.ToLower()));

                // The copy runs only when all sections collected so far report OK and none has a
                // warning. A refile count of 3 or more sets a warning in PartHistoryCheck, so the
                // file is not overwritten in that case.
                if (ResultSecs_Obj.EntireResOK() & !ResultSecs_Obj.EntireResHasWRN())
                {
                    ResultSecs_Obj.ResultSec_Objs.Add(PrtFileOverwrite(modelfilePrtBeforeRf_DPNE,
                                                                            modelfilePrtAfterRf_DPNE));
                }

                // EntireResCodes and EntireResMsg merge the codes and messages of every section
                // collected for this object, and the merged text is stored on the object.
                ObjectDataCur_Obj.ProcessData_Obj.ProcessResultCode = ResultSecs_Obj.EntireResCodes(false);
                ObjectDataCur_Obj.ProcessData_Obj.ProcessResultMsg = ResultSecs_Obj.EntireResMsg(false);
                ObjectDataCur_Obj.ProcessData_Obj.ProcessResultHasWarning = ResultSecs_Obj.EntireResHasWRN();
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint,
                                          "-------------------------------------------------------------------------------",
                                          true);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true);
            } //object

            {
                // A second pass runs after all objects are done. It derives each object's
                // process-state value from its result and stamps its end time.
                ProcessStateInterpreted_cls ProcessStateInterpreted_Obj = new ProcessStateInterpreted_cls();

                foreach (ObjectData_cls ObjectDataItem_Obj in JobData_Obj.ObjectDataSet_Obj.Values)
                {
                    ObjectData_cls ObjectDataCur_Obj = ObjectDataItem_Obj;

                    ObjectDataCur_Obj.ObjectDataTableProcStateCol = JobData_Obj.JobData_Obj.ProcessProcStateCol;
                    ObjectDataCur_Obj.ObjectProcStateColStatusCur =
                        ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectDataCur_Obj,
                                                                            JobData_Obj.JobData_Obj);
                    ObjectDataCur_Obj.ProcessData_Obj.ProcessTimeEnd = DateTime.Now;
                }

                JobData_Obj.JobData_Obj.ProcessEntireTimeEnd = DateTime.Now;
            }
            
            // The processed package is stored as the input package before JobData2Result_Write
            // writes the results and produces the return value.
            CLAGlobal.Instance.JobData1ToProcess = JobData_Obj;

            return CLAGlobal.Instance.JobData2Result_Write();
        }

        /// <summary>
        /// Copies the before-RF file over the after-RF file. On success ResCode becomes "0" and
        /// ResMsg "OK". In dry-run mode it is also "0", with ResMsg "DryRun". When the copy throws,
        /// ResMsg starts with "ERR:" and ResCode is left unset.
        /// </summary>
        private ResultSec_cls PrtFileOverwrite(string PrtBeforeRf_DPNE_p, string PrtAfterRf_DPNE_p)
        {
            ResultSec_cls Section_Obj = new ResultSec_cls("PrtOverWrite");
            string res = "";

            {
               
                // Process.Start does not wait for takeown or icacls to finish. The one-second
                // sleep below is the only pause before the copy, so the ownership and permission
                // changes may not have taken effect yet.
                Process.Start("takeown", string.Format("/F  \"{0}\"", PrtBeforeRf_DPNE_p));

                Process.Start("takeown", string.Format("/F  \"{0}\"", PrtAfterRf_DPNE_p));
                Process.Start("icacls", string.Format("\"{0}\" /grant EXAMPLEDOM\\CAD-Admins:F", PrtBeforeRf_DPNE_p));

                Process.Start("icacls", string.Format("\"{0}\" /grant EXAMPLEDOM\\CAD-Admins:F", PrtAfterRf_DPNE_p));

                {
                    Thread.Sleep(1000);
                }

                {
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true);
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint,
                                              "OverWrite part file:", true);
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint,
                                              "  --> from..:" + PrtBeforeRf_DPNE_p, true);
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint,
                                              "  --> to....:" + PrtAfterRf_DPNE_p, true);

                    if (!CLAs_Obj.DryRun)
                    {
                        try
                        {
                            // The third argument lets File.Copy replace the existing after-RF
                            // file; without it the copy would throw.
                            File.Copy(PrtBeforeRf_DPNE_p, PrtAfterRf_DPNE_p, true);
                            res = "OK";
                            Section_Obj.ResCode = "0";
                        }
                        catch (Exception ex)
                        {
                            res = "ERR:" + ex.Message;
                        }
                    }
                    else
                    {
                        res = "DryRun";
                        Section_Obj.ResCode = "0";
                    }

                    {
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint,
                                                  "  --> Result:" + res, true);
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true);
                    }
                }
            }

            Section_Obj.ResMsg = res;

            return Section_Obj;
        }

        /// <summary>
        /// Reads both check-data XML files and returns a "RfCount" section and a "CB.PH" section.
        /// Results: 301 when the before-RF data is missing, 302 when the before-RF file already
        /// shows refile entries, 303 when the last interactive save entries differ, otherwise OK,
        /// or a warning once the after-RF count reaches 3. If the after-RF XML is missing, the list
        /// comes back empty.
        /// </summary>
        private List<ResultSec_cls> PartHistoryCheck(string cbXmlFile_BeforeRf_DPNE_p,
                                                       string cbXmlFile_AfterRf_DPNE_p,string itemId_p)
        {
            if (itemId_p.Length > 7)
            {
                itemId_p = itemId_p.Substring(0, 7);
            }

            List<ResultSec_cls> Sections_Objs = new List<ResultSec_cls>();

            CheckBox.Data_cls CBData_BeforeRf_Obj = new CheckBox.Data_cls();
            if (File.Exists(cbXmlFile_BeforeRf_DPNE_p))
            {
                CBData_BeforeRf_Obj.ReadFromXMLFile(cbXmlFile_BeforeRf_DPNE_p);
            }
            else
            {
                // A null value marks the XML as missing, and the checks below branch on that.
                CBData_BeforeRf_Obj = null;
            }

            CheckBox.Data_cls CBData_AfterRf_Obj = new CheckBox.Data_cls();
            if (File.Exists(cbXmlFile_AfterRf_DPNE_p))
            {
                CBData_AfterRf_Obj.ReadFromXMLFile(cbXmlFile_AfterRf_DPNE_p);
            }
            else
            {
                CBData_AfterRf_Obj = null;
            }

            if (CBData_AfterRf_Obj != null)
            {
                ResultSec_cls RfCountValSection_Obj = new ResultSec_cls("RfCount");
                RfCountValSection_Obj.ResCode = "0";
                int iRfCount = 0;
                // Counts the history entries whose text after the date contains both fixed
                // phrases. The match ignores case because both sides are uppercased. Both phrases
                // are needed because the test uses the non-short-circuit &.
                foreach (CheckBox.Data_cls.PartHeader_cls.PartHistoryItem_cls PHAfterRfItem_Obj in CBData_AfterRf_Obj.Data.CheckBoxData.PartHeader.PartHistory_Data.PartHistoryList)
                {
                    if (PHAfterRfItem_Obj.PartHistoryTextAfterDate.ToUpper().Contains("NX 10.0".ToUpper()) &
                        PHAfterRfItem_Obj.PartHistoryTextAfterDate.ToUpper().Contains("NX Manager refile".ToUpper()))
                    {
                        {
                            iRfCount = iRfCount + 1;
                        }
                    }
                }

                // The count is reported as the section message. With three matching entries, for
                // example, ResMsg is "3" and ResCode is "0".
                string strRfCout = iRfCount.ToString();
                RfCountValSection_Obj.ResMsg = strRfCout;
                Sections_Objs.Add(RfCountValSection_Obj);

                {
                    ResultSec_cls PHSection_Obj = new ResultSec_cls("CB.PH");
                    Sections_Objs.Add(PHSection_Obj);

                    if (CBData_BeforeRf_Obj != null)
                    {
                        CheckBox.Data_cls.PartHeader_cls.PartHistoryDataList_cls PH_BeforeRf_Obj = CBData_BeforeRf_Obj.Data.CheckBoxData.PartHeader.PartHistory_Data;
                        CheckBox.Data_cls.PartHeader_cls.PartHistoryDataList_cls PH_AfterRf_Obj = CBData_AfterRf_Obj.Data.CheckBoxData.PartHeader.PartHistory_Data;

                    


                        {

                            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, "CLI Name for Compare before RF [" + CBData_BeforeRf_Obj.Data.CheckBoxData.PartHeader.CliNameForCompare.ToLower() + "], ItemID [" + itemId_p.ToLower() + "]", true);
                            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, "CLI Name for Compare after RF [" + CBData_AfterRf_Obj.Data.CheckBoxData.PartHeader.CliNameForCompare.ToLower() + "], ItemID [" + itemId_p.ToLower() + "]", true);
                        }




                        int iRfCount_BeforeRf = 0;
                        foreach (CheckBox.Data_cls.PartHeader_cls.PartHistoryItem_cls PHItem_Obj in PH_BeforeRf_Obj.PartHistoryList)
                        {
                            if (PHItem_Obj.PartHistoryTextAfterDate.ToUpper().Contains("NX 10.0".ToUpper()) &
                                PHItem_Obj.PartHistoryTextAfterDate.ToUpper().Contains("NX Manager refile".ToUpper()))
                            {
                                {
                                    iRfCount_BeforeRf = iRfCount_BeforeRf + 1;
                                }
                            }
                        }

                        // Any refile entry in the before-RF history means that file was itself
                        // refiled, so it is rejected with 302 and no comparison is made.
                        if (iRfCount_BeforeRf > 0)
                        {
                            PHSection_Obj.ResCode = "302";
                            PHSection_Obj.ResMsg = "ERR:prt before rf is refiled";
                            return Sections_Objs;
                        }
                        else
                        {
                            bool phOk = true;
                            // The two histories count as equal when their last interactive save
                            // entries compare equal. The comparison uses != on whatever type
                            // LastInteractivSavePartHistoryItem has.
                            if (PH_BeforeRf_Obj.LastInteractivSavePartHistoryItem != PH_AfterRf_Obj.LastInteractivSavePartHistoryItem)
                            {
                                phOk = false;
                            }


                            if (!phOk)
                            {
                                PHSection_Obj.ResCode = "303";
                                PHSection_Obj.ResMsg = "ERR:PH's not equal";
                                return Sections_Objs;
                            }
                            else
                            {
                                // Counts of 0 to 2 give a plain OK. At 3 or more the code stays
                                // "0" but the section is marked with a warning, and that warning
                                // is what blocks the overwrite in Run.
                                if (iRfCount < 3)
                                {
                                    PHSection_Obj.ResCode = "0";
                                    PHSection_Obj.ResMsg = "OK";
                                }
                                else
                                {
                                    PHSection_Obj.ResCode = "0";
                                    PHSection_Obj.ResMsg = "WRN:Rf count:" + iRfCount.ToString();
                                    PHSection_Obj.ResHasWRN = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        PHSection_Obj.ResCode = "301";
                        PHSection_Obj.ResMsg = "ERR:PH before Rf not found";
                        return Sections_Objs;
                    }
                }
            }

            return Sections_Objs;
        }

        /// <summary>
        /// Runs the external extraction program on one part file. Through CBXml_DPNE_p it returns
        /// where the XML copy should be. The section gets 300 when the part file is missing, "0"
        /// when the program returned 0 and the XML copy exists, and otherwise the program's code,
        /// or "1" if that code was 0.
        /// </summary>
        private ResultSec_cls CBDataExtract(string prtFile_DPNE_p,
                                                  bool prtFileExists_p, 
                                                  PrtFyleType PrtFyleType_p, 
                                                  ref string CBXml_DPNE_p,ref ObjectData_cls ObjectData_obj_p)
        {
            ResultSec_cls Section_Obj = new ResultSec_cls(PrtFyleType_p.ToString());

            if (!prtFileExists_p)
            {
                Section_Obj.ResCode = "300";
                Section_Obj.ResMsg = "Exist:False";
                return Section_Obj;
            }

            //Check Box works as description.exe writes to this temp directory of the Manager running the CheckBox >
            //so extract to 'current' directory for building up the dir structure of the job
            string resDir_DPNE = Path.Combine(CLAGlobal.Instance.JobRoot_DP, "CBData");

            {
                // The per-item folder replaces the "CBData" folder set just above. Forbidden
                // file-name characters in the IR name are replaced by "_".
                resDir_DPNE = Path.Combine(CLAGlobal.Instance.JobRoot_DP, JF_ToolsFile.FileNameRemoveForbiddenChars(ObjectData_obj_p.ObjectCliNameParse_Obj.IrName, "_"));
            }

            // Object "abc" and type prt_before_rf, for example, give "abc_#prt_before_rf.xml". The
            // two file types therefore never collide in the shared folder.
            string strCBXlmFileName = ObjectData_obj_p.ObjectCliNameParse_Obj.ObjectCliName_FileSys + "_#" +
                                      PrtFyleType_p.ToString() + ".xml";
            CBXml_DPNE_p = Path.Combine(resDir_DPNE, strCBXlmFileName);

            string strCBXmlFileNameResult = "zzResult_" +
                                            ObjectData_obj_p.ObjectCliNameParse_Obj.ObjectCliName_FileSys + "_#" +
                                            PrtFyleType_p.ToString() + ".log";
            string resDirResult_DPNE = Path.Combine(resDir_DPNE, strCBXmlFileNameResult);

            try
            {
                // A failure here is only logged. The extraction still runs, and writing into the
                // missing folder then fails later.
                Directory.CreateDirectory(resDir_DPNE);
            }
            catch (Exception ex)
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR,
                                          "Error on creating dir [" + resDir_DPNE + "]", true);

                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC,
                                          JF_ErrHandler_cls.MyAppl_ExToStr(
                                              JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException,
                                              ex), true);
            }

            string strCBLog_DPNE = Path.Combine(resDir_DPNE, "zzCBLog_#" + PrtFyleType_p.ToString() + ".txt");
            string strCBStdOutput_DPNE = Path.Combine(resDir_DPNE, "zzCBStdOutput_#" + PrtFyleType_p.ToString() + ".txt");
            string strCBErrOutput_DPNE = Path.Combine(resDir_DPNE, "zzCBErrOutput_#" + PrtFyleType_p.ToString() + ".txt");
            JF_Return_cls CBResu_Obj = new JF_Return_cls();

            // Paths go into the argument string without quotes, and the extra shell arguments from
            // CLAGlobal are appended after the four named options.
            string cb_code_param = string.Format("-part={0} -log={1} -result={2} -outdir={3}", prtFile_DPNE_p, strCBLog_DPNE, resDirResult_DPNE, resDir_DPNE);
            cb_code_param = string.Format("{0} {1}", cb_code_param, CLAGlobal.Instance.ShellExecArguments);



            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, "CB Parameter [" + cb_code_param + "]", true);




            try
            {
                {
                    {
                        // The takeown, ping and icacls processes are started without waiting for
                        // them. The two 1.5-second sleeps are the only delay before the extraction
                        // program reads the part file.
                        Process.Start("takeown", string.Format("/F  \"{0}\"", prtFile_DPNE_p));
                        Process.Start("ping", "127.0.0.1 -n 2 > nul");
                        Thread.Sleep(1500);

                        Process.Start("icacls", string.Format("\"{0}\" /grant EXAMPLEDOM\\CAD-Admins:F", prtFile_DPNE_p));
                        Process.Start("ping", "127.0.0.1 -n 2 > nul");

                        Thread.Sleep(1500);
                    }
                }



                bool waitForExit = true;
                string shellArgA = null;
                string shellArgB = null;
                // waitForExit is true and the maximum duration comes from CLAGlobal, so this call
                // blocks until the program ends or that limit runs out. Standard output and error
                // go to the two text files named above.
                CBResu_Obj = Controller.Tools.ShellExecute("CB extract:" + ObjectData_obj_p.ObjectCliName, 
                                                                                    CLAGlobal.Instance.ShellExecProg_DPNE, 
                                                                                    cb_code_param,
                                                                                    ref waitForExit,
                                                                                    ref shellArgA,
                                                                                    ref shellArgB,
                                                                                    CLAGlobal.Instance.ShellMaxDurationSEC_to_mSEC,
                                                                                    null,
                                                                                    1000,
                                                                                    strCBStdOutput_DPNE,
                                                                                    strCBErrOutput_DPNE);

                if (File.Exists(resDirResult_DPNE))
                {
                    // Takes the second line of the result log, splits it on ';' and uses the
                    // fourth field as the path of the XML the program wrote. For
                    // "a;b;c;D:\tmp\x.xml" that is "D:\tmp\x.xml". A shorter log throws, and the
                    // catch then sets the result code to 1.
                    string cbXmlInternalFolder_DPNE = File.ReadAllLines(resDirResult_DPNE)[1].Split(';')[3];
                    if (File.Exists(cbXmlInternalFolder_DPNE))
                    {
                        // The XML is copied into the job folder and the program's own copy is
                        // deleted, so the job folder holds the only copy.
                        File.Copy(cbXmlInternalFolder_DPNE, CBXml_DPNE_p, true);
                        File.Delete(cbXmlInternalFolder_DPNE);
                    }
                }
            }
            catch (Exception ex)
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR,
                                          string.Format("Error on cb extract for part:{0}",ObjectData_obj_p.ObjectCliName), true);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC,
                                         ex.Message, true);

                CBResu_Obj.ResultCode = 1;
            }
            finally
            {
                // This runs after success as well as after an exception. The non-short-circuit &
                // evaluates both sides, so the XML file is checked even when the code is not 0.
                if (CBResu_Obj.ResultCode == 0 & File.Exists(CBXml_DPNE_p))
                {
                    Section_Obj.ResCode = "0";
                    Section_Obj.ResMsg = "CBExtr:OK";
                }
                else
                {
                    // With a zero result code but no XML, the section code is set to "1" so the
                    // caller blocks the overwrite.
                    Section_Obj.ResCode = CBResu_Obj.ResultCode == 0 ? "1" : CBResu_Obj.ResultCode.ToString();
                    Section_Obj.ResMsg = "CBExtr:ERR";
                }
            }

            return Section_Obj;
        }

        /// <summary>
        /// Queries the database for the named references of the object's PUID and fills
        /// NamedRef_Info_Obj_p with the .prt file's path, PUID, volume and date. Result codes: 200
        /// when there is no site definition or the connection fails, 201 when no SQL text is found,
        /// 203 when the query fails, otherwise "0".
        /// </summary>
        private ResultSec_cls PrtFileNameFromTcGet(ObjectData_cls objectDataSetCur_Obj,ref NamedRef_Info_cls NamedRef_Info_Obj_p)
        {
            ResultSec_cls Section_Obj = new ResultSec_cls("Extract");

            Section_Obj.ResMsg = "OK";
            Section_Obj.ResCode = "0";

            if (siteDef_Obj == null)
            {
                Section_Obj.ResMsg = "ERR";
                Section_Obj.ResCode = "200";
                return Section_Obj;
            }

            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true);
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint,
                                      "Using connection of site:  " + siteDef_Obj.SiteID, true);
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true);

            //Erzeugung einer Databse-Connection
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, "", true);
            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, "Start: Connect to DB", true);

            try
            {
                //ConnectToDB
                ConnectToDB();
            }
            catch (Exception ex)
            {
                // A failed connect is logged and ends the section with 200, as no database can be
                // queried.
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, ex.ToString(), true);
                Section_Obj.ResMsg = "ERR";
                Section_Obj.ResCode = "200";
                return Section_Obj;
            }

            Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, "End: Connect to DB", true);




            //---SQL each part 
            string namedRefSQL = SQLCommandTextGet("DataSet_NamedRefAll", CLAs_Obj.TcSQL_DP);

            // An empty string from SQLCommandTextGet means the SQL file was not found or could not
            // be read.
            if (namedRefSQL.Equals(""))
            {
                Section_Obj.ResCode = "201";
                Section_Obj.ResMsg = "ERR";
                return Section_Obj;
            }

            // The command is shared across objects, so its parameters are cleared before the
            // single PUID parameter is added again.
            cmd.CommandText = namedRefSQL;

            //Parameter
            cmd.Parameters.Clear();

            //Puid-Eltern
            var parPuidParent = TcDatabase.GetProviderFactory(siteDef_Obj).CreateParameter();
            parPuidParent.ParameterName = "para_puid";
            parPuidParent.Value = objectDataSetCur_Obj.ObjectPuid;
            cmd.Parameters.Add(parPuidParent);

            {
                try
                {
                    //Executing SQL
                    using (IDataReader dataReaderPuid = cmd.ExecuteReader())
                    {
                        while (dataReaderPuid.Read())
                        {
                            // The original file name is overwritten for every row, and rows where
                            // it is empty are skipped without reading their path columns.
                            NamedRef_Info_Obj_p.NamedRefFileName_NE = GetStringFrom(dataReaderPuid,
                                                                                                    "imf_poriginal_file_name");
                            if (string.IsNullOrEmpty(NamedRef_Info_Obj_p.NamedRefFileName_NE))
                            {
                                continue;
                            }

                            string unixPath = GetStringFrom(dataReaderPuid, "imv_punix_path_name");
                            string windowsPath = GetStringFrom(dataReaderPuid, "imv_pwnt_path_name");
                            string subdirPath = GetStringFrom(dataReaderPuid, "imf_psd_path_name");
                            string fileName = GetStringFrom(dataReaderPuid, "imf_pfile_name");
                            // This local shadows the nodeName field, and only the assignment
                            // through this.nodeName below changes the field.
                            string nodeName = GetStringFrom(dataReaderPuid, "imv_pnode_name");
                            string strPath = "";

                            // The Windows path is preferred. The Unix path is used only when the
                            // Windows column is empty or null, because GetStringFrom turns null
                            // into an empty string.
                            if (string.IsNullOrEmpty(windowsPath))
                            {
                                strPath = Path.Combine(unixPath, subdirPath);
                            }
                            else
                            {
                                if (!windowsPath.StartsWith(@"\\"))
                                {
                                    windowsPath = string.Format(@"\\{0}\{1}", nodeName, windowsPath.Replace(':', '$'));
                                }

                                strPath = Path.Combine(windowsPath, subdirPath);
                            }

                            // Only rows whose file name ends in ".prt", in any case, fill the
                            // result. If several rows match, the last one read wins, including its
                            // node name.
                            if (fileName.ToUpper().EndsWith(".PRT"))
                            {
                                NamedRef_Info_Obj_p.NamedRefPUID = GetStringFrom(dataReaderPuid,"imf_puid");
                                NamedRef_Info_Obj_p.NamedRefVolume = GetStringFrom(dataReaderPuid, "imv_pvolume_name");
                                NamedRef_Info_Obj_p.NamedRefLastModDate = GetDateTimeFrom(dataReaderPuid, "imf_lastmoddat", JF_ToolsFile.JF_DateReset);
                                NamedRef_Info_Obj_p.NamedRefFileName_DPNE = Path.Combine(strPath, fileName);
                                this.nodeName = nodeName;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    string msg = string.Format("Cannot execute command to get datareader: {0}", ex.Message);
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC,msg, true);

                    Section_Obj.ResCode = "203";
                    Section_Obj.ResMsg = "ERR";
                }
            }

            return Section_Obj;
        }

        /// <summary>
        /// Creates the connection and the command only while they are null, then opens the
        /// connection if it is not already open. Repeated calls for later objects therefore reuse
        /// one open connection.
        /// </summary>
        private void ConnectToDB()
        {
            if (dbConnection == null)
            {
                dbConnection = TcDatabase.GetConnection(null, siteDef_Obj);
            }

            if (cmd == null)
            {
                cmd = TcDatabase.GetProviderFactory(siteDef_Obj).CreateCommand();
                cmd.Connection = dbConnection;
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose,
                                          "DB-Provider: " + TcDatabase.GetProviderFactory(siteDef_Obj).ToString(),
                                          true);
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose,
                                          "Connection string: " + dbConnection.ConnectionString, true);
            }

            // The state is read through the command's connection, which is the same object
            // assigned from dbConnection above.
            if (cmd.Connection.State != ConnectionState.Open)
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, "Connection allready open: FALSE",
                                          true);

                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, "Before open database", true);
                dbConnection.Open();
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, "After open database", true);
            }
            else
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, "Connection allready open: TRUE",
                                          true);
            }
        }

        /// <summary>
        /// Looks first for a "&lt;name&gt;_TCUA.sql" file when the site architecture is TCUA, then
        /// falls back to "&lt;name&gt;.sql". Each search covers the subfolders of TcSQL_DP_p. It
        /// returns "" when no file is found or reading fails.
        /// </summary>
        private string SQLCommandTextGet(string SQLFileName_p, string TcSQL_DP_p)
        {
            string SQLQueryString_result = "";
            string SQLQueryFileName = "";
            string SQLQueryFileName_DPNE = "";


            //---TCUA
            if (siteDef_Obj != null)
            {
                if (siteDef_Obj.TCArchitecture_enum == TCArchitecture_enum.TCUA)
                {
                    SQLQueryFileName = SQLFileName_p + "_TCUA.sql";
                    SQLQueryFileName_DPNE = JF_ToolsFile.FileFindFirstFileInSubDir(TcSQL_DP_p, SQLQueryFileName);
                }
            }


            // This also covers a null site definition or a non-TCUA architecture, because the path
            // is still "" then and File.Exists("") returns false.
            if (File.Exists(SQLQueryFileName_DPNE) == false)
            {
                SQLQueryFileName = SQLFileName_p + ".sql";
                SQLQueryFileName_DPNE = JF_ToolsFile.FileFindFirstFileInSubDir(TcSQL_DP_p, SQLQueryFileName);
            }


            if (SQLQueryFileName_DPNE.Equals(""))
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR,
                                          string.Format("fnf:{0}..{1}", CLAs_Obj.TcSQL_DP, SQLQueryFileName),
                                          true);
            }
            else
            {
                try
                {
                    if (this.SQL_Text == null)
                    {
                        this.SQL_Text = File.ReadAllText(SQLQueryFileName_DPNE);
                    }

                    SQLQueryString_result = this.SQL_Text;
                }
                catch (Exception ex)
                {
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR,
                                              "Error on reading file [" + SQLQueryFileName_DPNE + "]", true);

                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC, ex.Message, true);

                    // Resetting the cache after a failed read lets the next call try reading the
                    // file again.
                    this.SQL_Text = null;
                    SQLQueryString_result = "";
                }
            }

            return SQLQueryString_result;
        }

        /// <summary>
        ///     Liest den String einer Spalte aus dem DataReader
        /// </summary>
        private string GetStringFrom(IDataReader dataReader_p, string columnName_p, string defaultValue_p = null)
        {
            // A null default becomes an empty string, so callers never receive null.
            defaultValue_p = defaultValue_p ?? string.Empty;

            try
            {
                Int32 iOrdinal = dataReader_p.GetOrdinal(columnName_p);

                // A DB null returns the default. A missing column or a non-string value throws, is
                // logged and also returns the default.
                return !dataReader_p.IsDBNull(iOrdinal) ? dataReader_p.GetString(iOrdinal) : defaultValue_p;
            }
            catch (Exception ex)
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC,
                                          string.Format("Cannot get string value from column [{0}], returning default value: {1}.",
                                                        columnName_p, ex.Message), true);

                return defaultValue_p;
            }
        }

        /// <summary>
        ///     Liest das Datum einer Spalte aus dem DataReader
        /// </summary>
        private DateTime GetDateTimeFrom(IDataReader dataReader_p, string columnName_p, DateTime? defaultValue_p = null)
        {
            // A null default becomes DateTime.MinValue, so the cast to DateTime below cannot fail.
            defaultValue_p = defaultValue_p ?? DateTime.MinValue;

            try
            {
                Int32 iOrdinal = dataReader_p.GetOrdinal(columnName_p);

                return !dataReader_p.IsDBNull(iOrdinal) ? dataReader_p.GetDateTime(iOrdinal) : (DateTime) defaultValue_p;
            }
            catch (Exception ex)
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintEXC,
                                          string.Format("Cannot get datetime value from column [{0}], returning default value: {1}.",
                                                        columnName_p, ex.Message), true);

                return (DateTime) defaultValue_p;
            }
        }

        #region DB-Connection Handling

        /// <summary>
        ///     Closes the DB connection
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Close and both Dispose calls run only when the connection exists and is open,
                // and any exception while doing so is swallowed.
                if (dbConnection != null)
                {
                    if (cmd.Connection.State == ConnectionState.Open)
                    {
                        //Sicherstellen, das die DB-Connection beendet wird
                        dbConnection.Close();
                        dbConnection.Dispose();
                        cmd.Dispose();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
