using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Infragistics.Shared
{
	/// <summary>
	/// A type editor that drops down a list box of choices under the property grid's value. The
	/// derived editor supplies the items (<see cref="GetListItems"/>) and turns the chosen one into
	/// the property's value (<see cref="ValidateEditItem"/>).
	/// </summary>
	public abstract class UITypeEditorListBase : UITypeEditor
	{
		private IWindowsFormsEditorService editorService;

		/// <summary>
		/// The editor drops a list down.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Drops down the list of <see cref="GetListItems"/> with the current entry selected and
		/// gives the value <see cref="ValidateEditItem"/> makes of the item picked; without a pick
		/// (or without the editor service) the value stays as it is.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (provider == null)
				return value;

			this.editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (this.editorService == null)
				return value;

			object currentEntry = value;
			object[] items = this.GetListItems(context, provider, value, ref currentEntry);

			using (ListBox listbox = new ListBox())
			{
				this.InitializeListBox(listbox);
				if (items != null)
					listbox.Items.AddRange(items);
				if (currentEntry != null)
					listbox.SelectedItem = currentEntry;

				listbox.Click += new EventHandler(this.OnListBoxClick);
				listbox.KeyDown += new KeyEventHandler(this.OnListBoxKeyDown);
				int selectedIndex = listbox.SelectedIndex;

				this.editorService.DropDownControl(listbox);

				if (listbox.SelectedIndex >= 0 && listbox.SelectedIndex != selectedIndex)
					value = this.ValidateEditItem(context, provider, value, listbox.SelectedItem);
			}

			this.editorService = null;
			return value;
		}

		/// <summary>
		/// Sets up the list box before it is filled; the derived editor may size it.
		/// </summary>
		protected virtual void InitializeListBox(ListBox listbox)
		{
			listbox.BorderStyle = BorderStyle.None;
			listbox.IntegralHeight = true;
		}

		/// <summary>
		/// The items to list for <paramref name="value"/>; <paramref name="currentEntry"/> is set to the item to select.
		/// </summary>
		protected abstract object[] GetListItems(ITypeDescriptorContext context, IServiceProvider provider, object value, ref object currentEntry);

		/// <summary>
		/// The value of the property for the picked item <paramref name="selectedEntry"/>.
		/// </summary>
		protected abstract object ValidateEditItem(ITypeDescriptorContext context, IServiceProvider provider, object value, object selectedEntry);

		private void OnListBoxClick(object sender, EventArgs e)
		{
			if (this.editorService != null)
				this.editorService.CloseDropDown();
		}

		private void OnListBoxKeyDown(object sender, KeyEventArgs e)
		{
			if (this.editorService != null && (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape))
			{
				if (e.KeyCode == Keys.Escape)
					((ListBox)sender).SelectedIndex = -1;
				this.editorService.CloseDropDown();
			}
		}
	}
}
