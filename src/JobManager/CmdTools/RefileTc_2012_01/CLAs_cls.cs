using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.VisualBasic.CompilerServices;
using VALSALOR.PlmJobManager.JobServer.SubActions;
using VALSALOR.Tools.CLA;
using System.Drawing.Design;

namespace JobManager.CmdTools.RefileTc_2012_01
{
    public class CLAs_cls : CLA_Base_cls
    {

        private Contracts.ICLAGlobal CLAGlobal_Obj;
        
        public CLAs_cls(DomainModel.CommandLineArguments commandlineArguments, Contracts.ICLAGlobal claGlobal) : base()
        {
            ResetToDefaultValues();

            CLAGlobal_Obj = claGlobal;

            object self = this;
            base.hasAnyValideArguments = Tools.ApplCLAs_Parse(commandlineArguments, ref self);
        }
        public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
        {
            var SubActionSettings_Obj = SubActionSettings_cls.ReadFromXml(SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP), false);
            var commandlineArguments = new DomainModel.CommandLineArguments(SubActionSettings_Obj.ParamListOfStringGet().AsReadOnly());
            return new CLAs_cls(commandlineArguments, CLAGlobal.Instance);
        }
        public void ResetToDefaultValues()
        {
            Refile_VolumeMapperUse = false;
        }

        private static IEnumerable<ClaParamInfo_cls> SubActionParameterNamesGet(SubAction_Enums SubAction_p)
        {
            if (SubAction_p == SubAction_Enums.EVALUATE)
            {
                yield return ClaParamInfo_cls.Get(nameof(TCDataCheck));
                yield return ClaParamInfo_cls.Get(nameof(UGPartCheck));
                yield return ClaParamInfo_cls.Get(nameof(BOMCompair));
                yield return ClaParamInfo_cls.Get(nameof(TSOCheck));
                yield return ClaParamInfo_cls.GetGlobal("BOMCompairBOMRefFindMethode");
            }
        }

        public SubAction_Enums SubAction_Enum
        {
            get
            {
                SubAction_Enums ret;
                try
                {
                    ret = (SubAction_Enums)Conversions.ToInteger(Enum.Parse(typeof(SubAction_Enums), SubAction));
                }
                catch (Exception)
                {
                    ret = SubAction_Enums.UnKown;
                }
                return ret;
            }
        }
        public enum SubAction_Enums
        {
            UnKown = 0,
            EXTRACT = 1,
            RUN = 2,
            REFILE_PART = 4,
            EVALUATE = 8,
            EVALUATE_Custom03 = 16
        }

        private VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls Refile_VolumeMapper_fp_Obj_lp = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls("");
        public VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls Refile_VolumeMapper_fp_Obj
        {
            get
            {
                if (!string.IsNullOrEmpty(CLAGlobal_Obj.JobRoot_DP) && string.IsNullOrEmpty(Refile_VolumeMapper_fp_Obj_lp.FileDef.File_DPNE))
                {
                    Refile_VolumeMapper_fp_Obj_lp.FileDef.File_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(CLAGlobal_Obj.JobRoot_DP, "*VolumeMapper*.csv");
                    Refile_VolumeMapper_fp_Obj_lp.FileReadAllText();
                }
                return Refile_VolumeMapper_fp_Obj_lp;
            }
            private set
            {
                Refile_VolumeMapper_fp_Obj_lp = value;
            }
        }

        private VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls ObjectListAllDetails_fp_Obj_lp = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls("");
        public  VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls ObjectListAllDetails_fp_Obj
        {
            get
            {
                if (!string.IsNullOrEmpty(CLAGlobal_Obj.JobRoot_DP) && string.IsNullOrEmpty(ObjectListAllDetails_fp_Obj_lp.FileDef.File_DPNE))
                {
                    ObjectListAllDetails_fp_Obj_lp.FileDef.File_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(CLAGlobal_Obj.JobRoot_DP, "*_ObjectsListAllDetails.txt");
                    ObjectListAllDetails_fp_Obj_lp.FileReadAllText();
                }
                return ObjectListAllDetails_fp_Obj_lp;
            }
            private set
            {
                ObjectListAllDetails_fp_Obj_lp = value;
            }
        }

        //'######## CL-Parameter ############

