namespace Infragistics.Win
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Not shown in the toolbox; it is meant to be built in code with its items.
	/// </summary>
	[ComVisible(false)]
	[ToolboxItem(false)]
	public class DropDownListBox : ListBox
	{
		#region Private Members

		private bool		wasItemClicked;
		private	bool		populating;

		#endregion // Private Members

		#region Constructors

		/// <summary>
		/// The height is trimmed later in OnHandleCreated, so IntegralHeight is turned off here.
		/// </summary>
		public DropDownListBox(object[] items, object defaultItem, bool sorted)
		{
			this.BorderStyle = BorderStyle.None;
			this.Visible		= true ;

			this.Sorted = sorted;
			this.IntegralHeight = false;

			// populate the new style of the DropDownListBox
			//
			this.Populate(items, defaultItem);
		}

		public DropDownListBox(object[] items, object defaultItem) 
			: this(items, defaultItem, true)
		{
		}

		#endregion // Constructors 

		#region Overrides

		/// <summary>
		/// Without this, Enter could be taken as a dialog key and never reach OnKeyDown.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			// if the key is enter, then treat it as an input key
			// to ensure that the dropdown still gets it.
			if (keyData == Keys.Enter)
				return true;
			
			return base.IsInputKey(keyData);
		}

		// don't want this to be fired while we are repopulating.
		protected override void OnClick(EventArgs e)
		{
			// Selection changes made while populating must not count as a user pick.
			if (!this.populating)
				this.wasItemClicked = true;

			base.OnClick(e);
		}

		// if we receive the enter key, then we are done editing, so check for
		// an enter key.
		//
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// The modifier bits are masked off, so Shift+Enter and Ctrl+Enter also commit.
			if ((e.KeyCode & Keys.KeyCode) == Keys.Enter)
			{
				this.wasItemClicked = true;
				this.OnClick(EventArgs.Empty);
			}
			else
				base.OnKeyDown(e);
		}

		// the height of the listbox can't be set externally until we get a 
		// create handle, so do it at that point
		//
		protected override void OnHandleCreated(EventArgs e)
		{
			// The list is shrunk to its preferred height only, and is never grown.
			base.OnHandleCreated(e);

			// make sure that the listbox doesn't display more items than we 
			// what by adjust the height of the listbox to the maxHeight we
			// determined
			//
			if (this.PreferredHeight < this.Height)
				this.Height = this.PreferredHeight;
		}

		#endregion // Overrides

		#region Properties

		public bool WasItemClicked
		{
			get
			{
				return this.wasItemClicked;
			}
		}

		#endregion // Properties

 
		#region PopulateValueListDisplay

		/// <summary>
		/// Null items leave the list empty. defaultItem is then ignored, and populating is never
		/// set.
		/// </summary>
		private void Populate(object[] items, object defaultItem)
		{
			if (items == null)
				return;

			populating = true;

			foreach (object data in items)
				this.Items.Add(data);

			// A defaultItem not in the list gives IndexOf -1, which clears the selection.
			if (defaultItem != null)
				this.SelectedIndex = this.Items.IndexOf(defaultItem);

			populating = false;
		}

		#endregion //PopulateValueListDisplay

	}	// end class DropDownListBox
}
