/*
 * Holds the command-line options of a TC data-extraction tool as properties, each tagged with a
 * Tools.Param attribute that carries its default, example and help text. The constructor passes
 * the instance to Tools.ApplCLAs_Parse and keeps that call's result in hasAnyValideArguments.
 * GetByXml builds the same kind of argument list from a sub-action settings XML file and then runs
 * the same constructor, so settings files and real command lines are parsed the same way.
 * Read-only properties turn the raw option text into typed values: the sub-action enum, the
 * pre/post extract method and the ON/OFF extraction switches.
 */
using JobManager.CmdTools.DomainModel;
using VALSALOR.Tools.CLA;
using System;
using System.IO;
using System.Collections.Generic;
using VALSALOR.PlmJobManager.JobServer.SubActions;
namespace JobManager.CmdTools.TcExtractData_2013_10
{
   public class CLAs_cls: CLAGlobals
   {
		private string _SubAction;
		private string _OraClient_DP;
		private string _TnsNames_DPNE;
		private string _DbNetworkAlias;
		private string _SqlScript_DPNE;
		private string _VolumeReplaceFile_DPNE;
		private string _BOM_Datasets_SQL_DPNE;
		private string _BOM_Datasets_XML_DPNE;
		private string _ResultFile_DPNE;
        private string _BOMs_eXtract_prePost;
        private string _para_like_PUSER_ID;
        private string _RevokeGrand_RunIfMoreThenMaxFilesInDir;
        private string _RevokeGrand_cmd_DPNE;
        private int _RevokeGrand_RunMaxDuration_mSec;
        private string _ResultFile1_DPNE;
        private string _ResultFile2_DPNE;
        private string _extract_PrePost;
        private string _BOMDataExtract;
        private string _NamedRefDataExtract;
        private bool _noPrint;
        private bool _noDataSets;
      /// <summary>
      /// Every member except UnKown is a distinct power of two. SubAction_Enum maps the -SubAction
      /// text onto these member names, so the option has to be spelled exactly like a member.
      /// </summary>
      public enum SubAction_Enums
      {
        UnKown = 0,
        DS_of_IR = 1,
        UsersDefVolCurSubDirFileCount = 2,
        CompareTCExtractedData = 4,
        BOMs_eXtract_for_JobData1ToProcess = 8,
        I_IR_BOM_DS_extract = 16,
        TCDataExtract = 32,
        DS_eXtract = 64,
        BOM_eXtract = 128,
        DataBaseQueryTool_yet_under_development = 256,
        exportObjetcDSs = 512,
      }

      /// <summary>
      /// Chosen by ExtractMethod_Enum from the text of extract_PrePost or BOMs_eXtract_prePost.
      /// </summary>
      public enum ExtractMethodEnum
      {
        pre,
        post
      }

      /// <summary>
      /// The boxed copy is needed because a ref object parameter cannot take this directly.
      /// ApplCLAs_Parse receives this instance through thisObj.
      /// </summary>
      public CLAs_cls(CommandLineArguments commandlineArguments)
      {
        object thisObj = this;
        hasAnyValideArguments = Tools.ApplCLAs_Parse(commandlineArguments, ref thisObj);
      }
      /// <summary>
      /// The settings file name is resolved against CLAGlobal.Instance.JobRoot_DP before it is
      /// read. Its parameter list is wrapped read-only in CommandLineArguments and handed to the
      /// public constructor, so the result is parsed exactly as a command line would be.
      /// </summary>
      public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
      {
        SubActionSettings_cls subActionSettings = SubActionSettings_cls.ReadFromXml(SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP),false);
        var commandlineArguments = new CommandLineArguments(subActionSettings.ParamListOfStringGet().AsReadOnly());
        return new CLAs_cls(commandlineArguments);
      }

      private CLAs_cls()
      {
      }

