using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinStatusBar
{
	/// <summary>
	/// The panels of an <see cref="UltraStatusBar"/>, from left to right, by index or key.
	/// </summary>
	public class UltraStatusPanelsCollection : KeyedSubObjectsCollectionBase
	{
		/// <summary>False: panels are added and removed.</summary>
		public override bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>The panel at the index.</summary>
		public UltraStatusPanel this[int index]
		{
			get { return (UltraStatusPanel)this.GetItem(index); }
		}

		/// <summary>The panel with the key.</summary>
		public UltraStatusPanel this[string key]
		{
			get { return (UltraStatusPanel)this.GetItem(key); }
		}

		/// <summary>Adds a new text panel with the key.</summary>
		public UltraStatusPanel Add(string key)
		{
			UltraStatusPanel panel = new UltraStatusPanel(key);
			this.Add(panel);
			return panel;
		}

		/// <summary>Adds the panel at the end; its index.</summary>
		public int Add(UltraStatusPanel panel)
		{
			if (null == panel)
				throw new ArgumentNullException("panel");

			int index = this.InternalAdd(panel);
			panel.SubObjectPropChanged += this.OnPanelChanged;
			this.NotifyPropChange(StatusBarPropertyIds.Panels);
			return index;
		}

		/// <summary>Adds the panels in order.</summary>
		public void AddRange(UltraStatusPanel[] panels)
		{
			foreach (UltraStatusPanel panel in panels)
				this.Add(panel);
		}

		/// <summary>Removes the panel.</summary>
		public void Remove(UltraStatusPanel panel)
		{
			panel.SubObjectPropChanged -= this.OnPanelChanged;
			this.InternalRemove(panel);
			this.NotifyPropChange(StatusBarPropertyIds.Panels);
		}

		/// <summary>Removes every panel.</summary>
		public void Clear()
		{
			for (int i = 0; i < this.Count; i++)
				this[i].SubObjectPropChanged -= this.OnPanelChanged;

			this.InternalClear();
			this.NotifyPropChange(StatusBarPropertyIds.Panels);
		}

		/// <summary>Room for a few panels.</summary>
		protected override int InitialCapacity
		{
			get { return 5; }
		}

		private void OnPanelChanged(PropChangeInfo propChange)
		{
			this.NotifyPropChange(StatusBarPropertyIds.Panel, propChange);
		}
	}
}
