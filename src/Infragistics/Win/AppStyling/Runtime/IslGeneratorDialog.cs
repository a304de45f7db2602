/*
 * A dialog that builds a recolored style library from a template file and shows a live preview of
 * it. The left pane hosts an IslGeneratorInfo control; each ThemeInfoChanged event from it
 * restarts a 500 ms timer, and the tick calls UpdatePreview. UpdatePreview reloads the template
 * into a fresh ApplicationStyleLibrary, shifts the explicitly set colors and background images of
 * resources, role states, component styles and shared objects to the hue and saturation chosen for
 * their color category, and registers the result with StyleManager under the preview name. The
 * info control's settings are restored from a saved table in OnLoad and saved again there and on
 * generate. Closing stops the timer and resets the preview entry.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.Misc;

namespace Infragistics.Win.AppStyling.Runtime
{
	

	internal class IslGeneratorDialog : Form
	{
		#region ##### Members #####

		private Infragistics.Win.Misc.UltraButton btnCancel;
		private System.Windows.Forms.Panel pnlPreviewArea;
		private System.Windows.Forms.Panel pnlButtons;
		private Infragistics.Win.Misc.UltraGroupBox ugbPreview;
		private System.Windows.Forms.Panel _previewPlaceHolder;
		private System.Windows.Forms.Panel pnlPreviewTitle;
		private Infragistics.Win.Misc.UltraLabel lblPreview;
		private System.Windows.Forms.Panel pnlThemeInfo;
		private System.Windows.Forms.Panel _tliPlaceHolder;
		private System.Windows.Forms.Timer tmrPreviewRefresh;
		private System.Windows.Forms.Splitter splitter1;
		private Infragistics.Win.Misc.UltraButton btnGenerate;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// StyleManager key for the preview library: UpdatePreview registers under it and the
		/// Closing handler resets it.
		/// </summary>
		internal const string THEMED_PREVIEW_STYLELIBRARY_NAME			= "Themed Preview";

		// These are set in the constructor.
		//
		private AppStylistSupport				appStylistSupport			= null;

		// These are set in InitializeUI.
		//
		private IslGeneratorInfo				islGeneratorInfo			= null;
		private IslGeneratorPreview				islGeneratorPreview			= null;

		// This is set in UpdatePreview.
		//
		private ApplicationStyleLibrary			applicationStyleLibrary		= null;

		// This is set lazily through the UIRoleNamesFlatList prop.
		//
		private string[]						uiRoleNamesFlatList			= null;

		// This gets initialized through the TemplateFolder prop.
		//
		private string							templateFolder				= null;

		// This gets initialized through the PaletteFolder prop.
		//
		private string							paletteFolder				= null;

		// This is used to save and restore the settings for the UI as this form
		// is displayed.
		//
		private Hashtable						savedSettingsTable			= null;

		// This gets set when we're updating the UI programmatically so we don't
		// respond to change events.
		//
		private	bool							suspendUpdates				= false;

		#endregion ##### Members #####

		#region ##### Constructors #####

		/// <summary>
		/// InitializeComponent must run first because InitializeUI swaps out the placeholder panels
		/// it creates, and appStylistSupport must be set before InitializeUI because that method
		/// passes it to the info control.
		/// </summary>
		internal IslGeneratorDialog( AppStylistSupport appStylistSupport )
		{
			InitializeComponent();

			this.appStylistSupport = appStylistSupport;

			this.InitializeUI();
		}

		#endregion ##### Constructors #####

		#region ##### GetColorizableAppearancePropFlags #####
		
		/// <summary>
		/// The union of the eleven appearance properties that ColorizeRole tests one by one: nine
		/// colors go through ModifyColor and the two background images through
		/// ImageManager.CreateAdjustedBitmap.
		/// </summary>
		internal static AppearancePropFlags GetColorizableAppearancePropFlags()
		{
			return AppearancePropFlags.BackColor | 
				AppearancePropFlags.ForeColor | 
				AppearancePropFlags.BorderColor | 
				AppearancePropFlags.ImageBackground |		
				AppearancePropFlags.ForeColorDisabled | 
				AppearancePropFlags.BackColorDisabled |
				AppearancePropFlags.BackColor2 | 
				AppearancePropFlags.BackColorDisabled2 |
				AppearancePropFlags.BorderColor3DBase |
				AppearancePropFlags.ImageBackgroundDisabled |
				AppearancePropFlags.BorderColor2;
		}

		#endregion ##### GetColorizableAppearancePropFlags #####
		
		#region ##### IslGeneratorDialog_Closing #####
		/// <summary>
		/// Stopping the timer keeps a pending tick from rebuilding the preview after the dialog
		/// closes; the reset undoes the StyleManager entry that UpdatePreview registered.
		/// </summary>
		private void IslGeneratorDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.tmrPreviewRefresh.Stop();
			StyleManager.Reset(THEMED_PREVIEW_STYLELIBRARY_NAME);
		}

		#endregion ##### IslGeneratorDialog_Closing #####
		
		#region ##### InitializeUI #####
		/// <summary>
		/// DisableAllAppStyling runs after the info control is placed but before the preview
		/// control is added, so the preview control is not among the dialog's children when the
		/// call runs.
		/// </summary>
		internal void InitializeUI()
		{
			this.islGeneratorInfo = new IslGeneratorInfo();
			this.islGeneratorInfo.AppStylistSupport = this.AppStylistSupport;
			this.islGeneratorInfo.Dock = DockStyle.Fill;
			Utils.ReplacePlaceHolderControl(this._tliPlaceHolder, islGeneratorInfo);
			this.HookEvents();

			AppStylingControlBase.DisableAllAppStyling(this);

			this.islGeneratorPreview = new IslGeneratorPreview();
			Utils.ReplacePlaceHolderControl(this._previewPlaceHolder, islGeneratorPreview);

			// Enter triggers the same generate handler as the OK button, and Escape triggers
			// cancel.
			this.AcceptButton = this.btnGenerate;
			this.CancelButton = this.btnCancel;
		}
		#endregion ##### InitializeUI #####

		#region ##### ColorizeRole #####

		/// <summary>
		/// Appearances with no color category are left untouched; otherwise every recolored
		/// property uses the hue and saturation of that category's selector.
		/// </summary>
		private void ColorizeRole( AppearanceSettings appearanceSettings )
		{
			ColorCategory colorCategory = appearanceSettings.ColorCategory;
			if ( colorCategory.IsNone ) return;

			HueSatSelectorDropDown hueSatSelectorDropDown = this.islGeneratorInfo.GetHueSatSelectorDropDown( colorCategory );
			int hue						= hueSatSelectorDropDown.Hue;
			float saturation			= hueSatSelectorDropDown.Saturation;

			AppearanceBase appearance	= appearanceSettings.Appearance;

			AppearancePropFlags flags	= GetColorizableAppearancePropFlags();
			// Only properties both colorizable and explicitly set are changed, so defaults stay
			// default. For example, with BackColor and ImageBackground set, only those two are
			// replaced: the color through ModifyColor and the image by an adjusted copy.
			flags						= flags & appearance.NonDefaultSettings;

			if ( AppearancePropFlags.BackColor == ( AppearancePropFlags.BackColor & flags ) )
				appearance.BackColor = this.ModifyColor( appearance.BackColor, hue, saturation );

			if ( AppearancePropFlags.BackColor2 == ( AppearancePropFlags.BackColor2 & flags ) )
				appearance.BackColor2 = this.ModifyColor( appearance.BackColor2, hue, saturation );

			if ( AppearancePropFlags.BackColorDisabled == ( AppearancePropFlags.BackColorDisabled & flags ) )
				appearance.BackColorDisabled = this.ModifyColor( appearance.BackColorDisabled, hue, saturation );

			if ( AppearancePropFlags.BackColorDisabled2 == ( AppearancePropFlags.BackColorDisabled2 & flags ) )
				appearance.BackColorDisabled2 = this.ModifyColor( appearance.BackColorDisabled2, hue, saturation );

			if ( AppearancePropFlags.BorderColor == ( AppearancePropFlags.BorderColor & flags ) )
				appearance.BorderColor = this.ModifyColor( appearance.BorderColor, hue, saturation );
			
			if ( AppearancePropFlags.BorderColor2 == ( AppearancePropFlags.BorderColor2 & flags ) )
				appearance.BorderColor2 = this.ModifyColor( appearance.BorderColor2, hue, saturation );

			if ( AppearancePropFlags.BorderColor3DBase == ( AppearancePropFlags.BorderColor3DBase & flags ) )
				appearance.BorderColor3DBase = this.ModifyColor( appearance.BorderColor3DBase, hue, saturation );

			if ( AppearancePropFlags.ForeColor == ( AppearancePropFlags.ForeColor & flags ) )
				appearance.ForeColor = this.ModifyColor( appearance.ForeColor, hue, saturation );

			if ( AppearancePropFlags.ForeColorDisabled == ( AppearancePropFlags.ForeColorDisabled & flags ) )
				appearance.ForeColorDisabled = this.ModifyColor( appearance.ForeColorDisabled, hue, saturation );

			if ( AppearancePropFlags.ImageBackground == ( AppearancePropFlags.ImageBackground & flags ) )
				appearance.ImageBackground = ImageManager.CreateAdjustedBitmap( appearance.ImageBackground, hue, saturation );

			if ( AppearancePropFlags.ImageBackgroundDisabled == ( AppearancePropFlags.ImageBackgroundDisabled & flags ) )
				appearance.ImageBackgroundDisabled = ImageManager.CreateAdjustedBitmap( appearance.ImageBackgroundDisabled, hue, saturation );
		}

		/// <summary>
		/// Recolors custom properties through their property descriptors; only values for which
		/// ShouldSerializeValue is true are touched. A property typed Color, or a type Color can be
		/// assigned to, takes the color path; a Bitmap-compatible property is replaced by an
		/// adjusted copy, and null bitmaps are skipped.
		/// </summary>
		private void ColorizeRole( CustomPropertyOwnerSettingsBase customPropertyOwnerSettingsBase )
		{
			CustomPropertyManager customPropertyManager = customPropertyOwnerSettingsBase.CustomProperties;

			PropertyDescriptorCollection propDescrs = TypeDescriptor.GetProperties( customPropertyManager );
			foreach ( PropertyDescriptor propDescr in propDescrs )
			{
				if ( propDescr.ShouldSerializeValue( customPropertyManager ) )
				{
					ColorCategory colorCategory = customPropertyManager.GetColorCategory( propDescr.Name );
					HueSatSelectorDropDown hueSatSelectorDropDown = this.islGeneratorInfo.GetHueSatSelectorDropDown( colorCategory );
					int hue						= hueSatSelectorDropDown.Hue;
					float saturation			= hueSatSelectorDropDown.Saturation;

					if ( propDescr.PropertyType.IsAssignableFrom( typeof(Color) ) )
					{
						Color color = this.ModifyColor( (Color)propDescr.GetValue( customPropertyManager ), hue, saturation );
						propDescr.SetValue( customPropertyManager, color );
					}
					else if ( propDescr.PropertyType.IsAssignableFrom( typeof(Bitmap) ) )
					{
						Bitmap bitmap = propDescr.GetValue( customPropertyManager ) as Bitmap;
						if ( bitmap != null )
						{
							Bitmap adjustedBitmap = ImageManager.CreateAdjustedBitmap( bitmap, hue, saturation );
							propDescr.SetValue( customPropertyManager, adjustedBitmap );
						}
					}
				}
			}
		}

		#endregion ##### ColorizeRole #####
		
		#region ##### HookEvents #####
		/// <summary>
		/// Dispose undoes these subscriptions through UnHookEvents.
		/// </summary>
		private void HookEvents()
		{
			this.islGeneratorInfo.ThemeInfoChanged += new EventHandler(islGeneratorInfo_ThemeInfoChanged);
			this.islGeneratorInfo.GenerateClicked += new EventHandler(islGeneratorInfo_GenerateClicked);
			this.islGeneratorInfo.TemplateFolderChanged += new EventHandler(islGeneratorInfo_TemplateFolderChanged);
		}
		#endregion ##### HookEvents #####
			
		#region ##### UnHookEvents #####
		private void UnHookEvents()
		{
			this.islGeneratorInfo.ThemeInfoChanged -= new EventHandler(islGeneratorInfo_ThemeInfoChanged);
			this.islGeneratorInfo.GenerateClicked -= new EventHandler(islGeneratorInfo_GenerateClicked);
			this.islGeneratorInfo.TemplateFolderChanged -= new EventHandler(islGeneratorInfo_TemplateFolderChanged);
		}
		#endregion ##### UnHookEvents #####		
		
		#region ##### LocalizeStrings #####
		/// <summary>
		/// Runs from the Load handler and replaces the designer's literal texts with resource
		/// strings.
		/// </summary>
		private void LocalizeStrings()
		{
			this.Text = SR.GetString( "IslGeneratorDialog_Title" );
			this.lblPreview.Text = SR.GetString( "IslGeneratorPreview_Label" );
			this.btnGenerate.Text = SR.GetString( "IslGeneratorDialog_Button_OK" );
			this.btnCancel.Text = SR.GetString( "IslGeneratorDialog_Button_Cancel" );
		}
		#endregion ##### LocalizeStrings #####
		
		#region ##### ModifyColor #####
		/// <summary>
		/// Keeps the original brightness and takes hue and saturation from the selector, then
		/// restores the original alpha. A color with alpha 128 therefore stays at alpha 128 after
		/// recoloring.
		/// </summary>
		private Color ModifyColor( Color originalColor, int hue, float saturation )
		{
			Color colorizedColor = Infragistics.Shared.XPItemColor.ColorFromHLS( hue, originalColor.GetBrightness(), saturation );
			colorizedColor = Color.FromArgb( originalColor.A, colorizedColor );
			return colorizedColor;
		}
		#endregion ##### ModifyColor #####
		

		#region ##### UpdatePreview #####
		/// <summary>
		/// A new library is loaded on every call because ColorizeRole changes values in place;
		/// reusing the old library would apply the shift on top of already shifted colors. With no
		/// template, or a missing file, an empty library is still registered under the preview
		/// name.
		/// </summary>
		private void UpdatePreview()
		{
		
			FileInfo templateISLFile = this.islGeneratorInfo.TemplateISL;
			this.applicationStyleLibrary = new ApplicationStyleLibrary();

			if ( templateISLFile != null && templateISLFile.Exists )
			{
				this.applicationStyleLibrary.Load( templateISLFile.FullName );

				ResourceSettingsCollection resources = this.applicationStyleLibrary.Resources;
				foreach ( ResourceSettings resource in resources )
					this.ColorizeRole( resource );
			
				foreach ( StyleSetSettings styleset in this.applicationStyleLibrary.StyleSets )
				{
					foreach ( string uiRoleName in this.UIRoleNamesFlatList )
					{
						StyleSettings style = styleset.RoleStyles.GetStyle( uiRoleName, false );
						if ( null == style )
							continue;

						// Every RoleState value is tried; states the style does not hold come back
						// null and are skipped.
						foreach ( RoleState roleState in (RoleState[])Enum.GetValues( typeof(RoleState) ) )
						{
							StateSettings state = style.States.GetState( roleState, false );
							if ( null == state )
								continue;

							this.ColorizeRole( state );
						}
					}

					// Colorize shared objects and component roles as well.
					//
					foreach ( ComponentRoleInfo componentRoleInfo in this.applicationStyleLibrary.ComponentRoles )
					{
						ComponentStyleSettings compStyleSettings = styleset.ComponentStyles.GetComponentStyle( componentRoleInfo.Name, false );
						if ( null != compStyleSettings )
							this.ColorizeRole( compStyleSettings );
					}

					foreach ( SharedObjectInfo sharedObjectInfo in this.applicationStyleLibrary.SharedObjects )
					{
						SharedObjectSettings sharedObjectSettings = styleset.SharedObjects.GetSharedObject( sharedObjectInfo.Name, false );
						if ( null != sharedObjectSettings )
							this.ColorizeRole( sharedObjectSettings );
					}
				}

				// The Default category's selector color becomes the library's Office 2007 custom
				// blend color.
				HueSatSelectorDropDown officeBlueHueSatSelectorDropDown = this.islGeneratorInfo.GetHueSatSelectorDropDown( ColorCategory.Default );
				if ( officeBlueHueSatSelectorDropDown != null )
					this.applicationStyleLibrary.Office2007CustomBlendColor = officeBlueHueSatSelectorDropDown.Color;
			}

			this.applicationStyleLibrary.UpdateStyleManager( THEMED_PREVIEW_STYLELIBRARY_NAME );

			// The library's Office 2007 scheme and blend color are also copied onto StyleManager
			// so the preview uses them.
			StyleManager.Office2007ColorScheme = this.applicationStyleLibrary.Office2007ColorScheme;
			StyleManager.Office2007CustomBlendColor = this.applicationStyleLibrary.Office2007CustomBlendColor;
		}
		#endregion ##### UpdatePreview #####		

		#region ##### AppStylistSupport #####

		internal AppStylistSupport AppStylistSupport
		{
			get
			{
				return this.appStylistSupport;
			}
		}

		#endregion ##### AppStylistSupport #####

		#region ##### UIRoleNamesFlatList #####

		/// <summary>
		/// The list is built once, from whatever library is in applicationStyleLibrary on first
		/// access, which is the library just loaded inside UpdatePreview. Later previews reuse that
		/// cached list even when the template changes.
		/// </summary>
		internal string[] UIRoleNamesFlatList
		{
			get
			{
				if ( null == this.uiRoleNamesFlatList )
					this.uiRoleNamesFlatList = AppStylistSupport.GetFlatListOfUIRoles( this.applicationStyleLibrary );

				return this.uiRoleNamesFlatList;
			}
		}

		#endregion ##### UIRoleNamesFlatList #####

		#region ##### OnLoad #####

		/// <summary>
		/// base.OnLoad raises Load first, so strings are localized before the settings are
		/// restored.
		/// </summary>
		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad (e);

			// LoadSettings can raise ThemeInfoChanged, and the flag keeps those events from
			// starting the timer; the finally block clears it even if loading throws. On the first
			// showing the saved table is still null.
			this.suspendUpdates = true;

			try
			{
				this.islGeneratorInfo.LoadSettings( this.savedSettingsTable );
			}
			finally
			{
				this.suspendUpdates = false;
			}

			// An empty or null folder in the restored settings falls back to the folder the caller
			// set on this dialog.
			if ( null == this.islGeneratorInfo.TemplateFolder || this.islGeneratorInfo.TemplateFolder.Length == 0 )
				this.islGeneratorInfo.TemplateFolder = this.TemplateFolder;

			if ( null == this.islGeneratorInfo.PaletteFolder || this.islGeneratorInfo.PaletteFolder.Length == 0 )
				this.islGeneratorInfo.PaletteFolder = this.PaletteFolder;

			this.savedSettingsTable = this.islGeneratorInfo.SaveSettings();

			// The first preview is built at once rather than waiting for the timer.
			this.UpdatePreview();
		}

		#endregion ##### OnLoad #####

		#region ##### ApplicationStyleLibrary #####

		/// <summary>
		/// Holds the library built by the last UpdatePreview call, which the generate handler
		/// refreshes; it is null before OnLoad.
		/// </summary>
		public ApplicationStyleLibrary ApplicationStyleLibrary
		{
			get
			{
				return this.applicationStyleLibrary;
			}
		}

		#endregion ##### ApplicationStyleLibrary #####

		#region ##### PaletteFolder #####

		public string PaletteFolder
		{
			get
			{
				return this.paletteFolder;
			}
			set
			{
				this.paletteFolder = value;
			}
		}

		#endregion ##### PaletteFolder #####

		#region ##### TemplateFolder #####

		/// <summary>
		/// Kept in sync with the info control through TemplateFolderChanged, so the caller can read
		/// the last folder chosen.
		/// </summary>
		public string TemplateFolder
		{
			get
			{
				return this.templateFolder;
			}
			set
			{
				this.templateFolder = value;
			}
		}

		#endregion ##### TemplateFolder #####

		#region ##### Event Handlers #####

		#region ##### btnCancel_Click #####
		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		#endregion ##### btnCancel_Click #####

		#region ##### islGeneratorInfo_GenerateClicked #####
		/// <summary>
		/// Wired both to the info control's GenerateClicked event and to btnGenerate's Click. The
		/// timer is stopped and the preview rebuilt synchronously, so ApplicationStyleLibrary
		/// matches the current settings even if a refresh was pending. The settings are saved so
		/// the next OnLoad restores them.
		/// </summary>
		private void islGeneratorInfo_GenerateClicked(object sender, EventArgs e)
		{
			this.tmrPreviewRefresh.Stop();
			this.UpdatePreview();

			this.DialogResult = DialogResult.OK;
			this.savedSettingsTable = this.islGeneratorInfo.SaveSettings();
		}
		#endregion ##### islGeneratorInfo_GenerateClicked #####

		#region ##### islGeneratorInfo_TemplateFolderChanged #####

		private void islGeneratorInfo_TemplateFolderChanged(object sender, EventArgs e)
		{
			this.TemplateFolder = this.islGeneratorInfo.TemplateFolder;
		}

		#endregion ##### islGeneratorInfo_TemplateFolderChanged #####

		#region ##### islGeneratorInfo_ThemeInfoChanged #####
		/// <summary>
		/// Stopping and restarting the timer restarts the 500 ms interval, so a burst of changes
		/// produces one rebuild 500 ms after the last change. While updates are suspended, the
		/// timer is only stopped.
		/// </summary>
		private void islGeneratorInfo_ThemeInfoChanged(object sender, System.EventArgs e)
		{
			this.tmrPreviewRefresh.Stop();
			if ( this.suspendUpdates ) return;
			this.tmrPreviewRefresh.Start();		
		}
		#endregion ##### islGeneratorInfo_ThemeInfoChanged #####
		

		#region ##### tmrPreviewRefresh_Tick #####
		/// <summary>
		/// Stopping the timer after the rebuild makes each start a one-shot refresh.
		/// </summary>
		private void tmrPreviewRefresh_Tick(object sender, EventArgs e)
		{
			this.UpdatePreview();
			this.tmrPreviewRefresh.Stop();
		}
		#endregion ##### tmrPreviewRefresh_Tick #####
		
		#region ##### IslGeneratorDialog_Load #####
		private void IslGeneratorDialog_Load(object sender, System.EventArgs e)
		{
			this.LocalizeStrings();
		}
		#endregion ##### IslGeneratorDialog_Load #####

		#endregion ##### Event Handlers #####		

		#region ##### InitializeComponent #####
		/// <summary>
		/// Designer layout: the two placeholder panels are replaced in InitializeUI, the timer is
		/// owned by the components container with a 500 ms interval, and the OK button's Click is
		/// bound to the generate handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IslGeneratorDialog));
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.pnlThemeInfo = new System.Windows.Forms.Panel();
			this._tliPlaceHolder = new System.Windows.Forms.Panel();
			this.pnlPreviewArea = new System.Windows.Forms.Panel();
			this.ugbPreview = new Infragistics.Win.Misc.UltraGroupBox();
			this._previewPlaceHolder = new System.Windows.Forms.Panel();
			this.pnlPreviewTitle = new System.Windows.Forms.Panel();
			this.lblPreview = new Infragistics.Win.Misc.UltraLabel();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnGenerate = new Infragistics.Win.Misc.UltraButton();
			this.tmrPreviewRefresh = new System.Windows.Forms.Timer(this.components);
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pnlThemeInfo.SuspendLayout();
			this.pnlPreviewArea.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ugbPreview)).BeginInit();
			this.ugbPreview.SuspendLayout();
			this.pnlPreviewTitle.SuspendLayout();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			appearance1.BorderColor = System.Drawing.Color.Transparent;
			appearance1.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
			appearance1.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance1.ImageBackground")));
			appearance1.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
			appearance1.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			this.btnCancel.Appearance = appearance1;
			this.btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			appearance2.BorderColor = System.Drawing.Color.Transparent;
			appearance2.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance2.ImageBackground")));
			appearance2.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
			appearance2.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			this.btnCancel.HotTrackAppearance = appearance2;
			this.btnCancel.Location = new System.Drawing.Point(344, 16);
			this.btnCancel.Name = "btnCancel";
			appearance3.BorderColor = System.Drawing.Color.Transparent;
			this.btnCancel.PressedAppearance = appearance3;
			this.btnCancel.ShowFocusRect = false;
			this.btnCancel.ShowOutline = false;
			this.btnCancel.Size = new System.Drawing.Size(68, 22);
			this.btnCancel.TabIndex = 28;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.btnCancel.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
			this.btnCancel.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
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
			this.pnlPreviewArea.Controls.Add(this.pnlButtons);
			this.pnlPreviewArea.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlPreviewArea.Location = new System.Drawing.Point(424, 0);
			this.pnlPreviewArea.Name = "pnlPreviewArea";
			this.pnlPreviewArea.Size = new System.Drawing.Size(424, 470);
			this.pnlPreviewArea.TabIndex = 32;
			// 
			// ugbPreview
			// 
			appearance4.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance4.ImageBackground")));
			appearance4.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 75, 0, 0);
			appearance4.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			this.ugbPreview.Appearance = appearance4;
			this.ugbPreview.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
			this.ugbPreview.Controls.Add(this._previewPlaceHolder);
			this.ugbPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			appearance5.BackColor = System.Drawing.Color.Red;
			this.ugbPreview.HeaderAppearance = appearance5;
			this.ugbPreview.HeaderPosition = Infragistics.Win.Misc.GroupBoxHeaderPosition.BottomOnBorder;
			this.ugbPreview.Location = new System.Drawing.Point(0, 36);
			this.ugbPreview.Name = "ugbPreview";
			this.ugbPreview.Size = new System.Drawing.Size(424, 386);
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
			this._previewPlaceHolder.Size = new System.Drawing.Size(384, 346);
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
			appearance6.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
			appearance6.FontData.SizeInPoints = 20F;
			appearance6.ForeColor = System.Drawing.Color.White;
			appearance6.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 0, 106, 28);
			appearance6.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			appearance6.TextHAlignAsString = "Right";
			appearance6.TextVAlignAsString = "Middle";
			this.lblPreview.Appearance = appearance6;
			this.lblPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblPreview.Location = new System.Drawing.Point(0, 0);
			this.lblPreview.Name = "lblPreview";
			this.lblPreview.Size = new System.Drawing.Size(424, 36);
			this.lblPreview.TabIndex = 0;
			this.lblPreview.Text = "preview";
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnGenerate);
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 422);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(424, 48);
			this.pnlButtons.TabIndex = 30;
			// 
			// btnGenerate
			// 
			this.btnGenerate.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			appearance7.BorderColor = System.Drawing.Color.Transparent;
			appearance7.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
			appearance7.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance7.ImageBackground")));
			appearance7.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
			appearance7.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			this.btnGenerate.Appearance = appearance7;
			this.btnGenerate.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.btnGenerate.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnGenerate.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			appearance8.BorderColor = System.Drawing.Color.Transparent;
			appearance8.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance8.ImageBackground")));
			appearance8.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
			appearance8.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			this.btnGenerate.HotTrackAppearance = appearance8;
			this.btnGenerate.Location = new System.Drawing.Point(271, 16);
			this.btnGenerate.Name = "btnGenerate";
			appearance9.BorderColor = System.Drawing.Color.Transparent;
			this.btnGenerate.PressedAppearance = appearance9;
			this.btnGenerate.ShowFocusRect = false;
			this.btnGenerate.ShowOutline = false;
			this.btnGenerate.Size = new System.Drawing.Size(68, 22);
			this.btnGenerate.TabIndex = 29;
			this.btnGenerate.Text = "OK";
			this.btnGenerate.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.btnGenerate.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
			this.btnGenerate.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.btnGenerate.Click += new EventHandler(islGeneratorInfo_GenerateClicked);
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
			// IslGeneratorDialog
			// 
			this.AllowDrop = true;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(848, 470);
			this.ControlBox = false;
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.pnlPreviewArea);
			this.Controls.Add(this.pnlThemeInfo);
			this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.MaximizeBox = false;
			this.Name = "IslGeneratorDialog";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Style Library From Template";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.IslGeneratorDialog_Closing);
			this.Load += new System.EventHandler(this.IslGeneratorDialog_Load);
			this.pnlThemeInfo.ResumeLayout(false);
			this.pnlPreviewArea.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ugbPreview)).EndInit();
			this.ugbPreview.ResumeLayout(false);
			this.pnlPreviewTitle.ResumeLayout(false);
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region ##### Disposing #####

		/// <summary>
		/// Unhooks the info control's events and disposes the components container, which owns the
		/// refresh timer.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				this.UnHookEvents();

				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion ##### Disposing #####		
	}
}