		/// <summary>Avilable -SubAction:
        /// <para>[== Empty String !! use: -SubAction: ==]</para>&#10;
        /// <para> -DS_of_IR..........................: Returns all datasets by IRs </para>&#10;
        /// <para> -I_IR_BOM_DS_extract...............: Returns all item, itemRev, bom and dataset data by Items </para>&#10;
        /// <para> -UsersDefVolCurSubDirFileCount.....: returns how many files are contained in currend subdir of users default volume.</para>&#10;
        /// <para> -TCDataExtract_ForRefile...........: Extracts BOM and Named ref data from TC</para>
        /// <para> -CompareTCExtractedData............: Compare 2 Extracts.xml from Tc Database</para>&#10;
        /// <para> -BOMs_eXtract_for_JobData1ToProcess: Extracts from TC.DB BOM Data for all IR's in JobData1ToProcess.xml</para>&#10;
        /// <para></para>&#10;
        /// </summary>
        [Tools.Param("", "Avilable -SubAction:", " -DS_of_IR..........................: Returns all datasets by IRs \r\n -I_IR_BOM_DS_extract...............: Returns all item, itemRev, bom and dataset data by Items \r\n -UsersDefVolCurSubDirFileCount.....: returns how many files are contained in currend subdir of users default volume.\r\n -TCDataExtract_ForRefile...........: Extracts BOM and Named ref data from TC\r\n -CompareTCExtractedData............: Compare 2 Extracts.xml from Tc Database\r\n -BOMs_eXtract_for_JobData1ToProcess: Extracts from TC.DB BOM Data for all IR's in JobData1ToProcess.xml")]
		public string SubAction
		{
			get { return _SubAction; }
			set { _SubAction = value; }
		}

		/// <summary>
		/// Enum.Parse is case-sensitive here and throws on null, empty or unknown names; all of
		/// those cases end in UnKown, so this getter never throws. For example, "DS_eXtract" gives
		/// 64 and "ds_extract" gives UnKown.
		/// </summary>
		public SubAction_Enums SubAction_Enum
		{
			get
			{
                SubAction_Enums retSubActionEnum;
				try
				{
                    retSubActionEnum = (SubAction_Enums)Enum.Parse(typeof(SubAction_Enums), this.SubAction); 
				}
				catch (Exception)
				{
                    retSubActionEnum = SubAction_Enums.UnKown;
				}
				return retSubActionEnum;
			}

        }

        /// <summary>
        /// Runs lazily as an iterator. For TCDataExtract it yields the info for the two extraction
        /// switches, BOMDataExtract and NamedRefDataExtract. For any other sub-action the sequence
        /// is empty, and ClaParamInfo_cls.Get is not called until a caller enumerates.
        /// </summary>
        private static IEnumerable<ClaParamInfo_cls> SubActionParameterNamesGet(SubAction_Enums SubAction_p)
        {

            if (SubAction_p == SubAction_Enums.TCDataExtract)
            {
                yield return ClaParamInfo_cls.Get("BOMDataExtract");
                yield return ClaParamInfo_cls.Get("NamedRefDataExtract");
            }
        }

        /// <summary>
        /// TcDatabase.GetConnection uses this first when it locates the Oracle binaries. It appends
        /// "64Bit" or "32Bit" to the path according to the bitness of the process.
        /// </summary>
        [Tools.Param("", "x:\\path\\to\\OracleClientDP", "Optional: Path to the folder containing oracle client directories \\32Bit and \\64Bit. Can be omitted if oracle client software is in then path environment variable.")]
		public string OraClient_DP
		{
			get { return _OraClient_DP; }
			set { _OraClient_DP = value; }
		}

		[Tools.Param("#JobRoot_DP#\\tnsnames.ora", @"S:\PLMShare\JobManagerV3\01-BinServer.Custom\_CustomTcSQL\#SiteId#\tnsnames.ora", "Optional: Path to the tnsnames.ora file to be used. Defaults to tnsnames.ora in the JobRoot_DP")]
		public string TnsNames_DPNE
		{
			get { return _TnsNames_DPNE; }
			set { _TnsNames_DPNE = value; }
		}

