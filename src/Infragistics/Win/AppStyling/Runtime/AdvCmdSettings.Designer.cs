namespace Infragistics.Win.AppStyling.Runtime {
    
    
    public partial class NewStyleLibraryWizard {

        private global::System.ComponentModel.IContainer components = null;

        private global::Infragistics.Win.Misc.UltraButton btnCancel;

        private global::Infragistics.Win.Misc.UltraButton btnBack;

        private global::Infragistics.Win.Misc.UltraButton btnNext;

        private global::Infragistics.Win.Misc.UltraButton btnFinish;

        private global::Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;

        private global::Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;

        private global::Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;

        private global::Infragistics.Win.UltraWinEditors.UltraOptionSet optBlank;

        private global::Infragistics.Win.UltraWinEditors.UltraOptionSet optTemplate;

        private global::Infragistics.Win.UltraWinEditors.UltraOptionSet optCopy;

        private global::Infragistics.Win.Misc.UltraLabel lblTemplate;

        private global::Infragistics.Win.Misc.UltraLabel lblCopy;

        private global::Infragistics.Win.Misc.UltraLabel lblBlank;

        private global::Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;

        private global::Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;

        private global::Infragistics.Win.Misc.UltraLabel lblCopyFolder;

        private global::Infragistics.Win.UltraWinEditors.UltraTextEditor txtCopyFolderName;

        private global::System.Windows.Forms.Timer tmrPreviewRefresh;

        private global::Infragistics.Win.Misc.UltraLabel lblStep;

        private global::System.Windows.Forms.Panel pnlStep1;

        private global::System.Windows.Forms.Panel pnlCopyStep2;

        private global::System.Windows.Forms.Panel pnlTemplateStep2;

        private global::Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;

        private global::System.Windows.Forms.Panel pnlCopyStep2FileName;

        private global::System.Windows.Forms.Splitter splitter1;

        private global::System.Windows.Forms.Panel pnlPreviewArea;

        private global::Infragistics.Win.Misc.UltraGroupBox ugbPreview;

        private global::System.Windows.Forms.Panel _previewPlaceHolder;

        private global::System.Windows.Forms.Panel pnlPreviewTitle;

        private global::Infragistics.Win.Misc.UltraLabel lblPreview;

        private global::Infragistics.Win.Misc.UltraLabel lblChooseIslToCopy;

        private global::Infragistics.Win.UltraWinListView.UltraListView lstCopyIsls;

        private global::System.Windows.Forms.ImageList imageList1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewStyleLibraryWizard));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton2 = new Infragistics.Win.UltraWinEditors.EditorButton();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.pnlStep1 = new System.Windows.Forms.Panel();
            this.lblTemplate = new Infragistics.Win.Misc.UltraLabel();
            this.lblCopy = new Infragistics.Win.Misc.UltraLabel();
            this.lblBlank = new Infragistics.Win.Misc.UltraLabel();
            this.optBlank = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.optCopy = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.optTemplate = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.lblStep = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.pnlCopyStep2 = new System.Windows.Forms.Panel();
            this.pnlPreviewArea = new System.Windows.Forms.Panel();
            this.ugbPreview = new Infragistics.Win.Misc.UltraGroupBox();
            this._previewPlaceHolder = new System.Windows.Forms.Panel();
            this.pnlPreviewTitle = new System.Windows.Forms.Panel();
            this.lblPreview = new Infragistics.Win.Misc.UltraLabel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlCopyStep2FileName = new System.Windows.Forms.Panel();
            this.lstCopyIsls = new Infragistics.Win.UltraWinListView.UltraListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lblChooseIslToCopy = new Infragistics.Win.Misc.UltraLabel();
            this.txtCopyFolderName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblCopyFolder = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.pnlTemplateStep2 = new System.Windows.Forms.Panel();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnBack = new Infragistics.Win.Misc.UltraButton();
            this.btnNext = new Infragistics.Win.Misc.UltraButton();
            this.btnFinish = new Infragistics.Win.Misc.UltraButton();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.tmrPreviewRefresh = new System.Windows.Forms.Timer(this.components);
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraTabPageControl1.SuspendLayout();
            this.pnlStep1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optBlank)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optCopy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optTemplate)).BeginInit();
            this.ultraTabPageControl3.SuspendLayout();
            this.pnlCopyStep2.SuspendLayout();
            this.pnlPreviewArea.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugbPreview)).BeginInit();
            this.ugbPreview.SuspendLayout();
            this.pnlPreviewTitle.SuspendLayout();
            this.pnlCopyStep2FileName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lstCopyIsls)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCopyFolderName)).BeginInit();
            this.ultraTabPageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.ultraTabSharedControlsPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.pnlStep1);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(435, 234);
            // 
            // pnlStep1
            // 
            this.pnlStep1.Controls.Add(this.lblTemplate);
            this.pnlStep1.Controls.Add(this.lblCopy);
            this.pnlStep1.Controls.Add(this.lblBlank);
            this.pnlStep1.Controls.Add(this.optBlank);
            this.pnlStep1.Controls.Add(this.optCopy);
            this.pnlStep1.Controls.Add(this.optTemplate);
            this.pnlStep1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStep1.Location = new System.Drawing.Point(0, 0);
            this.pnlStep1.Name = "pnlStep1";
            this.pnlStep1.Size = new System.Drawing.Size(435, 234);
            this.pnlStep1.TabIndex = 37;
            // 
            // lblTemplate
            // 
            this.lblTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            appearance21.BackColor = System.Drawing.Color.Transparent;
            appearance21.FontData.Name = "Tahoma";
            appearance21.FontData.SizeInPoints = 8.5F;
            appearance21.ForeColor = System.Drawing.Color.DimGray;
            this.lblTemplate.Appearance = appearance21;
            this.lblTemplate.Location = new System.Drawing.Point(50, 97);
            this.lblTemplate.Name = "lblTemplate";
            this.lblTemplate.Size = new System.Drawing.Size(384, 41);
            this.lblTemplate.TabIndex = 36;
            this.lblTemplate.Text = "Create a new Style Library quickly by selecting a template and customizing the t" +
    "emplates primary colors.";
            // 
            // lblCopy
            // 
            this.lblCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            appearance7.BackColor = System.Drawing.Color.Transparent;
            appearance7.FontData.Name = "Tahoma";
            appearance7.FontData.SizeInPoints = 8.5F;
            appearance7.ForeColor = System.Drawing.Color.DimGray;
            this.lblCopy.Appearance = appearance7;
            this.lblCopy.Location = new System.Drawing.Point(50, 37);
            this.lblCopy.Name = "lblCopy";
            this.lblCopy.Size = new System.Drawing.Size(384, 41);
            this.lblCopy.TabIndex = 35;
            this.lblCopy.Text = "Open an existing style library (*.isl file) and create a copy. The existing isl f" +
    "ile will not be modified.";
            // 
            // lblBlank
            // 
            this.lblBlank.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            appearance6.BackColor = System.Drawing.Color.Transparent;
            appearance6.FontData.Name = "Tahoma";
            appearance6.FontData.SizeInPoints = 8.5F;
            appearance6.ForeColor = System.Drawing.Color.DimGray;
            this.lblBlank.Appearance = appearance6;
            this.lblBlank.Location = new System.Drawing.Point(50, 164);
            this.lblBlank.Name = "lblBlank";
            this.lblBlank.Size = new System.Drawing.Size(384, 61);
            this.lblBlank.TabIndex = 34;
            this.lblBlank.Text = "Create a completely new, blank style library.";
            // 
            // optBlank
            // 
            appearance5.FontData.Name = "Tahoma";
            appearance5.FontData.SizeInPoints = 8.5F;
            appearance5.ForeColor = System.Drawing.Color.Navy;
            appearance5.Image = strings.BlankLibraryIcon1;
            this.optBlank.Appearance = appearance5;
            this.optBlank.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem2.DataValue = "Blank";
            valueListItem2.DisplayText = "Blank Library";
            this.optBlank.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem2});
            this.optBlank.Location = new System.Drawing.Point(16, 144);
            this.optBlank.Name = "optBlank";
            this.optBlank.Size = new System.Drawing.Size(407, 25);
            this.optBlank.TabIndex = 31;
            this.optBlank.ValueChanged += new System.EventHandler(this.optStep1_ValueChanged);
            // 
            // optCopy
            // 
            appearance18.FontData.Name = "Tahoma";
            appearance18.FontData.SizeInPoints = 8.5F;
            appearance18.ForeColor = System.Drawing.Color.Navy;
            appearance18.Image = strings.Icon_CopyLibrary21;
            this.optCopy.Appearance = appearance18;
            this.optCopy.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optCopy.CheckedIndex = 0;
            valueListItem3.DataValue = "Copy";
            valueListItem3.DisplayText = "Start from Existing Library";
            this.optCopy.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem3});
            this.optCopy.Location = new System.Drawing.Point(16, 14);
            this.optCopy.Name = "optCopy";
            this.optCopy.Size = new System.Drawing.Size(407, 25);
            this.optCopy.TabIndex = 32;
            this.optCopy.Text = "Start from Existing Library";
            this.optCopy.ValueChanged += new System.EventHandler(this.optStep1_ValueChanged);
            // 
            // optTemplate
            // 
            appearance17.FontData.Name = "Tahoma";
            appearance17.FontData.SizeInPoints = 8.5F;
            appearance17.ForeColor = System.Drawing.Color.Navy;
            appearance17.Image = strings.LibraryIcon1;
            this.optTemplate.Appearance = appearance17;
            this.optTemplate.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem1.DataValue = "Template";
            valueListItem1.DisplayText = "Start from Template";
            this.optTemplate.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1});
            this.optTemplate.Location = new System.Drawing.Point(16, 78);
            this.optTemplate.Name = "optTemplate";
            this.optTemplate.Size = new System.Drawing.Size(407, 25);
            this.optTemplate.TabIndex = 33;
            this.optTemplate.ValueChanged += new System.EventHandler(this.optStep1_ValueChanged);
            // 
            // lblStep
            // 
            appearance24.BackColor = System.Drawing.Color.Transparent;
            appearance24.FontData.BoldAsString = "False";
            appearance24.FontData.SizeInPoints = 14F;
            appearance24.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            this.lblStep.Appearance = appearance24;
            this.lblStep.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
            this.lblStep.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblStep.Location = new System.Drawing.Point(0, 0);
            this.lblStep.Name = "lblStep";
            this.lblStep.Size = new System.Drawing.Size(435, 28);
            this.lblStep.TabIndex = 31;
            this.lblStep.Text = "Step 1: Select starting point";
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.pnlCopyStep2);
            this.ultraTabPageControl3.Controls.Add(this.lblStep);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(0, 0);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(435, 234);
            // 
            // pnlCopyStep2
            // 
            this.pnlCopyStep2.Controls.Add(this.pnlPreviewArea);
            this.pnlCopyStep2.Controls.Add(this.splitter1);
            this.pnlCopyStep2.Controls.Add(this.pnlCopyStep2FileName);
            this.pnlCopyStep2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCopyStep2.Location = new System.Drawing.Point(0, 28);
            this.pnlCopyStep2.Name = "pnlCopyStep2";
            this.pnlCopyStep2.Size = new System.Drawing.Size(435, 206);
            this.pnlCopyStep2.TabIndex = 45;
            // 
            // pnlPreviewArea
            // 
            this.pnlPreviewArea.Controls.Add(this.ugbPreview);
            this.pnlPreviewArea.Controls.Add(this.pnlPreviewTitle);
            this.pnlPreviewArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPreviewArea.Location = new System.Drawing.Point(418, 0);
            this.pnlPreviewArea.Name = "pnlPreviewArea";
            this.pnlPreviewArea.Size = new System.Drawing.Size(17, 206);
            this.pnlPreviewArea.TabIndex = 49;
            // 
            // ugbPreview
            // 
            appearance8.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance8.ImageBackground")));
            appearance8.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 75, 0, 0);
            appearance8.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.ugbPreview.Appearance = appearance8;
            this.ugbPreview.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.ugbPreview.Controls.Add(this._previewPlaceHolder);
            this.ugbPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ugbPreview.HeaderAppearance = appearance1;
            this.ugbPreview.HeaderPosition = Infragistics.Win.Misc.GroupBoxHeaderPosition.BottomOnBorder;
            this.ugbPreview.Location = new System.Drawing.Point(0, 36);
            this.ugbPreview.Name = "ugbPreview";
            this.ugbPreview.Size = new System.Drawing.Size(17, 170);
            this.ugbPreview.TabIndex = 31;
            // 
            // _previewPlaceHolder
            // 
            this._previewPlaceHolder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._previewPlaceHolder.BackColor = System.Drawing.Color.Lime;
            this._previewPlaceHolder.Location = new System.Drawing.Point(20, 21);
            this._previewPlaceHolder.Name = "_previewPlaceHolder";
            this._previewPlaceHolder.Size = new System.Drawing.Size(0, 130);
            this._previewPlaceHolder.TabIndex = 32;
            // 
            // pnlPreviewTitle
            // 
            this.pnlPreviewTitle.BackColor = System.Drawing.Color.Firebrick;
            this.pnlPreviewTitle.Controls.Add(this.lblPreview);
            this.pnlPreviewTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPreviewTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlPreviewTitle.Name = "pnlPreviewTitle";
            this.pnlPreviewTitle.Size = new System.Drawing.Size(17, 36);
            this.pnlPreviewTitle.TabIndex = 32;
            // 
            // lblPreview
            // 
            appearance10.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance10.FontData.SizeInPoints = 20F;
            appearance10.ForeColor = System.Drawing.Color.White;
            appearance10.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 0, 106, 28);
            appearance10.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            appearance10.TextHAlignAsString = "Right";
            appearance10.TextVAlignAsString = "Middle";
            this.lblPreview.Appearance = appearance10;
            this.lblPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPreview.Location = new System.Drawing.Point(0, 0);
            this.lblPreview.Name = "lblPreview";
            this.lblPreview.Size = new System.Drawing.Size(17, 36);
            this.lblPreview.TabIndex = 0;
            this.lblPreview.Text = "preview";
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.splitter1.Location = new System.Drawing.Point(410, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(8, 206);
            this.splitter1.TabIndex = 48;
            this.splitter1.TabStop = false;
            // 
            // pnlCopyStep2FileName
            // 
            this.pnlCopyStep2FileName.Controls.Add(this.lstCopyIsls);
            this.pnlCopyStep2FileName.Controls.Add(this.lblChooseIslToCopy);
            this.pnlCopyStep2FileName.Controls.Add(this.txtCopyFolderName);
            this.pnlCopyStep2FileName.Controls.Add(this.lblCopyFolder);
            this.pnlCopyStep2FileName.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlCopyStep2FileName.Location = new System.Drawing.Point(0, 0);
            this.pnlCopyStep2FileName.Name = "pnlCopyStep2FileName";
            this.pnlCopyStep2FileName.Size = new System.Drawing.Size(410, 206);
            this.pnlCopyStep2FileName.TabIndex = 46;
            // 
            // lstCopyIsls
            // 
            this.lstCopyIsls.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstCopyIsls.ItemSettings.HideSelection = false;
            this.lstCopyIsls.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.Single;
            this.lstCopyIsls.Location = new System.Drawing.Point(17, 102);
            this.lstCopyIsls.Name = "lstCopyIsls";
            this.lstCopyIsls.Size = new System.Drawing.Size(380, 87);
            this.lstCopyIsls.TabIndex = 45;
            this.lstCopyIsls.Text = "ultraListView1";
            this.lstCopyIsls.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            this.lstCopyIsls.ViewSettingsList.ImageList = this.imageList1;
            this.lstCopyIsls.ViewSettingsList.ImageSize = new System.Drawing.Size(16, 16);
            this.lstCopyIsls.ViewSettingsList.MultiColumn = false;
            this.lstCopyIsls.ItemSelectionChanged += new Infragistics.Win.UltraWinListView.ItemSelectionChangedEventHandler(this.lstCopyIsls_ItemSelectionChanged);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Icon_NewLibrary.png");
            this.imageList1.Images.SetKeyName(1, "HomeCanvas_FileOpenASIcon.png");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            // 
            // lblChooseIslToCopy
            // 
            appearance13.FontData.Name = "Tahoma";
            appearance13.FontData.SizeInPoints = 8.5F;
            appearance13.ForeColor = System.Drawing.Color.Navy;
            appearance13.Image = strings.Icon_CopyLibrary;
            appearance13.ImageHAlign = Infragistics.Win.HAlign.Left;
            appearance13.ImageVAlign = Infragistics.Win.VAlign.Middle;
            appearance13.TextVAlignAsString = "Middle";
            this.lblChooseIslToCopy.Appearance = appearance13;
            this.lblChooseIslToCopy.ImageSize = new System.Drawing.Size(21, 23);
            this.lblChooseIslToCopy.Location = new System.Drawing.Point(13, 74);
            this.lblChooseIslToCopy.Name = "lblChooseIslToCopy";
            this.lblChooseIslToCopy.Size = new System.Drawing.Size(387, 25);
            this.lblChooseIslToCopy.TabIndex = 46;
            this.lblChooseIslToCopy.Text = "Select a Style Library to copy";
            // 
            // txtCopyFolderName
            // 
            editorButton2.Text = "...";
            this.txtCopyFolderName.ButtonsRight.Add(editorButton2);
            this.txtCopyFolderName.Location = new System.Drawing.Point(17, 38);
            this.txtCopyFolderName.Name = "txtCopyFolderName";
            this.txtCopyFolderName.ReadOnly = true;
            this.txtCopyFolderName.Size = new System.Drawing.Size(380, 22);
            this.txtCopyFolderName.TabIndex = 42;
            this.txtCopyFolderName.TextChanged += new System.EventHandler(this.txtCopyFolderName_TextChanged);
            this.txtCopyFolderName.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.txtCopyFolderName_EditorButtonClick);
            // 
            // lblCopyFolder
            // 
            appearance12.FontData.Name = "Tahoma";
            appearance12.FontData.SizeInPoints = 8.5F;
            appearance12.ForeColor = System.Drawing.Color.Navy;
            appearance12.Image = strings.FolderIcon;
            appearance12.ImageHAlign = Infragistics.Win.HAlign.Left;
            appearance12.ImageVAlign = Infragistics.Win.VAlign.Middle;
            appearance12.TextVAlignAsString = "Middle";
            this.lblCopyFolder.Appearance = appearance12;
            this.lblCopyFolder.ImageSize = new System.Drawing.Size(21, 18);
            this.lblCopyFolder.Location = new System.Drawing.Point(12, 15);
            this.lblCopyFolder.Name = "lblCopyFolder";
            this.lblCopyFolder.Size = new System.Drawing.Size(387, 22);
            this.lblCopyFolder.TabIndex = 44;
            this.lblCopyFolder.Text = "Select a folder that contains Infragistics Style Libraries (*.isl files)";
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.pnlTemplateStep2);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(435, 234);
            // 
            // pnlTemplateStep2
            // 
            this.pnlTemplateStep2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTemplateStep2.Location = new System.Drawing.Point(0, 0);
            this.pnlTemplateStep2.Name = "pnlTemplateStep2";
            this.pnlTemplateStep2.Size = new System.Drawing.Size(435, 234);
            this.pnlTemplateStep2.TabIndex = 32;
            // 
            // btnCancel
            // 
            appearance35.BorderColor = System.Drawing.Color.Transparent;
            appearance35.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance35.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance13.ImageBackground")));
            appearance35.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance35.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.btnCancel.Appearance = appearance35;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance14.BorderColor = System.Drawing.Color.Transparent;
            appearance14.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance14.ImageBackground")));
            appearance14.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance14.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.btnCancel.HotTrackAppearance = appearance14;
            this.btnCancel.Location = new System.Drawing.Point(342, 25);
            this.btnCancel.Name = "btnCancel";
            appearance15.BorderColor = System.Drawing.Color.Transparent;
            this.btnCancel.PressedAppearance = appearance15;
            this.btnCancel.ShowFocusRect = false;
            this.btnCancel.ShowOutline = false;
            this.btnCancel.Size = new System.Drawing.Size(72, 24);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.btnCancel.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.btnCancel.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnBack
            // 
            appearance16.BorderColor = System.Drawing.Color.Transparent;
            appearance16.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance16.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance16.ImageBackground")));
            appearance16.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance16.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.btnBack.Appearance = appearance16;
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance25.BorderColor = System.Drawing.Color.Transparent;
            appearance25.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance17.ImageBackground")));
            appearance25.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance25.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.btnBack.HotTrackAppearance = appearance25;
            this.btnBack.Location = new System.Drawing.Point(182, 25);
            this.btnBack.Name = "btnBack";
            appearance26.BorderColor = System.Drawing.Color.Transparent;
            this.btnBack.PressedAppearance = appearance26;
            this.btnBack.ShowFocusRect = false;
            this.btnBack.ShowOutline = false;
            this.btnBack.Size = new System.Drawing.Size(72, 24);
            this.btnBack.TabIndex = 15;
            this.btnBack.Text = "< Back";
            this.btnBack.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.btnBack.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.btnBack.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnNext
            // 
            appearance27.BorderColor = System.Drawing.Color.Transparent;
            appearance27.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance27.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance19.ImageBackground")));
            appearance27.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance27.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.btnNext.Appearance = appearance27;
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance28.BorderColor = System.Drawing.Color.Transparent;
            appearance28.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance20.ImageBackground")));
            appearance28.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance28.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.btnNext.HotTrackAppearance = appearance28;
            this.btnNext.Location = new System.Drawing.Point(257, 25);
            this.btnNext.Name = "btnNext";
            appearance29.BorderColor = System.Drawing.Color.Transparent;
            this.btnNext.PressedAppearance = appearance29;
            this.btnNext.ShowFocusRect = false;
            this.btnNext.ShowOutline = false;
            this.btnNext.Size = new System.Drawing.Size(72, 24);
            this.btnNext.TabIndex = 14;
            this.btnNext.Text = "Next >";
            this.btnNext.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.btnNext.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.btnNext.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnFinish
            // 
            appearance30.BorderColor = System.Drawing.Color.Transparent;
            appearance30.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance30.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance22.ImageBackground")));
            appearance30.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance30.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.btnFinish.Appearance = appearance30;
            this.btnFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFinish.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance31.BorderColor = System.Drawing.Color.Transparent;
            appearance31.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance23.ImageBackground")));
            appearance31.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance31.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.btnFinish.HotTrackAppearance = appearance31;
            this.btnFinish.Location = new System.Drawing.Point(257, 25);
            this.btnFinish.Name = "btnFinish";
            appearance2.BorderColor = System.Drawing.Color.Transparent;
            this.btnFinish.PressedAppearance = appearance2;
            this.btnFinish.ShowFocusRect = false;
            this.btnFinish.ShowOutline = false;
            this.btnFinish.Size = new System.Drawing.Size(72, 24);
            this.btnFinish.TabIndex = 13;
            this.btnFinish.Text = "Finish";
            this.btnFinish.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.btnFinish.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.btnFinish.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.btnFinish.Visible = false;
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl3);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl4);
            this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControls.AddRange(new System.Windows.Forms.Control[] {
            this.lblStep});
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(435, 234);
            this.ultraTabControl1.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
            this.ultraTabControl1.TabIndex = 1;
            ultraTab1.Key = "Step 1";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Select Starting Point";
            ultraTab2.Key = "Copy: Step 2";
            ultraTab2.TabPage = this.ultraTabPageControl3;
            ultraTab2.Text = "Select a Style Library to Copy";
            ultraTab3.Key = "Template: Step 2";
            ultraTab3.TabPage = this.ultraTabPageControl4;
            ultraTab3.Text = "Select and Customize a Template";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3});
            this.ultraTabControl1.SelectedTabChanging += new Infragistics.Win.UltraWinTabControl.SelectedTabChangingEventHandler(this.ultraTabControl1_SelectedTabChanging);
            this.ultraTabControl1.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.ultraTabControl1_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Controls.Add(this.lblStep);
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(435, 234);
            // 
            // tmrPreviewRefresh
            // 
            this.tmrPreviewRefresh.Interval = 500;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            appearance4.ImageBackground = strings.Dialog_footer;
            appearance4.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 0, 0, 69);
            appearance4.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.ultraGroupBox1.ContentAreaAppearance = appearance4;
            this.ultraGroupBox1.Controls.Add(this.btnCancel);
            this.ultraGroupBox1.Controls.Add(this.btnBack);
            this.ultraGroupBox1.Controls.Add(this.btnNext);
            this.ultraGroupBox1.Controls.Add(this.btnFinish);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 234);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(435, 65);
            this.ultraGroupBox1.TabIndex = 37;
            // 
            // NewStyleLibraryWizard
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(435, 299);
            this.Controls.Add(this.ultraTabControl1);
            this.Controls.Add(this.ultraGroupBox1);
            this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "NewStyleLibraryWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "New Style Library Wizard";
            this.Load += new System.EventHandler(this.NewStyleLibraryWizard_Load);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.pnlStep1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optBlank)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optCopy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optTemplate)).EndInit();
            this.ultraTabPageControl3.ResumeLayout(false);
            this.pnlCopyStep2.ResumeLayout(false);
            this.pnlPreviewArea.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugbPreview)).EndInit();
            this.ugbPreview.ResumeLayout(false);
            this.pnlPreviewTitle.ResumeLayout(false);
            this.pnlCopyStep2FileName.ResumeLayout(false);
            this.pnlCopyStep2FileName.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lstCopyIsls)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCopyFolderName)).EndInit();
            this.ultraTabPageControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ultraTabSharedControlsPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        
        #region Nested Types

        /// <summary>
        ///   <para>Represents the types of style library wizards that MAY be displayed by the <see cref="NewStyleLibraryWizard"/>.</para>
        /// </summary>
        internal enum NewStyleLibraryTypes {
            
            /// <summary>Create a blank new style library.</summary>
            Blank = 0,
            
            /// <summary>Make a copy of an existing .isl file.</summary>
            Copy = 1,
            
            /// <summary>Make a copy from a loaded template.</summary>
            Template = 2,
        }
        
        #endregion
    }
}

