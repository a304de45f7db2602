/*
 * Builds a fixed-size modal form in code: a list box filled from the manager's available
 * containers and OK and Cancel buttons. SelectedDockWithinContainer is written only in OK's Click
 * handler, so it is meaningful only after the dialog closes, and it stays null for every other way
 * of closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The design-time dialog that asks which container a toolbars manager docks its toolbars in, when the manager
	/// cannot tell: it lists the containers no other manager uses.
	/// </summary>
	internal class ResolveDockWithinContainerDialog : Form
	{
		private ListBox containerList;
		private Button okButton;
		private Button cancelButton;
		private Control selectedDockWithinContainer;

		internal ResolveDockWithinContainerDialog( UltraToolbarsManager manager )
		{
			// The caption is the manager's site name at design time and falls back to the type
			// name when the manager has no site.
			this.Text = manager.Site != null ? manager.Site.Name : typeof( UltraToolbarsManager ).Name;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size( 300, 220 );

			this.containerList = new ListBox();
			this.containerList.Bounds = new Rectangle( 8, 8, 284, 170 );
			// DisplayMember makes each entry show the control's Name property instead of its
			// ToString text.
			this.containerList.DisplayMember = "Name";

			foreach ( Control container in manager.GetAvailableContainers() )
			{
				// Null entries from the manager are skipped, so every item in the list is a
				// Control.
				if ( container != null )
					this.containerList.Items.Add( container );
			}

			// With the first entry preselected, pressing OK at once picks a container; with an
			// empty list nothing is selected and OK yields null.
			if ( this.containerList.Items.Count > 0 )
				this.containerList.SelectedIndex = 0;

			this.okButton = new Button();
			this.okButton.Text = SR.GetString( "OKButtonText" );
			// When the resource lookup gives no text, a literal English caption is used; the
			// Cancel button repeats this at 197.
			if ( string.IsNullOrEmpty( this.okButton.Text ) )
				this.okButton.Text = "OK";
			this.okButton.Bounds = new Rectangle( 136, 186, 75, 25 );
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Click += new EventHandler( this.OnOkClick );

			this.cancelButton = new Button();
			this.cancelButton.Text = SR.GetString( "CancelButtonText" );
			if ( string.IsNullOrEmpty( this.cancelButton.Text ) )
				this.cancelButton.Text = "Cancel";
			this.cancelButton.Bounds = new Rectangle( 217, 186, 75, 25 );
			this.cancelButton.DialogResult = DialogResult.Cancel;

			// AcceptButton lets Enter act as OK and run OnOkClick; CancelButton maps Escape to
			// Cancel, which leaves the selection null.
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.Controls.AddRange( new Control[] { this.containerList, this.okButton, this.cancelButton } );
		}

		/// <summary>
		/// The container picked, or null when the dialog was cancelled or nothing was picked.
		/// </summary>
		internal Control SelectedDockWithinContainer
		{
			get { return this.selectedDockWithinContainer; }
		}

		private void OnOkClick( object sender, EventArgs e )
		{
			// The `as` cast gives null when no item is selected.
			this.selectedDockWithinContainer = this.containerList.SelectedItem as Control;
		}
	}
}
