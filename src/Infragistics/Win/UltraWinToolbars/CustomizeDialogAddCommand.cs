/*
 * Shows a modal dialog for choosing one of the toolbars manager's tools by browsing its
 * categories. The constructor builds a category list, an owner-drawn command list and OK/Cancel
 * buttons. It then fills the categories through DesignerUtilities and selects the all commands
 * entry. Changing the category reloads the command list. DesignerUtilities draws and measures the
 * command items in this form's font. OK or a double click on a command closes the dialog with
 * DialogResult.OK, after which the caller reads SelectedTool.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinToolbars.Design;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The dialog of the rearrange commands page that picks a command to add: the manager's categories on the left,
	/// the tools of the category picked on the right. OK gives the <see cref="SelectedTool"/>.
	/// </summary>
	internal class CustomizeDialogAddCommand : AppStyledDialogBase
	{
		private UltraToolbarsManager toolbarsManager;
		private ListBox lstCategories;
		private ListBox lstCommands;
		private Button btnOK;
		private Button btnCancel;

		internal CustomizeDialogAddCommand( UltraToolbarsManager toolbarsManager )
		{
			this.toolbarsManager = toolbarsManager;

			this.Text = SR.GetString( "CustomizeDialogAddCommand_Caption" );
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size( 420, 300 );

			this.lstCategories = new ListBox();
			this.lstCategories.Bounds = new Rectangle( 8, 8, 160, 250 );
			// Hooked up before the constructor picks the starting category, so that choice fills
			// the command list right away.
			this.lstCategories.SelectedIndexChanged += new EventHandler( this.OnCategoryChanged );

			this.lstCommands = new ListBox();
			this.lstCommands.Bounds = new Rectangle( 176, 8, 236, 250 );
			// Each item is measured on its own; the tool lists loaded here hold no separators, so
			// every item is the taller of the font and the small image plus 4 pixels, e.g. a
			// 16-pixel image with a 13-pixel font gives 20.
			this.lstCommands.DrawMode = DrawMode.OwnerDrawVariable;
			this.lstCommands.DrawItem += new DrawItemEventHandler( this.OnDrawCommand );
			this.lstCommands.MeasureItem += new MeasureItemEventHandler( this.OnMeasureCommand );
			this.lstCommands.DoubleClick += new EventHandler( this.OnCommandDoubleClick );

			this.btnOK = new Button();
			this.btnOK.Bounds = new Rectangle( 256, 266, 75, 25 );
			this.btnOK.Text = DesignerUtilities.GetText( "OKButtonText", "OK" );
			// Clicking a button that has a DialogResult closes the modal form with that result.
			this.btnOK.DialogResult = DialogResult.OK;

			this.btnCancel = new Button();
			this.btnCancel.Bounds = new Rectangle( 337, 266, 75, 25 );
			this.btnCancel.Text = DesignerUtilities.GetText( "CancelButtonText", "Cancel" );
			this.btnCancel.DialogResult = DialogResult.Cancel;

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.Controls.AddRange( new Control[] { this.lstCategories, this.lstCommands, this.btnOK, this.btnCancel } );

			// Both the all commands and the unassigned entries are asked for; all commands is
			// added first, so it is found at index 0 and the dialog opens showing every tool.
			DesignerUtilities.LoadCategoriesIntoControl( toolbarsManager, this.lstCategories, true, true );
			this.lstCategories.SelectedIndex = DesignerUtilities.FindCategoryInListControl( CategoryType.AllCommands, string.Empty, this.lstCategories );
		}

		/// <summary>
		/// The command picked, or null.
		/// </summary>
		internal ToolBase SelectedTool
		{
			get
			{
				// Null when nothing is chosen or the chosen item is not a tool wrapper.
				ToolWrapper wrapper = this.lstCommands.SelectedItem as ToolWrapper;
				return wrapper != null ? wrapper.Tool : null;
			}
		}

		private void OnCategoryChanged( object sender, EventArgs e )
		{
			// With no category chosen the cast gives null, which the loader treats as no filter
			// and lists every tool; false keeps keys out of the item text.
			DesignerUtilities.LoadToolsList( this.toolbarsManager, this.lstCommands, this.lstCategories.SelectedItem as CategoryWrapper, false );
		}

		private void OnDrawCommand( object sender, DrawItemEventArgs e )
		{
			DesignerUtilities.ProcessDrawItem( this.toolbarsManager, this, sender, e );
		}

		private void OnMeasureCommand( object sender, MeasureItemEventArgs e )
		{
			DesignerUtilities.ProcessMeasureItem( this.toolbarsManager, this, sender, e );
		}

		private void OnCommandDoubleClick( object sender, EventArgs e )
		{
			// A double click with no command chosen leaves the dialog open.
			if ( this.SelectedTool == null )
				return;

			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
