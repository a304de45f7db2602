/*
 * Shows a modal dialog that creates a tool from a chosen type, key, caption and category. The
 * constructor lays out four label/editor rows with AddRow. LoadToolTypes then fills the type combo
 * from the manager's registered tool types, filtered by where the tool must be placeable, by
 * custom types and by the locked type. The OK button has no DialogResult, so OnOKClick checks the
 * key and can keep the dialog open. On success it creates the tool through its type's provider,
 * adds it to the manager, applies the caption and category and notifies the customizer before
 * closing with OK. Cancel closes without changing anything.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinToolbars.Design;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The dialog that makes a new tool: its type, key, caption and category. OK adds the tool to the manager's tools
	/// and tells the customizer, which places it.
	/// </summary>
	internal class CustomizeDialogNewTool : AppStyledDialogBase
	{
		private UltraToolbarsManager toolbarsManager;
		private IToolbarCustomizer customizer;

		private ComboBox cboToolType;
		private TextBox txtKey;
		private TextBox txtCaption;
		private TextBox txtCategory;
		private Button btnOK;
		private Button btnCancel;

		/// <summary>
		/// Makes a tool of any type that can be placed anywhere, in the category given.
		/// </summary>
		internal CustomizeDialogNewTool( UltraToolbarsManager toolbarsManager, IToolbarCustomizer customizer, string category )
			: this( toolbarsManager, customizer, category, false, false, false, false, false, false, Guid.Empty, false )
		{
		}

		/// <summary>
		/// Makes a tool of a type that can be placed where asked; <paramref name="defaultToolID"/> is the type offered
		/// first, and with <paramref name="lockToolType"/> the only one.
		/// </summary>
		internal CustomizeDialogNewTool( UltraToolbarsManager toolbarsManager, IToolbarCustomizer customizer, string category,
			bool ensureVisibleOnMenus, bool ensureVisibleOnToolbars, bool ensureVisibleOnVerticalToolbars,
			bool ensureVisibleOnRibbonGroup, bool ensureVisibleOnQat, bool excludeCustomTypes, Guid defaultToolID, bool lockToolType )
		{
			this.toolbarsManager = toolbarsManager;
			this.customizer = customizer;

			this.Text = SR.GetString( "CustomizeDialogNewTool_Caption" );
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size( 320, 170 );

			this.cboToolType = new ComboBox();
			this.cboToolType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.txtKey = new TextBox();
			this.txtCaption = new TextBox();
			this.txtCategory = new TextBox();
			// A null category becomes empty text, which OK treats as no category to set.
			this.txtCategory.Text = category ?? string.Empty;

			this.AddRow( 0, "CustomizeDialogNewTool_Type", "Type:", this.cboToolType );
			this.AddRow( 1, "CustomizeDialogNewTool_Key", "Key:", this.txtKey );
			this.AddRow( 2, "CustomizeDialogNewTool_Caption", "Caption:", this.txtCaption );
			this.AddRow( 3, "CustomizeDialogNewTool_Category", "Category:", this.txtCategory );

			this.btnOK = new Button();
			this.btnOK.Bounds = new Rectangle( 156, 138, 75, 25 );
			this.btnOK.Text = DesignerUtilities.GetText( "OKButtonText", "OK" );
			// Enter also runs this handler through AcceptButton, so a bad key keeps the dialog
			// open either way.
			this.btnOK.Click += new EventHandler( this.OnOKClick );

			this.btnCancel = new Button();
			this.btnCancel.Bounds = new Rectangle( 237, 138, 75, 25 );
			this.btnCancel.Text = DesignerUtilities.GetText( "CancelButtonText", "Cancel" );
			this.btnCancel.DialogResult = DialogResult.Cancel;

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.Controls.Add( this.btnOK );
			this.Controls.Add( this.btnCancel );

			this.LoadToolTypes( ensureVisibleOnMenus, ensureVisibleOnToolbars, ensureVisibleOnVerticalToolbars, ensureVisibleOnRibbonGroup, ensureVisibleOnQat,
				excludeCustomTypes, defaultToolID, lockToolType );
		}

		/// <summary>
		/// Rows are 30 pixels apart and each label sits 3 pixels below its editor so the text lines
		/// up; row 2 puts the editor at y 68 and the label at y 71.
		/// </summary>
		private void AddRow( int row, string resourceName, string defaultText, Control editor )
		{
			Label label = new Label();
			label.Text = DesignerUtilities.GetText( resourceName, defaultText );
			label.Bounds = new Rectangle( 8, 11 + row * 30, 80, 20 );

			editor.Bounds = new Rectangle( 92, 8 + row * 30, 220, 21 );

			this.Controls.Add( label );
			this.Controls.Add( editor );
		}

		/// <summary>
		/// Lists the tool types (other than the task pane) whose tools can be placed where asked.
		/// </summary>
		private void LoadToolTypes( bool onMenus, bool onToolbars, bool onVerticalToolbars, bool onRibbonGroup, bool onQat,
			bool excludeCustomTypes, Guid defaultToolID, bool lockToolType )
		{
			foreach ( DictionaryEntry entry in UltraToolbarsManager.ToolTypes )
			{
				ToolDefinition definition = entry.Value as ToolDefinition;
				// Entries that are not tool definitions are skipped, and so is the task pane type.
				if ( definition == null || definition.ToolID == UltraToolbarsManager.TASKPANE_TOOLID )
					continue;

				if ( excludeCustomTypes && definition.IsCustom )
					continue;

				// With a locked type only the default ID passes; if it is not registered, the
				// combo stays empty and OK does nothing.
				if ( lockToolType && definition.ToolID != defaultToolID )
					continue;

				ToolPlacementInfo placement = DesignerUtilities.GetPlacementInfo( definition );

				// Every location asked for must be supported; with no location flags set, every
				// type passes.
				if ( ( onMenus && !placement.IsVisibleOnMenus ) ||
					( onToolbars && !placement.IsVisibleOnToolbars ) ||
					( onVerticalToolbars && !placement.IsVisibleOnVerticalToolbars ) ||
					( onRibbonGroup && !placement.IsVisibleOnRibbonGroup ) ||
					( onQat && !placement.IsVisibleOnQat ) )
					continue;

				int index = this.cboToolType.Items.Add( definition );

				// An empty default ID makes the button type the preselected one.
				if ( definition.ToolID == defaultToolID || ( defaultToolID == Guid.Empty && definition.ToolID == UltraToolbarsManager.BUTTON_TOOLID ) )
					this.cboToolType.SelectedIndex = index;
			}

			// If the default type was filtered out, the first listed type is chosen instead.
			if ( this.cboToolType.SelectedIndex < 0 && this.cboToolType.Items.Count > 0 )
				this.cboToolType.SelectedIndex = 0;

			this.cboToolType.Enabled = !lockToolType;
		}

		/// <summary>
		/// Makes the tool; a missing key or one that is taken keeps the dialog open.
		/// </summary>
		private void OnOKClick( object sender, EventArgs e )
		{
			ToolDefinition definition = this.cboToolType.SelectedItem as ToolDefinition;
			// The key is trimmed before checking, but the caption and category text are used as
			// typed.
			string key = this.txtKey.Text.Trim();

			// A missing type, a blank key or a key already in the manager's tools keeps the dialog
			// open with the key text selected for editing.
			if ( definition == null || key.Length == 0 || this.toolbarsManager.Tools.Exists( key ) )
			{
				this.txtKey.Focus();
				this.txtKey.SelectAll();
				return;
			}

			ToolBase tool = definition.ToolProvider.CreateToolInstance( definition.ToolID, key );
			// If the provider makes no tool, nothing is added and the dialog stays open.
			if ( tool == null )
				return;

			// The tool joins the manager before its caption and category are set, so the
			// customizer receives it fully set up.
			this.toolbarsManager.Tools.Add( tool );

			// Empty text keeps the caption or category the provider gave the tool.
			if ( this.txtCaption.Text.Length > 0 )
				tool.SharedProps.Caption = this.txtCaption.Text;

			if ( this.txtCategory.Text.Length > 0 )
				tool.SharedProps.Category = this.txtCategory.Text;

			// With no customizer the tool is only added to the manager's tools and placed nowhere.
			if ( this.customizer != null )
				this.customizer.OnNewToolAdded( tool );

			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