namespace Infragistics.Win.AppStyling.Runtime {
    using System;
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraMessageBox;
    using Infragistics.Win.UltraWinListView;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinTabControl;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.AppStyling.Runtime;
    using System.Reflection;
    using System.IO;
    using System.Security;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using System.Drawing;
    
    
    public partial class NewStyleLibraryWizard : System.Windows.Forms.Form {
        
        private AppStylistSupport appStylistSupport;
        
        private NewStyleLibraryWizard.NewStyleLibraryTypes newStyleLibraryType;
        
        private IslGenerator islGenerator;

        private string templateFolder;
        
        private string paletteFolder;

        private const string NO_ISL_FILES_MESSAGE = "There are no Infragistics Style Library (*.isl) files in the currently selected folder.";
        
        private string libraryFolder;
        
        private bool copyTabInitialized;
        
        private IslGeneratorPreview copyPreview;
        
        
        /// <param name="appStylistSupport">AppStylistSupport helper instance.</param>
        internal NewStyleLibraryWizard(AppStylistSupport appStylistSupport) {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
            // copy the constructor param to the local private variable
            this.appStylistSupport = appStylistSupport;
            //
            // Do any extra set up that isn't auto-generated
            //
            this.InitializeUI();
        }
        
        private void EnableButtons() {
            string tabKey = this.ultraTabControl1.SelectedTab.Key;
            if ((tabKey == "Step 1")) {
                this.btnFinish.Visible = (this.NewStyleLibraryType == NewStyleLibraryWizard.NewStyleLibraryTypes.Blank);
                this.btnBack.Enabled = false;
                this.btnNext.Visible = !this.btnFinish.Visible;
            }
            else  {
                if ((tabKey == "Copy: Step 2")) {
                    this.btnFinish.Visible = (this.lstCopyIsls.SelectedItems.Count > 0);
                    this.btnBack.Enabled = true;
                    this.btnNext.Visible = !this.btnFinish.Visible;
                }
                else {
                    if ((tabKey == "Template: Step 2")) {
                        this.btnFinish.Visible = true;
                        this.btnBack.Enabled = true;
                        this.btnNext.Visible = !this.btnFinish.Visible;
                    };
                };
            };
        }
        
