using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win.AppStyling.Runtime
{
	partial class AppearanceSegmentBackground
	{
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cboBackgroundStyle;
		private Panel _eddGradientStylePlaceHolder;
		private Panel _eddHatchStylePlaceHolder;
		private Panel _tcsddColor1PlaceHolder;
		private Panel _tcsddColor2PlaceHolder;
		private Panel _tcsddDisabledColor2PlaceHolder;
		private Panel _tcsddDisabledColor1PlaceHolder;
		private Panel _eddBackColorAlphaPlaceholder;
		private OpenFileDialog openFileDialog1;
		private Infragistics.Win.Misc.UltraButton btnSwapColors;
		private Infragistics.Win.Misc.UltraButton btnSwapColorsDisabled;
		private Infragistics.Win.Misc.UltraGroupBox grpBackgroundImage;
		private Infragistics.Win.Misc.UltraButton btnImageBackgroundStretchMargins;
		private Panel _eddImageAlphaPlaceholder;
		private Panel _eddImagePlaceHolder;
		private Panel _eddImageDisabledPlaceHolder;
		private Panel _eddBackgroundOriginPlaceHolder;
		private Panel _eddBackgroundStylePlaceHolder;
		private Infragistics.Win.Misc.UltraLabel lblMargins;
		private Infragistics.Win.Misc.UltraLabel lblImageAlpha;
		private Infragistics.Win.Misc.UltraLabel lblImage;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.Misc.UltraLabel lblOrigin;
		private Infragistics.Win.Misc.UltraLabel lblLayoutMode;
		private Infragistics.Win.Misc.UltraLabel lblDisabledImage;
		private Infragistics.Win.Misc.UltraLabel lblBackgroundImage;
		private Infragistics.Win.Misc.UltraLabel lblAlpha;
		private Infragistics.Win.Misc.UltraLabel lblDisabled;
		private HelpProvider helpProvider1;
		private InboxControlStyler inboxControlStyler1;

		private Panel _eddBackGradientAlignmentPlaceHolder;

		private System.ComponentModel.IContainer components;

		#region Dispose

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				this.UnHookEvents();
				
				if( components != null )
					components.Dispose();
			}

			base.Dispose( disposing );
		}

		#endregion

		#region InitializeComponent

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppearanceSegmentBackground));
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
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
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			this.cboBackgroundStyle = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this._eddGradientStylePlaceHolder = new System.Windows.Forms.Panel();
			this._tcsddColor1PlaceHolder = new System.Windows.Forms.Panel();
			this._tcsddColor2PlaceHolder = new System.Windows.Forms.Panel();
			this._eddHatchStylePlaceHolder = new System.Windows.Forms.Panel();
			this._tcsddDisabledColor2PlaceHolder = new System.Windows.Forms.Panel();
			this._tcsddDisabledColor1PlaceHolder = new System.Windows.Forms.Panel();
			this._eddBackColorAlphaPlaceholder = new System.Windows.Forms.Panel();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.btnSwapColors = new Infragistics.Win.Misc.UltraButton();
			this.btnSwapColorsDisabled = new Infragistics.Win.Misc.UltraButton();
			this.grpBackgroundImage = new Infragistics.Win.Misc.UltraGroupBox();
			this._eddImageDisabledPlaceHolder = new System.Windows.Forms.Panel();
			this._eddImagePlaceHolder = new System.Windows.Forms.Panel();
			this.lblOrigin = new Infragistics.Win.Misc.UltraLabel();
			this.lblLayoutMode = new Infragistics.Win.Misc.UltraLabel();
			this.lblImage = new Infragistics.Win.Misc.UltraLabel();
			this.btnImageBackgroundStretchMargins = new Infragistics.Win.Misc.UltraButton();
			this._eddImageAlphaPlaceholder = new System.Windows.Forms.Panel();
			this._eddBackgroundOriginPlaceHolder = new System.Windows.Forms.Panel();
			this._eddBackgroundStylePlaceHolder = new System.Windows.Forms.Panel();
			this.lblDisabledImage = new Infragistics.Win.Misc.UltraLabel();
			this.lblMargins = new Infragistics.Win.Misc.UltraLabel();
			this.lblImageAlpha = new Infragistics.Win.Misc.UltraLabel();
			this.lblBackgroundImage = new Infragistics.Win.Misc.UltraLabel();
			this.lblAlpha = new Infragistics.Win.Misc.UltraLabel();
			this.lblDisabled = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.inboxControlStyler1 = new Infragistics.Win.AppStyling.Runtime.InboxControlStyler(this.components);
			this._eddBackGradientAlignmentPlaceHolder = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.cboBackgroundStyle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpBackgroundImage)).BeginInit();
			this.grpBackgroundImage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).BeginInit();
			this.SuspendLayout();
			// 
			// cboBackgroundStyle
			// 
			this.cboBackgroundStyle.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
			this.cboBackgroundStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cboBackgroundStyle.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.cboBackgroundStyle.Location = new System.Drawing.Point(6, 8);
			this.cboBackgroundStyle.Name = "cboBackgroundStyle";
			this.cboBackgroundStyle.Size = new System.Drawing.Size(96, 22);
			this.cboBackgroundStyle.TabIndex = 1;
			this.cboBackgroundStyle.ValueChanged += new System.EventHandler(this.cboBackgroundStyle_ValueChanged);
			// 
			// _eddGradientStylePlaceHolder
			// 
			this._eddGradientStylePlaceHolder.Location = new System.Drawing.Point(193, 9);
			this._eddGradientStylePlaceHolder.Name = "_eddGradientStylePlaceHolder";
			this._eddGradientStylePlaceHolder.Size = new System.Drawing.Size(39, 26);
			inboxControlStyler1.SetStyleSettings(this._eddGradientStylePlaceHolder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this._eddGradientStylePlaceHolder.TabIndex = 2;
			// 
			// _tcsddColor1PlaceHolder
			// 
			this._tcsddColor1PlaceHolder.Location = new System.Drawing.Point(103, 9);
			this._tcsddColor1PlaceHolder.Name = "_tcsddColor1PlaceHolder";
			this._tcsddColor1PlaceHolder.Size = new System.Drawing.Size(39, 26);
			inboxControlStyler1.SetStyleSettings(this._tcsddColor1PlaceHolder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this._tcsddColor1PlaceHolder.TabIndex = 3;
			// 
			// _tcsddColor2PlaceHolder
			// 
			this._tcsddColor2PlaceHolder.Location = new System.Drawing.Point(137, 9);
			this._tcsddColor2PlaceHolder.Name = "_tcsddColor2PlaceHolder";
			this._tcsddColor2PlaceHolder.Size = new System.Drawing.Size(39, 26);
			inboxControlStyler1.SetStyleSettings(this._tcsddColor2PlaceHolder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this._tcsddColor2PlaceHolder.TabIndex = 4;
			// 
			// _eddHatchStylePlaceHolder
			// 
			this._eddHatchStylePlaceHolder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(73)))), ((int)(((byte)(119)))));
			this._eddHatchStylePlaceHolder.Location = new System.Drawing.Point(193, 9);
			this._eddHatchStylePlaceHolder.Name = "_eddHatchStylePlaceHolder";
			this._eddHatchStylePlaceHolder.Size = new System.Drawing.Size(39, 26);
			inboxControlStyler1.SetStyleSettings(this._eddHatchStylePlaceHolder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this._eddHatchStylePlaceHolder.TabIndex = 5;
			// 
			// _tcsddDisabledColor2PlaceHolder
			// 
			this._tcsddDisabledColor2PlaceHolder.Location = new System.Drawing.Point(98, 144);
			this._tcsddDisabledColor2PlaceHolder.Name = "_tcsddDisabledColor2PlaceHolder";
			this._tcsddDisabledColor2PlaceHolder.Size = new System.Drawing.Size(39, 26);
			inboxControlStyler1.SetStyleSettings(this._tcsddDisabledColor2PlaceHolder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this._tcsddDisabledColor2PlaceHolder.TabIndex = 18;
			// 
			// _tcsddDisabledColor1PlaceHolder
			// 
			this._tcsddDisabledColor1PlaceHolder.Location = new System.Drawing.Point(64, 144);
			this._tcsddDisabledColor1PlaceHolder.Name = "_tcsddDisabledColor1PlaceHolder";
			this._tcsddDisabledColor1PlaceHolder.Size = new System.Drawing.Size(39, 26);
			inboxControlStyler1.SetStyleSettings(this._tcsddDisabledColor1PlaceHolder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this._tcsddDisabledColor1PlaceHolder.TabIndex = 17;
			// 
			// _eddBackColorAlphaPlaceholder
			// 
			this._eddBackColorAlphaPlaceholder.Location = new System.Drawing.Point(225, 144);
			this._eddBackColorAlphaPlaceholder.Name = "_eddBackColorAlphaPlaceholder";
			this._eddBackColorAlphaPlaceholder.Size = new System.Drawing.Size(39, 26);
			inboxControlStyler1.SetStyleSettings(this._eddBackColorAlphaPlaceholder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this._eddBackColorAlphaPlaceholder.TabIndex = 20;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = resources.GetString("openFileDialog1.Filter");
			this.openFileDialog1.Title = "Open";
			// 
			// btnSwapColors
			// 
			appearance1.BackColor = System.Drawing.Color.Transparent;
			appearance1.BorderColor = System.Drawing.Color.Transparent;
			appearance1.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance1.ImageBackground")));
			appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.btnSwapColors.Appearance = appearance1;
			this.btnSwapColors.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			appearance2.BorderColor = System.Drawing.Color.Transparent;
			appearance2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnSwapColors.HotTrackAppearance = appearance2;
			this.btnSwapColors.Location = new System.Drawing.Point(172, 12);
			this.btnSwapColors.Name = "btnSwapColors";
			appearance3.BorderColor = System.Drawing.Color.Transparent;
			this.btnSwapColors.PressedAppearance = appearance3;
			this.btnSwapColors.ShowFocusRect = false;
			this.btnSwapColors.ShowOutline = false;
			this.btnSwapColors.Size = new System.Drawing.Size(16, 16);
			this.btnSwapColors.TabIndex = 29;
			this.btnSwapColors.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.btnSwapColors.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
			this.btnSwapColors.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.btnSwapColors.Click += new System.EventHandler(this.btnSwapColors_Click);
			// 
			// btnSwapColorsDisabled
			// 
			appearance4.BackColor = System.Drawing.Color.Transparent;
			appearance4.BorderColor = System.Drawing.Color.Transparent;
			appearance4.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance4.ImageBackground")));
			appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance4.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.btnSwapColorsDisabled.Appearance = appearance4;
			this.btnSwapColorsDisabled.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			appearance5.BorderColor = System.Drawing.Color.Transparent;
			appearance5.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnSwapColorsDisabled.HotTrackAppearance = appearance5;
			this.btnSwapColorsDisabled.Location = new System.Drawing.Point(134, 147);
			this.btnSwapColorsDisabled.Name = "btnSwapColorsDisabled";
			appearance6.BorderColor = System.Drawing.Color.Transparent;
			this.btnSwapColorsDisabled.PressedAppearance = appearance6;
			this.btnSwapColorsDisabled.ShowFocusRect = false;
			this.btnSwapColorsDisabled.ShowOutline = false;
			this.btnSwapColorsDisabled.Size = new System.Drawing.Size(16, 16);
			this.btnSwapColorsDisabled.TabIndex = 30;
			this.btnSwapColorsDisabled.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.btnSwapColorsDisabled.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
			this.btnSwapColorsDisabled.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.btnSwapColorsDisabled.Click += new System.EventHandler(this.btnSwapColorsDisabled_Click);
			// 
			// grpBackgroundImage
			// 
			appearance7.BackColor = System.Drawing.Color.Transparent;
			appearance7.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance7.ImageBackground")));
			appearance7.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 21, 6, 6);
			appearance7.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			this.grpBackgroundImage.Appearance = appearance7;
			this.grpBackgroundImage.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
			this.grpBackgroundImage.Controls.Add(this._eddImageDisabledPlaceHolder);
			this.grpBackgroundImage.Controls.Add(this._eddImagePlaceHolder);
			this.grpBackgroundImage.Controls.Add(this.lblOrigin);
			this.grpBackgroundImage.Controls.Add(this.lblLayoutMode);
			this.grpBackgroundImage.Controls.Add(this.lblImage);
			this.grpBackgroundImage.Controls.Add(this.btnImageBackgroundStretchMargins);
			this.grpBackgroundImage.Controls.Add(this._eddImageAlphaPlaceholder);
			this.grpBackgroundImage.Controls.Add(this._eddBackgroundOriginPlaceHolder);
			this.grpBackgroundImage.Controls.Add(this._eddBackgroundStylePlaceHolder);
			this.grpBackgroundImage.Controls.Add(this.lblDisabledImage);
			this.grpBackgroundImage.Controls.Add(this.lblMargins);
			this.grpBackgroundImage.Controls.Add(this.lblImageAlpha);
			this.grpBackgroundImage.Controls.Add(this.lblBackgroundImage);
			this.grpBackgroundImage.Location = new System.Drawing.Point(5, 29);
			this.grpBackgroundImage.Name = "grpBackgroundImage";
			this.grpBackgroundImage.Size = new System.Drawing.Size(259, 104);
			this.grpBackgroundImage.TabIndex = 32;
			// 
			// _eddImageDisabledPlaceHolder
			// 
			this._eddImageDisabledPlaceHolder.Location = new System.Drawing.Point(83, 21);
			this._eddImageDisabledPlaceHolder.Name = "_eddImageDisabledPlaceHolder";
			this._eddImageDisabledPlaceHolder.Size = new System.Drawing.Size(34, 26);
			inboxControlStyler1.SetStyleSettings(this._eddImageDisabledPlaceHolder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this._eddImageDisabledPlaceHolder.TabIndex = 36;
			// 
			// _eddImagePlaceHolder
			// 
			this._eddImagePlaceHolder.Location = new System.Drawing.Point(15, 21);
			this._eddImagePlaceHolder.Name = "_eddImagePlaceHolder";
			this._eddImagePlaceHolder.Size = new System.Drawing.Size(39, 26);
			inboxControlStyler1.SetStyleSettings(this._eddImagePlaceHolder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this._eddImagePlaceHolder.TabIndex = 31;
			// 
			// lblOrigin
			// 
			appearance8.BackColor = System.Drawing.Color.Transparent;
			appearance8.TextHAlignAsString = "Right";
			this.lblOrigin.Appearance = appearance8;
			this.lblOrigin.Location = new System.Drawing.Point(138, 79);
			this.lblOrigin.Name = "lblOrigin";
			this.lblOrigin.Size = new System.Drawing.Size(80, 22);
			this.lblOrigin.TabIndex = 44;
			this.lblOrigin.Text = "Origin:";
			// 
			// lblLayoutMode
			// 
			appearance9.BackColor = System.Drawing.Color.Transparent;
			appearance9.TextHAlignAsString = "Right";
			this.lblLayoutMode.Appearance = appearance9;
			this.lblLayoutMode.Location = new System.Drawing.Point(116, 22);
			this.lblLayoutMode.Name = "lblLayoutMode";
			this.lblLayoutMode.Size = new System.Drawing.Size(102, 23);
			this.lblLayoutMode.TabIndex = 42;
			this.lblLayoutMode.Text = "Layout Mode:";
			// 
			// lblImage
			// 
			appearance10.BackColor = System.Drawing.Color.Transparent;
			appearance10.TextHAlignAsString = "Center";
			this.lblImage.Appearance = appearance10;
			this.lblImage.Location = new System.Drawing.Point(4, 42);
			this.lblImage.Name = "lblImage";
			this.lblImage.Size = new System.Drawing.Size(61, 16);
			this.lblImage.TabIndex = 37;
			this.lblImage.Text = "Image";
			// 
			// btnImageBackgroundStretchMargins
			// 
			appearance11.BorderColor = System.Drawing.Color.Transparent;
			appearance11.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance11.ImageBackground")));
			appearance11.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance11.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.btnImageBackgroundStretchMargins.Appearance = appearance11;
			this.btnImageBackgroundStretchMargins.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			appearance12.BorderColor = System.Drawing.Color.Transparent;
			appearance12.Cursor = System.Windows.Forms.Cursors.Hand;
			appearance12.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance12.ImageBackground")));
			this.btnImageBackgroundStretchMargins.HotTrackAppearance = appearance12;
			this.btnImageBackgroundStretchMargins.Location = new System.Drawing.Point(220, 50);
			this.btnImageBackgroundStretchMargins.Name = "btnImageBackgroundStretchMargins";
			appearance13.BorderColor = System.Drawing.Color.Transparent;
			this.btnImageBackgroundStretchMargins.PressedAppearance = appearance13;
			this.btnImageBackgroundStretchMargins.ShowFocusRect = false;
			this.btnImageBackgroundStretchMargins.ShowOutline = false;
			this.btnImageBackgroundStretchMargins.Size = new System.Drawing.Size(35, 20);
			this.btnImageBackgroundStretchMargins.TabIndex = 33;
			this.btnImageBackgroundStretchMargins.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.btnImageBackgroundStretchMargins.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
			this.btnImageBackgroundStretchMargins.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.btnImageBackgroundStretchMargins.Click += new System.EventHandler(this.btnImageBackgroundStretchMargins_Click);
			// 
			// _eddImageAlphaPlaceholder
			// 
			this._eddImageAlphaPlaceholder.Location = new System.Drawing.Point(83, 78);
			this._eddImageAlphaPlaceholder.Name = "_eddImageAlphaPlaceholder";
			this._eddImageAlphaPlaceholder.Size = new System.Drawing.Size(34, 23);
			inboxControlStyler1.SetStyleSettings(this._eddImageAlphaPlaceholder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this._eddImageAlphaPlaceholder.TabIndex = 32;
			// 
			// _eddBackgroundOriginPlaceHolder
			// 
			this._eddBackgroundOriginPlaceHolder.Location = new System.Drawing.Point(220, 78);
			this._eddBackgroundOriginPlaceHolder.Name = "_eddBackgroundOriginPlaceHolder";
			this._eddBackgroundOriginPlaceHolder.Size = new System.Drawing.Size(39, 23);
			inboxControlStyler1.SetStyleSettings(this._eddBackgroundOriginPlaceHolder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this._eddBackgroundOriginPlaceHolder.TabIndex = 30;
			// 
			// _eddBackgroundStylePlaceHolder
			// 
			this._eddBackgroundStylePlaceHolder.Location = new System.Drawing.Point(220, 21);
			this._eddBackgroundStylePlaceHolder.Name = "_eddBackgroundStylePlaceHolder";
			this._eddBackgroundStylePlaceHolder.Size = new System.Drawing.Size(39, 26);
			inboxControlStyler1.SetStyleSettings(this._eddBackgroundStylePlaceHolder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this._eddBackgroundStylePlaceHolder.TabIndex = 29;
			// 
			// lblDisabledImage
			// 
			appearance14.BackColor = System.Drawing.Color.Transparent;
			appearance14.TextHAlignAsString = "Center";
			this.lblDisabledImage.Appearance = appearance14;
			this.lblDisabledImage.Location = new System.Drawing.Point(65, 42);
			this.lblDisabledImage.Name = "lblDisabledImage";
			this.lblDisabledImage.Size = new System.Drawing.Size(64, 30);
			this.lblDisabledImage.TabIndex = 45;
			this.lblDisabledImage.Text = "Disabled Image";
			// 
			// lblMargins
			// 
			appearance15.BackColor = System.Drawing.Color.Transparent;
			appearance15.TextHAlignAsString = "Right";
			this.lblMargins.Appearance = appearance15;
			this.lblMargins.Location = new System.Drawing.Point(138, 51);
			this.lblMargins.Name = "lblMargins";
			this.lblMargins.Size = new System.Drawing.Size(80, 23);
			this.lblMargins.TabIndex = 43;
			this.lblMargins.Text = "Margins:";
			// 
			// lblImageAlpha
			// 
			appearance16.BackColor = System.Drawing.Color.Transparent;
			appearance16.TextHAlignAsString = "Right";
			this.lblImageAlpha.Appearance = appearance16;
			this.lblImageAlpha.Location = new System.Drawing.Point(-5, 80);
			this.lblImageAlpha.Name = "lblImageAlpha";
			this.lblImageAlpha.Size = new System.Drawing.Size(86, 21);
			this.lblImageAlpha.TabIndex = 40;
			this.lblImageAlpha.Text = "Image Alpha:";
			// 
			// lblBackgroundImage
			// 
			appearance17.BackColor = System.Drawing.Color.Transparent;
			appearance17.TextHAlignAsString = "Left";
			this.lblBackgroundImage.Appearance = appearance17;
			this.lblBackgroundImage.Location = new System.Drawing.Point(0, 2);
			this.lblBackgroundImage.Name = "lblBackgroundImage";
			this.lblBackgroundImage.Size = new System.Drawing.Size(109, 18);
			this.lblBackgroundImage.TabIndex = 49;
			this.lblBackgroundImage.Text = "Background Image";
			// 
			// lblAlpha
			// 
			appearance18.BackColor = System.Drawing.Color.Transparent;
			appearance18.TextHAlignAsString = "Right";
			this.lblAlpha.Appearance = appearance18;
			this.lblAlpha.Location = new System.Drawing.Point(175, 146);
			this.lblAlpha.Name = "lblAlpha";
			this.lblAlpha.Size = new System.Drawing.Size(48, 28);
			this.lblAlpha.TabIndex = 45;
			this.lblAlpha.Text = "Alpha:";
			// 
			// lblDisabled
			// 
			appearance19.BackColor = System.Drawing.Color.Transparent;
			appearance19.TextHAlignAsString = "Right";
			this.lblDisabled.Appearance = appearance19;
			this.lblDisabled.Location = new System.Drawing.Point(5, 146);
			this.lblDisabled.Name = "lblDisabled";
			this.lblDisabled.Size = new System.Drawing.Size(58, 18);
			this.lblDisabled.TabIndex = 46;
			this.lblDisabled.Text = "Disabled:";
			// 
			// ultraLabel1
			// 
			appearance20.BackColor = System.Drawing.Color.White;
			this.ultraLabel1.Appearance = appearance20;
			this.ultraLabel1.Location = new System.Drawing.Point(5, 138);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(259, 2);
			this.ultraLabel1.TabIndex = 55;
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = "AppStylistForWindowsForms.chm";
			// 
			// _eddBackGradientAlignmentPlaceHolder
			// 
			this._eddBackGradientAlignmentPlaceHolder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(73)))), ((int)(((byte)(119)))));
			this._eddBackGradientAlignmentPlaceHolder.Location = new System.Drawing.Point(227, 9);
			this._eddBackGradientAlignmentPlaceHolder.Name = "_eddBackGradientAlignmentPlaceHolder";
			this._eddBackGradientAlignmentPlaceHolder.Size = new System.Drawing.Size(39, 26);
			inboxControlStyler1.SetStyleSettings(this._eddBackGradientAlignmentPlaceHolder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this._eddBackGradientAlignmentPlaceHolder.TabIndex = 56;
			// 
			// AppearanceSegmentBackground
			// 
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this._eddGradientStylePlaceHolder);
			this.Controls.Add(this._eddBackGradientAlignmentPlaceHolder);
			this.Controls.Add(this.ultraLabel1);
			this.Controls.Add(this.lblDisabled);
			this.Controls.Add(this.lblAlpha);
			this.Controls.Add(this.btnSwapColorsDisabled);
			this.Controls.Add(this.btnSwapColors);
			this.Controls.Add(this._eddBackColorAlphaPlaceholder);
			this.Controls.Add(this._tcsddDisabledColor2PlaceHolder);
			this.Controls.Add(this._tcsddDisabledColor1PlaceHolder);
			this.Controls.Add(this._eddHatchStylePlaceHolder);
			this.Controls.Add(this._tcsddColor2PlaceHolder);
			this.Controls.Add(this._tcsddColor1PlaceHolder);
			this.Controls.Add(this.cboBackgroundStyle);
			this.Controls.Add(this.grpBackgroundImage);
			this.helpProvider1.SetHelpKeyword(this, "AppStyling_Background_Pane.html");
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "AppearanceSegmentBackground";
			this.helpProvider1.SetShowHelp(this, true);
			this.Size = new System.Drawing.Size(269, 169);
			inboxControlStyler1.SetStyleSettings(this, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			((System.ComponentModel.ISupportInitialize)(this.cboBackgroundStyle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpBackgroundImage)).EndInit();
			this.grpBackgroundImage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

	}
}
