using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Collections.Generic;
using System.IO;

using JobManager.CmdTools.DomainModel;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using VALSALOR.Tools;
using VALSALOR.Tools.CLA;

using JobManager.CmdTools.Contracts;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer.SubActions;
using JobManager.CmdTools.QuaneTo_2012_03.Process;


namespace JobManager.CmdTools.QuaneTo_2012_03
{
    public class CLAs_cls : CLA_Base_cls
    {
        static ICLAGlobal CLAGlobal_Obj;


        public CLAs_cls(CommandLineArguments commandlineArguments, ICLAGlobal claGlobal)
        {

            UGII_Load_Options_template_DPNE_lp = "";

            CLAGlobal_Obj = claGlobal;
            object cla = this;
            hasAnyValideArguments = Tools.ApplCLAs_Parse(commandlineArguments, ref cla);
        }


        public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
        {
            SubActionSettings_cls subActionSettingsXml = SubActionSettings_cls.ReadFromXml(SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP), false);
            CommandLineArguments commandLineArguments = new CommandLineArguments(subActionSettingsXml.ParamListOfStringGet().AsReadOnly());
            return new CLAs_cls(commandLineArguments, CLAGlobal.Instance);
        }


        #region check in / check out paramters


        string _CheckoutCache_DP;
        [Tools.Param("", "", "path where additional released files will be cached in.")]
        public string CheckoutCache_DP
        {
            get { return _CheckoutCache_DP; }
            set { _CheckoutCache_DP = value; }
        }

        bool _CheckoutWithAttributeXml;
        [Tools.Param(true, "", "In the CheckoutRequest the attribute data Xml Files are requested.")]
        public bool CheckoutWithAttributeXml
        {
            get { return _CheckoutWithAttributeXml; }
            set { _CheckoutWithAttributeXml = value; }
        }

        bool _GenerateCheckoutRequestObjectsPackage;
        [Tools.Param(false, "", "SubAction Trigger: Build a CheckoutRequest ObjectsPackage from the jobs input data file.")]
        public bool GenerateCheckoutRequestObjectsPackage
        {
            get { return _GenerateCheckoutRequestObjectsPackage; }
            set { _GenerateCheckoutRequestObjectsPackage = value; }
        }

        bool _GenerateCheckinUnlockRequestObjectsPackage;
        [Tools.Param(false, "", "SubAction Trigger: Build a ProcessingObjectsPackage for Checkin/Unlock from the jobs input data file and the CheckoutResults Xml file.")]
        public bool GenerateCheckinUnlockRequestObjectsPackage
        {
            get { return _GenerateCheckinUnlockRequestObjectsPackage; }
            set { _GenerateCheckinUnlockRequestObjectsPackage = value; }
        }

        string _JobData1ToProcessXml;
        [Tools.Param("", "JobData1ToProcess.xml", @"The JobData.xml file to be used as input file.\nDefault name will be used when omitted.")]
        public string JobData1ToProcessXml
        {
            get { return _JobData1ToProcessXml; }
            set { _JobData1ToProcessXml = value; }
        }

        string _JobData2ResultXml;
        [Tools.Param("", "JobData2Result.xml", @"The JobData.xml file to be used as output file.\nDefault name will be used when omitted.")]
        public string JobData2ResultXml
        {
            get { return _JobData2ResultXml; }
            set { _JobData2ResultXml = value; }
        }

        string _ProcessMode;
        [Tools.Param("", "TEST/WORK", "The process mode is set to TEST or WORK.")]
        public string ProcessMode
        {
            get { return _ProcessMode; }
            set { _ProcessMode = value; }
        }
        public ProcessMode ProcessModeEnum
        {
            get { return ((this.ProcessMode.ToLower() == "test") ? JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessMode.Test : JobManager.CmdTools.QuaneTo_2012_03.Process.ProcessMode.Work); }
        }

        string _ProcessingObjectsPackageXml;
        [Tools.Param("", "ProcessingObjectsPackage.xml", "path to the ProcessingObjectsPackage.xml file.")]
        public string ProcessingObjectsPackageXml
        {
            get { return _ProcessingObjectsPackageXml; }
            set { _ProcessingObjectsPackageXml = value; }
        }