        internal void InitializeUI() {
            AppStylingControlBase.DisableAllAppStyling(this);

            // set the cancel button to be the Cancel button on the form
            this.CancelButton = this.btnCancel;
        }
        
        private void LocalizeStrings() {
            this.Text = SR.GetString("NewStyleLibraryWizard_Dialog_Title");
            ((UltraTab)this.ultraTabControl1.Tabs["Step 1"]).Text = SR.GetString("NewStyleLibraryWizard_Caption_Start");
            ((UltraTab)this.ultraTabControl1.Tabs["Copy: Step 2"]).Text = SR.GetString("NewStyleLibraryWizard_Caption_Copy");
            ((UltraTab)this.ultraTabControl1.Tabs["Template: Step 2"]).Text = SR.GetString("NewStyleLibraryWizard_Caption_Template");
            this.optCopy.Items[0].DisplayText = SR.GetString("NewStyleLibraryWizard_StartOption_ExistingLibrary");
            this.optTemplate.Items[0].DisplayText = SR.GetString("NewStyleLibraryWizard_StartOption_Template");
            this.optBlank.Items[0].DisplayText = SR.GetString("NewStyleLibraryWizard_StartOption_Blank");
            this.lblCopy.Text = SR.GetString("NewStyleLibraryWizard_StartOption_ExistingLibrary_Description");
            this.lblTemplate.Text = SR.GetString("NewStyleLibraryWizard_StartOption_Template_Description");
            this.lblBlank.Text = SR.GetString("NewStyleLibraryWizard_StartOption_Blank_Description");
            this.btnBack.Text = SR.GetString("NewStyleLibraryWizard_Button_Back");
            this.btnNext.Text = SR.GetString("NewStyleLibraryWizard_Button_Next");
            this.btnCancel.Text = SR.GetString("NewStyleLibraryWizard_Button_Cancel");
            this.btnFinish.Text = SR.GetString("NewStyleLibraryWizard_Button_Finish");
            this.lblCopyFolder.Text = SR.GetString("NewStyleLibraryWizard_Label_CopyFolder");
            this.lblChooseIslToCopy.Text = SR.GetString("NewStyleLibraryWizard_Label_CopyStyleLibrary");
            this.lblStep.Text = ((UltraTab)this.ultraTabControl1.SelectedTab).Text;
            this.lblPreview.Text = SR.GetString("NewStyleLibraryWizardPreview_Label");
        }
        
