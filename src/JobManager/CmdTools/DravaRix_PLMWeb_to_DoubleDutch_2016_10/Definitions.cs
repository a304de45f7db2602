/*
 * Turns a list of command-line parameters, given directly or read from a sub-action settings XML,
 * into a CLAs_cls object. That object holds a conference root directory, a sub-action name and a
 * set of numbered working directories under the root. Main_cls takes the object and first reads
 * the log directory, which publishes it to the shared CLAGlobal instance. It then prints the main
 * directories and converts the SubAction string to a SubAction_Enums value to pick one sub-action
 * class, whose Run result it returns. Every sub-action class receives the same CLAs_cls instance
 * by reference, so they share its properties and cache fields.
 */
using System;
using System.Collections.Generic;
using System.Web;
using VALSALOR.Tools.CLA;
using System.IO;
using VALSALOR.Tools;
using Tools = JobManager.CmdTools.Controller.Tools;
using VALSALOR.PlmJobManager;
using JobManager.CmdTools.Controller;

namespace JobManager.CmdTools.DravaRix_PLMWeb_to_DoubleDutch_2016_10
{
    public class CLAs_cls : CLAGlobals
    {
        /// <summary>
        /// One backing field per directory property below; each is passed by reference to
        /// DirCheckCreate_DP along with the combined path, so what these fields hold is decided by
        /// that helper.
        /// </summary>
        private string _D02_ElriZoExport_Cache;
        private string _D03_DoubleDutchImport_Cache;
        private string _D04_DoubleDutchExport_Cache;
        private string _D05_ElriZoExportForRooms_Cache;
        private string _D06_LogRoot_Cache;
        private string _D07_PresentationsExportForRooms_Cache;
        private string _D08_PresentationsToWeb_Cache;
        private string _D08_PresentationsToWebFoder_Cache;
        private string _D09_Issues_Cache;
        private string _D10_coreAppsImport_Cache;
        private string _D11_coreAppsExport_Cache;

        public CLAs_cls(JobManager.CmdTools.DomainModel.CommandLineArguments commandlineArguments)
        {
            // ApplCLAs_Parse takes its target as a ref object, so this is held in an object local
            // first; the parser's result is kept in hasAnyValideArguments.
            object L_this = this;
            this.hasAnyValideArguments = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(commandlineArguments, ref L_this);

        }


        /// <summary>
        /// Builds the arguments from a settings XML instead of a real command line: the XML file
        /// path is resolved against CLAGlobal.Instance.JobRoot_DP, its parameter list becomes a
        /// read-only CommandLineArguments, and the normal constructor parses that, so both entry
        /// points share one parsing path.
        /// </summary>
        public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
        {

            VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls L_SubActionSettings;
            CLAs_cls L_CLAs_cls;
            JobManager.CmdTools.DomainModel.CommandLineArguments L_arguments_cl;

            L_SubActionSettings = VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.ReadFromXml(VALSALOR.PlmJobManager.JobServer.SubActions.SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP), false);

            L_arguments_cl = new JobManager.CmdTools.DomainModel.CommandLineArguments(L_SubActionSettings.ParamListOfStringGet().AsReadOnly());

            L_CLAs_cls = new CLAs_cls(L_arguments_cl);


            return L_CLAs_cls;
        }


        #region "CLAs"

        /// <summary>
        /// Base that every numbered directory property is combined with; Path.Combine throws on
        /// null, so reading any of those properties fails until this is set.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("D:\\priraZo\\CustomersDataL\\PLM.eu\\_ElriZo2018", "example usage", "Root dir for confernce", null)]
        public string ConferenceRoot_DP { get; set; }

