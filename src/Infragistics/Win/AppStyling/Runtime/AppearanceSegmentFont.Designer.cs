using System;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;
using System.ComponentModel;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraMessageBox;
using Infragistics.Win.AppStyling;
using Infragistics.Shared;

namespace Infragistics.Win.AppStyling.Runtime
{
	[ToolboxItem(false)]
	internal class AppearanceSegmentFont : Infragistics.Win.AppStyling.Runtime.AppearanceEditorSegmentBase
	{
		#region Member Vars

		private System.Windows.Forms.Panel _tcsddForeColorPlaceHolder;
		private System.Windows.Forms.Panel _tcsddDisabledForeColorPlaceHolder;
		private System.Windows.Forms.Panel _eddBackColorAlphaPlaceholder;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cboFontSize;
		private System.Windows.Forms.Panel _eddBoldPlaceholder;
		private System.Windows.Forms.Panel _eddItalicPlaceholder;
		private System.Windows.Forms.Panel _eddUnderlinePlaceholder;
		private System.Windows.Forms.Panel _eddStrikeoutPlaceholder;
		private System.Windows.Forms.Panel _eddVAlignPlaceholder;
		private System.Windows.Forms.Panel _eddHAlignPlaceholder;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cboFontName;
		private Infragistics.Win.Misc.UltraLabel lblDisabled;
		private Infragistics.Win.Misc.UltraLabel lblAlpha;
		private Infragistics.Win.Misc.UltraGroupBox grpBackgroundImage;
		private Infragistics.Win.Misc.UltraLabel lblTextTrimming;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cboTextTrimming;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private Infragistics.Win.AppStyling.Runtime.InboxControlStyler inboxControlStyler1;
		private System.ComponentModel.IContainer components;

		private static string[] fontNameList = null;
		private static float[] fontSizes = null;

		private EnumDropDown			eddBold;
		private EnumDropDown			eddItalic;
		private EnumDropDown			eddUnderline;
		private EnumDropDown			eddStrikeout;
		private EnumDropDown            eddVAlign;
		private EnumDropDown            eddHAlign;
		private EnumDropDown            eddAlpha;

		private TabbedColorSelectorDropDown     tcsddForeColor;
		private TabbedColorSelectorDropDown     tcsddDisabledForeColor;

		#endregion //Member Vars

		#region Constructor
		
		public AppearanceSegmentFont()
		{
			// This call is required by the designer.
			InitializeComponent();

			this.InitializeUI();
		}

		#endregion //Constructor

		#region Destructor

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				this.UnHookEvents();

				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}
		#endregion //Destructor


