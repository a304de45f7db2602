using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualBasic;
using VALSALOR.Tools.CLA;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.Contracts;
using JobManager.CmdTools.DomainModel;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer.SubActions;
using static VALSALOR.Tools.CLA.Tools;

namespace JobManager.CmdTools.PartUtility_2018_04
{
    public class CLAs_cls : CLA_Base_cls
    {
        private ICLAGlobal CLAGlobal_Obj = null;
        public enum SubAction_Enums
        {
            UnKown = 0,
            EXTRACT = 1,
            RUN = 2,
            PROCESSDATASETS = 4,
            EVALUATE = 8,
            EVALUATE_Custom03 = 16,
            EVALUATE_TCDataSetNamedRefCleanUp = 32
        }

        private VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls Refile_VolumeMapper_fp_Obj_lp =
            new JF_ToolsFile.JF_FileProcessing_cls("");
        public VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls Refile_VolumeMapper_fp_Obj
        {
            get
            {
                if (!String.IsNullOrEmpty(CLAGlobal_Obj.JobRoot_DP) &&
                    String.IsNullOrEmpty(Refile_VolumeMapper_fp_Obj_lp.FileDef.File_DPNE))
                {
                    Refile_VolumeMapper_fp_Obj_lp.FileDef.File_DPNE = 
                        VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(CLAGlobal_Obj.JobRoot_DP, new string[] { "*VolumeMapper*.csv" });
                    Refile_VolumeMapper_fp_Obj_lp.FileReadAllText();
                }
                return Refile_VolumeMapper_fp_Obj_lp;
            }
            private set
            {
                Refile_VolumeMapper_fp_Obj_lp = value;
            }
        }

        private VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls ObjectListAllDetails_fp_Obj_lp =
            new JF_ToolsFile.JF_FileProcessing_cls("");
        public VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls ObjectListAllDetails_fp_Obj
        {
            get
            {
                if (!String.IsNullOrEmpty(CLAGlobal_Obj.JobRoot_DP) &&
                    String.IsNullOrEmpty(ObjectListAllDetails_fp_Obj_lp.FileDef.File_DPNE))
                {
                    ObjectListAllDetails_fp_Obj_lp.FileDef.File_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(
                        CLAGlobal_Obj.JobRoot_DP, new string[] { "*_ObjectsListAllDetails.txt" });
                    ObjectListAllDetails_fp_Obj_lp.FileReadAllText();
                }
                return ObjectListAllDetails_fp_Obj_lp;
            }
            private set
            {
                ObjectListAllDetails_fp_Obj_lp = value;
            }
        }

        [Param("", "#JobRoot_DP#\\zzJFProcessMonitor_log.xml", "path to the process monitor log file")]
        public string PMonLog_DPNE { get; set; }

        [Param("", "%UGII_BASE_DIR%\\NXBIN\\part_utility.exe", "full path to part_utility.exe")]
        public string PartUtilityExe_DPNE { get; set; }

