/*
 * Finds NX part files and job XML files on disk, builds and reads the job object passed to an
 * external connector executable, and starts that connector and a custom CheckBox script as shell
 * processes. The constructor stores its command-line object in a static field, so every instance
 * reads the one most recently supplied. In the usual flow, the defaults method fills Params with
 * the action and the process and result file paths. Next, the write method fills JobData_Objs from
 * the global job data and writes the process XML, the run method starts the connector (or writes
 * the result file itself in test or CheckinNotGB mode), and the read methods load the XML back.
 * Before each read and after it, a repair step re-points missing job files and cache folders.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace JobManager.CmdTools.GB_SAPIntegration_2017_01
{
    public class Tools_cls
    {
        /// <summary>
        /// Static, so every instance shares it and each constructor call overwrites it. Methods
        /// read NXcash_DP, COLocCiMode, COLocCiModeActive_lp, the connector and logon paths and the
        /// custom start script from it. It stays null until a Tools_cls has been constructed.
        /// </summary>
        private static CLAs_cls CLAs_Obj;
        /// <summary>
        /// The ref parameter is only read; the caller's variable is never reassigned.
        /// </summary>
        public Tools_cls(ref CLAs_cls CLAs_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;
        }

        //@DP  .../Parts_CO_GB1/MyPart-r2.prt
        public VALSALOR.Tools.JF_FileDef_cls GB_SAPJobMgr_NXPartSearchInCO_DP(ref VALSALOR.Tools.JF_FileDef_cls NXPartFile_pr, ref GB_SAPJobMgr.JobObjects.JobObj GB_SAPJobObj_pr, GB_SAPJobMgr.JobObjects.JobData_cls GB_SAPJobData_Obj_p)
        {
            // A null argument is replaced with a new file object, which flows back to the caller
            // through ref.
            if (NXPartFile_pr is null) {
                NXPartFile_pr = new VALSALOR.Tools.JF_FileDef_cls();
            }

            // With per-part checkout, a subfolder taken from ParsePath_N of the checkout name sits
            // between the base folder and the file. Otherwise the file lies directly in the base
            // folder.
            if (GB_SAPJobObj_pr.Params.IsCheckoutPath_ForEachPart) {
                NXPartFile_pr.File_DPNE = System.IO.Path.Combine(GB_SAPJobObj_pr.Params.CheckoutPath_DP, VALSALOR.Tools.JF_ToolsFile.ParsePath_N(GB_SAPJobData_Obj_p.DIS.checkout_NE), GB_SAPJobData_Obj_p.DIS.checkout_NE);
            } else {
                NXPartFile_pr.File_DPNE = System.IO.Path.Combine(GB_SAPJobObj_pr.Params.CheckoutPath_DP, GB_SAPJobData_Obj_p.DIS.checkout_NE);
            }

            // Fallback order is the checkout path, then P02_PNone_DP, then Rf04_RfDoNotRefile_DP,
            // each with the same subfolder rule. The first candidate that exists is kept.
            if (!NXPartFile_pr.File_Exists) {
                //@DP  .../P02_PNone/MyPart-r2.prt
                if (GB_SAPJobObj_pr.Params.IsCheckoutPath_ForEachPart) {
                    NXPartFile_pr.File_DPNE = System.IO.Path.Combine(JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P02_PNone_DP, VALSALOR.Tools.JF_ToolsFile.ParsePath_N(GB_SAPJobData_Obj_p.DIS.checkout_NE), GB_SAPJobData_Obj_p.DIS.checkout_NE);
                } else {
                    NXPartFile_pr.File_DPNE = System.IO.Path.Combine(JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P02_PNone_DP, GB_SAPJobData_Obj_p.DIS.checkout_NE);
                }

                if (!NXPartFile_pr.File_Exists) {
                    if (GB_SAPJobObj_pr.Params.IsCheckoutPath_ForEachPart) {
                        NXPartFile_pr.File_DPNE = System.IO.Path.Combine(JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.Rf04_RfDoNotRefile_DP, VALSALOR.Tools.JF_ToolsFile.ParsePath_N(GB_SAPJobData_Obj_p.DIS.checkout_NE), GB_SAPJobData_Obj_p.DIS.checkout_NE);
                    } else {
                        NXPartFile_pr.File_DPNE = System.IO.Path.Combine(JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.Rf04_RfDoNotRefile_DP, GB_SAPJobData_Obj_p.DIS.checkout_NE);
                    }

                    if (!NXPartFile_pr.File_Exists) {
                        // An empty File_DPNE marks that no candidate exists, so File_Exists is
                        // false for the returned object.
                        NXPartFile_pr.File_DPNE = "";
                    }
                }
            }

            // Only a found file updates fileToProcess_DPNE. When nothing is found, the value
            // already on DIS stays as it was, so a path from an earlier run survives.
            if (NXPartFile_pr.File_Exists) {
                GB_SAPJobData_Obj_p.DIS.fileToProcess_DPNE = NXPartFile_pr.File_DPNE;
            }

            return NXPartFile_pr;
        }

        //@DP  .../NXcach_GB1/MyPart-r2.prt
        //@DP  .../P90_NXcach/MyPart-r2.prt
        public VALSALOR.Tools.JF_FileDef_cls GB_SAPJobMgr_NXPartSearchInCache_DP(ref VALSALOR.Tools.JF_FileDef_cls NXPartFile_pr, ref GB_SAPJobMgr.JobObjects.JobObj GB_SAPJobObj_pr, GB_SAPJobMgr.JobObjects.DIS_cls SAPDis_p)
        {
            // A null argument gets a new object, returned to the caller through ref.
            if (NXPartFile_pr is null) {
                NXPartFile_pr = new VALSALOR.Tools.JF_FileDef_cls();
            }

            // The job's own CachePath_DP is tried first, then the shared NXcash_DP folder from the
            // command-line object. Unlike the checkout search, no per-part subfolder is added. If
            // CachePath_DP is empty, Path.Combine yields just checkout_NE, which is then checked
            // relative to the working directory.
            NXPartFile_pr.File_DPNE = System.IO.Path.Combine(GB_SAPJobObj_pr.Params.CachePath_DP, SAPDis_p.checkout_NE);

            if (NXPartFile_pr.File_Exists) {
                return NXPartFile_pr;
            } else {
                NXPartFile_pr.File_DPNE = System.IO.Path.Combine(CLAs_Obj.NXcash_DP, SAPDis_p.checkout_NE);
                if (NXPartFile_pr.File_Exists) {
                    return NXPartFile_pr;
                } else {
                    // Neither location had the file, so the path is cleared and callers see
                    // File_Exists as false.
                    NXPartFile_pr.File_DPNE = "";
                    return NXPartFile_pr;
                }
            }
        }

        /// <summary>
        /// Repairs Params in place. A process or result file path that is set but whose file is
        /// missing is replaced by the first file with the same file name found under JobRoot_DP. If
        /// the search finds nothing, the stale path is kept. Empty paths are never searched for.
        /// </summary>
        public void GB_SAPJobMgr_JobObjProcessFilesFind(ref GB_SAPJobMgr.JobObjects.JobObj GB_SAPJobMgr_pr)
        {
            string foundedFile_DPNE = "";
            if (!string.IsNullOrEmpty(GB_SAPJobMgr_pr.Params.JobProcessFile_DPNE) && !System.IO.File.Exists(GB_SAPJobMgr_pr.Params.JobProcessFile_DPNE)) {
                foundedFile_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(CLAGlobal.Instance.JobRoot_DP, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(GB_SAPJobMgr_pr.Params.JobProcessFile_DPNE));
                if (!string.IsNullOrEmpty(foundedFile_DPNE)) {
                    GB_SAPJobMgr_pr.Params.JobProcessFile_DPNE = foundedFile_DPNE;
                }
            }

            if (!string.IsNullOrEmpty(GB_SAPJobMgr_pr.Params.JobResultFile_DPNE) && !System.IO.File.Exists(GB_SAPJobMgr_pr.Params.JobResultFile_DPNE)) {
                foundedFile_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(CLAGlobal.Instance.JobRoot_DP, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(GB_SAPJobMgr_pr.Params.JobResultFile_DPNE));
                if (!string.IsNullOrEmpty(foundedFile_DPNE)) {
                    GB_SAPJobMgr_pr.Params.JobResultFile_DPNE = foundedFile_DPNE;
                }
            }

            // A cache folder that is set but missing is replaced by the Rf05 cache path derived
            // from NXcash_DP, and that folder is created. An empty CachePath_DP, as the defaults
            // method leaves it for per-part checkout, is not touched.
            if (!string.IsNullOrEmpty(GB_SAPJobMgr_pr.Params.CachePath_DP) && !System.IO.Directory.Exists(GB_SAPJobMgr_pr.Params.CachePath_DP)) {
                GB_SAPJobMgr_pr.Params.CachePath_DP = RefileNative_2016_02.RfJobFile_Org.get_Rf05_CachePath_DP(CLAs_Obj.NXcash_DP);
                if (!string.IsNullOrEmpty(GB_SAPJobMgr_pr.Params.CachePath_DP)) {
                    VALSALOR.Tools.JF_ToolsFile.DirCreate(GB_SAPJobMgr_pr.Params.CachePath_DP);
                }
            }
        }

        /// <summary>
        /// Loads the connector's result XML into the job object. As a precondition, the process
        /// file must exist. If it does not, JobData_Objs is set to null, the return object gets a
        /// warning with message "NP", ProcessEnd is reset and ResultCode "-1" is stored, all
        /// without reading anything.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls GB_SAPJobObj_ReadFromJobResultFile(ref GB_SAPJobMgr.JobObjects.JobObj GB_SAPJobObj_p, VALSALOR.Tools.JF_Return_cls Return_Obj_pr)
        {
            string ProcessObjPartFilenames = "SAPJobObj.ResData.Read";
            string PartNE = string.Format("{0}", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(GB_SAPJobObj_p.Params.JobResultFile_DPNE));
            if (!System.IO.File.Exists(GB_SAPJobObj_p.Params.JobProcessFile_DPNE)) {
                GB_SAPJobObj_p.JobData_Objs = null;
                Return_Obj_pr.ResultHasWarning = true;
                Return_Obj_pr.ResultMsg = "NP";
                GB_SAPJobObj_p.Params.ProcessEnd = DateTime.MinValue;
                GB_SAPJobObj_p.Params.ProcessResult.ResultCode = "-1";
                GB_SAPJobObj_p.Params.ProcessResult.ResultMsg = Return_Obj_pr.ResultMsg;
                return Return_Obj_pr;
            } else {
                // Paths are repaired before the existence check and again after ReadFromXML, in
                // case the loaded data brought paths that no longer exist. The second Exist call
                // re-checks the result file at its repaired location.
                GB_SAPJobMgr_JobObjProcessFilesFind(ref GB_SAPJobObj_p);
                // Return_Obj_pr is passed by ref, and its ResultIsEverythingOk state is what the
                // following test reads.
                GlobalTools_OS.Files.Exist(PartNE, GB_SAPJobObj_p.Params.JobResultFile_DPNE, ref Return_Obj_pr);
                if (Return_Obj_pr.ResultIsEverythingOk) {
                    GB_SAPJobObj_p.ReadFromXML(GB_SAPJobObj_p.Params.JobResultFile_DPNE);
                    GB_SAPJobMgr_JobObjProcessFilesFind(ref GB_SAPJobObj_p);
                    GlobalTools_OS.Files.Exist(PartNE, GB_SAPJobObj_p.Params.JobResultFile_DPNE, ref Return_Obj_pr);

                    // When the loaded data has neither a start nor an end time, both are taken
                    // from the result file itself. The creation time becomes the start and the
                    // last access time becomes the end. This relies on the defaults method having
                    // reset both to MinValue.
                    if (GB_SAPJobObj_p.Params.ProcessEnd == DateTime.MinValue & GB_SAPJobObj_p.Params.ProcessStart == DateTime.MinValue) {
                        VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls jF_FileProcessing_cls = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(GB_SAPJobObj_p.Params.JobResultFile_DPNE);
                        GB_SAPJobObj_p.Params.ProcessStart = jF_FileProcessing_cls.FileDef.DateTimeGet_CreationTime;
                        GB_SAPJobObj_p.Params.ProcessEnd = jF_FileProcessing_cls.FileDef.DateTimeGet_LastAccessTime;
                    }

                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, string.Format("{0}", ProcessObjPartFilenames), Return_Obj_pr.ResultMsgEvaluate, true, "");
                }

                // Reached after a failed first check or a failure found by the re-check after
                // reading. The loaded entries are cleared, ResultCode "1" marks the error and the
                // message is copied from the return object.
                if (!Return_Obj_pr.ResultIsEverythingOk) {
                    GB_SAPJobObj_p.JobData_Objs.Clear();
                    GB_SAPJobObj_p.Params.ProcessResult.ResultCode = "1";
                    GB_SAPJobObj_p.Params.ProcessResult.ResultMsg = Return_Obj_pr.ResultMsg;

                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, string.Format("{0} ERR", ProcessObjPartFilenames), Return_Obj_pr.ResultMsg, true, "");
                }

                return Return_Obj_pr;
            }
        }

        //@NE  GB_SAPJobObj_ProcessFile.xml
        public VALSALOR.Tools.JF_Return_cls GB_SAPJobObj_ReadFromJobProcessFile(ref GB_SAPJobMgr.JobObjects.JobObj GB_SAPJobObj_p, VALSALOR.Tools.JF_Return_cls Return_Obj_pr)
        {
            // Loads the process XML with the same repair, check, read, repair, check order as the
            // result reader. It has no process-file precondition and does not fill timestamps from
            // file times.
            string ProcessObjPartFilenames = "SAPJobObj.JobData.Read";
            string PartNE = string.Format("{0}", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(GB_SAPJobObj_p.Params.JobProcessFile_DPNE));

            GB_SAPJobMgr_JobObjProcessFilesFind(ref GB_SAPJobObj_p);
            GlobalTools_OS.Files.Exist(PartNE, GB_SAPJobObj_p.Params.JobProcessFile_DPNE, ref Return_Obj_pr);
            if (Return_Obj_pr.ResultIsEverythingOk) {
                GB_SAPJobObj_p.ReadFromXML(GB_SAPJobObj_p.Params.JobProcessFile_DPNE);
                GB_SAPJobMgr_JobObjProcessFilesFind(ref GB_SAPJobObj_p);
                GlobalTools_OS.Files.Exist(PartNE, GB_SAPJobObj_p.Params.JobProcessFile_DPNE, ref Return_Obj_pr);
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, string.Format("{0}", ProcessObjPartFilenames), Return_Obj_pr.ResultMsgEvaluate, true, "");
            }

            if (!Return_Obj_pr.ResultIsEverythingOk) {
                // On failure the entries are cleared and ResultCode "1" is stored, the same as in
                // the result reader.
                GB_SAPJobObj_p.JobData_Objs.Clear();
                GB_SAPJobObj_p.Params.ProcessResult.ResultCode = "1";
                GB_SAPJobObj_p.Params.ProcessResult.ResultMsg = Return_Obj_pr.ResultMsg;

                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, string.Format("{0} ERR", ProcessObjPartFilenames), Return_Obj_pr.ResultMsg, true, "");
            }

            return Return_Obj_pr;
        }

        //@DP  JobMgr XML Value ([SAPCPart.xml].data.SoalReturn.PartFiles)
        //@DP  GB_SAPJobObj_p.JobData_Objs
        public VALSALOR.Tools.JF_Return_cls GB_SAPJobObj_WriteProcessFile(GB_SAPJobMgr.JobObjects.JobObj GB_SAPJobObj_p, ref VALSALOR.Tools.JF_Return_cls Return_Obj_pr)
        {
            // A null return object is replaced and handed back through ref, so Exist below always
            // has an object to record into.
            if (Return_Obj_pr == null) {
                Return_Obj_pr = new VALSALOR.Tools.JF_Return_cls();
            }

            // The process file is rebuilt from scratch from CLAGlobal's JobData1ToProcess set, and
            // any entries already in JobData_Objs are discarded. Callers that need checkout names
            // or results on existing entries must read them before calling this.
            GB_SAPJobObj_p.JobData_Objs.Clear();
            JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '~', "");
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "GB_SAPJobObj_ProcessFile", "contains objects", true, "");
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values) {
                // Reset to null each iteration so that ObjectDataTranstoSAPDis creates a fresh
                // JobData_cls per object instead of overwriting the previous entry.
                GB_SAPJobMgr.JobObjects.JobData_cls SAPJobData_Obj = null;

                if (ObjectDataTranstoSAPDis(ObjectData_Obj, ref SAPJobData_Obj)) {
                    GB_SAPJobObj_p.JobData_Objs.Add(SAPJobData_Obj);
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "addToList OK", SAPJobData_Obj.ToString(), true, "");
                } else {
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "addToList ERR", SAPJobData_Obj.ToString(), true, "");
                }
            }

            // The XML is written even when the set was empty. The following Exist call only
            // confirms that the file is now at JobProcessFile_DPNE.
            GB_SAPJobObj_p.WriteToXML(GB_SAPJobObj_p.Params.JobProcessFile_DPNE);
            GlobalTools_OS.Files.Exist("GB_SAPJobObj_ProcessFile", GB_SAPJobObj_p.Params.JobProcessFile_DPNE, ref Return_Obj_pr, JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint);
            return Return_Obj_pr;
        }

        /// <summary>
        /// Copies the name, client name, table id and file path from the job-server object onto the
        /// entry's DIS, creating the entry when it is null. When a result-section object is given
        /// and the object data has a process result code, the entry's ProcessResult takes the
        /// combined codes (joined with ':') and the combined messages.
        /// </summary>
        public bool ObjectDataTranstoSAPDis(VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj_p, ref GB_SAPJobMgr.JobObjects.JobData_cls SAPJobData_Obj_pr, JobManagerResultSections.ResultSecs_cls PResToSAP_ResultSecs_p = null)
        {
            if (SAPJobData_Obj_pr == null) {
                SAPJobData_Obj_pr = new GB_SAPJobMgr.JobObjects.JobData_cls();
            }

            GB_SAPJobMgr.JobObjects.DIS_cls SAPDis = SAPJobData_Obj_pr.DIS;
            SAPDis.objectnameSAP = ObjectData_Obj_p.ObjectName;
            SAPDis.JobMgrObjCliName = ObjectData_Obj_p.ObjectCliName;
            SAPDis.JobMgrObjDbTblId = ObjectData_Obj_p.Objects_tbl_ID;
            SAPDis.checkin_DPNE = ObjectData_Obj_p.ObjectFs_DPNE;
            // checkout_NE is filled only while empty, so on a reused entry an existing checkout
            // name wins over ObjectFs_NE.
            if (string.IsNullOrEmpty(SAPDis.checkout_NE)) {
                SAPDis.checkout_NE = ObjectData_Obj_p.ObjectFs_NE;
            }
            // Version fields are copied only when version info exists; otherwise CADApplSaveLast
            // keeps whatever it held.
            if (ObjectData_Obj_p.NXVersionInfo_Obj != null) {
                //Current NX session info
                SAPJobData_Obj_pr.DIS.CADApplSaveLast.CADVersion = ObjectData_Obj_p.NXVersionInfo_Obj.NX_VERSION_forSAPECTR;
                SAPJobData_Obj_pr.DIS.CADApplSaveLast.CADEnv = ObjectData_Obj_p.NXVersionInfo_Obj.UGII_FULL_VERSION_NoV;
                SAPJobData_Obj_pr.DIS.CADApplSaveLast.CADFullVersionDetail = ObjectData_Obj_p.NXVersionInfo_Obj.UGII_FULL_VERSION_Detail;
            }
            // SAPDis is only an alias of the entry's DIS; clearing it does not change the entry.
            SAPDis = null;

            if (PResToSAP_ResultSecs_p != null) {
                GB_SAPJobMgr.JobObjects.Result_cls SAPPCPartResult = SAPJobData_Obj_pr.ProcessResult;
                if (!string.IsNullOrEmpty(ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode)) {
                    SAPPCPartResult.ResultCode = PResToSAP_ResultSecs_p.EntireResCodes(false, ':');
                    SAPPCPartResult.ResultMsg = PResToSAP_ResultSecs_p.EntireResMsg(false);
                }
                SAPPCPartResult = null;
            }

            return true;
        }

        /// <summary>
        /// Scans the entries for the first one whose DIS table id matches the object data. On a
        /// match it also overwrites the object data's ObjectFs_NE with that entry's checkout name.
        /// With no match it returns null and changes nothing.
        /// </summary>
        public GB_SAPJobMgr.JobObjects.JobData_cls SAPJobData_FindFor_ObjectDataSet(GB_SAPJobMgr.JobObjects.JobObj GB_SAPJobObjs_p, VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataCur_Obj_p)
        {
            GB_SAPJobMgr.JobObjects.JobData_cls SAPJobData_Obj = null;
            foreach (GB_SAPJobMgr.JobObjects.JobData_cls Job_Obj in GB_SAPJobObjs_p.JobData_Objs) {
                if (Job_Obj.DIS.JobMgrObjDbTblId == ObjectDataCur_Obj_p.Objects_tbl_ID) {
                    SAPJobData_Obj = Job_Obj;
                    ObjectDataCur_Obj_p.ObjectFs_NE = SAPJobData_Obj.DIS.checkout_NE;
                    break;
                }
            }
            return SAPJobData_Obj;
        }

        /// <summary>
        /// Returns the first object data whose ObjectName equals the DIS objectnameSAP, or null.
        /// Comparison is ordinal and case-sensitive string equality.
        /// </summary>
        public VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_FindFor_SAPDis(GB_SAPJobMgr.JobObjects.DIS_cls GB_SAPDis_p, VALSALOR.PlmJobManager.JobServer.ObjectDataSet_cls ObjectDataSet_Obj_p)
        {
            VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj = null;
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataCur_Obj in ObjectDataSet_Obj_p.Values) {
                if (GB_SAPDis_p.objectnameSAP == ObjectDataCur_Obj.ObjectName) {
                    ObjectData_Obj = ObjectDataCur_Obj;
                    break;
                }
            }
            return ObjectData_Obj;
        }

        /// <summary>
        /// For each entry, the entry's own DIS is checked first and then its ComponentDISs, before
        /// moving on to the next entry. A component of an earlier entry is therefore found before a
        /// top-level DIS of a later one. Returns null when no name matches.
        /// </summary>
        public GB_SAPJobMgr.JobObjects.DIS_cls SAPJobData_FindIn_SAPJobObj(GB_SAPJobMgr.JobObjects.JobData_cls GB_SAPJobData_Obj_p, GB_SAPJobMgr.JobObjects.JobObj GB_SAPJobObjs_p)
        {
            GB_SAPJobMgr.JobObjects.DIS_cls SAPDis = null;
            foreach (GB_SAPJobMgr.JobObjects.JobData_cls Job_Obj in GB_SAPJobObjs_p.JobData_Objs) {
                if (Job_Obj.DIS.objectnameSAP == GB_SAPJobData_Obj_p.DIS.objectnameSAP) {
                    SAPDis = Job_Obj.DIS;
                    return SAPDis;
                }

                foreach (GB_SAPJobMgr.JobObjects.DIS_cls CompDis in Job_Obj.ComponentDISs) {
                    if (CompDis.objectnameSAP == GB_SAPJobData_Obj_p.DIS.objectnameSAP) {
                        SAPDis = CompDis;
                        return SAPDis;
                    }
                }
            }
            return SAPDis;
        }

        /// <summary>
        /// Keeps the given path if it names an existing file. Otherwise it tries Part_DP combined
        /// with Part_NE and writes that back only when it exists. On false the ref argument is left
        /// unchanged.
        /// </summary>
        public bool ObjectFs_DPNE_Find(ref string Part_DPNE_pr, string Part_DP, string Part_NE)
        {
            if (!string.IsNullOrEmpty(Part_DPNE_pr) && System.IO.File.Exists(Part_DPNE_pr)) {
                return true;
            } else {
                string Part_DPNE = System.IO.Path.Combine(Part_DP, Part_NE);
                if (System.IO.File.Exists(Part_DPNE)) {
                    Part_DPNE_pr = Part_DPNE;
                    return true;
                } else {
                    return false;
                }
            }
        }

        /// <summary>
        /// Runs the external connector on the process file, or skips it. Skipping happens for
        /// CheckinNotGB or in test mode, and then a result file is written directly so the result
        /// reader still finds one. A null return object is replaced and handed back through ref.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls GB_SAPJobObj_RunConnector(ref GB_SAPJobMgr.JobObjects.JobObj GB_SAPProcessJobObj_p, ref VALSALOR.Tools.JF_Return_cls Return_Obj_pr)
        {
            if (Return_Obj_pr == null) {
                Return_Obj_pr = new VALSALOR.Tools.JF_Return_cls();
            }

            // In test mode the connector executable and logon file checks are skipped, while the
            // process file is checked in every mode. All checks record into the same return
            // object.
            if (!CLAGlobal.Instance.Test) {
                GlobalTools_OS.Files.Exist("GB_SAPJobMgr_Connector.exe", CLAs_Obj.GB_SAPJobMgr_Connector_exe_DPNE, ref Return_Obj_pr);
                GlobalTools_OS.Files.Exist("logon_to_SAP.xml", CLAs_Obj.logon_to_sap_DPNE, ref Return_Obj_pr);
            }

            GlobalTools_OS.Files.Exist("JobProcessFile.xml", GB_SAPProcessJobObj_p.Params.JobProcessFile_DPNE, ref Return_Obj_pr);

            // Both log file names are ParsePath_DPN of the process file with a fixed suffix
            // appended. The names are passed by ref to ShellExecute.
            string ConnectorStdOutputLogFile_DPNE = VALSALOR.Tools.JF_ToolsFile.ParsePath_DPN(GB_SAPProcessJobObj_p.Params.JobProcessFile_DPNE) + "_StdOutputLog.txt";

            string ConnectorErrOutputLogFile_DPNE = VALSALOR.Tools.JF_ToolsFile.ParsePath_DPN(GB_SAPProcessJobObj_p.Params.JobProcessFile_DPNE) + "_ErrOutputLog.txt";

            // The non-short-circuit | evaluates both operands. When both hold, the test-mode
            // message set second overwrites the CheckinNotGB message.
            if (GB_SAPProcessJobObj_p.Params.Action == GB_SAPJobMgr.JobObjects.Action_enum.CheckinNotGB | CLAGlobal.Instance.Test) {
                if (GB_SAPProcessJobObj_p.Params.Action == GB_SAPJobMgr.JobObjects.Action_enum.CheckinNotGB) {
                    Return_Obj_pr.ResultMsg = string.Format("Skip because -COLocCiMode:{0}", CLAs_Obj.COLocCiMode);
                }

                if (CLAGlobal.Instance.Test) {
                    Return_Obj_pr.ResultMsg = string.Format("RunConnector:Skip because Test:{0}", CLAGlobal.Instance.Test);
                }

                // Every entry is marked ResultCode "0" with the skip message, and the same values
                // are mirrored into DIS.SAPResult. This way a skipped run reads back like a
                // successful one.
                foreach (GB_SAPJobMgr.JobObjects.JobData_cls JobData_Obj in GB_SAPProcessJobObj_p.JobData_Objs) {
                    JobData_Obj.ProcessResult.ResultCode = "0";
                    JobData_Obj.ProcessResult.ResultMsg = Return_Obj_pr.ResultMsg;
                    JobData_Obj.DIS.SAPResult.ResultMsg = JobData_Obj.ProcessResult.ResultMsg;
                    JobData_Obj.DIS.SAPResult.ResultCode = JobData_Obj.ProcessResult.ResultCode;
                }
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "RunConnector writing #Debug result to", GB_SAPProcessJobObj_p.Params.JobResultFile_DPNE, true, "");
                GB_SAPProcessJobObj_p.WriteToXML(GB_SAPProcessJobObj_p.Params.JobResultFile_DPNE);

                return Return_Obj_pr;
            } else {
                // The connector starts only if every existence check above succeeded; otherwise
                // just an error message is set on the return object.
                if (Return_Obj_pr.ResultIsEverythingOk) {
                    int count_int = 0;
                    int maxTryCount = 3;
                    string ConnectorAdditionalArgsContainer = string.Format("-logon_to_sap_DPNE \"{0}\" -JobData_DPNE \"{1}\"", CLAs_Obj.logon_to_sap_DPNE, GB_SAPProcessJobObj_p.Params.JobProcessFile_DPNE);
                    // Up to three attempts. A ResultCode of 100 is the only one treated as
                    // retryable; any other code ends the loop at once and is returned as it is.
                    do {
                        count_int += 1;
                        bool ShellWait_lp = true;
                        // Each attempt replaces Return_Obj_pr with the ShellExecute result, so the
                        // earlier existence-check state is dropped and the caller sees the last
                        // attempt.
                        Return_Obj_pr = JobManager.CmdTools.Controller.Tools.ShellExecute(string.Format("[Run:{0}][Try:{1}/max{2}][for Action:{3}]", VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CLAs_Obj.GB_SAPJobMgr_Connector_exe_DPNE), count_int, maxTryCount, GB_SAPProcessJobObj_p.Params.Action.ToString()), CLAs_Obj.GB_SAPJobMgr_Connector_exe_DPNE, ConnectorAdditionalArgsContainer, ref ShellWait_lp, ref ConnectorStdOutputLogFile_DPNE, ref ConnectorErrOutputLogFile_DPNE);
                        if (Return_Obj_pr.ResultCode != 100) {
                            //ok
                            break;
                        } else {
                            //error
                            if (count_int >= maxTryCount) {
                                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintWRN, "Retry: end because", "max try reached", true, "");
                                break;
                            }
                            // Linear back-off: 5000 ms after the first failure and 10000 ms after
                            // the second. The third failure leaves through the break above without
                            // waiting.
                            int SleepTime = count_int * 5000;
                            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintWRN, "Retry: last try was not successful", string.Format("wait now:{0} sec before retry", SleepTime / 1000d), true, "");
                            System.Threading.Thread.Sleep(SleepTime);
                        }
                    } while (true);
                } else {
                    Return_Obj_pr.ResultMsg = string.Format("ERR run SAP Connector for:{0}", GB_SAPProcessJobObj_p.Params.JobProcessFile_DPNE);
                }
                return Return_Obj_pr;
            }
        }

        /// <summary>
        /// Appends ".prt" to ObjectName, e.g. "MyPart" becomes "MyPart.prt"; nothing is checked on
        /// disk.
        /// </summary>
        public string RfResultEvalCustom_GBSAP_Get_Part_N(VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSet_Obj_p)
        {
            return ObjectDataSet_Obj_p.ObjectName + ".prt";
        }

        public string RfResultEvalCustom_GBSAP_GetPart_Rf02_RfNONE_DPNE(VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSet_Obj_p)
        {
            // This and the three getters below combine one fixed job folder with ObjectFs_NE. None
            // of them checks existence, and an empty ObjectFs_NE returns the folder itself.
            return System.IO.Path.Combine(JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P02_PNone_DP, ObjectDataSet_Obj_p.ObjectFs_NE);
        }

        public string RfResultEvalCustom_GBSAP_GetPart_Rf03_RfDONE_DPNE(VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSet_Obj_p)
        {
            return System.IO.Path.Combine(JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P03_PDone_DP, ObjectDataSet_Obj_p.ObjectFs_NE);
        }

        //@DP JobMgr.Rf04_RfDoNotRefile_DP
        public string RfResultEvalCustom_GBSAP_GetPart_Rf04_RfDoNotRefile_DPNE(VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSet_Obj_p)
        {
            return System.IO.Path.Combine(JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.Rf04_RfDoNotRefile_DP, ObjectDataSet_Obj_p.ObjectFs_NE);
        }

        //@NE <> JobMgr.P04_PNotToP_DP
        public string RfResultEvalCustom_GBSAP_GetPart_Rf06_DoNotCheckIn_DPNE(VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSet_Obj_p)
        {
            return System.IO.Path.Combine(JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P04_PNotToP_DP, ObjectDataSet_Obj_p.ObjectFs_NE);
        }

        /// <summary>
        /// Fills Params for a new job from the requested action and returns the possibly changed
        /// action through ref. It sets the machine name and resets start and end times, then
        /// chooses a token pair and the checkout and cache folders. Finally it builds the process
        /// and result XML paths from the tokens and the action.
        /// </summary>
        public void GB_SAPJobMgr_JobObj_Params_Default(ref GB_SAPJobMgr.JobObjects.Params_cls Param_Obj_pr, ref GB_SAPJobMgr.JobObjects.Action_enum Action_pr, ref CLAs_cls GB_SAPIntegration_2017_01_CLAs_Obj_p)
        {
            // The lock checkout and GB check-in actions are downgraded when COLocCiModeActive_lp
            // on the static CLAs_Obj is false. The CLAs parameter is used only for the sub-action
            // test further down.
            if (Action_pr == GB_SAPJobMgr.JobObjects.Action_enum.CheckoutLock) {
                if (!(CLAs_Obj.COLocCiModeActive_lp)) {
                    Action_pr = GB_SAPJobMgr.JobObjects.Action_enum.CheckoutNotLock;
                    Param_Obj_pr.Action = Action_pr;
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "CO:CheckOutLockYES switched to", Action_pr.ToString(), true, "");
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "because -COLocCiMode", CLAs_Obj.COLocCiMode, true, "");
                }
            }
            if (Action_pr == GB_SAPJobMgr.JobObjects.Action_enum.CheckinGB) {
                if (!(CLAs_Obj.COLocCiModeActive_lp)) {
                    Action_pr = GB_SAPJobMgr.JobObjects.Action_enum.CheckinNotGB;
                    Param_Obj_pr.Action = Action_pr;
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "CI:CheckIn switched to", Action_pr.ToString(), true, "");
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, "because -COLocCiMode", CLAs_Obj.COLocCiMode, true, "");
                }
            }
            // Start and end are reset to MinValue so that the result reader can later fill both
            // from the result file's times.
            Param_Obj_pr.Action = Action_pr;
            Param_Obj_pr.ProcessMachine = My.MyProject.Computer.Name;
            Param_Obj_pr.ProcessEnd = DateTime.MinValue;
            Param_Obj_pr.ProcessStart = DateTime.MinValue;

            // The two tokens are passed to the path builders for the process and result XML. An
            // action with no case below keeps "90" and "91".
            string SAP_Token_ProcessData = "90";
            string SAP_Token_ProcesResult = "91";

            switch (Action_pr) {
                case GB_SAPJobMgr.JobObjects.Action_enum.CheckoutNotLock:
                    SAP_Token_ProcessData = "03";
                    SAP_Token_ProcesResult = "04";
                    break;
                case GB_SAPJobMgr.JobObjects.Action_enum.CheckoutLock:
                    SAP_Token_ProcessData = "01";
                    SAP_Token_ProcesResult = "02";
                    break;
                case GB_SAPJobMgr.JobObjects.Action_enum.CheckinGB:
                    SAP_Token_ProcessData = "10";
                    SAP_Token_ProcesResult = "11";
                    break;
                case GB_SAPJobMgr.JobObjects.Action_enum.ExportOnly:
                    SAP_Token_ProcessData = "20";
                    SAP_Token_ProcesResult = "21";
                    break;
                case GB_SAPJobMgr.JobObjects.Action_enum.CheckinNotGB:
                    SAP_Token_ProcessData = "30";
                    SAP_Token_ProcesResult = "31";
                    break;
            }

            // Only this sub-action sets CheckoutPath_ForEachPart, which controls the subfolder
            // layout used by the checkout search.
            if (GB_SAPIntegration_2017_01_CLAs_Obj_p.SubAction_Enum == CLAs_cls.SubAction_Enums.GB_SAPNxCBProcessVari1) {
                Param_Obj_pr.CheckoutPath_ForEachPart = "X";
            }

            Param_Obj_pr.CheckoutPath_DP = JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P02_PNone_DP;
            // With per-part folders the cache path stays empty, so the repair step skips it and
            // the cache search falls back to the bare checkout name. Otherwise it is the Rf05
            // cache path derived from NXcash_DP.
            if (Param_Obj_pr.IsCheckoutPath_ForEachPart) {
                Param_Obj_pr.CachePath_DP = "";
            } else {
                Param_Obj_pr.CachePath_DP = JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.get_Rf05_CachePath_DP(CLAs_Obj.NXcash_DP);
            }

            Param_Obj_pr.JobProcessFile_DPNE = RefileNative_2016_02.RfJobFile_Org.get_SAPJobProcess_xml_DPNE(SAP_Token_ProcessData, Action_pr);
            Param_Obj_pr.JobResultFile_DPNE = RefileNative_2016_02.RfJobFile_Org.get_SAPJobResult_xml_DPNE(SAP_Token_ProcesResult, Action_pr);
        }

        public enum NXCB_ResData_pp_Enum
        {
            CB1 = 11,
            CB2 = 12,
            CBc12 = 13,
            CB3 = 14,
            CBc23 = 16
        }
        public enum UseLoadOpt_enum
        {
            NotUsed = 0,
            LoadCompNo = 1,
            LoadCompYes = 2
        }
        /// <summary>
        /// Builds a result folder under JobRoot_DP from the step and the load option. Each step
        /// value maps to a fixed label, and a value outside the enum keeps the load option's name
        /// as the label. With NotUsed the label alone is the folder name; otherwise "_" and the
        /// load option name are appended. For example, CB2 with LoadCompYes gives JobRoot_DP
        /// combined with "12-CB2_LoadCompYes".
        /// </summary>
        public string NxCB_Process_DP(Tools_cls.NXCB_ResData_pp_Enum NXCB_ResData_pp_Enum_p, Tools_cls.UseLoadOpt_enum NXCB_UseLoadOpt_p)
        {
            string NxCB_Process_DP_lp = "";
            string LoadOption = NXCB_UseLoadOpt_p.ToString();

            switch (NXCB_ResData_pp_Enum_p) {
                case Tools_cls.NXCB_ResData_pp_Enum.CB1:
                    LoadOption = "11-CB1";
                    break;
                case Tools_cls.NXCB_ResData_pp_Enum.CB2:
                    LoadOption = "12-CB2";
                    break;
                case Tools_cls.NXCB_ResData_pp_Enum.CBc12:
                    LoadOption = "13-CBc12";
                    break;
                case Tools_cls.NXCB_ResData_pp_Enum.CB3:
                    LoadOption = "14-CB3";
                    break;
                case Tools_cls.NXCB_ResData_pp_Enum.CBc23:
                    LoadOption = "15-CBc23";
                    break;
            }

            if (NXCB_UseLoadOpt_p == Tools_cls.UseLoadOpt_enum.NotUsed) {
                NxCB_Process_DP_lp = System.IO.Path.Combine(string.Format("{0}", CLAGlobal.Instance.JobRoot_DP), string.Format("{0}", LoadOption));
            } else {
                NxCB_Process_DP_lp = System.IO.Path.Combine(string.Format("{0}", CLAGlobal.Instance.JobRoot_DP), string.Format("{0}_{1}", LoadOption, NXCB_UseLoadOpt_p.ToString()));
            }
            return NxCB_Process_DP_lp;
        }

        public enum CBVer_enum
        {
            Ver1 = 0,
            Ver2 = 1
        }
        public enum NXVer_enum
        {
            NXVer1 = 0,
            NXVer2 = 1
        }
        public enum CB_Action_enum
        {
            NxCB_Extract = 0,
            CB_Compare = 1
        }
        /// <summary>
        /// Runs one CheckBox step through the custom start script. It collects the part files,
        /// writes the input list for extraction, and starts the script with eleven positional
        /// arguments and a timeout. It can then move the JobData2Result XML into the step's result
        /// folder. Exceptions are caught and attached to the returned object.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls GB_SAPJobProcessNxCheckBoxActionStart(string CBStepInfo_p, string CBStepDescripton_p, string CBParts_DP_p, GB_SAPJobMgr.JobObjects.JobObj GB_SAPJobObj_p, string CBConfigXml_p, Tools_cls.CBVer_enum CBVerUse_p, Tools_cls.NXVer_enum NXVerUse_p, Tools_cls.CB_Action_enum CB_Action_p, Tools_cls.NXCB_ResData_pp_Enum NXCB_ResData_pp_p, Tools_cls.UseLoadOpt_enum NXCB_UseLoadOpt_p, bool NxCB_CBMoveToArchiv_Do_p, bool JobData2Result_MoveToProcess_DP_Do_p)
        {
            string ConnectorStdOutputLogFile_DPNE = "";
            string ConnectorErrOutputLogFile_DPNE = "";
            // Placeholder path passed in place of real folders when no real folder applies.
            string TempUsedFromNX_DP = "~ not in use ~";

            // The shell timeout comes from ShellMaxDurationSEC and is later passed as whole
            // milliseconds.
            TimeSpan MaxDuration_TimeSpan = TimeSpan.FromSeconds(CLAGlobal.Instance.ShellMaxDurationSEC);

            string NXCB_ResData_DP = NxCB_Process_DP(NXCB_ResData_pp_p, NXCB_UseLoadOpt_p);
            var JF_Return_Obj = new VALSALOR.Tools.JF_Return_cls();

            List<string> CBParts_FPN_Lst = new List<string>();
            bool Is_Success = true;

            try {
                JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '~');
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintMSG, CBStepInfo_p, CBStepDescripton_p, true);
                JobManager.CmdTools.Controller.Tools.Pause("Start next step");

                // Test mode reads parts from P02_PNone_DP and points the job's cache at the Rf05
                // path. This overwrites the caller's CachePath_DP on the shared job object.
                if (CLAGlobal.Instance.Test) {
                    CBParts_DP_p = JobManager.CmdTools.RefileNative_2016_02.RfJobFile_Org.P02_PNone_DP;
                    GB_SAPJobObj_p.Params.CachePath_DP = RefileNative_2016_02.RfJobFile_Org.get_Rf05_CachePath_DP(CLAs_Obj.CLAs_RfnObj.RfEnv_JobMgr_nRfNXcash_DP);
                }

                // Created on the placeholder path; only the extract branch gives it the real
                // input-list path.
                var FP_CBCfgXml = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(TempUsedFromNX_DP);

                // The preferred input is fileToProcess_DPNE of each job entry, as the checkout
                // search sets it; entries with an empty path are skipped.
                foreach (GB_SAPJobMgr.JobObjects.JobData_cls ACDR_Res_Cpart in GB_SAPJobObj_p.JobData_Objs) {
                    if (!string.IsNullOrEmpty(ACDR_Res_Cpart.DIS.fileToProcess_DPNE)) {
                        CBParts_FPN_Lst.Add(ACDR_Res_Cpart.DIS.fileToProcess_DPNE);
                    }
                }

                // When no entry supplied a file, every .prt in the top level of CBParts_DP_p is
                // used instead.
                if (CBParts_FPN_Lst.Count == 0) {
                    ReadOnlyCollection<string> FilesInDir_lp = null;
                    FilesInDir_lp = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(CBParts_DP_p, "*.prt", Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);

                    if (CBParts_FPN_Lst != null) {
                        foreach (var FilesInDirFilePath in FilesInDir_lp) {
                            CBParts_FPN_Lst.Add(FilesInDirFilePath);
                        }
                    }
                }

                if (CBParts_FPN_Lst.Count > 0) {
                    Is_Success = true;
                } else {
                    Is_Success = false;
                }

                // The result folder is created before the script runs, so the input list can be
                // written into it.
                if (Is_Success) {
                    VALSALOR.Tools.JF_ToolsFile.DirCreate(NXCB_ResData_DP);
                    // Extract writes the collected paths, one per string, to the input list in the
                    // result folder. Compare instead passes the placeholder for the parts and
                    // cache folders, and the job's CachePath_DP is overwritten with the
                    // placeholder.
                    if (CB_Action_p == Tools_cls.CB_Action_enum.NxCB_Extract) {
                        foreach (string CBParts_FPN_str in CBParts_FPN_Lst) {
                            FP_CBCfgXml.ListOfString_AddString(CBParts_FPN_str);
                        }
                        FP_CBCfgXml.FileDef.File_DPNE = System.IO.Path.Combine(NXCB_ResData_DP, "zzCB01_InputPartList.txt");
                        FP_CBCfgXml.FileWriteAllText(false);
                    } else {
                        CBParts_DP_p = TempUsedFromNX_DP;
                        GB_SAPJobObj_p.Params.CachePath_DP = TempUsedFromNX_DP;
                    }

                    VALSALOR.Tools.JF_Tools_OS.PathEnvCleanUp(true);

                    // The archive flag is converted to on/off text in upper case for the script.
                    string CBMoveToArchiv_Txt = VALSALOR.Tools.JF_Tools.BoolToTxt(NxCB_CBMoveToArchiv_Do_p, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.OnOff, VALSALOR.Tools.JF_Tools.BoolTxtFormat_enum.Default).ToUpper();

                    string ConnectorAdditionalArgsContainer = "";
                    // Arguments are quoted and joined in a fixed order, which the printout below
                    // labels P01 to P11. Any change to the order must be made in both places to
                    // keep the log accurate.
                    ConnectorAdditionalArgsContainer = string.Format("\"{0}\"", CBVerUse_p.ToString());
                    ConnectorAdditionalArgsContainer += string.Format(" \"{0}\"", NXVerUse_p.ToString());
                    ConnectorAdditionalArgsContainer += string.Format(" \"{0}\"", FP_CBCfgXml.FileDef.File_DPNE);
                    ConnectorAdditionalArgsContainer += string.Format(" \"{0}\"", NXCB_ResData_DP);
                    ConnectorAdditionalArgsContainer += string.Format(" \"{0}\"", CBParts_DP_p);
                    ConnectorAdditionalArgsContainer += string.Format(" \"{0}\"", GB_SAPJobObj_p.Params.CachePath_DP);
                    ConnectorAdditionalArgsContainer += string.Format(" \"{0}\"", CB_Action_p.ToString());
                    ConnectorAdditionalArgsContainer += string.Format(" \"{0}\"", NXCB_ResData_pp_p);
                    ConnectorAdditionalArgsContainer += string.Format(" \"{0}\"", NXCB_UseLoadOpt_p.ToString());
                    ConnectorAdditionalArgsContainer += string.Format(" \"{0}\"", CBMoveToArchiv_Txt);
                    ConnectorAdditionalArgsContainer += string.Format(" \"{0}\"", CBConfigXml_p);

                    JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '.');
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "##- - - - CB.Paramter: - - - -##", "## -- ##", true, "");
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "NXCB CustomStart script", CLAs_Obj.CheckBox_CustomStart_DPNE, true, "");
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "P01=CBVerUse", CBVerUse_p.ToString(), true, "");
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "P02=NXVerUse", NXVerUse_p.ToString(), true, "");
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "P03=Input file for NXCB.exe", FP_CBCfgXml.FileDef.File_DPNE, true, "");
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "P04=NXCB_ResData_DP", NXCB_ResData_DP, true, "");
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "P05=Path to NX.prt to extract CB Data from", CBParts_DP_p, true, "");
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "P06=Path to cached NX.prt", GB_SAPJobObj_p.Params.CachePath_DP, true, "");
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "P07=CB_Action", CB_Action_p.ToString(), true, "");
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "P08=NXCB_ResData_pp_p", NXCB_ResData_pp_p, true, "");
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "P09=NXCB_UseLoadOpt_p", NXCB_UseLoadOpt_p.ToString(), true, "");
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "P10=NxCB_CBMoveToArchiv_Do", CBMoveToArchiv_Txt, true, "");
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "P11=CBConfigXml", CBConfigXml_p, true, "");
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Params all", ConnectorAdditionalArgsContainer, true, "");
                    JobManager.CmdTools.Controller.Tools.PrintLine(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, '.');

                    //The following is calling the CB customer start file with arguments.
                    string Connector_StartStr_lp = "CB Custom Script to process:" + CB_Action_p.ToString();
                    string Connector_StartStr_lp2 = CLAs_Obj.CheckBox_CustomStart_DPNE;
                    bool ShellWait_lp = true;
                    // Waits for the script up to the timeout. The log paths start empty and are
                    // passed by ref, so ShellExecute may fill them.
                    JF_Return_Obj = JobManager.CmdTools.Controller.Tools.ShellExecute(Connector_StartStr_lp, Connector_StartStr_lp2, ConnectorAdditionalArgsContainer.Trim(), ref ShellWait_lp, ref ConnectorStdOutputLogFile_DPNE, ref ConnectorErrOutputLogFile_DPNE, (int)Math.Round(Math.Floor(MaxDuration_TimeSpan.TotalMilliseconds)));
                    // After the script, the JobData2Result XML is moved into the result folder as
                    // a snapshot. A file of the same name there is deleted first, and the move
                    // runs only when the source exists and that delete reports success.
                    if (JobData2Result_MoveToProcess_DP_Do_p) {
                        string GB_SAPJobObj_ProcessFile_DPNE = VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.get_JobDataXml_DPNE(CLAGlobal.Instance.JobRoot_DP, VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                        string CurrentSnapshotXmlFile = System.IO.Path.Combine(NXCB_ResData_DP, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(GB_SAPJobObj_ProcessFile_DPNE));
                        try {
                            if (System.IO.File.Exists(GB_SAPJobObj_ProcessFile_DPNE) && VALSALOR.Tools.JF_ToolsFile.FileDelete(CurrentSnapshotXmlFile)) {
                                System.IO.File.Move(GB_SAPJobObj_ProcessFile_DPNE, CurrentSnapshotXmlFile);
                            }
                        } catch (Exception ex) {
                            // Move errors are swallowed so that the script's return object is
                            // still returned unchanged.
                            ProjectData.SetProjectError(ex);
                            ProjectData.ClearProjectError();
                        }
                    }
                } else {
                    // No part files were found, so the script does not run and the return object
                    // stays a new default one.
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "ERR:RUN NXCB action", "because NO Partfiles found to Extract CB Data from", true, "");
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "NXCB script", CLAs_Obj.CheckBox_CustomStart_DPNE, true, "");
                }
            } catch (Exception ex) {
                // Any exception in the step is printed and stored in the return object's Ex
                // instead of being rethrown. Callers must check Ex.
                ProjectData.SetProjectError(ex);
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "ExceptionMsg", ex.Message, true, "");
                JF_Return_Obj.Ex = ex;
                ProjectData.ClearProjectError();
            }
            return JF_Return_Obj;
        }
    }
}
