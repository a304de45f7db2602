/*
 * Runs a wizard that loads a toolbar layout file into a hidden preview manager, lists its
 * toolbars, popup menus and other tools as checkable rows, and copies the checked ones into the
 * manager given to the constructor. The pages run ChooseLayout, Toolbars, PopupMenus and Tools.
 * Finish on the Tools page runs PerformImport, which shows the Importing page and then closes the
 * dialog with OK. Checking or unchecking a toolbar or menu row cascades to the tools it contains.
 * The ItemCheck handlers queue the change and post ProcessPendingListViewChecks, which calls
 * EnsureToolsAreSelected or UncheckToolHelper once the check state has actually changed. Each
 * row's Tag holds the preview manager's toolbar or tool that the row shows, and the import and
 * cascade code read those tags.
 */
#region namespace imports
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Infragistics.Shared;
#endregion

namespace Infragistics.Win.UltraWinToolbars.Design
{
    /// <summary>
    /// Dialog that displays wizard steps for importing selected tools/toolbars into the specified manager
    /// </summary>
    internal class ImportToolsDialog : Form
    {
        /// <summary>
        /// The wizard pages in the order Navigate(bool, bool) moves through them. GetControl maps
        /// each page to its panel, and Importing is entered only from PerformImport.
        /// </summary>
        private enum WizardStep
        {
            ChooseLayout,
            Toolbars,
            PopupMenus,
            Tools,
            Importing
        }

        /// <summary>
        /// The signature matches ProcessPendingListViewChecks, so that method can be posted through
        /// BeginInvoke with its three arguments.
        /// </summary>
        private delegate void ProcessPendingItemCheckHandler( ListView list, List<ItemCheckEventArgs> argList, ToolsCollectionBase tools );

        #region Private Variables

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Panel pnlPreviewManager;
        /// <summary>
        /// The import target. AddToolsToList also reads its ImageListSmall when it resolves the row
        /// icons.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager managerBeingUpdated;
        private Button cmdGetFilename;
        private TextBox txtFilename;
        private Label lblFilename;
        private OpenFileDialog ofdLayoutFile;
        /// <summary>
        /// Created in the constructor and docked inside the hidden pnlPreviewManager. It holds
        /// whatever layout was last loaded, and every list row's Tag points into it.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager previewManager;
        private Panel pnlBottomNavigation;
        private Button buttonCancel;
        private Button buttonNext;
        private Button buttonBack;
        private Panel pnlStepChooseLayoutFile;
        private Panel pnlStepToolsList;
        private Panel pnlStepToolbarsList;
        private Panel pnlStepPopupMenuList;
        private Panel pnlTopDescription;
        private Label lblChooseLayoutInstructions;
        private Panel pnlLeftSpacer;
        private Label lblHorzLine;
        private Label lblHorzLineTop;
        private Label lblHeaderTitle;
        private Label lblHeaderSubtitle;
        private ListView lvwToolbars;
        private ColumnHeader lvwToolbarsColumnKey;
        private ColumnHeader lvwToolbarsColumnCaption;
        private ColumnHeader lvwToolbarsColumnType;
        private Label lblToolbarsPageOverview;
        private ListView lvwPopupMenus;
        private ColumnHeader lvwPopupMenusColumnKey;
        private ColumnHeader lvwPopupMenusColumnShortcut;
        private ColumnHeader lvwPopupMenusColumnCaption;
        private ColumnHeader lvwPopupMenusColumnCategory;
        private Label lblToolsPageOverview;
        private ListView lvwTools;
        private ColumnHeader lvwToolsColumnKey;
        private ColumnHeader lvwToolsColumnCaption;
        private ColumnHeader lvwToolsColumnCategory;
        private ColumnHeader lvwToolsColumnShortcut;
        private Label lblPopupMenusPageOverview;
        /// <summary>
        /// The owners already visited during the current EnsureToolsAreSelected pass. It is created
        /// on first use and cleared at the start of each pass.
        /// </summary>
        private ArrayList tempSelectedToolsList;
        /// <summary>
        /// The backing field for CurrentStep. It is written only by that setter, so the visible
        /// panel, the buttons and the header always change together.
        /// </summary>
        private WizardStep currentStep;
        private ColumnHeader lvwToolsColumnToolType;
        /// <summary>
        /// The owners whose unchecking is in progress. UncheckToolHelper adds an owner on entry and
        /// removes it on exit.
        /// </summary>
        private ArrayList tempUncheckToolList = null;
        /// <summary>
        /// This list is rebuilt on each file load, and the ImageIndex values on the lvwTools rows
        /// index into it. Its TransparentColor doubles as a flag: Color.Transparent means no colour
        /// has been chosen yet.
        /// </summary>
        private ImageList ilToolImages;
        private Panel pnlStepImporting;
        private Label lblOverallProgress;
        private ProgressBar prgImport;
        private Label lblTaskProgress;
        private ProgressBar prgTask;

        /// <summary>
        /// The pending check changes for the toolbar list. A non-empty list means a
        /// ProcessPendingListViewChecks call has been posted and has not yet run.
        /// </summary>
        private List<ItemCheckEventArgs> checkChangeToolbarList;
        /// <summary>
        /// The same as the toolbar list, but for the popup menu list. Keeping the two lists
        /// separate lets each list flush its own batch.
        /// </summary>
        private List<ItemCheckEventArgs> checkChangeMenuList;
        #endregion //Private Variables

        #region Constructor

        /// <summary>
        /// InitializeComponent must run first, because the preview manager docks into
        /// pnlPreviewManager and InitializeDialogStrings writes to controls that
        /// InitializeComponent creates.
        /// </summary>
        internal ImportToolsDialog(UltraToolbarsManager manager)
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            // Initialize variables
            managerBeingUpdated = manager;

            // Create a manager to hold the selectd shared props
            previewManager = new UltraToolbarsManager();
            // Docking into a small panel that is never shown gives the preview manager a container
            // without putting the loaded toolbars on screen.
            previewManager.DockWithinContainer = pnlPreviewManager;

            // Initialize list.
            this.checkChangeMenuList = new List<ItemCheckEventArgs>(5);
            // The capacity of 5 is only a starting size. Both lists grow as needed and are emptied
            // by ProcessPendingListViewChecks.
            this.checkChangeToolbarList = new List<ItemCheckEventArgs>(5);

            // Initialize form strings
            InitializeDialogStrings();
        }

        #endregion //Constructor

        #region Base Class Overrides

        #region Dispose

