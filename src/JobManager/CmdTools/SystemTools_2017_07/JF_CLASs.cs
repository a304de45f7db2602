/*
 * Defines the argument class and the entry class of the SystemTools_2017_07 tool, whose only sub
 * action is CleanJobFiles. CLAs_cls fills its properties from an argument list, taken either from
 * the command line or, through GetByXml, from a sub-action settings XML, and turns the SubAction
 * text into an enum. Main_cls.MainExecute switches on that enum and runs CleanJobFiles_cls with
 * the same argument object.
 */
using System;
using System.Collections.Generic;
using VALSALOR.Tools.CLA;
using VALSALOR.PlmJobManager.JobServer.SubActions;
using JobManager.CmdTools.DomainModel;

namespace JobManager.CmdTools.SystemTools_2017_07
{
    #region CLA-Class "CLAs_cls"

    public class CLAs_cls : CLAGlobals
    {
        public CLAs_cls(JobManager.CmdTools.DomainModel.CommandLineArguments commandlineArguments)
        {
            // ApplCLAs_Parse takes its target by ref as object, and 'this' cannot be passed by
            // ref, so a local object variable holding this is used instead. The result tells
            // whether any valid argument was found.
            object tmpThis = this;
            this.hasAnyValideArguments = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(commandlineArguments, ref tmpThis);
        }

        public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
        {
            // The settings file path is resolved from the given XML name and the job root. Its
            // parameters become a read-only argument list that is parsed like a command line.
            SubActionSettings_cls LocSubActionSettings_2013_02 =
	       SubActionSettings_cls.ReadFromXml(
				   SubActionSettings_cls.SettingsXmlFileDPNEGet(
					SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP),
					false);

            CommandLineArguments CLAs = new CommandLineArguments(LocSubActionSettings_2013_02.ParamListOfStringGet().AsReadOnly());
            return new CLAs_cls(CLAs);
        }

        #region "CLAs"

        private string _CleanJobSettings_DPNE;
        private string _SubAction;
        #endregion

        #region "CLA-Properties"

        /// <summary>
        /// Path to the XML with the cleaning rules; CleanJobFiles_cls reads it, or writes a
        /// template there when it is missing.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("",
			     @"C:\JobXX\ActionSettings\CleanJobDef.xml",
			     "full path to CleanJobDef.xml",
			     null)]
        public string CleanJobSettings_DPNE
        {
            get { return _CleanJobSettings_DPNE; }
            set { _CleanJobSettings_DPNE = value; }
        }
        [VALSALOR.Tools.CLA.Tools.Param("",
			     "CleanJobFiles",
			     "defines the sub action of 'SystemTools_2017_07'",
			     null)]
        public string SubAction
        { 
            get { return _SubAction; }
            set { _SubAction = value; }
        }
        
        public enum SubAction_Enums
        {
            UnKown = 0,
            CleanJobFiles = 1
        }

        /// <summary>
        /// Enum.Parse is case-sensitive and also accepts numbers. "CleanJobFiles" or "1" give
        /// CleanJobFiles, while null, "cleanjobfiles" or unknown names throw and fall back to
        /// UnKown; "5" parses to an undefined value.
        /// </summary>
        public SubAction_Enums SubAction_Enum
        {
            get
            {
                SubAction_Enums ret_ = SubAction_Enums.UnKown;
                try
                {
                    ret_ = (SubAction_Enums)Enum.Parse(typeof(SubAction_Enums), this.SubAction);
                }
                catch (Exception ex_)
                {
                    //use default
                }

                return ret_;
            }
        }
 
  

        #endregion
    }

    #endregion

    #region Main[Controll]-Class

    public class Main_cls : JobManager.CmdTools.Contracts.ICmdTool
    {
        #region Version Stamping

        public string VersionStamp
        { get { return VersionStampValue; } }
        public const string VersionStampValue = "(V2017-07-11.01/K.Mor)";

        #endregion


        #region ICmdTool member

        public VALSALOR.Tools.CLA.CLA_Base_cls LocalCLAs
        { get { return this.CLAs_Obj; } }

        public string CmdToolName
        { get { return "SystemTools_2017_07"; } }
        #endregion

        private CLAs_cls CLAs_Obj; 


        #region constructors

        public Main_cls(CLAs_cls CLAs_Obj_p)
        {
            this.CLAs_Obj = CLAs_Obj_p;
        }

        #endregion constructors

        #region "Main-Execution"


        public VALSALOR.Tools.JF_Return_cls MainExecute()
        {
            
            // The new return object is passed by reference to the sub action, and its result
            // becomes the return value.
            VALSALOR.Tools.JF_Return_cls Return_Obj = new VALSALOR.Tools.JF_Return_cls();

            switch (this.CLAs_Obj.SubAction_Enum)
            {
                case CLAs_cls.SubAction_Enums.CleanJobFiles:

                    Return_Obj = (new CleanJobFiles_cls(ref CLAs_Obj)).Run(ref Return_Obj);
                    break;

                // Any other value, including UnKown or an undefined number, only sets an error
                // message quoting the raw argument text.
                default:
                    Return_Obj.ErrMsg = "No valid value vor SubAction found. Please check value of parameter: -SubAction\r\n" +
                        string.Format("#Debug Info: Value was [-SubAction {0}]", CLAs_Obj.SubAction);
                    break;
            }
            return Return_Obj;      
        }
        #endregion
    }
    #endregion
}