		[Tools.Param("", "DbAliasName", "Required: The network alias name of the database within tnsnames.ora.")]
		public string DbNetworkAlias
		{
			get { return _DbNetworkAlias; }
			set { _DbNetworkAlias = value; }
		}

		[Tools.Param("", "x:\\path\\to\\the\\script.sql", "#Required: for SubAction:\r\n -DS_of_IR \r\n -UsersDefVolCurSubDirFileCount.\r\nFull path to .sql script to be read Data from tc database.")]
		public string SqlScript_DPNE
		{
			get { return _SqlScript_DPNE; }
			set { _SqlScript_DPNE = value; }
		}

		[Tools.Param("", "C:\\volumeReplace\\file.txt", "Optional: Defines a file the replaces a string in an volume file string (content:share1;share153)")]
		public string VolumeReplaceFile_DPNE
		{
			get { return _VolumeReplaceFile_DPNE; }
			set { _VolumeReplaceFile_DPNE = value; }
		}

		[Tools.Param("#TcSql_DP#\\BOM_Datasets_Precise.sql", "", "Full path to .sql script to read Bom_Datasets for IR's from TC.DB.\r\n#Hint: Optional for SubAction:\r\n -DS_of_IR \r\n#Hint: if files = '' then NO BOM_Dataset Data will be extracted from TC.DB")]
		public string BOM_Datasets_SQL_DPNE
		{
			get { return _BOM_Datasets_SQL_DPNE; }
			set { _BOM_Datasets_SQL_DPNE = value; }
		}

		[Tools.Param("#JobRoot_DP#\\BOM_Datasets_Precise.xml", "", "Full path to .xml data file containing BOM Data of IR's.\r\n#Hint: Optional for SubAction:\r\n -DS_of_IR \r\n#Hint: Required if -BOM_Datasets_SQL_DPNE is used.")]
		public string BOM_Datasets_XML_DPNE
		{
			get { return _BOM_Datasets_XML_DPNE; }
			set { _BOM_Datasets_XML_DPNE = value; }
		}

		[Tools.Param("#JobRoot_DP#\\TcExtractedData.xml", "#JobRoot_DP#\\to\\the\\resultfile.xml", "Required: The .xml file where the extracted TC data are written into.")]
		public string ResultFile_DPNE
		{
			get { return _ResultFile_DPNE; }
			set { _ResultFile_DPNE = value; }
		}

		[Tools.Param("", "pre / post", "defines if the extract Data are pre or post Data of process.")]
		public string BOMs_eXtract_prePost
		{
			get { return _BOMs_eXtract_prePost; }
			set { _BOMs_eXtract_prePost = value; }
        }

        [Tools.Param("", "refile%", "#Required: for SubAction:  -UsersDefVolCurSubDirFileCount\r\nUsersName to get UsersDefVolCurSubDirFileCount #Doc: Parameter supports sql 'like' wildards")]
        public string para_like_PUSER_ID
        {
            get { return _para_like_PUSER_ID; }
            set { _para_like_PUSER_ID = value; }
        }

        [Tools.Param("-1", "36200", "#Required: for SubAction: -RevokeGrand\r\nDefines limit of max files containd in users default volume's sub dir")]
        public string RevokeGrand_RunIfMoreThenMaxFilesInDir
		{
			get { return _RevokeGrand_RunIfMoreThenMaxFilesInDir; }
			set { _RevokeGrand_RunIfMoreThenMaxFilesInDir = value; }
        }

        [Tools.Param("", @"S:\PLMShare\JobManagerV3\10-JobScripts\VolumeRevokeGrand\VolumeRevokeGrant.cmd", "#Required: for SubAction: -RevokeGrand" + "fullpath to customers RevokeGrand.cmd command file.")]
        public string RevokeGrand_cmd_DPNE
        {
            get { return _RevokeGrand_cmd_DPNE; }
            set { _RevokeGrand_cmd_DPNE = value; }
        }

