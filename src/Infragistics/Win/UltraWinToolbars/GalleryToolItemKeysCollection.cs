/*
 * Keeps an ordered list of gallery item keys for a gallery tool or one of its groups, and resolves
 * those keys into the gallery's item objects once the owning toolbars manager is initialized.
 * Before that, in the unhooked state, only the itemKeys list is filled. HookupAllSubObjects
 * replays those keys through Add to resolve them, and UnhookAllSubObjects drops the items but
 * keeps the keys. While hooked, the base collection and itemKeys stay parallel index for index,
 * and reads first call VerifyContents to prune items that are disposed or gone from the gallery.
 * The layout helpers flow items into rows of layoutColumns columns by ColumnSpan, NavigateFromItem
 * uses them to move between items, and a nested design-time editor edits the collection in a modal
 * dialog.
 */
using Infragistics.Shared;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A collection of keys identifying the gallery items shown by a gallery tool or one of its groups.
	/// </summary>
	[Serializable]
	[ListBindable(false)]
	[Editor(typeof(GalleryToolItemKeysCollection.GalleryToolItemKeysCollectionUITypeEditor), typeof(UITypeEditor))]
	public class GalleryToolItemKeysCollection : KeyedSubObjectsCollectionBase,
		ISerializable, IList, ICollection, IEnumerable
	{
		#region Private Variables

		/// <summary>
		/// True when entries are held as resolved GalleryToolItem objects in the base collection;
		/// false when only the keys in itemKeys are kept.
		/// </summary>
		private bool isHookedToGallery;
		/// <summary>
		/// Either a PopupGalleryTool or a GalleryToolItemGroup; GalleryTool and Group cast it to
		/// find the gallery.
		/// </summary>
		private object owner;
		private PopupGalleryTool cachedGalleryTool;
		private GalleryToolItemGroup cachedGroup;
		/// <summary>
		/// Keys in display order; while hooked, entry i is the key of base item i, so adds, inserts
		/// and removals touch both lists at the same index.
		/// </summary>
		private List<string> itemKeys = new List<string>();
		/// <summary>
		/// Version of the gallery's Items collection seen at the last prune; -1 makes the first
		/// VerifyContents call scan.
		/// </summary>
		private int lastItemsVersion = -1;

		#endregion //Private Variables

		#region Constructors

		/// <summary>
		/// Creates a collection owned by the specified gallery tool.
		/// </summary>
		/// <param name="owner">The owning gallery tool.</param>
		public GalleryToolItemKeysCollection(PopupGalleryTool owner)
		{
			this.owner = owner;

			// Only an initialized manager means the gallery's items can be resolved; otherwise
			// keys are buffered until HookupAllSubObjects.
			UltraToolbarsManager manager = owner.ToolbarsManager;
			if (manager != null && manager.Initialized)
				this.isHookedToGallery = true;
		}

		/// <summary>
		/// Creates a collection owned by the specified gallery item group.
		/// </summary>
		/// <param name="owner">The owning group.</param>
		public GalleryToolItemKeysCollection(GalleryToolItemGroup owner)
		{
			this.Initialize(owner);
		}

		/// <summary>
		/// Constructor used during deserialization.
		/// </summary>
		protected GalleryToolItemKeysCollection(SerializationInfo info, StreamingContext context)
		{
			// The owner is not set here, so isHookedToGallery is still false and each Add below
			// only buffers the key.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;

				// String entries are the keys written by GetObjectData under their index names,
				// added in the enumerator's order.
				if (entry.Value is string)
				{
					string key = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), null);
					if (key != null)
						this.Add(key);
				}
				else if (entry.Name == TagSerializationName)
				{
					this.DeserializeTag(entry);
				}
			}
		}

		#endregion //Constructors

		#region ISerializable

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Keys are written under the names "0", "1", and so on, taken from the resolved items.
			for (int i = 0; i < this.Count; i++)
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, i.ToString(), this[i].Key);

			this.SerializeTag(info);
		}

		#endregion //ISerializable

		#region Base Class Overrides

		/// <summary>
		/// Returns false; duplicate keys are not allowed.
		/// </summary>
		public override bool AllowDuplicateKeys
		{
			get { return false; }
		}

		/// <summary>
		/// Returns false; empty keys are not allowed.
		/// </summary>
		public override bool AllowEmptyKeys
		{
			get { return false; }
		}

		/// <summary>
		/// Returns the number of items in the collection.
		/// </summary>
		public override int Count
		{
			get
			{
				// The collection is pruned before the count is read.
				this.VerifyContents();
				return base.Count;
			}
		}

		/// <summary>
		/// Returns the initial capacity of the collection.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 5; }
		}

		/// <summary>
		/// Returns false; the collection can be modified.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Releases the items and references held by the collection.
		/// </summary>
		protected override void OnDispose()
		{
			PopupGalleryTool galleryTool = this.GalleryTool;
			if (galleryTool != null)
				this.isHookedToGallery = false;

			// Clears without raising a property change, and drops the buffered keys as well.
			this.InternalClear(false, true);

			this.owner = null;
			this.cachedGalleryTool = null;
			this.cachedGroup = null;

			base.OnDispose();
		}

		/// <summary>
		/// Returns true when the collection has nothing to serialize.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected internal override bool PreventSerialization
		{
			get { return this.Count == 0; }
		}

		#endregion //Base Class Overrides

		#region Public Methods

		/// <summary>
		/// Adds the gallery item with the specified key.
		/// </summary>
		/// <param name="key">The key of the gallery item.</param>
		/// <returns>The added item, or null if the collection is not yet hooked to the gallery.</returns>
		public GalleryToolItem Add(string key)
		{
			// Hooked: the key must name an item in the gallery's Items, else ArgumentException,
			// and the item goes at the end. Unhooked: the key is appended unchecked and null is
			// returned.
			if (this.isHookedToGallery)
			{
				GalleryToolItem item = this.GalleryTool.Items[key];
				if (item == null)
					throw new ArgumentException("An item with the specified key does not exist in the gallery.");

				this.InternalAdd(this.Count, item);
				return item;
			}

			this.itemKeys.Add(key);
			return null;
		}

		/// <summary>
		/// Adds the gallery items with the specified keys.
		/// </summary>
		/// <param name="keys">The keys of the gallery items.</param>
		public void AddRange(string[] keys)
		{
			// Each key goes through Add, so in hooked mode a missing key throws after the earlier
			// keys were already added.
			foreach (string key in keys)
				this.Add(key);
		}

		/// <summary>
		/// Removes all items from the collection.
		/// </summary>
		public void Clear()
		{
			// Notifies listeners and also empties the buffered keys.
			this.InternalClear(true, true);
		}

		/// <summary>
		/// Inserts the gallery item with the specified key at the specified index.
		/// </summary>
		public void Insert(int index, string key)
		{
			if (this.isHookedToGallery)
			{
				// Resolved the same way as in Add, but placed at the given index.
				GalleryToolItem item = this.GalleryTool.Items[key];
				if (item == null)
					throw new ArgumentException("An item with the specified key does not exist in the gallery.");

				this.InternalAdd(index, item);
				return;
			}

			this.itemKeys.Insert(index, key);
		}

		/// <summary>
		/// Removes the gallery item with the specified key.
		/// </summary>
		public void Remove(string key)
		{
			if (this.isHookedToGallery)
			{
				// The key is looked up in this collection, not the gallery, so an absent key does
				// nothing.
				GalleryToolItem item = this[key];
				if (item != null)
					this.InternalRemove(item);
				return;
			}

			// List.Remove removes only the first matching key and ignores an absent one.
			this.itemKeys.Remove(key);
		}

		/// <summary>
		/// Removes the gallery item at the specified index.
		/// </summary>
		public void RemoveAt(int index)
		{
			if (this.isHookedToGallery)
			{
				GalleryToolItem item = this[index];
				if (item != null)
					this.InternalRemove(item);
				return;
			}

			// List.RemoveAt throws ArgumentOutOfRangeException for an index outside the buffered
			// keys.
			this.itemKeys.RemoveAt(index);
		}

		/// <summary>
		/// Resets the collection to its default state.
		/// </summary>
		public void Reset()
		{
			this.ResetTag();
			this.Clear();
		}

		/// <summary>
		/// Indicates whether the collection should be serialized.
		/// </summary>
		public bool ShouldSerialize()
		{
			// A non-default tag alone is enough to serialize, even with no items.
			if (this.ShouldSerializeTag())
				return true;

			return this.Count > 0;
		}

		#endregion //Public Methods

		#region Internal Methods

		internal GalleryToolItemKeysCollection Clone(GalleryToolItemGroup newGroup)
		{
			// The new collection's Initialize may set the hooked flag from the new group's
			// gallery; the next line replaces it with this collection's state so the copied
			// contents match.
			GalleryToolItemKeysCollection clone = new GalleryToolItemKeysCollection(newGroup);
			clone.isHookedToGallery = this.isHookedToGallery;

			if (this.isHookedToGallery)
			{
				// InternalAdd appends each item, subscribes to it and records its key, rebuilding
				// both parallel lists in the clone.
				foreach (GalleryToolItem item in this)
					clone.InternalAdd(clone.Count, item);
			}
			else
			{
				// A copy, so later edits to either collection's keys stay separate.
				clone.itemKeys = new List<string>(this.itemKeys);
			}

			return clone;
		}

		/// <summary>
		/// Flows items into rows: an item starts a new row when it would push the row past
		/// layoutColumns, unless the row is still empty, so an item wider than layoutColumns sits
		/// alone. For spans 2, 2, 1 at 4 columns, row 0 uses 4 columns and row 1 uses 1; an empty
		/// collection gives 0.
		/// </summary>
		internal int GetColumnsInRow(int row, int layoutColumns)
		{
			int currentRow = 0;
			int columns = 0;

			foreach (GalleryToolItem item in this)
			{
				if (columns != 0 && columns + item.ColumnSpan > layoutColumns)
				{
					if (currentRow == row)
						return columns;

					columns = 0;
					currentRow++;
				}

				columns += item.ColumnSpan;
			}

			// Reached when the loop ends before the requested row wrapped; columns then holds the
			// width of the last row.
			return columns;
		}

		/// <summary>
		/// Uses the same row flow and returns the first item on the row whose span reaches past
		/// column. With spans 2, 2 on row 0, column 3 gives the second item (0+2 &lt; 4, then 2+2
		/// &gt;= 4). Returns null when the position lies outside the layout.
		/// </summary>
		internal GalleryToolItem GetItem(int row, int column, int layoutColumns)
		{
			int currentRow = 0;
			int columns = 0;

			foreach (GalleryToolItem item in this)
			{
				if (columns != 0 && columns + item.ColumnSpan > layoutColumns)
				{
					columns = 0;
					currentRow++;
				}

				if (currentRow == row && columns + item.ColumnSpan >= column + 1)
					return item;

				columns += item.ColumnSpan;
			}

			return null;
		}

		internal string[] GetKeys()
		{
			return this.itemKeys.ToArray();
		}

		/// <summary>
		/// Zero items give zero rows; otherwise one row plus one per wrap, so spans 2, 2, 1 at 4
		/// columns give 2.
		/// </summary>
		internal int GetRows(int layoutColumns)
		{
			int rows = 0;

			if (this.Count > 0)
			{
				rows++;
				int columns = 0;

				foreach (GalleryToolItem item in this)
				{
					if (columns != 0 && columns + item.ColumnSpan > layoutColumns)
					{
						columns = 0;
						rows++;
					}

					columns += item.ColumnSpan;
				}
			}

			return rows;
		}

		/// <summary>
		/// Returns the item's starting column as X and its row as Y; with spans 2, 2, 1 at 4
		/// columns the third item is at (0, 1). An item not in the collection gives Point.Empty,
		/// the same as the first item's location.
		/// </summary>
		internal Point GetVirtualLocation(GalleryToolItem item, int layoutColumns)
		{
			if (!this.Contains(item))
				return Point.Empty;

			Point location = new Point(0, 0);

			foreach (GalleryToolItem current in this)
			{
				if (location.X != 0 && location.X + current.ColumnSpan > layoutColumns)
				{
					location.X = 0;
					location.Y++;
				}

				if (current == item)
					return location;

				location.X += current.ColumnSpan;
			}

			return location;
		}

		internal void HookupAllSubObjects()
		{
			UltraToolbarsManager manager = this.GalleryTool.ToolbarsManager;
			if (manager == null || !manager.Initialized)
				return;

			// Already hooked means itemKeys already mirrors the items, so nothing is replayed.
			if (this.isHookedToGallery)
				return;

			if (this.GalleryTool == null)
				throw new InvalidOperationException("This collection's associated owner does not belong to a gallery");

			// Set before AddRange so each Add takes the resolving branch; the list is emptied
			// first because InternalAdd re-inserts each key as its item is added. A key missing
			// from the gallery throws partway.
			this.isHookedToGallery = true;

			string[] keys = this.itemKeys.ToArray();
			this.itemKeys.Clear();
			this.AddRange(keys);
		}

		internal void Initialize(GalleryToolItemGroup owningGroup)
		{
			// Drops the cached gallery and group so both are found again from the new owner.
			this.ResetCache();
			this.owner = owningGroup;

			PopupGalleryTool galleryTool = owningGroup.GalleryTool;
			if (galleryTool != null)
			{
				UltraToolbarsManager manager = galleryTool.ToolbarsManager;
				if (manager != null && manager.Initialized)
					this.isHookedToGallery = true;
			}
		}

		internal void InternalAdd(int index, GalleryToolItem item)
		{
			item.VerifyNotDisposed();
			// Pruning happens first so the index refers to current contents.
			this.VerifyContents();

			item.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.InternalInsert(index, item);
			// Same index as the base insert, keeping the key list parallel.
			this.itemKeys.Insert(index, item.Key);

			this.NotifyPropChange(PropertyIds.Items);
		}

		internal void InternalClear(bool notifyListeners, bool removeKeys)
		{
			// notifyListeners also decides whether contents are pruned first.
			if (notifyListeners)
				this.VerifyContents();

			// Handlers are detached while the items are still in the collection.
			foreach (GalleryToolItem item in this)
				item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.InternalClear();

			if (removeKeys)
				this.itemKeys.Clear();

			if (notifyListeners)
				this.NotifyPropChange(PropertyIds.Items);
		}

		internal void InternalRemove(GalleryToolItem item)
		{
			if (item == null)
				return;

			this.VerifyContents();

			// The index is taken before removal so the same slot is removed from itemKeys.
			int index = this.IndexOf(item);
			if (index >= 0)
			{
				base.InternalRemove(item);
				this.itemKeys.RemoveAt(index);
			}

			// The handler is detached and listeners notified even when the item was not in the
			// collection.
			item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.NotifyPropChange(PropertyIds.Items);
		}

		internal GalleryToolItem NavigateFromItem(GalleryToolItem startItem, NavigationAction direction, bool wrapAround, int layoutColumns)
		{
			Point location = this.GetVirtualLocation(startItem, layoutColumns);
			// This overload uses the start item's own column as the starting column.
			return this.NavigateFromItem(startItem, direction, location.X, wrapAround, layoutColumns);
		}

		internal GalleryToolItem NavigateFromItem(GalleryToolItem startItem, NavigationAction direction, int startingColumn, bool wrapAround, int layoutColumns)
		{
			Point location;
			// A null startItem means no current item; location (-1, -1) makes each direction pick
			// a starting edge.
			if (startItem == null)
				location = new Point(-1, -1);
			else
				location = this.GetVirtualLocation(startItem, layoutColumns);

			switch (direction)
			{
				case NavigationAction.Up:
				{
					// With no current item the row starts past the end so the first step lands on
					// the last row; a negative startingColumn becomes the last column of the last
					// row. Rows too narrow for the column are skipped, and moving above row 0
					// gives null.
					int rows = this.GetRows(layoutColumns);
					int row = location.Y;
					if (row < 0)
						row = rows;

					if (startingColumn < 0)
						startingColumn = this.GetColumnsInRow(rows - 1, layoutColumns) - 1;

					do
					{
						row--;
						if (row < 0)
							return null;
					}
					while (startingColumn >= this.GetColumnsInRow(row, layoutColumns));

					location.Y = row;
					location.X = startingColumn;
					break;
				}

				case NavigationAction.Down:
				{
					// Mirrors Up from row -1 with column 0 by default. With spans 2, 2, 1 at 4
					// columns, Down from column 2 on row 0 skips row 1 (width 1) and returns null.
					int rows = this.GetRows(layoutColumns);
					int row = location.Y;
					if (row < 0)
						row = -1;

					if (startingColumn < 0)
						startingColumn = 0;

					do
					{
						row++;
						if (row >= rows)
							return null;
					}
					while (startingColumn >= this.GetColumnsInRow(row, layoutColumns));

					location.Y = row;
					location.X = startingColumn;
					break;
				}

				case NavigationAction.Left:
					if (location.Y < 0)
						location.Y = this.GetRows(layoutColumns) - 1;

					// One column to the left lands on whichever item covers it, so from column 2 a
					// span-2 item at columns 0–1 is chosen. At column 0 the move wraps to the
					// row's last column or stays at 0; it never leaves the row.
					location.X = startingColumn - 1;
					if (location.X < 0)
					{
						if (wrapAround)
							location.X = this.GetColumnsInRow(location.Y, layoutColumns) - 1;
						else
							location.X = 0;
					}
					break;

				case NavigationAction.Right:
					if (location.Y < 0)
						location.Y = 0;

					if (startItem == null)
						location.X = 0;
					else
						location.X = startingColumn + startItem.ColumnSpan;

					// Past the row width the move wraps to column 0 of the same row, or clamps to
					// the last column, which selects the row's last item.
					if (location.X >= this.GetColumnsInRow(location.Y, layoutColumns))
					{
						if (wrapAround)
							location.X = 0;
						else
							location.X = this.GetColumnsInRow(location.Y, layoutColumns) - 1;
					}
					break;

				case NavigationAction.Home:
					location.Y = 0;
					location.X = 0;
					break;

				case NavigationAction.End:
					location.Y = this.GetRows(layoutColumns) - 1;
					// Last column of the last row, resolved to the final item.
					location.X = this.GetColumnsInRow(location.Y, layoutColumns) - 1;
					break;

				default:
					return null;
			}

			// The chosen position is turned into an item; null when it falls outside the layout.
			return this.GetItem(location.Y, location.X, layoutColumns);
		}

		internal void UnhookAllSubObjects()
		{
			if (!this.isHookedToGallery)
				return;

			this.isHookedToGallery = false;
			// No notification is raised, and the keys are kept for a later hookup.
			this.InternalClear(false, false);
		}

		#endregion //Internal Methods

		#region Private Methods

		private void ResetCache()
		{
			this.cachedGalleryTool = null;
			this.cachedGroup = null;
		}

		/// <summary>
		/// The gallery's Items version serves as a change stamp: when it matches the stored one the
		/// contents are left as they are. Otherwise items that are disposed or no longer in the
		/// gallery are removed along with their keys. It does nothing without a gallery.
		/// </summary>
		private void VerifyContents()
		{
			PopupGalleryTool galleryTool = this.GalleryTool;
			if (galleryTool == null)
				return;

			GalleryToolItemCollection galleryItems = galleryTool.Items;
			if (galleryItems.Version == this.lastItemsVersion)
				return;

			this.lastItemsVersion = galleryItems.Version;

			for (int i = 0; i < base.Count; i++)
			{
				GalleryToolItem item = base.GetItem(i) as GalleryToolItem;
				if (item.Disposed || !galleryItems.Contains(item))
				{
					this.InternalRemoveAt(i);
					this.itemKeys.RemoveAt(i);
					// Steps back so the item shifted into slot i is checked too.
					i--;
				}
			}
		}

		#endregion //Private Methods

		#region Properties

		/// <summary>
		/// Returns the item at the specified index.
		/// </summary>
		public GalleryToolItem this[int index]
		{
			get
			{
				// Both indexers prune before reading.
				this.VerifyContents();
				return (GalleryToolItem)base.GetItem(index);
			}
		}

		/// <summary>
		/// Returns the item with the specified key.
		/// </summary>
		public GalleryToolItem this[string key]
		{
			get
			{
				this.VerifyContents();
				return (GalleryToolItem)base.GetItem(key);
			}
		}

		/// <summary>
		/// Returns the toolbars manager of the associated gallery tool.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraToolbarsManager ToolbarsManager
		{
			get
			{
				if (this.GalleryTool != null)
					return this.GalleryTool.ToolbarsManager;

				return null;
			}
		}

		internal PopupGalleryTool GalleryTool
		{
			get
			{
				// Only a non-null result is kept, so a missing gallery is looked up again on the
				// next call; ResetCache clears the cache when the owner changes.
				if (this.cachedGalleryTool != null)
					return this.cachedGalleryTool;

				PopupGalleryTool galleryTool = this.owner as PopupGalleryTool;
				if (galleryTool == null)
					galleryTool = ((GalleryToolItemGroup)this.owner).GalleryTool;

				this.cachedGalleryTool = galleryTool;
				return galleryTool;
			}
		}

		internal GalleryToolItemGroup Group
		{
			get
			{
				if (this.cachedGroup == null)
					this.cachedGroup = this.owner as GalleryToolItemGroup;

				return this.cachedGroup;
			}
		}

		internal int LastItemsVersion
		{
			get
			{
				// Pruning first means the returned version matches the current contents.
				this.VerifyContents();
				return this.lastItemsVersion;
			}
		}

		#endregion //Properties

		#region IList

		int IList.Add(object value)
		{
			// Accepts a key string or a GalleryToolItem, which is added by its key; any other type
			// throws. The returned index is Count - 1 after the add.
			if (value == null)
				throw new ArgumentNullException("value", "Can't add a null value to a ItemKeys collection");

			string key = value as string;
			if (key != null)
			{
				this.Add(key);
				return this.Count - 1;
			}

			GalleryToolItem item = value as GalleryToolItem;
			if (item == null)
				throw new ArgumentException(string.Format("Can't add a '{0}' object to a ItemKeys collection", value.GetType().Name));

			this.Add(item.Key);
			return this.Count - 1;
		}

		void IList.Insert(int index, object value)
		{
			if (value == null)
				throw new ArgumentNullException("value", "Can't insert a null value into a ItemKeys collection");

			// Same accepted types as IList.Add, inserted at the given index.
			string key = value as string;
			if (key != null)
			{
				this.Insert(index, key);
				return;
			}

			GalleryToolItem item = value as GalleryToolItem;
			if (item == null)
				throw new ArgumentException(string.Format("Can't insert a '{0}' object to a ItemKeys collection", value.GetType().Name));

			this.Insert(index, item.Key);
		}

		bool IList.IsFixedSize
		{
			get { return false; }
		}

		void IList.Remove(object value)
		{
			if (value == null)
				throw new ArgumentNullException("Can't remove a null value from a ItemKeys collection");

			// Same accepted types; removal goes through Remove by key.
			string key = value as string;
			if (key != null)
			{
				this.Remove(key);
				return;
			}

			GalleryToolItem item = value as GalleryToolItem;
			if (item == null)
				throw new ArgumentException(string.Format("Can't remove a '{0}' object from a ItemKeys collection", value.GetType().Name));

			this.Remove(item.Key);
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			// Entries come only from keys, so replacing one by index is not supported.
			set { throw new NotSupportedException("Set not supported in ItemKeys collection"); }
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new GalleryToolItemKeysCollectionEnumerator(this);
		}

		bool IList.Contains(object value)
		{
			return this.Contains(value);
		}

		#endregion //IList

		#region GalleryToolItemKeysCollectionEnumerator

		/// <summary>
		/// position is an index into the collection. MoveNext and Current both prune first, so
		/// items removed from the gallery during enumeration shift later items down instead of
		/// being returned.
		/// </summary>
		private class GalleryToolItemKeysCollectionEnumerator : IEnumerator
		{
			private GalleryToolItemKeysCollection items;
			private int position = -1;

			public GalleryToolItemKeysCollectionEnumerator(GalleryToolItemKeysCollection items)
			{
				this.items = items;
			}

			public bool MoveNext()
			{
				this.items.VerifyContents();

				// Advances while another index remains below the current Count.
				if (this.position < this.items.Count - 1)
				{
					this.position++;
					return true;
				}

				return false;
			}

			public void Reset()
			{
				this.position = -1;
			}

			object IEnumerator.Current
			{
				get
				{
					this.items.VerifyContents();
					return this.items.GetItem(this.position);
				}
			}
		}

		#endregion //GalleryToolItemKeysCollectionEnumerator

		#region GalleryToolItemKeysCollectionUITypeEditor

		/// <summary>
		/// Design-time editor for a <see cref="GalleryToolItemKeysCollection"/>.
		/// </summary>
		public sealed class GalleryToolItemKeysCollectionUITypeEditor : UITypeEditor
		{
			private ITypeDescriptorContext context;
			/// <summary>
			/// These flags make each kind of forwarded change happen at most once per EditValue
			/// call.
			/// </summary>
			private bool ignoreChangedEvents;
			private bool ignoreChangingEvents;

			/// <summary>
			/// Creates a new instance of the editor.
			/// </summary>
			public GalleryToolItemKeysCollectionUITypeEditor()
			{
			}

			/// <summary>
			/// Returns <see cref="UITypeEditorEditStyle.Modal"/>.
			/// </summary>
			public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
			{
				return UITypeEditorEditStyle.Modal;
			}

			/// <summary>
			/// Shows the editor dialog for the collection; the original keys are restored if the dialog is cancelled.
			/// </summary>
			public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
			{
				// Without a provider, an editor service or a collection value, the value is
				// returned unedited.
				if (provider == null)
					return value;

				IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				if (editorService == null)
					return value;

				this.context = context;

				GalleryToolItemKeysCollection collection = value as GalleryToolItemKeysCollection;
				if (collection == null)
					return value;

				// Snapshot of the current keys, used to restore the collection if the dialog is
				// not accepted.
				string[] originalKeys = new string[collection.Count];
				for (int i = 0; i < originalKeys.Length; i++)
					originalKeys[i] = collection[i].Key;

				GalleryToolItemKeysCollectionEditorForm form = new GalleryToolItemKeysCollectionEditorForm(collection);
				bool accepted = true;
				IComponentChangeService changeService = null;

				try
				{
					if (this.context != null)
					{
						changeService = (IComponentChangeService)this.context.GetService(typeof(IComponentChangeService));
						if (changeService != null)
						{
							this.ignoreChangingEvents = false;
							this.ignoreChangedEvents = false;
							// Listening lets changes made to other components while the dialog is
							// open be forwarded to the context.
							changeService.ComponentChanged += new ComponentChangedEventHandler(this.OnComponentChanged);
							changeService.ComponentChanging += new ComponentChangingEventHandler(this.OnComponentChanging);
						}
					}

					// An OK result keeps the edits; the finally block still unsubscribes and
					// disposes the form.
					if (editorService.ShowDialog(form) == DialogResult.OK)
						return value;

					accepted = false;
				}
				finally
				{
					// accepted turns false only when the dialog returns a non-OK result; if
					// ShowDialog throws, it stays true and the keys are not restored. The restore
					// clears with notification, then re-adds the original keys through Add.
					if (!accepted)
					{
						collection.Clear();
						collection.AddRange(originalKeys);
					}

					if (changeService != null)
					{
						changeService.ComponentChanged -= new ComponentChangedEventHandler(this.OnComponentChanged);
						changeService.ComponentChanging -= new ComponentChangingEventHandler(this.OnComponentChanging);
					}

					form.Dispose();
				}

				return value;
			}

			private void OnComponentChanged(object sender, ComponentChangedEventArgs e)
			{
				// Only the first change from a component other than the edited instance is
				// forwarded; later ones are ignored until the next EditValue resets the flag.
				if (!this.ignoreChangedEvents && sender != this.context.Instance)
				{
					this.ignoreChangedEvents = true;
					this.context.OnComponentChanged();
				}
			}

			private void OnComponentChanging(object sender, ComponentChangingEventArgs e)
			{
				if (!this.ignoreChangingEvents && sender != this.context.Instance)
				{
					this.ignoreChangingEvents = true;
					this.context.OnComponentChanging();
				}
			}
		}

		#endregion //GalleryToolItemKeysCollectionUITypeEditor
	}
}
