using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars.Design;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The customize dialog's import of the form's main menu: on OK the menu becomes the manager's main menu bar,
	/// each menu a popup menu tool and each command a button tool (a separator starts a group), and the form's menu is
	/// removed.
	/// </summary>
	internal class ImportMainMenuDialog : Form
	{
		private UltraToolbarsManager toolbarsManager;
		private MainMenu mainMenu;
		private Label lblMessage;
		private Button btnOK;
		private Button btnCancel;

		internal ImportMainMenuDialog( UltraToolbarsManager toolbarsManager )
		{
			this.toolbarsManager = toolbarsManager;

			Form form = toolbarsManager.FindForm();
			this.mainMenu = form != null ? form.Menu : null;

			this.Text = DesignerUtilities.GetText( "ImportMainMenu_Caption", "Import Main Menu" );
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size( 320, 100 );

			this.lblMessage = new Label();
			this.lblMessage.Bounds = new Rectangle( 8, 8, 304, 50 );
			this.lblMessage.Text = this.mainMenu != null
				? DesignerUtilities.GetText( "ImportMainMenu_Prompt", "Import the form's main menu as the main menu bar?" )
				: DesignerUtilities.GetText( "ImportMainMenu_NoMenu", "The form has no main menu to import." );

			this.btnOK = new Button();
			this.btnOK.Bounds = new Rectangle( 156, 68, 75, 25 );
			this.btnOK.Text = DesignerUtilities.GetText( "OKButtonText", "OK" );
			this.btnOK.Enabled = this.mainMenu != null;
			this.btnOK.Click += new EventHandler( this.OnOKClick );

			this.btnCancel = new Button();
			this.btnCancel.Bounds = new Rectangle( 237, 68, 75, 25 );
			this.btnCancel.Text = DesignerUtilities.GetText( "CancelButtonText", "Cancel" );
			this.btnCancel.DialogResult = DialogResult.Cancel;

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.Controls.AddRange( new Control[] { this.lblMessage, this.btnOK, this.btnCancel } );
		}

		private void OnOKClick( object sender, EventArgs e )
		{
			UltraToolbar menuBar = this.toolbarsManager.Toolbars.AddToolbar( GetUniqueKey( this.toolbarsManager.Toolbars, "MainMenu" ) );
			menuBar.Text = menuBar.Key;
			menuBar.IsMainMenuBar = true;

			this.AddMenuItems( this.mainMenu.MenuItems, menuBar.Tools );

			Form form = this.toolbarsManager.FindForm();
			if ( form != null )
				form.Menu = null;

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Adds a tool for each menu item to the tools: a popup menu tool holding its items, or a button tool.
		/// </summary>
		private void AddMenuItems( Menu.MenuItemCollection menuItems, ToolsCollection tools )
		{
			bool startGroup = false;

			foreach ( MenuItem menuItem in menuItems )
			{
				if ( menuItem.Text == "-" )
				{
					startGroup = true;
					continue;
				}

				string baseKey = string.IsNullOrEmpty( menuItem.Name ) ? Utilities.StripMnemonics( menuItem.Text ) : menuItem.Name;
				string key = GetUniqueKey( this.toolbarsManager.Tools, string.IsNullOrEmpty( baseKey ) ? "Tool" : baseKey );

				ToolBase rootTool = menuItem.MenuItems.Count > 0 ? new PopupMenuTool( key ) : new ButtonTool( key );
				rootTool.SharedProps.Caption = menuItem.Text;
				this.toolbarsManager.Tools.Add( rootTool );

				if ( rootTool is PopupMenuTool )
					this.AddMenuItems( menuItem.MenuItems, ( (PopupMenuTool)rootTool ).Tools );

				ToolBase instance = tools.AddTool( key );
				if ( startGroup )
					instance.InstanceProps.IsFirstInGroup = true;

				startGroup = false;
			}
		}

		/// <summary>
		/// The base key, or the base key with the first number that makes it unused in the collection.
		/// </summary>
		internal static string GetUniqueKey( Infragistics.Shared.KeyedSubObjectsCollectionBase collection, string baseKey )
		{
			if ( !collection.Exists( baseKey ) )
				return baseKey;

			for ( int i = 1; ; i++ )
			{
				string key = baseKey + i.ToString();
				if ( !collection.Exists( key ) )
					return key;
			}
		}
	}
}
