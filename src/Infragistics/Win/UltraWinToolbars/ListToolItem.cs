using System;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// An item of a <see cref="ListTool"/>: a menu entry with a key, a text and a value of its own.
	/// A click on it raises the manager's ToolClick event with the item.
	/// </summary>
	[Serializable]
	public class ListToolItem : KeyedSubObjectBase
	{
		private string text;
		private object value;
		private bool isChecked;
		private ListToolItemsCollection parentCollection;

		/// <summary>
		/// Creates an item with the key; its text is the key.
		/// </summary>
		public ListToolItem(string key)
			: this(key, key)
		{
		}

		/// <summary>
		/// Creates an item with the key and the text.
		/// </summary>
		public ListToolItem(string key, string text)
			: base(key)
		{
			this.text = text;
		}

		/// <summary>
		/// The text the menu shows for the item.
		/// </summary>
		[LocalizedDescription("LD_ListToolItem_P_Text")]
		public string Text
		{
			get { return this.text; }
			set
			{
				if (this.text == value)
					return;

				this.text = value;
				this.NotifyPropChange(PropertyIds.Text);
			}
		}

		/// <summary>
		/// A value the application keeps with the item.
		/// </summary>
		[Browsable(false)]
		public object Value
		{
			get { return this.value; }
			set { this.value = value; }
		}

		/// <summary>
		/// Whether the item is checked; a list tool that displays a checkmark shows it.
		/// </summary>
		[LocalizedDescription("LD_ListToolItem_P_Checked")]
		public bool Checked
		{
			get { return this.isChecked; }
			set
			{
				if (this.isChecked == value)
					return;

				this.isChecked = value;
				this.NotifyPropChange(PropertyIds.Checked);
			}
		}

		/// <summary>The collection the item belongs to; null while it belongs to none.</summary>
		[Browsable(false)]
		public ListToolItemsCollection ParentCollection
		{
			get { return this.parentCollection; }
			internal set { this.parentCollection = value; }
		}

		public override string ToString()
		{
			return this.text ?? this.Key;
		}
	}
}
