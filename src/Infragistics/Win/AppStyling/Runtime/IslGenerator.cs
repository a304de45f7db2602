/*
 * Drives a theme-generation screen: a settings pane (IslGeneratorInfo) sits on the left and a
 * preview pane on the right. When the settings raise ThemeInfoChanged, a 500 ms timer is
 * restarted, so only the last change in a burst reaches UpdatePreview. UpdatePreview loads the
 * chosen template ISL into a fresh ApplicationStyleLibrary. It recolors resources, role states,
 * component styles and shared objects using the hue and saturation of each color category's
 * selector, then publishes the result to StyleManager under a fixed library name. Pane settings
 * round-trip through a saved Hashtable, and reloading them runs with suspendUpdates set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Xsl;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Summary description for IslGenerator.
	/// </summary>
	internal class IslGenerator : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Name under which the recolored library is registered with StyleManager by UpdatePreview
		/// and cleared by ResetPreview.
		/// </summary>
		internal const string THEMED_PREVIEW_STYLELIBRARY_NAME = "Themed Preview";
		private System.Windows.Forms.Panel pnlPreviewArea;
		private Infragistics.Win.Misc.UltraGroupBox ugbPreview;
		private System.Windows.Forms.Panel _previewPlaceHolder;
		private System.Windows.Forms.Panel pnlPreviewTitle;
		private Infragistics.Win.Misc.UltraLabel lblPreview;
		private System.Windows.Forms.Panel pnlThemeInfo;
		private System.Windows.Forms.Panel _tliPlaceHolder;
		private System.Windows.Forms.Timer tmrPreviewRefresh;
		private System.Windows.Forms.Splitter splitter1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Passed to the info pane in InitializeUI, which runs from the constructor, so it must be
		/// set before that call.
		/// </summary>
		private AppStylistSupport appStylistSupport;
		private IslGeneratorInfo islGeneratorInfo;
		private IslGeneratorPreview islGeneratorPreview;
		/// <summary>
		/// Replaced by a new instance on every UpdatePreview; it holds the most recently previewed
		/// theme.
		/// </summary>
		private ApplicationStyleLibrary applicationStyleLibrary;
		/// <summary>
		/// Cached by UIRoleNamesFlatList on first read and not rebuilt afterwards.
		/// </summary>
		private string[] uiRoleNamesFlatList;
		private string templateFolder;
		private string paletteFolder;
		/// <summary>
		/// Snapshot from islGeneratorInfo.SaveSettings, fed back through LoadSettings in
		/// InitializeIslGeneratorInfo.
		/// </summary>
		private System.Collections.Hashtable savedSettingsTable;
		/// <summary>
		/// True only while saved settings are being loaded, so change events raised then do not
		/// schedule a preview refresh.
		/// </summary>
		private bool suspendUpdates;
		internal IslGenerator( AppStylistSupport appStylistSupport )
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Stored before InitializeUI, which reads it through the AppStylistSupport property.
			this.appStylistSupport = appStylistSupport;
			InitializeUI();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Detaches from islGeneratorInfo before the designer components are disposed.
				UnHookEvents();
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IslGenerator));
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance ultraLabelAppearance1 = new Infragistics.Win.Appearance();
			this.pnlThemeInfo = new System.Windows.Forms.Panel();
			this._tliPlaceHolder = new System.Windows.Forms.Panel();
			this.pnlPreviewArea = new System.Windows.Forms.Panel();
			this.ugbPreview = new Infragistics.Win.Misc.UltraGroupBox();
			this._previewPlaceHolder = new System.Windows.Forms.Panel();
			this.pnlPreviewTitle = new System.Windows.Forms.Panel();
			this.lblPreview = new Infragistics.Win.Misc.UltraLabel();
			this.tmrPreviewRefresh = new System.Windows.Forms.Timer(this.components);
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pnlThemeInfo.SuspendLayout();
			this.pnlPreviewArea.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ugbPreview)).BeginInit();
			this.ugbPreview.SuspendLayout();
			this.pnlPreviewTitle.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlThemeInfo
			// 
			this.pnlThemeInfo.Controls.Add(this._tliPlaceHolder);
			this.pnlThemeInfo.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlThemeInfo.Location = new System.Drawing.Point(0, 0);
			this.pnlThemeInfo.Name = "pnlThemeInfo";
			this.pnlThemeInfo.Size = new System.Drawing.Size(424, 470);
			this.pnlThemeInfo.TabIndex = 30;
			// 
			// _tliPlaceHolder
			// 
			this._tliPlaceHolder.Dock = System.Windows.Forms.DockStyle.Left;
			this._tliPlaceHolder.Location = new System.Drawing.Point(0, 0);
			this._tliPlaceHolder.Name = "_tliPlaceHolder";
			this._tliPlaceHolder.Size = new System.Drawing.Size(424, 470);
			this._tliPlaceHolder.TabIndex = 31;
			// 
			// pnlPreviewArea
			// 
			this.pnlPreviewArea.Controls.Add(this.ugbPreview);
			this.pnlPreviewArea.Controls.Add(this.pnlPreviewTitle);
			this.pnlPreviewArea.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlPreviewArea.Location = new System.Drawing.Point(424, 0);
			this.pnlPreviewArea.Name = "pnlPreviewArea";
			this.pnlPreviewArea.Size = new System.Drawing.Size(424, 470);
			this.pnlPreviewArea.TabIndex = 32;
			// 
			// ugbPreview
			// 
			appearance1.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance1.ImageBackground")));
			appearance1.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 75, 0, 0);
			appearance1.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			this.ugbPreview.Appearance = appearance1;
			this.ugbPreview.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
			this.ugbPreview.Controls.Add(this._previewPlaceHolder);
			this.ugbPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			appearance2.BackColor = System.Drawing.Color.Red;
			this.ugbPreview.HeaderAppearance = appearance2;
			this.ugbPreview.HeaderPosition = Infragistics.Win.Misc.GroupBoxHeaderPosition.BottomOnBorder;
			this.ugbPreview.Location = new System.Drawing.Point(0, 36);
			this.ugbPreview.Name = "ugbPreview";
			this.ugbPreview.Size = new System.Drawing.Size(424, 434);
			this.ugbPreview.TabIndex = 31;
			// 
			// _previewPlaceHolder
			// 
			this._previewPlaceHolder.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right);
			this._previewPlaceHolder.BackColor = System.Drawing.Color.Lime;
			this._previewPlaceHolder.Location = new System.Drawing.Point(20, 21);
			this._previewPlaceHolder.Name = "_previewPlaceHolder";
			this._previewPlaceHolder.Size = new System.Drawing.Size(384, 394);
			this._previewPlaceHolder.TabIndex = 32;
			// 
			// pnlPreviewTitle
			// 
			this.pnlPreviewTitle.BackColor = System.Drawing.Color.Firebrick;
			this.pnlPreviewTitle.Controls.Add(this.lblPreview);
			this.pnlPreviewTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlPreviewTitle.Location = new System.Drawing.Point(0, 0);
			this.pnlPreviewTitle.Name = "pnlPreviewTitle";
			this.pnlPreviewTitle.Size = new System.Drawing.Size(424, 36);
			this.pnlPreviewTitle.TabIndex = 32;
			// 
			// lblPreview
			// 
			ultraLabelAppearance1.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
			ultraLabelAppearance1.FontData.SizeInPoints = 20F;
			ultraLabelAppearance1.ForeColor = System.Drawing.Color.White;
			ultraLabelAppearance1.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 0, 106, 28);
			ultraLabelAppearance1.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			ultraLabelAppearance1.TextHAlignAsString = "Right";
			ultraLabelAppearance1.TextVAlignAsString = "Middle";
			this.lblPreview.Appearance = ultraLabelAppearance1;
			this.lblPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblPreview.Location = new System.Drawing.Point(0, 0);
			this.lblPreview.Name = "lblPreview";
			this.lblPreview.Size = new System.Drawing.Size(424, 36);
			this.lblPreview.TabIndex = 0;
			this.lblPreview.Text = "preview";
			// 
			// tmrPreviewRefresh
			// 
			this.tmrPreviewRefresh.Interval = 500;
			this.tmrPreviewRefresh.Tick += new System.EventHandler(this.tmrPreviewRefresh_Tick);
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.splitter1.Location = new System.Drawing.Point(424, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(8, 470);
			this.splitter1.TabIndex = 33;
			this.splitter1.TabStop = false;
			// 
			// IslGenerator
			// 
			this.AllowDrop = true;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.pnlPreviewArea);
			this.Controls.Add(this.pnlThemeInfo);
			this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.Name = "IslGenerator";
			this.Size = new System.Drawing.Size(848, 470);
			this.Load += new System.EventHandler(this.IslGenerator_Load);
			this.pnlThemeInfo.ResumeLayout(false);
			this.pnlPreviewArea.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ugbPreview)).EndInit();
			this.ugbPreview.ResumeLayout(false);
			this.pnlPreviewTitle.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		internal void InitializeUI()
		{
			// info pane
			//
			this.islGeneratorInfo = new IslGeneratorInfo();
			this.islGeneratorInfo.AppStylistSupport = this.AppStylistSupport;
			this.islGeneratorInfo.Dock = DockStyle.Fill;

			// The info pane takes the place of the designer placeholder panel, and its events are
			// hooked only once it exists.
			Utils.ReplacePlaceHolderControl( this._tliPlaceHolder, this.islGeneratorInfo );
			HookEvents();
			AppStylingControlBase.DisableAllAppStyling( this );

			// preview pane
			//
			this.islGeneratorPreview = new IslGeneratorPreview();
			// The preview pane is swapped in only after DisableAllAppStyling has run on this
			// control.
			Utils.ReplacePlaceHolderControl( this._previewPlaceHolder, this.islGeneratorPreview );
		}


		/// <summary>
		/// Recolors one appearance in place; categories marked IsNone keep their colors.
		/// </summary>
		private void ColorizeRole( AppearanceSettings appearanceSettings )
		{
			ColorCategory colorCategory = appearanceSettings.ColorCategory;
			if ( colorCategory.IsNone )
				return;

			HueSatSelectorDropDown hueSatSelectorDropDown = this.islGeneratorInfo.GetHueSatSelectorDropDown( colorCategory );
			int hue = hueSatSelectorDropDown.Hue;
			float saturation = hueSatSelectorDropDown.Saturation;

			// only colorize properties that are set and can be colorized.
			//
			AppearanceBase appearance = appearanceSettings.Appearance;
			AppearancePropFlags flags = IslGeneratorDialog.GetColorizableAppearancePropFlags();
			// Only properties both colorizable and explicitly set survive this mask. For example,
			// if only ForeColor and Font are set, just ForeColor remains, so defaults are never
			// turned into explicit colors.
			flags &= appearance.NonDefaultSettings;
			
			// Each test passes when that single bit is present in flags. Colors go through
			// ModifyColor, and background images get a hue/saturation-adjusted bitmap copy.
			if ( ( (long) AppearancePropFlags.BackColor ) == ( (long) AppearancePropFlags.BackColor & (long) flags ) )
				appearance.BackColor = ModifyColor( appearance.BackColor, hue, saturation );

			if ( ( (long) AppearancePropFlags.BackColor2 ) == ( (long) AppearancePropFlags.BackColor2 & (long) flags ) )
				appearance.BackColor2 = ModifyColor( appearance.BackColor2, hue, saturation );
			
			if ( ( (long) AppearancePropFlags.BackColorDisabled ) == ( (long) AppearancePropFlags.BackColorDisabled & (long) flags ) )
				appearance.BackColorDisabled = ModifyColor( appearance.BackColorDisabled, hue, saturation );

			if ( ( (long) AppearancePropFlags.BackColorDisabled2 ) == ( (long) AppearancePropFlags.BackColorDisabled2 & (long) flags ) )
				appearance.BackColorDisabled2 = ModifyColor( appearance.BackColorDisabled2, hue, saturation );
			
			if ( ( (long) AppearancePropFlags.BorderColor ) == ( (long) AppearancePropFlags.BorderColor & (long) flags ) )
				appearance.BorderColor = ModifyColor( appearance.BorderColor, hue, saturation );

			if ( ( (long) AppearancePropFlags.BorderColor2 ) == ( (long) AppearancePropFlags.BorderColor2 & (long) flags ) )
				appearance.BorderColor2 = ModifyColor( appearance.BorderColor2, hue, saturation );

			if ( ( (long) AppearancePropFlags.BorderColor3DBase ) == ( (long) AppearancePropFlags.BorderColor3DBase & (long) flags ) )
				appearance.BorderColor3DBase = ModifyColor( appearance.BorderColor3DBase, hue, saturation );

			if ( ( (long) AppearancePropFlags.ForeColor ) == ( (long) AppearancePropFlags.ForeColor & (long) flags ) )
				appearance.ForeColor = ModifyColor( appearance.ForeColor, hue, saturation );
			
			if ( ( (long) AppearancePropFlags.ForeColorDisabled ) == ( (long) AppearancePropFlags.ForeColorDisabled & (long) flags ) )
				appearance.ForeColorDisabled = ModifyColor( appearance.ForeColorDisabled, hue, saturation );

			if ( ( (long) AppearancePropFlags.ImageBackground ) == ( (long) AppearancePropFlags.ImageBackground & (long) flags ) )
				appearance.ImageBackground = ImageManager.CreateAdjustedBitmap( appearance.ImageBackground, hue, saturation );
			
			if ( ( (long) AppearancePropFlags.ImageBackgroundDisabled ) == ( (long) AppearancePropFlags.ImageBackgroundDisabled & (long) flags ) )
				appearance.ImageBackgroundDisabled = ImageManager.CreateAdjustedBitmap( appearance.ImageBackgroundDisabled, hue, saturation );

		}
		

		/// <summary>
		/// Recolors custom properties. Each non-default property gets the selector for its own
		/// color category, and a property with no selector is skipped.
		/// </summary>
		private void ColorizeRole( CustomPropertyOwnerSettingsBase customPropertyOwnerSettingsBase )
		{
			CustomPropertyManager customPropertyManager = customPropertyOwnerSettingsBase.CustomProperties;
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties( customPropertyManager );
			foreach ( PropertyDescriptor myPropDescriptor in props )
			{
				if ( myPropDescriptor.ShouldSerializeValue( customPropertyManager ) )
				{
					ColorCategory colorCategory = customPropertyManager.GetColorCategory( myPropDescriptor.Name );
					HueSatSelectorDropDown hueSatSelectorDropDown = this.islGeneratorInfo.GetHueSatSelectorDropDown( colorCategory );
					if ( null == hueSatSelectorDropDown )
						continue;
					int hue = hueSatSelectorDropDown.Hue;
					float saturation = hueSatSelectorDropDown.Saturation;

					// Color values are rebuilt with ModifyColor. Bitmap values are replaced by an
					// adjusted copy, and a null bitmap is left as is.
					if ( myPropDescriptor.PropertyType.IsAssignableFrom( typeof( Color ) ) )
					{
						Color c = ModifyColor( (Color) myPropDescriptor.GetValue( customPropertyManager ), hue, saturation );
						myPropDescriptor.SetValue( customPropertyManager, c );
					}
					else if ( myPropDescriptor.PropertyType.IsAssignableFrom( typeof( Bitmap ) ) )
					{
						Bitmap b = myPropDescriptor.GetValue( customPropertyManager ) as Bitmap;
						if ( b != null )
						{
							Bitmap newBitmap = ImageManager.CreateAdjustedBitmap( b, hue, saturation );
						
							myPropDescriptor.SetValue( customPropertyManager, newBitmap );
						}
					}
				}
			}
		}


		/// <summary>
		/// Cancels any pending timed refresh, applies the current settings at once so the library
		/// reflects them, then stores the settings for the next InitializeIslGeneratorInfo.
		/// </summary>
		internal void EndIslGeneration()
		{
			this.tmrPreviewRefresh.Stop();
			UpdatePreview();
			SaveIslGeneratorInfoSettings();
		}

		private void HookEvents()
		{
			this.islGeneratorInfo.ThemeInfoChanged += new System.EventHandler( this.islGeneratorInfo_ThemeInfoChanged );
			this.islGeneratorInfo.TemplateFolderChanged += new System.EventHandler( this.islGeneratorInfo_TemplateFolderChanged );
		}

		private void UnHookEvents()
		{
			this.islGeneratorInfo.ThemeInfoChanged -= new System.EventHandler( this.islGeneratorInfo_ThemeInfoChanged );
			this.islGeneratorInfo.TemplateFolderChanged -= new System.EventHandler( this.islGeneratorInfo_TemplateFolderChanged );
		}

		/// <summary>
		/// Loads saved settings with refreshes suspended. It then fills an empty template or
		/// palette folder from this control's defaults, re-saves, and previews immediately instead
		/// of waiting for the timer.
		/// </summary>
		internal void InitializeIslGeneratorInfo()
		{
			this.suspendUpdates = true;
			try
			{
				this.islGeneratorInfo.LoadSettings( this.savedSettingsTable );
			}
			finally
			{
				this.suspendUpdates = false;
			}

			// use app defaults if nothing was saved off
			//
			if ( null == this.islGeneratorInfo.TemplateFolder || this.islGeneratorInfo.TemplateFolder.Length == 0 )
				this.islGeneratorInfo.TemplateFolder = this.TemplateFolder;

			if ( null == this.islGeneratorInfo.PaletteFolder || this.islGeneratorInfo.PaletteFolder.Length == 0 )
				this.islGeneratorInfo.PaletteFolder = this.PaletteFolder;

			SaveIslGeneratorInfoSettings();
			UpdatePreview();
		}

		private void LocalizeStrings()
		{
			// preview label
			lblPreview.Text = SR.GetString("IslGeneratorPreview_Label");
		}

		/// <summary>
		/// Keeps the original brightness and alpha but takes hue and saturation from the selector.
		/// A color with alpha 128 stays at alpha 128 after recoloring.
		/// </summary>
		private Color ModifyColor(Color originalColor, int hue, float saturation)
		{
			Color newColor = XPItemColor.ColorFromHLS(hue, originalColor.GetBrightness(), saturation);
			// give it back the original alpha
			//
			newColor = Color.FromArgb(originalColor.A, newColor);

			return newColor;
		}

		/// <summary>
		/// Cancels a pending refresh and clears the preview library registered with StyleManager.
		/// </summary>
		internal void ResetPreview()
		{
			this.tmrPreviewRefresh.Stop();
			StyleManager.Reset(THEMED_PREVIEW_STYLELIBRARY_NAME);
		}

		private void SaveIslGeneratorInfoSettings()
		{
			this.savedSettingsTable = this.islGeneratorInfo.SaveSettings();
		}


		/// <summary>
		/// Always builds a new library. If the template file is missing, the empty library is still
		/// published, which clears the preview.
		/// </summary>
		private void UpdatePreview()
		{
			FileInfo templateFile = islGeneratorInfo.TemplateISL;

			this.applicationStyleLibrary = new ApplicationStyleLibrary();

			if ( null != templateFile && templateFile.Exists == true )
			{
				applicationStyleLibrary.Load( templateFile.FullName );

				// DETERMINE COLORS TO USE BASED ON HOW THE SELECTION WHEEL LOOKS
				//
			
				#region Resources
				foreach( ResourceSettings resource in this.applicationStyleLibrary.Resources )
				{
					ColorizeRole( resource );
				} 
				#endregion

				#region StyleSets
				foreach ( StyleSetSettings styleSet in this.applicationStyleLibrary.StyleSets )
				{
					#region RoleStyles 
					// Read after the template is loaded, so the first call builds the cached role
					// list from this library.
					string[] rolesToColorize = this.UIRoleNamesFlatList;
					for ( int i = 0; i < rolesToColorize.Length; i++ )
					{
						string roleName = rolesToColorize[i];
						StyleSettings roleStyle = styleSet.RoleStyles.GetStyle( roleName, false );
						if ( null != roleStyle )
						{
							// Every RoleState value is tried; a role without settings for a state
							// returns null and is skipped.
							RoleState[] allRoleStates = (RoleState[]) Enum.GetValues( typeof(RoleState) );
							foreach ( RoleState roleState in allRoleStates )
							{
								StateSettings roleStateSettings = roleStyle.States.GetState( roleState, false );
								if ( null != roleStateSettings )
								{
									ColorizeRole( roleStateSettings );
								}
							}
						}
					} 
					#endregion


					#region ColoredRoles
					foreach ( ComponentRoleInfo componentRoleInfo in this.applicationStyleLibrary.ComponentRoles )
					{
						ComponentStyleSettings rs = styleSet.ComponentStyles.GetComponentStyle( componentRoleInfo.Name, false );
						if ( null != rs )
						{
							ColorizeRole( rs );
						}
					} 
					#endregion


					#region SharedObjects
					foreach ( SharedObjectInfo sharedObjectInfo in this.applicationStyleLibrary.SharedObjects )
					{
						SharedObjectSettings rs = styleSet.SharedObjects.GetSharedObject( sharedObjectInfo.Name, false );
						if ( null != rs )
						{
							ColorizeRole( rs );
						}
					} 
					#endregion

				} 
				#endregion

			
				#region Office 2007 Colors
				// The Default category's selector color becomes the Office 2007 blend color;
				// without a selector, the template's value stays.
				HueSatSelectorDropDown hueSatSelectorDropDown = this.islGeneratorInfo.GetHueSatSelectorDropDown( ColorCategory.Default );

				// assign computed custom color to blend color.
				//
				if ( null != hueSatSelectorDropDown )
					applicationStyleLibrary.Office2007CustomBlendColor = hueSatSelectorDropDown.Color;
				#endregion 
	
			}
			
			// the style library is atomic so call the update method for ALL changes.
			//
			this.applicationStyleLibrary.UpdateStyleManager( THEMED_PREVIEW_STYLELIBRARY_NAME  );
			// The color scheme and blend color are copied to StyleManager's static settings after
			// the library is registered.
			StyleManager.Office2007ColorScheme = this.applicationStyleLibrary.Office2007ColorScheme;
			StyleManager.Office2007CustomBlendColor = this.applicationStyleLibrary.Office2007CustomBlendColor;

		}


		internal AppStylistSupport AppStylistSupport
		{
			get
			{
				return this.appStylistSupport;
			}
		}

		/// <summary>
		/// Lists the eleven appearance properties that hold a color or background image.
		/// </summary>
		internal static AppearancePropFlags GetColorizableAppearancePropFlags()
		{
			return	AppearancePropFlags.BackColor |
					AppearancePropFlags.ForeColor |
					AppearancePropFlags.BorderColor |
					AppearancePropFlags.ImageBackground |
					AppearancePropFlags.ForeColorDisabled |
					AppearancePropFlags.BackColorDisabled  |
					AppearancePropFlags.BackColor2 |
					AppearancePropFlags.BackColorDisabled2  | 
					AppearancePropFlags.BorderColor3DBase |
					AppearancePropFlags.ImageBackgroundDisabled |
					AppearancePropFlags.BorderColor2
					;
		}

		/// <summary>
		/// Built lazily from whatever library is current at first read; later template loads reuse
		/// the same list.
		/// </summary>
		internal string[] UIRoleNamesFlatList
		{
			get
			{
				if ( null == this.uiRoleNamesFlatList )  
					this.uiRoleNamesFlatList = Runtime.AppStylistSupport.GetFlatListOfUIRoles( this.applicationStyleLibrary );
			
				return this.uiRoleNamesFlatList;
			}
		}




		public ApplicationStyleLibrary ApplicationStyleLibrary
		{
			get { return this.applicationStyleLibrary; }
		}

		public string PaletteFolder
		{
			get { return this.paletteFolder; }
			set { this.paletteFolder = value; }
		}


		public string TemplateFolder
		{
			get { return this.templateFolder; }
			set { this.templateFolder = value; }
		}


		/// <summary>
		/// Keeps this control's TemplateFolder in step with the pane, so later defaults use the
		/// last folder chosen.
		/// </summary>
		private void islGeneratorInfo_TemplateFolderChanged(object sender, System.EventArgs e)
		{
			this.TemplateFolder = this.islGeneratorInfo.TemplateFolder;
		}


		/// <summary>
		/// Stopping before starting restarts the interval. Three changes 200 ms apart therefore
		/// lead to one refresh 500 ms after the last.
		/// </summary>
		private void islGeneratorInfo_ThemeInfoChanged(object sender, System.EventArgs e)
		{
			this.tmrPreviewRefresh.Stop();
			if ( this.suspendUpdates == true )
				return;

			this.tmrPreviewRefresh.Start();
		}

		/// <summary>
		/// Stopping after the update makes each Start a one-shot refresh.
		/// </summary>
		private void tmrPreviewRefresh_Tick(object sender, System.EventArgs e)
		{
			UpdatePreview();
			this.tmrPreviewRefresh.Stop();
		}

		/// <summary>
		/// Localized text is applied on Load, replacing the designer's "preview" label.
		/// </summary>
		private void IslGenerator_Load(object sender, System.EventArgs e)
		{
			LocalizeStrings();
		}
	}
}
