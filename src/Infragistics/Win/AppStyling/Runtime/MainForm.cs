/*
 * Hosts the style set drop-down and role explorer of an AppStylistSupport component in a tool
 * window, with buttons to create, load, save and refresh a style library. Changes reported by the
 * support component, the auto-refresh checkbox and the properties panel all lead to UpdateUI.
 * UpdateUI rebuilds button states, the file-or-memory origin, the library label and the window
 * title from the support component's current state. The designer default style set name is
 * switched on while the window is shown and off while it is hidden. Closing is turned into hiding,
 * after optional refresh and save prompts for unsaved changes.
 */
namespace Infragistics.Win.AppStyling.Runtime
{
    using Infragistics.Shared;
    
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Infragistics.Win.UltraWinTabControl;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraMessageBox;

	public class MainForm : System.Windows.Forms.Form
	{
		#region static variables

		/// <summary>
		/// Read only by the in-memory branch of UpdateUI, where the label text built from it is
		/// overwritten on the next line.
		/// </summary>
		private static readonly string STYLESET_LABEL_PREFIX = "Style Library: ";
		private static readonly string STYLESET_IN_MEMORY_LITERAL = "In Memory";

		#endregion
			
		#region Private Variables

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnlRoleExplorer;
		private System.Windows.Forms.Panel pnlOptions;
		private System.Windows.Forms.Splitter splitter1;
		private AppStylistSupport appStylistSupport;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chShowPropertiesWindow;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private Infragistics.Win.Misc.UltraLabel lblStyleLibraryName;
		private System.Windows.Forms.ToolTip toolTip1;
		private Infragistics.Win.UltraWinTabControl.UltraTabControl tabMain;
		/// <summary>
		/// Stays null until the PropertiesForm property is first read, and that read creates the
		/// panel.
		/// </summary>
		private PropertiesForm _propertiesForm = null;
		/// <summary>
		/// Set from whether FileName is non-empty. It enables plain Save only for file libraries
		/// and decides whether closing offers to refresh the application first. UpdateUI reads it
		/// for the Save button before reassigning it, so that button uses the origin from the
		/// previous pass or from the load handler.
		/// </summary>
		private StylesetOrigin _stylesetOrigin;
		private Infragistics.Win.Misc.UltraGroupBox grpSLButtons;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chAutoUpdate;
		private Infragistics.Win.Misc.UltraButton cmdUpdateNow;
		private Infragistics.Win.Misc.UltraButton cmdNewStyleLibrary;
		private Infragistics.Win.Misc.UltraButton cmdSaveStyleLibrary;
		private Infragistics.Win.Misc.UltraButton cmdLoadStyleLibrary;
		private Infragistics.Win.Misc.UltraButton cmdSaveStyleLibraryAs;
		/// <summary>
		/// Becomes the first argument of the title format strings in UpdateUI. SetFormInfo replaces
		/// it.
		/// </summary>
		private string _forminfoText = "Infragistics App Styler";
		private Infragistics.Win.Touch.UltraTouchProvider ultraTouchProvider1;

		#endregion

		#region Constructor

		/// <summary>
		/// InitializeComponent must come first, because InitializeUI uses the controls and the
		/// support component that it creates.
		/// </summary>
		internal MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			this.InitializeUI();
		}

