/*
 * A dialog that collects a toolbar name, a dock location and, in design mode, a toolbar type, then
 * creates the toolbar and adds it to the manager's Toolbars collection. The constructor builds the
 * controls, loads localized text, hides the type panel outside design mode and trims the form
 * height to fit. The Load handler proposes an unused name and fills both combo lists. The OK
 * handler validates the input, builds the toolbar from the selected type index, and adds it; only
 * then is it exposed through NewToolbar with DialogResult OK.
 */
using System;
using System.Text;


using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraMessageBox;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;


namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Summary description for CustomizeDialogNewToolbar.
	/// </summary>
	/// <exclude/>
	public class CustomizeDialogNewToolbar : Infragistics.Win.AppStyling.AppStyledDialogBase, IOwnedForm
	{
		#region Private Members
		
		Infragistics.Win.Misc.UltraLabel label1;
		Infragistics.Win.UltraWinEditors.UltraTextEditor txtToolbarName;
		Infragistics.Win.Misc.UltraLabel label2;
		Infragistics.Win.UltraWinEditors.UltraComboEditor coLocation;
		private System.ComponentModel.IContainer components = null;
		Infragistics.Win.Misc.UltraButton cmdOK;
		Infragistics.Win.Misc.UltraButton cmdCancel;
		/// <summary>
		/// These values are item indexes in coToolbarType, matching the order in which the Load
		/// handler adds items; index 2 exists only when the manager has no main menu bar yet.
		/// </summary>
		const int ToolbarTypeStandard=0;
		const int ToolbarTypeTaskPane=1;
		const int ToolbarTypeMenuBar=2;

		private UltraToolbarsManager toolbarsManager;
		private System.Windows.Forms.Panel pnlToolbarType;
		private System.Windows.Forms.Panel pnlName;
		private System.Windows.Forms.Panel pnlLocation;
		private System.Windows.Forms.Panel pnlButtons;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor coToolbarType;
		private Infragistics.Win.Misc.UltraLabel lblToolbarType;
		private Infragistics.Win.AppStyling.Runtime.InboxControlStyler inboxControlStyler1;
		private Infragistics.Win.Misc.UltraGroupBox backgroundPanel;

		/// <summary>
		/// Assigned only after the toolbar is added successfully, so it stays null after Cancel or
		/// a failed add.
		/// </summary>
		private UltraToolbar newToolbar;
		#endregion // Private Members
		internal CustomizeDialogNewToolbar(UltraToolbarsManager toolbarsManager)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Runs after InitializeComponent so the localized strings replace the designer text;
			// the default name set here is the base that the Load handler makes unique.
			InitializeDialogStrings();
			this.toolbarsManager = toolbarsManager;
			this.MaximizeBox = true;
			this.MinimizeBox = true;
			this.ControlBox = true;

			// Set border as fixed dialog.
			//
			this.FormBorderStyle = FormBorderStyle.FixedDialog;

			// Don't allow the dialog to be resized.
			//
			this.MaximizeBox = false;
			this.MinimizeBox = false;

			// Show the toolbar type panel only if the toolbars manager is in design mode.
			//
			this.pnlToolbarType.Visible = toolbarsManager.IsDesignMode;
			// Layout must run so the remaining Top-docked panels restack after the type panel is
			// hidden. The client height then ends at the button panel: with designer heights
			// 52+48+48+40, that is 188 with the type panel and 140 without it.
			this.PerformLayout( );
			this.ClientSize = new Size( this.ClientSize.Width, this.pnlButtons.Bottom );
		}

		private void InitializeDialogStrings( )
		{
			label1.Text = Infragistics.Shared.SR.GetString("CustomDlgNewToolBarTBName");
			cmdOK.Text = Infragistics.Shared.SR.GetString("CustomDlgNewToolBarTBOK");
			cmdCancel.Text = Infragistics.Shared.SR.GetString("CustomDlgNewToolBarCancel");			
			label2.Text = Infragistics.Shared.SR.GetString("CustomDlgNewToolBarLocation");
			this.Text = Infragistics.Shared.SR.GetString("CustomizeNewToolbarTitle");
			txtToolbarName.Text = Infragistics.Shared.SR.GetString("CustomDlgNewToolBarUTB");
			lblToolbarType.Text = Shared.SR.GetString( "CustomDlgNewToolBarTBType" );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released here; the styler is among them because it was
			// created with this container.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region OnLoad
		
		/// <summary>
		/// Overriden. Called when the dialog is loaded.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			// The styler settings are copied before base.OnLoad, and the role settings are pushed
			// to the child controls after it.
			this.inboxControlStyler1.ApplyAppStyling = 
				this.UseAppStyling ? Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.Always : Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.Never;

			this.inboxControlStyler1.DefaultStyleSetName = this.StyleSetName;
			this.inboxControlStyler1.DefaultStyleLibraryName = this.StyleLibraryName;

			base.OnLoad(e );

			Infragistics.Win.AppStyling.StyleUtilities.SynchronizeComponentRoleSettingsOnChildren( this, this.UseAppStyling, this.StyleSetName, true, this.StyleLibraryName );
		}
		
		#endregion //OnLoad
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            this.label1 = new Infragistics.Win.Misc.UltraLabel();
            this.txtToolbarName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmdOK = new Infragistics.Win.Misc.UltraButton();
            this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
            this.label2 = new Infragistics.Win.Misc.UltraLabel();
            this.coLocation = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.pnlToolbarType = new System.Windows.Forms.Panel();
            this.coToolbarType = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblToolbarType = new Infragistics.Win.Misc.UltraLabel();
            this.pnlName = new System.Windows.Forms.Panel();
            this.pnlLocation = new System.Windows.Forms.Panel();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.inboxControlStyler1 = new Infragistics.Win.AppStyling.Runtime.InboxControlStyler(this.components);
            this.backgroundPanel = new Infragistics.Win.Misc.UltraGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtToolbarName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.coLocation)).BeginInit();
            this.pnlToolbarType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.coToolbarType)).BeginInit();
            this.pnlName.SuspendLayout();
            this.pnlLocation.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).BeginInit();
            this.backgroundPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            appearance8.BackColor = System.Drawing.Color.Transparent;
            this.label1.Appearance = appearance8;
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(160, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Toolbar name:";
            // 
            // txtToolbarName
            // 
            this.txtToolbarName.Location = new System.Drawing.Point(8, 28);
            this.txtToolbarName.Name = "txtToolbarName";
            this.txtToolbarName.Size = new System.Drawing.Size(253, 22);
            this.txtToolbarName.TabIndex = 1;
            this.txtToolbarName.TextChanged += new System.EventHandler(this.txtToolbarName_TextChanged);
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.cmdOK.Enabled = false;
            this.cmdOK.Location = new System.Drawing.Point(106, 6);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 24);
            this.cmdOK.TabIndex = 0;
            this.cmdOK.Text = "OK";
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(187, 6);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 24);
            this.cmdCancel.TabIndex = 1;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // label2
            // 
            appearance9.BackColor = System.Drawing.Color.Transparent;
            this.label2.Appearance = appearance9;
            this.label2.Location = new System.Drawing.Point(8, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 16);
            this.label2.TabIndex = 0;
            this.label2.Text = "Location:";
            // 
            // coLocation
            // 
            this.coLocation.AlwaysInEditMode = true;
            this.coLocation.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
            this.coLocation.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.coLocation.Location = new System.Drawing.Point(8, 24);
            this.coLocation.Name = "coLocation";
            this.coLocation.Size = new System.Drawing.Size(253, 22);
            this.coLocation.TabIndex = 1;
            // 
            // pnlToolbarType
            // 
            this.pnlToolbarType.BackColor = System.Drawing.Color.Transparent;
            this.pnlToolbarType.Controls.Add(this.coToolbarType);
            this.pnlToolbarType.Controls.Add(this.lblToolbarType);
            this.pnlToolbarType.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlToolbarType.Location = new System.Drawing.Point(1, 52);
            this.pnlToolbarType.Name = "pnlToolbarType";
            this.inboxControlStyler1.SetStyleSettings(this.pnlToolbarType, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.False));
            this.pnlToolbarType.Size = new System.Drawing.Size(270, 48);
            this.pnlToolbarType.TabIndex = 1;
            // 
            // coToolbarType
            // 
            this.coToolbarType.AlwaysInEditMode = true;
            this.coToolbarType.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
            this.coToolbarType.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.coToolbarType.Location = new System.Drawing.Point(8, 24);
            this.coToolbarType.Name = "coToolbarType";
            this.coToolbarType.Size = new System.Drawing.Size(253, 22);
            this.coToolbarType.TabIndex = 1;
            // 
            // lblToolbarType
            // 
            appearance7.BackColor = System.Drawing.Color.Transparent;
            this.lblToolbarType.Appearance = appearance7;
            this.lblToolbarType.Location = new System.Drawing.Point(8, 8);
            this.lblToolbarType.Name = "lblToolbarType";
            this.lblToolbarType.Size = new System.Drawing.Size(144, 16);
            this.lblToolbarType.TabIndex = 0;
            this.lblToolbarType.Text = "Toolbar Type:";
            // 
            // pnlName
            // 
            this.pnlName.BackColor = System.Drawing.Color.Transparent;
            this.pnlName.Controls.Add(this.txtToolbarName);
            this.pnlName.Controls.Add(this.label1);
            this.pnlName.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlName.Location = new System.Drawing.Point(1, 0);
            this.pnlName.Name = "pnlName";
            this.inboxControlStyler1.SetStyleSettings(this.pnlName, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.False));
            this.pnlName.Size = new System.Drawing.Size(270, 52);
            this.pnlName.TabIndex = 0;
            // 
            // pnlLocation
            // 
            this.pnlLocation.BackColor = System.Drawing.Color.Transparent;
            this.pnlLocation.Controls.Add(this.coLocation);
            this.pnlLocation.Controls.Add(this.label2);
            this.pnlLocation.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLocation.Location = new System.Drawing.Point(1, 100);
            this.pnlLocation.Name = "pnlLocation";
            this.inboxControlStyler1.SetStyleSettings(this.pnlLocation, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.False));
            this.pnlLocation.Size = new System.Drawing.Size(270, 48);
            this.pnlLocation.TabIndex = 2;
            // 
            // pnlButtons
            // 
            this.pnlButtons.BackColor = System.Drawing.Color.Transparent;
            this.pnlButtons.Controls.Add(this.cmdCancel);
            this.pnlButtons.Controls.Add(this.cmdOK);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlButtons.Location = new System.Drawing.Point(1, 148);
            this.pnlButtons.Name = "pnlButtons";
            this.inboxControlStyler1.SetStyleSettings(this.pnlButtons, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.False));
            this.pnlButtons.Size = new System.Drawing.Size(270, 40);
            this.pnlButtons.TabIndex = 3;
            // 
            // inboxControlStyler1
            // 
            this.inboxControlStyler1.ApplyAppStyling = Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.Never;
            // 
            // backgroundPanel
            // 
            this.backgroundPanel.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.backgroundPanel.Controls.Add(this.pnlButtons);
            this.backgroundPanel.Controls.Add(this.pnlLocation);
            this.backgroundPanel.Controls.Add(this.pnlToolbarType);
            this.backgroundPanel.Controls.Add(this.pnlName);
            this.backgroundPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backgroundPanel.Location = new System.Drawing.Point(0, 0);
            this.backgroundPanel.Name = "backgroundPanel";
            this.backgroundPanel.Size = new System.Drawing.Size(272, 192);
            this.backgroundPanel.TabIndex = 4;
            // 
            // CustomizeDialogNewToolbar
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(272, 192);
            this.Controls.Add(this.backgroundPanel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomizeDialogNewToolbar";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.inboxControlStyler1.SetStyleSettings(this, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
            this.Text = "New Toolbar";
            this.Load += new System.EventHandler(this.CustomizeDialogNewToolbar_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtToolbarName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.coLocation)).EndInit();
            this.pnlToolbarType.ResumeLayout(false);
            this.pnlToolbarType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.coToolbarType)).EndInit();
            this.pnlName.ResumeLayout(false);
            this.pnlName.PerformLayout();
            this.pnlLocation.ResumeLayout(false);
            this.pnlLocation.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).EndInit();
            this.backgroundPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		private void CustomizeDialogNewToolbar_Load(object sender, System.EventArgs e)
		{
			// Set the title again in case someone calls Initialize()
			// on the localization manager after showing this dialog.
			//
			this.Text = Infragistics.Shared.SR.GetString("CustomizeNewToolbarTitle");
			
			// Find a unique name
			if (txtToolbarName.Text==null || txtToolbarName.Text.Trim().Length==0)
				txtToolbarName.Text = "UltraToolbar";
			// Tries suffixes 1 to 999 and appends the first unused one. If "UltraToolbar1" exists
			// and "UltraToolbar2" doesn't, the text becomes "UltraToolbar2". If all 999 are taken,
			// the unsuffixed text remains, and the duplicate check in cmdOK_Click handles it.
			for (int i = 1; i < 1000; i++)
			{
				bool bExists = toolbarsManager.Toolbars.Exists(txtToolbarName.Text + i.ToString());
				if (!bExists)
				{
					txtToolbarName.Text += i.ToString();
					break;
				}
			}
			
			coLocation.Items.Add(Infragistics.Shared.SR.GetString("CustomizeLocationDockedTop"));
			coLocation.Items.Add(Infragistics.Shared.SR.GetString("CustomizeLocationDockedBottom"));
			coLocation.Items.Add(Infragistics.Shared.SR.GetString("CustomizeLocationDockedLeft"));
			coLocation.Items.Add(Infragistics.Shared.SR.GetString("CustomizeLocationDockedRight"));
			coLocation.Items.Add(Infragistics.Shared.SR.GetString("CustomizeLocationFloating"));
			// cmdOK_Click casts this index straight to DockedPosition, so the item order must
			// match that enum's numbering.
			coLocation.SelectedIndex = 0;

			// Add items to the toolbar type combobox.
			//
			coToolbarType.Items.Add( Infragistics.Shared.SR.GetString( "CustomizeToolbarTypeStandard" ) );
			coToolbarType.Items.Add( Infragistics.Shared.SR.GetString( "CustomizeToolbarTypeTaskPane" ) );

			// Offer a menu bar only if the toolbars manager doesn't have one yet.
			//
			if ( !ContainsMainMenuBar( toolbarsManager ) )
				coToolbarType.Items.Add( Infragistics.Shared.SR.GetString( "CustomizeToolbarTypeMenuBar" ) );

			// Preselects the task pane type, because cmdOK_Click rejects any other type while this
			// setting is on.
			if ( this.toolbarsManager.EnforceOffice2007Resolution )
				this.coToolbarType.SelectedIndex = 1;
			else
				this.coToolbarType.SelectedIndex = 0;
		}

		#endregion
		
		/// <summary>
		/// Returns true as soon as any toolbar in the collection is flagged as the main menu bar;
		/// returns false for an empty collection.
		/// </summary>
		private static bool ContainsMainMenuBar( UltraToolbarsManager manager )
		{
			foreach ( UltraToolbar toolbar in manager.Toolbars )
			{
				if ( toolbar.IsMainMenuBar )
					return true;
			}

			return false;
		}

		/// <summary>
		/// The designer also gives this button DialogResult.Cancel, so closing leaves NewToolbar
		/// null.
		/// </summary>
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Checks run in order: first a duplicate name, then the Office2007 type restriction. Each
		/// one shows a message and returns, leaving the dialog open for another try.
		/// </summary>
		private void cmdOK_Click(object sender, System.EventArgs e)
		{			
			// Check name doesn't already exist
			if (toolbarsManager.Toolbars.Exists( this.txtToolbarName.Text))
			{
				string str = Shared.SR.GetString( "CustomizeDuplicateToolbarMessage", this.txtToolbarName.Text );

				UltraMessageBoxManager.Show( this, str,
											 Shared.SR.GetString("CustomizeDuplicateToolbarTitle"),
											 MessageBoxButtons.OK,
											 MessageBoxIcon.Exclamation);

				return;
			}

			// When Office2007 style toolbar resolution is in effect only allow creation of task pane toolbars.
			//
			if ( this.toolbarsManager.EnforceOffice2007Resolution && 
				1 != this.coToolbarType.SelectedIndex )
			{
				string str = Shared.SR.GetString( "CustomizeStandardToolbarNotAllowedMessage" );
				UltraMessageBoxManager.Show( this, str,
											 Shared.SR.GetString("ErrorMessageCaption"),
											 MessageBoxButtons.OK,
											 MessageBoxIcon.Exclamation);
				return;
			}

			// Create toolbar
			//
			UltraToolbar toolbar = null;

			// If no branch matches, toolbar stays null. The type combo is a drop-down list with an
			// index set in Load, so one branch normally applies.
			if ( ToolbarTypeStandard == this.coToolbarType.SelectedIndex )
				toolbar = new UltraToolbar(this.txtToolbarName.Text, this.toolbarsManager.IsDesignMode);
			else if ( ToolbarTypeTaskPane == this.coToolbarType.SelectedIndex )
				toolbar = new UltraTaskPaneToolbar( this.txtToolbarName.Text );
			else if ( ToolbarTypeMenuBar == this.coToolbarType.SelectedIndex )
			{
				toolbar = new UltraToolbar(this.txtToolbarName.Text, this.toolbarsManager.IsDesignMode);
				toolbar.IsMainMenuBar = true;
			}

			// With the item order from Load, index 0 becomes the first item (docked top) and index
			// 4 becomes floating.
			toolbar.DockedPosition = (DockedPosition)coLocation.SelectedIndex;
			toolbar.Text = this.txtToolbarName.Text;
			
			// Any exception from Add is caught and reported, and the dialog stays open. Because
			// the assignment below is skipped, NewToolbar stays null.
			try
			{
				toolbarsManager.Toolbars.Add(toolbar);
				newToolbar = toolbar;
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch
			{
				String s = Shared.SR.GetString("CustomizeAddToolbarError", this.txtToolbarName.Text);

				UltraMessageBoxManager.Show( this, s,
											 Shared.SR.GetString("CustomizeAddToolbarErrorTitle"),
											 MessageBoxButtons.OK,
											 MessageBoxIcon.Exclamation);
			}
		}

		private void txtToolbarName_TextChanged(object sender, System.EventArgs e)
		{
			// OK is disabled for empty text only; a name made only of spaces still enables it.
			cmdOK.Enabled = this.txtToolbarName.Text.Length>0;
		}
		
		internal Infragistics.Win.UltraWinToolbars.UltraToolbar NewToolbar
		{
			get{return this.newToolbar;}
		}

		System.Windows.Forms.Control IOwnedForm.Owner
		{
			get
			{
				// Returns the first dock area as the owner, or null when there is no manager or it
				// has no dock areas.
				if ( null == this.toolbarsManager || this.toolbarsManager.GetDockAreas( ).Length < 1 )
					return null;

				return toolbarsManager.GetDockAreas( )[0];
			}
		}

	}
}
