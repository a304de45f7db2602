using System;
using System.Drawing;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// A list of colours a user or the code puts together (a custom palette); it tells when it
	/// changes.
	/// </summary>
	public class CustomColorCollection : ColorsCollectionBase
	{
		/// <summary>Fired when colours are added, removed or replaced, or the list is cleared.</summary>
		public event EventHandler CollectionChanged;

		/// <summary>Creates an empty list.</summary>
		public CustomColorCollection()
		{
		}

		/// <summary>An empty list to start with.</summary>
		protected override void FillColors()
		{
		}

		/// <summary>Adds a colour.</summary>
		public new void Add(Color color)
		{
			base.Add(color);
			this.OnCollectionChanged();
		}

		/// <summary>Inserts a colour.</summary>
		public new void Insert(int index, Color color)
		{
			base.Insert(index, color);
			this.OnCollectionChanged();
		}

		/// <summary>Removes a colour.</summary>
		public new void Remove(Color color)
		{
			base.Remove(color);
			this.OnCollectionChanged();
		}

		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);
			this.OnCollectionChanged();
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);
			this.OnCollectionChanged();
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			base.OnSetComplete(index, oldValue, newValue);
			this.OnCollectionChanged();
		}

		protected override void OnClearComplete()
		{
			base.OnClearComplete();
			this.OnCollectionChanged();
		}

		private void OnCollectionChanged()
		{
			if (this.CollectionChanged != null)
				this.CollectionChanged(this, EventArgs.Empty);
		}
	}
}
