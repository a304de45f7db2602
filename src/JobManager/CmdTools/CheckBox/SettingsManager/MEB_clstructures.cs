/*
 * Keeps a short recent list of CB entries, each holding two XML file paths, a diff text file path,
 * a group name and a result text, and stores it per Windows user as XML together with the last
 * loaded config file and three background colours. add puts the newest entry first, drops older
 * entries of the same group and keeps at most ten. LoadLastShownFilesAndResults and WriteFile move
 * the whole instance through the object serializer. SetLastFilesAndResultsToToolBar turns the list
 * into popup menu buttons followed by an Exit button.
 */
using VALSALOR.Tools; // imports all the Functions out of the Class Tools
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

// Class Definitions
namespace JobManager.CmdTools.CheckBox.SettingsManager
{
    /// <summary> 
    /// Class holdes active CB settings information 
    /// </summary>
    public class CBFilesAndResults_cls
    {
        // Properties
        private string _CBXmlFile1_DPNE; // Filename Localtion XML file 1
        private string _CBXmlFile2_DPNE; // Filename Localtion XML file 2
        private string _CBDifTxtFile; // Filename Localtion dif output file
        private string _groupname; // Channel name
        private string _result; // result status print 


        /// <summary>
        /// All strings start empty rather than null, so Equals, Copy and the Contains checks in add
        /// can run on a fresh instance without a null dereference.
        /// </summary>
        public CBFilesAndResults_cls()
        {
            CBXmlFile1_DPNE = "";
            CBXmlFile2_DPNE = "";
            CBDifTxtFile = "";
            groupname = "";
            result = "";
        }
        public string CBXmlFile1_DPNE { get => _CBXmlFile1_DPNE; set => _CBXmlFile1_DPNE = value; }
        public string CBXmlFile2_DPNE { get => _CBXmlFile2_DPNE; set => _CBXmlFile2_DPNE = value; }
        public string CBDifTxtFile { get => _CBDifTxtFile; set => _CBDifTxtFile = value; }
        public string groupname { get => _groupname; set => _groupname = value; }
        public string result { get => _result; set => _result = value; }
        /// <summary>
        /// Restores the same empty values the constructor sets, so an instance can be reused.
        /// </summary>
        public void ResetToDefaultValues()
        {
            CBXmlFile1_DPNE = "";
            CBXmlFile2_DPNE = "";
            CBDifTxtFile = "";
            groupname = "";
            result = "";
        }
        /// <summary>
        /// Equality looks only at the diff file, group name and result; two entries that differ
        /// only in their XML paths compare equal. If CTypeTry cannot take obj as this type, the
        /// result is false.
        /// </summary>
        public override bool Equals(object obj)
        {
            CBFilesAndResults_cls equalObj = new CBFilesAndResults_cls();
            bool functionReturnValue = false;
            if (JF_Tools.CTypeTry<CBFilesAndResults_cls>(obj, ref equalObj))
            {
                if (CBDifTxtFile.Equals(equalObj.CBDifTxtFile) && groupname.Equals(equalObj.groupname) && result.Equals(equalObj.result))
                    functionReturnValue = true;
                else
                    functionReturnValue = false;

            }
            else
            {
                functionReturnValue = false;
            }
            return functionReturnValue;
        }
        /// <summary>
        /// Copies field by field into a new instance; strings are immutable, so later changes to
        /// either object do not affect the other.
        /// </summary>
        public CBFilesAndResults_cls Copy()
        {
            CBFilesAndResults_cls retVal = new CBFilesAndResults_cls();

            retVal.CBXmlFile1_DPNE = CBXmlFile1_DPNE;
            retVal.CBXmlFile2_DPNE = CBXmlFile2_DPNE;
            retVal.CBDifTxtFile = CBDifTxtFile;
            retVal.groupname = groupname;
            retVal.result = result;

            return retVal;
        }
    }

    /// <summary> 
    /// Class holds backup of last shown CB settings information
    /// </summary>
    public class LastShownCBFilesAndResults_cls
    {
        // Constants
        private const int numberOfLastFilesAndResultsToSave = 10;

