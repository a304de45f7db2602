using System;
using System.Text;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Collections;
using System.ComponentModel;
using System.Security.Permissions;
using SerializationUtils = Infragistics.Shared.Serialization.Utils;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// Collection of validation group instances.
    /// </summary>
    [Editor("Infragistics.Win.Misc.ValidationGroupsCollectionUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
	public class ValidationGroupsCollection : KeyedSubObjectsCollectionBase, ISerializable, IList, ICollection, IEnumerable
	{
        /// <summary>
        /// Bumped by OnCollectionChanged on every insert and remove, and wraps back to 0 so it
        /// never overflows.
        /// </summary>
        private int collectionVersion;
		private UltraValidator ultraValidator;
		/// <summary>
		/// Floor for the base collection's starting capacity; a restored "Count" can only raise it.
		/// </summary>
		private int initialCapacity = 5;

		/// <summary>
		/// Creates a new collection owned by the specified UltraValidator.
		/// </summary>
		internal ValidationGroupsCollection( UltraValidator ultraValidator )
		{
            // This is the only place the owner is set when the collection is created this way; the
            // deserialization constructor leaves it null until InitUltraValidator is called.
            this.InitUltraValidator( ultraValidator );
		}

		#region Serialization Constructors and Methods

		/// <summary>
		/// Handled un-persisted members of non-dynamic object paths.
		/// </summary>
		/// <param name="info">The System.Runtime.Serialization.SerializationInfo to populate with data.</param>
		/// <param name="context">The destination (see System.Runtime.Serialization.StreamingContext) for this serialization.</param>
		protected ValidationGroupsCollection(SerializationInfo info, StreamingContext context)
		{	
			// Groups are picked out by the type of each entry's value, not by its name, so the
			// "0", "1", ... names written by GetObjectData serve only to keep the entries
			// distinct.
			foreach (SerializationEntry entry in info)
			{
				if (entry.Value is ValidationGroup)
				{
					ValidationGroup group = SerializationUtils.DeserializeProperty(entry, typeof(ValidationGroup), null) as ValidationGroup;

					if (null != group)
						this.AddHelper(group, false);
				}
				else
				{
					switch(entry.Name)
					{
						case "Count":
							// Only sizes the backing store. For example, a stored Count of 12
							// gives a capacity of 12, while a stored Count of 3 leaves it at 5.
							initialCapacity = System.Math.Max(initialCapacity, (int)SerializationUtils.DeserializeProperty(entry, typeof(int), initialCapacity));
							break;
						case TagSerializationName:
							DeserializeTag(info, TagSerializationName);
							break;

						default:
							break;
					}
				}
			}
		}

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
            // "Count" is written before the groups; on restore it only sizes the collection, and
            // each group is rebuilt from its own entry.
            SerializationUtils.SerializeProperty(info, "Count", this.Count);

            for (int i = 0; i < this.Count; i++)
			{
				ValidationGroup msg = this.GetItem(i) as ValidationGroup;

                // Each group is stored under its index as text, so entry names stay unique.
                SerializationUtils.SerializeProperty(info, i.ToString(), msg);
			}

            this.SerializeTag(info);
		}
		#endregion //Serialization Constructors and Methods

		#region Non-public Methods/Properties


        /// <summary>
        /// False because groups can be added and removed through IList.
        /// </summary>
        public bool IsFixedSize
		{
			get{ return false; }
		}

        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected override int InitialCapacity 
		{ 
			get { return this.initialCapacity; } 
		}

		/// <summary>
		/// Returns whether the collection is read-only.
		/// </summary>
        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}
        
        /// <summary>
		/// Returns the UltraValidator that owns the collection.
		/// </summary>
        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraValidator UltraValidator
		{
            get { return this.ultraValidator; }
		}


        internal void InitUltraValidator( UltraValidator ultraValidator )
		{
            this.ultraValidator = ultraValidator;
		}

		#endregion // Non-public Methods/Properties

		#region Base Class Overrides

		/// <summary>
		/// Returns the number of groups in this collection
		/// </summary>
		public override int Count { get { return base.Count; } }

        /// <summary>
        /// Used to determine if the collection has been changed.
        /// </summary>
        internal int Version { get { return this.collectionVersion; } }

		#endregion // Base Class Overrides

		#region ValidationGroupss

		/// <summary>
		/// Access a <see cref="ValidationGroup"/> by key.
		/// </summary>
		public ValidationGroup this[string key]
		{
			get
			{
				return this.GetItem(key) as ValidationGroup;
			}
		}

		/// <summary>
		/// Access a <see cref="ValidationGroup"/> by index.
		/// </summary>
		public ValidationGroup this[int index]
		{
			get
			{
				return this.GetItem(index) as ValidationGroup;
			}
		}

		#endregion //ValidationGroupss

		#region InternalMethods

        /// <summary>
        /// Indicates if the collection should be serialized.
        /// </summary>
        /// <returns>True if the collection should be  serialized, otherwise false.</returns>
        protected internal virtual bool ShouldSerialize()
        {
            // An empty collection is persisted only when its Tag still needs saving.
            if (this.Count <= 0)
                return this.ShouldSerializeTag();

			return true;
        }

		internal int AddHelper(ValidationGroup group, bool notify)
		{
			// Appends at the end, so the index returned below is where the group landed.
			this.InsertHelper(this.Count, group, notify);

			return this.Count - 1;
		}

        internal void InsertHelper(int index, ValidationGroup group, bool notify)
		{
			// Null, duplicate and foreign groups are rejected before anything is inserted, so a
			// failed check leaves the collection unchanged.
			this.VerifyGroupCanBelongToCollection(group);

			try
			{
				this.InternalInsert(index, group);
			}
			catch
			{
				// An unexpected exception here is assumed to be caused by a duplicate key,
				// so the key is compared with the existing items.
				if ( this.Exists(group.Key) )
					throw new Exception(SR.GetString("ValidationGroupsCollection_KeyMustBeUnique", group.Key));
				throw;
			}

			// The handler is attached and the parent is set only after the insert, so a rejected
			// duplicate key is never hooked to this collection.
			group.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
			group.InitParentCollection(this);
			// The version is bumped before listeners are notified, so a handler that reads Version
			// already sees the new value.
			this.OnCollectionChanged();

			if (notify)
				this.NotifyPropChange(ValidatorPropertyIds.ValidationGroupAdded);
		}

		internal void RemoveHelper(int index, bool notify)
		{
			// The group is fetched before removal because the index no longer refers to it
			// afterwards.
			ValidationGroup group = this[index];
			// The handler is detached first so the removed group no longer forwards its property
			// changes here.
			group.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
			this.InternalRemoveAt(index);
			group.OnRemovedFromCollection();
            this.OnCollectionChanged();

			if (notify)
				this.NotifyPropChange(ValidatorPropertyIds.ValidationGroupRemoved);
		}

		private void VerifyGroupCanBelongToCollection(ValidationGroup group)
		{
			if (group == null)
				throw new ArgumentNullException("group");

			// A group already in this collection cannot be added twice, not even at another index.
			bool exists = this.Contains(group);

			if (exists)
				throw new Exception(SR.GetString("ValidationGroupsCollection_Exception_CannotAddToSameCollection"));

			// A group removed from this collection keeps this as its parent, so adding it back
			// passes this check; a group owned by another collection does not.
			ValidationGroupsCollection belongsTo = group.ParentCollection;

			if (null != belongsTo && belongsTo != this)
				throw new Exception(SR.GetString("ValidationGroupsCollection_Exception_CannotBelongToMoreThanOneCollection"));
		}

		#endregion //InternalMethods

		#region ValidationGroup Methods

		/// <summary>
		/// Adds the specified <paramref name="group"/> to the collection
		/// </summary>
		/// <param name="group">ValidationGroup object to be added to the collection</param>
		public int Add(ValidationGroup group)
		{
			return this.AddHelper(group, true);
		}

		/// <summary>
		/// Adds a new <see cref="ValidationGroup"/> with the specified <paramref name="key"/> to the collection.
		/// </summary>
		/// <param name="key">The key for the new <see cref="ValidationGroup"/>.</param>
		public ValidationGroup Add(string key)
		{
			ValidationGroup subItem = new ValidationGroup(key);
			this.AddHelper(subItem, true);
			return subItem;
		}

		/// <summary>
		/// Inserts the specified <paramref name="group"/> at the position specified by <paramref name="index"/>
		/// </summary>
		/// <param name="group">ValidationGroup object to be added to the collection</param>
			public void Insert (int index, ValidationGroup group)
		{
			this.InsertHelper(index, group, true);
		}

		/// <summary>
		/// Removes the specified <paramref name="value"/> from the collection.
		/// </summary>
		/// <param name="value">ValidationGroup object to be removed from the collection</param>
		public void Remove (ValidationGroup value)
		{
			int index = this.IndexOf(value);
			this.RemoveHelper(index, true);
		}

        /// <summary>
        /// Removes the ValidationGroup at the specifed index.
        /// </summary>
        /// <param name="index">Index of ValidationGroup to the be removed</param>
        new public void RemoveAt (int index) 
        {
            this.RemoveHelper(index, true);
        }

		/// <summary>
		/// Removes all ValidationGroups from the collection.
		/// </summary>
        new public void Clear()
        {
            this.ClearHelper(true, false);
        }
        #endregion //ValidationGroup Methods

        #region Private Methods

        private void ClearHelper(bool notify, bool dispose)
        {
            // Taken before the loop so that the cleared notification fires only if something was
            // actually removed.
            int count = this.Count;
            // The loop runs from the end so that each removal leaves the indexes still to be
            // visited unchanged.
            for (int i = this.Count - 1; i >= 0; i--)
            {
                ValidationGroup group = this[i];
                // Each removal is silent; a single ValidationGroupsCollectionCleared notification
                // replaces the per-item ValidationGroupRemoved ones.
                this.RemoveHelper(i, false);

                // Remove these items and dispose them
                if (dispose)
                    group.Dispose();
            }
            if (notify && count > 0)
                this.NotifyPropChange(ValidatorPropertyIds.ValidationGroupsCollectionCleared);

        }

        #endregion //Private Methods

        #region Base Class Overrides

        /// <summary>
        /// A change inside any group is reported as a ValidationGroups change, and the group's own
        /// change info is passed along with it.
        /// </summary>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            this.NotifyPropChange(ValidatorPropertyIds.ValidationGroups, propChange);
        }

        internal void OnCollectionChanged()
        {
            this.collectionVersion++;

            // Keeps the version within 0 to int.MaxValue - 1. For example, int.MaxValue - 1 is
            // incremented to int.MaxValue and then reset to 0.
            if (this.collectionVersion == int.MaxValue)
                this.collectionVersion = 0;
        }

        #endregion //Base Class Overrides			

        #region ResetProperty

        /// <summary>
		/// Resets the collection to its default state.
		/// </summary>
		public void Reset()
		{
            // Clear raises the cleared notification only if there were groups; the Tag is reset
            // after that.
            this.Clear();

            this.ResetTag();
		}

		#endregion // ResetProperty

		#region Other

		/// <summary>
		/// Returns a string representation of the object. Will return an empty string.
		/// </summary>
		/// <returns>An empty string.</returns>
		public override string ToString()
		{
			return string.Empty;
		}

		#endregion // Other

		#region IList Members

		// IList
		int IList.Add(object value)
		{
			ValidationGroup m = value as ValidationGroup;

			// The message names "group" even though the parameter is value; a value that is not a
			// ValidationGroup is reported as null.
			if (m == null)
				throw new ArgumentNullException("group");

			return this.AddHelper(m, true);
		}

		// IList
		void IList.Insert(int index, object value)
		{
			ValidationGroup m = value as ValidationGroup;

			if (m == null)
				throw new ArgumentException("value");

			this.InsertHelper(index, m, true);
		}

		// IList
		void IList.Remove(object value)
		{
			ValidationGroup m = value as ValidationGroup;

			if (m == null)
				throw new ArgumentException("value");

			this.RemoveHelper(this.IndexOf(m), true);
		}

		// IList
		object IList.this[int index]
		{
			get
			{
				return this.GetItem(index);
			}
			set
			{
				ValidationGroup m = value as ValidationGroup;

				// The old group is removed before the new one is inserted, so a replacement with
				// the same key does not collide with the group it replaces.
				this.RemoveAt( index );
				this.InsertHelper(index, m, true);
			}
		}

		// IList
		void IList.Clear()
		{
			this.Clear();
		}

		// IList
		void IList.RemoveAt(int index)
		{
			this.RemoveAt(index);
		}

        /// <summary>
        /// Disposes the objects in the collection.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
            // Runs after base disposal, removes every group without notifications and disposes
            // each one.
            this.ClearHelper(false, true);
        }

		// IList
		bool IList.Contains(object value)
		{
			return this.Contains(value);
		}
		#endregion // IList Members

		#region Strongly Typed ValidationGroup Enumerator
		/// <summary>
		/// Strongly typed enumerator for items in the ValidationGroupsCollection.
		/// </summary>
		public class ValidationGroupEnumerator : DisposableObjectEnumeratorBase
		{
			internal ValidationGroupEnumerator( ValidationGroupsCollection groups ) : base( groups ) 
			{
			}

			/// <summary>
			/// Returns the current ValidationGroup.
			/// </summary>
			public ValidationGroup Current { get { return (ValidationGroup)((IEnumerator)this).Current; } }
		}
		#endregion // Strongly Typed ValidationGroup Enumerator
	}

}
