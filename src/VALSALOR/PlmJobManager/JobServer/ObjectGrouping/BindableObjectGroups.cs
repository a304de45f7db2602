/*
 * Holds the bindable groups a grid edits and turns BindingList notifications into add, change and
 * remove events for one group. Loading from existing groups is silent, while later additions, grid
 * rows and removals pass through OnListChanged. RemoveItem stores the removed group in a field
 * before the base class raises ItemDeleted, because that notification carries only an index. New
 * grid rows get the next free key in the "Gr" pattern, and sorting orders by Key whatever column
 * or direction is asked for.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace VALSALOR.PlmJobManager.JobServer.ObjectGrouping
{
    // A bindable list of object groups that can serve as a grid's data source and
    // raises events when groups are added, changed or removed.
    public class BindableObjectGroups : BindingList<BindableObjectGroup>
    {
        /// <summary>
        /// Set in RemoveItem and read in OnListChanged, since the removed item is gone from Items
        /// by the time ItemDeleted arrives.
        /// </summary>
        private BindableObjectGroup lastRemovedObjectGroup;

        public BindableObjectGroups()
        {
            AllowEdit = true;
            AllowNew = true;
            AllowRemove = true;
        }

        public BindableObjectGroups(IEnumerable<ObjectGroup> objectGroups) : this()
        {
            // With list change events off, OnListChanged is not called for these adds, so no
            // ObjectGroupAdded is raised during the initial load.
            RaiseListChangedEvents = false;
            foreach (ObjectGroup objectGroup in objectGroups)
            {
                base.Add(new BindableObjectGroup(objectGroup));
            }
            RaiseListChangedEvents = true;
        }

        public bool Contains(ObjectGroup objectGroup_p)
        {
            // Matches by Id only, so a group with the same Id but different values still counts as
            // contained.
            return Items.Any(x => x.Id == objectGroup_p.Id);
        }

        public BindableObjectGroup GetById(Guid objectGroupId_p)
        {
            // Single throws InvalidOperationException when no group has the Id, and also when more
            // than one does.
            return Items.Single(x => x.Id == objectGroupId_p);
        }

        public void Add(ObjectGroup objectGroup)
        {
            base.Add(new BindableObjectGroup(objectGroup));
        }

        protected override void OnAddingNew(AddingNewEventArgs e)
        {
            // Reached through the binding list's AddNew, for example when the grid starts a new
            // row; the group gets a fresh Guid.
            var objectGroup = new ObjectGroup { Key = GetNextObjectGroupKey().ToString() };
            e.NewObject = new BindableObjectGroup(objectGroup);
            base.OnAddingNew(e);
        }

        private object GetNextObjectGroupKey()
        {
            // Takes the full run of trailing digits from each key. Keys without trailing digits,
            // and runs longer than 8 digits, are skipped so int.Parse stays within range.
            var objectKeys =
                from objectGroup in Items
                let groupKey = objectGroup.Key
                let numberMatch = Regex.Match(groupKey, @"^.*?(?<number>\d+)$")
                where numberMatch.Success
                let numberObject = numberMatch.Groups["number"].Value
                where numberObject.Length <= 8
                select int.Parse(numberObject);

            // Example: keys "Gr01", "Gr07" and "Test" give a maximum of 7 and a next key of
            // "Gr08"; an empty list gives "Gr01". The "00" format only pads, so 100 becomes
            // "Gr100".
            var maximumObjectKey = objectKeys.Any() ? objectKeys.Max() : 0;
            int nextObjectKey = checked(maximumObjectKey + 1);
            return string.Format("Gr{0:00}", nextObjectKey);
        }

        protected override void OnListChanged(ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    // For ItemAdded, NewIndex points at the inserted group, which is already in
                    // Items.
                    OnObjectGroupAdded(Items[e.NewIndex]);
                    break;
                case ListChangedType.ItemDeleted:
                    OnObjectGroupRemoved(lastRemovedObjectGroup);
                    break;
                case ListChangedType.ItemMoved:
                    break;
                case ListChangedType.ItemChanged:
                    // BindingList raises ItemChanged when an item raises PropertyChanged, and the
                    // descriptor gives the property name; it may be null and is then passed on as
                    // null.
                    OnObjectGroupChanged(Items[e.NewIndex], e.PropertyDescriptor == null ? null : e.PropertyDescriptor.Name);
                    break;
            }
            // The group events run before the base class raises ListChanged to its subscribers,
            // and Reset or other types only reach the base class.
            base.OnListChanged(e);
        }

        protected override void RemoveItem(int index)
        {
            // Must come before base.RemoveItem, which raises ItemDeleted while the field is being
            // read.
            lastRemovedObjectGroup = Items[index];
            base.RemoveItem(index);
        }

        #region "Events"

        public delegate void ObjectGroupAddedEventHandler(object sender, BindableObjectGroupsChangedEventArgs e);

        public event ObjectGroupAddedEventHandler ObjectGroupAdded;

        protected virtual void OnObjectGroupAdded(BindableObjectGroup objectGroup_p)
        {
            ObjectGroupAdded?.Invoke(this, new BindableObjectGroupsChangedEventArgs(objectGroup_p));
        }

        public delegate void ObjectGroupChangedEventHandler(object sender, BindableObjectGroupsChangedEventArgs e);

        public event ObjectGroupChangedEventHandler ObjectGroupChanged;

        protected virtual void OnObjectGroupChanged(BindableObjectGroup objectGroup_p, string changedPropertyName)
        {
            ObjectGroupChanged?.Invoke(this, new BindableObjectGroupsChangedEventArgs(objectGroup_p, changedPropertyName));
        }

        public delegate void ObjectGroupRemovedEventHandler(object sender, BindableObjectGroupsChangedEventArgs e);

        public event ObjectGroupRemovedEventHandler ObjectGroupRemoved;

        protected virtual void OnObjectGroupRemoved(BindableObjectGroup objectGroup_p)
        {
            ObjectGroupRemoved?.Invoke(this, new BindableObjectGroupsChangedEventArgs(objectGroup_p));
        }

        public class BindableObjectGroupsChangedEventArgs : EventArgs
        {
            private readonly BindableObjectGroup objectGroup_lp;
            private readonly string changedPropertyName_lp;

            public BindableObjectGroupsChangedEventArgs(BindableObjectGroup objectGroup_p) : this(objectGroup_p, null)
            {
            }

            public BindableObjectGroupsChangedEventArgs(BindableObjectGroup objectGroup_p, string changedPropertyName_p)
            {
                objectGroup_lp = objectGroup_p;
                changedPropertyName_lp = changedPropertyName_p;
            }

            public BindableObjectGroup ObjectGroup
            {
                get { return objectGroup_lp; }
            }

            public string ChangedPropertyName
            {
                get { return changedPropertyName_lp; }
            }
        }

        #endregion

        public void Sort()
        {
            ((IBindingList)this).ApplySort(null, ListSortDirection.Ascending);
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            // Sorts in place only when the backing store is a List; otherwise nothing happens and
            // no event is raised.
            if (Items is List<BindableObjectGroup> items)
            {
                // Orders by Key with invariant culture, ignoring case, whatever column or
                // direction was requested.
                items.Sort((g1, g2) => string.Compare(g1.Key, g2.Key, StringComparison.InvariantCultureIgnoreCase));
                if (RaiseListChangedEvents)
                    OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }

        /// <summary>
        /// Nothing is undone, so the list stays in its sorted order.
        /// </summary>
        protected override void RemoveSortCore()
        {
        }

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

    }
}