		#endregion
			
		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container holds appStylistSupport, toolTip1 and ultraTouchProvider1, since each
			// was constructed with it, so they are disposed here together.
			if( disposing )
			{
				if(this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region SetVisibleCore
		/// <summary>
		/// Updates whether the UseRoleTooltips flag on the AppStylist support component.
		/// </summary>
		/// <param name="value"></param>
		protected override void SetVisibleCore(bool value)
		{
			// Hiding during disposal reaches this override too. The guard keeps it from touching
			// the support component at that point. Role tooltips follow the window's visibility.
			if ( false == this.Disposing && false == this.IsDisposed )
			{
				if ( null != this.appStylistSupport )
					this.appStylistSupport.UseRoleTooltips = value;
			}
			base.SetVisibleCore (value);
		}
		#endregion //SetVisibleCore

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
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
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.grpSLButtons = new Infragistics.Win.Misc.UltraGroupBox();
            this.cmdSaveStyleLibraryAs = new Infragistics.Win.Misc.UltraButton();
            this.cmdLoadStyleLibrary = new Infragistics.Win.Misc.UltraButton();
            this.cmdSaveStyleLibrary = new Infragistics.Win.Misc.UltraButton();
            this.cmdNewStyleLibrary = new Infragistics.Win.Misc.UltraButton();
            this.lblStyleLibraryName = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.cmdUpdateNow = new Infragistics.Win.Misc.UltraButton();
            this.chAutoUpdate = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.pnlRoleExplorer = new System.Windows.Forms.Panel();
            this.appStylistSupport = new Infragistics.Win.AppStyling.Runtime.AppStylistSupport(this.components);
            this.pnlOptions = new System.Windows.Forms.Panel();
            this.tabMain = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.chShowPropertiesWindow = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ultraTouchProvider1 = new Infragistics.Win.Touch.UltraTouchProvider(this.components);
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpSLButtons)).BeginInit();
            this.grpSLButtons.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chAutoUpdate)).BeginInit();
            this.pnlOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).BeginInit();
            this.tabMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chShowPropertiesWindow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTouchProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.grpSLButtons);
            this.ultraTabPageControl2.Controls.Add(this.lblStyleLibraryName);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(1, 20);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(262, 89);
            // 
            // grpSLButtons
            // 
            this.grpSLButtons.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.grpSLButtons.Controls.Add(this.cmdSaveStyleLibraryAs);
            this.grpSLButtons.Controls.Add(this.cmdLoadStyleLibrary);
            this.grpSLButtons.Controls.Add(this.cmdSaveStyleLibrary);
            this.grpSLButtons.Controls.Add(this.cmdNewStyleLibrary);
            this.grpSLButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpSLButtons.Location = new System.Drawing.Point(0, 24);
            this.grpSLButtons.Name = "grpSLButtons";
            this.grpSLButtons.Size = new System.Drawing.Size(262, 65);
            this.grpSLButtons.TabIndex = 4;
            // 
            // cmdSaveStyleLibraryAs
            // 
            appearance1.BorderColor = System.Drawing.Color.Transparent;
            appearance1.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance1.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance1.ImageBackground")));
            appearance1.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance1.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.cmdSaveStyleLibraryAs.Appearance = appearance1;
            this.cmdSaveStyleLibraryAs.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdSaveStyleLibraryAs.Font = new System.Drawing.Font("Tahoma", 8F);
            appearance2.BorderColor = System.Drawing.Color.Transparent;
            appearance2.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance2.ImageBackground")));
            appearance2.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance2.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.cmdSaveStyleLibraryAs.HotTrackAppearance = appearance2;
            this.cmdSaveStyleLibraryAs.Location = new System.Drawing.Point(132, 31);
            this.cmdSaveStyleLibraryAs.Name = "cmdSaveStyleLibraryAs";
            appearance3.BorderColor = System.Drawing.Color.Transparent;
            this.cmdSaveStyleLibraryAs.PressedAppearance = appearance3;
            this.cmdSaveStyleLibraryAs.ShowFocusRect = false;
            this.cmdSaveStyleLibraryAs.ShowOutline = false;
            this.cmdSaveStyleLibraryAs.Size = new System.Drawing.Size(128, 22);
            this.cmdSaveStyleLibraryAs.TabIndex = 26;
            this.cmdSaveStyleLibraryAs.Text = "Save As...";
            this.cmdSaveStyleLibraryAs.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.cmdSaveStyleLibraryAs.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.cmdSaveStyleLibraryAs.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdSaveStyleLibraryAs.Click += new System.EventHandler(this.cmdSaveStyleLibraryAs_Click);
            // 
            // cmdLoadStyleLibrary
            // 
            appearance4.BorderColor = System.Drawing.Color.Transparent;
            appearance4.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance4.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance4.ImageBackground")));
            appearance4.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance4.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.cmdLoadStyleLibrary.Appearance = appearance4;
            this.cmdLoadStyleLibrary.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdLoadStyleLibrary.Font = new System.Drawing.Font("Tahoma", 8F);
            appearance5.BorderColor = System.Drawing.Color.Transparent;
            appearance5.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance5.ImageBackground")));
            appearance5.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance5.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.cmdLoadStyleLibrary.HotTrackAppearance = appearance5;
            this.cmdLoadStyleLibrary.Location = new System.Drawing.Point(132, 3);
            this.cmdLoadStyleLibrary.Name = "cmdLoadStyleLibrary";
            appearance7.BorderColor = System.Drawing.Color.Transparent;
            this.cmdLoadStyleLibrary.PressedAppearance = appearance7;
            this.cmdLoadStyleLibrary.ShowFocusRect = false;
            this.cmdLoadStyleLibrary.ShowOutline = false;
            this.cmdLoadStyleLibrary.Size = new System.Drawing.Size(128, 22);
            this.cmdLoadStyleLibrary.TabIndex = 25;
            this.cmdLoadStyleLibrary.Text = "Load...";
            this.cmdLoadStyleLibrary.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.cmdLoadStyleLibrary.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.cmdLoadStyleLibrary.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdLoadStyleLibrary.Click += new System.EventHandler(this.cmdLoadStyleLibrary_Click);
            // 
            // cmdSaveStyleLibrary
            // 
            appearance8.BorderColor = System.Drawing.Color.Transparent;
            appearance8.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance8.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance7.ImageBackground")));
            appearance8.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance8.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.cmdSaveStyleLibrary.Appearance = appearance8;
            this.cmdSaveStyleLibrary.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdSaveStyleLibrary.Font = new System.Drawing.Font("Tahoma", 8F);
            appearance9.BorderColor = System.Drawing.Color.Transparent;
            appearance9.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance8.ImageBackground")));
            appearance9.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance9.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.cmdSaveStyleLibrary.HotTrackAppearance = appearance9;
            this.cmdSaveStyleLibrary.Location = new System.Drawing.Point(3, 31);
            this.cmdSaveStyleLibrary.Name = "cmdSaveStyleLibrary";
            appearance10.BorderColor = System.Drawing.Color.Transparent;
            this.cmdSaveStyleLibrary.PressedAppearance = appearance10;
            this.cmdSaveStyleLibrary.ShowFocusRect = false;
            this.cmdSaveStyleLibrary.ShowOutline = false;
            this.cmdSaveStyleLibrary.Size = new System.Drawing.Size(128, 22);
            this.cmdSaveStyleLibrary.TabIndex = 24;
            this.cmdSaveStyleLibrary.Text = "Save...";
            this.cmdSaveStyleLibrary.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.cmdSaveStyleLibrary.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.cmdSaveStyleLibrary.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdSaveStyleLibrary.Click += new System.EventHandler(this.cmdSaveStyleLibrary_Click);
            // 
            // cmdNewStyleLibrary
            // 
            appearance11.BorderColor = System.Drawing.Color.Transparent;
            appearance11.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance11.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance10.ImageBackground")));
            appearance11.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance11.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.cmdNewStyleLibrary.Appearance = appearance11;
            this.cmdNewStyleLibrary.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdNewStyleLibrary.Font = new System.Drawing.Font("Tahoma", 8F);
            appearance12.BorderColor = System.Drawing.Color.Transparent;
            appearance12.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance11.ImageBackground")));
            appearance12.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance12.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.cmdNewStyleLibrary.HotTrackAppearance = appearance12;
            this.cmdNewStyleLibrary.Location = new System.Drawing.Point(3, 3);
            this.cmdNewStyleLibrary.Name = "cmdNewStyleLibrary";
            appearance13.BorderColor = System.Drawing.Color.Transparent;
            this.cmdNewStyleLibrary.PressedAppearance = appearance13;
            this.cmdNewStyleLibrary.ShowFocusRect = false;
            this.cmdNewStyleLibrary.ShowOutline = false;
            this.cmdNewStyleLibrary.Size = new System.Drawing.Size(128, 22);
            this.cmdNewStyleLibrary.TabIndex = 23;
            this.cmdNewStyleLibrary.Text = "New...";
            this.cmdNewStyleLibrary.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.cmdNewStyleLibrary.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.cmdNewStyleLibrary.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdNewStyleLibrary.Click += new System.EventHandler(this.cmdNewStyleLibrary_Click);
            // 
            // lblStyleLibraryName
            // 
            appearance14.BackColor = System.Drawing.Color.FromArgb(197, 199, 203);
            appearance14.ForeColor = System.Drawing.Color.White;
            appearance14.TextVAlignAsString = "Middle";
            this.lblStyleLibraryName.Appearance = appearance14;
            this.lblStyleLibraryName.BackColorInternal = System.Drawing.Color.Transparent;
            this.lblStyleLibraryName.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblStyleLibraryName.Location = new System.Drawing.Point(0, 0);
            this.lblStyleLibraryName.Name = "lblStyleLibraryName";
            this.lblStyleLibraryName.Size = new System.Drawing.Size(262, 24);
            this.lblStyleLibraryName.TabIndex = 1;
            this.lblStyleLibraryName.Text = "Current Library: [From Memory]";
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.ultraGroupBox1);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(262, 89);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.ultraGroupBox1.Controls.Add(this.cmdUpdateNow);
            this.ultraGroupBox1.Controls.Add(this.chAutoUpdate);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(262, 89);
            this.ultraGroupBox1.TabIndex = 5;
            // 
            // cmdUpdateNow
            // 
            appearance15.BorderColor = System.Drawing.Color.Transparent;
            appearance15.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance15.Image = resources.GetObject("appearance14.Image");
            appearance15.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance14.ImageBackground")));
            appearance15.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance15.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            appearance15.TextHAlignAsString = "Left";
            this.cmdUpdateNow.Appearance = appearance15;
            this.cmdUpdateNow.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdUpdateNow.Font = new System.Drawing.Font("Tahoma", 8F);
            appearance16.BorderColor = System.Drawing.Color.Transparent;
            appearance16.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance15.ImageBackground")));
            appearance16.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance16.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.cmdUpdateNow.HotTrackAppearance = appearance16;
            this.cmdUpdateNow.ImageSize = new System.Drawing.Size(20, 16);
            this.cmdUpdateNow.Location = new System.Drawing.Point(60, 55);
            this.cmdUpdateNow.Name = "cmdUpdateNow";
            appearance17.BorderColor = System.Drawing.Color.Transparent;
            this.cmdUpdateNow.PressedAppearance = appearance17;
            this.cmdUpdateNow.ShowFocusRect = false;
            this.cmdUpdateNow.ShowOutline = false;
            this.cmdUpdateNow.Size = new System.Drawing.Size(151, 23);
            this.cmdUpdateNow.TabIndex = 23;
            this.cmdUpdateNow.Text = "&Refresh Application UI";
            this.cmdUpdateNow.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.cmdUpdateNow.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.cmdUpdateNow.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdUpdateNow.Click += new System.EventHandler(this.cmdUpdateNow_Click);
            // 
            // chAutoUpdate
            // 
            appearance18.ForeColor = System.Drawing.Color.White;
            this.chAutoUpdate.Appearance = appearance18;
            this.chAutoUpdate.BackColor = System.Drawing.Color.Transparent;
            this.chAutoUpdate.BackColorInternal = System.Drawing.Color.Transparent;
            appearance19.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chAutoUpdate.HotTrackingAppearance = appearance19;
            this.chAutoUpdate.Location = new System.Drawing.Point(61, 27);
            this.chAutoUpdate.Name = "chAutoUpdate";
            this.chAutoUpdate.Size = new System.Drawing.Size(190, 17);
            this.chAutoUpdate.TabIndex = 2;
            this.chAutoUpdate.Text = "Auto-Refresh Application UI";
            this.chAutoUpdate.UseMnemonics = true;
            this.chAutoUpdate.CheckedChanged += new System.EventHandler(this.chAutoUpdate_CheckStateChanged);
            // 
            // pnlRoleExplorer
            // 
            this.pnlRoleExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRoleExplorer.Location = new System.Drawing.Point(0, 140);
            this.pnlRoleExplorer.Name = "pnlRoleExplorer";
            this.pnlRoleExplorer.Size = new System.Drawing.Size(264, 514);
            this.pnlRoleExplorer.TabIndex = 8;
            // 
            // appStylistSupport
            // 
            this.appStylistSupport.IslGeneratorLibraryFolder = null;
            this.appStylistSupport.IslGeneratorPaletteFolder = null;
            this.appStylistSupport.IslGeneratorTemplateFolder = null;
            this.appStylistSupport.OwningWindow = null;
            this.appStylistSupport.FileNameChanged += new System.EventHandler(this.appStylistSupport_FileNameChanged);
            this.appStylistSupport.SelectedObjectNameChanged += new System.EventHandler(this.appStylistSupport_SelectedObjectNameChanged);
            this.appStylistSupport.DirtyChanged += new System.EventHandler(this.appStylistSupport_DirtyChanged);
            this.appStylistSupport.StyleChanged += new System.EventHandler(this.appStylistSupport_StyleChanged);
            // 
            // pnlOptions
            // 
            this.pnlOptions.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlOptions.Controls.Add(this.tabMain);
            this.pnlOptions.Controls.Add(this.chShowPropertiesWindow);
            this.pnlOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlOptions.Location = new System.Drawing.Point(0, 0);
            this.pnlOptions.Name = "pnlOptions";
            this.pnlOptions.Size = new System.Drawing.Size(264, 134);
            this.pnlOptions.TabIndex = 14;
            // 
            // tabMain
            // 
            appearance20.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance20.BorderColor = System.Drawing.Color.Transparent;
            appearance20.ForeColor = System.Drawing.Color.FromArgb(196, 198, 212);
            appearance20.TextVAlignAsString = "Bottom";
            this.tabMain.Appearance = appearance20;
            appearance21.BackColor = System.Drawing.Color.FromArgb(197, 199, 203);
            this.tabMain.ClientAreaAppearance = appearance21;
            this.tabMain.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tabMain.Controls.Add(this.ultraTabPageControl1);
            this.tabMain.Controls.Add(this.ultraTabPageControl2);
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            appearance22.Cursor = System.Windows.Forms.Cursors.Hand;
            appearance22.ForeColor = System.Drawing.Color.White;
            this.tabMain.HotTrackAppearance = appearance22;
            this.tabMain.Location = new System.Drawing.Point(0, 0);
            this.tabMain.Name = "tabMain";
            appearance23.FontData.BoldAsString = "True";
            appearance23.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance23.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance22.ImageBackground")));
            appearance23.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(5, 14, 5, 0);
            appearance23.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.tabMain.SelectedTabAppearance = appearance23;
            this.tabMain.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabMain.Size = new System.Drawing.Size(264, 110);
            this.tabMain.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Flat;
            this.tabMain.TabIndex = 0;
            ultraTab1.TabPage = this.ultraTabPageControl2;
            ultraTab1.Text = "Style Library";
            ultraTab2.TabPage = this.ultraTabPageControl1;
            ultraTab2.Text = "Update Mode";
            this.tabMain.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            this.tabMain.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.tabMain.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.tabMain.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(262, 89);
            // 
            // chShowPropertiesWindow
            // 
            appearance24.BackColor = System.Drawing.Color.Transparent;
            appearance24.BorderColor = System.Drawing.Color.Transparent;
            appearance24.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance24.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance23.ImageBackground")));
            appearance24.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance24.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            appearance24.TextHAlignAsString = "Center";
            this.chShowPropertiesWindow.Appearance = appearance24;
            this.chShowPropertiesWindow.BackColor = System.Drawing.Color.Transparent;
            this.chShowPropertiesWindow.BackColorInternal = System.Drawing.Color.Transparent;
            this.chShowPropertiesWindow.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance25.BorderColor = System.Drawing.Color.Transparent;
            this.chShowPropertiesWindow.CheckedAppearance = appearance25;
            this.chShowPropertiesWindow.Dock = System.Windows.Forms.DockStyle.Bottom;
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            appearance26.BorderColor = System.Drawing.Color.Transparent;
            appearance26.Cursor = System.Windows.Forms.Cursors.Hand;
            appearance26.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance25.ImageBackground")));
            appearance26.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance26.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.chShowPropertiesWindow.HotTrackingAppearance = appearance26;
            this.chShowPropertiesWindow.Location = new System.Drawing.Point(0, 110);
            this.chShowPropertiesWindow.Name = "chShowPropertiesWindow";
            this.chShowPropertiesWindow.Size = new System.Drawing.Size(264, 24);
            this.chShowPropertiesWindow.Style = Infragistics.Win.EditCheckStyle.Button;
            this.chShowPropertiesWindow.TabIndex = 1;
            this.chShowPropertiesWindow.Text = "&Show/Hide Property Panel";
            this.toolTip1.SetToolTip(this.chShowPropertiesWindow, "Show the Property editing window");
            this.chShowPropertiesWindow.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.chShowPropertiesWindow.UseMnemonics = true;
            this.chShowPropertiesWindow.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.chShowPropertiesWindow.CheckedChanged += new System.EventHandler(this.chShowPropertiesWindow_CheckedChanged);
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.FromArgb(197, 199, 203);
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 134);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(264, 6);
            this.splitter1.TabIndex = 15;
            this.splitter1.TabStop = false;
            // 
            // ultraTouchProvider1
            // 
            this.ultraTouchProvider1.ContainingControl = this;
            this.ultraTouchProvider1.Enabled = false;
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(264, 654);
            this.Controls.Add(this.pnlRoleExplorer);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.pnlOptions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "AppStylist";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.VisibleChanged += new System.EventHandler(this.MainForm_VisibleChanged);
            this.ultraTabPageControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpSLButtons)).EndInit();
            this.grpSLButtons.ResumeLayout(false);
            this.ultraTabPageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chAutoUpdate)).EndInit();
            this.pnlOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).EndInit();
            this.tabMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chShowPropertiesWindow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTouchProvider1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		#region LoadFromStyleManager

		/// <summary>
		/// If the style manager has no style information to load, a new library is started, so the
		/// stylist always has one to edit.
		/// </summary>
		internal void LoadFromStyleManager()
		{
			if ( null != this.appStylistSupport )
			{
				// Loading comes first so that HasStyleInfo describes what the style manager
				// actually supplied.
				this.appStylistSupport.LoadFromStyleManager();

				if ( false == this.appStylistSupport.HasStyleInfo )
					this.appStylistSupport.NewStyleLibrary();
			}
		}

		#endregion //LoadFromStyleManager

		#region SetFormInfo

		/// <summary>
		/// The new text appears in the title only on the next UpdateUI call, because nothing here
		/// refreshes the title.
		/// </summary>
		internal void SetFormInfo( string text )
		{
			_forminfoText = text;
		}

		#endregion //SetFormInfo

		#region UpdateStyleLibraryName

		/// <summary>
		/// While the window is visible, the designer default style set name is switched off under
		/// the old name and back on under the new one. This keeps the switch from repainting the
		/// whole application along the way. While the window is hidden, only the name changes.
		/// </summary>
		internal void UpdateStyleLibraryName( string value )
		{
			if ( null != this.appStylistSupport )
			{
				// Disable and re-enable the designer default style set name around the
				// change to avoid repaints throughout the app
				//
				if ( this.Visible )
					StyleManager.DisableDesignerDefaultStyleSetName(this.appStylistSupport.StyleLibraryName);

				// The disable call above read the old name before this assignment, and the enable
				// call below reads the new one. That keeps exactly one name switched on while
				// visible.
				this.appStylistSupport.StyleLibraryName = value;

				if ( this.Visible )
					StyleManager.EnableDesignerDefaultStyleSetName(this.appStylistSupport.StyleLibraryName);
			}
		}

		#endregion //UpdateStyleLibraryName

		#region InitializeUI

		/// <summary>
		/// Called once from the constructor, after the designer code has built every control.
		/// </summary>
		private void InitializeUI()
		{
			// The support component needs its owning window set before its drop-down and role
			// explorer are placed in this form.
			this.appStylistSupport.OwningWindow = this;

			// Role settings are applied to this form's own child controls, so the stylist window
			// is styled by its own library and not the one being edited.
			StyleUtilities.SynchronizeComponentRoleSettingsOnChildren( this, true, null, true, "AppStylistDesignerStyleLibrary" );

			// Add the Role Explorer to this container
			//
			this.pnlRoleExplorer.Controls.Add(this.appStylistSupport.StyleSetListDropDown);
			// The drop-down is added to the panel before the role explorer.
			this.appStylistSupport.StyleSetListDropDown.Dock = System.Windows.Forms.DockStyle.Top;

			this.pnlRoleExplorer.Controls.Add(this.appStylistSupport.RoleExplorer);
			this.appStylistSupport.RoleExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
			// BringToFront makes the role explorer dock after the drop-down. The Fill area then
			// takes only the space left below the Top-docked list.
			this.appStylistSupport.RoleExplorer.BringToFront();

			// Set the Auto-Refresh flag to true
			//
			this.chAutoUpdate.Checked = true;
			// Setting Checked to true above raises CheckedChanged if the box was unchecked, and
			// that handler assigns the same flag. This direct assignment makes the flag hold even
			// if no event fired.
			this.appStylistSupport.AutoRefreshEnabled = true;

			// This is set through the type, not through an instance, so it is not tied to this
			// form.
			Infragistics.Win.AppStyling.Runtime.RoleSelectionUI.Enabled = true;

			// Localize the labels of the main UI
			this.tabMain.Tabs[0].Text = SR.GetString("LD_RuntimeShellMainForm_Tab1Text");
			// The index follows the AddRange order in InitializeComponent: 0 is the Style Library
			// tab and 1 is the Update Mode tab.
			this.tabMain.Tabs[1].Text = SR.GetString("LD_RuntimeShellMainForm_Tab2Text");
			this.chShowPropertiesWindow.Text = SR.GetString("LD_RuntimeShellMainForm_ShowPropertiesWindow");
			this.cmdLoadStyleLibrary.Text = SR.GetString("LD_RuntimeShellMainForm_LoadStyleLibrary");
			this.cmdSaveStyleLibrary.Text = SR.GetString("LD_RuntimeShellMainForm_SaveStyleLibrary");
			this.cmdSaveStyleLibraryAs.Text = SR.GetString("LD_RuntimeShellMainForm_SaveStyleLibraryAs");
			this.cmdNewStyleLibrary.Text = SR.GetString("LD_RuntimeShellMainForm_NewStyleLibrary");
			this.chAutoUpdate.Text = SR.GetString("LD_RuntimeShellMainForm_AutoUpdate");
			this.cmdUpdateNow.Text = SR.GetString("LD_RuntimeShellMainForm_UpdateNow");

			// This replaces the tooltip that the designer code assigned to the same checkbox.
			this.toolTip1.SetToolTip( this.chShowPropertiesWindow, SR.GetString( "LD_RuntimeShellMainForm_Tooltip_ShowPropertiesWindow" ) );
			this.toolTip1.SetToolTip( this.cmdLoadStyleLibrary, SR.GetString( "LD_RuntimeShellMainForm_Tooltip_LoadStyleLibrary" ) );
			this.toolTip1.SetToolTip( this.cmdSaveStyleLibrary, SR.GetString( "LD_RuntimeShellMainForm_Tooltip_SaveStyleLibrary" ) );
			this.toolTip1.SetToolTip( this.cmdSaveStyleLibraryAs, SR.GetString( "LD_RuntimeShellMainForm_Tooltip_SaveStyleLibraryAs" ) );
			this.toolTip1.SetToolTip( this.cmdNewStyleLibrary, SR.GetString( "LD_RuntimeShellMainForm_Tooltip_NewStyleLibrary" ) );

			// Initialize the state of the UI
			//
			UpdateUI();
        }

		#endregion //InitializeUI	
	
		#region OnNewStyleset
		
		private void OnNewStyleset()
		{

        }

        #endregion //OnNewStyleset	
	
		#region PromptToSave

		/// <summary>
		/// Returns false only when the user cancels or when a save they chose fails. NoPromptNeeded
		/// and NotSaved both let the caller go on.
		/// </summary>
		private bool PromptToSave()
		{
			// Starts true, so any result the switch does not list lets the caller go on.
			bool bResult = true;
			// The support component decides whether a prompt is needed and shows it.
			Infragistics.Win.AppStyling.Runtime.PromptToSaveResult result = this.appStylistSupport.PromptToSave();

			switch(result)
			{
				case Infragistics.Win.AppStyling.Runtime.PromptToSaveResult.NoPromptNeeded:
				case Infragistics.Win.AppStyling.Runtime.PromptToSaveResult.NotSaved:
					bResult = true;
					break;
				case Infragistics.Win.AppStyling.Runtime.PromptToSaveResult.Saved:
					// The prompt only records that the user chose to save. The save happens here,
					// and its result decides whether closing goes on.
					bResult = this.appStylistSupport.SaveStyleLibrary();
					break;
				case Infragistics.Win.AppStyling.Runtime.PromptToSaveResult.Cancelled:
					bResult = false;
					break;
			}

			return bResult;
		}

		#endregion //PromptToSave

		#region UpdateUI

		/// <summary>
		/// Runs after every relevant change and reads everything it needs fresh, so calling it
		/// repeatedly is harmless. Example: auto-refresh unchecked, IsDirty true, FileName
		/// "C:\a\b.isl". Refresh is enabled, Save is enabled only if the previous origin was
		/// FromFile, the origin becomes FromFile, and the label shows "*" with the root name.
		/// </summary>
		private void UpdateUI()
		{
			// State of controls
			//
			if ( this.chAutoUpdate.CheckState == CheckState.Checked )
				this.cmdUpdateNow.Enabled = false;
			else
				this.cmdUpdateNow.Enabled = this.appStylistSupport.IsDirty;

			// Reading PropertiesForm creates the panel the first time, hidden. Setting the
			// checkbox here raises CheckedChanged, which shows or hides the panel to match its
			// current state.
			this.chShowPropertiesWindow.Checked = this.PropertiesForm.Visible;

			// Plain Save needs both unsaved changes and a library that came from a file. An
			// in-memory library can only be written with Save As.
			this.cmdSaveStyleLibrary.Enabled = this.appStylistSupport.IsDirty && ( _stylesetOrigin == StylesetOrigin.FromFile );
			// Save As and New are always available, whatever the origin or dirty state.
			this.cmdSaveStyleLibraryAs.Enabled = true;

			this.cmdNewStyleLibrary.Enabled = true;

			// Labels
			//
			if ( this.appStylistSupport.FileName != null && this.appStylistSupport.FileName.Length > 0 )
			{
				// Only the name derived from the full path is shown in the label and title.
				string strRootname = Utilities.FileNameFromFullPath( this.appStylistSupport.FileName );
				
				// A null or zero-length FileName falls to the else branch and marks the library as
				// in-memory.
				_stylesetOrigin = StylesetOrigin.FromFile;

				// IsDirtyLiteral puts "*" into the text when there are unsaved changes.
				this.lblStyleLibraryName.Text = SR.GetString( "LD_RuntimeShellMainForm_StyleLibraryName_FileMode", this.IsDirtyLiteral, strRootname );
				this.Text = SR.GetString( "LD_RuntimeShellMainForm_Title_FileMode", _forminfoText, this.IsDirtyLiteral, strRootname );
			}
			else
			{
				_stylesetOrigin = StylesetOrigin.FromMemory;
				
				// This text is replaced at once by the localized string on the next line, so only
				// the localized text is ever shown.
				this.lblStyleLibraryName.Text = STYLESET_LABEL_PREFIX + "[" + this.IsDirtyLiteral + MainForm.STYLESET_IN_MEMORY_LITERAL + "]";

				this.lblStyleLibraryName.Text = SR.GetString( "LD_RuntimeShellMainForm_StyleLibraryName_InMemoryMode", this.IsDirtyLiteral );

				// The in-memory title has no file name argument, only the form info text and the
				// dirty marker.
				this.Text = SR.GetString( "LD_RuntimeShellMainForm_Title_InMemoryMode", _forminfoText, this.IsDirtyLiteral );
			}
		}

		#endregion //UpdateUI	
			
		#region IsDirtyLiteral

		/// <summary>
		/// This is "*" when there are unsaved changes and empty otherwise. It is placed as a marker
		/// in the label and title strings.
		/// </summary>
		private string IsDirtyLiteral
        {
            get 
			{ 
				// Reads IsDirty on each access, so the marker always matches the support
				// component's current state.
				return this.appStylistSupport.IsDirty ? "*" : "";
			}
        }

		#endregion //IsDirtyLiteral	
	
		#region PropertiesForm
		/// <summary>
		/// The panel is created lazily, owned by this form and placed at the bottom-right of the
		/// screen. It starts hidden. Its VisibleChanged event is hooked once, at creation, so the
		/// checkbox follows the panel when the user closes it directly.
		/// </summary>
		private PropertiesForm PropertiesForm
		{
			get
			{
				if ( _propertiesForm == null )
				{
					// The panel receives the same support component, so both windows edit one
					// library.
					_propertiesForm = new PropertiesForm( this.appStylistSupport, this );
					_propertiesForm.Owner = this;

					Utilities.PositionFormAtBottomRightScreenEdge( _propertiesForm );

					// The VisibleChanged handler is attached only after this initial hide, so
					// creating the panel inside UpdateUI does not run UpdateUI again.
					_propertiesForm.Visible = false;

					_propertiesForm.VisibleChanged += new EventHandler( this.OnPropertiesFormVisibilityChanged );
				}

				return _propertiesForm;
			}
		}
		#endregion PropertiesForm	
		
		#region CurrentFileName

		public string CurrentFileName
		{
			// This is null or empty for an in-memory library, the same case UpdateUI tests when
			// choosing the in-memory label.
			get{ return this.appStylistSupport.FileName; }
		}

		#endregion //CurrentFileName	
  
		#region Event Handlers

		#region appStylistSupport_DirtyChanged

		/// <summary>
		/// Dirty, file name and style changes from the support component are all handled by
		/// recomputing the whole UI.
		/// </summary>
		private void appStylistSupport_DirtyChanged(object sender, EventArgs e)
		{
			this.UpdateUI();
		}

		#endregion //appStylistSupport_DirtyChanged	
	
		#region appStylistSupport_SelectedObjectNameChanged

		private void appStylistSupport_SelectedObjectNameChanged(object sender, EventArgs e)
		{
			
		}

		#endregion //appStylistSupport_SelectedObjectNameChanged	
    
		#region appStylistSupport_FileNameChanged

		private void appStylistSupport_FileNameChanged(object sender, EventArgs e)
		{
			this.UpdateUI();
		}

		#endregion //appStylistSupport_FileNameChanged	
	
		#region appStylistSupport_StyleChanged

		private void appStylistSupport_StyleChanged(object sender, EventArgs e)
		{
			this.UpdateUI();
		}

		#endregion //appStylistSupport_StyleChanged	
	
		#region chAutoUpdate_CheckStateChanged

		private void chAutoUpdate_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Turning auto-refresh on makes UpdateUI disable the manual refresh button. Turning it
			// off makes that button follow IsDirty.
			this.appStylistSupport.AutoRefreshEnabled = this.chAutoUpdate.Checked;


			this.UpdateUI();
		}

		#endregion //chAutoUpdate_CheckStateChanged

		#region chShowPropertiesWindow_CheckedChanged

		private void chShowPropertiesWindow_CheckedChanged(object sender, System.EventArgs e)
		{
			// The Show or Hide call raises the panel's VisibleChanged, whose handler runs
			// UpdateUI. UpdateUI sets the checkbox to the state it already has, so the chain ends
			// there.
			if ( this.chShowPropertiesWindow.Checked )
				this.PropertiesForm.Show();
			else
				this.PropertiesForm.Hide();
		}

		#endregion //chShowPropertiesWindow_CheckedChanged	
	
		#region cmdNewStyleLibrary_Click

		private void cmdNewStyleLibrary_Click(object sender, System.EventArgs e)
		{
			// The dirty flag and file name are captured before NewStyleLibrary so its prompt
			// outcome can be inferred afterwards.
			bool oldDirty = this.appStylistSupport.IsDirty;
			string oldName = this.appStylistSupport.FileName;
			// Example: a dirty library from "a.isl" and Cancel at the prompt leave dirty true and
			// the same name, so the test below is false and nothing is pushed. With a clean
			// library, !oldDirty alone makes it true.
			this.appStylistSupport.NewStyleLibrary( );
			// The style manager is pushed unless the user backed out of the save prompt, which is
			// shown only for a dirty library and then leaves the dirty flag and file name unchanged.
			// A clean library is always replaced, even when both look the same afterwards.
			if ( !oldDirty || oldDirty != this.appStylistSupport.IsDirty || oldName != this.appStylistSupport.FileName )
				this.appStylistSupport.UpdateStyleManager( );
			this.UpdateUI();
		}

		#endregion //cmdNewStyleLibrary_Click

		#region cmdLoadStyleLibrary_Click

		private void cmdLoadStyleLibrary_Click(object sender, System.EventArgs e)
		{
            // A false result returns at once, leaving the origin, the style manager and the labels
            // as they were.
            bool result = this.appStylistSupport.OpenStyleLibrary();
			if ( result == false )
				return;

			// The origin is also set again by UpdateUI from the same file-name test. It is set
			// here so it is already correct before UpdateStyleManager runs.
			if ( this.appStylistSupport.FileName == null || this.appStylistSupport.FileName.Length < 1 )
				_stylesetOrigin = StylesetOrigin.FromMemory;
			else
				_stylesetOrigin = StylesetOrigin.FromFile;

			// The loaded library is pushed to the style manager before the labels change, whether
			// or not auto-refresh is on.
			this.appStylistSupport.UpdateStyleManager( );
			this.UpdateUI( );
		}

		#endregion //cmdLoadStyleLibrary_Click

		#region cmdSaveStyleLibrary_Click

		private void cmdSaveStyleLibrary_Click(object sender, System.EventArgs e)
		{
			this.appStylistSupport.SaveStyleLibrary();
		}

		#endregion //cmdSaveStyleLibrary_Click

		#region cmdSaveStyleLibraryAs_Click

		private void cmdSaveStyleLibraryAs_Click(object sender, System.EventArgs e)
		{
			this.appStylistSupport.SaveStyleLibraryAs();
		}

		#endregion //cmdSaveStyleLibraryAs_Click

		#region cmdUpdateNow_Click

		/// <summary>
		/// Nothing is pushed when there are no unsaved changes.
		/// </summary>
		private void cmdUpdateNow_Click(object sender, System.EventArgs e)
		{
			if ( this.appStylistSupport.IsDirty )
				this.appStylistSupport.UpdateStyleManager();
		}

		#endregion //cmdUpdateNow_Click

		#region MainForm_Closing

		/// <summary>
		/// Closing is always cancelled, so the form is only hidden and can be shown again. A Cancel
		/// in either save prompt returns early, which leaves the form open because e.Cancel is
		/// already true.
		/// </summary>
		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The form is only hidden, never closed
			//
			e.Cancel = true;

			// Prompt the user to save the StyleSet if the current set is "dirty"
			if (this.appStylistSupport.IsDirty)
			{
				// An in-memory library that is not auto-refreshed may hold edits the application
				// screens have not picked up yet. Yes pushes them to the style manager before the
				// save prompt runs. No skips that push but still reaches the save prompt.
				if ( _stylesetOrigin == StylesetOrigin.FromMemory && false == this.chAutoUpdate.Checked )
				{
					System.Windows.Forms.DialogResult  mbResult;
					using ( Infragistics.Win.UltraMessageBox.UltraMessageBoxInfo info = new UltraMessageBoxInfo() )
					{
						info.Owner = this;
						info.Text  = LocalizedStrings.PromptToSaveDialogText;
						info.Caption = LocalizedStrings.PromptToSaveDialogTitle;
						info.Buttons = System.Windows.Forms.MessageBoxButtons.YesNoCancel;
						info.Icon    = System.Windows.Forms.MessageBoxIcon.Question;
						info.DefaultButton = System.Windows.Forms.MessageBoxDefaultButton.Button1;
						// The box is owned by this form and shown through the support component's
						// message box manager. Button1, which is Yes, is the default.
						mbResult = this.appStylistSupport.UltraMessageBoxManager.ShowMessageBox(info);
					}
				
					if ( mbResult == DialogResult.Cancel )
						return;
					else if ( mbResult == DialogResult.Yes )
						this.appStylistSupport.UpdateStyleManager();
				}

				// The user chose to cancel so we take no action
				//
				bool bOkayToClose = this.PromptToSave();
				if ( false == bOkayToClose )
					return;
			}

			// Activate the owner window.
			// 
			if ( this == Form.ActiveForm && null != this.Owner && this.Owner.IsHandleCreated )
				this.Owner.Activate( );

			// Hide the Property form
			//
			this.PropertiesForm.Hide();

			// Hide this form
			//
			this.Hide();
		}



		#endregion //MainForm_Closing

		#region MainForm_Load

		private void MainForm_Load(object sender, System.EventArgs e)
		{
			
		}

		#endregion //MainForm_Load

		#region OnPropertiesFormVisibilityChanged

		private void OnPropertiesFormVisibilityChanged( object sender, EventArgs e )
		{
			// UpdateUI sets the checkbox to the panel's new visibility. This keeps the checkbox in
			// step when the panel is closed by its own window controls.
			this.UpdateUI();
		}
		#endregion OnPropertiesFormVisibilityChanged

		#region MainForm_VisibleChanged

		/// <summary>
		/// Showing the window switches the designer default style set name on, and hiding it
		/// switches the name off, so it is active only while the stylist can be seen.
		/// UpdateStyleLibraryName depends on this pairing.
		/// </summary>
		private void MainForm_VisibleChanged(object sender, System.EventArgs e)
		{
			// The Hide at the end of the closing handler reaches this branch too, so hiding the
			// stylist switches the name off.
			if ( this.Visible )
				StyleManager.EnableDesignerDefaultStyleSetName( this.appStylistSupport.StyleLibraryName );
			else
				StyleManager.DisableDesignerDefaultStyleSetName( this.appStylistSupport.StyleLibraryName );
		}

		#endregion //MainForm_VisibleChanged	
	
		#endregion //Event Handlers	
	}
}
