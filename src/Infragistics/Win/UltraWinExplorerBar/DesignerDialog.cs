/*
 * Edits an UltraExplorerBar at design time. Every combo, trackbar, spinner and button handler
 * writes straight to the control passed to the constructor, and there is no separate apply step.
 * The Load handler restores the dialog's geometry and tab from the current user's registry key and
 * fills each page from the control. It also builds the trees while the loading flag mutes
 * tab-change work. The tvObjects tree mirrors explorerBar.Groups and each group's Items by
 * position, with a TreeEntry in every node's Tag, and the property grid edits the selected entry.
 * The import tab copies checked groups and items from a listbar on the same form, and closing the
 * dialog saves its geometry.
 */
namespace Infragistics.Win.UltraWinExplorerBar
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Collections;
	using System.Security.Permissions;

	using Infragistics.Win.UltraWinListBar;
	using Infragistics.Win;
	using Infragistics.Shared;

	/// <summary>
	/// Both demands name the FullTrust permission set, so a class that derives from this form and
	/// any direct caller of its members must run with full trust.
	/// </summary>
	[PermissionSetAttribute(SecurityAction.InheritanceDemand, Name="FullTrust"),
	PermissionSetAttribute(SecurityAction.LinkDemand, Name="FullTrust")]
	public class DesignerDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owns imageList1 and toolTip1, which InitializeComponent creates with this container, so
		/// Dispose releases them through it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabPage tabPage1;		
		private System.Windows.Forms.Splitter splitter1;
		/// <summary>
		/// Tree of the edited control: one root node, a child node per group and a grandchild node
		/// per item, each tagged with a TreeEntry.
		/// </summary>
		private System.Windows.Forms.TreeView tvObjects;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Panel panel3;
		private Infragistics.Win.IGControls.IGButton cmdAddGroup;
		private Infragistics.Win.IGControls.IGButton cmdAddItem;
		private System.Windows.Forms.Panel pnlTitle;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.PictureBox pictureBox1;
		private Infragistics.Win.IGControls.IGButton cmdRemoveGroup;
		private Infragistics.Win.IGControls.IGButton cmdRemoveItem;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TabControl tabMain;
		/// <summary>
		/// Node images use index 0 for the control, 1 for a group and 2 for an item.
		/// </summary>
		private System.Windows.Forms.ImageList imageList1;
		private Infragistics.Win.IGControls.IGButton cmdClose;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Splitter splitter2;
		/// <summary>
		/// Holds one ListbarControlWrapper per listbar found on the form, and shows each one
		/// through the wrapper's ToString.
		/// </summary>
		private System.Windows.Forms.ListBox lstListbarControls;
		private System.Windows.Forms.Panel pnlImport;
		/// <summary>
		/// Check-box tree of the chosen listbar's groups and items. Each node is tagged with a
		/// TreeEntry whose Entry is a listbar group or item held as object.
		/// </summary>
		private System.Windows.Forms.TreeView tvListbarObjects;
		private Infragistics.Win.IGControls.IGButton cmdStartImport;
		private Infragistics.Win.IGControls.IGRadioButton opRetainGroups;
		private Infragistics.Win.IGControls.IGRadioButton opClearGroups;
		/// <summary>
		/// Bound to explorerBar by the constructor. It shows the Entry of whichever tvObjects node
		/// is selected.
		/// </summary>
		private Infragistics.Shared.UltraPropPagePropertyGrid propertyGrid1;
		private System.Windows.Forms.PictureBox pictureBox2;

		// tabs
		private System.Windows.Forms.TabPage tabPage3;
		/// <summary>
		/// coStyle, coViewStyle, coGroupStyle and coAcceptsFocus list enum names, so each
		/// SelectedIndex is cast straight back to the enum value.
		/// </summary>
		private System.Windows.Forms.ComboBox coStyle;
		private Infragistics.Win.IGControls.IGCheckBox chSupportsThemes;
		private System.Windows.Forms.ComboBox coViewStyle;
		private System.Windows.Forms.ComboBox coGroupStyle;

		private System.Windows.Forms.TabPage tabPage4;
		/// <summary>
		/// Ranges from 1 to 10 and writes explorerBar.ColumnCount whenever its value changes.
		/// </summary>
		private System.Windows.Forms.NumericUpDown spinColumnCount;
		private System.Windows.Forms.TrackBar tbColumnSpacing;
		private System.Windows.Forms.NumericUpDown spinColumnsSpanned;
		/// <summary>
		/// Lists the groups in collection order with no extra first entry, so its SelectedIndex is
		/// the Groups index directly, unlike coMarginGroups.
		/// </summary>
		private System.Windows.Forms.ComboBox coGroups2;
		private System.Windows.Forms.TrackBar tbGroupSpacing;
		/// <summary>
		/// The four margin trackbars run from -1 to 100, so the reset value -1 is their minimum.
		/// </summary>
		private System.Windows.Forms.TrackBar tbLeftMargin;
		private Infragistics.Win.IGControls.IGButton cmdResetMarginsToDefaults;
		private System.Windows.Forms.Label lblMarginSizerInner;
		/// <summary>
		/// Chooses which Margins object the four trackbars edit. GetSelectedMarginsObject maps its
		/// three indices.
		/// </summary>
		private System.Windows.Forms.ComboBox coMargins;
		private System.Windows.Forms.Label lblTopMargin;
		private System.Windows.Forms.Label lblBottomMargin;
		private System.Windows.Forms.Label lblLeftMargin;
		private System.Windows.Forms.Label lblRightMargin;
		private System.Windows.Forms.TrackBar tbBottomMargin;
		private System.Windows.Forms.TrackBar tbRightMargin;
		private System.Windows.Forms.TrackBar tbTopMargin;
		private System.Windows.Forms.GroupBox grpExplorerBarLayout;
		private System.Windows.Forms.GroupBox grpGroupStyle;
		private System.Windows.Forms.Label lblViewStyle;
		private System.Windows.Forms.Label lblControlStyle;
		private System.Windows.Forms.Label lblGroupStyle1;
		private System.Windows.Forms.Label lblGroupStyle2;
		private System.Windows.Forms.Label lblColumnSpacing;
		private System.Windows.Forms.Label lblColumnCount;
		private System.Windows.Forms.GroupBox grpColumnSpanning;
		private System.Windows.Forms.Label lblGroupLayout;
		private System.Windows.Forms.Label lblGroupSpacing;
		private System.Windows.Forms.GroupBox grpMargins;
		private System.Windows.Forms.Label lblColumnsSpanned;
		private System.Windows.Forms.Label lblImportStep3;
		private System.Windows.Forms.Label lblImportStep2;
		private System.Windows.Forms.Label lblImportStep1;
		private System.Windows.Forms.Label lblImportDesc2;
		private System.Windows.Forms.Label lblImportDesc1;

		private System.Windows.Forms.TabPage tabPage5;
		private System.Windows.Forms.Label lblLoadControlLayout;
		private Infragistics.Win.IGControls.IGButton cmdLoadLayout;
		private System.Windows.Forms.GroupBox grpLoadControlLayout;
		private System.Windows.Forms.GroupBox grpSaveControlLayout;
		private System.Windows.Forms.Label lblSaveControlLayout;
		private Infragistics.Win.IGControls.IGButton cmdSaveLayout;
		/// <summary>
		/// The control being edited. The constructor sets it after InitializeComponent has run.
		/// </summary>
		private UltraExplorerBar explorerBar;
		
		// flag indicating if we need to initialize the Import tab Listbar list
		private bool importPageInitialized = false;
		
		// secondary flag to prevent "re-entrance" when auto-selecting parents when a child is selected
		private bool processingAfterCheckEvent = false;

		// flag to block certain events while the Dialog is loading
		private bool loading = false;

		private System.Windows.Forms.ComboBox coAcceptsFocus;
		private System.Windows.Forms.Label lblAcceptsFocus;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.PictureBox picMoveUp;
		private System.Windows.Forms.PictureBox picMoveDown;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;

		// the initial tab selection of the dialog
		private DesignerDialogTab initialTab;
		private System.Windows.Forms.Label lblMarginGroup;
		/// <summary>
		/// Entry 0 stands for all groups, and entries 1 onward stand for Groups[0] onward. It is
		/// enabled only for the two item-area margin choices.
		/// </summary>
		private System.Windows.Forms.ComboBox coMarginGroups;

		/// <summary>
		/// Created on first use of SubObjectPropChangeHandler and reused after that.
		/// </summary>
		private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler = null;

		#region Constructor, Dispose

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="explorerBar">Explorer Bar control to customize</param>
		/// <param name="initialTab">The initial tab to open on the dialog</param>
		internal DesignerDialog(UltraExplorerBar explorerBar, DesignerDialogTab initialTab)  
		{
			// InitializeComponent must run first so that the string and layout steps find their
			// controls. The resource strings then replace the designer texts, and LocalizeDialog
			// moves and resizes the toolbar buttons.
			InitializeComponent();
			InitializeDialogStrings();
			LocalizeDialog();
			this.explorerBar = explorerBar;
			this.initialTab = initialTab;
			// The grid is bound before Load runs. Later, Load selects the root node and hands the
			// grid its first object.
			propertyGrid1.Initialize(this.explorerBar);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) 
		{
			// The container is disposed only when disposing is true, and that releases the image
			// list and the tooltip.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );

		}
		#endregion

		#region Generated code

		// NOTE: The following procedure is required by the Windows Form Designer.
		
		#region InitializeComponent
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DesignerDialog));
			this.pnlTitle = new System.Windows.Forms.Panel();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lblTitle = new System.Windows.Forms.Label();
			this.tabMain = new System.Windows.Forms.TabControl();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.coAcceptsFocus = new System.Windows.Forms.ComboBox();
			this.lblAcceptsFocus = new System.Windows.Forms.Label();
			this.grpGroupStyle = new System.Windows.Forms.GroupBox();
			this.lblGroupStyle1 = new System.Windows.Forms.Label();
			this.coGroupStyle = new System.Windows.Forms.ComboBox();
			this.lblGroupStyle2 = new System.Windows.Forms.Label();
			this.coStyle = new System.Windows.Forms.ComboBox();
			this.lblViewStyle = new System.Windows.Forms.Label();
			this.chSupportsThemes = new Infragistics.Win.IGControls.IGCheckBox();
			this.lblControlStyle = new System.Windows.Forms.Label();
			this.coViewStyle = new System.Windows.Forms.ComboBox();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.panel3 = new System.Windows.Forms.Panel();
			this.propertyGrid1 = new Infragistics.Shared.UltraPropPagePropertyGrid();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.tvObjects = new System.Windows.Forms.TreeView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.panel2 = new System.Windows.Forms.Panel();
			this.picMoveUp = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cmdAddGroup = new Infragistics.Win.IGControls.IGButton();
			this.cmdAddItem = new Infragistics.Win.IGControls.IGButton();
			this.cmdRemoveGroup = new Infragistics.Win.IGControls.IGButton();
			this.cmdRemoveItem = new Infragistics.Win.IGControls.IGButton();
			this.label2 = new System.Windows.Forms.Label();
			this.picMoveDown = new System.Windows.Forms.PictureBox();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.grpExplorerBarLayout = new System.Windows.Forms.GroupBox();
			this.lblColumnSpacing = new System.Windows.Forms.Label();
			this.spinColumnCount = new System.Windows.Forms.NumericUpDown();
			this.lblColumnCount = new System.Windows.Forms.Label();
			this.tbColumnSpacing = new System.Windows.Forms.TrackBar();
			this.grpColumnSpanning = new System.Windows.Forms.GroupBox();
			this.lblColumnsSpanned = new System.Windows.Forms.Label();
			this.spinColumnsSpanned = new System.Windows.Forms.NumericUpDown();
			this.lblGroupLayout = new System.Windows.Forms.Label();
			this.coGroups2 = new System.Windows.Forms.ComboBox();
			this.lblGroupSpacing = new System.Windows.Forms.Label();
			this.tbGroupSpacing = new System.Windows.Forms.TrackBar();
			this.grpMargins = new System.Windows.Forms.GroupBox();
			this.coMarginGroups = new System.Windows.Forms.ComboBox();
			this.lblMarginGroup = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lblBottomMargin = new System.Windows.Forms.Label();
			this.tbLeftMargin = new System.Windows.Forms.TrackBar();
			this.cmdResetMarginsToDefaults = new Infragistics.Win.IGControls.IGButton();
			this.lblMarginSizerInner = new System.Windows.Forms.Label();
			this.coMargins = new System.Windows.Forms.ComboBox();
			this.lblTopMargin = new System.Windows.Forms.Label();
			this.lblLeftMargin = new System.Windows.Forms.Label();
			this.lblRightMargin = new System.Windows.Forms.Label();
			this.tbBottomMargin = new System.Windows.Forms.TrackBar();
			this.tbRightMargin = new System.Windows.Forms.TrackBar();
			this.tbTopMargin = new System.Windows.Forms.TrackBar();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.grpLoadControlLayout = new System.Windows.Forms.GroupBox();
			this.lblLoadControlLayout = new System.Windows.Forms.Label();
			this.cmdLoadLayout = new Infragistics.Win.IGControls.IGButton();
			this.grpSaveControlLayout = new System.Windows.Forms.GroupBox();
			this.lblSaveControlLayout = new System.Windows.Forms.Label();
			this.cmdSaveLayout = new Infragistics.Win.IGControls.IGButton();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.pnlImport = new System.Windows.Forms.Panel();
			this.cmdStartImport = new Infragistics.Win.IGControls.IGButton();
			this.lblImportStep3 = new System.Windows.Forms.Label();
			this.opRetainGroups = new Infragistics.Win.IGControls.IGRadioButton();
			this.opClearGroups = new Infragistics.Win.IGControls.IGRadioButton();
			this.lblImportStep2 = new System.Windows.Forms.Label();
			this.tvListbarObjects = new System.Windows.Forms.TreeView();
			this.lblImportStep1 = new System.Windows.Forms.Label();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblImportDesc2 = new System.Windows.Forms.Label();
			this.lstListbarControls = new System.Windows.Forms.ListBox();
			this.lblImportDesc1 = new System.Windows.Forms.Label();
			this.cmdClose = new Infragistics.Win.IGControls.IGButton();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.pnlTitle.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.tabMain.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.grpGroupStyle.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picMoveUp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picMoveDown)).BeginInit();
			this.tabPage4.SuspendLayout();
			this.grpExplorerBarLayout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinColumnCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbColumnSpacing)).BeginInit();
			this.grpColumnSpanning.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinColumnsSpanned)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbGroupSpacing)).BeginInit();
			this.grpMargins.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbLeftMargin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbBottomMargin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbRightMargin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbTopMargin)).BeginInit();
			this.tabPage5.SuspendLayout();
			this.grpLoadControlLayout.SuspendLayout();
			this.grpSaveControlLayout.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.pnlImport.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlTitle
			// 
			this.pnlTitle.BackColor = System.Drawing.Color.White;
			this.pnlTitle.Controls.Add(this.pictureBox2);
			this.pnlTitle.Controls.Add(this.pictureBox1);
			this.pnlTitle.Controls.Add(this.lblTitle);
			this.pnlTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTitle.Location = new System.Drawing.Point(0, 0);
			this.pnlTitle.Name = "pnlTitle";
			this.pnlTitle.Size = new System.Drawing.Size(528, 48);
			this.pnlTitle.TabIndex = 0;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(408, 9);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(120, 32);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox2.TabIndex = 2;
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 32);
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// lblTitle
			// 
			this.lblTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
			this.lblTitle.Location = new System.Drawing.Point(48, 6);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(323, 40);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "UltraExplorerBar";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabMain
			// 
			this.tabMain.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.tabMain.Controls.Add(this.tabPage3);
			this.tabMain.Controls.Add(this.tabPage1);
			this.tabMain.Controls.Add(this.tabPage4);
			this.tabMain.Controls.Add(this.tabPage5);
			this.tabMain.Controls.Add(this.tabPage2);
			this.tabMain.Location = new System.Drawing.Point(8, 56);
			this.tabMain.Name = "tabMain";
			this.tabMain.SelectedIndex = 0;
			this.tabMain.Size = new System.Drawing.Size(512, 328);
			this.tabMain.TabIndex = 0;
			this.tabMain.SelectedIndexChanged += new System.EventHandler(this.tabMain_SelectedIndexChanged);
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.coAcceptsFocus);
			this.tabPage3.Controls.Add(this.lblAcceptsFocus);
			this.tabPage3.Controls.Add(this.grpGroupStyle);
			this.tabPage3.Controls.Add(this.coStyle);
			this.tabPage3.Controls.Add(this.lblViewStyle);
			this.tabPage3.Controls.Add(this.chSupportsThemes);
			this.tabPage3.Controls.Add(this.lblControlStyle);
			this.tabPage3.Controls.Add(this.coViewStyle);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(504, 302);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Control Style";
			// 
			// coAcceptsFocus
			// 
			this.coAcceptsFocus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.coAcceptsFocus.Location = new System.Drawing.Point(16, 144);
			this.coAcceptsFocus.Name = "coAcceptsFocus";
			this.coAcceptsFocus.Size = new System.Drawing.Size(216, 21);
			this.coAcceptsFocus.TabIndex = 5;
			this.coAcceptsFocus.SelectedIndexChanged += new System.EventHandler(this.coAcceptsFocus_SelectedIndexChanged);
			// 
			// lblAcceptsFocus
			// 
			this.lblAcceptsFocus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblAcceptsFocus.Location = new System.Drawing.Point(16, 128);
			this.lblAcceptsFocus.Name = "lblAcceptsFocus";
			this.lblAcceptsFocus.Size = new System.Drawing.Size(208, 16);
			this.lblAcceptsFocus.TabIndex = 4;
			this.lblAcceptsFocus.Text = "&Accepts Focus";
			// 
			// grpGroupStyle
			// 
			this.grpGroupStyle.Controls.Add(this.lblGroupStyle1);
			this.grpGroupStyle.Controls.Add(this.coGroupStyle);
			this.grpGroupStyle.Controls.Add(this.lblGroupStyle2);
			this.grpGroupStyle.Location = new System.Drawing.Point(256, 16);
			this.grpGroupStyle.Name = "grpGroupStyle";
			this.grpGroupStyle.Size = new System.Drawing.Size(232, 192);
			this.grpGroupStyle.TabIndex = 7;
			this.grpGroupStyle.TabStop = false;
			this.grpGroupStyle.Text = "Group Style";
			// 
			// lblGroupStyle1
			// 
			this.lblGroupStyle1.Location = new System.Drawing.Point(16, 32);
			this.lblGroupStyle1.Name = "lblGroupStyle1";
			this.lblGroupStyle1.Size = new System.Drawing.Size(200, 56);
			this.lblGroupStyle1.TabIndex = 8;
			this.lblGroupStyle1.Text = "This will set the default style (large icons, small icons etc.) for all groups.";
			// 
			// coGroupStyle
			// 
			this.coGroupStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.coGroupStyle.Location = new System.Drawing.Point(16, 152);
			this.coGroupStyle.Name = "coGroupStyle";
			this.coGroupStyle.Size = new System.Drawing.Size(200, 21);
			this.coGroupStyle.TabIndex = 10;
			this.coGroupStyle.SelectedIndexChanged += new System.EventHandler(this.coGroupStyle_SelectedIndexChanged);
			// 
			// lblGroupStyle2
			// 
			this.lblGroupStyle2.Location = new System.Drawing.Point(16, 88);
			this.lblGroupStyle2.Name = "lblGroupStyle2";
			this.lblGroupStyle2.Size = new System.Drawing.Size(200, 56);
			this.lblGroupStyle2.TabIndex = 9;
			this.lblGroupStyle2.Text = "It can be overridden for individual groups via the Group\'s Settings.Style propert" +
				"y.";
			// 
			// coStyle
			// 
			this.coStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.coStyle.Location = new System.Drawing.Point(16, 32);
			this.coStyle.Name = "coStyle";
			this.coStyle.Size = new System.Drawing.Size(216, 21);
			this.coStyle.TabIndex = 1;
			this.coStyle.SelectedIndexChanged += new System.EventHandler(this.coStyle_SelectedIndexChanged);
			// 
			// lblViewStyle
			// 
			this.lblViewStyle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblViewStyle.Location = new System.Drawing.Point(16, 72);
			this.lblViewStyle.Name = "lblViewStyle";
			this.lblViewStyle.Size = new System.Drawing.Size(152, 16);
			this.lblViewStyle.TabIndex = 2;
			this.lblViewStyle.Text = "&View Style (look)";
			// 
			// chSupportsThemes
			// 
			this.chSupportsThemes.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chSupportsThemes.Location = new System.Drawing.Point(16, 200);
			this.chSupportsThemes.Name = "chSupportsThemes";
			this.chSupportsThemes.Size = new System.Drawing.Size(208, 16);
			this.chSupportsThemes.TabIndex = 6;
			this.chSupportsThemes.Text = "&Use XP Themes";
			this.chSupportsThemes.ThreeState = true;
			this.chSupportsThemes.CheckedChanged += new System.EventHandler(this.chSupportsThemes_CheckedChanged);
			// 
			// lblControlStyle
			// 
			this.lblControlStyle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblControlStyle.Location = new System.Drawing.Point(16, 16);
			this.lblControlStyle.Name = "lblControlStyle";
			this.lblControlStyle.Size = new System.Drawing.Size(160, 16);
			this.lblControlStyle.TabIndex = 0;
			this.lblControlStyle.Text = "&Control Style (behavior)";
			// 
			// coViewStyle
			// 
			this.coViewStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.coViewStyle.Location = new System.Drawing.Point(16, 88);
			this.coViewStyle.Name = "coViewStyle";
			this.coViewStyle.Size = new System.Drawing.Size(216, 21);
			this.coViewStyle.TabIndex = 3;
			this.coViewStyle.SelectedIndexChanged += new System.EventHandler(this.coViewStyle_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.panel3);
			this.tabPage1.Controls.Add(this.splitter1);
			this.tabPage1.Controls.Add(this.tvObjects);
			this.tabPage1.Controls.Add(this.panel2);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(504, 302);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Groups and Items";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.propertyGrid1);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(157, 40);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(347, 262);
			this.panel3.TabIndex = 8;
			// 
			// propertyGrid1
			// 
			this.propertyGrid1.CommandsActiveLinkColor = System.Drawing.SystemColors.ActiveCaption;
			this.propertyGrid1.CommandsDisabledLinkColor = System.Drawing.SystemColors.ControlDark;
			this.propertyGrid1.CommandsLinkColor = System.Drawing.SystemColors.ActiveCaption;
			this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid1.HelpVisible = false;
			this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGrid1.Location = new System.Drawing.Point(0, 0);
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
			this.propertyGrid1.Size = new System.Drawing.Size(347, 262);
			this.propertyGrid1.TabIndex = 6;
			this.propertyGrid1.ToolbarVisible = false;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(152, 40);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(5, 262);
			this.splitter1.TabIndex = 7;
			this.splitter1.TabStop = false;
			// 
			// tvObjects
			// 
			this.tvObjects.Dock = System.Windows.Forms.DockStyle.Left;
			this.tvObjects.HideSelection = false;
			this.tvObjects.ImageIndex = 0;
			this.tvObjects.ImageList = this.imageList1;
			this.tvObjects.Location = new System.Drawing.Point(0, 40);
			this.tvObjects.Name = "tvObjects";
			this.tvObjects.SelectedImageIndex = 0;
			this.tvObjects.Size = new System.Drawing.Size(152, 262);
			this.tvObjects.TabIndex = 5;
			this.tvObjects.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvObjects_AfterSelect);
			this.tvObjects.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvObjects_KeyDown);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			this.imageList1.Images.SetKeyName(3, "");
			this.imageList1.Images.SetKeyName(4, "");
			this.imageList1.Images.SetKeyName(5, "");
			this.imageList1.Images.SetKeyName(6, "");
			this.imageList1.Images.SetKeyName(7, "");
			this.imageList1.Images.SetKeyName(8, "");
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.SystemColors.Control;
			this.panel2.Controls.Add(this.picMoveUp);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.cmdAddGroup);
			this.panel2.Controls.Add(this.cmdAddItem);
			this.panel2.Controls.Add(this.cmdRemoveGroup);
			this.panel2.Controls.Add(this.cmdRemoveItem);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.picMoveDown);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(504, 40);
			this.panel2.TabIndex = 5;
			// 
			// picMoveUp
			// 
			this.picMoveUp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("picMoveUp.Image")));
			this.picMoveUp.Location = new System.Drawing.Point(448, 12);
			this.picMoveUp.Name = "picMoveUp";
			this.picMoveUp.Size = new System.Drawing.Size(16, 16);
			this.picMoveUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picMoveUp.TabIndex = 7;
			this.picMoveUp.TabStop = false;
			this.picMoveUp.Click += new System.EventHandler(this.picMoveUp_Click);
			this.picMoveUp.DoubleClick += new System.EventHandler(this.picMoveUp_DoubleClick);
			// 
			// label1
			// 
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label1.Location = new System.Drawing.Point(203, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(1, 24);
			this.label1.TabIndex = 6;
			// 
			// cmdAddGroup
			// 
			this.cmdAddGroup.BackColor = System.Drawing.SystemColors.Control;
			this.cmdAddGroup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cmdAddGroup.Image = ((System.Drawing.Image)(resources.GetObject("cmdAddGroup.Image")));
			this.cmdAddGroup.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdAddGroup.Location = new System.Drawing.Point(8, 8);
			this.cmdAddGroup.Name = "cmdAddGroup";
			this.cmdAddGroup.Size = new System.Drawing.Size(88, 23);
			this.cmdAddGroup.TabIndex = 0;
			this.cmdAddGroup.Text = "&Add Group";
			this.cmdAddGroup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cmdAddGroup.UseVisualStyleBackColor = false;
			this.cmdAddGroup.Click += new System.EventHandler(this.cmdAddGroup_Click);
			// 
			// cmdAddItem
			// 
			this.cmdAddItem.BackColor = System.Drawing.SystemColors.Control;
			this.cmdAddItem.Enabled = false;
			this.cmdAddItem.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cmdAddItem.Image = ((System.Drawing.Image)(resources.GetObject("cmdAddItem.Image")));
			this.cmdAddItem.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdAddItem.Location = new System.Drawing.Point(104, 8);
			this.cmdAddItem.Name = "cmdAddItem";
			this.cmdAddItem.Size = new System.Drawing.Size(88, 23);
			this.cmdAddItem.TabIndex = 1;
			this.cmdAddItem.Text = "A&dd Item";
			this.cmdAddItem.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cmdAddItem.UseVisualStyleBackColor = false;
			this.cmdAddItem.Click += new System.EventHandler(this.cmdAddItem_Click);
			// 
			// cmdRemoveGroup
			// 
			this.cmdRemoveGroup.BackColor = System.Drawing.SystemColors.Control;
			this.cmdRemoveGroup.Enabled = false;
			this.cmdRemoveGroup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cmdRemoveGroup.Image = ((System.Drawing.Image)(resources.GetObject("cmdRemoveGroup.Image")));
			this.cmdRemoveGroup.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdRemoveGroup.Location = new System.Drawing.Point(214, 8);
			this.cmdRemoveGroup.Name = "cmdRemoveGroup";
			this.cmdRemoveGroup.Size = new System.Drawing.Size(104, 23);
			this.cmdRemoveGroup.TabIndex = 2;
			this.cmdRemoveGroup.Text = "&Remove Group";
			this.cmdRemoveGroup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cmdRemoveGroup.UseVisualStyleBackColor = false;
			this.cmdRemoveGroup.Click += new System.EventHandler(this.cmdRemoveGroup_Click);
			// 
			// cmdRemoveItem
			// 
			this.cmdRemoveItem.BackColor = System.Drawing.SystemColors.Control;
			this.cmdRemoveItem.Enabled = false;
			this.cmdRemoveItem.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cmdRemoveItem.Image = ((System.Drawing.Image)(resources.GetObject("cmdRemoveItem.Image")));
			this.cmdRemoveItem.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdRemoveItem.Location = new System.Drawing.Point(326, 8);
			this.cmdRemoveItem.Name = "cmdRemoveItem";
			this.cmdRemoveItem.Size = new System.Drawing.Size(104, 23);
			this.cmdRemoveItem.TabIndex = 3;
			this.cmdRemoveItem.Text = "R&emove Item";
			this.cmdRemoveItem.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cmdRemoveItem.UseVisualStyleBackColor = false;
			this.cmdRemoveItem.Click += new System.EventHandler(this.cmdRemoveItem_Click);
			// 
			// label2
			// 
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label2.Location = new System.Drawing.Point(440, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(1, 24);
			this.label2.TabIndex = 6;
			// 
			// picMoveDown
			// 
			this.picMoveDown.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("picMoveDown.Image")));
			this.picMoveDown.Location = new System.Drawing.Point(470, 12);
			this.picMoveDown.Name = "picMoveDown";
			this.picMoveDown.Size = new System.Drawing.Size(16, 16);
			this.picMoveDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picMoveDown.TabIndex = 7;
			this.picMoveDown.TabStop = false;
			this.picMoveDown.Click += new System.EventHandler(this.picMoveDown_Click);
			this.picMoveDown.DoubleClick += new System.EventHandler(this.picMoveDown_DoubleClick);
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.grpExplorerBarLayout);
			this.tabPage4.Controls.Add(this.grpMargins);
			this.tabPage4.Location = new System.Drawing.Point(4, 22);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(504, 302);
			this.tabPage4.TabIndex = 3;
			this.tabPage4.Text = "Margins/Spacing";
			// 
			// grpExplorerBarLayout
			// 
			this.grpExplorerBarLayout.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.grpExplorerBarLayout.Controls.Add(this.lblColumnSpacing);
			this.grpExplorerBarLayout.Controls.Add(this.spinColumnCount);
			this.grpExplorerBarLayout.Controls.Add(this.lblColumnCount);
			this.grpExplorerBarLayout.Controls.Add(this.tbColumnSpacing);
			this.grpExplorerBarLayout.Controls.Add(this.grpColumnSpanning);
			this.grpExplorerBarLayout.Controls.Add(this.lblGroupSpacing);
			this.grpExplorerBarLayout.Controls.Add(this.tbGroupSpacing);
			this.grpExplorerBarLayout.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpExplorerBarLayout.Location = new System.Drawing.Point(224, 8);
			this.grpExplorerBarLayout.Name = "grpExplorerBarLayout";
			this.grpExplorerBarLayout.Size = new System.Drawing.Size(272, 288);
			this.grpExplorerBarLayout.TabIndex = 11;
			this.grpExplorerBarLayout.TabStop = false;
			this.grpExplorerBarLayout.Text = "Column Layout (ExplorerBar Style only)";
			// 
			// lblColumnSpacing
			// 
			this.lblColumnSpacing.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblColumnSpacing.Location = new System.Drawing.Point(16, 157);
			this.lblColumnSpacing.Name = "lblColumnSpacing";
			this.lblColumnSpacing.Size = new System.Drawing.Size(240, 16);
			this.lblColumnSpacing.TabIndex = 19;
			this.lblColumnSpacing.Text = "&Spacing between columns";
			// 
			// spinColumnCount
			// 
			this.spinColumnCount.Location = new System.Drawing.Point(24, 40);
			this.spinColumnCount.Maximum = new System.Decimal(new int[] {
																			10,
																			0,
																			0,
																			0});
			this.spinColumnCount.Minimum = new System.Decimal(new int[] {
																			1,
																			0,
																			0,
																			0});
			this.spinColumnCount.Name = "spinColumnCount";
			this.spinColumnCount.Size = new System.Drawing.Size(40, 21);
			this.spinColumnCount.TabIndex = 13;
			this.spinColumnCount.Value = new System.Decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  0});
			this.spinColumnCount.ValueChanged += new System.EventHandler(this.spinColumnCount_ValueChanged);
			// 
			// lblColumnCount
			// 
			this.lblColumnCount.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblColumnCount.Location = new System.Drawing.Point(24, 24);
			this.lblColumnCount.Name = "lblColumnCount";
			this.lblColumnCount.Size = new System.Drawing.Size(224, 16);
			this.lblColumnCount.TabIndex = 12;
			this.lblColumnCount.Text = "&Number of columns for groups";
			// 
			// tbColumnSpacing
			// 
			this.tbColumnSpacing.AutoSize = false;
			this.tbColumnSpacing.Location = new System.Drawing.Point(16, 173);
			this.tbColumnSpacing.Maximum = 100;
			this.tbColumnSpacing.Name = "tbColumnSpacing";
			this.tbColumnSpacing.Size = new System.Drawing.Size(144, 45);
			this.tbColumnSpacing.TabIndex = 20;
			this.tbColumnSpacing.TickFrequency = 5;
			this.tbColumnSpacing.Scroll += new System.EventHandler(this.tbColumnSpacing_Scroll);
			// 
			// grpColumnSpanning
			// 
			this.grpColumnSpanning.Controls.Add(this.lblColumnsSpanned);
			this.grpColumnSpanning.Controls.Add(this.spinColumnsSpanned);
			this.grpColumnSpanning.Controls.Add(this.lblGroupLayout);
			this.grpColumnSpanning.Controls.Add(this.coGroups2);
			this.grpColumnSpanning.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpColumnSpanning.Location = new System.Drawing.Point(16, 73);
			this.grpColumnSpanning.Name = "grpColumnSpanning";
			this.grpColumnSpanning.Size = new System.Drawing.Size(240, 74);
			this.grpColumnSpanning.TabIndex = 14;
			this.grpColumnSpanning.TabStop = false;
			this.grpColumnSpanning.Text = "Column Spanning";
			// 
			// lblColumnsSpanned
			// 
			this.lblColumnsSpanned.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblColumnsSpanned.Location = new System.Drawing.Point(120, 24);
			this.lblColumnsSpanned.Name = "lblColumnsSpanned";
			this.lblColumnsSpanned.Size = new System.Drawing.Size(112, 16);
			this.lblColumnsSpanned.TabIndex = 17;
			this.lblColumnsSpanned.Text = "&Columns spanned";
			// 
			// spinColumnsSpanned
			// 
			this.spinColumnsSpanned.Location = new System.Drawing.Point(120, 40);
			this.spinColumnsSpanned.Maximum = new System.Decimal(new int[] {
																			   10,
																			   0,
																			   0,
																			   0});
			this.spinColumnsSpanned.Minimum = new System.Decimal(new int[] {
																			   1,
																			   0,
																			   0,
																			   0});
			this.spinColumnsSpanned.Name = "spinColumnsSpanned";
			this.spinColumnsSpanned.Size = new System.Drawing.Size(40, 21);
			this.spinColumnsSpanned.TabIndex = 18;
			this.spinColumnsSpanned.Value = new System.Decimal(new int[] {
																			 1,
																			 0,
																			 0,
																			 0});
			this.spinColumnsSpanned.ValueChanged += new System.EventHandler(this.spinColumnsSpanned_ValueChanged);
			// 
			// lblGroupLayout
			// 
			this.lblGroupLayout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblGroupLayout.Location = new System.Drawing.Point(8, 24);
			this.lblGroupLayout.Name = "lblGroupLayout";
			this.lblGroupLayout.Size = new System.Drawing.Size(96, 16);
			this.lblGroupLayout.TabIndex = 15;
			this.lblGroupLayout.Text = "&Group";
			// 
			// coGroups2
			// 
			this.coGroups2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.coGroups2.Location = new System.Drawing.Point(8, 40);
			this.coGroups2.Name = "coGroups2";
			this.coGroups2.Size = new System.Drawing.Size(96, 21);
			this.coGroups2.TabIndex = 16;
			this.coGroups2.SelectedIndexChanged += new System.EventHandler(this.coGroups2_SelectedIndexChanged);
			// 
			// lblGroupSpacing
			// 
			this.lblGroupSpacing.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblGroupSpacing.Location = new System.Drawing.Point(16, 221);
			this.lblGroupSpacing.Name = "lblGroupSpacing";
			this.lblGroupSpacing.Size = new System.Drawing.Size(240, 16);
			this.lblGroupSpacing.TabIndex = 21;
			this.lblGroupSpacing.Text = "S&pacing between groups";
			// 
			// tbGroupSpacing
			// 
			this.tbGroupSpacing.AutoSize = false;
			this.tbGroupSpacing.Location = new System.Drawing.Point(16, 237);
			this.tbGroupSpacing.Maximum = 100;
			this.tbGroupSpacing.Name = "tbGroupSpacing";
			this.tbGroupSpacing.Size = new System.Drawing.Size(144, 45);
			this.tbGroupSpacing.TabIndex = 22;
			this.tbGroupSpacing.TickFrequency = 5;
			this.tbGroupSpacing.Scroll += new System.EventHandler(this.tbGroupSpacing_Scroll);
			// 
			// grpMargins
			// 
			this.grpMargins.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.grpMargins.Controls.Add(this.coMarginGroups);
			this.grpMargins.Controls.Add(this.lblMarginGroup);
			this.grpMargins.Controls.Add(this.label4);
			this.grpMargins.Controls.Add(this.label3);
			this.grpMargins.Controls.Add(this.lblBottomMargin);
			this.grpMargins.Controls.Add(this.tbLeftMargin);
			this.grpMargins.Controls.Add(this.cmdResetMarginsToDefaults);
			this.grpMargins.Controls.Add(this.lblMarginSizerInner);
			this.grpMargins.Controls.Add(this.coMargins);
			this.grpMargins.Controls.Add(this.lblTopMargin);
			this.grpMargins.Controls.Add(this.lblLeftMargin);
			this.grpMargins.Controls.Add(this.lblRightMargin);
			this.grpMargins.Controls.Add(this.tbBottomMargin);
			this.grpMargins.Controls.Add(this.tbRightMargin);
			this.grpMargins.Controls.Add(this.tbTopMargin);
			this.grpMargins.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpMargins.Location = new System.Drawing.Point(8, 8);
			this.grpMargins.Name = "grpMargins";
			this.grpMargins.Size = new System.Drawing.Size(192, 288);
			this.grpMargins.TabIndex = 0;
			this.grpMargins.TabStop = false;
			this.grpMargins.Text = "&Margins";
			// 
			// coMarginGroups
			// 
			this.coMarginGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.coMarginGroups.Enabled = false;
			this.coMarginGroups.Location = new System.Drawing.Point(72, 53);
			this.coMarginGroups.Name = "coMarginGroups";
			this.coMarginGroups.Size = new System.Drawing.Size(112, 21);
			this.coMarginGroups.TabIndex = 14;
			this.coMarginGroups.SelectedIndexChanged += new System.EventHandler(this.coMarginGroups_SelectedIndexChanged);
			// 
			// lblMarginGroup
			// 
			this.lblMarginGroup.Enabled = false;
			this.lblMarginGroup.Location = new System.Drawing.Point(20, 56);
			this.lblMarginGroup.Name = "lblMarginGroup";
			this.lblMarginGroup.Size = new System.Drawing.Size(56, 16);
			this.lblMarginGroup.TabIndex = 13;
			this.lblMarginGroup.Text = "In Group:";
			// 
			// label4
			// 
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label4.Location = new System.Drawing.Point(8, 63);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(12, 1);
			this.label4.TabIndex = 12;
			// 
			// label3
			// 
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label3.Location = new System.Drawing.Point(8, 45);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(1, 18);
			this.label3.TabIndex = 11;
			// 
			// lblBottomMargin
			// 
			this.lblBottomMargin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblBottomMargin.Location = new System.Drawing.Point(48, 192);
			this.lblBottomMargin.Name = "lblBottomMargin";
			this.lblBottomMargin.Size = new System.Drawing.Size(80, 16);
			this.lblBottomMargin.TabIndex = 8;
			this.lblBottomMargin.Text = "&Bottom";
			this.lblBottomMargin.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tbLeftMargin
			// 
			this.tbLeftMargin.AutoSize = false;
			this.tbLeftMargin.Location = new System.Drawing.Point(16, 160);
			this.tbLeftMargin.Maximum = 100;
			this.tbLeftMargin.Minimum = -1;
			this.tbLeftMargin.Name = "tbLeftMargin";
			this.tbLeftMargin.Size = new System.Drawing.Size(48, 45);
			this.tbLeftMargin.TabIndex = 5;
			this.tbLeftMargin.TickStyle = System.Windows.Forms.TickStyle.None;
			this.tbLeftMargin.Scroll += new System.EventHandler(this.tbLeftMargin_Scroll);
			// 
			// cmdResetMarginsToDefaults
			// 
			this.cmdResetMarginsToDefaults.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdResetMarginsToDefaults.Location = new System.Drawing.Point(32, 256);
			this.cmdResetMarginsToDefaults.Name = "cmdResetMarginsToDefaults";
			this.cmdResetMarginsToDefaults.Size = new System.Drawing.Size(128, 24);
			this.cmdResetMarginsToDefaults.TabIndex = 10;
			this.cmdResetMarginsToDefaults.Text = "R&eset to defaults";
			this.cmdResetMarginsToDefaults.Click += new System.EventHandler(this.cmdResetMarginsToDefaults_Click);
			// 
			// lblMarginSizerInner
			// 
			this.lblMarginSizerInner.BackColor = System.Drawing.SystemColors.ControlDark;
			this.lblMarginSizerInner.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblMarginSizerInner.Location = new System.Drawing.Point(72, 144);
			this.lblMarginSizerInner.Name = "lblMarginSizerInner";
			this.lblMarginSizerInner.Size = new System.Drawing.Size(40, 40);
			this.lblMarginSizerInner.TabIndex = 3;
			// 
			// coMargins
			// 
			this.coMargins.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.coMargins.Location = new System.Drawing.Point(8, 24);
			this.coMargins.Name = "coMargins";
			this.coMargins.Size = new System.Drawing.Size(176, 21);
			this.coMargins.TabIndex = 1;
			this.coMargins.SelectedIndexChanged += new System.EventHandler(this.coMargins_SelectedIndexChanged);
			// 
			// lblTopMargin
			// 
			this.lblTopMargin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblTopMargin.Location = new System.Drawing.Point(56, 96);
			this.lblTopMargin.Name = "lblTopMargin";
			this.lblTopMargin.Size = new System.Drawing.Size(72, 16);
			this.lblTopMargin.TabIndex = 2;
			this.lblTopMargin.Text = "&Top";
			this.lblTopMargin.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblLeftMargin
			// 
			this.lblLeftMargin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblLeftMargin.Location = new System.Drawing.Point(8, 144);
			this.lblLeftMargin.Name = "lblLeftMargin";
			this.lblLeftMargin.Size = new System.Drawing.Size(56, 16);
			this.lblLeftMargin.TabIndex = 4;
			this.lblLeftMargin.Text = "&Left";
			this.lblLeftMargin.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblRightMargin
			// 
			this.lblRightMargin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblRightMargin.Location = new System.Drawing.Point(112, 144);
			this.lblRightMargin.Name = "lblRightMargin";
			this.lblRightMargin.Size = new System.Drawing.Size(64, 16);
			this.lblRightMargin.TabIndex = 6;
			this.lblRightMargin.Text = "&Right";
			this.lblRightMargin.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tbBottomMargin
			// 
			this.tbBottomMargin.AutoSize = false;
			this.tbBottomMargin.Location = new System.Drawing.Point(64, 208);
			this.tbBottomMargin.Maximum = 100;
			this.tbBottomMargin.Minimum = -1;
			this.tbBottomMargin.Name = "tbBottomMargin";
			this.tbBottomMargin.Size = new System.Drawing.Size(48, 45);
			this.tbBottomMargin.TabIndex = 9;
			this.tbBottomMargin.TickStyle = System.Windows.Forms.TickStyle.None;
			this.tbBottomMargin.Scroll += new System.EventHandler(this.tbBottomMargin_Scroll);
			// 
			// tbRightMargin
			// 
			this.tbRightMargin.AutoSize = false;
			this.tbRightMargin.Location = new System.Drawing.Point(120, 160);
			this.tbRightMargin.Maximum = 100;
			this.tbRightMargin.Minimum = -1;
			this.tbRightMargin.Name = "tbRightMargin";
			this.tbRightMargin.Size = new System.Drawing.Size(48, 45);
			this.tbRightMargin.TabIndex = 7;
			this.tbRightMargin.TickStyle = System.Windows.Forms.TickStyle.None;
			this.tbRightMargin.Scroll += new System.EventHandler(this.tbRightMargin_Scroll);
			// 
			// tbTopMargin
			// 
			this.tbTopMargin.AutoSize = false;
			this.tbTopMargin.Location = new System.Drawing.Point(64, 112);
			this.tbTopMargin.Maximum = 100;
			this.tbTopMargin.Minimum = -1;
			this.tbTopMargin.Name = "tbTopMargin";
			this.tbTopMargin.Size = new System.Drawing.Size(48, 45);
			this.tbTopMargin.TabIndex = 3;
			this.tbTopMargin.TickStyle = System.Windows.Forms.TickStyle.None;
			this.tbTopMargin.Scroll += new System.EventHandler(this.tbTopMargin_Scroll);
			// 
			// tabPage5
			// 
			this.tabPage5.Controls.Add(this.grpLoadControlLayout);
			this.tabPage5.Controls.Add(this.grpSaveControlLayout);
			this.tabPage5.Location = new System.Drawing.Point(4, 22);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Size = new System.Drawing.Size(504, 302);
			this.tabPage5.TabIndex = 4;
			this.tabPage5.Text = "Load/Save Layout";
			// 
			// grpLoadControlLayout
			// 
			this.grpLoadControlLayout.Controls.Add(this.lblLoadControlLayout);
			this.grpLoadControlLayout.Controls.Add(this.cmdLoadLayout);
			this.grpLoadControlLayout.Location = new System.Drawing.Point(24, 24);
			this.grpLoadControlLayout.Name = "grpLoadControlLayout";
			this.grpLoadControlLayout.Size = new System.Drawing.Size(360, 88);
			this.grpLoadControlLayout.TabIndex = 2;
			this.grpLoadControlLayout.TabStop = false;
			this.grpLoadControlLayout.Text = "Load a previously saved control layout";
			// 
			// lblLoadControlLayout
			// 
			this.lblLoadControlLayout.Location = new System.Drawing.Point(16, 32);
			this.lblLoadControlLayout.Name = "lblLoadControlLayout";
			this.lblLoadControlLayout.Size = new System.Drawing.Size(200, 48);
			this.lblLoadControlLayout.TabIndex = 0;
			this.lblLoadControlLayout.Text = "Includes all Groups, Items, Appearances, Margins etc.";
			// 
			// cmdLoadLayout
			// 
			this.cmdLoadLayout.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cmdLoadLayout.Location = new System.Drawing.Point(224, 32);
			this.cmdLoadLayout.Name = "cmdLoadLayout";
			this.cmdLoadLayout.Size = new System.Drawing.Size(124, 24);
			this.cmdLoadLayout.TabIndex = 1;
			this.cmdLoadLayout.Text = "&Load Layout";
			this.cmdLoadLayout.Click += new System.EventHandler(this.cmdLoadLayout_Click);
			// 
			// grpSaveControlLayout
			// 
			this.grpSaveControlLayout.Controls.Add(this.lblSaveControlLayout);
			this.grpSaveControlLayout.Controls.Add(this.cmdSaveLayout);
			this.grpSaveControlLayout.Location = new System.Drawing.Point(24, 136);
			this.grpSaveControlLayout.Name = "grpSaveControlLayout";
			this.grpSaveControlLayout.Size = new System.Drawing.Size(360, 88);
			this.grpSaveControlLayout.TabIndex = 2;
			this.grpSaveControlLayout.TabStop = false;
			this.grpSaveControlLayout.Text = "Save the current control layout";
			// 
			// lblSaveControlLayout
			// 
			this.lblSaveControlLayout.Location = new System.Drawing.Point(16, 32);
			this.lblSaveControlLayout.Name = "lblSaveControlLayout";
			this.lblSaveControlLayout.Size = new System.Drawing.Size(200, 48);
			this.lblSaveControlLayout.TabIndex = 0;
			this.lblSaveControlLayout.Text = "Includes all Groups, Items, Appearances, Margins etc.";
			// 
			// cmdSaveLayout
			// 
			this.cmdSaveLayout.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cmdSaveLayout.Location = new System.Drawing.Point(224, 32);
			this.cmdSaveLayout.Name = "cmdSaveLayout";
			this.cmdSaveLayout.Size = new System.Drawing.Size(124, 24);
			this.cmdSaveLayout.TabIndex = 1;
			this.cmdSaveLayout.Text = "&Save Layout";
			this.cmdSaveLayout.Click += new System.EventHandler(this.cmdSaveLayout_Click);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.pnlImport);
			this.tabPage2.Controls.Add(this.splitter2);
			this.tabPage2.Controls.Add(this.panel1);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(504, 302);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Import Groups/Items";
			// 
			// pnlImport
			// 
			this.pnlImport.Controls.Add(this.cmdStartImport);
			this.pnlImport.Controls.Add(this.lblImportStep3);
			this.pnlImport.Controls.Add(this.opRetainGroups);
			this.pnlImport.Controls.Add(this.opClearGroups);
			this.pnlImport.Controls.Add(this.lblImportStep2);
			this.pnlImport.Controls.Add(this.tvListbarObjects);
			this.pnlImport.Controls.Add(this.lblImportStep1);
			this.pnlImport.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlImport.Enabled = false;
			this.pnlImport.Location = new System.Drawing.Point(221, 0);
			this.pnlImport.Name = "pnlImport";
			this.pnlImport.Size = new System.Drawing.Size(283, 302);
			this.pnlImport.TabIndex = 4;
			// 
			// cmdStartImport
			// 
			this.cmdStartImport.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.cmdStartImport.Location = new System.Drawing.Point(24, 272);
			this.cmdStartImport.Name = "cmdStartImport";
			this.cmdStartImport.Size = new System.Drawing.Size(96, 24);
			this.cmdStartImport.TabIndex = 9;
			this.cmdStartImport.Text = "&Start";
			this.cmdStartImport.Click += new System.EventHandler(this.cmdStartImport_Click);
			// 
			// lblImportStep3
			// 
			this.lblImportStep3.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblImportStep3.Location = new System.Drawing.Point(8, 248);
			this.lblImportStep3.Name = "lblImportStep3";
			this.lblImportStep3.Size = new System.Drawing.Size(264, 16);
			this.lblImportStep3.TabIndex = 8;
			this.lblImportStep3.Text = "3. Start the import";
			// 
			// opRetainGroups
			// 
			this.opRetainGroups.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.opRetainGroups.Checked = true;
			this.opRetainGroups.Location = new System.Drawing.Point(24, 216);
			this.opRetainGroups.Name = "opRetainGroups";
			this.opRetainGroups.Size = new System.Drawing.Size(248, 16);
			this.opRetainGroups.TabIndex = 7;
			this.opRetainGroups.TabStop = true;
			this.opRetainGroups.Text = "&Retain current Groups and Items";
			// 
			// opClearGroups
			// 
			this.opClearGroups.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.opClearGroups.Location = new System.Drawing.Point(24, 192);
			this.opClearGroups.Name = "opClearGroups";
			this.opClearGroups.Size = new System.Drawing.Size(248, 16);
			this.opClearGroups.TabIndex = 6;
			this.opClearGroups.Text = "&Clear Groups and Items before importing";
			// 
			// lblImportStep2
			// 
			this.lblImportStep2.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblImportStep2.Location = new System.Drawing.Point(8, 152);
			this.lblImportStep2.Name = "lblImportStep2";
			this.lblImportStep2.Size = new System.Drawing.Size(264, 40);
			this.lblImportStep2.TabIndex = 5;
			this.lblImportStep2.Text = "2. Indicate whether current Groups and Items should be cleared before importing";
			// 
			// tvListbarObjects
			// 
			this.tvListbarObjects.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.tvListbarObjects.CheckBoxes = true;
			this.tvListbarObjects.Location = new System.Drawing.Point(24, 40);
			this.tvListbarObjects.Name = "tvListbarObjects";
			this.tvListbarObjects.Size = new System.Drawing.Size(240, 96);
			this.tvListbarObjects.TabIndex = 4;
			this.tvListbarObjects.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvListbarObjects_AfterCheck);
			// 
			// lblImportStep1
			// 
			this.lblImportStep1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblImportStep1.Location = new System.Drawing.Point(8, 8);
			this.lblImportStep1.Name = "lblImportStep1";
			this.lblImportStep1.Size = new System.Drawing.Size(256, 32);
			this.lblImportStep1.TabIndex = 3;
			this.lblImportStep1.Text = "&1. Check each Group and Item you want to import";
			// 
			// splitter2
			// 
			this.splitter2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitter2.Location = new System.Drawing.Point(216, 0);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(5, 302);
			this.splitter2.TabIndex = 3;
			this.splitter2.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.lblImportDesc2);
			this.panel1.Controls.Add(this.lstListbarControls);
			this.panel1.Controls.Add(this.lblImportDesc1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(216, 302);
			this.panel1.TabIndex = 2;
			// 
			// lblImportDesc2
			// 
			this.lblImportDesc2.Location = new System.Drawing.Point(8, 80);
			this.lblImportDesc2.Name = "lblImportDesc2";
			this.lblImportDesc2.Size = new System.Drawing.Size(200, 48);
			this.lblImportDesc2.TabIndex = 1;
			this.lblImportDesc2.Text = "Select the &Listbar control you would like to import and follow the steps listed " +
				"in the right-hand pane.";
			// 
			// lstListbarControls
			// 
			this.lstListbarControls.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lstListbarControls.IntegralHeight = false;
			this.lstListbarControls.Location = new System.Drawing.Point(8, 144);
			this.lstListbarControls.Name = "lstListbarControls";
			this.lstListbarControls.Size = new System.Drawing.Size(200, 144);
			this.lstListbarControls.TabIndex = 2;
			this.lstListbarControls.SelectedIndexChanged += new System.EventHandler(this.lstListbarControls_SelectedIndexChanged);
			// 
			// lblImportDesc1
			// 
			this.lblImportDesc1.Location = new System.Drawing.Point(8, 16);
			this.lblImportDesc1.Name = "lblImportDesc1";
			this.lblImportDesc1.Size = new System.Drawing.Size(200, 48);
			this.lblImportDesc1.TabIndex = 0;
			this.lblImportDesc1.Text = "The following list contains all the listbar controls found on the current form.";
			// 
			// cmdClose
			// 
			this.cmdClose.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cmdClose.Location = new System.Drawing.Point(432, 392);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(88, 23);
			this.cmdClose.TabIndex = 2;
			this.cmdClose.TabStop = false;
			this.cmdClose.Text = "&Close";
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// DesignerDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(528, 422);
			this.Controls.Add(this.tabMain);
			this.Controls.Add(this.pnlTitle);
			this.Controls.Add(this.cmdClose);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(544, 456);
			this.Name = "DesignerDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "UltraExplorerBar Designer";
			this.Closed += new System.EventHandler(this.DesignerDialog_Closed);
			this.Load += new System.EventHandler(this.DesignerDialog_Load);
			this.pnlTitle.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.tabMain.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.grpGroupStyle.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picMoveUp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picMoveDown)).EndInit();
			this.tabPage4.ResumeLayout(false);
			this.grpExplorerBarLayout.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.spinColumnCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbColumnSpacing)).EndInit();
			this.grpColumnSpanning.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.spinColumnsSpanned)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbGroupSpacing)).EndInit();
			this.grpMargins.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tbLeftMargin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbBottomMargin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbRightMargin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbTopMargin)).EndInit();
			this.tabPage5.ResumeLayout(false);
			this.grpLoadControlLayout.ResumeLayout(false);
			this.grpSaveControlLayout.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.pnlImport.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region TreeEntryType enum
		/// <summary>
		/// Marks the level of a tree node. Control is used only for the root of tvObjects, and the
		/// import tree uses only Group and Item.
		/// </summary>
		internal enum TreeEntryType
		{
			Control  = 0,
			Group	 = 1,
			Item	 = 2
		}
		#endregion

		#region TreeEntry class

		/// <summary>
		/// Links a tree node to the object it stands for through TreeNode.Tag. In tvObjects the
		/// entry is the control, a group or an item. In tvListbarObjects it is a listbar group or
		/// item held as object.
		/// </summary>
		private class TreeEntry
		{
			internal TreeEntry(DesignerDialog customizer, TreeEntryType treeEntryType, object entry)
			{
				this.customizer = customizer;
				this.treeEntryType = treeEntryType;
				this.entry = entry;
			}

			internal object Entry	{ get { return entry; } }
			internal TreeEntryType EntryType { get { return treeEntryType; } }

			DesignerDialog customizer;
			object entry;
			TreeEntryType treeEntryType = TreeEntryType.Group;
		}
		#endregion

		#region ListbarControlWrapper class
		/// <summary>
		/// Wraps a listbar control found on the form. The list box shows its name through ToString,
		/// while the import still reaches the control itself.
		/// </summary>
		private class ListbarControlWrapper
		{
			internal ListbarControlWrapper(object listbar)
			{
				this.listbar = listbar;
			}

			internal object Listbar { get { return listbar; } }

			public override string ToString() 
			{
				// The name comes from UltraListbarTypeInfo rather than a typed property, because
				// the listbar is held only as object.
				return UltraListbarTypeInfo.GetListbarName(listbar);
			}
			object listbar;
		}
		#endregion

		/// <summary>
		/// Registry subkey under the current user, below the control's own key. It holds the
		/// dialog's saved position, size, splitter, tab and grid sort.
		/// </summary>
		internal static readonly string REG_KEY = UltraExplorerBar.REG_KEY + "\\DesignerDialog";

		#region ControlNode
		private TreeNode ControlNode
		{
			// The root node is the control itself. LoadTree always adds it first, and every group
			// node is its child.
			get { return tvObjects.Nodes[0]; }
		}
		#endregion

		#region AddGroupToTree
		/// <summary>
		/// Builds a node for a group that is already in explorerBar.Groups and places it in the
		/// tree. It is used both after adding a new group and after moving one. For that reason it
		/// also reloads the group's existing items and selects the new node, which raises
		/// AfterSelect. It then rebuilds the layout and margin group combos.
		/// </summary>
		private void AddGroupToTree(UltraExplorerBarGroup group)
		{
			if (group == null)
				return;

			TreeNode tnControlNode = ControlNode;
			if (tnControlNode != null)
			{
				TreeNode node = null;
				TreeEntry te = null;
				
				te = new TreeEntry(this, TreeEntryType.Group, group);									
				node = new TreeNode(this.FormatGroupNodeText(group));
				node.Tag = te;
				
				// The node is inserted at the group's collection index so that the tree order
				// matches explorerBar.Groups. Moving entries relies on this.
				tnControlNode.Nodes.Insert(group.Index, node);
				tnControlNode.Expand();
				tvObjects.SelectedNode = node;
				this.LoadGroupItems(group, node);
				this.LoadLayoutGroups();
			}
		}
		#endregion

		#region AddItemToTree
		/// <summary>
		/// Places a node for an item that is already in its group's Items under that group's node,
		/// and selects it. Nothing happens when the group has no node.
		/// </summary>
		private void AddItemToTree(UltraExplorerBarItem item)
		{
			if (item == null)
				return;

			TreeNode tnGroupNode = GetGroupNode(item.Group);
			if (tnGroupNode != null)
			{
				TreeNode node = null;
				TreeEntry te = null;
												
				te = new TreeEntry(this, TreeEntryType.Item, item);									
				node = new TreeNode(this.FormatItemNodeText(item));
				node.Tag = te;
				node.ImageIndex = 2;
				node.SelectedImageIndex = 2;

				// The node is inserted at the item's index within its group node, which keeps the
				// tree aligned with group.Items.
				tnGroupNode.Nodes.Insert(item.Index, node);
				tnGroupNode.Expand();
				tvObjects.SelectedNode = node;
			}
		}
		#endregion

		#region ApplySettingsFromRegistry
		/// <summary>
		/// Runs first in the Load handler while the loading flag is set, so a tab it selects does
		/// not trigger the margin or import refresh.
		/// </summary>
		private void ApplySettingsFromRegistry()
		{
			try
			{
				string keyName = Microsoft.Win32.Registry.CurrentUser.Name;			
				System.Security.Permissions.RegistryPermission registryPermission = new RegistryPermission(RegistryPermissionAccess.AllAccess, keyName);
				// The registry permission is asserted only when the environment allows it. A
				// SecurityException from a partially trusted host is swallowed, and the dialog
				// keeps its designer defaults.
				if (Utilities.CanAssert)
					registryPermission.Assert();				
				
				// CreateSubKey opens the key, or creates it if it is missing. As a result,
				// SaveSettingsToRegistry, which only opens the key, finds it there on a later
				// close.
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(DesignerDialog.REG_KEY);
				if (null!=key)
				{
					// The dialog's current position and size are the defaults, so the first run,
					// or a missing value, leaves the designer layout unchanged.
					this.Location = new Point(Convert.ToInt32(key.GetValue("DialogX", this.Location.X)), Convert.ToInt32(key.GetValue("DialogY", this.Location.Y)));
					// Each stored value goes through Convert.ToInt32 because the registry returns
					// object. The current value is the fallback when a name is missing.
					this.Size = new Size(Convert.ToInt32(key.GetValue("DialogWidth", this.Size.Width)), Convert.ToInt32(key.GetValue("DialogHeight", this.Size.Height)));

					// Restores the width of the tree pane on the Groups and Items tab.
					this.splitter1.SplitPosition = Convert.ToInt32(key.GetValue("MainSplitterPosition", this.splitter1.SplitPosition));
					// Converts the requested tab to a zero-based tab index. The enum value 0 means
					// "no preference", and any other value maps to one tab lower. For example, an
					// initialTab value of 3 selects tab index 2, the Margins/Spacing page. A value
					// that is out of range falls back to the tab that was last saved.
					int iTabIndex = (int)this.initialTab - 1;
					if (this.initialTab != 0 && iTabIndex > -1 && iTabIndex < this.tabMain.TabCount)
						tabMain.SelectedIndex = iTabIndex;
					else
						tabMain.SelectedIndex = Convert.ToInt32(key.GetValue("MainTabSelection", tabMain.SelectedIndex));

					// The sort is stored as its integer value and cast back to PropertySort here.
					propertyGrid1.PropertySort = (PropertySort)Convert.ToInt32(key.GetValue("MainPropertyGridSort", propertyGrid1.PropertySort));
				}
			}
			catch (System.Security.SecurityException )
			{
			}
		}		
		#endregion

		#region FormatControlNodeText
		/// <summary>
		/// The root label is a localized resource string, not the control's name.
		/// </summary>
		private string FormatControlNodeText()
		{
			return Shared.SR.GetString("DesignerDialog_tv_Root");
		}
		#endregion

		#region FormatGroupNodeText
		/// <summary>
		/// For a group at index 2 with the text Mail, the label is "[2] -Mail". coGroups2 and
		/// coMarginGroups show this same text.
		/// </summary>
		private string FormatGroupNodeText(UltraExplorerBarGroup group)
		{
			// Group labels show the collection index, so they must be refreshed after any reorder.
			return "[" + group.Index + "] -" + group.Text;
		}
		#endregion

		#region FormatItemNodeText
		/// <summary>
		/// Item labels put a space on both sides of the dash, unlike group labels. An item at index
		/// 0 with the text Inbox reads "[0] - Inbox".
		/// </summary>
		private string FormatItemNodeText(UltraExplorerBarItem item)
		{	
			string itemText;

			// A separator has no meaningful text, so a localized placeholder is shown in its
			// place.
			if (item.SettingsResolved.Style != ItemStyle.Separator)
			{
				itemText = item.Text;
			}
			else
			{
                itemText = Shared.SR.GetString("DesignerDialog_Separator_Text");
			}
			
			return "[" + item.Index + "] - " + itemText;
		}
		#endregion

		#region GetCheckedNodeCount
		/// <summary>
		/// Counts checked nodes depth first across the whole subtree and adds to the caller's
		/// running total. Groups and items are counted alike.
		/// </summary>
		private void GetCheckedNodeCount(TreeNodeCollection nodes, ref int totalChecked)
		{
			foreach(TreeNode node in nodes)
			{
				if (node.Checked)
					totalChecked = totalChecked + 1;

				if (node.Nodes.Count > 0)
					GetCheckedNodeCount(node.Nodes, ref totalChecked);
			}
		}
		#endregion

		#region GetGroupNode
		/// <summary>
		/// Finds a group's node by reference, scanning only the root's direct children. It returns
		/// null when the group has no node.
		/// </summary>
		private TreeNode GetGroupNode(UltraExplorerBarGroup group)
		{			
			TreeNode tnControlNode = ControlNode;
			if (tnControlNode != null)
			{
				foreach(TreeNode node in tnControlNode.Nodes)
				{
					TreeEntry te = node.Tag as TreeEntry;
					if (te != null && te.Entry == group)
					{
						return node;						
					}
				}
			}
			return null;
		}
		#endregion

		#region GetItemNode
		/// <summary>
		/// Finds an item's node by reference among its group node's children. It returns null if
		/// either the group node or the item node is missing.
		/// </summary>
		private TreeNode GetItemNode(UltraExplorerBarItem item)
		{			
			TreeNode tnGroupNode = this.GetGroupNode(item.Group);
			if (tnGroupNode != null)
			{
				foreach(TreeNode node in tnGroupNode.Nodes)
				{
					TreeEntry te = node.Tag as TreeEntry;
					if (te != null && te.Entry == item)
					{
						return node;						
					}
				}
			}
			return null;
		}
		#endregion

		#region GetListbarControls
		/// <summary>
		/// Walks the form's control tree depth first and adds a wrapper for each listbar it finds,
		/// in control-collection order.
		/// </summary>
		private void GetListbarControls(Control.ControlCollection controls)
		{
			foreach(Control control in controls)
			{
				// The type is matched by its full name instead of a type reference, so no direct
				// dependency on the listbar type is needed. Nested containers are searched
				// recursively.
				if (control.GetType().FullName == "Infragistics.Win.UltraWinListBar.UltraListBar")				
					this.lstListbarControls.Items.Add(new ListbarControlWrapper(control));				

				if (control.Controls.Count > 0)
					this.GetListbarControls(control.Controls);
			}
			
		}
		#endregion
		
		#region GetSelectedListbar
		/// <summary>
		/// Returns the listbar behind the selected list entry, or null when nothing is selected.
		/// </summary>
		private object GetSelectedListbar()
		{
			ListbarControlWrapper lw = this.lstListbarControls.SelectedItem as ListbarControlWrapper;
			if (lw != null)			
				return lw.Listbar;
			
			return null;
		}
		#endregion

		#region GetSelectedMarginsObject
		/// <summary>
		/// Resolves the Margins object that the four trackbars read from and write to.
		/// </summary>
		private Margins GetSelectedMarginsObject()
		{
			int iSelectedIndex = coMargins.SelectedIndex;
			switch (iSelectedIndex)
			{
				// The coMargins indices match the three strings added in
				// InitializeSpacingAndMarginsPage: 0 is the control margins, 1 is the item area
				// outer margins, and 2 is the item area inner margins. Any other index returns
				// null.
				case 0:	// control's own Margins object
					return explorerBar.Margins;

				case 1:
					// Index 0 of coMarginGroups is the "All Groups" entry, so group N in the combo
					// is Groups[N - 1]. Index 0 edits the shared GroupSettings margins instead.
					if (coMarginGroups.SelectedIndex > 0)					
						return explorerBar.Groups[coMarginGroups.SelectedIndex - 1].Settings.ItemAreaOuterMargins;					
					else
						return explorerBar.GroupSettings.ItemAreaOuterMargins;
			
				case 2:			
					if (coMarginGroups.SelectedIndex >0)					
						return explorerBar.Groups[coMarginGroups.SelectedIndex - 1].Settings.ItemAreaInnerMargins;					
					else
                        return explorerBar.GroupSettings.ItemAreaInnerMargins;

				default:
					break;
			}
			return null;

		}
		#endregion

		#region GetSelectedTreeEntry
		/// <summary>
		/// Returns the TreeEntry of the selected tvObjects node. It returns null when no node is
		/// selected or when the Tag holds something else.
		/// </summary>
		private TreeEntry GetSelectedTreeEntry()
		{
			TreeNode node = tvObjects.SelectedNode;
			if (node!=null)
			{
				TreeEntry te = node.Tag as TreeEntry;
				return te;
			}
			return null;
		}
		#endregion

		#region InitializeImportPage
		/// <summary>
		/// Load calls this, so the listbar list is built as the dialog opens. The search starts at
		/// the form that contains the explorer bar.
		/// </summary>
		private void InitializeImportPage()
		{			
			// The import list is built once per dialog. A listbar added later does not show up
			// until the dialog is reopened.
			if (this.importPageInitialized)
				return;

			this.lstListbarControls.Items.Clear();
			// FindForm returns null when the control sits on no form. The list then stays empty,
			// and the import panel stays disabled.
			Form form = explorerBar.FindForm();
			if (form != null)
			{
				this.lstListbarControls.Items.Clear();
				GetListbarControls(form.Controls);									
			}
							
			// Selecting the first listbar raises SelectedIndexChanged, which fills the tree and
			// enables the import panel.
			if (lstListbarControls.Items.Count > 0)			
				this.lstListbarControls.SelectedIndex = 0;			

			this.importPageInitialized = true;
		}
		#endregion

		#region InitializeSpacingAndMarginsPage
		/// <summary>
		/// Setting coMargins to index 0 raises its SelectedIndexChanged. That handler fills the
		/// margin trackbars and labels from the control's own Margins before the layout controls
		/// are set.
		/// </summary>
		private void InitializeSpacingAndMarginsPage()
		{
			this.coMargins.Items.Add(Shared.SR.GetString("DesignerDialog_cbo_Margins_Groups"));
			this.coMargins.Items.Add(Shared.SR.GetString("DesignerDialog_cbo_Margins_ItemAreaOuter"));
			this.coMargins.Items.Add(Shared.SR.GetString("DesignerDialog_cbo_Margins_ItemAreaInner"));
			this.coMargins.SelectedIndex = 0;

			LoadLayoutGroups();
			tbColumnSpacing.Value = explorerBar.ColumnSpacing;
			tbGroupSpacing.Value = explorerBar.GroupSpacing;
			// If the count differs from the spinner's starting value of 1, ValueChanged fires and
			// writes the same count back to explorerBar.ColumnCount.
			spinColumnCount.Value = explorerBar.ColumnCount;
			
		}
		#endregion

		#region InitializeControlStylesPage
		/// <summary>
		/// Fills each enum combo with names and selects the control's current value. Moving a combo
		/// off -1 raises its handler, which writes that same value back to the control.
		/// </summary>
		private void InitializeControlStylesPage()
		{			
			LoadEnumsIntoCombo(coStyle, typeof(UltraExplorerBarStyle));			
			// The combo is filled from Enum.GetNames, so each SelectedIndex is cast back to the
			// enum. This holds only while the enum values run 0, 1, 2 and so on, in declaration
			// order.
			coStyle.SelectedIndex = (int)explorerBar.Style;
			
			LoadEnumsIntoCombo(coViewStyle, typeof(UltraExplorerBarViewStyle));
			coViewStyle.SelectedIndex = (int)explorerBar.ViewStyle;

			LoadEnumsIntoCombo(coGroupStyle, typeof(GroupStyle));
			coGroupStyle.SelectedIndex = (int)explorerBar.GroupSettings.Style;
			
			// DefaultableBoolean names fill coAcceptsFocus in declaration order, so the same index
			// cast applies here.
			LoadEnumsIntoCombo(coAcceptsFocus, typeof(DefaultableBoolean));
			coAcceptsFocus.SelectedIndex = (int)explorerBar.AcceptsFocus;

			// XP themes
			chSupportsThemes.CheckState = (explorerBar.UseOsThemes == DefaultableBoolean.Default
				? System.Windows.Forms.CheckState.Indeterminate
				: ( explorerBar.UseOsThemes == DefaultableBoolean.True ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked ) );
		}
		#endregion

		#region InitializeDialogStrings
		/// <summary>
		/// Replaces the designer's English texts with localized resource strings. Tab pages are
		/// indexed in the order they were added to tabMain: Control Style, Groups and Items,
		/// Margins/Spacing, Load/Save Layout, then Import.
		/// </summary>
		private void InitializeDialogStrings()
		{
			this.Text								= Shared.SR.GetString("DesignerDialog_Title");

			// common
			this.cmdClose.Text						= Shared.SR.GetString("DesignerDialog_cmd_Close");
					
			this.tabMain.TabPages[0].Text			= Shared.SR.GetString("DesignerDialog_tab_ControlStyles");
			this.tabMain.TabPages[1].Text			= Shared.SR.GetString("DesignerDialog_tab_GroupsAndItems");
			this.tabMain.TabPages[2].Text			= Shared.SR.GetString("DesignerDialog_tab_MarginsAndSpacing");
			this.tabMain.TabPages[3].Text			= Shared.SR.GetString("DesignerDialog_tab_LoadSaveLayout");
			this.tabMain.TabPages[4].Text			= Shared.SR.GetString("DesignerDialog_tab_Import");
					
			// Control Styles Tab
			this.lblControlStyle.Text				= Shared.SR.GetString("DesignerDialog_lbl_ControlStyle");
			this.lblViewStyle.Text					= Shared.SR.GetString("DesignerDialog_lbl_ViewStyle");
			this.lblAcceptsFocus.Text				= Shared.SR.GetString("DesignerDialog_lbl_AcceptsFocus");
			this.grpGroupStyle.Text					= Shared.SR.GetString("DesignerDialog_grp_GroupStyle");
			this.lblGroupStyle1.Text				= Shared.SR.GetString("DesignerDialog_lbl_GroupStyle1");
			this.lblGroupStyle2.Text				= Shared.SR.GetString("DesignerDialog_lbl_GroupStyle2");

			// Spacing and Margins Tab		
			this.grpMargins.Text					= Shared.SR.GetString("DesignerDialog_grp_Margins");
			this.lblTopMargin.Text					= Shared.SR.GetString("DesignerDialog_lbl_TopMargin");
			this.lblLeftMargin.Text					= Shared.SR.GetString("DesignerDialog_lbl_LeftMargin");
			this.lblBottomMargin.Text				= Shared.SR.GetString("DesignerDialog_lbl_BottomMargin");
			this.lblRightMargin.Text				= Shared.SR.GetString("DesignerDialog_lbl_RightMargin");
			this.cmdResetMarginsToDefaults.Text		= Shared.SR.GetString("DesignerDialog_cmd_ResetMargins");			
			this.grpExplorerBarLayout.Text			= Shared.SR.GetString("DesignerDialog_grp_ExplorerBarLayout");
			this.lblColumnCount.Text				= Shared.SR.GetString("DesignerDialog_lbl_ColumnCount");
			this.grpColumnSpanning.Text				= Shared.SR.GetString("DesignerDialog_grp_ColumnSpanning");
			this.lblGroupLayout.Text				= Shared.SR.GetString("DesignerDialog_lbl_GroupLayout");
			this.lblColumnsSpanned.Text				= Shared.SR.GetString("DesignerDialog_lblColumnsSpanned");
			this.lblColumnSpacing.Text				= Shared.SR.GetString("DesignerDialog_lblColumnSpacing");
			this.lblGroupSpacing.Text				= Shared.SR.GetString("DesignerDialog_lblGroupSpacing");
			this.lblMarginGroup.Text				= Shared.SR.GetString("DesignerDialog_lbl_MarginGroup");
			
			// Groups and Items Tab
			this.cmdAddGroup.Text					= Shared.SR.GetString("DesignerDialog_cmd_AddGroup");
			this.cmdAddItem.Text					= Shared.SR.GetString("DesignerDialog_cmd_AddItem");
			this.cmdRemoveGroup.Text				= Shared.SR.GetString("DesignerDialog_cmd_RemoveGroup");
			this.cmdRemoveItem.Text					= Shared.SR.GetString("DesignerDialog_cmd_RemoveItem");

			// Import Tab
			this.lblImportDesc1.Text				= Shared.SR.GetString("DesignerDialog_lbl_ImportDesc1");
			this.lblImportDesc2.Text				= Shared.SR.GetString("DesignerDialog_lbl_ImportDesc2");
			this.lblImportStep1.Text				= Shared.SR.GetString("DesignerDialog_lbl_ImportStep1");
			this.lblImportStep2.Text				= Shared.SR.GetString("DesignerDialog_lbl_ImportStep2");
			this.lblImportStep3.Text				= Shared.SR.GetString("DesignerDialog_lbl_ImportStep3");
			this.opClearGroups.Text					= Shared.SR.GetString("DesignerDialog_op_ClearGroups");
			this.opRetainGroups.Text				= Shared.SR.GetString("DesignerDialog_op_RetainGroups");
			this.cmdStartImport.Text				= Shared.SR.GetString("DesignerDialog_cmd_StartImport");


			// Load/Save Layout Tab
			this.grpLoadControlLayout.Text			= Shared.SR.GetString("DesignerDialog_grp_LoadLayout");
			this.lblLoadControlLayout.Text			= Shared.SR.GetString("DesignerDialog_lbl_LoadLayout");
			this.cmdLoadLayout.Text					= Shared.SR.GetString("DesignerDialog_cmd_LoadLayout");

			this.grpSaveControlLayout.Text			= Shared.SR.GetString("DesignerDialog_grp_SaveLayout");
			this.lblSaveControlLayout.Text			= Shared.SR.GetString("DesignerDialog_lbl_SaveLayout");
			this.cmdSaveLayout.Text					= Shared.SR.GetString("DesignerDialog_cmd_SaveLayout");

			// XP themes
			this.chSupportsThemes.Text				= Shared.SR.GetString("DesignerDialog_ch_SupportThemes");
		}
		#endregion

		#region LocalizeDialog
		/// <summary>
		/// Reads per-culture positions and sizes from the resources as objects and casts them to
		/// Point and Size, so translated captions fit. The dialog's minimum size also comes from
		/// the resources.
		/// </summary>
		private void LocalizeDialog()
		{
			// Groups and Items Tab
			this.cmdAddGroup.Location		=	(Point)Shared.SR.GetObject("DesignerDialog_cmdAddGroup_Location");
			this.cmdAddGroup.Size			=	(Size)Shared.SR.GetObject("DesignerDialog_cmdAddGroup_Size");
			this.cmdAddItem.Location		=	(Point)Shared.SR.GetObject("DesignerDialog_cmdAddItem_Location");
			this.cmdAddItem.Size			=	(Size)Shared.SR.GetObject("DesignerDialog_cmdAddItem_Size");
			this.cmdRemoveGroup.Location	=	(Point)Shared.SR.GetObject("DesignerDialog_cmdRemoveGroup_Location");
			this.cmdRemoveGroup.Size		=	(Size)Shared.SR.GetObject("DesignerDialog_cmdRemoveGroup_Size");
			this.cmdRemoveItem.Location		=	(Point)Shared.SR.GetObject("DesignerDialog_cmdRemoveItem_Location");
			this.cmdRemoveItem.Size			=	(Size)Shared.SR.GetObject("DesignerDialog_cmdRemoveItem_Size");
			this.label1.Location			=	(Point)Shared.SR.GetObject("DesignerDialog_label1_Location");
			this.label2.Location			=	(Point)Shared.SR.GetObject("DesignerDialog_label2_Location");
			this.picMoveUp.Location			=	(Point)Shared.SR.GetObject("DesignerDialog_picMoveUp_Location");
			this.picMoveDown.Location		=	(Point)Shared.SR.GetObject("DesignerDialog_picMoveDown_Location");
			this.MinimumSize				=	(Size)Shared.SR.GetObject("DesignerDialog_MinimumSize");
		}
		#endregion

		#region LoadEnumsIntoCombo
		/// <summary>
		/// Appends the enum's names in declaration order without clearing the combo first, so each
		/// combo is filled once.
		/// </summary>
		private void LoadEnumsIntoCombo(ComboBox combo, Type type)
		{		
			string[] vals = Enum.GetNames(type);
			foreach(string val in vals)			
				combo.Items.Add(val);			
		}
		#endregion

		#region LoadLayoutGroups
		/// <summary>
		/// Rebuilds both group combos from explorerBar.Groups and selects their first entries.
		/// Those selections raise coGroups2_SelectedIndexChanged, which loads the first group's
		/// spanned columns, and coMarginGroups_SelectedIndexChanged, which reloads the margin
		/// trackbars. Any earlier selection in either combo is lost.
		/// </summary>
		private void LoadLayoutGroups()
		{
			this.coGroups2.Items.Clear();
			this.coMarginGroups.Items.Clear();

			// This first entry stands for all groups. GetSelectedMarginsObject offsets group
			// indices by one because of it.
			this.coMarginGroups.Items.Add(Shared.SR.GetString("DesignerDialog_cbo_Margins_AllGroups"));

			foreach(UltraExplorerBarGroup group in explorerBar.Groups)	
			{
				this.coGroups2.Items.Add(this.FormatGroupNodeText(group));
				this.coMarginGroups.Items.Add(this.FormatGroupNodeText(group));
			}
			
			// With no groups, coGroups2 stays empty and unselected, and the spanning spinner then
			// writes nowhere.
			if (coGroups2.Items.Count > 0)			
				coGroups2.SelectedIndex = 0;			

			if (coMarginGroups.Items.Count > 0)
				coMarginGroups.SelectedIndex = 0;
		}
		#endregion

		#region LoadListbarTree
		/// <summary>
		/// Fills tvListbarObjects with the selected listbar's groups, each followed by its items,
		/// and replaces the previous content. Nothing changes when no listbar is selected.
		/// </summary>
		private void LoadListbarTree()
		{		
			TreeEntry te = null;
			TreeNode groupNode = null;

			object listbar = this.GetSelectedListbar();
			if (listbar == null)
				return;
			
			ICollection groups = UltraListbarTypeInfo.GetGroups(listbar);
			tvListbarObjects.Nodes.Clear();			

			foreach(object group in groups)
			{
				te = new TreeEntry(this, TreeEntryType.Group, group);				
				groupNode = tvListbarObjects.Nodes.Add("[" + UltraListbarTypeInfo.GetGroupIndex(group) + "] -" + UltraListbarTypeInfo.GetGroupText(group));				
				groupNode.Tag = te;
				groupNode.ImageIndex = 1;
				groupNode.SelectedImageIndex = 1;
				// Every group and item starts checked, so by default the whole listbar is
				// imported.
				groupNode.Checked = true;
				// Setting Checked above raises tvListbarObjects_AfterCheck, which recounts the
				// checked nodes and enables the Start button.
				this.LoadListbarGroupItems(group, groupNode);				
			}						
		}
		#endregion

		#region LoadListbarGroupItems
		/// <summary>
		/// Adds a checked node for each item of a listbar group under that group's node. Each label
		/// reads "[index] -text", like the group labels.
		/// </summary>
		private void LoadListbarGroupItems(object group, TreeNode groupNode)
		{
			TreeEntry te = null;

			foreach(object item in UltraListbarTypeInfo.GetItems(group))
			{		
				te = new TreeEntry(this, TreeEntryType.Item, item);
				TreeNode node = groupNode.Nodes.Add("[" + UltraListbarTypeInfo.GetItemIndex(item) + "] -" + UltraListbarTypeInfo.GetItemText(item));
				node.Tag = te;
				node.ImageIndex = 2;
				node.SelectedImageIndex = 2;
				node.Checked = true;
			}			
		}
		#endregion

		#region LoadTree
		/// <summary>
		/// Clears and rebuilds tvObjects from the control. The root is added first so that
		/// ControlNode finds it at index 0, then each group with its items in collection order.
		/// Selecting the root at the end raises AfterSelect, which puts the control in the property
		/// grid and refreshes the buttons.
		/// </summary>
		private void LoadTree()			
		{					
			TreeEntry te = null;
			TreeNode tnDesigner = null;
			TreeNode tnGroup = null;
						
			tvObjects.Nodes.Clear();
										
			te = new TreeEntry(this, TreeEntryType.Control, explorerBar);
			tnDesigner = tvObjects.Nodes.Add(this.FormatControlNodeText());
			tnDesigner.Tag = te;
			tnDesigner.ImageIndex = 0;
			tnDesigner.SelectedImageIndex = 0;
												
			foreach (UltraExplorerBarGroup group in explorerBar.Groups)
			{				
				te = new TreeEntry(this, TreeEntryType.Group, group);								
				tnGroup = tnDesigner.Nodes.Add(this.FormatGroupNodeText(group));
				tnGroup.Tag = te;
				tnGroup.ImageIndex = 1;
				tnGroup.SelectedImageIndex = 1;
				this.LoadGroupItems(group, tnGroup);
			}
			
			tnDesigner.Expand();
			tvObjects.SelectedNode = tnDesigner;										
		}				
		#endregion

		#region LoadGroupItems
		/// <summary>
		/// Appends one node per item of the group in collection order, so each node's position
		/// equals its item's index.
		/// </summary>
		private void LoadGroupItems(UltraExplorerBarGroup group, TreeNode groupNode)
		{
			TreeEntry te = null;			
			foreach (UltraExplorerBarItem item in group.Items)
			{
				te = new TreeEntry(this, TreeEntryType.Item, item);												
				TreeNode node = groupNode.Nodes.Add(this.FormatItemNodeText(item));
				node.Tag = te;
				node.ImageIndex = 2;
				node.SelectedImageIndex = 2;
			}			
		}
		#endregion

		#region OnSubObjectPropChange
		/// <summary>
		/// Relabels the selected node when its object's Text or Style changes. For a group it also
		/// rebuilds the group combos, whose entries use the same label.
		/// </summary>
		private void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Only Text or Style changes affect the node labels. A Style change can turn an item
			// into a separator, which changes its displayed text.
			PropChangeInfo info = propChange.FindPropId(PropertyIds.Text);

			if (info == null)
				info = propChange.FindPropId(PropertyIds.Style);

			if (info != null)
			{
				TreeEntry te = this.GetSelectedTreeEntry();
				if (null != te)
				{
					switch (te.EntryType)
					{
						case TreeEntryType.Group:
							// This assumes the changed object is the selected node's entry, which
							// holds because only that object has the handler attached.
							this.tvObjects.SelectedNode.Text = this.FormatGroupNodeText(te.Entry as UltraExplorerBarGroup);
							LoadLayoutGroups();							
							break;
						case TreeEntryType.Item:
							this.tvObjects.SelectedNode.Text = this.FormatItemNodeText(te.Entry as UltraExplorerBarItem);
							break;
					}
				}
			}			
					
		}
		#endregion 
 
		#region RefreshButtonsEnabledStatus
		/// <summary>
		/// Sets the add, remove and move controls from the selected entry. Add Item follows the
		/// selected group, or the group of the selected item. The move arrows are pictures, so they
		/// show their state by swapping image and cursor and by changing the tooltip.
		/// </summary>
		private void RefreshButtonsEnabledStatus()
		{
			TreeEntry te = this.GetSelectedTreeEntry();
			bool bMoveUp=false, bMoveDown=false;
	 
			if (te != null)
			{
				switch (te.EntryType)
				{
						// on the control node its always these values
					case TreeEntryType.Control:
						cmdAddItem.Enabled = false;
						cmdRemoveGroup.Enabled = false;
						cmdRemoveItem.Enabled = false;
						bMoveUp = false;
						bMoveDown = false;
						break;

					case TreeEntryType.Group:
						cmdRemoveItem.Enabled = false;
						UltraExplorerBarGroup group = te.Entry as UltraExplorerBarGroup;						
						if (group != null)
						{						
							// Moving and editing are allowed only when the group reports
							// CanBeModified. The first group cannot move up, and the last group
							// cannot move down.
							bMoveUp			= group.CanBeModified && group.Index > 0;
							// With three groups, index 0 gets bMoveUp false, and index 2 gets
							// bMoveDown false because 2 < 2 fails. The middle group can move both
							// ways.
							bMoveDown		= group.CanBeModified && group.Index < this.explorerBar.Groups.Count - 1;
							this.cmdAddItem.Enabled	= group.CanBeModified;
							this.cmdRemoveGroup.Enabled = group.CanBeModified;													
						}
						else
						{
							bMoveUp = false;
							bMoveDown = false;
							cmdAddItem.Enabled = true;
							cmdRemoveGroup.Enabled = true;
						}
						break;

					case TreeEntryType.Item:
						cmdRemoveGroup.Enabled = false;
						UltraExplorerBarItem item = te.Entry as UltraExplorerBarItem;
						if (item != null)
						{
							// An item's move and edit rights follow its owning group's
							// CanBeModified flag, not a flag on the item itself.
							bMoveUp					= item.Group.CanBeModified && item.Index > 0;
							bMoveDown				= item.Group.CanBeModified && item.Index < item.Group.Items.Count - 1;
							this.cmdAddItem.Enabled	= item.Group.CanBeModified;												
							this.cmdRemoveItem.Enabled	= item.Group.CanBeModified;	
						}
						else
						{
							bMoveUp = false;
							bMoveDown = false;
							cmdAddItem.Enabled = true;
							cmdRemoveItem.Enabled = true;
						}
						break;
				}
			}
			else
			{
				cmdAddItem.Enabled = false;
				cmdRemoveGroup.Enabled = false;
				cmdRemoveItem.Enabled = false;
				bMoveUp = false;
				bMoveDown = false;
			}

			// update the move up/down pictures and tooltips
			if (bMoveUp)
			{
				// Indices 5 and 6 of imageList1 hold the enabled up and down arrows, and indices 7
				// and 8 hold the disabled ones. Reordering the image list changes these arrows.
				picMoveUp.Image = imageList1.Images[5];
				picMoveUp.Cursor = System.Windows.Forms.Cursors.Hand;
			}
			else
			{
				picMoveUp.Image = imageList1.Images[7];
				picMoveUp.Cursor = System.Windows.Forms.Cursors.Default;
			}
			if (bMoveDown)
			{
				picMoveDown.Image = imageList1.Images[6];
				picMoveDown.Cursor = System.Windows.Forms.Cursors.Hand;
			}
			else
			{
				picMoveDown.Image = imageList1.Images[8];
				picMoveDown.Cursor = System.Windows.Forms.Cursors.Default;
			}

			// te is dereferenced here without a null check, while the branches above handle a null
			// te. The Control entry type falls through to the "can't move" tooltips.
			if (te.EntryType == TreeEntryType.Group)
			{
				if (bMoveUp)					
					toolTip1.SetToolTip(picMoveUp, Shared.SR.GetString("DesignerDialog_Tooltip_MoveGroupUp"));
				else					
					toolTip1.SetToolTip(picMoveUp, Shared.SR.GetString("DesignerDialog_Tooltip_CantMoveGroupUp"));
			}
			else if (te.EntryType == TreeEntryType.Item)
			{
				if (bMoveUp)					
					toolTip1.SetToolTip(picMoveUp, Shared.SR.GetString("DesignerDialog_Tooltip_MoveItemUp"));
				else					
					toolTip1.SetToolTip(picMoveUp, Shared.SR.GetString("DesignerDialog_Tooltip_CantMoveItemUp"));
			}
			else
			{
				toolTip1.SetToolTip(picMoveUp, Shared.SR.GetString("DesignerDialog_Tooltip_CantMoveEntry"));
			}

			if (te.EntryType == TreeEntryType.Group)
			{
				if (bMoveDown)					
					toolTip1.SetToolTip(picMoveDown, Shared.SR.GetString("DesignerDialog_Tooltip_MoveGroupDown"));
				else					
					toolTip1.SetToolTip(picMoveDown, Shared.SR.GetString("DesignerDialog_Tooltip_CantMoveGroupDown"));
			}
			else if (te.EntryType == TreeEntryType.Item)
			{
				if (bMoveDown)					
					toolTip1.SetToolTip(picMoveDown, Shared.SR.GetString("DesignerDialog_Tooltip_MoveItemDown"));
				else					
					toolTip1.SetToolTip(picMoveDown, Shared.SR.GetString("DesignerDialog_Tooltip_CantMoveItemDown"));
			}
			else
			{
				toolTip1.SetToolTip(picMoveDown, Shared.SR.GetString("DesignerDialog_Tooltip_CantMoveEntry"));
			}
			
		}
		#endregion

		#region RefreshMarginLabelValues
		/// <summary>
		/// Appends each trackbar's value in brackets to its localized label. A margin that was
		/// reset shows as [-1].
		/// </summary>
		private void RefreshMarginLabelValues()
		{
			lblLeftMargin.Text = Shared.SR.GetString("DesignerDialog_lbl_LeftMargin") + " [" + tbLeftMargin.Value + "]";
			lblTopMargin.Text = Shared.SR.GetString("DesignerDialog_lbl_TopMargin") + " [" + tbTopMargin.Value + "]";
			lblRightMargin.Text = Shared.SR.GetString("DesignerDialog_lbl_RightMargin") + " [" + tbRightMargin.Value + "]";
			lblBottomMargin.Text = Shared.SR.GetString("DesignerDialog_lbl_BottomMargin") + " [" + tbBottomMargin.Value + "]";
		}
		#endregion

		#region RefreshMarginTrackBarValues
		/// <summary>
		/// Copies the four sides of the selected Margins object into the trackbars. Setting Value
		/// in code does not raise Scroll, so this step never writes back to the margins.
		/// </summary>
		private void RefreshMarginTrackBarValues()
		{			
			// A null Margins object, from no selection in coMargins, would throw here. The combo
			// is given index 0 at load.
			Margins margins = this.GetSelectedMarginsObject();
			tbLeftMargin.Value	 = margins.Left;
			tbTopMargin.Value	 = margins.Top;
			tbRightMargin.Value   = margins.Right;
			tbBottomMargin.Value = margins.Bottom;
		}
		#endregion

		#region RefreshMarginGroupsEnabledStatus
		private void RefreshMarginGroupsEnabledStatus()
		{
			// The group selector applies only to the item-area margins, which can be set per
			// group.
			this.coMarginGroups.Enabled = coMargins.SelectedIndex == 1 || coMargins.SelectedIndex == 2;
			this.lblMarginGroup.Enabled = this.coMarginGroups.Enabled;
		}
		#endregion		
 
		#region RemoveGroupFromTree
		/// <summary>
		/// Removes a group's node, selects a neighbour and rebuilds the group combos. The caller
		/// decides what happens to the group: a removal takes it out of the collection afterwards,
		/// while a move keeps it and re-adds the node.
		/// </summary>
		private void RemoveGroupFromTree(UltraExplorerBarGroup group)
		{
			if (group == null)
				return;

			TreeNode node = this.GetGroupNode(group);
			if (node != null)
			{
				TreeNode parent = node.Parent;
				// The index is captured before the node is removed. After removal, the next
				// sibling takes that index. If no sibling follows, the previous one is selected,
				// or the parent when the list is now empty. For example, removing index 2 of 3
				// selects the new index 1.
				int oldIndex = group.Index;
				node.Remove();

				if (oldIndex < parent.Nodes.Count)				
					tvObjects.SelectedNode = parent.Nodes[oldIndex];				
				else if (oldIndex == 0)
					tvObjects.SelectedNode = parent;
				else
					tvObjects.SelectedNode = parent.Nodes[oldIndex - 1];
				
				LoadLayoutGroups();
			}
		}				
		#endregion

		#region RemoveItemFromTree
		/// <summary>
		/// Works like RemoveGroupFromTree for an item. It leaves the group combos alone because
		/// they list only groups.
		/// </summary>
		private void RemoveItemFromTree(UltraExplorerBarItem item)
		{
			if (item == null)
				return;

			TreeNode node = this.GetItemNode(item);
			if (node != null)
			{
				TreeNode parent = node.Parent;
				// The item's old index is read before removal so that selection moves to the
				// neighbouring item, or to the group when it was the only item.
				int oldIndex = item.Index;
				node.Remove();

				// For a group with a single item, oldIndex 0 is not below the new count of 0, so
				// the group node becomes selected.
				if (oldIndex < parent.Nodes.Count)				
					tvObjects.SelectedNode = parent.Nodes[oldIndex];								
				else if (oldIndex == 0)
					tvObjects.SelectedNode = parent;
				else
					tvObjects.SelectedNode = parent.Nodes[oldIndex - 1];
			}
		}
		#endregion

		#region RefreshTreeGroupText
		/// <summary>
		/// Relabels every group node from its group's current Index. After a move shifts two
		/// groups, no old numbers remain.
		/// </summary>
		private void RefreshTreeGroupText()
		{
			TreeEntry te = null;			
			foreach(TreeNode node in this.ControlNode.Nodes)
			{
				te = node.Tag as TreeEntry;
				UltraExplorerBarGroup group = te.Entry as UltraExplorerBarGroup;
				if (group != null)				
					node.Text = this.FormatGroupNodeText(group);
				
			}			
		}
		#endregion

		#region RefreshTreeItemText
		/// <summary>
		/// Relabels the item nodes of one group after its items are reordered. The group must have
		/// a node in the tree.
		/// </summary>
		private void RefreshTreeItemText(UltraExplorerBarGroup group)
		{
			TreeEntry te = null;	
			foreach(TreeNode node in this.GetGroupNode(group).Nodes)
			{
				te = node.Tag as TreeEntry;
				UltraExplorerBarItem item = te.Entry as UltraExplorerBarItem;
				if (item!=null)
					node.Text = this.FormatItemNodeText(item);							
			}
		}
		#endregion

		#region SaveSettingsToRegistry
		/// <summary>
		/// Runs when the dialog closes. It stores the position, size, splitter, tab and grid sort
		/// that ApplySettingsFromRegistry reads back.
		/// </summary>
		private void SaveSettingsToRegistry()
		{
			try
			{
				string keyName = Microsoft.Win32.Registry.CurrentUser.Name;			
				System.Security.Permissions.RegistryPermission registryPermission = new RegistryPermission(RegistryPermissionAccess.AllAccess, keyName);
				if (Utilities.CanAssert)
					registryPermission.Assert();
				
				// OpenSubKey is called with write access. If the key was never created, the call
				// returns null and nothing is saved.
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(DesignerDialog.REG_KEY, true);
				if (null!=key)
				{
					key.SetValue("DialogX", this.Location.X);
					key.SetValue("DialogY", this.Location.Y);
					key.SetValue("DialogWidth", this.Size.Width);
					key.SetValue("DialogHeight", this.Size.Height);

					key.SetValue("MainSplitterPosition", this.splitter1.SplitPosition);
					key.SetValue("MainTabSelection", this.tabMain.SelectedIndex);
					// PropertySort is converted to int so that it is stored as a number and can be
					// cast back on load.
					key.SetValue("MainPropertyGridSort", Convert.ToInt32(this.propertyGrid1.PropertySort)); 
				}
			}
			catch (System.Security.SecurityException )
			{
			}
		}
		#endregion		

		#region SetChildNodesCheckedStatus
		/// <summary>
		/// Sets every node below the given collection to the same checked state, depth first. Each
		/// assignment raises AfterCheck, which returns at once while the handler's flag is set.
		/// </summary>
		private void SetChildNodesCheckedStatus(TreeNodeCollection nodes, bool setCheckOn)
		{					
			foreach(TreeNode node in nodes)
			{
				node.Checked = setCheckOn;				
				
				if (node.Nodes.Count > 0)				
					this.SetChildNodesCheckedStatus(node.Nodes, setCheckOn);								
			}			
		}
		#endregion

		#region SubObjectPropChangeHandler
		/// <summary>
		/// tvObjects_AfterSelect uses this handler both to attach to and to detach from the
		/// selected group or item.
		/// </summary>
		protected Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				// The delegate is created once and cached, so the same instance is used for += and
				// -=. A new delegate would fail to unhook.
				if (this.subObjectPropChangeHandler == null)
					this.subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);			

				return this.subObjectPropChangeHandler;
			}
		}
		#endregion
	
		#region Event Handlers

		#region DesignerDialog_Load
		private void DesignerDialog_Load(object sender, System.EventArgs e)
		{					
			// The loading flag suppresses tab-change work while the registry settings select the
			// saved tab. The finally block clears it even if initialization throws.
			loading = true;
			try
			{
				// The registry step runs first, so the tab it selects is in place before the pages
				// are filled. Because loading is set, tabMain_SelectedIndexChanged skips its
				// refresh for that selection.
				ApplySettingsFromRegistry();
				InitializeControlStylesPage();				
				InitializeSpacingAndMarginsPage();
				// LoadTree runs after the margin page is built. Its root selection fills the
				// property grid and sets the toolbar buttons.
				LoadTree();
				InitializeImportPage();				

				// This runs after the pages are built, and it replaces the flat styles set by the
				// designer.
				MakeControlsTransparent();
			}
			finally
			{
				loading = false;
			}

		}

		// give the labels, the check box and the group boxes a transparent background
		private void MakeControlsTransparent()
		{
			// Each listed label gets a transparent background so that the tab page behind it shows
			// through.
			this.label1.BackColor = Color.Transparent;
			this.label2.BackColor = Color.Transparent;
			this.label3.BackColor = Color.Transparent;
			this.label4.BackColor = Color.Transparent;
			this.lblAcceptsFocus.BackColor = Color.Transparent;
			this.lblBottomMargin.BackColor = Color.Transparent;
			this.lblColumnCount.BackColor = Color.Transparent;
			this.lblColumnSpacing.BackColor = Color.Transparent;
			this.lblColumnsSpanned.BackColor = Color.Transparent;
			this.lblControlStyle.BackColor = Color.Transparent;
			this.lblGroupLayout.BackColor = Color.Transparent;
			this.lblGroupSpacing.BackColor = Color.Transparent;
			this.lblGroupStyle1.BackColor = Color.Transparent;
			this.lblGroupStyle2.BackColor = Color.Transparent;
			this.lblImportDesc1.BackColor = Color.Transparent;
			this.lblImportDesc2.BackColor = Color.Transparent;
			this.lblImportStep1.BackColor = Color.Transparent;
			this.lblImportStep2.BackColor = Color.Transparent;
			this.lblImportStep3.BackColor = Color.Transparent;
			this.lblLeftMargin.BackColor = Color.Transparent;
			this.lblLoadControlLayout.BackColor = Color.Transparent;
			this.lblMarginGroup.BackColor = Color.Transparent;
			this.lblMarginSizerInner.BackColor = Color.Transparent;
			this.lblRightMargin.BackColor = Color.Transparent;
			this.lblSaveControlLayout.BackColor = Color.Transparent;
			this.lblTitle.BackColor = Color.Transparent;
			this.lblTopMargin.BackColor = Color.Transparent;
			this.lblViewStyle.BackColor = Color.Transparent;

			// the standard flat style lets the transparent background show
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblAcceptsFocus.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblBottomMargin.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblColumnCount.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblColumnSpacing.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblColumnsSpanned.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblControlStyle.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblGroupLayout.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblGroupSpacing.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblGroupStyle1.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblGroupStyle2.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblImportDesc1.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblImportDesc2.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblImportStep1.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblImportStep2.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblImportStep3.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblLeftMargin.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblLoadControlLayout.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblMarginGroup.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblMarginSizerInner.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblRightMargin.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblSaveControlLayout.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblTitle.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblTopMargin.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblViewStyle.FlatStyle = System.Windows.Forms.FlatStyle.Standard;

			// The check box gets the same treatment. The group boxes keep their background and
			// change only their flat style.
			this.chSupportsThemes.BackColor = Color.Transparent;
			this.chSupportsThemes.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.grpColumnSpanning.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.grpExplorerBarLayout.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.grpGroupStyle.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.grpLoadControlLayout.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.grpMargins.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.grpSaveControlLayout.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
		}
		#endregion

		#region tvObjects_AfterSelect
		/// <summary>
		/// Shows the newly selected node's object in the property grid, moves the property-change
		/// listener to it, and then refreshes the buttons. The control on the root node gets no
		/// listener.
		/// </summary>
		private void tvObjects_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{				
			// The handler is unhooked from the previously shown group or item before the selection
			// changes. Without this, edits to an old object would rename whichever node is now
			// selected.
			if (this.propertyGrid1.SelectedObject != null)
			{
				UltraExplorerBarGroup oldGroup = this.propertyGrid1.SelectedObject as UltraExplorerBarGroup;
				if (oldGroup != null)
				{
					oldGroup.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				}
				else
				{
					UltraExplorerBarItem oldItem = this.propertyGrid1.SelectedObject as UltraExplorerBarItem;
					if (oldItem != null)
						oldItem.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				}
			}

			TreeEntry te = e.Node.Tag as TreeEntry;
			if (te != null)
				this.propertyGrid1.SelectedObject = te.Entry;
			else
				this.propertyGrid1.SelectedObject = null;

			// The command links under the grid are hidden for every selection.
			this.propertyGrid1.CommandsVisibleIfAvailable = false;

			// te can be null when the node has no tag, and the switch does not guard against it.
			switch (te.EntryType)
			{
				case TreeEntryType.Group:
					UltraExplorerBarGroup group = te.Entry as UltraExplorerBarGroup;
					if (group != null)
					{
						group.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						// A group edited in the grid is scrolled into view in the control.
						group.EnsureGroupInView();
					}
					break;

				case TreeEntryType.Item:
					UltraExplorerBarItem item = te.Entry as UltraExplorerBarItem;
					if (item != null)
					{
						item.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}					
					break;
			}

			RefreshButtonsEnabledStatus();
		}
		#endregion 

		#region cmdAddGroup_Click
		/// <summary>
		/// Groups.Add() appends a new group to the control and returns it. AddGroupToTree then
		/// inserts its node at the group's index, which is the last position.
		/// </summary>
		private void cmdAddGroup_Click(object sender, System.EventArgs e)
		{
			this.AddGroupToTree(this.explorerBar.Groups.Add());		
		}
		#endregion

		#region cmdAddItem_Click
		/// <summary>
		/// Adds an item to the selected group, or to the group of the selected item. With the root
		/// or nothing selected, no item is added.
		/// </summary>
		private void cmdAddItem_Click(object sender, System.EventArgs e)
		{
			TreeEntry te = this.GetSelectedTreeEntry();
			UltraExplorerBarGroup group=null;
			
			if (te != null)
			{
				switch (te.EntryType)
				{
					case TreeEntryType.Group:
						group = te.Entry as UltraExplorerBarGroup;
						break;

					case TreeEntryType.Item:
						UltraExplorerBarItem item = te.Entry as UltraExplorerBarItem;
						if (item != null)
							group = item.Group;
						break;
				}
			
				// The new item is appended, so its node goes last under its group.
				if (group != null)				
					this.AddItemToTree(group.Items.Add());				
			}
		}
		#endregion

		#region cmdRemoveGroup_Click
		private void cmdRemoveGroup_Click(object sender, System.EventArgs e)
		{
			TreeEntry te = this.GetSelectedTreeEntry();
			if (te != null && te.EntryType == TreeEntryType.Group)
			{
				UltraExplorerBarGroup group = te.Entry as UltraExplorerBarGroup;
				if (group != null)
				{
					// The tree node is removed before the group leaves the collection, because
					// RemoveGroupFromTree reads group.Index to choose the next selection.
					this.RemoveGroupFromTree(group);
					this.explorerBar.Groups.Remove(group);
					// RemoveGroupFromTree already rebuilt the combos, but that happened before the
					// group left the collection. This second rebuild drops the group from them.
					this.LoadLayoutGroups();
				}
			}		
		}
		#endregion

		#region cmdRemoveItem_Click
		private void cmdRemoveItem_Click(object sender, System.EventArgs e)
		{			
			TreeEntry te = this.GetSelectedTreeEntry();
			if (te != null && te.EntryType == TreeEntryType.Item)
			{
				UltraExplorerBarItem item = te.Entry as UltraExplorerBarItem;
				if (item != null)
				{					
					// Same order as for groups: item.Index must still be valid when the tree is
					// updated.
					this.RemoveItemFromTree(item);				
					// The removal goes through the item's own group, read while the item is still
					// in it.
					item.Group.Items.Remove(item);
				}
			}		
		}
		#endregion

		#region DesignerDialog_Closed
		/// <summary>
		/// Saving on Closed covers the Close button, Escape through CancelButton and the title-bar
		/// close box alike.
		/// </summary>
		private void DesignerDialog_Closed(object sender, System.EventArgs e)
		{
			SaveSettingsToRegistry();
		}
		#endregion

		#region cmdClose_Click
		/// <summary>
		/// cmdClose also carries DialogResult Cancel. Calling Close here closes the form whether or
		/// not it was shown modally.
		/// </summary>
		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion

		#region tabMain_SelectedIndexChanged
		/// <summary>
		/// Index 2 is the Margins/Spacing page and index 4 is the Import page, following the order
		/// in which the pages were added. Margins are reread on every visit, so the trackbars show
		/// current values.
		/// </summary>
		private void tabMain_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Ignored during load, because the margin page is refreshed when the coMargins index
			// is set, and the import page is built in Load.
			if (loading)
				return;

			switch (tabMain.SelectedIndex)
			{
				case 2:
					this.RefreshMarginLabelValues();
					this.RefreshMarginTrackBarValues();
					break;

				case 4:
					if (!this.importPageInitialized)
						this.InitializeImportPage();
										
					break;
			}
		}
		#endregion

		#region lstListbarControls_SelectedIndexChanged
		/// <summary>
		/// Rebuilds the import tree for the newly selected listbar and enables the import panel.
		/// With no selection, the panel is disabled.
		/// </summary>
		private void lstListbarControls_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lstListbarControls.SelectedIndex > -1)
			{
				LoadListbarTree();
				this.pnlImport.Enabled = true;
			}
			else			
				this.pnlImport.Enabled = false;			
		}
		#endregion

		#region tvListbarObjects_AfterCheck
		/// <summary>
		/// Keeps the import tree consistent. Checking a node checks all its ancestors and
		/// descendants, and unchecking clears only its descendants. Start is then enabled from the
		/// total checked count.
		/// </summary>
		private void tvListbarObjects_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Setting Checked on the parents or children raises AfterCheck again. The flag stops
			// that recursion.
			if (processingAfterCheckEvent)
				return;

			try
			{
				processingAfterCheckEvent = true;

				// if the node is checked auto-check its parents
				if (e.Node.Checked)
				{				
					TreeNode node = e.Node;
					// Checking an item forces its group on, because an item cannot be imported
					// without its group. Unchecking a group clears all its children.
					while (node.Parent != null)
					{
						if (!node.Parent.Checked)
							node.Parent.Checked = true;

						node = node.Parent;
					}
					
					this.SetChildNodesCheckedStatus(e.Node.Nodes, true);
				}
				else
				{ 
					this.SetChildNodesCheckedStatus(e.Node.Nodes, false);
				}
				
				// The whole tree is counted, not only the changed branch. For example, unchecking
				// the last checked group leaves a total of 0, which disables Start.
				int totalChecked = 0;
				this.GetCheckedNodeCount(tvListbarObjects.Nodes, ref totalChecked);	
				// Start is enabled only while at least one node anywhere in the tree is checked.
				cmdStartImport.Enabled = totalChecked > 0;
			}
			finally
			{
				processingAfterCheckEvent = false;
			}		
		}
		#endregion

		#region cmdStartImport_Click
		/// <summary>
		/// Copies the checked groups and items of the selected listbar into explorerBar, then
		/// rebuilds the tree and the combos and reports the result.
		/// </summary>
		private void cmdStartImport_Click(object sender, System.EventArgs e)
		{
			object listbar = this.GetSelectedListbar();
			if (listbar != null)
			{
				// check the orientation
				if (UltraListbarTypeInfo.GetOrientation(listbar) == (int)UltraWinListBar.Orientation.Horizontal)
				{
					// Answering Yes goes on with the import of the horizontal listbar. Answering
					// No cancels before anything changes.
					DialogResult result = Infragistics.Win.UltraMessageBox.UltraMessageBoxManager.Show(this, Shared.SR.GetString("ListbarImportOrientationError"), Shared.SR.GetString("ListbarImportOrientationErrorTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					if (result == DialogResult.No)
					{
						Infragistics.Win.UltraMessageBox.UltraMessageBoxManager.Show(this, Shared.SR.GetString("ListbarImportCancelled"), Shared.SR.GetString("ListbarImportCancelledTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
				}

				// The groups are cleared only once the import goes ahead, so declining it above
				// keeps them.
				if (opClearGroups.Checked)
					explorerBar.Groups.Clear();
				
				// Counts large-icon and small-icon groups across every group of the listbar,
				// checked or not. Other styles count toward neither total.
				int numStandard=0, numSmall=0;
				foreach(object group in UltraListbarTypeInfo.GetGroups(listbar))
				{					
					switch (UltraListbarTypeInfo.GetGroupStyle(group))
					{
						case (int)UltraWinListBar.GroupStyle.LargeIconWithText:
							numStandard++;
							break;

						case (int)UltraWinListBar.GroupStyle.SmallIconWithText:
							numSmall++;
							break;

					}
				}

				// detect whether the listbar contains mixed group styles
				bool mixedStyleListbar = numSmall > 0 && numStandard > 0;	
			
				// Only the last failure's message is kept and shown, because each error overwrites
				// the earlier one.
				string errorMessage = string.Empty;				
				bool keyReplaced = false;
				bool errorEncountered = false;			
				foreach(TreeNode groupNode in tvListbarObjects.Nodes)
				{
					// is the group to import checked?
					if (groupNode.Checked)
					{
						object listboxGroup=null;
						TreeEntry te = groupNode.Tag as TreeEntry;
						if (te != null)						
							listboxGroup = te.Entry;
						
						// create the new group and set its key
						UltraExplorerBarGroup barGroup = new UltraExplorerBarGroup();
												
						string key = UltraListbarTypeInfo.GetGroupKey(listboxGroup);
						string newKey = key;
						int keyAppend = 1;
						// Duplicate keys get "_1", "_2" and so on until one is free. For example,
						// "Mail" becomes "Mail_1" if "Mail" exists. An empty key is never renamed.
						while(newKey.Length > 0 && explorerBar.Groups.Exists(newKey))
						{
							newKey = key + "_" + keyAppend;
							keyAppend++;
							keyReplaced = true;
						}
						// Only the group key is made unique. The text below and the item keys
						// later are copied unchanged.
						barGroup.Key = newKey;
						
						// set text
						barGroup.Text = UltraListbarTypeInfo.GetGroupText(listboxGroup);					

						// When all the groups share one style, the imported groups keep default
						// settings and follow the control's GroupSettings.Style. Only a mixed
						// listbar gets a style per group.
						if (mixedStyleListbar)
						{
							if (UltraListbarTypeInfo.GetGroupStyle(listboxGroup) == (int)Infragistics.Win.UltraWinListBar.GroupStyle.LargeIconWithText)							
								barGroup.Settings.Style = GroupStyle.LargeImagesWithTextBelow;							
							else
								barGroup.Settings.Style = GroupStyle.SmallImagesWithText;
						}

						// A failure while adding the group, or while reading an item outside the
						// inner handlers, is recorded, and the import goes on with the next group
						// node.
						try
						{
							// add the group to top level Groups collection
							explorerBar.Groups.Add(barGroup);
						
							foreach(TreeNode itemNode in groupNode.Nodes)
							{
								// is the item checked to be imported?
								if (itemNode.Checked)
								{																												
									object listboxItem=null;
									te = itemNode.Tag as TreeEntry;
									if (te != null)
										listboxItem = te.Entry;										
									
									// create the new item and assign its key
									UltraExplorerBarItem barItem = new UltraExplorerBarItem();
									// Item keys are copied without the duplicate check used for
									// group keys.
									barItem.Key = UltraListbarTypeInfo.GetItemKey(listboxItem);								
									barItem.Text = UltraListbarTypeInfo.GetItemText(listboxItem);

									// Any failure while copying an image is ignored, so the item
									// is still added, just without that image.
									try
									{
										// An explicit appearance image takes precedence over the
										// image list indices. It goes to the large or small
										// appearance according to the source group's style.
										if (UltraListbarTypeInfo.GetItemAppearance(listboxItem).Image != null)										
										{
											if (UltraListbarTypeInfo.GetGroupStyle(listboxGroup) == (int)Infragistics.Win.UltraWinListBar.GroupStyle.LargeIconWithText)												
												barItem.Settings.AppearancesLarge.Appearance.Image = UltraListbarTypeInfo.GetItemAppearance(listboxItem).Image;																						
											else
												barItem.Settings.AppearancesSmall.Appearance.Image = UltraListbarTypeInfo.GetItemAppearance(listboxItem).Image;
										}					
										else
										{
											// handle large image stuff						
											int itemLargeImage = UltraListbarTypeInfo.GetItemLargeImageIndex(listboxItem);						

											ImageList listLargeImageList = UltraListbarTypeInfo.GetListbarLargeImageList(listbar);						
											if (itemLargeImage > -1 && listLargeImageList!=null && explorerBar.ImageListLarge!=null)
											{							
												// An image is copied only when both image lists have
												// the same image size. Otherwise the item is
												// imported without that image.
												if (listLargeImageList.ImageSize.Width == explorerBar.ImageListLarge.ImageSize.Width && listLargeImageList.ImageSize.Height == explorerBar.ImageListLarge.ImageSize.Height)
												{
													// The image is appended to the control's own image
													// list, and the item's appearance refers to it by
													// the new index.
													int newImageIndex = explorerBar.ImageListLarge.Images.Add(listLargeImageList.Images[itemLargeImage], listLargeImageList.TransparentColor);
													barItem.Settings.AppearancesLarge.Appearance.Image = newImageIndex;
												}
											}

											// handle small image stuff
											int itemSmallImage = UltraListbarTypeInfo.GetItemSmallImageIndex(listboxItem);										
											ImageList listSmallImageList = UltraListbarTypeInfo.GetListbarSmallImageList(listbar);
											if (itemSmallImage > -1 && listSmallImageList!=null && explorerBar.ImageListSmall!=null)
											{																		
												if (listSmallImageList.ImageSize.Width == explorerBar.ImageListSmall.ImageSize.Width && listSmallImageList.ImageSize.Height == explorerBar.ImageListSmall.ImageSize.Height)
												{
													int newImageIndex = explorerBar.ImageListSmall.Images.Add(listSmallImageList.Images[itemSmallImage], listSmallImageList.TransparentColor);
													barItem.Settings.AppearancesSmall.Appearance.Image = newImageIndex;
												}
											}
										}
									}
									catch (Exception)
									{
									}


									// An item that fails to add is recorded as an error and
									// skipped, while the remaining items of the group still
									// import.
									try
									{
										// add the item to the new group
										barGroup.Items.Add(barItem);
									}
									catch (Exception ex3)
									{
                                        errorEncountered = true;
										errorMessage = ex3.Message;									
									}																	
								}
							}
						}
						catch (Exception ex2)
						{
							errorEncountered = true;
							errorMessage = ex2.Message;						
						}
					}
				}
										
				// The whole tree is rebuilt, because the import added groups without going through
				// AddGroupToTree.
				LoadTree();		
				// The group combos are rebuilt so that they list the imported groups.
				LoadLayoutGroups();				

				// Any recorded error shows the error message instead of the success message, even
				// when most groups imported.
				if (errorEncountered)
					Infragistics.Win.UltraMessageBox.UltraMessageBoxManager.Show(this, Shared.SR.GetString("Import_Error", errorMessage), Shared.SR.GetString("Import_CompletedTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				else
				{
					System.Text.StringBuilder sb = new System.Text.StringBuilder(100);
					sb.Append(Shared.SR.GetString("Import_Successful"));
					// The note about renamed keys is added only when at least one imported group
					// key was changed.
					if (keyReplaced)
					{
						sb.Append("  ");
						sb.Append(Shared.SR.GetString("Import_Note"));
					}
					Infragistics.Win.UltraMessageBox.UltraMessageBoxManager.Show(this, sb.ToString(), Shared.SR.GetString("Import_CompletedTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}


			}
		}
		#endregion

		#region coStyle_SelectedIndexChanged
		/// <summary>
		/// Index -1 occurs only when the selection is cleared, and it is ignored.
		/// </summary>
		private void coStyle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (coStyle.SelectedIndex > -1)
			{
				explorerBar.Style = (UltraExplorerBarStyle)coStyle.SelectedIndex;
				// The column layout settings apply only in ExplorerBar style, so the group box is
				// disabled otherwise.
				this.grpExplorerBarLayout.Enabled = explorerBar.IsExplorerBarStyle;
			}
		}
		#endregion

		#region coViewStyle_SelectedIndexChanged
		private void coViewStyle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (coViewStyle.SelectedIndex > -1)			
				explorerBar.ViewStyle = (UltraExplorerBarViewStyle)coViewStyle.SelectedIndex;			
		}
		#endregion	

		#region chSupportsThemes_CheckedChanged
		/// <summary>
		/// Maps the three check states back to DefaultableBoolean: indeterminate gives Default,
		/// checked gives True and unchecked gives False. This is the reverse of the mapping in
		/// InitializeControlStylesPage.
		/// </summary>
		private void chSupportsThemes_CheckedChanged(object sender, System.EventArgs e)
		{
			explorerBar.UseOsThemes = this.chSupportsThemes.CheckState == System.Windows.Forms.CheckState.Indeterminate 
				? DefaultableBoolean.Default 
				: ( chSupportsThemes.CheckState == System.Windows.Forms.CheckState.Checked ? DefaultableBoolean.True : DefaultableBoolean.False );
		}
		#endregion

		#region coGroupStyle_SelectedIndexChanged
		private void coGroupStyle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (coGroupStyle.SelectedIndex > -1)			
				explorerBar.GroupSettings.Style = (GroupStyle)coGroupStyle.SelectedIndex;			
		}
		#endregion

		#region coMargins_SelectedIndexChanged
		/// <summary>
		/// The trackbars are read first so that the labels show the new values. The group selector
		/// is then enabled for the item-area margins.
		/// </summary>
		private void coMargins_SelectedIndexChanged(object sender, System.EventArgs e)
		{			
			this.RefreshMarginTrackBarValues();
			this.RefreshMarginLabelValues();
			this.RefreshMarginGroupsEnabledStatus();
		}
		#endregion

		#region coMarginGroups_SelectedIndexChanged
		/// <summary>
		/// Switching groups points the trackbars at that group's margins, or at the shared
		/// GroupSettings margins for entry 0.
		/// </summary>
		private void coMarginGroups_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.RefreshMarginTrackBarValues();
			this.RefreshMarginLabelValues();
		}
		#endregion

		#region tbTopMargin_Scroll
		/// <summary>
		/// Scroll fires only for user moves, so each move writes the new side straight to the
		/// selected Margins object. For example, dragging to 8 sets Top to 8, and the label reads
		/// [8].
		/// </summary>
		private void tbTopMargin_Scroll(object sender, System.EventArgs e)
		{
			this.GetSelectedMarginsObject().Top = tbTopMargin.Value;
			this.RefreshMarginLabelValues();
		}
		#endregion

		#region tbLeftMargin_Scroll
		private void tbLeftMargin_Scroll(object sender, System.EventArgs e)
		{
			this.GetSelectedMarginsObject().Left = tbLeftMargin.Value;
			this.RefreshMarginLabelValues();
		}
		#endregion

		#region tbBottomMargin_Scroll
		private void tbBottomMargin_Scroll(object sender, System.EventArgs e)
		{
			this.GetSelectedMarginsObject().Bottom = tbBottomMargin.Value;
			this.RefreshMarginLabelValues();
		}
		#endregion

		#region tbRightMargin_Scroll
		private void tbRightMargin_Scroll(object sender, System.EventArgs e)
		{
			this.GetSelectedMarginsObject().Right = tbRightMargin.Value;
			this.RefreshMarginLabelValues();
		}
		#endregion

		#region cmdResetMarginsToDefaults_Click
		/// <summary>
		/// Resets all four sides of the selected margins, then reloads the trackbars, which now sit
		/// at their minimum of -1.
		/// </summary>
		private void cmdResetMarginsToDefaults_Click(object sender, System.EventArgs e)
		{
			Margins margins = this.GetSelectedMarginsObject();
			// A value of -1 is the margin default, and it is also the trackbar Minimum. That lets
			// the bars show the reset state.
			margins.Left = -1;
			margins.Top = -1;
			margins.Right =-1;
			margins.Bottom = -1;
			this.RefreshMarginTrackBarValues();	
			this.RefreshMarginLabelValues();
		}
		#endregion

		#region spinColumnCount_ValueChanged
		/// <summary>
		/// Convert.ToInt32 turns the spinner's decimal into the integer count, which the spinner
		/// keeps between 1 and 10.
		/// </summary>
		private void spinColumnCount_ValueChanged(object sender, System.EventArgs e)
		{			
			explorerBar.ColumnCount = Convert.ToInt32(spinColumnCount.Value);
		}
		#endregion

		#region coGroups2_SelectedIndexChanged
		/// <summary>
		/// Shows the spanned-column count of the chosen group. When the value differs, the
		/// assignment raises spinColumnsSpanned_ValueChanged, which writes the same number back.
		/// </summary>
		private void coGroups2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (coGroups2.SelectedIndex > -1)			
				this.spinColumnsSpanned.Value = explorerBar.Groups[coGroups2.SelectedIndex].ColumnsSpanned;
			
		}
		#endregion

		#region spinColumnsSpanned_ValueChanged
		/// <summary>
		/// Writes the spinner value to the group chosen in coGroups2. Nothing is written while that
		/// combo has no selection.
		/// </summary>
		private void spinColumnsSpanned_ValueChanged(object sender, System.EventArgs e)
		{
			if (coGroups2.SelectedIndex > -1)
				explorerBar.Groups[coGroups2.SelectedIndex].ColumnsSpanned = Convert.ToInt32(spinColumnsSpanned.Value);					
		}
		#endregion		

		#region tbColumnSpacing_Scroll
		/// <summary>
		/// The column and group spacing trackbars run from 0 to 100 and write on each user scroll.
		/// </summary>
		private void tbColumnSpacing_Scroll(object sender, System.EventArgs e)
		{				
			explorerBar.ColumnSpacing = tbColumnSpacing.Value;
		}
		#endregion

		#region tbGroupSpacing_Scroll
		private void tbGroupSpacing_Scroll(object sender, System.EventArgs e)
		{			
			explorerBar.GroupSpacing = tbGroupSpacing.Value;
		}		
		#endregion

		#region cmdLoadLayout_Click
		private void cmdLoadLayout_Click(object sender, System.EventArgs e)
		{
			explorerBar.LoadLayout();
			// After loading a layout the groups and items may all differ, so both the tree and the
			// group combos are rebuilt.
			this.LoadTree();
			this.LoadLayoutGroups();
		}
		#endregion

		#region cmdSaveLayout_Click
		private void cmdSaveLayout_Click(object sender, System.EventArgs e)
		{
			explorerBar.SaveLayout();
		}
		#endregion

		#region coAcceptsFocus_SelectedIndexChanged
		/// <summary>
		/// Casts the index back to DefaultableBoolean, relying on the name order used to fill the
		/// combo.
		/// </summary>
		private void coAcceptsFocus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (coAcceptsFocus.SelectedIndex > -1)			
				explorerBar.AcceptsFocus = (DefaultableBoolean)coAcceptsFocus.SelectedIndex;			
		}
		#endregion

		#region picMoveUp_Click
		/// <summary>
		/// Moves the selected group or item one place toward the top. The first entry is left where
		/// it is.
		/// </summary>
		private void picMoveUp_Click(object sender, System.EventArgs e)
		{
			TreeEntry te = this.GetSelectedTreeEntry();
			if (te != null)
			{
				switch (te.EntryType)
				{
					case TreeEntryType.Group:
						UltraExplorerBarGroup group = te.Entry as UltraExplorerBarGroup;
						if (group != null && group.Index > 0)							
						{
							// The collection is reordered first. The node is then removed and
							// reinserted at the group's new Index, and every group's "[index]"
							// text is refreshed because two indices changed.
							explorerBar.Groups.ChangeIndexOf(group, group.Index - 1);
							// For a group moved from index 2 to 1, RemoveGroupFromTree finds the
							// old node by reference and removes it. AddGroupToTree then inserts a
							// fresh node at index 1 and selects it.
							this.RemoveGroupFromTree(group);
							this.AddGroupToTree(group);
							this.RefreshTreeGroupText();
						}
						break;

					case TreeEntryType.Item:
						UltraExplorerBarItem item = te.Entry as UltraExplorerBarItem;
						if (item != null && item.Index > 0)
						{						
							// The item's index is changed in its group, then its node is
							// reinserted at item.Index, and all the item labels in that group are
							// renumbered.
							item.Group.Items.ChangeIndexOf(item, item.Index - 1);
							this.RemoveItemFromTree(item);
							this.AddItemToTree(item);
							this.RefreshTreeItemText(item.Group);
						}
						break;
				}
			}						
		}
		#endregion

		#region picMoveDown_Click
		/// <summary>
		/// Mirrors picMoveUp_Click, moving the entry one place toward the end. The last entry is
		/// left where it is.
		/// </summary>
		private void picMoveDown_Click(object sender, System.EventArgs e)
		{
			TreeEntry te = this.GetSelectedTreeEntry();
			if (te != null)
			{
				switch (te.EntryType)
				{
					case TreeEntryType.Group:
						UltraExplorerBarGroup group = te.Entry as UltraExplorerBarGroup;
						if (group != null && group.Index < this.explorerBar.Groups.Count - 1)							
						{
							explorerBar.Groups.ChangeIndexOf(group, group.Index + 1);
							this.RemoveGroupFromTree(group);
							this.AddGroupToTree(group);
							this.RefreshTreeGroupText();
						}
						break;

					case TreeEntryType.Item:
						UltraExplorerBarItem item = te.Entry as UltraExplorerBarItem;
						if (item != null && item.Index < item.Group.Items.Count - 1)
						{						
							// An item at index 0 of three moves to index 1. Its node is reinserted
							// at position 1, and the labels are renumbered [0], [1], [2] in the
							// new order.
							item.Group.Items.ChangeIndexOf(item, item.Index + 1);
							this.RemoveItemFromTree(item);
							this.AddItemToTree(item);
							this.RefreshTreeItemText(item.Group);
						}
						break;
				}
			}
		}

		#endregion

		#region picMoveUp_DoubleClick, picMoveDown_DoubleClick
		/// <summary>
		/// Forwarding the DoubleClick event to the click handler lets the second click of a fast
		/// pair also move the entry one place.
		/// </summary>
		private void picMoveUp_DoubleClick(object sender, System.EventArgs e)
		{
			picMoveUp_Click(sender, e);
		}

		private void picMoveDown_DoubleClick(object sender, System.EventArgs e)
		{
			picMoveDown_Click(sender, e);
		}		
		#endregion

		#region tvObjects_KeyDown
		/// <summary>
		/// Delete removes the selected item or group, as the matching button does. The root node's
		/// entry is the control, so Delete does nothing there.
		/// </summary>
		private void tvObjects_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyData == Keys.Delete)
			{
				// SelectedNode is assumed to be non-null here. Delete routes to the same handlers
				// as the remove buttons.
				TreeEntry te = this.tvObjects.SelectedNode.Tag as TreeEntry;

				if (te != null)
				{
					if (te.Entry is UltraExplorerBarItem)
						this.cmdRemoveItem_Click(this, new EventArgs());
					else if (te.Entry is UltraExplorerBarGroup)
						this.cmdRemoveGroup_Click(this, new EventArgs());
				}
			}
		}
		#endregion

		#endregion
	
	}
}
