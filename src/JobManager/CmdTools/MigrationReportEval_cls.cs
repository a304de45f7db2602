namespace JobManager.CmdTools
{
    using System;
    using System.IO;
    using System.Text;
    using System.Xml.Serialization;
    using System.Xml;
    using System.Xml.XPath;

    using Microsoft.VisualBasic;
    using VALSALOR.Tools;
    using JobManagerResultSections;
    using VALSALOR;

    using JobManager.CmdTools.MigCmm3D2NX_2013_10;

    /// <summary>
    /// Evaluates migration reports for every object in the temporary job result and writes the
    /// outcome back; one instance keeps the current report in Data and the current result section
    /// between steps.
    /// </summary>
    public class MigrationReportEval_cls
    {
        private JF_ObjectSerialization_cls JF_ObjectSerialization_Obj;
        private CLAs_cls CLAsObj;

        private JF_Return_cls _ExecutingReturn;
        private ResultSec_cls _MigrationReportResultSec_obj;
        private MigrationReport _Data;


        #region " Constructor etc. "

        public MigrationReportEval_cls(CLAs_cls CLAsObj_p)
        {
            JF_ObjectSerialization_Obj = new JF_ObjectSerialization_cls();
            ExecutingReturn = new JF_Return_cls();

            CLAsObj = CLAsObj_p;
            ResetToDefaultValue();
        }

        public void ResetToDefaultValue()
        {
            Data = new MigrationReport();
        }
        #endregion " Constructor etc. "

        #region " Propertys "

        public JF_Return_cls ExecutingReturn
        {
            get
            {
                return _ExecutingReturn;
            }
            set
            {
                _ExecutingReturn = value;
            }
        }

        public ResultSec_cls MigrationReportResultSec_obj
        {
            get
            {
                return _MigrationReportResultSec_obj;
            }
            set
            {
                _MigrationReportResultSec_obj = value;
            }
        }

        public MigrationReport Data
        {
            get
            {
                return _Data;
            }
            set
            {
                _Data = value;
            }
        }
        #endregion " Propertys "

        /// <summary>
        /// Convenience entry that builds a fresh evaluator per call, so no report data or result
        /// section carries over between runs.
        /// </summary>
        public static VALSALOR.Tools.JF_Return_cls Run(CLAs_cls CLAsObj_p)
        {
            return new MigrationReportEval_cls(CLAsObj_p).Run();
        }

        #region " S u b s "

        
        /// <summary>
        /// runs the evaluation and writes the result sections to the datasets for all CMM-like objects
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Run()
        {
            var ret = new VALSALOR.Tools.JF_Return_cls();
            try
            {
                // get all objekt-datasets from current jobdata
                var JobData3Result = CLAGlobal.Instance.JobData3ResultTemp;

                foreach (var itemCur in JobData3Result.ObjectDataSet_Obj.Values)
                {
                    var item = itemCur;
                    // A new section per object is needed because CMMReportXmlFileForObjectGet and
                    // CMMReportValuesGet write their status into this shared field.
                    MigrationReportResultSec_obj = new ResultSec_cls("Report");

                    // get xml report file incl. DPN and check if existing
                    var CMMReportXmlFileForObject = CMMReportXmlFileForObjectGet(ref item);

                    // get values from report
                    if (File.Exists(CMMReportXmlFileForObject))
                    {
                        // Only reached when the file exists; an empty path from a failed search
                        // leaves the "xml fnf" status set during the search in place.
                        CMMReportValuesGet(CMMReportXmlFileForObject);
                    }
                    else
                    {
                        // Overwrites the "Status:ERR:xml fnf" message set by the search, so a
                        // missing report always ends up as "Status:UNK".
                        MigrationReportResultSec_obj.ResMsg = "Status:UNK";
                    }

                    // finaly move evaluated report-file to target dir
                    if (File.Exists(CMMReportXmlFileForObject))
                    {
                        // The move happens after reading, so the report is parsed from its
                        // original place; a failed move is only logged and evaluation goes on.
                        XmlToReportTargetDirMove(CMMReportXmlFileForObject);
                    }

                    // set intermediate result msg and append later if additional error is found
                    item.ProcessData_Obj.ProcessResultMsg += MigrationReportResultSec_obj.ResMsgEvaluated;

                    // add additional job state if an error is originated while eval report failure (ugs restart due to 3D crush etc.)
                    // this is the ErrNo for "do again"/"again"
                    if (MigrationReportResultSec_obj.ResMsgEvaluated.Contains("Status:failure"))
                    {
                        // RPTS-01 = "es muss geprueft werden" = soll reaktiviert werden
                        var ErrNoMigOneMore = "RPTS-01";
                        // Only ProPrt and IdeasPart objects get the retry code; other types with a
                        // failed status keep their result code unchanged.
                        if (item.ObjectType == VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesCLI_Enum.ProPrt.ToString()
                            || item.ObjectType == VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesCLI_Enum.IdeasPart.ToString())
                        {
                            // Code "0" is replaced rather than appended to, so a clean object
                            // becomes "RPTS-01" and an object with "5" becomes "5,RPTS-01".
                            if (item.ProcessData_Obj.ProcessResultCode.Equals("0"))
                            {
                                item.ProcessData_Obj.ProcessResultCode = ErrNoMigOneMore;
                            }
                            else
                            {
                                item.ProcessData_Obj.ProcessResultCode += string.Format(",{0}", ErrNoMigOneMore);
                            }
                        }
                    }
                }

                // The second pass runs only after every object has its result message and code,
                // since the interpreted state is derived from them.
                var ProcessDataStOb = new VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls();
                foreach (var itemCur in JobData3Result.ObjectDataSet_Obj.Values)
                {
                    var item = itemCur;
                    // Every object gets the job's process state column before its state is
                    // interpreted.
                    item.ObjectDataTableProcStateCol = JobData3Result.JobData_Obj.ProcessProcStateCol;

                    item.ObjectProcStateColStatusCur = ProcessDataStOb.ProcessStateInterpreted(ref item, JobData3Result.JobData_Obj);
                    item.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
                }

                JobData3Result.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
                // Result is written before the temporary job data file is deleted; if writing
                // throws, the catch skips the delete and the temp file remains.
                ret = CLAGlobal.Instance.JobData2Result_Write(JobData3Result);
                if (ret.ResultIsEverythingOk == true)
                {
                    CLAGlobal.Instance.JobDataXML_Delete(VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.JobDataXmlFileType.JobData3Temp_xml);
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole run, so objects after the failing one are neither
                // evaluated nor stamped and nothing is saved.
                ret.Ex = ex;
            }

            return ret;
        }


        /// <summary>
        /// creates the search mask for the report, gets the actual xml with the base_name, returns the filename
        /// </summary>
        private string CMMReportXmlFileForObjectGet(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSet_Obj_p)
        {
            // find CMM report file
            // creating a search mask for the report file as base.zip*.xml.
            // this is not 100% correct because the actual file-name is related to the *.dynamicReport-file-name entry in ModelMigrationSession_0Base.
            // but the variable MigBaseFileZip_DPNE is derived form this *.dynamicReport-file-name entry. and the filename is also unique groupid, givenname and revision.
            var CMMReportXmlFile_NamePart = string.Format("{0}*{1}.xml", ObjectDataSet_Obj_p.ObjectIr.ItemName, ObjectDataSet_Obj_p.ObjectIr.Rev);
            // Returns null or empty when no match is found; the first match wins if several files
            // fit the mask.
            var CMMReportXmlFile_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(CLAsObj.CMM_REPORT_DIR, CMMReportXmlFile_NamePart);
            if (string.IsNullOrEmpty(CMMReportXmlFile_DPNE))
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true, "");
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintERR, "CMM Migration Report Xml file not found:", true, "");
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "CMM report dir", CLAsObj.CMM_REPORT_DIR, true, "");
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "CMM xml search mask", CMMReportXmlFile_NamePart, true, "");
                // Sets the not-found status here; the caller later overwrites it with
                // "Status:UNK".
                MigrationReportResultSec_obj.ResMsg = "Status:ERR:xml fnf";
            }
            else
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true, "");
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, string.Format("CMM Xml file for object [{0}]: {1}", ObjectDataSet_Obj_p.ObjectCliName, CMMReportXmlFile_DPNE), true, "");
            }
            return CMMReportXmlFile_DPNE;
        }

        /// <summary>
        /// evaluates the report for the given file an sets the values to datasets
        /// </summary>
        private void CMMReportValuesGet(string CMMReportXmlFile_DPNE_p)
        {
            // Clears values left from the previous object so a failed read cannot report an older
            // status.
            Data.ResetToDefaultValue();

            // read as migration report
            var ret = ReadFromXMLFile(CMMReportXmlFile_DPNE_p);

            // evaluate operation status, succes, error, else
            if (ret.ResultIsEverythingOk == true)
            {
                // An empty or missing operationStatus is reported as "Status:UNK"; otherwise the
                // raw value is used, e.g. "Status:failure", which triggers the retry code in Run.
                MigrationReportResultSec_obj.ResMsg = string.Format("Status:{0}", string.IsNullOrEmpty(Data.Migration.Session.Report.Status.OperationStatus) ? "UNK" : Data.Migration.Session.Report.Status.OperationStatus);
            }
            else
            {
                MigrationReportResultSec_obj.ResMsg = "Status:EX:reading xml";
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "ERR Reading XML", CMMReportXmlFile_DPNE_p, true, "");
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "EX message", ret.Ex, true, "");
            }
        }

        /// <summary>
        /// moves the XmlFile to the Xml_*_Target_Dir directory and corectrly removes it also on error
        /// </summary>
        private void XmlToReportTargetDirMove(string XmlFile_DPNE_p)
        {
            // if the target dir doesnt exist try to create it
            if (Directory.Exists(CLAsObj.CMM_REPORT_TARGET_DIR) == false)
            {
                // A failed creation is only logged; the following move then fails and is logged as
                // well, leaving the report in place.
                try
                {
                    Directory.CreateDirectory(CLAsObj.CMM_REPORT_TARGET_DIR);
                }
                catch (Exception ex)
                {
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true, "");
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "ERR creating dir", CLAsObj.CMM_REPORT_TARGET_DIR, true, "");
                    Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "EX message", ex, true, "");
                }
            }

            // move cmm xml report from dpne to target dir
            string XmlFile_TargetDir_DPNE = Path.Combine(CLAsObj.CMM_REPORT_TARGET_DIR, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(XmlFile_DPNE_p));
            try
            {
                // File.Move throws if the target already exists, so a report with the same name
                // from an earlier run stops this one from moving.
                File.Move(XmlFile_DPNE_p, XmlFile_TargetDir_DPNE);
            }
            catch (Exception ex)
            {
                Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrint, "", true, "");
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "ERR moving file", XmlFile_DPNE_p, true, "");
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "--> to", XmlFile_TargetDir_DPNE, true, "");
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrintERR, "EX message", ex, true, "");
            }
        }

        /// <summary>
        /// Returns the serializer's result for the read; on exception the exception is stored in
        /// ExecutingReturn, which is also returned.
        /// </summary>
        public JF_Return_cls ReadFromXMLFile(string XMLFile_DPNE_p)
        {
            try
            {
                this.Data.ResetToDefaultValue();
                // Data is replaced by the deserialized object, so report elements missing in the
                // file follow what the serializer leaves there, not the defaults set here.
                this.Data = this.JF_ObjectSerialization_Obj.ReadFromXML_DPNE<MigrationReport>(XMLFile_DPNE_p, Encoding.UTF8);
                ExecutingReturn = JF_ObjectSerialization_Obj.ReturnValues;
            }
            catch (Exception ex)
            {
                ExecutingReturn.ExMsg = "MigrationReport.ReadFromXMLFile";
                ExecutingReturn.Ex = ex;
            }

            return ExecutingReturn;
        }

        #endregion " S u b s "
    }
}
