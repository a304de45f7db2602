using System;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// The drop down of the option set editor: lists the keys of the manager's option sets; clicking one makes it the
	/// <see cref="SelectedOptionSet"/> and closes the form.
	/// </summary>
	internal class OptionSetTypeEditorForm : Form
	{
		private ListBox listBox;
		private string selectedOptionSet;

		internal OptionSetTypeEditorForm(UltraToolbarsManager toolbarsManager, string selectedOptionSet)
		{
			this.selectedOptionSet = selectedOptionSet;

			this.FormBorderStyle = FormBorderStyle.None;
			this.listBox = new ListBox();
			this.listBox.Dock = DockStyle.Fill;
			this.listBox.IntegralHeight = false;

			if (toolbarsManager != null)
			{
				foreach (KeyedSubObjectBase optionSet in toolbarsManager.OptionSets)
				{
					int index = this.listBox.Items.Add(optionSet.Key);
					if (optionSet.Key == selectedOptionSet)
						this.listBox.SelectedIndex = index;
				}
			}

			this.listBox.Click += new EventHandler(this.OnListBoxClick);
			this.Controls.Add(this.listBox);
		}

		/// <summary>
		/// The key of the option set picked; the key the form was opened with until one is picked.
		/// </summary>
		internal string SelectedOptionSet
		{
			get { return this.selectedOptionSet; }
		}

		private void OnListBoxClick(object sender, EventArgs e)
		{
			if (this.listBox.SelectedItem == null)
				return;

			this.selectedOptionSet = (string)this.listBox.SelectedItem;
			this.Close();
		}
	}
}
