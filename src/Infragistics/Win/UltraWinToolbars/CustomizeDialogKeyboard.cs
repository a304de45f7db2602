/*
 * A runtime dialog for changing the keyboard shortcuts of the tools of an UltraToolbarsManager. On
 * load it fills the shortcut combo from the Shortcut enum, leaving out any excluded values, and
 * then fills the category list. Picking a category loads that category's tools into the command
 * list. Picking a tool moves the combo to the tool's resolved shortcut, and each combo change
 * shows which tool already holds the chosen shortcut. Assign, Remove and Reset All write
 * customized shortcuts into the tools' SharedProps, then re-run the command selection handler to
 * refresh the view. Every search goes through the manager's Tools collection first and then its
 * MergedTools collection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using SR = Infragistics.Shared.SR;

namespace Infragistics.Win.UltraWinToolbars
{
  /// <summary>
  /// The dialog class used for customizing keyboard shortcuts at runtime.
  /// </summary>
  public class CustomizeDialogKeyboard : Infragistics.Win.AppStyling.AppStyledDialogBase, IOwnedForm
  {
    #region Private Members

    private System.Windows.Forms.ImageList imageList1 = null;
    private System.ComponentModel.IContainer components;
    private Infragistics.Win.Misc.UltraButton cmdResetAll;
    private Infragistics.Win.Misc.UltraButton cmdClose;
    private System.Windows.Forms.ListBox lstCommands;
    private System.Windows.Forms.ListBox lstCategories;
    private Infragistics.Win.Misc.UltraButton cmdAssign;
    private Infragistics.Win.Misc.UltraButton cmdRemove;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor coShortcut;
    private Infragistics.Win.Misc.UltraLabel lblDescription;
    /// <summary>
    /// Source of every tool, category and shortcut shown here; IOwnedForm.Owner also uses its first
    /// dock area.
    /// </summary>
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager toolbarsManager = null;
	private Infragistics.Win.Misc.UltraGroupBox grpCommands;
	private Infragistics.Win.Misc.UltraGroupBox grpShortcut;
    private Infragistics.Win.Misc.UltraGroupBox grpDescription;
    private Infragistics.Win.Misc.UltraLabel lblCommands;
    private Infragistics.Win.Misc.UltraLabel lblCategories;
    private Infragistics.Win.Misc.UltraLabel lblAssignedTo;
    private Infragistics.Win.AppStyling.Runtime.InboxControlStyler inboxControlStyler1;
    private Infragistics.Win.Misc.UltraGroupBox backgroundPanel;
    /// <summary>
    /// Shortcut values left out of the combo; null means no value is left out. It is read only when
    /// the combo is filled at load.
    /// </summary>
    private List<System.Windows.Forms.Shortcut> excludedShortcuts = null;
    /// <summary>
    /// Passed through to DesignerUtilities.LoadToolsList when a category's commands are loaded.
    /// </summary>
    private bool designMode = true;
    #endregion Private Members

    #region Constructor
    /// <summary>
    /// InitializeComponent must run first because InitializeDialogStrings writes into the controls
    /// it creates.
    /// </summary>
    internal CustomizeDialogKeyboard(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager toolbarsManager, bool designMode, List<System.Windows.Forms.Shortcut> excludedShortcuts	)
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
      
		// Localize dialog's strings
		this.InitializeDialogStrings();

      // Initialize fields after initializing components
      this.toolbarsManager = toolbarsManager;
      this.designMode = designMode;
      
		// Initialize the styles to emulate the previously "Fixed" FormStyle look
		//
		this.MaximizeBox = true;
		// The net effect of these assignments is a control box with no maximize or minimize
		// buttons on a fixed dialog border.
		this.MinimizeBox = true;
		this.ControlBox = true;
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		// One draw filter instance is shared by all three header group boxes.
		grpCommands.DrawFilter     =
		grpDescription.DrawFilter  = 
		grpShortcut.DrawFilter     = new Infragistics.Win.Misc.GroupBox.InternalDialogGroupboxHeaderUIElementDrawfilter();
      
      // Stored but not applied here; InitShortcutsList reads it once the Load handler runs.
      this.excludedShortcuts = excludedShortcuts;
    }

    #region InitializeDialogStrings

    /// <summary>
    /// Sets the localized texts first, then copies them into accessible names. The label and group
    /// box texts must be assigned before they are reused below. The Load handler sets the form
    /// caption again under another resource key.
    /// </summary>
    private void InitializeDialogStrings()
    {
		cmdResetAll.Text		= SR.GetString( "CustomizeDlgKbdResetAll" );
		grpCommands.Text		= SR.GetString( "CustomizeDlgKbdSpecCmd" );
		cmdClose.Text			= SR.GetString( "CustomizeLoadSaveCloseButton" );
		grpShortcut.Text		= SR.GetString( "CustomizeDlgKbdSpecShrtcut" );
		lblCommands.Text		= SR.GetString( "CustomizeDlgKbdCmd" );
		lblCategories.Text		= SR.GetString( "CustomizeDlgKbdCat" );
		grpDescription.Text		= SR.GetString( "CustomizeDlgKbdDesc" );
		cmdAssign.Text			= SR.GetString( "CustomizeDlgKbdAssign" );		
		cmdRemove.Text			= SR.GetString( "CustomizeDlgKbdRemove&Remove" );    			
		this.Text				= SR.GetString( "CustomizeDlgKbdTitle" );
       // Accessibility
        this.AccessibleName = this.Text;
        this.AccessibleDescription = SR.GetString("CustomizeDlgKbd_AccessibleDescription");

        // The list boxes and combo take their accessible names from the visible caption that sits
        // above them.
        this.lstCategories.AccessibleName = lblCategories.Text;
        this.lstCommands.AccessibleName = lblCommands.Text;
        this.coShortcut.AccessibleName = grpShortcut.Text;

        cmdAssign.AccessibleName = cmdAssign.Text;
        cmdAssign.AccessibleDescription = SR.GetString("CustomizeDlgKbdAssign_AccessibleDescription");
        cmdRemove.AccessibleName = cmdRemove.Text;
        cmdRemove.AccessibleDescription = SR.GetString("CustomizeDlgKbdRemove&Remove_AccessibleDescription");
        cmdResetAll.AccessibleName = cmdResetAll.Text;
        cmdResetAll.AccessibleDescription = SR.GetString("CustomizeDlgKbdResetAll_AccessibleDescription");
        cmdClose.AccessibleName = cmdClose.Text;
    }

    #endregion //InitializeDialogStrings

    #endregion Constructor

    #region Disposing

    /// <summary>
    /// Cleans up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Only managed components are released, and only when disposing. The container holds
      // imageList1 and inboxControlStyler1, which were created with it.
      if( disposing )
      {
        if( components != null )
          components.Dispose();
      }
      base.Dispose( disposing );
    }

	#endregion Disposing

		#region OnLoad override
		///<summary>
		///Raises the Load event.
		///</summary>
		///<param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			// We have to recalculate the height of the groupboxes. The issue is that 
			// during initialization, we are disabling the app styling so we can do some 
			// things programmatically without interference from the styles. Because of the 
			// height of the header elements, we'll clip them since we we set the size in 
			// the form constructor prior to disabling app styling so the group box header 
			// height should really be the height of the header element prior to disabling 
			// app styling.
			//

			// don't bother with the backReference since this dialog isn't deriving from standardcustomizedialog
			this.inboxControlStyler1.ApplyAppStyling = this.UseAppStyling ? Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.Always : Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.Never;
			// The styler settings are copied from the dialog's own styling properties before
			// base.OnLoad. That call raises Load, and the Load handler fills the lists.
			this.inboxControlStyler1.DefaultStyleSetName = this.StyleSetName;
			this.inboxControlStyler1.DefaultStyleLibraryName = this.StyleLibraryName;

			// Raises Load, which runs CustomizeDialogKeyboard_Load.
			base.OnLoad (e);
			
			// synch everything up now since addaptively resizing the form will trigger the sync
			// to occur later which will reset the height which would break the logic above re-sizing the groupbox
			Infragistics.Win.AppStyling.StyleUtilities.SynchronizeComponentRoleSettingsOnChildren(this, this.UseAppStyling, this.StyleSetName, true, this.StyleLibraryName);
			
			// Recalculate the height now instead of resizing the groupboxes
			//
			Infragistics.Win.Misc.GroupBoxHeaderUIElement headerElement;
			// Each header group box is shrunk to the height of its header element, so it shows
			// only as a header bar. If no header element is found, the designer height (18 or 21)
			// is kept.
			headerElement = this.grpCommands.UIElement.GetDescendant(typeof(Infragistics.Win.Misc.GroupBoxHeaderUIElement)) as Infragistics.Win.Misc.GroupBoxHeaderUIElement;

			if (headerElement != null)
				this.grpCommands.Height = headerElement.Rect.Height;

			headerElement = this.grpDescription.UIElement.GetDescendant(typeof(Infragistics.Win.Misc.GroupBoxHeaderUIElement)) as Infragistics.Win.Misc.GroupBoxHeaderUIElement;

			if (headerElement != null)
				this.grpDescription.Height = headerElement.Rect.Height;

			headerElement = this.grpShortcut.UIElement.GetDescendant(typeof(Infragistics.Win.Misc.GroupBoxHeaderUIElement)) as Infragistics.Win.Misc.GroupBoxHeaderUIElement;

			if (headerElement != null)
				this.grpShortcut.Height = headerElement.Rect.Height;
		}
		#endregion OnLoad override


    #region Component Designer generated code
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
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			this.cmdResetAll = new Infragistics.Win.Misc.UltraButton();
			this.cmdClose = new Infragistics.Win.Misc.UltraButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.lstCommands = new System.Windows.Forms.ListBox();
			this.lstCategories = new System.Windows.Forms.ListBox();
			this.coShortcut = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.lblDescription = new Infragistics.Win.Misc.UltraLabel();
			this.cmdAssign = new Infragistics.Win.Misc.UltraButton();
			this.cmdRemove = new Infragistics.Win.Misc.UltraButton();
			this.grpCommands = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblCategories = new Infragistics.Win.Misc.UltraLabel();
			this.lblCommands = new Infragistics.Win.Misc.UltraLabel();
			this.grpShortcut = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblAssignedTo = new Infragistics.Win.Misc.UltraLabel();
			this.grpDescription = new Infragistics.Win.Misc.UltraGroupBox();
			this.inboxControlStyler1 = new Infragistics.Win.AppStyling.Runtime.InboxControlStyler(this.components);
			this.backgroundPanel = new Infragistics.Win.Misc.UltraGroupBox();
			((System.ComponentModel.ISupportInitialize)(this.coShortcut)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpCommands)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpShortcut)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpDescription)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).BeginInit();
			this.backgroundPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmdResetAll
			// 
			this.cmdResetAll.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cmdResetAll.Location = new System.Drawing.Point(214, 381);
			this.cmdResetAll.Name = "cmdResetAll";
			this.cmdResetAll.Size = new System.Drawing.Size(100, 24);
			this.cmdResetAll.TabIndex = 10;
			this.cmdResetAll.Text = "Re&set All...";
			this.cmdResetAll.Click += new System.EventHandler(this.cmdResetAll_Click);
			// 
			// cmdClose
			// 
			this.cmdClose.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.Location = new System.Drawing.Point(320, 381);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(100, 24);
			this.cmdClose.TabIndex = 11;
			this.cmdClose.Text = "Close";
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// lstCommands
			// 
			this.lstCommands.Location = new System.Drawing.Point(192, 50);
			this.lstCommands.Name = "lstCommands";
			this.lstCommands.ScrollAlwaysVisible = true;
			this.lstCommands.Size = new System.Drawing.Size(188, 121);
			this.lstCommands.Sorted = true;
			this.inboxControlStyler1.SetStyleSettings(this.lstCommands, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this.lstCommands.TabIndex = 3;
			this.lstCommands.SelectedIndexChanged += new System.EventHandler(this.lstCommands_SelectedIndexChanged);
			// 
			// lstCategories
			// 
			this.lstCategories.IntegralHeight = false;
			this.lstCategories.Location = new System.Drawing.Point(24, 50);
			this.lstCategories.Name = "lstCategories";
			this.lstCategories.Size = new System.Drawing.Size(150, 121);
			this.lstCategories.Sorted = true;
			this.inboxControlStyler1.SetStyleSettings(this.lstCategories, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this.lstCategories.TabIndex = 1;
			this.lstCategories.SelectedIndexChanged += new System.EventHandler(this.lstCategories_SelectedIndexChanged);
			// 
			// coShortcut
			// 
			this.coShortcut.AlwaysInEditMode = true;
			this.coShortcut.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
			this.coShortcut.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.coShortcut.Enabled = false;
			this.coShortcut.Location = new System.Drawing.Point(24, 224);
			this.coShortcut.Name = "coShortcut";
			this.coShortcut.Size = new System.Drawing.Size(245, 22);
			this.coShortcut.TabIndex = 0;
			this.coShortcut.SelectionChanged += new System.EventHandler(this.coShortcut_SelectionChanged);
			// 
			// lblDescription
			// 
			appearance1.BackColor = System.Drawing.Color.Transparent;
			this.lblDescription.Appearance = appearance1;
			this.lblDescription.Location = new System.Drawing.Point(15, 320);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(365, 48);
			this.lblDescription.TabIndex = 0;
			// 
			// cmdAssign
			// 
			this.cmdAssign.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cmdAssign.Enabled = false;
			this.cmdAssign.Location = new System.Drawing.Point(3, 381);
			this.cmdAssign.Name = "cmdAssign";
			this.cmdAssign.Size = new System.Drawing.Size(100, 24);
			this.cmdAssign.TabIndex = 8;
			this.cmdAssign.Text = "&Assign";
			this.cmdAssign.Click += new System.EventHandler(this.cmdAssign_Click);
			// 
			// cmdRemove
			// 
			this.cmdRemove.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cmdRemove.Enabled = false;
			this.cmdRemove.Location = new System.Drawing.Point(109, 381);
			this.cmdRemove.Name = "cmdRemove";
			this.cmdRemove.Size = new System.Drawing.Size(100, 24);
			this.cmdRemove.TabIndex = 9;
			this.cmdRemove.Text = "&Remove";
			this.cmdRemove.Click += new System.EventHandler(this.cmdRemove_Click);
			// 
			// grpCommands
			// 
			this.grpCommands.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.HeaderSolid;
			this.grpCommands.Location = new System.Drawing.Point(8, 8);
			this.grpCommands.Name = "grpCommands";
			this.grpCommands.Size = new System.Drawing.Size(376, 18);
			this.grpCommands.TabIndex = 0;
			this.grpCommands.Text = "Specify a Command";
			// 
			// lblCategories
			// 
			appearance2.BackColor = System.Drawing.Color.Transparent;
			appearance2.TextVAlignAsString = "Bottom";
			this.lblCategories.Appearance = appearance2;
			this.lblCategories.Location = new System.Drawing.Point(24, 32);
			this.lblCategories.Name = "lblCategories";
			this.lblCategories.Size = new System.Drawing.Size(152, 16);
			this.lblCategories.TabIndex = 0;
			this.lblCategories.Text = "&Categories:";
			// 
			// lblCommands
			// 
			appearance3.BackColor = System.Drawing.Color.Transparent;
			appearance3.TextVAlignAsString = "Bottom";
			this.lblCommands.Appearance = appearance3;
			this.lblCommands.Location = new System.Drawing.Point(192, 32);
			this.lblCommands.Name = "lblCommands";
			this.lblCommands.Size = new System.Drawing.Size(184, 16);
			this.lblCommands.TabIndex = 2;
			this.lblCommands.Text = "C&ommands:";
			// 
			// grpShortcut
			// 
			this.grpShortcut.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.HeaderSolid;
			this.grpShortcut.Location = new System.Drawing.Point(8, 200);
			this.grpShortcut.Name = "grpShortcut";
			this.grpShortcut.Size = new System.Drawing.Size(376, 21);
			this.grpShortcut.TabIndex = 1;
			this.grpShortcut.Text = "Specify a Shortcut";
			// 
			// lblAssignedTo
			// 
			appearance4.BackColor = System.Drawing.Color.Transparent;
			this.lblAssignedTo.Appearance = appearance4;
			this.lblAssignedTo.Location = new System.Drawing.Point(24, 256);
			this.lblAssignedTo.Name = "lblAssignedTo";
			this.lblAssignedTo.Size = new System.Drawing.Size(352, 32);
			this.lblAssignedTo.TabIndex = 1;
			this.lblAssignedTo.Text = "lblAssignedTo";
			// 
			// grpDescription
			// 
			this.grpDescription.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.HeaderSolid;
			this.grpDescription.Location = new System.Drawing.Point(8, 296);
			this.grpDescription.Name = "grpDescription";
			this.grpDescription.Size = new System.Drawing.Size(376, 21);
			this.grpDescription.TabIndex = 2;
			this.grpDescription.Text = "Description";
			this.grpDescription.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.XP;
			// 
			// inboxControlStyler1
			// 
			this.inboxControlStyler1.ApplyAppStyling = Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.Never;
			// 
			// backgroundPanel
			// 
			this.backgroundPanel.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
			this.backgroundPanel.Controls.Add(this.lblDescription);
			this.backgroundPanel.Controls.Add(this.lblAssignedTo);
			this.backgroundPanel.Controls.Add(this.coShortcut);
			this.backgroundPanel.Controls.Add(this.lblCategories);
			this.backgroundPanel.Controls.Add(this.lstCategories);
			this.backgroundPanel.Controls.Add(this.cmdClose);
			this.backgroundPanel.Controls.Add(this.lblCommands);
			this.backgroundPanel.Controls.Add(this.grpDescription);
			this.backgroundPanel.Controls.Add(this.lstCommands);
			this.backgroundPanel.Controls.Add(this.cmdResetAll);
			this.backgroundPanel.Controls.Add(this.grpCommands);
			this.backgroundPanel.Controls.Add(this.cmdRemove);
			this.backgroundPanel.Controls.Add(this.cmdAssign);
			this.backgroundPanel.Controls.Add(this.grpShortcut);
			this.backgroundPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.backgroundPanel.Location = new System.Drawing.Point(0, 0);
			this.backgroundPanel.Name = "backgroundPanel";
			this.backgroundPanel.Size = new System.Drawing.Size(424, 414);
			this.backgroundPanel.TabIndex = 12;
			// 
			// CustomizeDialogKeyboard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(424, 414);
			this.Controls.Add(this.backgroundPanel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CustomizeDialogKeyboard";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.inboxControlStyler1.SetStyleSettings(this, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this.Text = "Customize Keyboard";
			this.Load += new System.EventHandler(this.CustomizeDialogKeyboard_Load);
			((System.ComponentModel.ISupportInitialize)(this.coShortcut)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpCommands)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpShortcut)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpDescription)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).EndInit();
			this.backgroundPanel.ResumeLayout(false);
			this.backgroundPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

    #region Events

    /// <summary>
    /// Re-reads the caption at load time and then populates the lists.
    /// </summary>
    private void CustomizeDialogKeyboard_Load(object sender, System.EventArgs e)
    {
      // The string must be reset here in case the UICulture was changed.
      this.Text = SR.GetString("CustomizeKeyboardTitle");

      // Shortcuts must be loaded before categories. Selecting the first category cascades into
      // selecting a command, and that searches the combo items.
      this.InitDialogFields();
    }
		
    private void cmdClose_Click(object sender, System.EventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// Picking a category clears the shortcut area and the command list, loads that category's
    /// tools, and selects the first one. A negative index (nothing selected) or an item that is not
    /// a CategoryWrapper stops early.
    /// </summary>
    private void lstCategories_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Optimizations
      if(this.lstCategories.SelectedIndex < 0) return;

      // Clear other listings
      this.ResetDialogFieldsToDefaults();
      this.lstCommands.Items.Clear();

      object item = this.lstCategories.Items[this.lstCategories.SelectedIndex];
      CategoryWrapper wrapper = item as CategoryWrapper;
      if (wrapper == null)
        return;

        // The last argument decides how LoadToolsList treats design mode, as passed to the
        // constructor.
        DesignerUtilities.LoadToolsList(this.toolbarsManager, this.lstCommands, wrapper, this.designMode);

      // Selecting index 0 fires lstCommands_SelectedIndexChanged. lstCommands is Sorted, so this
      // is the first command by displayed text.
      if(this.lstCommands.Items.Count > 0)
        this.lstCommands.SelectedIndex = 0;
    }

    /// <summary>
    /// Rebuilds the shortcut area for the selected tool. It starts from the reset defaults
    /// (everything disabled and blank) and enables only what the tool supports. Remove, Assign and
    /// Reset All also call it directly to refresh.
    /// </summary>
    private void lstCommands_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      this.ResetDialogFieldsToDefaults();

      if(this.lstCommands.SelectedIndex > -1)
      {
        ToolWrapper toolWrapper = this.lstCommands.Items[this.lstCommands.SelectedIndex] as ToolWrapper;
        if(toolWrapper != null)
          if(toolWrapper.Tool != null)
		  //select the entry in shortcut list
		  {
			// This may run coShortcut_SelectionChanged, which fills the assigned-to label and
			// disables Assign when the chosen shortcut is already the tool's own.
			this.SelectEntryInShortcutsList(toolWrapper.Tool.ShortcutResolved); 
            this.lblDescription.Text = toolWrapper.Tool.CustomizerDescriptionResolved;
            this.coShortcut.Enabled = true;

            // Remove is offered only when the tool currently resolves to some shortcut.
            if(toolWrapper.Tool.ShortcutResolved != Shortcut.None)
              this.cmdRemove.Enabled = true;
          }
      }

    }




    /// <summary>
    /// Recomputes the assigned-to label and the Assign button for the current combo choice. Assign
    /// stays disabled for the first entry and for the tool's current shortcut. Otherwise it reports
    /// the first tool that already resolves to the chosen shortcut, or reports it as unassigned.
    /// </summary>
    private void coShortcut_SelectionChanged(object sender, System.EventArgs e)
    {
      this.lblAssignedTo.Text = string.Empty;
      this.cmdAssign.Enabled = false;

      if(this.lstCommands.SelectedIndex < 0)
        return;

      ToolWrapper toolWrapper = this.lstCommands.Items[this.lstCommands.SelectedIndex] as ToolWrapper;
      ShortcutWrapper shortcutWrapper = this.coShortcut.Items[this.coShortcut.SelectedIndex].DataValue as ShortcutWrapper;
      if(toolWrapper == null || shortcutWrapper == null)
        return;

      // Index 0 is treated as the "no shortcut" entry. Enum.GetValues returns values sorted, so
      // Shortcut.None (0) comes first unless it is excluded.
      if((this.coShortcut.SelectedIndex == 0)
        || (toolWrapper.Tool.ShortcutResolved == shortcutWrapper.Shortcut))
        return;

      this.cmdAssign.Enabled = true;

      // Look in standard tools
      if (shortcutWrapper !=null && toolWrapper !=null)
      {
        ToolsCollectionBase toolsCollection = this.toolbarsManager.Tools;
        // Pass i = 0 scans Tools and pass i = 1 scans MergedTools; the reassignment after the
        // second pass is not used.
        for(int i = 0; i < 2; i++) // Look through 'Tools' first and then 'MergedTools'
        {
          foreach(ToolBase toolBase in toolsCollection)
          {
            // Compares the UnderlyingTool's shortcut and skips tools whose UnderlyingTool is null.
            // The first match ends the search.
            ToolBase underlyingTool = toolBase.UnderlyingTool;
            if(underlyingTool != null)
              if(underlyingTool.ShortcutResolved == shortcutWrapper.Shortcut)
              {
                this.lblAssignedTo.Text = SR.GetString("CustomizeKeyboardShortcutAssignedLiteral", underlyingTool.CustomizerCaptionResolved);
                return;
              }
          }
          toolsCollection = this.toolbarsManager.MergedTools;
        }
      }

      // No tool holds the shortcut, so the same message is formatted with the "unassigned"
      // literal.
      this.lblAssignedTo.Text = SR.GetString("CustomizeKeyboardShortcutAssignedLiteral", 
        SR.GetString("CustomizeKeyboardShortcutUnassignedLiteral"));
    }

    private void cmdRemove_Click(object sender, System.EventArgs e)
    {
      if(this.lstCommands.SelectedIndex > -1)
      {
        ToolWrapper wrapper = this.lstCommands.Items[this.lstCommands.SelectedIndex] as ToolWrapper;
        if(wrapper != null)
          if(wrapper.Tool != null)
          {
            // Sets an explicit None customization instead of resetting, so the tool shows no
            // shortcut even when it has one by default.
            wrapper.Tool.SharedProps.CustomizedShortcut = Shortcut.None;
            // Refreshes the combo, labels and buttons to show the new value.
            this.lstCommands_SelectedIndexChanged(this.lstCommands, new EventArgs());
          }
      }
    }

    /// <summary>
    /// Moves the chosen shortcut to the selected tool. First, in each collection, the first tool
    /// that resolves to that shortcut gives it up. If its shortcut was customized, it is reset to
    /// its default; otherwise it is overridden with None. Example: Ctrl+S held by default by one
    /// tool and assigned to another leaves the first with CustomizedShortcut None and the second
    /// with Ctrl+S.
    /// </summary>
    private void cmdAssign_Click(object sender, System.EventArgs e)
    {
      if(this.lstCommands.SelectedIndex > -1 && this.coShortcut.SelectedIndex > -1)
      {
        ToolWrapper toolWrapper = this.lstCommands.Items
          [this.lstCommands.SelectedIndex] as ToolWrapper;
        ShortcutWrapper shortcutWrapper = this.coShortcut.Items[this.coShortcut.SelectedIndex].DataValue as ShortcutWrapper;
		if(toolWrapper != null && toolWrapper.Tool != null && shortcutWrapper!= null)
		  //look for the tool with specified shortcut and remove that shortcut
        {
          ToolsCollectionBase toolsCollection = this.toolbarsManager.Tools;
          for(int i = 0; i < 2; i++) // Look through 'Tools' first and then 'MergedTools'
          {
            // Unlike the lookup in coShortcut_SelectionChanged, this compares each tool itself
            // rather than its UnderlyingTool.
            foreach(ToolBase toolBase in toolsCollection)
            {
              // If it's the same shortcut
              if(toolBase.ShortcutResolved == shortcutWrapper.Shortcut)
              {
                // It's customized, so restore its original shortcut
                if(toolBase.SharedProps.IsShortcutCustomized)
                {
                  toolBase.SharedProps.ResetCustomizedShortcut();
                  // The break stops the scan of this collection, so at most one holder per
                  // collection is cleared.
                  break;
                }
                else // It's the shortcut that was defined in the Dialog and we have to remove it
                {
                  toolBase.SharedProps.CustomizedShortcut = Shortcut.None;
                  break;
                }
              }
            }
            toolsCollection = this.toolbarsManager.MergedTools;
          }

          // Set it to the command selected in the list
          toolWrapper.Tool.SharedProps.CustomizedShortcut = shortcutWrapper.Shortcut;
          // Refresh, so Remove becomes enabled and Assign is re-evaluated against the new
          // shortcut.
          this.lstCommands_SelectedIndexChanged(this.lstCommands, new EventArgs());
        }
      }
    }

    /// <summary>
    /// After an OK/Cancel confirmation, resets every customized shortcut, on each tool and on its
    /// UnderlyingTool, in both collections. Cancel changes nothing.
    /// </summary>
    private void cmdResetAll_Click(object sender, System.EventArgs e)
    {
      string message = SR.GetString("CustomizeConfirmShortcutRemoval");
      DialogResult result = Infragistics.Win.UltraMessageBox.UltraMessageBoxManager.Show( this, message, SR.GetString("CustomizeConfirmShortcutRemovalTitle"),
        MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
      if(result == DialogResult.OK)
      {
        ToolsCollectionBase toolsCollection = this.toolbarsManager.Tools;
        for(int i = 0; i < 2; i++) // Look through 'Tools' first and then 'MergedTools'
        {
          foreach(ToolBase toolBase in toolsCollection)
          {
            ToolBase underlyingTool = toolBase.UnderlyingTool;
            
            if(underlyingTool != null)
              if(underlyingTool.SharedProps.IsShortcutCustomized)
                underlyingTool.SharedProps.ResetCustomizedShortcut();
                   
            if(toolBase.SharedProps.IsShortcutCustomized)
                toolBase.SharedProps.ResetCustomizedShortcut();
          }
          toolsCollection = this.toolbarsManager.MergedTools;
        }
        
        // Refreshes only if a command is selected; otherwise there is nothing to redraw.
        if(this.lstCommands.SelectedIndex > -1)
          lstCommands_SelectedIndexChanged( this.lstCommands, new EventArgs() );
      }
    }

    #endregion //Events

    #region Private Methods

    /// <summary>
    /// The order matters: the combo must hold its items before category selection cascades into
    /// SelectEntryInShortcutsList.
    /// </summary>
    private void InitDialogFields()
    {
	  this.InitShortcutsList();
      this.InitCategoriesAndCommandsLists();
    }

    private void InitCategoriesAndCommandsLists()
    {
	  this.lstCategories.Items.Clear();
      this.lstCommands.Items.Clear();
      // Both lists are cleared first so a repeated load does not duplicate entries.
      DesignerUtilities.LoadCategoriesIntoControl(this.toolbarsManager, this.lstCategories, false, true);
      // Setting index 0 fires lstCategories_SelectedIndexChanged, which loads and selects the
      // first command.
      this.lstCategories.SelectedIndex = 0;
    }

    private void InitShortcutsList()
    {
      // Every Shortcut enum value becomes one wrapped combo item unless it is in
      // excludedShortcuts. The first item is then selected.
      Array arr = System.Enum.GetValues(typeof(Shortcut));
	  for(int i=0; i< arr.GetLength(0); i++)
	  {
		Shortcut shortcut = (Shortcut)arr.GetValue(i);
		if(this.excludedShortcuts == null || (!(this.excludedShortcuts.Contains(shortcut))))
			this.coShortcut.Items.Add(new ShortcutWrapper(shortcut));  //add all the shortcuts in the list
	  }
      this.coShortcut.SelectedIndex = 0;

    }

    /// <summary>
    /// Puts the shortcut area back to its idle state: first combo entry, empty labels, and the
    /// combo and both buttons disabled.
    /// </summary>
    private void ResetDialogFieldsToDefaults()
    {
      this.coShortcut.SelectedIndex = 0;
      this.lblAssignedTo.Text = string.Empty;
      this.lblDescription.Text = string.Empty;
      this.coShortcut.Enabled = this.cmdAssign.Enabled = this.cmdRemove.Enabled = false;
    }

    /// <summary>
    /// Selects the combo entry whose wrapped shortcut equals the given one, using a linear scan.
    /// </summary>
    private void SelectEntryInShortcutsList(Shortcut shortcut)
    {
      // For all entries
      for(int i = 0; i < this.coShortcut.Items.Count; i++)
      {
        ShortcutWrapper wrapper = this.coShortcut.Items[i].DataValue as ShortcutWrapper;
        if(wrapper != null)
          if(wrapper.Shortcut == shortcut)    //if shortcut is present in the shortcutlist then select that item in shortcutlist
          {
            // Setting SelectedIndex to its current value would not report a change, so the handler
            // is called directly to refresh the label and the Assign button.
            if(this.coShortcut.SelectedIndex == i)
              this.coShortcut_SelectionChanged(this.coShortcut, new EventArgs());
            else
              this.coShortcut.SelectedIndex = i;

            return;
          }
      }
      // The shortcut is not in the list, for example because it was excluded, so the first entry
      // is selected instead.
      this.coShortcut.SelectedIndex = 0; //select the first shortcut in the list 
    }

    #endregion //Private Methods

    #region Base Overrides

    /// <summary>
    /// The owner is the manager's first dock area. It is null when there is no manager or the
    /// manager has no dock areas.
    /// </summary>
    Control IOwnedForm.Owner
    {
      get 
      { 
        return
          this.toolbarsManager == null ? 
          null : 
          this.toolbarsManager.GetDockAreas().Length == 0 ? 
            null : this.toolbarsManager.GetDockAreas()[0];
      }
    }

    #endregion //Base Overrides
  }
}