        string _ProcessedObjectsPackageXml;
        [Tools.Param("", "", "path to the ProcessedObjectsPackage.xml file.")]
        public string ProcessedObjectsPackageXml
        {
            get { return _ProcessedObjectsPackageXml; }
            set { _ProcessedObjectsPackageXml = value; }
        }
        #endregion

        bool _AnalyzeCheckoutResult;
        [Tools.Param(false, "", "SubAction Trigger: Reads and analyzes the checkout ProcessedObjectsPackage.xml file and modifies the jobs JobData2Result.xml file.")]
        public bool AnalyzeCheckoutResult
        {
            get { return _AnalyzeCheckoutResult; }
            set { _AnalyzeCheckoutResult = value; }
        }

        bool _AnalyzeCheckinUnlockResult;
        [Tools.Param(false, "", "SubAction Trigger: Reads and analyzes the checkin/unlock ProcessedObjectsPackage.xml file and modifies the jobs JobData2Result.xml file.")]
        public bool AnalyzeCheckinUnlockResult
        {
            get { return _AnalyzeCheckinUnlockResult; }
            set { _AnalyzeCheckinUnlockResult = value; }
        }


        #region  NXQAProcess SubActions

        bool _NxCustomToolExecute;
        [Tools.Param(false, "", "SubAction Trigger: To generates Batchfiles for running Custom NX Update Tool. [New: 2.1133;17.10.2012;A.Dev]")]
        public bool NxCustomToolExecute
        {
            get { return _NxCustomToolExecute; }
            set { _NxCustomToolExecute = value; }
        }


        string NxCustomToolCmdToProcessOneObject_DPNE_lp;
        [Tools.Param("", "", @"Fullpath to CMD file for processing ONE Nx.prt. [New: 2.1133;17.10.2012;A.Dev]")]
        public string NxCustomToolToProcessOneObject_DPNE
        {
            get { return CLAGlobal_Obj.GitterVarReplace(ref this.NxCustomToolCmdToProcessOneObject_DPNE_lp); }
            set { NxCustomToolCmdToProcessOneObject_DPNE_lp = value; }
        }

        #endregion

        #region  NXRefile SubActions

