using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Collections.Generic;
using System.Globalization;


namespace Infragistics.Shared
{
	/// <summary>
	/// Base collection class that contains <see cref="IKeyedSubObject"/> derived items that are identified by key strings.
	/// </summary>
	[DesignerSerializer("Infragistics.Shared.KeyedSubObjectsCollectionCodeDomSerializer, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	public abstract class KeyedSubObjectsCollectionBase : SubObjectsCollectionBase
	{
		#region Private members

		/// <summary>
		/// Lookup cache, valid only while UseCachedKeysResolved is true; it is built lazily through
		/// KeyDictionary, so read it there rather than here.
		/// </summary>
		private Dictionary<string, IKeyedSubObject> keyDictionary;
		/// <summary>
		/// Starts true so the first access through KeyDictionary builds the cache from the current
		/// list.
		/// </summary>
		private bool cachedKeysDictionaryNeedsRebuilding = true;
		#endregion //Private members

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		protected KeyedSubObjectsCollectionBase()
		{
		}

		#endregion Constructor

		#region Base class overrides

		#region AllowDuplicateKeys
		/// <summary>
		/// Determines whether an item's <see cref="IKeyedSubObject.Key"/> must be unique. Returns false by default
		/// </summary>
		/// <remarks><p class="body">If this property returns true then it is possible to add items that have the same key.</p><p class="note"><b>Note:</b> if this property is set to true then caching of keys will not occur regardless of the value of the <see cref="CacheKeys"/> property.</p></remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool AllowDuplicateKeys
		{
			get { return false; }
		}
		#endregion //AllowDuplicateKeys

		#region AllowEmptyKeys
		/// <summary>
		/// Determines whether empty keys are allowed. By default this property returns true.
		/// </summary>
		/// <remarks>
		/// <p class="body">If the <see cref="AllowDuplicateKeys"/> property returns false then the overridden implementation should also check the value of that property before returning true. The base class implementation of this method is not dependent on the <see cref="AllowDuplicateKeys"/> property.</p>
		/// <p class="note"><b>Note:</b> The base class implementation of this property will <b>not</b> allow multiple empty keys.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool AllowEmptyKeys
		{
			get { return true; }
		}

		/// <summary>
		/// Returns true if multiple empty keys are allowed.
		/// </summary>
		protected virtual bool AllowMultipleEmptyKeys
		{
			get { return this.AllowEmptyKeys; }
		}

		#endregion //AllowEmptyKeys

		#region IndexOf
		/// <summary>
		/// Returns -1 for a null or empty key, so empty keys are never found by key even when
		/// AllowEmptyKeys permits them.
		/// </summary>
		private int IndexOf(string key, bool useStringInternment)
		{
			// handle bad arguments
			if (key == null ||
				key.Length < 1)
				return -1;

			// The lowered key is interned so it can be matched by reference against
			// KeyLowercaseInterned, skipping a string comparison per item.
			string keyInterned = null;
			if (useStringInternment)
				keyInterned = string.Intern(key.ToLower(CultureInfo.InvariantCulture));

			// compare each of the keys in the collection
			for (int i = 0; i < this.List.Count; ++i)
			{
				IKeyedSubObject item = (IKeyedSubObject)this.GetItem(i);

				// Items that do not implement IKeyedSubObjectEx fall back to a case-insensitive
				// compare in the current culture, so both kinds can be mixed in one list.
				if (useStringInternment && item is IKeyedSubObjectEx)
				{
					// Reference equality works only if KeyLowercaseInterned is also interned and
					// lowered with the invariant culture; any other form never matches here.
					if (keyInterned == (object)( (IKeyedSubObjectEx)item ).KeyLowercaseInterned)
						return i;
				}
				else
				{
					if (string.Compare(((IKeyedSubObject)this.GetItem(i)).Key, key, true, System.Globalization.CultureInfo.CurrentCulture) == 0)
						return i;
				}
			}

			// return notfound
			return -1;
		}

		/// <summary>
		/// Returns the index of the item with the specified key.
		/// </summary>
		public virtual int IndexOf(string key)
		{
			return this.IndexOf(key, this.InternStrings);
		}
		#endregion //IndexOf

		#region GetItem
		/// <summary>
		/// Returns the corresponding keyed element based on its key.
		/// </summary>
		protected virtual IKeyedSubObject GetItem(string key)
		{
			// With caching on, the lookup throws from GetItemUsingCachedKeys for an unknown key
			// instead of going through IndexOf.
			if (this.UseCachedKeysResolved)
			{
				// A null key throws NullReferenceException here, before GetItemUsingCachedKeys can
				// reject it.
				if (this.InternStrings)
					key = string.Intern(key.ToLower(CultureInfo.InvariantCulture));

				return this.GetItemUsingCachedKeys(key, true);
			}

			// IndexOf is virtual, so an override also changes how GetItem resolves keys when
			// caching is off.
			int index = this.IndexOf(key);

			if (index < 0)
				throw new ArgumentException(Resources.GetString("LE_ArgumentException_10", key), Resources.GetString("LE_ArgumentException_11"));

			return (IKeyedSubObject)this.List[index];
		}
		#endregion //GetItem

		#region Exists
		/// <summary>
		/// Indicates if an element with the specified key exists in this collection
		/// </summary>
		public virtual bool Exists(string key)
		{
			// Does not throw for an unknown key; a null or empty key yields false on both paths.
			if (this.UseCachedKeysResolved)
			{
				IKeyedSubObject item = this.GetItemUsingCachedKeys(key, false);
				
				return item != null;
			}

			return this.IndexOf(key) >= 0;
		}
		#endregion Exists

		#region ValidateKey
		//This method is for internal use only, but it is in a public class and it's a
		// base class and thus used by non internal code, so it must be protected when
		// it should be internal.
		//
		/// <summary>		
		/// <para><b>This method is intended for internal use only - calling it from outside the object model may prevent it from functioning correctly.</b></para> 
		/// </summary>
		protected internal void ValidateKey(string key)
		{
			this.ValidateKey(key, null);
		}

		//This method is for internal use only, but it is in a public class and it's a
		// base class and thus used by non internal code, so it must be protected when
		// it should be internal.
		//
		/// <summary>
		/// <para><b>This method is intended for internal use only - calling it from outside the object model may prevent it from functioning correctly.</b></para> 
		/// </summary>
		protected internal void ValidateKey(string key, IKeyedSubObject ignoreObject)
		{
			// handle empty keys
			if (key == null ||
				key.Length < 1)
			{
				// don't allow empty keys
				if (!this.AllowEmptyKeys)
					throw new ArgumentException(Resources.GetString("LE_ArgumentException_12"), Resources.GetString("LE_ArgumentException_14"));
			}
			// Runs for empty keys too, so the multiple-empty-keys rule in ValidateKeyDoesNotExist
			// is still applied.
			if (!this.AllowDuplicateKeys)
				this.ValidateKeyDoesNotExist(key, ignoreObject);
		}

		//This method is for internal use only, but it is in a public class and it's a
		// base class and thus used by non internal code, so it must be protected when
		// it should be internal.
		//
		/// <summary>		
		/// <para><b>This method is intended for internal use only - calling it from outside the object model may prevent it from functioning correctly.</b></para> 
		/// </summary>
		protected internal void ValidateKeyDoesNotExist(string key)
		{
			this.ValidateKeyDoesNotExist(key, null);
		}

		//This method is for internal use only, but it is in a public class and it's a
		// base class and thus used by non internal code, so it must be protected when
		// it should be internal.
		//
		/// <summary>
		/// <para><b>This method is intended for internal use only - calling it from outside the object model may prevent it from functioning correctly.</b></para> 
		/// </summary>
		protected internal virtual void ValidateKeyDoesNotExist(string key, IKeyedSubObject ignoreObject)
		{
			// The cached path returns early and skips the empty-key scan below; an empty key is
			// caught only if an item with an empty key was cached, which happens only when
			// AllowMultipleEmptyKeys is false.
			if (this.UseCachedKeysResolved)
			{
				this.ValidateKeyDoesNotExistUsingCachedKeys(key, ignoreObject);
				return;
			}

			// don't allow multiple empty keys
			if (key == null ||
				key.Length == 0)
			{
				if (!this.AllowMultipleEmptyKeys)
				{
					for (int i = 0, count = this.List.Count; i < (count); ++i)
					{
						// The cast to KeyedSubObjectBase, not the interface, throws
						// InvalidCastException for items of another type.
						KeyedSubObjectBase sub = (KeyedSubObjectBase)this.List[i];

						string itemKey = sub.Key;

						if (itemKey == null || itemKey.Length <= 0)
						{
							if (this.List[i] != ignoreObject)
								throw new ArgumentException(Resources.GetString("LE_ArgumentException_15"));
						}
					}
				}
			}

			// Interning is forced off so a plain case-insensitive compare is used; an empty key
			// returns -1 here and passes.
			int loc = this.IndexOf(key, false);
			if (-1 == loc)
				return;

			// An item being renamed may keep its own key; only a different item with the same key
			// is a duplicate.
			if (ignoreObject != null)
			{
				try
				{
					if (loc == this.IndexOf(ignoreObject))
						return;
				}
				catch (Exception) { }
			}

			throw new ArgumentException(Resources.GetString("LE_ArgumentException_13"), Resources.GetString("LE_ArgumentException_14"));
		}
		#endregion ValidateKey

		#region All
		/// <summary>
		/// (read-only) Returns an array containing the entire collection.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override object[] All
		{
			get { return base.All; }
			set
			{
				if (this.IsReadOnly)
					throw new NotSupportedException();

				// The list is cleared through InternalClear, so the old items are notified and the
				// cache is marked stale.
				this.InternalClear();
				if (value != null  && value.Length != 0)
				{
					// Each element is cast to IKeyedSubObject and validated in order, so a
					// duplicate key throws partway and leaves only the earlier items.
					foreach (IKeyedSubObject ob in value)
						this.InternalAdd(ob);
				}
			}
		}
		#endregion //All

		#region CreateArray
		/// <summary>
		/// Creates and returns an array of IKeyedSubObject
		/// </summary>
		protected override object[] CreateArray()
		{
			return new IKeyedSubObject[this.Count];
		}
		#endregion // CreateArray

		#region CopyTo
		/// <summary>
		/// Copies the entire <see cref="KeyedSubObjectsCollectionBase"/> to a compatible one-dimensional Array, starting at the specified index of the target array.
		/// </summary>
		public virtual void CopyTo(IKeyedSubObject[] array, int index)
		{
			this.List.CopyTo(array, index);
		}
		#endregion // CopyTo

		#region Contains
		/// <summary>
		/// Determines whether the specified <see cref="IKeyedSubObject"/> is contained in the collection. Returns true if the item is in the collection; otherwise false.
		/// </summary>
		public bool Contains(IKeyedSubObject value)
		{
			return this.List.Contains(value);
		}
		#endregion // Contains

		#region IndexOf
		/// <summary>
		/// Returns the index of the specified <see cref="IKeyedSubObject"/>.
		/// </summary>
		public int IndexOf(IKeyedSubObject value)
		{
			return this.List.IndexOf(value);
		}
		#endregion // IndexOf

		#region Internal Methods
		/// <summary>
		/// Internal method. Called from methods such as OnBeforeResetList to initialize the collection.
		/// </summary>
		protected int InternalAdd(IKeyedSubObject obj)
		{
			// The key is validated before the item is added, so a rejected item is never in the
			// list and never told it was added.
			if (obj == null)
				throw new ArgumentNullException(Resources.GetString("LE_ArgumentNullException_15"));

			// first check to see if this key already exists
			//
			this.ValidateKey(obj.Key);

			int loc = this.List.Add(obj);

			// The item is notified before it is cached, so while OnAddedToCollection runs a cached
			// lookup cannot yet find it.
			obj.OnAddedToCollection(this);

			if (this.UseCachedKeysResolved)
				this.AddItemToCache(obj);

			return loc;
		}

		/// <summary>
		/// Internal method. Called from methods such as OnBeforeResetList to initialize the collection.
		/// </summary>
		protected void InternalInsert(int index, IKeyedSubObject value)
		{
			// Unlike InternalAdd, a null value throws NullReferenceException here rather than
			// ArgumentNullException.
			this.ValidateKey(value.Key);
			this.List.Insert(index, value);
			value.OnAddedToCollection(this);

			if (this.UseCachedKeysResolved)
				this.AddItemToCache(value);
		}

		/// <summary>
		/// Internal method. Called from methods such as OnBeforeResetList to initialize the collection.
		/// </summary>
		protected void InternalClear()
		{
			// Every item is notified before the list is emptied, so handlers still see the item in
			// the collection.
			for (int i = 0; i < this.Count; ++i)
			{
				IKeyedSubObject item = (IKeyedSubObject)this.GetItem(i);
				item.OnRemovedFromCollection(this);				 
			}

			this.List.Clear();

			// The cache is marked stale instead of cleared; it is rebuilt, empty, on the next
			// cached lookup.
			if (this.UseCachedKeysResolved)
				this.OnListChanged();
		}

		/// <summary>
		/// Internal method. Called from methods such as OnBeforeResetList to initialize the collection.
		/// </summary>
		protected void InternalRemove(IKeyedSubObject value)
		{
			value.OnRemovedFromCollection(this);
			this.List.Remove(value);
	
			if (this.UseCachedKeysResolved)
				this.RemoveItemFromCache(value);
		}

		/// <summary>
		/// Internal method. Called from methods such as OnBeforeResetList to initialize the collection.
		/// </summary>
		protected void InternalRemoveAt(int index)
		{
			// GetItem(int) is assumed to come from the base class and to return the item at that
			// index.
			IKeyedSubObject item = (IKeyedSubObject)this.GetItem(index);

			item.OnRemovedFromCollection(this);
			this.List.RemoveAt(index);

			if (this.UseCachedKeysResolved)
				this.RemoveItemFromCache(item);
		}
		#endregion // Internal Methods

		#region InternStrings
		/// <summary>
		/// Indicates whether the keys that are accessed by this collection will be interned during lookup
		/// </summary>
		protected virtual bool InternStrings
		{
			get { return true; }
		}
		#endregion InternStrings

		#region PreventSerialization
		/// <summary>
		/// Indicates whether the serialization of the items should be prevented.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note: </b>This property is for internal use only and is not intended for use outside of the object model.</para>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected internal virtual bool PreventSerialization
		{
			get { return false; }
		}
		#endregion
		#endregion //Base class overrides

		#region Key Dictionary Implementation
		#region AddItemToCache
		private void AddItemToCache(IKeyedSubObject item)
		{
			string key = this.GetItemKey(item);
			this.AddItemToCache(item, key);
		}

		private void AddItemToCache(IKeyedSubObject item, string key)
		{
			if (key == null)
				key = string.Empty;

			// Empty keys are left out of the cache when several may exist, because one dictionary
			// entry cannot hold them all.
			if (this.AllowMultipleEmptyKeys && key.Length == 0)
				return;

			// The indexer overwrites silently, so an existing entry for the same key is replaced
			// without error.
			this.keyDictionary[key] = item;
		}
		#endregion //AddItemToCache

		#region CacheKeys
		/// <summary>
		/// Returns whether the keys should be cached. Defaults to false.
		/// </summary>
		protected virtual bool CacheKeys
		{
			get { return false; }
		}
		#endregion //CacheKeys

		#region GetItemKey
		private string GetItemKey(IKeyedSubObject item)
		{
			string key;

			// Must match the key form used by GetItemUsingCachedKeys, for example "Name" is stored
			// and looked up as "name".
			if (this.InternStrings && item is IKeyedSubObjectEx)
				key = ((IKeyedSubObjectEx)item).KeyLowercaseInterned;
			else
				key = item.Key;

			return key;
		}
		#endregion //GetItemKey

		#region GetItemUsingCachedKeys
		private IKeyedSubObject GetItemUsingCachedKeys(string key, bool throwException)
		{
			IKeyedSubObject item = null;

			bool found = false;

			// Null or empty keys are never looked up, so they are never found here even if an
			// empty key was cached.
			if (key != null && key.Length > 0)
			{
				string k = key;
				if (this.InternStrings)
					k = string.Intern(key.ToLower(System.Globalization.CultureInfo.InvariantCulture));

				found = this.KeyDictionary.TryGetValue(k, out item);
			}

			if (found)
				return item;

			if (throwException)
				throw new ArgumentException(Resources.GetString("LE_ArgumentException_10", key), Resources.GetString("LE_ArgumentException_11"));

			return null;
		}
		#endregion //GetItemUsingCachedKeys

		#region OnKeyChanging
		/// <summary>
		/// Internal method. Updates the cached keys when the key of an item changes.
		/// </summary>		
		protected internal void OnKeyChanging(IKeyedSubObject item, string oldKey, string newKey)
		{
			// The old key is removed before the new one is added; adding first would be undone
			// when both keys are equal.
			if (!this.UseCachedKeysResolved)
				return;

			// The raw oldKey is used, not the interned lowercase form; the dictionary's
			// case-insensitive comparer still matches it.
			this.RemoveItemFromCache(oldKey);
			this.AddItemToCache(item, newKey);
		}
		#endregion //OnKeyChanging

		#region OnListChanged
		/// <summary>
		/// Called when the list changes.
		/// </summary>
		protected void OnListChanged()
		{
			this.cachedKeysDictionaryNeedsRebuilding = true;
		}
		#endregion //OnListChanged

		#region RemoveItemFromCache
		private void RemoveItemFromCache(IKeyedSubObject item)
		{
			string key = this.GetItemKey(item);
			this.RemoveItemFromCache(key);
		}

		private void RemoveItemFromCache(string key)
		{
			if (key == null)
				key = string.Empty;

			if (this.AllowMultipleEmptyKeys && key.Length == 0)
				return;

			this.keyDictionary.Remove(key);
		}
		#endregion //RemoveItemFromCache

		#region VerifyCachedKeys
		private void VerifyCachedKeys()
		{
			if (!this.cachedKeysDictionaryNeedsRebuilding)
				return;

			// Cleared before the UseCachedKeysResolved check, so a later switch to caching does
			// not rebuild until OnListChanged is called again.
			this.cachedKeysDictionaryNeedsRebuilding = false;

			if (!this.UseCachedKeysResolved)
				return;

			// The case-insensitive comparer keeps lookups working for keys stored in their
			// original case by GetItemKey.
			this.keyDictionary = new Dictionary<string, IKeyedSubObject>(this.Count, StringComparer.CurrentCultureIgnoreCase);

			for (int i = 0; i < this.List.Count; i++)
			{
				IKeyedSubObject item = (IKeyedSubObject)this.GetItem(i);
				this.AddItemToCache(item);
			}
		}
		#endregion //VerifyCachedKeys

		#region ValidateKeyDoesNotExistUsingCachedKeys
		private void ValidateKeyDoesNotExistUsingCachedKeys(string key, IKeyedSubObject ignoreObject)
		{
			if (key == null)
				key = string.Empty;

			IKeyedSubObject item = null;
			// Key is not lowered or interned here; the dictionary's case-insensitive comparer
			// handles the case difference.
			bool found = this.KeyDictionary.TryGetValue(key, out item);

			if (!found)
				return;

			// The same item found under the key is not a conflict, which allows an item to be
			// re-validated with its own key.
			if (item == ignoreObject)
				return;

			throw new ArgumentException(Resources.GetString("LE_ArgumentException_13"), Resources.GetString("LE_ArgumentException_14"));
		}
		#endregion //ValidateKeyDoesNotExistUsingCachedKeys
		#endregion //Key Dictionary Implementation

		#region Private/Internal Properties

		#region KeyDictionary
		private Dictionary<string, IKeyedSubObject> KeyDictionary
		{
			get
			{
				// Every access rebuilds first if needed, so keyDictionary is always read through
				// this property.
				this.VerifyCachedKeys();

				return this.keyDictionary;
			}
		}
		#endregion //KeyDictionary

		#region UseCachedKeysResolved
		private bool UseCachedKeysResolved
		{
			get
			{
				// Duplicate keys disable caching because a dictionary can hold only one item per
				// key.
				if (this.AllowDuplicateKeys)
					return false;

				return this.CacheKeys;
			}
		}
		#endregion //UseCachedKeysResolved

		#endregion //Private/Internal Properties
	}
}
