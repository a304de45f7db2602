/*
 * Holds application-wide static state for the job server. Identity values such as the process ID,
 * AppData folder, version text and root folders are computed lazily. Titles, command-line data,
 * the message box and the registry key are settable and fall back to defaults while unset. Setting
 * MyApplBase_TP or MyAppl_CommandLineArgs also registers the value by name in the shared Unity
 * container. Assigning MyAppl_ProcessGroupSettings rebuilds the process-state-column value list
 * and then raises MyAppl_ProcessGroupSettings_Changed, and JobControl_ProcStateCol_DisplayTextGet
 * reads both the value list and the settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Microsoft.VisualBasic;
using VALSALOR.Tools;
using Unity;
using VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig;
using System.Diagnostics;
using System.Reflection;

namespace VALSALOR.PlmJobManager.JobServer
{
    /// <summary>
    /// This module contains global activities used for the whole application.
    /// </summary>
    public class GlobalInststances
    {

        /// <summary>
        /// Shared stopwatch collection, created when the type is initialized and replaceable
        /// through the setter.
        /// </summary>
        public static JF_Stopwatchs_cls Debug_Stopwatch_Obj { get; set; } = new JF_Stopwatchs_cls();



        #region MySection

        /// <summary>
        /// Backing value for MyApplBase_TP; null or empty means the getter falls back to its
        /// default name.
        /// </summary>
        private static string MyApplBase_TP_lp = null;

        private static string _MyAppl_WorkInstTitel;

        #endregion



        //Config File Wert festlegen
        public static string MyApplBase_TP
        {
            // An empty string counts as unset, so assigning "" also yields "JobManagerV3"; the
            // AppData folder and the registry key path are both built on this value.
            get { return (!string.IsNullOrEmpty(MyApplBase_TP_lp) ? MyApplBase_TP_lp : "JobManagerV3"); }
            set
            {
                MyApplBase_TP_lp = value;
                // Only an explicit set registers the value in Unity under the name MyApplBase_TP;
                // the getter's default is never registered.
                JF_Unity.RegisterInstance<string>(JF_Unity.GetUnityContainer(), "MyApplBase_TP", MyApplBase_TP_lp);
            }
        } //MyApplBase_TP

        //App Datas
        private static string MyAppl_ProcessID_lp = null;

        public static string MyAppl_ProcessID
        {
            get
            {
                // Built once on first read from the computer name, an underscore and the current
                // time in compact YYMMDDHMS form, so the ID stays fixed for the rest of the
                // process.
                if (MyAppl_ProcessID_lp == null) MyAppl_ProcessID_lp = My.MyProject2.Computer.Name + "_" + JF_ToolsFile.DateTimeCompact(DateAndTime.Now, JF_ToolsFile.DateTimeFormat_enum.Format_YYMMDDHMS);

                return MyAppl_ProcessID_lp;
            }
        }

        //App Datas
        private static string MyAppl_AppData_DP_lp = null;

        public static string MyAppl_AppData_DP
        {
            get
            {
                if (MyAppl_AppData_DP_lp is null)
                {
                    // Resolved once: %appdata% is expanded and joined with MyApplBase_TP, so
                    // changing MyApplBase_TP after the first read does not move this folder.
                    MyAppl_AppData_DP_lp = Path.Combine(JF_ToolsString.StringEnvironValuesGet("%appdata%"), MyApplBase_TP);
                    // Creates the folder on first access so callers can write into the returned
                    // path directly.
                    JF_ToolsFile.DirCreate(MyAppl_AppData_DP_lp);
                }

                return MyAppl_AppData_DP_lp;
            }
        }

        //App Version
        private static string MyAppl_Ver_lp = null;

        public static string MyAppl_Ver
        {
            get
            {
                // Computed once through JobMgrVersionAndBuildDateGet, which may read a file next
                // to the executing assembly.
                if (MyAppl_Ver_lp == null) MyAppl_Ver_lp = JobMgrVersionAndBuildDateGet();

                return MyAppl_Ver_lp;
            }
        }


        // Diese Routine holt Die Version aus der VersionsDatei
        // Damit kann im Designtime auch die richtige Version der JobMgr angezeigt werden
        private static string JobMgrVersionAndBuildDateGet()
        {
            //Default: aus den Assembly-Informationen
            string MyAppl_Ver = $"{My.MyProject2.Application.Info.Version.Major.ToString()}.{My.MyProject2.Application.Info.Version.Minor.ToString("00")}";

            //for LocalBuildDate
            string myAppl_VerDate = $"{My.MyProject2.Application.Info.Version.Build.ToString().PadLeft(4, '0').Substring(0, 2)}.{My.MyProject2.Application.Info.Version.Build.ToString().PadLeft(4, '0').Substring(2, 2)}" + "." + My.MyProject2.Application.Info.Version.Revision.ToString() + "." + Strings.Right(My.MyProject2.Application.Info.Version.Minor.ToString("00"), 2);

            //bin-Verzeichnis-Pfad
            var binPath_DP = JF_ToolsFile.ParsePath_DP(Assembly.GetExecutingAssembly().Location);

            //Pfad zur version-Datei Holen
            var VerFile_FullPath_chk = JF_ToolsFile.FileFindFirstFileInSubDir(binPath_DP, "ApplicationInfo.cmd", Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);

            //Wenn Verdatei gefunden
            if (File.Exists(VerFile_FullPath_chk))
            {
                //Line lesen
                try
                {
                        
                    // Only reached when ApplicationInfo.cmd exists directly in the assembly's
                    // folder (subfolders are not searched); an exception while reading leaves the
                    // assembly-derived defaults unchanged.
                    var FileLinesList = File.ReadAllLines(VerFile_FullPath_chk);

                    // Prefixes must match at the very start of a line, with exact case; the value
                    // is the rest of the line, trimmed.
                    var VerM_txt = "set JobMgr_VerNumber=";
                    var VerD_txt = "set JobMgr_VerDateTime=";
                    // Every matching line overwrites the value, so if a key appears more than once
                    // the last line wins, and a key that never appears keeps its default.
                    foreach ( var fileLine_TXT in  FileLinesList )
                    {
                        //Prüfen ob hier Texte im Format :
                        //   set JobMgr_VerNumber=13.14
                        //   set JobMgr_VerDateTime=08.19.2020.9.14

                        if (fileLine_TXT.StartsWith(VerM_txt))   MyAppl_Ver     = fileLine_TXT.Substring(VerM_txt.Length).Trim();
                        if (fileLine_TXT.StartsWith(VerD_txt))   myAppl_VerDate = fileLine_TXT.Substring(VerD_txt.Length).Trim();
                    }
                }
                catch (Exception ex)
                {
                        
                }
            }

            return $"V{MyAppl_Ver} (Build:{myAppl_VerDate})";


        } //JobMgrVersionAndBuildDateGet

        //App Titel
        public static string MyAppl_WorkInstTitel
        {
            get { return _MyAppl_WorkInstTitel; }
            set { _MyAppl_WorkInstTitel = value; }
        }


        //App Titel
        private static string MyAppl_TitleShort_lp = null;

        public static string MyAppl_TitleShort
        {
            // An empty string counts as unset and yields "JS".
            get { return (!string.IsNullOrEmpty(MyAppl_TitleShort_lp) ? MyAppl_TitleShort_lp : "JS"); }
            set { MyAppl_TitleShort_lp = value; }
        }


        private static string MyAppl_TitleLong_lp = null;

        public static string MyAppl_TitleLong
        {
            // MyAppl_Title falls back to this value, so both end at "JobServer" when nothing is
            // set.
            get { return (!string.IsNullOrEmpty(MyAppl_TitleLong_lp) ? MyAppl_TitleLong_lp : "JobServer"); }
            set { MyAppl_TitleLong_lp = value; }
        }

        private static string MyAppl_Title_lp = null;

        public static string MyAppl_Title
        {
            // Falls back to MyAppl_TitleLong, which in turn falls back to "JobServer".
            get { return (!string.IsNullOrEmpty(MyAppl_Title_lp) ? MyAppl_Title_lp : MyAppl_TitleLong); }
            set { MyAppl_Title_lp = value; }
        }


        private static string MyAppl_WorkInstanceNameFull_lp = null;


        public static string MyAppl_WorkInstanceNameFull
        {
            // Until a name is set, this design-time default is returned.
            get { return (!string.IsNullOrEmpty(MyAppl_WorkInstanceNameFull_lp) ? MyAppl_WorkInstanceNameFull_lp : "Development_WorkInst_DesignTime"); }

            set { MyAppl_WorkInstanceNameFull_lp = value; }
        }


        //Unterpunkt unter dem die Konfiguration in der Registry liegt
        private static RegistryKey MyApplSoftwareRegKey_lp = null;

        public static RegistryKey MyApplSoftwareRegKey
        {
            // While unset, each read opens or creates
            // Software\<MyApplBase_TP>\JobServer\DevelopmentMode2 under the current user hive, so
            // the path follows the current MyApplBase_TP and a new key object is returned each
            // time.
            get { return (MyApplSoftwareRegKey_lp != null ? MyApplSoftwareRegKey_lp : My.MyProject2.Computer.Registry.CurrentUser.CreateSubKey($"Software\\{MyApplBase_TP}\\JobServer\\DevelopmentMode2")); }
            set { MyApplSoftwareRegKey_lp = value; }
        }



        /// <summary>
        /// Created at type initialization and refilled by JobControl_ProcStateCol_ValueList_fill;
        /// data values are ProcStateCol names and texts are display labels.
        /// </summary>
        private static Infragistics.Win.ValueList JobControl_ProcStateCol_ValueList_lp = new Infragistics.Win.ValueList();

        public static Infragistics.Win.ValueList JobControl_ProcStateCol_ValueList
        {
            get { return (JobControl_ProcStateCol_ValueList_lp != null ? JobControl_ProcStateCol_ValueList_lp : new Infragistics.Win.ValueList()); }
        }

        /// <summary>
        /// Maps a ProcStateCol name to display text. For an active group that has a list entry, it
        /// returns "O." plus that entry's text. For an inactive group, it returns a "z.P." label
        /// with "[not in use]". In every other case, including an exception, the name comes back
        /// unchanged.
        /// </summary>
        public static string JobControl_ProcStateCol_DisplayTextGet(string ProcStateColName)
        {

            try
            {
                        
                if (JobControl_ProcStateCol_ValueList != null)
                {
                    //Nicht alle Profile sind aktiv: auch inaktive ProcStateCols werden angezeigt
                    var pgeo =  MyAppl_ProcessGroupSettings.ProcessGroups.Where(p => p.ProcStateCol.Equals(ProcStateColName)).FirstOrDefault();

                    // pgeo is the first group whose ProcStateCol equals the given name exactly;
                    // inactive groups are looked up too.
                    if (pgeo != null)
                    {
                        if (pgeo.Active)
                        {
                            foreach (var vli in JobControl_ProcStateCol_ValueList.ValueListItems)
                            {
                                // Active groups take their text from the value list, so the list
                                // must have been filled from the same settings; an active group
                                // with no list entry falls through to the plain name.
                                if (vli.DataValue.ToString().Equals(ProcStateColName))
                                {
                                    return $"O.{vli.DisplayText}";
                                }
                            }
                        }
                        else
                        {
                            // Example: inactive group ProcStateCol3 named Print gives "z.P.3
                            // [Print]  [not in use]", with two spaces because the name part ends
                            // in a space; an empty name gives "z.P.3 [not in use]".
                            return $"z.P.{pgeo.ProcStateCol.Replace("ProcStateCol", "")}{(pgeo.Name != "" ? $" [{pgeo.Name}] " : "").ToString()}" + " [not in use]";
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                        
            }
                    

            return ProcStateColName;
        }

        /// <summary>
        /// Rebuilds the list from scratch, so entries for groups that became inactive or were
        /// removed disappear.
        /// </summary>
        public static void JobControl_ProcStateCol_ValueList_fill(VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig.ProcessGroups ProcessGroups_p)
        {
            //Leeren vor Start
            JobControl_ProcStateCol_ValueList_lp.ValueListItems.Clear();

            //Starten
            string li_Txt = "";
            foreach (var PGObj_Item in ProcessGroups_p)
            {

                // Only active groups get list entries, which is why the display lookup handles
                // inactive ones separately.
                if (PGObj_Item.Active)
                {
                    // Example: active ProcStateCol3 named Print becomes "P.3 [Print]", and "P.3
                    // [Print](JP)" when it is available in the job planner.
                    li_Txt = PGObj_Item.ProcStateCol.Replace("ProcStateCol", "P.") + " [" + PGObj_Item.Name + "]";

                    if (PGObj_Item.AvailableInJobPlaner)
                        li_Txt += "(JP)";

                    JobControl_ProcStateCol_ValueList_lp.ValueListItems.Add(PGObj_Item.ProcStateCol, li_Txt);
                }

            } //For Each PGObj_Item As ProcessGroup In ProcessGroups_p
        } //JobControl_ProcStateCol_ValueList_fill



        //CommandLine
        private static VALSALOR.PlmJobManager.JobServer.SettingsManager.CommandLineArgs_cls MyAppl_CmdArgs_lp = null;

        public static VALSALOR.PlmJobManager.JobServer.SettingsManager.CommandLineArgs_cls MyAppl_CmdArgs
        {
            set { MyAppl_CmdArgs_lp = value; }
            // While unset, each read creates a new default CommandLineArgs_cls, so changes made to
            // it are not kept.
            get { return (MyAppl_CmdArgs_lp != null ? MyAppl_CmdArgs_lp : new VALSALOR.PlmJobManager.JobServer.SettingsManager.CommandLineArgs_cls()); }
        }


        //Meldungsklasse
        private static VALSALOR.Tools.JF_Msgbox MyAppl_MsgBox_lp = null;

        public static VALSALOR.Tools.JF_Msgbox MyAppl_MsgBox
        {
            set { MyAppl_MsgBox_lp = value; }
            // While unset, each read creates a new JF_Msgbox built with "DesignTime".
            get { return (MyAppl_MsgBox_lp != null ? MyAppl_MsgBox_lp : new VALSALOR.Tools.JF_Msgbox("DesignTime")); }
        }

        //through - CommandLine args
        private static ReadOnlyCollection<string> MyAppl_CommandLineArgs_lp = null;

        public static ReadOnlyCollection<string> MyAppl_CommandLineArgs
        {
            set
            {
                // The setter also registers the collection in Unity under the name
                // MyAppl_CommandLineArgs, so other components can resolve it by name.
                MyAppl_CommandLineArgs_lp = value;
                //readonly anlegen
                JF_Unity.RegisterInstance<ReadOnlyCollection<string>>(JF_Unity.GetUnityContainer(), "MyAppl_CommandLineArgs", MyAppl_CommandLineArgs_lp);
            }
            // Unset reads give a fresh empty collection instead of null.
            get { return (MyAppl_CommandLineArgs_lp != null ? MyAppl_CommandLineArgs_lp : new ReadOnlyCollection<string>(new List<string>())); }
        }


        //ConfigObjects ProcessGroups
        private static VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig.ProcessGroupSettings MyAppl_ProcessGroupSettings_lp = null;


        //audit via event bei Veränderung
        public delegate void MyAppl_ProcessGroupSettings_ChangedEventHandler();

        /// <summary>
        /// Raised after every assignment to MyAppl_ProcessGroupSettings, once the value list has
        /// been rebuilt.
        /// </summary>
        public static event MyAppl_ProcessGroupSettings_ChangedEventHandler MyAppl_ProcessGroupSettings_Changed;
        //end Audit


        public static VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig.ProcessGroupSettings MyAppl_ProcessGroupSettings
        {
            set
            {
                // Order matters: the field is set first because the fill call reads through the
                // getter, and the event fires last so handlers see a value list that already
                // matches the new groups.
                MyAppl_ProcessGroupSettings_lp = value;

                //anlegen Dropdown-Liste
                JobControl_ProcStateCol_ValueList_fill(MyAppl_ProcessGroupSettings.ProcessGroups);

                // Copying the event to a local before the null check keeps a handler that is
                // removed in between from causing a null invocation.
                var eventToDelegat = MyAppl_ProcessGroupSettings_Changed;
                if (eventToDelegat != null)
                    eventToDelegat();
            }

            get
            {
                if (MyAppl_ProcessGroupSettings_lp != null)
                    return MyAppl_ProcessGroupSettings_lp;
                else
                {
                    // While unset, each read wraps a new empty ProcessGroups in new settings;
                    // nothing is stored.
                    var ProcessGroups = new ProcessGroups();
                    return new ProcessGroupConfig.ProcessGroupSettings(ProcessGroups);
                }
            }
        }

        private static string JobMgr_Root_BinCustom_DP_lp = "";

        public static string JobMgr_Root_BinCustom_DP
        {
            get
            {
                // Both null and empty trigger the computation; once set, the folder is fixed for
                // the process.
                if (string.IsNullOrEmpty(JobMgr_Root_BinCustom_DP_lp))
                {
                    // Matching the assembly name ignores case: JOBSERVER selects
                    // 01-BinServer.Custom, any other name 02-BinClient.Custom, both under
                    // JobMgr_Root_DP. If the environment variable is missing, JobMgr_Root_DP is
                    // null and Path.Combine throws ArgumentNullException.
                    if (My.MyProject2.Application.Info.AssemblyName.ToUpper() == "JOBSERVER")
                    {
                        //ALT: Wenn JobServer dann das richtige do
                        JobMgr_Root_BinCustom_DP_lp = Path.Combine(JobMgr_Root_DP, "01-BinServer.Custom");
                    }
                    else
                    {
                        //Wenn Client dann das richtige do
                        JobMgr_Root_BinCustom_DP_lp = Path.Combine(JobMgr_Root_DP, "02-BinClient.Custom");
                    }
                }

                return JobMgr_Root_BinCustom_DP_lp;
            }
        }

        private static string JobMgr_Root_DP_lp = null;

        /// <summary>
        /// A separate flag is needed because a missing variable yields null, which could not
        /// otherwise be told apart from "not read yet"; a null result is cached as well.
        /// </summary>
        private static bool JobMgr_Root_DP_read = false;

        public static string JobMgr_Root_DP
        {
            get
            {
                if (!JobMgr_Root_DP_read)
                {
                    // Reads the process environment once; later changes to the variable are not
                    // seen.
                    JobMgr_Root_DP_lp = Environment.GetEnvironmentVariable("JobMgr_Root_DP");
                    JobMgr_Root_DP_read = true;
                }

                return JobMgr_Root_DP_lp;
            }
        }













        #region GetUnityContainer

        private static IUnityContainer GetUnityContainer()
        {
            return JF_Unity.GetUnityContainer();
        }

        #endregion

        #region GetFromUnity

        [DebuggerStepThrough]
        private static t GetFromUnity<t>()
        {
            // Overloads without a name resolve the type's default registration; those without a
            // default pass default(t), which for reference types is null and makes a failed lookup
            // throw.
            return GetFromUnity<t>(null, default(t));
        }

        [DebuggerStepThrough]
        private static t GetFromUnity<t>(t DefaultValue)
        {
            return GetFromUnity<t>(null, DefaultValue);
        }

        [DebuggerStepThrough]
        private static t GetFromUnity<t>(string EntryName)
        {
            return GetFromUnity<t>(EntryName, default(t));
        }

        [DebuggerStepThrough]
        private static t GetFromUnity<t>(string EntryName, t DefaultValue)
        {
            try
            {
                if (EntryName != null)
                {
                    return JF_Unity.Resolve<t>(JF_Unity.GetUnityContainer(), EntryName);
                }
                else
                {
                    return JF_Unity.Resolve<t>(JF_Unity.GetUnityContainer());
                }
            }
            catch (Exception ex)
            {
                // A null DefaultValue turns a resolve failure into an exception naming the entry
                // and type. For value types default(t) is never null, so GetFromUnity<int>("x")
                // returns 0 on failure instead of throwing.
                if (DefaultValue == null)
                {
                    throw new Exception($"Der Unity-Eintrag [{EntryName}] des Typs [{typeof(t).Name}] konnte nicht gefunden werden, wird aber benötigt!!", ex);
                }
                else
                {
                    return DefaultValue;
                }
            }
        }

        #endregion

        #region RegisterInUnity

        [DebuggerStepThrough]
        private static void RegisterInUnity<t>(t Instance)
        {
            // A null name registers the instance as the type's default registration rather than
            // under a name.
            RegisterInUnity<t>(null, Instance);
        }

        [DebuggerStepThrough]
        private static void RegisterInUnity<t>(string EntryName, t Instance)
        {
            try
            {
                if (EntryName != null)
                {
                    JF_Unity.RegisterInstance<t>(JF_Unity.GetUnityContainer(), EntryName, Instance);
                }
                else
                {
                    JF_Unity.RegisterInstance<t>(JF_Unity.GetUnityContainer(), Instance);
                }
            }
            catch (Exception ex)
            {
                // Any registration failure is rethrown wrapped, with the type and entry name in
                // the message.
                throw new Exception($"Eine Objektinstanz des Typs [{typeof(t).Name}] konnt nicht unter dem Namen [{EntryName}] in Unity registriert werden!", ex);
            }
        }

        #endregion
    }
}
//end namespace