        /// <summary>
        /// Raw text that SubAction_Enum converts; it must spell one SubAction_Enums member name
        /// exactly, for example SubA3_AgendaDirCreate, which selects value 4.
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "SubA1_PresenterCompair;SubA2_AgendaCompair,SubA3_AgendaDirCreate,SubA4_DoubleDutchImportListsCreate", "defines the sub action of 'DravaRix_PLMWeb_to_DoubleDutch_2016_10'", null)]
        public string SubAction { get; set; }

        #region "Read-Only"

        /// <summary>
        /// Each getter combines a fixed folder name with ConferenceRoot_DP and returns what
        /// DirCheckCreate_DP gives back for it; with root C:\Conf this one starts from
        /// C:\Conf\02-ElriZoExport.
        /// </summary>
        public string D02_ElriZoExport_DP
        {
            get
            {
                string D02_ElriZoExport_DP;
                D02_ElriZoExport_DP = VALSALOR.Tools.JF_ToolsFile.DirCheckCreate_DP(Path.Combine(ConferenceRoot_DP, "02-ElriZoExport"), ref _D02_ElriZoExport_Cache);
                return D02_ElriZoExport_DP;
            }
        }


        public string D03_DoubleDutchImport_DP
        {
            get
            {
                string D03_DoubleDutchImport_DP;
                D03_DoubleDutchImport_DP = VALSALOR.Tools.JF_ToolsFile.DirCheckCreate_DP(Path.Combine(ConferenceRoot_DP, "03-DoubleDutchImport"), ref _D03_DoubleDutchImport_Cache);
                return D03_DoubleDutchImport_DP;
            }
        }

        public string D04_DoubleDutchExport_DP
        {
            get
            {
                string D04_DoubleDutchExport_DP;
                D04_DoubleDutchExport_DP = VALSALOR.Tools.JF_ToolsFile.DirCheckCreate_DP(Path.Combine(ConferenceRoot_DP, "04-DoubleDutchExport"), ref _D04_DoubleDutchExport_Cache);
                return D04_DoubleDutchExport_DP;
            }
        }

        public string D05_ElriZoExportForRooms_DP
        {
            get
            {
                string D05_ElriZoExportForRooms_DP;
                // The folder name differs from the property name: this path ends in
                // 05-ElriZoAgendaForRooms.
                D05_ElriZoExportForRooms_DP = VALSALOR.Tools.JF_ToolsFile.DirCheckCreate_DP(Path.Combine(ConferenceRoot_DP, "05-ElriZoAgendaForRooms"), ref _D05_ElriZoExportForRooms_Cache);
                return D05_ElriZoExportForRooms_DP;
            }
        }


        public string D06_LogRoot_DP
        {
            get
            {
                string D06_LogRoot_DP;
                D06_LogRoot_DP = VALSALOR.Tools.JF_ToolsFile.DirCheckCreate_DP(Path.Combine(ConferenceRoot_DP, "06-LogFiles"), ref _D06_LogRoot_Cache);
                // Besides returning the path, this getter writes it to
                // CLAGlobal.Instance.LogRoot_DP, so every read, including the first one in
                // MainExecute, updates shared state.
                CLAGlobal.Instance.LogRoot_DP = D06_LogRoot_DP;
                return D06_LogRoot_DP;
            }
        }

        public string D07_PresentationsExportForRooms_DP
        {
            get
            {
                string D07_PresentationsExportForRooms_DP;
                // Parent of the D08 and D09 folders, placed under 11-PDocs, so with root C:\Conf
                // it is C:\Conf\11-PDocs.
                D07_PresentationsExportForRooms_DP = VALSALOR.Tools.JF_ToolsFile.DirCheckCreate_DP(Path.Combine(ConferenceRoot_DP, "11-PDocs"), ref _D07_PresentationsExportForRooms_Cache);
                return D07_PresentationsExportForRooms_DP;
            }
        }


        public string D08_PresentationsToWeb_DP
        {
            get
            {
                string D08_PresentationsToWeb_DP;
                // Built on D07_PresentationsExportForRooms_DP instead of the root, so reading it
                // also runs that getter; with root C:\Conf the result is C:\Conf\11-PDocs\_ToWeb.
                D08_PresentationsToWeb_DP = VALSALOR.Tools.JF_ToolsFile.DirCheckCreate_DP(Path.Combine(D07_PresentationsExportForRooms_DP, "_ToWeb"), ref _D08_PresentationsToWeb_Cache);
                return D08_PresentationsToWeb_DP;
            }
        }


        public string D08_PresentationsToWebFoder_DP
        {
            get
            {
                string D08_PresentationsToWebFoder_DP;
                D08_PresentationsToWebFoder_DP = VALSALOR.Tools.JF_ToolsFile.DirCheckCreate_DP(Path.Combine(D07_PresentationsExportForRooms_DP, "_ToWebFolder"), ref _D08_PresentationsToWebFoder_Cache);
                return D08_PresentationsToWebFoder_DP;
            }
        }


        public string D09_Issues_DP
        {
            get
            {
                string D09_Issues_DP;
                // Also nested under the D07 folder: with root C:\Conf this gives
                // C:\Conf\11-PDocs\_Issues.
                D09_Issues_DP = VALSALOR.Tools.JF_ToolsFile.DirCheckCreate_DP(Path.Combine(D07_PresentationsExportForRooms_DP, "_Issues"), ref _D09_Issues_Cache);
                return D09_Issues_DP;
            }
        }

        public string D10_coreAppsImport_DP
        {
            get
            {
                string L_ret;
                // The coreApps folders sit directly under the root, like D02 to D06.
                L_ret = VALSALOR.Tools.JF_ToolsFile.DirCheckCreate_DP(Path.Combine(ConferenceRoot_DP, "10-coreAppsImport"), ref _D10_coreAppsImport_Cache);
                return L_ret;
            }
        }

        public string D11_coreAppsExport_DP
        {
            get
            {
                string L_ret;
                L_ret = VALSALOR.Tools.JF_ToolsFile.DirCheckCreate_DP(Path.Combine(ConferenceRoot_DP, "11-coreAppsExport"), ref _D11_coreAppsExport_Cache);
                return L_ret;
            }
        }



        #endregion



        #endregion

        #region "enums"
        /// <summary>
        /// Member values are distinct powers of two, so names combined by Enum.Parse add up to a
        /// number no single member has.
        /// </summary>
        public enum SubAction_Enums
        {
            UnKown = 0,
            SubA1_PresenterCompair = 1,
            SubA2_AgendaCompair = 2,
            SubA3_AgendaDirCreate = 4,
            SubA4_DoubleDutchImportListsCreate = 8,
            SubA5_coreAppsImportListsCreate = 16,
            SubA5_coreAppsAgendaDirCreate = 32,
            SubA5_coreAppsAgendaForRooms = 64,
        }

        public SubAction_Enums SubAction_Enum
        {
            get
            {
                try
                {
                    // Enum.Parse is case-sensitive here and also accepts comma-separated names or
                    // digits. For example, "SubA2_AgendaCompair,SubA3_AgendaDirCreate" yields 2|4
                    // = 6, which matches no switch case in MainExecute, and "8" yields
                    // SubA4_DoubleDutchImportListsCreate.
                    return (SubAction_Enums)(Enum.Parse(typeof(SubAction_Enums), SubAction));
                }
                catch (Exception ex)
                {
                    // A null, empty or unknown name makes Enum.Parse throw, and it lands here as
                    // UnKown, which MainExecute reports through its default branch.
                    return SubAction_Enums.UnKown;
                }
            }
        }

        #endregion





    }



    public class Main_cls : JobManager.CmdTools.Contracts.ICmdTool
    {
        /// <summary>
        /// Set by the constructor and later passed by ref to each sub-action constructor, which is
        /// allowed to replace the instance this field refers to.
        /// </summary>
        CLAs_cls CLAs_Obj;

        public string VersionStamp
        {
            get
            {
                return "(V2019-07-10.01/A.Doe)";
            }
        }

        public string CmdToolName
        {
            get
            {
                return "DravaRix_PLMWeb_to_DoubleDutch_2016_10";
            }
        }

        public VALSALOR.Tools.CLA.CLA_Base_cls LocalCLAs
        {
            get
            {
                // Returning CLAs_cls as CLA_Base_cls compiles because CLAGlobals lies on its
                // base-class chain.
                return this.CLAs_Obj;
            }
        }




        public Main_cls(CLAs_cls CLAs_Obj_p)
        {
            this.CLAs_Obj = CLAs_Obj_p;

        }





        public VALSALOR.Tools.JF_Return_cls MainExecute()
        {
            VALSALOR.Tools.JF_Return_cls L_ret = new VALSALOR.Tools.JF_Return_cls();

            string L_log1;
            // The value is not used later; the read runs the D06_LogRoot_DP getter before anything
            // else, which stores the log root in CLAGlobal.Instance ahead of printing and
            // sub-actions.
            L_log1 = CLAs_Obj.D06_LogRoot_DP;


            #region "print parameters"


            #region "write and log parameters"

            var L_parameters = CLAs_Obj;

            // Printing reads each listed directory property, so each getter and its
            // DirCheckCreate_DP call run here, before the sub-action starts.
            Tools.PrintMsg(Tools.PrintType_enum.DoPrintMSG, "List of used Directorys", true);

            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "ConferenceRoot", L_parameters.ConferenceRoot_DP, true);



            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "ElriZoExport_DP", L_parameters.D02_ElriZoExport_DP, true);

            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "ElriZoExportForRooms_DP", L_parameters.D05_ElriZoExportForRooms_DP, true);



            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "LogRoot_DP", CLAs_Obj.D06_LogRoot_DP, true);

            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "coreAppsImport_DP", L_parameters.D10_coreAppsImport_DP, true);
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintMSG, "coreAppsExport_DP", L_parameters.D11_coreAppsExport_DP, true);


            Tools.PrintLine(Tools.PrintType_enum.DoPrintMSG, '-');


            #endregion



            L_parameters = null;
            #endregion


            // Exactly one branch runs; each implemented case replaces L_ret with the sub-action's
            // own result, so the error message of that object comes from the sub-action.
            switch (CLAs_Obj.SubAction_Enum)
            {
                case CLAs_cls.SubAction_Enums.SubA1_PresenterCompair:
                    L_ret.ErrMsg = "not implemented";

                    break;
                case CLAs_cls.SubAction_Enums.SubA2_AgendaCompair:

                    L_ret = new SubA2_AgendaCompair_cls(ref CLAs_Obj).Run();

                    break;

                case CLAs_cls.SubAction_Enums.SubA3_AgendaDirCreate:

                    L_ret = new SubA3_AgendaDirCreate_cls(ref CLAs_Obj).Run();

                    break;


                case CLAs_cls.SubAction_Enums.SubA4_DoubleDutchImportListsCreate:

                    L_ret = new SubA4_DoubleDutchImportListsCreate_cls(ref CLAs_Obj).Run();

                    break;

                case CLAs_cls.SubAction_Enums.SubA5_coreAppsImportListsCreate:

                    L_ret = new SubA5_coreAppsImportListsCreate_cls(ref CLAs_Obj).Run();

                    break;
                case CLAs_cls.SubAction_Enums.SubA5_coreAppsAgendaDirCreate:

                    L_ret = new SubA5_coreApps_AgendaDirCreate_cls(ref CLAs_Obj).Run();

                    break;
                case CLAs_cls.SubAction_Enums.SubA5_coreAppsAgendaForRooms:

                    L_ret = new SubA5_coreAppAgendaForRooms_cls(ref CLAs_Obj).Run();

                    break;


                default:

                    // Reached for UnKown and for any combined or numeric value without its own
                    // case; the raw SubAction text is echoed so the caller can see what was
                    // passed.
                    L_ret.ErrMsg = "No valid value vor SubAction found. Please check value of parameter: -SubAction" + Environment.NewLine + "#Debug Info: Value was[-SubAction " + CLAs_Obj.SubAction + "]";

                    break;
            }


            //The End

            return L_ret;

        }

    }
}
