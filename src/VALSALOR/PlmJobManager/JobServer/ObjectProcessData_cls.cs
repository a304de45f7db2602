/*
 * Holds the processing record for one object in a job run: state, command line, start and end
 * time, result code and messages, warning flag, link, computer and version strings, a control flag
 * and an optional sync trigger. The constructor creates the temp result list and then calls
 * ResetToDefaultValues, which sets every string to empty, both times to 1900-01-01 and the control
 * flag to DoContinue. Result sections are collected in ResGroups, which is created on demand.
 * ResultSetbyDefaultResGroups later copies the Default section's code, messages and warning flag
 * into the flat result fields and stamps the end time. ToString puts the main result fields on one
 * bracketed line for logging.
 */
using System;
using System.Collections.Generic;
using NLog;
using System.Xml.Serialization;
using VALSALOR.Tools;
using JobManagerResultSections;

namespace VALSALOR.PlmJobManager.JobServer
{
    /// <summary>
    /// Marked for formatter serialization; the result object below is left out of both that and XML
    /// serialization.
    /// </summary>
    [Serializable()]
    public class ObjectProcessData_cls
    {
        /// <summary>
        /// Read and written through ProcessControl; ResetToDefaultValues sets it back to
        /// DoContinue.
        /// </summary>
        public enum ProcessControl_enum
        {
            DoContinue = 1,
            DoStop = 2
        }

        #region "Class local fields"
        /// <summary>
        /// Formatter deserialization skips this field and runs no constructor, so a deserialized
        /// copy holds null here until ResetToDefaultValues is called on it.
        /// </summary>
        [NonSerialized()]
        private VALSALOR.Tools.JF_Return_cls _Result_Obj;
        /// <summary>
        /// ResetToDefaultValues does not touch this field, so it keeps its value across resets; it
        /// is false on a new instance.
        /// </summary>
        private Boolean _ProcessJobDataDoAddEdit;
        private String _ProcessState;
        private String _ProcessStateExtendetEdit_SQL;
        private DateTime _ProcessTimeStart;
        private DateTime _ProcessTimeEnd;
        private String _ProcessCMDLine;
        private String _ProcessResultCode;
        private Int64 _ProcessResultCodeBinary;
        private String _ProcessResultMsg;
        private String _ProcessResultExtendedData;
        /// <summary>
        /// Created only in the constructor and never cleared by ResetToDefaultValues, so its
        /// entries survive a reset.
        /// </summary>
        private List<String> _ProcessResultTemp;
        private String _ProcessResultLink;
        private Boolean _ProcessResultHasWarning;
        private String _ProcessOnComputer;
        private String _ProcessPrgUsedVer;
        private String _ProcessObjectSaveVersion;
        private ProcessControl_enum _ProcessControl;
        /// <summary>
        /// Null means no trigger value, and a reset restores null.
        /// </summary>
        private Int32? _ObjectSyncTrigger;
        #endregion


        #region "Class external properties"

        /// <summary>
        /// XmlIgnore keeps this out of XML output, in the same way that NonSerialized keeps the
        /// field out of formatter output.
        /// </summary>
        [XmlIgnore()]
        public VALSALOR.Tools.JF_Return_cls Result_Obj
        {
            get { return _Result_Obj; }
            set { _Result_Obj = value; }
        }
           
        [XmlIgnore()]
        private static Logger Debug_NLog = NLog.LogManager.GetCurrentClassLogger();
        #endregion


        /// <summary>
        /// Result_Obj is null at this point, so ResetToDefaultValues creates the result object
        /// instead of resetting an existing one.
        /// </summary>
        public ObjectProcessData_cls()
        {
            Result_Obj = null;
            ProcessResultTemp = new List<string>();
            ResetToDefaultValues();
        }

        /// <summary>
        /// An existing result object is reset in place rather than replaced, and ResultBol is
        /// forced to false after its own reset. ProcessResultTemp, ProcessJobDataDoAddEdit and
        /// ResGroups are left unchanged.
        /// </summary>
        public void ResetToDefaultValues()
        {
            if (Result_Obj == null)
            {
                Result_Obj = new JF_Return_cls();
            }
            Result_Obj.ResetToDefaultValues();
            Result_Obj.ResultBol = false;
            ProcessState = "";
            ProcessStateExtendetEdit_SQL = "";
            ProcessCMDLine = "";
            ProcessResultCode = "";
            ProcessResultCodeBinary = 0;
            ProcessResultMsg = "";
            ProcessResultExtendedData = "";
            ProcessResultHasWarning = false;
            ProcessResultLink = "";
            ProcessOnComputer = "";
            ProcessPrgUsedVer = "";
            ProcessObjectSaveVersion = "";
            // 1900-01-01 marks a time that has not been recorded yet; ResultSetbyDefaultResGroups
            // compares ProcessTimeEnd against this exact value.
            ProcessTimeStart = new DateTime(1900, 1, 1);
            ProcessTimeEnd = new DateTime(1900, 1, 1);
            ProcessControl = ProcessControl_enum.DoContinue ;
            ObjectSyncTrigger = null;
      
        }

        public Boolean ProcessJobDataDoAddEdit {
            get { return _ProcessJobDataDoAddEdit; }
            set { _ProcessJobDataDoAddEdit = value; }
        }

