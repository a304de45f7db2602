namespace Infragistics.Win.AppStyling.Runtime {
    partial class IslGeneratorInfo {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code
        
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IslGeneratorInfo));
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            this.cboTemplateLibrary = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.grpColors = new Infragistics.Win.Misc.UltraGroupBox();
            this.pnlColorCategories = new System.Windows.Forms.Panel();
            this.pnlColorCategoriesInner = new System.Windows.Forms.Panel();
            this.grpColorPaletteHelper = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.grpPalette = new Infragistics.Win.Misc.UltraGroupBox();
            this.pnlPaletteBlocks = new System.Windows.Forms.Panel();
            this.cboPalette = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblPalette = new Infragistics.Win.Misc.UltraLabel();
            this.txtTemplateISLFolderName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblStep1 = new Infragistics.Win.Misc.UltraLabel();
            this.lblTemplateLibrary = new Infragistics.Win.Misc.UltraLabel();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.uflmCategories = new Infragistics.Win.Misc.UltraFlowLayoutManager(this.components);
            this.uflmPalette = new Infragistics.Win.Misc.UltraFlowLayoutManager(this.components);
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.upbSelectTemplate = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.ultraPictureBox1 = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.lblSetColors = new Infragistics.Win.Misc.UltraLabel();
            this.ugbChangeTemplateFolder = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            this.ultraExpandableGroupBoxPanel2 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.lblTemplateISLFileName = new Infragistics.Win.Misc.UltraLabel();
            this.ugbSetColorAndGenerate = new Infragistics.Win.Misc.UltraGroupBox();
            this.pnlSetColors = new System.Windows.Forms.Panel();
            this.pnlChangeTemplateWrapper = new System.Windows.Forms.Panel();
            this.pnlLeftFill = new System.Windows.Forms.Panel();
            this.ultraFlowLayoutManager1 = new Infragistics.Win.Misc.UltraFlowLayoutManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.cboTemplateLibrary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpColors)).BeginInit();
            this.grpColors.SuspendLayout();
            this.pnlColorCategories.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpColorPaletteHelper)).BeginInit();
            this.grpColorPaletteHelper.SuspendLayout();
            this.ultraExpandableGroupBoxPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpPalette)).BeginInit();
            this.grpPalette.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboPalette)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTemplateISLFolderName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uflmCategories)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uflmPalette)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugbChangeTemplateFolder)).BeginInit();
            this.ugbChangeTemplateFolder.SuspendLayout();
            this.ultraExpandableGroupBoxPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugbSetColorAndGenerate)).BeginInit();
            this.ugbSetColorAndGenerate.SuspendLayout();
            this.pnlSetColors.SuspendLayout();
            this.pnlChangeTemplateWrapper.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFlowLayoutManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // cboTemplateLibrary
            // 
            this.cboTemplateLibrary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboTemplateLibrary.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
            this.cboTemplateLibrary.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cboTemplateLibrary.Location = new System.Drawing.Point(161, 60);
            this.cboTemplateLibrary.Name = "cboTemplateLibrary";
            this.cboTemplateLibrary.Size = new System.Drawing.Size(235, 22);
            this.cboTemplateLibrary.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;
            this.cboTemplateLibrary.TabIndex = 1;
            this.cboTemplateLibrary.ValueChanged += new System.EventHandler(this.cboTemplateLibrary_ValueChanged);
            // 
            // grpColors
            // 
            this.grpColors.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpColors.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.grpColors.Controls.Add(this.pnlColorCategories);
            this.grpColors.Enabled = false;
            appearance.FontData.Name = "Tahoma";
            appearance.FontData.SizeInPoints = 8F;
            appearance.ForeColor = System.Drawing.Color.Black;
            this.grpColors.HeaderAppearance = appearance;
            this.grpColors.Location = new System.Drawing.Point(31, 31);
            this.grpColors.Name = "grpColors";
            this.grpColors.Size = new System.Drawing.Size(354, 369);
            this.grpColors.TabIndex = 8;
            this.grpColors.Text = "Change colors by clicking each swatch below. Expand the Color Palette Helper to " +
                "see collections of predefined colors.";
            // 
            // pnlColorCategories
            // 
            this.pnlColorCategories.Controls.Add(this.pnlColorCategoriesInner);
            this.pnlColorCategories.Controls.Add(this.grpColorPaletteHelper);
            this.pnlColorCategories.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlColorCategories.Location = new System.Drawing.Point(1, 30);
            this.pnlColorCategories.Name = "pnlColorCategories";
            this.pnlColorCategories.Size = new System.Drawing.Size(352, 338);
            this.pnlColorCategories.TabIndex = 1;
            // 
            // pnlColorCategoriesInner
            // 
            this.pnlColorCategoriesInner.AutoScroll = true;
            this.pnlColorCategoriesInner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlColorCategoriesInner.Location = new System.Drawing.Point(0, 136);
            this.pnlColorCategoriesInner.Name = "pnlColorCategoriesInner";
            this.pnlColorCategoriesInner.Size = new System.Drawing.Size(352, 202);
            this.pnlColorCategoriesInner.TabIndex = 12;
            // 
            // grpColorPaletteHelper
            // 
            this.grpColorPaletteHelper.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.grpColorPaletteHelper.CaptionAlignment = Infragistics.Win.Misc.GroupBoxCaptionAlignment.Near;
            this.grpColorPaletteHelper.Controls.Add(this.ultraExpandableGroupBoxPanel1);
            this.grpColorPaletteHelper.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpColorPaletteHelper.ExpandedSize = new System.Drawing.Size(352, 136);
            this.grpColorPaletteHelper.ExpansionIndicatorCollapsed = ((System.Drawing.Image)(resources.GetObject("grpColorPaletteHelper.ExpansionIndicatorCollapsed")));
            this.grpColorPaletteHelper.ExpansionIndicatorExpanded = ((System.Drawing.Image)(resources.GetObject("grpColorPaletteHelper.ExpansionIndicatorExpanded")));
            appearance2.FontData.Name = "Tahoma";
            appearance2.FontData.SizeInPoints = 8F;
            appearance2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(139)))), ((int)(((byte)(143)))), ((int)(((byte)(152)))));
            this.grpColorPaletteHelper.HeaderAppearance = appearance2;
            this.grpColorPaletteHelper.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.grpColorPaletteHelper.HeaderClickAction = Infragistics.Win.Misc.GroupBoxHeaderClickAction.ToggleExpansion;
            appearance3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.grpColorPaletteHelper.HeaderHotTrackingAppearance = appearance3;
            this.grpColorPaletteHelper.Location = new System.Drawing.Point(0, 0);
            this.grpColorPaletteHelper.Name = "grpColorPaletteHelper";
            this.grpColorPaletteHelper.Size = new System.Drawing.Size(352, 136);
            this.grpColorPaletteHelper.TabIndex = 0;
            this.grpColorPaletteHelper.Text = "Color Palette Helper";
            this.grpColorPaletteHelper.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.grpColorPaletteHelper.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.XP;
            // 
            // ultraExpandableGroupBoxPanel1
            // 
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.grpPalette);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.cboPalette);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.lblPalette);
            this.ultraExpandableGroupBoxPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(1, 19);
            this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
            this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(350, 116);
            this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
            // 
            // grpPalette
            // 
            this.grpPalette.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpPalette.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.grpPalette.Controls.Add(this.pnlPaletteBlocks);
            appearance4.FontData.Name = "Tahoma";
            appearance4.FontData.SizeInPoints = 8F;
            appearance4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(139)))), ((int)(((byte)(143)))), ((int)(((byte)(152)))));
            appearance4.Image = resources.GetObject("appearance1.Image");
            this.grpPalette.HeaderAppearance = appearance4;
            this.grpPalette.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.grpPalette.Location = new System.Drawing.Point(8, 40);
            this.grpPalette.Name = "grpPalette";
            this.grpPalette.Size = new System.Drawing.Size(334, 65);
            this.grpPalette.TabIndex = 14;
            this.grpPalette.Text = "Drag and Drop colors to apply.";
            // 
            // pnlPaletteBlocks
            // 
            this.pnlPaletteBlocks.AutoScroll = true;
            this.pnlPaletteBlocks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPaletteBlocks.Location = new System.Drawing.Point(1, 17);
            this.pnlPaletteBlocks.Name = "pnlPaletteBlocks";
            this.pnlPaletteBlocks.Size = new System.Drawing.Size(332, 47);
            this.pnlPaletteBlocks.TabIndex = 13;
            // 
            // cboPalette
            // 
            this.cboPalette.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance5.ImageHAlign = Infragistics.Win.HAlign.Right;
            this.cboPalette.Appearance = appearance5;
            this.cboPalette.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
            this.cboPalette.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            appearance6.ImageHAlign = Infragistics.Win.HAlign.Right;
            this.cboPalette.ItemAppearance = appearance6;
            this.cboPalette.Location = new System.Drawing.Point(127, 8);
            this.cboPalette.Name = "cboPalette";
            this.cboPalette.Size = new System.Drawing.Size(215, 22);
            this.cboPalette.TabIndex = 13;
            this.cboPalette.ValueChanged += new System.EventHandler(this.cboPalette_ValueChanged);
            // 
            // lblPalette
            // 
            appearance7.BackColor = System.Drawing.Color.Transparent;
            appearance7.FontData.Name = "Tahoma";
            appearance7.FontData.SizeInPoints = 8F;
            this.lblPalette.Appearance = appearance7;
            this.lblPalette.Location = new System.Drawing.Point(8, 13);
            this.lblPalette.Name = "lblPalette";
            this.lblPalette.Size = new System.Drawing.Size(113, 16);
            this.lblPalette.TabIndex = 12;
            this.lblPalette.Text = "Select Palette:";
            // 
            // txtTemplateISLFolderName
            // 
            this.txtTemplateISLFolderName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            editorButton1.Text = "...";
            this.txtTemplateISLFolderName.ButtonsRight.Add(editorButton1);
            this.txtTemplateISLFolderName.Location = new System.Drawing.Point(128, 8);
            this.txtTemplateISLFolderName.Name = "txtTemplateISLFolderName";
            this.txtTemplateISLFolderName.ReadOnly = true;
            this.txtTemplateISLFolderName.Size = new System.Drawing.Size(235, 22);
            this.txtTemplateISLFolderName.TabIndex = 3;
            this.txtTemplateISLFolderName.TextChanged += new System.EventHandler(this.txtTemplateISLFolderName_TextChanged);
            this.txtTemplateISLFolderName.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.txtTemplateISLFolderName_EditorButtonClick);
            // 
            // lblStep1
            // 
            appearance8.BackColor = System.Drawing.Color.Transparent;
            appearance8.FontData.Name = "Trebuchet MS";
            appearance8.FontData.SizeInPoints = 13F;
            appearance8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(28)))), ((int)(((byte)(85)))));
            this.lblStep1.Appearance = appearance8;
            this.lblStep1.Location = new System.Drawing.Point(35, 17);
            this.lblStep1.Name = "lblStep1";
            this.lblStep1.Size = new System.Drawing.Size(361, 23);
            this.lblStep1.TabIndex = 9;
            this.lblStep1.Text = "Select Template";
            // 
            // lblTemplateLibrary
            // 
            appearance9.BackColor = System.Drawing.Color.Transparent;
            appearance9.FontData.Name = "Tahoma";
            appearance9.FontData.SizeInPoints = 8F;
            this.lblTemplateLibrary.Appearance = appearance9;
            this.lblTemplateLibrary.Location = new System.Drawing.Point(37, 42);
            this.lblTemplateLibrary.Name = "lblTemplateLibrary";
            this.lblTemplateLibrary.Size = new System.Drawing.Size(359, 16);
            this.lblTemplateLibrary.TabIndex = 10;
            this.lblTemplateLibrary.Text = "Choose a Template Style Library to get started.";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            appearance10.BorderColor = System.Drawing.Color.Transparent;
            appearance10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(28)))), ((int)(((byte)(85)))));
            appearance10.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance10.ImageBackground")));
            appearance10.ImageBackgroundStretchMargins = new ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance10.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.btnOK.Appearance = appearance10;
            this.btnOK.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.btnOK.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            appearance11.BorderColor = System.Drawing.Color.Transparent;
            appearance11.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance11.ImageBackground")));
            appearance11.ImageBackgroundStretchMargins = new ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance11.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.btnOK.HotTrackAppearance = appearance11;
            this.btnOK.Location = new System.Drawing.Point(0, 377);
            this.btnOK.Name = "btnOK";
            appearance12.BorderColor = System.Drawing.Color.Transparent;
            this.btnOK.PressedAppearance = appearance12;
            this.btnOK.ShowFocusRect = false;
            this.btnOK.ShowOutline = false;
            this.btnOK.Size = new System.Drawing.Size(34, 22);
            this.btnOK.TabIndex = 30;
            this.btnOK.Text = "Go!";
            this.btnOK.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.btnOK.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.btnOK.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.btnOK.Visible = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // uflmCategories
            // 
            this.uflmCategories.ContainerControl = this.pnlColorCategoriesInner;
            this.uflmCategories.HorizontalAlignment = Infragistics.Win.Layout.DefaultableFlowLayoutAlignment.Near;
            this.uflmCategories.VerticalAlignment = Infragistics.Win.Layout.DefaultableFlowLayoutAlignment.Near;
            // 
            // uflmPalette
            // 
            this.uflmPalette.ContainerControl = this.pnlPaletteBlocks;
            this.uflmPalette.HorizontalGap = 10;
            this.uflmPalette.Margins.Bottom = 2;
            this.uflmPalette.Margins.Left = 2;
            this.uflmPalette.Margins.Right = 2;
            this.uflmPalette.Margins.Top = 2;
            this.uflmPalette.VerticalAlignment = Infragistics.Win.Layout.DefaultableFlowLayoutAlignment.Near;
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            this.ultraToolTipManager1.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.Standard;
            // 
            // upbSelectTemplate
            // 
            this.upbSelectTemplate.BorderShadowColor = System.Drawing.Color.Empty;
            this.upbSelectTemplate.Image = ((object)(resources.GetObject("upbSelectTemplate.Image")));
            this.upbSelectTemplate.Location = new System.Drawing.Point(4, 4);
            this.upbSelectTemplate.Name = "upbSelectTemplate";
            this.upbSelectTemplate.Size = new System.Drawing.Size(30, 33);
            this.upbSelectTemplate.TabIndex = 32;
            // 
            // ultraPictureBox1
            // 
            this.ultraPictureBox1.BorderShadowColor = System.Drawing.Color.Empty;
            this.ultraPictureBox1.Image = ((object)(resources.GetObject("ultraPictureBox1.Image")));
            this.ultraPictureBox1.Location = new System.Drawing.Point(4, 1);
            this.ultraPictureBox1.Name = "ultraPictureBox1";
            this.ultraPictureBox1.Size = new System.Drawing.Size(30, 34);
            this.ultraPictureBox1.TabIndex = 33;
            // 
            // ultraLabel2
            // 
            appearance13.BackColor = System.Drawing.Color.Transparent;
            appearance13.FontData.Name = "Tahoma";
            appearance13.FontData.SizeInPoints = 8F;
            this.ultraLabel2.Appearance = appearance13;
            this.ultraLabel2.Location = new System.Drawing.Point(37, 64);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(118, 16);
            this.ultraLabel2.TabIndex = 35;
            this.ultraLabel2.Text = "Selected Template:";
            // 
            // lblSetColors
            // 
            appearance14.BackColor = System.Drawing.Color.Transparent;
            appearance14.FontData.Name = "Trebuchet MS";
            appearance14.FontData.SizeInPoints = 13F;
            appearance14.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(28)))), ((int)(((byte)(85)))));
            this.lblSetColors.Appearance = appearance14;
            this.lblSetColors.Location = new System.Drawing.Point(35, 9);
            this.lblSetColors.Name = "lblSetColors";
            this.lblSetColors.Size = new System.Drawing.Size(360, 23);
            this.lblSetColors.TabIndex = 36;
            this.lblSetColors.Text = "Set Colors";
            // 
            // ugbChangeTemplateFolder
            // 
            this.ugbChangeTemplateFolder.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.ugbChangeTemplateFolder.CaptionAlignment = Infragistics.Win.Misc.GroupBoxCaptionAlignment.Near;
            this.ugbChangeTemplateFolder.Controls.Add(this.ultraExpandableGroupBoxPanel2);
            this.ugbChangeTemplateFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ugbChangeTemplateFolder.Expanded = false;
            this.ugbChangeTemplateFolder.ExpandedSize = new System.Drawing.Size(368, 19);
            this.ugbChangeTemplateFolder.ExpansionIndicatorCollapsed = ((System.Drawing.Image)(resources.GetObject("ugbChangeTemplateFolder.ExpansionIndicatorCollapsed")));
            this.ugbChangeTemplateFolder.ExpansionIndicatorExpanded = ((System.Drawing.Image)(resources.GetObject("ugbChangeTemplateFolder.ExpansionIndicatorExpanded")));
            appearance15.FontData.Name = "Tahoma";
            appearance15.FontData.SizeInPoints = 8F;
            appearance15.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(139)))), ((int)(((byte)(143)))), ((int)(((byte)(152)))));
            this.ugbChangeTemplateFolder.HeaderAppearance = appearance15;
            this.ugbChangeTemplateFolder.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ugbChangeTemplateFolder.HeaderClickAction = Infragistics.Win.Misc.GroupBoxHeaderClickAction.ToggleExpansion;
            appearance16.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ugbChangeTemplateFolder.HeaderHotTrackingAppearance = appearance16;
            this.ugbChangeTemplateFolder.Location = new System.Drawing.Point(31, 0);
            this.ugbChangeTemplateFolder.Name = "ugbChangeTemplateFolder";
            this.ugbChangeTemplateFolder.Size = new System.Drawing.Size(368, 19);
            this.ugbChangeTemplateFolder.TabIndex = 38;
            this.ugbChangeTemplateFolder.Text = "Change Template Folder";
            this.ugbChangeTemplateFolder.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.ugbChangeTemplateFolder.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.XP;
            this.ugbChangeTemplateFolder.ExpandedStateChanged += new System.EventHandler(this.ugbChangeTemplateFolder_ExpandedStateChanged);
            // 
            // ultraExpandableGroupBoxPanel2
            // 
            this.ultraExpandableGroupBoxPanel2.Controls.Add(this.txtTemplateISLFolderName);
            this.ultraExpandableGroupBoxPanel2.Controls.Add(this.lblTemplateISLFileName);
            this.ultraExpandableGroupBoxPanel2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExpandableGroupBoxPanel2.Name = "ultraExpandableGroupBoxPanel2";
            this.ultraExpandableGroupBoxPanel2.Size = new System.Drawing.Size(366, 3);
            this.ultraExpandableGroupBoxPanel2.TabIndex = 0;
            this.ultraExpandableGroupBoxPanel2.Visible = false;
            // 
            // lblTemplateISLFileName
            // 
            appearance17.BackColor = System.Drawing.Color.Transparent;
            appearance17.FontData.Name = "Tahoma";
            appearance17.FontData.SizeInPoints = 8F;
            this.lblTemplateISLFileName.Appearance = appearance17;
            this.lblTemplateISLFileName.Location = new System.Drawing.Point(8, 13);
            this.lblTemplateISLFileName.Name = "lblTemplateISLFileName";
            this.lblTemplateISLFileName.Size = new System.Drawing.Size(114, 16);
            this.lblTemplateISLFileName.TabIndex = 12;
            this.lblTemplateISLFileName.Text = "Template Folder:";
            // 
            // ugbSetColorAndGenerate
            // 
            this.ugbSetColorAndGenerate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ugbSetColorAndGenerate.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.ugbSetColorAndGenerate.Controls.Add(this.pnlSetColors);
            this.ugbSetColorAndGenerate.Controls.Add(this.pnlChangeTemplateWrapper);
            this.ugbSetColorAndGenerate.Location = new System.Drawing.Point(0, 88);
            this.ugbSetColorAndGenerate.Name = "ugbSetColorAndGenerate";
            this.ugbSetColorAndGenerate.Size = new System.Drawing.Size(401, 433);
            this.ugbSetColorAndGenerate.TabIndex = 39;
            // 
            // pnlSetColors
            // 
            this.pnlSetColors.AutoScroll = true;
            this.pnlSetColors.Controls.Add(this.ultraPictureBox1);
            this.pnlSetColors.Controls.Add(this.lblSetColors);
            this.pnlSetColors.Controls.Add(this.grpColors);
            this.pnlSetColors.Controls.Add(this.btnOK);
            this.pnlSetColors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSetColors.Location = new System.Drawing.Point(1, 23);
            this.pnlSetColors.Name = "pnlSetColors";
            this.pnlSetColors.Size = new System.Drawing.Size(399, 409);
            this.pnlSetColors.TabIndex = 39;
            // 
            // pnlChangeTemplateWrapper
            // 
            this.pnlChangeTemplateWrapper.Controls.Add(this.ugbChangeTemplateFolder);
            this.pnlChangeTemplateWrapper.Controls.Add(this.pnlLeftFill);
            this.pnlChangeTemplateWrapper.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlChangeTemplateWrapper.Location = new System.Drawing.Point(1, 0);
            this.pnlChangeTemplateWrapper.Name = "pnlChangeTemplateWrapper";
            this.pnlChangeTemplateWrapper.Size = new System.Drawing.Size(399, 23);
            this.pnlChangeTemplateWrapper.TabIndex = 38;
            // 
            // pnlLeftFill
            // 
            this.pnlLeftFill.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeftFill.Location = new System.Drawing.Point(0, 0);
            this.pnlLeftFill.Name = "pnlLeftFill";
            this.pnlLeftFill.Size = new System.Drawing.Size(31, 23);
            this.pnlLeftFill.TabIndex = 39;
            // 
            // ultraFlowLayoutManager1
            // 
            this.ultraFlowLayoutManager1.ContainerControl = this.pnlPaletteBlocks;
            this.ultraFlowLayoutManager1.HorizontalGap = 10;
            this.ultraFlowLayoutManager1.Margins.Bottom = 2;
            this.ultraFlowLayoutManager1.Margins.Left = 2;
            this.ultraFlowLayoutManager1.Margins.Right = 2;
            this.ultraFlowLayoutManager1.Margins.Top = 2;
            // 
            // IslGeneratorInfo
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.cboTemplateLibrary);
            this.Controls.Add(this.ugbSetColorAndGenerate);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.upbSelectTemplate);
            this.Controls.Add(this.lblTemplateLibrary);
            this.Controls.Add(this.lblStep1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "IslGeneratorInfo";
            this.Size = new System.Drawing.Size(412, 520);
            ((System.ComponentModel.ISupportInitialize)(this.cboTemplateLibrary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpColors)).EndInit();
            this.grpColors.ResumeLayout(false);
            this.pnlColorCategories.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpColorPaletteHelper)).EndInit();
            this.grpColorPaletteHelper.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpPalette)).EndInit();
            this.grpPalette.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cboPalette)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTemplateISLFolderName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uflmCategories)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uflmPalette)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugbChangeTemplateFolder)).EndInit();
            this.ugbChangeTemplateFolder.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel2.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugbSetColorAndGenerate)).EndInit();
            this.ugbSetColorAndGenerate.ResumeLayout(false);
            this.pnlSetColors.ResumeLayout(false);
            this.pnlChangeTemplateWrapper.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraFlowLayoutManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
