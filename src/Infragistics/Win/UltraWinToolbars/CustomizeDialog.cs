/*
 * Implements the modal customize dialog that a toolbars manager opens, in two modes set by the
 * constructor flag: design mode, which edits tools, toolbars and popup menus directly, and run
 * mode, which offers end-user commands and options. Startup runs in order: constructor layout,
 * then OnLoad applies styling and raises Load, where CustomizeDialog_Load removes the tab that
 * does not fit the mode, fills every list and restores size from the registry. While the dialog is
 * open, the nested CustomizerDialogCustomizer relays manager callbacks such as drags, context
 * menus and tool selection into the dialog. Property-change notifications from the selected tool
 * or toolbar come back through OnSubObjectPropChanged. Several ignore flags stop these two-way
 * updates from echoing back and forth.
 */
#region Using directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security;
using System.Security.Permissions;
using System.Security.Policy;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraMessageBox;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinTabControl;
#endregion Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	#region CustomizeDialog

	/// <summary>
	/// The form that UltraToolbarsManager uses as the dialog for customizing.
	/// </summary>
	public class CustomizeDialog : Form, IOwnedForm
	{
		#region Instance members

		#region Member variables

		private Misc.UltraLabel label2;
		private Misc.UltraLabel label3;
		private Misc.UltraLabel label7;
		private Misc.UltraButton cmdClose;
		/// <summary>
		/// The manager being customized; every list, option and edit in the dialog reads from it or
		/// writes to it.
		/// </summary>
		private UltraToolbarsManager toolbarsManager;
		private System.Windows.Forms.ListBox lstCategories;
		private Misc.UltraLabel label8;
		private System.Windows.Forms.Panel pnlTools;
		/// <summary>
		/// When true, Category notifications in OnSubObjectPropChanged are dropped, and the whole
		/// handler returns at that point.
		/// </summary>
		private bool ignoreCategoryPropChange;
		private Misc.UltraButton cmdKeyboard;
		private Misc.UltraButton cmdCommandDescription;
		private Misc.UltraButton cmdModifySelection;
		private Misc.UltraButton cmdResetUsageData;
		private UltraComboEditor coMenuAnimations;
		private UltraCheckEditor chLargeIconsOnMenus;
		private UltraCheckEditor chAlwaysShowFullMenus;
		private UltraCheckEditor chShowFullMenusAfterShortDelay;
		private UltraCheckEditor chFontNamesInFont;
		private UltraCheckEditor chShowToolTips;
		private UltraCheckEditor chShowShortcutKeys;
		private UltraCheckEditor chLargeIconsOnToolbars;
		/// <summary>
		/// Set only around the visibility change made by lstToolbars_ItemCheck, so the Visible
		/// notification it triggers does not reset the checked item again.
		/// </summary>
		private bool ignoreToolbarVisiblePropChange;
		private Misc.UltraButton cmdDeleteTool;
		private Misc.UltraButton cmdNewTool;
		private System.Windows.Forms.ListBox lstCommands;
		private System.Windows.Forms.Panel pnlCategoriesAndTools;
		private UltraComboEditor coCategories;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListBox lstTools;
		/// <summary>
		/// Run-mode tool last picked on the toolbars through OnNewCustomizeToolSelected; the Modify
		/// Selection and Description buttons act on it.
		/// </summary>
		private ToolBase selectedCustomizeTool;
		private System.Windows.Forms.Splitter spTools;
		/// <summary>
		/// List box that began the current tool drag; CustomizeDialog_MouseUp reads it to refresh
		/// that list's selection state and then clears it.
		/// </summary>
		private System.Windows.Forms.ListBox listBoxThatStartedToolDrag;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel pnlBasicProps;
		private System.Windows.Forms.Panel pnlBasicPropsInner;
		private System.Windows.Forms.TextBox txtCaption;
		private UltraPropPagePropertyGrid pgUniqueToolProps;
		private Misc.UltraLabel lblUniqueToolProps;
		private Misc.UltraLabel label10;
		private Misc.UltraLabel label13;
		private System.Windows.Forms.TextBox txtKey;
		private Misc.UltraLabel label14;
		private UltraComboEditor coShortcut;
		private Misc.UltraLabel lblCaption;
		private UltraComboEditor coCategory;
		private Misc.UltraLabel label11;
		/// <summary>
		/// Modal child dialog currently shown through the private ShowDialog helper, or null; used
		/// to hit-test points against that form.
		/// </summary>
		private System.Windows.Forms.Form currentOpenSubForm;
		/// <summary>
		/// Suppresses coCategory_SelectionChanged while OnToolSelected sets the combo, so loading a
		/// tool does not write its category back to it.
		/// </summary>
		private bool ignoreCategoryComboIndexChanged;
		private System.Windows.Forms.ContextMenu contextMenuCommands;
		private System.Windows.Forms.MenuItem mnuSortCommands;
		private System.Windows.Forms.MenuItem mnuSortTools;
		private System.Windows.Forms.ContextMenu contextMenuTools;
		private Misc.UltraLabel lblEnabledVisible;
		private UltraCheckEditor chEnabled;
		private UltraCheckEditor chVisible;
		private Misc.UltraLabel lblFloatingToolbarFadeDelay;
		private UltraNumericEditor spinFloatingToolbarFadeDelay;
		private Misc.UltraLabel lblMilliseconds;
		private ImageSelectionControl imageSelectionControl2;
		private ImageSelectionControl imageSelectionControl1;
		private Misc.UltraLabel lblSelectedToolType;
		/// <summary>
		/// Guards spinFloatingToolbarFadeDelay_TextChanged against re-entering itself when it
		/// resets the text to "0".
		/// </summary>
		private bool ignoreSpinFadeDelayTextChanged;
		private System.Windows.Forms.MenuItem mnuCopyTool;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem mnuDeleteTool;
		private System.Windows.Forms.ContextMenu contextMenuToolbars;
		private System.Windows.Forms.MenuItem mnuNewTool;
		private System.Windows.Forms.MenuItem mnuNewToolbar;
		private System.Windows.Forms.MenuItem mnuRenameToolbar;
		private System.Windows.Forms.MenuItem mnuDeleteToolbar;
		private System.Windows.Forms.MenuItem mnuResetToolbar;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel pnlToolbars2;
		private Misc.UltraButton cmdNewToolbar;
		private Misc.UltraButton cmdResetToolbar;
		private Misc.UltraButton cmdRenameToolbar;
		private Misc.UltraButton cmdDeleteToolbar;
		private Misc.UltraButton cmdLoadSave;
		private System.Windows.Forms.Panel pnlToolbars;
		private UltraPropPagePropertyGrid pgToolbars;
		private System.Windows.Forms.Splitter spToolbars;
		private System.Windows.Forms.CheckedListBox lstToolbars;
		private Misc.UltraLabel label1;
		private System.Windows.Forms.ContextMenu contextMenuImport;
		private System.Windows.Forms.MenuItem mnuImportMenus;
		private System.Windows.Forms.MenuItem mnuImportToolbars;
		/// <summary>
		/// Hidden labels whose Left and Top, after layout, act as the smallest width and height the
		/// dialog may take when IsFullTrust is false.
		/// </summary>
		internal Misc.UltraLabel lblForSizingMinWidthWhenUsingLargeFonts;
		internal Misc.UltraLabel lblForSizingMinHeightWhenUsingLargeFonts;
		private Misc.UltraButton cmdImport;
		private System.Windows.Forms.Panel pnlSmallImages;
		private System.Windows.Forms.Panel pnlLargeImages;
		private UltraCheckEditor opSmallImages;
		private UltraCheckEditor opLargeImages;
		private Misc.UltraLabel lblImage;
		private Misc.UltraLabel lblInheritedToolWarning;
		private Misc.UltraLabel lblInheritedToolbarWarning;
		/// <summary>
		/// Which basic-property editor currently has focus; the UpdateSelectedTool methods commit
		/// only the editor that matches it.
		/// </summary>
		private ActiveEditType activeEditType;
		private Misc.UltraButton cmdRearrangeCommands;
		private Misc.UltraLabel lblSelectedCommand;
		/// <summary>
		/// True while InitToolbarList rebuilds the checked list, so lstToolbars_ItemCheck ignores
		/// check events during the reload.
		/// </summary>
		private bool loadingToolbarList;
		/// <summary>
		/// Popup menu designer page, created only in design mode by CreatePopupMenuDesignerTab;
		/// null otherwise.
		/// </summary>
		private Design.PopupMenuDesignerControl popupMenuDesigner;
		/// <summary>
		/// Created lazily by the ToolCustomizer property and disposed in Dispose.
		/// </summary>
		private CustomizerDialogCustomizer toolCustomizer;
		/// <summary>
		/// Selection modes saved from the four list boxes; ResetListboxSelectionModes puts them
		/// back when the dialog loads.
		/// </summary>
		private SelectionMode lastSelectModeCategories;
		private SelectionMode lastSelectModeCommands;
		private SelectionMode lastSelectModeTools;
		private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private UltraTabPageControl ultraTabPageControl1;
		private UltraTabPageControl ultraTabPageControl2;
		private UltraTabPageControl ultraTabPageControl3;
		private UltraTabPageControl ultraTabPageControl4;
		private UltraTabControl tabMain;
		private AppStyling.Runtime.InboxControlStyler inboxControlStyler1;
		private UltraTabControl tabProps;
		private UltraTabSharedControlsPage ultraTabSharedControlsPage2;
		private UltraTabPageControl ultraTabPageControl5;
		private UltraTabPageControl ultraTabPageControl6;
		private UltraPropPagePropertyGrid pgTools;
		private Misc.UltraGroupBox grpPersonalized;
		private Misc.UltraGroupBox grpOther;
		private SelectionMode lastSelectModeToolbars;
		private UltraGroupBox backgroundPanel;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private Win.Touch.UltraTouchProvider ultraTouchProvider1;
        /// <summary>
        /// True while coCategory_SelectionChanged commits a category, so OnSubObjectPropChanged
        /// leaves focus in the combo instead of moving it to the tools list.
        /// </summary>
        private bool isInCategorySelectionChanged;
		#endregion Member variables
		
		#region constants

		// constants
		internal const string REG_KEY = @"Software\Infragistics\UltraWinToolbars\CustomizeDialog";

		#endregion constants

		#region Private Vars
        
		/// <summary>
		/// Chosen by the constructor; picks which tabs, buttons and registry values the dialog
		/// uses.
		/// </summary>
		private bool designMode = true;
		/// <summary>
		/// Screen point where the run-mode customize tool was picked; the description popup for
		/// that tool opens there.
		/// </summary>
		private Point selectedCustomizeToolPoint = Point.Empty;
		/// <summary>
		/// Normalized to an empty string by the StyleLibraryName setter; read by OnLoad and by
		/// ShowDialog for child dialogs.
		/// </summary>
		private string styleLibraryName = string.Empty;
		private bool useAppStyling = false;
        private string styleSetName = string.Empty;
        /// <summary>
        /// Cached delegate handed out by SubObjectPropChangeHandler so subscribe and unsubscribe
        /// use one instance.
        /// </summary>
        private SubObjectPropChangeEventHandler subObjectPropChangeHandler;
		#endregion

		#region Constructor/Destructor
		
		/// <summary>
		/// Builds the controls, sets localized texts, stores the manager and mode, and lays out the
		/// Close and Keyboard buttons against the right edge.
		/// </summary>
		internal CustomizeDialog( UltraToolbarsManager toolbarsManager, bool designMode )
		{
			// Asserts the FullTrust named permission set from a new AppDomain-level policy, so
			// permission demands made by code called below it in this constructor stop at this
			// frame.
			System.Security.PermissionSet ps = System.Security.Policy.PolicyLevel.CreateAppDomainLevel( ).GetNamedPermissionSet( "FullTrust" );
     
			ps.Assert( );

			this.InitializeComponent( );
			
			// Must follow InitializeComponent, since it overwrites the texts that
			// InitializeComponent applied from resources.
			this.InitializeDialogStrings();

			
			// Replaces the 100000 limit set in InitializeComponent;
			// spinFloatingToolbarFadeDelay_EditorSpinButtonClick reads this value as its upper
			// bound.
			this.spinFloatingToolbarFadeDelay.MaxValue = int.MaxValue;

			this.toolbarsManager = toolbarsManager;
			this.designMode = designMode;

			// The floating toolbar fade delay spin has to pick up the display style.
			//
			switch ( this.toolbarsManager.StyleResolved )
			{
				// Styles not listed here leave the editor's DisplayStyle as InitializeComponent
				// set it; ReinitializeDialog repeats this same mapping.
				case ToolbarStyle.Office2000:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = EmbeddableElementDisplayStyle.Office2000;
					break;
				case ToolbarStyle.Office2003:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = EmbeddableElementDisplayStyle.Office2003;
					break;
				case ToolbarStyle.VisualStudio2005:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
					break;
				case ToolbarStyle.OfficeXP:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = EmbeddableElementDisplayStyle.OfficeXP;
					break;
				case ToolbarStyle.Office2007:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
					break;
				case ToolbarStyle.WindowsVista:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = EmbeddableElementDisplayStyle.WindowsVista;
					break;
			}

			this.pgTools.Initialize( this.toolbarsManager );
			this.pgUniqueToolProps.Initialize( this.toolbarsManager );
			this.MaximizeBox = true;
			this.MinimizeBox = true;
			this.ControlBox  = true;

			// just make sure we've turned on the resize grip...
			if ( designMode )
			{
				// Overrides the FixedDialog border set in InitializeComponent, so the dialog can
				// be resized only in design mode.
				this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			}
			else
			{
				this.FormBorderStyle = FormBorderStyle.FixedDialog;
			}

			this.MaximizeBox = false;
			this.MinimizeBox = false;

			if (!this.IsFullTrust)
			{
				// OnLoad may raise these minimums later to the positions of the two hidden sizing
				// labels.
				this.MinimumSize = new Size( 384, 374 );
			}

			// intialize the listbox colors...
			this.StoreListboxSelectionModes( );

			// Set the ShowInTaskbar property to false for this form. 
			// Otherwise when the CustomizeDialog comes up on VS.NET screen, 
			// it makes that application as an individual entity in taskbar. 
			this.ShowInTaskbar = false;

			// One draw filter instance is shared by both group boxes.
			grpOther.DrawFilter = grpPersonalized.DrawFilter = new Infragistics.Win.Misc.GroupBox.InternalDialogGroupboxHeaderUIElementDrawfilter( );

			// Right align 'Close' and 'Keyboard' buttons. 
			// 
			// Make sure the width of the close button is at least 75 pixels wide
			int minWidth = 75;
			// Example: a Close preferred width of 60 gives max(60, 75) + 4 = 79, placed at
			// ClientRectangle.Right - 87; a Keyboard preferred width of 90 gives max(90, 102) + 4
			// = 106, placed 114 pixels left of Close.
			int horzPadding = 4;
			int rightMargin = 8;
			Size sz;
			sz = this.cmdClose.GetPreferredSize( new Size( int.MaxValue, 0 ) );
			int closeBtnWidth = Math.Max( sz.Width, minWidth ) + horzPadding;

			this.cmdClose.SetBounds( this.ClientRectangle.Right - ( closeBtnWidth + rightMargin ), 
				this.cmdClose.Bounds.Y, closeBtnWidth, this.cmdClose.Bounds.Height );

			// Make sure the width of the keyboard button is at least 102 pixels wide (this is the
			// width of the button as it was designed at 96 DPI).
			minWidth = 102;
			// Measured after Close is positioned, because the Keyboard button's location is taken
			// from cmdClose.Left.
			sz = this.cmdKeyboard.GetPreferredSize( new Size( int.MaxValue, 0 ) );
			int kybrdBtnWidth = Math.Max( sz.Width, minWidth ) + horzPadding;

			this.cmdKeyboard.SetBounds( this.cmdClose.Left - ( rightMargin + kybrdBtnWidth ), 
				this.cmdKeyboard.Bounds.Y, kybrdBtnWidth, this.cmdKeyboard.Bounds.Height );
		}

        /// <summary>
        /// Overwrites the texts, tool tips and accessible names that InitializeComponent applied
        /// from resources. Several accessible names copy the Text assigned a few lines earlier, so
        /// each text must be set before the line that copies it. Tabs are addressed by key and by
        /// indexes 0, 1 and 3; this runs from the constructor, before CustomizeDialog_Load removes
        /// a tab, so those indexes still match the four tabs in InitializeComponent's order.
        /// </summary>
        private void InitializeDialogStrings()
        {
			this.tabMain.Tabs["Toolbars"].Text = SR.GetString( "CustomizeDialog_Toolbars" );
			this.label1.Text = SR.GetString( "CustomizeDialog_ToolbarsList" );			
			this.cmdNewToolbar.Text = SR.GetString( "CustomizeDialog_New" );			
			this.cmdResetToolbar.Text = SR.GetString( "CustomizeDialog_ResetAmp" );			
			this.cmdRenameToolbar.Text = SR.GetString( "CustomizeDialog_RenameAmp" );			
			this.cmdImport.Text = SR.GetString( "CustomizeDialog_Import" );			
			this.cmdDeleteToolbar.Text = SR.GetString( "CustomizeDialog_Delete" );			
			this.mnuDeleteToolbar.Text = SR.GetString( "CustomizeDialog_Delete" );			
			this.cmdDeleteTool.Text = SR.GetString( "CustomizeDialog_Delete" );			
			this.cmdLoadSave.Text = SR.GetString( "CustomizeDialog_LoadSave" );			
			this.toolTip1.SetToolTip( this.cmdLoadSave, SR.GetString( "CustomizeDialog_LoadSave_ToolTip" ) );			
			this.mnuNewToolbar.Text = SR.GetString( "CustomizeDialog_NewToolbar" );			
			this.mnuRenameToolbar.Text = SR.GetString( "CustomizeDialog_Rename" );			
			this.mnuResetToolbar.Text = SR.GetString( "CustomizeDialog_ResetMidAmp" );			
			this.tabMain.Tabs["Commands"].Text = SR.GetString( "CustomizeDialog_Commands" );			
			this.mnuSortCommands.Text = SR.GetString( "CustomizeDialog_SortCommands" );			
			this.lblSelectedCommand.Text = SR.GetString( "CustomizeDialog_SelectedCommand" );			
			this.cmdModifySelection.Text = SR.GetString( "CustomizeDialog_ModifySelection" );			
			this.cmdCommandDescription.Text = SR.GetString( "CustomizeDialog_Description" );			
			this.cmdRearrangeCommands.Text = SR.GetString( "CustomizeDialog_RearrangeCommands" );			
			this.label3.Text = SR.GetString( "CustomizeDialog_CommandsEndAmp" );			
			this.label2.Text = SR.GetString( "CustomizeDialog_CategoriesMidAmp" );			
			this.tabMain.Tabs["Tools"].Text = SR.GetString( "CustomizeDialog_Tools" );			
			this.tabProps.Tabs["Basic Props"].Text = SR.GetString( "CustomizeDialog_BasicProps" );			
			this.opSmallImages.Text = SR.GetString( "CustomizeDialog_SmallImage" );			
			this.opLargeImages.Text = SR.GetString( "CustomizeDialog_LargeImage" );			
			this.chEnabled.Text = SR.GetString( "CustomizeDialog_Enabled" );			
			this.label10.Text = SR.GetString( "CustomizeDialog_Caption" );			
			this.lblImage.Text = SR.GetString( "CustomizeDialog_Image" );			
			this.lblCaption.Text = SR.GetString( "CustomizeDialog_CaptionCategoryKey" );			
			this.lblUniqueToolProps.Text = SR.GetString( "CustomizeDialog_QuestionProperties" );			
			this.label13.Text = SR.GetString( "CustomizeDialog_Key" );			
			this.label11.Text = SR.GetString( "CustomizeDialog_Category" );			
			this.lblEnabledVisible.Text = SR.GetString( "CustomizeDialog_EnabledVisible" );			
			this.label14.Text = SR.GetString( "CustomizeDialog_Shortcut" );			
			this.chVisible.Text = SR.GetString( "CustomizeDialog_Visible" );			
			this.tabProps.Tabs["All Props"].Text = SR.GetString( "CustomizeDialog_AllProps" );			
			this.pgTools.Text = SR.GetString( "CustomizeDialog_PgTools" );			
			this.mnuNewTool.Text = SR.GetString( "CustomizeDialog_NewTool" );			
			this.mnuCopyTool.Text = SR.GetString( "CustomizeDialog_CreateCopyOfTool" );			
			this.mnuDeleteTool.Text = SR.GetString( "CustomizeDialog_DeleteTool" );			
			this.mnuSortTools.Text = SR.GetString( "CustomizeDialog_SortToolsAlphabetically" );			
			this.label8.Text = SR.GetString( "CustomizeDialog_ToolsByCategory" );			
			this.cmdNewTool.Text = SR.GetString( "CustomizeDialog_NewBeginAmp" );			
			this.tabMain.Tabs["Options"].Text = SR.GetString( "CustomizeDialog_Options" );			
			this.lblFloatingToolbarFadeDelay.Text = SR.GetString( "CustomizeDialog_FloatingToolbarFadeDelay" );			
			this.label7.Text = SR.GetString( "CustomizeDialog_MenuAnimations" );			
			this.chLargeIconsOnMenus.Text = SR.GetString( "CustomizeDialog_LargeIconsOnMenus" );			
			this.grpOther.Text = SR.GetString( "CustomizeDialog_Other" );			
			this.grpPersonalized.Text = SR.GetString( "CustomizeDialog_PersonalizedMenusAndToolbars" );			
			this.cmdResetUsageData.Text = SR.GetString( "CustomizeDialog_ResetMyUsageData" );			
			this.chAlwaysShowFullMenus.Text = SR.GetString( "CustomizeDialog_AlwaysShowFullMenus" );			
			this.chShowFullMenusAfterShortDelay.Text = SR.GetString( "CustomizeDialog_ShowFullMenusAfterAShortDelay" );			
			this.chFontNamesInFont.Text = SR.GetString( "CustomizeDialog_ListFontNamesInTheirFont" );			
			this.chShowToolTips.Text = SR.GetString( "CustomizeDialog_ShowScreenTipsOnToolbars" );			
			this.chShowShortcutKeys.Text = SR.GetString( "CustomizeDialog_ShowShortcutKeysInScreenTips" );			
			this.chLargeIconsOnToolbars.Text = SR.GetString( "CustomizeDialog_LargeIconsOnToolbars" );			
			this.lblMilliseconds.Text = SR.GetString( "CustomizeDialog_Milliseconds" );			
			this.cmdClose.Text = SR.GetString( "CustomizeDialog_CloseNoAmp" );			
			this.cmdKeyboard.Text = SR.GetString( "CustomizeDialog_KeyboardBeginAmp" );			
			this.mnuImportMenus.Text = SR.GetString( "CustomizeDialog_ImportMenusFromForm" );			
			this.mnuImportToolbars.Text = SR.GetString( "CustomizeDialog_ImportToolbarsFromForm" );			
			this.Text = SR.GetString( "CustomizeDialog_CustomizeMain" );			
			this.lblInheritedToolWarning.Text = SR.GetString( "CustomizeDialog_CantModifyInheritedToolProperties" );			
			this.lblInheritedToolbarWarning.Text = SR.GetString( "CustomizeDialog_CantModifyInheritedToolbarProperties" );		
			this.toolTip1.SetToolTip( this.cmdDeleteTool, SR.GetString( "CustomizeDlgTooltipDeleteTool" ) );
			this.toolTip1.SetToolTip( this.cmdNewTool, SR.GetString( "CustomizeDlgTooltipCreateNewTool" ) );

			// accessibilty
			// toolbars
			this.tabMain.Tabs[0].AccessibilityObject.Name = this.tabMain.Tabs[0].Text;
			
			this.cmdNewToolbar.AccessibleName = this.cmdNewToolbar.Text;			
			this.cmdNewToolbar.AccessibleDescription = SR.GetString( "CustomizeDialog_New_Toolbar_AccessibleDescription" );

			this.cmdResetToolbar.AccessibleName = this.cmdResetToolbar.Text;
			this.cmdResetToolbar.AccessibleDescription = SR.GetString( "CustomizeDialog_Reset_Toolbar_AccessibleDescription" );

			this.cmdRenameToolbar.AccessibleName = this.cmdRenameToolbar.Text;
			this.cmdRenameToolbar.AccessibleDescription = SR.GetString( "CustomizeDialog_Rename_Toolbar_AccessibleDescription" );

			this.cmdDeleteToolbar.AccessibleName = this.cmdDeleteToolbar.Text;
			this.cmdDeleteToolbar.AccessibleDescription = SR.GetString( "CustomizeDialog_Delete_Toolbar_AccessibleDescription" );

			this.cmdDeleteTool.AccessibleName = this.cmdDeleteTool.Text;
			this.cmdDeleteTool.AccessibleDescription = SR.GetString( "CustomizeDialog_Delete_Tool_AccessibleDescription" );

			// commands
			this.tabMain.Tabs[1].AccessibilityObject.Name = this.tabMain.Tabs[1].Text;

			this.cmdModifySelection.AccessibleName = this.cmdModifySelection.Text;
			this.cmdModifySelection.AccessibleDescription = SR.GetString( "CustomizeDialog_ModifySelection_AccessibleDescription" );
			
			this.cmdRearrangeCommands.AccessibleName = this.cmdRearrangeCommands.Text;
			this.cmdRearrangeCommands.AccessibleDescription = SR.GetString( "CustomizeDialog_RearrangeCommands_AccessibleDescription" );

			//Options
			this.tabMain.Tabs[3].AccessibilityObject.Name = this.tabMain.Tabs[3].Text;
			
			this.spinFloatingToolbarFadeDelay.AccessibleName = this.lblFloatingToolbarFadeDelay.Text;
			this.spinFloatingToolbarFadeDelay.AccessibleDescription = SR.GetString( "CustomizeDialog_FloatingToolbarFadeDelay_AccessibleDescription" );

			this.chLargeIconsOnMenus.AccessibleName = this.chLargeIconsOnMenus.Text;
			this.chLargeIconsOnMenus.AccessibleDescription = SR.GetString( "CustomizeDialog_LargeIconsOnMenus_AccessibleDescription" );

			this.cmdResetUsageData.AccessibleName = this.cmdResetUsageData.Text;
			this.cmdResetUsageData.AccessibleDescription = SR.GetString( "CustomizeDialog_ResetMyUsageData_AccessibleDescription" );

			this.chAlwaysShowFullMenus.AccessibleName = this.chAlwaysShowFullMenus.Text;
			this.chAlwaysShowFullMenus.AccessibleDescription = SR.GetString( "CustomizeDialog_AlwaysShowFullMenus_AccessibleDescription" );

			this.chShowFullMenusAfterShortDelay.AccessibleName = this.chShowFullMenusAfterShortDelay.Text;
			this.chShowFullMenusAfterShortDelay.AccessibleDescription = SR.GetString( "CustomizeDialog_ShowFullMenusAfterAShortDelay_AccessibleDescription" );

			this.chFontNamesInFont.AccessibleName = this.chFontNamesInFont.Text;
			this.chFontNamesInFont.AccessibleDescription = SR.GetString( "CustomizeDialog_ListFontNamesInTheirFont_AccessibleDescription" );

			this.chShowToolTips.AccessibleName = this.chShowToolTips.Text;
			this.chShowToolTips.AccessibleDescription = SR.GetString( "CustomizeDialog_ShowScreenTipsOnToolbars_AccessibleDescription" );

			this.chShowShortcutKeys.AccessibleName = this.chShowShortcutKeys.Text;
			this.chShowShortcutKeys.AccessibleDescription = SR.GetString( "CustomizeDialog_ShowShortcutKeysInScreenTips_AccessibleDescription" );

			this.chLargeIconsOnToolbars.AccessibleName = this.chLargeIconsOnToolbars.Text;
			this.chLargeIconsOnToolbars.AccessibleDescription = SR.GetString( "CustomizeDialog_LargeIconsOnToolbars_AccessibleDescription" );
			
			this.coMenuAnimations.AccessibleName = this.label7.Text;
			this.coMenuAnimations.AccessibleDescription = SR.GetString( "CustomizeDialog_MenuAnimations_AccessibleDescription" );

			this.cmdClose.AccessibleName = this.cmdClose.Text;
			this.cmdKeyboard.AccessibleName = this.cmdKeyboard.Text;

			this.cmdKeyboard.AccessibleDescription = SR.GetString( "CustomizeDialog_KeyboardBeginAmp_AccessibleDescription" );

			this.AccessibleName = this.Text;
			this.AccessibleDescription = SR.GetString( "CustomizeDialog_CustomizeMain_AccessibleDescription" );	
        }

		
		/// <summary>
		/// Removes references.
		/// </summary>
		protected override void Dispose( bool disposing )
		{			
			// Managed cleanup only: detaches the property-change handler from the selected tool
			// (through OnToolDeselected) and from the selected toolbar, so neither keeps the
			// dialog alive. It then disposes the customizer and removes the resize handler that
			// Load attached in design mode.
			if ( disposing )
			{
				// Reset the drop down arrow styles on the adjacent tools when the
				// dialog is closed.
				//
				this.OnToolDeselected( );

				if ( null != this.pgToolbars.SelectedObject )
				{
					((Infragistics.Win.UltraWinToolbars.UltraToolbar)this.pgToolbars.SelectedObject).SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.pgToolbars.SelectedObject = null;
				}

				if ( null != this.toolCustomizer )
				{
					this.toolCustomizer.Dispose( );
					this.toolCustomizer = null;
				}

				if ( this.designMode )
					this.lstTools.Resize -= new EventHandler( this.OnToolListResized );
			}

			base.Dispose( disposing );
		}

		#endregion Constructor/Destructor

		#region InitializeComponent

		/// <summary>
		/// Builds every control, the four main tabs (Toolbars, Commands, Tools, Options) and the
		/// two property tabs, and wires all event handlers. Close acts as both AcceptButton and
		/// CancelButton, and KeyPreview is on so that CustomizeDialog_KeyPress sees Enter and
		/// Escape before the focused control. Several of these settings are changed later: the
		/// border style and spin limit in the constructor, the tab set and list modes in
		/// CustomizeDialog_Load.
		/// </summary>
		private void InitializeComponent( )
		{
			this.components = new System.ComponentModel.Container( );
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( CustomizeDialog ) );
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance( );
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance( );
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance( );
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance( );
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance( );
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance( );
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance( );
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance( );
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance( );
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance( );
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance( );
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance( );
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab( );
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab( );
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance( );
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance( );
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance( );
			Infragistics.Win.UltraWinEditors.SpinEditorButton spinEditorButton1 = new Infragistics.Win.UltraWinEditors.SpinEditorButton( );
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance( );
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance( );
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab( );
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab( );
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab( );
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab6 = new Infragistics.Win.UltraWinTabControl.UltraTab( );
			this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl( );
			this.pnlBasicProps = new System.Windows.Forms.Panel( );
			this.pnlBasicPropsInner = new System.Windows.Forms.Panel( );
			this.opSmallImages = new Infragistics.Win.UltraWinEditors.UltraCheckEditor( );
			this.chEnabled = new Infragistics.Win.UltraWinEditors.UltraCheckEditor( );
			this.coCategory = new Infragistics.Win.UltraWinEditors.UltraComboEditor( );
			this.coShortcut = new Infragistics.Win.UltraWinEditors.UltraComboEditor( );
			this.label10 = new Infragistics.Win.Misc.UltraLabel( );
			this.lblImage = new Infragistics.Win.Misc.UltraLabel( );
			this.pgUniqueToolProps = new Infragistics.Shared.UltraPropPagePropertyGrid( );
			this.txtCaption = new System.Windows.Forms.TextBox( );
			this.lblCaption = new Infragistics.Win.Misc.UltraLabel( );
			this.lblUniqueToolProps = new Infragistics.Win.Misc.UltraLabel( );
			this.label13 = new Infragistics.Win.Misc.UltraLabel( );
			this.txtKey = new System.Windows.Forms.TextBox( );
			this.label14 = new Infragistics.Win.Misc.UltraLabel( );
			this.label11 = new Infragistics.Win.Misc.UltraLabel( );
			this.lblEnabledVisible = new Infragistics.Win.Misc.UltraLabel( );
			this.chVisible = new Infragistics.Win.UltraWinEditors.UltraCheckEditor( );
			this.pnlSmallImages = new System.Windows.Forms.Panel( );
			this.imageSelectionControl1 = new ImageSelectionControl( );
			this.pnlLargeImages = new System.Windows.Forms.Panel( );
			this.imageSelectionControl2 = new ImageSelectionControl( );
			this.opLargeImages = new Infragistics.Win.UltraWinEditors.UltraCheckEditor( );
			this.ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl( );
			this.pgTools = new Infragistics.Shared.UltraPropPagePropertyGrid( );
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl( );
			this.panel3 = new System.Windows.Forms.Panel( );
			this.pnlToolbars2 = new System.Windows.Forms.Panel( );
			this.cmdNewToolbar = new Infragistics.Win.Misc.UltraButton( );
			this.cmdResetToolbar = new Infragistics.Win.Misc.UltraButton( );
			this.cmdRenameToolbar = new Infragistics.Win.Misc.UltraButton( );
			this.cmdImport = new Infragistics.Win.Misc.UltraButton( );
			this.cmdDeleteToolbar = new Infragistics.Win.Misc.UltraButton( );
			this.cmdLoadSave = new Infragistics.Win.Misc.UltraButton( );
			this.pnlToolbars = new System.Windows.Forms.Panel( );
			this.pgToolbars = new Infragistics.Shared.UltraPropPagePropertyGrid( );
			this.spToolbars = new System.Windows.Forms.Splitter( );
			this.lstToolbars = new System.Windows.Forms.CheckedListBox( );
			this.contextMenuToolbars = new System.Windows.Forms.ContextMenu( );
			this.mnuNewToolbar = new System.Windows.Forms.MenuItem( );
			this.mnuRenameToolbar = new System.Windows.Forms.MenuItem( );
			this.mnuDeleteToolbar = new System.Windows.Forms.MenuItem( );
			this.mnuResetToolbar = new System.Windows.Forms.MenuItem( );
			this.label1 = new Infragistics.Win.Misc.UltraLabel( );
			this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl( );
			this.lstCommands = new System.Windows.Forms.ListBox( );
			this.contextMenuCommands = new System.Windows.Forms.ContextMenu( );
			this.mnuSortCommands = new System.Windows.Forms.MenuItem( );
			this.lblSelectedCommand = new Infragistics.Win.Misc.UltraLabel( );
			this.cmdModifySelection = new Infragistics.Win.Misc.UltraButton( );
			this.cmdCommandDescription = new Infragistics.Win.Misc.UltraButton( );
			this.label3 = new Infragistics.Win.Misc.UltraLabel( );
			this.lstCategories = new System.Windows.Forms.ListBox( );
			this.label2 = new Infragistics.Win.Misc.UltraLabel( );
			this.cmdRearrangeCommands = new Infragistics.Win.Misc.UltraButton( );
			this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl( );
			this.lblInheritedToolWarning = new Infragistics.Win.Misc.UltraLabel( );
			this.pnlTools = new System.Windows.Forms.Panel( );
			this.panel2 = new System.Windows.Forms.Panel( );
			this.tabProps = new Infragistics.Win.UltraWinTabControl.UltraTabControl( );
			this.ultraTabSharedControlsPage2 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage( );
			this.panel1 = new System.Windows.Forms.Panel( );
			this.lblSelectedToolType = new Infragistics.Win.Misc.UltraLabel( );
			this.spTools = new System.Windows.Forms.Splitter( );
			this.pnlCategoriesAndTools = new System.Windows.Forms.Panel( );
			this.lstTools = new System.Windows.Forms.ListBox( );
			this.contextMenuTools = new System.Windows.Forms.ContextMenu( );
			this.mnuNewTool = new System.Windows.Forms.MenuItem( );
			this.mnuCopyTool = new System.Windows.Forms.MenuItem( );
			this.mnuDeleteTool = new System.Windows.Forms.MenuItem( );
			this.menuItem4 = new System.Windows.Forms.MenuItem( );
			this.mnuSortTools = new System.Windows.Forms.MenuItem( );
			this.coCategories = new Infragistics.Win.UltraWinEditors.UltraComboEditor( );
			this.label8 = new Infragistics.Win.Misc.UltraLabel( );
			this.cmdDeleteTool = new Infragistics.Win.Misc.UltraButton( );
			this.cmdNewTool = new Infragistics.Win.Misc.UltraButton( );
			this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl( );
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel( );
			this.label7 = new Infragistics.Win.Misc.UltraLabel( );
			this.coMenuAnimations = new Infragistics.Win.UltraWinEditors.UltraComboEditor( );
			this.chShowShortcutKeys = new Infragistics.Win.UltraWinEditors.UltraCheckEditor( );
			this.chAlwaysShowFullMenus = new Infragistics.Win.UltraWinEditors.UltraCheckEditor( );
			this.chFontNamesInFont = new Infragistics.Win.UltraWinEditors.UltraCheckEditor( );
			this.grpOther = new Infragistics.Win.Misc.UltraGroupBox( );
			this.lblMilliseconds = new Infragistics.Win.Misc.UltraLabel( );
			this.grpPersonalized = new Infragistics.Win.Misc.UltraGroupBox( );
			this.cmdResetUsageData = new Infragistics.Win.Misc.UltraButton( );
			this.spinFloatingToolbarFadeDelay = new Infragistics.Win.UltraWinEditors.UltraNumericEditor( );
			this.chShowFullMenusAfterShortDelay = new Infragistics.Win.UltraWinEditors.UltraCheckEditor( );
			this.chLargeIconsOnToolbars = new Infragistics.Win.UltraWinEditors.UltraCheckEditor( );
			this.chLargeIconsOnMenus = new Infragistics.Win.UltraWinEditors.UltraCheckEditor( );
			this.lblFloatingToolbarFadeDelay = new Infragistics.Win.Misc.UltraLabel( );
			this.chShowToolTips = new Infragistics.Win.UltraWinEditors.UltraCheckEditor( );
			this.cmdClose = new Infragistics.Win.Misc.UltraButton( );
			this.cmdKeyboard = new Infragistics.Win.Misc.UltraButton( );
			this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
			this.lblForSizingMinWidthWhenUsingLargeFonts = new Infragistics.Win.Misc.UltraLabel( );
			this.lblForSizingMinHeightWhenUsingLargeFonts = new Infragistics.Win.Misc.UltraLabel( );
			this.lblInheritedToolbarWarning = new Infragistics.Win.Misc.UltraLabel( );
			this.tabMain = new Infragistics.Win.UltraWinTabControl.UltraTabControl( );
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage( );
			this.backgroundPanel = new Infragistics.Win.Misc.UltraGroupBox( );
			this.ultraTouchProvider1 = new Infragistics.Win.Touch.UltraTouchProvider( this.components );
			this.contextMenuImport = new System.Windows.Forms.ContextMenu( );
			this.mnuImportMenus = new System.Windows.Forms.MenuItem( );
			this.mnuImportToolbars = new System.Windows.Forms.MenuItem( );
			this.inboxControlStyler1 = new Infragistics.Win.AppStyling.Runtime.InboxControlStyler( this.components );
			this.ultraTabPageControl5.SuspendLayout( );
			this.pnlBasicProps.SuspendLayout( );
			this.pnlBasicPropsInner.SuspendLayout( );
			((System.ComponentModel.ISupportInitialize)( this.opSmallImages )).BeginInit( );
			((System.ComponentModel.ISupportInitialize)( this.chEnabled )).BeginInit( );
			((System.ComponentModel.ISupportInitialize)( this.coCategory )).BeginInit( );
			((System.ComponentModel.ISupportInitialize)( this.coShortcut )).BeginInit( );
			((System.ComponentModel.ISupportInitialize)( this.chVisible )).BeginInit( );
			this.pnlSmallImages.SuspendLayout( );
			this.pnlLargeImages.SuspendLayout( );
			((System.ComponentModel.ISupportInitialize)( this.opLargeImages )).BeginInit( );
			this.ultraTabPageControl6.SuspendLayout( );
			this.ultraTabPageControl1.SuspendLayout( );
			this.panel3.SuspendLayout( );
			this.pnlToolbars2.SuspendLayout( );
			this.pnlToolbars.SuspendLayout( );
			this.ultraTabPageControl2.SuspendLayout( );
			this.ultraTabPageControl3.SuspendLayout( );
			this.pnlTools.SuspendLayout( );
			this.panel2.SuspendLayout( );
			((System.ComponentModel.ISupportInitialize)( this.tabProps )).BeginInit( );
			this.tabProps.SuspendLayout( );
			this.panel1.SuspendLayout( );
			this.pnlCategoriesAndTools.SuspendLayout( );
			((System.ComponentModel.ISupportInitialize)( this.coCategories )).BeginInit( );
			this.ultraTabPageControl4.SuspendLayout( );
			this.flowLayoutPanel1.SuspendLayout( );
			((System.ComponentModel.ISupportInitialize)( this.coMenuAnimations )).BeginInit( );
			((System.ComponentModel.ISupportInitialize)( this.chShowShortcutKeys )).BeginInit( );
			((System.ComponentModel.ISupportInitialize)( this.chAlwaysShowFullMenus )).BeginInit( );
			((System.ComponentModel.ISupportInitialize)( this.chFontNamesInFont )).BeginInit( );
			((System.ComponentModel.ISupportInitialize)( this.grpOther )).BeginInit( );
			((System.ComponentModel.ISupportInitialize)( this.grpPersonalized )).BeginInit( );
			((System.ComponentModel.ISupportInitialize)( this.spinFloatingToolbarFadeDelay )).BeginInit( );
			((System.ComponentModel.ISupportInitialize)( this.chShowFullMenusAfterShortDelay )).BeginInit( );
			((System.ComponentModel.ISupportInitialize)( this.chLargeIconsOnToolbars )).BeginInit( );
			((System.ComponentModel.ISupportInitialize)( this.chLargeIconsOnMenus )).BeginInit( );
			((System.ComponentModel.ISupportInitialize)( this.chShowToolTips )).BeginInit( );
			((System.ComponentModel.ISupportInitialize)( this.tabMain )).BeginInit( );
			this.tabMain.SuspendLayout( );
			((System.ComponentModel.ISupportInitialize)( this.backgroundPanel )).BeginInit( );
			this.backgroundPanel.SuspendLayout( );
			((System.ComponentModel.ISupportInitialize)( this.ultraTouchProvider1 )).BeginInit( );
			((System.ComponentModel.ISupportInitialize)( this.inboxControlStyler1 )).BeginInit( );
			this.SuspendLayout( );
			// 
			// ultraTabPageControl5
			// 
			this.ultraTabPageControl5.Controls.Add( this.pnlBasicProps );
			resources.ApplyResources( this.ultraTabPageControl5, "ultraTabPageControl5" );
			this.ultraTabPageControl5.Name = "ultraTabPageControl5";
			// 
			// pnlBasicProps
			// 
			resources.ApplyResources( this.pnlBasicProps, "pnlBasicProps" );
			this.pnlBasicProps.BackColor = System.Drawing.SystemColors.Window;
			this.pnlBasicProps.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlBasicProps.Controls.Add( this.pnlBasicPropsInner );
			this.pnlBasicProps.Name = "pnlBasicProps";
			this.inboxControlStyler1.SetStyleSettings( this.pnlBasicProps, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.False ) );
			// 
			// pnlBasicPropsInner
			// 
			this.pnlBasicPropsInner.BackColor = System.Drawing.SystemColors.Window;
			this.pnlBasicPropsInner.Controls.Add( this.opSmallImages );
			this.pnlBasicPropsInner.Controls.Add( this.chEnabled );
			this.pnlBasicPropsInner.Controls.Add( this.coCategory );
			this.pnlBasicPropsInner.Controls.Add( this.coShortcut );
			this.pnlBasicPropsInner.Controls.Add( this.label10 );
			this.pnlBasicPropsInner.Controls.Add( this.lblImage );
			this.pnlBasicPropsInner.Controls.Add( this.pgUniqueToolProps );
			this.pnlBasicPropsInner.Controls.Add( this.txtCaption );
			this.pnlBasicPropsInner.Controls.Add( this.lblCaption );
			this.pnlBasicPropsInner.Controls.Add( this.lblUniqueToolProps );
			this.pnlBasicPropsInner.Controls.Add( this.label13 );
			this.pnlBasicPropsInner.Controls.Add( this.txtKey );
			this.pnlBasicPropsInner.Controls.Add( this.label14 );
			this.pnlBasicPropsInner.Controls.Add( this.label11 );
			this.pnlBasicPropsInner.Controls.Add( this.lblEnabledVisible );
			this.pnlBasicPropsInner.Controls.Add( this.chVisible );
			this.pnlBasicPropsInner.Controls.Add( this.pnlSmallImages );
			this.pnlBasicPropsInner.Controls.Add( this.pnlLargeImages );
			this.pnlBasicPropsInner.Controls.Add( this.opLargeImages );
			this.pnlBasicPropsInner.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources( this.pnlBasicPropsInner, "pnlBasicPropsInner" );
			this.pnlBasicPropsInner.ForeColor = System.Drawing.SystemColors.ControlText;
			this.pnlBasicPropsInner.Name = "pnlBasicPropsInner";
			this.inboxControlStyler1.SetStyleSettings( this.pnlBasicPropsInner, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.False ) );
			this.pnlBasicPropsInner.Resize += new System.EventHandler( this.pnlBasicPropsInner_Resize );
			// 
			// opSmallImages
			// 
			resources.ApplyResources( appearance1, "appearance1" );
			this.opSmallImages.Appearance = appearance1;
			this.opSmallImages.Checked = true;
			this.opSmallImages.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources( this.opSmallImages, "opSmallImages" );
			this.opSmallImages.Name = "opSmallImages";
			this.opSmallImages.Style = Infragistics.Win.EditCheckStyle.Button;
			this.opSmallImages.UseMnemonics = true;
			this.opSmallImages.CheckedChanged += new System.EventHandler( this.opSmallImages_CheckedChanged );
			// 
			// chEnabled
			// 
			this.chEnabled.BackColor = System.Drawing.Color.Transparent;
			this.chEnabled.BackColorInternal = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.chEnabled, "chEnabled" );
			this.chEnabled.Name = "chEnabled";
			this.chEnabled.UseMnemonics = true;
			this.chEnabled.CheckedChanged += new System.EventHandler( this.chEnabled_CheckedChanged );
			// 
			// coCategory
			// 
			this.coCategory.AlwaysInEditMode = true;
			resources.ApplyResources( this.coCategory, "coCategory" );
			this.coCategory.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
			this.coCategory.Name = "coCategory";
			this.coCategory.SelectionChanged += new System.EventHandler( this.coCategory_SelectionChanged );
			this.coCategory.Enter += new System.EventHandler( this.coCategory_Enter );
			this.coCategory.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.coCategory_KeyPress );
			this.coCategory.Leave += new System.EventHandler( this.coCategory_Leave );
			// 
			// coShortcut
			// 
			this.coShortcut.AlwaysInEditMode = true;
			this.coShortcut.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
			this.coShortcut.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			resources.ApplyResources( this.coShortcut, "coShortcut" );
			this.coShortcut.Name = "coShortcut";
			this.coShortcut.SelectionChanged += new System.EventHandler( this.coShortcut_SelectionChanged );
			this.coShortcut.Enter += new System.EventHandler( this.coShortcut_Enter );
			this.coShortcut.Leave += new System.EventHandler( this.coShortcut_Leave );
			// 
			// label10
			// 
			resources.ApplyResources( appearance2, "appearance2" );
			this.label10.Appearance = appearance2;
			this.label10.BackColorInternal = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.label10, "label10" );
			this.label10.Name = "label10";
			// 
			// lblImage
			// 
			resources.ApplyResources( this.lblImage, "lblImage" );
			resources.ApplyResources( appearance3, "appearance3" );
			this.lblImage.Appearance = appearance3;
			this.lblImage.BackColorInternal = System.Drawing.Color.Transparent;
			this.lblImage.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
			this.lblImage.Name = "lblImage";
			// 
			// pgUniqueToolProps
			// 
			resources.ApplyResources( this.pgUniqueToolProps, "pgUniqueToolProps" );
			this.pgUniqueToolProps.BackColor = System.Drawing.SystemColors.Window;
			this.pgUniqueToolProps.CommandsActiveLinkColor = System.Drawing.SystemColors.ActiveCaption;
			this.pgUniqueToolProps.CommandsBackColor = System.Drawing.SystemColors.Window;
			this.pgUniqueToolProps.CommandsDisabledLinkColor = System.Drawing.SystemColors.ControlDark;
			this.pgUniqueToolProps.CommandsLinkColor = System.Drawing.SystemColors.ActiveCaption;
			this.pgUniqueToolProps.Cursor = System.Windows.Forms.Cursors.Default;
			this.pgUniqueToolProps.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.pgUniqueToolProps.Name = "pgUniqueToolProps";
			this.pgUniqueToolProps.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
			this.inboxControlStyler1.SetStyleSettings( this.pgUniqueToolProps, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.Default ) );
			this.pgUniqueToolProps.ToolbarVisible = false;
			// 
			// txtCaption
			// 
			resources.ApplyResources( this.txtCaption, "txtCaption" );
			this.txtCaption.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCaption.Name = "txtCaption";
			this.inboxControlStyler1.SetStyleSettings( this.txtCaption, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.Default ) );
			this.txtCaption.Enter += new System.EventHandler( this.txtCaption_Enter );
			this.txtCaption.Leave += new System.EventHandler( this.txtCaption_Leave );
			// 
			// lblCaption
			// 
			resources.ApplyResources( this.lblCaption, "lblCaption" );
			resources.ApplyResources( appearance4, "appearance4" );
			this.lblCaption.Appearance = appearance4;
			this.lblCaption.BackColorInternal = System.Drawing.Color.Transparent;
			this.lblCaption.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
			this.lblCaption.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblCaption.Name = "lblCaption";
			// 
			// lblUniqueToolProps
			// 
			resources.ApplyResources( this.lblUniqueToolProps, "lblUniqueToolProps" );
			resources.ApplyResources( appearance5, "appearance5" );
			this.lblUniqueToolProps.Appearance = appearance5;
			this.lblUniqueToolProps.BackColorInternal = System.Drawing.Color.Transparent;
			this.lblUniqueToolProps.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
			this.lblUniqueToolProps.Name = "lblUniqueToolProps";
			// 
			// label13
			// 
			resources.ApplyResources( appearance6, "appearance6" );
			this.label13.Appearance = appearance6;
			this.label13.BackColorInternal = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.label13, "label13" );
			this.label13.Name = "label13";
			// 
			// txtKey
			// 
			resources.ApplyResources( this.txtKey, "txtKey" );
			this.txtKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtKey.Name = "txtKey";
			this.inboxControlStyler1.SetStyleSettings( this.txtKey, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.Default ) );
			this.txtKey.Enter += new System.EventHandler( this.txtKey_Enter );
			this.txtKey.Leave += new System.EventHandler( this.txtKey_Leave );
			// 
			// label14
			// 
			resources.ApplyResources( this.label14, "label14" );
			resources.ApplyResources( appearance7, "appearance7" );
			this.label14.Appearance = appearance7;
			this.label14.BackColorInternal = System.Drawing.Color.Transparent;
			this.label14.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
			this.label14.Name = "label14";
			// 
			// label11
			// 
			resources.ApplyResources( appearance8, "appearance8" );
			this.label11.Appearance = appearance8;
			this.label11.BackColorInternal = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.label11, "label11" );
			this.label11.Name = "label11";
			// 
			// lblEnabledVisible
			// 
			resources.ApplyResources( this.lblEnabledVisible, "lblEnabledVisible" );
			resources.ApplyResources( appearance9, "appearance9" );
			this.lblEnabledVisible.Appearance = appearance9;
			this.lblEnabledVisible.BackColorInternal = System.Drawing.Color.Transparent;
			this.lblEnabledVisible.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
			this.lblEnabledVisible.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblEnabledVisible.Name = "lblEnabledVisible";
			// 
			// chVisible
			// 
			this.chVisible.BackColor = System.Drawing.Color.Transparent;
			this.chVisible.BackColorInternal = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.chVisible, "chVisible" );
			this.chVisible.Name = "chVisible";
			this.chVisible.UseMnemonics = true;
			this.chVisible.CheckedChanged += new System.EventHandler( this.chVisible_CheckedChanged );
			// 
			// pnlSmallImages
			// 
			resources.ApplyResources( this.pnlSmallImages, "pnlSmallImages" );
			this.pnlSmallImages.Controls.Add( this.imageSelectionControl1 );
			this.pnlSmallImages.Name = "pnlSmallImages";
			this.inboxControlStyler1.SetStyleSettings( this.pnlSmallImages, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.False ) );
			// 
			// imageSelectionControl1
			// 
			resources.ApplyResources( this.imageSelectionControl1, "imageSelectionControl1" );
			this.imageSelectionControl1.Name = "imageSelectionControl1";
			this.imageSelectionControl1.ShowPreview = true;
			this.imageSelectionControl1.OnImageSelected += new ImageSelectionControl.OnImageSelectedEventHandler( this.imageSelectionControl1_OnImageSelected );
			// 
			// pnlLargeImages
			// 
			resources.ApplyResources( this.pnlLargeImages, "pnlLargeImages" );
			this.pnlLargeImages.Controls.Add( this.imageSelectionControl2 );
			this.pnlLargeImages.Name = "pnlLargeImages";
			this.inboxControlStyler1.SetStyleSettings( this.pnlLargeImages, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.False ) );
			// 
			// imageSelectionControl2
			// 
			resources.ApplyResources( this.imageSelectionControl2, "imageSelectionControl2" );
			this.imageSelectionControl2.Name = "imageSelectionControl2";
			this.imageSelectionControl2.ShowPreview = true;
			this.imageSelectionControl2.OnImageSelected += new ImageSelectionControl.OnImageSelectedEventHandler( this.imageSelectionControl2_OnImageSelected );
			// 
			// opLargeImages
			// 
			this.opLargeImages.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources( this.opLargeImages, "opLargeImages" );
			this.opLargeImages.ForeColor = System.Drawing.SystemColors.ControlText;
			this.opLargeImages.Name = "opLargeImages";
			this.opLargeImages.Style = Infragistics.Win.EditCheckStyle.Button;
			this.opLargeImages.UseMnemonics = true;
			this.opLargeImages.CheckedChanged += new System.EventHandler( this.opLargeImages_CheckedChanged );
			// 
			// ultraTabPageControl6
			// 
			this.ultraTabPageControl6.Controls.Add( this.pgTools );
			this.ultraTabPageControl6.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources( this.ultraTabPageControl6, "ultraTabPageControl6" );
			this.ultraTabPageControl6.Name = "ultraTabPageControl6";
			// 
			// pgTools
			// 
			this.pgTools.BackColor = System.Drawing.SystemColors.Control;
			this.pgTools.CommandsActiveLinkColor = System.Drawing.SystemColors.ActiveCaption;
			this.pgTools.CommandsBackColor = System.Drawing.SystemColors.Window;
			this.pgTools.CommandsDisabledLinkColor = System.Drawing.SystemColors.ControlDark;
			this.pgTools.CommandsLinkColor = System.Drawing.SystemColors.ActiveCaption;
			this.pgTools.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources( this.pgTools, "pgTools" );
			this.pgTools.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.pgTools.Name = "pgTools";
			this.pgTools.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
			this.inboxControlStyler1.SetStyleSettings( this.pgTools, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.Default ) );
			this.pgTools.ToolbarVisible = false;
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Controls.Add( this.panel3 );
			resources.ApplyResources( this.ultraTabPageControl1, "ultraTabPageControl1" );
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.Transparent;
			this.panel3.Controls.Add( this.pnlToolbars2 );
			this.panel3.Controls.Add( this.pnlToolbars );
			this.panel3.Controls.Add( this.label1 );
			resources.ApplyResources( this.panel3, "panel3" );
			this.panel3.Name = "panel3";
			this.inboxControlStyler1.SetStyleSettings( this.panel3, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.False ) );
			// 
			// pnlToolbars2
			// 
			resources.ApplyResources( this.pnlToolbars2, "pnlToolbars2" );
			this.pnlToolbars2.BackColor = System.Drawing.Color.Transparent;
			this.pnlToolbars2.Controls.Add( this.cmdNewToolbar );
			this.pnlToolbars2.Controls.Add( this.cmdResetToolbar );
			this.pnlToolbars2.Controls.Add( this.cmdRenameToolbar );
			this.pnlToolbars2.Controls.Add( this.cmdImport );
			this.pnlToolbars2.Controls.Add( this.cmdDeleteToolbar );
			this.pnlToolbars2.Controls.Add( this.cmdLoadSave );
			this.pnlToolbars2.Name = "pnlToolbars2";
			this.inboxControlStyler1.SetStyleSettings( this.pnlToolbars2, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.False ) );
			// 
			// cmdNewToolbar
			// 
			resources.ApplyResources( this.cmdNewToolbar, "cmdNewToolbar" );
			this.cmdNewToolbar.Name = "cmdNewToolbar";
			this.cmdNewToolbar.Click += new System.EventHandler( this.cmdNewToolbar_Click );
			// 
			// cmdResetToolbar
			// 
			resources.ApplyResources( this.cmdResetToolbar, "cmdResetToolbar" );
			this.cmdResetToolbar.Name = "cmdResetToolbar";
			this.cmdResetToolbar.Click += new System.EventHandler( this.cmdResetToolbar_Click );
			// 
			// cmdRenameToolbar
			// 
			resources.ApplyResources( this.cmdRenameToolbar, "cmdRenameToolbar" );
			this.cmdRenameToolbar.Name = "cmdRenameToolbar";
			this.cmdRenameToolbar.Click += new System.EventHandler( this.cmdRenameToolbar_Click );
			// 
			// cmdImport
			// 
			resources.ApplyResources( this.cmdImport, "cmdImport" );
			this.cmdImport.Name = "cmdImport";
			this.toolTip1.SetToolTip( this.cmdImport, resources.GetString( "cmdImport.ToolTip" ) );
			this.cmdImport.Click += new System.EventHandler( this.cmdImport_Click );
			// 
			// cmdDeleteToolbar
			// 
			resources.ApplyResources( this.cmdDeleteToolbar, "cmdDeleteToolbar" );
			this.cmdDeleteToolbar.Name = "cmdDeleteToolbar";
			this.cmdDeleteToolbar.Click += new System.EventHandler( this.cmdDeleteToolbar_Click );
			// 
			// cmdLoadSave
			// 
			resources.ApplyResources( this.cmdLoadSave, "cmdLoadSave" );
			this.cmdLoadSave.Name = "cmdLoadSave";
			this.toolTip1.SetToolTip( this.cmdLoadSave, resources.GetString( "cmdLoadSave.ToolTip" ) );
			this.cmdLoadSave.Click += new System.EventHandler( this.cmdLoadSave_Click );
			// 
			// pnlToolbars
			// 
			resources.ApplyResources( this.pnlToolbars, "pnlToolbars" );
			this.pnlToolbars.BackColor = System.Drawing.Color.Transparent;
			this.pnlToolbars.Controls.Add( this.pgToolbars );
			this.pnlToolbars.Controls.Add( this.spToolbars );
			this.pnlToolbars.Controls.Add( this.lstToolbars );
			this.pnlToolbars.Name = "pnlToolbars";
			this.inboxControlStyler1.SetStyleSettings( this.pnlToolbars, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.False ) );
			// 
			// pgToolbars
			// 
			this.pgToolbars.CommandsActiveLinkColor = System.Drawing.SystemColors.ActiveCaption;
			this.pgToolbars.CommandsBackColor = System.Drawing.SystemColors.Window;
			this.pgToolbars.CommandsDisabledLinkColor = System.Drawing.SystemColors.ControlDark;
			this.pgToolbars.CommandsLinkColor = System.Drawing.SystemColors.ActiveCaption;
			resources.ApplyResources( this.pgToolbars, "pgToolbars" );
			this.pgToolbars.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.pgToolbars.Name = "pgToolbars";
			this.pgToolbars.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
			this.inboxControlStyler1.SetStyleSettings( this.pgToolbars, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.Default ) );
			this.pgToolbars.ToolbarVisible = false;
			// 
			// spToolbars
			// 
			this.spToolbars.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources( this.spToolbars, "spToolbars" );
			this.spToolbars.Name = "spToolbars";
			this.inboxControlStyler1.SetStyleSettings( this.spToolbars, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.Default ) );
			this.spToolbars.TabStop = false;
			// 
			// lstToolbars
			// 
			this.lstToolbars.CheckOnClick = true;
			this.lstToolbars.ContextMenu = this.contextMenuToolbars;
			resources.ApplyResources( this.lstToolbars, "lstToolbars" );
			this.lstToolbars.Name = "lstToolbars";
			this.inboxControlStyler1.SetStyleSettings( this.lstToolbars, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.Default ) );
			this.lstToolbars.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler( this.lstToolbars_ItemCheck );
			this.lstToolbars.SelectedIndexChanged += new System.EventHandler( this.lstToolbars_SelectedIndexChanged );
			this.lstToolbars.MouseDown += new System.Windows.Forms.MouseEventHandler( this.lstToolbars_MouseDown );
			// 
			// contextMenuToolbars
			// 
			this.contextMenuToolbars.MenuItems.AddRange( new System.Windows.Forms.MenuItem[] {
				this.mnuNewToolbar,
				this.mnuRenameToolbar,
				this.mnuDeleteToolbar,
				this.mnuResetToolbar} );
			this.contextMenuToolbars.Popup += new System.EventHandler( this.contextMenuToolbars_Popup );
			// 
			// mnuNewToolbar
			// 
			this.mnuNewToolbar.Index = 0;
			resources.ApplyResources( this.mnuNewToolbar, "mnuNewToolbar" );
			this.mnuNewToolbar.Click += new System.EventHandler( this.mnuNewToolbar_Click );
			// 
			// mnuRenameToolbar
			// 
			this.mnuRenameToolbar.Index = 1;
			resources.ApplyResources( this.mnuRenameToolbar, "mnuRenameToolbar" );
			this.mnuRenameToolbar.Click += new System.EventHandler( this.mnuRenameToolbar_Click );
			// 
			// mnuDeleteToolbar
			// 
			this.mnuDeleteToolbar.Index = 2;
			resources.ApplyResources( this.mnuDeleteToolbar, "mnuDeleteToolbar" );
			this.mnuDeleteToolbar.Click += new System.EventHandler( this.mnuDeleteToolbar_Click );
			// 
			// mnuResetToolbar
			// 
			this.mnuResetToolbar.Index = 3;
			resources.ApplyResources( this.mnuResetToolbar, "mnuResetToolbar" );
			this.mnuResetToolbar.Click += new System.EventHandler( this.mnuResetToolbar_Click );
			// 
			// label1
			// 
			this.label1.BackColorInternal = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.label1, "label1" );
			this.label1.Name = "label1";
			// 
			// ultraTabPageControl2
			// 
			this.ultraTabPageControl2.Controls.Add( this.lstCommands );
			this.ultraTabPageControl2.Controls.Add( this.lblSelectedCommand );
			this.ultraTabPageControl2.Controls.Add( this.cmdModifySelection );
			this.ultraTabPageControl2.Controls.Add( this.cmdCommandDescription );
			this.ultraTabPageControl2.Controls.Add( this.label3 );
			this.ultraTabPageControl2.Controls.Add( this.lstCategories );
			this.ultraTabPageControl2.Controls.Add( this.label2 );
			this.ultraTabPageControl2.Controls.Add( this.cmdRearrangeCommands );
			resources.ApplyResources( this.ultraTabPageControl2, "ultraTabPageControl2" );
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			// 
			// lstCommands
			// 
			resources.ApplyResources( this.lstCommands, "lstCommands" );
			this.lstCommands.ContextMenu = this.contextMenuCommands;
			this.lstCommands.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.lstCommands.Name = "lstCommands";
			this.inboxControlStyler1.SetStyleSettings( this.lstCommands, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.Default ) );
			this.lstCommands.DrawItem += new System.Windows.Forms.DrawItemEventHandler( this.OnDrawItem );
			this.lstCommands.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler( this.OnMeasureItem );
			this.lstCommands.SelectedIndexChanged += new System.EventHandler( this.lstCommands_SelectedIndexChanged );
			this.lstCommands.MouseDown += new System.Windows.Forms.MouseEventHandler( this.lstCommands_MouseDown );
			// 
			// contextMenuCommands
			// 
			this.contextMenuCommands.MenuItems.AddRange( new System.Windows.Forms.MenuItem[] {
				this.mnuSortCommands} );
			// 
			// mnuSortCommands
			// 
			this.mnuSortCommands.Index = 0;
			resources.ApplyResources( this.mnuSortCommands, "mnuSortCommands" );
			this.mnuSortCommands.Click += new System.EventHandler( this.mnuSortCommands_Click );
			// 
			// lblSelectedCommand
			// 
			resources.ApplyResources( this.lblSelectedCommand, "lblSelectedCommand" );
			this.lblSelectedCommand.BackColorInternal = System.Drawing.Color.Transparent;
			this.lblSelectedCommand.Name = "lblSelectedCommand";
			// 
			// cmdModifySelection
			// 
			resources.ApplyResources( this.cmdModifySelection, "cmdModifySelection" );
			appearance10.Image = resources.GetObject( "appearance10.Image" );
			appearance10.ImageHAlign = Infragistics.Win.HAlign.Right;
			appearance10.ImageVAlign = Infragistics.Win.VAlign.Middle;
			resources.ApplyResources( appearance10, "appearance10" );
			this.cmdModifySelection.Appearance = appearance10;
			this.cmdModifySelection.Name = "cmdModifySelection";
			this.cmdModifySelection.Click += new System.EventHandler( this.cmdModifySelection_Click );
			// 
			// cmdCommandDescription
			// 
			resources.ApplyResources( this.cmdCommandDescription, "cmdCommandDescription" );
			resources.ApplyResources( appearance11, "appearance11" );
			this.cmdCommandDescription.Appearance = appearance11;
			this.cmdCommandDescription.Name = "cmdCommandDescription";
			this.cmdCommandDescription.Click += new System.EventHandler( this.cmdCommandDescription_Click );
			// 
			// label3
			// 
			this.label3.BackColorInternal = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.label3, "label3" );
			this.label3.Name = "label3";
			// 
			// lstCategories
			// 
			resources.ApplyResources( this.lstCategories, "lstCategories" );
			this.lstCategories.Name = "lstCategories";
			this.lstCategories.Sorted = true;
			this.inboxControlStyler1.SetStyleSettings( this.lstCategories, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.Default ) );
			this.lstCategories.SelectedIndexChanged += new System.EventHandler( this.lstCategories_SelectedIndexChanged );
			// 
			// label2
			// 
			this.label2.BackColorInternal = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.label2, "label2" );
			this.label2.Name = "label2";
			// 
			// cmdRearrangeCommands
			// 
			resources.ApplyResources( this.cmdRearrangeCommands, "cmdRearrangeCommands" );
			this.cmdRearrangeCommands.Name = "cmdRearrangeCommands";
			this.cmdRearrangeCommands.Click += new System.EventHandler( this.cmdRearrangeCommands_Click );
			// 
			// ultraTabPageControl3
			// 
			this.ultraTabPageControl3.Controls.Add( this.lblInheritedToolWarning );
			this.ultraTabPageControl3.Controls.Add( this.pnlTools );
			this.ultraTabPageControl3.Controls.Add( this.label8 );
			this.ultraTabPageControl3.Controls.Add( this.cmdDeleteTool );
			this.ultraTabPageControl3.Controls.Add( this.cmdNewTool );
			this.ultraTabPageControl3.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources( this.ultraTabPageControl3, "ultraTabPageControl3" );
			this.ultraTabPageControl3.Name = "ultraTabPageControl3";
			// 
			// lblInheritedToolWarning
			// 
			resources.ApplyResources( this.lblInheritedToolWarning, "lblInheritedToolWarning" );
			resources.ApplyResources( appearance12, "appearance12" );
			this.lblInheritedToolWarning.Appearance = appearance12;
			this.lblInheritedToolWarning.BackColorInternal = System.Drawing.Color.Transparent;
			this.lblInheritedToolWarning.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.lblInheritedToolWarning.Name = "lblInheritedToolWarning";
			// 
			// pnlTools
			// 
			resources.ApplyResources( this.pnlTools, "pnlTools" );
			this.pnlTools.BackColor = System.Drawing.Color.Transparent;
			this.pnlTools.Controls.Add( this.panel2 );
			this.pnlTools.Controls.Add( this.panel1 );
			this.pnlTools.Controls.Add( this.spTools );
			this.pnlTools.Controls.Add( this.pnlCategoriesAndTools );
			this.pnlTools.Cursor = System.Windows.Forms.Cursors.Default;
			this.pnlTools.ForeColor = System.Drawing.SystemColors.ControlText;
			this.pnlTools.Name = "pnlTools";
			this.inboxControlStyler1.SetStyleSettings( this.pnlTools, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.False ) );
			// 
			// panel2
			// 
			this.panel2.Controls.Add( this.tabProps );
			resources.ApplyResources( this.panel2, "panel2" );
			this.panel2.Name = "panel2";
			this.inboxControlStyler1.SetStyleSettings( this.panel2, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.False ) );
			// 
			// tabProps
			// 
			this.tabProps.Controls.Add( this.ultraTabSharedControlsPage2 );
			this.tabProps.Controls.Add( this.ultraTabPageControl5 );
			this.tabProps.Controls.Add( this.ultraTabPageControl6 );
			resources.ApplyResources( this.tabProps, "tabProps" );
			this.tabProps.Name = "tabProps";
			this.tabProps.SharedControlsPage = this.ultraTabSharedControlsPage2;
			this.tabProps.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.StateButtons;
			this.tabProps.TabButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonSoft;
			this.tabProps.TabOrientation = Infragistics.Win.UltraWinTabs.TabOrientation.TopLeft;
			ultraTab1.Key = "Basic Props";
			ultraTab1.TabPage = this.ultraTabPageControl5;
			resources.ApplyResources( ultraTab1, "ultraTab1" );
			ultraTab1.ForceApplyResources = "";
			ultraTab2.Key = "All Props";
			ultraTab2.TabPage = this.ultraTabPageControl6;
			resources.ApplyResources( ultraTab2, "ultraTab2" );
			ultraTab2.ForceApplyResources = "";
			this.tabProps.Tabs.AddRange( new Infragistics.Win.UltraWinTabControl.UltraTab[] {
				ultraTab1,
				ultraTab2} );
			this.tabProps.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler( this.tabProps_SelectedTabChanged );
			// 
			// ultraTabSharedControlsPage2
			// 
			resources.ApplyResources( this.ultraTabSharedControlsPage2, "ultraTabSharedControlsPage2" );
			this.ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
			// 
			// panel1
			// 
			this.panel1.Controls.Add( this.lblSelectedToolType );
			resources.ApplyResources( this.panel1, "panel1" );
			this.panel1.Name = "panel1";
			this.inboxControlStyler1.SetStyleSettings( this.panel1, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.False ) );
			// 
			// lblSelectedToolType
			// 
			resources.ApplyResources( appearance13, "appearance13" );
			this.lblSelectedToolType.Appearance = appearance13;
			this.lblSelectedToolType.BackColorInternal = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.lblSelectedToolType, "lblSelectedToolType" );
			this.lblSelectedToolType.ForeColor = System.Drawing.SystemColors.ControlDark;
			this.lblSelectedToolType.Name = "lblSelectedToolType";
			// 
			// spTools
			// 
			this.spTools.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources( this.spTools, "spTools" );
			this.spTools.Name = "spTools";
			this.inboxControlStyler1.SetStyleSettings( this.spTools, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.Default ) );
			this.spTools.TabStop = false;
			// 
			// pnlCategoriesAndTools
			// 
			this.pnlCategoriesAndTools.Controls.Add( this.lstTools );
			this.pnlCategoriesAndTools.Controls.Add( this.coCategories );
			resources.ApplyResources( this.pnlCategoriesAndTools, "pnlCategoriesAndTools" );
			this.pnlCategoriesAndTools.Name = "pnlCategoriesAndTools";
			this.inboxControlStyler1.SetStyleSettings( this.pnlCategoriesAndTools, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.False ) );
			// 
			// lstTools
			// 
			this.lstTools.ContextMenu = this.contextMenuTools;
			resources.ApplyResources( this.lstTools, "lstTools" );
			this.lstTools.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.lstTools.Name = "lstTools";
			this.inboxControlStyler1.SetStyleSettings( this.lstTools, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.Default ) );
			this.lstTools.DrawItem += new System.Windows.Forms.DrawItemEventHandler( this.OnDrawItem );
			this.lstTools.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler( this.OnMeasureItem );
			this.lstTools.SelectedIndexChanged += new System.EventHandler( this.lstTools_SelectedIndexChanged );
			this.lstTools.KeyUp += new System.Windows.Forms.KeyEventHandler( this.lstTools_KeyUp );
			this.lstTools.MouseDown += new System.Windows.Forms.MouseEventHandler( this.lstTools_MouseDown );
			// 
			// contextMenuTools
			// 
			this.contextMenuTools.MenuItems.AddRange( new System.Windows.Forms.MenuItem[] {
				this.mnuNewTool,
				this.mnuCopyTool,
				this.mnuDeleteTool,
				this.menuItem4,
				this.mnuSortTools} );
			this.contextMenuTools.Popup += new System.EventHandler( this.contextMenuTools_Popup );
			// 
			// mnuNewTool
			// 
			this.mnuNewTool.Index = 0;
			resources.ApplyResources( this.mnuNewTool, "mnuNewTool" );
			this.mnuNewTool.Click += new System.EventHandler( this.mnuNewTool_Click );
			// 
			// mnuCopyTool
			// 
			this.mnuCopyTool.Index = 1;
			resources.ApplyResources( this.mnuCopyTool, "mnuCopyTool" );
			this.mnuCopyTool.Click += new System.EventHandler( this.mnuCopyTool_Click );
			// 
			// mnuDeleteTool
			// 
			this.mnuDeleteTool.Index = 2;
			resources.ApplyResources( this.mnuDeleteTool, "mnuDeleteTool" );
			this.mnuDeleteTool.Click += new System.EventHandler( this.mnuDeleteTool_Click );
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 3;
			resources.ApplyResources( this.menuItem4, "menuItem4" );
			// 
			// mnuSortTools
			// 
			this.mnuSortTools.Index = 4;
			resources.ApplyResources( this.mnuSortTools, "mnuSortTools" );
			this.mnuSortTools.Click += new System.EventHandler( this.mnuSortTools_Click );
			// 
			// coCategories
			// 
			this.coCategories.AlwaysInEditMode = true;
			resources.ApplyResources( this.coCategories, "coCategories" );
			this.coCategories.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
			this.coCategories.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.coCategories.Name = "coCategories";
			this.coCategories.SelectionChanged += new System.EventHandler( this.coCategories_SelectionChanged );
			// 
			// label8
			// 
			this.label8.BackColorInternal = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.label8, "label8" );
			this.label8.Name = "label8";
			// 
			// cmdDeleteTool
			// 
			resources.ApplyResources( this.cmdDeleteTool, "cmdDeleteTool" );
			this.cmdDeleteTool.Name = "cmdDeleteTool";
			this.toolTip1.SetToolTip( this.cmdDeleteTool, resources.GetString( "cmdDeleteTool.ToolTip" ) );
			this.cmdDeleteTool.Click += new System.EventHandler( this.cmdDeleteTool_Click );
			// 
			// cmdNewTool
			// 
			resources.ApplyResources( this.cmdNewTool, "cmdNewTool" );
			this.cmdNewTool.Name = "cmdNewTool";
			this.toolTip1.SetToolTip( this.cmdNewTool, resources.GetString( "cmdNewTool.ToolTip" ) );
			this.cmdNewTool.Click += new System.EventHandler( this.cmdNewTool_Click );
			// 
			// ultraTabPageControl4
			// 
			this.ultraTabPageControl4.Controls.Add( this.flowLayoutPanel1 );
			this.ultraTabPageControl4.Controls.Add( this.chShowShortcutKeys );
			this.ultraTabPageControl4.Controls.Add( this.chAlwaysShowFullMenus );
			this.ultraTabPageControl4.Controls.Add( this.chFontNamesInFont );
			this.ultraTabPageControl4.Controls.Add( this.grpOther );
			this.ultraTabPageControl4.Controls.Add( this.lblMilliseconds );
			this.ultraTabPageControl4.Controls.Add( this.grpPersonalized );
			this.ultraTabPageControl4.Controls.Add( this.cmdResetUsageData );
			this.ultraTabPageControl4.Controls.Add( this.spinFloatingToolbarFadeDelay );
			this.ultraTabPageControl4.Controls.Add( this.chShowFullMenusAfterShortDelay );
			this.ultraTabPageControl4.Controls.Add( this.chLargeIconsOnToolbars );
			this.ultraTabPageControl4.Controls.Add( this.chLargeIconsOnMenus );
			this.ultraTabPageControl4.Controls.Add( this.lblFloatingToolbarFadeDelay );
			this.ultraTabPageControl4.Controls.Add( this.chShowToolTips );
			resources.ApplyResources( this.ultraTabPageControl4, "ultraTabPageControl4" );
			this.ultraTabPageControl4.Name = "ultraTabPageControl4";
			// 
			// flowLayoutPanel1
			// 
			resources.ApplyResources( this.flowLayoutPanel1, "flowLayoutPanel1" );
			this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
			this.flowLayoutPanel1.Controls.Add( this.label7 );
			this.flowLayoutPanel1.Controls.Add( this.coMenuAnimations );
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.inboxControlStyler1.SetStyleSettings( this.flowLayoutPanel1, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.False ) );
			// 
			// label7
			// 
			resources.ApplyResources( this.label7, "label7" );
			this.label7.BackColorInternal = System.Drawing.Color.Transparent;
			this.label7.Name = "label7";
			this.label7.Padding = new System.Drawing.Size( 0, 3 );
			// 
			// coMenuAnimations
			// 
			this.coMenuAnimations.AlwaysInEditMode = true;
			this.coMenuAnimations.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
			this.coMenuAnimations.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			resources.ApplyResources( this.coMenuAnimations, "coMenuAnimations" );
			this.coMenuAnimations.Name = "coMenuAnimations";
			this.coMenuAnimations.SelectionChanged += new System.EventHandler( this.coMenuAnimations_SelectionChanged );
			// 
			// chShowShortcutKeys
			// 
			this.chShowShortcutKeys.BackColor = System.Drawing.Color.Transparent;
			this.chShowShortcutKeys.BackColorInternal = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.chShowShortcutKeys, "chShowShortcutKeys" );
			this.chShowShortcutKeys.Name = "chShowShortcutKeys";
			this.chShowShortcutKeys.UseMnemonics = true;
			this.chShowShortcutKeys.CheckedChanged += new System.EventHandler( this.chShowShortcutKeys_CheckedChanged );
			// 
			// chAlwaysShowFullMenus
			// 
			this.chAlwaysShowFullMenus.BackColor = System.Drawing.Color.Transparent;
			this.chAlwaysShowFullMenus.BackColorInternal = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.chAlwaysShowFullMenus, "chAlwaysShowFullMenus" );
			this.chAlwaysShowFullMenus.Name = "chAlwaysShowFullMenus";
			this.chAlwaysShowFullMenus.UseMnemonics = true;
			this.chAlwaysShowFullMenus.CheckedChanged += new System.EventHandler( this.chAlwaysShowFullMenus_CheckedChanged );
			// 
			// chFontNamesInFont
			// 
			this.chFontNamesInFont.BackColor = System.Drawing.Color.Transparent;
			this.chFontNamesInFont.BackColorInternal = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.chFontNamesInFont, "chFontNamesInFont" );
			this.chFontNamesInFont.Name = "chFontNamesInFont";
			this.chFontNamesInFont.UseMnemonics = true;
			this.chFontNamesInFont.CheckedChanged += new System.EventHandler( this.chFontNamesInFont_CheckedChanged );
			// 
			// grpOther
			// 
			appearance14.BackColor = System.Drawing.Color.Transparent;
			this.grpOther.Appearance = appearance14;
			this.grpOther.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.HeaderSolid;
			resources.ApplyResources( this.grpOther, "grpOther" );
			this.grpOther.Name = "grpOther";
			this.grpOther.UseAppStyling = false;
			// 
			// lblMilliseconds
			// 
			this.lblMilliseconds.BackColorInternal = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.lblMilliseconds, "lblMilliseconds" );
			this.lblMilliseconds.Name = "lblMilliseconds";
			// 
			// grpPersonalized
			// 
			appearance15.BackColor = System.Drawing.Color.Transparent;
			this.grpPersonalized.Appearance = appearance15;
			this.grpPersonalized.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.HeaderSolid;
			resources.ApplyResources( this.grpPersonalized, "grpPersonalized" );
			this.grpPersonalized.Name = "grpPersonalized";
			this.grpPersonalized.UseAppStyling = false;
			// 
			// cmdResetUsageData
			// 
			resources.ApplyResources( this.cmdResetUsageData, "cmdResetUsageData" );
			this.cmdResetUsageData.Name = "cmdResetUsageData";
			this.cmdResetUsageData.Click += new System.EventHandler( this.cmdResetUsageData_Click );
			// 
			// spinFloatingToolbarFadeDelay
			// 
			this.spinFloatingToolbarFadeDelay.AlwaysInEditMode = true;
			spinEditorButton1.Interval = 100;
			this.spinFloatingToolbarFadeDelay.ButtonsRight.Add( spinEditorButton1 );
			resources.ApplyResources( this.spinFloatingToolbarFadeDelay, "spinFloatingToolbarFadeDelay" );
			this.spinFloatingToolbarFadeDelay.MaskInput = "nnnnnnn";
			this.spinFloatingToolbarFadeDelay.MaxValue = 100000;
			this.spinFloatingToolbarFadeDelay.MinValue = 0;
			this.spinFloatingToolbarFadeDelay.Name = "spinFloatingToolbarFadeDelay";
			this.spinFloatingToolbarFadeDelay.PromptChar = ' ';
			this.spinFloatingToolbarFadeDelay.Value = 1000;
			this.spinFloatingToolbarFadeDelay.ValueChanged += new System.EventHandler( this.spinFloatingToolbarFadeDelay_ValueChanged );
			this.spinFloatingToolbarFadeDelay.TextChanged += new System.EventHandler( this.spinFloatingToolbarFadeDelay_TextChanged );
			this.spinFloatingToolbarFadeDelay.EditorSpinButtonClick += new Infragistics.Win.UltraWinEditors.SpinButtonClickEventHandler( this.spinFloatingToolbarFadeDelay_EditorSpinButtonClick );
			// 
			// chShowFullMenusAfterShortDelay
			// 
			this.chShowFullMenusAfterShortDelay.BackColor = System.Drawing.Color.Transparent;
			this.chShowFullMenusAfterShortDelay.BackColorInternal = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.chShowFullMenusAfterShortDelay, "chShowFullMenusAfterShortDelay" );
			this.chShowFullMenusAfterShortDelay.Name = "chShowFullMenusAfterShortDelay";
			this.chShowFullMenusAfterShortDelay.UseMnemonics = true;
			this.chShowFullMenusAfterShortDelay.CheckedChanged += new System.EventHandler( this.chShowFullMenusAfterShortDelay_CheckedChanged );
			// 
			// chLargeIconsOnToolbars
			// 
			this.chLargeIconsOnToolbars.BackColor = System.Drawing.Color.Transparent;
			this.chLargeIconsOnToolbars.BackColorInternal = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.chLargeIconsOnToolbars, "chLargeIconsOnToolbars" );
			this.chLargeIconsOnToolbars.Name = "chLargeIconsOnToolbars";
			this.chLargeIconsOnToolbars.UseMnemonics = true;
			this.chLargeIconsOnToolbars.CheckedChanged += new System.EventHandler( this.chLargeIconsOnToolbars_CheckedChanged );
			// 
			// chLargeIconsOnMenus
			// 
			this.chLargeIconsOnMenus.BackColor = System.Drawing.Color.Transparent;
			this.chLargeIconsOnMenus.BackColorInternal = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.chLargeIconsOnMenus, "chLargeIconsOnMenus" );
			this.chLargeIconsOnMenus.Name = "chLargeIconsOnMenus";
			this.chLargeIconsOnMenus.UseMnemonics = true;
			this.chLargeIconsOnMenus.CheckedChanged += new System.EventHandler( this.chLargeIconsOnMenus_CheckedChanged );
			// 
			// lblFloatingToolbarFadeDelay
			// 
			resources.ApplyResources( appearance16, "appearance16" );
			this.lblFloatingToolbarFadeDelay.Appearance = appearance16;
			this.lblFloatingToolbarFadeDelay.BackColorInternal = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.lblFloatingToolbarFadeDelay, "lblFloatingToolbarFadeDelay" );
			this.lblFloatingToolbarFadeDelay.Name = "lblFloatingToolbarFadeDelay";
			// 
			// chShowToolTips
			// 
			this.chShowToolTips.BackColor = System.Drawing.Color.Transparent;
			this.chShowToolTips.BackColorInternal = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.chShowToolTips, "chShowToolTips" );
			this.chShowToolTips.Name = "chShowToolTips";
			this.chShowToolTips.UseMnemonics = true;
			this.chShowToolTips.CheckedChanged += new System.EventHandler( this.chShowToolTips_CheckedChanged );
			// 
			// cmdClose
			// 
			resources.ApplyResources( this.cmdClose, "cmdClose" );
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Click += new System.EventHandler( this.cmdClose_Click );
			// 
			// cmdKeyboard
			// 
			resources.ApplyResources( this.cmdKeyboard, "cmdKeyboard" );
			this.cmdKeyboard.Name = "cmdKeyboard";
			this.cmdKeyboard.Click += new System.EventHandler( this.cmdKeyboard_Click );
			// 
			// lblForSizingMinWidthWhenUsingLargeFonts
			// 
			this.lblForSizingMinWidthWhenUsingLargeFonts.BackColorInternal = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.lblForSizingMinWidthWhenUsingLargeFonts, "lblForSizingMinWidthWhenUsingLargeFonts" );
			this.lblForSizingMinWidthWhenUsingLargeFonts.Name = "lblForSizingMinWidthWhenUsingLargeFonts";
			// 
			// lblForSizingMinHeightWhenUsingLargeFonts
			// 
			this.lblForSizingMinHeightWhenUsingLargeFonts.BackColorInternal = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.lblForSizingMinHeightWhenUsingLargeFonts, "lblForSizingMinHeightWhenUsingLargeFonts" );
			this.lblForSizingMinHeightWhenUsingLargeFonts.Name = "lblForSizingMinHeightWhenUsingLargeFonts";
			// 
			// lblInheritedToolbarWarning
			// 
			resources.ApplyResources( this.lblInheritedToolbarWarning, "lblInheritedToolbarWarning" );
			resources.ApplyResources( appearance17, "appearance17" );
			this.lblInheritedToolbarWarning.Appearance = appearance17;
			this.lblInheritedToolbarWarning.BackColorInternal = System.Drawing.Color.Transparent;
			this.lblInheritedToolbarWarning.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.lblInheritedToolbarWarning.Name = "lblInheritedToolbarWarning";
			// 
			// tabMain
			// 
			resources.ApplyResources( this.tabMain, "tabMain" );
			this.tabMain.Controls.Add( this.ultraTabSharedControlsPage1 );
			this.tabMain.Controls.Add( this.ultraTabPageControl1 );
			this.tabMain.Controls.Add( this.ultraTabPageControl2 );
			this.tabMain.Controls.Add( this.ultraTabPageControl3 );
			this.tabMain.Controls.Add( this.ultraTabPageControl4 );
			this.tabMain.Name = "tabMain";
			this.tabMain.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.tabMain.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.PropertyPage;
			this.tabMain.TabOrientation = Infragistics.Win.UltraWinTabs.TabOrientation.TopLeft;
			ultraTab3.Key = "Toolbars";
			ultraTab3.TabPage = this.ultraTabPageControl1;
			resources.ApplyResources( ultraTab3, "ultraTab3" );
			ultraTab3.ForceApplyResources = "";
			ultraTab4.Key = "Commands";
			ultraTab4.TabPage = this.ultraTabPageControl2;
			resources.ApplyResources( ultraTab4, "ultraTab4" );
			ultraTab4.ForceApplyResources = "";
			ultraTab5.Key = "Tools";
			ultraTab5.TabPage = this.ultraTabPageControl3;
			resources.ApplyResources( ultraTab5, "ultraTab5" );
			ultraTab5.ForceApplyResources = "";
			ultraTab6.Key = "Options";
			ultraTab6.TabPage = this.ultraTabPageControl4;
			resources.ApplyResources( ultraTab6, "ultraTab6" );
			ultraTab6.ForceApplyResources = "";
			this.tabMain.Tabs.AddRange( new Infragistics.Win.UltraWinTabControl.UltraTab[] {
				ultraTab3,
				ultraTab4,
				ultraTab5,
				ultraTab6} );
			this.tabMain.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler( this.tabMain_SelectedTabChanged );
			// 
			// ultraTabSharedControlsPage1
			// 
			resources.ApplyResources( this.ultraTabSharedControlsPage1, "ultraTabSharedControlsPage1" );
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			// 
			// backgroundPanel
			// 
			this.backgroundPanel.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
			this.backgroundPanel.Controls.Add( this.tabMain );
			this.backgroundPanel.Controls.Add( this.cmdClose );
			this.backgroundPanel.Controls.Add( this.cmdKeyboard );
			this.backgroundPanel.Controls.Add( this.lblInheritedToolbarWarning );
			resources.ApplyResources( this.backgroundPanel, "backgroundPanel" );
			this.backgroundPanel.Name = "backgroundPanel";
			// 
			// ultraTouchProvider1
			// 
			this.ultraTouchProvider1.ContainingControl = this;
			this.ultraTouchProvider1.Enabled = false;
			// 
			// contextMenuImport
			// 
			this.contextMenuImport.MenuItems.AddRange( new System.Windows.Forms.MenuItem[] {
				this.mnuImportMenus,
				this.mnuImportToolbars} );
			this.contextMenuImport.Popup += new System.EventHandler( this.contextMenuImport_Popup );
			// 
			// mnuImportMenus
			// 
			this.mnuImportMenus.Index = 0;
			resources.ApplyResources( this.mnuImportMenus, "mnuImportMenus" );
			this.mnuImportMenus.Click += new System.EventHandler( this.mnuImportMenus_Click );
			// 
			// mnuImportToolbars
			// 
			this.mnuImportToolbars.Index = 1;
			resources.ApplyResources( this.mnuImportToolbars, "mnuImportToolbars" );
			this.mnuImportToolbars.Click += new System.EventHandler( this.mnuImportToolbars_Click );
			// 
			// inboxControlStyler1
			// 
			this.inboxControlStyler1.ApplyAppStyling = Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.Never;
			// 
			// CustomizeDialog
			// 
			this.AcceptButton = this.cmdClose;
			resources.ApplyResources( this, "$this" );
			this.CancelButton = this.cmdClose;
			this.Controls.Add( this.lblForSizingMinHeightWhenUsingLargeFonts );
			this.Controls.Add( this.lblForSizingMinWidthWhenUsingLargeFonts );
			this.Controls.Add( this.backgroundPanel );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CustomizeDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.inboxControlStyler1.SetStyleSettings( this, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( Infragistics.Win.DefaultableBoolean.Default ) );
			this.Closed += new System.EventHandler( this.CustomizeDialog_Closed );
			this.Load += new System.EventHandler( this.CustomizeDialog_Load );
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.CustomizeDialog_KeyPress );
			this.MouseDown += new System.Windows.Forms.MouseEventHandler( this.CustomizeDialog_MouseDown );
			this.MouseMove += new System.Windows.Forms.MouseEventHandler( this.CustomizeDialog_MouseMove );
			this.MouseUp += new System.Windows.Forms.MouseEventHandler( this.CustomizeDialog_MouseUp );
			this.ultraTabPageControl5.ResumeLayout( false );
			this.pnlBasicProps.ResumeLayout( false );
			this.pnlBasicPropsInner.ResumeLayout( false );
			this.pnlBasicPropsInner.PerformLayout( );
			((System.ComponentModel.ISupportInitialize)( this.opSmallImages )).EndInit( );
			((System.ComponentModel.ISupportInitialize)( this.chEnabled )).EndInit( );
			((System.ComponentModel.ISupportInitialize)( this.coCategory )).EndInit( );
			((System.ComponentModel.ISupportInitialize)( this.coShortcut )).EndInit( );
			((System.ComponentModel.ISupportInitialize)( this.chVisible )).EndInit( );
			this.pnlSmallImages.ResumeLayout( false );
			this.pnlLargeImages.ResumeLayout( false );
			((System.ComponentModel.ISupportInitialize)( this.opLargeImages )).EndInit( );
			this.ultraTabPageControl6.ResumeLayout( false );
			this.ultraTabPageControl1.ResumeLayout( false );
			this.panel3.ResumeLayout( false );
			this.pnlToolbars2.ResumeLayout( false );
			this.pnlToolbars.ResumeLayout( false );
			this.ultraTabPageControl2.ResumeLayout( false );
			this.ultraTabPageControl3.ResumeLayout( false );
			this.pnlTools.ResumeLayout( false );
			this.panel2.ResumeLayout( false );
			((System.ComponentModel.ISupportInitialize)( this.tabProps )).EndInit( );
			this.tabProps.ResumeLayout( false );
			this.panel1.ResumeLayout( false );
			this.pnlCategoriesAndTools.ResumeLayout( false );
			this.pnlCategoriesAndTools.PerformLayout( );
			((System.ComponentModel.ISupportInitialize)( this.coCategories )).EndInit( );
			this.ultraTabPageControl4.ResumeLayout( false );
			this.ultraTabPageControl4.PerformLayout( );
			this.flowLayoutPanel1.ResumeLayout( false );
			this.flowLayoutPanel1.PerformLayout( );
			((System.ComponentModel.ISupportInitialize)( this.coMenuAnimations )).EndInit( );
			((System.ComponentModel.ISupportInitialize)( this.chShowShortcutKeys )).EndInit( );
			((System.ComponentModel.ISupportInitialize)( this.chAlwaysShowFullMenus )).EndInit( );
			((System.ComponentModel.ISupportInitialize)( this.chFontNamesInFont )).EndInit( );
			((System.ComponentModel.ISupportInitialize)( this.grpOther )).EndInit( );
			((System.ComponentModel.ISupportInitialize)( this.grpPersonalized )).EndInit( );
			((System.ComponentModel.ISupportInitialize)( this.spinFloatingToolbarFadeDelay )).EndInit( );
			((System.ComponentModel.ISupportInitialize)( this.chShowFullMenusAfterShortDelay )).EndInit( );
			((System.ComponentModel.ISupportInitialize)( this.chLargeIconsOnToolbars )).EndInit( );
			((System.ComponentModel.ISupportInitialize)( this.chLargeIconsOnMenus )).EndInit( );
			((System.ComponentModel.ISupportInitialize)( this.chShowToolTips )).EndInit( );
			((System.ComponentModel.ISupportInitialize)( this.tabMain )).EndInit( );
			this.tabMain.ResumeLayout( false );
			((System.ComponentModel.ISupportInitialize)( this.backgroundPanel )).EndInit( );
			this.backgroundPanel.ResumeLayout( false );
			((System.ComponentModel.ISupportInitialize)( this.ultraTouchProvider1 )).EndInit( );
			((System.ComponentModel.ISupportInitialize)( this.inboxControlStyler1 )).EndInit( );
			this.ResumeLayout( false );
		}

		#endregion InitializeComponent
		
		#region Functions

		#region OnLoad

		/// <summary>
		/// Overridden. Raises the Load event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnLoad( EventArgs e )
		{
			// The app styling has to be applied right when the dialog gets loaded and not lazily
			// since the dialog relies on the controls being inside the main inbox styling hierarchy.
			// 
			inboxControlStyler1.ApplyAppStyling
				= this.useAppStyling ? AppStyling.Runtime.ApplyAppStyling.Always : AppStyling.Runtime.ApplyAppStyling.Never;

			// The styler defaults are set before base.OnLoad, so the Load handler and the controls
			// it fills already get the chosen style set and library.
			this.inboxControlStyler1.DefaultStyleSetName = this.StyleSetName;
			this.inboxControlStyler1.DefaultStyleLibraryName = this.StyleLibraryName;

			// Raises Load, which runs CustomizeDialog_Load; everything below happens after the
			// lists are filled and the size is restored.
			base.OnLoad( e );

			// Set the style library and style set anyways since we don't want the inbox
			// styler to overwrite them (since it uses attributes wrappers to retrieve the
			// stylelinrary and stylesets from the control).
			//
			AppStyling.StyleUtilities.SynchronizeComponentRoleSettingsOnChildren( this, useAppStyling, this.StyleSetName, true, styleLibraryName );

			// Each group box is cut down to the height of its header element, so only the header
			// line shows; if the header element is not found, the height is left alone.
			Misc.GroupBoxHeaderUIElement groupBoxHeaderUIElement = this.grpOther.UIElement.GetDescendant( typeof( Misc.GroupBoxHeaderUIElement ) ) as Misc.GroupBoxHeaderUIElement;
			if ( null != groupBoxHeaderUIElement )
				this.grpOther.Height = groupBoxHeaderUIElement.Rect.Height;

			groupBoxHeaderUIElement = this.grpPersonalized.UIElement.GetDescendant( typeof( Misc.GroupBoxHeaderUIElement ) ) as Misc.GroupBoxHeaderUIElement;
			if ( null != groupBoxHeaderUIElement )
				this.grpPersonalized.Height = groupBoxHeaderUIElement.Rect.Height;	
		}

		#endregion OnLoad

		#region spinFloatingToolbarFadeDelay_EditorSpinButtonClick
		
		/// <summary>
		/// Steps the fade delay by 100 in either direction with its own clamping. Example with the
		/// default max of int.MaxValue: 950 up gives 1050; 9999950 up gives 10000050, which is more
		/// than seven digits, so the mask is widened to nine digits first. Down from 60 gives 0,
		/// and down from 250 gives 150. Values that are not IConvertible are treated as 0.
		/// </summary>
		private void spinFloatingToolbarFadeDelay_EditorSpinButtonClick( object sender, SpinButtonClickEventArgs e )
		{
			object val = this.spinFloatingToolbarFadeDelay.Value;
			object valMax = this.spinFloatingToolbarFadeDelay.MaxValue;

			int value = 0;
			if ( val is IConvertible )
				value = Convert.ToInt32( val );

			int max = 0;
			if ( valMax is IConvertible )
				max = Convert.ToInt32( valMax );

			if ( e.ButtonType == Infragistics.Win.UltraWinEditors.SpinButtonItem.NextItem )
			{
				// When the step would pass the maximum, the value is set to the maximum and the
				// method returns without stepping.
				if ( value + 100 > max )
				{
					this.spinFloatingToolbarFadeDelay.Value = max;
					return;
				}
				else if ( value + 100 > 9999999 )
					this.spinFloatingToolbarFadeDelay.MaskInput = "nnnnnnnnn";

				this.spinFloatingToolbarFadeDelay.Value = value + 100;
			}
			else if ( e.ButtonType == Infragistics.Win.UltraWinEditors.SpinButtonItem.PreviousItem )
			{
				if ( value < 100 )
					this.spinFloatingToolbarFadeDelay.Value = 0;
				else
					this.spinFloatingToolbarFadeDelay.Value = value - 100;
			}
		}
		
		#endregion
		
		#region CustomizeDialog_Load
		
		/// <summary>
		/// Load handler, run from inside base.OnLoad. It restores list selection modes, adds the
		/// popup designer tab, fills every field, then hides what the mode does not use: design
		/// mode drops the Commands tab, and run mode drops the Tools tab and the toolbar property
		/// grid. Afterwards it selects the first tab, applies the saved registry settings and, when
		/// IsFullTrust is false, raises the minimum size.
		/// </summary>
		private void CustomizeDialog_Load( object sender, System.EventArgs e )
		{
			this.SuspendLayout( );

			// intialize the listbox colors...
			this.ResetListboxSelectionModes( false );

			// Must run before InitDialogFields and the tab removal below; it creates the designer
			// page that receives tools from ToolCustomizer.
			this.CreatePopupMenuDesignerTab( );

			this.InitDialogFields( );

			if ( designMode )
			{			
				// Removing a tab shifts later tab indexes; Toolbars stays at index 0, which
				// tabMain_SelectedTabChanged relies on.
				this.tabMain.Tabs.Remove( this.tabMain.Tabs["Commands"] );
				
				this.spToolbars.Visible = true;
				this.pgToolbars.Visible = true;
				// Widens the starting width by 30 percent, for example 500 becomes 650; saved
				// registry sizes applied later in this handler replace it.
				this.Width = (int)( this.Width * 1.3 );

				this.lstTools.Resize += new System.EventHandler(this.OnToolListResized);
				
				// Import is offered only when the manager reports a main menu or toolbar controls
				// on its form; contextMenuImport_Popup checks each item again.
				this.cmdImport.Enabled = 
					null != this.toolbarsManager.FormMainMenu 
					|| null != this.toolbarsManager.FormToolbarControls;
				
				this.cmdLoadSave.Visible = true;
				// Load/Save is disabled for an inherited manager.
				if ( this.toolbarsManager.IsInherited )
					this.cmdLoadSave.Enabled = false;
				else
					this.cmdLoadSave.Enabled = true;
				
				this.cmdKeyboard.Visible = false;

				// The reset buttons on the toolbar are not available at design time.
				//
				this.cmdResetToolbar.Visible = false;
				this.mnuResetToolbar.Visible = false;
			}
			else
			{
				// Run mode: without the property grid, the toolbar check list fills its whole
				// panel.
				this.tabMain.Tabs.Remove( this.tabMain.Tabs["Tools"] );
				this.spToolbars.Visible = false;
				this.pgToolbars.Visible = false;
				this.lstToolbars.Dock = DockStyle.Fill;
				
				cmdResetUsageData.Enabled = true;

				this.cmdImport.Visible = false;
				this.cmdLoadSave.Visible = false;

				// When MSColors is set, the label and Description button are hidden, Modify
				// Selection moves into the label's place, and Rearrange Commands sits 12 pixels to
				// its right.
				if ( null != this.toolbarsManager.MSColors )
				{
					this.lblSelectedCommand.Visible = false;
					this.cmdCommandDescription.Visible = false;

					this.cmdModifySelection.Location = this.lblSelectedCommand.Location;
					this.cmdRearrangeCommands.Location = new Point( this.cmdModifySelection.Location.X + this.cmdModifySelection.Width + 12, 
						this.cmdModifySelection.Location.Y );

					this.cmdRearrangeCommands.Visible = true;
					
				}
			}

			// select the first tab in the main tab control
			this.tabMain.SelectedTab = this.tabMain.Tabs[0];

			// apply the size and position settings
			this.ApplySettingsFromRegistry( );

			// If the dialog is being displayed in Internet Explorer, the dialog seems to 
			// have an arbitrary minimum size. So make sure our minimum size is still our min
			// size, and if not grow it.
			// 
			if ( !this.IsFullTrust )
			{
				// Detect that our requested minimum size was preserved.
				if ( this.lblForSizingMinWidthWhenUsingLargeFonts.Left > this.MinimumSize.Width )
					this.MinimumSize = new Size( this.lblForSizingMinWidthWhenUsingLargeFonts.Left, 
						this.MinimumSize.Height );
				// Each minimum dimension only grows: it is raised to the label position when that
				// is larger and otherwise left as the constructor set it.
				if ( this.lblForSizingMinHeightWhenUsingLargeFonts.Top > this.MinimumSize.Height )
					this.MinimumSize = new Size( this.MinimumSize.Width, 
						this.lblForSizingMinHeightWhenUsingLargeFonts.Top );
			}

			this.ResumeLayout( );

			// Places the animation combo 4 pixels past the label once AutoSize has fixed the
			// label's width.
			this.label7.AutoSize = true;
			this.coMenuAnimations.Location = new Point( this.label7.Right + 4, this.coMenuAnimations.Top );

			// Added below to overcome the focus issue.
			//
			if ( !this.designMode )
				this.cmdKeyboard.Refresh( );
			cmdClose.Refresh( );
		}


		#endregion CustomizeDialog_Load

		#region cmdClose_Click
		
		/// <summary>
		/// Closing is refused while the manager is dragging or resizing a tool, so a click that
		/// lands on Close mid-drag does nothing.
		/// </summary>
		private void cmdClose_Click( object sender, System.EventArgs e )
		{
			// Don't close the Customize dialog while we are dragging a tool.
			// 
			if ( null != this.toolbarsManager.ToolBeingDragged 
				|| null != this.toolbarsManager.ToolBeingResized )
				return;

			this.Close( );
		}
		
		#endregion

		#region cmdNewToolbar_Click
		
		/// <summary>
		/// Shows the new-toolbar dialog modally through the ShowDialog helper and, on OK, rebuilds
		/// the toolbar list with the new toolbar selected.
		/// </summary>
		private void cmdNewToolbar_Click( object sender, System.EventArgs e )
		{
			CustomizeDialogNewToolbar dlg = new CustomizeDialogNewToolbar( this.toolbarsManager );
			this.ShowDialog( dlg );
			if( dlg.DialogResult == DialogResult.OK )
			{
				this.InitToolbarList( dlg.NewToolbar );
			}
			dlg.Dispose( );
		}

		#endregion

		#region lstToolbars_ItemCheck
		
		/// <summary>
		/// Turns a check change into a toolbar visibility change. Unchecking a visible toolbar
		/// whose settings forbid hiding flips the new value back to Checked. Any other change goes
		/// through VerifyCanBeModified; if that or the set throws, the check reverts to its current
		/// value, so the list never shows a state the toolbar did not take.
		/// </summary>
		private void lstToolbars_ItemCheck( object sender, System.Windows.Forms.ItemCheckEventArgs e )
		{
			if ( this.loadingToolbarList )
				return;

			ToolbarListWrapper wrapper = this.lstToolbars.Items[e.Index] as ToolbarListWrapper;
			if ( null != wrapper )
			{
				if ( e.NewValue == CheckState.Unchecked )
				{
					// Call SettingsResolved.AllowHidingResolved to figure out if the toolbar
					// can be hidden.
					//
					if ( wrapper.Toolbar.VisibleResolved && ! wrapper.Toolbar.SettingsResolved.AllowHidingResolved )
						e.NewValue = CheckState.Checked;
					else
					{
						// Set around the change so the Visible notification it raises is ignored
						// in OnSubObjectPropChanged instead of rewriting the checked state.
						this.ignoreToolbarVisiblePropChange = true;

						try
						{
							wrapper.Toolbar.VerifyCanBeModified( );
							wrapper.Toolbar.InternalSetVisible( e.NewValue == CheckState.Checked, false );
						}
						catch
						{
							e.NewValue = e.CurrentValue;
						}

						this.ignoreToolbarVisiblePropChange = false;
					}
				}
				else
				{
					this.ignoreToolbarVisiblePropChange = true;
					
					try
					{
						wrapper.Toolbar.VerifyCanBeModified( );
						wrapper.Toolbar.InternalSetVisible( e.NewValue == CheckState.Checked, false );
					}
					catch
					{
						e.NewValue = e.CurrentValue;
					}

					this.ignoreToolbarVisiblePropChange = false;
				}
			}
		}

		#endregion

		#region cmdNewTool_Click
		
		/// <summary>
		/// Pre-fills the new tool's category only when the tools combo has a user-defined category
		/// selected; built-in entries such as All Commands leave it empty.
		/// </summary>
		private void cmdNewTool_Click( object sender, System.EventArgs e )
		{
			string category = string.Empty;
			if ( this.coCategories.SelectedIndex > -1 )
			{
				CategoryWrapper wrapper = this.coCategories.Items[this.coCategories.SelectedIndex].DataValue as CategoryWrapper;
				if ( null != wrapper && wrapper.Type == CategoryType.UserDefined )
					category = wrapper.Text;
			}

			CustomizeDialogNewTool dlg = new CustomizeDialogNewTool( this.toolbarsManager, this.ToolCustomizer, category );
			this.ShowDialog( dlg );
			dlg.Dispose( );
		}
		
		#endregion

		#region lstTools_SelectedIndexChanged
		
		/// <summary>
		/// Resets the property panels, then reloads them for the new selection; delete is offered
		/// only for a selected tool that is not inherited.
		/// </summary>
		private void lstTools_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			this.OnToolDeselected( );

			if ( null != this.SelectedTool )
			{
				this.OnToolSelected( );
				if ( this.SelectedTool.InheritedResolved )
				{
					this.cmdDeleteTool.Enabled = false;
					this.mnuDeleteTool.Enabled = false;
				}
				else
				{
					this.cmdDeleteTool.Enabled = true;
					this.mnuDeleteTool.Enabled = true;
				}
			}
			else
			{
				this.cmdDeleteTool.Enabled = false;
				this.mnuDeleteTool.Enabled = false;
			}
		}
		
		#endregion

		#region coCategories_SelectionChanged
		
		/// <summary>
		/// Every category change rebuilds the tools list and selects its first entry.
		/// </summary>
		private void coCategories_SelectionChanged( object sender, System.EventArgs e )
		{
			this.ReloadToolsList( null, true );
		}
		
		#endregion

		#region cmdDeleteToolbar_Click

		/// <summary>
		/// Asks for confirmation, removes the toolbar from the manager and the list, then keeps a
		/// selection: the item that moved into the old index or, failing that, the new last item.
		/// Example: deleting index 2 with 3 items left selects index 2; with 2 items left it
		/// selects index 1; with none left nothing is selected.
		/// </summary>
		private void cmdDeleteToolbar_Click( object sender, System.EventArgs e )
		{
			if ( this.lstToolbars.SelectedIndex < 0 )
			{
				cmdDeleteToolbar.Enabled = false;
				return;
			}

			ToolbarListWrapper wrapper = this.lstToolbars.Items[this.lstToolbars.SelectedIndex] as ToolbarListWrapper;
			if ( null == wrapper )
			{
				cmdDeleteToolbar.Enabled = false;
				return;
			}
			
			string message = SR.GetString( "CustomizeConfirmToolbarDelete",this.lstToolbars.Items[this.lstToolbars.SelectedIndex].ToString() );

			DialogResult result = UltraMessageBoxManager.Show( this, message, SR.GetString( "CustomizeConfirmToolbarDeleteTitle"),
				MessageBoxButtons.OKCancel, MessageBoxIcon.Question );

			if ( result == DialogResult.OK )
			{
				this.toolbarsManager.Toolbars.Remove( wrapper.Toolbar );
				// Read before RemoveAt, because removing the item changes SelectedIndex.
				int priorIndex = this.lstToolbars.SelectedIndex;
				this.lstToolbars.Items.RemoveAt( this.lstToolbars.SelectedIndex );

				// select an entry
				if ( priorIndex + 1 <= this.lstToolbars.Items.Count )
					this.lstToolbars.SelectedIndex = priorIndex;
				else if ( this.lstToolbars.Items.Count > 0 )
					this.lstToolbars.SelectedIndex = this.lstToolbars.Items.Count - 1;
			}
		}

		#endregion

		#region lstToolbars_SelectedIndexChanged
		
		/// <summary>
		/// Sets which toolbar commands are available for the selected entry. In design mode
		/// inherited toolbars cannot be deleted or renamed and show the warning label; in run mode
		/// stock toolbars cannot, and reset is always allowed. The context menu items copy the
		/// button states at the end.
		/// </summary>
		private void lstToolbars_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			this.lblInheritedToolbarWarning.Visible = false;

			if ( this.lstToolbars.SelectedIndex < 0 )
			{
				this.cmdDeleteToolbar.Enabled 
					= this.cmdRenameToolbar.Enabled 
					= this.cmdResetToolbar.Enabled 
					= false;

				this.mnuDeleteToolbar.Enabled 
					= this.mnuRenameToolbar.Enabled 
					= this.mnuResetToolbar.Enabled 
					= false;

				return;
			}

			ToolbarListWrapper wrapper = this.lstToolbars.Items[this.lstToolbars.SelectedIndex] as ToolbarListWrapper;
			if ( null == wrapper )
			{
				this.cmdDeleteToolbar.Enabled 
					= this.cmdRenameToolbar.Enabled 
					= this.cmdResetToolbar.Enabled 
					= false;

				this.mnuDeleteToolbar.Enabled 
					= this.mnuRenameToolbar.Enabled 
					= this.mnuResetToolbar.Enabled 
					= false;

				return;
			}

			// Inheritance support
			//
			if ( designMode )
			{
				if ( wrapper.Toolbar.Inherited )
				{
					this.cmdDeleteToolbar.Enabled = false;
					this.cmdRenameToolbar.Enabled = false;
					this.lblInheritedToolbarWarning.Visible = true;
				}
				else
				{
					this.cmdDeleteToolbar.Enabled = true;
					this.cmdRenameToolbar.Enabled = true;
				}
			}
			else
			{
				// Reset is not touched in design mode; CustomizeDialog_Load hides it there.
				this.cmdDeleteToolbar.Enabled = false == wrapper.Toolbar.IsStockToolbar;
				this.cmdRenameToolbar.Enabled = false == wrapper.Toolbar.IsStockToolbar;
				this.cmdResetToolbar.Enabled = true;
			}

			if ( designMode )
			{
				// Moves the property-change subscription from the toolbar previously shown in the
				// grid to the new one, so only one toolbar notifies the dialog at a time.
				if ( null != this.pgToolbars.SelectedObject )
					((Infragistics.Win.UltraWinToolbars.UltraToolbar)this.pgToolbars.SelectedObject).SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				this.pgToolbars.SelectedObject = wrapper.Toolbar;
				wrapper.Toolbar.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			this.mnuDeleteToolbar.Enabled = this.cmdDeleteToolbar.Enabled;
			this.mnuRenameToolbar.Enabled = this.cmdRenameToolbar.Enabled;
			this.mnuResetToolbar.Enabled = this.cmdResetToolbar.Enabled;
		}

		#endregion

		#region cmdRenameToolbar_Click
		
		/// <summary>
		/// Renames through a modal dialog and, on OK, rebuilds the list so the entry shows the new
		/// name, keeping that toolbar selected.
		/// </summary>
		private void cmdRenameToolbar_Click( object sender, System.EventArgs e )
		{
			if ( this.lstToolbars.SelectedIndex < 0 )
			{
				this.cmdRenameToolbar.Enabled = false;
				return;
			}

			ToolbarListWrapper wrapper = this.lstToolbars.Items[this.lstToolbars.SelectedIndex] as ToolbarListWrapper;
			if ( null == wrapper )
			{
				this.cmdRenameToolbar.Enabled = false;
				return;
			}
			
			CustomizeDialogRenameToolbar dlg = new CustomizeDialogRenameToolbar( this.toolbarsManager, wrapper.Toolbar );
			this.ShowDialog( dlg );
			if( dlg.DialogResult == DialogResult.OK )
			{
				this.InitToolbarList( wrapper.Toolbar );
			}
			dlg.Dispose( );
		}
		
		#endregion

		#region cmdDeleteTool_Click
		
		private void cmdDeleteTool_Click( object sender, System.EventArgs e )
		{
			this.DeleteTool( );
		}
		
		#endregion

		#region cmdResetToolbar_Click
		
		/// <summary>
		/// After confirmation, restores the selected toolbar's state with ResetState; the list is
		/// not rebuilt here.
		/// </summary>
		private void cmdResetToolbar_Click( object sender, System.EventArgs e )
		{
			if ( this.lstToolbars.SelectedIndex < 0 )
			{
				this.cmdResetToolbar.Enabled = false;
				return;
			}
			
			ToolbarListWrapper wrapper = this.lstToolbars.Items[this.lstToolbars.SelectedIndex] as ToolbarListWrapper;
			if ( null == wrapper )
			{
				this.cmdResetToolbar.Enabled = false;
				return;
			}

			string message = SR.GetString( "CustomizeConfirmToolbarReset", this.lstToolbars.Items[this.lstToolbars.SelectedIndex].ToString() );
			DialogResult result = UltraMessageBoxManager.Show(  this, message, 
				SR.GetString("CustomizeConfirmToolbarResetTitle"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question );

			if ( result == DialogResult.OK )
			{
				wrapper.Toolbar.ResetState( );
			}
		}
		
		#endregion

		#region cmdKeyboard_Click
		
		/// <summary>
		/// The keyboard dialog gets the mode and ExcludedShortcuts, which may be null if never set.
		/// </summary>
		private void cmdKeyboard_Click( object sender, System.EventArgs e )
		{
			CustomizeDialogKeyboard dlg = new CustomizeDialogKeyboard( this.toolbarsManager, this.designMode, this.ExcludedShortcuts );
			
			this.ShowDialog( dlg );
			dlg.Dispose( );
		}
		
		#endregion

		#region cmdCommandDescription_Click
		
		/// <summary>
		/// Shows a modeless description popup. A selection in the commands list takes precedence;
		/// its popup is centered on the mouse horizontally and placed 10 pixels below it. Otherwise
		/// the run-mode customize tool is used, at the point recorded when it was picked. With
		/// neither, nothing is shown.
		/// </summary>
		private void cmdCommandDescription_Click( object sender, System.EventArgs e )
		{
			DescriptionToolTipDialog dlg = null;
			if ( this.lstCommands.SelectedIndex > -1 )
			{
				ToolWrapper wrapper = this.lstCommands.Items[this.lstCommands.SelectedIndex] as ToolWrapper;
				if ( null != wrapper )
				{
					dlg = new DescriptionToolTipDialog( wrapper.Tool.CaptionResolved, wrapper.Tool.CustomizerDescriptionResolved );
					dlg.Location = new Point( Control.MousePosition.X - dlg.Size.Width / 2, Control.MousePosition.Y + 10 );
				}
				else
					return;
			}
			else if ( this.selectedCustomizeTool != null )
			{
				dlg = new DescriptionToolTipDialog( this.selectedCustomizeTool.CaptionResolved,
					this.selectedCustomizeTool.CustomizerDescriptionResolved );
				dlg.Location = this.selectedCustomizeToolPoint;
			}
			else
				return;

			dlg.Show( );
		}
		
		#endregion

		#region cmdModifySelection_Click
		
		/// <summary>
		/// Opens the tool context menu just below the button, using the button's screen rectangle
		/// as the exclusion area; DisplayToolContextMenu returns at once if no customize tool is
		/// selected.
		/// </summary>
		private void cmdModifySelection_Click( object sender, System.EventArgs e )
		{
			// display a context menu for the selected toolbar
			Point loc = this.cmdModifySelection.PointToScreen( new Point(0, this.cmdModifySelection.Height ) );
			Rectangle exclusionRect = this.cmdModifySelection.RectangleToScreen( this.cmdModifySelection.ClientRectangle );
			this.DisplayToolContextMenu( this.selectedCustomizeTool, loc, exclusionRect, DropDownPosition.BelowExclusionRect );
		}
		
		#endregion

		#region cmdResetUsageData_Click
		
		/// <summary>
		/// Run mode only. After a Yes, it raises the cancelable BeforeComponentReset event; unless
		/// canceled, it resets the click count of every instance of every tool and then raises
		/// AfterComponentReset.
		/// </summary>
		private void cmdResetUsageData_Click( object sender, System.EventArgs e )
		{
			// Only invoke the reset when the toolbars manager is in run mode.
			//
			if ( ! this.designMode )
			{
				DialogResult result = UltraMessageBoxManager.Show( this,
					SR.GetString( "CustomizeConfirmResetUsageData" ),
					SR.GetString( "CustomizeConfirmResetUsageDataTitle" ),
					MessageBoxButtons.YesNo, MessageBoxIcon.Question );

				if ( result == DialogResult.Yes )
				{
					System.ComponentModel.CancelEventArgs cancelArgs = new System.ComponentModel.CancelEventArgs( );
					this.toolbarsManager.FireEvent( ToolbarEventIds.BeforeComponentReset, cancelArgs );
					if ( cancelArgs.Cancel )
						return;
					
					// Click counts are kept per instance, so each tool's shared instance list is
					// walked, not only the root tool.
					foreach ( ToolBase tool in this.toolbarsManager.Tools )
					{
						foreach ( ToolBase instance in tool.SharedProps.ToolInstances )
						{
							instance.ResetClickCount( );
						}
					}

					this.toolbarsManager.FireEvent( ToolbarEventIds.AfterComponentReset, EventArgs.Empty );
				}
			}
		}
		#endregion

		#region chAlwaysShowFullMenus_CheckedChanged
		
		private void chAlwaysShowFullMenus_CheckedChanged( object sender, System.EventArgs e )
		{
			// Writes only when the check differs from the resolved value, so setting the box from
			// InitOptionsTabFields to the current value does not turn a Default setting into an
			// explicit one.
			if ( this.toolbarsManager.AlwaysShowMenusExpandedResolved != this.chAlwaysShowFullMenus.Checked )
			{
				this.toolbarsManager.AlwaysShowMenusExpanded =
					this.chAlwaysShowFullMenus.Checked ? DefaultableBoolean.True : DefaultableBoolean.False;

				if ( this.chAlwaysShowFullMenus.Checked )
					this.chShowFullMenusAfterShortDelay.Enabled = false;
				else
					this.chShowFullMenusAfterShortDelay.Enabled = true;
			}
		}
		
		#endregion

		#region chShowFullMenusAfterShortDelay_CheckedChanged
		
		private void chShowFullMenusAfterShortDelay_CheckedChanged( object sender, System.EventArgs e )
		{
			// Stores 500 when checked and 0 when cleared; InitOptionsTabFields treats any value
			// above 0 as checked.
			this.toolbarsManager.ShowFullMenusDelay = this.chShowFullMenusAfterShortDelay.Checked ? 500 : 0;
		}
		
		#endregion

		#region chLargeIconsOnMenus_CheckedChanged

		private void chLargeIconsOnMenus_CheckedChanged( object sender, System.EventArgs e )
		{
			this.toolbarsManager.UseLargeImagesOnMenu = this.chLargeIconsOnMenus.Checked;
		}

		#endregion

		#region chLargeIconsOnToolbars_CheckedChanged

		private void chLargeIconsOnToolbars_CheckedChanged( object sender, System.EventArgs e )
		{
			this.toolbarsManager.UseLargeImagesOnToolbar = this.chLargeIconsOnToolbars.Checked;
		}

		#endregion

		#region chShowToolTips_CheckedChanged
		
		private void chShowToolTips_CheckedChanged( object sender, System.EventArgs e )
		{
			this.toolbarsManager.ShowToolTips = this.chShowToolTips.Checked;
			// Shortcut keys in tips are only meaningful with tips on, so that box follows this
			// one's state.
			this.chShowShortcutKeys.Enabled = this.chShowToolTips.Checked;
		}
		
		#endregion

		#region chShowShortcutKeys_CheckedChanged
		
		private void chShowShortcutKeys_CheckedChanged( object sender, System.EventArgs e )
		{
			this.toolbarsManager.ShowShortcutsInToolTips = this.chShowShortcutKeys.Checked;
		}
		
		#endregion

		#region chFontNamesInFont_CheckedChanged
		
		private void chFontNamesInFont_CheckedChanged( object sender, System.EventArgs e )
		{
			this.toolbarsManager.ShowFontNamesInFont = this.chFontNamesInFont.Checked;
		}
		
		#endregion

		#region coMenuAnimations_SelectionChanged

		/// <summary>
		/// The combo index is cast straight to MenuAnimationStyle, so the item order added in
		/// InitOptionsTabFields must match the enum's values.
		/// </summary>
		private void coMenuAnimations_SelectionChanged( object sender, System.EventArgs e )
		{
			if ( this.coMenuAnimations.SelectedIndex > -1 )
				this.toolbarsManager.MenuAnimationStyle = (MenuAnimationStyle)this.coMenuAnimations.SelectedIndex;
		}

		#endregion

		#region lstCategories_SelectedIndexChanged

		/// <summary>
		/// Rebuilds the commands list for the selected category inside BeginUpdate and EndUpdate;
		/// exceptions from EndUpdate are swallowed.
		/// </summary>
		private void lstCategories_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			if ( this.lstCategories.SelectedIndex < 0 )
				return;

			try
			{
				this.lstCommands.BeginUpdate( );

				this.lstCommands.Items.Clear( );

				CategoryWrapper wrapper = this.lstCategories.Items[this.lstCategories.SelectedIndex] as CategoryWrapper;
				if ( null != wrapper )
					DesignerUtilities.LoadToolsList( this.toolbarsManager, this.lstCommands, wrapper, this.designMode );

			}
			finally 
			{
				try { this.lstCommands.EndUpdate( ); }
				catch {}
			}
		}

		#endregion

		#region lstCommands_MouseDown
		
		/// <summary>
		/// A left press on a selected command starts a tool drag in the manager and records this
		/// list, so CustomizeDialog_MouseUp can refresh its state when the drag ends.
		/// </summary>
		private void lstCommands_MouseDown( object sender, MouseEventArgs e )
		{
			if ( e.Button == MouseButtons.Left )
			{
				int index;
				index = this.lstCommands.SelectedIndex;
				if ( index > -1 && index < this.lstCommands.Items.Count )
				{
					ToolWrapper sel = this.lstCommands.Items[this.lstCommands.SelectedIndex] as ToolWrapper;
					if ( null != sel )
					{
						// Forward this event on to the UltraToolbarsManager
						//
						this.toolbarsManager.OnDragToolBegin( sel.Tool );

						this.listBoxThatStartedToolDrag = this.lstCommands;
					}
				}
			}
		}
		
		#endregion

		#region lstTools_MouseDown

		/// <summary>
		/// A left press starts a drag of the selected tool; a right press first selects the item
		/// under the pointer, so the context menu acts on it.
		/// </summary>
		private void lstTools_MouseDown( object sender, MouseEventArgs e )
		{
			if ( e.Button == MouseButtons.Left )
			{
				if ( null != this.SelectedTool )
				{
					this.toolbarsManager.OnDragToolBegin( this.SelectedTool );
					this.listBoxThatStartedToolDrag = this.lstTools;
				}
			}

			if ( e.Button == MouseButtons.Right )
			{
				int index = this.lstTools.IndexFromPoint( e.X, e.Y );
				if ( index > -1 && index < this.lstTools.Items.Count )
					this.lstTools.SelectedIndex = index;
			}
		}
		

		#endregion

		#region lstToolbars_MouseDown
		
		/// <summary>
		/// A right press selects the toolbar under the pointer before the context menu opens; a
		/// press outside any item leaves the selection alone.
		/// </summary>
		private void lstToolbars_MouseDown( object sender, MouseEventArgs e )
		{
			if ( e.Button == MouseButtons.Right )
			{
				int index = this.lstToolbars.IndexFromPoint( e.X, e.Y );
				if ( index > -1 && index < this.lstToolbars.Items.Count )
					this.lstToolbars.SelectedIndex = index;
			}
		}

		#endregion

		#region lstCommands_SelectedIndexChanged

		/// <summary>
		/// In run mode, choosing a command clears the customize tool both here and in the manager,
		/// so the two selections never coexist.
		/// </summary>
		private void lstCommands_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			this.cmdCommandDescription.Enabled = this.lstCommands.SelectedIndex > -1 || null != this.selectedCustomizeTool;
			this.cmdModifySelection.Enabled = this.selectedCustomizeTool != null;

			// Also deselect the customize tool if the selection is changed in the Commands list
			// box.
			//
			if ( ! this.designMode && this.lstCommands.SelectedIndex > -1 )
			{
				this.selectedCustomizeTool = null;
				this.selectedCustomizeToolPoint = Point.Empty;
				this.toolbarsManager.ToolBeingCustomized = null;
			}
		}

		#endregion

		#region cmdImport_Click
		
		/// <summary>
		/// Opens the import menu under the button; contextMenuImport_Popup decides which items are
		/// enabled.
		/// </summary>
		private void cmdImport_Click( object sender, System.EventArgs e )
		{
			this.contextMenuImport.Show( this.cmdImport, new Point( 0, this.cmdImport.Height ) );

			if ( null != this.popupMenuDesigner )
				this.popupMenuDesigner.Reset( );
		}
		
		#endregion

		#region CustomizeDialog_MouseDown

		/// <summary>
		/// The customizer uses the dialog as its capture control, so mouse events reach this form
		/// during a drag and are forwarded while the manager holds capture.
		/// </summary>
		private void CustomizeDialog_MouseDown( object sender, MouseEventArgs e )
		{
			if ( this.toolbarsManager.CustomizeDialogHasCapture )
				this.toolbarsManager.OnCustomizeDialogMouseDown( e );
		}
		#endregion		

		#region CustomizeDialog_MouseMove

		private void CustomizeDialog_MouseMove( object sender, MouseEventArgs e )
		{
			if ( this.toolbarsManager.CustomizeDialogHasCapture )
				this.toolbarsManager.OnCustomizeDialogMouseMove( e );
		}
		#endregion		

		#region CustomizeDialog_MouseUp
		
		/// <summary>
		/// After forwarding, it re-runs the SelectedIndexChanged handler of the list that started
		/// the drag, restoring button and property states, and then clears the record.
		/// </summary>
		private void CustomizeDialog_MouseUp( object sender, MouseEventArgs e )
		{
			if ( this.toolbarsManager.CustomizeDialogHasCapture )
				this.toolbarsManager.OnCustomizeDialogMouseUp( e );

			// unselect any selected area
			if ( null != this.listBoxThatStartedToolDrag )
			{
				if ( this.listBoxThatStartedToolDrag == this.lstCommands )
					this.lstCommands_SelectedIndexChanged( this.lstCommands, EventArgs.Empty );
				else if ( this.listBoxThatStartedToolDrag == this.lstTools )
					this.lstTools_SelectedIndexChanged( this.lstTools, EventArgs.Empty );

				this.listBoxThatStartedToolDrag = null;
			}			
		}
		#endregion		

		#region CustomizeDialog_Closed
		
		/// <summary>
		/// Saves position and size, records the list selection modes, then sets every list to
		/// SelectionMode.None; CustomizeDialog_Load restores the recorded modes if the dialog is
		/// loaded again.
		/// </summary>
		private void CustomizeDialog_Closed( object sender, System.EventArgs e )
		{
			this.SaveSettingsToRegistry( );
			this.StoreListboxSelectionModes( );
			this.ResetListboxSelectionModes( true );
		}
		
		#endregion

		#region textbox_OnEnter/txtCaption_Leave/txtKey_Leave
		
		/// <summary>
		/// Clearing AcceptButton lets Enter reach CustomizeDialog_KeyPress to commit the caption
		/// instead of clicking Close; Leave restores it.
		/// </summary>
		private void txtCaption_Enter( object sender, System.EventArgs e )
		{
			this.AcceptButton = null;
			this.activeEditType = ActiveEditType.Caption;
		}
		/// <summary>
		/// Commits only if the caption editor is still the active edit; UpdateSelectedToolCaption
		/// clears the active type, so a later Leave after Enter already committed does nothing.
		/// </summary>
		private void txtCaption_Leave( object sender, System.EventArgs e )
		{
			this.AcceptButton = this.cmdClose;
			this.UpdateSelectedToolCaption( );
		}
		private void txtKey_Enter( object sender, System.EventArgs e )
		{
			this.AcceptButton = null;
			this.activeEditType = ActiveEditType.Key;
		}
		private void txtKey_Leave( object sender, System.EventArgs e )
		{
			this.AcceptButton = this.cmdClose;
			this.UpdateSelectedToolKey( );
		}
		/// <summary>
		/// AcceptButton is left in place for the shortcut combo, since each selection change
		/// commits at once.
		/// </summary>
		private void coShortcut_Enter( object sender, System.EventArgs e )
		{
			this.activeEditType = ActiveEditType.Shortcut;
		}
		/// <summary>
		/// Leaving commits the shortcut and clears the active edit type.
		/// </summary>
		private void coShortcut_Leave( object sender, System.EventArgs e )
		{
			this.UpdateSelectedToolShortcut( true );
		}
		private void coCategory_Enter( object sender, System.EventArgs e )
		{
			this.AcceptButton = null;
			this.activeEditType = ActiveEditType.Category;
		}
		/// <summary>
		/// Commits the typed category and clears the active edit type.
		/// </summary>
		private void coCategory_Leave( object sender, System.EventArgs e )
		{
			this.AcceptButton = this.cmdClose;
			this.UpdateSelectedToolCategory( true );
		}
		
		#endregion

		#region coCategory_SelectionChanged
		
		/// <summary>
		/// A selection commits without clearing the active type, so later typing in the same combo
		/// can still be committed on Leave. The old flag value is restored in finally, so nested
		/// calls and exceptions leave it as it was.
		/// </summary>
		private void coCategory_SelectionChanged( object sender, System.EventArgs e )
		{
			if ( this.ignoreCategoryComboIndexChanged )
				return;

			bool oldIsInCategorySelectionChanged = this.isInCategorySelectionChanged;
			this.isInCategorySelectionChanged = true;

			try
			{
				this.UpdateSelectedToolCategory( false );
			}
			finally
			{
				this.isInCategorySelectionChanged = oldIsInCategorySelectionChanged;
			}
		}
		
		#endregion

		#region coCategory_KeyPress

		/// <summary>
		/// Enter typed in the category combo commits what is typed but keeps the combo as the
		/// active edit.
		/// </summary>
		private void coCategory_KeyPress( object sender, System.Windows.Forms.KeyPressEventArgs e )
		{
			if ( e.KeyChar == '\r' )
				this.UpdateSelectedToolCategory( false );
		}

		#endregion

		#region coShortcut_SelectionChanged
		
		/// <summary>
		/// Commits only when the shortcut combo is the active edit, so selections made by
		/// SelectEntryInShortcutsList while loading a tool do not write back.
		/// </summary>
		private void coShortcut_SelectionChanged( object sender, System.EventArgs e )
		{
			this.UpdateSelectedToolShortcut( false );
		}
		
		#endregion

		#region tabProps_SelectedTabChanged
		
		/// <summary>
		/// Re-runs the tool selection so the basic page is rebuilt from the tool's current values,
		/// since the All Props page may have changed them.
		/// </summary>
		private void tabProps_SelectedTabChanged( object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e )
		{
			// fire the onselect to make sure that the uniqueproperties are
			// shows up correctly (if the user had changed the category
			// in allprops we need to recreate the basic props)
			//
			if ( null != this.SelectedTool )
				this.lstTools_SelectedIndexChanged( this.lstTools, EventArgs.Empty );

			// Scroll to the top at all times.
			// 
			this.pnlBasicProps.AutoScrollPosition = new System.Drawing.Point( 0, 0 );
		}
		
		#endregion

		#region tabMain_SelectedTabChanged
		
		/// <summary>
		/// The inherited-toolbar warning sits on the shared background panel, outside the tabs, so
		/// it is hidden when leaving Toolbars and re-evaluated on returning to index 0.
		/// </summary>
		private void tabMain_SelectedTabChanged( object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e )
		{
			// Scroll to the top at all times.
			// 
			this.pnlBasicProps.AutoScrollPosition = new System.Drawing.Point( 0, 0 );

			if ( e.Tab.Index == 0 )
			{
				this.lstToolbars_SelectedIndexChanged( this.lstToolbars, EventArgs.Empty );
			}
			else
			{
				this.lblInheritedToolbarWarning.Visible = false;
			}

			// The popup designer page is refreshed each time it is shown.
			if ( e.Tab.Key == "PopupMenuDesigner" )
				this.popupMenuDesigner.RefreshLists( );
		}	
		
		#endregion

		#region ImageSelected

		/// <summary>
		/// Writes the picked image into the selected tool's small appearance; the image controls
		/// are reinitialized for each tool in OnToolSelected.
		/// </summary>
		private void imageSelectionControl1_OnImageSelected(object sender, System.EventArgs e)
		{
			if (this.SelectedTool != null)				
			{
				this.SelectedTool.SharedProps.AppearancesSmall.Appearance.Image = this.imageSelectionControl1.SelectedImage;
			}
		}

		private void imageSelectionControl2_OnImageSelected(object sender, System.EventArgs e)
		{
			if (this.SelectedTool != null)				
			{
				this.SelectedTool.SharedProps.AppearancesLarge.Appearance.Image = this.imageSelectionControl2.SelectedImage;
			}
		}

		#endregion ImageSelected

		#region CustomizeDialog_KeyPress
		
		/// <summary>
		/// KeyPreview routes keys here first. Enter commits whichever basic editor has focus;
		/// Escape cancels a tool drag in progress. DragToolStart clears CancelButton during drags,
		/// so Escape does not also close the dialog.
		/// </summary>
		private void CustomizeDialog_KeyPress( object sender, System.Windows.Forms.KeyPressEventArgs e )
		{
			if ( e.KeyChar == '\r' )
			{
				// We need to keep the code because here
				// would also work if someone set the AcceptsReturns = true on any of our
				// combos and textboxes
				//
				if ( this.txtCaption.Focused )
					this.UpdateSelectedToolCaption( );
				else if ( this.txtKey.Focused )
					this.UpdateSelectedToolKey( );
				else if ( this.coCategory.Focused )
					this.UpdateSelectedToolCategory( false );
			}

			if ( e.KeyChar == (char)(int)Keys.Escape )
			{
				// Cancel the drag tool.
				if ( this.toolbarsManager.ToolBeingDragged != null )
				{
					this.toolbarsManager.DragToolCancelled( );
				}
			}
		}

	
		#endregion
		
		#region cmdLoadSave_Click
		
		/// <summary>
		/// A change in the manager's LoadVersion while the dialog was open means a layout was
		/// loaded, so every field is rebuilt from the manager.
		/// </summary>
		private void cmdLoadSave_Click( object sender, System.EventArgs e )
		{
			CustomizeDialogLoadSave dlg = new CustomizeDialogLoadSave( this.toolbarsManager );
			int priorVersion = toolbarsManager.LoadVersion;
			this.ShowDialog( dlg );
			if ( priorVersion != this.toolbarsManager.LoadVersion )
				this.ReinitializeDialog( );
			dlg.Dispose( );
		}
		
		#endregion

		#region mnuSortCommands_Click

		/// <summary>
		/// Turning sorting off does not restore the original order in the ListBox, so the command
		/// list is reloaded from its category.
		/// </summary>
		private void mnuSortCommands_Click( object sender, System.EventArgs e )
		{
			this.mnuSortCommands.Checked = !this.mnuSortCommands.Checked;
			
			this.lstCommands.Sorted = this.mnuSortCommands.Checked;

			if ( ! this.mnuSortCommands.Checked )
			{
				this.lstCategories_SelectedIndexChanged( this.lstCategories, EventArgs.Empty );
			}
		}

		#endregion

		#region mnuSortTools_Click
		
		/// <summary>
		/// As with commands, unsorting reloads the tools list and keeps the same tool selected.
		/// </summary>
		private void mnuSortTools_Click( object sender, System.EventArgs e )
		{
			this.mnuSortTools.Checked = !this.mnuSortTools.Checked;
			
			this.lstTools.Sorted = this.mnuSortTools.Checked;
			if ( ! this.mnuSortTools.Checked )
			{
				this.ReloadToolsList( this.SelectedTool, true );
			}
		}
		
		#endregion

		#region mnuCopyTool_Click
		
		/// <summary>
		/// Creates a copy of the selected tool under a unique key. The copy prefix is added to the
		/// key and to a non-empty caption only if they do not already start with it, so copying a
		/// copy does not stack prefixes. If no unique key can be found the clone is dropped. After
		/// adding, the list is reloaded on the copy and the customizer resyncs the category lists.
		/// </summary>
		private void mnuCopyTool_Click( object sender, System.EventArgs e )
		{
			if ( null == this.SelectedTool )
				return;
			
			// Clone the selected tool
			//
			ToolBase newTool = this.SelectedTool.Clone( false );
			if ( null != newTool )
			{
				// Pick a appropriate name for our new tool.
				//
				string baseName = SR.GetString("CustomizeDlgCopyOf");
				string uniqueName = string.Empty;
				
				// Example: with key "Open" the candidate is the prefix plus "Open"; if that
				// exists, GetUniqueToolName appends 1, 2 and so on.
				if ( newTool.Key.StartsWith( baseName ) )
					uniqueName = this.GetUniqueToolName( newTool.Key );
				else
					uniqueName = this.GetUniqueToolName( baseName + newTool.Key ); 
				
				// Don't add if we can't generate a unique name
				//
				if ( null != uniqueName && uniqueName.Length > 0 )
				{
					newTool.Key = uniqueName;

					// Append "Copy of " to the beginning of tool's caption if tool has a caption.
					//
					if ( ! ToolbarsManagerUtilities.IsNullOrEmpty( newTool.SharedProps.Caption )
						&& !newTool.SharedProps.Caption.StartsWith( baseName ) )
					{
						newTool.SharedProps.Caption = baseName + newTool.SharedProps.Caption;
					}
					
					// Add the tool to the tools collection
					//
					this.toolbarsManager.Tools.Add( newTool );

					// re-initialize the tools list
					//
					ReloadToolsList( newTool, true );
					this.toolCustomizer.OnNewToolAdded( newTool );
				}
			}
		}

		#endregion

		#region mnuNewTool_Click
		
		/// <summary>
		/// Forwards to the button handler so the menu and button behave the same.
		/// </summary>
		private void mnuNewTool_Click( object sender, System.EventArgs e )
		{
			this.cmdNewTool_Click( this.cmdNewTool, EventArgs.Empty );
		}
		
		#endregion

		#region mnuDeleteTool_Click

		private void mnuDeleteTool_Click( object sender, System.EventArgs e )
		{
			this.cmdDeleteTool_Click( this.cmdDeleteTool, EventArgs.Empty );
		}
		
		#endregion

		#region contextMenuTools_Popup
		
		/// <summary>
		/// Updates the tool context menu before it shows: nothing can be copied or deleted without
		/// a selection, and inherited tools cannot be deleted. For inherited tools the method
		/// returns before touching the copy item, which keeps its previous state.
		/// </summary>
		private void contextMenuTools_Popup( object sender, System.EventArgs e )
		{
			if ( null == this.SelectedTool )
			{
				this.mnuCopyTool.Enabled = false;
				this.mnuDeleteTool.Enabled = false;
				return;
			}
			
			if ( this.SelectedTool.InheritedResolved )
			{
				this.cmdDeleteTool.Enabled = false;
				this.mnuDeleteTool.Enabled = false;
				return;
			}
			else
			{
				this.mnuCopyTool.Enabled = true;
				this.mnuDeleteTool.Enabled = true;
			}
		}
		
		#endregion

		#region contextMenuToolbars_Popup
		
		/// <summary>
		/// Menu items mirror the buttons that lstToolbars_SelectedIndexChanged has already enabled
		/// or disabled.
		/// </summary>
		private void contextMenuToolbars_Popup( object sender, System.EventArgs e )
		{
			this.mnuDeleteToolbar.Enabled = this.cmdDeleteToolbar.Enabled;
			this.mnuRenameToolbar.Enabled = this.cmdRenameToolbar.Enabled;
			this.mnuResetToolbar.Enabled = this.cmdResetToolbar.Enabled;
		}
		
		#endregion

		#region mnuNewToolbar_Click

		private void mnuNewToolbar_Click( object sender, System.EventArgs e )
		{
			this.cmdNewToolbar_Click( this.cmdNewToolbar, EventArgs.Empty );
		}
		
		#endregion

		#region mnuRenameToolbar_Click
		
		private void mnuRenameToolbar_Click( object sender, System.EventArgs e )
		{
			this.cmdRenameToolbar_Click( this.cmdRenameToolbar, EventArgs.Empty );
		}
		
		#endregion

		#region mnuDeleteToolbar_Click
		
		private void mnuDeleteToolbar_Click( object sender, System.EventArgs e )
		{
			this.cmdDeleteToolbar_Click( this.cmdDeleteToolbar, EventArgs.Empty );
		}
		
		#endregion

		#region mnuResetToolbar_Click
		
		private void mnuResetToolbar_Click( object sender, System.EventArgs e )
		{
			this.cmdResetToolbar_Click( this.cmdResetToolbar, EventArgs.Empty );
		}
		
		#endregion

		#region contextMenuImport_Popup
		
		/// <summary>
		/// Each import item needs a dock container and the matching source on the form.
		/// </summary>
		private void contextMenuImport_Popup( object sender, System.EventArgs e )
		{
			this.mnuImportMenus.Enabled = this.toolbarsManager.DockWithinContainer != null && null != this.toolbarsManager.FormMainMenu;
			this.mnuImportToolbars.Enabled = this.toolbarsManager.DockWithinContainer != null && null != this.toolbarsManager.FormToolbarControls;
		}
		
		#endregion

		#region mnuImportMenus_Click
		
		private void mnuImportMenus_Click( object sender, System.EventArgs e )
		{
			this.toolbarsManager.ImportMainMenu( );
		}
		
		#endregion

		#region mnuImportToolbars_Click
		
		/// <summary>
		/// After importing, the list is rebuilt and the toolbar that was selected before stays
		/// selected, or the first entry when none was.
		/// </summary>
		private void mnuImportToolbars_Click( object sender, System.EventArgs e )
		{
			this.toolbarsManager.ImportToolbarControls( );
			
			UltraToolbar toolbarToSelect = null;
			ToolbarListWrapper wrapper = this.lstToolbars.SelectedItem as ToolbarListWrapper;
			if ( null != wrapper )
				toolbarToSelect = wrapper.Toolbar;

			this.InitToolbarList( toolbarToSelect );
		}
		
		#endregion

		#region lstTools_KeyUp

		/// <summary>
		/// The Delete key in the tools list uses the same confirmed delete as the button.
		/// </summary>
		private void lstTools_KeyUp( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			if ( e.KeyCode == System.Windows.Forms.Keys.Delete )
				this.DeleteTool( );
		}

		#endregion

		#region chEnabled_CheckedChanged

		/// <summary>
		/// Writes straight to the selected tool's shared properties; OnToolSelected sets this box
		/// when a tool is loaded.
		/// </summary>
		private void chEnabled_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SelectedTool.SharedProps.Enabled = this.chEnabled.Checked;
		}

		#endregion

		#region chVisible_CheckedChanged

		private void chVisible_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SelectedTool.SharedProps.Visible = this.chVisible.Checked;
		}

		#endregion

		#region spinFloatingToolbarFadeDelay_TextChanged

		/// <summary>
		/// Typed text is stored on every change. If it cannot be converted, for example when empty,
		/// both the manager value and the text become 0, and the flag stops that reset from
		/// re-entering this handler.
		/// </summary>
		private void spinFloatingToolbarFadeDelay_TextChanged( object sender, System.EventArgs e )
		{
			if ( this.ignoreSpinFadeDelayTextChanged )
				return;

			try
			{
				this.toolbarsManager.FloatingToolbarFadeDelay = System.Convert.ToInt32( this.spinFloatingToolbarFadeDelay.Text );
			}
			catch
			{
				this.toolbarsManager.FloatingToolbarFadeDelay = 0;
				
				this.ignoreSpinFadeDelayTextChanged = true;
				this.spinFloatingToolbarFadeDelay.Text = "0";
				this.ignoreSpinFadeDelayTextChanged = false;
			}
		}

		#endregion
		
		#region spinFloatingToolbarFadeDelay_ValueChanged

		/// <summary>
		/// Spin-button and programmatic value changes reach the manager here; typed text is handled
		/// by the TextChanged handler.
		/// </summary>
		private void spinFloatingToolbarFadeDelay_ValueChanged(object sender, System.EventArgs e)
		{
			this.toolbarsManager.FloatingToolbarFadeDelay = Convert.ToInt32( this.spinFloatingToolbarFadeDelay.Value );
		}

		#endregion

		#region opSmallImages_CheckedChanged

		/// <summary>
		/// The two image toggles act as a pair: checking one clears the other, and
		/// ProcessImageSizeChange shows the matching image panel.
		/// </summary>
		private void opSmallImages_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.opSmallImages.Checked) 
				this.opLargeImages.CheckState = CheckState.Unchecked;

			this.ProcessImageSizeChange( );
		}

		#endregion		

		#region opLargeImages_CheckedChanged

		private void opLargeImages_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.opLargeImages.Checked) 
				this.opSmallImages.CheckState = CheckState.Unchecked;

			this.ProcessImageSizeChange( );
		}

		#endregion

		#region pnlBasicPropsInner_Resize

		/// <summary>
		/// Centers the two image toggles, 5 pixels apart, under the image label, or aligns them to
		/// its left edge when they are wider. Example: toggles of 60 and 60 give 125; under a
		/// 200-wide label the small one starts 37 pixels in, and the large one 5 pixels after it.
		/// </summary>
		private void pnlBasicPropsInner_Resize( object sender, EventArgs e )
		{
			// Set the location of the image labels.
			int imgWidth = this.opSmallImages.Width + this.opLargeImages.Width + 5;
			
			// Set the location of the small image check button.
			if (imgWidth > this.lblImage.Width)
			{
				this.opSmallImages.Left = this.lblImage.Left;
			}
			else
			{
				this.opSmallImages.Left = this.lblImage.Left + (this.lblImage.Width - imgWidth) / 2;
			}
		
			// Set the location of the large image check button.
			this.opLargeImages.Left = this.opSmallImages.Right + 5;
		}

		#endregion

		#region StyleLibraryName

		/// <summary>
		/// Gets or sets the style library used by the dialog.
		/// </summary>
		[ LocalizedDescription( "LD_P_StyleLibraryName" ) ]
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ DefaultValue( "" ) ]
		public string StyleLibraryName
		{
			get
			{
				return this.styleLibraryName;
			}
			set
			{
				// A null value is stored as an empty string.
				if ( value == null )
					value = String.Empty;
				if ( value != this.styleLibraryName )
				{
					this.styleLibraryName = value;
				}
			}
		}
 
		#endregion StyleLibraryName
 
		#region StyleSetName

		/// <summary>
		/// Adds theming support for the tool dialog.
		/// </summary>
		[ LocalizedDescription( "LD_P_StyleSetName" ) ]
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ DefaultValue( "" ) ]
		public string StyleSetName
		{
			get
			{
				return this.styleSetName;
			}
			set
			{
				// Read in OnLoad and passed to child dialogs, so it must be set before the dialog
				// loads; null is stored as given.
				this.styleSetName = value;
			}
		}

		#endregion StyleSetName

		#region UseAppStyling

		/// <summary>
		/// Indicates whether the dialog should apply App-Styling properties.
		/// </summary>
		[ LocalizedDescription( "LD_P_UseAppStyling" ) ]
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ DefaultValue( true ) ]
		public bool UseAppStyling
		{
			get
			{
				return this.useAppStyling;
			}
			set
			{
				// Chooses in OnLoad whether the inbox styler applies styling Always or Never; also
				// passed to child dialogs.
				this.useAppStyling = value;
			}
		}
 
		#endregion UseAppStyling

		#region ResetListboxSelectionModes

		/// <summary>
		/// With forceNone, every list is set to SelectionMode.None; otherwise the modes last
		/// recorded by StoreListboxSelectionModes are put back.
		/// </summary>
		private void ResetListboxSelectionModes( bool forceNone )
		{
			if ( forceNone == true )
			{
				this.lstCategories.SelectionMode = SelectionMode.None;
				this.lstCommands.SelectionMode = SelectionMode.None;
				this.lstTools.SelectionMode = SelectionMode.None;
				this.lstToolbars.SelectionMode = SelectionMode.None;
			}
			else
			{
				this.lstCategories.SelectionMode = this.lastSelectModeCategories;
				this.lstCommands.SelectionMode = this.lastSelectModeCommands;
				this.lstTools.SelectionMode = this.lastSelectModeTools;
				this.lstToolbars.SelectionMode = this.lastSelectModeToolbars;
			}
		}

		#endregion

		#region StoreListboxSelectionModes

		/// <summary>
		/// Records the current modes of the four lists; the constructor records the
		/// InitializeComponent modes so Load can restore them.
		/// </summary>
		private void StoreListboxSelectionModes( )
		{
			this.lastSelectModeCategories = this.lstCategories.SelectionMode;
			this.lastSelectModeCommands = this.lstCommands.SelectionMode;
			this.lastSelectModeTools = this.lstTools.SelectionMode;
			this.lastSelectModeToolbars = this.lstToolbars.SelectionMode;
		}

		#endregion

		#endregion Functions
		
		#region Properties
		
		#region SelectedTool
		
		/// <summary>
		/// Tool behind the selected tools-list entry, or null when nothing is selected, the index
		/// is out of range or the item is not a ToolWrapper.
		/// </summary>
		private ToolBase SelectedTool
		{
			get
			{
				if ( this.lstTools.SelectedIndex < 0 )
					return null;
				
				if ( this.lstTools.SelectedIndex >= this.lstTools.Items.Count )
					return null;

				ToolWrapper wrapper = this.lstTools.Items[this.lstTools.SelectedIndex] as ToolWrapper;
				if ( null != wrapper )
					return wrapper.Tool;

				return null;
			}
		}
		
		#endregion

		#region SelectedToolHasUniqueProps
		
		/// <summary>
		/// Only exact ButtonTool and LabelTool types count as having no extra properties; any other
		/// type, including subclasses of those two, gets the unique-properties grid.
		/// </summary>
		private bool SelectedToolHasUniqueProps
		{
			get
			{
				if ( this.SelectedTool == null )
					return false;

				// sorta hard-coded for label and button - all others have unique props
				if ( this.SelectedTool.GetType() == typeof( ButtonTool ) ||
					this.SelectedTool.GetType() == typeof( LabelTool ) )
					return false;

				return true;
			}
		}
		
		#endregion

		#region ExcludedShortcuts

		/// <summary>
		/// If specified, will not display these shortcuts in the Keyboard customization dialog.
		/// </summary>
		internal List<Shortcut> ExcludedShortcuts { get; set; }

		#endregion // ExcludedShortcuts

		#endregion Properties

		#region Methods

		/// <summary>
		/// Opens to the right of the point with no exclusion rectangle.
		/// </summary>
		internal void DisplayToolContextMenu( ToolBase tool, Point point )
		{
			this.DisplayToolContextMenu( tool, point, Rectangle.Empty, DropDownPosition.RightOfExclusionRect ); 
		}

		// Overload of DisplayToolContextMenu with exclusionRect and dropdownPostion parameters
		// that specify how the drop down should be positioned.
		//
		internal void DisplayToolContextMenu( ToolBase tool, Point point, Rectangle exclusionRect,
			DropDownPosition dropdownPosition )
		{
			// A null tool shows nothing.
			if ( null == tool )
				return;

			this.ToolCustomizer.DisplayToolContextMenu( tool, point, exclusionRect, dropdownPosition );
		}

		/// <summary>
		/// Called by the customizer when a drag starts; with no Accept or Cancel button, Enter and
		/// Escape do not close the dialog mid-drag.
		/// </summary>
		internal void DragToolStart( )
		{
			// Set the Cancel property to null such that when Esc is pressed it won't 
			// close the dialog but will allow it to be used for canceling the drag operation.
			// 
			this.AcceptButton = null;
			this.CancelButton = null;

		}

		/// <summary>
		/// Restores Close as both default buttons once the drag ends.
		/// </summary>
		internal void DragToolEnd( )
		{
			this.AcceptButton = this.cmdClose;
			this.CancelButton = this.cmdClose;
		}

		/// <summary>
		/// Tests the point against the open child form's Location and Size; false when no child
		/// form is open.
		/// </summary>
		internal bool IsPointInCurrentOpenSubForm( Point point )
		{
			if ( null != this.currentOpenSubForm )
			{
				Rectangle formRect = new Rectangle( this.currentOpenSubForm.Location, this.currentOpenSubForm.Size );
				return formRect.Contains( point );
			}

			return false;
		}

		/// <summary>
		/// Entry point when a tool is picked on the toolbars. Any pending basic-property edit is
		/// first committed so it lands on the previous tool. In design mode the tool's root is
		/// selected in the tools list, switching the combo to All Commands when the current
		/// category does not contain it. In run mode the tool and point are stored for the Modify
		/// and Description buttons.
		/// </summary>
		internal void OnNewCustomizeToolSelected( ToolBase tool, System.Drawing.Point mousePoint )
		{
			// Update the edited text box as needed.
			//
			switch ( this.activeEditType )
			{
				case ActiveEditType.None:
					break;
				case ActiveEditType.Category:
					this.UpdateSelectedToolCategory( true );
					break;
				case ActiveEditType.Caption:
					this.UpdateSelectedToolCaption( );
					break;
				case ActiveEditType.Key:
					this.UpdateSelectedToolKey( );
					break;
				case ActiveEditType.Shortcut:
					this.UpdateSelectedToolShortcut( true );
					break;
			}

			if ( this.designMode )
			{
				if ( null != tool )
				{
					// Matching is by key against the root tool, so picking any instance selects
					// the shared tool's entry.
					int index = FindToolInListBox( tool.SharedProps.RootTool, this.lstTools );
					if ( index > -1 )
						this.lstTools.SelectedIndex = index;
					else
					{
						// If the current category is not all commands category, then switch the category.
						//
						CategoryWrapper catWrapper = this.coCategories.SelectedItem == null ? null : this.coCategories.SelectedItem.DataValue as CategoryWrapper;
						// Changing the combo index reloads the tools list through
						// coCategories_SelectionChanged before the second search.
						if ( null == catWrapper || catWrapper.Type != CategoryType.AllCommands )
						{
							// Get the index of the All Commands entry
							//
							int allCommandsCatIdx = DesignerUtilities.FindCategoryInListControl( CategoryType.AllCommands, string.Empty, this.coCategories );
							if ( allCommandsCatIdx > -1 )
							{
								this.coCategories.SelectedIndex = allCommandsCatIdx;
								index = FindToolInListBox( tool.SharedProps.RootTool, this.lstTools );
								if ( index > -1 )
									this.lstTools.SelectedIndex = index;
							}
						}
					}
				}
			}
			else
			{
				this.selectedCustomizeTool = tool;
				this.selectedCustomizeToolPoint = mousePoint;

				if ( null != tool )
				{
					// Clearing the command selection here keeps the run-mode selection on one
					// source.
					this.lstCommands.SelectedIndex = -1;
					this.cmdModifySelection.Enabled = true;
					this.cmdCommandDescription.Enabled = true;
				}
				else
				{
					this.cmdModifySelection.Enabled = false;
					this.cmdCommandDescription.Enabled = this.lstCommands.SelectedIndex > -1;
				}
			}
		}

		/// <summary>
		/// Selects the list entry of the clicked toolbar; toolbars not in the list, such as ones
		/// filtered out in run mode, change nothing.
		/// </summary>
		internal void OnToolbarClicked( UltraToolbar clickedToolbar )
		{
			for ( int i = 0; i < this.lstToolbars.Items.Count; i++ )
			{
				ToolbarListWrapper wrapper = this.lstToolbars.Items[i] as ToolbarListWrapper;
				if ( null != wrapper && wrapper.Toolbar == clickedToolbar )
				{
					this.lstToolbars.SelectedIndex = i;
					break;
				}
			}
		}

		/// <summary>
		/// Reloads the tools list and keeps the current tool selected when it still exists.
		/// </summary>
		internal void OnToolbarsManagerInitialized( UltraToolbarsManager manager )
		{
			this.ReloadToolsList( this.SelectedTool, true );
		}

		/// <summary>
		/// Brings the category combo and tools list to the given tool's category and selects the
		/// tool, returning its list index or -1. A category missing from the combo makes it rebuild
		/// the combo. An empty category targets the unassigned entry and returns -1 if the combo
		/// has none. The selection is set to -1 first when already on the target, so the change
		/// event always reloads the list.
		/// </summary>
		internal int ReSyncToolAndCategoryLists( ToolBase tool )
		{
			string newCategory = tool.SharedProps.Category;

			// select all commands first
			// 
			if ( this.coCategories.SelectedIndex < 0 )
				this.coCategories.SelectedIndex = 0;

			// try to find new entry
			//
			int index = -1;
			int result = -1;
			// Layout is suspended on the combo, list and grid during the reselection and resumed
			// before returning.
			if ( null != newCategory && newCategory.Length > 0 )
			{
				index = DesignerUtilities.FindCategoryInListControl( CategoryType.UserDefined, newCategory, this.coCategories );
				this.coCategories.SuspendLayout( );
				this.lstTools.SuspendLayout( );
				this.pgTools.SuspendLayout( );

				if ( index < 0 )
				{
					// regenerate list now
					this.coCategories.Items.Clear( );
					OnToolDeselected( );

					DesignerUtilities.LoadCategoriesIntoControl( this.toolbarsManager, this.coCategories, true, true );

					// find it in list
					index = DesignerUtilities.FindCategoryInListControl( CategoryType.UserDefined, newCategory, this.coCategories );
				}

				if ( index > -1 )
				{
					// Always force the SelectedIndex to a different value so
					// that the SelectedIndexChanged event will always fire.
					//
					if ( this.coCategories.SelectedIndex != index )
						this.coCategories.SelectedIndex = index;
					else
					{
						// Forces a real index change so coCategories_SelectionChanged reloads the
						// tools list even when the category is unchanged.
						this.coCategories.SelectedIndex = -1;
						this.coCategories.SelectedIndex = index;
					}
					
					// go ahead and select the tool, too
					result = FindToolInListBox( tool, this.lstTools );
					if ( result > -1 )
					{
						this.lstTools.SelectedIndex = result;
						// force refresh of stuff
						OnToolSelected( );
					}
				}

				this.pgTools.ResumeLayout( );
				this.lstTools.ResumeLayout( );
				this.coCategories.ResumeLayout( );

				return result;
			}
			else if ( null == newCategory || newCategory.Length == 0 )
			{
				// An empty or null category is shown under the unassigned-commands entry.
				index = DesignerUtilities.FindCategoryInListControl( CategoryType.UnassignedCommands, string.Empty, this.coCategories );
				if ( index < 0 )
					return -1;

				this.coCategories.SuspendLayout( );
				this.lstTools.SuspendLayout( );
				
				// Always force the SelectedIndex to a different value so
				// that the SelectedIndexChanged event will always fire.
				//
				if ( this.coCategories.SelectedIndex != index )
					this.coCategories.SelectedIndex = index;
				else
				{
					this.coCategories.SelectedIndex = -1;
					this.coCategories.SelectedIndex = index;
				}
				
				// go ahead and select the tool, too
				result = FindToolInListBox( tool, this.lstTools );
				if ( result > -1 )
					this.lstTools.SelectedIndex = result;

				this.lstTools.ResumeLayout( );
				this.coCategories.ResumeLayout( );

				return result;
			}

			return result;
		}

		#endregion Methods

		#region Helpers

		#region ApplySettingsFromRegistry
		
		/// <summary>
		/// Restores the saved location and, in design mode, size (default 440 by 488), splitter
		/// positions, property tab and tool sorting; run mode restores only command sorting.
		/// CreateSubKey opens or creates the key, so SaveSettingsToRegistry can later open it. The
		/// dialog is then moved back into the working area. Any exception is swallowed, leaving the
		/// designer defaults.
		/// </summary>
		private void ApplySettingsFromRegistry( )
		{
			try
			{
				string registryUserDomainName = Microsoft.Win32.Registry.CurrentUser.Name;

				// The registry permission is asserted only when Utilities.CanAssert allows it.
				RegistryPermission res = new RegistryPermission( RegistryPermissionAccess.AllAccess, registryUserDomainName );
			
				// if we can assert at this security level, do so (we don't assert for 
				// trusted scenarios such as OWC).
				//
				if ( Utilities.CanAssert )
					res.Assert();
			
				// try to retreive saved size and scroll position
				// 
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( CustomizeDialog.REG_KEY );
				// if we were able to open the key, retrieve the data
				//
				if ( null != key )
				{
                    // The current location is the fallback for each missing value.
                    this.Location = new Point(Convert.ToInt32(key.GetValue("DialogX", Location.X)),
                                              Convert.ToInt32(key.GetValue("DialogY", Location.Y)));

					if ( designMode )
					{
						this.Size = new Size(Convert.ToInt32(key.GetValue("DialogWidth", 440)), Convert.ToInt32(key.GetValue("DialogHeight", 488)));

						this.spTools.SplitPosition = Convert.ToInt32( key.GetValue("ToolsSplitterPosition", this.spTools.SplitPosition ) );
						this.spToolbars.SplitPosition = Convert.ToInt32( key.GetValue("ToolbarsSplitterPosition", this.spToolbars.SplitPosition ) );
						
						bool basicProps = Convert.ToBoolean( key.GetValue( "BasicProps", true ) );
						if ( basicProps )
							this.tabProps.SelectedTab = this.tabProps.Tabs[0];
						else
							this.tabProps.SelectedTab = this.tabProps.Tabs[1];

						this.mnuSortTools.Checked = Convert.ToBoolean( key.GetValue( "SortTools", false ) );
							
						this.lstTools.Sorted = this.mnuSortTools.Checked;
					}
					else
					{
						this.mnuSortCommands.Checked = Convert.ToBoolean( key.GetValue( "SortCommands", false ) );
						this.lstCommands.Sorted = this.mnuSortCommands.Checked;
					}

					// make sure it actually works out onscreen
					//
					Rectangle screenRect = System.Windows.Forms.SystemInformation.WorkingArea;
					// Each edge is checked in order. Example: working area right 1920, dialog
					// right 2000, width 600, gives Left = 1320; the left check then keeps it from
					// going past the area's left edge.
					if ( ! screenRect.Contains( this.Bounds ) )
					{
						if ( screenRect.Right < this.Right )
							this.Left = screenRect.Right - this.Width;
						if ( this.Left < screenRect.Left )
							this.Left = screenRect.Left;
						if ( screenRect.Bottom < this.Bottom )
							this.Top = screenRect.Bottom - this.Height;
						if ( this.Top < screenRect.Top )
							this.Top = screenRect.Top;
					}
				}
			}
			catch
			{
			}
		}
		#endregion ApplySettingsFromRegistry

		#region DeleteTool
		
		/// <summary>
		/// Deletes the selected tool after confirmation and keeps a selection on the same index or
		/// the last item, as cmdDeleteToolbar_Click does for toolbars.
		/// </summary>
		private void DeleteTool( )
		{
			// try to remove the tool
			//
			if ( null == this.SelectedTool )
			{
				this.cmdDeleteTool.Enabled = false;
				return;
			}

			string message = SR.GetString( "CustomizeConfirmToolDelete", this.SelectedTool.Key);

			DialogResult result = UltraMessageBoxManager.Show( this, message, SR.GetString( "CustomizeConfirmToolDeleteTitle"),
				MessageBoxButtons.OKCancel, MessageBoxIcon.Question );

			if ( result == DialogResult.OK )
			{
				// If a PopupToolBase tool (i.e. a popup menu or an popup gallery), we
				// need to close the popup before deleting it. 
				//
				if ( this.SelectedTool is PopupToolBase )
					((PopupToolBase)this.SelectedTool).ClosePopup( );
				
				// SelectedTool is read from the list box, so the popup designer is told before
				// RemoveAt drops the entry; moving that call after RemoveAt would pass a different
				// tool or null.
				this.toolbarsManager.Tools.Remove( this.SelectedTool );
				if ( this.popupMenuDesigner != null )
					this.popupMenuDesigner.OnToolDeleted( this.SelectedTool );

				// Captured before RemoveAt, which changes SelectedIndex.
				int priorIndex = this.lstTools.SelectedIndex;
				this.lstTools.Items.RemoveAt( this.lstTools.SelectedIndex );

				// select an entry
				if ( priorIndex + 1 <= this.lstTools.Items.Count )
					this.lstTools.SelectedIndex = priorIndex;
				else if ( this.lstTools.Items.Count > 0 )
					this.lstTools.SelectedIndex = this.lstTools.Items.Count - 1;
			}
		}
		#endregion DeleteTool

		#region FindToolInListBox
		
		/// <summary>
		/// Finds the first entry whose tool has the same key, not the same reference; returns -1
		/// for a null tool or no match.
		/// </summary>
		private static int FindToolInListBox( ToolBase tool, System.Windows.Forms.ListBox listBox )
		{
			if ( tool == null )
				return -1;
			
			for ( int i = 0; i < listBox.Items.Count; i++ )
			{
				ToolWrapper wrapper = null;

				wrapper = listBox.Items[i] as ToolWrapper;

				if ( wrapper != null )
				{
					// Keys identify the shared tool, so any instance with that key matches.
					if ( wrapper.Tool.Key.Equals( tool.Key ) )
					{
						return i;
					}
				}
			}

			return -1;
		}
		#endregion FindToolInListBox

		#region FindToolbarInToolbarList
		
		/// <summary>
		/// Matches toolbars with Equals; returns -1 for null or not found.
		/// </summary>
		private int FindToolbarInToolbarList( UltraToolbar toolbar )
		{
			if ( toolbar == null )
				return -1;
			
			for ( int i = 0; i < this.lstToolbars.Items.Count; i++ )
			{
				ToolbarListWrapper wrapper = null;

				wrapper = this.lstToolbars.Items[i] as ToolbarListWrapper;

				if ( wrapper != null )
				{
					if ( wrapper.Toolbar.Equals( toolbar ) )
					{
						return i;
					}
				}
			}

			return -1;
		}
		#endregion FindToolbarInToolbarList

		#region GetUniqueToolName
		
		/// <summary>
		/// Returns the name itself when it is non-empty and unused, otherwise appends 1 through
		/// 4999 and returns the first free one. Example: "Tool" and "Tool1" taken gives "Tool2". An
		/// empty string means all 4999 suffixes were taken.
		/// </summary>
		private string GetUniqueToolName( string baseName )
		{
			if ( null != baseName && baseName.Length > 0
				&& ( ! this.toolbarsManager.Tools.Exists( baseName ) ) )
			{
				return baseName;
			}

			string uniqueName = baseName;
			for ( int i = 1; i < 5000; i++ )
			{
				if( ! this.toolbarsManager.Tools.Exists( uniqueName + i.ToString( ) ) )
				{
					return uniqueName = uniqueName + i.ToString( ); // return this
				}
			}

			return string.Empty;
		}
		#endregion GetUniqueToolName

		#region InitDialogFields

		/// <summary>
		/// Fills every tab from the manager. The category and command fillers each return early in
		/// the mode that does not use them. Called from Load and again by ReinitializeDialog after
		/// a layout is loaded.
		/// </summary>
		private void InitDialogFields( )
		{
			this.imageSelectionControl1.Initialize( this.toolbarsManager, null, true, null );
			this.imageSelectionControl2.Initialize( this.toolbarsManager, null, false, null );

			this.InitShortcutsList( );
			this.InitToolbarList( null );
			this.InitCategoryAndToolsLists( );
			this.InitCommandsTabFields( );
			this.InitOptionsTabFields( );

			// These texts replace the ones set for the same menu items in InitializeDialogStrings.
			this.mnuSortCommands.Text = SR.GetString( "CustomizeDialogContextMenuSortCommandsLiteral" );
			this.mnuSortTools.Text = SR.GetString( "CustomizeDialogContextMenuSortToolsLiteral" );
		}
		#endregion InitDialogFields

		#region InitCategoryAndToolsLists
		
		/// <summary>
		/// Design-mode Tools tab: fills the category combo and selects All Commands, whose
		/// selection change loads the tools list.
		/// </summary>
		private void InitCategoryAndToolsLists( )
		{
			if ( ! designMode )
				return;

			this.coCategories.Items.Clear( );
			this.lstTools.Items.Clear( );

			DesignerUtilities.LoadCategoriesIntoControl( this.toolbarsManager, this.coCategories, true, true );

			this.coCategories.SelectedIndex = DesignerUtilities.FindCategoryInListControl( CategoryType.AllCommands, string.Empty, this.coCategories );
		}
		#endregion InitCategoryAndToolsLists

		#region InitCommandsTabFields
		
		/// <summary>
		/// Run-mode Commands tab: fills the category list and selects index 0, which loads that
		/// category's commands. This requires the loader to add at least one entry.
		/// </summary>
		private void InitCommandsTabFields( )
		{
			if ( designMode )
				return;

			this.lstCategories.Items.Clear( );
			this.lstCommands.Items.Clear( );

			DesignerUtilities.LoadCategoriesIntoControl( this.toolbarsManager, this.lstCategories, true, true );

			this.lstCategories.SelectedIndex = 0;
		}
		#endregion InitCommandsTabFields

		#region InitOptionsTabFields
		
		/// <summary>
		/// Sets the Options tab from the manager. The two personalized-menu boxes are hidden when
		/// the style resolution order puts the style first and the style's AlwaysShowMenusExpanded
		/// is not Default. When they stay visible, the delay box is only ever checked here, never
		/// cleared.
		/// </summary>
		private void InitOptionsTabFields( )
		{
			// Hide the menu options that are applicable only when the menus are personalized.
			//
			bool showSmartMenusOptions = true;
			
			Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder( this.toolbarsManager );
			if ( resolutionOrder.UseStyleBefore )
			{
				object alwaysShowMenusExpandedProp = this.toolbarsManager.ComponentRole.GetProperty( "AlwaysShowMenusExpanded" );
				if ( alwaysShowMenusExpandedProp is Infragistics.Win.DefaultableBoolean )
					showSmartMenusOptions = Infragistics.Win.DefaultableBoolean.Default == (Infragistics.Win.DefaultableBoolean)alwaysShowMenusExpandedProp;
			}

			if ( ! showSmartMenusOptions )
			{
				this.chAlwaysShowFullMenus.Visible = false;
				this.chShowFullMenusAfterShortDelay.Visible = false;
			}
			else
			{
				this.chAlwaysShowFullMenus.Checked = this.toolbarsManager.AlwaysShowMenusExpandedResolved;
				if ( this.toolbarsManager.ShowFullMenusDelay > 0 )
					this.chShowFullMenusAfterShortDelay.Checked = true;
			}

			this.chLargeIconsOnMenus.Checked = this.toolbarsManager.UseLargeImagesOnMenu;
			this.chLargeIconsOnToolbars.Checked = this.toolbarsManager.UseLargeImagesOnToolbar;
			this.chFontNamesInFont.Checked = this.toolbarsManager.ShowFontNamesInFont;
			this.chShowToolTips.Checked = this.toolbarsManager.ShowToolTips;
			this.chShowShortcutKeys.Checked = this.toolbarsManager.ShowShortcutsInToolTips;

			// The seven-digit mask holds up to 9999999, so larger stored delays need the
			// nine-digit mask before the value is set.
			if ( this.toolbarsManager.FloatingToolbarFadeDelay > 9999999 )
				this.spinFloatingToolbarFadeDelay.MaskInput = "nnnnnnnnn";

			this.spinFloatingToolbarFadeDelay.Value = this.toolbarsManager.FloatingToolbarFadeDelay;
			
			// menu animations
			//
			this.coMenuAnimations.Items.Clear( );
			this.coMenuAnimations.Items.Add( SR.GetString( "CustomizeMenuAnimationNone" ) );
			this.coMenuAnimations.Items.Add( SR.GetString( "CustomizeMenuAnimationRandom" ) );
			this.coMenuAnimations.Items.Add( SR.GetString( "CustomizeMenuAnimationUnfold" ) );
			this.coMenuAnimations.Items.Add( SR.GetString( "CustomizeMenuAnimationSlide" ) );
			this.coMenuAnimations.Items.Add( SR.GetString( "CustomizeMenuAnimationFade" ) );
			// Item order above follows MenuAnimationStyle values, so the enum value doubles as the
			// index; coMenuAnimations_SelectionChanged depends on the same order.
			this.coMenuAnimations.SelectedIndex = (int)this.toolbarsManager.MenuAnimationStyle;
		}
		#endregion InitOptionsTabFields

		#region InitShortcutsList

		/// <summary>
		/// Adds one wrapper per Shortcut enum value, in the order Enum.GetValues returns them, and
		/// selects the first.
		/// </summary>
		private void InitShortcutsList()
		{
			Array shortcuts = System.Enum.GetValues(typeof( Shortcut ) );

			this.coShortcut.Items.Clear( );
			for ( int i = 0; i < shortcuts.GetLength(0); i++ )
				this.coShortcut.Items.Add( new ShortcutWrapper( (Shortcut) shortcuts.GetValue(i) ) );

			this.coShortcut.SelectedIndex = 0;
		}

		#endregion

		#region InitToolbarList
		
		/// <summary>
		/// Rebuilds the toolbar check list from the manager. In run mode it skips toolbars not
		/// marked for the list, ones hidden by MDI merging, and merge toolbars without an
		/// underlying toolbar. It then selects the requested toolbar, or the first entry when it is
		/// missing or null. The loading flag is cleared in finally even if a step throws.
		/// </summary>
		private void InitToolbarList( UltraToolbar toolbarToSelect )
		{
			try
			{
				// setting SelectedIndex to - 1 will not fire a changed event
				// since we have no meaningful way to reinitialize to -1 at times
				//
				this.loadingToolbarList = true;

				this.lstToolbars.BeginUpdate();
				this.lstToolbars.SelectedIndex = - 1;
				this.lstToolbars.Items.Clear();

				using ( ToolbarsCollection.ToolbarEnumerator enumerator = this.toolbarsManager.Toolbars.GetEnumerator( ) )
				{
					while ( enumerator.MoveNext( ) )
					{
						UltraToolbar toolbar = enumerator.Current;
						if ( ! this.designMode && ! toolbar.ShowInToolbarList )
							continue;

						if ( ! this.designMode )
						{
							// We need to hide toolbars when in the customize dialog in run time if
							// we hid them due to mdi merging.
							// We also need to hide non-merged toolbars that weren't created by the
							// user, since otherwise there will be two entries -- one generated by
							// the [Main] menu and one by the original form.
							// We should not show the underlying toolbars either.
							//
							if ( toolbar.IsHiddenByMdiMerge || ( toolbar.IsMdiMergeToolbar && null == toolbar.UnderlyingToolbar ) )
								continue;
						}

						ToolbarListWrapper wrapper = new ToolbarListWrapper( toolbar );

						// The check state comes from Visible when the item is added, so no user
						// check event is involved.
						this.lstToolbars.Items.Add( wrapper, toolbar.Visible ? CheckState.Checked : CheckState.Unchecked );
					}
				}

				if ( this.lstToolbars.Items.Count > 0 )
				{
					if ( null != toolbarToSelect )
						this.SelectToolbarInToolbarList( toolbarToSelect, true );
					else
						this.lstToolbars.SelectedIndex = 0;
				}
			}
			finally
			{
				this.loadingToolbarList = false;
				try { this.lstToolbars.EndUpdate( ); }
				catch {}

			}
		}
		#endregion InitToolbarList

		#region OnDrawItem
		
		/// <summary>
		/// Owner drawing for both the commands and tools lists; the sender tells the helper which
		/// list is drawing.
		/// </summary>
		private void OnDrawItem( object sender, System.Windows.Forms.DrawItemEventArgs e )
		{
			Design.DesignerUtilities.ProcessDrawItem( this.toolbarsManager, this, sender, e );
		}
		#endregion OnDrawItem

		#region OnMeasureItem
		
		private void OnMeasureItem( object sender, System.Windows.Forms.MeasureItemEventArgs e )
		{
			Design.DesignerUtilities.ProcessMeasureItem( this.toolbarsManager, this, sender, e );
		}
		#endregion OnMeasureItem

		#region OnSubObjectPropChanged

		/// <summary>
		/// Handles property changes raised by the selected tool or toolbar. Each property id is
		/// checked in turn. The two ignore flags make the method return at their check, skipping
		/// the checks that follow in the same notification.
		/// </summary>
		private void OnSubObjectPropChanged( Infragistics.Shared.PropChangeInfo propChange )
		{
			Infragistics.Shared.PropChangeInfo changeInfo = propChange.FindPropId( PropertyIds.Category );
			if ( null != changeInfo )
			{
				if ( this.ignoreCategoryPropChange )
					return;

				ToolBase tool = this.SelectedTool;
				// Acts only when the tool's category differs, ignoring case, from the combo text,
				// so changes this dialog made itself do not resync.
				if ( null != tool && string.Compare( tool.SharedProps.Category, this.coCategories.Text, true, System.Globalization.CultureInfo.CurrentCulture ) != 0 )
				{
					// the category changed from outside the dialog, so we have to fix up the category combo and tool list

					int index = this.ReSyncToolAndCategoryLists( tool );
					this.lstTools.SelectedIndex = index;

					// Give the focus to the tools list box, so it's selected and visible in the list box, 
					// unless the change was made through the category combo by the user selecting a new
					// category.
					//
					if ( ! this.isInCategorySelectionChanged )
						ToolbarsManagerUtilities.FocusControl( this.lstTools );
				}
			}

			// Text is checked twice: here for the tools list, and again further down for the
			// toolbar list when the source is a toolbar.
			changeInfo = propChange.FindPropId( PropertyIds.Text );
			if ( null != changeInfo )
			{
				// Text change, refresh the tools list
				this.lstTools.Refresh( );
			}

			// Caption, customizer caption and key changes reload the list so the entry text and
			// sorting follow, keeping the same tool selected.
			changeInfo = propChange.FindPropId( PropertyIds.CustomizerCaption );
			if ( null != changeInfo )
			{
				this.ReloadToolsList( this.SelectedTool, true );
			}

			changeInfo = propChange.FindPropId( PropertyIds.Caption );
			if ( null != changeInfo )
			{
				this.ReloadToolsList( this.SelectedTool, true );
			}

			changeInfo = propChange.FindPropId( PropertyIds.Key );
			if ( null != changeInfo )
			{
				this.ReloadToolsList( this.SelectedTool, true );
			}

			changeInfo = propChange.FindPropId( PropertyIds.Visible );
			if ( null != changeInfo )
			{
				// Updates the check of the selected entry, not a lookup of the source toolbar;
				// toolbars are edited through the grid for the selected entry.
				if ( this.ignoreToolbarVisiblePropChange )
					return;

				UltraToolbar toolbar = changeInfo.Source as UltraToolbar;
				if ( null != toolbar )
					this.lstToolbars.SetItemChecked( this.lstToolbars.SelectedIndex, toolbar.Visible );
			}

			changeInfo = propChange.FindPropId( PropertyIds.IsMainMenuBar );
			if ( null != changeInfo )
			{
				UltraToolbar toolbar = changeInfo.Source as UltraToolbar;
				if ( null != toolbar )
				{
					// for main menu, the visible props stays in sync...
					if ( toolbar.IsMainMenuBar )
						this.lstToolbars.SetItemChecked( this.lstToolbars.SelectedIndex, toolbar.Visible );
				}
			}

			// Toolbar names are drawn from the wrapper, so a repaint shows the new text.
			changeInfo = propChange.FindPropId( PropertyIds.Text );
			if ( null != changeInfo )
			{
				UltraToolbar toolbar = changeInfo.Source as UltraToolbar;
				if ( null != toolbar )
				{
					this.lstToolbars.Refresh( );
				}
			}

			changeInfo = propChange.FindPropId( PropertyIds.DropDownArrowStyle );
			if ( null != changeInfo )
			{
				this.lstTools.Refresh( );
			}

			changeInfo = propChange.FindPropId( AppearancePropIds.Image );
			if ( null != changeInfo )
			{
				this.lstTools.Refresh( );
			}
		}

		#endregion

		#region OnToolContextMenuClick/OnToolContextMenuCloseup

		/// <summary>
		/// Refreshes the popup designer lists if that tab is active, then raises
		/// OnToolContextMenuClicked.
		/// </summary>
		private void OnToolContextMenuClick( object sender, ToolClickEventArgs e )
		{
			if ( null != this.popupMenuDesigner 
				&& null != this.tabMain.SelectedTab 
				&& this.tabMain.SelectedTab.Key == "PopupMenuDesigner" )
			{
				this.popupMenuDesigner.RefreshLists( );
			}

			if ( null != this.OnToolContextMenuClicked )
				this.OnToolContextMenuClicked( this, EventArgs.Empty );
		}

		/// <summary>
		/// The dropdown handler cleared the default buttons for manager-owned tools; this puts
		/// Close back and refreshes the designer lists if that tab is shown.
		/// </summary>
		private void OnToolContextMenuCloseup( object sender, ToolDropdownEventArgs e )
		{
			if ( e.Tool.OwnerIsToolbarsManager )
			{
				this.AcceptButton = this.cmdClose;
				this.CancelButton = this.cmdClose;

				if ( null != this.popupMenuDesigner 
					&& null != this.tabMain.SelectedTab 
					&& this.tabMain.SelectedTab.Key == "PopupMenuDesigner" )
				{
					this.popupMenuDesigner.RefreshLists( );
				}
			}

			if ( null != this.OnToolContextMenuClosed )
				this.OnToolContextMenuClosed( this, EventArgs.Empty );
		}

		#endregion OnToolContextMenuClick/OnToolContextMenuCloseup
		
		#region OnToolDeselected
		
		/// <summary>
		/// Detaches from the tool shown in the grid, clears both grids, shows the none type label
		/// and disables the property tabs. It runs before any new tool is loaded, so at most one
		/// tool is subscribed.
		/// </summary>
		private void OnToolDeselected( )
		{
			if ( null != this.pgTools.SelectedObject )
			{
				((ToolBase)this.pgTools.SelectedObject).SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.pgTools.SelectedObject = null;
				this.pgUniqueToolProps.SelectedObject = null;
			}

			this.lblSelectedToolType.Text = SR.GetString( "CustomizeDlgSelectedToolTypeLiteral",
				SR.GetString( "CustomizeDlgSelectedToolTypeLiteralNone" ) );

			// Disable the tabprops since there is no selected tool.
			// 
			this.tabProps.Enabled = false;
		}
		#endregion OnToolDeselected

		#region OnToolListResized

		/// <summary>
		/// Repaints the owner-drawn tools list after a resize; attached only in design mode.
		/// </summary>
		private void OnToolListResized( object sender, System.EventArgs e )
		{
			((Control)sender).Refresh( );
		}

		#endregion OnToolListResized

		#region OnToolSelected

		/// <summary>
		/// Loads the selected tool into both property tabs, keeping the basic page's scroll
		/// position. It goes through OnToolDeselected first, so the previous tool is unsubscribed
		/// before the new one is subscribed. Layout of the property tabs is suspended throughout
		/// and resumed in finally.
		/// </summary>
		private void OnToolSelected( )
		{
			try
			{
				this.tabProps.SuspendLayout( );

				// Read before the panels are rebuilt, since changing controls can move the scroll
				// position.
				System.Drawing.Point oldAutoScrollPos = this.pnlBasicProps.AutoScrollPosition;
				this.OnToolDeselected( );

				if ( null != this.SelectedTool )
				{
					this.tabProps.Enabled = true;

					this.pgTools.Enabled = true;
					this.pgUniqueToolProps.Enabled = true;

					// Added this so that form can find out as soon as a property on the tool
					// is changed.
					//
					this.SelectedTool.SubObjectPropChanged += this.SubObjectPropChangeHandler;

					// Follow the same pattern as in the toolboxes
					//
					this.pgTools.SelectedObject = this.SelectedTool;

					// populate the basic props
					//
					this.txtCaption.Text = this.SelectedTool.SharedProps.Caption;
					this.txtKey.Text = this.SelectedTool.Key;
					this.chEnabled.Checked = this.SelectedTool.SharedProps.Enabled;
					
					this.chVisible.Checked = this.SelectedTool.SharedProps.Visible;

					this.lblSelectedToolType.Text = SR.GetString( "CustomizeDlgSelectedToolTypeLiteral", this.SelectedTool.GetType( ).Name );
					
					// The combo is refilled for each tool, so a category added since the last
					// selection appears.
					this.coCategory.Items.Clear( );
					Design.DesignerUtilities.LoadCategoriesIntoControl( this.toolbarsManager, this.coCategory, true, false );

					int index = -1;
					// Check for empty category and select the unassigned entry in that case.
					if ( this.SelectedTool.CategoryResolved == null || this.SelectedTool.CategoryResolved.Length == 0 )
					{
						index = DesignerUtilities.FindCategoryInListControl( CategoryType.UnassignedCommands, string.Empty, this.coCategory );
						// Set programmatically with the ignore flag, so
						// coCategory_SelectionChanged does not write the value back. A category
						// not found gives index -1, leaving nothing selected.
						this.ignoreCategoryComboIndexChanged = true;
						this.coCategory.SelectedIndex = index;
						this.ignoreCategoryComboIndexChanged = false;
					}
					else
					{
						index = DesignerUtilities.FindCategoryInListControl( CategoryType.UserDefined, this.SelectedTool.CategoryResolved, this.coCategory );
						this.ignoreCategoryComboIndexChanged = true;
						this.coCategory.SelectedIndex = index;
						this.ignoreCategoryComboIndexChanged = false;
					}

					// The shortcut combo is set while the active edit type is not Shortcut, so its
					// SelectionChanged does not commit.
					this.SelectEntryInShortcutsList( this.SelectedTool.SharedProps.Shortcut );

					this.imageSelectionControl1.Initialize( this.toolbarsManager, this.toolbarsManager.ImageListSmallResolved, true, this.SelectedTool.SharedProps.AppearancesSmall.Appearance.Image );
					this.imageSelectionControl2.Initialize( this.toolbarsManager, this.toolbarsManager.ImageListLargeResolved, false, this.SelectedTool.SharedProps.AppearancesLarge.Appearance.Image );

					// The extra-properties grid gets a surrogate object for the tool instead of
					// the tool itself. The minimum scroll height is raised to 160 below its label
					// so the grid can scroll into view; it is never lowered.
					if ( this.SelectedToolHasUniqueProps )
					{
						CustomizeToolSurrogate newSurrogate = new CustomizeToolSurrogate( this.SelectedTool );
						pgUniqueToolProps.SelectedObject = newSurrogate;

						this.lblUniqueToolProps.Text = SR.GetString( "CustomizeToolPropertiesLiteral" );
						this.lblUniqueToolProps.Visible = true;
						this.pgUniqueToolProps.Visible = true;

						// Calculate the Minimum AutoScroll on the panel for that's big enough for
						// the property grid.
						// 
						if ( this.pnlBasicProps.AutoScrollMinSize.Height 
							< this.lblUniqueToolProps.Bottom + 160 )
							this.pnlBasicProps.AutoScrollMinSize = new Size( 
								this.pnlBasicProps.AutoScrollMinSize.Width, 
								this.lblUniqueToolProps.Bottom + 160 );
					}
					else
					{
						this.lblUniqueToolProps.Visible = false;
						this.pgUniqueToolProps.Visible = false;
					}

					// Restore the auto scroll position.
					// 
					System.Drawing.Point newAutoScrollPos = this.pnlBasicProps.AutoScrollPosition;
					// Restores the saved scroll position only when it moved.
					if ( newAutoScrollPos.X != oldAutoScrollPos.X
						|| newAutoScrollPos.Y != oldAutoScrollPos.Y )
						this.pnlBasicProps.AutoScrollPosition = new Point( oldAutoScrollPos.X, oldAutoScrollPos.Y );

					// Inherited tools show their values but the basic panel is disabled and the
					// warning label shown.
					if (this.SelectedTool.InheritedResolved)
					{
						this.pnlBasicPropsInner.Enabled = false;
						this.lblInheritedToolWarning.Visible = true;
					}
					else
					{
						this.pnlBasicPropsInner.Enabled = true;
						this.lblInheritedToolWarning.Visible = false;
					}

					// Force the control to redraw.
					//
					this.pgUniqueToolProps.Refresh( );
				}
			}
			finally
			{
				this.tabProps.ResumeLayout( );
			}
		}
		#endregion OnToolSelected

		#region ProcessImageSizeChange
		
		// Makes it easier to maintain the code between
		// the dialog and the popup menu designer.
		//
		private void ProcessImageSizeChange( )
		{
			// Shows the small-image panel while the small toggle is checked and the large one
			// otherwise.
			if ( this.opSmallImages.Checked )
			{
				this.pnlSmallImages.Visible = true;
				this.pnlLargeImages.Visible = false;
			}
			else
			{
				this.pnlSmallImages.Visible = false;
				this.pnlLargeImages.Visible = true;
			}
		}
		#endregion ProcessImageSizeChange

		#region ReinitializeDialog

		// Reinitialize based on the new toolbars manager setting
		//
		private void ReinitializeDialog( )
		{
			// Reapplies the display-style mapping from the constructor for the manager's possibly
			// changed style, then refills every tab.
			switch ( this.toolbarsManager.StyleResolved )
			{
				case ToolbarStyle.Office2000:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = EmbeddableElementDisplayStyle.Office2000;
					break;
				case ToolbarStyle.Office2003:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = EmbeddableElementDisplayStyle.Office2003;
					break;
				case ToolbarStyle.VisualStudio2005:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
					break;
				case ToolbarStyle.OfficeXP:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = EmbeddableElementDisplayStyle.OfficeXP;
					break;
				case ToolbarStyle.Office2007:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
					break;
				case ToolbarStyle.WindowsVista:
					this.spinFloatingToolbarFadeDelay.DisplayStyle = EmbeddableElementDisplayStyle.WindowsVista;
					break;
			}

			this.InitDialogFields( );
		}
		#endregion ReinitializeDialog

		#region ReloadToolsList
		
		/// <summary>
		/// Needs a category selected in the combo. Rebuilds the tools list inside BeginUpdate,
		/// clearing the property panels first. It then selects the given tool by key or, if asked,
		/// the first entry. Exceptions from EndUpdate are swallowed.
		/// </summary>
		private void ReloadToolsList( ToolBase toolToSelectAfterLoad, bool selectFirstToolIfNotFound )
		{
			if ( this.coCategories.SelectedIndex < 0 )
				return;

			try
			{
				this.lstTools.BeginUpdate( );

				this.lstTools.Items.Clear( );

				// reset the tools panel to no selected tools
				this.OnToolDeselected( );

				CategoryWrapper categoryWrapper = this.coCategories.Items[this.coCategories.SelectedIndex].DataValue as CategoryWrapper;
				if ( null != categoryWrapper )
					DesignerUtilities.LoadToolsList( this.toolbarsManager, this.lstTools, categoryWrapper, this.designMode );
			}
			finally 
			{
				try { this.lstTools.EndUpdate( ); }
				catch {}
			}

			// Selection happens after EndUpdate, so lstTools_SelectedIndexChanged loads the
			// property panels for the chosen tool.
			this.SelectToolInToolsList( toolToSelectAfterLoad, selectFirstToolIfNotFound );


		}
		#endregion ReloadToolsList

		#region RemoveToolFromList
		
		/// <summary>
		/// Removes by index without touching the selection or the manager.
		/// </summary>
		private void RemoveToolFromList( int index )
		{
			this.lstTools.Items.RemoveAt( index );
		}
		#endregion RemoveToolFromList

		#region SaveSettingsToRegistry
		
		/// <summary>
		/// Writes the values that ApplySettingsFromRegistry reads, by the same names. OpenSubKey
		/// returns null for a missing key, and then nothing is written. Any exception is swallowed.
		/// </summary>
		private void SaveSettingsToRegistry( )
		{
			try
			{
				string registryUserDomainName = Microsoft.Win32.Registry.CurrentUser.Name;

				// Request permission to use the Registry
				//
				RegistryPermission res = new RegistryPermission(RegistryPermissionAccess.AllAccess, registryUserDomainName);
			
				// if we can assert at this security level, do so (we don't assert for 
				// trusted scenarios such as OWC).
				//
				if ( Utilities.CanAssert )
					res.Assert();
				
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey( CustomizeDialog.REG_KEY, true );

				// we were able to open the key, save the values
				//
				if ( null != key )
				{
					key.SetValue( "DialogX", this.Location.X );
					key.SetValue( "DialogY", this.Location.Y );

					if ( designMode )
					{
						key.SetValue( "DialogWidth", this.Size.Width );
						key.SetValue( "DialogHeight", this.Size.Height );
						key.SetValue( "ToolsSplitterPosition", this.spTools.SplitPosition );
						key.SetValue( "ToolbarsSplitterPosition", this.spToolbars.SplitPosition );
						// SetValue stores booleans as text, which Convert.ToBoolean parses back
						// when the settings are read.
						key.SetValue( "BasicProps", this.tabProps.SelectedTab.Index == 0 );

						key.SetValue( "SortTools", this.mnuSortTools.Checked );
					}
					else
					{
						key.SetValue( "SortCommands", this.mnuSortCommands.Checked );
					}
				}
			}
			catch
			{
			}
		}
		#endregion SaveSettingsToRegistry

		#region SelectEntryInShortcutsList

		/// <summary>
		/// Selects the combo entry for the shortcut, or the first entry when none matches.
		/// </summary>
		private void SelectEntryInShortcutsList( Shortcut shortcut )
		{
			for ( int i = 0; i < this.coShortcut.Items.Count; i++ )
			{
				ShortcutWrapper wrapper = this.coShortcut.Items[i].DataValue as ShortcutWrapper;
				if ( null != wrapper && wrapper.Shortcut == shortcut )
				{
					this.coShortcut.SelectedIndex = i;
					return ;
				}
			}
			
			this.coShortcut.SelectedIndex = 0;
		}

		#endregion

		#region SelectToolInToolsList

		/// <summary>
		/// Selects the tool found by key or, when missing and allowed, the first entry; otherwise
		/// the selection is left as is.
		/// </summary>
		private void SelectToolInToolsList( ToolBase tool, bool selectFirstEntryIfNotFound )
		{
			int index = FindToolInListBox( tool, this.lstTools );
			if ( index > -1 && index < this.lstTools.Items.Count )
				this.lstTools.SelectedIndex = index;
			else if ( selectFirstEntryIfNotFound
				&& this.lstTools.Items.Count > 0 )
				this.lstTools.SelectedIndex = 0;
		}
		#endregion SelectToolInToolsList

		#region SelectToolbarInToolbarList
		
		/// <summary>
		/// Same rule as SelectToolInToolsList, for the toolbar check list.
		/// </summary>
		private void SelectToolbarInToolbarList( UltraToolbar toolbarToSelect, bool selectFirstEntryIfNotFound )
		{
			int index = FindToolbarInToolbarList( toolbarToSelect );
			if ( index > -1 && index < this.lstToolbars.Items.Count )
				this.lstToolbars.SelectedIndex = index;
			else if ( selectFirstEntryIfNotFound
				&& this.lstToolbars.Items.Count > 0 )
				this.lstToolbars.SelectedIndex = 0;
		}
		#endregion SelectToolbarInToolbarList

		#region UpdateSelectedToolCaption

		/// <summary>
		/// Writes the caption only while the caption box is the active edit, then clears it, so
		/// repeated triggers (Enter then Leave) write once.
		/// </summary>
		private void UpdateSelectedToolCaption( )
		{
			if ( ActiveEditType.Caption == this.activeEditType )
			{
				if ( null != this.SelectedTool )
					this.SelectedTool.SharedProps.Caption = this.txtCaption.Text;

				this.activeEditType = ActiveEditType.None;
			}
		}
		#endregion UpdateSelectedToolCaption

		#region UpdateSelectedToolCategory

		/// <summary>
		/// Commits the category typed or chosen in the combo. The unassigned entry is stored as an
		/// empty category. The active type is cleared only when asked, so selection changes keep
		/// committing while the combo has focus.
		/// </summary>
		private void UpdateSelectedToolCategory( bool clearActiveEditType )
		{
			if ( ActiveEditType.Category == this.activeEditType )
			{
				if ( null != this.SelectedTool )
				{
					// Ensure the word 'none' doesn't find its way into the category.

					if ( this.coCategory.Text != SR.GetString( "CustomizeCategoryUnassigned" ) )
						this.SelectedTool.SharedProps.Category = this.coCategory.Text;
					else
						this.SelectedTool.SharedProps.Category = "";
				}

				if ( clearActiveEditType )
					this.activeEditType = ActiveEditType.None;
			}
		}
		#endregion UpdateSelectedToolCategory

		#region UpdateSelectedToolKey

		/// <summary>
		/// Writes the key while the key box is the active edit. Any exception from the assignment
		/// is reported as a key-exists message, and the text box keeps the rejected key.
		/// </summary>
		private void UpdateSelectedToolKey()
		{
			if ( ActiveEditType.Key == this.activeEditType )
			{
				if ( null != this.SelectedTool )
				{
					try
					{
						this.SelectedTool.Key = this.txtKey.Text;
					}
					catch
					{
						// The new key is already there. tell the user not to do it.
						//
						string message = SR.GetString( "CustomizeToolKeyExistsError", this.txtKey.Text );
						UltraMessageBoxManager.Show( this, message, SR.GetString( "CustomizeToolKeyExistsErrorTitle"),
							 MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
					}
				}

				this.activeEditType = ActiveEditType.None;
			}
		}
		#endregion UpdateSelectedToolKey

		#region UpdateSelectedToolShortcut

		/// <summary>
		/// Writes the chosen Shortcut only while the shortcut combo is the active edit and an entry
		/// is selected.
		/// </summary>
		private void UpdateSelectedToolShortcut( bool clearActiveEditType )
		{
			if ( ActiveEditType.Shortcut == this.activeEditType )
			{
				if ( null != this.SelectedTool && this.coShortcut.SelectedIndex > -1 )
				{
					ShortcutWrapper keyWrapper = this.coShortcut.Items[this.coShortcut.SelectedIndex].DataValue as ShortcutWrapper;
					if ( null != keyWrapper )
						this.SelectedTool.SharedProps.Shortcut = keyWrapper.Shortcut;
				}

				if ( clearActiveEditType )
					this.activeEditType = ActiveEditType.None;
			}
		}
		#endregion UpdateSelectedToolShortcut

		#region cmdRearrangeCommands_Click
		
		/// <summary>
		/// Opens the rearrange dialog, passing this dialog; the customizer's IsEnabled still allows
		/// customizing while it is open.
		/// </summary>
		private void cmdRearrangeCommands_Click( object sender, System.EventArgs e )
		{
			CustomizeDialogRearrangeCommands dlg = new CustomizeDialogRearrangeCommands( this.toolbarsManager, this );
			this.ShowDialog( dlg );
			dlg.Dispose( );
		}

		#endregion

		#region SubObjectPropChangeHandler

		/// <summary>
		/// Property used to get, if not create, subobject prop change event.
		/// Using this allows this form to be garbage collected, since otherwise a
		/// delegate is being used which makes this form keep a permanent reference 
		/// to this form.
		/// </summary>
		protected Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			// Created on first use and then reused, so handlers added in OnToolSelected and
			// lstToolbars_SelectedIndexChanged can be removed in OnToolDeselected and Dispose with
			// the same delegate.
			get
			{
				if ( null == this.subObjectPropChangeHandler )
				{
					this.subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );
				}

				return this.subObjectPropChangeHandler;
			}
		}

		#endregion 

		#region IsFullTrust

		/// <summary>
		/// Returns true if the dialog is being displayed in an full trust environment.
		/// This is used to determine whether the dialog can resize to smaller size since 
		/// when its displayed in IE, it can't be sized to smaller size property.
		/// </summary>
		protected virtual bool IsFullTrust
		{
			// Derived dialogs can override this; while it returns false, the constructor and Load
			// apply the minimum-size logic.
			get
			{
				// Just return false assuming that derived classes will likely be doing the
				// permission dependent code.
				// 
				return false;
			}
		}

		#endregion

		#endregion Helpers

		#region Event OnToolContextMenuClicked/OnToolContextMenuClosed

		/// <summary>
		/// Occurs when a tool on the popup that's being handled in this dialog gets
		/// dismissed (i.e. after a popup is closed).
		/// </summary>
		public event System.EventHandler OnToolContextMenuClosed;

		/// <summary>
		/// Occurs when a tool on the popup that's being handled in this dialog gets
		/// clicked.
		/// </summary>
		public event System.EventHandler OnToolContextMenuClicked;

		#endregion

		#region PopupMenuDesigner
		
		/// <summary>
		/// Design mode only; adds a popup designer tab once, keyed so a second call finds it and
		/// returns.
		/// </summary>
		private void CreatePopupMenuDesignerTab( )
		{
			if ( ! this.designMode )
				return;

			if ( tabMain.Tabs.IndexOf( "PopupMenuDesigner" ) >= 0 )
				return;

			this.popupMenuDesigner = new Infragistics.Win.UltraWinToolbars.Design.PopupMenuDesignerControl( this.ToolCustomizer, this.toolbarsManager );
			this.popupMenuDesigner.Dock = DockStyle.Fill;

			this.tabMain.Tabs.Add( "PopupMenuDesigner", SR.GetString( "CustomizeDialog_PopupMenuDesigner" ) );
			this.tabMain.Tabs["PopupMenuDesigner"].TabPage.Controls.Add( this.popupMenuDesigner );
		}
		#endregion PopupMenuDesigner

		#region CustomizerDialogCustomizer Class

		/// <summary>
		/// Customizer that connects the manager's customize callbacks to the dialog: selection, new
		/// tools, drag start and end, context menus, hit tests and modal children. It reports the
		/// dialog as its capture control and dock container.
		/// </summary>
		internal class CustomizerDialogCustomizer : DesignTimeToolbarCustomizerBase
		{
			private CustomizeDialog dialog;

			internal CustomizerDialogCustomizer( CustomizeDialog dialog )
			{
				this.dialog = dialog;
			}

			/// <summary>
			/// Offers the toolbar list only in design mode when at least one toolbar is not
			/// inherited.
			/// </summary>
			public override bool ShouldDisplayToolbarList
			{
				get
				{
					if ( ! this.ManagerBeingDesigned.IsDesignMode )
						return false;

					using ( ToolbarsCollection.ToolbarEnumerator enumerator = this.ManagerBeingDesigned.Toolbars.GetEnumerator( ) )
					{
						while ( enumerator.MoveNext( ) )
						{
							UltraToolbar toolbar = enumerator.Current;
							if ( ! toolbar.Inherited )
								return true;
						}
					}

					return false;
				}
			}

			/// <summary>
			/// Recognizes the dialog's own window handle before falling back to the base test.
			/// </summary>
			public override bool IsCustomizeDialogHandle( IntPtr handle )
			{
				if ( null != this.dialog 
					&& this.dialog.IsHandleCreated 
					&& this.dialog.Handle == handle )
				{
					return true;
				}
		
				return base.IsCustomizeDialogHandle( handle );
			}

			// Display the new tool place holder only at design time.
			// 
			public override bool ShouldDisplayNewToolPlaceHolder( object toolsOwner )
			{
				// The new-tool placeholder follows the dialog's mode, whatever the owner.
				return this.IsDesignMode;
			}

			/// <summary>
			/// Resyncs the category combo and tools list to the new tool, and tells the popup
			/// designer before the base handling.
			/// </summary>
			public override void OnNewToolAdded( ToolBase tool )
			{
				this.dialog.ReSyncToolAndCategoryLists( tool );

				if ( null != dialog.popupMenuDesigner )
					dialog.popupMenuDesigner.OnNewToolCreated( tool );

				base.OnNewToolAdded( tool );
			}

			/// <summary>
			/// Only UltraToolbar instances are forwarded to the dialog; other toolbar kinds return
			/// without the base call.
			/// </summary>
			public override void OnToolbarClicked( UltraToolbarBase toolbar )
			{
				if ( ! ( toolbar is UltraToolbar ) )
					return;

				this.dialog.OnToolbarClicked( (UltraToolbar)toolbar );

				base.OnToolbarClicked( toolbar );
			}

			/// <summary>
			/// Insertions into a popup menu refresh the designer lists.
			/// </summary>
			public override void OnExistingToolsInserted( ToolsCollectionBase destination )
			{
				if ( null != destination && destination.OwnerIsPopupMenu )
				{
					if ( null != dialog.popupMenuDesigner )
						dialog.popupMenuDesigner.RefreshLists( );
				}

				base.OnExistingToolsInserted( destination );
			}

			public override void OnNewCustomizeToolSelected( ToolBase tool, System.Drawing.Point mousePoint )
			{
				this.dialog.OnNewCustomizeToolSelected( tool, mousePoint );

				base.OnNewCustomizeToolSelected( tool, mousePoint );
			}

			public override void OnToolbarsManagerInitialized( UltraToolbarsManager manager )
			{
				this.dialog.OnToolbarsManagerInitialized( manager );

				base.OnToolbarsManagerInitialized( manager );
			}

			/// <summary>
			/// The dialog clears its default buttons before the base drag logic runs.
			/// </summary>
			public override void DragItemStart( DragItemType itemType )
			{
				this.dialog.DragToolStart( );

				base.DragItemStart( itemType );
			}

			/// <summary>
			/// Restores the default buttons, runs the base logic, then reactivates the dialog if it
			/// is still shown and not being disposed.
			/// </summary>
			public override void DragItemEnd( DragItemType itemType )
			{
				this.dialog.DragToolEnd( );
				
				base.DragItemEnd( itemType );

				// Re-activate the form after the determination of whether the tool is
				// dragged to the customize dialog.
				//
				if ( ! this.dialog.Disposing && ! this.dialog.IsDisposed && this.dialog.Visible )
					ToolbarsManagerUtilities.ActivateForm( this.dialog );
			}

			/// <summary>
			/// Uses the display rectangle in screen coordinates; false until the window handle
			/// exists.
			/// </summary>
			public override bool IsPointOverCustomizer( System.Drawing.Point screenPt )
			{
				if ( ! this.dialog.IsHandleCreated )
					return false;

				Rectangle customizerRect = this.dialog.RectangleToScreen( 
					this.dialog.DisplayRectangle);

				return customizerRect.Contains( screenPt );
			}

			public override bool IsPointInCurrentOpenSubForm( System.Drawing.Point pt )
			{
				return this.dialog.IsPointInCurrentOpenSubForm( pt );
			}

			/// <summary>
			/// Disabled while another modal form, other than the rearrange dialog, is active.
			/// </summary>
			public override bool IsEnabled
			{
				get
				{
					// Customizing is not possible while another modal dialog, other than the
					// rearrange commands dialog, is active.
					//
					Form activeForm = ToolbarsManagerUtilities.ActiveForm;
					if ( null != activeForm 
						&& activeForm != this.dialog 
						&& activeForm.Modal 
						&& ! ( activeForm is CustomizeDialogRearrangeCommands ) )
						return false;

					return base.IsEnabled;
				}
			}

			/// <summary>
			/// Child dialogs shown by the customizer are owned by the dialog.
			/// </summary>
			public override System.Windows.Forms.DialogResult ShowDialog( System.Windows.Forms.Form form )
			{
				return form.ShowDialog( this.dialog );
			}

			public override IWin32Window DialogOwner
			{
				get { return this.dialog; }
			}

			/// <summary>
			/// Mirrors the dialog's mode for the base class.
			/// </summary>
			protected override bool IsDesignMode
			{
				get { return this.dialog.designMode; }
			}

			/// <summary>
			/// Capture goes to the dialog, whose mouse handlers forward events back to the manager.
			/// </summary>
			protected override Control ControlToReceiveCapture
			{
				get { return this.dialog; }
			}

			protected override Control DockWithinContainer
			{
				get { return this.dialog; }
			}

			protected internal override UltraToolbarsManager ManagerBeingDesigned
			{
				get { return this.dialog.toolbarsManager; }
			}

			/// <summary>
			/// For manager-owned tools, Enter and Escape are kept from closing the dialog while the
			/// menu is open; the closeup handler restores them.
			/// </summary>
			protected override void OnToolContextMenuDropDown( object sender, ToolDropdownEventArgs e )
			{
				if ( e.Tool.OwnerIsToolbarsManager )
				{

					this.dialog.AcceptButton = null;
					this.dialog.CancelButton = null;

				}
			
				base.OnToolContextMenuDropDown( sender, e );
			}

			/// <summary>
			/// Base handling runs first, then the dialog restores buttons and raises its event.
			/// </summary>
			protected override void OnToolContextMenuCloseup( object sender, ToolDropdownEventArgs e )
			{
				base.OnToolContextMenuCloseup( sender, e );
			
				this.dialog.OnToolContextMenuCloseup( sender, e );
			}

			protected override void OnToolContextMenuClick( object sender, ToolClickEventArgs e )
			{
				base.OnToolContextMenuClick( sender, e );
				this.dialog.OnToolContextMenuClick( sender, e );
			}

			/// <summary>
			/// Clears the placeholder and the tool being edited; ShowDialog calls this before every
			/// modal child.
			/// </summary>
			internal void ClearToolBeingCustomized( )
			{
				this.PlaceHolderTool = null;
				this.ToolBeingEdited = null;
			}
		}

		#endregion // CustomizerDialogCustomizer Class
		
		#region ToolCustomizer

		/// <summary>
		/// Created on first use and never recreated once the dialog is disposed, in which case it
		/// returns null.
		/// </summary>
		internal CustomizerDialogCustomizer ToolCustomizer
		{
			get
			{
				if ( null == ( this.toolCustomizer ) && ! this.IsDisposed )
					this.toolCustomizer = new CustomizerDialogCustomizer( this );

				return this.toolCustomizer;
			}
		}
		#endregion ToolCustomizer

		#region ShowDialog

		/// <summary>
		/// Shows a child form modally, owned by this dialog. App-styling settings pass to styled
		/// dialogs first. The open child is recorded for hit tests, and the previous one is
		/// restored in finally, so nested child dialogs unwind in order.
		/// </summary>
		private DialogResult ShowDialog( Form dialog )
		{
			if ( dialog is Infragistics.Win.AppStyling.AppStyledDialogBase )
				( (Infragistics.Win.AppStyling.AppStyledDialogBase)dialog ).SetApplicationStylingProperties( 
					this.StyleLibraryName, this.StyleSetName, this.UseAppStyling );

			Form oldCurrentOpenSubForm = this.currentOpenSubForm;
			
			try
			{
				this.currentOpenSubForm = dialog;

				// Clears any tool being customized before the child opens.
				this.ToolCustomizer.ClearToolBeingCustomized( );
				
				return dialog.ShowDialog( this );
			}
			finally
			{
				this.currentOpenSubForm = oldCurrentOpenSubForm;
			}
		}
		#endregion // ShowDialog

		#region IOwnedForm.Owner

		/// <summary>
		/// The form is owned by the manager's first dock area; null when there is no manager or no
		/// dock areas.
		/// </summary>
		Control IOwnedForm.Owner
		{
			get
			{
				if ( this.toolbarsManager == null || this.toolbarsManager.GetDockAreas().Length < 1 )
					return null;

				return this.toolbarsManager.GetDockAreas( )[0];
			}
		}

		#endregion // IOwnedForm.Owner

		#endregion Instance members
	}
	#endregion CustomizeDialog
}
