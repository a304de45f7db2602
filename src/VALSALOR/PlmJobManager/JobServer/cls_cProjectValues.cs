/*
 * Enumerations of job server configuration choices: archive viewing and compression, BOM
 * comparison rules, database providers, import methods, job control states, object classes and
 * selection columns, site grouping and more. Some members carry Description attributes with
 * display text, and some carry XmlEnum attributes that fix their serialized text apart from their
 * numeric value. Several enums start at 1 or higher, so default(T), which is 0, matches no named
 * member there.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace VALSALOR.PlmJobManager.JobServer
{
    /// <summary>
    /// ITEM_IR is 4, not ITEM|IR (3), so it is a value of its own and not a combination.
    /// </summary>
    public enum AddAdditional_Data_enum
    {
        NotInUse = 0,
        ITEM = 1,
        IR = 2,
        ITEM_IR = 4
    }

    public enum ArchiveViewer
    {
        [Description("7zFM (7-ZIP FileManager included with JobManager)")]
        SevenZipFileManager = 0,
        [Description("SystemDefault (use the windows default zip handler)")]
        SystemDefault = 1
    }

    public enum BOMCompairBOMRefFindMethode_Enum
    {
        UnKown = 0,
        M1_byBOMPuid = 1,
        M2_byBOMData = 2,
        M3_byAutomation = 3
    }

    public enum BOMCompairForProcess_Enum
    {
        UnKown = 0,
        P1_TcSiteCons = 1,
        P2_CMM = 2
    }

    public enum BOMPreciseRule_enum
    {
        Rul1_UsePreciseYes = 0,
        Rul2_UsePreciseNO = 1
    }

    /// <summary>
    /// Values rise from None (0) to Highest (3) in the order their Description texts rank
    /// compression.
    /// </summary>
    public enum CompressionLevel
    {
        [Description("None (no compression, only archiving)")]
        None = 0,
        [Description("Lowest (few resources needed, resulting in bigger archive files)")]
        Lowest = 1,
        [Description("Normal (average resources consumption and archive file sizes)")]
        Normal = 2,
        [Description("Highest (smallest archives, but more resources needed)")]
        Highest = 3
    }

    /// <summary>
    /// Each Description names the archive format and compression method that the provider writes.
    /// </summary>
    public enum CompressionProviderImplementation
    {
        [Description("XceedZip (.ZIP Archives with DEFLATE compression - most compatible format)")]
        XceedZip = 0,
        [Description("SevenZip (.7z Archives with PPMd compression - highly size optimized format)")]
        SevenZip = 1
    }

    /// <summary>
    /// No explicit values, so the members number 0 to 4 in order, with NotSetUntilNow as the
    /// default 0; reordering them changes any stored numbers.
    /// </summary>
    public enum DBProvider_enum
    {
        NotSetUntilNow,
        OracleClient,
        SqlClient,
        FileSys,
        OtherDBProvider
    }

    /// <summary>
    /// XML text and numbers differ: DiffReport_NO is 2 in code but serializes as "4", so XML and
    /// numeric forms cannot be swapped.
    /// </summary>
    public enum DiffEsimated_As_enum
    {
        [Description("report diff as ERROR")]
        [XmlEnum("0")]
        DiffReport_as_ERR = 0,
        [Description("report diff as WARING")]
        [XmlEnum("1")]
        DiffReport_as_WRN = 1,
        [Description("Diff is not reported")]
        [XmlEnum("4")]
        DiffReport_NO = 2
    }

    public enum DrawingIndexingTypeEnum
    {
        UNK = 0,
        TXT = 1,
        DIM = 2,
        PMI = 3
    }

    public enum FontType_enum
    {
        ConstandWith = 0,
        DynamicWith = 1
    }

    public enum ImpUpdCond_enum
    {
        LastModDate = 0,
        ReleaseDate = 1
    }

    public enum ImportLevelType_enum
    {
        /// <summary>
        /// The values are 10 and 11; default(ImportLevelType_enum) is 0, which has no name.
        /// </summary>
        full = 10,
        fullUpdate = 11
    }

    public enum ImportMethode_enum
    {
        UseImportControlSettings = 0,
        ImportUpdate = 1,
        Sync_Items = 2,
        Sync_Ir = 3,
        Sync_Ir_ImportUpdate = 4,
        Sync_All_ImportUpdate = 5,
        Sync_NeedUpdateRunAndStop = 6
    }

    /// <summary>
    /// Powers of two without [Flags]: TC|SAP gives 10, and ToString on it returns "10" and not
    /// member names.
    /// </summary>
    public enum IntegrationType_enum
    {
        FromObject = 1,
        TC = 2,
        NATIV = 4,
        SAP = 8
    }

    public enum IrRevLatestRules_enum
    {
        Rul1_LatestByCreationDate = 0,
        Rul2_LatestByAlphaRevOrder = 1
    }

    /// <summary>
    /// Starts at 1, so an unassigned value (0) matches neither rule.
    /// </summary>
    public enum IrSearchMethode_enum
    {
        IrsAll = 1,
        IrsOnlyContainigUGMASTER = 2
    }

    public enum JobControlActivStatusEnum
    {
        Inactiv = 0,
        Activ = 1,
        UNK = 2
    }

    public enum JobControlActivStatusTypeEnum
    {
        UNK = 0,
        JobRule = 1,
        JobComputer = 2,
        JobGroup = 3,
        Site = 4
    }

    /// <summary>
    /// Values are powers of two with Inital as 0, but there is no [Flags] attribute, so combined
    /// values have no names.
    /// </summary>
    public enum JobControl_Services_enum
    {
        Inital = 0,
        JobsStop = 1,
        JobsReceiveOnly = 2,
        JobsReceiveSend = 4,
        NotOnThisComputer = 8,
        zzResetGuiColor = 16
    }

    /// <summary>
    /// unknown is -1 and not the default 0, which is DS; the value 3 is skipped.
    /// </summary>
    public enum ObjectClass_enum
    {
        unknown = -1,
        DS = 0,
        IR = 1,
        I = 2,
        Nativ = 4
    }

    public enum ObjectDeleteMethod_enum
    {
        M0_NON = 0,
        M1_PDS = 1,
        M2_PDA = 2,
        M3_DSS = 3,
        M4_IRS = 4,
        M5_ITM = 5,
        M6_OID = 6
    }

    public enum ObjectSpecialEditRule_enum
    {
        NoSpecRule = 0,
        UgMaster_Of_Ir = 1,
        DS_of_IR_viaObjectID = 2,
        DS_of_IR_viaObjectType_UGMASTER = 3,
        ObjectfindBy_FromSiteClassObjectName = 4,
        SetPStateTo_IR_And_DS = 5,
        SetPStateTo_All_DS_Off_UGMASTER = 6,
        SetPStateTo_UgMaster_Off_DS = 7
    }

    /// <summary>
    /// Each column is a separate bit up to 2048, so columns can be OR-ed into a mask, with unknown
    /// as 0; there is no [Flags] attribute.
    /// </summary>
    public enum ObjectsSelectionFromDataColume_enum
    {
        unknown = 0,
        Id = 1,
        ObjectId = 2,
        ObjectName = 4,
        ObjectFs_NE = 8,
        ObjectCliName = 16,
        ObjectClass = 32,
        ObjectPuid = 64,
        ProcessPacketName = 128,
        ProcessOnComputer = 256,
        ProcessResultCode = 512,
        ProcessResultMsg = 1024,
        ProcessResultExtendedData = 2048
    }

    public enum OptionsDialogCloseAction_enum
    {
        Cancel = 0,
        Ok = 1
    }

    public enum PostActionEnum
    {
        UnKnown = 0,
        Update = 1,
        ImportUpdateWithNeedUpdate = 2
    }

    /// <summary>
    /// The XmlEnum texts match the numbers 1, 2 and 4, the same bits as OK, WRN and ERR in
    /// ProcessResultFilter.
    /// </summary>
    public enum ProcessResult_enum
    {
        [XmlEnum("1")]
        OK = 1,
        [XmlEnum("2")]
        WRN = 2,
        [XmlEnum("4")]
        ERR = 4
    }

    public enum ReplacingRuleType
    {
        String_Replace = 0,
        RegEx_Replace = 1
    }

    public enum SAPSelectionRange_Enum
    {
        DOCTYPE = 0,
        DTYPE = 1
    }

    public enum SENatureLinkEnum
    {
        UNK = 0,
        BOM = 1,
        LINK = 2
    }

    /// <summary>
    /// The values are 10, 20 and 30; the default 0 has no name.
    /// </summary>
    public enum SelObjectsBy_MultiSObj_enum
    {
        S_Obj = 10,
        R_Obj = 20,
        SR_Obj = 30
    }

    public enum SelObjectsBy_ObjectSpecSelRule_enum
    {
        NotInUse = 0,
        DS_of_IR = 1,
        ALL_of_ITEM = 2
    }

    /// <summary>
    /// Values 1, 2 and 4; the default 0 has no name.
    /// </summary>
    public enum SelObjectsBy_PFM_enum
    {
        PFM_Ignor = 1,
        PFM_No = 2,
        PFM_Only = 4
    }

    /// <summary>
    /// Runs from 1 to 4, so 0 matches no site group.
    /// </summary>
    public enum SiteGroupNamesEnum
    {
        Dev = 1,
        Test = 2,
        Acc = 3,
        Prod = 4
    }

    public enum SiteGroupTypesEnum
    {
        EachToEach = 1,
        HUB = 2
    }

    /// <summary>
    /// Each import type is its own bit with Undefined as 0, though there is no [Flags] attribute.
    /// </summary>
    public enum Sites_ImportType_enum
    {
        Undefined = 0,
        DataBaseConnectTest = 1,
        SiteDefs = 2,
        Datasets_and_Irs = 4,
        Datasets_and_Irs_ReSync = 8,
        Datasets_Of_IR = 16,
        SiteData_LatestRevReOrg = 32
    }

    public enum SolidEdgeTypeEnum
    {
        UNK = 0,
        PAR = 1,
        CYRETIX = 2,
        PSM = 3,
        DFT = 4
    }

    public enum SqlExcuteMethode_Enum
    {
        TSQLCmdCall_Visible = 0,
        SQLDataBaseExecute = 1
    }

    /// <summary>
    /// With [Flags], TCEng|TCUA is 3 and stands for both architectures; NotSet is 0.
    /// </summary>
    [Flags()]
    public enum TCArchitecture_enum
    {
        NotSet = 0,
        TCEng = 1,
        TCUA = 2
    }

    public enum UltragridColumn_Styles_enum
    {
        LargeTextStyle = 0,
        DropDownStype = 1
    }

    /// <summary>
    /// Starts at 1, so 0 matches no source.
    /// </summary>
    public enum UserNameFromEnum
    {
        OS = 1,
        TeamCenter_NOT_yet_implemented = 2
    }
}
