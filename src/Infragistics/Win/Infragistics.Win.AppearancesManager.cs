/*
 * Manages a fixed set of appearance slots for an owner, one AppearanceHolder per entry in an array
 * of property-ID enum values, with slot i matching appearancePropIds[i]. Holders are created
 * lazily by GetAppearance or SetAppearance, and each is subscribed to this object's change handler
 * and given the shared AppearancesCollection. When a held appearance changes,
 * OnSubObjectPropChanged finds its slot and raises the change under that slot's property ID.
 * HasAppearance, MergeAppearance and ShouldSerializeAppearance do not call GetAppearance on empty
 * slots, because that call creates a holder and a default Appearance. Serialization stores the
 * slot count and each slot worth saving under its index.
 */
namespace Infragistics.Win
{
    using System;
    using System.Drawing.Drawing2D;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    

    [Serializable]
    public class AppearancesManager : Infragistics.Shared.SubObjectBase, ISerializable, IDeserializationCallback
    {
        /// <summary>
        /// Parallel to appearancePropIds; a null entry is a slot that was never used or that
        /// OnDispose released.
        /// </summary>
        private AppearanceHolder[] appearanceHolders;
        /// <summary>
        /// After deserialization this holds null IDs until Initialize supplies real ones.
        /// </summary>
        private Enum[] appearancePropIds;
        private AppearancesCollection appearances;

        public AppearancesManager(Enum[] appearancePropertyIds) : this(null, appearancePropertyIds)
        {
        }
        public AppearancesManager(AppearancesCollection collection, Enum[] appearancePropertyIds)
        {
            if (appearancePropertyIds == null)
            {
                throw new ArgumentNullException("appearancePropertyIds");
            }
            this.appearances = collection;
            this.appearancePropIds = appearancePropertyIds;
            // Every slot starts null; nothing is allocated until an appearance is requested or
            // set.
            this.appearanceHolders = new AppearanceHolder[appearancePropertyIds.Length];
        }

        #region Serialization

        protected AppearancesManager(SerializationInfo info, StreamingContext context)
        {
            // Neither the property IDs nor the collection are restored here; Initialize can supply
            // them later.
            this.appearanceHolders = new AppearanceHolder[0];
            foreach (SerializationEntry entry in info)
            {
                if (entry.ObjectType == typeof(AppearanceHolder))
                {
                    // Holder entries are named by slot index; a null holder or an index outside
                    // the array as sized at that point is ignored.
                    int key = int.Parse(entry.Name);
                    AppearanceHolder holder = (AppearanceHolder) Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(AppearanceHolder), null);

                    if (((holder != null) && (key >= 0)) && (key < this.appearanceHolders.Length))
                    {
                        this.appearanceHolders[key] = holder;
                    }
                }
                else if (entry.Name == "Count")
                {
                    int length = (int) Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(int), 0);

                    // Reallocates the slot array to the saved slot count.
                    this.appearanceHolders = new AppearanceHolder[length];
                }
            }
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Count is written even when no slot is saved, so a reload restores the array length.
            // Example: three slots with only slot 1 in use write Count=3 and one entry named "1".
            Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Count", this.appearanceHolders.Length);

