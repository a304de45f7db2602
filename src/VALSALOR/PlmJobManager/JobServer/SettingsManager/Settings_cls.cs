/*
 * Holds the job server's settings, customer licence and placeholder values, and runs SQL setup and
 * maintenance scripts through SQLCMD. A single instance is shared through a named Unity
 * registration and loaded in order: server settings from the command-line XML path first, then the
 * licence, whose file path depends on the customer short name inside those settings. Licence data
 * comes from its own XML file or, failing that, from licence elements in the settings file, and is
 * then mirrored into the server settings. The database methods read script list files that may
 * include other lists, and run each listed script by writing a temporary batch file that calls
 * SQLCMD.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.VisualBasic;
using System.Security.Permissions;
using VALSALOR.Tools;
using static VALSALOR.Tools.JF_ToolsFile;
using static VALSALOR.Tools.JF_ErrHandler_cls;
using static VALSALOR.Tools.JF_Unity;
using Microsoft.VisualBasic.CompilerServices;
using Unity;

namespace VALSALOR.PlmJobManager.JobServer.SettingsManager
{
    /// <summary>
    /// One instance is meant to be created, registered with SetToUnity, and fetched everywhere else
    /// with GetFromUnity so that all callers see the same loaded state.
    /// </summary>
    public class Settings_cls
    {
        /// <summary>
        /// One static logger for the class; LicenceXML_DPNE and DataBaseSetup_TSQL_ExecuteDo log
        /// the paths they resolve or run at debug level.
        /// </summary>
        private static NLog.Logger Debug_NLog = NLog.LogManager.GetCurrentClassLogger();

        private GeneralApplSettings_cls GeneralApplSettings_lp;
        private MyAppl_ServerSettings_cls ServerSettings_lp;
        private Licence_cls CustomerLicence_lp;
        private GitterVar_cls GitterVar_lp;
        private JF_ObjectSerialization_cls JF_ObjSer;
        /// <summary>
        /// Code page 1252 is used for every XML read and write here, and the generated batch file
        /// switches its console to the same code page with CHCP 1252.
        /// </summary>
        private System.Text.Encoding TextEncoding;

        // cached result of the licence file search in LicenceXML_DPNE
        private string CustomerLicenceExe_DirLast = "";
        /// <summary>
        /// Holds the customer short name that the cached licence path belongs to, not a directory;
        /// LicenceXML_DPNE compares it case-insensitively against the current short name.
        /// </summary>
        private string CustomerLicenceBase_DirLast = "";
        /// <summary>
        /// Set only in the else-if branch of LicenceXML_DPNE; together with the name above it lets
        /// that getter skip the file search.
        /// </summary>
        private bool CustomerLicenceFound_Last = false;

        /// <summary>
        /// Every member is created up front, so the properties are non-null before any load, and
        /// ServerSettings_load_Result already holds a result object before the first
        /// ServerSettings_Load.
        /// </summary>
        public Settings_cls()
        {
            GeneralApplSettings_lp = new GeneralApplSettings_cls();
            ServerSettings_lp = new MyAppl_ServerSettings_cls(true);
            CustomerLicence_lp = new Licence_cls(true);
            GitterVar_lp = new GitterVar_cls();
            JF_ObjSer = new JF_ObjectSerialization_cls();
            TextEncoding = System.Text.Encoding.GetEncoding(1252);
            ServerSettings_load_Result = new JF_Return_cls(false);
        }

        /// <summary>
        /// Resolves the instance registered under the name MyAppl_Settings, so SetToUnity must run
        /// first; any resolve failure is rethrown as a new exception with the original as inner
        /// exception.
        /// </summary>
        public static Settings_cls GetFromUnity()
        {
            Settings_cls myClass;
            try
            {
                myClass = JF_Unity.Resolve<Settings_cls>(JF_Unity.GetUnityContainer(), "MyAppl_Settings");
            }
            catch (Exception ex)
            {
                throw new Exception("Es wurde keine globale Instanz des Typs [" + typeof(Settings_cls).Name + "] in Unity unter dem Namen [MyAppl_Settings] gefunden", ex);
            }

            return myClass;
        }

        /// <summary>
        /// Registers the given instance under the fixed name MyAppl_Settings that GetFromUnity
        /// looks up; registration errors are wrapped the same way.
        /// </summary>
        public static void SetToUnity(Settings_cls   settings)
        {
            try
            {
                JF_Unity.RegisterInstance<Settings_cls>(JF_Unity.GetUnityContainer(), "MyAppl_Settings", settings);
            }
            catch (Exception ex)
            {
                throw new Exception("Es konnte keine globale Instanz des Typs [" + typeof(Settings_cls).Name + "] unter dem Namen [MyAppl_Settings] in Unity hinterlegt werden", ex);
            }
        }

        // PROPERTIES ---------
        public GeneralApplSettings_cls GeneralApplSettings
        {
            get
            {
                return GeneralApplSettings_lp;
            }
            set
            {
                GeneralApplSettings_lp = value;
            }
        }

        public MyAppl_ServerSettings_cls ServerSettings
        {
            get
            {
                return ServerSettings_lp;
            }
            set
            {
                ServerSettings_lp = value;
            }
        }

        public Licence_cls CustomerLicence
        {
            get
            {
                return CustomerLicence_lp;
            }
            set
            {
                CustomerLicence_lp = value;
            }
        }

        public GitterVar_cls GitterVar
        {
            get
            {
                return GitterVar_lp;
            }
            set
            {
                GitterVar_lp = value;
            }
        }



        /// <summary>
        /// Receives the serializer's result after ServerSettings_Load and again after
        /// LicenceDataLoad, so after AllSettings_Load it describes the licence read, not the
        /// settings read.
        /// </summary>
        public JF_Return_cls ServerSettings_load_Result { get; set; }


        // End PROPERTIES ----

        public bool ServerSettings_Save()
        {
            // Serializes the whole ServerSettings object to the path given on the command line;
            // the return value is false whatever the write does.
            JF_ObjSer.WriteToXML_DPNE(ServerSettings, GlobalInststances.MyAppl_CmdArgs.ServerSettingsXML_DPNE, TextEncoding);

            return false;
        }




        /// <summary>
        /// Resolves the licence file path and caches it in CustomerLicenceExe_DirLast, so each call
        /// can change the cached path as a side effect.
        /// </summary>
        public string LicenceXML_DPNE
        {
            get
            {
                bool wkbSetting;
                // The search is skipped only when an earlier pass set the found flag and the
                // stored short name still equals the current one ignoring case; after a customer
                // change, e.g. ABC to XYZ, the path is searched again.
                wkbSetting = CustomerLicenceFound_Last & (Operators.CompareString(CustomerLicenceBase_DirLast, ServerSettings.Licence_Customer_NameShort, true) == 0);
                if (wkbSetting == false)
                {
                    // The environment variable JobMgr_LicenceXML_DPNE takes priority over every
                    // path derived from the settings file.
                    string wks_DPNE_env = Environment.GetEnvironmentVariable("JobMgr_LicenceXML_DPNE");
                    if (wks_DPNE_env != null)
                    {
                        // overwrite CustomerLicenceExe_DirLast with file from environment
                        CustomerLicenceExe_DirLast = wks_DPNE_env;
                        Debug_NLog.Debug("LicenceXML_DPNE read from env:[JobMgr_LicenceXML_DPNE]");
                    }
                    else
                    {
                        // Path ist excusive set with ServerSettingsXML_DPNE
                        if (Operators.CompareString(GlobalInststances.MyAppl_CmdArgs.ServerSettingsXML_DPNE,"",true) !=0)
                        {
                            CustomerLicenceExe_DirLast = ParsePath_DP(GlobalInststances.MyAppl_CmdArgs.ServerSettingsXML_DPNE);
                            // Example: settings at C:\Jm\01-BinServer\Settings.xml with short name
                            // ABC give C:\Jm\01-BinServer\JobMangerV3_Licence-ABC.xml.
                            CustomerLicenceExe_DirLast = Path.Combine(CustomerLicenceExe_DirLast, "JobMangerV3_Licence-" + ServerSettings.Licence_Customer_NameShort + ".xml");

                            if (File.Exists(CustomerLicenceExe_DirLast) == false)
                            {
                                // When the file named after the customer does not exist, the path
                                // is rewritten with ParsePath_PTopReplace using the folder name
                                // 01-BinServer.Custom.
                                CustomerLicenceExe_DirLast = JF_ToolsFile.ParsePath_PTopReplace(CustomerLicenceExe_DirLast, "01-BinServer.Custom");
                                if (File.Exists(CustomerLicenceExe_DirLast))
                                {
                                    // When the rewritten file exists, the first
                                    // JobMangerV3_Licence*.xml found under its directory is taken,
                                    // which may belong to any customer name.
                                    CustomerLicenceExe_DirLast = JF_ToolsFile.FileFindFirstFileInSubDir(JF_ToolsFile.ParsePath_DP(CustomerLicenceExe_DirLast), "JobMangerV3_Licence*.xml");
                                }
                            }

                            
                        }
                        else if (File.Exists(CustomerLicenceExe_DirLast))
                        {
                            CustomerLicenceFound_Last = true;
                            this.CustomerLicenceBase_DirLast = this.ServerSettings.Licence_Customer_NameShort;
                        }
                    }
                }
                // The getter always returns the cached field, which keeps its previous value when
                // no branch above assigns it.
                Debug_NLog.Debug(string.Format("LicenceXML_DPNE:[{0}]", CustomerLicenceExe_DirLast));
                return this.CustomerLicenceExe_DirLast;
            }
        }

        /// <summary>
        /// Shows a save dialog starting in the licence directory and writes CustomerLicence only
        /// when the user confirms with OK; cancelling writes nothing, and the result is false
        /// either way.
        /// </summary>
        public bool LicenceData_Save()
        {
            SaveFileDialog fileDialog;
            fileDialog = new SaveFileDialog();
            // Each read of LicenceXML_DPNE may rerun the search, so the directory and the file
            // name here come from two separate evaluations.
            fileDialog.InitialDirectory = ParsePath_DP(this.LicenceXML_DPNE);
            fileDialog.FileName = this.LicenceXML_DPNE;

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                JF_ObjSer.WriteToXML_DPNE(this.CustomerLicence, fileDialog.FileName, TextEncoding);
            }

            return false;
        }

        /// <summary>
        /// Loads from the settings path given on the command line.
        /// </summary>
        public bool ServerSettings_Load()
        {
            return ServerSettings_Load(GlobalInststances.MyAppl_CmdArgs.ServerSettingsXML_DPNE);
        }

   
        /// <summary>
        /// Loads the licence from the resolved path and allows the fallback to the settings file.
        /// </summary>
        public bool LicenceDataLoad()
        {
            return LicenceDataLoad(LicenceXML_DPNE,true);
        }

        /// <summary>
        /// The setLicenceXmlFile parameter is not read in the body; the result is true only when
        /// the serializer reports ResultIsEverythingOk.
        /// </summary>
        public bool ServerSettings_Load(string ServerSettingsXML_DPNE_p, bool setLicenceXmlFile = true)
        {
            // Replaces the whole ServerSettings object with the read result, so references to the
            // old object held elsewhere no longer see the loaded values.
            ServerSettings = JF_ObjSer.ReadFromXML_DPNE <MyAppl_ServerSettings_cls>(ServerSettingsXML_DPNE_p, TextEncoding);
            ServerSettings_load_Result= JF_ObjSer.ReturnValues;

            return this.ServerSettings_load_Result.ResultIsEverythingOk ? true : false;
        }



        /// <summary>
        /// Loads the licence data from a file.
        /// </summary>
        /// <param name="tryLoadFromSettingsFile_p"> sets CustomerLicence =new if false and loads licence data from SettingsData.xml (=jobMgr server_Settings_XML) </param>
        public bool LicenceDataLoad(string LicenceXML_DPNE_p, bool tryLoadFromSettingsFile_p = true)
        {
            Licence_cls myLicence = JF_ObjSer.ReadFromXML_DPNE<Licence_cls>(LicenceXML_DPNE_p, TextEncoding);
            if (myLicence == null)
            {
                if (tryLoadFromSettingsFile_p)
                {
                    // Reset licence data
                    this.CustomerLicence = new Licence_cls();
                    // The fallback reads the settings file path from the command line, not
                    // LicenceXML_DPNE_p.
                    ReadLicenceSettingsFromSettingsFile();
                }
            }
            else
            {
                // Overwrite licence settings
                this.CustomerLicence = myLicence;
                // These five fields are copied so that ServerSettings, which is what
                // ServerSettings_Save writes, carries the licence values that were loaded.
                ServerSettings.Licence_ConCurrentJobClients = CustomerLicence.Licence_ConCurrentJobClients;
                ServerSettings.Licence_Customer_NameFull = CustomerLicence.Licence_Customer_NameFull;
                ServerSettings.Licence_Customer_NameShort = CustomerLicence.Licence_Customer_NameShort;
                ServerSettings.Licence_Key = CustomerLicence.Licence_Key;
                ServerSettings.Licence_validUntil_Date = CustomerLicence.Licence_validUntil_Date;
            }

            // The result always comes from the serializer's licence read; the XML fallback does
            // not touch the serializer, so a successful fallback still yields the failed read's
            // result.
            ServerSettings_load_Result = JF_ObjSer.ReturnValues;
            return this.ServerSettings_load_Result.ResultIsEverythingOk ? true : false;
        }

        /// <summary>
        /// Loads the licence info from the MainSettings.xml
        /// </summary>
        private void ReadLicenceSettingsFromSettingsFile()
        {
            try
            {
                XmlDocument myXML = new XmlDocument();
                // Setting the resolver to null stops the document from loading external DTDs or
                // entities while parsing the settings file.
                myXML.XmlResolver = null;
                myXML.Load(GlobalInststances.MyAppl_CmdArgs.ServerSettingsXML_DPNE);

                XmlElement root = myXML.DocumentElement;

                // Each lookup takes a direct child of the root element by name; a missing element
                // returns null and leaves that licence field unchanged.
                XmlNode myXN_Licence_Customer_NameShort = root.SelectSingleNode("Licence_Customer_NameShort");
                XmlNode myXN_Licence_Customer_NameFull = root.SelectSingleNode("Licence_Customer_NameFull");
                XmlNode myXN_Licence_ConCurrentJobClients = root.SelectSingleNode("Licence_ConCurrentJobClients");
                XmlNode myXN_Licence_validUntil_Date = root.SelectSingleNode("Licence_validUntil_Date");
                XmlNode myXN_Licence_Key = root.SelectSingleNode("Licence_Key");

                if ((myXN_Licence_Customer_NameShort != null) && (myXN_Licence_Customer_NameShort.InnerText != null))
                    CustomerLicence.Licence_Customer_NameShort = myXN_Licence_Customer_NameShort.InnerText;
                if ((myXN_Licence_Customer_NameFull != null) && (myXN_Licence_Customer_NameFull.InnerText != null))
                    CustomerLicence.Licence_Customer_NameFull = myXN_Licence_Customer_NameFull.InnerText;
                if ((myXN_Licence_ConCurrentJobClients != null) && (myXN_Licence_ConCurrentJobClients.InnerText != null))
                {
                    int wkConCurrentJobClients = CustomerLicence.Licence_ConCurrentJobClients;
                    // TryParse overwrites the output even on failure, so the pre-filled value is
                    // not kept; non-numeric text such as abc gives 0.
                    bool wkParsed = Int32.TryParse(myXN_Licence_ConCurrentJobClients.InnerText, out wkConCurrentJobClients);
                    CustomerLicence.Licence_ConCurrentJobClients = wkConCurrentJobClients;
                    if (!wkParsed)
                        CustomerLicence.Licence_ConCurrentJobClients = 0;
                }
                if ((myXN_Licence_validUntil_Date != null) && (myXN_Licence_validUntil_Date.InnerText != null))
                {
                    DateTime wkValidUntil = CustomerLicence.Licence_validUntil_Date;
                    // Parsing uses the current culture's date formats; text that does not parse
                    // sets the date to DateTime.MinValue.
                    bool wkParsed = DateTime.TryParse(myXN_Licence_validUntil_Date.InnerText, out wkValidUntil);
                    CustomerLicence.Licence_validUntil_Date = wkValidUntil;
                    if (!wkParsed)
                        CustomerLicence.Licence_validUntil_Date = DateTime.MinValue;
                }
                if ((myXN_Licence_Key != null) && (myXN_Licence_Key.InnerText != null))
                {
                    CustomerLicence.Licence_Key = myXN_Licence_Key.InnerText;
                    // The flag is set only when a Licence_Key element exists, even if its text is
                    // empty.
                    CustomerLicence.LicenceTakenFromSettingsFile = true;    // We need this marker so that we can check if we have to save also the licence key to SettingsData.xml or not
                }
            }
            catch (Exception ex)
            {
                // We might run into an error because we have to load settings first before we know the licence key
                // So just ignore the Error
            }
        }

        /// <summary>
        /// Writes only the server settings, which also carry the licence fields copied by
        /// LicenceDataLoad; the result is false on every path.
        /// </summary>
        public bool AllSettings_Save()
        {
            // Has to be saved because we might have updated some of the job client settings to the job server settings if got changed while server was running
            ServerSettings_Save();
            //-------
            return false;
        }

        /// <summary>
        /// Order matters: the licence path is built from Licence_Customer_NameShort, which is only
        /// present after the server settings are loaded. The outcome is left in
        /// ServerSettings_load_Result, not in the returned value.
        /// </summary>
        public bool AllSettings_Load()
        {
            ServerSettings_Load();
            LicenceDataLoad();
            return false;
        }





        /// <summary>
        /// Copies the server settings file to the client path, overwriting it; ReturnString holds
        /// the target on success and Ex holds the exception on failure, and a missing source sets
        /// neither.
        /// </summary>
        public JF_Return_cls JobClientSettingsXML_Create()
        {
            JF_Return_cls ff=new JF_Return_cls();

            if (File.Exists(GlobalInststances.MyAppl_CmdArgs.ServerSettingsXML_DPNE))
            {
                try
                {
                    File.Copy(GlobalInststances.MyAppl_CmdArgs.ServerSettingsXML_DPNE, GlobalInststances.MyAppl_CmdArgs.ClientSettingsXML_DPNE, true);
                    ff.ReturnString=GlobalInststances.MyAppl_CmdArgs.ClientSettingsXML_DPNE;
                }
                catch (Exception ex)
                {
                    ff.Ex = ex;
                }
            }
            return ff;
        }


        public string JobClinetLicenceXML_DPNE
        {
            // Derives the client path by text replacement, e.g. C:\Jm\01-BinServer\Lic.xml becomes
            // C:\Jm\02-BinClient\Lic.xml; a path without 01-BinServer comes back unchanged.
            get { return this.LicenceXML_DPNE.Replace("01-BinServer", "02-BinClient"); }
        }


        /// <summary>
        /// Works like JobClientSettingsXML_Create, with the licence file as source and
        /// JobClinetLicenceXML_DPNE as target.
        /// </summary>
        public JF_Return_cls JobClientLicenceXML_Create()
        {
            JF_Return_cls ff = new JF_Return_cls();

            if (File.Exists(this.LicenceXML_DPNE))
            {
                try
                {
                    File.Copy(this.LicenceXML_DPNE, JobClinetLicenceXML_DPNE, true);
                    ff.ReturnString = JobClinetLicenceXML_DPNE;
                }
                catch (Exception ex)
                {
                    ff.Ex = ex;
                }
            }
            return ff;
        }

        /// <summary>
        /// Runs every script named in the list files matching SqlListe_NE_p, a comma-separated list
        /// of names or wildcards in SqlListe_DP_p, and stops at the first result that is not ok.
        /// </summary>
        public async Task<JF_Return_cls> ApplSQLScriptList_ReadAndExecuteContainingSQLScripts(String SqlListe_DP_p, String SqlListe_NE_p, MsgBoxResult ContinueAfterTsqlExcute_p, SqlExcuteMethode_Enum SqlExcuteMethode_p = SqlExcuteMethode_Enum.TSQLCmdCall_Visible)
        {
            var myReturn = new JF_Return_cls();
            string myCurrentTSQL = "";
            if (Operators.CompareString(SqlListe_NE_p, "", true) != 0)
            {
                // Only the top level of the directory is searched; a null result shows an error
                // box and returns a fresh default result.
                ReadOnlyCollection<string> files = FileFindAllFilesInSubDir(SqlListe_DP_p, SqlListe_NE_p.Split(','), Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
                if (files == null)
                {
                    JF_ErrHandler_cls.MyAppl_ErrorMsgbox_Show("ERR DataBaseSetup cannot execute SQL script\r\nno Script[s] found in:\r\n" + Path.Combine(SettingsAccess.MyAppl_Settings.ServerSettings.BinServer_Resources_JobMgrSQL_DP, SqlListe_NE_p), JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0101_FileNotFound);
                    return myReturn;
                }

                foreach (var item in files)
                {
                    var myApplSQLScriptList = new JF_ToolsFile.JF_FileProcessing_cls(item);
                    myApplSQLScriptList.FileReadAllText();
                    // Lines are taken from the property that already drops empty and commented-out
                    // lines, so only include lines and script names get here.
                    foreach (string Line in myApplSQLScriptList.ListOfString_LinesWithOutEmptyOrCommentOut_TextLines)
                    {
                        if (Line.StartsWith("Include:"))
                        {
                            // Example: "Include:\tOther-List.txt ; note" becomes Other-List.txt;
                            // the nested list is looked up in the same directory and its result
                            // decides whether processing continues.
                            string ContainingApplSQLScriptList = Line.Replace("Include:", "").Replace("\t", " ").Split(';')[0].Trim();
                            myReturn = await ApplSQLScriptList_ReadAndExecuteContainingSQLScripts(SqlListe_DP_p, ContainingApplSQLScriptList, ContinueAfterTsqlExcute_p, SqlExcuteMethode_p);
                        }
                        else
                        {
                            string wkLine = Line.Replace("\t", " ").Split(';')[0].Trim();
                            // A script line is resolved relative to the directory of the list file
                            // that names it, after the text from the first semicolon is cut off.
                            myCurrentTSQL = Path.Combine(ParsePath_DP(item), wkLine.Trim());
                            myReturn = await DataBaseSetup_TSQL_ExecuteDo(myCurrentTSQL, ContinueAfterTsqlExcute_p);
                        }
                        if (myReturn.ResultIsEverythingOk == false)
                            return myReturn;
                    }
                }
            }
            else
            {
                // With an empty list name the empty script path reaches
                // DataBaseSetup_TSQL_ExecuteDo, which reports it as a file-not-found result.
                myReturn = await DataBaseSetup_TSQL_ExecuteDo(myCurrentTSQL, ContinueAfterTsqlExcute_p);
            }
            return myReturn;

        }
        /// <summary>
        /// Find and execute a sql script
        /// </summary>
        /// <param name="TSQLScriptSearchWildCard_NE"> Wildcard to find script in directory JobMerg\resources\JobMgrSql</param>
        public async Task<JF_Return_cls> DataBaseSetup_TSQLSearch_and_Execute(String TSQLScriptSearchWildCard_NE, string TSQLScriptFile_DPNE, MsgBoxResult ContinueAfterSqlExcute_p)
        {
            var myReturn = new JF_Return_cls();
            // define script file to run
            if (Operators.CompareString(TSQLScriptSearchWildCard_NE, "", true) != 0)
            {
                ReadOnlyCollection<string> files = FileFindAllFilesInSubDir(SettingsAccess.MyAppl_Settings.ServerSettings.BinServer_Resources_JobMgrSQL_DP, TSQLScriptSearchWildCard_NE.Split(','), Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
                if (files == null)
                {
                    JF_ErrHandler_cls.MyAppl_ErrorMsgbox_Show("Err-DataBaseSetup cannot execute TSQL script\r\nno Script[s] found in:\r\n" + Path.Combine(SettingsAccess.MyAppl_Settings.ServerSettings.BinServer_Resources_JobMgrSQL_DP, TSQLScriptSearchWildCard_NE), JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0101_FileNotFound);
                    return myReturn;
                }

                foreach (var item in files)
                {
                    myReturn = await DataBaseSetup_TSQL_ExecuteDo(item, ContinueAfterSqlExcute_p);
                    // Both flags are evaluated with the non-short-circuit OR; the loop ends at the
                    // first script whose result has either flag set.
                    if (myReturn.ExUp | myReturn.ErrUp)
                        break;
                }
            }
            else
            {
                myReturn = await DataBaseSetup_TSQL_ExecuteDo(TSQLScriptFile_DPNE, ContinueAfterSqlExcute_p);
            }
            return myReturn;
        }
        /// <summary>
        /// Read a TSql Script and execute with cmd SQLCMD
        /// </summary>
        /// <param name="TSQLScriptFile_DPNE_p">full sql script filepath</param>
        /// <param name="ContinueAfterSqlExcute_p">chose next steps</param>
        public async Task<JF_Return_cls> DataBaseSetup_TSQL_ExecuteDo(String TSQLScriptFile_DPNE_p, MsgBoxResult ContinueAfterSqlExcute_p)
        {
            var myReturn = new JF_Return_cls();
            var wkFilePrep = new JF_ToolsFile.JF_FileProcessing_cls("");

            // A missing script returns at once with an error message and code; no error box is
            // shown here, so callers must check the result.
            if (!File.Exists(TSQLScriptFile_DPNE_p))
            {
                myReturn.ErrMsg = "ERR: DataBaseSetup cannot execute SQL script\r\nSQL Script not found:\r\n" + TSQLScriptFile_DPNE_p;
                myReturn.ErrMsg_enum = JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0101_FileNotFound;
                return myReturn;
            }
            else
            {
                // The script is first passed through GitterVar's placeholder replacement, and the
                // returned string, not the original path, is what SQLCMD receives with -i.
                string myVar = this.GitterVar_lp.Replace_inTextFile_toNewTextFile(TSQLScriptFile_DPNE_p, "");

                //---prepare TSQL call File in TempDir
                wkFilePrep.FileDef.File_DPNE = Path.Combine(SettingsAccess.MyAppl_Settings.ServerSettings.get_Dir_DataRoot_JobServerLocalTemp_DP((UInt16)SettingsAccess.MyAppl_Settings.ServerSettings.JobServer_TcpPeerPort), VALSALOR.Tools.JF_ToolsFile.ParsePath_N(Path.GetTempFileName()) + ".cmd");

                //----
                string myFile_SQLCMD = "SQLCMD.EXE";
                // SQLCMD.EXE is searched on the PATH; an empty result ends the method with an
                // error before any batch file is written.
                string myVarEidt = JF_ToolsFile.FileFindInPath(myFile_SQLCMD, "");
                if (Operators.CompareString(myVarEidt, "", true) == 0)
                {
                    myReturn.ErrMsg = string.Format("cannot execute SQL Script because '{0}' not installed or not found on this computer.{1}{1}Please check computer software installation.{1} -! SQL Server SQLCMD.exe component is required. !-", myFile_SQLCMD, "\r\n");
                    myReturn.ErrMsg_enum = JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException; myReturn.ReturnBol = false;
                    return myReturn;
                }
                else
                {
                    wkFilePrep.ListOfString_AddString("@Echo off");
                    wkFilePrep.ListOfString_AddString("@cls");
                    wkFilePrep.ListOfString_AddString("@color A0");
                    wkFilePrep.ListOfString_AddString("@CHCP 1252");
                    wkFilePrep.ListOfString_AddString("REM +++ script is autocreated by " + GlobalInststances.MyAppl_TitleShort + " " + GlobalInststances.MyAppl_Ver + " +++");
                    wkFilePrep.ListOfString_AddString("set sqlJobMDB_txt=on JobMgr Database..............: " + SettingsAccess.MyAppl_Settings.ServerSettings.MSSQL_DB_Name);
                    wkFilePrep.ListOfString_AddString("set sqlScript_txt=execute SQL Script..............: " + JF_ToolsFile.ParsePath_NE(TSQLScriptFile_DPNE_p));
                    wkFilePrep.ListOfString_AddString("set titeleTxt=JobMgr.sql:[" + JF_ToolsFile.ParsePath_NE(TSQLScriptFile_DPNE_p) + "]");
                    wkFilePrep.ListOfString_AddString("title %titeleTxt%");
                    wkFilePrep.ListOfString_AddString("Echo " + Strings.StrDup(90, '*'));
                    wkFilePrep.ListOfString_AddString("Echo Start...........................: %Date% %time:~0,8%");
                    wkFilePrep.ListOfString_AddString("Echo %sqlJobMDB_txt%");
                    wkFilePrep.ListOfString_AddString("Echo %sqlScript_txt%");
                    wkFilePrep.ListOfString_AddString("Echo " + Strings.StrDup(90, '*'));
                    string wkResource2Execute = myVar;
                    // The connection arguments come verbatim from MSSQL_CMDSQL_DBConnectionString,
                    // and -w 256 sets the output line width to 256 characters.
                    wkFilePrep.ListOfString_AddString("call " + "\"" + myVarEidt + "\" " + SettingsAccess.MyAppl_Settings.ServerSettings.MSSQL_CMDSQL_DBConnectionString + " -i " + "\"" + wkResource2Execute + "\" -w 256");
                    // The colour change marks the end of the run in the console window, after the
                    // green start colour set earlier.
                    wkFilePrep.ListOfString_AddString("color E0");
                    wkFilePrep.ListOfString_AddString("Echo.");
                    wkFilePrep.ListOfString_AddString("Echo " + Strings.StrDup(90, '*'));
                    wkFilePrep.ListOfString_AddString("Echo End.............................: %Date% %time:~0,8%");
                    wkFilePrep.ListOfString_AddString("Echo %sqlJobMDB_txt%");
                    wkFilePrep.ListOfString_AddString("Echo %sqlScript_txt%");
                    wkFilePrep.ListOfString_AddString("Echo " + Strings.StrDup(90, '*'));
                    // For No the window pauses for a key press, and since the shell call waits for
                    // the process, the method does not return until the user closes it.
                    if (ContinueAfterSqlExcute_p == MsgBoxResult.No)
                        wkFilePrep.ListOfString_AddString("pause");
                }

                //---execute SQLCMD
                try
                {
                    // create temp call cmd-file for sqlcmd
                    JF_ToolsFile.DirCreate(wkFilePrep.FileDef.File_DP);
                    wkFilePrep.FileWriteAllText(true);
                    Debug_NLog.Debug("CMD toRun: {0}", wkFilePrep.FileDef.File_DPNE);
                    // DoEvents lets the UI process pending messages before and after the blocking
                    // wait.
                    System.Windows.Forms.Application.DoEvents();
                    // Wait true with timeout -1 waits for the batch process without a time limit;
                    // Task.Run keeps that wait off the calling thread.
                    await Task.Run(() => Interaction.Shell(wkFilePrep.FileDef.File_DPNE, AppWinStyle.NormalFocus, true, -1));
                    System.Windows.Forms.Application.DoEvents();
                    // True reports that the batch process ran and exited; SQLCMD's own exit code
                    // is not read.
                    myReturn.ReturnBol = true;

                }
                catch (Exception ex)
                {
                    myReturn.ReturnBol = false;
                    myReturn.Ex = ex;
                    myReturn.ExUp = true;
                    JF_ErrHandler_cls.MyAppl_ExceptionMsgbox_Show("TSQL script execute", ex, JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0001_NotSpec);
                }
                // The batch file is deleted after both success and failure of the shell call.
                JF_ToolsFile.FileDelete(wkFilePrep.FileDef.File_DPNE);
            }
            return myReturn;
        }

        // DataBaseSetup_11_DataBaseCreateNew : only Create new JobMgr Datenbase (no changes to already existing one)
        public async Task<JF_Return_cls> DataBaseSetup_11_DataBaseCreateNew(MsgBoxResult ContinueAfterSqlExcute_p)
        {
            var myReturn = new JF_Return_cls();
            myReturn = await ApplSQLScriptList_ReadAndExecuteContainingSQLScripts(SettingsAccess.MyAppl_Settings.ServerSettings.BinServer_Resources_JobMgrSQL_DP, "DataBaseSetup_11_DataBaseCreateNew-ApplSQLScriptList.txt", ContinueAfterSqlExcute_p);

            return myReturn;
        }

        // DataBaseSetup_12_TablesCreateUpdate
        //  data-tables (JobMgr_11_DataTableCreate), JobMgrObjects (JobMgrObjectsStructure_11_DataTableCreate)
        //  ResultTables (JobMgr_12_ResultTableCreate),JobMgrObjects (JobMgrObjectsStructure_12_ResultTableCreate), 
        //  SetupTables  (JobMgr_13_SetupTableCreate, OverviewTables (JFTSql_20_PublicProcedures)
        public async Task<JF_Return_cls> DataBaseSetup_12_TablesCreateUpdate(MsgBoxResult ContinueAfterSqlExcute_p)
        {
            var myReturn = new JF_Return_cls();
            myReturn = await ApplSQLScriptList_ReadAndExecuteContainingSQLScripts(SettingsAccess.MyAppl_Settings.ServerSettings.BinServer_Resources_JobMgrSQL_DP, "DataBaseSetup_12_TablesCreateUpdate-ApplSQLScriptList.txt", ContinueAfterSqlExcute_p);
           
            return myReturn;
        }

        // DataBaseSetup_13_ProceduresImportUpdate

        public async Task<JF_Return_cls> DataBaseSetup_13_ProceduresImportUpdate(MsgBoxResult ContinueAfterSqlExcute_p)
        {
            var myReturn = new JF_Return_cls();
            myReturn = await ApplSQLScriptList_ReadAndExecuteContainingSQLScripts(SettingsAccess.MyAppl_Settings.ServerSettings.BinServer_Resources_JobMgrSQL_DP, "DataBaseSetup_13_ProceduresImportUpdate-ApplSQLScriptList.txt", ContinueAfterSqlExcute_p);

            return myReturn;
        }


        //------------------------------------
        // DataBaseMaintain_21_UpgradeDatabase

        public async Task<JF_Return_cls>  DataBaseMaintain_21_UpgradeDatabase(MsgBoxResult ContinueAfterSqlExcute_p)
        {
            var myReturn = new JF_Return_cls();
            myReturn = await ApplSQLScriptList_ReadAndExecuteContainingSQLScripts( SettingsAccess.MyAppl_Settings.ServerSettings.BinServer_Resources_JobMgrSQL_DP, "DataBaseMaintain_21_UpgradeDatabase-ApplSQLScriptList.txt", ContinueAfterSqlExcute_p);

            return myReturn;
        }


        public async Task<JF_Return_cls>  DataBaseMaintain_22_OptimiceDB_ReOrgIndices(MsgBoxResult ContinueAfterSqlExcute_p)
        {
            var myReturn = new JF_Return_cls();
            myReturn = await ApplSQLScriptList_ReadAndExecuteContainingSQLScripts( SettingsAccess.MyAppl_Settings.ServerSettings.BinServer_Resources_JobMgrSQL_DP, "DataBaseMaintain_22_OptimiceDB_ReOrgIndices-ApplSQLScriptList.txt", ContinueAfterSqlExcute_p);

            return myReturn;
        }


        public async Task<JF_Return_cls>  DataBaseMaintain_23_OptimiceDB_ReOrgDB(MsgBoxResult ContinueAfterSqlExcute_p)
        {
            var myReturn = new JF_Return_cls();
            myReturn = await ApplSQLScriptList_ReadAndExecuteContainingSQLScripts( SettingsAccess.MyAppl_Settings.ServerSettings.BinServer_Resources_JobMgrSQL_DP, "DataBaseMaintain_23_OptimiceDB_ReOrgDB-ApplSQLScriptList.txt", ContinueAfterSqlExcute_p);

            return myReturn;
        }

        public async Task<JF_Return_cls> DataBaseMaintain_25_Backup(MsgBoxResult ContinueAfterSqlExcute_p)
        {
            var myReturn = new JF_Return_cls();
            myReturn = await ApplSQLScriptList_ReadAndExecuteContainingSQLScripts( SettingsAccess.MyAppl_Settings.ServerSettings.BinServer_Resources_JobMgrSQL_DP, "DataBaseMaintain_25_BackupDataBase-ApplSQLScriptList.txt", ContinueAfterSqlExcute_p);

            return myReturn;
        }
        //-------------
        private string TSQLScriptFind_DPNE(string TsqlSearch_Wildcard_NE)
        {
            // Check File Exists!
            try
            {
                // Returns the first matching file in the top level of the resources SQL directory;
                // when none matches, the index access throws and the catch returns an empty
                // string.
                return Microsoft.VisualBasic.FileIO.FileSystem.GetFiles(SettingsAccess.MyAppl_Settings.ServerSettings.BinServer_Resources_JobMgrSQL_DP, Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly, new string[] { TsqlSearch_Wildcard_NE })[0].ToString();
            }
            catch
            {
                return "";
            }
        }

        #region "var. Constant"

        /// <summary>
        /// Fixed script file names; only the last is a wildcard, matching any name with
        /// _30_ApplProcedures after some prefix.
        /// </summary>
        const string TSQLScriptSearchWildCard_10_DbCreate_NE = "JobMgr_10_DbCreate.sql";
        const string TSQLScriptSearchWildCard_11_DataTableRefile_NE = "JobMgr_11_DataTableCreate.sql";
        const string TSQLScriptSearchWildCard_11_DataTableObjects_NE = "JobMgrObjectsStructure_11_DataTableCreate.sql";
        const string TSQLScriptSearchWildCard_12_ResultTableRefile_NE = "JobMgr_12_ResultTableCreate.sql";
        const string TSQLScriptSearchWildCard_12_ResultTableObjects_NE = "JobMgrObjectsStructure_12_ResultTableCreate.sql";
        const string TSQLScriptSearchWildCard_13_SetupTable_NE = "JobMgr_13_SetupTableCreate.sql";
        const string TSQLScriptSearchWildCard_20_PublicProcedures_NE = "JFTSql_20_PublicProcedures.sql";
        const string TSQLScriptSearchWildCard_30_ApplProcedure_NE = "*_30_ApplProcedures*.sql";

        #endregion
    }
}
