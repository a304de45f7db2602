/*
 * Holds the arguments of the job data edit tool, which a reflection-based parser writes onto the
 * properties marked with ParamAttribute. The arguments come either straight from the command line
 * or from a sub-action settings XML whose parameter list GetByXml turns into command-line
 * arguments. The ICLAGlobal context passed to the constructor supplies the job root, which is used
 * later to resolve the job data XML path. Read-only properties such as SubAction_Enum,
 * ResultCodeValue and JobData_xml_FileInfo interpret the raw strings only when they are read.
 * Validate hands the filled object to a nested validator and passes back its error text.
 */
using System;
using System.Collections.Generic;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools.CLA;
using JobManager.CmdTools.Contracts;
using VALSALOR.PlmJobManager.JobServer.SubActions;
using System.IO;
using ParamAttribute = VALSALOR.Tools.CLA.Tools.ParamAttribute;

namespace JobManager.CmdTools.JobDataEdit_2012_09
{
    /// <summary>
    /// The hasAnyValideArguments flag that the constructor sets is inherited from CLA_Base_cls, not
    /// declared in this class.
    /// </summary>
    public class CLAs_cls : VALSALOR.Tools.CLA.CLA_Base_cls
    {
        #region SubAction
        /// <summary>
        /// The values are not contiguous and 3 is unused. Any value written to the XML or the
        /// command line must match these names.
        /// </summary>
        public enum SubAction_Enums { UnKown = 0, EditObjects = 1, JobData2ResultsSetProcessValue = 2, JobData3TempSetProcessValue = 4, JobData4ResultsReadFromFile = 5 }
        /// <summary>
        /// GetFileInfo reads JobRoot_DP from this context each time it resolves a relative file
        /// name, so the context must be non-null before JobData_xml_FileInfo is read.
        /// </summary>
        JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal_Obj;

        string _SubAction;
        [ParamAttribute("", "EditObjects;JobData2ResultsSetProcessValue;JobData3TempSetProcessValue,JobData4ResultsReadFromFile",
            "defines the sub action of 'JobDataEdit_2012_09'\r\n" +
            "Hints for: JobData2ResultsSetProcessValue\r\n" +
            "to gen an default JobData2Result.xml file \r\n" +
            "use Parameters: -SubAction 'JobData2ResultsSetProcessValue' -JobRoot_DP '%CmdCurRoot_DP%' -ObjProcessResultCode='D.U-90010' -ObjProcessState='D.U' -ObjProcessResultMsg='Result unkown'\r\n" +
            "#Hint: Methode interprets Job.Status Rules defined in:'Extend Process Stat Control'")]
        public string SubAction { get { return this._SubAction; } set { this._SubAction = value; } }
        #endregion
        /// <summary>
        /// Enum.Parse is case-sensitive here, so any mismatch or a null SubAction falls back to
        /// UnKown.
        /// </summary>
        public SubAction_Enums SubAction_Enum { get { try { return (SubAction_Enums)Enum.Parse(typeof(SubAction_Enums), this.SubAction); } catch (Exception) { return SubAction_Enums.UnKown; } } }

        string _JobDataXml;

        public CLAs_cls(JobManager.CmdTools.DomainModel.CommandLineArguments commandlineArguments, JobManager.CmdTools.Contracts.ICLAGlobal claGlobal)
        {
            // Info is reset before parsing so that a value given on the command line replaces it.
            this.Info = "";

            // The context is only stored here. Its JobRoot_DP is read later, when
            // JobData_xml_FileInfo is evaluated, so the root in effect at that time is the one
            // used.
            this.CLAGlobal_Obj = claGlobal;

            object thisObj = this;
            // The parser fills the properties through a ref object, which is why `this` is passed
            // as an object variable.
            this.hasAnyValideArguments = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(commandlineArguments, ref thisObj);
        }

        /// <summary>
        /// The settings XML is resolved against the job root, and its parameter list is parsed as
        /// if it had been given on the command line.
        /// </summary>
        public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
        {
            var SubActionSettings_Obj = VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.ReadFromXml(SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP), false);

            var cla = new JobManager.CmdTools.DomainModel.CommandLineArguments(SubActionSettings_Obj.ParamListOfStringGet().AsReadOnly());
            // The same CLAGlobal.Instance that located the settings file becomes the context, so
            // relative JobDataXml names resolve against the same job root.
            return new CLAs_cls(cla, CLAGlobal.Instance);
        }

