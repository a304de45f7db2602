/*
 * Provides a form for editing a list of result classification rules in two modes. The
 * optional-path constructor gives file mode: the toolbar loads, saves, creates, deletes and
 * externally edits XML rule files through ResultClassificationEngine_cls. The list constructor
 * gives rule-list mode: only OK and Cancel are shown, and the caller reads the edited rules back
 * after the form closes. ResulltClassificaton_PropertyGrid_obj is the shared state, holding the
 * current rule list and file path; JFCollectionEditor displays that list, and CloseForm and Save
 * copy the editor's list back. Most actions follow the same pattern: an info line and a PrintL
 * separator, then the work, then green, yellow or red status panels set through infoSys_obj.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinToolbars;
using VALSALOR.Tools;

namespace JobmanagerResultClassManager
{
    public partial class ResultClassManager_frm
    {
        /// <summary>
        /// Wraps InfoSys_uc1, and every action reports through it. It must be created after
        /// InitializeComponent, which creates InfoSys_uc1, and before any load runs.
        /// </summary>
        private Valsalor.InfoSys.JF_InfoSys infoSys_obj;
        /// <summary>
        /// Backing field for actResultClassFile_DPNE. Assign it only through the property so the
        /// grid object's path stays in step. It is null until first set, for example in rule-list
        /// mode.
        /// </summary>
        private string actResultClassFile_DPNE_lp;
        /// <summary>
        /// Shared between all toolbar actions and the caller. Its rule list is what the editor
        /// shows and what gets saved. Its ResultClassification_DPNE is the path used by the
        /// dialogs, Delete and the external editor launch.
        /// </summary>
        public ResulltClassificaton_PropertyGrid_cls ResulltClassificaton_PropertyGrid_obj = new ResulltClassificaton_PropertyGrid_cls();

        /// <summary>
        /// File-mode constructor. With the default empty argument the form opens with an empty
        /// editor and loads nothing. A non-empty path, for example "C:\rules\a.xml", skips the open
        /// dialog and goes straight to ActResultClassFileLoad.
        /// </summary>
        public ResultClassManager_frm( string ResultClassFile_DPNE_p="")
        {
            InitializeComponent();
            // Must come before the load below, because ResultClassFileLoad writes its status
            // messages through infoSys_obj.
            infoSys_obj = new Valsalor.InfoSys.JF_InfoSys(InfoSys_uc1);
            if ( ! ResultClassFile_DPNE_p.Equals(string.Empty))
            {
                ResultClassFileLoad(ResultClassFile_DPNE_p);
            }
        }

        /// <summary>
        /// Rule-list mode: the passed list is handed to the editor, and after ShowDialog the caller
        /// reads ResulltClassificaton_PropertyGrid_obj.ResultClassificationRules_Obj together with
        /// DialogResult. The ref parameter is never reassigned here, so the caller's variable keeps
        /// pointing to the list it passed in.
        /// </summary>
        public ResultClassManager_frm(ref List<JobManagerResultClassification.ResultClassiRule_cls> resClassiRules_p)
        {
            InitializeComponent();
            // Show only the OK and Cancel buttons, hide all other toolbar buttons
            foreach (ToolBase tool in UltraToolbarsManager1.Tools)
            {
                // Keys are compared in upper case so the designer's mixed-case keys match. The
                // designer creates OK and Cancel hidden, so this loop is what makes them visible,
                // while Load, Save, New, Delete, Exit and the text-editor button are hidden in
                // this mode.
                if (tool.Key.ToUpper().Equals("OKBUTTON") | tool.Key.ToUpper().Equals("CANCELBUTTON"))
                {
                    tool.SharedProps.Visible = true;
                }
                else
                {
                    tool.SharedProps.Visible = false;
                }
            }
            infoSys_obj = new Valsalor.InfoSys.JF_InfoSys(InfoSys_uc1);
            ResulltClassificaton_PropertyGrid_obj.ResultClassificationRules_Obj = resClassiRules_p;
            // No file path is set in this mode, so actResultClassFile_DPNE stays at its initial
            // value until a load happens.
            this.JFCollectionEditor.JFCollectionEditorInitialize(ResulltClassificaton_PropertyGrid_obj.ResultClassificationRules_Obj);
        }

        /// <summary>
        /// Setting the path also writes it to
        /// ResulltClassificaton_PropertyGrid_obj.ResultClassification_DPNE. That second copy is the
        /// one read by the open and save dialogs, Delete and OpenWithTextEditor.
        /// </summary>
        public string actResultClassFile_DPNE
        {
            get
            {
                return actResultClassFile_DPNE_lp;
            }
            set
            {
                actResultClassFile_DPNE_lp = value;
                ResulltClassificaton_PropertyGrid_obj.ResultClassification_DPNE = value;
            }
        }

        //********************************************************************************
        // Property 
        //      Name            :   <UltraToolbarsManager1_ToolClick>
        //      Inputs          :   object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs
        //      outputs         :   Nonde
        //      Description     :   Is called from the UltraToolbarsManager if 
        //                          a toolbar button was clicked
        //********************************************************************************
        private void UltraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            // The tool key is the designer's key string, not the caption. For example the
            // text-editor button has the caption "Open with TXT Editor" but the key
            // "OpenWithTXTEditor".
            string actKey_str = e.Tool.Key;
            // A null key becomes "" and falls to the default branch, which does nothing.
            switch (actKey_str ?? "")
            {
                case "Load":
                    {
                        // The file actions print a separator line first, so each action's log
                        // block stands apart in the InfoSys view.
                        infoSys_obj.PrintL();
                        ResultClassFileLoad();
                        break;
                    }
                case "Save":
                    {
                        infoSys_obj.PrintL();
                        ResultClassFileSave();
                        break;
                    }
                case "New":
                    {
                        infoSys_obj.PrintL();
                        ResultClassFileNew();
                        break;
                    }
                case "Delete":
                    {
                        infoSys_obj.PrintL();
                        ResultClassFileDelete();
                        break;
                    }
                case "Exit":
                    {
                        // Exit and OKButton both close with DialogResult.OK, and both go through
                        // CloseForm, so the editor's list is copied back in either case.
                        CloseForm(System.Windows.Forms.DialogResult.OK);
                        break;
                    }
                case "OpenWithTXTEditor":
                    {
                        OpenWithTextEditor();
                        break;
                    }
                case "OKButton":
                    {
                        CloseForm(System.Windows.Forms.DialogResult.OK);
                        break;
                    }
                case "CancelButton":
                    {
                        // Cancel also goes through CloseForm, so the rule list is copied back here
                        // too. Only the DialogResult tells the caller to discard it.
                        CloseForm(System.Windows.Forms.DialogResult.Cancel);
                        break;
                    }

                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// With an empty argument this shows an open dialog, and cancelling it does nothing and
        /// prints nothing. With a path, for example from the constructor or a file drop, it loads
        /// directly without checking that the file exists, so a missing file surfaces through the
        /// engine's read status in ActResultClassFileLoad.
        /// </summary>
        private void ResultClassFileLoad(string fileName_DPNE_p="")
        {
            string fileName_str = "";
            if (fileName_DPNE_p.Equals(string.Empty))
            {
                var openFileDialog_obj = new OpenFileDialog();
                // File.Exists returns false for a null or empty path, so after New or in rule-list
                // mode the dialog opens without a preselected file.
                if (System.IO.File.Exists(ResulltClassificaton_PropertyGrid_obj.ResultClassification_DPNE))
                {
                    openFileDialog_obj.FileName = ResulltClassificaton_PropertyGrid_obj.ResultClassification_DPNE;
                }

                // The folder is taken from ParsePath_DP of the current path and is used only if it
                // names an existing directory. Otherwise the dialog uses its own default folder.
                if (Directory.Exists(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(ResulltClassificaton_PropertyGrid_obj.ResultClassification_DPNE)))
                {
                    openFileDialog_obj.InitialDirectory = VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(ResulltClassificaton_PropertyGrid_obj.ResultClassification_DPNE);
                }

                if ((openFileDialog_obj.ShowDialog()) == System.Windows.Forms.DialogResult.OK)
                {
                    fileName_str = openFileDialog_obj.FileName;
                    ActResultClassFileLoad(fileName_str);
                }
            }
            else // in case that a file name was handed over
            {
                fileName_str = fileName_DPNE_p;
                ActResultClassFileLoad(fileName_str);
            }
        }

        /// <summary>
        /// Sets the new path first so the engine and all messages use it, and keeps the old one for
        /// rollback. The engine constructor reads the file but leaves read errors in ReadStatus.Ex
        /// instead of throwing. This method rethrows them so that every failure reaches the one
        /// catch block. On success the engine's rules replace the shared list and the editor is
        /// rebound to it.
        /// </summary>
        private void ActResultClassFileLoad(string ResultClassFile_DPNE_p)
        {
            string preResultClassFile_DPNE;
            // Saved before the property setter overwrites it, so the catch block can restore the
            // last good path.
            preResultClassFile_DPNE = actResultClassFile_DPNE;
            actResultClassFile_DPNE = ResultClassFile_DPNE_p;
            try
            {
                {
                    var withBlock = infoSys_obj;
                    string argstatusText = "Start loading: loading Result Classification " + actResultClassFile_DPNE;
                    withBlock.PrintInfoLine(ref argstatusText);
                }
                infoSys_obj.PrintL();
                var resultClassiEng_obj = new JobManagerResultClassification.ResultClassificationEngine_cls(actResultClassFile_DPNE);
                // A failed read is turned into an exception here. Without this the code below
                // would bind whatever rule list the engine holds after a failed read.
                if (resultClassiEng_obj.ReadStatus.Ex is not null)
                {
                    throw resultClassiEng_obj.ReadStatus.Ex;
                }
                // The editor is reinitialized from the new list, so any unsaved edits in the
                // editor are dropped without a prompt.
                ResulltClassificaton_PropertyGrid_obj.ResultClassificationRules_Obj = resultClassiEng_obj.ResultClassi_Obj.ResultClassiRules_Obj;
                this.JFCollectionEditor.JFCollectionEditorInitialize(ResulltClassificaton_PropertyGrid_obj.ResultClassificationRules_Obj);
                // An empty path arrives from ResultClassFileDelete, which calls this with
                // string.Empty. With no file name to show, status panel 3 gets a generic text
                // instead.
                if (actResultClassFile_DPNE.Equals(string.Empty))
                {
                    {
                        var withBlock1 = infoSys_obj;
                        string argstatusText1 = "End loading..: " + actResultClassFile_DPNE + " successfully loaded";
                        withBlock1.PrintInfoLine(ref argstatusText1);
                    }
                    {
                        var withBlock2 = infoSys_obj;
                        string argstatusText2 = "Load OK";
                        withBlock2.StatusBarSetCurrActionInfo_Panel1(ref argstatusText2);
                    }
                    {
                        var withBlock3 = infoSys_obj;
                        string argstatusText3 = "New Result Classification successfully loaded";
                        withBlock3.StatusBarSetCurrActionStatusInfo_Panel3(ref argstatusText3);
                    }
                    {
                        var withBlock4 = infoSys_obj;
                        Color argtextColor = Color.Green;
                        withBlock4.StatusBarSetCurrActionStatusInfo_Panel_1und3_BackColor(ref argtextColor);
                    }
                }
                else
                {
                    {
                        var withBlock5 = infoSys_obj;
                        string argstatusText4 = "End loading..: " + actResultClassFile_DPNE + " successfully loaded";
                        withBlock5.PrintInfoLine(ref argstatusText4);
                    }
                    {
                        var withBlock6 = infoSys_obj;
                        string argstatusText5 = "Load OK";
                        withBlock6.StatusBarSetCurrActionInfo_Panel1(ref argstatusText5);
                    }
                    {
                        var withBlock7 = infoSys_obj;
                        // Panel 3 shows the ParsePath_NE form of the path rather than the full
                        // path used in the info line above.
                        string argstatusText6 = VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(actResultClassFile_DPNE)) + " successfully loaded";
                        withBlock7.StatusBarSetCurrActionStatusInfo_Panel3(ref argstatusText6);
                    }
                    {
                        var withBlock8 = infoSys_obj;
                        Color argtextColor1 = Color.Green;
                        withBlock8.StatusBarSetCurrActionStatusInfo_Panel_1und3_BackColor(ref argtextColor1);
                    }
                }

            }
            catch (Exception exc)
            {
                {
                    var withBlock9 = infoSys_obj;
                    string argadd_msg = "";
                    JF_ErrHandler_cls.Appl_ErrMsg_Enum argerr_Appl = JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0001_NotSpec;
                    // PrintEx takes its arguments by ref. The locals exist only to satisfy that
                    // signature, and every handler in this form passes err0001_NotSpec with an
                    // empty extra message.
                    withBlock9.PrintEx(ref exc, argadd_msg, ref argerr_Appl);
                }
                {
                    var withBlock10 = infoSys_obj;
                    string argstatusText7 = "Load ERR";
                    withBlock10.StatusBarSetCurrActionInfo_Panel1(ref argstatusText7);
                }
                {
                    var withBlock11 = infoSys_obj;
                    string argstatusText8 = VALSALOR.Tools.JF_ToolsFile.ParsePath_NE("Error on loading Result Classification " + VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(actResultClassFile_DPNE));
                    withBlock11.StatusBarSetCurrActionStatusInfo_Panel3(ref argstatusText8);
                }
                {
                    var withBlock12 = infoSys_obj;
                    Color argtextColor2 = Color.Red;
                    withBlock12.StatusBarSetCurrActionStatusInfo_Panel_1und3_BackColor(ref argtextColor2);
                }
                // Restores the previous path in both the property and the grid object. When the
                // failure comes from the read at 546, the rule list and the editor have not been
                // touched yet, so the path again matches the rules on screen.
                actResultClassFile_DPNE = preResultClassFile_DPNE;
            }
            // Runs after both success and failure, closing the log block opened at 542.
            infoSys_obj.PrintL();
        }

        //********************************************************************************
        // Property 
        //      Name            :   <ResultClassFileSave>
        //      Inputs          :   Nonde
        //      outputs         :   Nonde
        //      Description     :   Saves a result Classification file and displays the status inf infobar
        //********************************************************************************
        private void ResultClassFileSave()
        {
            // Created outside the try block so that the catch block can still include the chosen
            // FileName in its error text.
            var saveFileDialog_obj = new SaveFileDialog();

            try
            {
                {
                    var withBlock = infoSys_obj;
                    string argstatusText = "Start saving: save actuell Result Classification file";
                    withBlock.PrintInfoLine(ref argstatusText);
                }
                infoSys_obj.PrintL();

                //---> Set the file-params and init the savFileDialog ...
                saveFileDialog_obj.FileName = ResulltClassificaton_PropertyGrid_obj.ResultClassification_DPNE;

                string initDirectory_str = VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(ResulltClassificaton_PropertyGrid_obj.ResultClassification_DPNE);
                // The empty check guards Directory.Exists. If the directory does not exist the
                // dialog keeps its default folder.
                if ((!string.IsNullOrEmpty(initDirectory_str)) & Directory.Exists(initDirectory_str))
                {
                    saveFileDialog_obj.InitialDirectory = initDirectory_str;
                }

                // start saving...
                if (saveFileDialog_obj.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The edited rules are taken from the editor only after the user confirms the
                    // dialog. The cast needs List_obj to be a List of ResultClassiRule_cls; any
                    // other object throws InvalidCastException, which the catch reports as "Save
                    // ERR".
                    ResulltClassificaton_PropertyGrid_obj.ResultClassificationRules_Obj = (List<JobManagerResultClassification.ResultClassiRule_cls>)this.JFCollectionEditor.List_obj;
                    // A fresh engine built with the parameterless constructor is used only as a
                    // writer: its rule list is replaced with the edited one before WriteXml.
                    var resultClassiEng_obj = new JobManagerResultClassification.ResultClassificationEngine_cls();
                    resultClassiEng_obj.ResultClassi_Obj.ResultClassiRules_Obj = ResulltClassificaton_PropertyGrid_obj.ResultClassificationRules_Obj;
                    resultClassiEng_obj.WriteXml(saveFileDialog_obj.FileName);
                    // WriteXml reports failure through DataWriteStatus.Ex rather than throwing, so
                    // the exception is rethrown to reach the common error branch.
                    if (resultClassiEng_obj.DataWriteStatus.Ex is not null)
                    {
                        throw resultClassiEng_obj.DataWriteStatus.Ex;
                    }
                    {
                        var withBlock1 = infoSys_obj;
                        string argstatusText1 = "End saving..: " + saveFileDialog_obj.FileName + " successfully saved";
                        // The chosen file name is used only for messages. actResultClassFile_DPNE
                        // is not updated, so Delete and the text-editor button keep targeting the
                        // previously loaded path.
                        withBlock1.PrintInfoLine(ref argstatusText1);
                    }
                    {
                        var withBlock2 = infoSys_obj;
                        string argstatusText2 = "Save OK";
                        withBlock2.StatusBarSetCurrActionInfo_Panel1(ref argstatusText2);
                    }
                    {
                        var withBlock3 = infoSys_obj;
                        string argstatusText3 = VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(saveFileDialog_obj.FileName)) + " successfully saved";
                        withBlock3.StatusBarSetCurrActionStatusInfo_Panel3(ref argstatusText3);
                    }
                    {
                        var withBlock4 = infoSys_obj;
                        Color argtextColor = Color.Green;
                        withBlock4.StatusBarSetCurrActionStatusInfo_Panel_1und3_BackColor(ref argtextColor);
                    }
                }
                else // ... or handle cancel of FileSaveDialog
                {
                    {
                        var withBlock5 = infoSys_obj;
                        string argstatusText4 = "End saving..: save cancled by user";
                        // Cancelling the save dialog is not an error. It is shown with a yellow
                        // background to set it apart from green success and red failure.
                        withBlock5.PrintInfoLine(ref argstatusText4);
                    }
                    {
                        var withBlock6 = infoSys_obj;
                        string argstatusText5 = "Save Cancled";
                        withBlock6.StatusBarSetCurrActionInfo_Panel1(ref argstatusText5);
                    }
                    {
                        var withBlock7 = infoSys_obj;
                        string argstatusText6 = "Save cancled by user";
                        withBlock7.StatusBarSetCurrActionStatusInfo_Panel3(ref argstatusText6);
                    }
                    {
                        var withBlock8 = infoSys_obj;
                        Color argtextColor1 = Color.Yellow;
                        withBlock8.StatusBarSetCurrActionStatusInfo_Panel_1und3_BackColor(ref argtextColor1);
                    }
                }
            }
            catch (Exception exc)
            {
                {
                    var withBlock9 = infoSys_obj;
                    string argadd_msg = "";
                    JF_ErrHandler_cls.Appl_ErrMsg_Enum argerr_Appl = JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0001_NotSpec;
                    withBlock9.PrintEx(ref exc, argadd_msg, ref argerr_Appl);
                }
                {
                    var withBlock10 = infoSys_obj;
                    string argstatusText7 = "Save ERR";
                    withBlock10.StatusBarSetCurrActionInfo_Panel1(ref argstatusText7);
                }
                {
                    var withBlock11 = infoSys_obj;
                    string argstatusText8 = "Error on saving " + VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(saveFileDialog_obj.FileName));
                    withBlock11.StatusBarSetCurrActionStatusInfo_Panel3(ref argstatusText8);
                }
                {
                    var withBlock12 = infoSys_obj;
                    Color argtextColor2 = Color.Red;
                    withBlock12.StatusBarSetCurrActionStatusInfo_Panel_1und3_BackColor(ref argtextColor2);
                }
            }
            infoSys_obj.PrintL();
        }

        //********************************************************************************
        // Property 
        //      Name            :   <ResultClassFileNew>
        //      Inputs          :   Nonde
        //      outputs         :   Nonde
        //      Description     :   Starts a new Result Classification file and displays the status inf infobar
        //********************************************************************************
        private void ResultClassFileNew()
        {
            // Starts from whatever rule list a ResultClassificationEngine_cls built with the
            // parameterless constructor holds, and clears the current path. The editor is rebound
            // to that list, so unsaved edits in the editor are dropped without a prompt.
            try
            {
                {
                    var withBlock = infoSys_obj;
                    string argstatusText = "Start get new Result Classification: load new Result Classification";
                    withBlock.PrintInfoLine(ref argstatusText);
                }
                infoSys_obj.PrintL();
                // The property setter already clears the grid object's path as well. The
                // assignment at 758 sets the same field to "" again.
                actResultClassFile_DPNE = string.Empty;
                var resultClassiEng_obj = new JobManagerResultClassification.ResultClassificationEngine_cls();
                ResulltClassificaton_PropertyGrid_obj.ResultClassificationRules_Obj = resultClassiEng_obj.ResultClassi_Obj.ResultClassiRules_Obj;
                ResulltClassificaton_PropertyGrid_obj.ResultClassification_DPNE = "";
                // Rebinding after the list and path are replaced keeps the editor and the shared
                // rule list pointing to the same object, which Save and CloseForm depend on.
                this.JFCollectionEditor.JFCollectionEditorInitialize(ResulltClassificaton_PropertyGrid_obj.ResultClassificationRules_Obj);
                {
                    var withBlock1 = infoSys_obj;
                    string argstatusText1 = "End get new Result Classification..: new Result Classification successfully loaded";
                    withBlock1.PrintInfoLine(ref argstatusText1);
                }
                {
                    var withBlock2 = infoSys_obj;
                    string argstatusText2 = "New OK";
                    withBlock2.StatusBarSetCurrActionInfo_Panel1(ref argstatusText2);
                }
                {
                    var withBlock3 = infoSys_obj;
                    string argstatusText3 = "New Result Classification successfully loaded";
                    withBlock3.StatusBarSetCurrActionStatusInfo_Panel3(ref argstatusText3);
                }
                {
                    var withBlock4 = infoSys_obj;
                    Color argtextColor = Color.Green;
                    withBlock4.StatusBarSetCurrActionStatusInfo_Panel_1und3_BackColor(ref argtextColor);
                }
            }
            catch (Exception exc)
            {
                {
                    var withBlock5 = infoSys_obj;
                    string argadd_msg = "";
                    JF_ErrHandler_cls.Appl_ErrMsg_Enum argerr_Appl = JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0001_NotSpec;
                    withBlock5.PrintEx(ref exc, argadd_msg, ref argerr_Appl);
                }
                {
                    var withBlock6 = infoSys_obj;
                    string argstatusText4 = "New ERR";
                    withBlock6.StatusBarSetCurrActionInfo_Panel1(ref argstatusText4);
                }
                {
                    var withBlock7 = infoSys_obj;
                    string argstatusText5 = "Error on load new Result Classification";
                    withBlock7.StatusBarSetCurrActionStatusInfo_Panel3(ref argstatusText5);
                }
                {
                    var withBlock8 = infoSys_obj;
                    Color argtextColor = Color.Red;
                    withBlock8.StatusBarSetCurrActionStatusInfo_Panel_1und3_BackColor(ref argtextColor);
                }
            }
            infoSys_obj.PrintL();
        }

        //********************************************************************************
        // Property 
        //      Name            :   <ResultClassFileDelete>
        //      Inputs          :   Nonde
        //      outputs         :   Nonde
        //      Description     :   deletes a Result Classification file and displays the status inf infobar
        //********************************************************************************
        private void ResultClassFileDelete()
        {
            // Deletes the file at the grid object's current path and then calls
            // ActResultClassFileLoad with an empty path to reset the form. ActResultClassFileLoad
            // catches and reports its own errors, so the success messages here follow whatever
            // that reload reports.
            try
            {
                {
                    var withBlock = infoSys_obj;
                    string argstatusText = "Start deleting: " + ResulltClassificaton_PropertyGrid_obj.ResultClassification_DPNE;
                    withBlock.PrintInfoLine(ref argstatusText);
                }
                infoSys_obj.PrintL();
                // Captured before the reload clears the path, so the messages below can still name
                // the deleted file.
                string deletedFile_DPNE_str = ResulltClassificaton_PropertyGrid_obj.ResultClassification_DPNE;
                // File.Delete throws ArgumentException for an empty path, so pressing Delete after
                // New or with no file loaded ends in the "Delete ERR" branch. For a well-formed
                // path to a file that does not exist it does not throw.
                System.IO.File.Delete(ResulltClassificaton_PropertyGrid_obj.ResultClassification_DPNE);
                ActResultClassFileLoad(string.Empty);
                {
                    var withBlock1 = infoSys_obj;
                    string argstatusText1 = "End deleting..: " + deletedFile_DPNE_str + " successfully deleted";
                    withBlock1.PrintInfoLine(ref argstatusText1);
                }
                {
                    var withBlock2 = infoSys_obj;
                    string argstatusText2 = "Delete OK";
                    withBlock2.StatusBarSetCurrActionInfo_Panel1(ref argstatusText2);
                }
                {
                    var withBlock3 = infoSys_obj;
                    string argstatusText3 = VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(deletedFile_DPNE_str) + " successfully deleted";
                    withBlock3.StatusBarSetCurrActionStatusInfo_Panel3(ref argstatusText3);
                }
                {
                    var withBlock4 = infoSys_obj;
                    Color argtextColor = Color.Green;
                    withBlock4.StatusBarSetCurrActionStatusInfo_Panel_1und3_BackColor(ref argtextColor);
                }
            }
            catch (Exception exc)
            {
                {
                    var withBlock5 = infoSys_obj;
                    string argadd_msg = "";
                    JF_ErrHandler_cls.Appl_ErrMsg_Enum argerr_Appl = JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0001_NotSpec;
                    withBlock5.PrintEx(ref exc, argadd_msg, ref argerr_Appl);
                }
                {
                    var withBlock6 = infoSys_obj;
                    string argstatusText4 = "Delete ERR";
                    withBlock6.StatusBarSetCurrActionInfo_Panel1(ref argstatusText4);
                }
                {
                    var withBlock7 = infoSys_obj;
                    // When the delete itself failed, the reload was not reached and the path still
                    // names the original file, so this message shows it.
                    string argstatusText5 = VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(ResulltClassificaton_PropertyGrid_obj.ResultClassification_DPNE) + " error on deleting";
                    withBlock7.StatusBarSetCurrActionStatusInfo_Panel3(ref argstatusText5);
                }
                {
                    var withBlock8 = infoSys_obj;
                    Color argtextColor = Color.Red;
                    withBlock8.StatusBarSetCurrActionStatusInfo_Panel_1und3_BackColor(ref argtextColor);
                }
            }
            infoSys_obj.PrintL();
        }

        //********************************************************************************
        // Property 
        //      Name            :   <CloseForm>
        //      Inputs          :   dialogRes_p as System.Windows.Forms.DialogResult
        //      outputs         :   Nonde
        //      Description     :   Closes the form when user calls form, DialogResult will be handed over to call form
        //********************************************************************************
        private void CloseForm(System.Windows.Forms.DialogResult dialogRes_p)
        {
            // Read the edited rules from the collection editor
            ResulltClassificaton_PropertyGrid_obj.ResultClassificationRules_Obj = (List<JobManagerResultClassification.ResultClassiRule_cls>)this.JFCollectionEditor.List_obj;

            // Close the form
            DialogResult = dialogRes_p;
            // For a form shown with ShowDialog, setting DialogResult already ends the dialog;
            // Close also covers a form shown without ShowDialog. The list copy-back just above
            // runs for every result, Cancel included.
            Close();
        }

        //********************************************************************************
        // Property 
        //      Name            :   <OpenWithTextEditor>
        //      Inputs          :   Nonde
        //      outputs         :   Nonde
        //      Description     :   Start PSPad wirh actuel Result Classification file and displays the status inf infobar
        //********************************************************************************
        private void OpenWithTextEditor()
        {
            // A null result means that no editor executable was found under the job manager root,
            // and the else branch then opens the file itself. This lookup sits outside the try
            // block, so its exceptions are not reported through infoSys_obj.
            string pspadExePath_DPNE_str = PSPadExePathGet();
            try
            {
                if (pspadExePath_DPNE_str is not null)
                {
                    {
                        var withBlock = infoSys_obj;
                        string argstatusText = "Start open editor: edit Result Classification with PSPad";
                        withBlock.PrintInfoLine(ref argstatusText);
                    }
                    // Separates the start message from the launch and its result messages in the
                    // log.
                    infoSys_obj.PrintL();

                    // Open current Result Classification file with PSPad
                    System.Diagnostics.Process.Start(pspadExePath_DPNE_str, "\"" + ResulltClassificaton_PropertyGrid_obj.ResultClassification_DPNE + "\"");

                    {
                        var withBlock1 = infoSys_obj;
                        string argstatusText1 = "End open editor..: PSPad was successfully started";
                        withBlock1.PrintInfoLine(ref argstatusText1);
                    }
                    {
                        var withBlock2 = infoSys_obj;
                        string argstatusText2 = "Edit OK";
                        withBlock2.StatusBarSetCurrActionInfo_Panel1(ref argstatusText2);
                    }
                    {
                        var withBlock3 = infoSys_obj;
                        string argstatusText3 = "PSPad was successfully started";
                        withBlock3.StatusBarSetCurrActionStatusInfo_Panel3(ref argstatusText3);
                    }
                    {
                        var withBlock4 = infoSys_obj;
                        Color argtextColor = Color.Green;
                        withBlock4.StatusBarSetCurrActionStatusInfo_Panel_1und3_BackColor(ref argtextColor);
                    }
                }
                else
                {
                    {
                        // The fallback branch is taken whenever the root folder or the executable
                        // is missing.
                        var withBlock5 = infoSys_obj;
                        string argstatusText4 = "Start open editor: edit Result Classification with windows standard xml editor";
                        withBlock5.PrintInfoLine(ref argstatusText4);
                    }
                    infoSys_obj.PrintL();

                    // open current Result Classification file with windows standard editor
                    System.Diagnostics.Process.Start(ResulltClassificaton_PropertyGrid_obj.ResultClassification_DPNE);
                    {
                        var withBlock6 = infoSys_obj;
                        string argstatusText5 = "End open editor..: windows standard xml editor was successfully started";
                        withBlock6.PrintInfoLine(ref argstatusText5);
                    }
                    {
                        var withBlock7 = infoSys_obj;
                        string argstatusText6 = "Edit OK";
                        withBlock7.StatusBarSetCurrActionInfo_Panel1(ref argstatusText6);
                    }
                    {
                        var withBlock8 = infoSys_obj;
                        string argstatusText7 = "windows standard xml editor was successfully started";
                        withBlock8.StatusBarSetCurrActionStatusInfo_Panel3(ref argstatusText7);
                    }
                    {
                        var withBlock9 = infoSys_obj;
                        Color argtextColor1 = Color.Green;
                        withBlock9.StatusBarSetCurrActionStatusInfo_Panel_1und3_BackColor(ref argtextColor1);
                    }
                }
            }
            catch (Exception exc)
            {
                {
                    var withBlock10 = infoSys_obj;
                    string argadd_msg = "";
                    JF_ErrHandler_cls.Appl_ErrMsg_Enum argerr_Appl = JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0001_NotSpec;
                    withBlock10.PrintEx(ref exc, argadd_msg, ref argerr_Appl);
                }
                {
                    var withBlock11 = infoSys_obj;
                    string argstatusText8 = "Edit ERR";
                    withBlock11.StatusBarSetCurrActionInfo_Panel1(ref argstatusText8);
                }
                {
                    var withBlock12 = infoSys_obj;
                    string argstatusText9 = "Error on editing Result Classification with text editor";
                    withBlock12.StatusBarSetCurrActionStatusInfo_Panel3(ref argstatusText9);
                }
                {
                    var withBlock13 = infoSys_obj;
                    Color argtextColor2 = Color.Red;
                    withBlock13.StatusBarSetCurrActionStatusInfo_Panel_1und3_BackColor(ref argtextColor2);
                }
            }
            infoSys_obj.PrintL();
        }

        private string PSPadExePathGet()
        {
            // The editor is expected under the job manager root in the relative folders combined
            // on the next line. Path.Combine adds the separators, so the root needs no trailing
            // backslash.
            const string pspadExe_NE_str = "PSPad.exe";
            string pspadExe_DPNE_str = System.IO.Path.Combine(System.IO.Path.Combine("03-BinPublic", "PSPad editor"), pspadExe_NE_str);
            string pspadExePath_DPNE_str = null;
            // Yields null when the root is unresolved or when the executable is not there.
            // OpenWithTextEditor reads null as "use the fallback".
            string jobMgrRoot_DP_str = JobMgrRootDPGet();
            if (jobMgrRoot_DP_str is not null)
            {
                pspadExePath_DPNE_str = System.IO.Path.Combine(jobMgrRoot_DP_str, pspadExe_DPNE_str);
                if (! System.IO.File.Exists(pspadExePath_DPNE_str))
                {
                    pspadExePath_DPNE_str = null;
                }
            }
            return pspadExePath_DPNE_str;
        }

        private string JobMgrRootDPGet()
        {
            // StringEnvironValuesGet receives the placeholder text. If the resulting value is not
            // an existing directory, including when it is empty or unresolved, Directory.Exists
            // returns false and the method returns null.
            string jobMgrRoot_DP_str = VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%JobMgr_Root_DP%");
            if (! System.IO.Directory.Exists(jobMgrRoot_DP_str))
            {
                jobMgrRoot_DP_str = null;
            }
            return jobMgrRoot_DP_str;
        }

        /// <summary>
        /// Loads only the first dropped file; any further files in the drop are ignored. Because a
        /// path is passed, ResultClassFileLoad skips the open dialog.
        /// </summary>
        private void InfoSys_uc1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data is DataObject dataObject)
            {
                if (dataObject.ContainsFileDropList())
                {
                    // GetFileDropList returns a StringCollection. Index 0 is the first path, which
                    // goes to ResultClassFileLoad unchecked.
                    ResultClassFileLoad(dataObject.GetFileDropList()[0].ToString());
                }
            }
        }

        /// <summary>
        /// Same behavior as InfoSys_uc1_DragDrop. It relies on the matching DragEnter handler
        /// having allowed the drop.
        /// </summary>
        private void PropertyGrid_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data is DataObject dataObject)
            {
                if (dataObject.ContainsFileDropList())
                {
                    ResultClassFileLoad(dataObject.GetFileDropList()[0].ToString());
                }
            }
        }

        /// <summary>
        /// Only file drops get an effect. For any other data the Effect stays at None, so the
        /// cursor shows the drop as refused and no DragDrop event follows.
        /// </summary>
        private void PropertyGrid_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data is DataObject dataObject)
            {
                if (dataObject.ContainsFileDropList())
                {
                    e.Effect = System.Windows.Forms.DragDropEffects.All;
                }
            }
        }

        /// <summary>
        /// Mirrors PropertyGrid_DragEnter, so a file dropped on the InfoSys panel reaches
        /// InfoSys_uc1_DragDrop.
        /// </summary>
        private void InfoSys_uc1_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data is DataObject dataObject)
            {
                if (dataObject.ContainsFileDropList())
                {
                    e.Effect = System.Windows.Forms.DragDropEffects.All;
                }
            }
        }
    }
}
