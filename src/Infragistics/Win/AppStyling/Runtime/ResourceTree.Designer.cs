namespace Infragistics.Win.AppStyling.Runtime
{
	partial class ResourceTree
	{
		/// <summary>
		/// Required field for the Component Designer.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if( disposing && components != null)
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinTree.Override _Override1 = new Infragistics.Win.UltraWinTree.Override();
			Infragistics.Win.Appearance _Appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.UltraToolbar _ResourceTree_Toolbars_Dock_Area_Top_Toolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Resources");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add new");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Import");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export");
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add new");
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResourceTree));
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ResourceMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add new");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Create Copy");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool21 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Copy From");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Import");
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export");
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Create Copy");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool211 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Copy From");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool22 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Copy From an Internal Resource");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy From an External Resource");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool23 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Copy From an Internal Resource");
			Infragistics.Win.UltraWinToolbars.ListTool listTool1 = new Infragistics.Win.UltraWinToolbars.ListTool("CopyFromList");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy From an External Resource");
			Infragistics.Win.UltraWinToolbars.ListTool listTool11 = new Infragistics.Win.UltraWinToolbars.ListTool("CopyFromList");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTree.Override _Override2 = new Infragistics.Win.UltraWinTree.Override();
			this.treResources = new Infragistics.Win.UltraWinTree.UltraTree();
			this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.ResourceTree_Fill_Panel = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.ultraFormattedLinkLabel1 = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.grpUsedBy = new Infragistics.Win.Misc.UltraExpandableGroupBox();
			this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.treUsedBy = new Infragistics.Win.UltraWinTree.UltraTree();
			this._ResourceTree_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ResourceTree_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ResourceTree_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ResourceTree_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.treResources)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
			this.ResourceTree_Fill_Panel.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpUsedBy)).BeginInit();
			this.grpUsedBy.SuspendLayout();
			this.ultraExpandableGroupBoxPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.treUsedBy)).BeginInit();
			this.SuspendLayout();
			// 
			// treResources
			// 
			this.ultraToolbarsManager1.SetContextMenuUltra(this.treResources, "ResourceMenu");
			this.treResources.FullRowSelect = true;
			this.treResources.Location = new System.Drawing.Point(16, 16);
			this.treResources.Name = "treResources";
			appearance7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(28)))), ((int)(((byte)(85)))));
			appearance7.ForeColor = System.Drawing.Color.White;
			_Override1.SelectedNodeAppearance = appearance7;
			this.treResources.Override = _Override1;
			this.treResources.ShowLines = false;
			this.treResources.ShowRootLines = false;
			this.treResources.Size = new System.Drawing.Size(184, 128);
			this.treResources.TabIndex = 0;
			this.treResources.ValidateLabelEdit += new Infragistics.Win.UltraWinTree.ValidateLabelEditEventHandler(this.treResources_ValidateLabelEdit);
			this.treResources.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.treResources_AfterSelect);
			this.treResources.BeforeDelete += new Infragistics.Win.UltraWinTree.BeforeNodeDeleteChangedEventHandler(this.treResources_BeforeDelete);
			this.treResources.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treResources_MouseDown);
			// 
			// ultraToolbarsManager1
			// 
			appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(202)))), ((int)(((byte)(206)))));
			appearance1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(202)))), ((int)(((byte)(206)))));
			appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			appearance1.FontData.SizeInPoints = 8F;
			appearance1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(28)))), ((int)(((byte)(85)))));
			this.ultraToolbarsManager1.Appearance = appearance1;
			this.ultraToolbarsManager1.DesignerFlags = 1;
			appearance2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(202)))), ((int)(((byte)(206)))));
			appearance2.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(202)))), ((int)(((byte)(206)))));
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			appearance2.BorderColor = System.Drawing.Color.Transparent;
			this.ultraToolbarsManager1.DockAreaAppearance = appearance2;
			this.ultraToolbarsManager1.DockWithinContainer = this;
			this.ultraToolbarsManager1.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.ultraToolbarsManager1.LockToolbars = true;
			appearance3.BackColor = System.Drawing.Color.White;
			appearance3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(28)))), ((int)(((byte)(85)))));
			appearance3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(28)))), ((int)(((byte)(85)))));
			this.ultraToolbarsManager1.MenuSettings.Appearance = appearance3;
			appearance4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(28)))), ((int)(((byte)(85)))));
			appearance4.BorderColor = System.Drawing.Color.Transparent;
			appearance4.ForeColor = System.Drawing.Color.White;
			this.ultraToolbarsManager1.MenuSettings.HotTrackAppearance = appearance4;
			_Appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
			_Appearance1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(243)))), ((int)(((byte)(246)))));
			_Appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			this.ultraToolbarsManager1.MenuSettings.IconAreaAppearance = _Appearance1;
			this.ultraToolbarsManager1.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
			this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
			this.ultraToolbarsManager1.ShowQuickCustomizeButton = false;
			this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.OfficeXP;
			_ResourceTree_Toolbars_Dock_Area_Top_Toolbar.DockedColumn = 0;
			_ResourceTree_Toolbars_Dock_Area_Top_Toolbar.DockedRow = 0;
			_ResourceTree_Toolbars_Dock_Area_Top_Toolbar.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			_ResourceTree_Toolbars_Dock_Area_Top_Toolbar.Text = "Resources";
			_ResourceTree_Toolbars_Dock_Area_Top_Toolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool11,
            buttonTool31,
            buttonTool41});
			this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            _ResourceTree_Toolbars_Dock_Area_Top_Toolbar});
			appearance8.BackColor = System.Drawing.Color.Transparent;
			appearance8.BackColor2 = System.Drawing.Color.Transparent;
			appearance8.BorderColor = System.Drawing.Color.Transparent;
			appearance8.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ultraToolbarsManager1.ToolbarSettings.HotTrackAppearance = appearance8;
			appearance9.Image = ((object)(resources.GetObject("appearance8.Image")));
			buttonTool42.SharedProps.AppearancesSmall.Appearance = appearance9;
			buttonTool42.SharedProps.Caption = "&Add new";
			appearance10.Image = ((object)(resources.GetObject("appearance9.Image")));
			buttonTool51.SharedProps.AppearancesSmall.Appearance = appearance10;
			buttonTool51.SharedProps.Caption = "&Remove";
			buttonTool21.SharedProps.Caption = "Re&name";
			popupMenuTool1.SharedProps.Caption = "ResourceMenu";
			buttonTool2.InstanceProps.IsFirstInGroup = true;
			popupMenuTool21.InstanceProps.IsFirstInGroup = true;
			popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool2,
            buttonTool12,
            buttonTool22,
            buttonTool32,
            popupMenuTool21});
			appearance11.Image = ((object)(resources.GetObject("appearance10.Image")));
			buttonTool43.SharedProps.AppearancesSmall.Appearance = appearance11;
			buttonTool43.SharedProps.Caption = "Import";
			buttonTool43.SharedProps.ToolTipText = "Import Resources";
			appearance12.Image = ((object)(resources.GetObject("appearance11.Image")));
			buttonTool52.SharedProps.AppearancesLarge.Appearance = appearance12;
			appearance13.Image = ((object)(resources.GetObject("appearance12.Image")));
			buttonTool52.SharedProps.AppearancesSmall.Appearance = appearance13;
			buttonTool52.SharedProps.Caption = "Export";
			buttonTool52.SharedProps.ToolTipText = "Export Resources";
			buttonTool33.SharedProps.Caption = "Create Copy";
			popupMenuTool211.SharedProps.Caption = "Copy From";
			popupMenuTool211.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool22,
            buttonTool23});
			popupMenuTool23.SharedProps.Caption = "Copy From an Internal Resource";
			popupMenuTool23.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            listTool1});
			buttonTool24.SharedProps.Caption = "Copy From an External Resource...";
			listTool11.DisplayCheckmark = false;
			listTool11.SharedProps.Caption = "CopyFromList";
			this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool42,
            buttonTool51,
            buttonTool21,
            popupMenuTool1,
            buttonTool43,
            buttonTool52,
            buttonTool33,
            popupMenuTool211,
            popupMenuTool23,
            buttonTool24,
            listTool11});
			this.ultraToolbarsManager1.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.ultraToolbarsManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
			this.ultraToolbarsManager1.BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(this.ultraToolbarsManager1_BeforeToolDropdown);
			this.ultraToolbarsManager1.BeforeToolbarListDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventHandler(this.ultraToolbarsManager1_BeforeToolbarListDropdown);
			// 
			// ResourceTree_Fill_Panel
			// 
			this.ResourceTree_Fill_Panel.Controls.Add(this.panel1);
			this.ResourceTree_Fill_Panel.Controls.Add(this.splitter2);
			this.ResourceTree_Fill_Panel.Controls.Add(this.grpUsedBy);
			this.ResourceTree_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.ResourceTree_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ResourceTree_Fill_Panel.Location = new System.Drawing.Point(0, 71);
			this.ResourceTree_Fill_Panel.Name = "ResourceTree_Fill_Panel";
			this.ResourceTree_Fill_Panel.Size = new System.Drawing.Size(264, 281);
			this.ResourceTree_Fill_Panel.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.treResources);
			this.panel1.Controls.Add(this.ultraFormattedLinkLabel1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(264, 177);
			this.panel1.TabIndex = 10;
			// 
			// ultraFormattedLinkLabel1
			// 
			appearance53.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(28)))), ((int)(((byte)(85)))));
			this.ultraFormattedLinkLabel1.Appearance = appearance53;
			appearance55.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(28)))), ((int)(((byte)(85)))));
			this.ultraFormattedLinkLabel1.LinkAppearance = appearance55;
			this.ultraFormattedLinkLabel1.Location = new System.Drawing.Point(96, 152);
			this.ultraFormattedLinkLabel1.Name = "ultraFormattedLinkLabel1";
			this.ultraFormattedLinkLabel1.Padding = new System.Drawing.Size(0, 0);
			this.ultraFormattedLinkLabel1.Size = new System.Drawing.Size(141, 20);
			this.ultraFormattedLinkLabel1.TabIndex = 8;
			this.ultraFormattedLinkLabel1.TabStop = true;
			this.ultraFormattedLinkLabel1.TreatValueAs = Infragistics.Win.FormattedLinkLabel.TreatValueAs.URL;
			this.ultraFormattedLinkLabel1.Value = "ultraFormattedLinkLabel1";
			this.ultraFormattedLinkLabel1.Visible = false;
			this.ultraFormattedLinkLabel1.LinkClicked += new Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler(this.ultraFormattedLinkLabel1_LinkClicked);
			// 
			// splitter2
			// 
			this.splitter2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(202)))), ((int)(((byte)(206)))));
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter2.Location = new System.Drawing.Point(0, 177);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(264, 8);
			this.splitter2.TabIndex = 9;
			this.splitter2.TabStop = false;
			// 
			// grpUsedBy
			// 
			appearance57.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(139)))), ((int)(((byte)(143)))), ((int)(((byte)(152)))));
			appearance57.BorderColor3DBase = System.Drawing.Color.FromArgb(((int)(((byte)(139)))), ((int)(((byte)(143)))), ((int)(((byte)(152)))));
			this.grpUsedBy.Appearance = appearance57;
			this.grpUsedBy.CaptionAlignment = Infragistics.Win.Misc.GroupBoxCaptionAlignment.Center;
			appearance59.BackColor = System.Drawing.SystemColors.Control;
			appearance59.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(139)))), ((int)(((byte)(143)))), ((int)(((byte)(152)))));
			appearance59.BorderColor3DBase = System.Drawing.Color.FromArgb(((int)(((byte)(139)))), ((int)(((byte)(143)))), ((int)(((byte)(152)))));
			this.grpUsedBy.ContentAreaAppearance = appearance59;
			this.grpUsedBy.Controls.Add(this.ultraExpandableGroupBoxPanel1);
			this.grpUsedBy.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.grpUsedBy.ExpandedSize = new System.Drawing.Size(264, 104);
			this.grpUsedBy.ExpansionIndicatorCollapsed = ((System.Drawing.Bitmap)(resources.GetObject("grpUsedBy.ExpansionIndicatorCollapsed")));
			this.grpUsedBy.ExpansionIndicatorExpanded = ((System.Drawing.Bitmap)(resources.GetObject("grpUsedBy.ExpansionIndicatorExpanded")));
			appearance5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(139)))), ((int)(((byte)(143)))), ((int)(((byte)(152)))));
			appearance5.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(139)))), ((int)(((byte)(143)))), ((int)(((byte)(152)))));
			appearance5.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(139)))), ((int)(((byte)(143)))), ((int)(((byte)(152)))));
			appearance5.Cursor = System.Windows.Forms.Cursors.Hand;
			appearance5.FontData.BoldAsString = "True";
			appearance5.FontData.Name = "Trebuchet MS";
			appearance5.FontData.SizeInPoints = 9F;
			appearance5.ForeColor = System.Drawing.Color.White;
			this.grpUsedBy.HeaderAppearance = appearance5;
			this.grpUsedBy.HeaderClickAction = Infragistics.Win.Misc.GroupBoxHeaderClickAction.ToggleExpansion;
			this.grpUsedBy.HeaderPosition = Infragistics.Win.Misc.GroupBoxHeaderPosition.TopOnBorder;
			this.grpUsedBy.Location = new System.Drawing.Point(0, 185);
			this.grpUsedBy.Name = "grpUsedBy";
			this.grpUsedBy.ShowFocus = false;
			this.grpUsedBy.Size = new System.Drawing.Size(264, 96);
			this.grpUsedBy.TabIndex = 11;
			this.grpUsedBy.Text = "Used By:";
			this.grpUsedBy.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
			this.grpUsedBy.WrapText = false;
			// 
			// ultraExpandableGroupBoxPanel1
			// 
			this.ultraExpandableGroupBoxPanel1.Controls.Add(this.treUsedBy);
			this.ultraExpandableGroupBoxPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(2, 22);
			this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
			this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(260, 72);
			this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
			// 
			// treUsedBy
			// 
			this.treUsedBy.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treUsedBy.Name = "treUsedBy";
			_Override2.SelectionType = Infragistics.Win.UltraWinTree.SelectType.None;
			this.treUsedBy.Override = _Override2;
			this.treUsedBy.Size = new System.Drawing.Size(260, 72);
			this.treUsedBy.TabIndex = 5;
			// 
			// _ResourceTree_Toolbars_Dock_Area_Left
			// 
			this._ResourceTree_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ResourceTree_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(202)))), ((int)(((byte)(206)))));
			this._ResourceTree_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._ResourceTree_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(28)))), ((int)(((byte)(85)))));
			this._ResourceTree_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 71);
			this._ResourceTree_Toolbars_Dock_Area_Left.Name = "_ResourceTree_Toolbars_Dock_Area_Left";
			this._ResourceTree_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 281);
			this._ResourceTree_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _ResourceTree_Toolbars_Dock_Area_Right
			// 
			this._ResourceTree_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ResourceTree_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(202)))), ((int)(((byte)(206)))));
			this._ResourceTree_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._ResourceTree_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(28)))), ((int)(((byte)(85)))));
			this._ResourceTree_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(264, 71);
			this._ResourceTree_Toolbars_Dock_Area_Right.Name = "_ResourceTree_Toolbars_Dock_Area_Right";
			this._ResourceTree_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 281);
			this._ResourceTree_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _ResourceTree_Toolbars_Dock_Area_Top
			// 
			this._ResourceTree_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ResourceTree_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(202)))), ((int)(((byte)(206)))));
			this._ResourceTree_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._ResourceTree_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(28)))), ((int)(((byte)(85)))));
			this._ResourceTree_Toolbars_Dock_Area_Top.Name = "_ResourceTree_Toolbars_Dock_Area_Top";
			this._ResourceTree_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(264, 71);
			this._ResourceTree_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _ResourceTree_Toolbars_Dock_Area_Bottom
			// 
			this._ResourceTree_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ResourceTree_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(202)))), ((int)(((byte)(206)))));
			this._ResourceTree_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._ResourceTree_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(28)))), ((int)(((byte)(85)))));
			this._ResourceTree_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 352);
			this._ResourceTree_Toolbars_Dock_Area_Bottom.Name = "_ResourceTree_Toolbars_Dock_Area_Bottom";
			this._ResourceTree_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(264, 0);
			this._ResourceTree_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = "AppStylistForWindowsForms.chm";
			// 
			// ResourceTree
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(202)))), ((int)(((byte)(206)))));
			this.Controls.Add(this.ResourceTree_Fill_Panel);
			this.Controls.Add(this._ResourceTree_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._ResourceTree_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._ResourceTree_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._ResourceTree_Toolbars_Dock_Area_Bottom);
			this.helpProvider1.SetHelpKeyword(this, "AppStyling_Resources.html");
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "ResourceTree";
			this.helpProvider1.SetShowHelp(this, true);
			this.Size = new System.Drawing.Size(264, 352);
			this.Load += new System.EventHandler(this.ResourceTree_Load);
			((System.ComponentModel.ISupportInitialize)(this.treResources)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
			this.ResourceTree_Fill_Panel.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grpUsedBy)).EndInit();
			this.grpUsedBy.ResumeLayout(false);
			this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.treUsedBy)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinTree.UltraTree treResources;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private System.Windows.Forms.Panel ResourceTree_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ResourceTree_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ResourceTree_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ResourceTree_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ResourceTree_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel ultraFormattedLinkLabel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Splitter splitter2;
        private Infragistics.Win.Misc.UltraExpandableGroupBox grpUsedBy;
        private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
        private Infragistics.Win.UltraWinTree.UltraTree treUsedBy;
    }
}