        /// <summary>
        /// EditResults is the only flag that Validator counts as a selected action. The other bool
        /// switches below only change how an edit is applied and satisfy no validation on their
        /// own.
        /// </summary>
        bool _EditResults;
        [ParamAttribute(false, "", "Edit the result code of the specified objects.")]
        public bool EditResults { get { return this._EditResults; } set { this._EditResults = value; } }
        string _ObjectCliNames;
        [ParamAttribute("", "", "Semicolon separated list of Object CLI-Names")]
        public string ObjectCliNames { get { return this._ObjectCliNames; } set { this._ObjectCliNames = value; } }
        string _ObjectPUIDs;
        [ParamAttribute("", "", "Semicolon separated list of Object PUIDs")]
        public string ObjectPUIDs { get { return this._ObjectPUIDs; } set { this._ObjectPUIDs = value; } }
        /// <summary>
        /// The code is kept as text so that non-numeric codes such as "D.U-90010" are preserved.
        /// ResultCodeValue gives the integer view when one exists.
        /// </summary>
        string _ResultCode;
        [ParamAttribute("", "", "The new result code to be set.")]
        public string ResultCode { get { return this._ResultCode; } set { this._ResultCode = value; } }
        bool _ResultCodeIncreaseOnly;
        [ParamAttribute(false, "", "Edit the result code only if it will be increased.")]
        public bool ResultCodeIncreaseOnly { get { return this._ResultCodeIncreaseOnly; } set { this._ResultCodeIncreaseOnly = value; } }
        string _ResultMessage;
        [ParamAttribute("", "", "The new result message to be set.")]
        public string ResultMessage { get { return this._ResultMessage; } set { this._ResultMessage = value; } }
        bool _ResultMessageAppend;
        [ParamAttribute(false, "", "Append the result message instead of replacing it.")]
        public bool ResultMessageAppend { get { return this._ResultMessageAppend; } set { this._ResultMessageAppend = value; } }
        string _ResultExtData;
        [ParamAttribute("", "", "The new result extended data to be set.")]
        public string ResultExtData { get { return this._ResultExtData; } set { this._ResultExtData = value; } }
        bool _ResultExtDataAppend;
        [ParamAttribute(false, "", "Append the result extended data instead of replacing it.")]
        public bool ResultExtDataAppend { get { return this._ResultExtDataAppend; } set { this._ResultExtDataAppend = value; } }
        bool _ResultHasWarning;
        [ParamAttribute(false, "[true/false]", "Sets the Warning Flag [New: 2.1200;15.11.2013;M.Sample]")]
        public bool ResultHasWarning { get { return this._ResultHasWarning; } set { this._ResultHasWarning = value; } }
        string _ResultLink;
        [ParamAttribute("", @"c:\result\link.txt", "Sets the Result Link [New: 2.1200;21.11.2013;M.Sample]")]
        public string ResultLink { get { return this._ResultLink; } set { this._ResultLink = value; } }
        string _ResultProcessState;
        [ParamAttribute("", "D.OK", "Sets the result process state [New: 2.1200;21.11.2013;M.Sample]")]
        public string ResultProcessState { get { return this._ResultProcessState; } set { this._ResultProcessState = value; } }
        string _ResultMessageAppendSeparator;
        [ParamAttribute("", "", "Separator to be used when appending result messages.")]
        public string ResultMessageAppendSeparator { get { return this._ResultMessageAppendSeparator; } set { this._ResultMessageAppendSeparator = value; } }
        string _ResultExtDataAppendSeparator;
        [ParamAttribute("", "", "Separator to be used when appending result extended data.")]
        public string ResultExtDataAppendSeparator { get { return this._ResultExtDataAppendSeparator; } set { this._ResultExtDataAppendSeparator = value; } }
        bool _ProcessDataResult;
        [ParamAttribute(false, "", "Append the result message instead of replacing it.")]
        public bool ProcessDataResult { get { return this._ProcessDataResult; } set { this._ProcessDataResult = value; } }
        bool _UpdateProcessState;
        [ParamAttribute(false, "", "Update the ProcessState according to the ResultCode.")]
        public bool UpdateProcessState { get { return this._UpdateProcessState; } set { this._UpdateProcessState = value; } }

        #region JobDataXml
        /// <summary>
        /// A bare name such as "JobData2Result.xml" with JobRoot_DP "C:\Jobs\J1" resolves to
        /// "C:\Jobs\J1\JobData2Result.xml", but only if that root directory exists.
        /// </summary>
        [ParamAttribute("JobData2Result.xml", "JobData2Result.xml", "The JobData.xml file to be edited.\\nJobRoot_dp will be used if filename.xml only.")]
        public string JobDataXml
        {
            get { return this._JobDataXml; }
            set { this._JobDataXml = value; }
        }
        /// <summary>
        /// A bare file name is resolved under JobRoot_DP. The default name here is empty, so an
        /// empty JobDataXml yields a path to the root itself.
        /// </summary>
        public System.IO.FileInfo JobData_xml_FileInfo { get { return GetFileInfo(this.JobDataXml, string.Empty); } }
        #endregion

        string _Info;
        [ParamAttribute("", "", "Info parameter, that has no function (value of this parameter will be printet in the log file)")]
        public string Info { get { return this._Info; } set { this._Info = value; } }

