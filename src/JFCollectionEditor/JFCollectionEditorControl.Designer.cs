using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace JFCollectionEditor
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public class JFCollectionEditorControl : UserControl
	{
		private object bindingList_obj;
		private Type ItemType_obj = typeof(object);
		private Type ListType_obj = typeof(System.Collections.Generic.List<object>);
		public object List_obj = new object();
		private string defaultExportImportExtention_E = ".xml";
		private string defauftImportExportDir_DP = "";
		private bool expandAllPropertyGridItems;
		private bool refreshPropertyGridAfterPropertyChange;

		public JFCollectionEditorControl()
		{
			InitializeComponent();
		}

		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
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
		private IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance Appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.UltraToolbar UltraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar1");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Import");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("DefaultValues");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("DefaultValues");
			Infragistics.Win.Appearance Appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Import");
			Infragistics.Win.Appearance Appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export");
			Infragistics.Win.Appearance Appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("test");
			Infragistics.Win.Appearance Appearance10 = new Infragistics.Win.Appearance();
			this.TableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.ButtonUp = new System.Windows.Forms.Button();
			this.ButtonDown = new System.Windows.Forms.Button();
			this.TableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.duplicateButton = new System.Windows.Forms.Button();
			this.AddButton = new System.Windows.Forms.Button();
			this.DeleteButton = new System.Windows.Forms.Button();
			this.ListBox = new System.Windows.Forms.ListBox();
			this.TableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.TableLayoutPanel1_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
			this._TableLayoutPanel1_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.UltraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this._TableLayoutPanel1_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._TableLayoutPanel1_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._TableLayoutPanel1_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.SplitContainer1 = new System.Windows.Forms.SplitContainer();
			this.TableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this.UltraPanel = new Infragistics.Win.Misc.UltraPanel();
			this.PropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.UltraSplitter = new Infragistics.Win.Misc.UltraSplitter();
			this.PropertyDescriptionTextBox = new System.Windows.Forms.RichTextBox();
			this.TableLayoutPanel3.SuspendLayout();
			this.TableLayoutPanel2.SuspendLayout();
			this.TableLayoutPanel1.SuspendLayout();
			this.TableLayoutPanel1_Fill_Panel.SuspendLayout();
			(this.UltraToolbarsManager1 as System.ComponentModel.ISupportInitialize).BeginInit();
			(this.SplitContainer1 as System.ComponentModel.ISupportInitialize).BeginInit();
			this.SplitContainer1.Panel1.SuspendLayout();
			this.SplitContainer1.Panel2.SuspendLayout();
			this.SplitContainer1.SuspendLayout();
			this.TableLayoutPanel4.SuspendLayout();
			this.UltraPanel.ClientArea.SuspendLayout();
			this.UltraPanel.SuspendLayout();
			this.SuspendLayout();
			//
			//TableLayoutPanel3
			//
			this.TableLayoutPanel3.ColumnCount = 2;
			this.TableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100.0f));
			this.TableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35.0f));
			this.TableLayoutPanel3.Controls.Add(this.ButtonUp, 1, 1);
			this.TableLayoutPanel3.Controls.Add(this.ButtonDown, 1, 2);
			this.TableLayoutPanel3.Controls.Add(this.TableLayoutPanel2, 0, 4);
			this.TableLayoutPanel3.Controls.Add(this.ListBox, 0, 1);
			this.TableLayoutPanel3.Controls.Add(this.TableLayoutPanel1, 0, 0);
			this.TableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
			this.TableLayoutPanel3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.TableLayoutPanel3.Name = "TableLayoutPanel3";
			this.TableLayoutPanel3.RowCount = 5;
			this.TableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34.0f));
			this.TableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 41.0f));
			this.TableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 41.0f));
			this.TableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100.0f));
			this.TableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34.0f));
			this.TableLayoutPanel3.Size = new System.Drawing.Size(359, 530);
			this.TableLayoutPanel3.TabIndex = 3;
			//
			//ButtonUp
			//
			this.ButtonUp.Image = My.Resources.Resources.Pfeil_oben;
			this.ButtonUp.Location = new System.Drawing.Point(324, 36);
			this.ButtonUp.Margin = new System.Windows.Forms.Padding(0, 2, 3, 2);
			this.ButtonUp.Name = "ButtonUp";
			this.ButtonUp.Size = new System.Drawing.Size(31, 32);
			this.ButtonUp.TabIndex = 3;
			this.ButtonUp.UseVisualStyleBackColor = true;
			//
			//ButtonDown
			//
			this.ButtonDown.Image = My.Resources.Resources.Pfeil_unten;
			this.ButtonDown.Location = new System.Drawing.Point(324, 77);
			this.ButtonDown.Margin = new System.Windows.Forms.Padding(0, 2, 3, 2);
			this.ButtonDown.Name = "ButtonDown";
			this.ButtonDown.Size = new System.Drawing.Size(31, 32);
			this.ButtonDown.TabIndex = 4;
			this.ButtonDown.UseVisualStyleBackColor = true;
			//
			//TableLayoutPanel2
			//
			this.TableLayoutPanel2.ColumnCount = 3;
			this.TableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.0f));
			this.TableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40.0f));
			this.TableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.0f));
			this.TableLayoutPanel2.Controls.Add(this.duplicateButton, 0, 0);
			this.TableLayoutPanel2.Controls.Add(this.AddButton, 0, 0);
			this.TableLayoutPanel2.Controls.Add(this.DeleteButton, 2, 0);
			this.TableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TableLayoutPanel2.Location = new System.Drawing.Point(3, 496);
			this.TableLayoutPanel2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.TableLayoutPanel2.Name = "TableLayoutPanel2";
			this.TableLayoutPanel2.RowCount = 1;
			this.TableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100.0f));
			this.TableLayoutPanel2.Size = new System.Drawing.Size(318, 34);
			this.TableLayoutPanel2.TabIndex = 6;
			//
			//duplicateButton
			//
			this.duplicateButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.duplicateButton.Image = My.Resources.Resources.Copy;
			this.duplicateButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.duplicateButton.Location = new System.Drawing.Point(98, 0);
			this.duplicateButton.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.duplicateButton.Name = "duplicateButton";
			this.duplicateButton.Size = new System.Drawing.Size(121, 34);
			this.duplicateButton.TabIndex = 5;
			this.duplicateButton.Text = "Duplicate";
			this.duplicateButton.UseVisualStyleBackColor = true;
			//
			//AddButton
			//
			this.AddButton.AutoSize = true;
			this.AddButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AddButton.Image = My.Resources.Resources.Symbol_Green_Add;
			this.AddButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.AddButton.Location = new System.Drawing.Point(0, 0);
			this.AddButton.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.AddButton.Name = "AddButton";
			this.AddButton.Size = new System.Drawing.Size(92, 34);
			this.AddButton.TabIndex = 4;
			this.AddButton.Text = "Add";
			this.AddButton.UseVisualStyleBackColor = true;
			//
			//DeleteButton
			//
			this.DeleteButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DeleteButton.Image = My.Resources.Resources.Symbol_Red_Delete;
			this.DeleteButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.DeleteButton.Location = new System.Drawing.Point(225, 0);
			this.DeleteButton.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.DeleteButton.Name = "DeleteButton";
			this.DeleteButton.Size = new System.Drawing.Size(93, 34);
			this.DeleteButton.TabIndex = 3;
			this.DeleteButton.Text = "Delete";
			this.DeleteButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.DeleteButton.UseVisualStyleBackColor = true;
			//
			//ListBox
			//
			this.ListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ListBox.Font = new System.Drawing.Font("Courier New", 9.75f);
			this.ListBox.FormattingEnabled = true;
			this.ListBox.ItemHeight = 16;
			this.ListBox.Location = new System.Drawing.Point(3, 36);
			this.ListBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
			this.ListBox.Name = "ListBox";
			this.TableLayoutPanel3.SetRowSpan(this.ListBox, 3);
			this.ListBox.Size = new System.Drawing.Size(318, 460);
			this.ListBox.TabIndex = 1;
			//
			//TableLayoutPanel1
			//
			this.TableLayoutPanel1.ColumnCount = 1;
			this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100.0f));
			this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24.0f));
			this.TableLayoutPanel1.Controls.Add(this.TableLayoutPanel1_Fill_Panel, 0, 0);
			this.TableLayoutPanel1.Controls.Add(this._TableLayoutPanel1_Toolbars_Dock_Area_Left, 0, 1);
			this.TableLayoutPanel1.Controls.Add(this._TableLayoutPanel1_Toolbars_Dock_Area_Right, 0, 2);
			this.TableLayoutPanel1.Controls.Add(this._TableLayoutPanel1_Toolbars_Dock_Area_Bottom, 0, 4);
			this.TableLayoutPanel1.Controls.Add(this._TableLayoutPanel1_Toolbars_Dock_Area_Top, 0, 3);
			this.TableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.TableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.TableLayoutPanel1.Name = "TableLayoutPanel1";
			this.TableLayoutPanel1.RowCount = 5;
			this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100.0f));
			this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24.0f));
			this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24.0f));
			this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24.0f));
			this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24.0f));
			this.TableLayoutPanel1.Size = new System.Drawing.Size(324, 34);
			this.TableLayoutPanel1.TabIndex = 7;
			//
			//TableLayoutPanel1_Fill_Panel
			//
			this.TableLayoutPanel1_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.TableLayoutPanel1_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TableLayoutPanel1_Fill_Panel.Location = new System.Drawing.Point(0, 0);
			this.TableLayoutPanel1_Fill_Panel.Margin = new System.Windows.Forms.Padding(0);
			this.TableLayoutPanel1_Fill_Panel.Name = "TableLayoutPanel1_Fill_Panel";
			this.TableLayoutPanel1_Fill_Panel.Size = new System.Drawing.Size(324, 1);
			this.TableLayoutPanel1_Fill_Panel.TabIndex = 0;
			//
			//_TableLayoutPanel1_Toolbars_Dock_Area_Left
			//
			this._TableLayoutPanel1_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._TableLayoutPanel1_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._TableLayoutPanel1_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._TableLayoutPanel1_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._TableLayoutPanel1_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(3, -60);
			this._TableLayoutPanel1_Toolbars_Dock_Area_Left.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this._TableLayoutPanel1_Toolbars_Dock_Area_Left.Name = "_TableLayoutPanel1_Toolbars_Dock_Area_Left";
			this._TableLayoutPanel1_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 20);
			this._TableLayoutPanel1_Toolbars_Dock_Area_Left.ToolbarsManager = this.UltraToolbarsManager1;
			//
			//UltraToolbarsManager1
			//
			Appearance1.FontData.Name = "";
			Appearance1.FontData.SizeInPoints = 10.0f;
			this.UltraToolbarsManager1.Appearance = Appearance1;
			this.UltraToolbarsManager1.DesignerFlags = 1;
			this.UltraToolbarsManager1.DockWithinContainer = this.TableLayoutPanel1;
			this.UltraToolbarsManager1.LockToolbars = true;
			this.UltraToolbarsManager1.ShowQuickCustomizeButton = false;
			this.UltraToolbarsManager1.ShowToolTips = false;
			UltraToolbar1.DockedColumn = 0;
			UltraToolbar1.DockedRow = 0;
			UltraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				ButtonTool1,
				ButtonTool2,
				PopupMenuTool1
			});
			UltraToolbar1.Text = "UltraToolbar1";
			this.UltraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
				UltraToolbar1
			});
			this.UltraToolbarsManager1.ToolbarSettings.PaddingTop = 10;
			Appearance7.Image = My.Resources.Resources.Standard_Home;
			PopupMenuTool2.SharedPropsInternal.AppearancesSmall.Appearance = Appearance7;
			PopupMenuTool2.SharedPropsInternal.Caption = "Defaults";
			PopupMenuTool2.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			PopupMenuTool2.SharedPropsInternal.Enabled = false;
			PopupMenuTool2.SharedPropsInternal.Visible = false;
			Appearance8.Image = My.Resources.Resources.Import_Data_Yellow;
			ButtonTool3.SharedPropsInternal.AppearancesSmall.Appearance = Appearance8;
			ButtonTool3.SharedPropsInternal.Caption = "Import";
			ButtonTool3.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			Appearance9.Image = My.Resources.Resources.Export_Data_Yellow;
			ButtonTool4.SharedPropsInternal.AppearancesSmall.Appearance = Appearance9;
			ButtonTool4.SharedPropsInternal.Caption = "Export";
			ButtonTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			ButtonTool5.SharedPropsInternal.Caption = "test";
			this.UltraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				PopupMenuTool2,
				ButtonTool3,
				ButtonTool4,
				ButtonTool5
			});
			//
			//_TableLayoutPanel1_Toolbars_Dock_Area_Right
			//
			this._TableLayoutPanel1_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._TableLayoutPanel1_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._TableLayoutPanel1_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._TableLayoutPanel1_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._TableLayoutPanel1_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(321, -36);
			this._TableLayoutPanel1_Toolbars_Dock_Area_Right.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this._TableLayoutPanel1_Toolbars_Dock_Area_Right.Name = "_TableLayoutPanel1_Toolbars_Dock_Area_Right";
			this._TableLayoutPanel1_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 20);
			this._TableLayoutPanel1_Toolbars_Dock_Area_Right.ToolbarsManager = this.UltraToolbarsManager1;
			//
			//_TableLayoutPanel1_Toolbars_Dock_Area_Bottom
			//
			this._TableLayoutPanel1_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._TableLayoutPanel1_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._TableLayoutPanel1_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._TableLayoutPanel1_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._TableLayoutPanel1_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(3, 32);
			this._TableLayoutPanel1_Toolbars_Dock_Area_Bottom.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this._TableLayoutPanel1_Toolbars_Dock_Area_Bottom.Name = "_TableLayoutPanel1_Toolbars_Dock_Area_Bottom";
			this._TableLayoutPanel1_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(318, 0);
			this._TableLayoutPanel1_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.UltraToolbarsManager1;
			//
			//_TableLayoutPanel1_Toolbars_Dock_Area_Top
			//
			this._TableLayoutPanel1_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._TableLayoutPanel1_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this._TableLayoutPanel1_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._TableLayoutPanel1_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._TableLayoutPanel1_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(3, -12);
			this._TableLayoutPanel1_Toolbars_Dock_Area_Top.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this._TableLayoutPanel1_Toolbars_Dock_Area_Top.Name = "_TableLayoutPanel1_Toolbars_Dock_Area_Top";
			this._TableLayoutPanel1_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(318, 37);
			this._TableLayoutPanel1_Toolbars_Dock_Area_Top.ToolbarsManager = this.UltraToolbarsManager1;
			//
			//SplitContainer1
			//
			this.SplitContainer1.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SplitContainer1.Location = new System.Drawing.Point(0, 0);
			this.SplitContainer1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.SplitContainer1.Name = "SplitContainer1";
			//
			//SplitContainer1.Panel1
			//
			this.SplitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
			this.SplitContainer1.Panel1.Controls.Add(this.TableLayoutPanel3);
			this.SplitContainer1.Panel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SplitContainer1.Panel1MinSize = 270;
			//
			//SplitContainer1.Panel2
			//
			this.SplitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
			this.SplitContainer1.Panel2.Controls.Add(this.TableLayoutPanel4);
			this.SplitContainer1.Panel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SplitContainer1.Panel2MinSize = 100;
			this.SplitContainer1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SplitContainer1.Size = new System.Drawing.Size(951, 530);
			this.SplitContainer1.SplitterDistance = 359;
			this.SplitContainer1.SplitterWidth = 6;
			this.SplitContainer1.TabIndex = 5;
			//
			//TableLayoutPanel4
			//
			this.TableLayoutPanel4.ColumnCount = 1;
			this.TableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100.0f));
			this.TableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24.0f));
			this.TableLayoutPanel4.Controls.Add(this.UltraPanel, 0, 0);
			this.TableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TableLayoutPanel4.Location = new System.Drawing.Point(0, 0);
			this.TableLayoutPanel4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.TableLayoutPanel4.Name = "TableLayoutPanel4";
			this.TableLayoutPanel4.RowCount = 1;
			this.TableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100.0f));
			this.TableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 530.0f));
			this.TableLayoutPanel4.Size = new System.Drawing.Size(586, 530);
			this.TableLayoutPanel4.TabIndex = 2;
			//
			//UltraPanel
			//
			//
			//UltraPanel.ClientArea
			//
			this.UltraPanel.ClientArea.Controls.Add(this.PropertyGrid);
			this.UltraPanel.ClientArea.Controls.Add(this.UltraSplitter);
			this.UltraPanel.ClientArea.Controls.Add(this.PropertyDescriptionTextBox);
			this.UltraPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UltraPanel.Location = new System.Drawing.Point(3, 2);
			this.UltraPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.UltraPanel.Name = "UltraPanel";
			this.UltraPanel.Size = new System.Drawing.Size(580, 526);
			this.UltraPanel.TabIndex = 0;
			//
			//PropertyGrid
			//
			this.PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PropertyGrid.Font = new System.Drawing.Font("Courier New", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.PropertyGrid.HelpVisible = false;
			this.PropertyGrid.Location = new System.Drawing.Point(0, 0);
			this.PropertyGrid.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.PropertyGrid.Name = "PropertyGrid";
			this.PropertyGrid.Size = new System.Drawing.Size(580, 393);
			this.PropertyGrid.TabIndex = 2;
			//
			//UltraSplitter
			//
			Appearance10.BackColor = System.Drawing.Color.Gold;
			this.UltraSplitter.Appearance = Appearance10;
			this.UltraSplitter.BackColor = System.Drawing.Color.Gold;
			this.UltraSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.UltraSplitter.Location = new System.Drawing.Point(0, 393);
			this.UltraSplitter.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.UltraSplitter.Name = "UltraSplitter";
			this.UltraSplitter.RestoreExtent = 96;
			this.UltraSplitter.Size = new System.Drawing.Size(580, 8);
			this.UltraSplitter.TabIndex = 1;
			//
			//PropertyDescriptionTextBox
			//
			this.PropertyDescriptionTextBox.BackColor = System.Drawing.SystemColors.Info;
			this.PropertyDescriptionTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.PropertyDescriptionTextBox.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PropertyDescriptionTextBox.Font = new System.Drawing.Font("Courier New", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.PropertyDescriptionTextBox.Location = new System.Drawing.Point(0, 401);
			this.PropertyDescriptionTextBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.PropertyDescriptionTextBox.Name = "PropertyDescriptionTextBox";
			this.PropertyDescriptionTextBox.ReadOnly = true;
			this.PropertyDescriptionTextBox.Size = new System.Drawing.Size(580, 125);
			this.PropertyDescriptionTextBox.TabIndex = 0;
			this.PropertyDescriptionTextBox.Text = "";
			//
			//JFCollectionEditorControl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(7.0f, 15.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoSize = true;
			this.Controls.Add(this.SplitContainer1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.Name = "JFCollectionEditorControl";
			this.Size = new System.Drawing.Size(951, 530);
			this.TableLayoutPanel3.ResumeLayout(false);
			this.TableLayoutPanel2.ResumeLayout(false);
			this.TableLayoutPanel2.PerformLayout();
			this.TableLayoutPanel1.ResumeLayout(false);
			this.TableLayoutPanel1_Fill_Panel.ResumeLayout(false);
			(this.UltraToolbarsManager1 as System.ComponentModel.ISupportInitialize).EndInit();
			this.SplitContainer1.Panel1.ResumeLayout(false);
			this.SplitContainer1.Panel2.ResumeLayout(false);
			(this.SplitContainer1 as System.ComponentModel.ISupportInitialize).EndInit();
			this.SplitContainer1.ResumeLayout(false);
			this.TableLayoutPanel4.ResumeLayout(false);
			this.UltraPanel.ClientArea.ResumeLayout(false);
			this.UltraPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private TableLayoutPanel _TableLayoutPanel3;

		internal virtual TableLayoutPanel TableLayoutPanel3
		{
			get
			{
				return _TableLayoutPanel3;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_TableLayoutPanel3 = value;
			}
		}

		private ListBox _ListBox;

		internal virtual ListBox ListBox
		{
			get
			{
				return _ListBox;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler SelectedValueChangedEventHandler =
					new EventHandler(ListBox_SelectedValueChanged);
				if (_ListBox != null)
				{
					_ListBox.SelectedValueChanged -= SelectedValueChangedEventHandler;
				}
				_ListBox = value;
				if (_ListBox != null)
				{
					_ListBox.SelectedValueChanged += SelectedValueChangedEventHandler;
				}
			}
		}

		private Button _ButtonUp;

		internal virtual Button ButtonUp
		{
			get
			{
				return _ButtonUp;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler ClickEventHandler = new EventHandler(ButtonUp_Click);
				if (_ButtonUp != null)
				{
					_ButtonUp.Click -= ClickEventHandler;
				}
				_ButtonUp = value;
				if (_ButtonUp != null)
				{
					_ButtonUp.Click += ClickEventHandler;
				}
			}
		}

		private Button _ButtonDown;

		internal virtual Button ButtonDown
		{
			get
			{
				return _ButtonDown;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler ClickEventHandler = new EventHandler(ButtonDown_Click);
				if (_ButtonDown != null)
				{
					_ButtonDown.Click -= ClickEventHandler;
				}
				_ButtonDown = value;
				if (_ButtonDown != null)
				{
					_ButtonDown.Click += ClickEventHandler;
				}
			}
		}

		private TableLayoutPanel _TableLayoutPanel2;

		internal virtual TableLayoutPanel TableLayoutPanel2
		{
			get
			{
				return _TableLayoutPanel2;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_TableLayoutPanel2 = value;
			}
		}

		private Button _DeleteButton;

		internal virtual Button DeleteButton
		{
			get
			{
				return _DeleteButton;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler ClickEventHandler = new EventHandler(DeleteButton_Click);
				if (_DeleteButton != null)
				{
					_DeleteButton.Click -= ClickEventHandler;
				}
				_DeleteButton = value;
				if (_DeleteButton != null)
				{
					_DeleteButton.Click += ClickEventHandler;
				}
			}
		}

		private Button _duplicateButton;

		internal virtual Button duplicateButton
		{
			get
			{
				return _duplicateButton;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler ClickEventHandler = new EventHandler(duplicateButton_Click);
				if (_duplicateButton != null)
				{
					_duplicateButton.Click -= ClickEventHandler;
				}
				_duplicateButton = value;
				if (_duplicateButton != null)
				{
					_duplicateButton.Click += ClickEventHandler;
				}
			}
		}

		private Button _AddButton;

		internal virtual Button AddButton
		{
			get
			{
				return _AddButton;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler ClickEventHandler = new EventHandler(AddButton_Click);
				if (_AddButton != null)
				{
					_AddButton.Click -= ClickEventHandler;
				}
				_AddButton = value;
				if (_AddButton != null)
				{
					_AddButton.Click += ClickEventHandler;
				}
			}
		}

		private SplitContainer _SplitContainer1;

		internal virtual SplitContainer SplitContainer1
		{
			get
			{
				return _SplitContainer1;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_SplitContainer1 = value;
			}
		}

		private TableLayoutPanel _TableLayoutPanel4;

		internal virtual TableLayoutPanel TableLayoutPanel4
		{
			get
			{
				return _TableLayoutPanel4;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_TableLayoutPanel4 = value;
			}
		}

		private TableLayoutPanel _TableLayoutPanel1;

		internal virtual TableLayoutPanel TableLayoutPanel1
		{
			get
			{
				return _TableLayoutPanel1;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_TableLayoutPanel1 = value;
			}
		}

		private Infragistics.Win.Misc.UltraPanel _TableLayoutPanel1_Fill_Panel;

		internal virtual Infragistics.Win.Misc.UltraPanel TableLayoutPanel1_Fill_Panel
		{
			get
			{
				return _TableLayoutPanel1_Fill_Panel;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_TableLayoutPanel1_Fill_Panel = value;
			}
		}

		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __TableLayoutPanel1_Toolbars_Dock_Area_Left;

		internal virtual Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TableLayoutPanel1_Toolbars_Dock_Area_Left
		{
			get
			{
				return __TableLayoutPanel1_Toolbars_Dock_Area_Left;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				__TableLayoutPanel1_Toolbars_Dock_Area_Left = value;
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
				Infragistics.Win.UltraWinToolbars.ToolClickEventHandler ToolClickEventHandler =
					new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(UltraToolbarsManager1_ToolClick);
				if (_UltraToolbarsManager1 != null)
				{
					_UltraToolbarsManager1.ToolClick -= ToolClickEventHandler;
				}
				_UltraToolbarsManager1 = value;
				if (_UltraToolbarsManager1 != null)
				{
					_UltraToolbarsManager1.ToolClick += ToolClickEventHandler;
				}
			}
		}

		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __TableLayoutPanel1_Toolbars_Dock_Area_Right;

		internal virtual Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TableLayoutPanel1_Toolbars_Dock_Area_Right
		{
			get
			{
				return __TableLayoutPanel1_Toolbars_Dock_Area_Right;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				__TableLayoutPanel1_Toolbars_Dock_Area_Right = value;
			}
		}

		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __TableLayoutPanel1_Toolbars_Dock_Area_Bottom;

		internal virtual Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TableLayoutPanel1_Toolbars_Dock_Area_Bottom
		{
			get
			{
				return __TableLayoutPanel1_Toolbars_Dock_Area_Bottom;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				__TableLayoutPanel1_Toolbars_Dock_Area_Bottom = value;
			}
		}

		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __TableLayoutPanel1_Toolbars_Dock_Area_Top;

		internal virtual Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TableLayoutPanel1_Toolbars_Dock_Area_Top
		{
			get
			{
				return __TableLayoutPanel1_Toolbars_Dock_Area_Top;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				__TableLayoutPanel1_Toolbars_Dock_Area_Top = value;
			}
		}

		private Infragistics.Win.Misc.UltraPanel _UltraPanel;

		internal virtual Infragistics.Win.Misc.UltraPanel UltraPanel
		{
			get
			{
				return _UltraPanel;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_UltraPanel = value;
			}
		}

		private PropertyGrid _PropertyGrid;

		internal virtual PropertyGrid PropertyGrid
		{
			get
			{
				return _PropertyGrid;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				PropertyValueChangedEventHandler PropertyValueChangedEventHandler =
					new PropertyValueChangedEventHandler(PropertyGrid_PropertyValueChanged);
				EventHandler SelectedObjectsChangedEventHandler =
					new EventHandler(PropertyGrid_SelectedObjectsChanged);
				SelectedGridItemChangedEventHandler SelectedGridItemChangedEventHandler =
					new SelectedGridItemChangedEventHandler(PropertyGrid_SelectedGridItemChanged);
				if (_PropertyGrid != null)
				{
					_PropertyGrid.PropertyValueChanged -= PropertyValueChangedEventHandler;
					_PropertyGrid.SelectedObjectsChanged -= SelectedObjectsChangedEventHandler;
					_PropertyGrid.SelectedGridItemChanged -= SelectedGridItemChangedEventHandler;
				}
				_PropertyGrid = value;
				if (_PropertyGrid != null)
				{
					_PropertyGrid.PropertyValueChanged += PropertyValueChangedEventHandler;
					_PropertyGrid.SelectedObjectsChanged += SelectedObjectsChangedEventHandler;
					_PropertyGrid.SelectedGridItemChanged += SelectedGridItemChangedEventHandler;
				}
			}
		}

		private Infragistics.Win.Misc.UltraSplitter _UltraSplitter;

		internal virtual Infragistics.Win.Misc.UltraSplitter UltraSplitter
		{
			get
			{
				return _UltraSplitter;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_UltraSplitter = value;
			}
		}

		private RichTextBox _PropertyDescriptionTextBox;

		internal virtual RichTextBox PropertyDescriptionTextBox
		{
			get
			{
				return _PropertyDescriptionTextBox;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				LinkClickedEventHandler LinkClickedEventHandler =
					new LinkClickedEventHandler(PropertyDescriptionTextBox_LinkClicked);
				if (_PropertyDescriptionTextBox != null)
				{
					_PropertyDescriptionTextBox.LinkClicked -= LinkClickedEventHandler;
				}
				_PropertyDescriptionTextBox = value;
				if (_PropertyDescriptionTextBox != null)
				{
					_PropertyDescriptionTextBox.LinkClicked += LinkClickedEventHandler;
				}
			}
		}

		private void ListBox_SelectedValueChanged(object sender, EventArgs e)
		{
			PropertyGrid.SelectedObject = ListBox.SelectedItem;
			PropertyGrid.ExpandAllGridItems();
		}

		public void JFCollectionEditorInitialize<T>(System.Collections.Generic.List<T> list_obj_p, string defaultExportImportExtention_E_p = ".xml", string defauftFilesDir_DP_p = null, string defauftImportExportDir_DP_p = "", bool expandAllPropertyGridItems_p = false, bool refreshPropertyGridAfterPropertyChange_p = false, bool disableDuplicateButton_p = false)
		{
			if (!defaultExportImportExtention_E_p.StartsWith("."))
			{
				defaultExportImportExtention_E_p = "." + defaultExportImportExtention_E_p;
			}
			defaultExportImportExtention_E = defaultExportImportExtention_E_p;
			defauftImportExportDir_DP = defauftImportExportDir_DP_p;
			expandAllPropertyGridItems = expandAllPropertyGridItems_p;
			refreshPropertyGridAfterPropertyChange = refreshPropertyGridAfterPropertyChange_p;
			duplicateButton.Enabled = !disableDuplicateButton_p;
			if (!string.IsNullOrEmpty(defauftFilesDir_DP_p))
			{
				DefaultValuesGetByDirectory(defauftFilesDir_DP_p);
			}
			ItemType_obj = typeof(T);
			ListType_obj = typeof(System.Collections.Generic.List<>);
			ListType_obj = this.ListType_obj.MakeGenericType(new Type[] {ItemType_obj});
			ListObjectToControlSet(list_obj_p);
			if (expandAllPropertyGridItems)
			{
				PropertyGrid.ExpandAllGridItems();
			}
		}

		public void ListObjectToControlSet<T>(System.Collections.Generic.List<T> list_obj_p)
		{
			ControlClear();
			bindingList_obj = new System.ComponentModel.BindingList<T>(list_obj_p);
			ListBox.DataSource = bindingList_obj;
			List_obj = list_obj_p;
		}

		private void ControlClear()
		{
			ListBox.DataSource = null;
			PropertyGrid.SelectedObject = null;
		}

		private void AddButton_Click(object sender, EventArgs e)
		{
			try
			{
				object newElementPointer = Activator.CreateInstance(ItemType_obj);
				NewLateBinding.LateCall(bindingList_obj, null, "Insert", new object[] {checked(ListBox.SelectedIndex + 1), newElementPointer}, null, null, new bool[] {false, true}, true);
				ListBox.SelectedItem = newElementPointer;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex1 = ex;
				ProjectData.ClearProjectError();
			}
		}

		private void duplicateButton_Click(object sender, EventArgs e)
		{
			try
			{
				object newElementPointer = null;
				Type CopyFromElem_type = ListBox.SelectedItem.GetType();
				if ((CopyFromElem_type.GetInterface("ICloneable") != null))
				{
					try
					{
						System.Reflection.MethodInfo cloneMethodPointer = CopyFromElem_type.GetMethod("Clone");
						if ((cloneMethodPointer != null))
						{
							newElementPointer = cloneMethodPointer.Invoke(ListBox.SelectedItem, null);
						}
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						Exception ex1 = ex;
						newElementPointer = null;
						ProjectData.ClearProjectError();
					}
				}
				if ((newElementPointer == null))
				{
					newElementPointer = VALSALOR.Tools.JF_Tools.CloneObject(ListBox.SelectedItem);
				}
				if ((newElementPointer == null))
				{
					System.Xml.Serialization.XmlSerializer xml_serialiser = new System.Xml.Serialization.XmlSerializer(CopyFromElem_type);
					System.IO.MemoryStream MemStream = new System.IO.MemoryStream();
					try
					{
						xml_serialiser.Serialize(MemStream, ListBox.SelectedItem);
						MemStream.Seek(0, System.IO.SeekOrigin.Begin);
						newElementPointer = xml_serialiser.Deserialize(MemStream);
					}
					finally
					{
						if (MemStream != null)
							((IDisposable) MemStream).Dispose();
					}
				}
				if ((newElementPointer != null))
				{
					NewLateBinding.LateCall(bindingList_obj, null, "Insert", new object[] {checked(ListBox.SelectedIndex + 1), newElementPointer}, null, null, new bool[] {false, true}, true);
					ListBox.SelectedItem = newElementPointer;
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex1 = ex;
				ProjectData.ClearProjectError();
			}
		}

		private void DeleteButton_Click(object sender, EventArgs e)
		{
			try
			{
				NewLateBinding.LateCall(bindingList_obj, null, "Remove", new object[] {ListBox.SelectedItem}, null, null, new bool[] {true}, true);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex1 = ex;
				ProjectData.ClearProjectError();
			}
		}

		private void ButtonUp_Click(object sender, EventArgs e)
		{
			if (ListBox.SelectedIndex > 0)
			{
				int SelectionIndex = checked(ListBox.SelectedIndex - 1);
				NewLateBinding.LateCall(bindingList_obj, null, "Insert", new object[] {SelectionIndex, ListBox.SelectedItem}, null, null, new bool[] {true, true}, true);
				NewLateBinding.LateCall(bindingList_obj, null, "RemoveAt", new object[] {ListBox.SelectedIndex}, null, null, new bool[] {true}, true);
				ListBox.SelectedIndex = SelectionIndex;
			}
		}

		private void ButtonDown_Click(object sender, EventArgs e)
		{
			if (ListBox.SelectedIndex < checked(ListBox.Items.Count - 1))
			{
				int SelectionIndex = checked(ListBox.SelectedIndex + 2);
				NewLateBinding.LateCall(bindingList_obj, null, "Insert", new object[] {SelectionIndex, ListBox.SelectedItem}, null, null, new bool[] {true, true}, true);
				NewLateBinding.LateCall(bindingList_obj, null, "RemoveAt", new object[] {ListBox.SelectedIndex}, null, null, new bool[] {true}, true);
				ListBox.SelectedIndex = checked(SelectionIndex - 1);
			}
		}

		private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			NewLateBinding.LateCall(bindingList_obj, null, "ResetBindings", new object[] { }, null, null, null, true);
			if (refreshPropertyGridAfterPropertyChange)
			{
				PropertyGrid.Refresh();
			}
			if (expandAllPropertyGridItems)
			{
				PropertyGrid.ExpandAllGridItems();
			}
		}

		private void ExportButton_Click()
		{
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.DefaultExt = defaultExportImportExtention_E.TrimStart(new char[] {'.'});
			dialog.Filter = string.Format("{0} files|{1}",defaultExportImportExtention_E.TrimStart(new char[] {'.'}),"*" + defaultExportImportExtention_E);
			dialog.FileName = string.Format("{0}_#Description#_{1}{2}",ItemType_obj.Name,DateTime.Now.ToString("yyyy-MM-dd"),defaultExportImportExtention_E);
			dialog.InitialDirectory = InitialImportExportlDirecoryGet();
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				string backup_DPNE = null;
				bool written = false;
				try
				{
					if ((System.IO.File.Exists(dialog.FileName)))
					{
						backup_DPNE = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(dialog.FileName), System.IO.Path.GetRandomFileName());
						System.IO.File.Move(dialog.FileName, backup_DPNE);
					}
					VALSALOR.Tools.JF_ObjectSerialization_cls oobj = new VALSALOR.Tools.JF_ObjectSerialization_cls();
					oobj.WriteToXML_DPNE(List_obj, dialog.FileName);
					if (oobj.ReturnValues.ExUp)
					{
						throw oobj.ReturnValues.Ex;
					}
					written = true;
					if (backup_DPNE != null)
					{
						System.IO.File.Delete(backup_DPNE);
					}
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					Exception ex1 = ex;
					if (!written && backup_DPNE != null && System.IO.File.Exists(backup_DPNE))
					{
						if (System.IO.File.Exists(dialog.FileName))
						{
							System.IO.File.Delete(dialog.FileName);
						}
						System.IO.File.Move(backup_DPNE, dialog.FileName);
					}
					Interaction.MsgBox("Export failed: \r\n[" + ex1.Message + "]", MsgBoxStyle.Exclamation, null);
                    ProjectData.ClearProjectError();
				}
			}
		}

		private void ImportButton_Click()
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.DefaultExt = defaultExportImportExtention_E.TrimStart(new char[] {'.'});
			dialog.Filter = string.Format("{0} files|{1}",defaultExportImportExtention_E.TrimStart(new char[] {'.'}),"*" + defaultExportImportExtention_E);
			dialog.InitialDirectory = InitialImportExportlDirecoryGet();
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				ImportFromFile(dialog.FileName);
			}
		}

		private void ImportFromFile(string file_DPNE_p)
		{
			object objFromXML = null;
			if ((System.IO.File.Exists(file_DPNE_p)))
			{
				try
				{
					System.Xml.Serialization.XmlSerializer xml_serialiser = new System.Xml.Serialization.XmlSerializer(ListType_obj);
					System.IO.StreamReader file = new System.IO.StreamReader(file_DPNE_p);
					objFromXML = new object();
					objFromXML = xml_serialiser.Deserialize(file);
					file.Close();
					NewLateBinding.LateCall(this, null, "ListObjectToControlSet", new object[] {objFromXML}, null, null, new bool[] {true}, true);
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					Exception ex1 = ex;
					ProjectData.ClearProjectError();
				}
			}
			else
			{
				Interaction.MsgBox("File does not exist: \r\n[" + file_DPNE_p + "]", MsgBoxStyle.Information, null);
			}
		}

		private string InitialImportExportlDirecoryGet()
		{
			string returnVal = "";
			string BaseDir = VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%JobMgr_Root_DP%");
			if ((System.IO.Directory.Exists(defauftImportExportDir_DP)))
			{
				returnVal = defauftImportExportDir_DP;
			}
			else if (BaseDir != null && (System.IO.Directory.Exists(BaseDir)))
			{
				returnVal = BaseDir;
			}
			else
			{
				returnVal = AppDomain.CurrentDomain.BaseDirectory;
			}
			return returnVal;
        }

		private void UltraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			switch (e.Tool.Key.ToUpper())
			{
				case var @case when @case == "Import".ToUpper():
					ImportButton_Click();
					break;
				case var case1 when case1 == "Export".ToUpper():
					ExportButton_Click();
					break;
				default:
					string Import_Dir_DPNE = Conversions.ToString(UltraToolbarsManager1.Tools[e.Tool.Key].Tag);
					ImportFromFile(Import_Dir_DPNE);
					break;
			}
		}

		public void DefaultValuesImportButtonAdd(string buttonText_p, string importXml_DPNE_p)
		{
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(buttonText_p);
			ButtonTool.Tag = importXml_DPNE_p;
			this.UltraToolbarsManager1.Tools.Add(ButtonTool);
			ButtonTool.SharedProps.Caption = buttonText_p;
			ButtonTool.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool = (Infragistics.Win.UltraWinToolbars.PopupMenuTool)this.UltraToolbarsManager1.Tools["DefaultValues"];
			PopupMenuTool.Tools.AddTool(buttonText_p);
			PopupMenuTool.SharedProps.Visible = true;
			PopupMenuTool.SharedProps.Enabled = true;
		}

		private void DefaultValuesGetByDirectory(string Dir_DP_p)
		{
			if (System.IO.Directory.Exists(Dir_DP_p))
			{
				string[] ettingsFiles = System.IO.Directory.GetFiles(Dir_DP_p, string.Format("*{0}",defaultExportImportExtention_E),System.IO.SearchOption.TopDirectoryOnly);
				int i = 0;
				for (; i < ettingsFiles.Length; i++)
				{
					string importXml_DPNE = ettingsFiles[i];
					string buttonText = VALSALOR.Tools.JF_ToolsFile.ParsePath_N(importXml_DPNE).Replace("_", " ");
					DefaultValuesImportButtonAdd(buttonText, importXml_DPNE);
				}
			}
		}

		private void PropertyGrid_SelectedObjectsChanged(object sender, EventArgs e)
		{
			if (expandAllPropertyGridItems)
			{
				PropertyGrid.ExpandAllGridItems();
			}
		}

		private void PropertyGrid_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
		{
			if (e.NewSelection != null && e.NewSelection.PropertyDescriptor != null && !string.IsNullOrEmpty(e.NewSelection.PropertyDescriptor.Description))
			{
				PropertyDescriptionTextBox.Text = e.NewSelection.PropertyDescriptor.Description;
			}
			else
			{
				PropertyDescriptionTextBox.Text = "";
			}
		}

		private void PropertyDescriptionTextBox_LinkClicked(object sender, LinkClickedEventArgs e)
		{
			try
			{
				Process.Start(e.LinkText);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex1 = ex;
				ProjectData.ClearProjectError();
			}
		}
	}
}