		#region Designer Generated Code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppearanceSegmentFont));
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			this._tcsddForeColorPlaceHolder = new System.Windows.Forms.Panel();
			this._tcsddDisabledForeColorPlaceHolder = new System.Windows.Forms.Panel();
			this._eddBackColorAlphaPlaceholder = new System.Windows.Forms.Panel();
			this.cboFontSize = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this._eddBoldPlaceholder = new System.Windows.Forms.Panel();
			this._eddItalicPlaceholder = new System.Windows.Forms.Panel();
			this._eddUnderlinePlaceholder = new System.Windows.Forms.Panel();
			this._eddStrikeoutPlaceholder = new System.Windows.Forms.Panel();
			this._eddVAlignPlaceholder = new System.Windows.Forms.Panel();
			this._eddHAlignPlaceholder = new System.Windows.Forms.Panel();
			this.cboFontName = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.lblDisabled = new Infragistics.Win.Misc.UltraLabel();
			this.lblAlpha = new Infragistics.Win.Misc.UltraLabel();
			this.grpBackgroundImage = new Infragistics.Win.Misc.UltraGroupBox();
			this.cboTextTrimming = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.lblTextTrimming = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.inboxControlStyler1 = new Infragistics.Win.AppStyling.Runtime.InboxControlStyler(this.components);
			((System.ComponentModel.ISupportInitialize)(this.cboFontSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboFontName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpBackgroundImage)).BeginInit();
			this.grpBackgroundImage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cboTextTrimming)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).BeginInit();
			this.SuspendLayout();
			// 
			// _tcsddForeColorPlaceHolder
			// 
			this._tcsddForeColorPlaceHolder.Location = new System.Drawing.Point(210, 9);
			this._tcsddForeColorPlaceHolder.Name = "_tcsddForeColorPlaceHolder";
			this._tcsddForeColorPlaceHolder.Size = new System.Drawing.Size(39, 26);
			this.inboxControlStyler1.SetStyleSettings(this._tcsddForeColorPlaceHolder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this._tcsddForeColorPlaceHolder.TabIndex = 3;
			// 
			// _tcsddDisabledForeColorPlaceHolder
			// 
			this._tcsddDisabledForeColorPlaceHolder.Location = new System.Drawing.Point(64, 144);
			this._tcsddDisabledForeColorPlaceHolder.Name = "_tcsddDisabledForeColorPlaceHolder";
			this._tcsddDisabledForeColorPlaceHolder.Size = new System.Drawing.Size(39, 26);
			this.inboxControlStyler1.SetStyleSettings(this._tcsddDisabledForeColorPlaceHolder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this._tcsddDisabledForeColorPlaceHolder.TabIndex = 17;
			// 
			// _eddBackColorAlphaPlaceholder
			// 
			this._eddBackColorAlphaPlaceholder.Location = new System.Drawing.Point(210, 144);
			this._eddBackColorAlphaPlaceholder.Name = "_eddBackColorAlphaPlaceholder";
			this._eddBackColorAlphaPlaceholder.Size = new System.Drawing.Size(39, 26);
			this.inboxControlStyler1.SetStyleSettings(this._eddBackColorAlphaPlaceholder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this._eddBackColorAlphaPlaceholder.TabIndex = 20;
			// 
			// cboFontSize
			// 
			this.cboFontSize.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
			this.cboFontSize.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.cboFontSize.Location = new System.Drawing.Point(136, 8);
			this.cboFontSize.Name = "cboFontSize";
			this.cboFontSize.NullText = "(Default)";
			this.cboFontSize.Size = new System.Drawing.Size(72, 22);
			this.cboFontSize.TabIndex = 24;
			this.cboFontSize.Text = "(Default)";
			// 
			// _eddBoldPlaceholder
			// 
			this._eddBoldPlaceholder.Location = new System.Drawing.Point(8, 40);
			this._eddBoldPlaceholder.Name = "_eddBoldPlaceholder";
			this._eddBoldPlaceholder.Size = new System.Drawing.Size(39, 26);
			this.inboxControlStyler1.SetStyleSettings(this._eddBoldPlaceholder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this._eddBoldPlaceholder.TabIndex = 25;
			// 
			// _eddItalicPlaceholder
			// 
			this._eddItalicPlaceholder.Location = new System.Drawing.Point(42, 40);
			this._eddItalicPlaceholder.Name = "_eddItalicPlaceholder";
			this._eddItalicPlaceholder.Size = new System.Drawing.Size(39, 26);
			this.inboxControlStyler1.SetStyleSettings(this._eddItalicPlaceholder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this._eddItalicPlaceholder.TabIndex = 26;
			// 
			// _eddUnderlinePlaceholder
			// 
			this._eddUnderlinePlaceholder.Location = new System.Drawing.Point(76, 40);
			this._eddUnderlinePlaceholder.Name = "_eddUnderlinePlaceholder";
			this._eddUnderlinePlaceholder.Size = new System.Drawing.Size(39, 26);
			this.inboxControlStyler1.SetStyleSettings(this._eddUnderlinePlaceholder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this._eddUnderlinePlaceholder.TabIndex = 27;
			// 
			// _eddStrikeoutPlaceholder
			// 
			this._eddStrikeoutPlaceholder.Location = new System.Drawing.Point(110, 40);
			this._eddStrikeoutPlaceholder.Name = "_eddStrikeoutPlaceholder";
			this._eddStrikeoutPlaceholder.Size = new System.Drawing.Size(39, 26);
			this.inboxControlStyler1.SetStyleSettings(this._eddStrikeoutPlaceholder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this._eddStrikeoutPlaceholder.TabIndex = 28;
			// 
			// _eddVAlignPlaceholder
			// 
			this._eddVAlignPlaceholder.Location = new System.Drawing.Point(176, 40);
			this._eddVAlignPlaceholder.Name = "_eddVAlignPlaceholder";
			this._eddVAlignPlaceholder.Size = new System.Drawing.Size(39, 26);
			this.inboxControlStyler1.SetStyleSettings(this._eddVAlignPlaceholder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this._eddVAlignPlaceholder.TabIndex = 30;
			// 
			// _eddHAlignPlaceholder
			// 
			this._eddHAlignPlaceholder.Location = new System.Drawing.Point(210, 40);
			this._eddHAlignPlaceholder.Name = "_eddHAlignPlaceholder";
			this._eddHAlignPlaceholder.Size = new System.Drawing.Size(39, 26);
			this.inboxControlStyler1.SetStyleSettings(this._eddHAlignPlaceholder, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this._eddHAlignPlaceholder.TabIndex = 31;
			// 
			// cboFontName
			// 
			this.cboFontName.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			this.cboFontName.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
			this.cboFontName.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cboFontName.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.cboFontName.HasMRUList = true;
			this.cboFontName.Location = new System.Drawing.Point(8, 8);
			this.cboFontName.Name = "cboFontName";
			this.cboFontName.Size = new System.Drawing.Size(120, 22);
			this.cboFontName.TabIndex = 32;
			// 
			// lblDisabled
			// 
			appearance1.BackColor = System.Drawing.Color.Transparent;
			appearance1.TextHAlignAsString = "Right";
			this.lblDisabled.Appearance = appearance1;
			this.lblDisabled.Location = new System.Drawing.Point(2, 146);
			this.lblDisabled.Name = "lblDisabled";
			this.lblDisabled.Size = new System.Drawing.Size(58, 18);
			this.lblDisabled.TabIndex = 48;
			this.lblDisabled.Text = "Disabled:";
			// 
			// lblAlpha
			// 
			appearance2.BackColor = System.Drawing.Color.Transparent;
			appearance2.TextHAlignAsString = "Right";
			this.lblAlpha.Appearance = appearance2;
			this.lblAlpha.Location = new System.Drawing.Point(160, 146);
			this.lblAlpha.Name = "lblAlpha";
			this.lblAlpha.Size = new System.Drawing.Size(48, 28);
			this.lblAlpha.TabIndex = 47;
			this.lblAlpha.Text = "Alpha:";
			// 
			// grpBackgroundImage
			// 
			appearance3.BackColor = System.Drawing.Color.Transparent;
			appearance3.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance3.ImageBackground")));
			appearance3.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 21, 6, 6);
			appearance3.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			this.grpBackgroundImage.Appearance = appearance3;
			this.grpBackgroundImage.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
			this.grpBackgroundImage.Controls.Add(this.cboTextTrimming);
			this.grpBackgroundImage.Controls.Add(this.lblTextTrimming);
			this.grpBackgroundImage.Location = new System.Drawing.Point(5, 71);
			this.grpBackgroundImage.Name = "grpBackgroundImage";
			this.grpBackgroundImage.Size = new System.Drawing.Size(239, 62);
			this.grpBackgroundImage.TabIndex = 49;
			// 
			// cboTextTrimming
			// 
			this.cboTextTrimming.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
			this.cboTextTrimming.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cboTextTrimming.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.cboTextTrimming.Location = new System.Drawing.Point(11, 28);
			this.cboTextTrimming.Name = "cboTextTrimming";
			this.cboTextTrimming.Size = new System.Drawing.Size(152, 22);
			this.cboTextTrimming.TabIndex = 50;
			// 
			// lblTextTrimming
			// 
			appearance4.BackColor = System.Drawing.Color.Transparent;
			appearance4.TextHAlignAsString = "Left";
			this.lblTextTrimming.Appearance = appearance4;
			this.lblTextTrimming.Location = new System.Drawing.Point(0, 2);
			this.lblTextTrimming.Name = "lblTextTrimming";
			this.lblTextTrimming.Size = new System.Drawing.Size(109, 18);
			this.lblTextTrimming.TabIndex = 49;
			this.lblTextTrimming.Text = "Text Trimming";
			// 
			// ultraLabel1
			// 
			appearance5.BackColor = System.Drawing.Color.White;
			this.ultraLabel1.Appearance = appearance5;
			this.ultraLabel1.Location = new System.Drawing.Point(5, 138);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(239, 2);
			this.ultraLabel1.TabIndex = 54;
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = "AppStylistForWindowsForms.chm";
			// 
			// this
			// 
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.ultraLabel1);
			this.Controls.Add(this.grpBackgroundImage);
			this.Controls.Add(this.lblDisabled);
			this.Controls.Add(this.lblAlpha);
			this.Controls.Add(this.cboFontName);
			this.Controls.Add(this._eddHAlignPlaceholder);
			this.Controls.Add(this._eddVAlignPlaceholder);
			this.Controls.Add(this._eddStrikeoutPlaceholder);
			this.Controls.Add(this._eddUnderlinePlaceholder);
			this.Controls.Add(this._eddItalicPlaceholder);
			this.Controls.Add(this._eddBoldPlaceholder);
			this.Controls.Add(this.cboFontSize);
			this.Controls.Add(this._eddBackColorAlphaPlaceholder);
			this.Controls.Add(this._tcsddDisabledForeColorPlaceHolder);
			this.Controls.Add(this._tcsddForeColorPlaceHolder);
			this.helpProvider1.SetHelpKeyword(this, "AppStyling_Font_Pane.html");
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "AppearanceSegmentFont";
			this.helpProvider1.SetShowHelp(this, true);
			this.Size = new System.Drawing.Size(249, 169);
			this.inboxControlStyler1.SetStyleSettings(this, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			((System.ComponentModel.ISupportInitialize)(this.cboFontSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboFontName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpBackgroundImage)).EndInit();
			this.grpBackgroundImage.ResumeLayout(false);
			this.grpBackgroundImage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cboTextTrimming)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion //Designer Generated Code

		#region Private Methods

		private void InitializeUI()
		{
			this.inboxControlStyler1.DefaultStyleLibraryName = "AppStylistDesignerStyleLibrary";
			this.eddAlpha = new EnumDropDown();
			this.eddAlpha.FillFromEnum( Alpha.Default );

			Infragistics.Win.AppStyling.Runtime.Utils.ReplacePlaceHolderControl( this._eddBackColorAlphaPlaceholder, this.eddAlpha );

			this.eddBold = new EnumDropDown();
			this.eddBold.EnumImageContext = EnumImageContext.Bold;
			this.eddBold.FillFromEnum( Infragistics.Win.DefaultableBoolean.Default );

			Infragistics.Win.AppStyling.Runtime.Utils.ReplacePlaceHolderControl( this._eddBoldPlaceholder, this.eddBold );

			this.eddItalic = new EnumDropDown();
			this.eddItalic.EnumImageContext = EnumImageContext.Italic;
			this.eddItalic.FillFromEnum( Infragistics.Win.DefaultableBoolean.Default );

			Infragistics.Win.AppStyling.Runtime.Utils.ReplacePlaceHolderControl( this._eddItalicPlaceholder, this.eddItalic );

			this.eddUnderline = new EnumDropDown();
			this.eddUnderline.EnumImageContext = EnumImageContext.Underline;
			this.eddUnderline.FillFromEnum( Infragistics.Win.DefaultableBoolean.Default );

			Infragistics.Win.AppStyling.Runtime.Utils.ReplacePlaceHolderControl( this._eddUnderlinePlaceholder, this.eddUnderline );

			this.eddStrikeout = new EnumDropDown();
			this.eddStrikeout.EnumImageContext = EnumImageContext.Strikeout;
			this.eddStrikeout.FillFromEnum( Infragistics.Win.DefaultableBoolean.Default );

			Infragistics.Win.AppStyling.Runtime.Utils.ReplacePlaceHolderControl( this._eddStrikeoutPlaceholder, this.eddStrikeout );

			this.eddVAlign = new EnumDropDown();
			this.eddVAlign.FillFromEnum( VAlign.Default );

			Infragistics.Win.AppStyling.Runtime.Utils.ReplacePlaceHolderControl( this._eddVAlignPlaceholder, this.eddVAlign );

			this.eddHAlign = new EnumDropDown();
			this.eddHAlign.FillFromEnum( HAlign.Default );

			Infragistics.Win.AppStyling.Runtime.Utils.ReplacePlaceHolderControl( this._eddHAlignPlaceholder, this.eddHAlign );

			this.tcsddForeColor = new TabbedColorSelectorDropDown();
			Infragistics.Win.AppStyling.Runtime.Utils.ReplacePlaceHolderControl( this._tcsddForeColorPlaceHolder, this.tcsddForeColor );

			this.tcsddDisabledForeColor = new TabbedColorSelectorDropDown();
			Infragistics.Win.AppStyling.Runtime.Utils.ReplacePlaceHolderControl( this._tcsddDisabledForeColorPlaceHolder, this.tcsddDisabledForeColor );

			this.cboFontName.Items.Clear();
			this.cboFontName.Items.Add( null, Infragistics.Win.AppStyling.Runtime.LocalizedStrings.DefaultFontString );

			string[] fontNames = FontNameList;
			foreach( string name in fontNames )
			{
				this.cboFontName.Items.Add( name );
			}

			this.cboFontSize.Items.Clear();
			this.cboFontSize.Items.Add( 0f, Infragistics.Win.AppStyling.Runtime.LocalizedStrings.DefaultFontSizeString );

			float[] fontSizes = AppearanceSegmentFont.FontSizes;
			foreach( float size in fontSizes )
			{
				this.cboFontSize.Items.Add( size, size.ToString() );
			}

			Infragistics.Win.AppStyling.Runtime.Utils.FillComboFromEnum( this.cboTextTrimming, Infragistics.Win.TextTrimming.Default );

			this.HookEvents();
		}

		private void HookEvents()
		{
			this.cboFontSize.Validating									+= new System.ComponentModel.CancelEventHandler( this.cboFontSize_Validating );
			this.cboFontSize.AfterCloseUp								+= new System.EventHandler( this.cboFontSize_AfterCloseUp );
			this.cboFontSize.KeyUp										+= new System.Windows.Forms.KeyEventHandler( this.cboFontSize_KeyUp );
			this.cboTextTrimming.ValueChanged							+= new System.EventHandler( this.cboTextTrimming_ValueChanged );

			this.cboFontName.ValueChanged								+= new System.EventHandler( this.cboFontName_ValueChanged );

			this.tcsddForeColor.ColorChanged							+= new Infragistics.Win.AppStyling.Runtime.ColorChangedEventHandler( this.tcsddForeColor_ColorChanged );
			this.tcsddDisabledForeColor.ColorChanged					+= new Infragistics.Win.AppStyling.Runtime.ColorChangedEventHandler( this.tcsddDisabledForeColor_ColorChanged );

			this.eddAlpha.ValueChanged									+= new EventHandler( this.eddAlpha_ValueChanged );
			this.eddBold.ValueChanged									+= new EventHandler( this.eddBold_ValueChanged );
			this.eddItalic.ValueChanged									+= new EventHandler( this.eddItalic_ValueChanged );
			this.eddUnderline.ValueChanged								+= new EventHandler( this.eddUnderline_ValueChanged );
			this.eddStrikeout.ValueChanged								+= new EventHandler( this.eddStrikeout_ValueChanged );
			this.eddVAlign.ValueChanged									+= new EventHandler( this.eddVAlign_ValueChanged );
			this.eddHAlign.ValueChanged									+= new EventHandler( this.eddHAlign_ValueChanged );
		}

		private void UnHookEvents()
		{
			this.cboFontSize.Validating									-= new System.ComponentModel.CancelEventHandler( this.cboFontSize_Validating );
			this.cboFontSize.AfterCloseUp								-= new System.EventHandler( this.cboFontSize_AfterCloseUp );
			this.cboFontSize.KeyUp										-= new System.Windows.Forms.KeyEventHandler( this.cboFontSize_KeyUp );

			this.tcsddForeColor.ColorChanged							-= new Infragistics.Win.AppStyling.Runtime.ColorChangedEventHandler( this.tcsddForeColor_ColorChanged );
			this.tcsddDisabledForeColor.ColorChanged					-= new Infragistics.Win.AppStyling.Runtime.ColorChangedEventHandler( this.tcsddDisabledForeColor_ColorChanged );

			this.eddAlpha.ValueChanged									-= new EventHandler( this.eddAlpha_ValueChanged );
			this.eddBold.ValueChanged									-= new EventHandler( this.eddBold_ValueChanged );
			this.eddItalic.ValueChanged									-= new EventHandler( this.eddItalic_ValueChanged );
			this.eddUnderline.ValueChanged								-= new EventHandler( this.eddUnderline_ValueChanged );
			this.eddStrikeout.ValueChanged								-= new EventHandler( this.eddStrikeout_ValueChanged );
			this.eddVAlign.ValueChanged									-= new EventHandler( this.eddVAlign_ValueChanged );
			this.eddHAlign.ValueChanged									-= new EventHandler( this.eddHAlign_ValueChanged );
		}

		internal static string[] FontNameList
		{
			get
			{
				if( AppearanceSegmentFont.fontNameList == null )
				{
					ArrayList fontNameList = new ArrayList( 50 );

					System.Drawing.Text.InstalledFontCollection fonts = new System.Drawing.Text.InstalledFontCollection();
					foreach( FontFamily family in fonts.Families )
					{
						fontNameList.Add( family.Name );
					}

					fontNameList.Sort();

					AppearanceSegmentFont.fontNameList = fontNameList.ToArray( typeof( string ) ) as string[];
				}

				return AppearanceSegmentFont.fontNameList;
			}
		}

		private static float[] FontSizes
		{
			get
			{
				if( AppearanceSegmentFont.fontSizes == null )
				{
					AppearanceSegmentFont.fontSizes = new float[] { 8f, 9f, 10f, 11f, 12f, 14f, 16f, 18f, 20f, 22f, 24f, 26f, 28f, 36f, 48f, 72f };
				}
				return AppearanceSegmentFont.fontSizes;
			}
		}

		#endregion //Private Methods

		#region Protected Methods

		internal override void LocalizeStrings()
		{
			base.LocalizeStrings();

			this.lblDisabled.Text									= SR.GetString( "PropertyEditor_FontChunk_Disabled_Label" );
			this.lblAlpha.Text										= SR.GetString( "PropertyEditor_FontChunk_Alpha_Label" );
			this.lblTextTrimming.Text								= SR.GetString( "PropertyEditor_FontChunk_TextTrimming_Label" );
		}

		internal override void OnAppStylistSupportChanged()
		{
			this.helpProvider1.HelpNamespace						= this.AppStylistSupport.HelpFileName;
		}

		#endregion //Protected Methods
		#region Overrides

		#region SetBoundsCore
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			base.SetBoundsCore( x, y, 253, 169, specified );
		}
		#endregion //SetBoundsCore

		#region ResetUI

		protected override void ResetUI()
		{
			base.ResetUI();

			// now set our values
			//
			this.cboFontName.Value = null;
			this.cboFontSize.Value = null;
			this.eddBold.Value = DefaultableBoolean.Default;	
			this.eddItalic.Value = DefaultableBoolean.Default;	
			this.eddUnderline.Value = DefaultableBoolean.Default;
			this.eddStrikeout.Value = DefaultableBoolean.Default;
			this.eddVAlign.Value = VAlign.Default;
			this.eddHAlign.Value = HAlign.Default;
			this.eddAlpha.Value = Alpha.Default;

			this.tcsddForeColor.Color = Color.Empty;
			this.tcsddDisabledForeColor.Color = Color.Empty;
		}

		#endregion //ResetUI

		#region PopulateUI

		protected override void PopulateUI()
		{
			base.PopulateUI ();

			if ( null == this.Appearance ) 
				return;


			FontData fontData = this.Appearance.FontData;

			// now set our values
			//
			this.cboFontName.Value				= fontData.Name;
			this.cboFontSize.Value				= fontData.SizeInPoints;
			this.eddBold.Value					= fontData.Bold;	
			this.eddItalic.Value				= fontData.Italic;	
			this.eddUnderline.Value				= fontData.Underline;
			this.eddStrikeout.Value				= fontData.Strikeout;
			this.eddVAlign.Value				= this.Appearance.TextVAlign;
			this.eddHAlign.Value				= this.Appearance.TextHAlign;
			this.eddAlpha.Value					= this.Appearance.ForegroundAlpha;
			this.cboTextTrimming.Value			= this.Appearance.TextTrimming;

			this.tcsddForeColor.Color			= this.Appearance.ForeColor;
			this.tcsddDisabledForeColor.Color	= this.Appearance.ForeColorDisabled;
		}

		#endregion //PopulateUI
		#region DefaultText

		protected override string DefaultText
		{
			get
			{
				return LocalizedStrings.PropertyEditor_FontChunk_Title;
			}
		}

		#endregion //DefaultText
		#endregion //Overrides

		#region RequestFontPropChange

		internal bool RequestFontPropChange( string propertyName, object newValue )
		{
			if ( SendPropChangeRequests	&& this.Appearance != null )
			{
				return this.RequestPropChange( this.Appearance.FontData, propertyName, newValue );
			}
			return true;
		}

		#endregion //RequestFontPropChange

		#region SetFontSize

		private void SetFontSize( object newValue, bool showError, bool revertValue )
		{
			UltraComboEditor combo			= this.cboFontSize;

			float size						= -1f;
			try
			{
				if ( newValue is string && LocalizedStrings.DefaultFontSizeString == (string)newValue )
				{
					size					= 0f;
				}
				else if( newValue is float )
				{
					size					= (float)newValue;
				}
				else
				{
					size					= Convert.ToSingle( newValue );
				}
			}
			catch{}

			bool result						= false;

			if ( size != -1f )
			{
				result						= this.RequestFontPropChange( "SizeInPoints", size );
			}

			if ( result == false && this.Appearance != null )
			{
				if ( showError )
				{
					UltraMessageBoxInfo infoMessageBox	= new UltraMessageBoxInfo();
					try
					{
						infoMessageBox.Owner			= this;
						infoMessageBox.Text				= LocalizedStrings.FontSizeInvalid_Dialog_Text;
						this.AppStylistSupport.UltraMessageBoxManager.ShowMessageBox( infoMessageBox );
					}
					finally
					{
						if ( infoMessageBox != null )
							((System.IDisposable)(infoMessageBox)).Dispose();
					}
				}

				if ( revertValue )
				{
					combo.Value				= this.Appearance.FontData.SizeInPoints;
				}
			}
		}

		#endregion //SetFontSize

		#region Event Handlers

		#region tcsddForeColor_ColorChanged
		private void tcsddForeColor_ColorChanged(object sender, ColorSelectionCommittedEventArgs e)
		{
			TabbedColorSelectorDropDown tcsd						= sender as TabbedColorSelectorDropDown;
			this.RequestPropChange( "ForeColor", tcsd.Color );
		}
		#endregion //tcsddForeColor_ColorChanged

		#region tcsddDisabledForeColor_ColorChanged
		private void tcsddDisabledForeColor_ColorChanged(object sender, ColorSelectionCommittedEventArgs e)
		{
			TabbedColorSelectorDropDown tcsd						= sender as TabbedColorSelectorDropDown;
			this.RequestPropChange( "ForeColorDisabled", tcsd.Color );
		}
		#endregion //tcsddDisabledForeColor_ColorChanged

		#region eddAlpha_ValueChanged
		private void eddAlpha_ValueChanged(object sender, EventArgs e)
		{
			EnumDropDown eddAlpha					= sender as EnumDropDown;
			this.RequestPropChange( "ForegroundAlpha", eddAlpha.Value );
		}
		#endregion //eddAlpha_ValueChanged

		#region eddBold_ValueChanged
		private void eddBold_ValueChanged(object sender, EventArgs e)
		{
			EnumDropDown eddBold					= sender as EnumDropDown;
			this.RequestFontPropChange( "Bold", eddBold.Value );
		}
		#endregion //eddBold_ValueChanged

		#region eddItalic_ValueChanged
		private void eddItalic_ValueChanged(object sender, EventArgs e)
		{
			EnumDropDown eddItalic					= sender as EnumDropDown;
			this.RequestFontPropChange( "Italic", eddItalic.Value );
		}
		#endregion //eddItalic_ValueChanged

		#region eddUnderline_ValueChanged
		private void eddUnderline_ValueChanged(object sender, EventArgs e)
		{
			EnumDropDown eddUnderline					= sender as EnumDropDown;
			this.RequestFontPropChange( "Underline", eddUnderline.Value );
		}
		#endregion //eddUnderline_ValueChanged

		#region eddStrikeout_ValueChanged
		private void eddStrikeout_ValueChanged(object sender, EventArgs e)
		{
			EnumDropDown eddStrikeout					= sender as EnumDropDown;
			this.RequestFontPropChange( "Strikeout", eddStrikeout.Value );
		}
		#endregion //eddStrikeout_ValueChanged

		#region eddVAlign_ValueChanged
		private void eddVAlign_ValueChanged(object sender, EventArgs e)
		{
			EnumDropDown eddVAlign					= sender as EnumDropDown;
			this.RequestPropChange( "TextVAlign", eddVAlign.Value );
		}
		#endregion //eddVAlign_ValueChanged

		#region eddHAlign_ValueChanged
		private void eddHAlign_ValueChanged(object sender, EventArgs e)
		{
			EnumDropDown eddHAlign					= sender as EnumDropDown;

			RequestPropChange( "TextHAlign", eddHAlign.Value );
		}
		#endregion //eddHAlign_ValueChanged

		#region cboFontName_ValueChanged
		private void cboFontName_ValueChanged(object sender, EventArgs e)
		{
			UltraComboEditor combo						= sender as UltraComboEditor;
			this.RequestFontPropChange( "Name", combo.Value );
		}
		#endregion //cboFontName_ValueChanged

		#region cboFontSize_Validating
		private void cboFontSize_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			UltraComboEditor combo						= sender as UltraComboEditor;
			this.SetFontSize( combo.Value, false, true );
		}
		#endregion //cboFontSize_Validating

		#region cboFontSize_AfterCloseUp
		private void cboFontSize_AfterCloseUp(object sender, EventArgs e)
		{
			UltraComboEditor combo						= sender as UltraComboEditor;
			this.SetFontSize( combo.Value, true, true );
		}
		#endregion //cboFontSize_AfterCloseUp

		#region cboFontSize_KeyUp
		private void cboFontSize_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ( e.KeyCode == Keys.Return )
			{
				UltraComboEditor combo						= sender as UltraComboEditor;
				this.SetFontSize( combo.Value, true, false );
			}
		}
		#endregion //cboFontSize_KeyUp

		#region cboTextTrimming_ValueChanged
		private void cboTextTrimming_ValueChanged(object sender, EventArgs e)
		{
			UltraComboEditor cboTextTrimming						= sender as UltraComboEditor;
			this.RequestPropChange( "TextTrimming", cboTextTrimming.Value );
		}
		#endregion //cboTextTrimming_ValueChanged

		#endregion //Event Handlers
	}
}
