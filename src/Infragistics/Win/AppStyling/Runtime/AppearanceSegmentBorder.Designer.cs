namespace Infragistics.Win.AppStyling.Runtime
{
    partial class AppearanceSegmentBorder
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppearanceSegmentBorder));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this._tcsddBorderPlaceHolder = new System.Windows.Forms.Panel();
            this._tcsddBorder3DPlaceHolder = new System.Windows.Forms.Panel();
            this._eddAlphaPlaceholder = new System.Windows.Forms.Panel();
            this.lblBorder = new Infragistics.Win.Misc.UltraLabel();
            this.lblBorder3D = new Infragistics.Win.Misc.UltraLabel();
            this.lblAlpha = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this._tcsddBorder2PlaceHolder = new System.Windows.Forms.Panel();
            this.lblBorder2 = new Infragistics.Win.Misc.UltraLabel();
            this.btnSwapColors = new Infragistics.Win.Misc.UltraButton();
            this.inboxControlStyler1 = new AppStyling.Runtime.InboxControlStyler(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).BeginInit();
            this.SuspendLayout();
            // 
            // _tcsddBorderPlaceHolder
            // 
            this._tcsddBorderPlaceHolder.Location = new System.Drawing.Point(40, 9);
            this._tcsddBorderPlaceHolder.Name = "_tcsddBorderPlaceHolder";
            this._tcsddBorderPlaceHolder.Size = new System.Drawing.Size(39, 26);
            this.inboxControlStyler1.SetStyleSettings(this._tcsddBorderPlaceHolder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.Default));
            this._tcsddBorderPlaceHolder.TabIndex = 3;
            // 
            // _tcsddBorder3DPlaceHolder
            // 
            this._tcsddBorder3DPlaceHolder.Location = new System.Drawing.Point(40, 97);
            this._tcsddBorder3DPlaceHolder.Name = "_tcsddBorder3DPlaceHolder";
            this._tcsddBorder3DPlaceHolder.Size = new System.Drawing.Size(39, 26);
            this.inboxControlStyler1.SetStyleSettings(this._tcsddBorder3DPlaceHolder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.Default));
            this._tcsddBorder3DPlaceHolder.TabIndex = 4;
            // 
            // _eddAlphaPlaceholder
            // 
            this._eddAlphaPlaceholder.Location = new System.Drawing.Point(59, 144);
            this._eddAlphaPlaceholder.Name = "_eddAlphaPlaceholder";
            this._eddAlphaPlaceholder.Size = new System.Drawing.Size(39, 26);
            this.inboxControlStyler1.SetStyleSettings(this._eddAlphaPlaceholder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.Default));
            this._eddAlphaPlaceholder.TabIndex = 20;
            // 
            // lblBorder
            // 
            appearance64.BackColor = System.Drawing.Color.Transparent;
            appearance64.TextHAlignAsString = "Center";
            this.lblBorder.Appearance = appearance64;
            this.lblBorder.Location = new System.Drawing.Point(28, 30);
            this.lblBorder.Name = "lblBorder";
            this.lblBorder.Size = new System.Drawing.Size(58, 16);
            this.lblBorder.TabIndex = 47;
            this.lblBorder.Text = "Border";
            // 
            // lblBorder3D
            // 
            appearance62.BackColor = System.Drawing.Color.Transparent;
            appearance62.TextHAlignAsString = "Center";
            this.lblBorder3D.Appearance = appearance62;
            this.lblBorder3D.Location = new System.Drawing.Point(5, 118);
            this.lblBorder3D.Name = "lblBorder3D";
            this.lblBorder3D.Size = new System.Drawing.Size(103, 18);
            this.lblBorder3D.TabIndex = 46;
            this.lblBorder3D.Text = "Border 3D";
            // 
            // lblAlpha
            // 
            appearance65.BackColor = System.Drawing.Color.Transparent;
            appearance65.TextHAlignAsString = "Right";
            this.lblAlpha.Appearance = appearance65;
            this.lblAlpha.Location = new System.Drawing.Point(5, 146);
            this.lblAlpha.Name = "lblAlpha";
            this.lblAlpha.Size = new System.Drawing.Size(50, 18);
            this.lblAlpha.TabIndex = 48;
            this.lblAlpha.Text = "Alpha:";
            // 
            // ultraLabel1
            // 
            appearance66.BackColor = System.Drawing.Color.White;
            this.ultraLabel1.Appearance = appearance66;
            this.ultraLabel1.Location = new System.Drawing.Point(5, 138);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(103, 2);
            this.ultraLabel1.TabIndex = 54;
            this.helpProvider1.HelpNamespace = "AppStylistForWindowsForms.chm";
            // 
            // _tcsddBorder2PlaceHolder
            // 
            this._tcsddBorder2PlaceHolder.Location = new System.Drawing.Point(40, 50);
            this._tcsddBorder2PlaceHolder.Name = "_tcsddBorder2PlaceHolder";
            this._tcsddBorder2PlaceHolder.Size = new System.Drawing.Size(39, 26);
            this.inboxControlStyler1.SetStyleSettings(this._tcsddBorder2PlaceHolder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.Default));
            this._tcsddBorder2PlaceHolder.TabIndex = 55;
            // 
            // lblBorder2
            // 
            appearance.BackColor = System.Drawing.Color.Transparent;
            appearance.TextHAlignAsString = "Center";
            this.lblBorder2.Appearance = appearance;
            this.lblBorder2.Location = new System.Drawing.Point(28, 71);
            this.lblBorder2.Name = "lblBorder2";
            this.lblBorder2.Size = new System.Drawing.Size(58, 16);
            this.lblBorder2.TabIndex = 56;
            this.lblBorder2.Text = "Border2";
            // 
            // btnSwapColors
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            appearance1.BorderColor = System.Drawing.Color.Transparent;
            appearance1.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance6.ImageBackground")));
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.btnSwapColors.Appearance = appearance1;
            this.btnSwapColors.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance2.BorderColor = System.Drawing.Color.Transparent;
            appearance2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSwapColors.HotTrackAppearance = appearance2;
            this.btnSwapColors.Location = new System.Drawing.Point(86, 37);
            this.btnSwapColors.Name = "btnSwapColors";
            appearance3.BorderColor = System.Drawing.Color.Transparent;
            this.btnSwapColors.PressedAppearance = appearance3;
            this.btnSwapColors.ShowFocusRect = false;
            this.btnSwapColors.ShowOutline = false;
            this.btnSwapColors.Size = new System.Drawing.Size(16, 16);
            this.btnSwapColors.TabIndex = 57;
            this.btnSwapColors.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.btnSwapColors.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.btnSwapColors.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.btnSwapColors.Click += new System.EventHandler(this.btnSwapColors_Click);
            // 
            // AppearanceSegmentBorder
            // 
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.btnSwapColors);
            this.Controls.Add(this._tcsddBorder2PlaceHolder);
            this.Controls.Add(this.lblBorder2);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.lblAlpha);
            this.Controls.Add(this._eddAlphaPlaceholder);
            this.Controls.Add(this._tcsddBorder3DPlaceHolder);
            this.Controls.Add(this._tcsddBorderPlaceHolder);
            this.Controls.Add(this.lblBorder);
            this.Controls.Add(this.lblBorder3D);
            this.helpProvider1.SetHelpKeyword(this, "AppStyling_Border_Pane.html");
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Name = "AppearanceSegmentBorder";
            this.helpProvider1.SetShowHelp(this, true);
            this.Size = new System.Drawing.Size(113, 169);
            this.inboxControlStyler1.SetStyleSettings(this, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.Default));
            ((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel _tcsddBorderPlaceHolder;
        private System.Windows.Forms.Panel _eddAlphaPlaceholder;
        private System.Windows.Forms.Panel _tcsddBorder3DPlaceHolder;
        private Infragistics.Win.Misc.UltraLabel lblBorder;
        private Infragistics.Win.Misc.UltraLabel lblBorder3D;
        private Infragistics.Win.Misc.UltraLabel lblAlpha;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.Panel _tcsddBorder2PlaceHolder;
        private Infragistics.Win.Misc.UltraLabel lblBorder2;
        private Infragistics.Win.Misc.UltraButton btnSwapColors;
        private InboxControlStyler inboxControlStyler1;
    }
}
