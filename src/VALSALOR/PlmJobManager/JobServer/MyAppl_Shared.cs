/*
 * Application-wide static helpers: settings access, wiring settings delegates into the Excel/CSV
 * exporter, a Yes/No prompt for database scripts, job count text, and paths for password files,
 * job scripts, project files, T-SQL scripts and native items. Directories come from the
 * ServerSettings of Settings_cls.GetFromUnity, fetched again on each call, so a changed setting
 * affects the next path built. The last helper reads a dif file for two referenced CB-Data XML
 * files lying next to it.
 */
using VALSALOR.PlmJobManager.JobServer.SettingsManager;
using System;
using System.Collections.Generic;

namespace VALSALOR.PlmJobManager.JobServer
{
    [Microsoft.VisualBasic.CompilerServices.StandardModule()]
    public sealed class MyAppl_Shared
    {
        /// <summary>
        /// The configuration that is used to store the application settings.
        /// </summary>
        public static Settings_cls MyAppl_SettingsGetFromUnity
        {
            // Each read calls GetFromUnity again; no instance is held here.
            get { return Settings_cls.GetFromUnity(); }
        }

        /// <summary>
        /// Some APP-Logic-Related Settings, read via delegate from the main application.
        /// </summary>
        /// <param name="InfoSysCurrGet_p"></param>
        public static void Excel_CSV_Export_Obj_Init(VALSALOR.PlmJobManager.UIControls.Excel_CSV_Export_cls.InfoSysCurrActivGet InfoSysCurrGet_p)
        {
            // Stores both delegates in static members of Excel_CSV_Export_cls; settings are
            // fetched when the settings delegate is invoked, not at this point.
            VALSALOR.PlmJobManager.UIControls.Excel_CSV_Export_cls.InfoSys_Curr = InfoSysCurrGet_p;
            VALSALOR.PlmJobManager.UIControls.Excel_CSV_Export_cls.MyAppl_Settings = new VALSALOR.PlmJobManager.UIControls.Excel_CSV_Export_cls.MyAppl_SettingsGet(Settings_cls.GetFromUnity);
        }

