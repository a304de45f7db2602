using VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig;
using VALSALOR.PlmJobManager.JobServer.ProcessState;
using VALSALOR.Tools;
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using static VALSALOR.Tools.LoadOrSave_Action;

namespace VALSALOR.PlmJobManager.JobServer
{
    /// <summary>
    /// This class contains all business relevant definitions for the paths
    /// of the JobServer system specifig settings files.
    /// </summary>
    public class SettingsStoragePaths
    {
        /// <summary>
        /// This returns the JF_FileDef_cls definition for a GridLayout file
        /// matching the needs of a LoadOrSave_Action.
        /// There are 2 specific situations:
        /// 1. If UseDefaultFileName = true, then the default name for loading GridLayout
        ///    is calculated.
        /// 2. If UseDefaultFileName = false, then the customer is asked for a file.
        /// </summary>
        /// <param name="loadOrSaveAction_p">
        /// This contains all the information (load/save, default/customized)
        /// which is needed for every call to this method.
        /// </param>
        /// <param name="gridName_p">
        /// The name of the currently selected grid (e. g. "gridObjectsDS").
        /// </param>
        /// <param name="procStateCol_p">
        /// The ProcStateCol which belongs to this method call.
        /// </param>
        /// <param name="objectClass_p">
        /// In some situations this class defines the involved object class (eg IR).
        /// </param>
        /// <returns></returns>
        public static JF_FileDef_cls GridLayoutFileDefGet(VALSALOR.Tools.LoadOrSave_Action loadOrSaveAction_p,
            string gridName_p, ProcStateCol procStateCol_p = null, ObjectClass_enum objectClass_p = ObjectClass_enum.unknown)
        {
            // One name only: the grid name becomes the first sub-directory and a file name part,
            // with "GridLayout" as prefix.
            string[] additionalNames_l = { gridName_p };
            return FileDefGet(loadOrSaveAction_p, SettingsStorageExtensions.ExtensionForGridLayout, "GridLayout",
                                             additionalNames_l, procStateCol_p, objectClass_p);
        }
        /// <summary>
        /// This returns the JF_FileDef_cls definition for a GridLayout file
        /// matching the needs of a LoadOrSave_Action.
        /// There are 2 specific situations:
        /// 1. If UseDefaultFileName = true, then the default name for loading GridLayout
        ///    is calculated.
        /// 2. If UseDefaultFileName = false, then the customer is asked for a file.
        /// </summary>
        /// <param name="loadOrSaveAction_p">
        /// This contains all the information (load/save, default/customized)
        /// which is needed for every call to this method.
        /// </param>
        /// <param name="gridName_p">
        /// The name of the currently selected grid (e. g. "gridObjectsDS").
        /// </param>
        /// <param name="additionalName_p">
        /// This can be some specific additional text for the grid layout
        /// file, e. g. "Report_RevisionStatus_action".
        /// </param>
        /// <param name="procStateCol_p">
        /// The ProcStateCol which belongs to this method call.
        /// </param>
        /// <param name="objectClass_p">
        /// In some situations this class defines the involved object class (eg IR).
        /// </param>
        /// <returns></returns>
        public static JF_FileDef_cls GridLayoutFileDefGet(VALSALOR.Tools.LoadOrSave_Action loadOrSaveAction_p,
            string gridName_p, string additionalName_p, ProcStateCol procStateCol_p = null, ObjectClass_enum objectClass_p = ObjectClass_enum.unknown)
        {
            // The additional name must not be null, because Replace is called on it below.
            string [] additionalNames_l = { gridName_p, additionalName_p };
            // 21.03.2019, customize additionalName_p for final report categories
            additionalNames_l[1] = additionalNames_l[1].Replace("Report_", "");
            // Empty prefix here: the file name is built from grid name and additional name only,
            // e.g. "000_gridObjectsDS_RevisionStatus_action_Default.jsGridLayout".
            return FileDefGet(loadOrSaveAction_p, SettingsStorageExtensions.ExtensionForGridLayout, "",
                                             additionalNames_l, procStateCol_p, objectClass_p);
        }
        /// <summary>
        /// This returns the JF_FileDef_cls definition for a PivotLayout file
        /// matching the needs of a LoadOrSave_Action.
        /// There are 2 specific situations:
        /// 1. If UseDefaultFileName = true, then the default name for loading GridLayout
        ///    is calculated.
        /// 2. If UseDefaultFileName = false, then the customer is asked for a file.
        /// </summary>
        /// <param name="loadOrSaveAction_p">
        /// This contains all the information (load/save, default/customized)
        /// which is needed for every call to this method.
        /// </param>
        /// <param name="gridName_p">
        /// The name of the currently selected grid (e. g. "gridObjectsDS").
        /// </param>
        /// <param name="additionalName_p">
        /// This can be some specific additional text for the grid layout
        /// file, e. g. "Report_RevisionStatus_action".
        /// </param>
        /// <param name="procStateCol_p">
        /// The ProcStateCol which belongs to this method call.
        /// </param>
        /// <param name="objectClass_p">
        /// In some situations this class defines the involved object class (eg IR).
        /// </param>
        /// <returns></returns>
        public static JF_FileDef_cls PivotLayoutFileDefGet(VALSALOR.Tools.LoadOrSave_Action loadOrSaveAction_p,
            string gridName_p, string additionalName_p, ProcStateCol procStateCol_p = null, ObjectClass_enum objectClass_p = ObjectClass_enum.unknown)
        {
            string[] additionalNames_l = { gridName_p, additionalName_p };
            return FileDefGet(loadOrSaveAction_p, SettingsStorageExtensions.ExtensionForPivotLayout, "",
                                             additionalNames_l, procStateCol_p, objectClass_p);
        }
        /// <summary>
        /// This returns the JF_FileDef_cls definition for a ObjectsFilter file
        /// matching the needs of a LoadOrSave_Action.
        /// There are 2 specific situations:
        /// 1. If UseDefaultFileName = true, then the default name for loading GridLayout
        ///    is calculated.
        /// 2. If UseDefaultFileName = false, then the customer is asked for a file.
        /// </summary>
        /// <param name="loadOrSaveAction_p">
        /// This contains all the information (load/save, default/customized)
        /// which is needed for every call to this method.
        /// </param>
        /// <param name="procStateCol_p">
        /// The ProcStateCol which belongs to this method call.
        /// </param>
        /// <param name="objectClass_p">
        /// In some situations this class defines the involved object class (eg IR).
        /// </param>
        /// <returns></returns>
        public static JF_FileDef_cls ObjectsFilterFileDefGet(VALSALOR.Tools.LoadOrSave_Action loadOrSaveAction_p, ProcStateCol procStateCol_p = null, ObjectClass_enum objectClass_p = ObjectClass_enum.unknown)
        {
            // "Objects" is a directory level; it is stripped again from suggested save names.
            string[] additionalNames_l = { "Objects" };
            return FileDefGet( loadOrSaveAction_p, SettingsStorageExtensions.ExtensionForObjectsFilter, "ObjectsFilter",
                                             additionalNames_l, procStateCol_p, objectClass_p);
        }
        private static JF_FileDef_cls FileDefGet(VALSALOR.Tools.LoadOrSave_Action loadOrSaveAction_p, string extension_p, string namePraefix_p,
            string[] additionalNames_p, ProcStateCol procStateCol_p = null, ObjectClass_enum objectClass_p = ObjectClass_enum.unknown)
        {
            // Default names need no user input; otherwise a modal dialog is shown and may be
            // cancelled.
            if (loadOrSaveAction_p.UseDefaultFileName)
            {   // Load/Save default file name
                return DefaultFileDefGet( loadOrSaveAction_p, extension_p, namePraefix_p, additionalNames_p, procStateCol_p, objectClass_p);
            }
            else
            {   // Show dialog for Load/Save file name
                return CustomizedFileDefGet( loadOrSaveAction_p, extension_p, namePraefix_p, additionalNames_p, procStateCol_p, objectClass_p);
            }
        }
        private static JF_FileDef_cls DefaultFileDefGet(VALSALOR.Tools.LoadOrSave_Action loadOrSaveAction_p, string extension_p, string namePraefix_p,
            string[] additionalNames_p, ProcStateCol procStateCol_p, ObjectClass_enum objectClass_p)
        {   // This defines the default load-file-name
            string settingsDirectoryPath_l = SettingsDirectoryPathGet(loadOrSaveAction_p, additionalNames_p, procStateCol_p, objectClass_p);
            // "000" keeps the default file first when sorted by name and, being three digits
            // followed by '_', also counts in the numbering of save suggestions.
            string defaultName_l = "000";
            if (!String.IsNullOrEmpty(namePraefix_p))
            {
                defaultName_l = defaultName_l + "_" + namePraefix_p;
            }
            // 21.03.2019, additional name is missing for Load
            if (additionalNames_p != null)
            {
                foreach (string additionalName_l in additionalNames_p)
                {
                    if (!String.IsNullOrEmpty(additionalName_l))
                    {
                        defaultName_l = $"{defaultName_l}_{additionalName_l}";
                    }
                }
            }
            // Application default names carry no process group part, matching their directory,
            // which uses the fixed "Default" level instead.
            if (!loadOrSaveAction_p.Is_StorageScope_ApplicationDefault)
            {
                string stateColNameSuffix_l = ProcessGroupStorageNameGet(procStateCol_p);
                if (!String.IsNullOrEmpty(stateColNameSuffix_l))
                {
                    defaultName_l = $"{defaultName_l}_{stateColNameSuffix_l}";
                }
            }
            switch (objectClass_p)
            {
                case ObjectClass_enum.DS:
                case ObjectClass_enum.IR:
                case ObjectClass_enum.I:
                    defaultName_l = $"{defaultName_l}_{objectClass_p.ToString()}";
                    break;
            }
            defaultName_l = $"{defaultName_l}_Default{extension_p}";
            JF_FileDef_cls fileDef_l = JF_FileDef_cls.FromCombinedPath(settingsDirectoryPath_l, null, null, null, null, null, defaultName_l, false);
            // Fallback only for load: a save writes to the requested scope even if no file exists
            // yet.
            if (loadOrSaveAction_p.Is_Load
            && !fileDef_l.File_Exists
            && !loadOrSaveAction_p.Is_StorageScope_ApplicationDefault)
            {   // Use the fallback storage scope, if the specific file is not found
                try
                {
                    // Recursive call with the fallback scope; it stops because ApplicationDefault
                    // never falls back again. Errors (e.g. no further fallback) keep the original,
                    // non-existing file def.
                    fileDef_l = SettingsStoragePaths.DefaultFileDefGet(loadOrSaveAction_p.StorageScopeFallbackGet(), extension_p, namePraefix_p, additionalNames_p, procStateCol_p, objectClass_p);
                }
                catch (Exception exc_l) { }
            }
            return fileDef_l;
        }
        private static string CustomizedNewFileNameSuggestionGet(string directoryPath_p, string extension_p, string namePraefix_p, string[] additionalNames_p)
        {
            // Throws if the directory does not exist; the caller passes a path from
            // SettingsDirectoryPathGet.
            string[] files_l = Directory.GetFiles(directoryPath_p, $"*{extension_p}");
            // Picks names starting with exactly three digits followed by a non-digit, e.g.
            // "040_Grid_..." yields 40. Names with four leading digits are skipped.
            var regexMatches_l = files_l
                .Select( fileDPNE_p => new { fileDPNE = fileDPNE_p, fileN = Path.GetFileNameWithoutExtension(fileDPNE_p) })
                .Select( a_p => new { a = a_p,
                    numberMatch = Regex.Match(a_p.fileN, @"(?<number>\d\d\d)[^\d].*") })
                .Where( b_p =>
                    b_p.numberMatch.Success)
                .Select( c_p => new {
                    a = c_p, numberString = c_p.numberMatch.Groups["number"].Value } )
                .Select( d_p =>
                    Int32.Parse(d_p.numberString) )
                .ToList();
            // Next free multiple of ten above the highest number: max 40 gives 50, max 47 gives
            // 50, no files gives 10. Above 989 the result has more than three digits.
            int maxNumber_l = (regexMatches_l.Any()) ? regexMatches_l.Max() : 0;
            double roundedNumber_l =
                Math.Floor(Convert.ToDouble(maxNumber_l+10)/10)*10;
            string nameSuffix_l = "";
            var privateSettingsNames_l = (new string[] { namePraefix_p }).Concat(additionalNames_p).Where( x_p => !String.IsNullOrEmpty(x_p) );
            foreach (var privateSettingName_l in privateSettingsNames_l)
            {
                nameSuffix_l = $"{nameSuffix_l}_{privateSettingName_l}";
            }
            // The objects filter prefix and "Objects" name are dropped, so a filter suggestion
            // starts with just the number and "_#Description#".
            nameSuffix_l = nameSuffix_l.Replace("_ObjectsFilter", "");
            nameSuffix_l = nameSuffix_l.Replace("_Objects", "");
            string fileName_l =
                $"{roundedNumber_l:000}{nameSuffix_l}_#Description#_{JF_Tools_OS.UserNameGet()}_{DateTime.Today:yyyy-MM-dd}{extension_p}";
            return fileName_l;
        }
        private static JF_FileDef_cls CustomizedFileDefGet(VALSALOR.Tools.LoadOrSave_Action loadOrSaveAction_p, string extension_p, string namePraefix_p,
            string[] additionalNames_p, ProcStateCol procStateCol_p, ObjectClass_enum objectClass_p)
        {   // This shows the Load/Save dialog to select a customized file name
            string settingsDirectoryPath_l =
                SettingsDirectoryPathGet(loadOrSaveAction_p, additionalNames_p, procStateCol_p, objectClass_p);
            string fileDescription_l;
            fileDescription_l = SettingsStorageExtensions.FileDescriptionByExtensionGet(extension_p);
            FileDialog customizedFileDialog_l;
            if (loadOrSaveAction_p.Is_Load)
            {   // This is: Customized Load
                OpenFileDialog openFileDialog_l = new System.Windows.Forms.OpenFileDialog();
                openFileDialog_l.Title = "Open " + fileDescription_l;
                openFileDialog_l.Multiselect = false;
                openFileDialog_l.CheckFileExists = true;
                customizedFileDialog_l = openFileDialog_l;
            }
            else
            {   // This is: Customized Save
                SaveFileDialog saveFileDialog_l = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog_l.Title = "Save " + fileDescription_l;
                saveFileDialog_l.FileName = CustomizedNewFileNameSuggestionGet(
                    settingsDirectoryPath_l, extension_p, namePraefix_p, additionalNames_p);
                saveFileDialog_l.CheckFileExists = false;
                customizedFileDialog_l = saveFileDialog_l;
            }
            customizedFileDialog_l.SupportMultiDottedExtensions = true;
            customizedFileDialog_l.AddExtension = true;
            customizedFileDialog_l.CheckPathExists = true;
            // DefaultExt takes the extension without its period; Replace would also strip any
            // inner periods.
            customizedFileDialog_l.DefaultExt = extension_p.Replace(".", "");
            customizedFileDialog_l.Filter = $"{fileDescription_l} (*{extension_p})|*{extension_p}|All files (*.*)|*.*";
            customizedFileDialog_l.InitialDirectory = settingsDirectoryPath_l;
            // This filter string replaces the one set just above, so only the later Filter
            // assignment takes effect.
            string firstFilter_l = $"{fileDescription_l} (*{extension_p})|*{extension_p}";
            // 02.08.2019, Adding new file format for ObjectsFilter incl. GridLayout
            if (loadOrSaveAction_p.Is_Save && String.Compare(extension_p, SettingsStorageExtensions.ExtensionForObjectsFilter, true) == 0)
            {   // This file extension is available for load only!
                // On save of an objects filter, a second filter entry (index 2) is offered to save
                // filter and grid layout together.
                extension_p = SettingsStorageExtensions.ExtensionForObjectsFilterIncludingGridLayout;
                fileDescription_l = SettingsStorageExtensions.FileDescriptionByExtensionGet(extension_p);
                firstFilter_l = firstFilter_l + $"|{fileDescription_l} (*{SettingsStorageExtensions.ExtensionForObjectsFilter};*{SettingsStorageExtensions.ExtensionForGridLayout})|*{SettingsStorageExtensions.ExtensionForObjectsFilter};*{SettingsStorageExtensions.ExtensionForGridLayout}";
            }
            // Filter index 1 = plain type, 2 = combined type on objects filter save only, last =
            // all files.
            customizedFileDialog_l.Filter = firstFilter_l + "|All files (*.*)|*.*";
            JF_FileDef_cls fileDef_l;
            if (customizedFileDialog_l.ShowDialog() == DialogResult.OK)
            {
                fileDef_l = new JF_FileDef_cls(customizedFileDialog_l.FileName);
                // Blind hack around filter index
                if (loadOrSaveAction_p.Is_Save
                && customizedFileDialog_l.FilterIndex == 2
                && String.Compare(fileDef_l.File_E, SettingsStorageExtensions.ExtensionForObjectsFilter, true) == 0)
                {
                    fileDef_l = JF_FileDef_cls.FromCombinedPath(fileDef_l.File_DP, null, null, null, null, null, fileDef_l.File_N + SettingsStorageExtensions.ExtensionForObjectsFilterIncludingGridLayout, false);
                }
            }
            else
            {
                // Cancel returns an empty file def instead of null, so callers must check it for a
                // usable path.
                fileDef_l = new JF_FileDef_cls();
            }
            return fileDef_l;
        }
        /// <summary>
        /// This returns theBase-Directory-Path matching the needs of a LoadOrSave_Action.
        /// </summary>
        /// <param name="loadOrSaveAction_p">
        /// This contains all the information (load/save, default/customized)
        /// which is needed for every call to this method.
        /// </param>
        /// <returns>
        /// This contains the BASE directory path for GridLayout and ObjectsFilter files.
        /// </returns>
        public static string BaseDirectoryPathGet(VALSALOR.Tools.LoadOrSave_Action loadOrSaveAction_p)
        {
            VALSALOR.PlmJobManager.JobServer.SettingsManager.MyAppl_ServerSettings_cls serversettings_l =
                MyAppl_Shared.MyAppl_SettingsGetFromUnity.ServerSettings;
            string baseDirectoryPath_l;
            switch (loadOrSaveAction_p.StorageScope)
            {
                case StorageScope_Enum.User:
                    // User scope adds a folder per work instance title, with forbidden file name
                    // characters replaced by "_".
                    baseDirectoryPath_l = Path.Combine(serversettings_l.Dir_01_BinServer_Custom_WsUser_DP, JF_ToolsFile.FileNameRemoveForbiddenChars(GlobalInststances.MyAppl_WorkInstTitel, "_"));
                    break;
                case StorageScope_Enum.Customer:
                    baseDirectoryPath_l = serversettings_l.Dir_01_BinServer_Custom_DP;
                    break;
                case StorageScope_Enum.Application:
                // Both application scopes share the resources directory; they differ only by the
                // "Default" level below.
                case StorageScope_Enum.ApplicationDefault:
                    baseDirectoryPath_l = serversettings_l.BinServer_Resources_DP;
                    break;
                default:
                    string errorMsg_l =
                        $"The StorageScope {loadOrSaveAction_p.StorageScope} is not supported.";
                    // Any new scope value must be added here and in both SettingsDirectoryPathGet
                    // overloads.
                    throw new ArgumentOutOfRangeException(nameof(loadOrSaveAction_p), errorMsg_l);
            }
            return baseDirectoryPath_l;
        }
        /// <summary>
        /// This returns the directory path for settings in the BASE part matching the needs of a LoadOrSave_Action.
        /// </summary>
        /// <param name="loadOrSaveAction_p">
        /// This contains all the information (load/save, default/customized)
        /// which is needed for every call to this method.
        /// </param>
        /// <returns>
        /// This contains the BASE directory path for GridLayout and ObjectsFilter files.
        /// </returns>
        public static string SettingsDirectoryPathGet( VALSALOR.Tools.LoadOrSave_Action loadOrSaveAction_p)
        {
            string baseDirectoryPath_l = BaseDirectoryPathGet(loadOrSaveAction_p);
            string directoryName_l = null;
            switch (loadOrSaveAction_p.StorageScope)
            {
                // directoryName_l stays null; CombinePath is expected to skip null parts.
                case StorageScope_Enum.User:
                    // No additional Directory name, just the base directory constitutes the target directory.
                    break;
                case StorageScope_Enum.Customer:
                    directoryName_l = "CustomerStandards";
                    break;
                case StorageScope_Enum.Application:
                case StorageScope_Enum.ApplicationDefault:
                    directoryName_l = "AppDef";
                    break;
            }
            return JF_FileDef_cls.CombinePath(baseDirectoryPath_l, directoryName_l, null, null, null, null, true);
        }
        /// <summary>
        /// This returns the directory path for settings inlcuding the BASE part and additional parts
        /// matching the needs of a LoadOrSave_Action.
        /// </summary>
        /// <param name="loadOrSaveAction_p">
        /// This contains all the information (load/save, default/customized)
        /// which is needed for every call to this method.
        /// </param>
        /// <param name="additionalNames_p">
        /// This array contains 0..n names for directories which are added to the path.
        /// For example: additionalNames_p = [ 'GridNames' ]
        /// </param>
        /// <param name="procStateCol_p">
        /// The ProcStateCol which belongs to this method call.
        /// </param>
        /// <param name="objectClass_p">
        /// In some situations this class defines the involved object class (eg IR).
        /// </param>
        /// <returns>
        /// This contains the final directory path for GridLayout and ObjectsFilter files.
        /// </returns>
        public static string SettingsDirectoryPathGet(VALSALOR.Tools.LoadOrSave_Action loadOrSaveAction_p,
                    string [] additionalNames_p = null, ProcStateCol procStateCol_p = null,
                    ObjectClass_enum objectClass_p = ObjectClass_enum.unknown)
        {
            string directoryPathBase_l = SettingsDirectoryPathGet(loadOrSaveAction_p);
            string directoryNamePart1_l = null;
            string directoryNamePart2_l = null;
            // This is the second directory level. E. g. GridLayout * ObjectsFilter
            if (additionalNames_p != null
            && !loadOrSaveAction_p.Is_StorageScope_User)
            {   // No extra directories for user settings!
                // At most two names become directories; further entries still go into the default
                // file name.
                if (additionalNames_p.Length >= 1)
                {
                    directoryNamePart1_l = additionalNames_p[0];
                }
                if (additionalNames_p.Length >= 2)
                {
                    directoryNamePart2_l = additionalNames_p[1];
                }
            }
            // This is the third directory level, inclusively the StorageNameExtension!
            string processGroupStorageName_l;
            if (!loadOrSaveAction_p.Is_StorageScope_User)
            {
                if (loadOrSaveAction_p.Is_StorageScope_ApplicationDefault)
                {
                    // Fixed "Default" level replaces the process group for application defaults,
                    // so they are shared by all groups.
                    processGroupStorageName_l = "Default";
                }
                else
                {
                    processGroupStorageName_l = ProcessGroupStorageNameGet(procStateCol_p);
                }
            }
            else
            {   // No extra directories for user settings!
                processGroupStorageName_l = null;
            }
            // This is the fourth directory level, inclusively the object class part of the process group!
            // 09.08.2019 zur Unterscheidung der Reports bzgl. ObjectClass
            string objectClassName_l;
            if (!loadOrSaveAction_p.Is_StorageScope_User)
            {
                switch (objectClass_p)
                {
                    case ObjectClass_enum.DS:
                    case ObjectClass_enum.IR:
                    case ObjectClass_enum.I:
                        objectClassName_l = objectClass_p.ToString();
                        break;
                    default:
                        objectClassName_l = null;
                        break;
                }
            }
            else
            {   // No extra directories for user settings!
                objectClassName_l = null;
            }

            return JF_FileDef_cls.CombinePath(directoryPathBase_l,
                directoryNamePart1_l, directoryNamePart2_l, processGroupStorageName_l, objectClassName_l, null, true);
        }
        /// <summary>
        /// This returns the name of the ProcessGroupStorageName for a specific
        /// ProcStateCol - within the ProcessGroup hierarchy.
        /// </summary>
        /// <param name="procStateCol_p">
        /// This is the ProcStateCol for which the ProcessGroupStorageName
        /// need to be retrieved.
        /// </param>
        /// <returns>
        /// The suffix name for a specific ProcessGroupStorageName of the C# ProcStateCol.
        /// </returns>
        public static string ProcessGroupStorageNameGet(VALSALOR.PlmJobManager.JobServer.ProcessState.ProcStateCol procStateCol_p)
        {
            string processGroupStorageName_l;
            // Null gives an empty string; callers skip empty names, so no directory level or name
            // part is added.
            if (procStateCol_p == null)
            {
                processGroupStorageName_l = String.Empty;
            }
            else
            {
                ProcessGroup processGroup_l =
                            GlobalInststances.MyAppl_ProcessGroupSettings.ProcessGroup_FindByProcStateCol(procStateCol_p);
                if (processGroup_l == null)
                {
                    // Unknown group: uses the ProcStateCol's ToString text as the name.
                    processGroupStorageName_l = $"{procStateCol_p}";
                }
                else if (!String.IsNullOrEmpty(processGroup_l.SavedSettingsGroup))
                {   // Take the user defined name
                    processGroupStorageName_l = processGroup_l.SavedSettingsGroup;
                }
                else
                {   // Take the derived name from the C# ProcStateCol type name
                    // E.g. "OrderProcStateCol" becomes "OrderPGroup".
                    processGroupStorageName_l = processGroup_l.ProcStateCol.Replace("ProcStateCol", "PGroup");
                }
            }
            return processGroupStorageName_l;
        }
    }
}