        /// <summary>
        /// The attribute default of 600000 ms equals 600 s, which is 10 minutes.
        /// </summary>
        [Tools.Param(600000, "10000", "#Optional: for SubAction: -RevokeGrand\r\nmax duration in milSec to run a Grand Revoke Process via Script: (-RevokeGrand_cmd_DPNE ..) #New 17.06.2014")]
        public int RevokeGrand_RunMaxDuration_mSec
        {
            get { return _RevokeGrand_RunMaxDuration_mSec; }
            set { _RevokeGrand_RunMaxDuration_mSec = value; }
        }

        [Tools.Param("", "c:\\temp\\ResultFile1.xml", "Result file 1 for TC Object Compare")]
        public string ResultFile1_DPNE
        {
            get { return _ResultFile1_DPNE; }
            set { _ResultFile1_DPNE = value; }
        }
        [Tools.Param("", "c:\\temp\\ResultFile2.xml", "Result file 2 for TC Object Compare")]
        public string ResultFile2_DPNE
        {
            get { return _ResultFile2_DPNE; }
            set { _ResultFile2_DPNE = value; }
        }

        [Tools.Param("", "* pre/post", "defines if the extracted data are pre or post data.", null, DisplayName = "90 extract 'pre' or 'post' data")]
        public string extract_PrePost
        {
            get { return _extract_PrePost; }
            set { _extract_PrePost = value; }
        }

        public ExtractMethodEnum ExtractMethod_Enum
        {
            get {
                // Any value containing "post", in any case, selects post; everything else selects
                // pre. This reads extract_PrePost, falling back to BOMs_eXtract_prePost when it is
                // empty, and throws if the option read is null.
                string prePost = string.IsNullOrEmpty(this.extract_PrePost) ? this.BOMs_eXtract_prePost : this.extract_PrePost;
                // Example: "* pre/post", the sample text from the attribute, lowercases to a
                // string that contains "post", so it selects post; "PRE" selects pre.
                return prePost.ToLower().Contains("post") ? ExtractMethodEnum.post : ExtractMethodEnum.pre;
            }
        }
        [Tools.Param("ON", "ON/OFF", "if 'ON' BOM data will be eXtracted [#New: 3.1457;14.03.2018;K.Dor]", null, DisplayName = "01-BOMData extract")]
        public string BOMDataExtract
        {
          get { return _BOMDataExtract; }
          set { _BOMDataExtract = value; }
        }
        /// <summary>
        /// Typed view of BOMDataExtract, converted by JF_Tools.TxtToBool in its ON/OFF mode. The
        /// attribute default for the raw text is "ON".
        /// </summary>
        public bool BOMDataExtract_ON
        {
            get {
                return  VALSALOR.Tools.JF_Tools.TxtToBool(this.BOMDataExtract, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.OnOff, false);
            }
        }

        [Tools.Param("ON", "ON/OFF", "if 'ON' NamedRefData will be eXtracted [#New: 3.1457;14.03.2018;K.Dor]", null, DisplayName = "02-NamedRefData extract")]
        public string NamedRefDataExtract
        {
          get { return _NamedRefDataExtract; }
          set { _NamedRefDataExtract = value; }
        }
        /// <summary>
        /// Typed view of NamedRefDataExtract, converted the same way as BOMDataExtract_ON.
        /// </summary>
        public bool NamedRefDataExtract_ON
        {
            get {
                return  VALSALOR.Tools.JF_Tools.TxtToBool(this.NamedRefDataExtract, VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.OnOff, false);
            }
        }
        
        [Tools.Param(false, "true|false", "defines if the ir of ds should be printed or not in the console window")]
        public bool noPrint
        {
          get { return _noPrint; }
          set { _noPrint = value; }
        }

        [Tools.Param(false, "true|false", "defines if the datasets should also be extracted from the database or not")]
        public bool noDataSets
        {
          get { return _noDataSets; }
          set { _noDataSets = value; }
        }


    }
}
