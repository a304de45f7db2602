/*
 * Starts the CheckBox settings manager from the command line. RunSettingsManager parses the
 * arguments and has LoadSettings resolve the root directory, fill the combo boxes and load a
 * config file and the last-shown history, all on the shared Tools_cls object. It then fills the
 * two XML text boxes, optionally runs a comparison and updates the toolbar. Any exception is
 * turned into a message box rather than thrown.
 */
using System;
using VALSALOR.Tools;

namespace JobManager.CmdTools.CheckBox.SettingsManager
{
    internal static class Main
    {
        public static void RunSettingsManager()
        {


            // Passed to the error handler so the message names where the failure happened.
            const String METH_NAME = "CheckBoxManager.Main.Main";

            try
            {


                CommandLineArguments_cls CLA_Obj = new CommandLineArguments_cls();
                
                // Set before LoadSettings, so the loading steps already see the chosen mode.
                Tools_cls.GetTools_Obj().applMode = CLA_Obj.ApplMode;


                // ====================================================================
                // ====================================================================
                LoadSettings(CLA_Obj);
                // ====================================================================
                // ====================================================================


                if (!CLA_Obj.CBXmlFile1.Equals(""))
                {
                    My.MyProject.Forms.CheckBoxSettingsManager_frm.xml1TextBox.Text = CLA_Obj.CBXmlFile1;
                }

                if (!CLA_Obj.CBXmlFile2.Equals(""))
                {
                    My.MyProject.Forms.CheckBoxSettingsManager_frm.xml2TextBox.Text = CLA_Obj.CBXmlFile2;
                }

                // Only when neither box got a file from the arguments and history exists, the most
                // recent entry (index 0) is restored.
                if (
                    My.MyProject.Forms.CheckBoxSettingsManager_frm.xml1TextBox.Text.Equals("")&
                    My.MyProject.Forms.CheckBoxSettingsManager_frm.xml2TextBox.Text.Equals("") &&
                    Tools_cls.GetTools_Obj().lastShownCBFilesAndResults_obj.lastShownFilesAndResults.Count > 0
                    )
                {
                    Tools_cls.GetTools_Obj().LoadFilesAndResults(
                        Tools_cls.GetTools_Obj().lastShownCBFilesAndResults_obj.lastShownFilesAndResults[0]
                       );
                }


                Tools_cls.GetTools_Obj().GetCheckBoxGroupsAndSetThemToTheComboBox();

                // The comparison runs only when requested and the file from
                // GetOriginalCBDifTxtFile does not exist yet.
                if (CLA_Obj.Compare && !System.IO.File.Exists(Tools_cls.GetTools_Obj().GetOriginalCBDifTxtFile()))
                {
                    Tools_cls.GetTools_Obj().Compare2XmlFiles(My.MyProject.Forms.CheckBoxSettingsManager_frm.xml1TextBox.Text, My.MyProject.Forms.CheckBoxSettingsManager_frm.xml2TextBox.Text);
                }

                { Tools_cls.GetTools_Obj().SetToolBarButtonState(); };

            }



            catch (Exception ex)
            {
                // Every failure in the steps above ends here, so startup stops at the failing
                // step.
                var ErrMsg = JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, METH_NAME);
                Microsoft.VisualBasic.Interaction.MsgBox(ErrMsg, Microsoft.VisualBasic.MsgBoxStyle.OkOnly, null);
            }
            finally { }
            return;
        }

        public static void LoadSettings(CommandLineArguments_cls CLA_Obj_p)
        {
            // Root precedence: the command-line root first, then SetRoot_DP(true, null), then a
            // root relative to the application directory; each later step runs only if Root_DP is
            // still null or empty.
            if (CLA_Obj_p.JobMgr_Root_DP != null && !CLA_Obj_p.JobMgr_Root_DP.Equals(""))
            {
                Tools_cls.GetTools_Obj().SetRoot_DP(false, CLA_Obj_p.JobMgr_Root_DP);
            }


            if (Tools_cls.GetTools_Obj().Root_DP == null || Tools_cls.GetTools_Obj().Root_DP.Equals(""))
            {
                Tools_cls.GetTools_Obj().SetRoot_DP(true, null);
            }

            if (Tools_cls.GetTools_Obj().Root_DP == null || Tools_cls.GetTools_Obj().Root_DP.Equals(""))
            {
                Tools_cls.GetTools_Obj().SetRoot_DP(false, Tools_cls.GetTools_Obj().GetRootDirRelativeToApplicationDir());
            }

            // These fills run after the root is settled.
            Tools_cls.GetTools_Obj().SetCheckBoxXmlFilesToComboBox();

            Tools_cls.GetTools_Obj().GetAllCBMgrConfigFilesAddItToComboBox();



            if (CLA_Obj_p.CBConfigXml != null && !CLA_Obj_p.CBConfigXml.Equals(""))
            {
                Tools_cls.GetTools_Obj().CBConfigLoad(CLA_Obj_p.CBConfigXml, true);
            }



            // Any earlier history object is replaced. It must be loaded here, because the check
            // below and RunSettingsManager both read it.
            Tools_cls.GetTools_Obj().lastShownCBFilesAndResults_obj = new LastShownCBFilesAndResults_cls();
            Tools_cls.GetTools_Obj().lastShownCBFilesAndResults_obj.LoadLastShownFilesAndResults();

            // A config given on the command line wins; the last loaded config is used only when
            // none was given.
            if ((CLA_Obj_p.CBConfigXml == null || CLA_Obj_p.CBConfigXml.Equals("")) && !Tools_cls.GetTools_Obj().lastShownCBFilesAndResults_obj.lastLoadedCBMgrConfigFile.Equals(""))
            {
                Tools_cls.GetTools_Obj().CBConfigLoad(Tools_cls.GetTools_Obj().lastShownCBFilesAndResults_obj.lastLoadedCBMgrConfigFile, true);
            }
        }
    }
}