        private void PopulateIslList(string folderName) {
            this.lstCopyIsls.Items.Clear();
            if (Directory.Exists(folderName)) {
                DirectoryInfo dirInfo = new DirectoryInfo(folderName);
                FileInfo[] fileInfos = dirInfo.GetFiles("*.isl");
                foreach(FileInfo fileInfo in fileInfos) {
                    this.lstCopyIsls.Items.Add(fileInfo.FullName, fileInfo.Name);
                }
            }
            if ((this.lstCopyIsls.Items.Count == 0)) {
                UltraListViewItem newItem = this.lstCopyIsls.Items.Add(NewStyleLibraryWizard.NO_ISL_FILES_MESSAGE, SR.GetString("NewStyleLibraryWizard_No_Isl_Files_Message"));
                newItem.Enabled = false;
            }
            else {
                this.lstCopyIsls.SelectedItems.Add(this.lstCopyIsls.Items[0]);
            }
        }
        
        private void UpdatePreview() {
            System.IO.FileInfo newIslFile = null;
            if ((this.CopyFileName != null)) {
                newIslFile = new System.IO.FileInfo(this.CopyFileName);
            }
            ApplicationStyleLibrary appLibrary = new ApplicationStyleLibrary();
            if (((newIslFile != null) 
                        && newIslFile.Exists)) {
                appLibrary.Load(newIslFile.FullName);
            }

            appLibrary.UpdateStyleManager("Themed Preview");
        }
        