            for (int i = 0; i < this.appearanceHolders.Length; i++)
            {
                if (this.ShouldSerializeAppearance(i))
                {
                    Infragistics.Shared.Serialization.Utils.SerializeProperty(info, i.ToString(), this.appearanceHolders[i]);
                }
            }
        }
        #endregion //Serialization

        #region IDeserializationCallback Members

        void IDeserializationCallback.OnDeserialization(object sender)
        {
            // Gives OnSubObjectPropChanged and ResetAppearance an ID array of matching length to
            // index; its entries stay null.
            if (appearancePropIds == null)
                appearancePropIds = new Enum[appearanceHolders.Length];

            for (int i = 0; i < appearanceHolders.Length; i++)
            {
                // hook up
                if (appearanceHolders[i] != null)
                    appearanceHolders[i].SubObjectPropChanged += SubObjectPropChangeHandler;
            }
        }
    
        #endregion // IDeserializationCallback Members

        public AppearancesCollection Appearances
        {
            get
            {
                return this.appearances;
            }
            set
            {
                // Only existing holders get the new collection here; holders created later get it
                // from GetAppearance or SetAppearance.
                if (value != this.appearances)
                {
                    this.appearances = value;
                    for (int i = 0; i < this.appearanceHolders.Length; i++)
                    {
                        if (this.appearanceHolders[i] != null)
                        {
                            this.appearanceHolders[i].Collection = value;
                        }
                    }
                }
            }
        }

        public AppearanceBase GetAppearance(int index)
        {
            // A missing holder is created and subscribed, and holder.Appearance creates a default
            // Appearance for an empty slot, so this never returns null but may allocate.
            if (this.appearanceHolders[index] == null)
            {
                this.appearanceHolders[index] = new AppearanceHolder();
                this.appearanceHolders[index].SubObjectPropChanged += base.SubObjectPropChangeHandler;
                this.appearanceHolders[index].Collection = this.Appearances;
            }
            return this.appearanceHolders[index].Appearance;
        }

        public bool HasAppearance(int index)
        {
            // Checks without allocating; an index outside the array still throws from the array
            // access.
            if ((this.appearanceHolders != null) && ((this.appearanceHolders[index] != null) && this.appearanceHolders[index].HasAppearance))
            {
                return true;
            }
            return false;
        }

        public void Initialize(AppearancesCollection collection, Enum[] propertyIds)
        {
            if (propertyIds == null)
            {
                throw new ArgumentNullException("propertyIds");
            }
            this.appearancePropIds = propertyIds;
            // On a length change, the first min(new, old) holders keep their slots and the rest
            // are unsubscribed and dropped. Example: 5 holders and 3 new IDs keep slots 0 to 2 and
            // release slots 3 and 4; growing from 3 to 5 adds two null slots.
            if (propertyIds.Length != this.appearanceHolders.Length)
            {
                AppearanceHolder[] holderArray = this.appearanceHolders;
                this.appearanceHolders = new AppearanceHolder[propertyIds.Length];
                int length = Math.Min(propertyIds.Length, holderArray.Length);
                for (int i = 0; i < length; i++)
                {
                    this.appearanceHolders[i] = holderArray[i];
                }
                for (int j = length; j < holderArray.Length; j++)
                {
                    if (holderArray[j] != null)
                        holderArray[j].SubObjectPropChanged -= base.SubObjectPropChangeHandler;
                }
            }
            // Assigning Appearances last passes the collection to every kept holder, unless it is
            // the collection already in use.
            this.Appearances = collection;
        }

        public void Reset()
        {
            for (int i = 0; i < this.appearanceHolders.Length; i++)
            {
                this.ResetAppearance(i);
            }
        }

        public void ResetAppearance(int index)
        {
            // Empty slots are skipped, so no notification is raised for them.
            if ((this.HasAppearance(index) && (this.appearanceHolders != null)) && (this.appearanceHolders[index] != null))
            {
                this.appearanceHolders[index].Reset();
                // Raised under the slot's property ID so that listeners know which appearance
                // reverted.
                base.NotifyPropChange(this.appearancePropIds[index]);
            }
        }

        public void MergeAppearance(int index, ref AppearanceData appearanceData, ref AppearancePropFlags requestedPropFlags)
        {
            // Uses the non-allocating lookup, so merging from an unused slot leaves the manager
            // unchanged.
            AppearanceBase appearanceIfAllocated = this.GetAppearanceIfAllocated(index);
            if (appearanceIfAllocated != null)
            {
                appearanceIfAllocated.MergeData(ref appearanceData, ref requestedPropFlags);
            }
        }

        public void SetAppearance(int index, AppearanceBase appearance)
        {
            if (this.appearanceHolders[index] == null)
            {
                this.appearanceHolders[index] = new AppearanceHolder();
                this.appearanceHolders[index].SubObjectPropChanged += base.SubObjectPropChangeHandler;
            }
            // A change is a non-null value going into an empty holder or a value that differs from
            // the current one. Reading Appearance here allocates a default on an empty holder, so
            // passing null to an empty slot still counts as a change, stores null and notifies.
            if (((appearance != null) && !this.appearanceHolders[index].HasAppearance) || (appearance != this.appearanceHolders[index].Appearance))
            {
                // The collection must be in place before the setter runs, because the setter
                // stores a collection member by ID only when Collection contains it.
                this.appearanceHolders[index].Collection = this.Appearances;
                this.appearanceHolders[index].Appearance = appearance;
                base.NotifyPropChange(this.appearancePropIds[index], null);
            }
        }

        public bool ShouldSerialize()
        {
            for (int i = 0; i < this.appearanceHolders.Length; i++)
            {
                if (this.ShouldSerializeAppearance(i))
                {
                    return true;
                }
            }
            return false;
        }

        public bool ShouldSerializeAppearance(int index)
        {
            if (this.HasAppearance(index))
            {
                // Reached only for a slot that HasAppearance reports as used, so no new holder is
                // created here, though a stored ID is resolved at this point.
                return this.GetAppearance(index).ShouldSerialize();
            }
            return false;
        }

        private AppearanceBase GetAppearanceIfAllocated(int index)
        {
            if (this.appearanceHolders != null)
            {
                AppearanceHolder holder = this.appearanceHolders[index];
                // Requires HasAppearance so that an empty holder's getter never creates a default
                // Appearance.
                if ((holder != null) && holder.HasAppearance)
                {
                    return holder.Appearance;
                }
            }
            return null;
        }

        protected override void OnDispose()
        {
            if (this.appearanceHolders != null)
            {
                for (int i = 0; i < this.appearanceHolders.Length; i++)
                {
                    if (this.appearanceHolders[i] != null)
                    {
                        // Each holder is detached from this manager, emptied and released.
                        this.appearanceHolders[i].SubObjectPropChanged -= base.SubObjectPropChangeHandler;
                        this.appearanceHolders[i].Reset();
                        this.appearanceHolders[i] = null;
                    }
                }
            }
            base.OnDispose();
        }

        protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange)
        {
            int index = -1;
            // Linear search by appearance equality; only slots that have an appearance are
            // compared, so the scan allocates no holders.
            for (int i = 0; i < this.appearanceHolders.Length; i++)
            {
                if (this.HasAppearance(i) && this.GetAppearance(i).Equals(propChange.Source))
                {
                    index = i;
                    break;
                }
            }
            // A match is re-raised under the slot's property ID with the original change passed
            // along, while a change from no known slot is forwarded unchanged. After
            // deserialization the matched ID may be null until Initialize runs.
            if ((index >= 0) && (this.appearancePropIds != null))
            {
                base.NotifyPropChange(this.appearancePropIds[index], propChange);
            }
            else
            {
                base.NotifyPropChange(propChange);
            }
        }
    }
}