        public String ProcessState {
            get {
                return _ProcessState;
            }
            set {
                _ProcessState = value;
            }
        }
        public String ProcessStateExtendetEdit_SQL {
            get {
                return _ProcessStateExtendetEdit_SQL;
            }
            set {
                _ProcessStateExtendetEdit_SQL = value;
            }
        }
        public DateTime ProcessTimeStart {
            get {
                return _ProcessTimeStart;
            }
            set {
                _ProcessTimeStart = value;
            }
        }
        public DateTime ProcessTimeEnd {
            get {
                return _ProcessTimeEnd;
            }
            set {
                _ProcessTimeEnd = value;
            }
        }
        public String ProcessCMDLine {
            get {
                return _ProcessCMDLine;
            }
            set {
                _ProcessCMDLine = value;
            }
        }
        public String ProcessResultCode {
            get {
                return _ProcessResultCode;
            }
            set {
                _ProcessResultCode = value;
            }
        }
        public Int64 ProcessResultCodeBinary {
            get {
                return _ProcessResultCodeBinary;
            }
            set {
                _ProcessResultCodeBinary = value;
            }
        }
        public String ProcessResultMsg {
            get {
                return _ProcessResultMsg;
            }
            set {
                _ProcessResultMsg = value;
            }
        }
        public String ProcessResultExtendedData {
            get {
                return _ProcessResultExtendedData;
            }
            set {
                _ProcessResultExtendedData = value;
            }
        }
        public List<String> ProcessResultTemp {
            get {
                return _ProcessResultTemp;
            }
            set {
                _ProcessResultTemp = value;
            }
        }
        public String ProcessResultLink {
            get {
                return _ProcessResultLink;
            }
            set {
                _ProcessResultLink = value;
            }
        }
        public Boolean ProcessResultHasWarning {
            get {
                return _ProcessResultHasWarning;
            }
            set {
                _ProcessResultHasWarning = value;
            }
        }
        public String ProcessOnComputer {
            get {
                return _ProcessOnComputer;
            }
            set {
                _ProcessOnComputer = value;
            }
        }
        public String ProcessPrgUsedVer {
            get {
                return _ProcessPrgUsedVer;
            }
            set {
                _ProcessPrgUsedVer = value;
            }
        }
        public String ProcessObjectSaveVersion {
            get {
                return _ProcessObjectSaveVersion;
            }
            set {
                _ProcessObjectSaveVersion = value;
            }
        }
        public ProcessControl_enum ProcessControl {
            get {
                return _ProcessControl;
            }
            set {
                _ProcessControl = value;
            }
        }
        public int? ObjectSyncTrigger
        {
            get
            {
                return _ObjectSyncTrigger;
            }
            set
            {
                _ObjectSyncTrigger = value;
            }
        }


        #region "Process-Result-Sections-Functions"

        /// <summary>
        /// Creates ResGroups first if needed, so callers need not call ProcessResultGroupsInit
        /// themselves; both flags go to AddCopy unchanged.
        /// </summary>
        public void ResGroupCopyAdd(ref ResultSecs_cls ResGroup_p, Boolean setToDefaultGroup_p, Boolean CopyResults_p)
        {
            ProcessResultGroupsInit();
            ResGroups.AddCopy(ResGroup_p, setToDefaultGroup_p, CopyResults_p);
        }

        /// <summary>
        /// Creates the collection only when it is missing, so repeated calls keep the sections
        /// already added.
        /// </summary>
        public void ProcessResultGroupsInit()
        {
            if (ResGroups == null) { ResGroups = new ProcessResultSections_cls(); }
        }

        private ProcessResultSections_cls _ResGroups;
        /// <summary>
        /// Null until ProcessResultGroupsInit or ResGroupCopyAdd runs, or until a caller assigns
        /// it.
        /// </summary>
        public ProcessResultSections_cls ResGroups
        {
            get { return _ResGroups; }
            set { _ResGroups = value; }
        }

        #endregion

        /// <summary>
        /// Result fields are copied only when no result code is set yet or ForceSet_p is true; with
        /// a code of "E1" and ForceSet_p false they stay unchanged. If ResGroups or its Default
        /// section is missing, nothing is copied. The end-time step runs whether or not the copy
        /// happens.
        /// </summary>
        public void ResultSetbyDefaultResGroups(Boolean UseResCodeWithSecKey_p = false, Char SpeChar_p = ':', Boolean ForceSet_p = false)
        {
            if ( String.IsNullOrEmpty(ProcessResultCode) | ForceSet_p == true )
            {
                if (ResGroups !=null && ResGroups.Default != null)
                {
                    // UseResCodeWithSecKey_p and SpeChar_p are passed straight to EntireResCodes,
                    // and the message calls receive false.
                    ProcessResultCode = ResGroups.Default.EntireResCodes(UseResCodeWithSecKey_p, SpeChar_p);
                    ProcessResultMsg = ResGroups.Default.EntireResMsg(false);
                    ProcessResultExtendedData = ResGroups.Default.EntireResMsgExt(false);
                    ProcessResultHasWarning = ResGroups.Default.EntireResHasWRN();
                }
            }
            // Only an end time still at the 1900-01-01 reset value is replaced with the current
            // local time, so an end time recorded earlier is never overwritten.
            if ( DateTime.Compare(ProcessTimeEnd, new DateTime(1900, 1, 1))== 0 )
            {  
                ProcessTimeEnd = Microsoft.VisualBasic.DateAndTime.Now;
            }
   
        }


        /// <summary>
        /// Times, command line, computer, control flag and sync trigger are left out; the warning
        /// flag prints as True or False.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "[P.Stat:{0}][P.ResCode:{1}][P.WRN:{2}][P.Msg:{3}][P.MsgExtend:{4}][P.Lnk:{5}][P.PrgUSEDv:{6}][P.Object.SAVEv:{7}]",
                ProcessState,
                ProcessResultCode,
                ProcessResultHasWarning,
                ProcessResultMsg,
                ProcessResultExtendedData,
                ProcessResultLink,
                ProcessPrgUsedVer,
                ProcessObjectSaveVersion);
        }
    }
}