        private void SetFormSize() {
            // if the leftmost button hasn't been created yet, hook the handle created event
            if (!this.btnBack.IsHandleCreated) {
                this.btnBack.HandleCreated += new EventHandler(this.btnBack_HandleCreated);
            }
            else {
                // otherwise, set the size of the dialog based on the currently selected tab
                bool isStep1 = (this.ultraTabControl1.ActiveTab.Key == "Step 1");
                Point formCenter = new Point(this.Location.X + (this.Width / 2), this.Location.Y + (this.Height / 2));
                int tempWidth;
                int tempHeight;
                if (isStep1) {
                    tempWidth = 443;
                    tempHeight = 333;
                }
                else {
                    tempWidth = 883;
                    tempHeight = 549;
                }
                this.Location = new Point(formCenter.X - (tempWidth / 2), formCenter.Y - (tempHeight / 2));
                this.Width = tempWidth;
                this.Height = tempHeight;
            }
        }
        
        private void VerifyCopyTabInitialized() {
            if (this.copyTabInitialized) {
                return;
            }
            this.lstCopyIsls.ItemSettings.Appearance.Image = 0;
            this.copyPreview = new IslGeneratorPreview();
            Utils.ReplacePlaceHolderControl(this._previewPlaceHolder, this.copyPreview);
            this.txtCopyFolderName.Text = this.LibraryFolder;
            this.copyTabInitialized = true;
        }
        