        string _PMonLog_DPNE;
        [VALSALOR.Tools.CLA.Tools.Param("", @"#JobRoot_DP#\zzJFProcessMonitor_log.xml", "path to the process monitor log file")]
        public string PMonLog_DPNE
        {
            get
            {
                return _PMonLog_DPNE;
            }

            set
            {
                _PMonLog_DPNE = value;
            }
        }
        bool _Refile_VolumeMapperUse;
        [VALSALOR.Tools.CLA.Tools.Param(false, "", @"if you SET Option -Refile_VolumeMapperUse then 'Refile VolumeMapper' Files will be generated
#Doc: This Option has no Option Values
Search Rules for Files starting from JobRoot_DP:\..\
- File: ObjectListAllDetails: via. JobRoot_DP:\..\*_ObjectsListAllDetails.txt]
- File: Refile_VolumeMapper : via. JobRoot_DP:\..\*VolumeMapper*.csv
        |-> this Files contails volume mapping definition.
        |-> Based on the definitions in file:Refile_VolumeMapper and containment
            of file:ObjectListAllDetails tool generates several refile IR input files.")]
        public bool Refile_VolumeMapperUse
        {
            get
            {
                return _Refile_VolumeMapperUse;
            }

            set
            {
                _Refile_VolumeMapperUse = value;
            }
        }

        string _RfExe_DPNE;
        [VALSALOR.Tools.CLA.Tools.Param("", @"C:\UGS\nx75\UGMANAGER\ugmanager_refile_program.exe", "Path to Refile Exe")]
        public string RfExe_DPNE
        {
            get
            {
                return _RfExe_DPNE;
            }
            set
            {
                _RfExe_DPNE = value;
            }
        }

        string _RfPara;
        [VALSALOR.Tools.CLA.Tools.Param(nameof(RfPara), nameof(RfPara), @"Name of environ variable that contains Refile parameters.
Please do not inculde in this variable Refile parameters:-i=.. -log=.. -out=.. -u=.. -p=.. -g=..")]
        public string RfPara
        {
            get { return _RfPara; }
            set { _RfPara = value; }
        }

        string _RfStartCmd_DPNE;
        [VALSALOR.Tools.CLA.Tools.Param("", @"C:\tmp\JobClient\plms_RfSp_00060_Custom\RfStart.cmd", @"full path of cmd to run entire refile processes.\nHint this cmd will be created by JM.cmd.Tool.")]
        public string RfStartCmd_DPNE
        {
            get
            {
                return _RfStartCmd_DPNE;
            }
            set
            {
                _RfStartCmd_DPNE = value;
            }
        }

        string _RfParaFile_DPNE;
        [VALSALOR.Tools.CLA.Tools.Param("", @"C:\UGS\nx75\UGMANAGER\rf_para.txt", "Path to Rf para txt file")]
        public string RfParaFile_DPNE
        {
            get
            {
                return _RfParaFile_DPNE;
            }
            set
            {
                _RfParaFile_DPNE = value;
            }
        }

        string _SubAction;
        [VALSALOR.Tools.CLA.Tools.Param("",
     @"EXTRACT;RUN;EVALUATE;REFILE_PART;EVALUATE_Custom01;EVALUATE_Custom02;EVALUATE_Custom03",
     @"defines the sub action of the process"
 )]
        public string SubAction
        {
            get
            {
                return _SubAction;
            }
            set
            {
                _SubAction = value;
            }
        }

        string _RfListContent;
        [VALSALOR.Tools.CLA.Tools.Param("IR", "IR;DS", @"defines the refile list content, default is IR")]
        public string RfListContent
        {
            get
            {
                return _RfListContent;
            }
            set
            {
                _RfListContent = value;
            }
        }

        string _JobTemp1_SO_DP;
        [VALSALOR.Tools.CLA.Tools.Param("JobTemp1_SO", "#JobRoot_DP#\\JobTemp1_SO", "defines name of JobTempDir for refiling Owningsite Objects")]
        public string JobTemp1_SO_DP
        {
            get
            {
                return _JobTemp1_SO_DP;
            }
            set
            {
                _JobTemp1_SO_DP = value;
            }
        }

        string _JobTemp2_RO_DP;
        [VALSALOR.Tools.CLA.Tools.Param("JobTemp2_RO", "#JobRoot_DP#\\JobTemp2_RO", "defines name of JobTempDir for refiling Replica Objects")]
        public string JobTemp2_RO_DP
        {
            get
            {
                return _JobTemp2_RO_DP;
            }
            set
            {
                _JobTemp2_RO_DP = value;
            }
        }

        string _RfInputList_NE;
        [VALSALOR.Tools.CLA.Tools.Param("*_RefileIrList.txt", "_Rf01_RefileIrList.txt",
    @"Defines Refile input list file name and extenstion.
#Doc: if parameter is not used by default FileName is _Rf01_RefileIrList.txt"
)]
        public string RfInputList_NE
        {
            get
            {
                return _RfInputList_NE;
            }
            set
            {
                _RfInputList_NE = value;
            }
        }

        string _RfLogFile_NE;
        [VALSALOR.Tools.CLA.Tools.Param("*_RefileJob.log", "",
     @"Defines refile log file name and extenstion.
#Doc....: if comand parameter is not given, by default RefileJob.log is searched in all SubDir's of Job.
          using FileSearchMask:'*_RefileJob.log'.
#Example: #JobRoot_DP#\..*_RefileJob.log"
 )]
        public string RfLogFile_NE
        {
            get
            {
                return _RfLogFile_NE;
            }
            set
            {
                _RfLogFile_NE = value;
            }
        }

        string _RfFailedLog_NE;
        [VALSALOR.Tools.CLA.Tools.Param("*_RefileFailed.log", "",
     @"defines the refile failed log name and extenstion.
#Doc.....: if comand parameter is not given, by default RefileFailed.log is searched Directory of: RfLogFile           Job via FileMask:'*_RefileFailed.log'.
#Example: #JobRoot_DP#\JobTemp1_SO_DP\*_RefileFailed.log"
)]
        public string RfFailedLog_NE
        {
            get
            {
                return _RfFailedLog_NE;
            }
            set
            {
                _RfFailedLog_NE = value;
            }
        }

        bool _Custom01LogParsing;
        [VALSALOR.Tools.CLA.Tools.Param(false, "", "Defines to evaluate part volume information for pre and post refile.")]
        public bool Custom01LogParsing
        {
            get
            {
                return _Custom01LogParsing;
            }
            set
            {
                _Custom01LogParsing = value;
            }
        }

        string _PrtPreRf_dat_DPNE;
        [VALSALOR.Tools.CLA.Tools.Param("", "", "Defines the volume info file bevor the refile")]
        public string PrtPreRf_dat_DPNE
        {
            get
            {
                return _PrtPreRf_dat_DPNE;
            }
            set
            {
                _PrtPreRf_dat_DPNE = value;
            }
        }

        string _PrtPostRf_dat_DPNE;
        [VALSALOR.Tools.CLA.Tools.Param("", "", "Defines the volume info file after the refile")]
        public string PrtPostRf_dat_DPNE
        {
            get
            {
                return _PrtPostRf_dat_DPNE;
            }
            set
            {
                _PrtPostRf_dat_DPNE = value;
            }
        }

        string _Custom02Log_DPNE;
        [VALSALOR.Tools.CLA.Tools.Param("", "", "full path to #JobRoot_DP#\\JobTempSO\\NX_updatePattern_results.txt")]
        public string Custom02Log_DPNE
        {
            get
            {
                return _Custom02Log_DPNE;
            }
            set
            {
                _Custom02Log_DPNE = value;
            }
        }

        bool _calloutrepair_custom;
        [VALSALOR.Tools.CLA.Tools.Param(false, "True | False", "defines if NXSyslog should also be parsed of calloutrepair")]
        public bool calloutrepair_custom
        {
            get
            {
                return _calloutrepair_custom;
            }
            set
            {
                _calloutrepair_custom = value;
            }
        }

        [VALSALOR.Tools.CLA.Tools.Param("",
    @"%JobRoot_DP%\..\BinL\UpdateImanFileProps.exe",
    @"if this option has a value and points to Program UpdateImanFileProps.exe
then Process UpdateImanFileProps will be executed
use in conjunction with -SubAction=EVALUATE"
)]
        public string UpdateImanFileProps_EXE_DPNE {set; get;}

        [VALSALOR.Tools.CLA.Tools.Param("",
    @" -config=''%JobRoot_DP%\..\BinL\UpdateImanFileProps_config.txt''",
    @"if this option has a value then this paramters is add to the command line
use in conjunction with -SubAction=EVALUATE
#Doc: please use "" -config=''...''"" add blank before first - in this option and use '' for ""
[#New: 3.1419;07.08.2017;A.Smith]"
)]
        public string UpdateImanFileProps_EXE_Options { set; get; }
        
        [VALSALOR.Tools.CLA.Tools.Param("",
    @"%tc_root%\bin",
    @"if value is set then the value will be add to the path variable [#New: 3.1419;07.08.2017;A.Smith]"
)]
        public string UpdateImanFileProps_EXE_addPath { set; get; }

        [VALSALOR.Tools.CLA.Tools.Param("UpdFiProp", "UpdFiProp,ChOwShip",
    @"Define Result ClassKey #Exa:[UpdFiProp:OK][#New: 3.1419;07.08.2017;A.Smith]"
)]
        public string UpdateImanFileProps_ClassKey { set; get; }

        string _TCDataCheck;
        [VALSALOR.Tools.CLA.Tools.Param("OFF", "ON/OFF", "if 'ON' then TCDataCheck is switched on [#New: 3.1457;08.03.2018;A.Smith]", DisplayName = "01-TCData Check is switched ON")]
        [Editor(typeof(ON_OFF_Selector_cls), typeof(UITypeEditor))]
        public string TCDataCheck
        {
            get
            {
                return _TCDataCheck;
            }
            set
            {
                _TCDataCheck = value;
            }
        }
        public bool TCDataCheck_ON
        {
            get
            {
                return VALSALOR.Tools.JF_Tools.TxtToBool(TCDataCheck, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.OnOff, false);
            }
        }

        string _UGPartCheck;
        [VALSALOR.Tools.CLA.Tools.Param("OFF", "ON/OFF", "if 'ON' UGPart named references will be checked [#New: 3.1456;06.03.2018;B.Jones]", DisplayName = "02-TCData UGPartCheck")]
        [Editor(typeof(ON_OFF_Selector_cls), typeof(UITypeEditor))]
        public string UGPartCheck
        {
            get
            {
                return _UGPartCheck;
            }
            set
            {
                _UGPartCheck = value;
            }
        }
        public bool UGPartCheck_ON
        {
            get
            {
                return VALSALOR.Tools.JF_Tools.TxtToBool(UGPartCheck, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.OnOff, false);
            }
        }

        string _BOMCompair;
        [VALSALOR.Tools.CLA.Tools.Param("OFF", "ON/OFF", "if 'ON' BOM data will be checked [#New: 3.1419;08.08.2017;B.Jones]", DisplayName = "03-TCData BOMCheck")]
        [Editor(typeof(ON_OFF_Selector_cls), typeof(UITypeEditor))]
        public string BOMCompair
        {
            get
            {
                return _BOMCompair;
            }
            set
            {
                _BOMCompair = value;
            }
        }
        public bool BOMCompair_ON
        {
            get
            {
                return VALSALOR.Tools.JF_Tools.TxtToBool(BOMCompair, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.OnOff, false);
            }
        }

        string _TSOCheck;
        [VALSALOR.Tools.CLA.Tools.Param("OFF", "ON/OFF", "if 'ON' TSO Named refferences will be checked [#New: 3.1456;06.03.2018;B.Jones]", DisplayName = "04-TCData TSOCheck")]
        [Editor(typeof(ON_OFF_Selector_cls), typeof(UITypeEditor))]
        public string TSOCheck
        {
            get
            {
                return _TSOCheck;
            }
            set
            {
                _TSOCheck = value;
            }
        }
        public bool TSOCheck_ON
        {
            get
            {
                return VALSALOR.Tools.JF_Tools.TxtToBool(TSOCheck, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.OnOff, false);
            }
        }

        string _JobTemp_DP;
        [VALSALOR.Tools.CLA.Tools.Param("", @"C:\temp\JobName\JobTemp", "defines the path to the JobTemp dir")]
        public string JobTemp_DP
        {
            get
            {
                return _JobTemp_DP;
            }
            set
            {
                _JobTemp_DP = value;
            }
        }

        string _RfProg_DPNE;
        [VALSALOR.Tools.CLA.Tools.Param("",
     @"%UGII_ROOT_DIR%\refile_part.exe",
     "defines the path to refile program exe file"
 )]
        public string RfProg_DPNE
        {
            get
            {
                return _RfProg_DPNE;
            }
            set
            {
                _RfProg_DPNE = value;
            }
        }

        string _RfInputList_DPNE;
        [VALSALOR.Tools.CLA.Tools.Param(
     "", 
     @"#JobTemp_DP#\RfList.txt", 
     "Defines Refile input list path file name and extenstion."
 )]
        public string RfInputList_DPNE
        {
            get
            {
                return _RfInputList_DPNE;
            }
            set
            {
                _RfInputList_DPNE = value;
            }
        }

    }
}
