/*
 * Holds one job step's command-line settings as typed properties, filled either from a given
 * argument list or from the parameter list of a sub-action settings XML file. The constructor
 * stores the global object, lets Tools.ApplCLAs_Parse set the attributed properties on this
 * instance, then picks the UTmxCoRun_Tools site from the parsed site id. Several setters pass
 * their value through GitterVarReplace on the global object, so that object must be set before
 * parsing. Flag properties expose string values as booleans.
 */
using VALSALOR.Tools.CLA;
using JobManager.CmdTools.DomainModel;
using JobManager.CmdTools.Contracts;
using VALSALOR.PlmJobManager.JobServer.SubActions;

namespace JobManager.CmdTools.RefileNative_2012_01
{
    public class CLAs_cls : VALSALOR.Tools.CLA.CLA_Base_cls
    {
        public CLAs_cls(CommandLineArguments commandlineArguments, ICLAGlobal CLAGlobal_Obj_p)
        {
            // Must come before parsing, because the path setters call GitterVarReplace on this
            // field and would fail while it is still null.
            CLAGlobal_Obj = CLAGlobal_Obj_p;
            // The parser takes the target by ref as object, so this instance is first held in an
            // object variable.
            object self = this;
            hasAnyValideArguments = Tools.ApplCLAs_Parse(commandlineArguments, ref self);
            // Runs after parsing so MatrixSiteId holds the parsed value; only the exact string
            // "MATRIX-R.test" selects the test site, and any other value, including null, selects
            // prod.
            if (MatrixSiteId == "MATRIX-R.test") { UTmxCoRun_Tools.SaviaSite = UTmxCoRun_Tools.UTmxCoRun_SaviaSite_enu.test; }
            else {UTmxCoRun_Tools.SaviaSite = UTmxCoRun_Tools.UTmxCoRun_SaviaSite_enu.prod;}
        }

        public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
        {
            // The XML file path is resolved against the global JobRoot_DP, and its parameter list
            // then serves as the argument list for the normal constructor.
            var rSubActionSettings = SubActionSettings_cls.ReadFromXml(SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP), false);
            var Global_CommandLineArguments = new CommandLineArguments(rSubActionSettings.ParamListOfStringGet().AsReadOnly());
            return new CLAs_cls(Global_CommandLineArguments, CLAGlobal.Instance);
        }

        private ICLAGlobal CLAGlobal_Obj;

        [Tools.Param("", "CustomNameShort",
            @"RfResultEvalCutom Methode soll angewendet werden.\n#Doc: wenn dieser Parameter nicht gesetzt wird so wird die Standard Methode angewendet"
            )]
        public string RfResultEvalCustom { get; set; }

        [Tools.Param("NO", "YES",
            @"Definiert ob die durch den Refile Prozess extra saved files mit eingecheckt werden sollen!\n#Doc: Value:[YES] Enables function. Any other value disables function. (New: 2.1076;05.07.2012;A.Doe)"
            )]
        public string CoCi_CiExtraSavedFiles { get; set; }
        public bool CoCi_CiExtraSavedFilesAsBool
        {
            get
            {
                // Matching is exact and case-sensitive, so "YES" or "TRUE" gives true, while "yes"
                // or null gives false.
                return CoCi_CiExtraSavedFiles == "YES" | CoCi_CiExtraSavedFiles == "TRUE";
            }
        }


        [Tools.Param("NO", "YES",
            @"Definiert ob die durch den Refile Prozess extra saved files mit eingecheckt werden sollen!\n#Doc: Value:[YES] Enables function. Any other value disables function. (New: 2.1076;05.07.2012;A.Doe)")]
        public string CoCi_CiDo { get; set; }
        public bool CoCi_CiDoAsBool { get { return CoCi_CiDo == "YES" | CoCi_CiDo == "TRUE"; } }

        private string mxCoRun_Log_DPNE_lp;

        [Tools.Param("", @"", "Matrix Co LogFile")]
        public string mxCoRun_Log_DPNE { get { return mxCoRun_Log_DPNE_lp; } set { mxCoRun_Log_DPNE_lp = CLAGlobal_Obj.GitterVarReplace(ref value); } }

        private string CBData_DP_lp;
        [Tools.Param(@"", @"#JobRoot_DP#\04-CBTemp", "Root dir in dem die CB Data gesucht werden.")]
        public string CBData_DP { get { return CBData_DP_lp; } set { CBData_DP_lp = CLAGlobal_Obj.GitterVarReplace(ref value); } }

        private string _MatrixSiteId = null;
        [Tools.Param(@"", @"MATRIX-R.prod", "matrix SiteId. for test use:MATRIX-R.test for Prod use:MATRIX-R.prod")]
        public string MatrixSiteId { get { return _MatrixSiteId; } set { _MatrixSiteId = value; } }


        private string mql_exe_DPNE_lp;
        [Tools.Param(@"", @"C:\MQL\bin\Mql.exe", "full path to MQL.exe. Hint all required environments must be set bevor exevuting (-Action RefileNative_2012_01 -RfResultEvalCustom DRAVOVIA).")]
        public string mql_exe_DPNE { get { return mql_exe_DPNE_lp; } set { mql_exe_DPNE_lp = CLAGlobal_Obj.GitterVarReplace(ref value); } }
    }
}