        private void VerifyIslGeneratorControl() {
            if ((this.islGenerator == null)) {
                this.IslGenerator.Dock = DockStyle.Fill;
                this.pnlTemplateStep2.Controls.Add(this.IslGenerator);
            }
        }
        
        /// <summary>
        ///    AppStylistSupport helper instance passed to the constructor.
        /// </summary>
        private AppStylistSupport AppStylistSupport {
            get {
                return this.appStylistSupport;
            }
        }
        
        internal string CopyFileName {
            get {
                string tempString = ((this.lstCopyIsls.SelectedItems.Count > 0) ? this.lstCopyIsls.SelectedItems[0].Key : null);
                if ((tempString == null)) {
                    return null;
                }
                System.IO.FileInfo retFileInfo;
                try {
                    retFileInfo = new System.IO.FileInfo(tempString);
                }
                catch (System.Exception) {
                    retFileInfo = null;
                }
                if (((retFileInfo == null) 
                            || !retFileInfo.Exists)) {
                    return null;
                }
                return retFileInfo.FullName;
            }
        }
        
        internal ApplicationStyleLibrary GeneratedApplicationStyleLibrary {
            get {
                return this.IslGenerator.ApplicationStyleLibrary;
            }
        }
        
        private IslGenerator IslGenerator {
            get {
                if ((this.islGenerator == null)) {
                    this.islGenerator = new IslGenerator(this.AppStylistSupport);
                    this.islGenerator.TemplateFolder = this.templateFolder;
                    this.islGenerator.PaletteFolder = this.paletteFolder;
                    this.islGenerator.InitializeIslGeneratorInfo();
                }
                return this.islGenerator;
            }
        }
        
