/*
 * Compares two BOM XML snapshots, pre and post, for each object of the temporary job-data package
 * and records every difference in result sections. Run walks the objects: it resolves the pre
 * file, with an archived first copy taking precedence over the temporary one, compares it with the
 * post file, folds the CMM codes and messages into the object's process data, writes a
 * per-revision log, and archives each XML file at most once per run. BOMCompairRun does the
 * field-level work: it pairs each pre BOM line with a post line, compares header, line,
 * transformation and occurrence-note values through BOMValueCompairAndResultSet, and removes
 * matched post lines and notes so that leftovers are reported as unmatched. The check-box settings
 * holding the classification rules are loaded once per process and cached. The current results
 * object lives in a static field that the value helper reads, so BOMCompairRun must assign it
 * before any comparison.
 */
namespace JobManager.CmdTools
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using VALSALOR.PlmJobManager.JobServer;
    using VALSALOR.Tools;
    using JobManager.CmdTools.Controller;
    using JobManagerResultSections;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;

    /// <summary>
    /// Holds the state of one comparison pass. RunShared creates a new instance for each call,
    /// while the static members are shared by every instance and by any direct caller of
    /// BOMCompairRun.
    /// </summary>
    public class BOMCompair_cls
    {
        /// <summary>
        /// Source paths of XML files this instance has already copied to the archive.
        /// FileWasCopiedBefore consults this list so that a path met a second time in the same run
        /// is not copied again. A second copy would fail anyway, because File.Copy is called here
        /// without the overwrite flag.
        /// </summary>
        private List<string> _SuccessfullyCopiedFilesCash;

        /// <summary>
        /// Results object of the BOMCompairRun call in progress. It is static and therefore shared
        /// by all callers. BOMValueCompairAndResultSet reads it to look up and register classified
        /// result sections, which is why BOMCompairRun assigns it before its first comparison.
        /// </summary>
        private static BOMCompairResults_cls _BOMCompairResultsObjCurrent_p;

        /// <summary>
        /// Guards only the one-time settings load in BOMCompairRun. The static current-results
        /// field is not covered by this lock.
        /// </summary>
        private static readonly object _CheckBoxSettingsLock = new object();

        /// <summary>
        /// Set to true before the settings are read, so a load that fails is never retried. In that
        /// case CBSettingsGet returns a default Settings_cls, and that default stays cached for the
        /// life of the process.
        /// </summary>
        private static bool _CheckBoxSettingsLoaded;

        /// <summary>
        /// Check-box settings reused by every later BOMCompairRun call. Changes to the settings
        /// files take effect only in a new process.
        /// </summary>
        private static JobManager.CmdTools.CheckBox.Settings_cls _CheckBoxSettingsCached;

        public static string VersionStampStatic
        {
            get
            {
                return "(V2018-03-29.1/#LUp:A.Berger)";
            }
        }

        private List<string> SuccessfullyCopiedFilesCash
        {
            get
            {
                return this._SuccessfullyCopiedFilesCash;
            }
            set
            {
                this._SuccessfullyCopiedFilesCash = value;
            }
        }

        private static BOMCompairResults_cls BOMCompairResultsObjCurrent_p
        {
            get
            {
                return _BOMCompairResultsObjCurrent_p;
            }
            set
            {
                _BOMCompairResultsObjCurrent_p = value;
            }
        }

        /// <summary>
        /// Starts with an empty copied-files list, so FileWasCopiedBefore can iterate it before any
        /// copy has happened.
        /// </summary>
        public BOMCompair_cls()
        {
            SuccessfullyCopiedFilesCash = new List<string>();
        }

        /// <summary>
        /// Creates a new instance for each call, so the copied-files list starts empty and only
        /// repeats within this one run are suppressed. The delete flag is passed on to Run
        /// unchanged.
        /// </summary>
        public static VALSALOR.Tools.JF_Return_cls RunShared(bool JobTemp3DataDelete_p = true)
        {
            return new JobManager.CmdTools.BOMCompair_cls().Run(JobTemp3DataDelete_p);
        }

        /// <summary>
        /// Processes every object of the temporary result package in two passes and returns the
        /// outcome of writing the result job data. An exception ends the remaining work and is
        /// stored in result.Ex instead of being thrown. Objects handled before the exception keep
        /// their in-memory changes. If the exception comes before the write, nothing is written.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Run(bool JobTemp3DataDelete_p = true)
        {
            VALSALOR.Tools.JF_Return_cls result = new VALSALOR.Tools.JF_Return_cls();
            try
            {
                bool csPostCompairDo = false;
                // The package comes from the global singleton and is changed in place. The later
                // result write and the temp-file handling both act on this same object.
                VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls JobData3Temp = CLAGlobal.Instance.JobData3ResultTemp;
                // First pass: compare and archive each object. Each object starts with a fresh
                // results object, so no section carries over from one object to the next.
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataItem_h0 in JobData3Temp.ObjectDataSet_Obj.Values)
                {
                    // Copied into a local because a foreach iteration variable cannot be passed by
                    // ref, and the helpers below take the object by ref.
                    VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj_h0 = ObjectDataItem_h0;
                    if (csPostCompairDo)
                    {
                        ObjectData_Obj_h0.ProcessData_Obj.ProcessResultMsg = "";
                    }
                    JobManager.CmdTools.BOMCompairResults_cls BOMCompairResult_Obj_l0 = new JobManager.CmdTools.BOMCompairResults_cls();
                    // Must run before the compare. It picks the pre file to compare against and
                    // archives the temporary pre file if this run has not copied it yet.
                    string tempBomXmlFile_Pre_l1 = BOMXmlFilePre_CopyToArchiv_ReturnFirstPreFile(ref ObjectData_Obj_h0);
                    // The item revision is passed by ref to the path getter and written back
                    // afterwards, so any replacement the getter makes reaches the object.
                    VALSALOR.PlmJobManager.JobServer.ObjectData_cls argObjectData_Obj_p0 = ObjectData_Obj_h0;
                    VALSALOR.PlmJobManager.JobServer.Ir_cls argObjectIr_p0 = argObjectData_Obj_p0.ObjectIr;
                    // The post path is the temporary extract location. Unlike the pre file, it has
                    // no archived alternative.
                    string tempBomXmlFile_Post_l2 = JobManager.CmdTools.TcExtractData_2013_10.SubAction_BOMs_eXtract_for_JobData1ToProcess.XmlFileJob_DPNE_Get(ref argObjectIr_p0, JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls.ExtractMethodEnum.post);
                    argObjectData_Obj_p0.ObjectIr = argObjectIr_p0;
                    // Replaces the results object created above. The control method returns a
                    // results object on every path, including the one that catches an exception.
                    BOMCompairResult_Obj_l0 = BOMCompairObjectDataControl(ObjectData_Obj_h0, tempBomXmlFile_Pre_l1, tempBomXmlFile_Post_l2);
                    // Folds the CMM codes, messages and warning flag into the object's process
                    // data and writes the per-object log file.
                    BOMCompairObjectDataResultToObjectSet(ref ObjectData_Obj_h0, ref BOMCompairResult_Obj_l0);
                    // The post file is archived only after the compare, and only if it exists and
                    // was not copied earlier in this run.
                    BOMXmlFilePost_CopyToArchiv(ref ObjectData_Obj_h0, tempBomXmlFile_Post_l2);
                }
                // Second pass, which starts only after every object has been compared. A single
                // interpreter instance evaluates all objects.
                VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls ProcessStateInterpretedObj_l0 = new VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls();
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataItem_h1 in JobData3Temp.ObjectDataSet_Obj.Values)
                {
                    VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj_h1 = ObjectDataItem_h1;
                    // The job-level state column is assigned to each object before
                    // ProcessStateInterpreted is called with that object.
                    ObjectData_Obj_h1.ObjectDataTableProcStateCol = JobData3Temp.JobData_Obj.ProcessProcStateCol;
                    ObjectData_Obj_h1.ObjectProcStateColStatusCur = ProcessStateInterpretedObj_l0.ProcessStateInterpreted(ref ObjectData_Obj_h1, JobData3Temp.JobData_Obj);
                    // The end time is stamped per object after interpretation. The job-wide end
                    // time is set once all objects are done.
                    ObjectData_Obj_h1.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                }
                JobData3Temp.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
                if (!CLAGlobal.Instance.Test)
                {
                    // The object returned by the write replaces the empty result created at the
                    // start, and it is what the caller receives.
                    result = CLAGlobal.Instance.JobData2Result_Write(JobData3Temp);
                }
                else
                {
                    result = CLAGlobal.Instance.JobData2Result_Write(JobData3Temp);
                }
                // With the default true, the temporary package XML is deleted. Otherwise the
                // updated package is written back to the temporary XML instead.
                if (JobTemp3DataDelete_p)
                {
                    CLAGlobal.Instance.JobDataXML_Delete(VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.JobDataXmlFileType.JobData3Temp_xml);
                }
                else
                {
                    CLAGlobal.Instance.JobData3ResultTemp_Write(JobData3Temp);
                }
            }
            catch (Exception ex)
            {
                // SetProjectError and ClearProjectError update the Visual Basic runtime Err object
                // around the handling. The exception itself is kept only in result.Ex.
                ProjectData.SetProjectError(ex);
                result.Ex = ex;
                ProjectData.ClearProjectError();
            }
            return result;
        }

        /// <summary>
        /// Returns the pre BOM XML path to compare against, and archives the temporary pre file the
        /// first time it is seen. Precedence: first the archived first pre file if it exists; then
        /// the temporary pre file if it existed and had not been copied earlier in this run;
        /// otherwise the temporary path unchecked. In that last case the compare then reports the
        /// file as missing if it is absent.
        /// </summary>
        private string BOMXmlFilePre_CopyToArchiv_ReturnFirstPreFile(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj_p)
        {
            // An empty string means no candidate has been chosen yet. The check near the end of
            // the method relies on this.
            string tempBomXmlFile_Pre_l = "";
            VALSALOR.PlmJobManager.JobServer.ObjectData_cls argObjectData_Obj_p = ObjectData_Obj_p;
            VALSALOR.PlmJobManager.JobServer.Ir_cls argObjectIr_p = argObjectData_Obj_p.ObjectIr;
            // Temporary location of the pre XML for this item revision. The revision object is
            // passed by ref and written back on the next line.
            string tempBomXmlFile_Pre_l2 = JobManager.CmdTools.TcExtractData_2013_10.SubAction_BOMs_eXtract_for_JobData1ToProcess.XmlFileJob_DPNE_Get(ref argObjectIr_p, JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls.ExtractMethodEnum.pre);
            argObjectData_Obj_p.ObjectIr = argObjectIr_p;
            string tempBomXmlFile_Pre_l3 = tempBomXmlFile_Pre_l2;
            string newXmlFile_Pre_l;
            // For a path already copied in this run the candidate is not set here. The temporary
            // path can still be returned through the fallback at the end, unless a first file
            // exists.
            if (File.Exists(tempBomXmlFile_Pre_l3) && !FileWasCopiedBefore(tempBomXmlFile_Pre_l3))
            {
                // The candidate is chosen before the copy, so the temporary file stays the
                // candidate even if the copy fails.
                tempBomXmlFile_Pre_l = tempBomXmlFile_Pre_l3;
                // Destination in the archive below JobMgrDataOrg_Root_DP, for the pre variant of
                // this object.
                newXmlFile_Pre_l = JobManager.CmdTools.TcExtractData_2013_10.SubAction_BOMs_eXtract_for_JobData1ToProcess.XmlFileNew_DPNE_Get(ref ObjectData_Obj_p, CLAGlobal.Instance.JobMgrDataOrg_Root_DP, JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls.ExtractMethodEnum.pre);
                try
                {
                    // File.Copy without an overwrite flag throws if the destination already
                    // exists. That case lands in the catch, is printed and does not stop the run.
                    File.Copy(tempBomXmlFile_Pre_l3, newXmlFile_Pre_l);
                    // Recorded only after a successful copy, so a failed copy is attempted again
                    // if the same path comes up later in this run.
                    SuccessfullyCopiedFilesCash.Add(tempBomXmlFile_Pre_l3);
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "BOM.xml pre copied to Archiv", $"{newXmlFile_Pre_l}");
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    // The message names both source and destination. The compare still runs on the
                    // candidate chosen above.
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, $"ERROR on copying file {tempBomXmlFile_Pre_l3} to {newXmlFile_Pre_l}" + Environment.NewLine + $",{ex.Message}");
                    ProjectData.ClearProjectError();
                }
            }
            // Archived first pre file for this object. When it exists it wins over the temporary
            // file, whether or not the copy above happened.
            string tempBomXmlFile_First_l = JobManager.CmdTools.TcExtractData_2013_10.SubAction_BOMs_eXtract_for_JobData1ToProcess.XmlFileFirst_DPNE_Get(ref ObjectData_Obj_p, CLAGlobal.Instance.JobMgrDataOrg_Root_DP, JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls.ExtractMethodEnum.pre);
            if (File.Exists(tempBomXmlFile_First_l))
            {
                tempBomXmlFile_Pre_l = tempBomXmlFile_First_l;
            }
            // Reached with an empty value when the temporary file was missing or already copied
            // and no first file exists. The temporary path is then returned without checking that
            // it exists.
            if (tempBomXmlFile_Pre_l.Equals(""))
            {
                tempBomXmlFile_Pre_l = tempBomXmlFile_Pre_l3;
            }
            return tempBomXmlFile_Pre_l;
        }

        /// <summary>
        /// Runs the compare only for AP masters of type IdeasAssembly or ProCyretix. A missing pre file
        /// is only a warning, while a missing post file is an error. The field comparison itself
        /// runs only when both files exist. For SP masters and other types, only an explanatory
        /// message is set. Exceptions are logged and marked as an error in BOM103, and the results
        /// gathered so far are returned.
        /// </summary>
        private BOMCompairResults_cls BOMCompairObjectDataControl(VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj, string Xml_1pre_DPNE_p, string Xml_2post_DPNE_p)
        {
            // All branches below only fill this object. In the full-compare case it is passed to
            // BOMCompairRun, which returns the same instance.
            JobManager.CmdTools.BOMCompairResults_cls BOMCompairResults_Obj_l = new JobManager.CmdTools.BOMCompairResults_cls();
            try
            {
                // Uses non-short-circuit & and |, so every Equals is evaluated. Entering the
                // compare branch needs master type AP and one of the two supported object types.
                if ((ObjectData_Obj.ObjectUgMaster_Type.Equals(VALSALOR.PlmJobManager.JobServer.MyAppl_Standards.GlobalConstants.ObjectUgMaster_Type.AP.ToString()) & (ObjectData_Obj.ObjectType.Equals(VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesCLI_Enum.IdeasAssembly.ToString()) | ObjectData_Obj.ObjectType.Equals(VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesCLI_Enum.ProCyretix.ToString()))))
                {
                    // For an existing pre file, BOM101 gets the message ff and a warning-level
                    // print. Its result data is then copied into BOM103 before one of the four
                    // branches below sets BOM103's message.
                    if (File.Exists(Xml_1pre_DPNE_p))
                    {
                        JobManagerResultSections.ResultSec_cls ResultSec_Obj_l;
                        ResultSec_Obj_l = BOMCompairResults_Obj_l.BOM101_Xml_1Pre_Obj;
                        ResultSec_Obj_l.ResMsg = "ff";
                        ResultSec_Obj_l.ResMsgExtendet.AppendLine($"{ResultSec_Obj_l.ResMsg} in archiv:{Xml_1pre_DPNE_p}");
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintWRN, ResultSec_Obj_l.Key, ResultSec_Obj_l.ResMsgExtendet.ToString());
                        ResultSec_Obj_l = null;
                        BOMCompairResults_Obj_l.BOM103_Xml_Files_Obj.CopyResultData(BOMCompairResults_Obj_l.BOM101_Xml_1Pre_Obj);
                    }
                    else
                    {
                        // A missing pre file is also noted on BOM110. BOM101 gets only the warning
                        // flag here; its result code is left as it was.
                        BOMCompairResults_Obj_l.BOM110_BH_IR_Puid.ResMsg = "BOM.xml pre does not exist in archiv";
                        var argResultSec_Obj_l = BOMCompairResults_Obj_l.BOM101_Xml_1Pre_Obj;
                        JobManagerResultSections.ResultSec_cls ResultSec_Obj_l;
                        ResultSec_Obj_l = argResultSec_Obj_l;
                        // argResultSec_Obj_l and ResultSec_Obj_l refer to the same section, so the
                        // flag and the message both land on BOM101.
                        argResultSec_Obj_l.ResHasWRN = true;
                        ResultSec_Obj_l.ResMsg = "fnf in archiv";
                        ResultSec_Obj_l.ResMsgExtendet.AppendLine($"{ResultSec_Obj_l.ResMsg}:{Xml_1pre_DPNE_p}");
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "BOM.xml pre", ResultSec_Obj_l.ResMsgExtendet.ToString());
                        ResultSec_Obj_l = null;
                    }
                    JobManagerResultSections.ResultSec_cls ResultSec_Obj_l2;
                    // An existing post file only gets the message ff. A missing one sets BOM102 to
                    // its error code and is printed at warning level.
                    if (File.Exists(Xml_2post_DPNE_p))
                    {
                        ResultSec_Obj_l2 = BOMCompairResults_Obj_l.BOM102_Xml_2Post_Obj;
                        ResultSec_Obj_l2.ResMsg = "ff";
                        ResultSec_Obj_l2.ResMsgExtendet.AppendLine($"{ResultSec_Obj_l2.ResMsg} in:{Xml_2post_DPNE_p}");
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, ResultSec_Obj_l2.Key, ResultSec_Obj_l2.ResMsgExtendet.ToString());
                        ResultSec_Obj_l2 = null;
                    }
                    else
                    {
                        ResultSec_Obj_l2 = BOMCompairResults_Obj_l.BOM102_Xml_2Post_Obj;
                        ResultSec_Obj_l2.ResCode_SetTo_ResCodeOnError();
                        ResultSec_Obj_l2.ResMsg = "fnf";
                        ResultSec_Obj_l2.ResMsgExtendet.AppendLine($"{ResultSec_Obj_l2.ResMsg} in:{Xml_2post_DPNE_p}");
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintWRN, ResultSec_Obj_l2.Key, ResultSec_Obj_l2.ResMsgExtendet.ToString());
                        ResultSec_Obj_l2 = null;
                    }
                    JobManagerResultSections.ResultSec_cls ResultSec_Obj_l3;
                    // Which branch runs depends on the ResOk values of BOM101 and BOM102 after the
                    // steps above. Only the branch with both true reads the XML files and runs the
                    // field comparison. The branch with a missing pre file and an existing post
                    // file is the only one that sets BOM103's error code; the other non-OK cases
                    // carry WRN text only.
                    if ((!BOMCompairResults_Obj_l.BOM101_Xml_1Pre_Obj.ResOk & !BOMCompairResults_Obj_l.BOM102_Xml_2Post_Obj.ResOk))
                    {
                        ResultSec_Obj_l3 = BOMCompairResults_Obj_l.BOM103_Xml_Files_Obj;
                        ResultSec_Obj_l3.ResMsg = "WRN fnf:BOM_1pre.xml-fnf:BOM_2post.xml";
                        ResultSec_Obj_l3.ResMsgExtendet.AppendLine($"fnf:BOM_1pre.xml in Archiv:{Xml_1pre_DPNE_p}");
                        ResultSec_Obj_l3.ResMsgExtendet.AppendLine($"fnf:BOM_2post.xml in......:{Xml_2post_DPNE_p}");
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintWRN, $"{ResultSec_Obj_l3.SecDescShort}", $"{ResultSec_Obj_l3.ResMsg}");
                        ResultSec_Obj_l3 = null;
                    }
                    else if ((BOMCompairResults_Obj_l.BOM101_Xml_1Pre_Obj.ResOk & !BOMCompairResults_Obj_l.BOM102_Xml_2Post_Obj.ResOk))
                    {
                        ResultSec_Obj_l3 = BOMCompairResults_Obj_l.BOM103_Xml_Files_Obj;
                        ResultSec_Obj_l3.ResMsg = "WRN ff:BOM_1pre.xml-fnf:BOM_2post.xml";
                        ResultSec_Obj_l3.ResMsgExtendet.AppendLine($"ff.:BOM_1pre.xml in Archiv:{Xml_1pre_DPNE_p}");
                        ResultSec_Obj_l3.ResMsgExtendet.AppendLine($"fnf:BOM_2post.xml in......:{Xml_2post_DPNE_p}");
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintWRN, $"{ResultSec_Obj_l3.SecDescShort}", $"{ResultSec_Obj_l3.ResMsg}");
                        ResultSec_Obj_l3 = null;
                    }
                    else if ((!BOMCompairResults_Obj_l.BOM101_Xml_1Pre_Obj.ResOk & BOMCompairResults_Obj_l.BOM102_Xml_2Post_Obj.ResOk))
                    {
                        ResultSec_Obj_l3 = BOMCompairResults_Obj_l.BOM103_Xml_Files_Obj;
                        ResultSec_Obj_l3.ResCode_SetTo_ResCodeOnError();
                        ResultSec_Obj_l3.ResMsg = "ERR fnf:BOM_1pre.xml-ff:BOM_2post.xml";
                        ResultSec_Obj_l3.ResMsgExtendet.AppendLine($"fnf:BOM_1pre.xml in Archiv:{Xml_1pre_DPNE_p}");
                        ResultSec_Obj_l3.ResMsgExtendet.AppendLine($"ff.:BOM_2post.xml in......:{Xml_2post_DPNE_p}");
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, $"{ResultSec_Obj_l3.SecDescShort}", $"{ResultSec_Obj_l3.ResMsg}");
                        ResultSec_Obj_l3 = null;
                    }
                    else if ((BOMCompairResults_Obj_l.BOM101_Xml_1Pre_Obj.ResOk & BOMCompairResults_Obj_l.BOM102_Xml_2Post_Obj.ResOk))
                    {
                        ResultSec_Obj_l3 = BOMCompairResults_Obj_l.BOM103_Xml_Files_Obj;
                        ResultSec_Obj_l3.ResMsg = "OK ff:BOM_1pre.xml-ff:BOM_2post.xml";
                        ResultSec_Obj_l3.ResMsgExtendet.AppendLine($"ff:BOM_1pre.xml in Archiv:{Xml_1pre_DPNE_p}");
                        ResultSec_Obj_l3.ResMsgExtendet.AppendLine($"ff:BOM_2post.xml in......:{Xml_2post_DPNE_p}");
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, $"{ResultSec_Obj_l3.SecDescShort}", $"{ResultSec_Obj_l3.ResMsg}");
                        ResultSec_Obj_l3 = null;
                        // Both files are parsed in full here. A parse failure throws and goes to
                        // the catch below.
                        VALSALOR.PlmJobManager.JobServer.BOMData_cls BOMData1_pre_30em = BOMData_cls.ReadFromXml(Xml_1pre_DPNE_p);
                        VALSALOR.PlmJobManager.JobServer.BOMData_cls BOMData2_post_35em = BOMData_cls.ReadFromXml(Xml_2post_DPNE_p);
                        // BOMCompairRun fills the same results object passed by ref and returns
                        // it. From this point the static current-results field also points to it.
                        BOMCompairResults_Obj_l = BOMCompairRun(ref BOMData1_pre_30em, ref BOMData2_post_35em, ref BOMCompairResults_Obj_l);
                    }
                }
                else if (ObjectData_Obj.ObjectUgMaster_Type.Equals(VALSALOR.PlmJobManager.JobServer.MyAppl_Standards.GlobalConstants.ObjectUgMaster_Type.SP.ToString()))
                {
                    BOMCompairResults_Obj_l.BOM110_BH_IR_Puid.ResMsg = "Not req. for SP";
                }
                else if (!(ObjectData_Obj.ObjectType.Equals(VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesCLI_Enum.IdeasAssembly.ToString()) | ObjectData_Obj.ObjectType.Equals(VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesCLI_Enum.ProCyretix.ToString())))
                {
                    BOMCompairResults_Obj_l.BOM110_BH_IR_Puid.ResMsg = $"Not req. for Type:{ObjectData_Obj.ObjectType}";
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                // The catch sets BOM103's error code and puts ERR plus that code into ResMsg. The
                // exception text goes into the extended message, and the file pair is printed.
                BOMCompairResults_Obj_l.BOM103_Xml_Files_Obj.ResCode_SetTo_ResCodeOnError();
                BOMCompairResults_Obj_l.BOM103_Xml_Files_Obj.ResMsg = $"ERR {BOMCompairResults_Obj_l.BOM103_Xml_Files_Obj.ResCodeOnError}";
                BOMCompairResults_Obj_l.BOM103_Xml_Files_Obj.ResMsgExtendet.AppendLine($"ERR on BOM compare:{ex.Message}");
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, $"ERROR on BOM compare {Xml_1pre_DPNE_p} / {Xml_2post_DPNE_p}" + Environment.NewLine + $",{ex.Message}");
                ProjectData.ClearProjectError();
            }
            return BOMCompairResults_Obj_l;
        }

        /// <summary>
        /// Returns the first note in the list whose Name equals the given note's Name, or null if
        /// none does. String.Equals here is ordinal and case-sensitive. The list is not changed;
        /// removing a matched note is left to the caller.
        /// </summary>
        public static VALSALOR.PlmJobManager.JobServer.BOMLine_OcN_cls BOMCompairFindOCN_ref(VALSALOR.PlmJobManager.JobServer.BOMLine_OcN_cls BOMLine_OcN_p, List<VALSALOR.PlmJobManager.JobServer.BOMLine_OcN_cls> BOMLine_OcNs_p)
        {
            VALSALOR.PlmJobManager.JobServer.BOMLine_OcN_cls resultBOMLine_OcN_l = null;
            foreach (VALSALOR.PlmJobManager.JobServer.BOMLine_OcN_cls ocn_h in BOMLine_OcNs_p)
            {
                if (ocn_h.Name.Equals(BOMLine_OcN_p.Name))
                {
                    resultBOMLine_OcN_l = ocn_h;
                    break;
                }
            }
            return resultBOMLine_OcN_l;
        }

        /// <summary>
        /// Searches the post BOM lines for the partner of one pre line, using the given method, and
        /// returns the first match in list order or null. On a match, the name of the method that
        /// actually matched is written to BOMLinefindMethod_p. Without a match that argument keeps
        /// its incoming value.
        /// </summary>
        public static VALSALOR.PlmJobManager.JobServer.BOMLine_cls BOMCompairFindBOMLine_Ref(VALSALOR.PlmJobManager.JobServer.BOMData_cls BOMData_p, VALSALOR.PlmJobManager.JobServer.BOMLine_cls BOMLine_p, VALSALOR.PlmJobManager.JobServer.BOMCompairBOMRefFindMethode_Enum BOMCompairBOMRefFindMethode_p, ref string BOMLinefindMethod_p)
        {
            VALSALOR.PlmJobManager.JobServer.BOMLine_cls result = null;
            bool refFound_l = false;
            foreach (VALSALOR.PlmJobManager.JobServer.BOMLine_cls BOMLine_h in BOMData_p.BOMLines_Obj.BOMLines)
            {
                // result tracks the line under test. After a full loop without a match it
                // therefore holds the last line visited, which the check after the loop resets to
                // null.
                result = BOMLine_h;
                switch (BOMCompairBOMRefFindMethode_p)
                {
                    case VALSALOR.PlmJobManager.JobServer.BOMCompairBOMRefFindMethode_Enum.M1_byBOMPuid:
                        {
                            // M1_byBOMPuid Only BOML_OcN_ptt_puid is compaired; if found --> OK; not --> 
                            refFound_l = BOMLine_h.BOML_OcN_ptt_puid.Equals(BOMLine_p.BOML_OcN_ptt_puid);
                            if (refFound_l)
                            {
                                BOMLinefindMethod_p = VALSALOR.PlmJobManager.JobServer.BOMCompairBOMRefFindMethode_Enum.M1_byBOMPuid.ToString();
                            }
                            break;
                        }
                    case VALSALOR.PlmJobManager.JobServer.BOMCompairBOMRefFindMethode_Enum.M2_byBOMData:
                        {
                            // M2_byBOMData Liste der Compair Properties; if found(all)=> OK; not --> 
                            int BOML_order_no_Pre_l = -1;
                            int BOML_order_no_Post_l = -1;
                            // Order numbers default to -1 and are parsed only when both lines have
                            // one. If either is missing, both stay -1 and count as equal. Example:
                            // pre 10 and post empty give -1 == -1, so the match rests on the
                            // revision puid and Pseq alone.
                            if (BOMLine_h.BOML_order_no.HasValue & BOMLine_p.BOML_order_no.HasValue)
                            {
                                int.TryParse(BOMLine_h.BOML_order_no.ToString(), out BOML_order_no_Pre_l);
                                int.TryParse(BOMLine_p.BOML_order_no.ToString(), out BOML_order_no_Post_l);
                            }
                            // A pair matches only when the item-revision puid, Pseq and order
                            // number all agree. Any one difference rejects the line.
                            refFound_l = BOMLine_h.IR_Obj.ir_puid.Equals(BOMLine_p.IR_Obj.ir_puid) & BOMLine_h.Pseq.Equals(BOMLine_p.Pseq) & (BOML_order_no_Pre_l == BOML_order_no_Post_l);
                            if (refFound_l)
                            {
                                BOMLinefindMethod_p = VALSALOR.PlmJobManager.JobServer.BOMCompairBOMRefFindMethode_Enum.M2_byBOMData.ToString();
                            }
                            break;
                        }
                    // Both tests are tried on each candidate line before the next line is checked;
                    // there are not two passes over the list. So a line matching only by BOM data
                    // that comes earlier in the list wins over a later line that matches by puid.
                    case VALSALOR.PlmJobManager.JobServer.BOMCompairBOMRefFindMethode_Enum.M3_byAutomation:
                        {
                            // M3_byAutomation: M1_byBOMPuid first, then M2_byBOMData
                            refFound_l = BOMLine_h.BOML_OcN_ptt_puid.Equals(BOMLine_p.BOML_OcN_ptt_puid);
                            if (refFound_l)
                            {
                                // Records M1 rather than M3, so the log shows which test actually
                                // matched.
                                BOMLinefindMethod_p = VALSALOR.PlmJobManager.JobServer.BOMCompairBOMRefFindMethode_Enum.M1_byBOMPuid.ToString();
                            }
                            // The BOM-data test runs for this same line only after its puid test
                            // failed.
                            if ((refFound_l == false))
                            {
                                int BOML_order_no_Pre_l = -1;
                                int BOML_order_no_Post_l = -1;
                                if (BOMLine_h.BOML_order_no.HasValue & BOMLine_p.BOML_order_no.HasValue)
                                {
                                    int.TryParse(BOMLine_h.BOML_order_no.ToString(), out BOML_order_no_Pre_l);
                                    int.TryParse(BOMLine_p.BOML_order_no.ToString(), out BOML_order_no_Post_l);
                                }
                                refFound_l = BOMLine_h.IR_Obj.ir_puid.Equals(BOMLine_p.IR_Obj.ir_puid) & BOMLine_h.Pseq.Equals(BOMLine_p.Pseq) & (BOML_order_no_Pre_l == BOML_order_no_Post_l);
                                if (refFound_l)
                                {
                                    // Records M2 when the pair was found by the fallback test.
                                    BOMLinefindMethod_p = VALSALOR.PlmJobManager.JobServer.BOMCompairBOMRefFindMethode_Enum.M2_byBOMData.ToString();
                                }
                            }
                            break;
                        }
                }
                if (refFound_l)
                {
                    break;
                }
            }
            // An enum value without a case never sets refFound_l, so for such a value the method
            // always returns null.
            if (!refFound_l)
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Reads the check-box settings. It tries the settings file named in the CB config XML
        /// first and the direct settings file second, and returns a default Settings_cls if neither
        /// can be read. Names in both global parameters that are not existing files are resolved
        /// against the 02-BinClient.Custom folder under %JobMgr_Root_DP%, and the resolved path is
        /// written back into CLAGlobal.Instance.
        /// </summary>
        private static JobManager.CmdTools.CheckBox.Settings_cls CBSettingsGet()
        {
            JobManager.CmdTools.CheckBox.Settings_cls results = new CheckBox.Settings_cls();
            VALSALOR.Tools.JF_ObjectSerialization_cls ObjectSerializationObj_l = new VALSALOR.Tools.JF_ObjectSerialization_cls();
            // Expands the environment variable. The result is checked with Directory.Exists before
            // it is used to build any path.
            var JobMgr_Root_DP_l = VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%JobMgr_Root_DP%");
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "check Dir JobMgr_Root_DP", JobMgr_Root_DP_l, true, "");
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "value Paramter -CBConfigXml", CLAGlobal.Instance.CBConfigXml, true, "");
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "value Paramter -CB_Setting_DPNE", CLAGlobal.Instance.CB_Setting_DPNE, true, "");
            try
            {
                // Only a name that is not already an existing file is rebased. Path.Combine
                // returns its second argument unchanged when that argument is rooted, so an
                // absolute path that does not exist stays as it is.
                if ((File.Exists(CLAGlobal.Instance.CBConfigXml) == false) && Directory.Exists(JobMgr_Root_DP_l))
                {
                    string tempCB_Setting = Path.Combine(JobMgr_Root_DP_l, "02-BinClient.Custom");
                    CLAGlobal.Instance.CBConfigXml = Path.Combine(tempCB_Setting, CLAGlobal.Instance.CBConfigXml);
                }
                if (File.Exists(CLAGlobal.Instance.CBConfigXml))
                {
                    var CBConfigObj_l0 = new CheckBoxConfigSettings.CBConfig_Settings_cls();
                    CBConfigObj_l0.LoadSettings(CLAGlobal.Instance.CBConfigXml, ref CBConfigObj_l0);
                    // The settings file named in the config is looked up in the directory of the
                    // config file itself.
                    string CBSettingsFilepathDPFN_l = Path.Combine(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(CLAGlobal.Instance.CBConfigXml), CBConfigObj_l0.CheckBoxSettingsXml);
                    if (System.IO.File.Exists(CBSettingsFilepathDPFN_l))
                    {
                        results = ObjectSerializationObj_l.ReadFromXML_DPNE<JobManager.CmdTools.CheckBox.Settings_cls>(CBSettingsFilepathDPFN_l);
                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "CB settings readed from file", CBSettingsFilepathDPFN_l);
                        // Returns early, so the direct settings file is not read when the config
                        // route succeeds. If the config exists but its settings file does not, the
                        // direct route below is still tried.
                        return results;
                    }
                }
                if (File.Exists(CLAGlobal.Instance.CB_Setting_DPNE) == false && Directory.Exists(JobMgr_Root_DP_l))
                {
                    string tempCB_Setting = Path.Combine(JobMgr_Root_DP_l, "02-BinClient.Custom");
                    // Same rebasing as for the config path, applied to the direct settings
                    // parameter and stored back globally.
                    CLAGlobal.Instance.CB_Setting_DPNE = Path.Combine(tempCB_Setting, CLAGlobal.Instance.CB_Setting_DPNE);
                }
                // If this file is missing too, the default object created at the start is
                // returned.
                if (File.Exists(CLAGlobal.Instance.CB_Setting_DPNE))
                {
                    results = ObjectSerializationObj_l.ReadFromXML_DPNE<JobManager.CmdTools.CheckBox.Settings_cls>(CLAGlobal.Instance.CB_Setting_DPNE);
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "CB settings readed from file", CLAGlobal.Instance.CB_Setting_DPNE);
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere is only printed. results keeps the last value assigned,
                // which is the default object unless a read completed.
                ProjectData.SetProjectError(ex);
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "Err on getting CB settings", $"{ex.Message}");
                ProjectData.ClearProjectError();
            }
            return results;
        }

        /// <summary>
        /// Compares a pre BOM and a post BOM and fills the given results object, creating one if
        /// null is passed. The same object is returned and is also left in the static
        /// current-results field. Header values are checked first; then each pre line is paired
        /// with a post line and their values, transformation terms and occurrence notes are
        /// compared. The post data is consumed: matched post lines and notes are removed from
        /// BOMData2_post_p, and entity-handle note values are rewritten on both sides.
        /// CheckFromSiteId false skips the site-id check.
        /// </summary>
        public static JobManager.CmdTools.BOMCompairResults_cls BOMCompairRun(ref VALSALOR.PlmJobManager.JobServer.BOMData_cls BOMData1_pre_p, ref VALSALOR.PlmJobManager.JobServer.BOMData_cls BOMData2_post_p, [Optional][DefaultParameterValue(null)] ref JobManager.CmdTools.BOMCompairResults_cls BOMCompairResults_Obj_p, bool CheckFromSiteId = true)
        {
            VALSALOR.PlmJobManager.JobServer.BOMLine_cls BOMLine_Ref_l = null;
            VALSALOR.PlmJobManager.JobServer.BOMLines_cls BOMLinesWithoutRef_pre_l = new VALSALOR.PlmJobManager.JobServer.BOMLines_cls();
            VALSALOR.PlmJobManager.JobServer.BOMLines_cls BOMLinesWithoutRef_post_l = new VALSALOR.PlmJobManager.JobServer.BOMLines_cls();
            VALSALOR.PlmJobManager.JobServer.BOMLine_OcN_cls BOMLine_OcN_compareToResult_l = null;
            var AddOCNs_l = new List<VALSALOR.PlmJobManager.JobServer.BOMLine_OcN_cls>();
            int BOMLinesCount_l = 0;
            // Number of pre lines, taken before the loop. It is the total in the n/total progress
            // text of each logged pair.
            int BOMLinesToCompairCount_l = BOMData1_pre_p.BOMLines_Obj.BOMLines.Count;
            // The first call loads the settings under the lock. Every later call, from any
            // instance, reuses the cached object.
            lock (_CheckBoxSettingsLock)
            {
                if (!_CheckBoxSettingsLoaded)
                {
                    _CheckBoxSettingsLoaded = true;
                    _CheckBoxSettingsCached = CBSettingsGet();
                }
            }
            // Read after the lock is released. By then the caller that loaded the settings has
            // assigned the cache inside the lock.
            var CheckBox_Settings_Obj_l = _CheckBoxSettingsCached;
            if (BOMCompairResults_Obj_p == null)
            {
                BOMCompairResults_Obj_p = new JobManager.CmdTools.BOMCompairResults_cls();
            }
            // Must be set before the first BOMValueCompairAndResultSet call, which looks up and
            // adds classified sections through this static field. Runs on several threads would
            // all use this one field.
            BOMCompairResultsObjCurrent_p = BOMCompairResults_Obj_p;
            JobManager.CmdTools.BOMCompairResults_cls BOMCompairResult_Obj_l = BOMCompairResultsObjCurrent_p;
            // The last-modified info is written only when both headers carry a date; otherwise
            // BOM109 is left as it was. Dates are formatted as day.month.year with a 24-hour time.
            if (BOMData1_pre_p.BOMHeader_Obj.LastModDateTime.HasValue && BOMData2_post_p.BOMHeader_Obj.LastModDateTime.HasValue)
            {
                BOMCompairResult_Obj_l.BOM109_BH_LastModDate.ResMsg = "BOM.IR last mod date INFO";
                BOMCompairResult_Obj_l.BOM109_BH_LastModDate.ResMsgExtendet.Append($"{BOMCompairResult_Obj_l.BOM109_BH_LastModDate.ResMsg}{Environment.NewLine}pre :" + $"{BOMData1_pre_p.BOMHeader_Obj.LastModDateTime.Value.ToString("dd.MM.yyyy HH:mm:ss")}{Environment.NewLine}post:" + $"{BOMData2_post_p.BOMHeader_Obj.LastModDateTime.Value.ToString("dd.MM.yyyy HH:mm:ss")}");
            }
            // The header checks pass a fresh null local as extended target, so each result line is
            // appended to the compared section itself without the key prefix. No rules are passed
            // either, so plain equality decides OK or ERR.
            JobManagerResultSections.ResultSec_cls BOM110_BH_IR_Puid_Obj;
            BOMCompairResult_Obj_l.BOM110_BH_IR_Puid.ResMsg = "BOM.IR puid ";
            BOM110_BH_IR_Puid_Obj = BOMCompairResult_Obj_l.BOM110_BH_IR_Puid;
            object argValue1_p0 = BOMData1_pre_p.BOMHeader_Obj.fromIr.ir_puid;
            JobManagerResultSections.ResultSec_cls BOMData2_post_p_BOM110_BH_IR_Puid_Obj = null;
            object argValue2_p0 = BOMData2_post_p.BOMHeader_Obj.fromIr.ir_puid;
            // The helper never reassigns its ref arguments, so the write-back on the next line
            // stores the same section object.
            BOMValueCompairAndResultSet(ref BOM110_BH_IR_Puid_Obj, argValue1_p0, argValue2_p0, ref BOMData2_post_p_BOM110_BH_IR_Puid_Obj);
            BOMCompairResult_Obj_l.BOM110_BH_IR_Puid = BOM110_BH_IR_Puid_Obj;
            JobManagerResultSections.ResultSec_cls BOM122_BH_IR_IName_Obj;
            BOMCompairResult_Obj_l.BOM122_BH_IR_IName.ResMsg = "BOM.IR IName ";
            BOM122_BH_IR_IName_Obj = BOMCompairResult_Obj_l.BOM122_BH_IR_IName;
            object argValue1_p = BOMData1_pre_p.BOMHeader_Obj.fromIr.ItemName;
            JobManagerResultSections.ResultSec_cls BOMData2_post_p_BOM122_BH_IR_IName_Obj = null;
            object argValue2_p = BOMData2_post_p.BOMHeader_Obj.fromIr.ItemName;
            BOMValueCompairAndResultSet(ref BOM122_BH_IR_IName_Obj, argValue1_p, argValue2_p, ref BOMData2_post_p_BOM122_BH_IR_IName_Obj);
            BOMCompairResult_Obj_l.BOM122_BH_IR_IName = BOM122_BH_IR_IName_Obj;
            JobManagerResultSections.ResultSec_cls BOM123_BH_IR_Rev_Obj;
            BOMCompairResult_Obj_l.BOM123_BH_IR_Rev.ResMsg = "BOM.IR Rev ";
            BOM123_BH_IR_Rev_Obj = BOMCompairResult_Obj_l.BOM123_BH_IR_Rev;
            object argValue1_p2 = BOMData1_pre_p.BOMHeader_Obj.fromIr.Rev;
            JobManagerResultSections.ResultSec_cls BOMData2_post_p_BOM123_BH_IR_Rev_Obj = null;
            object argValue2_p2 = BOMData2_post_p.BOMHeader_Obj.fromIr.Rev;
            BOMValueCompairAndResultSet(ref BOM123_BH_IR_Rev_Obj, argValue1_p2, argValue2_p2, ref BOMData2_post_p_BOM123_BH_IR_Rev_Obj);
            BOMCompairResult_Obj_l.BOM123_BH_IR_Rev = BOM123_BH_IR_Rev_Obj;
            // The caller can turn off the site-id check; BOM124 is then left untouched.
            if (CheckFromSiteId)
            {
                JobManagerResultSections.ResultSec_cls BOM124_BH_IR_FromSiteId_Obj;
                BOMCompairResult_Obj_l.BOM124_BH_IR_FromSiteId.ResMsg = "BOM.IR FSiteId ";
                BOM124_BH_IR_FromSiteId_Obj = BOMCompairResult_Obj_l.BOM124_BH_IR_FromSiteId;
                object argValue1_p3 = BOMData1_pre_p.BOMHeader_Obj.fromIr.ObjectFromSiteID;
                JobManagerResultSections.ResultSec_cls BOMData2_post_p_BOM124_BH_IR_FromSiteId_Obj = null;
                object argValue2_p3 = BOMData2_post_p.BOMHeader_Obj.fromIr.ObjectFromSiteID;
                BOMValueCompairAndResultSet(ref BOM124_BH_IR_FromSiteId_Obj, argValue1_p3, argValue2_p3, ref BOMData2_post_p_BOM124_BH_IR_FromSiteId_Obj);
                BOMCompairResult_Obj_l.BOM124_BH_IR_FromSiteId = BOM124_BH_IR_FromSiteId_Obj;
            }
            JobManagerResultSections.ResultSec_cls BOM111_BH_PS_Obj;
            BOMCompairResult_Obj_l.BOM111_BH_PS_Obj.ResMsg = "BOM precise/imprecise ";
            BOM111_BH_PS_Obj = BOMCompairResult_Obj_l.BOM111_BH_PS_Obj;
            // Values are boxed to object. The helper picks the comparison by the runtime type of
            // the pre value, so both values must share that type.
            object argValue1_p4 = BOMData1_pre_p.BOMHeader_Obj.IsPrecise;
            JobManagerResultSections.ResultSec_cls BOMData2_post_p_BOM111_BH_PS_Obj = null;
            object argValue2_p4 = BOMData2_post_p.BOMHeader_Obj.IsPrecise;
            BOMValueCompairAndResultSet(ref BOM111_BH_PS_Obj, argValue1_p4, argValue2_p4, ref BOMData2_post_p_BOM111_BH_PS_Obj);
            BOMCompairResult_Obj_l.BOM111_BH_PS_Obj = BOM111_BH_PS_Obj;
            // Line counts are compared before the loop removes matched post lines, so these are
            // the original counts.
            BOMCompairResult_Obj_l.BOM112_BH_LC_Obj.ResMsg = "BOM lines count ";
            // Equal counts are OK and more pre lines than post lines is an error. More post lines
            // is OK only when the process mode is P2_CMM and an error otherwise. Example: pre 5
            // and post 7 give 'OK (pre:5<post:7)' under P2_CMM and 'ERR (pre:5<post:7)' in any
            // other mode.
            if ((BOMData1_pre_p.BOMLines_Obj.BOMLines.Count == BOMData2_post_p.BOMLines_Obj.BOMLines.Count))
            {
                JobManagerResultSections.ResultSec_cls lineCountSec_l = BOMCompairResult_Obj_l.BOM112_BH_LC_Obj;
                lineCountSec_l.ResMsg = lineCountSec_l.ResMsg + "OK";
                BOMCompairResult_Obj_l.BOM112_BH_LC_Obj.ResMsgExtendet.Append($"OK (pre:{BOMData1_pre_p.BOMLines_Obj.BOMLines.Count}=post:{BOMData2_post_p.BOMLines_Obj.BOMLines.Count})");
            }
            else if ((BOMData1_pre_p.BOMLines_Obj.BOMLines.Count > BOMData2_post_p.BOMLines_Obj.BOMLines.Count))
            {
                BOMCompairResult_Obj_l.BOM112_BH_LC_Obj.ResCode_SetTo_ResCodeOnError();
                JobManagerResultSections.ResultSec_cls lineCountSec_l = BOMCompairResult_Obj_l.BOM112_BH_LC_Obj;
                lineCountSec_l.ResMsg = lineCountSec_l.ResMsg + "ERR";
                BOMCompairResult_Obj_l.BOM112_BH_LC_Obj.ResMsgExtendet.Append($"ERR (pre:{BOMData1_pre_p.BOMLines_Obj.BOMLines.Count}>post:{BOMData2_post_p.BOMLines_Obj.BOMLines.Count})");
            }
            else if ((CLAGlobal.Instance.BOMCompairForProcess_Enum == VALSALOR.PlmJobManager.JobServer.BOMCompairForProcess_Enum.P2_CMM))
            {
                JobManagerResultSections.ResultSec_cls lineCountSec_l = BOMCompairResult_Obj_l.BOM112_BH_LC_Obj;
                lineCountSec_l.ResMsg = lineCountSec_l.ResMsg + "OK";
                BOMCompairResult_Obj_l.BOM112_BH_LC_Obj.ResMsgExtendet.Append($"OK (pre:{BOMData1_pre_p.BOMLines_Obj.BOMLines.Count}<post:{BOMData2_post_p.BOMLines_Obj.BOMLines.Count})");
            }
            else
            {
                JobManagerResultSections.ResultSec_cls lineCountSec_l = BOMCompairResult_Obj_l.BOM112_BH_LC_Obj;
                lineCountSec_l.ResMsg = lineCountSec_l.ResMsg + "ERR";
                BOMCompairResult_Obj_l.BOM112_BH_LC_Obj.ResCode_SetTo_ResCodeOnError();
                BOMCompairResult_Obj_l.BOM112_BH_LC_Obj.ResMsgExtendet.Append($"ERR (pre:{BOMData1_pre_p.BOMLines_Obj.BOMLines.Count}<post:{BOMData2_post_p.BOMLines_Obj.BOMLines.Count})");
            }
            BOMCompairResult_Obj_l = null;
            // Preset so BOM116 reads OK when there are no pre lines. The Pseq comparison of each
            // pair overwrites this message.
            BOMCompairResults_Obj_p.BOM116_BL_SqNr_Obj.ResMsg = "OK";
            // Each pre line is paired with the first post line found by the configured method. A
            // matched post line is removed at the end of the iteration, so each post line can
            // serve only one pre line.
            foreach (VALSALOR.PlmJobManager.JobServer.BOMLine_cls BOMLine_Obj in BOMData1_pre_p.BOMLines_Obj.BOMLines)
            {
                BOMLinesCount_l += 1;
                string BOMLinefindMethod_l = "";
                // BOMLinefindMethod_l starts empty for each line and receives the name of the
                // method that matched.
                BOMLine_Ref_l = BOMCompairFindBOMLine_Ref(BOMData2_post_p, BOMLine_Obj, CLAGlobal.Instance.BOMCompairBOMRefFindMethode_Enum, ref BOMLinefindMethod_l);
                if (BOMLine_Ref_l != null)
                {
                    JobManagerResultSections.ResultSec_cls ResultSec_Obj_l = BOMCompairResults_Obj_p.BOM115_BL_Info_Obj;
                    // A separator of 90 dashes and the texts of the pre and post lines head each
                    // pair in the BOM115 log. The counts are right-aligned to width 2, for example
                    // '( 3/12)'.
                    ResultSec_Obj_l.ResMsgExtendet.AppendLine($"{Strings.StrDup(90, '-')}");
                    ResultSec_Obj_l.ResMsgExtendet.AppendLine(VALSALOR.Tools.StringFormatForOutput.ObjectText("Compair BOMLine", $"({BOMLinesCount_l,2}/{BOMLinesToCompairCount_l,2}) -//- used find Methode:{BOMLinefindMethod_l}", 34));
                    ResultSec_Obj_l.ResMsgExtendet.AppendLine(VALSALOR.Tools.StringFormatForOutput.ObjectText("BOMLine pre", $"{BOMLine_Obj.ForOutput}", 34));
                    ResultSec_Obj_l.ResMsgExtendet.AppendLine(VALSALOR.Tools.StringFormatForOutput.ObjectText("BOMLine post", $"{BOMLine_Ref_l.ForOutput}", 34));
                    // All comparisons below follow one pattern. The field section is the status
                    // target, BOM115 is the extended target so each log line carries the field
                    // key, and a rule list from the settings decides classification. Each value is
                    // then written back to its section, which again stores the same objects.
                    var pre_c = BOMCompairResults_Obj_p;
                    JobManagerResultSections.ResultSec_cls ooRef = pre_c.BOM119_BL_ItemName;
                    var argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    JobManagerResultSections.ResultSec_cls ResultSec_Obj_l2;
                    // Item name, item puid, revision and Pseq are compared for every pair, even
                    // when some of them were used to find it.
                    string argValue1_p5 = BOMLine_Obj.IR_Obj.ItemName;
                    string argValue2_p5 = BOMLine_Ref_l.IR_Obj.ItemName;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p5, argValue2_p5, ref argResMsg3_p0, CheckBox_Settings_Obj_l.BOMLineProp_ResRules, pre_c.BOM119_BL_ItemName.Key);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM119_BL_ItemName = ooRef;
                    ooRef = pre_c.BOM120_BL_ItemPUID;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    string argValue1_p6 = BOMLine_Obj.IR_Obj.i_puid;
                    string argValue2_p6 = BOMLine_Ref_l.IR_Obj.i_puid;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p6, argValue2_p6, ref argResMsg3_p0, CheckBox_Settings_Obj_l.BOMLineProp_ResRules, pre_c.BOM120_BL_ItemPUID.Key);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM120_BL_ItemPUID = ooRef;
                    ooRef = pre_c.BOM121_BL_Rev;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    string argValue1_p7 = BOMLine_Obj.IR_Obj.Rev;
                    string argValue2_p7 = BOMLine_Ref_l.IR_Obj.Rev;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p7, argValue2_p7, ref argResMsg3_p0, CheckBox_Settings_Obj_l.BOMLineProp_ResRules, pre_c.BOM121_BL_Rev.Key);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM121_BL_Rev = ooRef;
                    ooRef = pre_c.BOM116_BL_SqNr_Obj;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    // Pseq reports to BOM116, which was preset to OK above, so the result of the
                    // last pair decides its message.
                    string argValue1_p8 = BOMLine_Obj.Pseq;
                    string argValue2_p8 = BOMLine_Ref_l.Pseq;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p8, argValue2_p8, ref argResMsg3_p0, CheckBox_Settings_Obj_l.BOMLineProp_ResRules, pre_c.BOM116_BL_SqNr_Obj.Key);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM116_BL_SqNr_Obj = ooRef;
                    // The note puid is compared only when lines are not paired by M1. Under M1 the
                    // pair was found by that very puid, so the values are equal by construction.
                    // Under M3 it is compared even when the pair came from the puid test.
                    if ((CLAGlobal.Instance.BOMCompairBOMRefFindMethode_Enum != VALSALOR.PlmJobManager.JobServer.BOMCompairBOMRefFindMethode_Enum.M1_byBOMPuid))
                    {
                        // M1_byBOMPuid Only BOML_OcN_ptt_puid is compaired; if found --> OK; not --> 
                        ooRef = pre_c.BOM117_BL_OcNPuid_Obj;
                        argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                        string argValue1_p9 = BOMLine_Obj.BOML_OcN_ptt_puid;
                        string argValue2_p9 = BOMLine_Ref_l.BOML_OcN_ptt_puid;
                        BOMValueCompairAndResultSet(ref ooRef, argValue1_p9, argValue2_p9, ref argResMsg3_p0, CheckBox_Settings_Obj_l.BOMLineProp_ResRules, pre_c.BOM117_BL_OcNPuid_Obj.Key);
                        ResultSec_Obj_l2 = argResMsg3_p0;
                        pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                        pre_c.BOM117_BL_OcNPuid_Obj = ooRef;
                    }
                    // Quantity and the transformation terms are passed as object. The helper
                    // applies delta-range and number rules only when the boxed pre value is a
                    // double or an int.
                    ooRef = pre_c.BOM125_qty_val;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    object argValue1_p10 = BOMLine_Obj.BOML_qty_val;
                    object argValue2_p10 = BOMLine_Ref_l.BOML_qty_val;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p10, argValue2_p10, ref argResMsg3_p0, CheckBox_Settings_Obj_l.BOMLineProp_ResRules, pre_c.BOM125_qty_val.Key);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM125_qty_val = ooRef;
                    // The nine rotation terms use the rotation rule list, and the three per terms,
                    // three tra terms and invscale use the transformation rule list. None of them
                    // passes a rule key name, so the helper passes null as its key.
                    ooRef = pre_c.BOM126_trf_rot00;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    object argValue1_p11 = BOMLine_Obj.BOML_trf_rot00;
                    object argValue2_p11 = BOMLine_Ref_l.BOML_trf_rot00;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p11, argValue2_p11, ref argResMsg3_p0, CheckBox_Settings_Obj_l.TM_rotation_ResultClassiRules);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM126_trf_rot00 = ooRef;
                    ooRef = pre_c.BOM127_trf_rot01;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    object argValue1_p12 = BOMLine_Obj.BOML_trf_rot01;
                    object argValue2_p12 = BOMLine_Ref_l.BOML_trf_rot01;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p12, argValue2_p12, ref argResMsg3_p0, CheckBox_Settings_Obj_l.TM_rotation_ResultClassiRules);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM127_trf_rot01 = ooRef;
                    ooRef = pre_c.BOM128_trf_rot02;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    object argValue1_p13 = BOMLine_Obj.BOML_trf_rot02;
                    object argValue2_p13 = BOMLine_Ref_l.BOML_trf_rot02;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p13, argValue2_p13, ref argResMsg3_p0, CheckBox_Settings_Obj_l.TM_rotation_ResultClassiRules);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM128_trf_rot02 = ooRef;
                    ooRef = pre_c.BOM129_trf_rot10;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    object argValue1_p14 = BOMLine_Obj.BOML_trf_rot10;
                    object argValue2_p14 = BOMLine_Ref_l.BOML_trf_rot10;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p14, argValue2_p14, ref argResMsg3_p0, CheckBox_Settings_Obj_l.TM_rotation_ResultClassiRules);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM129_trf_rot10 = ooRef;
                    ooRef = pre_c.BOM130_trf_rot11;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    object argValue1_p15 = BOMLine_Obj.BOML_trf_rot11;
                    object argValue2_p15 = BOMLine_Ref_l.BOML_trf_rot11;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p15, argValue2_p15, ref argResMsg3_p0, CheckBox_Settings_Obj_l.TM_rotation_ResultClassiRules);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM130_trf_rot11 = ooRef;
                    ooRef = pre_c.BOM131_trf_rot12;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    object argValue1_p16 = BOMLine_Obj.BOML_trf_rot12;
                    object argValue2_p16 = BOMLine_Ref_l.BOML_trf_rot12;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p16, argValue2_p16, ref argResMsg3_p0, CheckBox_Settings_Obj_l.TM_rotation_ResultClassiRules);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM131_trf_rot12 = ooRef;
                    ooRef = pre_c.BOM132_trf_rot20;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    object argValue1_p17 = BOMLine_Obj.BOML_trf_rot20;
                    object argValue2_p17 = BOMLine_Ref_l.BOML_trf_rot20;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p17, argValue2_p17, ref argResMsg3_p0, CheckBox_Settings_Obj_l.TM_rotation_ResultClassiRules);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM132_trf_rot20 = ooRef;
                    ooRef = pre_c.BOM133_trf_rot21;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    object argValue1_p18 = BOMLine_Obj.BOML_trf_rot21;
                    object argValue2_p18 = BOMLine_Ref_l.BOML_trf_rot21;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p18, argValue2_p18, ref argResMsg3_p0, CheckBox_Settings_Obj_l.TM_rotation_ResultClassiRules);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM133_trf_rot21 = ooRef;
                    ooRef = pre_c.BOM134_trf_rot22;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    object argValue1_p19 = BOMLine_Obj.BOML_trf_rot22;
                    object argValue2_p19 = BOMLine_Ref_l.BOML_trf_rot22;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p19, argValue2_p19, ref argResMsg3_p0, CheckBox_Settings_Obj_l.TM_rotation_ResultClassiRules);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM134_trf_rot22 = ooRef;
                    ooRef = pre_c.BOM135_trf_per0;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    object argValue1_p20 = BOMLine_Obj.BOML_trf_per0;
                    object argValue2_p20 = BOMLine_Ref_l.BOML_trf_per0;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p20, argValue2_p20, ref argResMsg3_p0, CheckBox_Settings_Obj_l.TM_transforamtion_ResultClassiRules);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM135_trf_per0 = ooRef;
                    ooRef = pre_c.BOM136_trf_per1;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    object argValue1_p21 = BOMLine_Obj.BOML_trf_per1;
                    object argValue2_p21 = BOMLine_Ref_l.BOML_trf_per1;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p21, argValue2_p21, ref argResMsg3_p0, CheckBox_Settings_Obj_l.TM_transforamtion_ResultClassiRules);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM136_trf_per1 = ooRef;
                    ooRef = pre_c.BOM137_trf_per2;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    object argValue1_p22 = BOMLine_Obj.BOML_trf_per2;
                    object argValue2_p22 = BOMLine_Ref_l.BOML_trf_per2;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p22, argValue2_p22, ref argResMsg3_p0, CheckBox_Settings_Obj_l.TM_transforamtion_ResultClassiRules);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM137_trf_per2 = ooRef;
                    ooRef = pre_c.BOM138_trf_tra0;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    object argValue1_p23 = BOMLine_Obj.BOML_trf_tra0;
                    object argValue2_p23 = BOMLine_Ref_l.BOML_trf_tra0;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p23, argValue2_p23, ref argResMsg3_p0, CheckBox_Settings_Obj_l.TM_transforamtion_ResultClassiRules);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM138_trf_tra0 = ooRef;
                    ooRef = pre_c.BOM139_trf_tra1;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    object argValue1_p24 = BOMLine_Obj.BOML_trf_tra1;
                    object argValue2_p24 = BOMLine_Ref_l.BOML_trf_tra1;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p24, argValue2_p24, ref argResMsg3_p0, CheckBox_Settings_Obj_l.TM_transforamtion_ResultClassiRules);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM139_trf_tra1 = ooRef;
                    ooRef = pre_c.BOM140_trf_tra2;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    object argValue1_p25 = BOMLine_Obj.BOML_trf_tra2;
                    object argValue2_p25 = BOMLine_Ref_l.BOML_trf_tra2;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p25, argValue2_p25, ref argResMsg3_p0, CheckBox_Settings_Obj_l.TM_transforamtion_ResultClassiRules);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM140_trf_tra2 = ooRef;
                    ooRef = pre_c.BOM141_trf_invscale;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    object argValue1_p26 = BOMLine_Obj.BOML_trf_invscale;
                    object argValue2_p26 = BOMLine_Ref_l.BOML_trf_invscale;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p26, argValue2_p26, ref argResMsg3_p0, CheckBox_Settings_Obj_l.TM_transforamtion_ResultClassiRules);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM141_trf_invscale = ooRef;
                    // The reference designator, child item fields, occurrence name and type, and
                    // order number go back to the BOM-line property rules, each with its section
                    // key.
                    ooRef = pre_c.BOM142_ref_designator;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    string argValue1_p27 = BOMLine_Obj.BOML_ref_designator;
                    string argValue2_p27 = BOMLine_Ref_l.BOML_ref_designator;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p27, argValue2_p27, ref argResMsg3_p0, CheckBox_Settings_Obj_l.BOMLineProp_ResRules, pre_c.BOM142_ref_designator.Key);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM142_ref_designator = ooRef;
                    ooRef = pre_c.BOM143_child_itemu;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    // child_itemu is passed as a string and child_itemc as object. The helper
                    // handles each by its runtime type.
                    string argValue1_p28 = BOMLine_Obj.BOML_child_itemu;
                    string argValue2_p28 = BOMLine_Ref_l.BOML_child_itemu;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p28, argValue2_p28, ref argResMsg3_p0, CheckBox_Settings_Obj_l.BOMLineProp_ResRules, pre_c.BOM143_child_itemu.Key);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM143_child_itemu = ooRef;
                    ooRef = pre_c.BOM144_child_itemc;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    object argValue1_p29 = BOMLine_Obj.BOML_child_itemc;
                    object argValue2_p29 = BOMLine_Ref_l.BOML_child_itemc;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p29, argValue2_p29, ref argResMsg3_p0, CheckBox_Settings_Obj_l.BOMLineProp_ResRules, pre_c.BOM144_child_itemc.Key);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM144_child_itemc = ooRef;
                    ooRef = pre_c.BOM145_occurre_name;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    string argValue1_p30 = BOMLine_Obj.BOML_occurre_name;
                    string argValue2_p30 = BOMLine_Ref_l.BOML_occurre_name;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p30, argValue2_p30, ref argResMsg3_p0, CheckBox_Settings_Obj_l.BOMLineProp_ResRules, pre_c.BOM145_occurre_name.Key);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM145_occurre_name = ooRef;
                    ooRef = pre_c.BOM146_occurre_type;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    object argValue1_p31 = BOMLine_Obj.BOML_occurre_type;
                    object argValue2_p31 = BOMLine_Ref_l.BOML_occurre_type;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p31, argValue2_p31, ref argResMsg3_p0, CheckBox_Settings_Obj_l.BOMLineProp_ResRules, pre_c.BOM146_occurre_type.Key);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM146_occurre_type = ooRef;
                    ooRef = pre_c.BOM147_order_no;
                    argResMsg3_p0 = pre_c.BOM115_BL_Info_Obj;
                    // The order number is boxed from its nullable form, so a missing value arrives
                    // as null and takes the helper's null path. One-sided null is ERR, and both
                    // null is OK.
                    object argValue1_p32 = BOMLine_Obj.BOML_order_no;
                    object argValue2_p32 = BOMLine_Ref_l.BOML_order_no;
                    BOMValueCompairAndResultSet(ref ooRef, argValue1_p32, argValue2_p32, ref argResMsg3_p0, CheckBox_Settings_Obj_l.BOMLineProp_ResRules, pre_c.BOM147_order_no.Key);
                    ResultSec_Obj_l2 = argResMsg3_p0;
                    pre_c.BOM115_BL_Info_Obj = ResultSec_Obj_l2;
                    pre_c.BOM147_order_no = ooRef;
                    pre_c = null;
                    // Section that collects the note results. It is reset to BOM118 for each line
                    // and switches between BOM118 and BOM118UGN per note below.
                    var ocnResult_wk_l = BOMCompairResults_Obj_p.BOM118_BL_OcNs_Obj;
                    // With note checking disabled only the message is set. Notes are neither
                    // compared nor removed, but the post line is still removed below.
                    if (CLAGlobal.Instance.BOMCompairDoCompairOCN_do == false)
                    {
                        BOMCompairResults_Obj_p.BOM118_BL_OcNs_Obj.ResMsg = "check is disabled";
                    }
                    else
                    {
                        BOMCompairResults_Obj_p.BOM118_BL_OcNs_Obj.ResMsg = "check is enabled";
                        // Logged once per line, before that line's notes are processed.
                        BOMCompairResults_Obj_p.BOM115_BL_Info_Obj.ResMsgExtendet.AppendLine(VALSALOR.Tools.StringFormatForOutput.ObjectText($"{ocnResult_wk_l.Key}", $"- {BOMCompairResults_Obj_p.BOM118_BL_OcNs_Obj.ResMsg}", 34));
                        // Cleared for each line, so only notes of the current pre line are
                        // reported as missing in post.
                        AddOCNs_l.Clear();
                        string ocnResult_wkKeyOrg_l = ocnResult_wk_l.Key;
                        foreach (VALSALOR.PlmJobManager.JobServer.BOMLine_OcN_cls ocn_old_h in BOMLine_Obj.BOMLine_OcNs_Obj)
                        {
                            // A note named UG NAME, matched case-insensitively through ToUpper,
                            // reports to BOM118UGN. All other notes report to BOM118.
                            if (ocn_old_h.Name.ToUpper().Equals("UG NAME"))
                            {
                                ocnResult_wk_l = BOMCompairResults_Obj_p.BOM118UGN_BL_OcNs_Obj;
                                ocnResult_wkKeyOrg_l = ocnResult_wk_l.Key;
                            }
                            else
                            {
                                ocnResult_wk_l = BOMCompairResults_Obj_p.BOM118_BL_OcNs_Obj;
                                ocnResult_wkKeyOrg_l = ocnResult_wk_l.Key;
                            }
                            // The section key is extended with the note name for this note only,
                            // so log lines and any section the helper adds carry the note name.
                            // The plain key is restored at the end of the iteration.
                            ocnResult_wk_l.Key = $"{ocnResult_wkKeyOrg_l}: {ocn_old_h.Name}";
                            // A note is skipped when the ignore list contains '*' or its exact
                            // name. A skipped pre note is neither compared nor counted as missing.
                            if (!(CheckBox_Settings_Obj_l.BOMOccurenceNotes_IgnorList.Contains("*") | CheckBox_Settings_Obj_l.BOMOccurenceNotes_IgnorList.Contains(ocn_old_h.Name)))
                            {
                                // The partner is searched by exact name among the post line's
                                // notes. Because matched post notes are removed, two pre notes
                                // with the same name pair with two different post notes in list
                                // order.
                                BOMLine_OcN_compareToResult_l = BOMCompairFindOCN_ref(ocn_old_h, BOMLine_Ref_l.BOMLine_OcNs_Obj);
                                if ((BOMLine_OcN_compareToResult_l != null))
                                {
                                    if (ocn_old_h.Name.ToUpper().Equals("UG ENTITY HANDLE"))
                                    {
                                        // Entity handles on both sides are passed through
                                        // HandleForCompair with 3 before comparing. The converted
                                        // values are written back into the note objects of both
                                        // BOMs.
                                        ocn_old_h.Value = CheckBox.ToolsForData_cls.HandleForCompair(ocn_old_h.Value, 3);
                                        BOMLine_OcN_compareToResult_l.Value = CheckBox.ToolsForData_cls.HandleForCompair(BOMLine_OcN_compareToResult_l.Value, 3);
                                    }
                                    {
                                        var pr_k = BOMCompairResults_Obj_p;
                                        var argResMsg3_p = pr_k.BOM115_BL_Info_Obj;
                                        // The note name serves as the rule key name, and the
                                        // occurrence-note rules decide classification.
                                        BOMValueCompairAndResultSet(ref ocnResult_wk_l, ocn_old_h.Value, BOMLine_OcN_compareToResult_l.Value, ref argResMsg3_p, CheckBox_Settings_Obj_l.BOMOccurenceNotes_ResultClassiRules, ocn_old_h.Name);
                                        pr_k.BOM115_BL_Info_Obj = argResMsg3_p;
                                    }
                                    // Removing the matched post note leaves only post notes
                                    // without a pre partner for the check below.
                                    BOMLine_Ref_l.BOMLine_OcNs_Obj.Remove(BOMLine_OcN_compareToResult_l);
                                }
                                else
                                {
                                    // Pre notes without a post partner are collected and reported
                                    // after all notes of the line have been seen.
                                    AddOCNs_l.Add(ocn_old_h);
                                }
                            }
                            ocnResult_wk_l.Key = ocnResult_wkKeyOrg_l;
                        }
                        // Missing notes flag whichever section the last pre note of the line
                        // selected, BOM118 or BOM118UGN, or BOM118 if the line had no notes. By
                        // now the key is back to its plain value.
                        foreach (VALSALOR.PlmJobManager.JobServer.BOMLine_OcN_cls ocn_Add_h in AddOCNs_l)
                        {
                            // Each missing note sets the error code and the message ERR. The log
                            // text names the note and its value.
                            ocnResult_wk_l.ResCode_SetTo_ResCodeOnError();
                            ocnResult_wk_l.ResMsg = "ERR";
                            BOMCompairResults_Obj_p.BOM115_BL_Info_Obj.ResMsgExtendet.AppendLine(VALSALOR.Tools.StringFormatForOutput.ObjectText($"{ocnResult_wk_l.Key}", $"ERR {ocnResult_wk_l.ResCodeOnError}: pre:{ocn_Add_h.Name}='{ocn_Add_h.Value}' but in post:is missing ({ocnResult_wk_l.SecDescrFull})", 34));
                        }
                        // Post notes still present had no pre partner. Unless the same ignore list
                        // covers them, they flag the same section as above.
                        foreach (VALSALOR.PlmJobManager.JobServer.BOMLine_OcN_cls ocn_Add_h in BOMLine_Ref_l.BOMLine_OcNs_Obj)
                        {
                            if ((!(CheckBox_Settings_Obj_l.BOMOccurenceNotes_IgnorList.Contains("*") | CheckBox_Settings_Obj_l.BOMOccurenceNotes_IgnorList.Contains(ocn_Add_h.Name))))
                            {
                                ocnResult_wk_l.ResMsg = "ERR";
                                ocnResult_wk_l.ResCode_SetTo_ResCodeOnError();
                                BOMCompairResults_Obj_p.BOM115_BL_Info_Obj.ResMsgExtendet.AppendLine(VALSALOR.Tools.StringFormatForOutput.ObjectText($"{ocnResult_wk_l.Key}", $"ERR {ocnResult_wk_l.ResCodeOnError}: post:{ocn_Add_h.Name}='{ocn_Add_h.Value}' but in pre:is missing ({ocnResult_wk_l.SecDescrFull})", 34));
                            }
                        }
                    }
                    // Removes the paired post line from the caller's post BOM, so it cannot be
                    // matched again and only unmatched post lines remain at the end.
                    BOMData2_post_p.BOMLines_Obj.BOMLines.Remove(BOMLine_Ref_l);
                }
                else
                {
                    // Unmatched pre lines are collected and reported after the loop.
                    BOMLinesWithoutRef_pre_l.BOMLines.Add(BOMLine_Obj);
                }
            }
            JobManagerResultSections.ResultSec_cls BOM113_BH_BLPre_Obj;
            int BOMLISTelCount_l;
            // Any unmatched pre line sets BOM113 to its error code with 'nrf:' and the count, for
            // example 'nrf:2(n)'. Each such line is then listed in the BOM115 log.
            if ((BOMLinesWithoutRef_pre_l.BOMLines.Count > 0))
            {
                BOM113_BH_BLPre_Obj = BOMCompairResults_Obj_p.BOM113_BH_BLPre_Obj;
                BOM113_BH_BLPre_Obj.ResCode_SetTo_ResCodeOnError();
                BOM113_BH_BLPre_Obj.ResMsg = $"nrf:{BOMLinesWithoutRef_pre_l.BOMLines.Count}(n)";
                BOMCompairResults_Obj_p.BOM115_BL_Info_Obj.ResMsgExtendet.AppendLine($"{Strings.StrDup(90, '-')}");
                BOMCompairResults_Obj_p.BOM115_BL_Info_Obj.ResMsgExtendet.AppendLine($"BOMPre:ERR {BOM113_BH_BLPre_Obj.ResCodeOnError}:found for {BOMLinesWithoutRef_pre_l.BOMLines.Count}(n BOM-Lines) no ref in BOMPost");
                BOMLISTelCount_l = 0;
                foreach (VALSALOR.PlmJobManager.JobServer.BOMLine_cls BOMLine_Obj in BOMLinesWithoutRef_pre_l.BOMLines)
                {
                    BOMLISTelCount_l += 1;
                    // Each entry is numbered as position/total, followed by the line text.
                    BOMCompairResults_Obj_p.BOM115_BL_Info_Obj.ResMsgExtendet.AppendLine($" - {BOMLISTelCount_l}/{BOMLinesWithoutRef_pre_l.BOMLines.Count} {BOMLine_Obj.ForOutput}");
                }
                BOM113_BH_BLPre_Obj = null;
            }
            else
            {
                BOMCompairResults_Obj_p.BOM113_BH_BLPre_Obj.ResMsg = "OK";
            }
            // After the loop the post BOM holds only lines no pre line claimed, so this is the
            // unmatched post set. It is the same object, not a copy.
            BOMLinesWithoutRef_post_l = BOMData2_post_p.BOMLines_Obj;
            // Any leftover post line sets BOM114 to its error code with the same 'nrf:' count
            // format, and the lines are listed like the pre ones.
            if ((BOMLinesWithoutRef_post_l.BOMLines.Count > 0))
            {
                JobManagerResultSections.ResultSec_cls BOM114_BH_BLPost_Obj;
                BOM114_BH_BLPost_Obj = BOMCompairResults_Obj_p.BOM114_BH_BLPost_Obj;
                BOM114_BH_BLPost_Obj.ResCode_SetTo_ResCodeOnError();
                BOM114_BH_BLPost_Obj.ResMsg = $"nrf:{BOMData2_post_p.BOMLines_Obj.BOMLines.Count}(n)";
                BOMCompairResults_Obj_p.BOM115_BL_Info_Obj.ResMsgExtendet.AppendLine($"{Strings.StrDup(90, '-')}");
                BOMCompairResults_Obj_p.BOM115_BL_Info_Obj.ResMsgExtendet.AppendLine($"BOMPost:ERR {BOM114_BH_BLPost_Obj.ResCodeOnError}:found for {BOMData2_post_p.BOMLines_Obj.BOMLines.Count}(n BOM-Lines) no ref in BOMPre");
                BOMLISTelCount_l = 0;
                foreach (VALSALOR.PlmJobManager.JobServer.BOMLine_cls BOMLine_Obj in BOMLinesWithoutRef_post_l.BOMLines)
                {
                    BOMLISTelCount_l += 1;
                    BOMCompairResults_Obj_p.BOM115_BL_Info_Obj.ResMsgExtendet.AppendLine($" - {BOMLISTelCount_l}/{BOMData2_post_p.BOMLines_Obj.BOMLines.Count} {BOMLine_Obj.ForOutput}");
                }
                BOM114_BH_BLPost_Obj = null;
            }
            else
            {
                BOMCompairResults_Obj_p.BOM114_BH_BLPost_Obj.ResMsg = "OK";
            }
            // The returned object is the one passed in, or the new one created for a null
            // argument.
            return BOMCompairResults_Obj_p;
        }

        /// <summary>
        /// Compares one pre value with one post value and records the outcome. Status fields are
        /// set on BOMResultSectionObj_pr. The text line goes to
        /// BOMResultSectionForResMsgExtended_pr when given, prefixed with the section key through
        /// ObjectText, and otherwise to the section itself as plain text. Null values are handled
        /// first. Otherwise the runtime type of Value1_p chooses string, bool, double or int
        /// comparison, and Value2_p is cast to the same type.
        /// </summary>
        private static void BOMValueCompairAndResultSet(ref JobManagerResultSections.ResultSec_cls BOMResultSectionObj_pr, object Value1_p, object Value2_p, [Optional][DefaultParameterValue(null)] ref JobManagerResultSections.ResultSec_cls BOMResultSectionForResMsgExtended_pr, List<JobManagerResultClassification.ResultClassiRule_cls> ResultClassiRulesForCompair_p = null, string ResultRuleKeyName = null)
        {
            JobManagerResultSections.ResultSec_cls BOMResultSectionCur_l = BOMResultSectionObj_pr;
            if (BOMResultSectionForResMsgExtended_pr != null)
            {
                BOMResultSectionCur_l = BOMResultSectionForResMsgExtended_pr;
            }
            JobManagerResultClassification.ResultClassiRule_cls resultClassiRule_result_l = null;
            // Null is checked before any rule, so classification rules never apply when a side is
            // null. Both null is OK; one null is ERR with the section's error code, and the text
            // shows the null side as Nothing.
            if ((Value1_p == null | Value2_p == null))
            {
                JobManagerResultSections.ResultSec_cls bomResultSectionCur_l = BOMResultSectionObj_pr;
                string resultSectionMsgIntro_l;
                string ResultMsg_l;
                string KeyCompose_l;
                resultSectionMsgIntro_l = "";
                ResultMsg_l = "";
                KeyCompose_l = bomResultSectionCur_l.Key;
                if ((Value1_p == null & Value2_p == null))
                {
                    bomResultSectionCur_l.ResMsg = "OK";
                    ResultMsg_l = $"{bomResultSectionCur_l.ResMsg} pre:'{"!! value is 'Nothing' !!"}' == post:'{"!! value is 'Nothing' !!"}'";
                }
                else if (Value1_p == null)
                {
                    bomResultSectionCur_l.ResCode_SetTo_ResCodeOnError();
                    bomResultSectionCur_l.ResMsg = $"ERR {bomResultSectionCur_l.ResCodeOnError}";
                    ResultMsg_l = $"{bomResultSectionCur_l.ResMsg} pre:'{"!! value is 'Nothing' !!"}' <> post:'{Value2_p.ToString()}' ({bomResultSectionCur_l.SecDescrFull})";
                }
                else if (Value2_p == null)
                {
                    bomResultSectionCur_l.ResCode_SetTo_ResCodeOnError();
                    bomResultSectionCur_l.ResMsg = $"ERR {bomResultSectionCur_l.ResCodeOnError}";
                    ResultMsg_l = $"{bomResultSectionCur_l.ResMsg} pre:'{Value1_p.ToString()}' <> post:'{"!! value is 'Nothing' !!"}' ({bomResultSectionCur_l.SecDescrFull})";
                }
                if (BOMResultSectionForResMsgExtended_pr != null)
                {
                    resultSectionMsgIntro_l = VALSALOR.Tools.StringFormatForOutput.ObjectText(KeyCompose_l, ResultMsg_l, 34);
                }
                else
                {
                    resultSectionMsgIntro_l = $"{ResultMsg_l}";
                }
                BOMResultSectionCur_l.ResMsgExtendet.AppendLine(resultSectionMsgIntro_l);
                return;
            }
            else
            {
                bool ResultIsEqual_l = false;
                // Dispatch uses only Value1's runtime type. A Value2 of another type makes the
                // cast below throw InvalidCastException.
                Type Value1Type_l = Value1_p.GetType();
                if ((Value1Type_l == typeof(string)))
                {
                    string Value1_l = (string)Value1_p;
                    string Value2_l = (string)Value2_p;
                    // Strings are compared ordinally and case-sensitively. With rules, the string
                    // matcher receives the rule list wrapped in a ResultClassiRules_cls, together
                    // with the key name.
                    ResultIsEqual_l = Value1_l.Equals(Value2_l);
                    if (ResultClassiRulesForCompair_p != null)
                    {
                        resultClassiRule_result_l = JobManagerResultClassification.ResultClassificationEngine_cls.StringMatchesFor2Values(new JobManagerResultClassification.ResultClassiRules_cls(ResultClassiRulesForCompair_p), Value1_l, Value2_l, ResultRuleKeyName);
                    }
                }
                else if ((Value1Type_l == typeof(bool)))
                {
                    // Booleans use plain equality; no rules are consulted for them.
                    bool Value1_l = (bool)Value1_p;
                    bool Value2_l = (bool)Value2_p;
                    ResultIsEqual_l = Value1_l == Value2_l;
                }
                else if ((Value1Type_l == typeof(double)))
                {
                    double Value1_l = (double)Value1_p;
                    double Value2_l = (double)Value2_p;
                    ResultIsEqual_l = Value1_l == Value2_l;
                    if (ResultClassiRulesForCompair_p != null)
                    {
                        // The values are swapped so that Value1_l holds the larger one and the
                        // delta is never negative. Example: pre 1.5 and post 2.0 give Value1_l
                        // 2.0, Value2_l 1.5 and delta 0.5.
                        if (Value2_l > Value1_l)
                        {
                            Value1_l = (double)Value2_p;
                            Value2_l = (double)Value1_p;
                        }
                        double delta = Value1_l - Value2_l;
                        resultClassiRule_result_l = JobManagerResultClassification.ResultClassificationEngine_cls.ValueInDeltaRange(ResultClassiRulesForCompair_p, delta, ResultRuleKeyName);
                        // For doubles the delta range is tried first. The number matcher, fed the
                        // swapped values, runs only when no delta rule applies or the delta rule
                        // returns code -1.
                        if ((resultClassiRule_result_l == null || resultClassiRule_result_l.ResultCode.Equals("-1")))
                        {
                            resultClassiRule_result_l = JobManagerResultClassification.ResultClassificationEngine_cls.NumberMatchesFor2Values(new JobManagerResultClassification.ResultClassiRules_cls(ResultClassiRulesForCompair_p), Value1_l, Value2_l, ResultRuleKeyName);
                        }
                    }
                }
                else if ((Value1Type_l == typeof(int)))
                {
                    int Value1_l = (int)Value1_p;
                    int Value2_l = (int)Value2_p;
                    ResultIsEqual_l = Value1_l == Value2_l;
                    if (ResultClassiRulesForCompair_p != null)
                    {
                        // For ints the order is reversed: the number matcher runs first on the
                        // unswapped pre and post values, and the delta range is only the fallback.
                        // Example: pre 3 and post 7 with no number match are swapped to 7 and 3,
                        // giving delta 4.
                        resultClassiRule_result_l = JobManagerResultClassification.ResultClassificationEngine_cls.NumberMatchesFor2Values(new JobManagerResultClassification.ResultClassiRules_cls(ResultClassiRulesForCompair_p), Value1_l, Value2_l, ResultRuleKeyName);
                        if ((resultClassiRule_result_l == null || resultClassiRule_result_l.ResultCode.Equals("-1")))
                        {
                            if (Value2_l > Value1_l)
                            {
                                Value1_l = (int)Value2_p;
                                Value2_l = (int)Value1_p;
                            }
                            int delta = Value1_l - Value2_l;
                            resultClassiRule_result_l = JobManagerResultClassification.ResultClassificationEngine_cls.ValueInDeltaRange(ResultClassiRulesForCompair_p, delta, ResultRuleKeyName);
                        }
                    }
                }
                JobManagerResultSections.ResultSec_cls bomResultSectionCur_l = BOMResultSectionObj_pr;
                // A rule result counts only when it is non-null and its code is not -1. Otherwise
                // plain equality decides in the else branch.
                if ((resultClassiRule_result_l != null) && !resultClassiRule_result_l.ResultCode.Equals("-1"))
                {
                    // The section's state is saved here and restored below, so a rule result does
                    // not change the section's own status. Instead the result may be registered as
                    // a separate section in the all-results collection.
                    string ResultCodeOnError_org_l = bomResultSectionCur_l.ResCodeOnError;
                    string ResultCode_org_l = bomResultSectionCur_l.ResCode;
                    bool ResultHasWRN_org_l = bomResultSectionCur_l.ResHasWRN;
                    string ResCodeResultClassification_ResultMsg_org_l = bomResultSectionCur_l.ResMsg;
                    StringBuilder ResCodeResultClassification_ResultMsgExtendet_org_l = bomResultSectionCur_l.ResMsgExtendet;
                    string ResultSecFullDescKeyCompose_l = bomResultSectionCur_l.Key;
                    string ResultMsg_l = "";
                    // A non-empty rule code temporarily becomes the error code, and an OK rule
                    // without a code uses 0. For a non-OK rule with an empty code, the section's
                    // own code is kept.
                    if ((string.IsNullOrEmpty(resultClassiRule_result_l.ResultCode) == false))
                    {
                        bomResultSectionCur_l.ResCodeOnError = resultClassiRule_result_l.ResultCode;
                    }
                    else if ((resultClassiRule_result_l.ResultStatus == JobManagerResultClassification.ResultStatus_enum.OK))
                    {
                        bomResultSectionCur_l.ResCodeOnError = "0";
                    }
                    // The message is the status name, with the error code appended only for ERR;
                    // any other status shows just its name.
                    bomResultSectionCur_l.ResMsg = $"{resultClassiRule_result_l.ResultStatus.ToString()}{(resultClassiRule_result_l.ResultStatus == JobManagerResultClassification.ResultStatus_enum.ERR ? $" {bomResultSectionCur_l.ResCodeOnError}" : "")}";
                    if ((string.IsNullOrEmpty(resultClassiRule_result_l.ResultMsg) == false))
                    {
                        // For any status other than OK the text uses '<>' and ends with the
                        // section's full description; for OK it uses '=='. The rule's own message
                        // follows the values when the rule has one.
                        ResultMsg_l = $"{bomResultSectionCur_l.ResMsg} pre:'{Value1_p}{(resultClassiRule_result_l.ResultStatus != JobManagerResultClassification.ResultStatus_enum.OK ? " <> " : " == ")}post:{Value2_p}' {resultClassiRule_result_l.ResultMsg} {(resultClassiRule_result_l.ResultStatus != JobManagerResultClassification.ResultStatus_enum.OK ? $"({bomResultSectionCur_l.SecDescrFull})" : "")}";
                    }
                    else
                    {
                        ResultMsg_l = $"{bomResultSectionCur_l.ResMsg} pre:'{Value1_p}{(resultClassiRule_result_l.ResultStatus != JobManagerResultClassification.ResultStatus_enum.OK ? " <> " : " == ")}post:{Value2_p}' {(resultClassiRule_result_l.ResultStatus != JobManagerResultClassification.ResultStatus_enum.OK ? $"({bomResultSectionCur_l.SecDescrFull})" : "")}";
                    }
                    string resultSectionMsgIntro_l = "";
                    if (BOMResultSectionForResMsgExtended_pr != null)
                    {
                        resultSectionMsgIntro_l = VALSALOR.Tools.StringFormatForOutput.ObjectText(ResultSecFullDescKeyCompose_l, ResultMsg_l, 34);
                    }
                    else
                    {
                        resultSectionMsgIntro_l = $"{ResultMsg_l}";
                    }
                    // The text goes to the extended target. The rule's extra data on the next
                    // lines goes to the section's own extended message.
                    BOMResultSectionCur_l.ResMsgExtendet.AppendLine(resultSectionMsgIntro_l);
                    bomResultSectionCur_l.ResHasWRN = resultClassiRule_result_l.ResultHasWaring;
                    bomResultSectionCur_l.ResMsgExtendet.AppendLine(resultClassiRule_result_l.ResultMsgExtData);
                    // This block runs only when the rule changed the error code. The original code
                    // is restored first. If no section in the static current results' all-sections
                    // collection already uses the rule's code, a new section is added with this
                    // section's key, the rule code, the classified message and the warning flag.
                    // So each distinct rule code is registered once per results object, and later
                    // hits with that code add only log text.
                    if (!bomResultSectionCur_l.ResCodeOnError.Equals(ResultCodeOnError_org_l))
                    {
                        bomResultSectionCur_l.ResCodeOnError = ResultCodeOnError_org_l;
                        if (((BOMCompairResultsObjCurrent_p.BOMResultSecs_All_Obj.ResultSec_Objs.Where(resSec => resSec.ResCodeOnError.Equals(resultClassiRule_result_l.ResultCode)).FirstOrDefault()) == null))
                        {
                            {
                                var argBOMResultSecs_All_Obj_p = BOMCompairResultsObjCurrent_p.BOMResultSecs_All_Obj;
                                string argSecDescShort_p = BOMResultSectionObj_pr.Key;
                                string argResultCode_p = resultClassiRule_result_l.ResultCode;
                                string argResMsg_p = BOMResultSectionObj_pr.ResMsg;
                                bool argResHasWRN_p = BOMResultSectionObj_pr.ResHasWRN;
                                JobManagerResultSections.ResultSec_cls ResultSecsByResultClassiRule_l = argBOMResultSecs_All_Obj_p.AddNewResultSection(argSecDescShort_p, argResultCode_p, argResMsg_p, argResHasWRN_p);
                                // SecDescShort is taken from the compared section. The full
                                // description prefers the rule's own description.
                                ResultSecsByResultClassiRule_l.SecDescShort = BOMResultSectionObj_pr.SecDescShort;
                                if ((string.IsNullOrEmpty(resultClassiRule_result_l.Description) == false))
                                {
                                    ResultSecsByResultClassiRule_l.SecDescrFull = resultClassiRule_result_l.Description;
                                }
                                else
                                {
                                    ResultSecsByResultClassiRule_l.SecDescrFull = BOMResultSectionObj_pr.SecDescrFull;
                                }
                            }
                        }
                    }
                    // Restores the message, the extended-message reference, the warning flag and
                    // the result code saved above. Together with the earlier code restore, the
                    // classified result leaves the section's status as it was.
                    bomResultSectionCur_l.ResMsg = ResCodeResultClassification_ResultMsg_org_l;
                    bomResultSectionCur_l.ResMsgExtendet = ResCodeResultClassification_ResultMsgExtendet_org_l;
                    bomResultSectionCur_l.ResHasWRN = ResultHasWRN_org_l;
                    bomResultSectionCur_l.ResCode = ResultCode_org_l;
                    // Each job-control status rule attached to the matched rule is applied,
                    // whether or not the code changed.
                    foreach (VALSALOR.PlmJobManager.JobServer.JobControlActivStatus_cls jcas_h in resultClassiRule_result_l.JobControlActivStatusRules)
                    {
                        JobManager.CmdTools.JobControl_2018_10.ControlActivStatus_cls.ControlActivStatusSet(jcas_h);
                    }
                }
                else
                {
                    // Without an applicable rule, unequal values set the section's error code and
                    // ERR text, and equal values set OK. Nothing on the equal path resets ResCode,
                    // so an error left by an earlier pair stays while ResMsg shows the latest
                    // comparison.
                    string ResultSecs_LocalKey_l = bomResultSectionCur_l.Key;
                    string valueExtendetResMsg_l = "";
                    if ((ResultIsEqual_l == false))
                    {
                        bomResultSectionCur_l.ResCode_SetTo_ResCodeOnError();
                        bomResultSectionCur_l.ResMsg = $"ERR {bomResultSectionCur_l.ResCodeOnError}";
                        valueExtendetResMsg_l = $"{bomResultSectionCur_l.ResMsg} pre:'{Value1_p.ToString()}' <> post:'{Value2_p.ToString()}' ({bomResultSectionCur_l.SecDescrFull})";
                    }
                    else
                    {
                        bomResultSectionCur_l.ResMsg = $"OK";
                        valueExtendetResMsg_l = $"{bomResultSectionCur_l.ResMsg} pre:'{Value1_p.ToString()}' == post:'{Value2_p.ToString()}'";
                    }
                    string resultSectionMsgIntro_l = "";
                    if (BOMResultSectionForResMsgExtended_pr != null)
                    {
                        resultSectionMsgIntro_l = VALSALOR.Tools.StringFormatForOutput.ObjectText(ResultSecs_LocalKey_l, valueExtendetResMsg_l, 34);
                    }
                    else
                    {
                        resultSectionMsgIntro_l = $"{valueExtendetResMsg_l}";
                    }
                    BOMResultSectionCur_l.ResMsgExtendet.AppendLine(resultSectionMsgIntro_l);
                }
            }
        }

        /// <summary>
        /// Writes the CMM results into the object's process data and writes a log file for the item
        /// revision under BOMs_eXtract_IrData_Root_DP. The log name is 'BOMExtract-', then the
        /// item-revision name with forbidden characters replaced by '_', then '_zzCompResult.txt'.
        /// Only the CMM section set affects the process code, message and warning flag; the full
        /// section set appears only in the log.
        /// </summary>
        private void BOMCompairObjectDataResultToObjectSet(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj_p, ref BOMCompairResults_cls BOMCompairResult_Obj_p)
        {
            var logfile_DP_l = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(Path.Combine(CLAGlobal.Instance.BOMs_eXtract_IrData_Root_DP, "BOMExtract-" + VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars(ObjectData_Obj_p.ObjectIr.ItemNameRev, "_") + "_zzCompResult.txt"));
            // The directory is created when needed, and its path is printed only when creation
            // succeeds.
            if (VALSALOR.Tools.JF_ToolsFile.DirCreate(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(logfile_DP_l.FileDef.File_DPNE)).ResultIsEverythingOk)
            {
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "BOMCompair log file", logfile_DP_l.FileDef.File_DPNE);
            }
            // A log left by an earlier run for this revision is deleted first. The prints below
            // pass the log path as their target.
            VALSALOR.Tools.JF_ToolsFile.FileDelete(logfile_DP_l.FileDef.File_DPNE);
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "BOMCompair done Date/Time", VALSALOR.Tools.JF_ToolsFile.DateTimeFormat(DateAndTime.Now, VALSALOR.Tools.JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHMS, 2), true, logfile_DP_l.FileDef.File_DPNE);
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "for Item-Revision", ObjectData_Obj_p.ObjectIr.ItemNameRev, true, logfile_DP_l.FileDef.File_DPNE);
            // A code of 0 is replaced by the CMM codes joined with ':'. Any other code gets them
            // appended after a comma, unless the existing text already contains that string as a
            // substring. Example: an existing 'A' with CMM codes 'B:C' gives 'A,B:C', and a repeat
            // leaves it unchanged.
            if ((ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode.Equals("0")))
            {
                // first code
                ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode = BOMCompairResult_Obj_p.BOMResultSecs_CMM_Obj.EntireResCodes(false, ':');
            }
            else if ((ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode.Contains(BOMCompairResult_Obj_p.BOMResultSecs_CMM_Obj.EntireResCodes(false, ':')) == false))
            {
                // more result
                VALSALOR.PlmJobManager.JobServer.ObjectProcessData_cls argObjectProcessData_Obj_p = ObjectData_Obj_p.ProcessData_Obj;
                argObjectProcessData_Obj_p.ProcessResultCode = argObjectProcessData_Obj_p.ProcessResultCode + $",{BOMCompairResult_Obj_p.BOMResultSecs_CMM_Obj.EntireResCodes(false, ':')}";
            }
            VALSALOR.PlmJobManager.JobServer.ObjectProcessData_cls argObjectProcessData_Obj_p1 = ObjectData_Obj_p.ProcessData_Obj;
            // The message is appended, never replaced, so text from earlier steps stays in front.
            argObjectProcessData_Obj_p1.ProcessResultMsg = argObjectProcessData_Obj_p1.ProcessResultMsg + BOMCompairResult_Obj_p.BOMResultSecs_CMM_Obj.EntireResMsg(false);
            // The warning flag is only ever set to true here, never cleared, so a warning from an
            // earlier step is kept.
            if (BOMCompairResult_Obj_p.BOMResultSecs_CMM_Obj.EntireResHasWRN())
            {
                ObjectData_Obj_p.ProcessData_Obj.ProcessResultHasWarning = BOMCompairResult_Obj_p.BOMResultSecs_CMM_Obj.EntireResHasWRN();
            }
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "BOM Comp", "--- #Result ----------------------------------", true, logfile_DP_l.FileDef.File_DPNE);
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "BOM Comp CMM Res Code(s)", $"{BOMCompairResult_Obj_p.BOMResultSecs_CMM_Obj.EntireResCodes(false, ':')}", true, logfile_DP_l.FileDef.File_DPNE);
            // The summary message is printed only when the CMM set has an overall result object.
            if ((BOMCompairResult_Obj_p.BOMResultSecs_CMM_Obj.EntireResult_Obj != null))
            {
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "BOM Comp CMM Res Msg", $"{BOMCompairResult_Obj_p.BOMResultSecs_CMM_Obj.EntireResult_Obj.ResMsg}", true, logfile_DP_l.FileDef.File_DPNE);
            }
            // The CMM-only details are logged first, then the details of all sections.
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "BOM Comp CMM only", $"--- #Analyse Details -------------------------{Environment.NewLine}" + BOMCompairResult_Obj_p.BOMResultSecs_CMM_Obj.EntireResMsgExt(false), true, logfile_DP_l.FileDef.File_DPNE);
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "BOM Comp all", $"--- #Analyse Details -------------------------{Environment.NewLine}" + BOMCompairResult_Obj_p.BOMResultSecs_All_Obj.EntireResMsgExt(false), true, logfile_DP_l.FileDef.File_DPNE);
        }

        /// <summary>
        /// Copies the post XML into the archive below JobMgrDataOrg_Root_DP, at most once per run.
        /// A missing file or an already copied path is skipped without a message. A failed copy is
        /// printed and does not stop processing.
        /// </summary>
        private void BOMXmlFilePost_CopyToArchiv(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectData_obj_p, string tempBomXmlFile_Post_p)
        {
            if (File.Exists(tempBomXmlFile_Post_p) && !FileWasCopiedBefore(tempBomXmlFile_Post_p))
            {
                string newXmlFile_Post_l = JobManager.CmdTools.TcExtractData_2013_10.SubAction_BOMs_eXtract_for_JobData1ToProcess.XmlFileNew_DPNE_Get(ref objectData_obj_p, CLAGlobal.Instance.JobMgrDataOrg_Root_DP, JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls.ExtractMethodEnum.post);
                try
                {
                    File.Copy(tempBomXmlFile_Post_p, newXmlFile_Post_l);
                    // Recorded only after a successful copy, as for the pre file, so a failed copy
                    // can be attempted again later in the run.
                    SuccessfullyCopiedFilesCash.Add(tempBomXmlFile_Post_p);
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, "BOM.xml Post copied to Archiv", $"{newXmlFile_Post_l}");
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, $"Error on copying file {tempBomXmlFile_Post_p} to {newXmlFile_Post_l}" + Environment.NewLine + $",{ex.Message}");
                    ProjectData.ClearProjectError();
                }
            }
        }

        /// <summary>
        /// Linear, ordinal, case-sensitive search of this instance's copied paths. Paths that
        /// differ only in case or in form count as different files.
        /// </summary>
        private bool FileWasCopiedBefore(string filename_p)
        {
            foreach (string value_h in SuccessfullyCopiedFilesCash)
            {
                if (value_h.Equals(filename_p))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
