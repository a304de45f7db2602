/*
 * Turns the form's standard toolbar controls into toolbars of the toolbars manager. The
 * constructor searches the form's control tree for toolbar controls and lists each one already
 * checked. OK imports the checked ones in list order through ImportToolBar and closes the dialog.
 * Keys for the new toolbars and tools come from ImportMainMenuDialog.GetUniqueKey, so they never
 * repeat a key the manager already holds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars.Design;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The customize dialog's import of the form's toolbar controls: each toolbar checked becomes a toolbar of the
	/// manager docked on the same side, each of its buttons a button tool (a toggle button a state button tool, a
	/// separator starts a group), and the toolbar control is hidden.
	/// </summary>
	internal class ImportToolbarControlsDialog : Form
	{
		private UltraToolbarsManager toolbarsManager;
		private CheckedListBox lstToolbars;
		private Button btnOK;
		private Button btnCancel;

		internal ImportToolbarControlsDialog( UltraToolbarsManager toolbarsManager )
		{
			this.toolbarsManager = toolbarsManager;

			this.Text = DesignerUtilities.GetText( "ImportToolbarControls_Caption", "Import Toolbars" );
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size( 320, 220 );

			this.lstToolbars = new CheckedListBox();
			this.lstToolbars.Bounds = new Rectangle( 8, 8, 304, 170 );
			this.lstToolbars.DisplayMember = "Name";
			this.lstToolbars.CheckOnClick = true;

			// Without a form the list stays empty; OK stays enabled and imports nothing.
			Form form = toolbarsManager.FindForm();
			if ( form != null )
			{
				foreach ( ToolBar toolBar in FindToolBars( form ) )
					this.lstToolbars.Items.Add( toolBar, true );
			}

			this.btnOK = new Button();
			this.btnOK.Bounds = new Rectangle( 156, 186, 75, 25 );
			this.btnOK.Text = DesignerUtilities.GetText( "OKButtonText", "OK" );
			this.btnOK.Click += new EventHandler( this.OnOKClick );

			this.btnCancel = new Button();
			this.btnCancel.Bounds = new Rectangle( 237, 186, 75, 25 );
			this.btnCancel.Text = DesignerUtilities.GetText( "CancelButtonText", "Cancel" );
			this.btnCancel.DialogResult = DialogResult.Cancel;

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.Controls.AddRange( new Control[] { this.lstToolbars, this.btnOK, this.btnCancel } );
		}

		/// <summary>
		/// Depth-first search of the control tree in each parent's Controls order; a ToolBar's own
		/// children are not searched.
		/// </summary>
		private static List<ToolBar> FindToolBars( Control parent )
		{
			List<ToolBar> toolBars = new List<ToolBar>();

			foreach ( Control control in parent.Controls )
			{
				if ( control is ToolBar )
					toolBars.Add( (ToolBar)control );
				else
					toolBars.AddRange( FindToolBars( control ) );
			}

			return toolBars;
		}

		private void OnOKClick( object sender, EventArgs e )
		{
			foreach ( ToolBar toolBar in this.lstToolbars.CheckedItems )
				this.ImportToolBar( toolBar );

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void ImportToolBar( ToolBar toolBar )
		{
			string baseKey = string.IsNullOrEmpty( toolBar.Name ) ? "Toolbar" : toolBar.Name;
			// GetUniqueKey appends the first free number: if a toolbar keyed toolBar1 already
			// exists, the new key is toolBar11.
			UltraToolbar toolbar = this.toolbarsManager.Toolbars.AddToolbar( ImportMainMenuDialog.GetUniqueKey( this.toolbarsManager.Toolbars, baseKey ) );
			toolbar.Text = toolbar.Key;

			// Top, Fill and None all map to a top dock; only Bottom, Left and Right keep their
			// side.
			switch ( toolBar.Dock )
			{
				case DockStyle.Bottom:
					toolbar.DockedPosition = DockedPosition.Bottom;
					break;
				case DockStyle.Left:
					toolbar.DockedPosition = DockedPosition.Left;
					break;
				case DockStyle.Right:
					toolbar.DockedPosition = DockedPosition.Right;
					break;
				default:
					toolbar.DockedPosition = DockedPosition.Top;
					break;
			}

			// Set by a separator and cleared after the next tool. So several separators in a row
			// mark one group start, a leading separator marks the first tool, and a trailing one
			// has no effect.
			bool startGroup = false;

			foreach ( ToolBarButton button in toolBar.Buttons )
			{
				if ( button.Style == ToolBarButtonStyle.Separator )
				{
					startGroup = true;
					continue;
				}

				// The key falls back from Name to Text to Tool; the caption is the button's Text
				// either way.
				string buttonKey = !string.IsNullOrEmpty( button.Name ) ? button.Name : !string.IsNullOrEmpty( button.Text ) ? button.Text : "Tool";
				string key = ImportMainMenuDialog.GetUniqueKey( this.toolbarsManager.Tools, buttonKey );

				ToolBase rootTool = button.Style == ToolBarButtonStyle.ToggleButton ? (ToolBase)new StateButtonTool( key ) : new ButtonTool( key );
				rootTool.SharedProps.Caption = button.Text;
				rootTool.SharedProps.ToolTipText = button.ToolTipText;

				// An ImageIndex of -1 or one past the end of the image list leaves the tool
				// without an image.
				if ( toolBar.ImageList != null && button.ImageIndex >= 0 && button.ImageIndex < toolBar.ImageList.Images.Count )
					rootTool.SharedProps.AppearancesSmall.Appearance.Image = toolBar.ImageList.Images[ button.ImageIndex ];

				this.toolbarsManager.Tools.Add( rootTool );

				ToolBase instance = toolbar.Tools.AddTool( key );
				if ( startGroup )
					instance.InstanceProps.IsFirstInGroup = true;

				startGroup = false;
			}

			// The control is hidden, not removed from the form.
			toolBar.Visible = false;
		}
	}
}
