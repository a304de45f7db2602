using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars.Design;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Edits a list of keys of a gallery (the items of a group, the groups of a filter): the keys that can be added on
	/// the left, the list on the right, buttons to add, remove and move. The list changes as the buttons are used;
	/// the caller puts the old keys back when the dialog is cancelled.
	/// </summary>
	internal abstract class GalleryKeysEditorForm : Form
	{
		private ListBox lstAvailable;
		private ListBox lstCurrent;

		protected GalleryKeysEditorForm()
		{
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size( 430, 290 );

			this.lstAvailable = new ListBox();
			this.lstAvailable.Bounds = new Rectangle( 8, 8, 170, 240 );
			this.lstAvailable.DoubleClick += delegate { this.AddSelected(); };

			this.lstCurrent = new ListBox();
			this.lstCurrent.Bounds = new Rectangle( 252, 8, 170, 240 );
			this.lstCurrent.DoubleClick += delegate { this.RemoveSelected(); };

			this.Controls.Add( this.lstAvailable );
			this.Controls.Add( this.lstCurrent );

			this.AddButton( ">", new Rectangle( 186, 40, 58, 25 ), delegate { this.AddSelected(); } );
			this.AddButton( "<", new Rectangle( 186, 70, 58, 25 ), delegate { this.RemoveSelected(); } );
			this.AddButton( "↑", new Rectangle( 186, 130, 58, 25 ), delegate { this.MoveSelected( -1 ); } );
			this.AddButton( "↓", new Rectangle( 186, 160, 58, 25 ), delegate { this.MoveSelected( 1 ); } );

			Button ok = this.AddButton( DesignerUtilities.GetText( "OKButtonText", "OK" ), new Rectangle( 266, 258, 75, 25 ), null );
			ok.DialogResult = DialogResult.OK;

			Button cancel = this.AddButton( DesignerUtilities.GetText( "CancelButtonText", "Cancel" ), new Rectangle( 347, 258, 75, 25 ), null );
			cancel.DialogResult = DialogResult.Cancel;

			this.AcceptButton = ok;
			this.CancelButton = cancel;
		}

		/// <summary>
		/// The keys of the gallery that can be in the list.
		/// </summary>
		protected abstract IEnumerable<string> AvailableKeys { get; }

		/// <summary>
		/// The keys in the list, in its order.
		/// </summary>
		protected abstract IList<string> CurrentKeys { get; }

		protected abstract void InsertKey( int index, string key );

		protected abstract void RemoveKeyAt( int index );

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			this.RefreshLists( null );
		}

		private Button AddButton( string text, Rectangle bounds, EventHandler click )
		{
			Button button = new Button();
			button.Text = text;
			button.Bounds = bounds;

			if ( click != null )
				button.Click += click;

			this.Controls.Add( button );
			return button;
		}

		private void RefreshLists( string selectedKey )
		{
			IList<string> current = this.CurrentKeys;

			this.lstAvailable.Items.Clear();
			foreach ( string key in this.AvailableKeys )
			{
				if ( !current.Contains( key ) )
					this.lstAvailable.Items.Add( key );
			}

			this.lstCurrent.Items.Clear();
			foreach ( string key in current )
				this.lstCurrent.Items.Add( key );

			if ( selectedKey != null )
				this.lstCurrent.SelectedItem = selectedKey;
		}

		private void AddSelected()
		{
			string key = this.lstAvailable.SelectedItem as string;
			if ( key == null )
				return;

			this.InsertKey( this.CurrentKeys.Count, key );
			this.RefreshLists( key );
		}

		private void RemoveSelected()
		{
			int index = this.lstCurrent.SelectedIndex;
			if ( index < 0 )
				return;

			this.RemoveKeyAt( index );
			this.RefreshLists( null );
		}

		private void MoveSelected( int offset )
		{
			int index = this.lstCurrent.SelectedIndex;
			int newIndex = index + offset;

			if ( index < 0 || newIndex < 0 || newIndex >= this.lstCurrent.Items.Count )
				return;

			string key = (string)this.lstCurrent.Items[ index ];
			this.RemoveKeyAt( index );
			this.InsertKey( newIndex, key );
			this.RefreshLists( key );
		}
	}
}
