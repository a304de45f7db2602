using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl.Design
{
	/// <summary>
	/// The designer's dialog that chooses which shared controls the selected tab's page leaves out.
	/// </summary>
	public class ExcludeSharedControlsDialog : Form
	{
		private UltraTabControlBase tabControl;
		private UltraTab tab;
		private CheckedListBox controlsList;

		/// <summary>
		/// Initializes the dialog for the selected tab of the tab control.
		/// </summary>
		public ExcludeSharedControlsDialog( UltraTabControlBase tabControl )
		{
			this.tabControl = tabControl;
			this.tab = tabControl.SelectedTab;

			this.Text = this.tab == null ? string.Empty : this.tab.Text;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size( 300, 260 );

			this.controlsList = new CheckedListBox();
			this.controlsList.CheckOnClick = true;
			this.controlsList.SetBounds( 8, 8, 284, 208 );

			foreach ( Control control in tabControl.SharedControls )
			{
				bool excluded = this.tab != null && this.tab.HasExcludedSharedControls && this.tab.ExcludedSharedControls.Contains( control );
				this.controlsList.Items.Add( new Item( control ), excluded );
			}

			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds( 136, 226, 75, 25 );
			ok.Click += this.OnOkClick;

			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds( 217, 226, 75, 25 );

			this.AcceptButton = ok;
			this.CancelButton = cancel;
			this.Controls.AddRange( new Control[] { this.controlsList, ok, cancel } );
		}

		// Writes the checked controls to the tab's excluded shared controls (which tells the designer through the
		// tab control's property change) and shows the page again.
		private void OnOkClick( object sender, EventArgs e )
		{
			if ( this.tab == null )
				return;

			SharedControlsCollection excluded = this.tab.ExcludedSharedControls;
			excluded.Clear();

			for ( int i = 0; i < this.controlsList.Items.Count; i++ )
			{
				if ( this.controlsList.GetItemChecked( i ) )
					excluded.Add( ( (Item)this.controlsList.Items[ i ] ).Control );
			}

			this.tabControl.ReparentSharedControlsToTab( this.tab, null );
		}

		private class Item
		{
			internal readonly Control Control;

			internal Item( Control control )
			{
				this.Control = control;
			}

			public override string ToString()
			{
				return this.Control.Site != null ? this.Control.Site.Name : this.Control.Name;
			}
		}
	}
}