        /// <summary>
        /// Overriden. Disposes of the form and all of its child controls and resources.
        /// </summary>
        /// <param name="disposing">Flag that indicates we are manually disposing.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // The components container owns ilToolImages, which InitializeComponent created
                // with this.components.
                if(components != null)
                {
                    components.Dispose();
                }
            }
            // The base call runs on both paths, so child controls are disposed by Form even when
            // disposing is false.
            base.Dispose( disposing );
        }

        #endregion //Dispose
		
        #region InitializeComponent

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlPreviewManager = new System.Windows.Forms.Panel();
            this.cmdGetFilename = new System.Windows.Forms.Button();
            this.txtFilename = new System.Windows.Forms.TextBox();
            this.lblFilename = new System.Windows.Forms.Label();
            this.ofdLayoutFile = new System.Windows.Forms.OpenFileDialog();
            this.pnlBottomNavigation = new System.Windows.Forms.Panel();
            this.lblHorzLine = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
            this.pnlStepChooseLayoutFile = new System.Windows.Forms.Panel();
            this.lblChooseLayoutInstructions = new System.Windows.Forms.Label();
            this.pnlStepToolsList = new System.Windows.Forms.Panel();
            this.lvwTools = new System.Windows.Forms.ListView();
            this.lvwToolsColumnKey = new System.Windows.Forms.ColumnHeader();
            this.lvwToolsColumnCaption = new System.Windows.Forms.ColumnHeader();
            this.lvwToolsColumnCategory = new System.Windows.Forms.ColumnHeader();
            this.lvwToolsColumnShortcut = new System.Windows.Forms.ColumnHeader();
            this.lvwToolsColumnToolType = new System.Windows.Forms.ColumnHeader();
            this.ilToolImages = new System.Windows.Forms.ImageList(this.components);
            this.lblToolsPageOverview = new System.Windows.Forms.Label();
            this.pnlStepToolbarsList = new System.Windows.Forms.Panel();
            this.lblToolbarsPageOverview = new System.Windows.Forms.Label();
            this.lvwToolbars = new System.Windows.Forms.ListView();
            this.lvwToolbarsColumnKey = new System.Windows.Forms.ColumnHeader();
            this.lvwToolbarsColumnCaption = new System.Windows.Forms.ColumnHeader();
            this.lvwToolbarsColumnType = new System.Windows.Forms.ColumnHeader();
            this.pnlStepPopupMenuList = new System.Windows.Forms.Panel();
            this.lblPopupMenusPageOverview = new System.Windows.Forms.Label();
            this.lvwPopupMenus = new System.Windows.Forms.ListView();
            this.lvwPopupMenusColumnKey = new System.Windows.Forms.ColumnHeader();
            this.lvwPopupMenusColumnCaption = new System.Windows.Forms.ColumnHeader();
            this.lvwPopupMenusColumnCategory = new System.Windows.Forms.ColumnHeader();
            this.lvwPopupMenusColumnShortcut = new System.Windows.Forms.ColumnHeader();
            this.pnlTopDescription = new System.Windows.Forms.Panel();
            this.lblHorzLineTop = new System.Windows.Forms.Label();
            this.lblHeaderSubtitle = new System.Windows.Forms.Label();
            this.lblHeaderTitle = new System.Windows.Forms.Label();
            this.pnlLeftSpacer = new System.Windows.Forms.Panel();
            this.pnlStepImporting = new System.Windows.Forms.Panel();
            this.lblOverallProgress = new System.Windows.Forms.Label();
            this.prgImport = new System.Windows.Forms.ProgressBar();
            this.lblTaskProgress = new System.Windows.Forms.Label();
            this.prgTask = new System.Windows.Forms.ProgressBar();
            this.pnlBottomNavigation.SuspendLayout();
            this.pnlStepChooseLayoutFile.SuspendLayout();
            this.pnlStepToolsList.SuspendLayout();
            this.pnlStepToolbarsList.SuspendLayout();
            this.pnlStepPopupMenuList.SuspendLayout();
            this.pnlTopDescription.SuspendLayout();
            this.pnlStepImporting.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPreviewManager
            // 
            this.pnlPreviewManager.Location = new System.Drawing.Point( 304, 144 );
            this.pnlPreviewManager.Name = "pnlPreviewManager";
            this.pnlPreviewManager.Size = new System.Drawing.Size( 32, 24 );
            this.pnlPreviewManager.TabIndex = 1;
            this.pnlPreviewManager.Visible = false;
            // 
            // cmdGetFilename
            // 
            this.cmdGetFilename.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdGetFilename.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0 );
            this.cmdGetFilename.Location = new System.Drawing.Point( 442, 64 );
            this.cmdGetFilename.Name = "cmdGetFilename";
            this.cmdGetFilename.Size = new System.Drawing.Size( 22, 20 );
            this.cmdGetFilename.TabIndex = 11;
            this.cmdGetFilename.Text = "...";
            this.cmdGetFilename.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdGetFilename.Click += new System.EventHandler( this.cmdGetFilename_Click );
            // 
            // txtFilename
            // 
            this.txtFilename.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.txtFilename.BackColor = System.Drawing.SystemColors.Control;
            this.txtFilename.Location = new System.Drawing.Point( 8, 64 );
            this.txtFilename.Name = "txtFilename";
            this.txtFilename.Size = new System.Drawing.Size( 426, 21 );
            this.txtFilename.TabIndex = 10;
            this.txtFilename.Text = "";
            // 
            // lblFilename
            // 
            this.lblFilename.AutoSize = true;
            this.lblFilename.Location = new System.Drawing.Point( 8, 48 );
            this.lblFilename.Name = "lblFilename";
            this.lblFilename.Size = new System.Drawing.Size( 62, 14 );
            this.lblFilename.TabIndex = 9;
            this.lblFilename.Text = "Layout File:";
            // 
            // pnlBottomNavigation
            // 
            this.pnlBottomNavigation.Controls.AddRange( new System.Windows.Forms.Control[] {
																								this.lblHorzLine,
																								this.buttonCancel,
																								this.buttonNext,
																								this.buttonBack} );
            this.pnlBottomNavigation.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottomNavigation.Location = new System.Drawing.Point( 0, 296 );
            this.pnlBottomNavigation.Name = "pnlBottomNavigation";
            this.pnlBottomNavigation.Size = new System.Drawing.Size( 506, 48 );
            this.pnlBottomNavigation.TabIndex = 13;
            // 
            // lblHorzLine
            // 
            this.lblHorzLine.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.lblHorzLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHorzLine.Location = new System.Drawing.Point( 4, 0 );
            this.lblHorzLine.Name = "lblHorzLine";
            this.lblHorzLine.Size = new System.Drawing.Size( 498, 3 );
            this.lblHorzLine.TabIndex = 11;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point( 432, 16 );
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size( 64, 24 );
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler( this.buttonCancel_Click );
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonNext.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonNext.Location = new System.Drawing.Point( 352, 16 );
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size( 64, 24 );
            this.buttonNext.TabIndex = 8;
            this.buttonNext.Text = "&Next >";
            this.buttonNext.Click += new System.EventHandler( this.buttonNext_Click );
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonBack.Enabled = false;
            this.buttonBack.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonBack.Location = new System.Drawing.Point( 288, 16 );
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size( 64, 24 );
            this.buttonBack.TabIndex = 7;
            this.buttonBack.Text = "< &Back";
            this.buttonBack.Click += new System.EventHandler( this.buttonBack_Click );
            // 
            // pnlStepChooseLayoutFile
            // 
            this.pnlStepChooseLayoutFile.Controls.AddRange( new System.Windows.Forms.Control[] {
																								   this.lblChooseLayoutInstructions,
																								   this.lblFilename,
																								   this.txtFilename,
																								   this.cmdGetFilename,
																								   this.pnlPreviewManager} );
            this.pnlStepChooseLayoutFile.Location = new System.Drawing.Point( 56, 96 );
            this.pnlStepChooseLayoutFile.Name = "pnlStepChooseLayoutFile";
            this.pnlStepChooseLayoutFile.Size = new System.Drawing.Size( 474, 224 );
            this.pnlStepChooseLayoutFile.TabIndex = 15;
            // 
            // lblChooseLayoutInstructions
            // 
            this.lblChooseLayoutInstructions.Location = new System.Drawing.Point( 0, 16 );
            this.lblChooseLayoutInstructions.Name = "lblChooseLayoutInstructions";
            this.lblChooseLayoutInstructions.Size = new System.Drawing.Size( 418, 32 );
            this.lblChooseLayoutInstructions.TabIndex = 12;
            this.lblChooseLayoutInstructions.Text = "Choose the layout file from which the Tools and/or Toolbars will be loaded.";
            // 
            // pnlStepToolsList
            // 
            this.pnlStepToolsList.Controls.AddRange( new System.Windows.Forms.Control[] {
																							this.lvwTools,
																							this.lblToolsPageOverview} );
            this.pnlStepToolsList.Location = new System.Drawing.Point( 8, 112 );
            this.pnlStepToolsList.Name = "pnlStepToolsList";
            this.pnlStepToolsList.Size = new System.Drawing.Size( 474, 224 );
            this.pnlStepToolsList.TabIndex = 16;
            // 
            // lvwTools
            // 
            this.lvwTools.AllowColumnReorder = true;
            this.lvwTools.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.lvwTools.CheckBoxes = true;
            this.lvwTools.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
																						 this.lvwToolsColumnKey,
																						 this.lvwToolsColumnCaption,
																						 this.lvwToolsColumnCategory,
																						 this.lvwToolsColumnShortcut,
																						 this.lvwToolsColumnToolType} );
            this.lvwTools.FullRowSelect = true;
            this.lvwTools.GridLines = true;
            this.lvwTools.Location = new System.Drawing.Point( 0, 64 );
            this.lvwTools.Name = "lvwTools";
            this.lvwTools.Size = new System.Drawing.Size( 456, 152 );
            this.lvwTools.SmallImageList = this.ilToolImages;
            this.lvwTools.TabIndex = 4;
            this.lvwTools.View = System.Windows.Forms.View.Details;
            this.lvwTools.ItemCheck += new ItemCheckEventHandler(lvwTools_ItemCheck);
            // 
            // lvwToolsColumnKey
            // 
            this.lvwToolsColumnKey.Text = "Key";
            this.lvwToolsColumnKey.Width = 120;
            // 
            // lvwToolsColumnCaption
            // 
            this.lvwToolsColumnCaption.Text = "Caption";
            this.lvwToolsColumnCaption.Width = 108;
            // 
            // lvwToolsColumnCategory
            // 
            this.lvwToolsColumnCategory.Text = "Category";
            this.lvwToolsColumnCategory.Width = 120;
            // 
            // lvwToolsColumnShortcut
            // 
            this.lvwToolsColumnShortcut.Text = "Shortcut";
            this.lvwToolsColumnShortcut.Width = 80;
            // 
            // lvwToolsColumnToolType
            // 
            this.lvwToolsColumnToolType.Text = "Tool Type";
            // 
            // ilToolImages
            // 
            this.ilToolImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ilToolImages.ImageSize = new System.Drawing.Size( 16, 16 );
            this.ilToolImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // lblToolsPageOverview
            // 
            this.lblToolsPageOverview.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.lblToolsPageOverview.Location = new System.Drawing.Point( 0, 8 );
            this.lblToolsPageOverview.Name = "lblToolsPageOverview";
            this.lblToolsPageOverview.Size = new System.Drawing.Size( 456, 56 );
            this.lblToolsPageOverview.TabIndex = 5;
            this.lblToolsPageOverview.Text = "Select the tools that should be imported. By default, tools on the checked Toolba" +
                "rs and PopupMenuTools from the previous steps will be checked.";
            // 
            // pnlStepToolbarsList
            // 
            this.pnlStepToolbarsList.Controls.AddRange( new System.Windows.Forms.Control[] {
																							   this.lblToolbarsPageOverview,
																							   this.lvwToolbars} );
            this.pnlStepToolbarsList.Location = new System.Drawing.Point( 24, 72 );
            this.pnlStepToolbarsList.Name = "pnlStepToolbarsList";
            this.pnlStepToolbarsList.Size = new System.Drawing.Size( 474, 224 );
            this.pnlStepToolbarsList.TabIndex = 17;
            // 
            // lblToolbarsPageOverview
            // 
            this.lblToolbarsPageOverview.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.lblToolbarsPageOverview.Location = new System.Drawing.Point( 0, 8 );
            this.lblToolbarsPageOverview.Name = "lblToolbarsPageOverview";
            this.lblToolbarsPageOverview.Size = new System.Drawing.Size( 456, 56 );
            this.lblToolbarsPageOverview.TabIndex = 1;
            this.lblToolbarsPageOverview.Text = "Select the toolbars that should be imported. By default all of the tools on each" +
                " selected toolbar will be imported as well. This includes the tools within Popup" +
                "MenuTools that are located on the checked toolbars.";
            // 
            // lvwToolbars
            // 
            this.lvwToolbars.AllowColumnReorder = true;
            this.lvwToolbars.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.lvwToolbars.CheckBoxes = true;
            this.lvwToolbars.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
																							this.lvwToolbarsColumnKey,
																							this.lvwToolbarsColumnCaption,
																							this.lvwToolbarsColumnType} );
            this.lvwToolbars.FullRowSelect = true;
            this.lvwToolbars.GridLines = true;
            this.lvwToolbars.Location = new System.Drawing.Point( 0, 64 );
            this.lvwToolbars.Name = "lvwToolbars";
            this.lvwToolbars.Size = new System.Drawing.Size( 456, 152 );
            this.lvwToolbars.TabIndex = 0;
            this.lvwToolbars.View = System.Windows.Forms.View.Details;
            this.lvwToolbars.ItemCheck += new ItemCheckEventHandler(lvwToolbars_ItemCheck);
            // 
            // lvwToolbarsColumnKey
            // 
            this.lvwToolbarsColumnKey.Text = "Key";
            this.lvwToolbarsColumnKey.Width = 146;
            // 
            // lvwToolbarsColumnCaption
            // 
            this.lvwToolbarsColumnCaption.Text = "Caption";
            this.lvwToolbarsColumnCaption.Width = 141;
            // 
            // lvwToolbarsColumnType
            // 
            this.lvwToolbarsColumnType.Text = "Type";
            this.lvwToolbarsColumnType.Width = 108;
            // 
            // pnlStepPopupMenuList
            // 
            this.pnlStepPopupMenuList.Controls.AddRange( new System.Windows.Forms.Control[] {
																								this.lblPopupMenusPageOverview,
																								this.lvwPopupMenus} );
            this.pnlStepPopupMenuList.Location = new System.Drawing.Point( 24, 88 );
            this.pnlStepPopupMenuList.Name = "pnlStepPopupMenuList";
            this.pnlStepPopupMenuList.Size = new System.Drawing.Size( 474, 224 );
            this.pnlStepPopupMenuList.TabIndex = 18;
            // 
            // lblPopupMenusPageOverview
            // 
            this.lblPopupMenusPageOverview.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.lblPopupMenusPageOverview.Location = new System.Drawing.Point( 0, 8 );
            this.lblPopupMenusPageOverview.Name = "lblPopupMenusPageOverview";
            this.lblPopupMenusPageOverview.Size = new System.Drawing.Size( 456, 56 );
            this.lblPopupMenusPageOverview.TabIndex = 3;
            this.lblPopupMenusPageOverview.Text = "Select the PopupMenuTools that should be imported. By default, all tools within t" +
                "he PopupMenuTool\'s Tools collection will be imported as well.";
            // 
            // lvwPopupMenus
            // 
            this.lvwPopupMenus.AllowColumnReorder = true;
            this.lvwPopupMenus.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.lvwPopupMenus.CheckBoxes = true;
            this.lvwPopupMenus.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
																							  this.lvwPopupMenusColumnKey,
																							  this.lvwPopupMenusColumnCaption,
																							  this.lvwPopupMenusColumnCategory,
																							  this.lvwPopupMenusColumnShortcut} );
            this.lvwPopupMenus.FullRowSelect = true;
            this.lvwPopupMenus.GridLines = true;
            this.lvwPopupMenus.Location = new System.Drawing.Point( 0, 64 );
            this.lvwPopupMenus.Name = "lvwPopupMenus";
            this.lvwPopupMenus.Size = new System.Drawing.Size( 456, 152 );
            this.lvwPopupMenus.TabIndex = 2;
            this.lvwPopupMenus.View = System.Windows.Forms.View.Details;
            this.lvwPopupMenus.ItemCheck += new ItemCheckEventHandler(lvwPopupMenus_ItemCheck);
            // 
            // lvwPopupMenusColumnKey
            // 
            this.lvwPopupMenusColumnKey.Text = "Key";
            this.lvwPopupMenusColumnKey.Width = 120;
            // 
            // lvwPopupMenusColumnCaption
            // 
            this.lvwPopupMenusColumnCaption.Text = "Caption";
            this.lvwPopupMenusColumnCaption.Width = 108;
            // 
            // lvwPopupMenusColumnCategory
            // 
            this.lvwPopupMenusColumnCategory.Text = "Category";
            this.lvwPopupMenusColumnCategory.Width = 120;
            // 
            // lvwPopupMenusColumnShortcut
            // 
            this.lvwPopupMenusColumnShortcut.Text = "Shortcut";
            this.lvwPopupMenusColumnShortcut.Width = 80;
            // 
            // pnlTopDescription
            // 
            this.pnlTopDescription.BackColor = System.Drawing.Color.White;
            this.pnlTopDescription.Controls.AddRange( new System.Windows.Forms.Control[] {
																							 this.lblHorzLineTop,
																							 this.lblHeaderSubtitle,
																							 this.lblHeaderTitle} );
            this.pnlTopDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTopDescription.Name = "pnlTopDescription";
            this.pnlTopDescription.Size = new System.Drawing.Size( 506, 60 );
            this.pnlTopDescription.TabIndex = 19;
            // 
            // lblHorzLineTop
            // 
            this.lblHorzLineTop.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.lblHorzLineTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHorzLineTop.Location = new System.Drawing.Point( 4, 69 );
            this.lblHorzLineTop.Name = "lblHorzLineTop";
            this.lblHorzLineTop.Size = new System.Drawing.Size( 498, 3 );
            this.lblHorzLineTop.TabIndex = 12;
            // 
            // lblHeaderSubtitle
            // 
            this.lblHeaderSubtitle.Anchor = ((((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right));
            this.lblHeaderSubtitle.Location = new System.Drawing.Point( 40, 28 );
            this.lblHeaderSubtitle.Name = "lblHeaderSubtitle";
            this.lblHeaderSubtitle.Size = new System.Drawing.Size( 456, 28 );
            this.lblHeaderSubtitle.TabIndex = 1;
            this.lblHeaderSubtitle.Text = "This will contain a brief description of the current page.";
            // 
            // lblHeaderTitle
            // 
            this.lblHeaderTitle.AutoSize = true;
            this.lblHeaderTitle.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Bold );
            this.lblHeaderTitle.Location = new System.Drawing.Point( 16, 8 );
            this.lblHeaderTitle.Name = "lblHeaderTitle";
            this.lblHeaderTitle.Size = new System.Drawing.Size( 156, 14 );
            this.lblHeaderTitle.TabIndex = 0;
            this.lblHeaderTitle.Text = "Import Tools And Toolbars";
            // 
            // pnlLeftSpacer
            // 
            this.pnlLeftSpacer.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeftSpacer.Location = new System.Drawing.Point( 0, 60 );
            this.pnlLeftSpacer.Name = "pnlLeftSpacer";
            this.pnlLeftSpacer.Size = new System.Drawing.Size( 32, 236 );
            this.pnlLeftSpacer.TabIndex = 20;
            // 
            // pnlStepImporting
            // 
            this.pnlStepImporting.Controls.AddRange( new System.Windows.Forms.Control[] {
																							this.lblOverallProgress,
																							this.prgImport,
																							this.lblTaskProgress,
																							this.prgTask} );
            this.pnlStepImporting.Location = new System.Drawing.Point( 36, 64 );
            this.pnlStepImporting.Name = "pnlStepImporting";
            this.pnlStepImporting.Size = new System.Drawing.Size( 474, 224 );
            this.pnlStepImporting.TabIndex = 21;
            // 
            // lblOverallProgress
            // 
            this.lblOverallProgress.AutoSize = true;
            this.lblOverallProgress.Location = new System.Drawing.Point( 32, 20 );
            this.lblOverallProgress.Name = "lblOverallProgress";
            this.lblOverallProgress.Size = new System.Drawing.Size( 162, 14 );
            this.lblOverallProgress.TabIndex = 1;
            this.lblOverallProgress.Text = "Importing Tools and Toolbars...";
            // 
            // prgImport
            // 
            this.prgImport.Location = new System.Drawing.Point( 32, 40 );
            this.prgImport.Name = "prgImport";
            this.prgImport.Size = new System.Drawing.Size( 368, 20 );
            this.prgImport.Step = 1;
            this.prgImport.TabIndex = 0;
            // 
            // lblTaskProgress
            // 
            this.lblTaskProgress.AutoSize = true;
            this.lblTaskProgress.Location = new System.Drawing.Point( 32, 84 );
            this.lblTaskProgress.Name = "lblTaskProgress";
            this.lblTaskProgress.Size = new System.Drawing.Size( 21, 14 );
            this.lblTaskProgress.TabIndex = 1;
            this.lblTaskProgress.Text = "{0}";
            // 
            // prgTask
            // 
            this.prgTask.Location = new System.Drawing.Point( 32, 104 );
            this.prgTask.Name = "prgTask";
            this.prgTask.Size = new System.Drawing.Size( 368, 20 );
            this.prgTask.Step = 1;
            this.prgTask.TabIndex = 0;
            // 
            // ImportToolsDialog
            // 
            this.AcceptButton = this.buttonNext;
            this.AutoScaleBaseSize = new System.Drawing.Size( 5, 14 );
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size( 506, 344 );
            this.Controls.AddRange( new System.Windows.Forms.Control[] {
																		   this.pnlStepImporting,
																		   this.pnlStepToolsList,
																		   this.pnlLeftSpacer,
																		   this.pnlBottomNavigation,
																		   this.pnlTopDescription,
																		   this.pnlStepChooseLayoutFile,
																		   this.pnlStepToolbarsList,
																		   this.pnlStepPopupMenuList} );
            this.Font = new System.Drawing.Font( "Tahoma", 8.25F );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportToolsDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Tools And Toolbars Wizard";
            this.Load += new System.EventHandler( this.ImportToolsDialog_Load );
            this.pnlBottomNavigation.ResumeLayout( false );
            this.pnlStepChooseLayoutFile.ResumeLayout( false );
            this.pnlStepToolsList.ResumeLayout( false );
            this.pnlStepToolbarsList.ResumeLayout( false );
            this.pnlStepPopupMenuList.ResumeLayout( false );
            this.pnlTopDescription.ResumeLayout( false );
            this.pnlStepImporting.ResumeLayout( false );
            this.ResumeLayout( false );

        }

        #endregion // InitializeComponent

        #endregion //Base Class Overrides

        #region Instance Members

        #region Event Handling

        #region cmdGetFilename_Click

        /// <summary>
        /// Lets the user pick a layout file and rebuilds all three lists from it. The path appears
        /// in the text box only when the load finds at least one tool or toolbar. If the file
        /// dialog is cancelled, the lists stay as they were.
        /// </summary>
        private void cmdGetFilename_Click( object sender, EventArgs e )
        {
            // AddExtension false keeps the chosen name as it is. CheckFileExists makes the file
            // dialog itself reject a path that does not exist.
            ofdLayoutFile.AddExtension = false;
            ofdLayoutFile.CheckFileExists = true;
            ofdLayoutFile.RestoreDirectory = false;
            
            if( ofdLayoutFile.ShowDialog( this ) == DialogResult.OK )
            {
                // Lists and cached images are reset before loading. Image indexes come from this
                // image list, so stale images would shift the icons.
                this.lvwPopupMenus.Items.Clear();
                this.lvwToolbars.Items.Clear();
                this.lvwTools.Items.Clear();
                // LoadToolInformation clears only the toolbar list. The tools and menu lists must
                // already be empty here, or AddToolsToList would add duplicate rows.
                ilToolImages.Images.Clear();
                // Resetting the colour to Transparent re-arms the bottom-left-pixel fallback in
                // AddToolsToList for the new file.
                ilToolImages.TransparentColor = Color.Transparent;

                // Any checks from an earlier file disappear with the rows cleared above, so no
                // checked row can point at a tool from another layout.
                if( LoadToolInformation( ofdLayoutFile.FileName ) )
                {
                    txtFilename.Text = ofdLayoutFile.FileName;
                }
                else
                {
                    // An empty box keeps Next disabled on the ChooseLayout page once VerifyButtons
                    // runs below.
                    txtFilename.Text = string.Empty;
                }
            }
            
            // This runs even when the file dialog was cancelled, so the Next button always matches
            // the current text box.
            VerifyButtons();
        }

        #endregion //cmdGetFilename_Click

        #region buttonBack_Click

        private void buttonBack_Click(object sender, EventArgs e)
        {
            // Back passes false for validation, so moving backwards never depends on the state of
            // the current page.
            Navigate( false, false );
        }

        #endregion //buttonBack_Click
		
        #region buttonNext_Click

        private void buttonNext_Click(object sender, EventArgs e)
        {
            // Next validates the current page and moves forward. On the Tools page this starts the
            // import.
            Navigate( true, true );
        }

        #endregion //buttonNext_Click

        #region buttonCancel_Click

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // buttonCancel has DialogResult.Cancel and is the form's CancelButton, so Esc ends
            // here too, and a ShowDialog caller receives Cancel. The button is disabled during
            // Importing.
            this.Close();
        }

        #endregion //buttonCancel_Click
		
        #region ImportToolsDialog_Load

        private void ImportToolsDialog_Load(object sender, EventArgs e)
        {
            // Going through the CurrentStep setter at Load shows only the first panel and sets its
            // buttons and header. Until then, all eight top-level controls keep their designer
            // positions.
            Navigate( WizardStep.ChooseLayout );
        }

        #endregion //ImportToolsDialog_Load

        #endregion //Event Handling

        #region Methods

        #region Non-Virtual Methods

        #region VerifyButtons

        /// <summary>
        /// Next's text and Cancel are reset before the switch, so leaving the Tools or Importing
        /// page restores "Next" and a working Cancel button.
        /// </summary>
        private void VerifyButtons()
        {
            buttonNext.Text = SR.GetString( "ImportToolsWizard_Next" );
            buttonCancel.Enabled = true;

            switch( this.CurrentStep )
            {
                case WizardStep.ChooseLayout:
                {
                    buttonBack.Enabled = false;
                    // Next depends only on the text box being non-empty. cmdGetFilename_Click
                    // fills the box only after a load that found something.
                    buttonNext.Enabled = ( this.txtFilename.Text.Length > 0 );
                    break;
                }

                case WizardStep.Toolbars:
                {
                    buttonBack.Enabled = true;
                    buttonNext.Enabled = true;
                    break;
                }

                case WizardStep.PopupMenus:
                {
                    buttonBack.Enabled = true;
                    buttonNext.Enabled = true;
                    break;
                }

                case WizardStep.Tools:
                {
                    buttonBack.Enabled = true;
                    // Finish needs at least one checked item in any list.
                    buttonNext.Enabled = ( this.lvwPopupMenus.CheckedItems.Count > 0 || this.lvwToolbars.CheckedItems.Count > 0 || this.lvwTools.CheckedItems.Count > 0 );
                    // On the last selection page, Next becomes the Finish button. Navigate then
                    // treats a forward move from Tools as the import.
                    buttonNext.Text = SR.GetString( "ImportToolsWizard_Finish" );
                    break;
                }

                case WizardStep.Importing:
                {
                    // Every button is disabled while the import runs. Navigate closes the form as
                    // soon as PerformImport returns.
                    buttonBack.Enabled = false;
                    buttonNext.Enabled = false;
                    buttonCancel.Enabled = false;
                    break;
                }

                default:
                {
                    // Debug.Fail reports only in debug builds. In a release build the buttons keep
                    // the states set before the switch.
                    Debug.Fail( "Unhandled step in VerifyButtons(): " + this.CurrentStep );
                    break;
                }
            }
        }

        #endregion // VerifyButtons

        #region CurrentStep

        /// <summary>
        /// Reading the property has no side effects. Writing it shows the step's panel, updates the
        /// buttons and sets the header texts, in that order.
        /// </summary>
        private WizardStep CurrentStep
        {
            get
            { 
                return this.currentStep; 
            }

            // The panel is switched before the step is stored. VerifyButtons and the header text
            // then read the new step.
            set
            {
                ShowControl( value );
                this.currentStep = value;
                VerifyButtons();

                // The header title and subtitle come from resources for each page, so they replace
                // the placeholder designer text once Load sets the first step.
                switch( this.currentStep )
                {
                    case WizardStep.ChooseLayout:
                    {
                        this.lblHeaderTitle.Text = SR.GetString( "ImportToolsWizard_ChooseLayoutTitle" );
                        this.lblHeaderSubtitle.Text = SR.GetString( "ImportToolsWizard_ChooseLayoutSubtitle" );
                        break;
                    }

                    case WizardStep.Toolbars:
                    {
                        this.lblHeaderTitle.Text = SR.GetString( "ImportToolsWizard_SelectToolbarsTitle" );
                        this.lblHeaderSubtitle.Text = SR.GetString( "ImportToolsWizard_SelectToolbarsSubtitle" );
                        break;
                    }

                    case WizardStep.PopupMenus:
                    {
                        this.lblHeaderTitle.Text = SR.GetString( "ImportToolsWizard_SelectMenusTitle" );
                        this.lblHeaderSubtitle.Text = SR.GetString( "ImportToolsWizard_SelectMenusSubtitle" );
                        break;
                    }

                    case WizardStep.Tools:
                    {
                        this.lblHeaderTitle.Text = SR.GetString( "ImportToolsWizard_SelectToolsTitle" );
                        this.lblHeaderSubtitle.Text = SR.GetString( "ImportToolsWizard_SelectToolsSubtitle" );
                        break;
                    }

                    case WizardStep.Importing:
                    {
                        this.lblHeaderTitle.Text = SR.GetString( "ImportToolsWizard_ImportingTitle" );
                        this.lblHeaderSubtitle.Text = SR.GetString( "ImportToolsWizard_ImportingSubtitle" );
                        break;
                    }

                    default:
                    {
                        Debug.Fail( "Unhandled step in CurrentStep set: " + this.currentStep );
                        break;
                    }
                }
            }
        }

        #endregion //CurrentStep

        #region AddToolsToList

        /// <summary>
        /// Fills the list from the preview manager's root Tools collection, filtered by kind. For
        /// example, lvwTools is filled with (false, true, true), which gives non-menu tools plus a
        /// fifth Tool Type column, and lvwPopupMenus with (true, false, false), which gives popup
        /// menus only. The list is not cleared first, so each call adds to whatever rows are
        /// already there.
        /// </summary>
        private void AddToolsToList( ListView list, bool includeMenuTools, bool includeNonMenuTools, bool addToolType )
        {
            list.BeginUpdate();

            foreach( ToolBase tool in previewManager.Tools )
            {
                // Skip internal merge tools as this tool will be added based on the normal menu tool and not the placeholder tool
				//
                if( tool is MdiMergePlaceholderTool )
                	continue;

                // If both include flags are false, every tool is skipped. If both are true, every
                // tool except merge placeholders is added.
                if( ( includeMenuTools == false ) && ( tool is PopupMenuTool ) )
                    continue;

                if( ( includeNonMenuTools == false ) && ( tool is PopupMenuTool == false ) )
                    continue;

                // We shouldn't need to filter pop-up menu contained tools because all of these tools
				// would be owned by the parent popup tools so the tool.Owner check wouldn't include
				// them in this list
				//
			
                ListViewItem lvi = new ListViewItem();
                // The sub-items are added in column order: Key, Caption, Category, Shortcut and,
                // when requested, Tool Type. Reordering them would mislabel the columns.
                lvi.Text = tool.Key;
                lvi.SubItems.Add( tool.CaptionResolved );
                lvi.SubItems.Add( tool.CategoryResolved );
                lvi.SubItems.Add( tool.SharedProps.ShortcutString );

                if ( addToolType )
                {
                    lvi.SubItems.Add( tool.GetType().Name );
                }

                // The Tag keeps the preview tool. PerformImport clones from it, and
                // ChangeToolCheckedState and IsObjectChecked match against it.
                lvi.Tag = tool;

                AppearancePropFlags requestProps = AppearancePropFlags.Image;
                AppearanceData appearance = new AppearanceData();
                // Only the Image appearance property is resolved, to get an icon for the list row.
                tool.ResolveAppearanceHelper( tool.OwnerIsMenu || tool.OwnerIsApplicationMenuArea, tool.OwnerIsToolbarInternal, false, ref appearance, ref requestProps, false, false, false, null );

                if ( appearance.Image != null )
                {
                    // The image is resolved against the target manager's small image list and not
                    // the preview's.
                    Image toolImage = appearance.GetImage( managerBeingUpdated.ImageListSmall );

                    if ( toolImage != null )
                    {
                        // The transparent colour is taken from the bottom-left pixel of the first
                        // bitmap, unless the layout already supplied one, which
                        // LoadToolInformation sets first.
                        if ( toolImage is Bitmap && ilToolImages.TransparentColor == Color.Transparent )
                            ilToolImages.TransparentColor = ( (Bitmap)toolImage ).GetPixel( 0, toolImage.Height - 1 );

                        ilToolImages.Images.Add( toolImage );
                        // Images are added in the same order as the items, so the new image's
                        // index is the last one in the list.
                        lvi.ImageIndex = ilToolImages.Images.Count - 1;
                    }
                }

                // A row whose tool has no resolvable image keeps its default ImageIndex and shows
                // no icon.
                list.Items.Add( lvi );
            }

            list.Sort();

            list.EndUpdate();
        }

        #endregion // AddToolsToList

        #region AutoSizeColumns

        /// <summary>
        /// Called after the lists are filled, so each column fits the loaded data instead of
        /// keeping the fixed widths set in InitializeComponent.
        /// </summary>
        private static void AutoSizeColumns( ListView list )
        {
            foreach( ColumnHeader column in list.Columns )
            {
                // A width of -2 sizes each column to fit the wider of its header and its contents.
                column.Width = -2;
            }
        }

        #endregion // AutoSizeColumns

        #region ChangeToolCheckedState

        /// <summary>
        /// Checks or unchecks the row for a tool, searching the popup menu list when the tool is a
        /// PopupMenuTool and the tools list otherwise. Only the first matching row is changed. A
        /// tool with no row, such as an MDI merge placeholder, is ignored.
        /// </summary>
        private void ChangeToolCheckedState( ToolBase tool, bool newState )
        {
            // The choice of list mirrors how AddToolsToList split the tools, so a tool is searched
            // for only where it can appear.
            ListView list = tool is PopupMenuTool ? this.lvwPopupMenus : this.lvwTools;
            
            foreach ( ListViewItem lvi in list.Items )
            {
                // Matching uses logical identity, because the list holds root tools while callers
                // pass instances from toolbars or menus.
                if ( tool.IsSameLogicalTool( lvi.Tag as ToolBase ) )
                {
                    lvi.Checked = newState;
                    break;
                }
            }
        }

        #endregion // ChangeToolCheckedState

        #region EnsureToolsAreSelected

        /// <summary>
        /// The entry point for the check cascade. It resets the visited set, detaches the ItemCheck
        /// handlers, walks the tools recursively, then re-attaches the handlers and refreshes the
        /// buttons.
        /// </summary>
        private void EnsureToolsAreSelected( ToolsCollectionBase tools )
        {
            if ( this.tempSelectedToolsList == null )
            {
                this.tempSelectedToolsList = new System.Collections.ArrayList( 4 );
            }
            else
            {
                this.tempSelectedToolsList.Clear();
            }

            // The ItemCheck handlers are detached while tools are checked in code. Otherwise each
            // programmatic check would queue another cascade through ItemCheckHelper.
            this.lvwPopupMenus.ItemCheck -= new ItemCheckEventHandler( lvwPopupMenus_ItemCheck );
            this.lvwToolbars.ItemCheck -= new ItemCheckEventHandler( lvwToolbars_ItemCheck );
            this.lvwTools.ItemCheck -= new ItemCheckEventHandler( lvwTools_ItemCheck );

            this.lvwPopupMenus.BeginUpdate();
            this.lvwToolbars.BeginUpdate();
            this.lvwTools.BeginUpdate();

            // With lvwTools_ItemCheck detached, no button update runs per row. The single
            // VerifyButtons call at the end covers all the changes.
            this.EnsureToolsAreSelectedHelper( tools );

            this.lvwPopupMenus.EndUpdate();
            this.lvwToolbars.EndUpdate();
            this.lvwTools.EndUpdate();

            // Handlers are re-attached after EndUpdate, so user clicks cascade again.
            this.lvwPopupMenus.ItemCheck += new ItemCheckEventHandler( lvwPopupMenus_ItemCheck );
            this.lvwToolbars.ItemCheck += new ItemCheckEventHandler( lvwToolbars_ItemCheck );
            this.lvwTools.ItemCheck += new ItemCheckEventHandler( lvwTools_ItemCheck );

            VerifyButtons();
        }        

        /// <summary>
        /// Checks every tool in the collection and recurses into each popup menu it meets. The
        /// owner of each collection is the visited key. For example, if menu M contains a menu
        /// whose tools lead back to M, the second visit to M's collection returns at once.
        /// </summary>
        private void EnsureToolsAreSelectedHelper( ToolsCollectionBase tools )
        {
            // Owners already visited are skipped, which stops the recursion when popup menus
            // contain each other or the same menu is reached twice.
            if ( this.tempSelectedToolsList.Contains( tools.Owner ) )
                return;

            this.tempSelectedToolsList.Add( tools.Owner );

            foreach ( ToolBase tool in tools )
            {
                // Internal merge tools should be ignored when selecting
				if ( tool.IsMdiMergeTool )
					continue;

                // Merge tools are skipped above, so only real tools get their rows checked.
                ChangeToolCheckedState( tool, true );

                if ( tool is PopupMenuTool )
                {
                    // The popup's root tool is used because its Tools collection holds the menu's
                    // real contents. A nested menu's items are checked as well.
                    this.EnsureToolsAreSelectedHelper( ( (PopupMenuTool)tool.SharedProps.RootTool ).Tools );
                }
            }
        }

        #endregion // EnsureToolsAreSelected

        #region GetControl

        /// <summary>
        /// Maps a step to its panel. An unknown step returns null, and ShowControl would then treat
        /// every panel as a non-target and hide them all.
        /// </summary>
        private Control GetControl(WizardStep step)
        {
            switch( step )
            {
                case WizardStep.ChooseLayout:	return this.pnlStepChooseLayoutFile;
                case WizardStep.Toolbars:       return this.pnlStepToolbarsList;
                case WizardStep.PopupMenus:     return this.pnlStepPopupMenuList;
                case WizardStep.Tools:          return this.pnlStepToolsList;
                case WizardStep.Importing:      return this.pnlStepImporting;
            }

            Debug.Fail( "Unhandled step in GetControl():" + step );
            return null;
        }

        #endregion //GetControl

        #region IncrementTask

        /// <summary>
        /// Both bars use the Step of 1 set in the designer. PerformStep stops at Maximum, so extra
        /// calls do not overflow a bar.
        /// </summary>
        private void IncrementTask()
        {
            this.prgImport.PerformStep();
            this.prgTask.PerformStep();
        }

        #endregion // IncrementTask
		
        #region InitializeDialogStrings

        /// <summary>
        /// Replaces the designer's English text with resource strings. The header labels are not
        /// set here, because the CurrentStep setter sets them for each page.
        /// </summary>
        private void InitializeDialogStrings()
        {
            // Form Text
            this.Text = SR.GetString( "ImportToolsWizard_Title" );

            // Controls
            lblFilename.Text = SR.GetString( "ImportToolsWizard_FileNameTitle" );
            buttonCancel.Text = SR.GetString( "ImportToolsWizard_Cancel" );
            buttonNext.Text = SR.GetString( "ImportToolsWizard_Next" );
            buttonBack.Text = SR.GetString( "ImportToolsWizard_Back" );

            // Static Labels
            lblChooseLayoutInstructions.Text = SR.GetString( "ImportToolsWizard_ChooseLayoutOverview" );

            // OpenFileDialog
            ofdLayoutFile.Title = SR.GetString( "ImportToolsWizard_OpenLayoutTitle" );
            // The resource string must use the OpenFileDialog filter format, because setting
            // Filter to a badly formed pattern throws ArgumentException.
            ofdLayoutFile.Filter = SR.GetString( "ImportToolsWizard_OpenLayoutFilter" );

            // Tools Listview
            lvwToolsColumnKey.Text = SR.GetString( "ImportToolsWizard_Key" );
            lvwToolsColumnCaption.Text = SR.GetString( "ImportToolsWizard_Caption" );
            lvwToolsColumnCategory.Text = SR.GetString( "ImportToolsWizard_Category" );
            lvwToolsColumnShortcut.Text = SR.GetString( "ImportToolsWizard_Shortcut" );
            lvwToolsColumnToolType.Text = SR.GetString( "ImportToolsWizard_ToolType" );
            lblToolsPageOverview.Text = SR.GetString( "ImportToolsWizard_SelectToolsOverview" );   

            // Toolbars Listview
            lblToolbarsPageOverview.Text = SR.GetString( "ImportToolsWizard_SelectToolbarsOverview" );   
            lvwToolbarsColumnKey.Text = SR.GetString( "ImportToolsWizard_Key" );
            lvwToolbarsColumnCaption.Text = SR.GetString( "ImportToolsWizard_Caption" );
            lvwToolbarsColumnType.Text = SR.GetString( "ImportToolsWizard_ToolbarType" );

            // Menu Listview
            lblPopupMenusPageOverview.Text = SR.GetString( "ImportToolsWizard_SelectMenusOverview" );   
            lvwPopupMenusColumnKey.Text = SR.GetString( "ImportToolsWizard_Key" );
            lvwPopupMenusColumnCaption.Text = SR.GetString( "ImportToolsWizard_Caption" );
            lvwPopupMenusColumnCategory.Text = SR.GetString( "ImportToolsWizard_Category" );
            lvwPopupMenusColumnShortcut.Text = SR.GetString( "ImportToolsWizard_Shortcut" );

            // Importing Panel
            lblOverallProgress.Text = SR.GetString( "ImportToolsWizard_OverallProgressLabel" );
        }

        #endregion // InitializeDialogStrings

        #region IsObjectChecked

        /// <summary>
        /// Reports whether the row for an owner or tool is checked. PerformImport uses it to filter
        /// sub-tools, and UncheckToolHelper uses it to count still-checked owners.
        /// </summary>
        private bool IsObjectChecked( object toolOwner )
        {
            ListView list;

            // The owner's type picks the list to search. Any other owner counts as unchecked.
            if ( toolOwner is UltraToolbar )
                list = this.lvwToolbars;
            else if ( toolOwner is PopupMenuTool )
                list = this.lvwPopupMenus;
            else if ( toolOwner is ToolBase )
                list = this.lvwTools;
            else
                return false;

            // The PopupMenuTool test comes before the ToolBase test, which matters because popup
            // menus are also ToolBase. Reversing the two tests would send menus to the tools list,
            // where they never match.
            foreach ( ListViewItem lvi in list.Items )
            {
                if ( IsSameObject( lvi.Tag, toolOwner ) )
                    return lvi.Checked;
            }

            // No matching row counts as unchecked, for example for merge placeholder tools or
            // owners from another layout.
            return false;
        }

        #region IsSameObject

        /// <summary>
        /// Two nulls compare equal through object.Equals. Otherwise, only two tools can match
        /// without being the same instance.
        /// </summary>
        private static bool IsSameObject( object toolOwner, object potentialOwner )
        {
            // Equals covers toolbars. Tools also match when they are different instances of the
            // same logical tool.
            if ( object.Equals( toolOwner, potentialOwner ) )
                return true;

            ToolBase tool = toolOwner as ToolBase;
            ToolBase potentialTool = potentialOwner as ToolBase;

            if ( tool != null && potentialTool != null )
                return tool.IsSameLogicalTool( potentialTool );

            return false;
        }

        #endregion //IsSameObject

        #endregion //IsObjectChecked

        #region ItemCheckHelper

        /// <summary>
        /// The tools argument is only passed through to the posted call.
        /// ProcessPendingListViewChecks reads each pending row's own Tag instead. Example: if row 2
        /// is checked, row 2 is unchecked and row 5 is checked before the posted call runs, the
        /// list ends as [row 2 Unchecked, row 5 Checked], and one call handles both.
        /// </summary>
        private void ItemCheckHelper( ListView list, List<ItemCheckEventArgs> argList, ToolsCollectionBase tools, ItemCheckEventArgs e )
        {
            // The argument list doubles as the "call already posted" flag, so
            // ProcessPendingListViewChecks must clear it when done or no later change will post a
            // new call.
            if ( argList.Count == 0 )
            {
                argList.Add( e );

                // The check state has not changed yet when ItemCheck fires, so cascading to the
                // tools is posted with BeginInvoke and runs after the change lands. Only the first
                // pending change in a batch posts a call; later changes join the same list and are
                // handled by that one call.
                this.BeginInvoke( new ProcessPendingItemCheckHandler( this.ProcessPendingListViewChecks ), new object[] { list, argList, tools } );
            }
            else
            {
                // If an item is toggled more than once before the posted call runs, only its
                // latest change is kept. Walking backwards lets RemoveAt run without skipping
                // entries.
                for ( int i = argList.Count - 1; i >= 0; i-- )
                {
                    ItemCheckEventArgs pendingChange = argList[i];

                    if ( pendingChange.Index == e.Index )
                        argList.RemoveAt( i );
                }
                // The latest change goes to the end of the list, so the changes are handled in the
                // order their final states arrived.
                argList.Add( e );
            }
        }

        #endregion // ItemCheckHelper

	    #region LoadLayout
		
		/// <summary>
		/// The layout is read as binary first and then as XML. Any exception from either format is
		/// ignored, and false means neither worked.
		/// </summary>
		private bool LoadLayout(string filename)
		{
			try
			{
			
				// A successful binary read returns at once, and the XML reader is not tried.
				previewManager.LoadFromBinary( filename );
				return true;
			}
			catch(System.Exception )
			{                
			}

			try
			{
			
				// The XML attempt runs on the same preview manager after a failed binary read.
				previewManager.LoadFromXml( filename );
				return true;
			}
			catch(System.Exception )
			{                
			}

		    return false;
		}
		
		#endregion //LoadLayout
		
        #region LoadToolInformation

        /// <summary>
        /// Clears the preview manager, loads the file, fills the tools and menu lists through
        /// AddToolsToList, and fills the toolbar list here. It returns whether anything was loaded.
        /// The tools and menu lists and the image list must already be empty when it is called.
        /// </summary>
        private bool LoadToolInformation( string filename )
        {
            // The preview is cleared first, so a failed load cannot leave the previous file's
            // tools showing.
            previewManager.Toolbars.Clear();
            previewManager.Tools.Clear();

            if ( LoadLayout( filename ) == false )
                return false;

            previewManager.Visible = false;

            // The layout's own transparent colour is applied before AddToolsToList, so the
            // bottom-left pixel fallback is not used.
            if ( previewManager.ShouldSerializeImageTransparentColor() )
                ilToolImages.TransparentColor = previewManager.ImageTransparentColor;

            // The tools list gets the Tool Type column and excludes popup menus. The menu list
            // gets only popup menus.
            AddToolsToList( lvwTools, false, true, true );
            AddToolsToList( lvwPopupMenus, true, false, false );

            lvwToolbars.BeginUpdate();

            // Only this list is cleared here. The toolbar rows have no images, so ilToolImages is
            // unaffected.
            lvwToolbars.Items.Clear();

            foreach( UltraToolbar toolbar in previewManager.Toolbars )
            {
                ListViewItem lvi = new ListViewItem();
                lvi.Text = toolbar.Key;
                lvi.SubItems.Add( toolbar.Text );
                // The type text comes from resources and separates the main menu bar from ordinary
                // toolbars.
                lvi.SubItems.Add( toolbar.IsMainMenuBar ? SR.GetString( "ImportToolsWizard_ToolbarTypeMenubar" ) : SR.GetString( "ImportToolsWizard_ToolbarTypeToolbar" ) );
                // lvwToolbars_ItemCheck, ProcessPendingListViewChecks and PerformImport all cast
                // this Tag to UltraToolbar.
                lvi.Tag = toolbar;
                
                lvwToolbars.Items.Add( lvi );
            }

            lvwToolbars.Sort();

            lvwToolbars.EndUpdate();

            // The columns are sized after all three lists are filled, so the widths reflect the
            // new file's rows.
            AutoSizeColumns( lvwPopupMenus );
            AutoSizeColumns( lvwTools );
            AutoSizeColumns( lvwToolbars );

            // A file that loads but holds no tools or toolbars counts as a failure, so the
            // filename box is cleared and Next stays disabled.
            return this.previewManager.Tools.Count > 0 || this.previewManager.Toolbars.Count > 0;
        }

        #endregion // LoadToolInformation

        #region Navigate

        /// <summary>
        /// Moves one page forward or back from the current page. Back from ChooseLayout does
        /// nothing. Forward from Tools runs the import and closes the dialog. Back from Importing
        /// returns to Tools.
        /// </summary>
        private void Navigate( bool forward, bool validateStep )
        {
            // Step validation does nothing yet. Every step passes.
            if ( validateStep )
            {
                switch( this.CurrentStep )
                {
                    case WizardStep.ChooseLayout:       break;
                    case WizardStep.Toolbars:           break;
                    case WizardStep.PopupMenus:         break;
                    case WizardStep.Tools:              break;
                    case WizardStep.Importing:          break;
                }
            }

            switch( this.CurrentStep )
            {
                case WizardStep.ChooseLayout:	
                {
                    // There is no page before ChooseLayout, so a backward move is ignored.
                    if ( forward == false )
                        return;

                    Navigate( WizardStep.Toolbars );
                    break;
                }

                case WizardStep.Toolbars:       
                {
                    Navigate( forward ? WizardStep.PopupMenus : WizardStep.ChooseLayout );
                    break;
                }

                case WizardStep.PopupMenus:     
                {
                    Navigate( forward ? WizardStep.Tools : WizardStep.Toolbars );
                    break;
                }

                case WizardStep.Tools:
                {
                    if ( forward )
                    {
                        // PerformImport runs synchronously on the UI thread and closes the dialog
                        // with OK when it finishes.
                        PerformImport();
                        // Setting DialogResult before Close lets a ShowDialog caller tell a
                        // finished import from a cancelled one.
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                        return;
                    }
                    else
                    {
                        Navigate( WizardStep.PopupMenus );
                        break;
                    }
                }

                // From the Importing step Back returns to Tools. Next is ignored there.
                case WizardStep.Importing:          
                {
                    if ( forward )
                        return;

                    Navigate( WizardStep.Tools );

                    break;
                }

                default:
                {
                    Debug.Fail( "Unhandled step in Navigate():" + this.CurrentStep );
                    break;
                }
            }
        }

        #region Navigate(WizardStep)

        /// <summary>
        /// Every page change goes through the CurrentStep setter, so the panel, the buttons and the
        /// header are never updated separately.
        /// </summary>
        private void Navigate(WizardStep step)
        {
            this.CurrentStep = step;
        }
        #endregion //Navigate(WizardStep)

        #endregion Navigate

        #region PerformImport

        /// <summary>
        /// Copies the checked items into the target in three phases: root tools and popup menus,
        /// then each checked menu's checked sub-tools, then each checked toolbar with its checked
        /// tools. Both managers stay in BeginUpdate from start to end.
        /// </summary>
        private void PerformImport()
        {
            UltraToolbarsManager manager = managerBeingUpdated;
            
            // The Importing page is shown first, and VerifyButtons disables every button before
            // the copying begins.
            this.Navigate( WizardStep.Importing );

            // Cursor.Current applies only until the message loop next sets the cursor. It is set
            // back to Default explicitly at the end.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            // Designer change notifications are turned off for the bulk copy and put back to their
            // earlier value at the end.
            bool origDesignerNotifs = ( (IUltraComponent)manager ).DesignerChangeNotificationsEnabled;
            ( (IUltraComponent)manager ).DesignerChangeNotificationsEnabled = false;
            // Both managers are held in BeginUpdate until the end. An exception between here and
            // EndUpdate would leave them suspended and notifications off.
            previewManager.BeginUpdate();
            manager.BeginUpdate();

            this.prgImport.Value = 0;
            // The popup menu count appears twice because each checked menu advances the overall
            // bar once as a root tool and once more when its sub-tools are copied.
            this.prgImport.Maximum = this.lvwPopupMenus.CheckedIndices.Count + this.lvwToolbars.CheckedIndices.Count + this.lvwTools.CheckedIndices.Count + this.lvwPopupMenus.CheckedIndices.Count;
            // Example: with 2 checked menus, 1 toolbar and 3 tools, the overall maximum above is
            // 2+1+3+2 = 8. The first phase takes 5 steps, the menu phase 2 and the toolbar phase
            // 1.
            this.prgTask.Value = 0;

            // Root tools are added to the target before the menu and toolbar passes, so those
            // passes can find their popup menus by key.
            this.StartTask( this.lvwPopupMenus.CheckedIndices.Count + this.lvwTools.CheckedIndices.Count, SR.GetString( "ImportToolsWizard_ImportTaskRootTools" ) );

            // CheckedItems is read in list order, so tools are added to the target in the order
            // the rows appear.
            foreach( ListViewItem lvi in this.lvwTools.CheckedItems )
            {
                ToolBase srcTool = lvi.Tag as ToolBase;

                // A tool whose key already exists in the target is left as it is and not replaced.
                if ( manager.Tools.Exists( srcTool.Key ) == false )
                {
                    manager.Tools.Add( srcTool.CloneTool() );
                }

                IncrementTask();
            }

            foreach( ListViewItem lvi in this.lvwPopupMenus.CheckedItems )
            {
                ToolBase srcTool = lvi.Tag as ToolBase;

                if ( manager.Tools.Exists( srcTool.Key ) == false )
                {
                    // A clone is added, so the preview manager keeps its own tool.
                    manager.Tools.Add( srcTool.CloneTool() );
                }

                IncrementTask();
            }

            // We also need to import each selected popup menu tool's sub-tools
            //
            this.StartTask( this.lvwPopupMenus.CheckedIndices.Count, SR.GetString( "ImportToolsWizard_ImportTaskMenuTools" ) );

            foreach ( ListViewItem lvi in this.lvwPopupMenus.CheckedItems )
            {
                PopupMenuTool srcPopupMenu = (PopupMenuTool)lvi.Tag;

                // The as-cast gives null when the key exists in the target but belongs to a tool
                // that is not a popup menu. That menu is then skipped.
                PopupMenuTool targetPopupMenu = manager.Tools[srcPopupMenu.Key] as PopupMenuTool;

                // A menu that already existed in the target still gets the checked sub-tools
                // appended, because it is looked up by key and not taken from the clone.
                // IncrementTask runs only when the lookup finds a PopupMenuTool.
                if ( targetPopupMenu != null )
                {
                    // Added checks for checked state of the menu tools. If a tool or menu doesn't have a
                    // checked tool instance in any of the selected tools we don't want to import it.
                    foreach ( ToolBase subTool in srcPopupMenu.Tools )
                    {
                        // Sub-tools the user left unchecked on the Tools or Menus pages are left
                        // out, even though their menu is checked.
                        if ( IsObjectChecked( subTool ) == false )
                            continue;

                        // IsObjectChecked passed, so this sub-tool's own row is checked. The first
                        // phase has therefore already put a root tool with this key into the
                        // target, or one was there.
                        ToolBase targetTool = targetPopupMenu.Tools.AddTool( subTool.Key );

                        targetTool.CopyToolSettings( subTool );
                    }
                
                    IncrementTask();
                }
            }

            this.StartTask( this.lvwToolbars.CheckedIndices.Count, SR.GetString( "ImportToolsWizard_ImportTaskToolbars" ) );
            foreach( ListViewItem lvi in this.lvwToolbars.CheckedItems )
            {
                UltraToolbar srcToolbar = (UltraToolbar)lvi.Tag;
                UltraToolbar targetToolbar;

                // A new toolbar is cloned into the target. An existing one is reused, and the
                // checked tools are appended to it.
                if ( manager.Toolbars.Exists( srcToolbar.Key ) == false )
                {
                    targetToolbar = srcToolbar.Clone() as UltraToolbar;

                    // A second main menu bar is avoided: the cloned bar is demoted to a plain
                    // toolbar when the target already has one.
                    if ( null != manager.MainMenuBar && targetToolbar.IsMainMenuBar )
                        targetToolbar.IsMainMenuBar = false;

                    manager.Toolbars.Add( targetToolbar );
                }
                else
                {
                    targetToolbar = manager.Toolbars[srcToolbar.Key];
                }
                // Added checks for checked state of the toolbar tools. If a tool or toolbar doesn't have a
                // checked tool instance in any of the selected tools we don't want to import it.
                foreach ( ToolBase subTool in srcToolbar.Tools )
                {
                    // Tools on an existing toolbar are added to it as well, but only those still
                    // checked in their own list.
                    if ( IsObjectChecked( subTool ) == false )
                        continue;

                    // As in the menu phase, only tools whose rows are checked reach this point, so
                    // their keys already exist among the target's root tools.
                    ToolBase targetTool = targetToolbar.Tools.AddTool( subTool.Key );

                    targetTool.CopyToolSettings( subTool );
                }

                IncrementTask();
            }

            // EndUpdate is called in the reverse order of the BeginUpdate calls, and designer
            // notifications are restored only after both.
            manager.EndUpdate();
            previewManager.EndUpdate();
            ( (IUltraComponent)manager ).DesignerChangeNotificationsEnabled = origDesignerNotifs;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        #endregion // PerformImport
        #region ProcessPendingListViewChecks

        /// <summary>
        /// Called when an listview check has changed. Piggy-backs off the form's main message loop.
        /// </summary>
        /// <param name="list">The listview whose check state has changed</param>
        /// <param name="argList">The pending check changes for the listview</param>
        /// <param name="tools">The tools of the toolbar or menu that has changed</param>
        private void ProcessPendingListViewChecks( ListView list, List<ItemCheckEventArgs> argList, ToolsCollectionBase tools )
        {
            // Each pending change cascades with the tools of its own toolbar or menu item.
            List<ItemCheckEventArgs> pending = new List<ItemCheckEventArgs>( argList );

            // Clearing the list lets the next check change post a fresh call.
            argList.Clear();

            foreach ( ItemCheckEventArgs arg in pending )
            {
                // Each pending change is resolved through its row's own Tag, not through the tools
                // argument, so a batch that mixes rows cascades through each row's own collection.
                object tag = list.Items[arg.Index].Tag;
                // Only the toolbar and menu handlers post this method, so any Tag that is not a
                // toolbar here is a PopupMenuTool.
                ToolsCollectionBase itemTools = tag is UltraToolbar ? ( (UltraToolbar)tag ).Tools : ( (PopupMenuTool)tag ).Tools;

                // Indeterminate changes match neither branch and are dropped.
                if ( arg.NewValue == CheckState.Checked )
                    this.EnsureToolsAreSelected( itemTools );
                else if ( arg.NewValue == CheckState.Unchecked )
                    this.UncheckToolHelper( itemTools );
            }
        }

        #endregion // ProcessPendingListViewChecks

        #region ShowControl

        /// <summary>
        /// Shows the panel for a step and hides the others. The array order need not match the enum
        /// order, because GetControl picks the target.
        /// </summary>
        private void ShowControl(WizardStep step)
        {			
            this.SuspendLayout();

            // Create an ordered list of the controls
            Control[] controls = 
				new Control[] { 
								  this.pnlStepChooseLayoutFile,
								  this.pnlStepPopupMenuList,
								  this.pnlStepToolbarsList,
								  this.pnlStepToolsList,
                                  this.pnlStepImporting
			  				  };
            
            Control targetControl = GetControl( step );

            // Toggle visibility
            foreach( Control control in controls )
            {
                // Only the target panel fills the client area. The others are hidden, disabled and
                // undocked so they take no part in layout.
                if ( targetControl == control )
                {
                    // Fill docking is laid out after the Top, Bottom and Left docked panels only
                    // when the Fill control is frontmost. BringToFront makes the panel take just
                    // the space they leave.
                    control.BringToFront();
                    control.Enabled = true;
                    control.Visible = true;
                    control.Dock = System.Windows.Forms.DockStyle.Fill;
                }
                else
                {
                    control.SendToBack();
                    control.Enabled = false;
                    control.Visible = false;
                    control.Dock = System.Windows.Forms.DockStyle.None;
                }
            }

            // Layout resumes once every panel has its final Dock and Visible state, so the form is
            // laid out once.
            this.ResumeLayout();
        }

        #endregion //ShowControl

        #region StartTask

        /// <summary>
        /// Starts a phase on the task bar. A maxValue of 0 leaves the task bar empty for that
        /// phase.
        /// </summary>
        private void StartTask( int maxValue, string taskDescription )
        {
            this.lblTaskProgress.Text = taskDescription;
            // Update repaints the label at once, because the import loop does not pump messages.
            this.lblTaskProgress.Update();

            // The value is reset to Minimum before the new Maximum is set, so the old value never
            // has to fit the new range.
            this.prgTask.Value = this.prgTask.Minimum;
            this.prgTask.Maximum = maxValue;
        }

        #endregion StartTask

        #region UncheckToolHelper

        /// <summary>
        /// After a tool has been unchecked, need to verify if there are any dependencies. 
        /// If no dependencies exist, it is safe to remove the tool from the list of checked items.
        /// </summary>
        private void UncheckToolHelper( ToolsCollectionBase tools )
        {
            if ( this.tempUncheckToolList == null )
                this.tempUncheckToolList = new ArrayList( 3 );
            // The owner being unchecked stays in this list while its tools are examined, so
            // instances that sit under it do not count as still-checked dependencies.
            this.tempUncheckToolList.Add( tools.Owner );
           
            // The tools to uncheck are collected first and changed afterwards. Changing them
            // during the count would alter the check states that IsObjectChecked reads for later
            // tools.
            List<ToolBase> removeTools = new List<ToolBase>( 5 );

            // Need to see what removing the tools did
            foreach ( ToolBase tool in tools )
            {
                int checkedCount = 0;
                // A tool stays checked if any other instance of it sits under a different owner
                // that is still checked. Root instances and instances under owners that are being
                // unchecked do not count.
                foreach ( ToolBase curTool in tool.SharedProps.ToolInstances )
                {
                    // Instances under the owner being unchecked are skipped. Only other owners can
                    // keep a tool checked.
                    if ( IsSameObject( curTool.OwnerInternal, tools.Owner ) == false )
                    {
                        bool wasUnchecked = false;
                        foreach ( object removedOwner in this.tempUncheckToolList )
                        {
                            if ( IsSameObject( curTool.OwnerInternal, removedOwner ) == true )
                            {
                                // Verify that tool is not in the source list in addition to all the other objects
                                //                              
                                wasUnchecked = true;
                            }
                        }

                        // IsObjectChecked on the instance's owner decides whether that owner still
                        // holds the tool. Root instances are excluded, because they belong to no
                        // toolbar or menu.
                        if ( curTool.IsRootTool == false && wasUnchecked == false && this.IsObjectChecked( curTool.OwnerInternal ) )
                            checkedCount++;
                    }
                }

                // Example: a tool on toolbar A and on checked toolbar B keeps a count of 1 when A
                // is unchecked, so it stays checked. If it appears only on A, the count is 0 and
                // it is unchecked.
                if ( checkedCount == 0 )
                    removeTools.Add( tool );
            }

            // The handlers stay attached here. Unchecking a popup menu row therefore goes through
            // lvwPopupMenus_ItemCheck and posts another pass, which cascades into that menu's
            // tools.
            foreach ( ToolBase tool in removeTools )
            {
                ListView list;
                if ( tool is PopupMenuTool == false )
                    list = this.lvwTools;
                else
                    list = this.lvwPopupMenus;

                // Every list item that is the same logical tool is unchecked, not just the first
                // one found, so duplicate entries stay in step.
                for ( int i = list.Items.Count - 1; i >= 0; i-- )
                {
                    // Every row in the tools and menu lists has a ToolBase Tag set by
                    // AddToolsToList.
                    ToolBase curTool = list.Items[i].Tag as ToolBase;
                    if ( curTool.IsSameLogicalTool( tool ) )
                        list.Items[i].Checked = false;
                }
            }

            // Only this owner is removed, so an outer UncheckToolHelper call that is still running
            // keeps its own entry.
            this.tempUncheckToolList.Remove( tools.Owner );
            // Rows in lvwTools may have changed, so Finish is re-evaluated against the new check
            // counts.
            this.VerifyButtons();
        }

        #endregion // UncheckToolHelper
		
        #endregion //Non-Virtual Methods
		
        #endregion //Methods
		
        #endregion //Instance Members
        
        /// <summary>
        /// Tool rows have no contents to cascade into, so a change only refreshes the buttons.
        /// </summary>
        private void lvwTools_ItemCheck( object sender, ItemCheckEventArgs e )
        {
            this.VerifyButtons();
        }

        /// <summary>
        /// The row's Tag is the preview toolbar stored by LoadToolInformation. Its tools are
        /// forwarded, and the change joins the toolbar batch.
        /// </summary>
        private void lvwToolbars_ItemCheck( object sender, ItemCheckEventArgs e )
        {
            ListView list = sender as ListView;
            ListViewItem item = list.Items[e.Index];

            List<ItemCheckEventArgs> argList = this.checkChangeToolbarList;
            ToolsCollectionBase tools = ( (UltraToolbar)item.Tag ).Tools;

            this.ItemCheckHelper( list, argList, tools, e );
        }

        /// <summary>
        /// This is the same as the toolbar handler, but the change is queued in the menu batch with
        /// the PopupMenuTool's tools.
        /// </summary>
        private void lvwPopupMenus_ItemCheck( object sender, ItemCheckEventArgs e )
        {
            ListView list = sender as ListView;
            ListViewItem item = list.Items[e.Index];

            List<ItemCheckEventArgs> argList = this.checkChangeMenuList;
            ToolsCollectionBase tools = ( (PopupMenuTool)item.Tag ).Tools;

            this.ItemCheckHelper( list, argList, tools, e );
        }
    }		
}
