/*
 * Backs the CheckBox settings manager form with one shared instance that holds the directories,
 * the loaded CB config, the job server settings and the current comparison state, and reads and
 * writes the form's controls directly. Setting Root_DP derives the settings directories, and
 * CBConfigLoad then fills the CB config, the job server settings, their defaults and the property
 * grids from those directories. A comparison starts from the two XML paths in xml1TextBox and
 * xml2TextBox. Group names, file searches and result tabs are derived from the underscore- or
 * "_#"-separated parts of those file names. Results appear as RichTextBox tabs tagged
 * "tempCompair" or with a file path, or as tif tabs tagged with CompareTif_Cls whose viewer is
 * built only when the tab is loaded. External programs (PSPad, user-defined command programs,
 * shell associations) are started from the collected paths.
 */
using CheckBoxConfigSettings;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTabControl;
using VALSALOR.PlmJobManager.JobServer.SettingsManager;
using VALSALOR.Tools;
using JobManager.CmdTools.CBTools_2012_05;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace JobManager.CmdTools.CheckBox.SettingsManager
{
    
    /// <summary>
    /// Singleton: the private constructor is reached only from the static constructor, so
    /// GetTools_Obj hands every caller the same instance and the same shared fields. Because most
    /// methods read and write controls on CheckBoxSettingsManager_frm, they assume that form's
    /// controls (combos, text boxes, grids, tab controls) exist with the keys used here, such as
    /// the "Compare" and "CB Config" tabs.
    /// </summary>
    public class Tools_cls
    {
        
        /// <summary>
        /// Holds the only instance, assigned once by the static constructor and returned unchanged
        /// by GetTools_Obj.
        /// </summary>
        private static Tools_cls _GetTools_Obj_lp;
        private VALSALOR.Tools.JF_GUIfrmTools _JF_GUIfrmTools_obj;
        private CheckBoxConfigSettings.CBConfig_Settings_cls _CBconfig_Obj;
        private VALSALOR.PlmJobManager.JobServer.SettingsManager.MyAppl_ServerSettings_cls _JobMgrSettings_obj;
        private CBFilesAndResults_cls _actCBFilesAndResults_obj;
        private LastShownCBFilesAndResults_cls _lastShownCBFilesAndResults_obj;
        /// <summary>
        /// Full path of the PSPad executable. It stays empty until GetPSPadPath finds or is given
        /// an existing file, and ComapreXmlFilesInPSPad refuses to start anything while File.Exists
        /// on it is false.
        /// </summary>
        private string _psPadExe_DPNE;
        /// <summary>
        /// Set by GetAllCBMgrConfigFilesAddItToComboBox from whether any CBMgrConfig*.xml file was
        /// listed. CBConfigLoad returns it and, when it is false, asks the user to create a config.
        /// </summary>
        private bool _CBMgrSettigsFileFound;
        /// <summary>
        /// Backing field of Root_DP. The constructor writes it directly, so no directory paths are
        /// derived and nothing is created on disk before a real root is set.
        /// </summary>
        private string Root_DP_lp;
        /// <summary>
        /// CBSettings_DP, CBConfig_DP and JobMgrSettings_DP are all set to the same
        /// "02-BinClient.Custom" subfolder by the Root_DP setter. A check against one of them
        /// therefore also tests the others.
        /// </summary>
        private string _CBSettings_DP;
        private string _CBConfig_DP;
        private string _JobMgrSettings_DP;
        private VALSALOR.Tools.JF_ObjectSerialization_cls _objSer;
        private string _JobMgrExtention;
        private bool _compare;
        /// <summary>
        /// Path of the original dif file last shown by SetOriginalDifTifFileToTextBox.
        /// ComapreXmlFilesInPSPad passes it quoted to PSPad, and when it is empty an empty quoted
        /// argument is passed.
        /// </summary>
        private string _cbDifTifFileOriginal;
        /// <summary>
        /// Directory of the first compare XML, set by GetCheckBoxGroupsAndSetThemToTheComboBox. It
        /// is the search root for group XML files, dif text files and tif files.
        /// </summary>
        private string _cbGroupDir;
        /// <summary>
        /// Text after the last separator in the first XML name, for example "A" for "part01_#A".
        /// Group searches combine it with extentionStartString.
        /// </summary>
        private string _cbGroupExtention1;
        /// <summary>
        /// Same as cbGroupExtention1 but taken from the second XML name. Group listing uses it to
        /// leave out files of the second side.
        /// </summary>
        private string _cbGroupExtention2;
        private bool _getNewCBGroups;
        /// <summary>
        /// Current group name, taken either from the first XML name or from the group combo. It is
        /// used as a search prefix for XML, dif and tif files and is cut from tab captions.
        /// </summary>
        private string _actGroupName;
        /// <summary>
        /// Separator placed before the extension part of compare file names: "_" by default, or
        /// "_#" when the first XML name contains "_#". Every group search pattern inserts it
        /// between the group and the extension.
        /// </summary>
        private string _extentionStartString;
        /// <summary>
        /// SetApplTitel switches to view mode when this text contains "VIEW" in any casing.
        /// </summary>
        private string _applMode;
        /// <summary>
        /// Default settings file name. SetCheckBoxXmlFilesToComboBox writes it when no
        /// CheckBoxSettings*.xml file exists yet.
        /// </summary>
        private string _CBXmlFileName_NE;
        private string _actCbConfigFile;
        
        public JF_GUIfrmTools JF_GUIfrmTools_obj
        {
            
            get
            {
                return this._JF_GUIfrmTools_obj;
            }
            set
            {
                this._JF_GUIfrmTools_obj = value;
            }
        }
        
        public CBConfig_Settings_cls CBconfig_Obj
        {
            
            get
            {
                return this._CBconfig_Obj;
            }
            set
            {
                this._CBconfig_Obj = value;
            }
        }
        
        public VALSALOR.PlmJobManager.JobServer.SettingsManager.MyAppl_ServerSettings_cls JobMgrSettings_obj
        {
            
            get
            {
                return this._JobMgrSettings_obj;
            }
            set
            {
                this._JobMgrSettings_obj = value;
            }
        }
        
        public CBFilesAndResults_cls actCBFilesAndResults_obj
        {
            
            get
            {
                return this._actCBFilesAndResults_obj;
            }
            set
            {
                this._actCBFilesAndResults_obj = value;
            }
        }
        
        public LastShownCBFilesAndResults_cls lastShownCBFilesAndResults_obj
        {
            
            get
            {
                return this._lastShownCBFilesAndResults_obj;
            }
            set
            {
                this._lastShownCBFilesAndResults_obj = value;
            }
        }
        
        public string psPadExe_DPNE
        {
            
            get
            {
                return this._psPadExe_DPNE;
            }
            set
            {
                this._psPadExe_DPNE = value;
            }
        }
        
        public bool CBMgrSettigsFileFound
        {
            
            get
            {
                return this._CBMgrSettigsFileFound;
            }
            set
            {
                this._CBMgrSettigsFileFound = value;
            }
        }
        
        /// <summary>
        /// Changing the root sets the static root_DP of the three file-editor classes and derives
        /// the three settings directories from it. For example, a root of D:\JobManagerV3 yields
        /// D:\JobManagerV3\02-BinClient.Custom for all three, and that directory is created if it
        /// is missing. An empty root gives the relative path "02-BinClient.Custom", resolved
        /// against the current directory.
        /// </summary>
        public string Root_DP
        {
            
            get
            {
                return this.Root_DP_lp;
            }
            set
            {
                this.Root_DP_lp = value;
                OpenFileEditor_CBSettingsFile_cls.root_DP = value;
                OpenFileEditor_JobManagerSettingsFile_cls.root_DP = value;
                OpenFileEditor_CBResultClassificationXmlFile_cls.root_DP = value;
                this.CBSettings_DP = Path.Combine(value, "02-BinClient.Custom");
                this.CBConfig_DP = Path.Combine(value, "02-BinClient.Custom");
                this.JobMgrSettings_DP = Path.Combine(value, "02-BinClient.Custom");
                // Creation errors are swallowed here; SetProjectError and ClearProjectError only
                // set and reset the VB error state. Since all three directory properties hold the
                // same path, this one creation covers CBSettings_DP and JobMgrSettings_DP as well.
                if ((Directory.Exists(this.CBConfig_DP) == false))
                {
                    try
                    {
                        Directory.CreateDirectory(this.CBConfig_DP);
                    }
                    catch (Exception exception)
                    {
                        ProjectData.SetProjectError(exception);
                        ProjectData.ClearProjectError();
                    }
                }
            }
        }
        
        public string CBSettings_DP
        {
            
            get
            {
                return this._CBSettings_DP;
            }
            set
            {
                this._CBSettings_DP = value;
            }
        }
        
        public string CBConfig_DP
        {
            
            get
            {
                return this._CBConfig_DP;
            }
            set
            {
                this._CBConfig_DP = value;
            }
        }
        
        public string JobMgrSettings_DP
        {
            
            get
            {
                return this._JobMgrSettings_DP;
            }
            set
            {
                this._JobMgrSettings_DP = value;
            }
        }
        
        public JF_ObjectSerialization_cls objSer
        {
            
            get
            {
                return this._objSer;
            }
            set
            {
                this._objSer = value;
            }
        }
        
        public string JobMgrExtention
        {
            
            get
            {
                return this._JobMgrExtention;
            }
            set
            {
                this._JobMgrExtention = value;
            }
        }
        
        public bool compare
        {
            
            get
            {
                return this._compare;
            }
            set
            {
                this._compare = value;
            }
        }
        
        public string cbDifTifFileOriginal
        {
            
            get
            {
                return this._cbDifTifFileOriginal;
            }
            set
            {
                this._cbDifTifFileOriginal = value;
            }
        }
        
        public string cbGroupDir
        {
            
            get
            {
                return this._cbGroupDir;
            }
            set
            {
                this._cbGroupDir = value;
            }
        }
        
        public string cbGroupExtention1
        {
            
            get
            {
                return this._cbGroupExtention1;
            }
            set
            {
                this._cbGroupExtention1 = value;
            }
        }
        
        public string cbGroupExtention2
        {
            
            get
            {
                return this._cbGroupExtention2;
            }
            set
            {
                this._cbGroupExtention2 = value;
            }
        }
        
        public bool getNewCBGroups
        {
            
            get
            {
                return this._getNewCBGroups;
            }
            set
            {
                this._getNewCBGroups = value;
            }
        }
        
        public string actGroupName
        {
            
            get
            {
                return this._actGroupName;
            }
            set
            {
                this._actGroupName = value;
            }
        }
        
        public string extentionStartString
        {
            
            get
            {
                return this._extentionStartString;
            }
            set
            {
                this._extentionStartString = value;
            }
        }
        
        public string applMode
        {
            
            get
            {
                return this._applMode;
            }
            set
            {
                this._applMode = value;
            }
        }
        
        private string CBXmlFileName_NE
        {
            
            get
            {
                return this._CBXmlFileName_NE;
            }
            set
            {
                this._CBXmlFileName_NE = value;
            }
        }
        
        public string actCbConfigFile
        {
            
            get
            {
                return this._actCbConfigFile;
            }
            set
            {
                this._actCbConfigFile = value;
            }
        }
        /// <summary>
        /// The only public way to reach the shared instance.
        /// </summary>
        public static Tools_cls GetTools_Obj()
        {
            return GetTools_Obj_lp;
        }
        
        private static Tools_cls GetTools_Obj_lp
        {
            get
            {
                return _GetTools_Obj_lp;
            }
            set
            {
                _GetTools_Obj_lp = value;
            }
        }
        
        /// <summary>
        /// Starts every path at "" and the separator at "_". Root_DP_lp is assigned directly rather
        /// than through Root_DP so the setter's directory creation does not run. getNewCBGroups
        /// starts true.
        /// </summary>
        private Tools_cls()
        {
            CBconfig_Obj = new CheckBoxConfigSettings.CBConfig_Settings_cls();
            actCBFilesAndResults_obj = new CBFilesAndResults_cls();
            psPadExe_DPNE = "";
            CBMgrSettigsFileFound = false;
            Root_DP_lp = "";
            CBSettings_DP = "";
            CBConfig_DP = "";
            JobMgrSettings_DP = "";
            objSer = new VALSALOR.Tools.JF_ObjectSerialization_cls();
            JobMgrExtention = "";
            compare = false;
            cbDifTifFileOriginal = "";
            cbGroupDir = "";
            cbGroupExtention1 = "";
            cbGroupExtention2 = "";
            getNewCBGroups = true;
            actGroupName = "";
            extentionStartString = "_";
            applMode = "";
            CBXmlFileName_NE = "CheckBoxSettings.xml";
            actCbConfigFile = "";
        }
        
        /// <summary>
        /// Runs once, before the first access to any static member, so GetTools_Obj never returns
        /// null.
        /// </summary>
        static Tools_cls()
        {
            GetTools_Obj_lp = new Tools_cls();
        }
        
        /// <summary>
        /// Loads the CB manager config named by CBConfig_NE_p and sets up the form from it. The
        /// order matters: GetJobServerSettings needs CBconfig_Obj.JobServerSettingsXml, and the two
        /// SetDefault calls need the loaded JobMgrSettings_obj. The returned flag is not computed
        /// here; it is whatever GetAllCBMgrConfigFilesAddItToComboBox last stored.
        /// </summary>
        public bool CBConfigLoad(string CBConfig_NE_p, bool loadLastWindowPosition_p)
        {
            // Returns "" when no name is given, or the combined path even when that file does not
            // exist. LoadSettings must cope with both.
            string text1 = SetCbMgrConfigFile(CBConfig_NE_p);

            CheckBoxConfigSettings.CBConfig_Settings_cls cBConfig_Settings_cl = this.CBconfig_Obj;
            CheckBoxConfigSettings.CBConfig_Settings_cls cBConfig_Settings_cl1 = cBConfig_Settings_cl;
            // LoadSettings is called on the current object, and the same object is passed by ref
            // so that the call can replace it. The possibly new instance is then stored back into
            // CBconfig_Obj.
            cBConfig_Settings_cl1.LoadSettings(text1, ref cBConfig_Settings_cl);
            this.CBconfig_Obj = cBConfig_Settings_cl;

            (JobManager.CmdTools.CheckBox.SettingsManager.Tools_cls.GetTools_Obj()).GetJobServerSettings(loadLastWindowPosition_p);
            this.SetDefaultJobMgrDataRootDP();
            this.SetDefaultCBResultClassificationFile();
            JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBConfigPropertyGrid.SelectedObject = this.CBconfig_Obj;
            // The non-short-circuit | evaluates both tests. If either the configured settings XML
            // name or the resolved config path is empty, a default settings file is located or
            // created and its name is stored.
            if ((this.CBconfig_Obj.CheckBoxSettingsXml.Equals("") | text1.Equals("")))
            {
                this.CBconfig_Obj.CheckBoxSettingsXml = this.GetCBXmlDefaultFile();
            }
            JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBXmlFilesComboBox.Text = this.CBconfig_Obj.CheckBoxSettingsXml;

            // The last loaded config name is recorded only when the tracking object exists and a
            // name was passed.
            if (!((this.lastShownCBFilesAndResults_obj == null) | CBConfig_NE_p.Equals("")))
            {
                this.lastShownCBFilesAndResults_obj.SetLastLoadedCBConfigFile(CBConfig_NE_p);
            }
            // Collapses the grid, then expands seven categories through the CategoryExpandet
            // indexer. The labels must match the category captions exactly, because the lookup is
            // case-sensitive, and a label that is not found is silently skipped.
            JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBSettings_PropertyGrid.CollapseAllGridItems();
            this[JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBSettings_PropertyGrid.SelectedGridItem, "01 PartHeader Data [PH]"] = true;
            this[JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBSettings_PropertyGrid.SelectedGridItem, "02 Model Data [MD]"] = true;
            this[JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBSettings_PropertyGrid.SelectedGridItem, "03 Assembly Data [AS]"] = true;
            this[JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBSettings_PropertyGrid.SelectedGridItem, "04 Drawing Data [DR]"] = true;
            this[JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBSettings_PropertyGrid.SelectedGridItem, "05 Entities Gerneral Settings"] = true;
            this[JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBSettings_PropertyGrid.SelectedGridItem, "06 EntitiesType25 (Drafting Text) [EN25]"] = true;
            this[JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBSettings_PropertyGrid.SelectedGridItem, "07 EntitiesType26 (Drafting Dimension) [EN26]"] = true;
            // Selecting the PartHeader category leaves the grid showing its first section.
            PropertyGridCategoryItemGet(JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBSettings_PropertyGrid.SelectedGridItem, "01 PartHeader Data [PH]").Select();
            // With null, the PSPad path is searched under Root_DP.
            this.GetPSPadPath(null);
            // When no config file was listed, proposes CBMgrConfig.xml as the name, shows a
            // message and switches to the "CB Config" tab so the user can save one.
            if (!this.CBMgrSettigsFileFound)
            {
                JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBMgrConfigFileComboBox.Text = "CBMgrConfig.xml";
                Interaction.MsgBox("NO CB Config file was found.\r\nPlease define your CB Config settings and save it!", Microsoft.VisualBasic.MsgBoxStyle.OkOnly, null);
                JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.TabControl1.SelectedTab = JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.TabControl1.Tabs["CB Config"];
            }

            return this.CBMgrSettigsFileFound;
        }
        
        /// <summary>
        /// Expanded state of a top-level property grid category found by label. Reading gives false
        /// when the label is not found, and writing does nothing in that case. Each access repeats
        /// the category search.
        /// </summary>
        [IndexerName("CategoryExpandet")]
        
        
        private bool this[GridItem GridItemRoot_p, string CategoryName]
        {
            
            get
            {
                return PropertyGridCategoryItemGet(GridItemRoot_p, CategoryName) != null ? PropertyGridCategoryItemGet(GridItemRoot_p, CategoryName).Expanded : false;
            }
            set
            {
                if ((PropertyGridCategoryItemGet(GridItemRoot_p, CategoryName) != null))
                {
                    PropertyGridCategoryItemGet(GridItemRoot_p, CategoryName).Expanded = value;
                }
            }
        }
        
        /// <summary>
        /// Finds a category by walking from any grid item up the Parent chain to the root, then
        /// comparing only the root's direct children with a case-sensitive binary comparison. The
        /// first label that matches is returned. Deeper items are never searched, and any
        /// exception, such as a null starting item, yields null.
        /// </summary>
        private GridItem PropertyGridCategoryItemGet(GridItem GridItemRoot_p, string CategoryName)
        {
            IEnumerator enumerator = default(IEnumerator);
            GridItem gridItem;
            try
            {
                GridItem gridItem1 = GridItemRoot_p;
                // Climbing to the root first means the search works no matter which item is
                // currently selected.
                while ((gridItem1.Parent != null))
                {
                    gridItem1 = gridItem1.Parent;
                }
                try
                {
                    enumerator = gridItem1.GridItems.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        GridItem gridItem2 = (GridItem)enumerator.Current;
                        if ((Operators.CompareString(gridItem2.Label, CategoryName, false) == 0))
                        {
                            gridItem = gridItem2;
                            return gridItem;
                        }
                    }
                }
                finally
                {
                    (enumerator as IDisposable)?.Dispose();
                }
            }
            catch (Exception exception) // Error occurred
            {
                ProjectData.SetProjectError(exception);
                ProjectData.ClearProjectError();
            }
            gridItem = null;
            return gridItem;
        }
        
        private string JobMgrXmlSettingsFileDirName
        {
            
            get
            {
                return "01-BinServer.Custom";
            }
        }
        
        /// <summary>
        /// Folder name that GetRootDirRelativeToApplicationDir looks for when locating the
        /// installation root.
        /// </summary>
        private string JobMgrRootDirName
        {
            
            get
            {
                return "JobManagerV3";
            }
        }
        
        /// <summary>
        /// Searches JobMgrSettings_DP for the first "ServerSettings*.xml" match and returns only
        /// its name with extension. If there is no match or the search throws, it shows an error
        /// box and returns "".
        /// </summary>
        private string GetJobMgrSettingsFile()
        {
            string file_DPNE = "";
            try
            {
                string text1 = "";
                text1 = JF_ToolsFile.FileFindFirstFileInSubDir(this.JobMgrSettings_DP, "ServerSettings*.xml");
                if ((((text1 != null) && !text1.Equals(""))))
                {
                    file_DPNE = JF_ToolsFile.ParsePath_NE(text1);
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                ProjectData.ClearProjectError();
            }
            if (file_DPNE.Equals(""))
            {
                Interaction.MsgBox("ERROR:There is no ServerSettings xml file!", Microsoft.VisualBasic.MsgBoxStyle.Critical, "Attention");
            }
            return file_DPNE;
        }
        
        /// <summary>
        /// Returns the name of the first "CheckBox*Settings*.xml" file in CBSettings_DP. If there
        /// is none, it writes a Settings_cls reset to default values as CheckBoxSettings.xml and
        /// returns that name. This pattern is wider than the "CheckBoxSettings*.xml" used for the
        /// combo, so a name like CheckBox_MySettings.xml is found here but is not listed there.
        /// Exceptions yield "".
        /// </summary>
        private string GetCBXmlDefaultFile()
        {
            string text1 = "";
            try
            {
                string text2 = "";
                text2 = JF_ToolsFile.FileFindFirstFileInSubDir(this.CBSettings_DP, "CheckBox*Settings*.xml");
                if (!string.IsNullOrEmpty(text2))
                {
                    text1 = JF_ToolsFile.ParsePath_NE(text2);
                }
                else
                {
                    text2 = Path.Combine(this.CBSettings_DP, "CheckBoxSettings.xml");
                    JF_ObjectSerialization_cls objSer1 = new JF_ObjectSerialization_cls();
                    Settings_cls settings_cl = new Settings_cls();
                    settings_cl.ResetToDefaultValue();
                    Settings_cls settings_cl1 = settings_cl;
                    objSer1.WriteToXML_DPNE(settings_cl1, text2, new TimeSpan?());
                    text1 = JF_ToolsFile.ParsePath_NE(text2);
                }
            }
            catch (Exception exception1)
            {
                ProjectData.SetProjectError(exception1);
                ProjectData.ClearProjectError();
            }
            return text1;
        }
        
        /// <summary>
        /// Rebuilds the settings-file combo from disk and selects an entry. When no file exists and
        /// the root directory exists, it ensures the directory, puts settings into the grid, saves
        /// them as CheckBoxSettings.xml (which also adds and selects that name) and returns early.
        /// When the root is missing, the combo stays empty.
        /// </summary>
        public void SetCheckBoxXmlFilesToComboBox()
        {
            JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBXmlFilesComboBox.Items.Clear();
            System.Collections.Specialized.StringCollection stringCollection = this.GetCheckBoxSettingFilesFromFileSystem();
            if ((stringCollection.Count == 0))
            {
                if ((Directory.Exists(this.Root_DP) != false))
                {
                    if ((Directory.Exists(this.CBSettings_DP) == false))
                    {
                        Directory.CreateDirectory(this.CBSettings_DP);
                    }
                    // loadCBCompareSettings places a Settings object in the grid, and
                    // SaveCBXmlFile then serializes whatever the grid holds under the default
                    // name.
                    this.loadCBCompareSettings();
                    this.SaveCBXmlFile(this.CBXmlFileName_NE);
                    return;
                }
            }
            else
            {
                StringEnumerator enumerator = stringCollection.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    string text1 = enumerator.Current;
                    JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBXmlFilesComboBox.Items.Add(text1);
                }
            }

            if ((JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBXmlFilesComboBox.Items.Count > 0))
            {
                // The first listed file is the fallback selection.
                JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBXmlFilesComboBox.SelectedItem = RuntimeHelpers.GetObjectValue(JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBXmlFilesComboBox.Items[0]);
            }
            // The configured settings file wins over the fallback when it exists on disk. It is
            // added to the list if it was not there, for example when its name does not match
            // "CheckBoxSettings*.xml".
            if ((File.Exists(Path.Combine(this.CBSettings_DP, this.CBconfig_Obj.CheckBoxSettingsXml)) != false))
            {
                bool test1 = false;
                if ((((JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBXmlFilesComboBox.Items.Count > 0) && JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBXmlFilesComboBox.Items.Contains(this.CBconfig_Obj.CheckBoxSettingsXml))))
                {
                    JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBXmlFilesComboBox.SelectedItem = this.CBconfig_Obj.CheckBoxSettingsXml;
                    test1 = true;
                }
                if ((test1 == false))
                {
                    JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBXmlFilesComboBox.Items.Add(this.CBconfig_Obj.CheckBoxSettingsXml);
                    JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBXmlFilesComboBox.SelectedItem = this.CBconfig_Obj.CheckBoxSettingsXml;
                }
            }
        }
        
        /// <summary>
        /// Lists only the top level of CBSettings_DP and returns names with extension, in the order
        /// Directory.GetFiles returns them.
        /// </summary>
        private StringCollection GetCheckBoxSettingFilesFromFileSystem()
        {
            System.Collections.Specialized.StringCollection stringCollection = new System.Collections.Specialized.StringCollection();
            string[] array = Directory.GetFiles(this.CBSettings_DP, "CheckBoxSettings*.xml", SearchOption.TopDirectoryOnly);
            int i = 0;
            while ((i < array.Length))
            {
                string text1 = array[i];
                stringCollection.Add(JF_ToolsFile.ParsePath_NE(text1));
                i = (i + 1);
            }
            return stringCollection;
        }
        
        /// <summary>
        /// Puts into the property grid the settings named by the combo text. An existing file is
        /// read; if the read reports a problem, a message is shown but the returned object is still
        /// bound. An exception shows a message and leaves the grid unchanged. A named but missing
        /// file gives a message and also leaves the grid unchanged. Only an empty name gives a
        /// fresh Settings_cls after CheckUpdateAndStandards.
        /// </summary>
        public void loadCBCompareSettings()
        {
            JF_Return_cls jF_Return_cl = new JF_Return_cls();
            string settingsFile_DPNE_p = "";
            if (((JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBXmlFilesComboBox.Text != null) && !JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBXmlFilesComboBox.Text.Equals("")))
            {
                settingsFile_DPNE_p = Path.Combine(this.CBSettings_DP, JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBXmlFilesComboBox.Text);
            }
            Settings_cls settings_cl;
            // With no name, settingsFile_DPNE_p stays "" and File.Exists returns false, so control
            // reaches the branch that builds a fresh Settings_cls.
            if ((File.Exists(settingsFile_DPNE_p) != false))
            {
                try
                {
                    settings_cl = JobManager.CmdTools.CheckBox.Tools_cls.Settings_Obj_ReadFromXML(settingsFile_DPNE_p, ref jF_Return_cl);
                    if ((jF_Return_cl.ResultIsEverythingOk == false))
                    {
                        Interaction.MsgBox(string.Format("ERR reading CB settings from file:{0} {1}{0}{0}Reason:{2}{0}{0}Plaese specify a valid CheckBox Settings File!", "\r\n", settingsFile_DPNE_p, jF_Return_cl.ResultMsgEvaluate), Microsoft.VisualBasic.MsgBoxStyle.Critical, null);
                    }
                }
                catch (Exception exception1) // Error occurred
                {
                    ProjectData.SetProjectError(exception1);
                    JF_ErrHandler_cls.MyAppl_ExceptionMsgbox_Show(string.Format("ISSUE loading:{0}", settingsFile_DPNE_p), exception1, VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException);
                    ProjectData.ClearProjectError();
                    return;
                }
            }
            else
            {
                if ((settingsFile_DPNE_p.Equals("") == false))
                {
                    Interaction.MsgBox((("CB settings file: [" + settingsFile_DPNE_p) + "] doesn't exist!"), Microsoft.VisualBasic.MsgBoxStyle.OkOnly, null);
                    return;
                }
                settings_cl = new Settings_cls();
                settings_cl.CheckUpdateAndStandards();
            }
            JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBSettings_PropertyGrid.SelectedObject = settings_cl;
        }
        
        /// <summary>
        /// Accepts only files that deserialize as Settings_cls. Such a file is added to the combo
        /// once and selected. Anything else produces a message and leaves the combo as it was.
        /// </summary>
        public void AddFileToComboBoxIfItWasntThereAllreadyAndSelectIt(string file_NE_p)
        {
            if ((this.fileIsCheckBoxXmlFile(file_NE_p) != false))
            {
                if ((JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBXmlFilesComboBox.Items.Contains(file_NE_p) == false))
                {
                    JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBXmlFilesComboBox.Items.Add(file_NE_p);
                }
                JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBXmlFilesComboBox.SelectedItem = file_NE_p;
            }
            else
            {
                Interaction.MsgBox("Plaese specify a valid CheckBox Settings File!", Microsoft.VisualBasic.MsgBoxStyle.OkOnly, null);
            }
        }
        
        /// <summary>
        /// Treats a file in CBSettings_DP as valid only when it exists and deserializes to a
        /// non-null Settings_cls. Any read exception counts as invalid rather than being passed on.
        /// </summary>
        public bool fileIsCheckBoxXmlFile(string file_NE_p)
        {
            string settingsFile_DPNE_p = Path.Combine(this.CBSettings_DP, file_NE_p);
            if ((File.Exists(settingsFile_DPNE_p) != false))
            {
                try
                {
                    return (this.objSer.ReadFromXML_DPNE<Settings_cls>(settingsFile_DPNE_p, new TimeSpan?()) != null);
                }
                catch (Exception exception1)
                {
                    ProjectData.SetProjectError(exception1);
                    ProjectData.ClearProjectError();
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Serializes the grid's current object to CBSettings_DP\file_NE_p. The add step afterwards
        /// reads the file back, so a file that cannot be deserialized as Settings_cls is written
        /// but not listed. Any exception shows "Error on save!".
        /// </summary>
        public void SaveCBXmlFile(string file_NE_p)
        {
            try
            {
                this.objSer.WriteToXML_DPNE(RuntimeHelpers.GetObjectValue(JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBSettings_PropertyGrid.SelectedObject), Path.Combine(this.CBSettings_DP, file_NE_p), new TimeSpan?());
                this.AddFileToComboBoxIfItWasntThereAllreadyAndSelectIt(file_NE_p);
                return;
            }
            catch (Exception exception) // Error occurred
            {
                ProjectData.SetProjectError(exception);
                Interaction.MsgBox("Error on save!", Microsoft.VisualBasic.MsgBoxStyle.OkOnly, null);
                ProjectData.ClearProjectError();
            }
        }
        
        /// <summary>
        /// An explicit root takes precedence and ends the method. It is applied only if the
        /// directory exists or if it is "", which gives relative settings paths, and a non-existent
        /// path is ignored without looking at the environment variable. Without an explicit root,
        /// the value obtained for %JobMgr_Root_DP% is used only when fromEnvironmentVariable is set
        /// and the directory exists. Otherwise Root_DP keeps its value.
        /// </summary>
        public void SetRoot_DP(bool fromEnvironmentVariable = false, string root_DP_p = null)
        {
            if ((root_DP_p != null))
            {
                if (((Directory.Exists(root_DP_p) != false) | root_DP_p.Equals("")))
                {
                    this.Root_DP = root_DP_p;
                }
                return;
            }

            if ((fromEnvironmentVariable != false))
            {
                string text1 = VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%JobMgr_Root_DP%");
                if (((text1 != null) && (Directory.Exists(text1) != false)))
                {
                    this.Root_DP = text1;
                }
            }
        }
        
        /// <summary>
        /// Writes the path into the text box only when the file exists; otherwise the box keeps its
        /// previous content.
        /// </summary>
        public void loadXMLFileToCompareToTextBox(string xmlFile_DPNE, TextBox textBox)
        {
            if ((File.Exists(xmlFile_DPNE) != false))
            {
                textBox.Clear();
                textBox.Text = xmlFile_DPNE;
            }
        }
        
        /// <summary>
        /// Requires an existing file whose extension, lowercased, is exactly ".xml", so ".XML"
        /// passes and ".xml.bak" fails. Each failing case shows its own message.
        /// </summary>
        public bool FileIsXmlFile(string file_DPNE_p)
        {
            bool flag1 = false;
            if ((File.Exists(file_DPNE_p) != false))
            {
                if ((VALSALOR.Tools.JF_ToolsFile.ParsePath_E(file_DPNE_p).ToLower().Equals(".xml") != false))
                {
                    flag1 = true;
                }
                else
                {
                    Interaction.MsgBox((("The file '" + file_DPNE_p) + "' is not a valid XML file!"), Microsoft.VisualBasic.MsgBoxStyle.OkOnly, null);
                }
            }
            else
            {
                Interaction.MsgBox((("The file '" + file_DPNE_p) + "' doesn't exist!"), Microsoft.VisualBasic.MsgBoxStyle.OkOnly, null);
            }
            return flag1;
        }
        
        /// <summary>
        /// Compares two existing CB XML files with the settings in the grid and shows the result
        /// text in a new compare tab. The report descriptions come from CBconfig_Obj. The tab tag
        /// "tempCompair" is what openResultTextInTxtEditor and ComapreXmlFilesInPSPad look for to
        /// treat a tab as an unsaved result.
        /// </summary>
        public void Compare2XmlFiles(string CB1_DPNE_p, string CB2_DPNE_p)
        {
            if ((((File.Exists(CB1_DPNE_p) != false) && (File.Exists(CB2_DPNE_p) != false))))
            {
                // Puts the second-suffix file last. For example, with CBExtractionSuffix2 "B", the
                // inputs part_B.xml and part_A.xml are swapped so that part_A.xml is compared
                // first. No swap happens when the suffix is empty.
                if ((string.IsNullOrEmpty(CBconfig_Obj.CBExtractionSuffix2) == false) && (JF_ToolsFile.ParsePath_N(CB1_DPNE_p).EndsWith(CBconfig_Obj.CBExtractionSuffix2)))
                {
                    string text1 = CB1_DPNE_p;
                    CB1_DPNE_p = CB2_DPNE_p;
                    CB2_DPNE_p = text1;
                }
               
                Settings_cls settings_cl = new Settings_cls();
                // The grid's SelectedObject is cast to the CheckBox Settings_cls, so the grid must
                // hold that type, as loadCBCompareSettings ensures.
                settings_cl = (Settings_cls)JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBSettings_PropertyGrid.SelectedObject;
                if ((settings_cl != null))
                {
                    var CBReportSettings = new CBReportSettings_cls();
                    CBReportSettings.CB1DescShort = CBconfig_Obj.Cb1DescShort;
                    CBReportSettings.CB1DescFull = CBconfig_Obj.Cb1DescFull;
                    CBReportSettings.CB2DescShort = CBconfig_Obj.Cb2DescShort;
                    CBReportSettings.CB2DescFull = CBconfig_Obj.Cb2DescFull;
                    CBReportSettings.CBReportDesc = CBconfig_Obj.CbReportDesc;

                    JobManager.CmdTools.CheckBox.Tools_cls tools_cls = new JobManager.CmdTools.CheckBox.Tools_cls(settings_cl, CBReportSettings);
                    string text = tools_cls.CompairAndReturnResultString(CB1_DPNE_p, CB2_DPNE_p, null, CBconfig_Obj);

                    string tabControlTag = "tempCompair";
                    DateTime dateTime1 = DateTime.Now;
                    string text2 = dateTime1.ToString("dd.MM.yyyy HH:mm");
                    // The caption carries the comparison time in dd.MM.yyyy HH:mm, so each run
                    // adds a new tab.
                    string tabControlText = "Comp. " + text2;
                    
                    this.CreateNewTabWithTextBoxForCompare(tabControlText , tabControlTag, text);
                }
            }
        }

        /// <summary>
        /// Pairs the suffix1 and suffix2 tif files that belong to an extracted XML, merges each
        /// pair into a MergeTif_yyyy-MM-dd_HH-mm folder beside it, and adds a tif compare tab for
        /// each merge that produced a file. The viewer itself is built later by LoadTifCompareFiles
        /// from the CompareTif_Cls tag.
        /// </summary>
        private void MergeTifGen(string ExtractedCBXmlFile_DPNE_p, DateTime dateNow_p, string compareText_p)
        {
            System.Collections.Generic.IEnumerator<string> enumerator = default(System.Collections.Generic.IEnumerator<string>);
            System.Collections.Generic.IEnumerator<string> enumerator1 = default(System.Collections.Generic.IEnumerator<string>);
            string directoryFullName_p = JF_ToolsFile.ParsePath_DP(ExtractedCBXmlFile_DPNE_p);
            // Base name is the XML name with every occurrence of both suffixes removed and outer
            // underscores trimmed. With suffixes "A" and "B", part_A.xml gives "part". Because
            // Replace removes every occurrence of a suffix, that text also disappears from the
            // middle of a name.
            string text1 = JF_ToolsFile.ParsePath_N(ExtractedCBXmlFile_DPNE_p).Replace(this.CBconfig_Obj.CBExtractionSuffix1, "").Replace(this.CBconfig_Obj.CBExtractionSuffix2, "").Trim('_');
            string search_Pattern_p =string.Format("{0}*{1}.tif*",text1,this.CBconfig_Obj.CBExtractionSuffix1);
            // Top-level tif files of each side, for example part*A.tif* and part*B.tif*. The
            // trailing * also matches .tiff.
            System.Collections.ObjectModel.ReadOnlyCollection<string> filePathes_DPNE_p = JF_ToolsFile.FileFindAllFilesInSubDir(directoryFullName_p, string.Format(search_Pattern_p), Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
            string extentionString = string.Format("{0}*{1}.tif*", text1, this.CBconfig_Obj.CBExtractionSuffix2);
            System.Collections.ObjectModel.ReadOnlyCollection<string> ReadOnlyCollection_1 = JF_ToolsFile.FileFindAllFilesInSubDir(directoryFullName_p, string.Format(extentionString), Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
            if ((filePathes_DPNE_p != null))
            {
                try
                {
                    enumerator1 = filePathes_DPNE_p.GetEnumerator();
                    while ((enumerator1.MoveNext() != false))
                    {
                        string text3 = enumerator1.Current;

                        if ((ReadOnlyCollection_1 != null))
                        {
                            try
                            {
                                enumerator = ReadOnlyCollection_1.GetEnumerator();
                                while ((enumerator.MoveNext() != false))
                                {
                                    string text2 = enumerator.Current;
                                    string text4 = JF_ToolsFile.ParsePath_N(text3).Replace(this.CBconfig_Obj.CBExtractionSuffix1, "").Trim('_');
                                    string text5 = JF_ToolsFile.ParsePath_N(text2).Replace(this.CBconfig_Obj.CBExtractionSuffix2, "").Trim('_');
                                    // A pair matches when both names, with their own suffix
                                    // removed and underscores trimmed, are equal. For example,
                                    // part_s1_A and part_s1_B both give "part_s1".
                                    if (text4.Equals(text5))
                                    {
                                        string text6 = Path.Combine(directoryFullName_p, string.Format("MergeTif_{0}", dateNow_p.ToString("yyyy-MM-dd_HH-mm")));
                                        // Merged file name is the first tif's name, then "_",
                                        // suffix2, "_Merge1" and the first tif's extension, for
                                        // example part_s1_A_B_Merge1.tif.
                                        string text7 = string.Format("{0}_{1}_Merge1{2}", JF_ToolsFile.ParsePath_N(text3), this.CBconfig_Obj.CBExtractionSuffix2, JF_ToolsFile.ParsePath_E(text3));

                                        if (!Directory.Exists(text6))
                                        {
                                            try
                                            {
                                                System.IO.Directory.CreateDirectory(text6);
                                            }
                                            catch (System.Exception ex)
                                            {
                                            }
                                        }

                                        TifMerg_cls tifMerg_cls = new TifMerg_cls();
                                        try
                                        {
                                            tifMerg_cls.TifGenAndGetPPMValue(text3, text2, Path.Combine(text6, text7));
                                        }
                                        catch (Exception ex) 
                                        {
                                        }

                                        // Directory creation, merge and text-write failures are
                                        // all swallowed. Whether this merged file exists is the
                                        // only thing that decides if a tab is added.
                                        if ((File.Exists(Path.Combine(text6, text7)) != false))
                                        {
                                            // One dif text per base name, for example
                                            // part_B_A_CBDif.txt. It is written only if it does
                                            // not exist yet, so later pairs in the same folder
                                            // keep the first compare text.
                                            string text8 = string.Format("{0}_{1}_{2}_CBDif.txt", text1, this.CBconfig_Obj.CBExtractionSuffix2, this.CBconfig_Obj.CBExtractionSuffix1);
                                            string path3 = Path.Combine(text6, text8);
                                            if ((File.Exists(path3) == false))
                                            {
                                                try
                                                {
                                                    System.IO.File.WriteAllText(path3, compareText_p);
                                                }
                                                catch (System.Exception ex)
                                                {
                                                }
                                            }

                                            // Caption is the pair key with the base name removed,
                                            // plus the timestamp. For example, "part_s1" with base
                                            // "part" gives "s1 " followed by the date and time.
                                            string tabControlTag = text4.Replace(text1, "").Trim('_');
                                            tabControlTag = tabControlTag + " " + dateNow_p.ToString("dd.MM.yyyy HH:mm");
                                            UltraTab ultratab = new UltraTab();
                                            JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CompareUltraTabControl.Tabs.Add(ultratab);
                                            ultratab.TabPage.Margin = new System.Windows.Forms.Padding(0);
                                            ultratab.TabPage.Padding = new System.Windows.Forms.Padding(0);
                                            ultratab.Text = tabControlTag;
                                            ultratab.Tag = new CompareTif_Cls(Path.Combine(text6, text7), text3, text2, path3);
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                if ((enumerator != null))
                                {
                                    enumerator.Dispose();
                                }
                            }
                        }
                    }
                }
                finally
                {
                    if ((enumerator1 != null))
                    {
                        enumerator1.Dispose();
                    }
                }
            }
        }
        
        /// <summary>
        /// Opens a compare result in an external editor. When the control has no tag, the first
        /// control of the first compare tab is used instead, and nothing happens if that also has
        /// no tag. A tag naming an existing file opens that file. A "tempCompair" tag first writes
        /// the control's text to a temp file. Any exception is shown in a message box.
        /// </summary>
        public void openResultTextInTxtEditor(string file1_N_p, string file2_N_p, Control control)
        {
            try
            {
                if ((control.Tag == null))
                {
                    if ((JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CompareUltraTabControl.Tabs[0] != null))
                    {
                        control = JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CompareUltraTabControl.Tabs[0].TabPage.Controls[0];
                    }
                    if ((control.Tag == null))
                    {
                        return;
                    }
                }
                if ((File.Exists(Conversions.ToString(control.Tag)) != false))
                {
                    Type type_1 = typeof(System.Diagnostics.Process);
                    string memberName_1 = "Start";
                    object[] obj_2 = new object[] {
                        RuntimeHelpers.GetObjectValue(control.Tag)
                    };
                    bool[] copyBack_1 = new bool[] {
                        true
                    };
                    // The late-bound call resolves to Process.Start with the tag as file name,
                    // which opens it with its associated program. The copy-back array lets the
                    // call write the argument back into Tag.
                    NewLateBinding.LateCall(null, type_1, memberName_1, obj_2, null, null, copyBack_1, true);
                    if (copyBack_1[0])
                    {
                        control.Tag = RuntimeHelpers.GetObjectValue(obj_2[0]);
                    }
                }
                else
                {
                    // Only in-memory results are written out; any other tag that is not an
                    // existing file does nothing.
                    if ((control.Tag.Equals("tempCompair") != false))
                    {
                        string text1 = JF_ToolsFile.ParsePath_N(file1_N_p);
                        if ((text1.Contains("_") != false))
                        {
                            // Takes the part of the first name after its last underscore. InStrRev
                            // is 1-based, hence the -1. For example, part_A gives index 5,
                            // Substring(4) gives "_A", and the trim leaves "A". With part_B as the
                            // second name, the temp file becomes part_B_A_CBDif.txt.
                            text1 = text1.Substring(Strings.InStrRev(text1, "_") - 1).Trim('_');
                        }
                        else
                        {
                            text1 = JF_ToolsFile.ParsePath_N(file1_N_p);
                        }
                        string text2 = (JF_ToolsFile.ParsePath_N(file2_N_p) + ("_" + text1)) + "_CBDif.txt";
                        if ((text2.Equals("") != false))
                        {
                            text2 = "CBCompTempFile.txt";
                        }
                        string text3 = Path.Combine(Path.GetTempPath(), text2);

                        System.IO.File.WriteAllText(text3, control.Text);

                        if ((File.Exists(text3) != false))
                        {
                            Process.Start(text3);
                        }
                    }

                }
            }
            catch (Exception exception1) // Error occurred
            {
                ProjectData.SetProjectError(exception1);
                Interaction.MsgBox(exception1.ToString(), Microsoft.VisualBasic.MsgBoxStyle.OkOnly, null);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Deletes a settings file only after the user confirms with OK, then rebuilds the combo.
        /// If this removed the last CheckBoxSettings*.xml, the rebuild writes a new default file.
        /// </summary>
        public void DeleteCbXmlFile(string fileName_NE_p)
        {
            string text1 = Path.Combine(this.CBSettings_DP, fileName_NE_p);
            if (((File.Exists(text1) != false) && (Interaction.MsgBox("Do you want to delete the file '" + text1 + "'", Microsoft.VisualBasic.MsgBoxStyle.OkCancel, "Delete") == Microsoft.VisualBasic.MsgBoxResult.Ok)))
            {
                File.Delete(text1);

                this.SetCheckBoxXmlFilesToComboBox();
            }
        }
        
        public void OpenDirectory(string dir_DP_p)
        {
            Process.Start("explorer.exe", dir_DP_p);
        }
        
        /// <summary>
        /// With null, looks for Root_DP\03-BinPublic\PSPad editor\PSPad.exe and stores it only if
        /// it exists, so an earlier path survives a failed search. An explicit "" clears the path.
        /// An explicit existing file replaces it, and any other value is ignored.
        /// </summary>
        public void GetPSPadPath(string psPadExe_p = null)
        {
            if ((psPadExe_p == null))
            {
                string fileName_p = "PSPad.exe";
                string text1 = Path.Combine(Path.Combine("03-BinPublic", "PSPad editor"), fileName_p);
                string path2 = "";
                if ((this.Root_DP.Equals("") == false))
                {
                    {
                        if ((Directory.Exists(Root_DP) != false))
                        {
                            path2 = Path.Combine(Root_DP, text1);
                            if ((File.Exists(path2) != false))
                            {
                                this.psPadExe_DPNE = path2;
                            }
                        }
                    }
                }
            }
            if ((psPadExe_p != null))
            {
                if ((psPadExe_p.Equals("") | File.Exists(psPadExe_p)))
                {
                    this.psPadExe_DPNE = psPadExe_p;
                }

            }
        }
        
        /// <summary>
        /// Starts PSPad with every unsaved "tempCompair" result saved as a temp file, then the
        /// original dif file, then "/D" followed by the second and then the first XML path, each in
        /// quotes. Without a valid PSPad path it only shows a message.
        /// </summary>
        public void ComapreXmlFilesInPSPad(string xmlFile1_DPNE_p, string xmlFile2_DPNE_p)
        {
            if ((File.Exists(this.psPadExe_DPNE) != false))
            {
                ProcessStartInfo processStartInfo1 = new System.Diagnostics.ProcessStartInfo();
                processStartInfo1.FileName = this.psPadExe_DPNE;
                processStartInfo1.Arguments = "";
                int num1 = 1;
                UltraTabsCollection.TabEnumerator enumerator = JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CompareUltraTabControl.Tabs.GetEnumerator();
                UltraTab ultraTab1;
                while (enumerator.MoveNext())
                {
                    ultraTab1 = enumerator.Current;
                    if (((ultraTab1.TabPage.Controls.Count > 0) && (ultraTab1.TabPage.Controls[0].Tag != null) && ultraTab1.TabPage.Controls[0].Tag.Equals("tempCompair")))
                    {
                        string tabText_p = ultraTab1.Text;
                        // Characters from the caption are made filename-friendly: spaces become
                        // "_", and "." and ":" become "-". A caption "Comp. dd.MM.yyyy HH:mm"
                        // becomes "Comp-_dd-MM-yyyy_HH-mm", which is followed by "_CBDif_temp_"
                        // and a counter.
                        tabText_p = tabText_p.Replace(" ", "_");
                        tabText_p = tabText_p.Replace(".", "-");
                        tabText_p = tabText_p.Replace(":", "-");
                        tabText_p = ((tabText_p + "_CBDif") + "_temp_") + num1 + ".txt";
                        string path2 = Path.Combine(Path.GetTempPath(), tabText_p);
                        System.IO.File.WriteAllText(path2, ultraTab1.TabPage.Controls[0].Text);

                        if ((File.Exists(path2) != false))
                        {
                            ProcessStartInfo processStartInfo2 = processStartInfo1;
                            ProcessStartInfo processStartInfo3 = processStartInfo2;
                            // Each temp file is appended quoted with a trailing space. The counter
                            // grows only for matching tabs, so the file names are _1, _2 and so on
                            // in tab order.
                            processStartInfo2.Arguments = (((processStartInfo3.Arguments + '\"' + path2) + '\"') + " ");
                        }
                        num1 = (num1 + 1);
                    }
                }
                ProcessStartInfo processStartInfo4 = processStartInfo1;
                ProcessStartInfo processStartInfo5 = processStartInfo4;
                processStartInfo4.Arguments = string.Concat( processStartInfo5.Arguments ,"\"",  this.cbDifTifFileOriginal , "\" /D \"", xmlFile2_DPNE_p , "\" \"", xmlFile1_DPNE_p , "\"");
                Process.Start(processStartInfo1);
            }
            else
            {
                Interaction.MsgBox("Please specify the PSPad.exe program in the settings!", Microsoft.VisualBasic.MsgBoxStyle.OkOnly, null);
            }
        }
        
        /// <summary>
        /// Fills the file list with tif and cgm files from the directories of both compare XMLs.
        /// When a group other than "all" is selected, the search narrows to that group's files. The
        /// second XML's directory is searched only when it differs from the one just searched, so
        /// shared directories are not listed twice.
        /// </summary>
        public void SetTiffFilesToDropDownList()
        {
            JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraListView1.Items.Clear();
            string path1 = "";
            string[] array = new string[] {
                "*.tif*",
                "*.cgm"
            };
            if (((JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.selectCompareGroupComboBox.Text != null) && (!JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.selectCompareGroupComboBox.Text.Equals("") && (JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.selectCompareGroupComboBox.Text.Equals("all") == false))))
            {
                List<string> list1 = new List<string>();
                int num1 = 0;
                while ((num1 < array.Length))
                {
                    string str1 = array[num1];
                    string text1 = JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.selectCompareGroupComboBox.Text;
                    string text2 = text1;
                    // Group separators become wildcards, and the pattern is appended. For example,
                    // group part_s1 with *.tif* gives part*s1**.tif* before
                    // StringRemoveMultipleChars is applied with '*'.
                    text2 = text2.Replace("_", "*");
                    text2 = text2.Replace(";", "*");
                    text2 = text2.Replace(":", "*");
                    text2 = text2.Replace(".", "*");
                    text2 = text2.Replace(",", "*");
                    text2 = text2 + str1;
                    text2 = JF_ToolsString.StringRemoveMultipleChars(text2, '*');
                    list1.Add(text2);
                    num1 = (num1 + 1);
                }
                array = list1.ToArray();
            }
            string[] array2 = array;
            int num2 = 0;
            while ((num2 < array2.Length))
            {
                string search_Pattern_p = array2[num2];
                if ((((JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml1TextBox.Text.Equals("") == false) && (Directory.Exists(JF_ToolsFile.ParsePath_DP(JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml1TextBox.Text)) != false))))
                {
                    path1 = JF_ToolsFile.ParsePath_DP(JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml1TextBox.Text);
                    string[] array3 = Directory.GetFiles(path1, search_Pattern_p, SearchOption.TopDirectoryOnly);
                    int num3 = 0;
                    while ((num3 < array3.Length))
                    {
                        string text4 = array3[num3];
                        FileInfo fileInfo1 = new System.IO.FileInfo(text4);
                        UltraListViewItem ultraListViewItem1 = JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraListView1.Items.Add(null, null);
                        ultraListViewItem1.Tag = fileInfo1.FullName;
                        ultraListViewItem1.Value = fileInfo1.Name;
                        ultraListViewItem1.Appearance.Image = this.AddImageToListAndReturnIndex(fileInfo1.FullName);
                        UltraListViewSubItem ultraListViewSubItem_1 = ultraListViewItem1.SubItems[JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraListView1.SubItemColumns["size"]];
                        UltraListViewSubItem ultraListViewSubItem_2 = ultraListViewItem1.SubItems[JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraListView1.SubItemColumns["type"]];
                        UltraListViewSubItem ultraListViewSubItem_3 = ultraListViewItem1.SubItems[JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraListView1.SubItemColumns["date"]];
                        // Dividing by 1024d keeps the fraction. For example, 1536 bytes gives 1.5,
                        // shown with three decimals in the current culture, such as "1.500 KB".
                        double length = fileInfo1.Length / 1024d;
                        ultraListViewSubItem_1.Value = length.ToString("N3") + " KB";
                        ultraListViewSubItem_2.Value = fileInfo1.Extension + " File";
                        DateTime lastWriteTime = fileInfo1.LastWriteTime;
                        ultraListViewSubItem_3.Value = lastWriteTime.ToString("dd.MM.yyyy HH:mm");
                        num3 = (num3 + 1);
                    }
                }
                if ((((JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml2TextBox.Text.Equals("") == false) && (Directory.Exists(JF_ToolsFile.ParsePath_DP(JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml2TextBox.Text)) != false) && (path1.Equals(JF_ToolsFile.ParsePath_DP(JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml2TextBox.Text)) == false))))
                {
                    path1 = JF_ToolsFile.ParsePath_DP(JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml2TextBox.Text);
                    string[] array4 = Directory.GetFiles(path1, search_Pattern_p, SearchOption.TopDirectoryOnly);
                    int num4 = 0;
                    while ((num4 < array4.Length))
                    {
                        string text5 = array4[num4];
                        FileInfo fileInfo1 = new System.IO.FileInfo(text5);
                        UltraListViewItem ultraListViewItem1 = JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraListView1.Items.Add(null, null);
                        ultraListViewItem1.Tag = fileInfo1.FullName;
                        ultraListViewItem1.Value = fileInfo1.Name;
                        ultraListViewItem1.Appearance.Image = this.AddImageToListAndReturnIndex(fileInfo1.FullName);
                        UltraListViewSubItem ultraListViewSubItem_1 = ultraListViewItem1.SubItems[JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraListView1.SubItemColumns["size"]];
                        UltraListViewSubItem ultraListViewSubItem_2 = ultraListViewItem1.SubItems[JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraListView1.SubItemColumns["type"]];
                        UltraListViewSubItem ultraListViewSubItem_3 = ultraListViewItem1.SubItems[JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraListView1.SubItemColumns["date"]];
                        double length = fileInfo1.Length / 1024d;
                        ultraListViewSubItem_1.Value = length.ToString("N3") + " KB";
                        ultraListViewSubItem_2.Value = fileInfo1.Extension + " File";
                        DateTime lastWriteTime = fileInfo1.LastWriteTime;
                        ultraListViewSubItem_3.Value = lastWriteTime.ToString("dd.MM.yyyy HH:mm");
                        num4 = (num4 + 1);
                    }
                }
                num2 = (num2 + 1);
            }
        }
        
        /// <summary>
        /// Runs the configured command programs on the selected files first. The file is opened
        /// with its associated program only when none of them was started and the item's tag names
        /// an existing file. Errors are shown as messages.
        /// </summary>
        public void OpenFileFromDropDownList(UltraListViewItem itemInfo_p)
        {
            try
            {
                if (((GetTools_Obj().ExecuteProgramDef() == false) && (File.Exists(Conversions.ToString(itemInfo_p.Tag)) != false)))
                {
                    Type type_1 = typeof(System.Diagnostics.Process);
                    string memberName_1 = "Start";
                    object[] obj_2 = new object[] {
                        RuntimeHelpers.GetObjectValue(itemInfo_p.Tag)
                    };
                    bool[] copyBack_1 = new bool[] {
                        true
                    };
                    NewLateBinding.LateCall(null, type_1, memberName_1, obj_2, null, null, copyBack_1, true);
                    if (copyBack_1[0])
                    {
                        itemInfo_p.Tag = RuntimeHelpers.GetObjectValue(obj_2[0]);
                    }
                }
            }
            catch (Exception exception1) // Error occurred
            {
                ProjectData.SetProjectError(exception1);
                Interaction.MsgBox(exception1.Message, Microsoft.VisualBasic.MsgBoxStyle.OkOnly, null);
                ProjectData.ClearProjectError();
            }
        }
        
        /// <summary>
        /// Returns an image index from the file extension, compared in upper case by containment: 1
        /// for anything containing ".TIF" (so .tiff too), 2 for ".CGM", and 0 otherwise.
        /// </summary>
        public int AddImageToListAndReturnIndex(object file_DPNE)
        {
            string extention = JF_ToolsFile.ParsePath_E(Conversions.ToString(file_DPNE));
            int num1 = 0;
            if ((num1 == 0))
            {
                if (extention.ToUpper().Contains(".tif".ToUpper()))
                {
                    num1 = 1;

                }
                else
                {
                    if (extention.ToUpper().Contains(".cgm".ToUpper()))
                    {
                        num1 = 2;

                    }
                }
            }
            return num1;
        }
        
        /// <summary>
        /// Returns the shell icon for a file path, or null when the path is not a file URI or the
        /// native call gives no handle. A null path throws ArgumentException. A path that is not a
        /// valid absolute URI, such as a relative one, is first made absolute with GetFullPath.
        /// </summary>
        private static System.Drawing.Icon ExtractAssociatedIcon(string filePath)
        {
            int index = 0;
            if (((filePath == null)))
            {
                throw new ArgumentException(string.Format("'{0}' is not valid for '{1}'", "null", "filePath"), "filePath");
            }
            System.Uri uri = default(System.Uri);
            try
            {
                uri = new System.Uri(filePath);
            }
            catch (UriFormatException exception1)
            {
                ProjectData.SetProjectError(exception1);
                filePath = System.IO.Path.GetFullPath(filePath);
                uri = new System.Uri(filePath);
                ProjectData.ClearProjectError();
            }
            if (uri.IsFile)
            {
                System.Text.StringBuilder iconPath = new System.Text.StringBuilder(260);
                iconPath.Append(filePath);
                // The native call receives the path in a writable buffer and the icon index by
                // ref.
                System.IntPtr handle = SafeNativeMethods.ExtractAssociatedIcon(new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero), iconPath, ref index);
                if (((handle != System.IntPtr.Zero)))
                {
                    return System.Drawing.Icon.FromHandle(handle);
                }
            }
            return null;
        }
        
        /// <summary>
        /// Remembers the original dif file for PSPad and shows its text in an "Org. CB Dif File"
        /// tab. The tab's tag is the file path, so openResultTextInTxtEditor opens the real file. A
        /// tab with the same caption and the same path is not added twice.
        /// </summary>
        public void SetOriginalDifTifFileToTextBox(string cbDifTifFileOriginal_p)
        {
            if ((File.Exists(cbDifTifFileOriginal_p) != false))
            {
                UltraTab ultraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
                this.cbDifTifFileOriginal = cbDifTifFileOriginal_p;
                string tabControlTag = "Org. CB Dif File";

                string text_p = System.IO.File.ReadAllText(cbDifTifFileOriginal_p);

                string tag_p =cbDifTifFileOriginal_p;
                bool test1 = false;
                UltraTabsCollection.TabEnumerator enumerator = JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CompareUltraTabControl.Tabs.GetEnumerator();
                while ((enumerator.MoveNext() != false))
                {
                    UltraTab current = enumerator.Current;
                    // The caption test comes first, and && stops there, so Controls[0] is only
                    // read for tabs with this caption. Tif tabs have no controls until
                    // LoadTifCompareFiles runs.
                    if ((((Operators.CompareString(current.Text, tabControlTag, false) == 0) && (current.TabPage.Controls[0].Tag != null) && (Operators.CompareString(Conversions.ToString(current.TabPage.Controls[0].Tag), tag_p, false) == 0))))
                    {
                        test1 = true;
                    }
                }
                if ((test1 == false))
                {
                    this.CreateNewTabWithTextBoxForCompare(tabControlTag, tag_p, text_p);
                }
            }
        }
        
        /// <summary>
        /// Clears the group combo and all compare tabs, then adds "all" and derives groups from the
        /// compare XML names. The first name sets the directory, separator, group and first
        /// extension, and the second name sets the second extension. Every top-level "*" +
        /// separator + ext1 + ".xml" file whose path does not contain ext2 contributes its group
        /// once. The current group is selected when it is listed.
        /// </summary>
        public void GetCheckBoxGroupsAndSetThemToTheComboBox()
        {
            JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.selectCompareGroupComboBox.Items.Clear();
            JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CompareUltraTabControl.Tabs.Clear();
            JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.selectCompareGroupComboBox.Items.Add("all");
            JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.selectCompareGroupComboBox.SelectedIndex = 0;

            {
                if ((File.Exists(JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml1TextBox.Text) && File.Exists(JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml1TextBox.Text) && (JF_ToolsFile.ParsePath_N(JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml1TextBox.Text).Contains("_") && JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml2TextBox.Text.Contains("_"))))
                {
                    string cbGroupDir = JF_ToolsFile.ParsePath_DP(JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml1TextBox.Text);
                    this.cbGroupDir = cbGroupDir;
                    string text1 = "_";
                    string text2 = JF_ToolsFile.ParsePath_N(JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml1TextBox.Text);
                    // For example, part01_#A contains "_#", so the separator becomes "_#", the
                    // group "part01" and ext1 "A".
                    if ((text2.Contains("_#") != false))
                    {
                        text1 = "_#";
                    }
                    this.extentionStartString = text1;
                    this.actGroupName = text2.Substring(0, text2.LastIndexOf(this.extentionStartString));
                    if ((this.actGroupName.Contains("master_") != false))
                    {
                        // Adding 6, the length of "master", keeps the name up to "master" and
                        // drops the underscore and everything after. For example, x_master_y gives
                        // x_master.
                        this.actGroupName = this.actGroupName.Substring(0, this.actGroupName.IndexOf("master_") + 6);
                    }
                    
                    string text3 = JF_ToolsFile.ParsePath_N(JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml2TextBox.Text);
                    string text4 = text2.Substring(text2.LastIndexOf(this.extentionStartString) + this.extentionStartString.Length);
                    this.cbGroupExtention1 = text4;
                    string text5 = text3.Substring(text3.LastIndexOf(this.extentionStartString) + this.extentionStartString.Length);
                    this.cbGroupExtention2 = text5;

                    // With separator "_#" and ext1 "A", the pattern is *_#A.xml.
                    string[] array = Directory.GetFiles(cbGroupDir, "*" + this.extentionStartString + text4 + ".xml", SearchOption.TopDirectoryOnly);
                    int num1 = 0;
                    while ((num1 < array.Length))
                    {
                        string text6 = array[num1];
                        if (((text6.Contains(text5) == false) ))
                        {
                            string text7 = JF_ToolsFile.ParsePath_N(text6);
                            if ((text7.Contains("master_") != false))
                            {
                                text7 = text7.Substring(0, text7.IndexOf("master_") + 6);
                            }
                            else
                            {
                                text7 = text7.Substring(0, text7.LastIndexOf(this.extentionStartString));
                            }
                            if ((JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.selectCompareGroupComboBox.Items.Contains(text7) == false))
                            {
                                JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.selectCompareGroupComboBox.Items.Add(text7);
                            }
                        }
                        num1 = (num1 + 1);
                    }
                }
            }
            if ((JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.selectCompareGroupComboBox.Items.Contains(JobManager.CmdTools.CheckBox.SettingsManager.Tools_cls.GetTools_Obj().actGroupName) != false))
            {
                JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.selectCompareGroupComboBox.SelectedItem = JobManager.CmdTools.CheckBox.SettingsManager.Tools_cls.GetTools_Obj().actGroupName;
            }
        }
        
        /// <summary>
        /// For the selected group, sets each text box to the first file matching group + "*" +
        /// separator + extension + ".xml" in cbGroupDir, such as part01*_#A.xml. A text box is
        /// changed only when its file exists. It relies on GetCheckBoxGroupsAndSetThemToTheComboBox
        /// having set the directory, separator and extensions.
        /// </summary>
        public void SetExtractedCBXmlFilesByGroup()
        {
            if (((JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.selectCompareGroupComboBox.Text != null) && (!JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.selectCompareGroupComboBox.Text.Equals("") && (JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.selectCompareGroupComboBox.Text.Equals("all") == false))))
            {
                string actGroupName_p = JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.selectCompareGroupComboBox.Text;
                this.actGroupName = actGroupName_p;
                string path1 = JF_ToolsFile.FileFindFirstFileInSubDir(this.cbGroupDir, (((actGroupName_p + "*") + this.extentionStartString) + this.cbGroupExtention1) + ".xml");
                string path2 = JF_ToolsFile.FileFindFirstFileInSubDir(this.cbGroupDir, (((actGroupName_p + "*") + this.extentionStartString) + this.cbGroupExtention2) + ".xml");
                if ((File.Exists(path1) != false))
                {
                    JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml1TextBox.Text = path1;
                }
                if ((File.Exists(path2) != false))
                {
                    JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml2TextBox.Text = path2;
                }
            }
        }
        
        /// <summary>
        /// Finds the dif text belonging to the current pair when both XML paths contain the group.
        /// It tries group*sep ext1*sep ext2*CBDif.txt and then the reverse order, for example
        /// part01*_#A*_#B*CBDif.txt. Returns "" when nothing matches.
        /// </summary>
        public string GetOriginalCBDifTxtFile()
        {
            string path2 = "";
            string text3 = this.actGroupName;
            if (((JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml1TextBox.Text.Contains(text3) != false) && (JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml2TextBox.Text.Contains(text3) != false)))
            {
                if ((this.cbGroupDir.Equals("") == false))
                {
                    path2 = JF_ToolsFile.FileFindFirstFileInSubDir(this.cbGroupDir, (((((((text3 + "*") + this.extentionStartString) + this.cbGroupExtention1) + "*") + this.extentionStartString) + this.cbGroupExtention2) + "*CBDif.txt"));
                    if ((path2.Equals("") != false))
                    {
                        path2 = JF_ToolsFile.FileFindFirstFileInSubDir(this.cbGroupDir, (((((((text3 + "*") + this.extentionStartString) + this.cbGroupExtention2) + "*") + this.extentionStartString) + this.cbGroupExtention1) + "*CBDif.txt"));
                    }
                }
                // The fallback runs only if both extensions contain "_". It uses the part after
                // the first underscore of the other extension, so ext1 x_A and ext2 x_B give
                // part01*x_A*B*CBDif.txt. The Contains checks guarantee that Split yields an
                // element [1].
                if ((((path2.Equals("") & this.cbGroupExtention1.Contains("_")) & this.cbGroupExtention2.Contains("_")) & (this.cbGroupDir.Equals("") == false)))
                {
                    path2 = JF_ToolsFile.FileFindFirstFileInSubDir(this.cbGroupDir, (((((text3 + "*") + this.cbGroupExtention1) + "*") + this.cbGroupExtention2.Split('_')[1]) + "*CBDif.txt"));
                    if ((path2.Equals("") != false))
                    {
                        path2 = JF_ToolsFile.FileFindFirstFileInSubDir(this.cbGroupDir, (((((text3 + "*") + this.cbGroupExtention2) + "*") + this.cbGroupExtention1.Split('_')[1]) + "*CBDif.txt"));
                    }
                }
            }
            return path2;
        }
        
        /// <summary>
        /// Switches the main tab to "Compare", adds and selects a new sub-tab, and fills it with a
        /// read-only-looking RichTextBox that does not wrap. The text box's Tag carries the meaning
        /// other methods rely on: "tempCompair" for unsaved results or a file path for the original
        /// dif file.
        /// </summary>
        public void CreateNewTabWithTextBoxForCompare(string tabText_p, string textBoxTag_p, string textBoxText_p)
        {
            JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.TabControl1.SelectedTab = JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.TabControl1.Tabs["Compare"];
            UltraTab ultraTab = new UltraTab();
            ultraTab.Text = tabText_p;
            JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CompareUltraTabControl.Tabs.Add(ultraTab);
            ultraTab.TabPage.Margin = new System.Windows.Forms.Padding(0);
            ultraTab.TabPage.Padding = new System.Windows.Forms.Padding(0);
            JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CompareUltraTabControl.SelectedTab = ultraTab;
            RichTextBox richTextBox = new RichTextBox();
            richTextBox.WordWrap = false;
            richTextBox.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
            richTextBox.BackColor = Color.LightYellow;
            richTextBox.Dock = DockStyle.Fill;
            richTextBox.Font = new System.Drawing.Font("Courier New", 10F);
            ultraTab.TabPage.Controls.Add(richTextBox);
            richTextBox.Tag = textBoxTag_p;
            richTextBox.Text = textBoxText_p;
            richTextBox.Focus();
            richTextBox.ContextMenuStrip = JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.ContextMenuStrip1;
        }
        
        /// <summary>
        /// Adds one tif compare tab for each listed "_1merge.tif" file, matched case-insensitively.
        /// Each tab is tagged with the merged file, the two source tifs and the given dif text
        /// file. No tab is added when the merged file is not found or a tab with the same caption
        /// exists.
        /// </summary>
        public void SetTifCompareFilesAndAdTapPage(string cbDifTxtFile_DPNE)
        {
            new List<string>();
            UltraListViewItemsCollection.UltraListViewItemEnumerator enumerator = JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraListView1.Items.GetEnumerator();
            while (enumerator.MoveNext())
            {
                UltraListViewItem ultraListViewItem = enumerator.Current;
                if (ultraListViewItem.Value.ToString().ToUpper().Contains("_1merge.tif".ToUpper()))
                {
                    string text1 = ultraListViewItem.Text.Substring(0, ultraListViewItem.Text.ToUpper().LastIndexOf("_1merge.tif".ToUpper()));
                    string text2 = ultraListViewItem.Value.ToString();
                    string Tiffmerge_DPNE = "";
                    string Tiff1_DPNE = "";
                    string Tiff2_DPNE = "";
                    // For example, part01_#A_#B_1merge.tif gives part01_#A_#B, which splits on '#'
                    // into "part01_", "A_" and "B". That yields prefix part01, suffix1 #A and
                    // suffix2 #B. Fewer than three parts skips the item.
                    string[] array = text1.Split('#');
                    if ((array.Length >= 3))
                    {
                        string Tiffmerge_NE = array[0].TrimEnd('_');
                        string suffix1 = string.Format("#{0}", array[1]).TrimEnd('_');
                        string suffix2 = string.Format("#{0}", array[2]).TrimEnd('_');
                        // When the name contains both configured extraction suffixes between
                        // underscores, those suffixes replace the ones parsed from the name, in
                        // swapped roles.
                        if ((text2.Contains(string.Concat("_", this.CBconfig_Obj.CBExtractionSuffix1, "_")) & text2.Contains(string.Concat("_", this.CBconfig_Obj.CBExtractionSuffix2, "_"))))
                        {
                            suffix2 = this.CBconfig_Obj.CBExtractionSuffix1;
                            suffix1 = this.CBconfig_Obj.CBExtractionSuffix2;
                        }
                        // The suffixes are passed in swapped order, so the callee's suffix1 is
                        // this method's suffix2.
                        this.TiffFilesViaSuffixGet(text2, suffix2, suffix1, Tiffmerge_NE, ref Tiffmerge_DPNE, ref Tiff1_DPNE, ref Tiff2_DPNE);
                        if ((File.Exists(Tiffmerge_DPNE) != false))
                        {
                            // Caption is the text after the group name, trimmed of separator
                            // characters. With group part01, part01_#A_#B gives "#A_#B". When the
                            // group is "", IndexOf returns 0 and the whole base name remains.
                            string tabControlTag = text1.Substring(text1.IndexOf(this.actGroupName) + this.actGroupName.Length).Trim('_');
                            tabControlTag = tabControlTag.Trim(',');
                            tabControlTag = tabControlTag.Trim('.');
                            tabControlTag = tabControlTag.Trim(':');
                            tabControlTag = tabControlTag.Trim(';');
                            tabControlTag = tabControlTag.Trim('_');
                            bool TabExists_Test1 = false;
                            UltraTabsCollection.TabEnumerator enumerator1 = JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CompareUltraTabControl.Tabs.GetEnumerator();
                            while (enumerator1.MoveNext())
                            {
                                if (enumerator1.Current.Text.Equals(tabControlTag))
                                {
                                    TabExists_Test1 = true;
                                }
                            }
                            if ((TabExists_Test1 == false))
                            {
                                UltraTab ultraTab = new UltraTab();
                                JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CompareUltraTabControl.Tabs.Add(ultraTab);
                                ultraTab.TabPage.Margin = new System.Windows.Forms.Padding(0);
                                ultraTab.TabPage.Padding = new System.Windows.Forms.Padding(0);
                                ultraTab.Text = tabControlTag;
                                ultraTab.Tag = new CompareTif_Cls(Tiffmerge_DPNE, Tiff1_DPNE, Tiff2_DPNE, cbDifTxtFile_DPNE);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Sorts the top-level groupPrefix + "_#*.tif*" files in cbGroupDir into the merged file
        /// and the two sources, comparing in upper case. A source must contain its own suffix
        /// directly before ".TIF", must not contain the other suffix and must not be a merge file.
        /// Later matches overwrite earlier ones, and outputs with no match keep the caller's
        /// values.
        /// </summary>
        private void TiffFilesViaSuffixGet(string Tiffmerge_NE, string suffix1, string suffix2, string groupPrefix,
            ref string Tiffmerge_DPNE, ref string Tiff1_DPNE, ref string Tiff2_DPNE)
        {
            string extentionString = groupPrefix + "_#*.tif*";

            System.Collections.ObjectModel.ReadOnlyCollection<string> readOnlyCollection_1 = JF_ToolsFile.FileFindAllFilesInSubDir(cbGroupDir, extentionString, Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
            System.Collections.Generic.IEnumerator<string> enumerator1 = default(System.Collections.Generic.IEnumerator<string>);
            if ((readOnlyCollection_1 != null))
            {

                try
                {
                    enumerator1 = readOnlyCollection_1.GetEnumerator();
                    while ((enumerator1.MoveNext() != false))
                    {
                        string file_DPNE_p = enumerator1.Current;
                        if ((file_DPNE_p.ToUpper().EndsWith(Tiffmerge_NE.ToUpper()) != false))
                        {
                            Tiffmerge_DPNE = file_DPNE_p;

                        }
                        else
                        {
                            if ((((file_DPNE_p.ToUpper().Contains(suffix1.ToUpper() + ".tif".ToUpper()) & (file_DPNE_p.ToUpper().Contains(suffix2.ToUpper()) == false)) & (file_DPNE_p.ToUpper().Contains("merge.tif".ToUpper()) == false))))
                            {
                                Tiff1_DPNE = file_DPNE_p;

                            }
                            else
                            {
                                if ((((file_DPNE_p.ToUpper().Contains(suffix2.ToUpper() + ".tif".ToUpper()) & (file_DPNE_p.ToUpper().Contains(suffix1.ToUpper()) == false)) & (file_DPNE_p.ToUpper().Contains("merge.tif".ToUpper()) == false))))
                                {
                                    Tiff2_DPNE = file_DPNE_p;

                                }
                            }
                        }
                    }
                }
                finally
                {
                    if ((enumerator1 != null))
                    {
                        enumerator1.Dispose();
                    }
                }
            }
        }
        
        public void LoadTifCompareFiles(UltraTab tab_p)
        {
            // The viewer is built on first load only: the tag must be exactly CompareTif_Cls
            // (subclasses fail the type identity check) and the page must still be empty.
            // Reloading a tab therefore never adds a second viewer.
            if (((tab_p != null) && (tab_p.Tag != null) && (object.ReferenceEquals(tab_p.Tag.GetType(), typeof(CompareTif_Cls))) && (tab_p.TabPage.Controls.Count == 0)))
            {
                CompareTif_Cls obj_p = tab_p.Tag as CompareTif_Cls;
                TiffCompareViewer tiffCompareViewer1 = new TiffCompareViewer(obj_p.mergeTiff_DPNE, obj_p.extention1Tiff_DPNE, obj_p.extention2Tiff_DPNE, obj_p.cbDifTxtFile_DPNE);
                tiffCompareViewer1.Dock = DockStyle.Fill;
                tab_p.TabPage.Controls.Add(tiffCompareViewer1);
            }
        }
        
        /// <summary>
        /// Starts each configured command program that exists on disk, passing arguments built from
        /// the selected list files. Programs whose placeholders cannot all be filled are skipped.
        /// The result is true once any start has been attempted, because the flag is set before
        /// Start, so a failed start still stops the caller from opening the file itself.
        /// </summary>
        public bool ExecuteProgramDef()
        {
            bool flag1 = false;
            Settings_cls settings_cl = new Settings_cls();
            settings_cl = (Settings_cls)JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBSettings_PropertyGrid.SelectedObject;
            List<CBCmdProgDef_cls>.Enumerator enumerator = default(List<CBCmdProgDef_cls>.Enumerator);
            try
            {
                enumerator = settings_cl.CBCmdProgDefs.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    CBCmdProgDef_cls cBCmdProgDef_cl = enumerator.Current;
                    if ((File.Exists(cBCmdProgDef_cl.CmdProg) != false))
                    {
                        List<string> list1 = this.GetValidFilesForProgDef(cBCmdProgDef_cl.Extention);
                        string command_p = Conversions.ToString(this.GetArgumentsForProgDef(list1, cBCmdProgDef_cl.CmdOptions, cBCmdProgDef_cl.CmdDefDir));
                        if ((command_p.Equals("") == false))
                        {
                            System.Diagnostics.ProcessStartInfo processStartInfo1 = new System.Diagnostics.ProcessStartInfo();
                            processStartInfo1.FileName = cBCmdProgDef_cl.CmdProg;
                            processStartInfo1.Arguments = command_p;
                            if ((cBCmdProgDef_cl.CmdDefDir.Equals("") == false))
                            {
                                processStartInfo1.WorkingDirectory = cBCmdProgDef_cl.CmdDefDir;
                            }
                            flag1 = true;
                            try
                            {
                                System.Diagnostics.Process process1 = new System.Diagnostics.Process();
                                process1.StartInfo = processStartInfo1;
                                process1.Start();
                            }
                            catch (Exception exception1)
                            {
                                ProjectData.SetProjectError(exception1);
                                Interaction.MsgBox(exception1.Message, Microsoft.VisualBasic.MsgBoxStyle.OkOnly, null);
                                ProjectData.ClearProjectError();
                            }
                        }
                    }
                }
            }
            finally
            {
                enumerator.Dispose();
            }
            return flag1;
        }
        
        /// <summary>
        /// Collects the tags of selected list items whose extension, upper-cased, is contained in
        /// one of the ';'-separated entries. For example, entries ".tif;.cgm" accept x.TIF. Results
        /// are ordered by entry first, then by selection order, and this order decides #File1,
        /// #File2 and so on.
        /// </summary>
        private List<string> GetValidFilesForProgDef(string extention_p)
        {
            List<string> list1 = new List<string>();
            string[] array = extention_p.Split(';');
            int num1 = 0;
            while ((num1 < array.Length))
            {
                string text1 = array[num1];
                object[] array2 = JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraListView1.SelectedItems.All;
                int num2 = 0;
                while ((num2 < array2.Length))
                {
                    object objectValue_1 = RuntimeHelpers.GetObjectValue(array2[num2]);
                    if ((text1.ToUpper().Contains(JF_ToolsFile.ParsePath_E(Conversions.ToString(NewLateBinding.LateGet(objectValue_1, null, "tag", new object[0], null, null, null))).ToUpper()) != false))
                    {
                        list1.Add(Conversions.ToString(NewLateBinding.LateGet(objectValue_1, null, "tag", new object[0], null, null, null)));
                    }
                    num2 = (num2 + 1);
                }
                num1 = (num1 + 1);
            }

            return list1;
        }
        
        /// <summary>
        /// Replaces #File1_DPNE#, #File2_DPNE# and so on with the files in order, and #File_DP#
        /// with the working directory. The checks ignore case but Replace does not, so a lowercase
        /// placeholder is detected but stays in the text. Any remaining "#File" clears the result.
        /// For example, "/a #File1_DPNE# /b #File2_DPNE#" with one file returns "", and the program
        /// is not started.
        /// </summary>
        private object GetArgumentsForProgDef(List<string> files_p, string arguments_p, string executionDir_p)
        {
            string str = arguments_p;
            int num1 = 1;
            List<string>.Enumerator enumerator = default(List<string>.Enumerator);
            try
            {
                enumerator = files_p.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    string text1 = enumerator.Current;
                    string text2 = "#File" + num1.ToString() + "_DPNE#";
                    if ((str.ToUpper().Contains(text2.ToUpper()) != false))
                    {
                        str = str.Replace(text2, text1);
                    }
                    num1 = (num1 + 1);
                }
            }
            finally
            {
                enumerator.Dispose();
            }
            if ((str.ToUpper().Contains("#File_DP#".ToUpper()) != false))
            {
                str = str.Replace("#File_DP#", executionDir_p);
            }
            if ((str.ToUpper().Contains("#File".ToUpper()) != false))
            {
                str = "";
            }
            return str;
        }
        
        /// <summary>
        /// Turns a config name into a path under CBConfig_DP. An existing file is added to the
        /// config combo once and selected. A name that does not exist still returns the combined
        /// path, leaving the combo untouched. A null or empty name returns "" and clears the combo
        /// text.
        /// </summary>
        public string SetCbMgrConfigFile(string CBConfig_NE_p)
        {
            string fileDPNE = Path.Combine(this.CBConfig_DP, CBConfig_NE_p);
            if ((string.IsNullOrEmpty(CBConfig_NE_p) == false))
            {
                if ((File.Exists(fileDPNE) != false))
                {
                    if ((JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBMgrConfigFileComboBox.Items.Contains(CBConfig_NE_p) == false))
                    {
                        JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBMgrConfigFileComboBox.Items.Add(CBConfig_NE_p);
                    }
                    JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBMgrConfigFileComboBox.SelectedItem = CBConfig_NE_p;
                }
                else
                { 
                    if ((Operators.CompareString(CBConfig_NE_p, "", false) == 0))
                    {
                        fileDPNE = "";
                    }
                }
            }
            else
            {
                fileDPNE = "";
                JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBMgrConfigFileComboBox.Text = "";
            }
            return fileDPNE;
        }
        
        /// <summary>
        /// Writes CBconfig_Obj to CBConfig_DP when the file already exists or forceSave is set,
        /// then lists and selects the name. Any exception is shown and then ends the application
        /// through Application.Exit.
        /// </summary>
        public void WriteSettingsFile(string settingsFile_NE_p, bool forceSave)
        {
            try
            {
                string path2 = Path.Combine(this.CBConfig_DP, settingsFile_NE_p);
                if ((File.Exists(path2) | forceSave))
                {
                    this.CBconfig_Obj.WriteSettings(path2);
                    if ((JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBMgrConfigFileComboBox.Items.Contains(settingsFile_NE_p) == false))
                    {
                        JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBMgrConfigFileComboBox.Items.Add(settingsFile_NE_p);
                    }
                    JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBMgrConfigFileComboBox.SelectedItem = settingsFile_NE_p;
                }
            }
            catch (Exception exception) // Error occurred
            {
                ProjectData.SetProjectError(exception);
                Interaction.MsgBox(exception.Message, Microsoft.VisualBasic.MsgBoxStyle.OkOnly, null);
                System.Windows.Forms.Application.Exit();
                ProjectData.ClearProjectError();
            }
        }
        
        /// <summary>
        /// Locates the installation root. If the grandparent of the application directory contains
        /// "JobManagerV3" (case-sensitive), it is returned at once. Otherwise the method walks
        /// upward from the application directory itself, comparing case-insensitively, and returns
        /// the first matching folder, or "" when the drive root is passed without a match.
        /// </summary>
        public string GetRootDirRelativeToApplicationDir()
        {
            var directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            if ((directory.Parent.Parent.Name.Contains(JobMgrRootDirName) != false))
            {
                return directory.Parent.Parent.FullName;
            }
            else
            {
                while (true)
                {
                    if ((directory.Name.ToUpper().Contains(JobMgrRootDirName.ToUpper()) != false))
                    {
                        return directory.FullName;
                    }
                    if ((directory.Parent == null) == false)
                    {
                        directory = new DirectoryInfo(directory.Parent.FullName);
                    }
                    else
                    {
                        break;
                    }

                }
            }

            return "";
        }
        
        /// <summary>
        /// Rebuilds the config combo from the top-level CBMgrConfig*.xml files and selects the last
        /// loaded config when it is among them, otherwise the first. It also sets
        /// CBMgrSettigsFileFound, which CBConfigLoad reports, to whether any file was listed.
        /// </summary>
        public void GetAllCBMgrConfigFilesAddItToComboBox()
        {
            JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBMgrConfigFileComboBox.Items.Clear();
            string[] tempFileInfos = Directory.GetFiles(this.CBConfig_DP, "CBMgrConfig*.xml", SearchOption.TopDirectoryOnly);
            bool TestConfigFileFound = false;
            string[] array = tempFileInfos;
            int num1 = 0;
            while ((num1 < array.Length))
            {
                string text1 = array[num1];
                JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBMgrConfigFileComboBox.Items.Add(JF_ToolsFile.ParsePath_NE(text1));
                if (((GetTools_Obj().lastShownCBFilesAndResults_obj != null) && Conversions.ToBoolean((Operators.ConditionalCompareObjectEqual(GetTools_Obj().lastShownCBFilesAndResults_obj.lastLoadedCBMgrConfigFile, JF_ToolsFile.ParsePath_NE(text1), false)))))
                {
                    JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBMgrConfigFileComboBox.SelectedItem = GetTools_Obj().lastShownCBFilesAndResults_obj.lastLoadedCBMgrConfigFile;
                    TestConfigFileFound = true;
                }
                num1 = (num1 + 1);
            }
            if ((JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBMgrConfigFileComboBox.Items.Count > 0))
            {
                this.CBMgrSettigsFileFound = true;
                if ((TestConfigFileFound == false))
                {
                    JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBMgrConfigFileComboBox.SelectedItem = RuntimeHelpers.GetObjectValue(JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBMgrConfigFileComboBox.Items[0]);
                }
            }
            else
            {
                this.CBMgrSettigsFileFound = false;
            }

        }
        
        /// <summary>
        /// Deletes the config named in the combo after confirmation. The list is then rebuilt,
        /// which also updates CBMgrSettigsFileFound. A failed delete only shows the message.
        /// </summary>
        public void DeleteCBMgrConfigFile()
        {
            if (((JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBMgrConfigFileComboBox.Text != null) && (JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBMgrConfigFileComboBox.Text.Equals("") == false) ))
            {
                string path2 = Path.Combine(this.CBConfig_DP, JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CBMgrConfigFileComboBox.Text);
                if (((File.Exists(path2) != false) && (Interaction.MsgBox("Do you want to delete '" + path2 + "' ?", Microsoft.VisualBasic.MsgBoxStyle.OkCancel, "Delete") == Microsoft.VisualBasic.MsgBoxResult.Ok)))
                {
                    try
                    {
                        File.Delete(path2);
                        this.GetAllCBMgrConfigFilesAddItToComboBox();
                    }
                    catch (System.Exception ex)
                    {
                        Interaction.MsgBox(ex.Message, MsgBoxStyle.OkOnly);
                    }
                }
            }
        }
        
        /// <summary>
        /// Always starts from an empty server settings object and loads the configured
        /// ServerSettings XML from JobMgrSettings_DP when it exists. Otherwise it stores the first
        /// ServerSettings*.xml name in the config and tries again. If both attempts find nothing,
        /// JobMgrSettings_obj stays empty, which the later SetDefault methods accept.
        /// </summary>
        public void GetJobServerSettings(bool loadLastWindowPosition_p)
        {
            this.JobMgrSettings_obj = new VALSALOR.PlmJobManager.JobServer.SettingsManager.MyAppl_ServerSettings_cls();
            string text1 = Path.Combine((Tools_cls.GetTools_Obj()).JobMgrSettings_DP, this.CBconfig_Obj.JobServerSettingsXml);
            if ((File.Exists(text1) != false))
            {
                VALSALOR.PlmJobManager.JobServer.SettingsManager.Settings_cls jobServerSettings_cl = new VALSALOR.PlmJobManager.JobServer.SettingsManager.Settings_cls();
                jobServerSettings_cl.ServerSettings_Load(text1, false);
                this.JobMgrSettings_obj = jobServerSettings_cl.ServerSettings;
                try
                {
                    if ((loadLastWindowPosition_p != false))
                    {
                        // When requested, restores this user's saved size and position of the
                        // form. Any error here is swallowed, so the settings already loaded are
                        // kept.
                        this.JF_GUIfrmTools_obj = new VALSALOR.Tools.JF_GUIfrmTools("CheckBoxManager", "CBMgr", System.Environment.UserName);
                        JF_GUIfrmTools_obj.ControlOrg_WidthHeight_XYPos(LoadOrSave_Action.UserDefaultLoad, JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm, "");
                    }
                }
                catch (Exception exception1) // Error occurred
                {
                    ProjectData.SetProjectError(exception1);
                    ProjectData.ClearProjectError();
                }
                return;
            }
            // CBConfig_DP is the same directory as JobMgrSettings_DP, so this checks the
            // configured name once more before replacing it with the result of a file search.
            if ((File.Exists(Path.Combine(this.CBConfig_DP, this.CBconfig_Obj.JobServerSettingsXml)) == false))
            {
                this.CBconfig_Obj.JobServerSettingsXml = this.GetJobMgrSettingsFile();
            }
            text1 = Path.Combine((Tools_cls.GetTools_Obj()).JobMgrSettings_DP, this.CBconfig_Obj.JobServerSettingsXml);
            if ((File.Exists(text1) != false))
            {
                VALSALOR.PlmJobManager.JobServer.SettingsManager.Settings_cls settings_cl = new VALSALOR.PlmJobManager.JobServer.SettingsManager.Settings_cls();
                settings_cl.ServerSettings_Load(text1, false);
                this.JobMgrSettings_obj = settings_cl.ServerSettings;
                try
                {
                    if ((loadLastWindowPosition_p != false))
                    {
                        this.JF_GUIfrmTools_obj = new VALSALOR.Tools.JF_GUIfrmTools("CheckBoxManager", "CBMgr", System.Environment.UserName);
                        JF_GUIfrmTools_obj.ControlOrg_WidthHeight_XYPos(LoadOrSave_Action.UserDefaultLoad, JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm, "");
                    }
                }
                catch (Exception exception3) // Error occurred
                {
                    ProjectData.SetProjectError(exception3);
                    ProjectData.ClearProjectError();
                }
            }
        }
        
        /// <summary>
        /// Builds the window title from the mode, the current dif file name and the version stamp,
        /// as "[Comp:name][stamp]". In view mode the tab at index 1 is removed twice, which removes
        /// the second and third tabs because the third moves up after the first removal.
        /// </summary>
        public void SetApplTitel()
        {
            if (this.applMode.ToUpper().Contains("View".ToUpper()))
            {
                JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.Text = "CB.View:";
                JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.TabControl1.Tabs.RemoveAt(1);
                JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.TabControl1.Tabs.RemoveAt(1);
            }
            else
            {
                JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.Text = "CB.Mgr:";
            }
            CheckBoxSettingsManager_frm frmDraftChecker_frm = JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm;
            CheckBoxSettingsManager_frm frmDraftChecker_frm1 = frmDraftChecker_frm;
            frmDraftChecker_frm.Text = frmDraftChecker_frm1.Text + string.Format("[Comp:{0}][{1}]", JF_ToolsFile.ParsePath_NE(this.actCBFilesAndResults_obj.CBDifTxtFile), CBTools_2012_05_Main_VersionStamp.VersionStampStaticForPrint);
        }
        
        /// <summary>
        /// Resets the current record, then fills it from the given dif file and the form's XML
        /// paths and group text, reading the result from the dif file.
        /// </summary>
        public void SetActCBFilesAndResults(string orgCbDifTxtFile_DPNE_p)
        {
            this.actCBFilesAndResults_obj.ResetToDefaultValues();
            this.actCBFilesAndResults_obj.CBDifTxtFile = orgCbDifTxtFile_DPNE_p;
            this.actCBFilesAndResults_obj.CBXmlFile1_DPNE = JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml1TextBox.Text;
            this.actCBFilesAndResults_obj.CBXmlFile2_DPNE = JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml2TextBox.Text;
            this.actCBFilesAndResults_obj.groupname = JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.selectCompareGroupComboBox.Text;
            this.actCBFilesAndResults_obj.result = this.GetResultFromCBDifTxtFile(orgCbDifTxtFile_DPNE_p);
        }
        
        /// <summary>
        /// Returns the text after the last line starting with "ResultMsgShort.....:", trimmed. For
        /// example, "ResultMsgShort.....:  OK " gives "OK". Returns "" when the file or the line is
        /// missing.
        /// </summary>
        private string GetResultFromCBDifTxtFile(string orgCbDifTxtFile_DPNE_p)
        {
            string text1 = "";
            if ((File.Exists(orgCbDifTxtFile_DPNE_p) != false))
            {
                string[] array1 = File.ReadAllLines(orgCbDifTxtFile_DPNE_p);
                int num1 = 0;
                while ((num1 < array1.Length))
                {
                    string text2 = array1[num1];
                    if ((text2.StartsWith("ResultMsgShort.....:") != false))
                    {
                        text1 = text2.Substring("ResultMsgShort.....:".Length).Trim();
                    }
                    num1 = (num1 + 1);
                }
            }
            return text1;
        }
        
        /// <summary>
        /// Clears the compare tabs before showing the stored XML paths, so no result from the
        /// previous pair remains visible.
        /// </summary>
        public void LoadFilesAndResults(CBFilesAndResults_cls cbFilesAndResults_obj_p)
        {
            JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml1TextBox.Text = "";
            JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml2TextBox.Text = "";
            JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.CompareUltraTabControl.Tabs.Clear();
            JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml1TextBox.Text = cbFilesAndResults_obj_p.CBXmlFile1_DPNE;
            JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml2TextBox.Text = cbFilesAndResults_obj_p.CBXmlFile2_DPNE;
        }
        
        /// <summary>
        /// The four comparison tools are enabled together only when both XML files exist, and are
        /// all disabled otherwise.
        /// </summary>
        public void SetToolBarButtonState()
        {
            if ((File.Exists(JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml1TextBox.Text) && File.Exists(JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.xml2TextBox.Text)))
            {
                JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraToolbarsManager2.Tools["Compare"].SharedProps.Enabled = true;
                JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraToolbarsManager2.Tools["Open Compare Result in TXT Editor"].SharedProps.Enabled = true;
                JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraToolbarsManager2.Tools["Open and Compare in TXT Editor"].SharedProps.Enabled = true;
                JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraToolbarsManager2.Tools["Open CB Data Directory"].SharedProps.Enabled = true;
            }
            else
            {
                JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraToolbarsManager2.Tools["Compare"].SharedProps.Enabled = false;
                JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraToolbarsManager2.Tools["Open Compare Result in TXT Editor"].SharedProps.Enabled = false;
                JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraToolbarsManager2.Tools["Open and Compare in TXT Editor"].SharedProps.Enabled = false;
                JobManager.CmdTools.CheckBox.SettingsManager.My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraToolbarsManager2.Tools["Open CB Data Directory"].SharedProps.Enabled = false;
            }
        }
        
        /// <summary>
        /// Fills an empty data root with &lt;server data root&gt;\JobMgrData, creating the folder
        /// if needed. It acts only when server settings are loaded and their data root exists. The
        /// value is stored even if creating the folder failed.
        /// </summary>
        public void SetDefaultJobMgrDataRootDP()
        {
            if (((this.CBconfig_Obj.JobMgrDataOrg_Root_DP.Equals("") && (this.JobMgrSettings_obj != null)) && Directory.Exists(this.JobMgrSettings_obj.Dir_DataRoot_DP_12Data)))
            {
                string val_12Path = Path.Combine(this.JobMgrSettings_obj.Dir_DataRoot_DP_12Data, "JobMgrData");
                try
                {
                    if ((Directory.Exists(val_12Path) == false))
                    {
                        Directory.CreateDirectory(val_12Path);
                    }
                }
                catch (Exception exception1)
                {
                    ProjectData.SetProjectError(exception1);
                    ProjectData.ClearProjectError();
                }
                this.CBconfig_Obj.JobMgrDataOrg_Root_DP = val_12Path;
            }
        }
        
        /// <summary>
        /// With server settings loaded, ensures
        /// Root_DP\03-BinPublic.ClientServer\JobManagerCmdTools_Resources exists, ignoring errors.
        /// Only an empty classification path is replaced with CBExtract_ResultClassification.xml in
        /// that folder.
        /// </summary>
        public void SetDefaultCBResultClassificationFile()
        {
            if ((this.JobMgrSettings_obj != null))
            {
                string text3 = Path.Combine(this.Root_DP, "03-BinPublic.ClientServer");
                text3 = Path.Combine(text3, "JobManagerCmdTools_Resources");
                if ((this.JobMgrSettings_obj != null))
                {
                    try
                    {
                        if ((Directory.Exists(text3) == false))
                        {
                            Directory.CreateDirectory(text3);
                        }
                    }
                    catch (Exception exception)
                    {
                        ProjectData.SetProjectError(exception);
                        ProjectData.ClearProjectError();
                    }
                    if ((this.CBconfig_Obj.CBExtractionResultClassification_DPNE.Equals("")))
                    {
                        this.CBconfig_Obj.CBExtractionResultClassification_DPNE = Path.Combine(text3, "CBExtract_ResultClassification.xml");
                    }
                }
            }
        }
    }
}
