/*
 * Lets the user pick a menu or toolbar from the toolbars manager and then add, delete, reorder,
 * regroup, reset or modify the tools it holds. On load, two combos are filled by walking the
 * toolbars and their popup menus recursively, with a StackEx holding the caption path and each
 * entry a ToolsHolder that wraps one toolbar or popup menu. The radio buttons keep one combo
 * enabled at a time. The selection in the enabled combo drives LoadToolsList, which rebuilds
 * lstTools and then calls SetButtonsEnabledStatus. Each edit changes the selected ToolsCollection
 * or a tool's CustomizedIsFirstInGroup, reloads the list and then restores a selection, usually by
 * finding the tool again.
 */
#region Using directives
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win.Misc;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.UltraMessageBox;
using Infragistics.Win.IGControls;
using Infragistics.Win.UltraWinEditors;

#endregion Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Summary description for CustomizeDialogRearrangeCommands.
	/// </summary>
	public class CustomizeDialogRearrangeCommands : Infragistics.Win.AppStyling.AppStyledDialogBase, IOwnedForm
	{
		private Infragistics.Win.Misc.UltraLabel lblChoose;
		private Infragistics.Win.IGControls.IGRadioButton opMenuBar;
		private Infragistics.Win.IGControls.IGRadioButton opToolbar;
		private Infragistics.Win.Misc.UltraButton cmdReset;
		private Infragistics.Win.Misc.UltraButton cmdAdd;
		private Infragistics.Win.Misc.UltraButton cmdDelete;
		private Infragistics.Win.Misc.UltraButton cmdMoveUp;
		private Infragistics.Win.Misc.UltraButton cmdMoveDown;
		private Infragistics.Win.Misc.UltraButton cmdClose;
		private System.Windows.Forms.ListBox lstTools;
		private Infragistics.Win.Misc.UltraButton cmdModifySelection;

		private Infragistics.Win.Misc.UltraLabel lblCommands;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// coMenubar lists the popup menus found under main menu bars, and coToolbar lists visible
		/// toolbars and their submenus. Items are added as ToolsHolder objects and read back
		/// through their DataValue.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraComboEditor coMenubar;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor coToolbar;
		private UltraToolbarsManager toolbarsManager;
		/// <summary>
		/// Supplies the tool context menu shown by Modify Selection, and raises the closed and
		/// clicked events that refresh this dialog's list.
		/// </summary>
		private CustomizeDialog customizeDialog;
		/// <summary>
		/// Set when the two context menu handlers are attached, so that they are attached at most
		/// once and detached in OnClosed.
		/// </summary>
		private bool hookedCustomizeDialogContextMenuClosedOrClickedEvent = false;
		
		private Infragistics.Win.AppStyling.Runtime.InboxControlStyler inboxControlStyler1;
		private Infragistics.Win.Misc.UltraGroupBox backgroundPanel;

		// The tool whose context menu was displayed through the Modify Selection button.
		//
		private ToolBase modifySelectionTool = null;

		// Takes in a CustomizeDialog as a parameter to use for displaying context menus.
		// 
		public CustomizeDialogRearrangeCommands( UltraToolbarsManager toolbarsManager, CustomizeDialog customizeDialog )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();



			this.toolbarsManager = toolbarsManager;
			this.customizeDialog = customizeDialog;

			// Must follow InitializeComponent, because it overwrites the designer's texts with
			// resource strings.
			this.InitializeDialogStrings();

			this.MaximizeBox = true;
			this.MinimizeBox = true;
			// The designer sets ControlBox to false; turning it on here, with maximize and
			// minimize left off below, leaves only the close box on the title bar.
			this.ControlBox = true;

			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			
			base.Dispose( disposing );
		}
		

		# region CloseSupportForModelessForm

		protected override void OnClosed( EventArgs e )
		{
			base.OnClosed( e );

			// Handlers are removed only if cmdModifySelection_Click attached them. Clearing the
			// flag lets a later click attach them again.
			if ( this.hookedCustomizeDialogContextMenuClosedOrClickedEvent )
			{
				this.customizeDialog.OnToolContextMenuClosed -= new System.EventHandler( this.OnToolContextMenuClosedOrClicked );
				this.customizeDialog.OnToolContextMenuClicked -= new System.EventHandler( this.OnToolContextMenuClosedOrClicked );

				this.hookedCustomizeDialogContextMenuClosedOrClickedEvent = false;
			}
		}


		# endregion // CloseSupportForModelessForm

		#region OnLoad

		/// <summary>
		/// Called when the form is loading.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			// Initialize the control styler that will apply the style properties to the form elements, 
			// if applicable.
			this.inboxControlStyler1.ApplyAppStyling = this.UseAppStyling ? ApplyAppStyling.Always : ApplyAppStyling.Never;
			// The styler settings are set before base.OnLoad, which raises the Load event whose
			// handler fills the combos and the list.
			this.inboxControlStyler1.DefaultStyleSetName = this.StyleSetName;
			this.inboxControlStyler1.DefaultStyleLibraryName = this.StyleLibraryName;

			base.OnLoad(e);

			// The form appearance defaults of the app styling framework are only applied to the direct
			// children of the dialog, so apply the styling defaults to the children of panels, group boxes
			// etc. as well.
			//
			Infragistics.Win.AppStyling.StyleUtilities.SynchronizeComponentRoleSettingsOnChildren( this, this.UseAppStyling, this.StyleSetName, true, this.StyleLibraryName );
		}

		#endregion // OnLoad

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomizeDialogRearrangeCommands));
			this.lblChoose = new Infragistics.Win.Misc.UltraLabel();
			this.opMenuBar = new Infragistics.Win.IGControls.IGRadioButton();
			this.opToolbar = new Infragistics.Win.IGControls.IGRadioButton();
			this.coMenubar = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.coToolbar = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.lblCommands = new Infragistics.Win.Misc.UltraLabel();
			this.lstTools = new System.Windows.Forms.ListBox();
			this.cmdReset = new Infragistics.Win.Misc.UltraButton();
			this.cmdAdd = new Infragistics.Win.Misc.UltraButton();
			this.cmdDelete = new Infragistics.Win.Misc.UltraButton();
			this.cmdMoveUp = new Infragistics.Win.Misc.UltraButton();
			this.cmdMoveDown = new Infragistics.Win.Misc.UltraButton();
			this.cmdClose = new Infragistics.Win.Misc.UltraButton();
			this.cmdModifySelection = new Infragistics.Win.Misc.UltraButton();
			this.inboxControlStyler1 = new Infragistics.Win.AppStyling.Runtime.InboxControlStyler(this.components);
			this.backgroundPanel = new Infragistics.Win.Misc.UltraGroupBox();
			((System.ComponentModel.ISupportInitialize)(this.coMenubar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.coToolbar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).BeginInit();
			this.backgroundPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblChoose
			// 
			appearance2.BackColor = System.Drawing.Color.Transparent;
			this.lblChoose.Appearance = appearance2;
			this.lblChoose.Location = new System.Drawing.Point(8, 8);
			this.lblChoose.Name = "lblChoose";
			this.lblChoose.Size = new System.Drawing.Size(304, 16);
			this.lblChoose.TabIndex = 0;
			this.lblChoose.Text = "Choose a menu or toolbar to rearrange:";
			// 
			// opMenuBar
			// 
			this.opMenuBar.BackColor = System.Drawing.Color.Transparent;
			this.opMenuBar.Checked = true;
			this.opMenuBar.Location = new System.Drawing.Point(12, 29);
			this.opMenuBar.Name = "opMenuBar";
			this.inboxControlStyler1.SetStyleSettings(this.opMenuBar, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this.opMenuBar.Size = new System.Drawing.Size(112, 16);
			this.opMenuBar.TabIndex = 1;
			this.opMenuBar.TabStop = true;
			this.opMenuBar.Text = "Menu &Bar:";
			this.opMenuBar.UseVisualStyleBackColor = false;
			this.opMenuBar.CheckedChanged += new System.EventHandler(this.opMenuBar_CheckedChanged);
			// 
			// opToolbar
			// 
			this.opToolbar.BackColor = System.Drawing.Color.Transparent;
			this.opToolbar.Location = new System.Drawing.Point(12, 53);
			this.opToolbar.Name = "opToolbar";
			this.inboxControlStyler1.SetStyleSettings(this.opToolbar, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this.opToolbar.Size = new System.Drawing.Size(112, 16);
			this.opToolbar.TabIndex = 1;
			this.opToolbar.Text = "&Toolbar:";
			this.opToolbar.UseVisualStyleBackColor = false;
			this.opToolbar.CheckedChanged += new System.EventHandler(this.opToolbar_CheckedChanged);
			// 
			// coMenubar
			// 
			this.coMenubar.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
			this.coMenubar.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.coMenubar.Location = new System.Drawing.Point(130, 25);
			this.coMenubar.Name = "coMenubar";
			this.coMenubar.Size = new System.Drawing.Size(242, 22);
			this.coMenubar.TabIndex = 2;
			this.coMenubar.SelectionChanged += new System.EventHandler(this.coMenubar_SelectionChanged);
			// 
			// coToolbar
			// 
			this.coToolbar.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
			this.coToolbar.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.coToolbar.Enabled = false;
			this.coToolbar.Location = new System.Drawing.Point(130, 48);
			this.coToolbar.Name = "coToolbar";
			this.coToolbar.Size = new System.Drawing.Size(242, 22);
			this.coToolbar.TabIndex = 2;
			this.coToolbar.SelectionChanged += new System.EventHandler(this.coToolbar_SelectionChanged);
			// 
			// lblCommands
			// 
			appearance3.BackColor = System.Drawing.Color.Transparent;
			this.lblCommands.Appearance = appearance3;
			this.lblCommands.Location = new System.Drawing.Point(8, 80);
			this.lblCommands.Name = "lblCommands";
			this.lblCommands.Size = new System.Drawing.Size(66, 16);
			this.lblCommands.TabIndex = 3;
			this.lblCommands.Text = "&Commands:";
			// 
			// lstTools
			// 
			this.lstTools.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.lstTools.IntegralHeight = false;
			this.lstTools.Location = new System.Drawing.Point(13, 102);
			this.lstTools.Name = "lstTools";
			this.inboxControlStyler1.SetStyleSettings(this.lstTools, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this.lstTools.Size = new System.Drawing.Size(211, 255);
			this.lstTools.TabIndex = 5;
			this.lstTools.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lstTools_DrawItem);
			this.lstTools.SelectedIndexChanged += new System.EventHandler(this.lstTools_SelectedIndexChanged);
			this.lstTools.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.lstTools_MeasureItem);
			// 
			// cmdReset
			// 
			this.cmdReset.Location = new System.Drawing.Point(12, 363);
			this.cmdReset.Name = "cmdReset";
			this.cmdReset.Size = new System.Drawing.Size(75, 23);
			this.cmdReset.TabIndex = 6;
			this.cmdReset.Text = "&Reset...";
			this.cmdReset.Click += new System.EventHandler(this.cmdReset_Click);
			// 
			// cmdAdd
			// 
			this.cmdAdd.Location = new System.Drawing.Point(260, 104);
			this.cmdAdd.Name = "cmdAdd";
			this.cmdAdd.Size = new System.Drawing.Size(112, 23);
			this.cmdAdd.TabIndex = 6;
			this.cmdAdd.Text = "&Add...";
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			// 
			// cmdDelete
			// 
			this.cmdDelete.Location = new System.Drawing.Point(260, 136);
			this.cmdDelete.Name = "cmdDelete";
			this.cmdDelete.Size = new System.Drawing.Size(112, 23);
			this.cmdDelete.TabIndex = 6;
			this.cmdDelete.Text = "&Delete";
			this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
			// 
			// cmdMoveUp
			// 
			this.cmdMoveUp.Location = new System.Drawing.Point(260, 168);
			this.cmdMoveUp.Name = "cmdMoveUp";
			this.cmdMoveUp.Size = new System.Drawing.Size(112, 23);
			this.cmdMoveUp.TabIndex = 6;
			this.cmdMoveUp.Text = "Move &Up";
			this.cmdMoveUp.Click += new System.EventHandler(this.cmdMoveUp_Click);
			// 
			// cmdMoveDown
			// 
			this.cmdMoveDown.Location = new System.Drawing.Point(260, 200);
			this.cmdMoveDown.Name = "cmdMoveDown";
			this.cmdMoveDown.Size = new System.Drawing.Size(112, 23);
			this.cmdMoveDown.TabIndex = 6;
			this.cmdMoveDown.Text = "Move Dow&n";
			this.cmdMoveDown.Click += new System.EventHandler(this.cmdMoveDown_Click);
			// 
			// cmdClose
			// 
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.Location = new System.Drawing.Point(297, 363);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(75, 23);
			this.cmdClose.TabIndex = 6;
			this.cmdClose.Text = "Close";
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// cmdModifySelection
			// 
			this.cmdModifySelection.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			appearance4.Image = resources.GetObject("appearance1.Image");
			appearance4.ImageHAlign = Infragistics.Win.HAlign.Right;
			appearance4.ImageVAlign = Infragistics.Win.VAlign.Middle;
			appearance4.TextHAlignAsString = "Left";
			appearance4.TextVAlignAsString = "Bottom";
			this.cmdModifySelection.Appearance = appearance4;
			this.cmdModifySelection.Enabled = false;
			this.cmdModifySelection.Location = new System.Drawing.Point(260, 229);
			this.cmdModifySelection.Name = "cmdModifySelection";
			this.cmdModifySelection.Size = new System.Drawing.Size(112, 23);
			this.cmdModifySelection.TabIndex = 9;
			this.cmdModifySelection.Text = "Modify Selection";
			this.cmdModifySelection.Click += new System.EventHandler(this.cmdModifySelection_Click);
			// 
			// inboxControlStyler1
			// 
			this.inboxControlStyler1.ApplyAppStyling = Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.Never;
			// 
			// backgroundPanel
			// 
			this.backgroundPanel.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
			this.backgroundPanel.Controls.Add(this.cmdModifySelection);
			this.backgroundPanel.Controls.Add(this.lblChoose);
			this.backgroundPanel.Controls.Add(this.cmdMoveDown);
			this.backgroundPanel.Controls.Add(this.cmdMoveUp);
			this.backgroundPanel.Controls.Add(this.cmdDelete);
			this.backgroundPanel.Controls.Add(this.cmdAdd);
			this.backgroundPanel.Controls.Add(this.cmdReset);
			this.backgroundPanel.Controls.Add(this.opMenuBar);
			this.backgroundPanel.Controls.Add(this.lstTools);
			this.backgroundPanel.Controls.Add(this.opToolbar);
			this.backgroundPanel.Controls.Add(this.cmdClose);
			this.backgroundPanel.Controls.Add(this.lblCommands);
			this.backgroundPanel.Controls.Add(this.coMenubar);
			this.backgroundPanel.Controls.Add(this.coToolbar);
			this.backgroundPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.backgroundPanel.Location = new System.Drawing.Point(0, 0);
			this.backgroundPanel.Name = "backgroundPanel";
			this.backgroundPanel.Size = new System.Drawing.Size(384, 398);
			this.backgroundPanel.TabIndex = 10;
			// 
			// CustomizeDialogRearrangeCommands
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(384, 398);
			this.ControlBox = false;
			this.Controls.Add(this.backgroundPanel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.inboxControlStyler1.SetStyleSettings(this, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CustomizeDialogRearrangeCommands";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Rearrange Commands";
			this.Load += new System.EventHandler(this.CustomizeDialogRearrangeCommands_Load);
			((System.ComponentModel.ISupportInitialize)(this.coMenubar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.coToolbar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).EndInit();
			this.backgroundPanel.ResumeLayout(false);
			this.backgroundPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region InitializeDialogStrings

		/// <summary>
		/// The AccessibleName assignments copy the Text values that were just localized, so they
		/// must come after the GetString assignments.
		/// </summary>
		private void InitializeDialogStrings( )
		{

			// Give title a suffix like other dialog
			//
			this.Text = Shared.SR.GetString( "CustomizeDlgRearrangeCommands_Title" );

			this.lblChoose.Text		   = Shared.SR.GetString( "CustomizeDlgRearrangeCommands_Choose" );
			this.opMenuBar.Text			= Shared.SR.GetString( "CustomizeDlgRearrangeCommands_MenuBar" );
			this.opToolbar.Text		  = Shared.SR.GetString( "CustomizeDlgRearrangeCommands_Toolbar" );
			this.lblCommands.Text		= Shared.SR.GetString( "CustomizeDlgRearrangeCommands_Commands" );
			this.cmdAdd.Text			= Shared.SR.GetString( "CustomizeDlgRearrangeCommands_Add" );
			this.cmdDelete.Text			= Shared.SR.GetString( "CustomizeDlgRearrangeCommands_Delete" );
			this.cmdMoveUp.Text			= Shared.SR.GetString( "CustomizeDlgRearrangeCommands_MoveUp" );
			this.cmdMoveDown.Text		= Shared.SR.GetString( "CustomizeDlgRearrangeCommands_MoveDown" );
			this.cmdModifySelection.Text = Shared.SR.GetString( "CustomizeDlgRearrangeCommands_ModifySelection" );
			this.cmdReset.Text			= Shared.SR.GetString( "CustomizeDlgRearrangeCommands_Reset" );
			this.cmdClose.Text			= Shared.SR.GetString( "CustomizeDlgRearrangeCommands_Close" );

			// AccessibleRole
			//
			this.AccessibleName = Text;
			this.AccessibleDescription = Shared.SR.GetString( "CustomizeDlgRearrangeCommands_Title_AccessibleDescription" );
			this.opMenuBar.AccessibleName = this.opMenuBar.Text;
			this.opMenuBar.AccessibleDescription = Shared.SR.GetString( "CustomizeDlgRearrangeCommands_MenuBar_AccessibleDescription" );
			// Each combo has no label of its own, so it takes the name and description of the
			// radio button beside it.
			this.coMenubar.AccessibleName = this.opMenuBar.Text;
			this.coMenubar.AccessibleDescription = Shared.SR.GetString( "CustomizeDlgRearrangeCommands_MenuBar_AccessibleDescription" );
			this.opToolbar.AccessibleName = this.opToolbar.Text;
			this.opToolbar.AccessibleDescription = Shared.SR.GetString( "CustomizeDlgRearrangeCommands_Toolbar_AccessibleDescription" );
			this.coToolbar.AccessibleName = this.opToolbar.Text;
			this.coToolbar.AccessibleDescription = Shared.SR.GetString( "CustomizeDlgRearrangeCommands_Toolbar_AccessibleDescription" );
			this.lblCommands.AccessibleName = this.lblCommands.Text;
			this.cmdAdd.AccessibleName = this.cmdAdd.Text;
			this.cmdAdd.AccessibleDescription = Shared.SR.GetString( "CustomizeDlgRearrangeCommands_Add_AccessibleDescription" );
			this.cmdDelete.AccessibleName = this.cmdDelete.Text;
			this.cmdDelete.AccessibleDescription = Shared.SR.GetString( "CustomizeDlgRearrangeCommands_Delete_AccessibleDescription" );
			this.cmdMoveUp.AccessibleName = this.cmdMoveUp.Text;
			this.cmdMoveUp.AccessibleDescription = Shared.SR.GetString( "CustomizeDlgRearrangeCommands_MoveUp_AccessibleDescription" );
			this.cmdMoveDown.AccessibleName = this.cmdMoveDown.Text;
			this.cmdMoveDown.AccessibleDescription = Shared.SR.GetString( "CustomizeDlgRearrangeCommands_MoveDown_AccessibleDescription" );
			this.cmdModifySelection.AccessibleName = this.cmdModifySelection.Text;
			this.cmdModifySelection.AccessibleDescription = Shared.SR.GetString( "CustomizeDlgRearrangeCommands_ModifySelection_AccessibleDescription" );
			this.cmdReset.AccessibleName = this.cmdReset.Text;
			this.cmdReset.AccessibleDescription = Shared.SR.GetString( "CustomizeDlgRearrangeCommands_Reset_AccessibleDescription" );
			this.cmdClose.AccessibleName = this.cmdClose.Text;
		}

		#endregion // InitializeDialogStrings

		#region LoadMenubarCombo

		/// <summary>
		/// Main menu bars themselves are not added as entries, only their popup menus. The path
		/// starts empty, so a submenu Recent under File is shown as "File | Recent".
		/// </summary>
		private void LoadMenubarCombo( )
		{
			StackEx currentPath = new StackEx( );
			foreach ( UltraToolbar toolbar in this.toolbarsManager.Toolbars )
			{
				if ( toolbar.IsMainMenuBar )
				{
					this.ProcessTools( toolbar.Tools, currentPath, this.coMenubar );
				}
			}

		
			// Selecting entry 0 raises SelectionChanged, and the list loads because coMenubar is
			// the enabled combo at start.
			if ( this.coMenubar.Items.Count > 0 )
				this.coMenubar.SelectedIndex = 0;
		}

		#endregion // LoadMenubarCombo

		#region LoadToolbarCombo

		/// <summary>
		/// Each visible toolbar, the main menu bar included, gets its own entry. Submenus are added
		/// only for other toolbars, since coMenubar already lists the main menu's popups. The
		/// toolbar is pushed first, so a submenu Options on toolbar Standard shows as "Standard |
		/// Options".
		/// </summary>
		private void LoadToolbarCombo( )
		{
			StackEx currentPath = new StackEx( );
			foreach ( UltraToolbar toolbar in this.toolbarsManager.Toolbars )
			{
				if ( toolbar.VisibleResolved )
				{
					currentPath.Push( toolbar );
					
					ToolsHolder toolsHolder = new ToolsHolder( toolbar, currentPath.ToStringArray( ) );
					this.coToolbar.Items.Add( toolsHolder );

					if ( ! toolbar.IsMainMenuBar )
					{
						this.ProcessTools( toolbar.Tools, currentPath, this.coToolbar );
					}

					// Popping restores an empty path before the next toolbar is processed.
					currentPath.Pop( );
				}
			}

			// coToolbar is disabled while the menu bar option is checked, so this selection does
			// not reload the list.
			if ( this.coToolbar.Items.Count > 0 )
				this.coToolbar.SelectedIndex = 0;
		}

		#endregion // LoadToolbarCombo

		#region LoadToolsList

		/// <summary>
		/// Reloads from whichever combo is enabled and has a selection, checking the menu combo
		/// first. If neither applies, nothing is reloaded.
		/// </summary>
		private void LoadToolsList( )
		{
			if ( this.coMenubar.Enabled && this.coMenubar.SelectedIndex > -1 )
				this.LoadToolsList( this.coMenubar.Items[  this.coMenubar.SelectedIndex ].DataValue as ToolsHolder );
			else if ( this.coToolbar.Enabled && this.coToolbar.SelectedIndex > -1 )
				this.LoadToolsList( this.coToolbar.Items[ this.coToolbar.SelectedIndex ].DataValue as ToolsHolder );
		}

		/// <summary>
		/// The clear and refill happen between BeginUpdate and EndUpdate so the list repaints only
		/// once. A null holder leaves the list as it was, but the buttons are still refreshed.
		/// </summary>
		private void LoadToolsList( ToolsHolder toolsHolder ) 
		{
			if ( null != toolsHolder ) 
			{
				this.lstTools.BeginUpdate( );
				this.lstTools.Items.Clear( );

				CategoryWrapper allToolsCategory = new CategoryWrapper( Shared.SR.GetString( "CustomizeCategoryAllCommands" ), CategoryType.AllCommands );

				// A holder wraps only one object, so at most one of these branches applies.
				if ( null != toolsHolder.PopupMenuTool )
				{
					// Pass in false for recursiveAdd so that the same tool doesn't get added again and again.
					//
					DesignerUtilities.AddCollectionToolsToList( toolsHolder.PopupMenuTool.Tools, this.lstTools.Items, allToolsCategory, false, true );
				}
				else if ( null != toolsHolder.Toolbar ) 
				{
					// Same as above.
					//
					DesignerUtilities.AddCollectionToolsToList( toolsHolder.Toolbar.Tools, this.lstTools.Items, allToolsCategory, false, true );
				}

				// Selecting entry 0 raises SelectedIndexChanged, which also updates the buttons.
				if ( this.lstTools.Items.Count > 0 )
					this.lstTools.SelectedIndex = 0;

				this.lstTools.EndUpdate( );
			}

			this.SetButtonsEnabledStatus( );
		}

		#endregion // LoadToolsList

		#region ProcessTools

		/// <summary>
		/// Works depth first, adding each popup menu to the combo before its children, so the combo
		/// order follows the menu tree. Tools that are not popup menus are skipped.
		/// </summary>
		private void ProcessTools( ToolsCollection tools, StackEx currentPath, UltraComboEditor combo )
		{
			foreach ( ToolBase tool in tools )
			{
				if ( tool is PopupMenuTool )
				{
					// The walk climbs the owning menus. If any owner has the same Key as this
					// tool, the menu sits inside its own submenus. For example, if A contains B
					// and B contains A, the inner A reaches an owner keyed A and is skipped. Keys
					// are compared, not references.
					bool popupToolIsTheOnlyParent = false;

					PopupMenuTool popupTool = tool as PopupMenuTool;

					// Skip a menu that is contained in its own submenus, otherwise the
					// recursion below would overflow the stack.
					//
					while ( null != popupTool && popupTool.OwnerIsMenuInternal )
					{
						if ( popupTool.OwningMenuInternal.Key == tool.Key )
						{
							popupToolIsTheOnlyParent = true;
							break;
						}

						popupTool = popupTool.OwningMenuInternal;
					}

					if ( ! popupToolIsTheOnlyParent )
					{
						// The push and pop around the recursion keep currentPath equal to the
						// chain of menus above the tools being processed.
						currentPath.Push( tool );
						
						ToolsHolder toolsHolder = new ToolsHolder( tool, currentPath.ToStringArray( ) );
						combo.Items.Add( toolsHolder );

						this.ProcessTools( ((PopupMenuTool)tool).Tools, currentPath, combo );
						
						currentPath.Pop( );
					}
				}
			}
		}

		#endregion // ProcessTools

		#region SetButtonsEnabledStatus

		private void SetButtonsEnabledStatus( )
		{
			// && binds tighter than ||, so Add is disabled only when the enabled combo has no
			// selection.
			this.cmdAdd.Enabled =
				!( this.coMenubar.Enabled && this.coMenubar.SelectedIndex < 0 || this.coToolbar.Enabled && this.coToolbar.SelectedIndex < 0 );

			// cmdModifySelection is set again further down, where separator entries also disable
			// it.
			this.cmdModifySelection.Enabled = this.cmdDelete.Enabled = this.lstTools.SelectedIndex > -1;

			// An entry at index 0, or no selection at all, cannot move up.
			if ( this.lstTools.SelectedIndex < 1 )
			{
				this.cmdMoveUp.Enabled = false;
			}
			else if ( 1 == this.lstTools.SelectedIndex )
			{
				// Move up should get disabled based on where the separator bar is placed.
				// 
				ToolWrapper toolWrapper = this.CurrentSelectedToolWrapper;
				
				if ( null != toolWrapper )
				{
					// 1 is taken up by our dummy topmost separator.
					//
					if ( ! toolWrapper.IsSeparator && toolWrapper.Tool.IsFirstInGroupResolved )
					{
						this.cmdMoveUp.Enabled = false;
					}
					else if ( toolWrapper.IsSeparator )
					{
						this.cmdMoveUp.Enabled = false;
					}
					else
					{
						this.cmdMoveUp.Enabled = true;
					}
				}
				else
				{
					this.cmdMoveUp.Enabled = false;
				}

			}
			else
			{
				this.cmdMoveUp.Enabled = true;
			}


			ToolWrapper selToolWrapper = this.CurrentSelectedToolWrapper;
			// The last entry cannot move down. For an empty list, SelectedIndex -1 equals Count -
			// 1 (also -1), so this branch disables the button.
			if ( this.lstTools.SelectedIndex == this.lstTools.Items.Count - 1 )
			{
				this.cmdMoveDown.Enabled = false;
			}
			else if ( this.lstTools.SelectedIndex == this.lstTools.Items.Count - 2 )
			{
				if ( null != selToolWrapper )
				{
					// A separator second from the end would end up after the last tool, so it
					// cannot move down. With one entry and no selection, -1 equals Count - 2, and
					// the null wrapper disables the button.
					if ( selToolWrapper.IsSeparator )
					{
						this.cmdMoveDown.Enabled = false;
					}
					else
					{
						this.cmdMoveDown.Enabled = true;
					}
				}
				else
				{
					this.cmdMoveDown.Enabled = false;
				}
			}
			else
			{
				this.cmdMoveDown.Enabled = true;
			}


			// This overrides the earlier assignment: separator entries cannot be modified.
			if ( null != selToolWrapper )
				this.cmdModifySelection.Enabled = ! selToolWrapper.IsSeparator;
			else
				this.cmdModifySelection.Enabled = false;
			
			// Reset follows the radio buttons, not the combos' Enabled state. It is enabled when
			// the checked option's combo has any entries.
			UltraComboEditor currentCombo = this.opMenuBar.Checked ? this.coMenubar : ( this.opToolbar.Checked ? this.coToolbar : null );
			ValueListItemsCollection items = 

				null != currentCombo ? currentCombo.Items : null;
	
			this.cmdReset.Enabled = items != null && items.Count > 0;
		}

		#endregion // SetButtonsEnabledStatus

		#region CurrentSelectedToolsCollection

		/// <summary>
		/// Returns the tools of the holder selected in the enabled combo. It is null when that
		/// combo has no selection, when neither combo is enabled, or when the item is not a
		/// ToolsHolder.
		/// </summary>
		private ToolsCollection CurrentSelectedToolsCollection 
		{
			get
			{
				ToolsHolder toolsHolder = null;

				if ( this.coMenubar.Enabled )
				{
					if ( coMenubar.SelectedIndex < 0 ) return null;

					toolsHolder = this.coMenubar.Items[ this.coMenubar.SelectedIndex ].DataValue as ToolsHolder;
				}
				else if ( this.coToolbar.Enabled )
				{
					if ( coToolbar.SelectedIndex < 0 ) return null;

					toolsHolder = this.coToolbar.Items[ this.coToolbar.SelectedIndex ].DataValue as ToolsHolder;
				}
				else return null;

				if ( null != toolsHolder ) 
				{
					if ( null != toolsHolder.PopupMenuTool )
						return toolsHolder.PopupMenuTool.Tools;
					if ( null != toolsHolder.Toolbar )
						return toolsHolder.Toolbar.Tools;
				}

				return null;
			}
		}

		#endregion // CurrentSelectedToolsCollection

		#region CurrentSelectedTool

		/// <summary>
		/// For a separator entry, this is the tool whose first-in-group setting the separator
		/// stands for, which is how the delete and move handlers treat it.
		/// </summary>
		private ToolBase CurrentSelectedTool 
		{
			get 
			{
				ToolWrapper toolWrapper = this.CurrentSelectedToolWrapper;

				if ( null != toolWrapper )
					return toolWrapper.Tool;

				return null;
			}
		}

		#endregion // CurrentSelectedTool

		#region CurrentSelectedToolWrapper

		private ToolWrapper CurrentSelectedToolWrapper
		{
			get
			{
				// An item that is not a ToolWrapper also yields null.
				return this.lstTools.SelectedIndex < 0 ? null : this.lstTools.Items[ this.lstTools.SelectedIndex ] as ToolWrapper;
			}
		}

		#endregion // CurrentSelectedToolWrapper

		#region Events

		#region CustomizeDialogRearrangeCommands_Load

		private void CustomizeDialogRearrangeCommands_Load(object sender, EventArgs e)
		{
			// Order matters: the menu combo's initial selection loads the list because coMenubar
			// starts enabled. The toolbar combo is then filled while disabled, so it does not
			// replace that list.
			this.LoadMenubarCombo( );
			this.LoadToolbarCombo( );
			this.SetButtonsEnabledStatus( );
		}

		#endregion // CustomizeDialogRearrangeCommands_Load

		#region OpMenuBar_CheckedChanged

		/// <summary>
		/// The handler does not test Checked. It enables the menu combo and reloads from that
		/// combo's current selection.
		/// </summary>
		private void opMenuBar_CheckedChanged(object sender, System.EventArgs e)
		{
			this.coToolbar.Enabled = false;
			this.coMenubar.Enabled = true;
			// Enabling a combo does not change its selection, so the selection handler is called
			// directly to reload the list.
			this.coMenubar_SelectionChanged( this.coMenubar, EventArgs.Empty );
		
			this.SetButtonsEnabledStatus( );
		}
		private void opToolbar_CheckedChanged(object sender, System.EventArgs e)
		{
			this.coMenubar.Enabled = false;
			this.coToolbar.Enabled = true;
			this.coToolbar_SelectionChanged( this.coToolbar, EventArgs.Empty );

			this.SetButtonsEnabledStatus( );
		}

		#endregion // OpMenuBar_CheckedChanged

		#region CoToolbar_SelectionChanged

		private void coMenubar_SelectionChanged(object sender, System.EventArgs e)
		{
			// The Enabled test stops selection changes in the disabled combo, such as during
			// LoadToolbarCombo, from replacing the list.
			if ( this.coMenubar.Enabled && this.coMenubar.SelectedIndex > -1 )
				this.LoadToolsList( this.coMenubar.Items[ this.coMenubar.SelectedIndex ].DataValue as ToolsHolder );
		}

		private void coToolbar_SelectionChanged(object sender, System.EventArgs e)
		{
			if ( this.coToolbar.Enabled && this.coToolbar.SelectedIndex > -1 )
				this.LoadToolsList( this.coToolbar.Items[ this.coToolbar.SelectedIndex ].DataValue as ToolsHolder );
		}

		#endregion // CoToolbar_SelectionChanged

		#region LstTools_DrawItem

		/// <summary>
		/// lstTools uses OwnerDrawVariable, so both the drawing and the per-item height come from
		/// DesignerUtilities.
		/// </summary>
		private void lstTools_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			DesignerUtilities.ProcessDrawItem( this.toolbarsManager, this, sender, e );
		}

		#endregion // LstTools_DrawItem

		#region LstTools_MeasureItem

		private void lstTools_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
		{
			DesignerUtilities.ProcessMeasureItem( this.toolbarsManager, this, sender, e );
		}

		#endregion // LstTools_MeasureItem

		#region CmdClose_Click

		/// <summary>
		/// cmdClose is also the CancelButton, so Escape reaches this handler as well.
		/// </summary>
		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			this.Close( );
		}

		#endregion // CmdClose_Click

		#region LstTools_SelectedIndexChanged
		private void lstTools_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.SetButtonsEnabledStatus( );
		}
		#endregion

		#region CmdAdd_Click
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Shown modally with this form as owner. Its styling properties are copied over first.
			CustomizeDialogAddCommand addCommandDialog = new CustomizeDialogAddCommand( this.toolbarsManager );
            // The app styling values may have changed after this dialog was constructed,
            // so pass the current ones on.
            //
			addCommandDialog.SetApplicationStylingProperties(this.StyleLibraryName, this.StyleSetName, this.UseAppStyling);

			addCommandDialog.ShowDialog( this );


            if (addCommandDialog.DialogResult == DialogResult.OK)
            {
                if (addCommandDialog.SelectedTool == null)
                    return;

                ToolsCollection toolsCollection = this.CurrentSelectedToolsCollection;

                if (toolsCollection != null)
                {
                    ToolBase selTool = this.CurrentSelectedTool;

                    // The new tool goes in front of the selected tool, or at index 0 when nothing
                    // is selected. For example, [Cut, Copy, Paste] with Copy selected becomes
                    // [Cut, New, Copy, Paste]. IndexOf returns -1 when the selected tool is not in
                    // this collection, and then nothing is inserted.
                    int insertAtIndex = selTool != null ? toolsCollection.IndexOf(selTool) : 0;

                    if (insertAtIndex > -1)
                    {
                        try
                        {
                            int selIndex = this.lstTools.SelectedIndex < 0 ? 0 : this.lstTools.SelectedIndex;

                            toolsCollection.InternalInsertAt(addCommandDialog.SelectedTool, insertAtIndex, false);

                            this.LoadToolsList();
                            // The old list position is restored after the reload, or position 0 if
                            // nothing was selected.
                            this.lstTools.SelectedIndex = selIndex;
                        }
                        catch (System.Exception ex)
                        {
                            // throw an exception only if designing otherwise fail gracefully
                            if (this == null)
                                throw ex;
                        }
                    }
                }
            }
            addCommandDialog.Dispose();
		}

		#endregion // CmdAdd_Click

		#region CmdDelete_Click

		private void cmdDelete_Click(object sender, System.EventArgs e)
		{
			ToolWrapper toolWrapper = this.CurrentSelectedToolWrapper;

			if ( null == toolWrapper )
				return;

			ToolBase tool = this.CurrentSelectedTool;

			if ( null == tool )
				return;

			// Deleting a separator entry removes no tool. It clears the first-in-group flag of the
			// tool the separator belongs to, and the same list position is reselected.
			if ( toolWrapper.IsSeparator )
			{
				try
				{
					int selIndex = this.lstTools.SelectedIndex;
					tool.CustomizedIsFirstInGroup = DefaultableBoolean.False;

					this.LoadToolsList( );
					this.lstTools.SelectedIndex = selIndex;
				}
				catch ( System.Exception ex ) 
				{
					// throw an exception only if designing otherwise fail gracefully
					if ( this == null )
						throw ex;
				}

				return;
			}

			ToolsCollection toolsCollection = this.CurrentSelectedToolsCollection;

			if ( null != toolsCollection )
			{
				int selIndex = this.lstTools.SelectedIndex;

				toolsCollection.Remove( tool );

				this.LoadToolsList( );

				// The same list position is kept if it still exists, otherwise the last entry is
				// selected. For example, deleting entry 4 of 5 selects entry 3 after the reload.
				if ( selIndex < this.lstTools.Items.Count )
				{
					this.lstTools.SelectedIndex = selIndex;
				}
				else
				{
					if ( this.lstTools.Items.Count > 0 )
						this.lstTools.SelectedIndex = this.lstTools.Items.Count - 1;
				}
			}
		}

		#endregion // CmdDelete_Click

		#region CmdMoveUp_Click
		private void cmdMoveUp_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The helper reloads the list possibly twice. This outer BeginUpdate keeps the
				// list from repainting until the whole move finishes, and the finally block ends
				// the update even if the helper throws.
				this.lstTools.BeginUpdate( );

				cmdMoveUp_ClickHelper( );
			}
			finally
			{
				this.lstTools.EndUpdate( );
			}
		}

		private void cmdMoveUp_ClickHelper( )
		{
			ToolWrapper toolWrapper = this.CurrentSelectedToolWrapper;

			if ( null == toolWrapper )
				return;

			ToolBase tool = toolWrapper.Tool;

			if ( null == tool )
				return;

			ToolsCollection toolsCollection = this.CurrentSelectedToolsCollection;

			if ( null == toolsCollection )
				return;

			int toolIndex = toolsCollection.IndexOf( toolWrapper.Tool );
			
			// Moving a separator up shifts the group boundary one tool earlier. For example, in
			// [A, B, C] with C first in its group (toolIndex 2), C loses the flag and B gains it,
			// so the separator now sits before B. No tools are reordered.
			if ( toolWrapper.IsSeparator )
			{
				if ( toolIndex > 1 ) // 1 is taken up by our dummy topmost separator.
				{
					try
					{
						int selIndex = this.lstTools.SelectedIndex;
						tool.CustomizedIsFirstInGroup = DefaultableBoolean.False;
						toolsCollection[ toolIndex - 1 ].CustomizedIsFirstInGroup = DefaultableBoolean.True;

						this.LoadToolsList( );
						this.lstTools.SelectedIndex = selIndex - 1;
					}
					catch ( System.Exception ex ) 
					{
						// throw an exception only if designing otherwise fail gracefully
						if ( this == null )
							throw ex;
					}
				}

				return;
			}

			// A tool directly under a separator moves up by crossing the separator, without
			// reordering. It leaves its group, and the tool below it, if any, becomes the group's
			// first tool. For example, [A, sep, B, C] with B selected becomes [A, B, sep, C].
			if ( this.lstTools.SelectedIndex > 0 )
			{
				ToolWrapper toolAboveSelectedTool = this.lstTools.Items[ this.lstTools.SelectedIndex - 1 ] as ToolWrapper;

				ToolWrapper toolBelowSelectedTool = this.lstTools.Items.Count - 1 <= this.lstTools.SelectedIndex
					? null : this.lstTools.Items[ this.lstTools.SelectedIndex + 1 ] as ToolWrapper;
				
				if ( toolAboveSelectedTool.IsSeparator )
				{
					tool.CustomizedIsFirstInGroup = DefaultableBoolean.False;

					if ( null != toolBelowSelectedTool && ! toolBelowSelectedTool.IsSeparator )
						toolBelowSelectedTool.Tool.CustomizedIsFirstInGroup = DefaultableBoolean.True;

					this.LoadToolsList( );

					this.lstTools.SelectedIndex = IndexOfTool( this.lstTools.Items, tool );
					
					return;
				}
				else if ( this.lstTools.SelectedIndex > 1 )
				{
					// When the tool two entries up is a separator, the entry above is the first
					// tool of the group. The flag is handed to the selected tool before the swap
					// below, so that [sep, A, B] with B selected becomes [sep, B, A] and the
					// separator stays at the top of the group.
					ToolWrapper toolTwoAboveSelectedTool = this.lstTools.Items[ this.lstTools.SelectedIndex - 2 ] as ToolWrapper;
					if ( toolTwoAboveSelectedTool.IsSeparator )
					{
						toolAboveSelectedTool.Tool.CustomizedIsFirstInGroup = DefaultableBoolean.False;
						toolWrapper.Tool.CustomizedIsFirstInGroup = DefaultableBoolean.True;
					}
				}
			}
			
			// The move in the collection happens here. The tool is then found again by reference,
			// because list positions do not match collection indexes once separator entries are
			// present.
			if ( toolIndex > 0 )
			{
				try
				{
					int selIndex = this.lstTools.SelectedIndex;
					toolsCollection.ChangeIndexOf( tool, toolIndex - 1 );

					this.LoadToolsList( );
					this.lstTools.SelectedIndex = IndexOfTool( this.lstTools.Items, tool );
				}
				catch ( System.Exception ex ) 
				{
					// throw an exception only if designing otherwise fail gracefully
					if ( this == null )
						throw ex;
				}
			}
		}

		// Finds the list index of a tool (not its separator entry) using object comparison.
		// 
		private static int IndexOfTool( IList list, ToolBase tool )
		{
			if ( null != list && list.Count > 0 )
			{
				for( int i = 0; i < list.Count; i++  )
				{
					ToolWrapper toolWrapper = list[i] as ToolWrapper;
					if ( null != toolWrapper && null != toolWrapper.Tool && ! toolWrapper.IsSeparator 
						&& toolWrapper.Tool == tool )
					{
						return i;
					}
				}
			}

			return -1;
		}

		#endregion // CmdMoveUp_Click
		
		#region CmdMoveDown_Click

		private void cmdMoveDown_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The same outer update bracket as Move Up, for the helper's one or two reloads.
				this.lstTools.BeginUpdate( );

				cmdMoveDown_ClickHelper( );
			}
			finally
			{
				this.lstTools.EndUpdate( );
			}
		}

		private void cmdMoveDown_ClickHelper( ) 
		{
			ToolWrapper toolWrapper = this.CurrentSelectedToolWrapper;

			if ( null == toolWrapper )
				return;

			ToolBase tool = toolWrapper.Tool;

			if ( null == tool )
				return;

			ToolsCollection toolsCollection = this.CurrentSelectedToolsCollection;

			if ( null == toolsCollection )
				return;

			int toolIndex = toolsCollection.IndexOf( toolWrapper.Tool );

			// Moving a separator down shifts the group boundary one tool later. For example, in
			// [A, B, C] with B first in its group (toolIndex 1), B loses the flag and C gains it,
			// so the separator now sits before C.
			if ( toolWrapper.IsSeparator )
			{
				if ( toolIndex < toolsCollection.Count - 1 )
				{
					try
					{
						int selIndex = this.lstTools.SelectedIndex;
						tool.CustomizedIsFirstInGroup = DefaultableBoolean.False;
						toolsCollection[ toolIndex + 1 ].CustomizedIsFirstInGroup = DefaultableBoolean.True;

						this.LoadToolsList( );
						this.lstTools.SelectedIndex = selIndex + 1;
					}
					catch ( System.Exception ex ) 
					{
						// throw an exception only if designing otherwise fail gracefully
						if ( this == null )
							throw ex;
					}
				}

				return;
			}

			if ( this.lstTools.SelectedIndex < this.lstTools.Items.Count - 1 )
			{
				ToolWrapper toolBelowSelectedTool = this.lstTools.Items[ this.lstTools.SelectedIndex + 1 ] as ToolWrapper;
				
				// A tool directly above a separator moves down by joining the next group, without
				// reordering. It becomes that group's first tool and the old first tool loses the
				// flag. For example, [X, A, sep, B] with A selected becomes [X, sep, A, B].
				if ( toolBelowSelectedTool.IsSeparator )
				{
					tool.CustomizedIsFirstInGroup = DefaultableBoolean.True;
					toolBelowSelectedTool.Tool.CustomizedIsFirstInGroup = DefaultableBoolean.False;

					this.LoadToolsList( );

					this.lstTools.SelectedIndex = IndexOfTool( this.lstTools.Items, tool );

					return;
				}
				else if ( this.lstTools.SelectedIndex > 0 )
				{
					ToolWrapper toolAboveSelectedTool = this.lstTools.Items[ this.lstTools.SelectedIndex - 1 ] as ToolWrapper;
					if ( toolAboveSelectedTool.IsSeparator )
					{
						tool.CustomizedIsFirstInGroup = DefaultableBoolean.False;
						toolBelowSelectedTool.Tool.CustomizedIsFirstInGroup = DefaultableBoolean.True;

						this.LoadToolsList( );

						this.lstTools.SelectedIndex = IndexOfTool( this.lstTools.Items, tool );
					}
				}
			}

			// The move in the collection happens here. The tool is then found again by reference,
			// because list positions do not match collection indexes once separator entries are
			// present.
			if ( toolIndex < toolsCollection.Count - 1 )
			{
				try
				{
					int selIndex = this.lstTools.SelectedIndex;
					toolsCollection.ChangeIndexOf( tool, toolIndex + 1 );

					this.LoadToolsList( );
					this.lstTools.SelectedIndex = IndexOfTool( this.lstTools.Items, tool );
				}
				catch ( System.Exception ex ) 
				{
					// throw an exception only if designing otherwise fail gracefully
					if ( this == null )
						throw ex;
				}
			}
		}

		#endregion // CmdMoveDown_Click

		#region CmdModifySelection_Click

		private void cmdModifySelection_Click(object sender, System.EventArgs e)
		{
			ToolBase tool = this.CurrentSelectedTool;

			if ( null == tool )
				return;

			// The button's bottom-left corner and its screen rectangle are passed so that the menu
			// opens below the button without covering it.
			Point point = this.cmdModifySelection.PointToScreen( new Point( 0, this.cmdModifySelection.Height ) );
			Rectangle rect = this.cmdModifySelection.RectangleToScreen( this.cmdModifySelection.ClientRectangle );

			// Get notified when the context menu is closed or clicked so the list can be refreshed.
			//
			this.modifySelectionTool = this.CurrentSelectedTool;
			// The handlers are attached on the first click only. They stay attached until OnClosed
			// removes them.
			if ( ! this.hookedCustomizeDialogContextMenuClosedOrClickedEvent )
			{
				this.customizeDialog.OnToolContextMenuClosed += new System.EventHandler( this.OnToolContextMenuClosedOrClicked );
				this.customizeDialog.OnToolContextMenuClicked += new System.EventHandler( this.OnToolContextMenuClosedOrClicked );

				this.hookedCustomizeDialogContextMenuClosedOrClickedEvent = true;
			}
			this.customizeDialog.DisplayToolContextMenu( 
				tool, point, rect, DropDownPosition.BelowExclusionRect );
			
		}

		#endregion // CmdModifySelection_Click

		#region CmdReset_Click

		private void cmdReset_Click(object sender, System.EventArgs e)
		{
			string title, message;
			
			// The menu or toolbar wording follows whichever combo is enabled. The combo's Text,
			// the selected entry's caption path, is put into the message.
			if ( this.coMenubar.Enabled ) 
			{
				title = Shared.SR.GetString( "CustomizeDlgRearrangeCommands_ResetMenuTitle" );
				message = Shared.SR.GetString( "CustomizeDlgRearrangeCommands_ResetMenuMessage", this.coMenubar.Text );
			}
			else 
			{
				title = Shared.SR.GetString( "CustomizeDlgRearrangeCommands_ResetToolbarTitle" );
				message = Shared.SR.GetString( "CustomizeDlgRearrangeCommands_ResetToolbarMessage", this.coToolbar.Text );
			}

			// Button2 makes No the default answer, so pressing Enter does not reset anything.
			DialogResult dialogResult =
				// Use the ultramessagebox instead as the standard messagebox won't work on MDI forms.
				// 
				UltraMessageBoxManager.Show( this, message, title,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button2 );
			
			if ( DialogResult.Yes == dialogResult ) 
			{
				int selIndex = this.lstTools.SelectedIndex;

				ToolsCollection toolsCollection = this.CurrentSelectedToolsCollection;

				// Only the selected collection's customizations are reset. The list position is
				// then restored and clamped to the last entry if the list got shorter.
				if ( null != toolsCollection )
					toolsCollection.ResetCustomizations( );

				this.LoadToolsList( );

				if ( selIndex > -1 && this.lstTools.Items.Count > 0 )
				{
					if ( selIndex < this.lstTools.Items.Count )
					{
						this.lstTools.SelectedIndex = selIndex;
					}
					else
					{
						this.lstTools.SelectedIndex = this.lstTools.Items.Count - 1;
					}
				}

			}
		}

		#endregion // CmdReset_Click

		#endregion // Events

		#region OnToolContextMenuClosedOrClicked
	
		/// <summary>
		/// Runs when the context menu closes or an item in it is clicked. Either may have changed
		/// the tool, so the list is rebuilt, which selects entry 0. The remembered tool is then
		/// reselected by reference, skipping separator entries. If it is not found, entry 0 stays
		/// selected.
		/// </summary>
		internal void OnToolContextMenuClosedOrClicked( object sender, System.EventArgs e )
		{
			LoadToolsList( );

			// Reselect the tool.
			//
			if ( this.modifySelectionTool != null )
			{
				for ( int i = 0; i < this.lstTools.Items.Count; i++ )
				{
					ToolWrapper toolWrapper = this.lstTools.Items[i] as ToolWrapper;
					if ( null != toolWrapper && toolWrapper.Tool == this.modifySelectionTool && ! toolWrapper.IsSeparator )
					{
						this.lstTools.SelectedIndex = i;
						break;
					}
				}
			}
		}

		#endregion // OnToolContextMenuClosedOrClicked

		#region IOwnedForm.Owner

		Control IOwnedForm.Owner
		{
			get
			{
				// The owner is the manager's first dock area. It is null when there is no manager
				// or no dock area.
				if ( null == this.toolbarsManager
					|| this.toolbarsManager.GetDockAreas( ).Length < 1 )
					return null;

				return this.toolbarsManager.GetDockAreas( )[0];
			}
		}

		#endregion // IOwnedForm.Owner

		#region ToolsHolder Class

		/// <summary>
		/// Pairs either an UltraToolbar or a PopupMenuTool with its caption path. ToString joins
		/// the path with " | " to give the text the combos show, so {"File", "Recent"} becomes
		/// "File | Recent".
		/// </summary>
		private class ToolsHolder
		{
			internal ToolsHolder( object toolsHolder, string[] toolsHolderPath )
			{
				this.toolsHolder	= toolsHolder;
				this.toolsHolderPath = toolsHolderPath;
			}

			public override string ToString( )
			{
				System.Text.StringBuilder displayBuffer = new System.Text.StringBuilder(200);
				foreach ( string temp in toolsHolderPath )
				{
					if ( displayBuffer.Length > 0 )
						displayBuffer.Append( " | " );
					displayBuffer.Append( temp );
				}

				return displayBuffer.ToString( );
			}

			/// <summary>
			/// Each accessor returns null when the wrapped object is of the other type. This is how
			/// callers tell a popup menu from a toolbar.
			/// </summary>
			internal PopupMenuTool PopupMenuTool 
			{
				get { return this.toolsHolder as PopupMenuTool; }
			}

			internal UltraToolbar Toolbar 
			{
				get { return this.toolsHolder as UltraToolbar; }
			}
			
			// holds either a popupmenu tool or toolbar
			//
			private object toolsHolder = null;
			
			private string[] toolsHolderPath = null;
		}

		#endregion // ToolsHolder Class

		#region StackEx Class
		private class StackEx : Stack
		{
			internal StackEx( ) : base( ) { }

			/// <summary>
			/// Stack enumerates from the top down, so the captions are collected innermost first
			/// and then reversed to run from outermost in. For example, pushing Standard and then
			/// Options gives [Options, Standard], which is reversed to [Standard, Options].
			/// Ampersands are removed from the captions, and objects of other types are skipped.
			/// </summary>
			internal string[] ToStringArray( )
			{
				List< string > list = new List<string>( 5 );

				System.Collections.IEnumerator e = this.GetEnumerator( );
				while ( e.MoveNext( ) )
				{
					if ( e.Current is UltraToolbar )
						list.Add( ((UltraToolbar)e.Current).Text.Replace( "&", "" ) );
					else if ( e.Current is PopupMenuTool )
						list.Add( ((PopupMenuTool)e.Current).CustomizerCaptionResolved.Replace( "&", "" ) );
				}

				list.TrimExcess( );

				string[] ret = list.ToArray( );
				Array.Reverse( ret );

				return ret;
			}
		}

		#endregion // StackEx Class
	}
}
