 namespace JobManager.CmdTools.CB_SettingsManager.PropertyControl
{
    partial class CB_VBA_Editor_NEW
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.crbtnResetSelectedEditorDoc = new Infragistics.Win.UltraWinToolbars.ButtonTool("crbtnResetSelectedEditorDoc");
            this.rbBtnCancelSelectedEditorChanges = new Infragistics.Win.UltraWinToolbars.ButtonTool("rbBtnCancelSelectedEditorChanges");
            this.rbBtnCloseSelectedEditor = new Infragistics.Win.UltraWinToolbars.ButtonTool("rbBtnCloseSelectedEditor");
            this.tabpgCB_VBA_Editors = new System.Windows.Forms.SplitContainer();
            this.treelstvwOpenCBLs = new Infragistics.Win.UltraWinTree.UltraTree();
            this.toolbarMgrRoleForm = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.toolbarRibbonContainer = new Infragistics.Win.UltraWinToolbars.UltraToolbarsPanel();
            ((System.ComponentModel.ISupportInitialize)(this.tabpgCB_VBA_Editors)).BeginInit();
            this.tabpgCB_VBA_Editors.Panel1.SuspendLayout();
            this.tabpgCB_VBA_Editors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treelstvwOpenCBLs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarMgrRoleForm)).BeginInit();
            this.toolbarRibbonContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // crbtnResetSelectedEditorDoc
            // 
            this.crbtnResetSelectedEditorDoc.InstanceProps.ToolTipText = "Resets selected VBA code window document to default.";
            this.crbtnResetSelectedEditorDoc.InstanceProps.ToolTipTitle = "Undo Selected Document Changes";
            this.crbtnResetSelectedEditorDoc.SharedProps.Caption = "Reset";
            this.crbtnResetSelectedEditorDoc.SharedProps.Enabled = false;
            this.crbtnResetSelectedEditorDoc.SharedProps.StatusText = "Resets selected editor tab.";
            // 
            // rbBtnCancelSelectedEditorChanges
            // 
            this.rbBtnCancelSelectedEditorChanges.InstanceProps.ToolTipText = "Cancels current VBA code window edit changes.";
            this.rbBtnCancelSelectedEditorChanges.InstanceProps.ToolTipTitle = "Undo Selected Document Changes";
            this.rbBtnCancelSelectedEditorChanges.SharedProps.Caption = "Cancel";
            this.rbBtnCancelSelectedEditorChanges.SharedProps.Enabled = false;
            // 
            // rbBtnCloseSelectedEditor
            // 
            this.rbBtnCloseSelectedEditor.InstanceProps.ToolTipText = "Cancels current VBA code window edit changes.";
            this.rbBtnCloseSelectedEditor.InstanceProps.ToolTipTitle = "Undo Selected Document Changes";
            this.rbBtnCloseSelectedEditor.SharedProps.Caption = "Close";
            this.rbBtnCloseSelectedEditor.SharedProps.Enabled = false;
            // 
            // tabpgCB_VBA_Editors
            // 
            this.tabpgCB_VBA_Editors.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tabpgCB_VBA_Editors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabpgCB_VBA_Editors.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.tabpgCB_VBA_Editors.Location = new System.Drawing.Point(0, 26);
            this.tabpgCB_VBA_Editors.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.tabpgCB_VBA_Editors.Name = "tabpgCB_VBA_Editors";
            // 
            // tabpgCB_VBA_Editors.Panel1
            // 
            this.tabpgCB_VBA_Editors.Panel1.Controls.Add(this.treelstvwOpenCBLs);
            this.tabpgCB_VBA_Editors.Panel1MinSize = 175;
            this.tabpgCB_VBA_Editors.Size = new System.Drawing.Size(1184, 582);
            this.tabpgCB_VBA_Editors.SplitterDistance = 178;
            this.tabpgCB_VBA_Editors.SplitterWidth = 3;
            this.tabpgCB_VBA_Editors.TabIndex = 3;
            // 
            // treelstvwOpenCBLs
            // 
            this.treelstvwOpenCBLs.DataMember = "CBL";
            this.treelstvwOpenCBLs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treelstvwOpenCBLs.HideSelection = false;
            this.treelstvwOpenCBLs.Location = new System.Drawing.Point(0, 0);
            this.treelstvwOpenCBLs.Name = "treelstvwOpenCBLs";
            this.treelstvwOpenCBLs.Size = new System.Drawing.Size(178, 582);
            this.treelstvwOpenCBLs.TabIndex = 1;
            this.treelstvwOpenCBLs.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.treelstvwOpenCBLs_AfterSelect);
            this.treelstvwOpenCBLs.AfterCheck += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.treelstvwOpenCBLs_AfterCheck);
            // 
            // toolbarMgrRoleForm
            // 
            this.toolbarMgrRoleForm.DesignerFlags = 1;
            this.toolbarMgrRoleForm.DockAreaHorizontal.Borders = new System.Windows.Forms.Padding(0);
            this.toolbarMgrRoleForm.DockWithinContainer = this.toolbarRibbonContainer;
            ultraToolbar5.DockedColumn = 0;
            ultraToolbar5.DockedRow = 0;
            ultraToolbar5.IsMainMenuBar = true;
            ultraToolbar5.Text = "CB VBA Role Editor Toolbar";
            ultraToolbar5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupToolFile,
            popupToolRoleEditorActions});
            popupToolCheckBudgetRole.InstanceProps.IsFirstInGroup = true;
            this.toolbarMgrRoleForm.ShowFullMenusDelay = 500;
            this.toolbarMgrRoleForm.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2013;
            this.toolbarMgrRoleForm.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupToolFile,
            popupToolModelsFolder,
            popupToolCheckBudgetRole,
            popupToolGetBudgetFramework,
            popupControlContainerSetExcelProps01,
            popupToolCBLsPropsEditor,
            appMenuToolBudgetRoles,
            btnSearchCBforms,
            popupToolCBLfilesCompareTo,
            popupToolUserFrmsExport,
            popupToolCBLShowLineNumbers,
            popupToolUserFormViewMode,
            popupToolRoleEditorActions,
            rbBtnExportToExcel,
            rbBtnExportToWord,
            rbBtnSaveChanges,
            rbBtnSaveChangesOrder,
            rbBtnSaveChangesAll,
            rbBtnSaveChangesUserSettingOnly,
            rbBtnCompileAllVBAProjects,
            rbBtnSaveBudgetFrameworkConfig,
            appmnuVBA_CodeWindowAction,
            appmnuVBA_SelectionAction,
            appmnuVBA_PageAction,
            popupMenuTestLoadForm1,
            rbBtnViewExportedModels,
            rbBtnCompileSingleVBAProject,
            rbBtnUndoChanges,
            rbBtnRoleCloseAndSave,
            rbBtnCreateRole,
            rbBtnDuplicateRole,
            rbBtnViewMyRolesOnly,
            rbBtnPrintSelectedDocOrPreview,
            rbBtnCopyUserForm,
            rbBtnCreateNewLogFile,
            rbBtnTestLoadUserForm,
            rbBtnPreviewUserForm,
            rbBtnResetSelectedEditor,
            rbBtnSaveEditorChanges,
            rbBtnFindTextInCodeWindow,
            rbBtnFindNextInCodeWindow,
            rbBtnFindReplaceInCodeWindow,
            rbBtnReplaceInCodeWindow,
            rbBtnReplaceAllInCodeWindow,
            rbBtnUndoCodeWindowChanges,
            rbBtnCopyCbDoc,
            rbBtnCodeCompleteOptions,
            rbBtnCodeCompleteNow,
            rbBtnCodeCompleteWord,
            rbBtnGenerateCodeCompleteDefaultCBLs,
            rbBtnGenerateNowCodeCompleteDefaultCBLs,
            rbBtnCodeCompleteVBEMode,
            rbBtnCodeCompleteCancel,
            rbBtnEditorPageLayoutMode,
            rbBtnGenerateDefaultCBLs,
            rbBtnSetGlobalsLibraryCBL,
            rbViewOptionsOfSelectedUserForm,
            rbBtnViewUserFormProperties,
            rbBtnCreateRoleFromUserProfile,
            rbBtnRefreshScreen,
            rbBtnJumpToBudgetUser,
            rbBtnViewAllUserForms,
            rbBtnExportUserFormAsPDF_Excel,
            rbBtnExportUserFormAsPDF_Word,
            rbBtnPDF_UserPreview,
            rbBtnOpenSelectedModelFile,
            rbBtnToggleViewMode,
            rbBtnFindVariable,
            crbtnResetSelectedEditorDoc,
            rbBtnCancelSelectedEditorChanges,
            rbBtnCloseSelectedEditor,
            rbBtnAppMenu,
            csXml_Editor_popButtonTools,
            labelToolXmlSchema,
            fileCSXML_SchemaValidate,
            fileCSXML_Load,
            popbtnFinancialModelTypes,
            csXml_Editor_labelToolXmlSchema});
            this.toolbarMgrRoleForm.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.toolbarMgrRoleForm_ToolClick);
            // 
            // toolbarRibbonContainer
            // 
            this.toolbarRibbonContainer.BorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
            this.toolbarRibbonContainer.Controls.Add(this.tabpgCB_VBA_Editors);
            this.toolbarRibbonContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolbarRibbonContainer.Location = new System.Drawing.Point(0, 0);
            this.toolbarRibbonContainer.Name = "toolbarRibbonContainer";
            this.toolbarRibbonContainer.Size = new System.Drawing.Size(1184, 608);
            // 
            // CB_VBA_Editor_NEW
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.GreenYellow;
            this.Controls.Add(this.toolbarRibbonContainer);
            this.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.Name = "CB_VBA_Editor_NEW";
            this.Size = new System.Drawing.Size(1184, 608);
            this.tabpgCB_VBA_Editors.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabpgCB_VBA_Editors)).EndInit();
            this.tabpgCB_VBA_Editors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treelstvwOpenCBLs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarMgrRoleForm)).EndInit();
            this.toolbarRibbonContainer.ResumeLayout(false);
            this.ResumeLayout(false);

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
