/*
 * Holds the command-line settings of the migration tool and turns raw arguments into typed values.
 * An instance is built either from a CommandLineArguments list or, through GetByXml, from a
 * sub-action settings XML file whose parameter list is first wrapped into such a list. Both paths
 * end in the constructor, which hands the instance to Tools.ApplCLAs_Parse to fill the properties
 * and records whether any argument was valid. Most properties are plain backing-field pairs. The
 * computed ones, SubAction_Enum and the two _DP getters, derive their value from another property
 * on every read, so they follow later changes to it.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using VALSALOR.Tools;
using VALSALOR.Tools.CLA;
using JobManager.CmdTools.Contracts;
using JobManager.CmdTools.DomainModel;
using ParamAttribute = VALSALOR.Tools.CLA.Tools.ParamAttribute;
using JobServer = VALSALOR.PlmJobManager.JobServer;

namespace JobManager.CmdTools.MigCmm3D2NX_2013_10
{
    /// <summary>
    /// Takes hasAnyValideArguments from CLAGlobals; every settable property carries a Param
    /// attribute, while the read-only computed properties carry none.
    /// </summary>
    public class CLAs_cls : CLAGlobals
    {
        // ############################################################################
        // ############ Properties

        // ####################################################
        [Param("", "Status_initial_InpListGen;Status_initial_ResultEval;ChangeOwner_InpListGen;ChangeOwner_ResultEval;CMM_InpListGen;CMM_ResultEval;Status_final_InpListGen;Status_final_ResultEval;Status_remigrate_InpListGen;Status_remigrate_ResultEval;finalChk_ResultEval", "defines the sub action of 'MigIdeas2NX_2013_10'")]
        public string SubAction {
            get { return _SubAction; }
            set { this._SubAction = value; }
        }
        /// <summary>
        /// Raw sub-action text; SubAction_Enum parses it on each read, so nothing checks the value
        /// when it is set.
        /// </summary>
        private string _SubAction;

        /// <summary>
        /// The values are distinct powers of two, but MainExecute switches on single values only,
        /// so a combined value (Enum.Parse ORs a comma-separated list such as "CMM_InpListGen,
        /// CMM_ResultEval" into 12) matches no case.
        /// </summary>
        public enum SubAction_Enums {
              UnKown = 0
            , Status_initial_InpListGen = 1
            , Status_initial_ResultEval = 2
            , CMM_InpListGen = 4
            , CMM_ResultEval = 8
            , Status_final_InpListGen = 16
            , Status_final_ResultEval = 32
            , Status_remigrate_InpListGen = 64
            , Status_remigrate_ResultEval = 128
            , finalChk_ResultEval = 256
            , ChangeOwner_InpListGen = 512
            , ChangeOwner_ResultEval = 1024
        }
        public SubAction_Enums SubAction_Enum {
            get {
                try
                {
                    // Enum.Parse is case-sensitive here and also accepts numeric text:
                    // "CMM_InpListGen" or "4" give CMM_InpListGen, "cmm_inplistgen" throws and
                    // becomes UnKown, and "3" yields the undefined value 3 without throwing.
                    return (SubAction_Enums)System.Enum.Parse(typeof(SubAction_Enums), this.SubAction);
                }
                catch (System.Exception)
                {
                    // Covers a null SubAction, empty or whitespace text and unknown names, so no
                    // exception leaves this getter.
                    return SubAction_Enums.UnKown;
                }    
                
            }            
        }
        // ####################################################
        [Param(false, "", "forces all datasets to be included in 'Status_final_InpList'\r\n"
                        + "  1. even if: BomView analyse returns false\r\n"
                        + "forces all datasets to be included in 'Cmm_InpList'\r\n"
                        + "  1. even if: BomView analyse returns false\r\n"
                        + "  2. even if: corresponding NX Dataset exist\r\n"
                        + "  3. even if: cmmStatus is not OK")]
        public bool force
        {
            get { return _force; }
            set { this._force = value; }
        }
        private bool _force;

        // ####################################################.
        [Param("", "#JobRoot_DP#\\JobTemp_20_CMM\\21-CMM_TcDataSetExtrac_PreCMM.xml or: "
                                + "#JobRoot_DP#\\JobData_20_CMM\\25-CMM_TcDataSetExtrac_PostCMM.xml"
                                , "gives full path to TcDataSetExtrac file.")]
        public string TcDataSetExtract_DPNE
        {
            get { return _TcDataSetExtract_DPNE; }
            set { this._TcDataSetExtract_DPNE = value; }
        }
        private string _TcDataSetExtract_DPNE;
        // ####################################################
        [Param("", "#JobRoot_DP#\\JobDat\\01-Status_initial_InpList.txt", "gives full path for 'Set initial status' input file.")]
        public string Status_initial_InpList_DPNE
        {
            get { return _Status_initial_InpList_DPNE; }
            set { this._Status_initial_InpList_DPNE = value; }
        }
        public string Status_initial_InpList_DP
        {
            // Computed on each read from Status_initial_InpList_DPNE through
            // JF_ToolsFile.ParsePath_DP; it has no setter or backing field, so set the _DPNE
            // property instead.
            get { return VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(this.Status_initial_InpList_DPNE); }
        }
        private string _Status_initial_InpList_DPNE;
        // ####################################################
        [Param("", "#JobRoot_DP#\\JobDat\\ChangeOwner_InpList.txt", "full path for 'ChOwn' input file.")]
        public string ChangeOwner_InpList_DPNE
        {
            get { return _ChangeOwner_InpList_DPNE; }
            set { this._ChangeOwner_InpList_DPNE = value; }
        }
        private string _ChangeOwner_InpList_DPNE;

        // ####################################################
        [Param("cmm*", "cmm*;cmm2*", "after change owner process dataset owner name may not have this name")]
        public string ChangeOwner_FinalNotToLike
        {
            get { return _ChangeOwner_FinalNotToLike; }
            set { this._ChangeOwner_FinalNotToLike = value; }
        }
        private string _ChangeOwner_FinalNotToLike;

        // ####################################################
        [Param(false, "", "If set then JCT will try to stop/kill remaining CMM Processes like CMM,XCADService,NXService "
                        + "(#New: 3.1309;23.03.2017;P.Miller)")]
        public bool StopProcessesCMM
        {
            get { return _StopProcessesCMM; }
            set { this._StopProcessesCMM = value; }
        }
        private bool _StopProcessesCMM;
        // ####################################################
        [Param(false, "", "If set then JCT will try to stop/kill remaining CMM Processes like TCServer (#New: 3.1309;23.03.2017;P.Miller)")]
        public bool StopProcessesTCServer
        {
            get { return _StopProcessesTCServer; }
            set { this._StopProcessesTCServer = value; }
        }
        private bool _StopProcessesTCServer;
        // ####################################################
        [Param("", "#JobRoot_DP#\\JobData_20_CMM\\20-CMM_IdeasData_InpList.xml"
                    , "gives full path for CMM input .xml file")]
        public string CMM_InpList_DPNE
        {
            get { return _CMM_InpList_DPNE; }
            set { this._CMM_InpList_DPNE = value; }
        }
        private string _CMM_InpList_DPNE;
        public string CMM_InpList_DP
        {
            // Same pattern as Status_initial_InpList_DP, derived from CMM_InpList_DPNE on each
            // read.
            get { return VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(this.CMM_InpList_DPNE); }
        }
        // ####################################################
        [Param("", "#JobRoot_DP#\\JobData_03_final\\32-Status_final_InpList.txt", "gives full path for 'Set final status' input file.")]
        public string Status_final_InpList_DPNE
        {
            get { return _Status_final_InpList_DPNE; }
            set { this._Status_final_InpList_DPNE = value; }
        }
        private string _Status_final_InpList_DPNE;
        // ####################################################
        [Param("", "#JobRoot_DP#\\BOM_Datasets_Precise.xml"
                    , "Full path to .xml data file containing all BOM Datasets of IR's.\r\n"
                    + "#Hint: Optional for SubAction:\r\n"
                    + " -DS_of_IR \r\n"
                    + "#Hint: Required if -BOM_Datasets_SQL_DPNE is used.")]
        public string BOM_Datasets_XML_DPNE
        {
            get { return _BOM_Datasets_XML_DPNE; }
            set { this._BOM_Datasets_XML_DPNE = value; }
        }
        private string _BOM_Datasets_XML_DPNE;
        // ####################################################.
        public enum CMMType_enum
        {
              /// <summary>
              /// Unlike SubAction_Enums, UnKown is the highest value here, not zero, so the default
              /// value of a CMMType_enum is Ideas.
              /// </summary>
              Ideas = 0
            , ProE = 1
            ,UnKown = 2
        }

        [Param(CMMType_enum.UnKown, "Ideas / ProE", "sets the current used cmm type")]
        public CMMType_enum CMMType
        {
            get { return _CMMType; }
            set { this._CMMType = value; }
        }
        /// <summary>
        /// Holds Ideas, the enum's zero value, until the parser assigns something else.
        /// </summary>
        private CMMType_enum _CMMType;
        // ####################################################.
        [Param("S4_CMMInitial", "S4_CMMInitial / SH4_CMMInitial", "CMMInitial Status value")]
        public string Status_CMMInitial
        {
            get { return _Status_CMMInitial; }
            set { this._Status_CMMInitial = value; }
        }
        /// <summary>
        /// The three status properties hold status names as text; their sample values show two
        /// spellings, and nothing here checks them against a fixed set.
        /// </summary>
        private string _Status_CMMInitial;
        // ####################################################
        [Param("S4_CMMFailed", "S4_CMMFailed / SH4_CMMFailed", "CMMFailed Status value")]
        public string Status_CMMFailed
        {
            get { return _Status_CMMFailed; }
            set { this._Status_CMMFailed = value; }
        }
        private string _Status_CMMFailed;
        // ####################################################
        [Param("S4_CMMApproved", "S4_CMMApproved / SH4_CMMApproved", "CMMApproved Status value")]
        public string Status_CMMApproved
        {
            get { return _Status_CMMApproved; }
            set { this._Status_CMMApproved = value; }
        }
        private string _Status_CMMApproved;
        // ####################################################
        [Param("", "c:\\Test\\Prog.exe", "Custom Program (optional program that will be executed, " +
                                         "for example on the end of the final process)")]
        public string CustomProg_DPNE
        {
            get { return _CustomProg_DPNE; }
            set { this._CustomProg_DPNE = value; }
        }
        /// <summary>
        /// CustomProg_DPNE, CustomProgArguments and CustomProgKey together describe one optional
        /// external program; they are plain text here and are not checked for presence or
        /// consistency.
        /// </summary>
        private string _CustomProg_DPNE;
        // ####################################################
        [Param("", "-arg1 test -arg2 #ItemId#", "Custom Program arguments (Gitter Vars will be replaced)")]
        public string CustomProgArguments
        {
            get { return _CustomProgArguments; }
            set { this._CustomProgArguments = value; }
        }
        private string _CustomProgArguments;
        // ####################################################
        [Param("", "prog1", "Custom Program key (the name that will be shown in the result msg)")]
        public string CustomProgKey
        {
            get { return _CustomProgKey; }
            set { this._CustomProgKey = value; }
        }
        private string _CustomProgKey;
        // ####################################################
        [Param("#ItemId#|#Rev#|", "#ItemId#|#Rev#|", "format of the input list in the final process, you can use gitter vars")]
        public string finalInputListFormat
        {
            get { return _finalInputListFormat; }
            set { this._finalInputListFormat = value; }
        }
        private string _finalInputListFormat;

        /// <summary>
        /// CMM_REPORT_DIR and CMM_REPORT_TARGET_DIR form a source and destination pair of directory
        /// paths, held as text without any check that they exist.
        /// </summary>
        [Param("", @"c:\temp\Reports", "path to the directory where the cmm reports are")]
        public string CMM_REPORT_DIR
        {
            get { return _CMM_REPORT_DIR; }
            set { this._CMM_REPORT_DIR = value; }
        }
        private string _CMM_REPORT_DIR;

        [Param("", @"c:\temp\Reports\target", "path to the directory where the cmm reports should be stored after the process")]
        public string CMM_REPORT_TARGET_DIR
        {
            get { return _CMM_REPORT_TARGET_DIR; }
            set { this._CMM_REPORT_TARGET_DIR = value; }
        }
        private string _CMM_REPORT_TARGET_DIR;

        /// <summary>
        /// The parser receives the instance as an object passed by ref; the constructor reads
        /// nothing back from this_Obj afterwards, and the returned flag goes to the inherited
        /// hasAnyValideArguments.
        /// </summary>
        public CLAs_cls( CommandLineArguments commandlineArguments) 
        {
            object this_Obj = this;
            this.hasAnyValideArguments = Tools.ApplCLAs_Parse(commandlineArguments, ref this_Obj);
        }
        /// <summary>
        /// Depends on CLAGlobal.Instance.JobRoot_DP, because the settings file path is resolved
        /// from SubActionSettingsXml_p against it before ReadFromXml loads the file. The loaded
        /// parameter list is wrapped read-only into a CommandLineArguments, so the result parses as
        /// if those parameters had come from the command line.
        /// </summary>
        public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
        {
            var SubActionSettings_Obj = JobServer.SubActions.SubActionSettings_cls.ReadFromXml(
                                            JobServer.SubActions.SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP)
                                            , false
                                        );

            CommandLineArguments MyCommandLineArguments = 
                new CommandLineArguments(SubActionSettings_Obj.ParamListOfStringGet().AsReadOnly());
            return new CLAs_cls(MyCommandLineArguments);             
        }
    }
}
