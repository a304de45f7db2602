using Microsoft.VisualBasic.CompilerServices;

namespace JobManager.CmdTools.CheckBox.SettingsManager
{
    [DesignerGenerated()]
    public partial class CheckBoxSettingsManager_frm : System.Windows.Forms.Form
    {

        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is object)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var UltraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("CBMgrToolbar");
            var ButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Compare");
            var ButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open and Compare in TXT Editor");
            var ButtonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open Compare Result in TXT Editor");
            var ButtonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open CB Data Directory");
            var ButtonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Compare");
            var ButtonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open and Compare in TXT Editor");
            var ButtonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open Compare Result in TXT Editor");
            var ButtonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open CB Data Directory");
            var UltraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            var UltraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            var UltraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.UltraToolbarsManager2 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.FilesPanel = new System.Windows.Forms.Panel();
            this.xml1TextBox = new System.Windows.Forms.TextBox();
            this.xml2TextBox = new System.Windows.Forms.TextBox();
            this.selectCompareGroupComboBox = new System.Windows.Forms.ComboBox();
            this.TabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.UltraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ComparePageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.CompareUltraTabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.UltraTabSharedControlsPage2 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.UltraListView1 = new Infragistics.Win.UltraWinListView.UltraListView();
            this.CBSettingsPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.CBXmlFilesComboBox = new System.Windows.Forms.ComboBox();
            this.CBSettings_PropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.CBConfigPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.CBMgrConfigFileComboBox = new System.Windows.Forms.ComboBox();
            this.CBConfigPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.ContextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            ((System.ComponentModel.ISupportInitialize)this.UltraToolbarsManager2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.TabControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.CompareUltraTabControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.UltraListView1).BeginInit();
            this.TabControl1.SuspendLayout();
            this.ComparePageControl.SuspendLayout();
            this.CBSettingsPageControl.SuspendLayout();
            this.CBConfigPageControl.SuspendLayout();
            this.FilesPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // UltraToolbarsManager2
            // 
            this.UltraToolbarsManager2.DesignerFlags = 1;
            this.UltraToolbarsManager2.DockWithinContainer = this;
            this.UltraToolbarsManager2.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.UltraToolbarsManager2.ShowQuickCustomizeButton = false;
            UltraToolbar1.DockedColumn = 0;
            UltraToolbar1.DockedRow = 0;
            UltraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { ButtonTool1, ButtonTool2, ButtonTool3, ButtonTool4 });
            UltraToolbar1.Text = "CBMgrToolbar";
            this.UltraToolbarsManager2.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] { UltraToolbar1 });
            ButtonTool5.SharedPropsInternal.Caption = "Compare";
            ButtonTool6.SharedPropsInternal.Caption = "Open and Compare in TXT Editor";
            ButtonTool7.SharedPropsInternal.Caption = "Open Compare Result in TXT Editor";
            ButtonTool8.SharedPropsInternal.Caption = "Open CB Data Directory";
            this.UltraToolbarsManager2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { ButtonTool5, ButtonTool6, ButtonTool7, ButtonTool8 });
            // 
            // _CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Left
            // 
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 25);
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Left.Name = "_CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Left";
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 575);
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Left.ToolbarsManager = this.UltraToolbarsManager2;
            // 
            // _CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Right
            // 
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(900, 25);
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Right.Name = "_CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Right";
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 575);
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Right.ToolbarsManager = this.UltraToolbarsManager2;
            // 
            // _CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Top
            // 
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Top.Name = "_CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Top";
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(900, 25);
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Top.ToolbarsManager = this.UltraToolbarsManager2;
            // 
            // _CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Bottom
            // 
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 600);
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Bottom.Name = "_CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Bottom";
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(900, 0);
            this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.UltraToolbarsManager2;
            // 
            // FilesPanel
            // 
            this.FilesPanel.Controls.Add(this.xml1TextBox);
            this.FilesPanel.Controls.Add(this.xml2TextBox);
            this.FilesPanel.Controls.Add(this.selectCompareGroupComboBox);
            this.FilesPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.FilesPanel.Location = new System.Drawing.Point(0, 25);
            this.FilesPanel.Name = "FilesPanel";
            this.FilesPanel.Size = new System.Drawing.Size(900, 62);
            this.FilesPanel.TabIndex = 0;
            // 
            // xml1TextBox
            // 
            this.xml1TextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.xml1TextBox.Location = new System.Drawing.Point(4, 4);
            this.xml1TextBox.Name = "xml1TextBox";
            this.xml1TextBox.Size = new System.Drawing.Size(660, 23);
            this.xml1TextBox.TabIndex = 0;
            // 
            // xml2TextBox
            // 
            this.xml2TextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.xml2TextBox.Location = new System.Drawing.Point(4, 33);
            this.xml2TextBox.Name = "xml2TextBox";
            this.xml2TextBox.Size = new System.Drawing.Size(660, 23);
            this.xml2TextBox.TabIndex = 1;
            // 
            // selectCompareGroupComboBox
            // 
            this.selectCompareGroupComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.selectCompareGroupComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectCompareGroupComboBox.Location = new System.Drawing.Point(672, 4);
            this.selectCompareGroupComboBox.Name = "selectCompareGroupComboBox";
            this.selectCompareGroupComboBox.Size = new System.Drawing.Size(224, 23);
            this.selectCompareGroupComboBox.TabIndex = 2;
            // 
            // TabControl1
            // 
            this.TabControl1.Controls.Add(this.UltraTabSharedControlsPage1);
            this.TabControl1.Controls.Add(this.ComparePageControl);
            this.TabControl1.Controls.Add(this.CBSettingsPageControl);
            this.TabControl1.Controls.Add(this.CBConfigPageControl);
            this.TabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl1.Location = new System.Drawing.Point(0, 87);
            this.TabControl1.Name = "TabControl1";
            this.TabControl1.SharedControlsPage = this.UltraTabSharedControlsPage1;
            this.TabControl1.Size = new System.Drawing.Size(900, 513);
            this.TabControl1.TabIndex = 1;
            UltraTab1.Key = "Compare";
            UltraTab1.TabPage = this.ComparePageControl;
            UltraTab1.Text = "Compare";
            UltraTab2.Key = "CB Settings";
            UltraTab2.TabPage = this.CBSettingsPageControl;
            UltraTab2.Text = "CB Settings";
            UltraTab3.Key = "CB Config";
            UltraTab3.TabPage = this.CBConfigPageControl;
            UltraTab3.Text = "CB Config";
            this.TabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] { UltraTab1, UltraTab2, UltraTab3 });
            // 
            // UltraTabSharedControlsPage1
            // 
            this.UltraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.UltraTabSharedControlsPage1.Name = "UltraTabSharedControlsPage1";
            this.UltraTabSharedControlsPage1.Size = new System.Drawing.Size(896, 487);
            // 
            // ComparePageControl
            // 
            this.ComparePageControl.Controls.Add(this.CompareUltraTabControl);
            this.ComparePageControl.Controls.Add(this.UltraListView1);
            this.ComparePageControl.Location = new System.Drawing.Point(2, 24);
            this.ComparePageControl.Name = "ComparePageControl";
            this.ComparePageControl.Size = new System.Drawing.Size(896, 487);
            // 
            // CompareUltraTabControl
            // 
            this.CompareUltraTabControl.Controls.Add(this.UltraTabSharedControlsPage2);
            this.CompareUltraTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CompareUltraTabControl.Location = new System.Drawing.Point(260, 0);
            this.CompareUltraTabControl.Name = "CompareUltraTabControl";
            this.CompareUltraTabControl.SharedControlsPage = this.UltraTabSharedControlsPage2;
            this.CompareUltraTabControl.Size = new System.Drawing.Size(636, 487);
            this.CompareUltraTabControl.TabIndex = 1;
            // 
            // UltraTabSharedControlsPage2
            // 
            this.UltraTabSharedControlsPage2.Location = new System.Drawing.Point(-10000, -10000);
            this.UltraTabSharedControlsPage2.Name = "UltraTabSharedControlsPage2";
            this.UltraTabSharedControlsPage2.Size = new System.Drawing.Size(632, 461);
            // 
            // UltraListView1
            // 
            this.UltraListView1.Dock = System.Windows.Forms.DockStyle.Left;
            this.UltraListView1.Location = new System.Drawing.Point(0, 0);
            this.UltraListView1.Name = "UltraListView1";
            this.UltraListView1.Size = new System.Drawing.Size(260, 487);
            this.UltraListView1.SubItemColumns.Add("size");
            this.UltraListView1.SubItemColumns.Add("type");
            this.UltraListView1.SubItemColumns.Add("date");
            this.UltraListView1.TabIndex = 0;
            this.UltraListView1.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            // 
            // CBSettingsPageControl
            // 
            this.CBSettingsPageControl.Controls.Add(this.CBSettings_PropertyGrid);
            this.CBSettingsPageControl.Controls.Add(this.CBXmlFilesComboBox);
            this.CBSettingsPageControl.Location = new System.Drawing.Point(-10000, -10000);
            this.CBSettingsPageControl.Name = "CBSettingsPageControl";
            this.CBSettingsPageControl.Size = new System.Drawing.Size(896, 487);
            // 
            // CBXmlFilesComboBox
            // 
            this.CBXmlFilesComboBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.CBXmlFilesComboBox.Location = new System.Drawing.Point(0, 0);
            this.CBXmlFilesComboBox.Name = "CBXmlFilesComboBox";
            this.CBXmlFilesComboBox.Size = new System.Drawing.Size(896, 23);
            this.CBXmlFilesComboBox.TabIndex = 0;
            // 
            // CBSettings_PropertyGrid
            // 
            this.CBSettings_PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CBSettings_PropertyGrid.Location = new System.Drawing.Point(0, 23);
            this.CBSettings_PropertyGrid.Name = "CBSettings_PropertyGrid";
            this.CBSettings_PropertyGrid.Size = new System.Drawing.Size(896, 464);
            this.CBSettings_PropertyGrid.TabIndex = 1;
            // 
            // CBConfigPageControl
            // 
            this.CBConfigPageControl.Controls.Add(this.CBConfigPropertyGrid);
            this.CBConfigPageControl.Controls.Add(this.CBMgrConfigFileComboBox);
            this.CBConfigPageControl.Location = new System.Drawing.Point(-10000, -10000);
            this.CBConfigPageControl.Name = "CBConfigPageControl";
            this.CBConfigPageControl.Size = new System.Drawing.Size(896, 487);
            // 
            // CBMgrConfigFileComboBox
            // 
            this.CBMgrConfigFileComboBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.CBMgrConfigFileComboBox.Location = new System.Drawing.Point(0, 0);
            this.CBMgrConfigFileComboBox.Name = "CBMgrConfigFileComboBox";
            this.CBMgrConfigFileComboBox.Size = new System.Drawing.Size(896, 23);
            this.CBMgrConfigFileComboBox.TabIndex = 0;
            // 
            // CBConfigPropertyGrid
            // 
            this.CBConfigPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CBConfigPropertyGrid.Location = new System.Drawing.Point(0, 23);
            this.CBConfigPropertyGrid.Name = "CBConfigPropertyGrid";
            this.CBConfigPropertyGrid.Size = new System.Drawing.Size(896, 464);
            this.CBConfigPropertyGrid.TabIndex = 1;
            // 
            // ContextMenuStrip1
            // 
            this.ContextMenuStrip1.Name = "ContextMenuStrip1";
            this.ContextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // CheckBoxSettingsManager_frm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.Controls.Add(this.TabControl1);
            this.Controls.Add(this.FilesPanel);
            this.Controls.Add(this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Top);
            this.Name = "CheckBoxSettingsManager_frm";
            this.Text = "CheckBox Settings Manager";
            ((System.ComponentModel.ISupportInitialize)this.UltraToolbarsManager2).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.TabControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.CompareUltraTabControl).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.UltraListView1).EndInit();
            this.TabControl1.ResumeLayout(false);
            this.ComparePageControl.ResumeLayout(false);
            this.CBSettingsPageControl.ResumeLayout(false);
            this.CBConfigPageControl.ResumeLayout(false);
            this.FilesPanel.ResumeLayout(false);
            this.FilesPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager UltraToolbarsManager2;
        internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Left;
        internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Right;
        internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Top;
        internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CheckBoxSettingsManager_frm_Toolbars_Dock_Area_Bottom;
        internal System.Windows.Forms.Panel FilesPanel;
        internal System.Windows.Forms.TextBox xml1TextBox;
        internal System.Windows.Forms.TextBox xml2TextBox;
        internal System.Windows.Forms.ComboBox selectCompareGroupComboBox;
        internal Infragistics.Win.UltraWinTabControl.UltraTabControl TabControl1;
        internal Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage UltraTabSharedControlsPage1;
        internal Infragistics.Win.UltraWinTabControl.UltraTabPageControl ComparePageControl;
        internal Infragistics.Win.UltraWinTabControl.UltraTabControl CompareUltraTabControl;
        internal Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage UltraTabSharedControlsPage2;
        internal Infragistics.Win.UltraWinListView.UltraListView UltraListView1;
        internal Infragistics.Win.UltraWinTabControl.UltraTabPageControl CBSettingsPageControl;
        internal System.Windows.Forms.ComboBox CBXmlFilesComboBox;
        internal System.Windows.Forms.PropertyGrid CBSettings_PropertyGrid;
        internal Infragistics.Win.UltraWinTabControl.UltraTabPageControl CBConfigPageControl;
        internal System.Windows.Forms.ComboBox CBMgrConfigFileComboBox;
        internal System.Windows.Forms.PropertyGrid CBConfigPropertyGrid;
        internal System.Windows.Forms.ContextMenuStrip ContextMenuStrip1;

        public CheckBoxSettingsManager_frm()
        {
            InitializeComponent();
        }
    }
}