        bool _NxRefileFiles;
        [Tools.Param(false, "", @"SubAction Trigger: NXRefile Bei dieser Aktion wird jedes Part einzeln refilet [New: 2.1135;22.10.2012;A.Dev]
#Doc: Es wird vorausgesetzt das die Umgebungsvariable: %UGII_ROOT_DIR% vor dem Start gesetzt ist.
#Doc: Es wird vorausgesetzt das das Program %UGII_ROOT_DIR%\refile_part.exe auf dem Rechner installiert ist.")]
        public bool NxRefileFiles
        {
            get { return _NxRefileFiles; }
            set { _NxRefileFiles = value; }
        }


        string RfParam_lp;
        [Tools.Param("", "", @"Parameter to use for refiling NX Parts.
#Doc: Parameter ersetzung: '' wird ersetz """" (zwei ' Zeichen werden ersetz durch ein """" Zeichen ) 
#Doc: Parameter ersetzung: #PartFile_DPNE# wird ersetzt durch: den aktullen Partfile Namen
#Doc: Parameter ersetzung: -ll #default# wird ersetzt durch: -ll ''#NxProcess_DP#\Rf1_Refile.log''
#Doc: Parameter ersetzung: -convert_branelor #default# wird ersetzt durch: -convert_branelor ''#NxProcess_DP#\Rf2_Convert_Branelor.log''
[New: 2.1135;22.10.2012;A.Dev]")]
        public string RfParam
        {
            get { return CLAGlobal_Obj.GitterVarReplace(ref this.RfParam_lp); }
            set { RfParam_lp = value; }
        }
        #endregion

        #region  Nx CheckBox Extract Callouts

        bool _NxCheckBoxExtract;
        [Tools.Param(false, "", "SubAction Trigger:To extract NxCheckBox Data via NXCheckBox Prog Tool. [New: 2.1146;01.11.2012;A.Dev]")]
        public bool NxCheckBoxExtract
        {
            get { return _NxCheckBoxExtract; }
            set { _NxCheckBoxExtract = value; }
        }


        string _NxCBProg_DPNE;
        [Tools.Param("", "", @"Fullpath to NxCheckBox Program [New: 2.1146;01.11.2012;A.Dev]", null)]
        public string NxCBProg_DPNE
        {
            get { return _NxCBProg_DPNE; }
            set { _NxCBProg_DPNE = value; }
        }

        string _NxCBParam;
        [Tools.Param("", "", @"NxCheckBox Parameter. !! #Doc: Parameter am Anfang mit einem Leerzeichen angeben !! [New: 2.1146;01.11.2012;A.Dev]", null)]
        public string NxCBParam
        {
            get { return _NxCBParam; }
            set { _NxCBParam = value; }
        }

        string _NxCBProcessKey;
        [Tools.Param("", "", @"NxCheckBox Process: KEY CB1 CB2 CB3  [New: 2.1146;01.11.2012;A.Dev]", null)]
        public string NxCBProcessKey
        {
            get { return _NxCBProcessKey; }
            set { _NxCBProcessKey = value; }
        }

        string _NxCBCompKey;
        [Tools.Param("", "", @"NxCheckBox Process: definert das nach dem CB Extract ein CB Compair ausgefuert wird Key CBC12 CBC23  [New: 2.1146;01.11.2012;A.Dev]", null)]
        public string NxCBCompKey
        {
            get { return _NxCBCompKey; }
            set { _NxCBCompKey = value; }
        }

        string _NxCBCompProcessKey1;
        [Tools.Param("", "", @"NxCheckBox definert Compair Key1  CB1 CB2 [New: 2.1148;02.11.2012;A.Dev]", null)]
        public string NxCBCompProcessKey1
        {
            get { return _NxCBCompProcessKey1; }
            set { _NxCBCompProcessKey1 = value; }
        }

        string _NxCBCompProcessKey2;
        [Tools.Param("", "", @"NxCheckBox definert Compair Key2  CB2 CB3 [New: 2.1148;02.11.2012;A.Dev]", null)]
        public string NxCBCompProcessKey2
        {
            get { return _NxCBCompProcessKey2; }
            set { _NxCBCompProcessKey2 = value; }
        }

        #endregion

        #region Parammeter for NX Refile and LoadKeyMapper

        string UGII_Load_Options_template_DPNE_lp;
        string UGII_Load_Options_template_DPNE_lpstatic = "";
        [Tools.Param("", "", @"Fullpath to UGII_Load_Options_Template File.
#Doc: You can Use in this load Option template file the placeholder:'#NxProcess_DP#' to insert the search path for the refile process.
#Doc: Befor RefilePart start's a new refile Process RefilePart copys the Load_Option_Template File to the UGII_load_option file with fillt placeholder:'#NxProcess_DP#'
[New: 2.1135;22.10.2012;A.Dev]")]
        public string UGII_Load_Options_Template_DPNE
        {
            get
            {
                if (UGII_Load_Options_template_DPNE_lpstatic != UGII_Load_Options_template_DPNE_lp)
                {
                    UGII_Load_Options_template_DPNE_lpstatic = CLAGlobal_Obj.GitterVarReplace(ref this.UGII_Load_Options_template_DPNE_lp);
                    if ((!File.Exists(UGII_Load_Options_template_DPNE_lpstatic)))
                    {
                        UGII_Load_Options_template_DPNE_lp = JF_ToolsFile.FileFindFirstFileInSubDir(JF_ToolsFile.ParsePath_DP(UGII_Load_Options_template_DPNE_lpstatic), "*load*option*temp*.def");
                    }
                    UGII_Load_Options_template_DPNE_lpstatic = UGII_Load_Options_template_DPNE_lp;
                }
                return UGII_Load_Options_template_DPNE_lp;
            }
            set { UGII_Load_Options_template_DPNE_lp = value; }
        }
        #endregion

        string _JobMgrDataOrg_ErrorRoot_DP;
        [Tools.Param("", "", "Path where process data are copied into on error.")]
        public string JobMgrDataOrg_ErrorRoot_DP
        {
            get { return _JobMgrDataOrg_ErrorRoot_DP; }
            set { _JobMgrDataOrg_ErrorRoot_DP = value; }
        }

        public FileInfo RfLog_DPNE_FileInfo
        {
            get
            {
                string defaultFN = CLAGlobal_Obj.RfLog_DPNE;
                return GetFileInfo(CLAGlobal_Obj.RfLog_DPNE, defaultFN);
            }
        }


        public DirectoryInfo JobRoot_DP_DirectoryInfo
        {
            get { return GetDirectoryInfo(CLAGlobal_Obj.JobRoot_DP); }
        }
        public DirectoryInfo PartRoot_DP_DirectoryInfo
        {
            get { return GetDirectoryInfo(CLAGlobal_Obj.PartRoot_DP); }
        }

        public FileInfo CB_Setting_DPNE_FileInfo
        {
            get
            {
                string defaultFN = CLAGlobal_Obj.CB_Setting_DPNE;
                return GetFileInfo(CLAGlobal_Obj.CB_Setting_DPNE, defaultFN);
            }
        }

        public DirectoryInfo CheckoutCache_DP_DirectoryInfo
        {
            get { return GetDirectoryInfo(this.CheckoutCache_DP); }
        }

        public FileInfo UGII_Load_Options_Template_DPNE_FileInfo
        {
            get
            {
                string defaultFN = this.UGII_Load_Options_Template_DPNE;
                return GetFileInfo(this.UGII_Load_Options_Template_DPNE, defaultFN);
            }
        }

        public FileInfo NxCBProg_DPNE_FileInfo
        {
            get
            {
                string defaultFN = this.NxCBProg_DPNE;
                return GetFileInfo(this.NxCBProg_DPNE, defaultFN);
            }
        }

        public FileInfo NxCustomToolToProcessOneObject_DPNE_FileInfo
        {
            get
            {
                string defaultFN = this.NxCustomToolToProcessOneObject_DPNE;
                return GetFileInfo(this.NxCustomToolToProcessOneObject_DPNE, defaultFN);
            }
        }


        public FileInfo JobData1ToProcess_xml_FileInfo
        {
            get
            {
                string defaultFN = JobDataObjectsPackage_cls.get_JobDataXml_NE(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData1ToProcess_xml);
                return GetFileInfo(this.JobData1ToProcessXml, defaultFN);
            }
        }
        public FileInfo JobData2Result_xml_FileInfo
        {
            get
            {
                string defaultFN = JobDataObjectsPackage_cls.get_JobDataXml_NE(JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml);
                return GetFileInfo(this.JobData2ResultXml, defaultFN);
            }
        }

        public FileInfo ProcessingObjectsPackage_xml_FileInfo
        {
            get
            {
                string defaultFN = "ProcessingObjectsPackage.xml";
                return GetFileInfo(this.ProcessingObjectsPackageXml, defaultFN);
            }
        }
        public FileInfo ProcessedObjectsPackage_xml_FileInfo
        {
            get
            {
                string defaultFN = "ProcessedObjectsPackage.xml";
                return GetFileInfo(this.ProcessedObjectsPackageXml, defaultFN);
            }
        }

        #region Private Helper Functions for File / Dir Info


        private FileInfo GetFileInfo(string fileNameFragment, string defaultFileName)
        {
            string dirName = "";
            string fileName = "";

            if (System.IO.Path.IsPathRooted(fileNameFragment)) {
                dirName = Path.GetDirectoryName(fileNameFragment);
                fileName = Path.GetFileName(fileNameFragment);

            } else if (System.IO.Directory.Exists(CLAGlobal_Obj.JobRoot_DP)) {
                dirName = CLAGlobal_Obj.JobRoot_DP;

                // If no fn fragment is supplied, take the defaults
                if (string.IsNullOrEmpty(fileNameFragment)) {
                    fileName = defaultFileName;
                    //otherwise treat the fargment as a fn and add it
                } else {
                    fileName = fileNameFragment;
                }

            }

            string dpne = Path.Combine(dirName, fileName);

            FileInfo fileInfo;
            try {
                fileInfo = new System.IO.FileInfo(dpne);
            } catch (Exception) {
                return null;
            }

            return fileInfo;
        }

       private   DirectoryInfo GetDirectoryInfo(String folderDP)
        {
            DirectoryInfo directoryInfo;
            try {
                directoryInfo = new System.IO.DirectoryInfo(folderDP);
            } catch (Exception) {
                return null;
            }

            return directoryInfo;

        }

        #endregion
        public bool Validate(ref string validationError)
        {
            Validator validator = new Validator(this);
            validator.Validate();
            validationError = validator.Errors;
            return validator.Ok;
        }
        private class Validator : ClaValidatorBase<CLAs_cls>
        {
            public Validator(CLAs_cls cla): base( cla){}
            public override void Validate()
            {
                int selectedSubActionCount = 0;
                if (cla.GenerateCheckoutRequestObjectsPackage) selectedSubActionCount++;
                if (cla.AnalyzeCheckoutResult) selectedSubActionCount++;
                if (cla.AnalyzeCheckinUnlockResult) selectedSubActionCount++;
                if (cla.GenerateCheckinUnlockRequestObjectsPackage) selectedSubActionCount++;
                if (cla.NxCustomToolExecute) selectedSubActionCount++;
                if (cla.NxRefileFiles) selectedSubActionCount++;
                if (cla.NxCheckBoxExtract) selectedSubActionCount++;

                if (selectedSubActionCount == 0) {
                    validationErrors.AppendLine("ERR: no SubAction selected");
                    return;
                }
                if (selectedSubActionCount > 1) {
                    validationErrors.AppendLine("ERR: more then one SubAction selected");
                    return;
                }

                if (cla.GenerateCheckoutRequestObjectsPackage) {
                    RequiredExistent("JobData1ToProcessXml", cla.JobData1ToProcess_xml_FileInfo);
                    RequiredNotExistent("JobData2ResultXml", cla.JobData2Result_xml_FileInfo);
                    RequiredNotExistent("ProcessingObjectsPackageXml", cla.ProcessingObjectsPackage_xml_FileInfo);
                }
                if (cla.AnalyzeCheckoutResult || cla.AnalyzeCheckinUnlockResult) {
                    RequiredExistent("JobData2ResultXml", cla.JobData2Result_xml_FileInfo);
                    Required("ProcessMode", cla.ProcessMode);
                }
                if (cla.GenerateCheckinUnlockRequestObjectsPackage) {
                    RequiredExistent("JobData2ResultXml", cla.JobData2Result_xml_FileInfo);
                    RequiredExistent("ProcessedObjectsPackageXml", cla.ProcessedObjectsPackage_xml_FileInfo);
                    RequiredNotExistent("ProcessingObjectsPackageXml", cla.ProcessingObjectsPackage_xml_FileInfo);
                }
                if (cla.NxCustomToolExecute) {
                    RequiredExistent("JobRoot_DP", cla.JobRoot_DP_DirectoryInfo);
                    RequiredExistent("JobData2ResultXml", cla.JobData2Result_xml_FileInfo);
                    RequiredExistent("PartRoot_DP", cla.PartRoot_DP_DirectoryInfo);
                    RequiredExistent("NxCustomToolToProcessOneObject_DPNE", cla.NxCustomToolToProcessOneObject_DPNE_FileInfo);
                    RequiredExistent("UGII_Load_Options_Template_DPNE", cla.UGII_Load_Options_Template_DPNE_FileInfo);
                    RequiredExistent("ProcessedObjectsPackageXml", cla.ProcessedObjectsPackage_xml_FileInfo);
                }

                if (cla.NxRefileFiles) {
                    RequiredExistent("JobRoot_DP", cla.JobRoot_DP_DirectoryInfo);
                    RequiredExistent("JobData2ResultXml", cla.JobData2Result_xml_FileInfo);
                    RequiredExistent("PartRoot_DP", cla.PartRoot_DP_DirectoryInfo);
                    RequiredExistent("UGII_Load_Options_Template_DPNE", cla.UGII_Load_Options_Template_DPNE_FileInfo);
                    Required("RfParam", cla.RfParam);
                }

                if (cla.NxCheckBoxExtract) {
                    RequiredExistent("NxCBProg_DPNE", cla.NxCBProg_DPNE_FileInfo);
                    Required("NxCBParam #Doc:Please use Blank an begin of this parameter!", cla.NxCBParam);
                    Required("NxCBProcessKey", cla.NxCBProcessKey);
                    RequiredExistent("JobRoot_DP", cla.JobRoot_DP_DirectoryInfo);
                    RequiredExistent("JobData2ResultXml", cla.JobData2Result_xml_FileInfo);
                    RequiredExistent("PartRoot_DP", cla.PartRoot_DP_DirectoryInfo);
                    RequiredExistent("UGII_Load_Options_Template_DPNE", cla.UGII_Load_Options_Template_DPNE_FileInfo);
                    RequiredExistent("CB_Setting_DPNE", cla.CB_Setting_DPNE_FileInfo);
                }
            }
        }

    }
}
