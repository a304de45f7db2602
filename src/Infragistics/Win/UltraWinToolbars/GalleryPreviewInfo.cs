using System;
using System.Collections.Generic;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The state of a gallery's preview in the ribbon: the items it shows (those of the gallery's
	/// visible groups, in order), laid out in rows of the preview's columns, and the row scrolled
	/// to the top.
	/// </summary>
	public class GalleryPreviewInfo : SubObjectBase
	{
		#region Member Variables

		private readonly PopupGalleryTool gallery;
		private GalleryToolItemKeysCollection items;
		private int currentRow;
		private int availableHeight;
		private int itemsVersion;

		#endregion // Member Variables

		#region Constructor

		internal GalleryPreviewInfo(PopupGalleryTool gallery)
		{
			this.gallery = gallery;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The items the preview shows.
		/// </summary>
		internal GalleryToolItemKeysCollection Items
		{
			get
			{
				this.VerifyItems();
				return this.items;
			}
		}

		/// <summary>
		/// The height the preview has for its rows.
		/// </summary>
		internal int AvailableHeight
		{
			get { return this.availableHeight; }
			set
			{
				if (this.availableHeight == value)
					return;

				this.availableHeight = value;
				this.CurrentRow = this.currentRow;
			}
		}

		private int Columns
		{
			get
			{
				PopupGalleryTool.GalleryPreviewToolSizeInfo sizeInfo = this.gallery.CurrentToolSizeInfo as PopupGalleryTool.GalleryPreviewToolSizeInfo;
				int columns = sizeInfo != null ? sizeInfo.PreviewColumns : this.gallery.MinPreviewColumns;
				return Math.Max(1, columns);
			}
		}

		private int VisibleRows
		{
			get
			{
				int itemHeight = Math.Max(1, this.gallery.ItemSizeInPreviewResolved.Height);
				return Math.Max(1, this.availableHeight / itemHeight);
			}
		}

		internal int TotalRows
		{
			get
			{
				int columns = this.Columns;
				return (this.Items.Count + columns - 1) / columns;
			}
		}

		/// <summary>
		/// The row at the top of the preview, kept so the last rows fill the preview.
		/// </summary>
		internal int CurrentRow
		{
			get { return this.currentRow; }
			set
			{
				int newRow = Math.Max(0, Math.Min(value, this.TotalRows - this.VisibleRows));

				if (newRow == this.currentRow)
					return;

				this.currentRow = newRow;
				this.NotifyPropChange(PropertyIds.Items);
			}
		}

		internal bool CanScrollUp
		{
			get { return this.currentRow > 0; }
		}

		internal bool CanScrollDown
		{
			get { return this.currentRow + this.VisibleRows < this.TotalRows; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Rebuilds the item list when the gallery's visible items changed.
		/// </summary>
		private void VerifyItems()
		{
			List<GalleryToolItem> visibleItems = new List<GalleryToolItem>();

			foreach (GalleryToolItemGroup group in this.gallery.GetAllVisibleGroups())
			{
				foreach (GalleryToolItem item in group.Items)
				{
					if (!visibleItems.Contains(item))
						visibleItems.Add(item);
				}
			}

			if (this.items != null && this.items.Count == visibleItems.Count)
			{
				bool same = true;
				for (int i = 0; i < visibleItems.Count && same; i++)
					same = this.items[i] == visibleItems[i];

				if (same)
					return;
			}

			if (this.items == null)
				this.items = new GalleryToolItemKeysCollection(this.gallery);
			else
				this.items.Clear();

			for (int i = 0; i < visibleItems.Count; i++)
				this.items.InternalAdd(i, visibleItems[i]);

			this.itemsVersion++;
			this.currentRow = Math.Max(0, Math.Min(this.currentRow, this.TotalRows - this.VisibleRows));
		}

		/// <summary>
		/// Whether the preview's items, the gallery's groups or its filter changed since the
		/// versions given; the versions are brought up to date.
		/// </summary>
		internal bool HasPreviewInfoChanged(ref int itemsVersion, ref int groupsVersion, ref int filterVersion, ref string filterKey)
		{
			this.VerifyItems();

			int currentGroupsVersion = this.gallery.GetAllVisibleGroups().Count;
			int currentFilterVersion = this.gallery.GroupFilters.Version;
			string currentFilterKey = this.gallery.SelectedGroupFilterKey;

			bool changed = itemsVersion != this.itemsVersion
				|| groupsVersion != currentGroupsVersion
				|| filterVersion != currentFilterVersion
				|| filterKey != currentFilterKey;

			itemsVersion = this.itemsVersion;
			groupsVersion = currentGroupsVersion;
			filterVersion = currentFilterVersion;
			filterKey = currentFilterKey;

			return changed;
		}

		/// <summary>
		/// The most columns the preview can use: enough for its items in the rows it shows.
		/// </summary>
		internal int GetMaxColumnsInPreview()
		{
			int rows = this.VisibleRows;
			return Math.Max(1, (this.Items.Count + rows - 1) / rows);
		}

		/// <summary>
		/// Scrolls the preview so the item's row shows.
		/// </summary>
		internal void BringIntoView(GalleryToolItem item)
		{
			int index = this.Items.IndexOf(item);
			if (index < 0)
				return;

			int row = index / this.Columns;

			if (row < this.currentRow)
				this.CurrentRow = row;
			else if (row >= this.currentRow + this.VisibleRows)
				this.CurrentRow = row - this.VisibleRows + 1;
		}

		/// <summary>
		/// The item the navigation moves to from the item (the first item from none), or null
		/// when it leaves the items and does not wrap around.
		/// </summary>
		internal GalleryToolItem NavigateFromItem(GalleryToolItem item, NavigationAction navigationAction, bool wrapAround)
		{
			GalleryToolItemKeysCollection items = this.Items;
			int count = items.Count;

			if (count == 0)
				return null;

			int index = item != null ? items.IndexOf(item) : -1;
			if (index < 0)
				return items[0];

			int columns = this.Columns;
			int target;

			switch (navigationAction)
			{
				case NavigationAction.Left: target = index - 1; break;
				case NavigationAction.Right: target = index + 1; break;
				case NavigationAction.Up: target = index - columns; break;
				case NavigationAction.Down: target = index + columns; break;
				case NavigationAction.Home: target = 0; break;
				case NavigationAction.End: target = count - 1; break;
				case NavigationAction.PageUp: target = index - columns * this.VisibleRows; break;
				case NavigationAction.PageDown: target = index + columns * this.VisibleRows; break;
				default: return null;
			}

			if (target < 0 || target >= count)
			{
				if (!wrapAround)
					return null;

				target = ((target % count) + count) % count;
			}

			return items[target];
		}

		protected override void OnDispose()
		{
			if (this.items != null)
			{
				this.items.Dispose();
				this.items = null;
			}

			base.OnDispose();
		}

		#endregion // Methods
	}
}
