/*
 * Shows a design-time form that lists a band's columns and edits the picked column's settings in a
 * property grid. Choosing a list item hands that column to the property grid, and the close button
 * ends the dialog with OK.
 */
namespace Infragistics.Win.UltraWinGrid
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// The design time editor of a band's columns: the columns by key on the left, the settings of the column
	/// picked on the right.
	/// </summary>
	internal class ColumnEditorDialog : Form
	{
		private ListBox columnsList = new ListBox( );
		private PropertyGrid propertyGrid = new PropertyGrid( );
		private Button closeButton = new Button( );

		internal ColumnEditorDialog( ColumnsCollection columns )
		{
			this.Text = Infragistics.Shared.SR.GetString( "ColumnEditorDialogCaption" );
			this.ClientSize = new Size( 560, 400 );
			this.StartPosition = FormStartPosition.CenterParent;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;

			this.closeButton.Text = Infragistics.Shared.SR.GetString( "ColumnEditorDialogClose" );
			this.closeButton.DialogResult = DialogResult.OK;
			this.closeButton.Dock = DockStyle.Bottom;

			this.columnsList.Dock = DockStyle.Left;
			this.columnsList.Width = 180;
			// The list shows each column's Key, but its items stay the column objects, so the
			// property grid edits them directly.
			this.columnsList.DisplayMember = "Key";
			for ( int i = 0; i < columns.Count; i++ )
				this.columnsList.Items.Add( columns[ i ] );
			this.columnsList.SelectedIndexChanged += delegate { this.propertyGrid.SelectedObject = this.columnsList.SelectedItem; };

			this.propertyGrid.Dock = DockStyle.Fill;

			// Adding the Fill control first makes it dock last, so it takes the space the left
			// list and bottom button leave.
			this.Controls.Add( this.propertyGrid );
			this.Controls.Add( this.columnsList );
			this.Controls.Add( this.closeButton );
			this.AcceptButton = this.closeButton;

			// This runs after the selection handler is attached, so the first column's settings
			// show on open; with no columns nothing is selected.
			if ( columns.Count > 0 )
				this.columnsList.SelectedIndex = 0;
		}
	}
}
