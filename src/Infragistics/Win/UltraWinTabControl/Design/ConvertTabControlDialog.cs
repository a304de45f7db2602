/*
 * Lists every Windows Forms TabControl found anywhere under the tab control's parent and, on OK,
 * copies the chosen one's pages into new tabs. Each page's text and tool tip go to a new tab, and
 * its child controls are moved onto that tab's page. The whole move runs inside one designer
 * transaction, with the tab control's ConvertingInboxTab flag set while it lasts.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl.Design
{
	/// <summary>
	/// The designer's dialog that moves the pages of a Windows Forms tab control on the form into tabs of a tab control:
	/// a tab for each page, with the page's text and its controls.
	/// </summary>
	public class ConvertTabControlDialog : Form
	{
		private UltraTabControl tabControl;
		private IDesignerHost host;
		private ListBox tabControlsList;

		/// <summary>
		/// Initializes the dialog for the tab control and the designer host of its form.
		/// </summary>
		public ConvertTabControlDialog( UltraTabControl tabControl, IDesignerHost host )
		{
			this.tabControl = tabControl;
			this.host = host;

			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size( 300, 260 );

			this.tabControlsList = new ListBox();
			this.tabControlsList.SetBounds( 8, 8, 284, 208 );

			// A null tab control, or one without a parent, leaves the list empty, so OK then does
			// nothing.
			Control container = tabControl == null ? null : tabControl.Parent;
			if ( container != null )
				this.AddTabControls( container );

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
			this.Controls.AddRange( new Control[] { this.tabControlsList, ok, cancel } );
		}

		private void AddTabControls( Control container )
		{
			foreach ( Control child in container.Controls )
			{
				if ( child is System.Windows.Forms.TabControl )
					this.tabControlsList.Items.Add( new Item( (System.Windows.Forms.TabControl)child ) );

				// Recurses into every child, so tab controls nested in panels or inside other tab
				// pages are listed too.
				this.AddTabControls( child );
			}
		}

		private void OnOkClick( object sender, EventArgs e )
		{
			Item item = this.tabControlsList.SelectedItem as Item;
			if ( item == null || this.tabControl == null )
				return;

			DesignerTransaction transaction = this.host == null ? null : this.host.CreateTransaction( this.Text );
			this.tabControl.ConvertingInboxTab = true;

			try
			{
				foreach ( TabPage page in item.TabControl.TabPages )
				{
					UltraTab tab = this.tabControl.Tabs.Add();
					tab.Text = page.Text;
					tab.ToolTipText = page.ToolTipText;

					UltraTabPageControl tabPage = tab.TabPage;
					// When no page comes back, the new tab keeps only its text and tool tip.
					if ( tabPage == null )
						continue;

					// The controls are copied out first because adding a control to the new page
					// removes it from page.Controls, which would change the collection while it is
					// being enumerated.
					Control[] controls = new Control[ page.Controls.Count ];
					page.Controls.CopyTo( controls, 0 );

					foreach ( Control control in controls )
						tabPage.Controls.Add( control );
				}
			}
			finally
			{
				// Cleared in finally, so an exception during the move does not leave the flag set.
				this.tabControl.ConvertingInboxTab = false;
			}

			if ( transaction != null )
				transaction.Commit();
		}

		private class Item
		{
			internal readonly System.Windows.Forms.TabControl TabControl;

			internal Item( System.Windows.Forms.TabControl tabControl )
			{
				this.TabControl = tabControl;
			}

			public override string ToString()
			{
				// Shows the designer's site name when the control is sited, and its Name
				// otherwise.
				return this.TabControl.Site != null ? this.TabControl.Site.Name : this.TabControl.Name;
			}
		}
	}
}