        // Vars
        public string lastLoadedCBMgrConfigFile;
        /// <summary>
        /// HTML colour strings; the constructor sets white for both images and a fixed grey for the
        /// merge view, and LoadLastShownFilesAndResults overwrites them from the saved file.
        /// </summary>
        public string Img1BackGroundColorHTML;
        public string Img2BackGroundColorHTML;
        public string MergeBackGroundColorHTML;

        // Properties
        private List<CBFilesAndResults_cls> _lastShownFilesAndResults;
        public List<CBFilesAndResults_cls> lastShownFilesAndResults { get => _lastShownFilesAndResults; set => _lastShownFilesAndResults = value; }
        /// <summary>
        /// Recomputed on every access, so a change to the configured root directory is picked up by
        /// the next load or write.
        /// </summary>
        private string settingsFile_DPNE { get => GetSettingsFile(); }

        // build Default InstanceSettings
        public LastShownCBFilesAndResults_cls()
        {
            lastLoadedCBMgrConfigFile = "";
            Img1BackGroundColorHTML = System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.White);
            Img2BackGroundColorHTML = System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.White);
            MergeBackGroundColorHTML = "#EBEBEE";
            lastShownFilesAndResults = new List<CBFilesAndResults_cls>();
        }

        private string GetSettingsFile()
        {
            string functionReturnValue = null;
            try
            {
               // Builds <CBConfig_DP>\CBMgrConfigSettings\<Windows user
               // name>\CBConfigUserSettings.xml, giving each user a separate settings file.
               functionReturnValue = Path.Combine(Path.Combine(Path.Combine(Tools_cls.GetTools_Obj().CBConfig_DP,"CBMgrConfigSettings"), Environment.UserName),"CBConfigUserSettings.xml");
            }
            catch (Exception ex)
            {
                // Any failure yields an empty path. File.Exists then returns false and loading
                // does nothing.
                functionReturnValue = "";
            }

            return functionReturnValue;
        }
        /// <summary>
        /// Reads a whole instance from the settings file and copies its list, config file and
        /// colours into this object rather than replacing it. A missing file or any exception
        /// leaves the current values unchanged.
        /// </summary>
        public void LoadLastShownFilesAndResults()
        {

            try
            {
                if (File.Exists(settingsFile_DPNE))
                {
                    var serializerObj = new JF_ObjectSerialization_cls();
                    var lastShownFilesAndResultsTMP = serializerObj.ReadFromXML_DPNE<LastShownCBFilesAndResults_cls>(settingsFile_DPNE);
                    lastShownFilesAndResults = lastShownFilesAndResultsTMP.lastShownFilesAndResults;
                    lastLoadedCBMgrConfigFile = lastShownFilesAndResultsTMP.lastLoadedCBMgrConfigFile;
                    Img1BackGroundColorHTML  = lastShownFilesAndResultsTMP.Img1BackGroundColorHTML;
                    Img2BackGroundColorHTML = lastShownFilesAndResultsTMP.Img2BackGroundColorHTML;
                    MergeBackGroundColorHTML = lastShownFilesAndResultsTMP.MergeBackGroundColorHTML;
                }
            }
            catch (Exception ex)
            {
            }

        }
        public void add(CBFilesAndResults_cls cbFilesAndResults_obj_p)
        {
            // An entry is only recorded when both XML paths contain its group name, for example
            // group "Ch1" with paths under a "Ch1" folder. An empty group name passes, because
            // every string contains the empty string.
            if (cbFilesAndResults_obj_p.CBXmlFile1_DPNE.Contains(cbFilesAndResults_obj_p.groupname) && cbFilesAndResults_obj_p.CBXmlFile2_DPNE.Contains(cbFilesAndResults_obj_p.groupname))
            {
                var lastShownFilesAndResultsTMP = new List<CBFilesAndResults_cls>();
                foreach (var item in lastShownFilesAndResults)
                {
                    // Remove Channel entries with matching channelname
                    if (!item.groupname.Equals(cbFilesAndResults_obj_p.groupname))
                    {
                        // Every kept entry is copied, so the list owns its items and callers'
                        // objects are never shared with it.
                        lastShownFilesAndResultsTMP.Add(item.Copy());
                    }
                }

                lastShownFilesAndResults = lastShownFilesAndResultsTMP.ToList();
                // The new entry goes to index 0, so the list runs from most recent to oldest.
                lastShownFilesAndResults.Insert(0, cbFilesAndResults_obj_p.Copy());
                lastShownFilesAndResults.Distinct();

                if (lastShownFilesAndResults.Count > numberOfLastFilesAndResultsToSave)
                {
                    // Trims the tail. With ten stored entries and a new group, the count becomes
                    // 11 and GetRange(0, 10) drops the oldest one.
                    lastShownFilesAndResults = lastShownFilesAndResults.GetRange(0, numberOfLastFilesAndResultsToSave);
                }

            }
        }
        public void SetLastLoadedCBConfigFile(string configFile_p)
        {
            lastLoadedCBMgrConfigFile = configFile_p;
        }
         
        /// <summary>
        /// Creates the per-user folder first, because the serializer writes into a directory that
        /// may not exist yet. A failure there is ignored so that the write is still attempted. Any
        /// write error is swallowed, leaving the file as it was.
        /// </summary>
        public void WriteFile()
        {

            try
            {
                try
                {
                    if (!Directory.Exists(JF_ToolsFile.ParsePath_DP(settingsFile_DPNE)))
                    {
                        Directory.CreateDirectory(JF_ToolsFile.ParsePath_DP(settingsFile_DPNE));
                    }
                }
                catch (Exception ex)
                {
                }
                var serializerObj = new JF_ObjectSerialization_cls();
                serializerObj.WriteToXML_DPNE(this, settingsFile_DPNE);


            }
            catch (Exception ex)
            {
            }
        }

        public void SetLastFilesAndResultsToToolBar(ref Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool_p)
        {
            // The menu is rebuilt from scratch on each call, so it always mirrors the current list
            // order.
            popupMenuTool_p.Tools.Clear();
            int counter = 0;
            foreach (var item in lastShownFilesAndResults)
            {

                // Keys run lastLoadedFiles0, lastLoadedFiles1 and so on by list position, so the
                // same key can point to a different entry after the list changes.
                var toolButtonKey = "lastLoadedFiles" + counter;
                var toolButton = new Infragistics.Win.UltraWinToolbars.ButtonTool(toolButtonKey);
                toolButton.SharedProps.Caption = item.groupname;
                // The button's Tag carries the entry object itself, so whoever handles a click can
                // read its files and result directly.
                toolButton.SharedProps.Tag = item;
                toolButton.SharedProps.Category = "last opend files";
                var appear = new Infragistics.Win.Appearance();
                appear.Image = My.Resources.Resources.Text_Document_Move_Left;
                toolButton.SharedProps.AppearancesSmall.Appearance = appear;
                // An existing tool with the same key is removed from the form's toolbar manager
                // before the new one is added. This way repeated calls replace buttons instead of
                // adding a second tool under one key.
                if (My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraToolbarsManager2.Tools.Exists(toolButtonKey)) My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraToolbarsManager2.Tools.RemoveAt(My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraToolbarsManager2.Tools.IndexOf(toolButtonKey));
                My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraToolbarsManager2.Tools.Add(toolButton);
                // The popup only refers to the tool by key, which is why the button must first be
                // registered with the toolbar manager.
                popupMenuTool_p.Tools.AddTool(toolButtonKey);
                counter += 1;
            }

            // The Exit button is added after the loop, so it always comes last in the menu, even
            // when the list is empty.
            Infragistics.Win.Appearance appear1 = new Infragistics.Win.Appearance();
            appear1.Image = My.Resources.Resources.Schliessen;
            var toolButtonexit = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            toolButtonexit.SharedProps.AppearancesSmall.Appearance = appear1;
            toolButtonexit.SharedProps.Caption = "Exit";
            toolButtonexit.SharedProps.Category = "exit";
            if (My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraToolbarsManager2.Tools.Exists("Exit")) My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraToolbarsManager2.Tools.RemoveAt(My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraToolbarsManager2.Tools.IndexOf("Exit"));
            My.MyProject.Forms.CheckBoxSettingsManager_frm.UltraToolbarsManager2.Tools.Add(toolButtonexit);
            popupMenuTool_p.Tools.AddTool(toolButtonexit.Key);
        }

    }
}
