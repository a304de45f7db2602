namespace Infragistics.Win.AppStyling.Runtime
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinListView;
    using Infragistics.Win.UltraWinTabControl;
    using Infragistics.Win.UltraWinToolTip;
    using Infragistics.Win.UltraImageEditor;
    using SR = Infragistics.Shared.SR;
    using XPItemColor = Infragistics.Shared.XPItemColor;
    
    
    // Made class internal because this is an utility class and doesn't have to
    // be documented in the product.
    //
    internal class TabbedColorSelector : AppStylingControlBase
    {
		#region Member Variables

		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl6;
		private Infragistics.Win.UltraWinListView.UltraListView lvwWeb;
		private Infragistics.Win.UltraWinListView.UltraListView lvwSystem;
		private Infragistics.Win.UltraWinListView.UltraListView lvwOfficeXP;
		private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
		private Infragistics.Win.UltraWinListView.UltraListView lvwOffice2003;
		private Infragistics.Win.UltraWinListView.UltraListView lvwVS2005;
		private UltraColorPicker ultraColorPicker1;
		private Infragistics.Win.Misc.UltraButton btnTransparent;
		private Infragistics.Win.Misc.UltraButton btnCustomColorChooser;
		private System.Windows.Forms.Panel pnlButtons;
		private System.Windows.Forms.Panel pnlMain;
		private Infragistics.Win.UltraImageEditor.ColorSelector colorSelector1;
		private Infragistics.Win.Misc.UltraButton btnDefault;
        private Infragistics.Win.Misc.UltraButton btnEyeDropper;
        private Infragistics.Win.Misc.UltraLabel lblEyeDropper;
        private UltraTabPageControl ultraTabPageControl7;
        private UltraListView lvwOffice2007;
        private UltraToolTipManager ultraToolTipManager1;
        private static Bitmap placeHolderImage = null;
        private System.ComponentModel.IContainer components;
        private static readonly Size ColorBoxSize = new Size(18, 18);
		private UltraListView[] listViews;
        private Cursor eyeDropper;
        private Color color = Color.Empty;
        #endregion // Member Variables

        #region Constructor
        public TabbedColorSelector()
        {
			InitializeComponent();

            // Perform component initialization
            //
            this.InitializeUI();
		}

        /// <summary>
        /// Overridden. Called to clean up the component.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.eyeDropper != null)
                    this.eyeDropper.Dispose();

                this.UnHookListViewEvents();

                if (components != null)
                {
                    components.Dispose();
                }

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
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab6 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab7 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TabbedColorSelector));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Color Dialog", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo2 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Transparent", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.colorSelector1 = new Infragistics.Win.UltraImageEditor.ColorSelector();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lvwWeb = new Infragistics.Win.UltraWinListView.UltraListView();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lvwSystem = new Infragistics.Win.UltraWinListView.UltraListView();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lvwOfficeXP = new Infragistics.Win.UltraWinListView.UltraListView();
            this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lvwOffice2003 = new Infragistics.Win.UltraWinListView.UltraListView();
            this.ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lvwVS2005 = new Infragistics.Win.UltraWinListView.UltraListView();
            this.ultraTabPageControl7 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lvwOffice2007 = new Infragistics.Win.UltraWinListView.UltraListView();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraColorPicker1 = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.lblEyeDropper = new Infragistics.Win.Misc.UltraLabel();
            this.btnDefault = new Infragistics.Win.Misc.UltraButton();
            this.btnCustomColorChooser = new Infragistics.Win.Misc.UltraButton();
            this.btnTransparent = new Infragistics.Win.Misc.UltraButton();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.btnEyeDropper = new Infragistics.Win.Misc.UltraButton();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.ultraTabPageControl1.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvwWeb)).BeginInit();
            this.ultraTabPageControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvwSystem)).BeginInit();
            this.ultraTabPageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvwOfficeXP)).BeginInit();
            this.ultraTabPageControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvwOffice2003)).BeginInit();
            this.ultraTabPageControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvwVS2005)).BeginInit();
            this.ultraTabPageControl7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvwOffice2007)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraColorPicker1)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.colorSelector1);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(71, 1);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(110, 188);
            // 
            // colorSelector1
            // 
            this.colorSelector1.ColorSelectorMode = Infragistics.Win.ColorSelectorMode.Single;
            this.colorSelector1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.colorSelector1.IncludeKnownColors = false;
            this.colorSelector1.Location = new System.Drawing.Point(0, 0);
            this.colorSelector1.Name = "colorSelector1";
            this.colorSelector1.Size = new System.Drawing.Size(110, 188);
            this.colorSelector1.TabIndex = 0;
            this.colorSelector1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.colorSelector1_KeyPress);
            this.colorSelector1.ColorClicked += new System.EventHandler(this.colorSelector1_ColorClicked);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.lvwWeb);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(110, 188);
            // 
            // lvwWeb
            // 
            this.lvwWeb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwWeb.Location = new System.Drawing.Point(0, 0);
            this.lvwWeb.Name = "lvwWeb";
            this.lvwWeb.Size = new System.Drawing.Size(110, 188);
            this.lvwWeb.TabIndex = 0;
            this.lvwWeb.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            this.lvwWeb.ViewSettingsList.ImageSize = new System.Drawing.Size(20, 16);
            this.lvwWeb.ViewSettingsList.MultiColumn = false;
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.lvwSystem);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(110, 188);
            // 
            // lvwSystem
            // 
            this.lvwSystem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwSystem.Location = new System.Drawing.Point(0, 0);
            this.lvwSystem.Name = "lvwSystem";
            this.lvwSystem.Size = new System.Drawing.Size(110, 188);
            this.lvwSystem.TabIndex = 1;
            this.lvwSystem.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            this.lvwSystem.ViewSettingsList.ImageSize = new System.Drawing.Size(20, 16);
            this.lvwSystem.ViewSettingsList.MultiColumn = false;
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.lvwOfficeXP);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(110, 188);
            // 
            // lvwOfficeXP
            // 
            this.lvwOfficeXP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwOfficeXP.Location = new System.Drawing.Point(0, 0);
            this.lvwOfficeXP.Name = "lvwOfficeXP";
            this.lvwOfficeXP.Size = new System.Drawing.Size(110, 188);
            this.lvwOfficeXP.TabIndex = 2;
            this.lvwOfficeXP.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            this.lvwOfficeXP.ViewSettingsList.ImageSize = new System.Drawing.Size(20, 16);
            this.lvwOfficeXP.ViewSettingsList.MultiColumn = false;
            // 
            // ultraTabPageControl5
            // 
            this.ultraTabPageControl5.Controls.Add(this.lvwOffice2003);
            this.ultraTabPageControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Size = new System.Drawing.Size(110, 188);
            // 
            // lvwOffice2003
            // 
            this.lvwOffice2003.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwOffice2003.Location = new System.Drawing.Point(0, 0);
            this.lvwOffice2003.Name = "lvwOffice2003";
            this.lvwOffice2003.Size = new System.Drawing.Size(110, 188);
            this.lvwOffice2003.TabIndex = 2;
            this.lvwOffice2003.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            this.lvwOffice2003.ViewSettingsList.ImageSize = new System.Drawing.Size(20, 16);
            this.lvwOffice2003.ViewSettingsList.MultiColumn = false;
            // 
            // ultraTabPageControl6
            // 
            this.ultraTabPageControl6.Controls.Add(this.lvwVS2005);
            this.ultraTabPageControl6.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl6.Name = "ultraTabPageControl6";
            this.ultraTabPageControl6.Size = new System.Drawing.Size(110, 188);
            // 
            // lvwVS2005
            // 
            this.lvwVS2005.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwVS2005.Location = new System.Drawing.Point(0, 0);
            this.lvwVS2005.Name = "lvwVS2005";
            this.lvwVS2005.Size = new System.Drawing.Size(110, 188);
            this.lvwVS2005.TabIndex = 2;
            this.lvwVS2005.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            this.lvwVS2005.ViewSettingsList.ImageSize = new System.Drawing.Size(20, 16);
            this.lvwVS2005.ViewSettingsList.MultiColumn = false;
            // 
            // ultraTabPageControl7
            // 
            this.ultraTabPageControl7.Controls.Add(this.lvwOffice2007);
            this.ultraTabPageControl7.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl7.Name = "ultraTabPageControl7";
            this.ultraTabPageControl7.Size = new System.Drawing.Size(110, 188);
            // 
            // lvwOffice2007
            // 
            this.lvwOffice2007.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwOffice2007.Location = new System.Drawing.Point(0, 0);
            this.lvwOffice2007.Name = "lvwOffice2007";
            this.lvwOffice2007.Size = new System.Drawing.Size(110, 188);
            this.lvwOffice2007.TabIndex = 3;
            this.lvwOffice2007.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            this.lvwOffice2007.ViewSettingsList.ImageSize = new System.Drawing.Size(20, 16);
            this.lvwOffice2007.ViewSettingsList.MultiColumn = false;
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.AllowTabMoving = true;
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl3);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl4);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl5);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl6);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl7);
            this.ultraTabControl1.Location = new System.Drawing.Point(8, 72);
            this.ultraTabControl1.MinTabWidth = 0;
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(184, 192);
            this.ultraTabControl1.TabIndex = 1;
            this.ultraTabControl1.TabLayoutStyle = Infragistics.Win.UltraWinTabs.TabLayoutStyle.SingleRowSizeToFit;
            this.ultraTabControl1.TabOrientation = Infragistics.Win.UltraWinTabs.TabOrientation.LeftTop;
            ultraTab1.Key = "Custom";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Custom";
            ultraTab2.Key = "Web";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Web";
            ultraTab3.Key = "System";
            ultraTab3.TabPage = this.ultraTabPageControl3;
            ultraTab3.Text = "System";
            ultraTab4.Key = "Office XP";
            ultraTab4.TabPage = this.ultraTabPageControl4;
            ultraTab4.Text = "Office XP";
            ultraTab5.Key = "Office 2003";
            ultraTab5.TabPage = this.ultraTabPageControl5;
            ultraTab5.Text = "Office 2003";
            ultraTab6.Key = "Visual Studio 2005";
            ultraTab6.TabPage = this.ultraTabPageControl6;
            ultraTab6.Text = "VS 2005";
            ultraTab7.Key = "Office 2007";
            ultraTab7.TabPage = this.ultraTabPageControl7;
            ultraTab7.Text = "Office 2007";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4,
            ultraTab5,
            ultraTab6,
            ultraTab7});
            this.ultraTabControl1.TextOrientation = Infragistics.Win.UltraWinTabs.TextOrientation.Horizontal;
            this.ultraTabControl1.Enter += new System.EventHandler(this.ultraTabControl1_Enter);
            this.ultraTabControl1.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.ultraTabControl1_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(110, 188);
            // 
            // ultraColorPicker1
            // 
            this.ultraColorPicker1.AlwaysInEditMode = true;
            this.ultraColorPicker1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraColorPicker1.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;
            this.ultraColorPicker1.Location = new System.Drawing.Point(8, 8);
            this.ultraColorPicker1.Name = "ultraColorPicker1";
            this.ultraColorPicker1.Size = new System.Drawing.Size(173, 21);
            this.ultraColorPicker1.TabIndex = 0;
            this.ultraColorPicker1.Text = "Control";
            this.ultraColorPicker1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ultraColorPicker1_KeyPress);
            this.ultraColorPicker1.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.ultraColorPicker1_BeforeDropDown);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnlButtons.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(28)))), ((int)(((byte)(85)))));
            this.pnlButtons.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlButtons.BackgroundImage")));
            this.pnlButtons.Controls.Add(this.lblEyeDropper);
            this.pnlButtons.Controls.Add(this.btnDefault);
            this.pnlButtons.Controls.Add(this.btnCustomColorChooser);
            this.pnlButtons.Controls.Add(this.btnTransparent);
            this.pnlButtons.Controls.Add(this.ultraColorPicker1);
            this.pnlButtons.Location = new System.Drawing.Point(0, 0);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(384, 35);
            this.pnlButtons.TabIndex = 2;
            // 
            // lblEyeDropper
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(28)))), ((int)(((byte)(85)))));
            appearance1.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance1.ImageBackground")));
            appearance1.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            this.lblEyeDropper.Appearance = appearance1;
            this.lblEyeDropper.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblEyeDropper.Location = new System.Drawing.Point(356, 9);
            this.lblEyeDropper.Name = "lblEyeDropper";
            this.lblEyeDropper.Size = new System.Drawing.Size(22, 20);
            this.lblEyeDropper.TabIndex = 30;
            this.lblEyeDropper.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblEyeDropper_MouseMove);
            this.lblEyeDropper.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblEyeDropper_MouseDown);
            this.lblEyeDropper.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblEyeDropper_MouseUp);
            // 
            // btnDefault
            // 
            this.btnDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.BorderColor = System.Drawing.Color.Transparent;
            appearance2.Image = resources.GetObject("appearance2.Image");
            appearance2.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance2.ImageBackground")));
            appearance2.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance2.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            appearance2.ImageHAlign = Infragistics.Win.HAlign.Left;
            appearance2.ImageVAlign = Infragistics.Win.VAlign.Middle;
            appearance2.TextHAlignAsString = "Left";
            this.btnDefault.Appearance = appearance2;
            this.btnDefault.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.btnDefault.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            appearance3.BorderColor = System.Drawing.Color.Transparent;
            appearance3.Cursor = System.Windows.Forms.Cursors.Hand;
            appearance3.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance3.ImageBackground")));
            appearance3.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance3.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.btnDefault.HotTrackAppearance = appearance3;
            this.btnDefault.ImageSize = new System.Drawing.Size(18, 18);
            this.btnDefault.Location = new System.Drawing.Point(187, 8);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.ShowFocusRect = false;
            this.btnDefault.ShowOutline = false;
            this.btnDefault.Size = new System.Drawing.Size(89, 20);
            this.btnDefault.TabIndex = 3;
            this.btnDefault.Tag = "Default";
            this.btnDefault.Text = "default";
            this.btnDefault.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.btnDefault.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.btnDefault.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // btnCustomColorChooser
            // 
            this.btnCustomColorChooser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance4.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance4.ImageBackground")));
            appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance4.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.btnCustomColorChooser.Appearance = appearance4;
            this.btnCustomColorChooser.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance5.BorderColor = System.Drawing.Color.Transparent;
            appearance5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCustomColorChooser.HotTrackAppearance = appearance5;
            this.btnCustomColorChooser.Location = new System.Drawing.Point(323, 8);
            this.btnCustomColorChooser.Name = "btnCustomColorChooser";
            this.btnCustomColorChooser.ShowOutline = false;
            this.btnCustomColorChooser.Size = new System.Drawing.Size(20, 20);
            this.btnCustomColorChooser.TabIndex = 2;
            this.btnCustomColorChooser.Tag = "Custom";
            ultraToolTipInfo1.ToolTipText = "Color Dialog";
            this.ultraToolTipManager1.SetUltraToolTip(this.btnCustomColorChooser, ultraToolTipInfo1);
            this.btnCustomColorChooser.UseFlatMode = Infragistics.Win.DefaultableBoolean.False;
            this.btnCustomColorChooser.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.btnCustomColorChooser.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.btnCustomColorChooser.Click += new System.EventHandler(this.btnCustomColorChooser_Click);
            // 
            // btnTransparent
            // 
            this.btnTransparent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance6.BorderColor = System.Drawing.Color.Transparent;
            appearance6.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance6.ImageBackground")));
            appearance6.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance6.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.btnTransparent.Appearance = appearance6;
            this.btnTransparent.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance7.BorderColor = System.Drawing.Color.Transparent;
            appearance7.Cursor = System.Windows.Forms.Cursors.Hand;
            appearance7.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance7.ImageBackground")));
            this.btnTransparent.HotTrackAppearance = appearance7;
            this.btnTransparent.Location = new System.Drawing.Point(282, 8);
            this.btnTransparent.Name = "btnTransparent";
            this.btnTransparent.ShowFocusRect = false;
            this.btnTransparent.ShowOutline = false;
            this.btnTransparent.Size = new System.Drawing.Size(35, 20);
            this.btnTransparent.TabIndex = 1;
            this.btnTransparent.Tag = "Transparent";
            ultraToolTipInfo2.ToolTipText = "Transparent";
            this.ultraToolTipManager1.SetUltraToolTip(this.btnTransparent, ultraToolTipInfo2);
            this.btnTransparent.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.btnTransparent.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.btnTransparent.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.btnTransparent.Click += new System.EventHandler(this.btnTransparent_Click);
            // 
            // pnlMain
            // 
            this.pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(202)))), ((int)(((byte)(206)))));
            this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMain.Controls.Add(this.ultraTabControl1);
            this.pnlMain.Controls.Add(this.pnlButtons);
            this.pnlMain.Location = new System.Drawing.Point(3, 3);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(386, 298);
            this.pnlMain.TabIndex = 3;
            // 
            // btnEyeDropper
            // 
            this.btnEyeDropper.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None)));
            appearance8.BorderColor = System.Drawing.Color.Transparent;
            appearance8.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance8.ImageBackground")));
            appearance8.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance8.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.btnEyeDropper.Appearance = appearance8;
            this.btnEyeDropper.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance9.BorderColor = System.Drawing.Color.Transparent;
            appearance9.Cursor = System.Windows.Forms.Cursors.Hand;
            appearance9.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance9.ImageBackground")));
            this.btnEyeDropper.HotTrackAppearance = appearance9;
            this.btnEyeDropper.Location = new System.Drawing.Point(176, 8);
            this.btnEyeDropper.Name = "btnEyeDropper";
            this.btnEyeDropper.ShowFocusRect = false;
            this.btnEyeDropper.ShowOutline = false;
            this.btnEyeDropper.Size = new System.Drawing.Size(35, 20);
            this.btnEyeDropper.TabIndex = 30;
            this.btnEyeDropper.Tag = "Default";
            this.btnEyeDropper.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.btnEyeDropper.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.btnEyeDropper.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // TabbedColorSelector
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(28)))), ((int)(((byte)(85)))));
            this.Controls.Add(this.pnlMain);
            this.Name = "TabbedColorSelector";
            this.Size = new System.Drawing.Size(392, 304);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            this.ultraTabPageControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lvwWeb)).EndInit();
            this.ultraTabPageControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lvwSystem)).EndInit();
            this.ultraTabPageControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lvwOfficeXP)).EndInit();
            this.ultraTabPageControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lvwOffice2003)).EndInit();
            this.ultraTabPageControl6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lvwVS2005)).EndInit();
            this.ultraTabPageControl7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lvwOffice2007)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraColorPicker1)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.pnlButtons.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion //Component Designer generated code	
		#endregion // Constructor

        #region Private/Internal Methods

        #region InitializeUI()
        private void InitializeUI()
        {
            System.IO.Stream eyeDropperStream = typeof(UltraImageEditor).Module.Assembly.GetManifestResourceStream(typeof(Infragistics.Win.UltraImageEditor.UltraImageEditor), "Cursors.ColorSelector.cur");
            this.eyeDropper = new Cursor(eyeDropperStream);
            eyeDropperStream.Close();

            this.colorSelector1.ColorPalette = this.CustomPalette;

            // Since we don't get the custom colors on the drop down button
            // so always use default. However, when the selected color is not
            // a known color, show it as a custom color in the drop down.
            //
            this.ultraColorPicker1.DefaultColor = Color.Empty;


            //set the draw filter and data filters to the custom versions that will handle the specific
            //custom paint and additional features we want for this AppStyle color picker.
            ultraColorPicker1.DrawFilter = new ColorPickerDrawFilter(this);
            ultraColorPicker1.DataFilter = new ColorPickerDataFilter();

            this.InitializeListViews();

            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
        }
        #endregion // InitializeUI

        #region InitializeListViews()
        private void InitializeListViews()
        {
            this.PopulateColorLists();

            ListViewDrawFilter listViewDrawFilter = new ListViewDrawFilter();

            // Setup the list views to draw color rectangles as their
            // item images
            foreach (UltraListView listView in this.ListViews)
            {
                listView.View = UltraListViewStyle.List;
                listView.ViewSettingsList.MultiColumn = false;
                listView.ViewSettingsList.ImageSize = ColorBoxSize;
                listView.ItemSettings.Appearance.Image = PlaceHolderImage;
                listView.ItemSettings.HideSelection = false;
                listView.DrawFilter = listViewDrawFilter;
                listView.ItemSettings.SelectionType = SelectionType.Single;
                listView.BorderStyle = UIElementBorderStyle.None;
            }

            this.HookListViewEvents();
        }
        #endregion // InitializeListViews

		#region HookListViewEvents
		private void HookListViewEvents()
		{
			foreach (UltraListView listView in this.ListViews)
			{
				listView.MouseUp += new MouseEventHandler(this.listView_MouseDown);
				listView.KeyPress += new KeyPressEventHandler(this.listView_KeyPress);
				listView.KeyDown += new KeyEventHandler(this.listView_KeyDown);
			}
		}

		private void UnHookListViewEvents() 
		{
			foreach (UltraListView listView in this.ListViews)
			{
				listView.MouseUp -= new MouseEventHandler(this.listView_MouseDown);
				listView.KeyPress -= new KeyPressEventHandler(this.listView_KeyPress);
				listView.KeyDown -= new KeyEventHandler(this.listView_KeyDown);
			}
		}
		#endregion //HookListViewEvents

		#region PopulateColorLists()
        private void PopulateColorLists()
        {
            Infragistics.Shared.WebColorsCollection webColors = new Infragistics.Shared.WebColorsCollection();
            this.PopulateColorList(this.lvwWeb, webColors);

            Infragistics.Shared.SystemColorsCollection systemColors = new Infragistics.Shared.SystemColorsCollection();
            this.PopulateColorList(this.lvwSystem, systemColors);


            Color[] colors;
            colors = NamedColor.GetColors(NamedColorGroup.Office2003);
            this.PopulateColorList(this.lvwOffice2003, colors);
 
            colors = NamedColor.GetColors(NamedColorGroup.OfficeXp);
            this.PopulateColorList(this.lvwOfficeXP, colors);

            colors = NamedColor.GetColors(NamedColorGroup.VisualStudio2005);
            this.PopulateColorList(this.lvwVS2005, colors);

            colors = NamedColor.GetColors(NamedColorGroup.Office2007);
            this.PopulateColorList(this.lvwOffice2007, colors);
        }

        private void PopulateColorList(UltraListView listView, System.Collections.IList colors)
        {
            listView.Items.Clear();

            foreach (Color color in colors)
            {
                // Empty color needs to be special handled. Because the GetColorName below returns "Empty"
                // and in here we are removing dot from strings that contain it.
                // 
                string key = color.IsEmpty
                    ? SR.GetString( "TabbedColorSelector_Tab_EmptyColor" )
                    : EmbeddableColorPickerUIElement.GetColorName( color );

                string text = key;

                if (text.StartsWith("Office2003."))
                    text = text.Substring("Office2003.".Length);
                else if (text.StartsWith("OfficeXp."))
                    text = text.Substring("OfficeXp.".Length);
                else if (text.StartsWith("VS2005."))
                    text = text.Substring("VS2005.".Length);
                else if (text.StartsWith("Office2007."))
                    text = text.Substring("Office2007.".Length);

                UltraListViewItem item = listView.Items.Add(key, text);
                item.Tag = color;
            }
        }

		#endregion //PopulateColorLists

        #region SelectColorsOnTabs()
        /// <summary>
        /// Enables the tab that contains the selected color.
        /// </summary>
        /// <remarks>
        /// In addition, it selects the item in the list that matches the color. 
        /// </remarks>
        /// <param name="selectedColor">Color object to select on tab</param>
        internal void SelectColorsOnTabs(Color selectedColor)
        {
            bool containsColorInSelectedTab = false;
            UltraTab firstTabWithColor = null;

            for (int i = ultraTabControl1.Tabs.Count-1; i >= 0; i--)
            {
                UltraTab tab = ultraTabControl1.Tabs[i];

                if (SelectColorOnTab(tab, selectedColor))
                {
                    firstTabWithColor = tab;

                    if (tab.Selected)
                        containsColorInSelectedTab = true;
                }
            }

            if (!containsColorInSelectedTab && firstTabWithColor != null)
                this.ultraTabControl1.SelectedTab = firstTabWithColor;
        }

        private bool SelectColorOnTab(UltraTab tab, Color selectedColor)
        {
            if (tab.TabPage.Controls[0] is ColorSelector)
                return this.SelectColorOnTab((ColorSelector )tab.TabPage.Controls[0], selectedColor);
            else
                return this.SelectColorOnTab((UltraListView)tab.TabPage.Controls[0], selectedColor);
        }

        private bool SelectColorOnTab(ColorSelector colorSelector, Color selectedColor)
        {
            ColorSelector colorSelectorControl = this.colorSelector1;
			if ( colorSelectorControl.ContainsColor( selectedColor ) )
            {
                colorSelectorControl.SelectedForeColor = selectedColor;
                return true;
            }
            else
                colorSelectorControl.SelectedForeColor = Color.Empty;

            return false;
        }

        private bool SelectColorOnTab(UltraListView listView, Color selectedColor)
        {
            listView.SelectedItems.Clear();

            foreach (UltraListViewItem item in listView.Items)
            {
                Color itemColor = (Color)item.Tag;
                if (ColorSelector.IsSameColor(itemColor, selectedColor))
                {
                    listView.ActiveItem = item;
                    listView.SelectedItems.Add( item );
                    item.BringIntoView();
                    return true;
                }
            }

            return false;
        }

        #endregion //SelectColorsOnTabs

        #region SelectFirstControlOnTab()
        private void SelectFirstControlOnTab()
        {
            UltraTab tab = this.ultraTabControl1.SelectedTab;
            if (tab == null)
                return;

            UltraTabPageControl pageControl = tab.TabPage;
            if (pageControl == null || pageControl.Controls.Count == 0)
                return;

            Control control = pageControl.Controls[0];
            control.Select();

            UltraListView listView = control as UltraListView;
            if (listView != null && listView.ActiveItem == null)
            {
                if (listView.SelectedItems.Count > 0)
                    listView.SelectedItems[0].Activate();
                else if (listView.Items.Count > 0)
                    listView.Items[0].Activate();
            }
        }
        #endregion // SelectFirstControlOnTab
        #endregion // Private/Internal Methods

        #region Private/Internal Properties

        #region PlaceHolderImage
        internal static Bitmap PlaceHolderImage
        {
            get
            {
                if (placeHolderImage == null)
                    placeHolderImage = new Bitmap(ColorBoxSize.Width, ColorBoxSize.Height);

                return placeHolderImage;
            }
        }
        #endregion // PlaceHolderImage

		#region ListViews

		private UltraListView[] ListViews
		{
			get
			{
				if (this.listViews == null)
				{
					this.listViews = new UltraListView[] { 
													   this.lvwWeb, 
													   this.lvwSystem, 
													   this.lvwOffice2003, 
													   this.lvwOfficeXP, 
													   this.lvwVS2005,
                                                        this.lvwOffice2007
												   };
				}
				return this.listViews;
			}
		}
		#endregion //ListViews
		#region CustomPalette
		private CustomColorCollection CustomPalette 
		{
			get
			{
				int shades = 18;
				int hues = 37;
				float minL = 0.1f;	// 10 %
				float maxL = 0.9f;	// 90 %
				float minS = 1f;	// 100 %
				float maxS = 1f;	// 100 %

				CustomColorCollection cslist = new CustomColorCollection();
				float step = 255F / (shades - 1) ;
            
				//Add black to white shades above the hue colors...
				for(int si = shades - 1; si >= 0; si--)
				{
					int C = (int)Math.Round(step * si, 0);
					Color color = Color.FromArgb(C, C, C);
					cslist.Add(color);
				}
            
				float stepH = 360F / (hues - 1);
				float rangeL = maxL - minL;
				float rangeS = maxS - minS;

				// we start at hue 1, because hue 0 is all grey
				for(int hi = 1; hi < hues; hi++)
				{
					float h = (hi - 1) * stepH;
					for(int si = shades - 1; si >= 0; si--)
					{
						float l = minL + rangeL / shades * si;
						float s = minS + rangeS / shades * si;

						Color color = XPItemColor.ColorFromHLS(h, l, s);
						cslist.Add(color);
					}
				}
				return cslist;
			}
		}
		#endregion //CustomPalette
		#region Color
		internal Color Color
		{
			get { return this.ultraColorPicker1.Color; }
			set
			{
				if (this.ultraColorPicker1.Color == value)
					return;

				this.ultraColorPicker1.Color = value;
			}
		}
		#endregion //Color
		#endregion // Properties

        internal override void LocalizeStrings()
        {
            base.LocalizeStrings();

            this.ultraTabControl1.Tabs["Custom"].Text = SR.GetString("TabbedColorSelector_Tab_Custom");
            this.ultraTabControl1.Tabs["Web"].Text = SR.GetString("TabbedColorSelector_Tab_Web");
            this.ultraTabControl1.Tabs["System"].Text = SR.GetString("TabbedColorSelector_Tab_System");
            this.ultraTabControl1.Tabs["Office XP"].Text = SR.GetString("TabbedColorSelector_Tab_OfficeXP");
            this.ultraTabControl1.Tabs["Office 2003"].Text = SR.GetString("TabbedColorSelector_Tab_Office2003");
            this.ultraTabControl1.Tabs["Visual Studio 2005"].Text = SR.GetString("TabbedColorSelector_Tab_VisualStudio2005");

            UltraToolTipInfo toolTipInfo = this.ultraToolTipManager1.GetUltraToolTip(this.lblEyeDropper);
            toolTipInfo.ToolTipText = SR.GetString("TabbedColorSelector_Button_Capture_Tooltip");
            toolTipInfo = this.ultraToolTipManager1.GetUltraToolTip(this.btnCustomColorChooser);
            toolTipInfo.ToolTipText = SR.GetString("TabbedColorSelector_Button_CustomColorChooser_Tooltip");
            toolTipInfo = this.ultraToolTipManager1.GetUltraToolTip(this.btnTransparent);
            toolTipInfo.ToolTipText = SR.GetString("TabbedColorSelector_Button_Transparent_Tooltip");

            this.btnDefault.Text = SR.GetString("TabbedColorSelector_Button_Default_Text");
        }

        #region ProcessDialogKey
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape )
                return this.OnColorSelectionCancelled();

            return base.ProcessDialogKey(keyData);
        }
        #endregion // ProcessDialogKey

        #region ColorSelectionCommitted Event
        internal event ColorSelectionCommittedEventHandler ColorSelectionCommitted;

        private void OnColorSelectionCommitted( Color color )
        {
            ColorSelectionCommittedEventArgs args = new ColorSelectionCommittedEventArgs(this.Color);
            this.Color = color;
            if (ColorSelectionCommitted != null)
                ColorSelectionCommitted(this, args);
        }
        #endregion // ColorSelectionCommitted Event

        #region ColorSelectionCancelled Event
        internal event ColorSelectionCancelledEventHandler ColorSelectionCancelled;

		protected bool OnColorSelectionCancelled( ) 
        {
            if ( this.ColorSelectionCancelled != null )
            {
                ColorSelectionCancelledEventArgs args = new ColorSelectionCancelledEventArgs();
                this.ColorSelectionCancelled( this, args );
                return args.Handled;
            }
            return false;
        }
        #endregion // ColorSelectionCancelled Event


        #region Events
        #region ultraColorPicker1_BeforeDropDown
        private void ultraColorPicker1_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancel the drop down. we use a color picker only to take advantage of
            // its editing capabilities.
            //
            e.Cancel = true;
        }
        #endregion // ultraColorPicker1_BeforeDropDown

        #region colorSelector1_ColorClicked
        private void colorSelector1_ColorClicked(object sender, EventArgs e)
        {
            ColorSelector src = sender as ColorSelector;
            this.OnColorSelectionCommitted(src.SelectedForeColor);
        }
        #endregion // colorSelector1_ColorClicked

        #region listView_MouseDown
        private void colorSelector1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                ColorSelector src = sender as ColorSelector;
                this.OnColorSelectionCommitted(src.SelectedForeColor);
            }
        }
        
        private void listView_MouseDown(object sender, MouseEventArgs e)
		{
            UltraListView src = sender as UltraListView;
            UIElement elementUnderCursor = src.UIElement.ElementFromPoint(new Point(e.X, e.Y));
            if (elementUnderCursor == null)
                return;

            UltraListViewItem item = elementUnderCursor.GetContext(typeof(UltraListViewItem)) as UltraListViewItem;
            if (item == null)
                return;

			this.OnColorSelectionCommitted((Color)item.Tag);
		}
		#endregion // listView_MouseDown

		#region listView_KeyPress
		private void listView_KeyPress(object sender, KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				UltraListView src = sender as UltraListView;
				if(src.SelectedItems.Count == 0)
					return;
				UltraListViewItem item = src.SelectedItems[0];
				this.OnColorSelectionCommitted((Color)item.Tag);
			}
		}
		#endregion // listView_KeyPress

		#region listView_KeyDown
		private void listView_KeyDown(object sender, KeyEventArgs e)
		{
            UltraListView src = sender as UltraListView;
            if (src.Items.Count > 0 && src.SelectedItems.Count == 0)
            {
                UltraListViewItem firstItem = null;

                if (e.KeyCode == Keys.Down)
                    firstItem = src.Items[0];
                else if (e.KeyCode == Keys.Up)
                    firstItem = src.Items[src.Items.Count - 1];

                if (firstItem != null)
                {
                    src.ActiveItem = firstItem;
                    src.PerformAction(UltraListViewAction.SelectItem, false, false);
                }
            }
		}
		#endregion // listView_KeyDown

		#region btnTransparent_Click
		private void btnTransparent_Click(object sender, EventArgs e)
		{
			this.OnColorSelectionCommitted(Color.Transparent);
		}
		#endregion // btnTransparent_Click

        #region btnCustomColorChooser_Click
        private void btnCustomColorChooser_Click(object sender, EventArgs e)
        {
            Color color = Utils.GetActualColor(this.Color);
			this.colorSelector1.ShowColorChooserDialog( true, color );
		}
		#endregion // btnCustomColorChooser_Click

		#region ultraTabControl1_SelectedTabChanged
		private void ultraTabControl1_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
            this.SelectFirstControlOnTab();
        }
		#endregion // ultraTabControl1_SelectedTabChanged

		#region ultraTabControl1_Enter
		private void ultraTabControl1_Enter(object sender, EventArgs e)
        {
            this.SelectFirstControlOnTab();
		}
		#endregion // ultraTabControl1_Enter

		#region ultraColorPicker1_KeyPress
		private void ultraColorPicker1_KeyPress(object sender, KeyPressEventArgs e)
		{
            UltraColorPicker src = sender as UltraColorPicker;
            if(e.KeyChar == '\r')
				this.OnColorSelectionCommitted(src.Color);
		}
		#endregion // ultraColorPicker1_KeyPress

		#region btnDefault_Click
		private void btnDefault_Click(object sender, EventArgs e)
		{
			this.OnColorSelectionCommitted(Color.Empty);
        }
		#endregion // btnDefault_Click

		#region lblEyeDropper_MouseMove
		private void lblEyeDropper_MouseMove(object sender, MouseEventArgs e)
		{
			if (this.lblEyeDropper.Capture)
            {
                Bitmap bmp = Infragistics.Win.Utilities.CaptureScreen(new Rectangle(Control.MousePosition, new Size(1, 1)));
                if (bmp != null)
                {
                    Color pixelColor = bmp.GetPixel(0, 0);
                    bmp.Dispose();
                    this.Color = pixelColor;
                }
            }

			
		}
		#endregion // lblEyeDropper_MouseMove

		#region lblEyeDropper_MouseDown
		private void lblEyeDropper_MouseDown(object sender, MouseEventArgs e)
		{
			// set the cursor to eyedropper
			this.Cursor = this.eyeDropper;
		}
		#endregion // lblEyeDropper_MouseDown

		#region lblEyeDropper_MouseUp
		private void lblEyeDropper_MouseUp(object sender, MouseEventArgs e)
		{
			// set the cursor back to the default
			this.Cursor = Cursors.Default;

			// add the color to the Custom tab
			this.colorSelector1.AddColorToPalette(this.Color);

			// select and close the dialog
			this.OnColorSelectionCommitted(this.Color);
		}
		#endregion // lblEyeDropper_MouseUp
		#endregion //Events

        
    }
}