        /// <summary>
        /// Null is returned when ResultCode is not a plain integer, e.g. "D.U-90010" gives null and
        /// "90010" gives 90010.
        /// </summary>
        public int? ResultCodeValue
        {
            get
            {
                int erCode;

                // TryParse also returns false for null, empty or out-of-range text such as
                // "99999999999", so all of these give null. Surrounding whitespace and a sign are
                // accepted, so " -5" gives -5.
                if (int.TryParse(this.ResultCode, out erCode))
                    return erCode;

                return null;
            }
        }
        /// <summary>
        /// There are three outcomes: a rooted fragment is used as given; a relative or empty
        /// fragment is placed under an existing job root; and if the job root directory is missing,
        /// both parts stay empty, so the result is null.
        /// </summary>
        System.IO.FileInfo GetFileInfo(string fileNameFragment, string defaultFileName)
        {
            String fileDir = "";
            String fileName = "";

            // A rooted path is split into its own directory and file name, and the job root is
            // ignored.
            if (System.IO.Path.IsPathRooted(fileNameFragment))
            {
                // Splitting and recombining gives back the same path, e.g. "C:\data\jd.xml"
                // becomes "C:\data" plus "jd.xml" and is joined again to "C:\data\jd.xml".
                fileDir = System.IO.Path.GetDirectoryName(fileNameFragment);
                fileName = System.IO.Path.GetFileName(fileNameFragment);
            }
            else if (System.IO.Directory.Exists(this.CLAGlobal_Obj.JobRoot_DP))
            {
                // Directory.Exists returns false for a null or empty JobRoot_DP, so that case
                // takes the empty-path route below instead of throwing here.
                fileDir = this.CLAGlobal_Obj.JobRoot_DP;

                if (string.IsNullOrEmpty(fileNameFragment))
                    fileName = defaultFileName;
                else
                    fileName = fileNameFragment;
            }

            // When neither branch ran, both parts are empty and Combine returns "", which FileInfo
            // rejects, so the catch below turns it into null.
            string filePath = System.IO.Path.Combine(fileDir, fileName);

            // FileInfo throws on an empty or invalid path. Callers then get null instead of an
            // exception.
            try
            {
                return new FileInfo(filePath);
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Any validator messages are returned through validationError. The result is true only
        /// when validation passed.
        /// </summary>
        public bool Validate(ref string validationError)
        {
            var validator = new Validator(this);
            validator.Validate();

            validationError = validator.Errors;
            return validator.Ok;
        }

        /// <summary>
        /// The base class provides the cla reference, the validationErrors buffer, the Ok and
        /// Errors results and the RequiredExistent check used here.
        /// </summary>
        class Validator : ClaValidatorBase<CLAs_cls>
        {
            public Validator(CLAs_cls cla) : base(cla) { }

            /// <summary>
            /// Each count check returns early, so at most one count message is written, and the
            /// file check runs only when exactly one action is selected.
            /// </summary>
            public override void Validate()
            {
                // Only EditResults counts as an action, so the "more than one" check cannot
                // trigger with the flags shown.
                int actionCounter = 0;

                if (this.cla.EditResults)
                    ++actionCounter;

                // The SubAction property plays no part here. A run that relies only on SubAction,
                // without EditResults set, fails validation with this message.
                if (actionCounter == 0)
                {
                    this.validationErrors.AppendLine("no SubAction selected");
                    return;
                }

                if (actionCounter > 1)
                {
                    this.validationErrors.AppendLine("more then one SubAction selected");
                    return;
                }

                // EditResults requires the JobData XML to resolve to an existing file.
                if (this.cla.EditResults)
                {
                    // The file is resolved from JobDataXml through JobData_xml_FileInfo.
                    // "JobData2Result" is only the label passed along with it.
                    RequiredExistent("JobData2Result", this.cla.JobData_xml_FileInfo);
                }
            }
        }

        string _ObjProcessResultCode;
        [ParamAttribute("", "JM-999000", "defines Value for ProcessResultCode.\r\nOptional Used in SubAction:JobData2ResultsSetProcessValue")]
        public string ObjProcessResultCode { get { return this._ObjProcessResultCode; } set { this._ObjProcessResultCode = value; } }

        string _ObjProcessState;
        [ParamAttribute("", "D.U", "defines Value for ObjProcessState.\r\nUsed in SubAction:JobData2ResultsSetProcessValue")]
        public string ObjProcessState { get { return this._ObjProcessState; } set { this._ObjProcessState = value; } }

        string _ObjProcessResultMsg;
        [ParamAttribute("", "[Res:Obj. not proccesed]", "defines Value for ObjProcessResultMsg.\r\nUsed in SubAction:JobData2ResultsSetProcessValue")]
        public string ObjProcessResultMsg { get { return this._ObjProcessResultMsg; } set { this._ObjProcessResultMsg = value; } }

        /// <summary>
        /// JobDataEdit_12_JobData4ResultsReadFromFile passes this value unchanged to the file
        /// reader and parses the contents as semicolon-separated rows.
        /// </summary>
        string _JobDataResultFile_DPNE;
        [ParamAttribute("", @"#JobRoot_DP#\ResultFile.csv", "defines the job data result file full name (#New: 3.1427;28.08.2017;M.Sample)")]
        public string JobDataResultFile_DPNE { get { return this._JobDataResultFile_DPNE; } set { this._JobDataResultFile_DPNE = value; } }
    }
}