        internal NewStyleLibraryWizard.NewStyleLibraryTypes NewStyleLibraryType {
            get {
                return this.newStyleLibraryType;
            }
            set {
                if ((this.newStyleLibraryType == value)) {
                    return;
                }
                this.newStyleLibraryType = value;
                this.EnableButtons();
            }
        }
        
        internal string PaletteFolder {
            get {
                if ((this.islGenerator != null)) {
                    return this.IslGenerator.PaletteFolder;
                }
                return this.paletteFolder;
            }
            set {
                if ((this.islGenerator != null)) {
                    this.IslGenerator.PaletteFolder = value;
                    this.paletteFolder = this.IslGenerator.PaletteFolder;
                }
                else {
                    this.paletteFolder = value;
                }
            }
        }
        
        internal string TemplateFolder {
            get {
                if ((this.islGenerator != null)) {
                    return this.IslGenerator.TemplateFolder;
                }
                return this.templateFolder;
            }
            set {
                if ((this.islGenerator != null)) {
                    this.IslGenerator.TemplateFolder = value;
                    this.templateFolder = this.IslGenerator.TemplateFolder;
                }
                else {
                    this.templateFolder = value;
                }
            }
        }
        
        internal string LibraryFolder {
            get {
                return this.libraryFolder;
            }
            set {
                this.libraryFolder = value;
                if (this.copyTabInitialized) {
                    this.txtCopyFolderName.Text = value;
                }
            }
        }
        
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            if ((this.islGenerator != null)) {
                this.islGenerator.InitializeIslGeneratorInfo();
            }
            this.ultraTabControl1.Tabs["Step 1"].Selected = true;
        }
        
        private void NewStyleLibraryWizard_Load(object sender, System.EventArgs e) {
            this.NewStyleLibraryType = NewStyleLibraryWizard.NewStyleLibraryTypes.Copy;
            this.optCopy.CheckedIndex = 0;
            this.LocalizeStrings();
        }
        
