using Infragistics.Win.UltraWinToolbars;

namespace JobManager.CmdTools.CB_SettingsManager.PropertyControl
{
    public partial class CB_VBA_Editor_NEW
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer? components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components is not null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            crbtnResetSelectedEditorDoc = new ButtonTool("crbtnResetSelectedEditorDoc");
            rbBtnCancelSelectedEditorChanges = new ButtonTool("rbBtnCancelSelectedEditorChanges");
            rbBtnCloseSelectedEditor = new ButtonTool("rbBtnCloseSelectedEditor");
            tabpgCB_VBA_Editors = new System.Windows.Forms.SplitContainer();
            treelstvwOpenCBLs = new Infragistics.Win.UltraWinTree.UltraTree();
            toolbarMgrRoleForm = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(components);
            toolbarRibbonContainer = new Infragistics.Win.UltraWinToolbars.UltraToolbarsPanel();
            ((System.ComponentModel.ISupportInitialize)tabpgCB_VBA_Editors).BeginInit();
            tabpgCB_VBA_Editors.Panel1.SuspendLayout();
            tabpgCB_VBA_Editors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)treelstvwOpenCBLs).BeginInit();
            ((System.ComponentModel.ISupportInitialize)toolbarMgrRoleForm).BeginInit();
            toolbarRibbonContainer.SuspendLayout();
            SuspendLayout();
            // 
            // crbtnResetSelectedEditorDoc
            // 
            crbtnResetSelectedEditorDoc.InstanceProps.ToolTipText = "Resets selected VBA code window document to default.";
            crbtnResetSelectedEditorDoc.InstanceProps.ToolTipTitle = "Undo Selected Document Changes";
            crbtnResetSelectedEditorDoc.SharedProps.Caption = "Reset";
            crbtnResetSelectedEditorDoc.SharedProps.StatusText = "Resets selected editor tab.";
            // 
            // rbBtnCancelSelectedEditorChanges
            // 
            rbBtnCancelSelectedEditorChanges.InstanceProps.ToolTipText = "Cancels current VBA code window edit changes.";
            rbBtnCancelSelectedEditorChanges.InstanceProps.ToolTipTitle = "Undo Selected Document Changes";
            rbBtnCancelSelectedEditorChanges.SharedProps.Caption = "Cancel";
            // 
            // rbBtnCloseSelectedEditor
            // 
            rbBtnCloseSelectedEditor.InstanceProps.ToolTipText = "Cancels current VBA code window edit changes.";
            rbBtnCloseSelectedEditor.InstanceProps.ToolTipTitle = "Undo Selected Document Changes";
            rbBtnCloseSelectedEditor.SharedProps.Caption = "Close";
            // 
            // tabpgCB_VBA_Editors
            // 
            tabpgCB_VBA_Editors.BackColor = System.Drawing.Color.LightSteelBlue;
            tabpgCB_VBA_Editors.Dock = System.Windows.Forms.DockStyle.Fill;
            tabpgCB_VBA_Editors.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            tabpgCB_VBA_Editors.Location = new System.Drawing.Point(0, 26);
            tabpgCB_VBA_Editors.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            tabpgCB_VBA_Editors.Name = "tabpgCB_VBA_Editors";
            // 
            // tabpgCB_VBA_Editors.Panel1
            // 
            tabpgCB_VBA_Editors.Panel1.Controls.Add(treelstvwOpenCBLs);
            tabpgCB_VBA_Editors.Panel1MinSize = 175;
            tabpgCB_VBA_Editors.Size = new System.Drawing.Size(1184, 582);
            tabpgCB_VBA_Editors.SplitterDistance = 178;
            tabpgCB_VBA_Editors.SplitterWidth = 3;
            tabpgCB_VBA_Editors.TabIndex = 3;
            // 
            // treelstvwOpenCBLs
            // 
            treelstvwOpenCBLs.DataMember = "CBL";
            treelstvwOpenCBLs.Dock = System.Windows.Forms.DockStyle.Fill;
            treelstvwOpenCBLs.HideSelection = false;
            treelstvwOpenCBLs.Location = new System.Drawing.Point(0, 0);
            treelstvwOpenCBLs.Name = "treelstvwOpenCBLs";
            treelstvwOpenCBLs.Size = new System.Drawing.Size(178, 582);
            treelstvwOpenCBLs.TabIndex = 1;
            treelstvwOpenCBLs.AfterSelect += treelstvwOpenCBLs_AfterSelect;
            treelstvwOpenCBLs.AfterCheck += treelstvwOpenCBLs_AfterCheck;
            // 
            // toolbarMgrRoleForm
            // 
            toolbarMgrRoleForm.DesignerFlags = 1;
            toolbarMgrRoleForm.DockAreaHorizontal.Borders = new System.Windows.Forms.Padding(0);
            toolbarMgrRoleForm.DockWithinContainer = toolbarRibbonContainer;
            ultraToolbar5.DockedColumn = 0;
            ultraToolbar5.DockedRow = 0;
            ultraToolbar5.IsMainMenuBar = true;
            ultraToolbar5.Text = "CB VBA Role Editor Toolbar";
            ultraToolbar5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { popupToolFile, popupToolRoleEditorActions });
            popupToolCheckBudgetRole.InstanceProps.IsFirstInGroup = true;
            toolbarMgrRoleForm.ShowFullMenusDelay = 500;
            toolbarMgrRoleForm.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2013;
            toolbarMgrRoleForm.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { popupToolFile, popupToolModelsFolder, popupToolCheckBudgetRole, popupToolGetBudgetFramework, popupControlContainerSetExcelProps01, popupToolCBLsPropsEditor, appMenuToolBudgetRoles, btnSearchCBforms, popupToolCBLfilesCompareTo, popupToolUserFrmsExport, popupToolCBLShowLineNumbers, popupToolUserFormViewMode, popupToolRoleEditorActions, rbBtnExportToExcel, rbBtnExportToWord, rbBtnSaveChanges, rbBtnSaveChangesOrder, rbBtnSaveChangesAll, rbBtnSaveChangesUserSettingOnly, rbBtnCompileAllVBAProjects, rbBtnSaveBudgetFrameworkConfig, appmnuVBA_CodeWindowAction, appmnuVBA_SelectionAction, appmnuVBA_PageAction, popupMenuTestLoadForm1, rbBtnViewExportedModels, rbBtnCompileSingleVBAProject, rbBtnUndoChanges, rbBtnRoleCloseAndSave, rbBtnCreateRole, rbBtnDuplicateRole, rbBtnViewMyRolesOnly, rbBtnPrintSelectedDocOrPreview, rbBtnCopyUserForm, rbBtnCreateNewLogFile, rbBtnTestLoadUserForm, rbBtnPreviewUserForm, rbBtnResetSelectedEditor, rbBtnSaveEditorChanges, rbBtnFindTextInCodeWindow, rbBtnFindNextInCodeWindow, rbBtnFindReplaceInCodeWindow, rbBtnReplaceInCodeWindow, rbBtnReplaceAllInCodeWindow, rbBtnUndoCodeWindowChanges, rbBtnCopyCbDoc, rbBtnCodeCompleteOptions, rbBtnCodeCompleteNow, rbBtnCodeCompleteWord, rbBtnGenerateCodeCompleteDefaultCBLs, rbBtnGenerateNowCodeCompleteDefaultCBLs, rbBtnCodeCompleteVBEMode, rbBtnCodeCompleteCancel, rbBtnEditorPageLayoutMode, rbBtnGenerateDefaultCBLs, rbBtnSetGlobalsLibraryCBL, rbViewOptionsOfSelectedUserForm, rbBtnViewUserFormProperties, rbBtnCreateRoleFromUserProfile, rbBtnRefreshScreen, rbBtnJumpToBudgetUser, rbBtnViewAllUserForms, rbBtnExportUserFormAsPDF_Excel, rbBtnExportUserFormAsPDF_Word, rbBtnPDF_UserPreview, rbBtnOpenSelectedModelFile, rbBtnToggleViewMode, rbBtnFindVariable, crbtnResetSelectedEditorDoc, rbBtnCancelSelectedEditorChanges, rbBtnCloseSelectedEditor, rbBtnAppMenu, csXml_Editor_popButtonTools, labelToolXmlSchema, fileCSXML_SchemaValidate, fileCSXML_Load, popbtnFinancialModelTypes, csXml_Editor_labelToolXmlSchema });
            toolbarMgrRoleForm.ToolClick += toolbarMgrRoleForm_ToolClick;
            // 
            // toolbarRibbonContainer
            // 
            toolbarRibbonContainer.BorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
            toolbarRibbonContainer.Controls.Add(tabpgCB_VBA_Editors);
            toolbarRibbonContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            toolbarRibbonContainer.Location = new System.Drawing.Point(0, 0);
            toolbarRibbonContainer.Name = "toolbarRibbonContainer";
            toolbarRibbonContainer.Size = new System.Drawing.Size(1184, 608);
            // 
            // CB_VBA_Editor_NEW
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            BackColor = System.Drawing.Color.GreenYellow;
            Controls.Add(toolbarRibbonContainer);
            Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            Name = "CB_VBA_Editor_NEW";
            Size = new System.Drawing.Size(1184, 608);
            tabpgCB_VBA_Editors.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)tabpgCB_VBA_Editors).EndInit();
            tabpgCB_VBA_Editors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)treelstvwOpenCBLs).EndInit();
            ((System.ComponentModel.ISupportInitialize)toolbarMgrRoleForm).EndInit();
            toolbarRibbonContainer.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer tabpgCB_VBA_Editors;
        private Infragistics.Win.UltraWinTree.UltraTree treelstvwOpenCBLs;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager toolbarMgrRoleForm;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsPanel toolbarRibbonContainer;
        private Infragistics.Win.UltraWinToolbars.ButtonTool crbtnResetSelectedEditorDoc;
        private Infragistics.Win.UltraWinToolbars.ButtonTool rbBtnCancelSelectedEditorChanges;
        private Infragistics.Win.UltraWinToolbars.ButtonTool rbBtnCloseSelectedEditor;
    }
}
