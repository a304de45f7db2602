/*
 * Holds this tool's command line settings: a sub action name and three file paths, each a property
 * tagged with a ParamAttribute. The constructor hands the object to the shared parser, which fills
 * it from an argument list. GetByXml first builds that list from a sub action settings XML file.
 * SubAction_Enum turns the raw SubAction text into the enumeration the tool dispatches on, and
 * uses UnKown for any text that fails to parse.
 */
using System;
using System.Collections.Generic;
using VALSALOR.PlmJobManager.JobServer;

using VALSALOR.Tools;
using VALSALOR.Tools.CLA;
using JM = JobManager.CmdTools;
using JM_DomainModel = JobManager.CmdTools.DomainModel;

// #########1#########2#########3#########4#########5#########6#########7#########8#########9#########0#########1#########2#########3##########
namespace JobManager.CmdTools.N11NcTo12NcRename_2014_10
{
    /// <summary>
    /// Command line argument(s) class
    /// </summary>
    public class CLAs_cls : JM.CLAGlobals
    {
        /// <summary>
        /// Subaction enumeration
        /// </summary>
        public enum SubAction_Enums
        {
            /// <summary>
            /// UnKown is the fallback value of SubAction_Enum, and as 0 it is also the default of
            /// the enum type.
            /// </summary>
            UnKown = 0,
            InputListGen = 1,
            ResultEval = 2,
        }


        #region custom command lien arguments (CLA)
        /// <summary>
        /// Raw sub action text, null unless set.
        /// </summary>
        private string _SubAction;
        
        private string _InputList_DPNE;
        private string _LogFile_DPNE;
        private string _ResultXml_DPNE;

        [VALSALOR.Tools.CLA.Tools.ParamAttribute("", "SubAction1;SubAction2", "defines the sub action of 'MyNewNamespace_Name_#YYYY#_#MM#'", null)]
        public String SubAction
        {
            get { return _SubAction; }
            set { _SubAction = value; }
        }
        public CLAs_cls.SubAction_Enums SubAction_Enum
        {
            get
            {
                SubAction_Enums return_Enum;
                try
                {
                    // The match is case sensitive, so "inputlistgen" fails. Enum.Parse also
                    // accepts numeric text: "2" gives ResultEval, while "7" parses to an undefined
                    // value that is not UnKown.
                    return_Enum = (SubAction_Enums)System.Enum.Parse(typeof(SubAction_Enums), this.SubAction, false);
                }
                catch (Exception)
                {
                    // Null, empty or unmatched text all end here instead of throwing.
                    return_Enum = SubAction_Enums.UnKown;
                }
                return return_Enum;
            }
        }


        [VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"C:\path\to\input\list.txt", "input list file, with the list of files that will be perfomed in this action", null)]
        public String InputList_DPNE
        {
            get { return _InputList_DPNE; }
            set { _InputList_DPNE = value; }
        }
        [VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"C:\path\to\renaming\log\file.txt", "renaming log file path and name", null)]
        public String LogFile_DPNE
        {
            get { return _LogFile_DPNE; }
            set { _LogFile_DPNE = value; }
        }
        [VALSALOR.Tools.CLA.Tools.ParamAttribute("", @"C:\path\to\renaming\log\file.xml", "renaming result xml file path and name", null)]
        public String ResultXml_DPNE
        {
            get { return _ResultXml_DPNE; }
            set { _ResultXml_DPNE = value; }
        }
        #endregion custom command line arguments (CLA)


        public CLAs_cls(JM_DomainModel.CommandLineArguments commandlineArguments)
        {
            // Base CLAs
            object this_Obj = this;
            // `this` cannot be passed by ref, so it is first copied into an object local; the
            // parser's boolean result is kept in hasAnyValideArguments.
            this.hasAnyValideArguments = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(commandlineArguments, ref this_Obj);
        }

        public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
        {
            // The settings file name is resolved against the global job root and the file is read;
            // its parameter list is then parsed exactly like a real command line.
            var subActionSettings_Obj = VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.ReadFromXml(VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, JobManager.CmdTools.CLAGlobal.Instance.JobRoot_DP), false);
            var commandlineArguments_Obj = new JM_DomainModel.CommandLineArguments(subActionSettings_Obj.ParamListOfStringGet().AsReadOnly());
            return new CLAs_cls(commandlineArguments_Obj);
        }
    }
}
