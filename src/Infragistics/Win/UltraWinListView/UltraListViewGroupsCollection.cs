using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using System.ComponentModel.Design;

using Infragistics.Shared.Serialization;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinListView
{
    /// <summary>
    /// A collection of <see cref="UltraListViewGroup"/> items
    /// </summary>
	[ListBindable(false)]
	[Serializable()]
    public class UltraListViewGroupsCollection : KeyedSubObjectsCollectionBase,
        IList,
        ISerializable,
        IDeserializationCallback
    {
        #region Private Members

        private UltraListView control;
        /// <summary>
        /// Never below 5; raised by a larger "Count" read during deserialization.
        /// </summary>
        private int initialCapacity = 5; // used to intialize the underlying custom list

        #endregion Private Members

        #region Constructor

        internal UltraListViewGroupsCollection(UltraListView control)
        {
            this.control = control;
        }

        #endregion Constructor

        #region Constructor for serialization

		/// <summary>
		/// Constructor for serialization
		/// </summary>
		protected UltraListViewGroupsCollection(SerializationInfo info, StreamingContext context)
		{
			// Groups are appended as their entries are met. Back-references and change handlers
			// are not set here; that happens in OnDeserialization.
			SerializationInfoEnumerator siEnum = info.GetEnumerator();

			while (siEnum.MoveNext())
			{
				SerializationEntry entry = siEnum.Current;

				// Group entries are recognised by value type rather than by name, so the index
				// names written by GetObjectData are never parsed.
				if (entry.Value is UltraListViewGroup)
				{
					UltraListViewGroup group = (UltraListViewGroup)Utils.DeserializeProperty(
						entry, typeof(UltraListViewGroup), null);

					// I don't think this will ever be null, but just in case
					if (group != null)
						this.InternalAdd(group);
				}
				else
				{
					switch (entry.Name)
					{
						case "Count":
							{
								// Example: a stored Count of 3 keeps the capacity at 5; a Count of
								// 12 raises it to 12.
								this.initialCapacity = Math.Max(this.initialCapacity,
									(int)Utils.DeserializeProperty(entry, typeof(int), this.initialCapacity));
								break;
							}
						case TagSerializationName:
							{
								DeserializeTag(info, TagSerializationName);
								break;
							}
					}
				}
			}

		}
        #endregion Constructor for serialization

        #region Serialization

        [SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Count goes first, then each group under its index as name ("0", "1", ...), then the
            // tag.
            Utils.SerializeProperty(info, "Count", this.Count);

            for (int i = 0; i < this.Count; i++)
            {
                UltraListViewGroup item = this.GetItem(i) as UltraListViewGroup;

                Utils.SerializeProperty(info, i.ToString(), item);
            }

            this.SerializeTag(info);
        }

        #endregion Serialization

        #region Base Class Overrides

        /// <summary>
        /// Gets a value indicating whether the collection has a fixed size.
        /// </summary>
        public bool IsFixedSize
        {
            get { return false; }
        }

		#region InitialCapacity

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		protected override int InitialCapacity
		{
			get { return this.initialCapacity; }
		}

		#endregion InitialCapacity

		#region IsReadOnly
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override bool IsReadOnly 
		{ 
			get { return false; } 
		}
		#endregion IsReadOnly

        #endregion Base Class Overrides

        #region Properties

            #region Control


        /// <summary>
        /// Returns the associated list view control.
        /// </summary>
        internal UltraListView Control
        {
            get { return this.control; }
        }

            #endregion Control

        #endregion Properties

        #region Private/Internal Methods

        #region AddHelper

        /// <summary>
        /// The group is appended at the end, so the returned index is Count - 1; with 3 groups the
        /// new one gets index 3.
        /// </summary>
        internal int AddHelper(UltraListViewGroup group, bool notify)
        {
            this.InsertHelper(this.Count, group, notify);

            return this.Count - 1;
        }

        #endregion AddHelper

        #region InsertHelper

        /// <summary>
        /// The group is in the list and wired to this collection before the notification is raised,
        /// so listeners see the finished state.
        /// </summary>
        internal void InsertHelper(int index, UltraListViewGroup group, bool notify)
        {
			this.InternalInsert(index, group);

			// Subscribing makes the group's own property changes reach this collection.
			group.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
			group.InitCollection(this);

			if (notify)
				this.NotifyPropChange(PropertyIds.GroupAdded);
        }

        #endregion InsertHelper

        #region RemoveHelper

        /// <summary>
        /// Items are detached from the group first, then the group is unhooked, removed and given a
        /// null collection, and only then is the change announced.
        /// </summary>
        internal void RemoveHelper(UltraListViewGroup group, bool notify)
        {
			UltraListViewItemsSubsetCollection groupItems = group.Items;

			int count = groupItems.Count;

			// Make sure all the items are removed from the group before removing it.
			for (int i = 0; i < count; i++)
			{
				// Get the item from the index. This will do bounds checking.
				UltraListViewItem item = groupItems[i];

				item.ClearGroup();
			}

			// A new delegate with the same target and method removes the handler added in
			// InsertHelper or OnDeserialization.
			group.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

			this.InternalRemove(group);
			group.InitCollection(null);

			if (notify)
				this.NotifyPropChange(PropertyIds.GroupRemoved);
        }
        #endregion RemoveHelper

        #region AddRange

        /// <summary>
        /// Adds all group entries in the specified collection to the collection
        /// </summary>
        /// <param name="groups">Specifies the groups to add to the collection</param>
        /// <returns></returns>
        public void AddRange(UltraListViewGroup[] groups)
        {
            // Groups are added without individual notifications; one GroupAdded follows, even for
            // an empty array. A null array throws before anything is added.
            for (int i = 0; i < groups.Length; i++)
            {
                UltraListViewGroup group = groups[i];

                this.AddHelper(group, false);
            }
            this.NotifyPropChange(PropertyIds.GroupAdded);
        }
        #endregion AddRange

        #region Add

        /// <summary>
        /// Adds the specified group to collection of current groups.
        /// </summary>
        /// <param name="group"><see cref="UltraListViewGroup"/> to add to the collection.</param>
        /// <returns>The index of the <see cref="UltraListViewGroup"/> in the collection.</returns>
        public int Add(UltraListViewGroup group)
        {			
            return this.AddHelper(group, true);
        }

		/// <summary>
		/// Adds a group with the specified key.
		/// </summary>
		/// <param name="key">The group key</param>
		/// <returns>The <see cref="UltraListViewGroup"/> added.</returns>
		public UltraListViewGroup Add(string key)
		{
			// The group is built with this collection, and AddHelper calls InitCollection again
			// when it is inserted.
			UltraListViewGroup group = new UltraListViewGroup(this, key);
			this.AddHelper(group,true);
			return group;
		}
		
		/// <summary>
		/// Adds a group with the specified key and text.
		/// </summary>
		/// <param name="key">The group key</param>
		/// <param name="text">The group text</param>
		/// <returns>The <see cref="UltraListViewGroup"/> added.</returns>
		public UltraListViewGroup Add(string key, string text)
		{
			UltraListViewGroup group = new UltraListViewGroup(this, key, text);
			this.AddHelper(group, true);
			return group;
		}
		#endregion Add

        #region Insert

        /// <summary>
        /// Inserts a group at the specific index in the collection.
        /// </summary>
        /// <param name="index">The index at which the group should be inserted.</param>
        /// <param name="group">The group to be inserted.</param>
        public void Insert(int index, UltraListViewGroup group)
        {
            this.InsertHelper(index, group, true);
        }
        #endregion Insert

        #region Remove

        /// <summary>
        /// Removes the specified <see cref="UltraListViewGroup"/> from the collection.
        /// </summary>
        /// <param name="group"><see cref="UltraListViewGroup"/> to remove from the collection.</param>
        public void Remove(UltraListViewGroup group)
        {
            this.RemoveHelper(group, true);
        }

        /// <summary>
        /// Removes a group from the collection based on its index.
        /// </summary>
        /// <param name="index">Zero-based index of the group to remove from the collection.</param>
        public void RemoveAt(int index)
        {
            // The group is looked up by index and then goes through the same removal path as
            // Remove.
            this.RemoveHelper(this[index], true);
        }
        #endregion Remove

        #region Clear
        /// <summary>
        /// Removes all the <see cref="UltraListViewGroup"/> objects in the collection.
        /// </summary>
        public void Clear()
        {
            this.ClearHelper(true, false);
        }

        #region ClearHelper

        /// <summary>
        /// Works from the last index down, so indices of groups not yet removed stay valid while
        /// the list shrinks. One GroupsCollectionCleared notification is raised at the end, and
        /// groups are disposed only when asked to (from OnDispose).
        /// </summary>
        private void ClearHelper(bool notify, bool dispose)
        {
			int count = this.Count;

			// Work backwards.
			int index = count - 1;

			while (index >= 0)
			{
				UltraListViewGroup item = this[index];

				// Don't notify for each one we remove, we'll notify when we're done.
				this.RemoveHelper(item, false);

				// Dipose of the item if the dispose flag is set.
				if (dispose)
					item.Dispose();

				// Go back to the previous item.
				index--;
			}

			if (notify)
				this.NotifyPropChange(PropertyIds.GroupsCollectionCleared);
        }
        #endregion ClearHelper

        #endregion Clear

        #region ShouldSerialize

        internal bool ShouldSerialize()
        {
            // Worth serializing when there is at least one group or a tag.
            return (this.Count > 0 || this.ShouldSerializeTag());
        }

        #endregion ShouldSerialize

        #region InitControl
        internal void InitControl(UltraListView control)
        {
            this.control = control;
        }

        #endregion InitControl 

        #region Sort

		/// <summary>
		/// Sorts the contents of the collection using the specified <see cref="Sorting"/> order.
		/// </summary>
		/// <param name="sortOrder">The sorting order to use</param>
		public void Sort(Sorting sortOrder)
		{
			this.Sort(new DefaultGroupsCollectionSortComparer(sortOrder));
		}

		/// <summary>
		/// Sorts the contents of the collection using the specified comparer.
		/// </summary>
		/// <remarks>
		/// <para class="body">If this member is overriden the behaviour of the <see cref="UltraListView.Sorting"/> property
		/// can be controlled by returning the following values:<br/>
		/// 0 - items will be moved to their appropriate position based on the sort action to sort data
		/// in ascending order.<br/>
		/// -1 - the order of items will be maintained but their indices will be updated.<br/>
		/// 1 - the order of items will be maintained and their indices will NOT be updated.
		/// </para>
		/// </remarks>
		/// <param name="comparer"></param>
		public void Sort(IComparer comparer)
		{
			// Sorting reorders the list without the usual add/remove notifications.
			this.List.Sort(comparer);

			// Force the internal lists of both the groups and items to be
			// refreshed since the intervening collection may not be providing
			// any notification of the change at this point.
			UltraListView listView = this.Control;

			// Control stays null for an instance built by the deserialization constructor until
			// InitControl is called, so this step is then skipped.
			if (listView != null)
			{
				listView.VisibleGroups.IsDirty = true;
				listView.VisibleItems.IsDirty = true;
				listView.UIElement.DirtyChildElements(true);
			}
		}
        #endregion Sort

        #region Indexors
        /// <summary>
        /// Gets a <see cref="UltraListViewGroup"/> in the collection.
        /// </summary>
        public UltraListViewGroup this[string key]
        {
            get { return this.GetItem(key) as UltraListViewGroup; }
        }

        /// <summary>
        /// Gets a <see cref="UltraListViewGroup"/> in the collection.
        /// </summary>
        public UltraListViewGroup this[int index]
        {
            get { return this.GetItem(index) as UltraListViewGroup; }
        }
        #endregion Indexors

        #endregion Private/Internal Methods

        #region Overrides

		#region OnDeserialization

		/// <summary>
		/// Gives each group read back by the deserialization constructor its collection
		/// back-reference and change handler before the virtual hook runs.
		/// </summary>
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			for (int i = 0; i < this.Count; i++)
			{
				UltraListViewGroup group = this.GetItem(i) as UltraListViewGroup;

				group.InitCollection(this);
				group.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
			}

			this.OnDeserialization(sender);
		}

		/// <summary>
		/// Called after the group collection has been deserialized (deserialization callback)
		/// </summary>
		/// <param name="sender"></param>
		protected virtual void OnDeserialization(object sender)
		{
		}

		#endregion OnDeserialization

        #region OnDispose

		/// <summary>
		/// Called when the instance is being disposed
		/// </summary>
		protected override void OnDispose()
		{
			base.OnDispose();
			// Groups are detached and disposed with no notification.
			this.ClearHelper(false, true);
		}
        #endregion OnDispose

        #region OnSubObjectPropChanged

		/// <summary>
		/// Invoked whenever a notification of a prop change has been recieved from a sub-object. This allows derived classes to apply custom 
		/// logic to the notification prior to listeners having access to it
		/// </summary>
		/// <param name="propChangeInfo">Objects containing information regarding the change.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
		{
			// A change inside a group is passed on under the Groups id, with the original change
			// info attached.
			this.NotifyPropChange(PropertyIds.Groups, propChangeInfo);
		}

        #endregion OnSubObjectPropChanged

        #region IList Methods

        int IList.Add(Object value)
        {
            UltraListViewGroup group = value as UltraListViewGroup;

            // A null value and a value that is not a group both raise ArgumentNullException.
            if (group == null)
                throw new ArgumentNullException("value");

			return this.AddHelper(group, true);
        }

        void IList.Insert(int index, Object value)
        {
            UltraListViewGroup group = value as UltraListViewGroup;

            if (group == null)
                throw new ArgumentNullException("value");

            this.InsertHelper(index, group, true);
        }

        void IList.Remove(Object value)
        {
            UltraListViewGroup group = value as UltraListViewGroup;

            if (group == null)
                throw new ArgumentNullException("value");

            this.RemoveHelper(group, true);
        }
        #endregion IList Methods

        #region Indexors
		Object IList.this[int index]
		{
			get 
            { 
                return this.GetItem(index);
            }
            set 
            {
                UltraListViewGroup group = value as UltraListViewGroup;

                this.InternalRemoveAt(index);
                this.InsertHelper(index, group, true);
            }
        }
        #endregion Indexors

		#region IList Methods

		void IList.Clear()
		{
			this.InternalClear();
		}

		void IList.RemoveAt(int index)
		{
			this.InternalRemoveAt(index);
		}

		bool IList.Contains(Object value)
		{
			return base.Contains(value);
		}

		#endregion IList Methods

		#endregion Overrides

        #region UltraListViewGroupsEnumerator Class

		/// <summary>
		/// A type-safe enumerator that works on <see cref="UltraListViewGroupsCollection"/>.
		/// </summary>
		public class UltraListViewGroupsEnumerator : DisposableObjectEnumeratorBase
		{
			#region Constructors

			internal UltraListViewGroupsEnumerator(UltraListViewGroupsCollection groups)
				: base(groups)
			{
			}

			#endregion Constructors

            #region Properties

            #region Current

			/// <summary>
			/// Returns the current <see cref="UltraListViewGroup"/> in the associated <see cref="UltraListViewGroupsCollection"/>.
			/// </summary>
			public UltraListViewGroup Current
			{
				get { return (UltraListViewGroup)((IEnumerator)this).Current; }
			}

                #endregion Current

            #endregion Properties
        }
        #endregion UltraListViewGroupsEnumerator Class 
    }

    #region DefaultGroupsCollectionSortComparer

    /// <summary>
    /// Ordering: with Sorting.None all groups compare equal; a null group sorts before a non-null
    /// one; a group with empty text sorts before one with text in both directions, because only the
    /// final text comparison is reversed for Descending.
    /// </summary>
    internal class DefaultGroupsCollectionSortComparer : IComparer
    {
        private Sorting sortOrder;
        internal DefaultGroupsCollectionSortComparer(Sorting sortOrder)
        {
            this.sortOrder = sortOrder;
        }

        #region IComparer Members

        int IComparer.Compare(object x, object y)
        {
            if (sortOrder == Sorting.None)
                return 0;

            UltraListViewGroup xGroup = x as UltraListViewGroup;
            UltraListViewGroup yGroup = y as UltraListViewGroup;

            if (xGroup == yGroup)
                return 0;

            if (xGroup == null)
                return -1;

            if (yGroup == null)
                return 1;

            string xGroupText = xGroup.TextResolved;
            string yGroupText = yGroup.TextResolved;

            // if both groups have no text, return 0
            if (xGroupText.Length == 0 && (yGroupText.Length == 0))
                return 0;

            // place a group without text before one with text
            if (xGroupText.Length == 0)
                return -1;

            if (yGroupText.Length == 0)
                return 1;

            // Example: texts "", "B", "A" sort to "", "A", "B" ascending and to "", "B", "A"
            // descending. String.CompareTo uses the current culture.
            int result = xGroupText.CompareTo(yGroupText);
            return result * ((sortOrder == Sorting.Descending) ? -1 : 1);
        }

        #endregion IComparer Members
    }



    #endregion DefaultGroupsCollectionSortComparer
}
