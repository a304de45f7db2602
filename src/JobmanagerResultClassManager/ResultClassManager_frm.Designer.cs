using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace JobmanagerResultClassManager
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class ResultClassManager_frm : System.Windows.Forms.Form
    {
        // Das Formular überschreibt den Löschvorgang, um die Komponentenliste zu bereinigen.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is not null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        private System.ComponentModel.IContainer components;

        // Hinweis: Die folgende Prozedur ist für den Windows Form-Designer erforderlich.
        // Das Bearbeiten ist mit dem Windows Form-Designer möglich.  
        // Das Bearbeiten mit dem Code-Editor ist nicht möglich.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var UltraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar1");
            var buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Load");
            var buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
            var buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
            var buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            var buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenWithTXTEditor");
            var buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            var buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OKButton");
            var buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CancelButton");
            var Appearance1 = new Infragistics.Win.Appearance();
            var buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Load");
            var Appearance2 = new Infragistics.Win.Appearance();
            var buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
            var Appearance3 = new Infragistics.Win.Appearance();
            var buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
            var Appearance4 = new Infragistics.Win.Appearance();
            var buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            var Appearance5 = new Infragistics.Win.Appearance();
            var buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            var Appearance6 = new Infragistics.Win.Appearance();
            var buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenWithTXTEditor");
            var Appearance7 = new Infragistics.Win.Appearance();
            var buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OKButton");
            var Appearance8 = new Infragistics.Win.Appearance();
            var buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CancelButton");
            var Appearance9 = new Infragistics.Win.Appearance();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultClassManager_frm));
            AppStylistRuntime1 = new Infragistics.Win.AppStyling.Runtime.AppStylistRuntime(components);
            ResultClassManager_frm_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            JFCollectionEditor = new JFCollectionEditor.JFCollectionEditorControl();
            InfoSys_uc1 = new Valsalor.InfoSys.InfoSys_uc();
            _ResultClassManager_frm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            UltraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(components);
            _ResultClassManager_frm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            _ResultClassManager_frm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            _ResultClassManager_frm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ResultClassManager_frm_Fill_Panel.ClientArea.SuspendLayout();
            ResultClassManager_frm_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)UltraToolbarsManager1).BeginInit();
            SuspendLayout();
            // 
            // ResultClassManager_frm_Fill_Panel
            // 
            // 
            // ResultClassManager_frm_Fill_Panel.ClientArea
            // 
            ResultClassManager_frm_Fill_Panel.ClientArea.Controls.Add(JFCollectionEditor);
            ResultClassManager_frm_Fill_Panel.ClientArea.Controls.Add(InfoSys_uc1);
            ResultClassManager_frm_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            ResultClassManager_frm_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            ResultClassManager_frm_Fill_Panel.Location = new System.Drawing.Point(0, 25);
            ResultClassManager_frm_Fill_Panel.Name = "ResultClassManager_frm_Fill_Panel";
            ResultClassManager_frm_Fill_Panel.Size = new System.Drawing.Size(812, 597);
            ResultClassManager_frm_Fill_Panel.TabIndex = 0;
            // 
            // JFCollectionEditor
            // 
            JFCollectionEditor.AutoScroll = true;
            JFCollectionEditor.AutoSize = true;
            JFCollectionEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            JFCollectionEditor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            JFCollectionEditor.Location = new System.Drawing.Point(0, 0);
            JFCollectionEditor.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            JFCollectionEditor.Name = "JFCollectionEditor";
            JFCollectionEditor.Size = new System.Drawing.Size(812, 447);
            JFCollectionEditor.TabIndex = 0;
            // 
            // InfoSys_uc1
            // 
            InfoSys_uc1.Dock = System.Windows.Forms.DockStyle.Bottom;
            InfoSys_uc1.Font = new System.Drawing.Font("Tahoma", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            InfoSys_uc1.Location = new System.Drawing.Point(0, 447);
            InfoSys_uc1.Name = "InfoSys_uc1";
            InfoSys_uc1.Size = new System.Drawing.Size(812, 150);
            InfoSys_uc1.SyslogFile_NE = "";
            InfoSys_uc1.TabIndex = 3;
            // 
            // _ResultClassManager_frm_Toolbars_Dock_Area_Right
            // 
            _ResultClassManager_frm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _ResultClassManager_frm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            _ResultClassManager_frm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            _ResultClassManager_frm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            _ResultClassManager_frm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(812, 25);
            _ResultClassManager_frm_Toolbars_Dock_Area_Right.Name = "_ResultClassManager_frm_Toolbars_Dock_Area_Right";
            _ResultClassManager_frm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 597);
            _ResultClassManager_frm_Toolbars_Dock_Area_Right.ToolbarsManager = UltraToolbarsManager1;
            // 
            // UltraToolbarsManager1
            // 
            UltraToolbarsManager1.DesignerFlags = 1;
            UltraToolbarsManager1.DockWithinContainer = this;
            UltraToolbarsManager1.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            UltraToolbarsManager1.LockToolbars = true;
            UltraToolbarsManager1.ShowQuickCustomizeButton = false;
            UltraToolbar1.DockedColumn = 0;
            UltraToolbar1.DockedRow = 0;
            UltraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { buttonTool1, buttonTool2, buttonTool3, buttonTool4, buttonTool5, buttonTool6, buttonTool7, buttonTool8 });
            Appearance1.FontData.SizeInPoints = 10.0f;
            UltraToolbar1.Settings.Appearance = Appearance1;
            UltraToolbar1.Text = "UltraToolbar1";
            UltraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] { UltraToolbar1 });
            Appearance2.Image = My.Resources.Resources.Text_Document_Refresh1;
            buttonTool9.SharedPropsInternal.AppearancesSmall.Appearance = Appearance2;
            buttonTool9.SharedPropsInternal.Caption = "Load";
            buttonTool9.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            Appearance3.Image = My.Resources.Resources.Save1;
            buttonTool10.SharedPropsInternal.AppearancesSmall.Appearance = Appearance3;
            buttonTool10.SharedPropsInternal.Caption = "Save";
            buttonTool10.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            Appearance4.Image = My.Resources.Resources.Text_Document_Add1;
            buttonTool11.SharedPropsInternal.AppearancesSmall.Appearance = Appearance4;
            buttonTool11.SharedPropsInternal.Caption = "New";
            buttonTool11.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            Appearance5.Image = My.Resources.Resources.Text_Document_Delete1;
            buttonTool12.SharedPropsInternal.AppearancesSmall.Appearance = Appearance5;
            buttonTool12.SharedPropsInternal.Caption = "Delete";
            buttonTool12.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            Appearance6.Image = My.Resources.Resources.Schliessen1;
            buttonTool13.SharedPropsInternal.AppearancesSmall.Appearance = Appearance6;
            buttonTool13.SharedPropsInternal.Caption = "Exit";
            buttonTool13.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            Appearance7.Image = My.Resources.Resources.Edit_Text_Document1;
            buttonTool14.SharedPropsInternal.AppearancesSmall.Appearance = Appearance7;
            buttonTool14.SharedPropsInternal.Caption = "Open with TXT Editor";
            buttonTool14.SharedPropsInternal.CustomizerCaption = "Open with TXT Editor";
            buttonTool14.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            Appearance8.Image = My.Resources.Resources.OkG32;
            buttonTool15.SharedPropsInternal.AppearancesSmall.Appearance = Appearance8;
            buttonTool15.SharedPropsInternal.Caption = "OK";
            buttonTool15.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool15.SharedPropsInternal.Visible = false;
            Appearance9.Image = My.Resources.Resources.abbruch;
            buttonTool16.SharedPropsInternal.AppearancesSmall.Appearance = Appearance9;
            buttonTool16.SharedPropsInternal.Caption = "Cancel";
            buttonTool16.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool16.SharedPropsInternal.Visible = false;
            UltraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { buttonTool9, buttonTool10, buttonTool11, buttonTool12, buttonTool13, buttonTool14, buttonTool15, buttonTool16 });
            // 
            // _ResultClassManager_frm_Toolbars_Dock_Area_Left
            // 
            _ResultClassManager_frm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _ResultClassManager_frm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            _ResultClassManager_frm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            _ResultClassManager_frm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            _ResultClassManager_frm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 25);
            _ResultClassManager_frm_Toolbars_Dock_Area_Left.Name = "_ResultClassManager_frm_Toolbars_Dock_Area_Left";
            _ResultClassManager_frm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 597);
            _ResultClassManager_frm_Toolbars_Dock_Area_Left.ToolbarsManager = UltraToolbarsManager1;
            // 
            // _ResultClassManager_frm_Toolbars_Dock_Area_Bottom
            // 
            _ResultClassManager_frm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _ResultClassManager_frm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            _ResultClassManager_frm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            _ResultClassManager_frm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            _ResultClassManager_frm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 622);
            _ResultClassManager_frm_Toolbars_Dock_Area_Bottom.Name = "_ResultClassManager_frm_Toolbars_Dock_Area_Bottom";
            _ResultClassManager_frm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(812, 0);
            _ResultClassManager_frm_Toolbars_Dock_Area_Bottom.ToolbarsManager = UltraToolbarsManager1;
            // 
            // _ResultClassManager_frm_Toolbars_Dock_Area_Top
            // 
            _ResultClassManager_frm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _ResultClassManager_frm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            _ResultClassManager_frm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            _ResultClassManager_frm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            _ResultClassManager_frm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            _ResultClassManager_frm_Toolbars_Dock_Area_Top.Name = "_ResultClassManager_frm_Toolbars_Dock_Area_Top";
            _ResultClassManager_frm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(812, 25);
            _ResultClassManager_frm_Toolbars_Dock_Area_Top.ToolbarsManager = UltraToolbarsManager1;
            // 
            // ResultClassManager_frm
            // 
            AllowDrop = true;
            AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(812, 622);
            Controls.Add(ResultClassManager_frm_Fill_Panel);
            Controls.Add(_ResultClassManager_frm_Toolbars_Dock_Area_Left);
            Controls.Add(_ResultClassManager_frm_Toolbars_Dock_Area_Right);
            Controls.Add(_ResultClassManager_frm_Toolbars_Dock_Area_Bottom);
            Controls.Add(_ResultClassManager_frm_Toolbars_Dock_Area_Top);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "ResultClassManager_frm";
            Text = "JobManager Result Class Manager";
            ResultClassManager_frm_Fill_Panel.ClientArea.ResumeLayout(false);
            ResultClassManager_frm_Fill_Panel.ClientArea.PerformLayout();
            ResultClassManager_frm_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)UltraToolbarsManager1).EndInit();
            ResumeLayout(false);
        }

        private Infragistics.Win.AppStyling.Runtime.AppStylistRuntime _AppStylistRuntime1;

        internal virtual Infragistics.Win.AppStyling.Runtime.AppStylistRuntime AppStylistRuntime1
        {
            get
            {
                return _AppStylistRuntime1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _AppStylistRuntime1 = value;
            }
        }

        private Infragistics.Win.Misc.UltraPanel _ResultClassManager_frm_Fill_Panel;

        internal virtual Infragistics.Win.Misc.UltraPanel ResultClassManager_frm_Fill_Panel
        {
            get
            {
                return _ResultClassManager_frm_Fill_Panel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ResultClassManager_frm_Fill_Panel = value;
            }
        }

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager _UltraToolbarsManager1;

        internal virtual Infragistics.Win.UltraWinToolbars.UltraToolbarsManager UltraToolbarsManager1
        {
            get
            {
                return _UltraToolbarsManager1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var UltraToolbarsManager1_ToolClickEventHandler = new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(UltraToolbarsManager1_ToolClick);
                if (_UltraToolbarsManager1 is not null)
                {
                    _UltraToolbarsManager1.ToolClick -= UltraToolbarsManager1_ToolClickEventHandler;
                }

                _UltraToolbarsManager1 = value;
                if (_UltraToolbarsManager1 is not null)
                {
                    _UltraToolbarsManager1.ToolClick += UltraToolbarsManager1_ToolClickEventHandler;
                }
            }
        }

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __ResultClassManager_frm_Toolbars_Dock_Area_Left;

        internal virtual Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ResultClassManager_frm_Toolbars_Dock_Area_Left
        {
            get
            {
                return __ResultClassManager_frm_Toolbars_Dock_Area_Left;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                __ResultClassManager_frm_Toolbars_Dock_Area_Left = value;
            }
        }

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __ResultClassManager_frm_Toolbars_Dock_Area_Right;

        internal virtual Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ResultClassManager_frm_Toolbars_Dock_Area_Right
        {
            get
            {
                return __ResultClassManager_frm_Toolbars_Dock_Area_Right;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                __ResultClassManager_frm_Toolbars_Dock_Area_Right = value;
            }
        }

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __ResultClassManager_frm_Toolbars_Dock_Area_Bottom;

        internal virtual Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ResultClassManager_frm_Toolbars_Dock_Area_Bottom
        {
            get
            {
                return __ResultClassManager_frm_Toolbars_Dock_Area_Bottom;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                __ResultClassManager_frm_Toolbars_Dock_Area_Bottom = value;
            }
        }

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __ResultClassManager_frm_Toolbars_Dock_Area_Top;

        internal virtual Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ResultClassManager_frm_Toolbars_Dock_Area_Top
        {
            get
            {
                return __ResultClassManager_frm_Toolbars_Dock_Area_Top;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                __ResultClassManager_frm_Toolbars_Dock_Area_Top = value;
            }
        }

        private Valsalor.InfoSys.InfoSys_uc _InfoSys_uc1;

        internal virtual Valsalor.InfoSys.InfoSys_uc InfoSys_uc1
        {
            get
            {
                return _InfoSys_uc1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _InfoSys_uc1 = value;
            }
        }

        private JFCollectionEditor.JFCollectionEditorControl _JFCollectionEditor;

        internal virtual JFCollectionEditor.JFCollectionEditorControl JFCollectionEditor
        {
            get
            {
                return _JFCollectionEditor;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _JFCollectionEditor = value;
            }
        }
    }
}