        [Param("PUPara", "PUPara", @"Name of environ variable that contains part_utility  parameters.
Please do not inculde in this variable part_utility parameters:-i=.. -log=.. -out=.. -u=.. -p=.. -g=..")]
        public string PUPara { get; set; }

        [Param("", "%JobTemp%\\PU_para.txt", "full path Path to PU para txt file")]
        public string RfParaFile_DPNE { get; set; }

        [Param("", "EXTRACT;EVALUATE;PROCESSDATASETS", "defines the sub action of the process")]
        public string SubAction { get; set; }

        [Param("IR", "IR;DS", "defines the list content, default is IR")]
        public string PUListContent { get; set; }

        [Param("JobTempSO", "#JobRoot_DP#\\JobTempSO", "defines name of JobTempDir for processing owningsite objects")]
        public string JobTemp1_SO_DP { get; set; }

        [Param("JobTempRO", "#JobRoot_DP#\\JobTempRO", "defines name of JobTempDir for processing replica objects")]
        public string JobTemp2_RO_DP { get; set; }

        [Param("*_NxPartUtilList.txt", "_PU01_NxPartUtilList.txt", @"Defines input list file name and extenstion.
#Doc: if parameter is not set then default value is _PU01_NxPartUtilList.txt")]
        public string PUInputList_NE { get; set; }

        [Param("*_*PartUtil*Job.log", "", @"Defines Part_Utility log file search def.
#Doc:if not set default FileSearchMask:'*_*PartUtil*Job.log'.")]
        public string PULogFile_NE { get; set; }

        [Param("*_*NxPartUtil*Failed.log", "", @"Defines Part_Utility failed log file search def.
#Doc:if not set default FileSearchMask:'**_*NxPartUtil*Failed.log'.")]
        public string PUFailedLog_NE { get; set; }

        [Param(false, "", @"Defines to evaluate part volume information for pre and post process.")]
        public bool Custom01LogParsing { get; set; }

        [Param("", "", @"Defines the volume info file bevor the process.")]
        public string PrtPreRf_dat_DPNE { get; set; }

        [Param("", "", @"Defines the volume info file after the process.")]
        public string PrtPostProcess_dat_DPNE { get; set; }

        [Param(false, "True | False", "defines if NXSyslog should also be parsed of calloutrepair")]
        public bool calloutrepair_custom { get; set; }

        [Param("", "%JobRoot_DP%\\..\\BinL\\UpdateImanFileProps.exe", @"if this option has a value and points to Program UpdateImanFileProps.exe
then Process UpdateImanFileProps will be executed
use in conjunction with -SubAction=EVALUATE")]
        public string UpdateImanFileProps_EXE_DPNE { get; set; }

        [Param("", " -config=''%JobRoot_DP%\\..\\BinL\\UpdateImanFileProps_config.txt''", @"if this option has a value then this paramters is add to the command line
use in conjunction with -SubAction=EVALUATE
#Doc: please use "" -config=''...''"" add blank before first - in this option and use '' for ""
[#New: 3.1419;07.08.2017;R.Dev]")]
        public string UpdateImanFileProps_EXE_Options{ get; set; }

        [Param("", @"%tc_root%\bin", "if value is set then the value will be add to the path variable " +
                                        @"[#New: 3.1419;07.08.2017;R.Dev]")]
        public string UpdateImanFileProps_EXE_addPath { get; set; }

        [Param("UpdFiProp", "UpdFiProp,ChOwShip", "Define Result ClassKey #Exa:[UpdFiProp:OK][#New: 3.1419;07.08.2017;R.Dev]")]
        public string UpdateImanFileProps_ClassKey { get; set; }

        [Param("OFF", "ON/OFF", "if \'ON\' then TCDataCheck is switched on " +
                    "[#New: 3.1457;08.03.2018;R.Dev]", DisplayName = "01-TCData Check is switched ON")]
        public string TCDataCheck { get; set; }
        public bool TCDataCheck_ON
        {
            get
            {
                return JF_Tools.TxtToBool(TCDataCheck, JF_Tools.BoolToTxtType_enum.OnOff,false);
            }
        }

        [Param("OFF", "ON/OFF", "if \'ON\' UGPart named references will be checked " +
            "[#New: 3.1456;06.03.2018;M.Dev]", DisplayName = "02-TCData UGPartCheck")]
        public string UGPartCheck { get; set; }
        public bool UGPartCheck_ON
        {
            get
            {
                return JF_Tools.TxtToBool(UGPartCheck, JF_Tools.BoolToTxtType_enum.OnOff, false);
            }
        }

        [Param("OFF", "ON/OFF", "if \'ON\' BOM data will be checked " +
            "[#New: 3.1419;08.08.2017;M.Dev]", DisplayName = "03-TCData BOMCheck")]
        public string BOMCompair { get; set; }
        public bool BOMCompair_ON
        {
            get
            {
                return JF_Tools.TxtToBool(BOMCompair, JF_Tools.BoolToTxtType_enum.OnOff, false);
            }
        }

        [Param("OFF", "ON/OFF", "if \'ON\' TSO Named refferences will be checked " +
            "[#New: 3.1456;06.03.2018;M.Dev]", DisplayName = "04-TCData TSOCheck")]
        public string TSOCheck { get; set; }
        public bool TSOCheck_ON
        {
            get
            {
                return JF_Tools.TxtToBool(TSOCheck, JF_Tools.BoolToTxtType_enum.OnOff, false);
            }
        }

        [Param("", "C:\\temp\\JobName\\JobTemp", "defines the path to the JobTemp dir")]
        public string JobTemp_DP { get; set; }

        [Param("", "%UGII_ROOT_DIR%\\refile_part.exe", "defines the path to refile program exe file")]
        public string RfProg_DPNE { get; set; }

        [Param("", "#JobTemp_DP#\\RfList.txt", "Defines Refile input list path file name and extenstion.")]
        public string RfInputList_DPNE { get; set; }

        /// <summary>
        /// Default Konstruktor
        /// </summary>
        public CLAs_cls(CommandLineArguments commandlineArguments, ICLAGlobal CLAGlobal_p)
        {
            // Reset to default
            ResetToDefaultValues();
            CLAGlobal_Obj = CLAGlobal_p;

            // Parseparamter dem Member Objekt
            object thisObj = this;
            hasAnyValideArguments = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(commandlineArguments, ref thisObj);
        }

        public static CLAs_cls GetByXml(String SubActionSettingsXml_p)
        {
            string sXmlFilePath = SubActionSettings_cls.SettingsXmlFileDPNEGet(
                SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP);

            SubActionSettings_cls SubActionSettings_Obj = SubActionSettings_cls.ReadFromXml(sXmlFilePath);

            CommandLineArguments CommandLineArguments_Obj = 
                new JobManager.CmdTools.DomainModel.CommandLineArguments(SubActionSettings_Obj.ParamListOfStringGet().AsReadOnly());
            
            return new CLAs_cls(CommandLineArguments_Obj, CLAGlobal.Instance);
        }

        /// <summary>
        /// Reset all class properties to default values
        /// </summary>
        public void ResetToDefaultValues()
        {
        }

        private static IEnumerable<ClaParamInfo_cls> SubActionParameterNamesGet(SubAction_Enums SubAction_p)
        {
            switch (SubAction_p)
            {
                case SubAction_Enums.EVALUATE:
                    yield return ClaParamInfo_cls.Get(nameof(TCDataCheck));
                    yield return ClaParamInfo_cls.Get(nameof(UGPartCheck));
                    yield return ClaParamInfo_cls.Get(nameof(BOMCompair));
                    yield return ClaParamInfo_cls.Get(nameof(TSOCheck));
                    yield return ClaParamInfo_cls.GetGlobal("BOMCompairBOMRefFindMethode");
                    break;
            }
        }

        public SubAction_Enums SubAction_Enum
        {
            get
            {
                SubAction_Enums Result_Obj;
                try
                {
                    Result_Obj = (SubAction_Enums)(Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(System.Enum.Parse(typeof(SubAction_Enums), this.SubAction)));
                }
                catch(Exception)
                {
                    Result_Obj = SubAction_Enums.UnKown;
                }
                return Result_Obj;
            }
        }
    }
}