        public static bool DataBaseSetup_AskDoExecute(string MsgText_inStr)
        {

            // Returns true only for a Yes answer; any other result gives false.
            if ((GlobalInststances.MyAppl_MsgBox.show("Database Setup Executing SQL Script:\r\n\r\n" + MsgText_inStr, Microsoft.VisualBasic.MsgBoxStyle.YesNo | Microsoft.VisualBasic.MsgBoxStyle.Question, "") == Microsoft.VisualBasic.MsgBoxResult.Yes))
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Formats the job count as text.
        /// </summary>
        public static string GetJobText(long JobsN_p)
        {
            // Convert.ToInt32 throws OverflowException for counts outside the int range.
            return GetJobText(Convert.ToInt32(JobsN_p));
        }
        /// <summary>
        /// Formats the job count as text.
        /// </summary>
        public static string GetJobText(int JobsN_p)
        {
            string Return_Str;

            // Zero and negative counts both give "0 Job", 1 gives "1 Job", 5 gives "5 Jobs".
            if (JobsN_p <= 0)
            {
                Return_Str = "0 Job";
            }
            else if (JobsN_p == 1)
            {
                Return_Str = "1 Job";
            }
            else
            {
                Return_Str = string.Format("{0} Jobs", JobsN_p);
            }

            return Return_Str;
        }

        /// <summary>
        /// Full path of a TC password file, empty when no file is given.
        /// </summary>
        /// <param name="TcPasswordFile_p"></param>
        public static string TcPasswordFileGet_DPNE(string TcPasswordFile_p)
        {
            // The directory part comes from TcPasswordFileGet_DP and the name part from
            // ParsePath_NE; the combined result is trimmed.
            string Return_str;
            // leer? Kommt Filename mit Extension der Dokumentpassworts
            if (string.IsNullOrEmpty(TcPasswordFile_p))
            {
                // Bei -Leer kein TC-Password
                Return_str = "";

            }
            else
            {
                // immer im Scriptverzeichnis
                Return_str = System.IO.Path.Combine(TcPasswordFileGet_DP(ref TcPasswordFile_p), VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(TcPasswordFile_p)).Trim();
            }

            return Return_str;
        }

        /// <summary>
        /// Directory of a TC password file; the default directory when the file has no path.
        /// </summary>
        /// <param name="TcPasswordFile_DPNE_p"></param>
        public static string TcPasswordFileGet_DP(ref string TcPasswordFile_DPNE_p)
        {
            // Starts with the configured default password-file directory and uses ParsePath_DP of
            // the argument instead only when ParsePath_NE of the argument differs from the
            // argument itself; the ref argument is only read.
            string Return_str = MyAppl_SettingsGetFromUnity.ServerSettings.Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts_CustomDefaults_TcPasswordFiles;

            if (!string.IsNullOrEmpty(TcPasswordFile_DPNE_p))
            {
                if ((VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(TcPasswordFile_DPNE_p).CompareTo(TcPasswordFile_DPNE_p) != 0))
                {
                    Return_str = VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(TcPasswordFile_DPNE_p);
                }

            }

            return Return_str;
        }

        /// <summary>
        /// Get Full (DPNE) JobScriptFile to Filename with extension. (like "*.ps.txt") returns "" when Nothing passed
        /// </summary>
        /// <param name="Script_PPNE"></param>
        public static string JobScriptFileGet_DPNE(string Script_PPNE)
        {
            // Trims surrounding whitespace and never forces the root path, so an empty or blank
            // name yields "".
            return JobScriptFileGet_DPNE(Script_PPNE.Trim(), false);
        }

        /// <summary>
        /// Get Full (DPNE) JobScriptFile to Filename with extension. (like "*.ps.txt") returns "" when Nothing passed
        /// </summary>
        /// <param name="Script_PPNE"></param>
        /// <param name="ForceReturnRootpath"></param>
        public static string JobScriptFileGet_DPNE(string Script_PPNE, bool ForceReturnRootpath)
        {
            string Return_str;

            // Path.Combine appends the relative name to the configured job-script root; a rooted
            // name comes back from Combine unchanged.
            if (!string.IsNullOrEmpty(Script_PPNE))
            {
                Return_str = System.IO.Path.Combine(MyAppl_SettingsGetFromUnity.ServerSettings.Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts, Script_PPNE);
            }
            else if ((ForceReturnRootpath))
            {
                // With no name and ForceReturnRootpath, the root gets a trailing separator so it
                // reads as a directory.
                Return_str = MyAppl_SettingsGetFromUnity.ServerSettings.Dir_DataRoot_DP_Customer_SettingsGlobal_10JobScripts + Microsoft.VisualBasic.CompilerServices.Conversions.ToString(System.IO.Path.DirectorySeparatorChar);
            }
            else
            {
                Return_str = "";
            }


            return Return_str;


        }

        /// <summary>
        /// Returns the first *.ppr file found below a project folder taken from the script's
        /// relative path, or "" when none is found.
        /// </summary>
        public static string JobScriptProjectFileGet_DPNE(string Script_PPNE)
        {
            string Result_str;

            Result_str = "";
            string Sub_Filder_str = "";
            string[] Directs_Strar;

            Directs_Strar = Script_PPNE.Split(System.IO.Path.DirectorySeparatorChar);
            if (Directs_Strar.Length > 0)
            {
                // All leading segments except the last two are kept. Example: "A\B\C\run.ps.txt"
                // splits into 4 parts, the bound is max(4-1-2,0)=1, so parts 0 and 1 give "A\B".
                // With fewer than four parts the bound is 0 and only the first segment is used.
                int Level_inLVB = System.Math.Max(Directs_Strar.Length - 1 - 2, 0);
                for (var Level_inLV = 0; Level_inLV <= Level_inLVB; Level_inLV++)
                    Sub_Filder_str = System.IO.Path.Combine(Sub_Filder_str, Directs_Strar[Level_inLV]);
            }

            if ((Sub_Filder_str.CompareTo("") != 0))
            {
                string Request_str = JobScriptFileGet_DPNE(Script_PPNE);
                // The scripts root is recovered by cutting the relative path and one separator off
                // the end of the full path, then the project folder is appended.
                string Root_str = System.IO.Path.Combine(Request_str.Substring(0, Request_str.Length - Script_PPNE.Length - 1), Sub_Filder_str);
                System.Collections.ObjectModel.ReadOnlyCollection<string> Request_ROColStr;

                Request_ROColStr = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(Root_str, new string[] { "*.ppr" }, Microsoft.VisualBasic.FileIO.SearchOption.SearchAllSubDirectories);


                // The first entry of the search result is used; with no match or a null result the
                // method returns "".
                if ((Request_ROColStr != null))
                {
                    if ((Request_ROColStr.Count > 0))
                    {
                        Result_str = Request_ROColStr[0];
                    }
                }

            }

            return Result_str;
        }

        public static string TSQLScriptFileGet_DPNE(string TsqlScript_NE)
        {
            // The name is not checked; a rooted name replaces the T-SQL root in Path.Combine.
            return System.IO.Path.Combine(MyAppl_SettingsGetFromUnity.ServerSettings.Dir_DataRoot_DP_Customer_SettingsGlobal_30TSQLScripts, TsqlScript_NE);
        }

        public static string NativeItemName_gen(string NativePartFile_DPNE, string SiteDef_NativeRoot_DP)
        {
            // Expects the root path to be a prefix of the file path: that many characters are cut
            // off, then leading backslashes are dropped. Example: "C:\Native\a\b.prt" with root
            // "C:\Native" gives "a\b.prt"; a root longer than the file path throws
            // ArgumentOutOfRangeException.
            return NativePartFile_DPNE.Substring(SiteDef_NativeRoot_DP.Length).TrimStart('\\');
        }

        public static string NativeCliName_gen(string NativePartFile_DPNE, string SiteDef_NativeRoot_DP)
        {
            // Wraps the same relative part as "@FS/" + part + "/FS"; the example above gives
            // "@FS/a\b.prt/FS", with its backslashes kept.
            return "@FS/" + NativePartFile_DPNE.Substring(SiteDef_NativeRoot_DP.Length).TrimStart('\\') + "/FS";
        }
       
        public static Infragistics.Win.ValueList UGObjectTypes_As_Infragistics_Win_ValueList()
        {
            Infragistics.Win.ValueList UGObjectTypes_ValueList_obj = new Infragistics.Win.ValueList();
            UGObjectTypes_ValueList_obj.ValueListItems.Clear();
            var jf_DatsetObjectTypesLst = new DatsetObjectTypesList_cls();
            // The wildcard entry "*" comes first, then one entry per object type, with its SQL
            // select name as value and its GUI name as display text.
            UGObjectTypes_ValueList_obj.ValueListItems.Add("*", "* (all O.Types)");
            foreach (DatsetObjectTyp ObjectType_loopVar in jf_DatsetObjectTypesLst.Items)
            {
                DatsetObjectTyp ObjectType_loop = ObjectType_loopVar;
                UGObjectTypes_ValueList_obj.ValueListItems.Add(ObjectType_loop.ObjectTypeNameForSQLSelect, ObjectType_loop.NameForSelectInGui);
            }

            return UGObjectTypes_ValueList_obj;
        }

        public static KeyValuePair<string, string> GetCbExtractXmlFilesFromDifFile(string difFile_DPNE_p)
        {
            // Key and Value are the Part 1 and Part 2 CB-Data XML paths; each stays null when its
            // line is missing or the named file is absent from the dif file's directory, and both
            // are null when the dif file does not exist.
            string pathBase = VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(difFile_DPNE_p);
            string returnCbExtractXMLFile1 = null;
            string returnCbExtractXMLFile2 = null;
            string cbFileNE = "";
            string cbFileNE2 = "";
            if (System.IO.File.Exists(difFile_DPNE_p))
            {
                string[] difloop = System.IO.File.ReadAllLines(difFile_DPNE_p);

                for (int lineCB_LV = 0; lineCB_LV < difloop.Length; lineCB_LV++)
                {
                    string lineCBdifFile_Str = difloop[lineCB_LV];

                    if (lineCBdifFile_Str.StartsWith("Part 1 CB-Data") && lineCBdifFile_Str.Contains(": "))
                    {

                        // Text after the first ": " is trimmed and reduced by ParsePath_NE, and
                        // the file is looked up only in the dif file's own directory, not at the
                        // path written in the line.
                        cbFileNE = VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(lineCBdifFile_Str.Substring(lineCBdifFile_Str.IndexOf(": ") + 1).Trim());

                        if (System.IO.File.Exists(System.IO.Path.Combine(pathBase, cbFileNE)))
                        {
                            returnCbExtractXMLFile1 = System.IO.Path.Combine(pathBase, cbFileNE);
                        }
                    }


                    if (lineCBdifFile_Str.StartsWith("Part 2 CB-Data") && lineCBdifFile_Str.Contains(": "))
                    {

                        cbFileNE2 = VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(lineCBdifFile_Str.Substring(lineCBdifFile_Str.IndexOf(": ") + 1).Trim());

                        if (System.IO.File.Exists(System.IO.Path.Combine(pathBase, cbFileNE2)))
                        {
                            returnCbExtractXMLFile2 = System.IO.Path.Combine(pathBase, cbFileNE2);
                        }
                    }

                    // The scan stops once both files are found; until then a later matching line
                    // whose file exists replaces an earlier result.
                    if (!string.IsNullOrEmpty(returnCbExtractXMLFile1) & !string.IsNullOrEmpty(returnCbExtractXMLFile2)) { break; }
                }
            }

            return new KeyValuePair<string, string>(returnCbExtractXMLFile1, returnCbExtractXMLFile2);
        }

    }

}
