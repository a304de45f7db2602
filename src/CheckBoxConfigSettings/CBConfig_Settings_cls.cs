/*
 * Holds the settings of a CheckBox extract and compare job as plain properties, grouped into six
 * numbered categories and shown in a PropertyGrid that orders them through the PropertySorter
 * converter and the PropertyOrder attributes. The constructor seeds every backing field with a
 * default. LoadSettings reads a whole new instance from an XML file through
 * JF_ObjectSerialization_cls and hands it back through its ref parameter, so the caller must use
 * the returned object rather than the one it called the method on. WriteSettings writes the
 * current instance back out. LoadOk and CBConfigXML_DPNE are marked XmlIgnore, so they describe
 * only the most recent load and are never stored in the file.
 */
using System;
using System.Linq;
using VALSALOR.PlmJobManager.JobServer;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer;
using System.Drawing.Design;
using System.IO;
using VALSALOR.Tools;
using JobmanagerResultClassManager;
using VALSALOR.Tools.OrderedPropertyGrid;
using Microsoft.VisualBasic;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using System.Xml.Schema;

namespace CheckBoxConfigSettings
{
    /// <summary>
    /// CBConfig_Settings_cls
    /// [#New: 2.1199;14.08.2013]
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class CBConfig_Settings_cls
    {
        /// <summary>
        /// Category names shared by the Category attributes below; each number prefix matches the
        /// number that starts the DisplayName of every property in that category, e.g. "03.1 Data
        /// Root Dir" sits under "03 JobMgr Data Org settings".
        /// </summary>
        public const string Cat01_GeneralSettings = "01 Base Settings";
        public const string Cat02_ExtractReportSettings = "02 Extract / Report Settings";
        public const string Cat03_JobMgrDataOrgSettings = "03 JobMgr Data Org settings";
        public const string Cat04_ImageSettings = "04 Image Settings";
        public const string Cat05_DataCollectionSettings = "05 Data Collection Settings";
        public const string Cat06_CBDatatoJobMgrSettings = "06 CB Data to JobMgr Settings";

        /// <summary>
        /// File and directory names as plain constants; the first two name the same config file
        /// with and without its .xml extension.
        /// </summary>
        public const string CbConfigXmlFile_NE = "CBMgrConfig.xml";
        public const string CbConfigXmlFile_N = "CBMgrConfig";
        public const string CbConfigXmlFileDirName = "02-BinClient.Custom";
        public const string CMDToolsDir = "03-BinPublic.ClientServer";
        public const string CMDToolsResourcesDir = "JobManagerCmdTools_Resources";
        public const string CBExtract_ResultClassification_XML_NE = "CBExtract_ResultClassification.xml";


        /// <summary>
        /// Gives every field a defined value so an instance made without a file never holds null
        /// strings. The two suffix fields are written directly, not through their properties, so
        /// they start as "" and not "#", because the '#' prefix rule lives only in the property
        /// setters.
        /// </summary>
        public CBConfig_Settings_cls()
        {
            this.JobServerSettingsXml = "";
            this.CheckBoxSettingsXml = "";
            this.CBExtractionSuffix1_lp = "";
            this.Cb1DescShort = "";
            this.Cb1DescFull = "";
            this.CBExtractionSuffix2_lp = "";
            this.Cb2DescShort = "";
            this.Cb2DescFull = "";
            this.CbReportDesc = "";
            this.CBExtractionResultClassification_DPNE = "";
            this.CBMoveExtractedFilesToArchive = true;
            this.CBFileCleanUPIfCompairIsOK = false;
            // Each instance gets its own compare definition object, so the grid can expand it
            // without first checking for null.
            this.CBDataBaseCompareDef_Obj = new CBDataBaseCompareDef_cls();
            this.JobMgrDataOrg_Root_DP = "";
            this.JobMgrDataOrg_Root_DP_Unix = "";
            this.JobMgrDataOrg_BaseNameSchema = "";
            // FromObject is the default filename scheme; SetSettingsToDefaultValues sets the same
            // value again.
            this.JobMgrDataOrg_FileNameSchema = VALSALOR.PlmJobManager.JobServer.IntegrationType_enum.FromObject;
            this.CBImageGenRule = CBConfig_Settings_cls.ImageGenRuleEnum.ControlByCheckBoxResults;
            this.CgmToTifConvert = CBConfig_Settings_cls.CGMToTifEnum.CGMNewerThenTif;
            // -2 is a sentinel and not a real threshold: the
            // CBTifMergCopyToTifMergCollectionIfPPMgt getter turns it into 200 the first time it
            // is read.
            this.CBTifMergCopyToTifMergCollectionIfPPMgt_lp = -2;
            // Both CGM to TIF command values hold the literal word "default", which the property
            // descriptions name as the value that selects the built-in converter program and
            // arguments.
            this.CgmToTif_cmdProg = "default";
            this.CgmToTif_cmdArgs = "default";
            // 150 dpi is the resolution that the CgmToTif_Resolution description lists as its
            // default.
            this.CgmToTif_Resolution = 150;
            this.CBDurationsAnalyse = true;
            this.CBDurationToExcel = false;
            this.CBDurationToExcelFile_DPNE = "";
            this.CBAttrDiffsToExcel = false;
            this.CBPrototypeVolDiffsToExcel = false;
            this.CBComponentViewInfoToResMsgExtendet = true;
            this.CBDrawingDataToJobMgrDB = false;
            // A fresh instance counts as not loaded and has no file path; only LoadSettings sets
            // these two on a successful read.
            this.LoadOk = false;
            this.CBConfigXML_DPNE_lp = "";
        }

        //#Cat 'Base Settings'
        #region Cat 'Base Settings'

        //#JobServerSettingsXml
        private string _JobServerSettingsXml;
        //#CheckBoxSettingsXml
        private string _CheckBoxSettingsXml;

        ///' <summary>
        ///' set/get JobServerSettingsXml
        ///' </summary>
        [Category(Cat01_GeneralSettings), DisplayName("01.1 Uses JobServer settings file (ServerSettings_#XX#.xml)"), Description("points to JobManager ServerSettings.xml" + "\r\n" + "HINT: on change please check 'JobMgrDataOrg_Root_DP'"), Editor(typeof(OpenFileEditor_JobManagerSettingsFile_cls), typeof(UITypeEditor))]//[New: Altium_0.0.1;27.04.2018]
        [PropertyOrder(1)]
        public string JobServerSettingsXml
        {
            // Plain pass-through; the path is stored exactly as given and is not checked for
            // existence here.
            get { return _JobServerSettingsXml; }
            set { _JobServerSettingsXml = value; }
        }


        ///' <summary>
        ///' set/get CheckBoxSettingsXml
        ///' </summary>
        [Category(Cat01_GeneralSettings), DisplayName("01.2 Uses CB Comp. settings file (CheckBoxSettings_#XX#.xml)"), Description("defines used CheckBox compare settings file" + "\r\n" + @"#Doc: file is located in #JobMgrRoot#\02-BinClient.Custom\CheckBoxSettings_XX.xml"), Editor(typeof(OpenFileEditor_CBSettingsFile_cls), typeof(UITypeEditor))]
        [PropertyOrder(2)]
        public string CheckBoxSettingsXml
        {
            // Plain pass-through with no validation; the file editor named in the attribute is
            // only the grid's picker and does not limit what code can assign.
            get { return _CheckBoxSettingsXml; }
            set { _CheckBoxSettingsXml = value; }
        }
        #endregion Cat 'Base Settings'

        //#Cat 'Extract Settings'
        #region Cat 'Extract Settings'

        //#CBExtractionSuffix1_lp
        private string CBExtractionSuffix1_lp;
        //#Cb1DescShort
        private string _Cb1DescShort;
        //#Cb1DescFull
        private string _Cb1DescFull;

        //#CBExtractionSuffix2_lp
        private string CBExtractionSuffix2_lp;
        //#Cb2DescShort
        private string _Cb2DescShort;
        //#Cb2DescFull
        private string _Cb2DescFull;
        //#CbReportDesc
        private string _CbReportDesc;

        //#CBExtractionResultClassification_DPNE
        private string _CBExtractionResultClassification_DPNE;
        //#CBMoveExtractedFilesToArchive
        private bool _CBMoveExtractedFilesToArchive;
        //#CBFileCleanUPIfCompairIsOK
        private bool _CBFileCleanUPIfCompairIsOK;

        //#CBDataBaseCompareDef_Obj
        private CBDataBaseCompareDef_cls _CBDataBaseCompareDef_Obj;


        ///' <summary>
        ///' set/get CBExtractionSuffix1
        ///' </summary>
        [Category(Cat02_ExtractReportSettings), DisplayName("02.01 CB1 Extract File Suffix (pre)"), Description("CheckBox extraction suffix 1" + "\r\n" + "suffix for the extracted CheckBox files (xml, cgm, tif, etc.)" + "\r\n" + "Extraction must allways start with '#'" + "\r\n" + "Example: #NX75")]
        [PropertyOrder(20)]
        public string CBExtractionSuffix1
        {
            // Returns the stored suffix, which always starts with '#' once it has gone through the
            // setter, but is "" on an instance fresh from the constructor.
            get { return CBExtractionSuffix1_lp; }
            set
            {
                // Adds a leading '#' when it is missing: "NX75" is stored as "#NX75", "#NX75"
                // stays as it is, and "" becomes "#". A null value throws a NullReferenceException
                // from StartsWith before anything is stored.
                if (!(value.StartsWith("#")))
                {
                    value = "#" + value;
                }
                // Writes to the private field directly, which is also the field the constructor
                // fills, so the '#' rule runs only on assignments made through this property.
                CBExtractionSuffix1_lp = value;
            }
        }

        ///' <summary>
        ///' set/get Cb1DescShort
        ///' </summary>
        [Category(Cat02_ExtractReportSettings), DisplayName("02.02 CB1 Extract Description Short (pre)"), Description("cb 1 extract short description")]
        [PropertyOrder(21)]
        public string Cb1DescShort
        {
            get { return _Cb1DescShort; }
            set { _Cb1DescShort = value; }
        }

        ///' <summary>
        ///' set/get Cb1DescFull
        ///' </summary>
        [Category(Cat02_ExtractReportSettings), DisplayName("02.03 CB1 Extract Description Full (pre)"), Description("CB1 extract full description")]
        [PropertyOrder(23)]
        public string Cb1DescFull
        {
            get { return _Cb1DescFull; }
            set { _Cb1DescFull = value; }
        }

        ///' <summary>
        ///' set/get CBExtractionSuffix2 [New: 2.1200;17.09.2013]
        ///' </summary>
        [Category(Cat02_ExtractReportSettings), DisplayName("02.04  CB2 Extract File Suffix (post)"), Description("CheckBox extraction suffix 2 [New: 2.1200;17.09.2013;A.Berger]" + "\r\n" + "suffix for the extracted CheckBox files (xml, cgm, tif, etc.)" + "\r\n" + "Extraction must allways start with '#'" + "\r\n" + "Example: #NX85")]
        [PropertyOrder(24)]
        public string CBExtractionSuffix2
        {
            // Works like CBExtractionSuffix1, with its own backing field.
            get { return CBExtractionSuffix2_lp; }
            set
            {
                // Same prefix rule as suffix 1: "NX85" is stored as "#NX85"; null throws before
                // the field is changed.
                if (!(value.StartsWith("#")))
                {
                    value = "#" + value;
                }
                CBExtractionSuffix2_lp = value;
            }
        }

        ///' <summary>
        ///' set/get Cb2DescShort [New: 2.1199;05.08.2013]
        ///' </summary>
        [Category(Cat02_ExtractReportSettings), DisplayName("02.05 CB2 Extract Description Short (post)"), Description("CB2 extract short description [New: 2.1199;05.08.2013;A.Berger]")]
        [PropertyOrder(25)]
        public string Cb2DescShort
        {
            // Plain pass-through; no check links this text to CBExtractionSuffix2.
            get { return _Cb2DescShort; }
            set { _Cb2DescShort = value; }
        }

        ///' <summary>
        ///' set/get Cb2DescFull [New: 2.1200;19.09.2013]
        ///' </summary>
        [Category(Cat02_ExtractReportSettings), DisplayName("02.06 CB2 Extract Description Full (post)"), Description("CB2 extract full description")]
        [PropertyOrder(26)]
        public string Cb2DescFull
        {
            get { return _Cb2DescFull; }
            set { _Cb2DescFull = value; }
        }

        ///' <summary>
        ///' set/get CbReportDesc [New: 2.1200;19.09.2013]
        ///' </summary>
        [Category(Cat02_ExtractReportSettings), DisplayName("02.07 CBCompar Report Description"), Description("this informations will be added into 'ChecBox Compar Report' as description")]
        [PropertyOrder(27)]
        public string CbReportDesc
        {
            // Stored as given; the text is free-form and nothing here limits its length or
            // content.
            get { return _CbReportDesc; }
            set { _CbReportDesc = value; }
        }

        ///' <summary>
        ///' set/get CBExtractionResultClassification
        ///' </summary>
        [Category(Cat02_ExtractReportSettings), DisplayName("02.08 CBExtraxct Result Classification File"), Description("points to CBCompar result classification file" + "\r\n" + "HINT: delete current value to get default path"), Editor(typeof(ResultClassification_Editor_cls), typeof(UITypeEditor))]
        [PropertyOrder(32)]
        public string CBExtractionResultClassification_DPNE
        {
            // May be empty; nothing here fills in a default path when the value is cleared, so any
            // fallback has to come from code that reads this value.
            get { return _CBExtractionResultClassification_DPNE; }
            set { _CBExtractionResultClassification_DPNE = value; }
        }

        ///' <summary>
        ///' set/get CBMoveExtractedFilesToArchive
        ///' </summary>
        [Category(Cat02_ExtractReportSettings), DisplayName("02.09 Move extracted CB files to JobMgr-Archive"), Description("Defines if extracted NXCheckBox files (xml, cgm) should be moved to the archive." + "\r\n" + "Default is 'true'" + "\r\n" + "HINT: if 'false', then extracted files will be deleted")]
        [PropertyOrder(33)]
        public bool CBMoveExtractedFilesToArchive
        {
            // A plain flag with no side effect here; the constructor sets it to true, and
            // SetSettingsToDefaultValues leaves it unchanged.
            get { return _CBMoveExtractedFilesToArchive; }
            set { _CBMoveExtractedFilesToArchive = value; }
        }

        ///' <summary>
        ///' set/get CBFileCleanUPIfCompairIsOK
        ///' </summary>
        [Category(Cat02_ExtractReportSettings), DisplayName("02.10 Clean Up CB Files when Compair is OK"), Description("Defines if extracted NXCheckBox files (xml, cgm, tif, txt) should be deleted when CheckBox Compair is OK (result code is 0 and result has no warning)." + "\r\n" + "Default is 'false'" + "\r\n" + "HINT: if 'true', then CB files will be deleted")]
        [PropertyOrder(34)]
        public bool CBFileCleanUPIfCompairIsOK
        {
            // A plain flag, false by default from both the constructor and
            // SetSettingsToDefaultValues.
            get { return _CBFileCleanUPIfCompairIsOK; }
            set { _CBFileCleanUPIfCompairIsOK = value; }
        }


        /// <summary>
        /// The TypeConverter named here replaces the default converter for this property only, so
        /// it controls how the nested compare definition object shows and is edited inside the
        /// grid.
        /// </summary>
        [Category(Cat02_ExtractReportSettings), DisplayName("02.11 CBDBc CheckBoxData.Base.Compair defs."), Description("Defines CB1-2 Data Base compare condition 'CBDBc'" + "\r\n" + " - CB1_Younger_CB2 -or- CB2_Younger_CB1" + "\r\n" + " - Max days diff beween CB1-CB2 extract date" + "\r\n" + " - CB1/CB2 extracte date must be in time range" + "\r\n" + "#New: 3.1490;21.11.2019;M.Koch"), TypeConverter(typeof(CBDataBaseCompareDef_ForPropertyGrid))]
        [PropertyOrder(35)]
        public CBDataBaseCompareDef_cls CBDataBaseCompareDef_Obj
        {
            // Returns the same object each time, so changes made through the grid act on the
            // instance this settings object holds. It is non-null after construction unless a
            // caller or a load assigns null.
            get { return _CBDataBaseCompareDef_Obj; }
            set { _CBDataBaseCompareDef_Obj = value; }
        }
        #endregion Cat 'Extract Settings'
        //#Cat 'JobMgr Data Org Settings'

        #region Cat 'JobMgr Data Org Settings'
        //#JobMgrDataOrg_Root_DP
        private string _JobMgrDataOrg_Root_DP;
        //JobMgrDataOrg_Root_DP_Unix
        private string _JobMgrDataOrg_Root_DP_Unix;
        //JobMgrDataOrg_BaseNameSchema
        private string _JobMgrDataOrg_BaseNameSchema;
        //JobMgrDataOrg_FileNameSchema
        private IntegrationType_enum _JobMgrDataOrg_FileNameSchema;


        ///' <summary>
        ///' set/get JobMgrDataOrg_Root_DP [New: 2.1200;17.09.2013]
        ///' </summary>
        [Category(Cat03_JobMgrDataOrgSettings), DisplayName("03.1 Data Root Dir"), Description(@"path to the directory where the extracted data should be stored [New: 2.1200;17.09.2013;A.Berger] " + "\r\n" + "HINT: delete current value to get default path"), Editor(typeof(OpenFileEditor_JobMgrDataOrgDir_cls), typeof(UITypeEditor))]
        [PropertyOrder(31)]
        public string JobMgrDataOrg_Root_DP
        {
            // Stored as given; no separator is added or removed at the end, so code that joins
            // paths has to handle either form.
            get { return _JobMgrDataOrg_Root_DP; }
            set { _JobMgrDataOrg_Root_DP = value; }
        }

        ///' <summary>
        ///' set/get JobMgrDataOrg_Root_DP_Unix [New: 2.1200;14.11.2013]
        ///' </summary>
        [Category(Cat03_JobMgrDataOrgSettings), DisplayName("03.2 Data Root Dir for Unix (optional)"), Description(@"path to the directory where the extracted data should be stored in unix [New: 2.1200;14.11.2013;A.Berger] " + "\r\n" + "HINT: delete current value to get default path"), Editor(typeof(OpenFileEditor_JobMgrDataOrgDir_cls), typeof(UITypeEditor))]
        [PropertyOrder(32)]
        public string JobMgrDataOrg_Root_DP_Unix
        {
            // Kept apart from the Windows root and never derived from it; an empty value is left
            // empty.
            get { return _JobMgrDataOrg_Root_DP_Unix; }
            set { _JobMgrDataOrg_Root_DP_Unix = value; }
        }


        ///' <summary>
        ///' set/get JobMgrDataOrg_BaseNameSchema [New: 2.1200;17.09.2013]
        ///' </summary>
        [Category(Cat03_JobMgrDataOrgSettings), DisplayName("03.3 Object:Directory Structure-Scheme"), Description("Define Directory structure convention for Objects [Default = Empty]" + "\r\n" + "Value = 1 [Defines using first convention 05/2012 ONLY for DRALERIA]" + "\r\n" + @"use KEY:RootPP_LL=n(Chars) to define Left Lengs of CB BaseDir .\12-Data\JobMgrData\#SiteID#\#ItemId:CBRootPP_LL#\#ItemId#\#RevId#\.." + "\r\n" + " |-> Example 1: Used Param: -JobMgrDataOrg_BaseNameSchema ''RootPP_LL=6'' with ObjectData: SiteId=TC9 ItemId=1234567890 RevId=A" + "\r\n" + @" |                            |-> Result: JobMgrDataOrg_DP= .\12-Data\JobMgrData\TC9\123456\12345678\A\.. " + "\r\n" + @" |-> Example 2: Used Param: -JobMgrDataOrg_BaseNameSchema ''RootPP1_N=#ObjectFromSiteID#'' = Standard with ObjectData: SiteId=TC9 ItemId=1234567890 RevId=A" + "\r\n" + @" |                            |-> Result: JobMgrDataOrg_DP= .\12-Data\JobMgrData\TC9\12345\12345678\A\.." + "\r\n" + @" |-> Example 3: Used Param: -JobMgrDataOrg_BaseNameSchema ''RootPP1_N=CustomDir'' = Standard with ObjectData: SiteId=TC9 ItemId=1234567890 RevId=A" + "\r\n" + @" |                            |-> Result: JobMgrDataOrg_DP= .\12-Data\JobMgrData\CustomDir\12345\12345678\A\.." + "\r\n" + @" |-> Example 4: Used Param: -JobMgrDataOrg_BaseNameSchema ''RootPP1_N=(null)'' = Standard with ObjectData: SiteId=TC9 ItemId=1234567890 RevId=A" + "\r\n" + @" |                            |-> Result: JobMgrDataOrg_DP= .\12-Data\JobMgrData\12345\12345678\A\..")]
        [PropertyOrder(33)]
        public string JobMgrDataOrg_BaseNameSchema
        {
            // Free-form text; this class does not parse the schema keys shown in the description,
            // it only keeps the string.
            get { return _JobMgrDataOrg_BaseNameSchema; }
            set { _JobMgrDataOrg_BaseNameSchema = value; }
        }

        ///' <summary>
        ///' set/get JobMgrDataOrg_FileNameSchema [#New: 3.1402;26.04.2017]
        ///' </summary>
        [Category(Cat03_JobMgrDataOrgSettings), DisplayName("03.4 Object:Filename Scheme"), Description("Please select 'Filename Scheme' [Default:FromObject][#New: 3.1402;26.04.2017;M.Koch]" + "\r\n" + " - FromObject get Name Scheme from Object #ObjectDataSet#.ObjectCliNameParse_Obj.ObjectCliName_FileSys" + "\r\n" + " - TC         uses  #ObjectDataSet#.ObjectCliName_FileSys" + "\r\n" + " - NATIV      uses Parse_N(#ObjectDataSet#.ObjectFs_NE" + "\r\n" + " - SAP        uses Parse_N(#ObjectDataSet#.ObjectFs_NE")]
        [PropertyOrder(34)]
        public IntegrationType_enum JobMgrDataOrg_FileNameSchema
        {
            // Holds an IntegrationType_enum value from the JobServer namespace; any defined member
            // can be assigned.
            get { return _JobMgrDataOrg_FileNameSchema; }
            set { _JobMgrDataOrg_FileNameSchema = value; }
        }
        #endregion Cat 'JobMgr Data Org Settings'
        //#Cat 'Image Settings'

        #region Cat 'Image Settings'
        //#CBImageGenRule
        private ImageGenRuleEnum _CBImageGenRule;
        //#CgmToTifConvert
        private CGMToTifEnum _CgmToTifConvert;
        //#CBTifMergCopyToTifMergCollectionIfPPMgt
        private int CBTifMergCopyToTifMergCollectionIfPPMgt_lp;
        //#CgmToTif_cmdProg
        private string _CgmToTif_cmdProg;
        //#CgmToTif_cmdArgs
        private string _CgmToTif_cmdArgs;
        //CgmToTif_Resolution
        private int _CgmToTif_Resolution;


        ///' <summary>
        ///' set/get CBImageGenRule 
        ///' </summary>
        public const string CBImageGenRule_1ControlByCheckBoxResults = "ControlByCheckBoxResults";
        /// <summary>
        /// These string constants repeat the member names of ImageGenRuleEnum, so
        /// ImageGenRuleEnum.Always.ToString() equals CBImageGenRule_2Always.
        /// </summary>
        public const string CBImageGenRule_2Always = "Always";
        public const string CBImageGenRule_3Never = "Never";
        /// <summary>
        /// The description text lists the three rules that match the three ImageGenRuleEnum members
        /// declared below.
        /// </summary>
        [Category(Cat04_ImageSettings), DisplayName("04.1 CB.tif generation Rule"), Description("Defines CB.tif generation Rule" + "#Doc:[" + "Value: 'ControlByCheckBoxResults' " + "CB.tif files will be generated if CB Compair analyses difference between compared NXCB.XML data." + "\r\n" + "#Doc:[" + "Value: 'Always' " + "CB.tif files will 'Always' be generated.]" + "\r\n" + "#Doc:[" + "Value: 'Never' " + "CB.tif files will 'NOT' be generated.]")]
        [PropertyOrder(41)]
        public ImageGenRuleEnum CBImageGenRule
        {
            // Plain pass-through; the default ControlByCheckBoxResults comes from the constructor
            // and from SetSettingsToDefaultValues.
            get { return _CBImageGenRule; }
            set { _CBImageGenRule = value; }
        }


        ///' <summary>
        ///' set/get CgmToTifConvert 
        ///' </summary>
        [Category(Cat04_ImageSettings), DisplayName("04.2 Generate tif"), Description("defines if and when tif files should be generated from cgm files" + "\r\n" + "ON: CB.tif files will be generated" + "\r\n" + "CGMNewerThenTif: CB.tif files will be generated when there is no tif for the cgm file or if the " + "cgm file is newer then the coresponding tif file" + "\r\n" + "OFF: CB.tif files will not be generated")]
        [PropertyOrder(42)]
        public CGMToTifEnum CgmToTifConvert
        {
            // Plain pass-through of a CGMToTifEnum value; CGMNewerThenTif is the default.
            get { return _CgmToTifConvert; }
            set { _CgmToTifConvert = value; }
        }

        ///' <summary>
        ///' set/get CBTifMergCopyToTifMergCollectionIfPPMgt [New: 2.1159;14.11.2012]
        ///' </summary>
        [Category(Cat04_ImageSettings), DisplayName("04.3 Copy CBcMerge.tif if PPM value definition"), Description("if PPM Value>=CBTifMergCopyToTifMergCollectionIfPPMgt 'JCT' Copys TifMerg Files into #JobMgrDataOrg_Root_DP#\\#SiteId#_TifMergCollection\\XX_Merg.tif" + "\r\n" + "#Doc:[" + "Value:  -1 defines not to use this Option]" + "\r\n" + "#Doc:[" + "Value:   0 defines to copy all Merge.tif]" + "\r\n" + "#Doc:[" + "Value: 200 defines to copy all Merge.tif that have a ppm value >=200]" + "\r\n" + "#Doc:[" + "Value: 200 default]" + "\r\n" + "#Doc:[" + "New: 2.1159;14.11.2012;M.Koch")]
        [PropertyOrder(43)]
        public int CBTifMergCopyToTifMergCollectionIfPPMgt
        {
            get
            {
                // Swaps the -2 sentinel for the default threshold 200 and writes it back into the
                // field, so a read changes state. After the first read the field holds 200, and -2
                // is never returned. Any other value, including -1 and 0 whose meanings the
                // description gives, is returned unchanged.
                if (CBTifMergCopyToTifMergCollectionIfPPMgt_lp == -2)
                { CBTifMergCopyToTifMergCollectionIfPPMgt_lp = 200; }
                return CBTifMergCopyToTifMergCollectionIfPPMgt_lp;
            }

            // Stores any int without a range check; assigning -2 again brings back the 200 default
            // on the next read, which SetSettingsToDefaultValues relies on.
            set { CBTifMergCopyToTifMergCollectionIfPPMgt_lp = value; }
        }

        ///' <summary>
        ///' set/get CgmToTif_cmdProg 
        ///' </summary>
        [Category(Cat04_ImageSettings), DisplayName("04.4 program to convert CGM to TIF"), Description("command to convert CGM to TIF" + "\r\n" + "#Doc: for each CGM file the program will be executed." + "\r\n" + "#Doc: Note     : please set required settings for bevor start JobManagerCmdTools.exe." + "\r\n" + "#Doc: Example 1: -CgmToTif_cmdProg default (Hint: Then software uses Example 2)" + "\r\n" + @"#Doc: Example 2: -CgmToTif_cmdProg ""%UGII_BASE_DIR%\NXPLOT\cgm2tiff.exe""" + "\r\n" + @"#Doc: Example 3: -CgmToTif_cmdProg ""%ProgramFiles(x86)%\SDI\SDI Convert Pro\bin\convertit.exe""")]
        [PropertyOrder(44)]
        public string CgmToTif_cmdProg { get { return _CgmToTif_cmdProg; } set { _CgmToTif_cmdProg = value; } }


        /// <summary>
        /// The description lists the placeholder tokens and the #resolution# token that the
        /// converter command line may contain; this class only stores the text and replaces nothing
        /// itself.
        /// </summary>
        [Category(Cat04_ImageSettings), DisplayName("04.5 program args to convert CGM to TIF"), Description("ommandline arguments to execute CgmToTif_cmdProg." + "#Doc: #cgm_dpne# #cgm_dpn# #cgm_dp#  #cgm_ne# #cgm_n# #tif_dpne# #tif_dpn# #tif_dp# #tif_ne# #tif_n# can be used as placeholder for placing cgm + tif file definitions into the commandline arguments." + "\r\n" + @"#Doc: usage of '' will be replaced by """ + "\r\n" + "#Doc: usage of string #resolution# replaced in cmdArg the defined CgmToTif_Resolution" + "\r\n" + "#Doc: Example 1: -CgmToTif_cmdArgs default (Hint: then software uses Example 2)" + "\r\n" + @"#Doc: Example 2: -CgmToTif_cmdArgs ''#cgm_dpne#'' ''#tif_dpne#'' -mono -resolution=#resolution#" + "\r\n" + @"#Doc: Example 3: -CgmToTif_cmdArgs ''#cgm_dpne#'' ''#tif_dpne#'' -mono -resolution=300" + "\r\n" + @"#Doc: Example 4: -CgmToTif_cmdArgs ''#cgm_dpne#'' TIFF ''#tif_dpn#'' +cbw +ro300" + "\r\n" + @"#Doc: Example 4: -CgmToTif_cmdArgs ''#cgm_dpne#'' TIFF ''#tif_dpn#'' +cbw +ro#resolution#")]
        [PropertyOrder(45)]
        public string CgmToTif_cmdArgs { get { return _CgmToTif_cmdArgs; } set { _CgmToTif_cmdArgs = value; } }

        ///' <summary>
        ///' set/get CgmToTif_Resolution 
        ///' </summary>
        [Category(Cat04_ImageSettings), DisplayName("04.6 CGM to TIF resolution"), Description("Resolution dpi (Dots per Inge) use to convert .cgm files to .tif files#Doc: 150 default" + "\r\n" + "#Doc: 200 - 300 dpi middel resolution" + "\r\n" + "#Doc: 600 - and more are hight resolution" + "\r\n" + "#Doc: !!!-- Hight resolutions leats to big .tif files and to long durations for creating merge.tif files. --!!!")]
        [PropertyOrder(46)]
        public int CgmToTif_Resolution { get { return _CgmToTif_Resolution; } set { _CgmToTif_Resolution = value; } }


        /// <summary>
        /// Declared without explicit values, so the members get 0, 1 and 2 in the order written,
        /// and 0 is ControlByCheckBoxResults.
        /// </summary>
        public enum ImageGenRuleEnum
        {
            ControlByCheckBoxResults,
            Always,
            Never
        }

        /// <summary>
        /// Also numbered 0 to 2 by declaration order. CGMNewerThenTif is set as the default by the
        /// constructor, not by being the zero value, which is ON.
        /// </summary>
        public enum CGMToTifEnum
        {
            ON,
            CGMNewerThenTif,
            OFF
        }
        #endregion Cat 'Image Settings'

        //#Cat 'Data Collection Settings'
        #region Cat 'Data Collection Settings'

        //#CBDurationsAnalyse
        private bool _CBDurationsAnalyse;
        //#CBDurationToExcel
        private bool _CBDurationToExcel;
        //#CBDurationToExcelFile
        private string _CBDurationToExcelFile_DPNE;
        //#CBAttrDiffsToExcel
        private bool _CBAttrDiffsToExcel;
        //#CBPrototypeVolDiffsToExcel
        private bool _CBPrototypeVolDiffsToExcel;
        //#CBComponentViewInfoToResMsgExtendet
        private bool _CBComponentViewInfoToResMsgExtendet;


        ///' <summary>
        ///' set/get CBDurationsAnalyse
        ///' </summary>
        [Category(Cat05_DataCollectionSettings), DisplayName("05.1 CB Durations Analyse"), Description("If true, the duration for load, update, extract and the entire duration of the cb extract of each part file will " + "be parsed and the result will be printed into P.Res.Msg.Ext.Data" + "\r\n" + " [New: 2.1210;11.06.2014;A.Berger]")]
        [PropertyOrder(51)]
        public bool CBDurationsAnalyse
        {
            // Plain flag, true by default.
            get { return _CBDurationsAnalyse; }
            set { _CBDurationsAnalyse = value; }
        }


        ///' <summary>
        ///' set/get CBDurationToExcel
        ///' </summary>
        [Category(Cat05_DataCollectionSettings), DisplayName("05.2 CB Durations to Excel"), Description("If activated, an excel file will be generated, where all CheckBox duration times will be collected." + "\r\n" + "please define also the excel file name at 'CB Duration Excel File'")]
        [PropertyOrder(52)]
        public bool CBDurationToExcel
        {
            // A plain flag; it is not tied to CBDurationToExcelFile_DPNE here, so it can be true
            // while the file path is still "".
            get { return _CBDurationToExcel; }
            set { _CBDurationToExcel = value; }
        }


        ///' <summary>
        ///' set/get CBDurationToExcelFile
        ///' </summary>
        [Category(Cat05_DataCollectionSettings), DisplayName("05.3 CB Durations Excel File (full path and name)"), Description("defines the excel file name where all the duration times should be collected"), Editor(typeof(SaveFileEditor_CBDurationExcelFile_cls), typeof(UITypeEditor))]
        [PropertyOrder(53)]
        public string CBDurationToExcelFile_DPNE
        {
            // Stored as given; the save dialog named in the attribute only helps picking a path in
            // the grid.
            get { return _CBDurationToExcelFile_DPNE; }
            set { _CBDurationToExcelFile_DPNE = value; }
        }


        ///' <summary>
        ///' set/get CBAttrDiffsToExcel
        ///' </summary>
        [Category(Cat05_DataCollectionSettings), DisplayName("05.4 CB Attribute diffs to Excel"), Description("If activated, an excel file will be generated, " + "where all Attribute differences are collected." + "\r\n" + @"you can find the excel file in the following dir: #DataRootDir#\#Site#_DataCollection\Attribute_CheckBoxDataCollection.xlsx" + "\r\n" + "for definition of #DataRootDir#, please check " + "'03.1 Data Root Dir' in these settings")]
        [PropertyOrder(54)]
        public bool CBAttrDiffsToExcel
        {
            // A plain flag, false by default; the output path named in the description is not
            // built in this class.
            get { return _CBAttrDiffsToExcel; }
            set { _CBAttrDiffsToExcel = value; }
        }


        ///' <summary>
        ///' set/get CBPrototypeVolDiffsToExcel
        ///' </summary>
        [Category(Cat05_DataCollectionSettings), DisplayName("05.5 CB Prototype Volume diffs to Excel"), Description("If activated, an excel file will be generated, " + "where all prototype volume differences are collected." + "\r\n" + @"you can find the excel file in the following dir: #DataRootDir#\#Site#_DataCollection\GeometricVolumeAnalyse_CheckBoxDataCollection.xlsx" + "\r\n" + "for definition of #DataRootDir#, please check " + "'03.1 Data Root Dir' in these settings")]
        [PropertyOrder(55)]
        public bool CBPrototypeVolDiffsToExcel
        {
            // A plain flag, false by default.
            get { return _CBPrototypeVolDiffsToExcel; }
            set { _CBPrototypeVolDiffsToExcel = value; }
        }


        ///' <summary>
        ///' set/get CBComponentViewInfoToResMsgExtendet [New: 17.07.2015]
        ///' </summary>
        [Category(Cat05_DataCollectionSettings), DisplayName("05.7 CB DR.CompView Info add to Process ResMsgExtendet"), Description("If activated, CB CompoentView Info are added into Process Result Message Extendet" + "\r\n" + "Hint: required NXCheckBox.Version >= V.2.0.1.25" + "\r\n" + "Hint: avilable only for data extracted with TC integration" + "\r\n" + "#Exa 1: if part contains NO CompView [DR.CompView:No]" + "\r\n" + "#Exa 2: if part contains CompView [DR.CompView:Yes:5] in case 5 = CompView (n)")]
        [PropertyOrder(56)]
        public bool CBComponentViewInfoToResMsgExtendet
        {
            // A plain flag, true by default from the constructor.
            get { return _CBComponentViewInfoToResMsgExtendet; }
            set { _CBComponentViewInfoToResMsgExtendet = value; }
        }
        #endregion Cat 'Data Collection Settings'
        //#end Cat


        //#Cat 'CB Data to JobMgr Settings'
        #region Cat 'CB Data to JobMgr Settings'
        private bool _CBDrawingDataToJobMgrDB;


        /// <summary>
        /// Category 06 contains only this one property.
        /// </summary>
        [Category(Cat06_CBDatatoJobMgrSettings), DisplayName("06.1 Import CB Drw Index Data to JobMgr"), Description("If true, CheckBox drawing data will be imported into JobManager database" + "\r\n" + "[#New: 3.1475;27.08.2018;A.Berger]")]
        [PropertyOrder(60)]
        public bool CBDrawingDataToJobMgrDB
        {
            // Plain flag, false by default.
            get { return _CBDrawingDataToJobMgrDB; }
            set { _CBDrawingDataToJobMgrDB = value; }
        }
        #endregion Cat 'CB Data to JobMgr Settings'



        //#LoadOk
        private bool _LoadOk;
        /// <summary>
        /// XmlIgnore keeps this flag out of the XML, so a deserialized object never carries a stale
        /// true from disk; LoadSettings sets it after reading.
        /// </summary>
        [XmlIgnore()]//Write/load via ObjectSerilaization do not this property
        public bool LoadOk
        {
            // True only on an object that LoadSettings returned from a file it read without error.
            get { return _LoadOk; }
            set { _LoadOk = value; }
        }


        //#CBConfigXML_DPNE_lp
        private string CBConfigXML_DPNE_lp;
        ///' <summary>
        ///' get path to the cbconfig file [#New: 3.1403;04.05.2017]
        ///' </summary>
        [XmlIgnore(), Description("CBConfig file [#New: 3.1403;04.05.2017;M.Koch]")]
        public string CBConfigXML_DPNE { get { return CBConfigXML_DPNE_lp; } }




        ///' <summary>
        ///' function to load the CB Config settings from xml file [New: 2.1199;13.08.2013] 
        ///' </summary>
        ///' <param name="CBConfigXML_DPNE_p">[in]file documentation file</param>
        ///' <param name="CBConfig_Settings_Obj_pr">[out]CBConfig_Settings_cls [#New: 3.1403;04.05.2017] </param>
        [Description("function to load the CB Config settings from xml file [New: 2.1199;13.08.2013;A.Berger]")]
        public bool LoadSettings(string CBConfigXML_DPNE_p, ref CBConfig_Settings_cls CBConfig_Settings_Obj_pr)
        {
            // Reports success both through the bool result and through the object it writes into
            // the ref parameter. On a missing file the caller gets a fresh default instance and
            // false; on an exception it sees a message box and gets false.
            try
            {
                // These two lines reset the instance the method was called on, which is a
                // different object from the one returned unless the caller passes that same
                // variable by ref.
                LoadOk = false;
                CBConfigXML_DPNE_lp = "";
                // A missing file is not an error: it goes to the else branch, and no message box
                // is shown.
                if (File.Exists(CBConfigXML_DPNE_p))
                {
                    // The serializer object is made per call and is not kept, so LoadSettings
                    // holds no state between calls.
                    JF_ObjectSerialization_cls ObjectSerialization_Obj = new JF_ObjectSerialization_cls();
                    // Replaces whatever object the caller's variable held with the deserialized
                    // one; a five-second TimeSpan is passed to the reader along with the path.
                    CBConfig_Settings_Obj_pr = ObjectSerialization_Obj.ReadFromXML_DPNE<CBConfig_Settings_cls>(CBConfigXML_DPNE_p, new TimeSpan(0, 0, 5));
                    // The path field has no public setter and is XmlIgnore, so it is filled in
                    // here on the returned object, where C# allows access to another instance's
                    // private field of the same class.
                    CBConfig_Settings_Obj_pr.CBConfigXML_DPNE_lp = CBConfigXML_DPNE_p;
                    // Set only after the read and the path assignment succeed, so LoadOk true also
                    // means CBConfigXML_DPNE holds the path that was read.
                    CBConfig_Settings_Obj_pr.LoadOk = true;
                    return true;

                }
                else
                {
                    // Gives the caller a usable object with constructor defaults, LoadOk false and
                    // an empty path, then falls through to return false.
                    CBConfig_Settings_Obj_pr = new CBConfig_Settings_cls();
                }
            }
            catch (Exception ex)
            {
                // Shows the exception text in a modal message box and swallows the exception.
                // Depending on where the failure happened, the ref parameter may still hold the
                // caller's original object.
                Interaction.MsgBox(ex.Message, MsgBoxStyle.OkOnly);
            }
            // Reached both when the file is missing and after an exception.
            return false;
        } //LoadSettings


        ///' <summary>
        ///' function to write the settings in the xml file [New: 2.1199;13.08.2013] 
        ///' </summary>
        ///' <param name="settingsFile_DPNE_p">[in] file where the settings should be saved</param>
        [Description("function to write the settings in the xml file [New: 2.1199;13.08.2013;A.Berger]")]
        public void WriteSettings(string settingsFile_DPNE_p)
        {
            // Writes the whole current instance, including the nested compare definition. LoadOk
            // and CBConfigXML_DPNE are left out because of their XmlIgnore attributes.
            try
            {
                // A new serializer per call, the same as in LoadSettings.
                JF_ObjectSerialization_cls ObjectSerialization_Obj = new JF_ObjectSerialization_cls();
                // Nothing updates CBConfigXML_DPNE to the written path, so after saving to a new
                // file it still names the file last loaded.
                ObjectSerialization_Obj.WriteToXML_DPNE(this, settingsFile_DPNE_p);
            }
            catch (Exception ex)
            {
                // Errors appear only as a message box and are not rethrown; the method returns
                // void, so the caller cannot tell whether the write succeeded.
                Interaction.MsgBox(ex.Message, MsgBoxStyle.OkOnly);
            }
        } //WriteSettings


        ///' <summary>
        ///' function to set the properties to default value [New: 2.1199;13.08.2013] 
        ///' </summary>
        [Description("function to set the properties to default value [New: 2.1199;13.08.2013;A.Berger]")]
        public void SetSettingsToDefaultValues()
        {
            // Resets only the properties assigned below. The two extract suffixes, the Unix root,
            // the classification file, the archive flag, the resolution, the data collection
            // flags, the drawing import flag and the compare definition keep their current values.
            CheckBoxSettingsXml = "";
            JobServerSettingsXml = "";
            Cb1DescShort = "";
            Cb1DescFull = "";
            Cb2DescShort = "";
            Cb2DescFull = "";
            CbReportDesc = "";
            JobMgrDataOrg_Root_DP = "";
            // Restores the "default" keyword for both converter settings, the same as the
            // constructor.
            CgmToTif_cmdArgs = "default";
            CgmToTif_cmdProg = "default";
            JobMgrDataOrg_BaseNameSchema = "";
            JobMgrDataOrg_FileNameSchema = IntegrationType_enum.FromObject;
            CBFileCleanUPIfCompairIsOK = false;
            CgmToTifConvert = CGMToTifEnum.CGMNewerThenTif;
            CBImageGenRule = ImageGenRuleEnum.ControlByCheckBoxResults;
            // Goes through the setter to store the -2 sentinel, so the next read of the property
            // returns 200.
            CBTifMergCopyToTifMergCollectionIfPPMgt = -2;
        } //SetSettingsToDefaultValues

        /// <summary>
        /// Produces a one-line summary for logs and debugging, e.g. "[LoadOK:x] [CBConfigXML:p]
        /// [CBSettingsXml:c] [JobServerSettingsXml:j]", where x is the yes/no text that
        /// JF_Tools.BoolToTxt returns for LoadOk.
        /// </summary>
        public override string ToString()
        {
            // Reads CBConfigXML_DPNE through its property, so an instance that was never loaded
            // shows an empty path between the brackets.
            return string.Format("[LoadOK:{0}] [CBConfigXML:{1}] [CBSettingsXml:{2}] [JobServerSettingsXml:{3}]", JF_Tools.BoolToTxt(LoadOk, JF_Tools.BoolToTxtType_enum.YesNo, JF_Tools.BoolTxtFormat_enum.Default), CBConfigXML_DPNE, CheckBoxSettingsXml, JobServerSettingsXml);
        }
    }
}