        private void optStep1_ValueChanged(object sender, System.EventArgs e) {
            UltraOptionSet optClicked = ((UltraOptionSet)(sender));
            if (((optClicked.Value == null) 
                        || (optClicked.Value is System.DBNull))) {
                return;
            }
            if ((optClicked == this.optBlank)) {
                this.NewStyleLibraryType = NewStyleLibraryWizard.NewStyleLibraryTypes.Blank;
                this.optCopy.CheckedIndex = -1;
                this.optTemplate.CheckedIndex = -1;
            }
            else {
                if ((optClicked == this.optCopy)) {
                    this.NewStyleLibraryType = NewStyleLibraryWizard.NewStyleLibraryTypes.Copy;
                    this.optBlank.CheckedIndex = -1;
                    this.optTemplate.CheckedIndex = -1;
                }
                else {
                    if ((optClicked == this.optTemplate)) {
                        this.NewStyleLibraryType = NewStyleLibraryWizard.NewStyleLibraryTypes.Template;
                        this.optBlank.CheckedIndex = -1;
                        this.optCopy.CheckedIndex = -1;
                    }
                }
            }
        }
        
        private void txtCopyFolderName_EditorButtonClick(object sender, EditorButtonEventArgs e) {
            UltraTextEditor txt = ((UltraTextEditor)(sender));
            try
            {
                NamedPermissionSet setTrust = new NamedPermissionSet("FullTrust", PermissionState.Unrestricted); setTrust.Demand();
                FolderBrowserDialog dlg = this.AppStylistSupport.IslGeneratorFolderBrowser;
                DialogResult retVal = dlg.ShowDialog(this);
                if ((retVal == System.Windows.Forms.DialogResult.OK)) 
                    txt.Text = dlg.SelectedPath;
                
            }
            catch (System.Security.SecurityException)
            {
                UltraMessageBoxInfo msgInfo = new UltraMessageBoxInfo();
                try
                {
                    msgInfo.Owner = AppStylistSupport.OwningWindow;
                    msgInfo.Text = SR.GetString("IslGenerator_FolderBrowser_SecurityException");
                    AppStylistSupport.UltraMessageBoxManager.ShowMessageBox(msgInfo);
                }
                finally
                {
                    if (msgInfo != null)
                        ((System.IDisposable)msgInfo).Dispose();
                    msgInfo = null;
                }
            }
            
        }
        
        private void btnBack_HandleCreated(object sender, EventArgs e) {
            this.btnBack.HandleCreated -= new EventHandler(this.btnBack_HandleCreated);
            this.BeginInvoke(new MethodInvoker(this.SetFormSize));
        }
        
        private void btnNext_Click(object sender, EventArgs e) {
            string tabKey = this.ultraTabControl1.SelectedTab.Key;
            if ((tabKey == "Step 1")) {
                switch (this.NewStyleLibraryType) {
                    case NewStyleLibraryWizard.NewStyleLibraryTypes.Blank:
                        break;
                    case NewStyleLibraryWizard.NewStyleLibraryTypes.Copy:
                        this.ultraTabControl1.Tabs["Copy: Step 2"].Selected = true;
                        break;
                    case NewStyleLibraryWizard.NewStyleLibraryTypes.Template:
                        this.ultraTabControl1.Tabs["Template: Step 2"].Selected = true;
                        break;
                }
            }
            else {
                if ((tabKey == "Copy: Step 2")) {
                }
                else {
                    if ((tabKey == "Template: Step 2")) {
                    }
                }
            }
        }
        
        private void btnBack_Click(object sender, EventArgs e) {
            string tabKey = this.ultraTabControl1.SelectedTab.Key;
            if ((tabKey == "Step 1")) {
            }
            else {
                if ((tabKey == "Copy: Step 2")) {
                    this.ultraTabControl1.Tabs["Step 1"].Selected = true;
                }
                else {
                    if ((tabKey == "Template: Step 2")) {
                        this.ultraTabControl1.Tabs["Step 1"].Selected = true;
                    }
                }
            }
        }
        
        private void btnFinish_Click(object sender, EventArgs e) {
            switch (this.NewStyleLibraryType) {
                case NewStyleLibraryWizard.NewStyleLibraryTypes.Blank:
                    break;
                case NewStyleLibraryWizard.NewStyleLibraryTypes.Copy:
                    break;
                case NewStyleLibraryWizard.NewStyleLibraryTypes.Template:
                    if ((this.islGenerator != null)) {
                        this.islGenerator.ResetPreview();
                        this.islGenerator.EndIslGeneration();
                    }
                    break;
            }
            this.DialogResult = DialogResult.OK;
        }
        
        private void btnCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
        }
        
        private void ultraTabControl1_SelectedTabChanging(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangingEventArgs e) {
            this.lblStep.Text = e.Tab.Text;
            string tabKey = e.Tab.Key;
            if ((tabKey == "Step 1")) {
            }
            else {
                if ((tabKey == "Copy: Step 2")) {
                    this.VerifyCopyTabInitialized();
                }
                else {
                    if ((tabKey == "Template: Step 2")) {
                        this.VerifyIslGeneratorControl();
                    }
                }
            }
        }
        
        private void ultraTabControl1_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e) {
            this.SetFormSize();
            this.EnableButtons();
        }
        
        private void txtCopyFolderName_TextChanged(object sender, EventArgs e) {
            UltraTextEditor txt = ((UltraTextEditor)(sender));
            this.PopulateIslList(txt.Text);
            this.LibraryFolder = txt.Text;
        }
        
        private void lstCopyIsls_ItemSelectionChanged(object sender, Infragistics.Win.UltraWinListView.ItemSelectionChangedEventArgs e) {
            this.EnableButtons();
            this.UpdatePreview();
        }      
    }
}
