using System;
using System.Collections;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinProgressBar
{
    /// <summary>
    /// Collection of PercentSettings
    /// </summary>
    public class PercentSettingsCollection : Shared.SubObjectsCollectionBase, IList
    {
        /// <summary>
        /// Replaces this collection's contents with copies of the source's settings. Only
        /// appearances the source actually has are cloned, so an unset appearance stays unset in
        /// the copy.
        /// </summary>
        internal void CloneAndAppendContents(PercentSettingsCollection source )
        {
            // Clear runs first so that the adds below start from an empty list.
            this.Clear();

            for ( int i = 0; i < source.Count; i++ )
            {
                PercentSetting srcSetting = source[i];
                PercentSetting newSetting = new PercentSetting(srcSetting.Percent );

                if ( srcSetting.HasAppearance )
                    newSetting.Appearance = srcSetting.Appearance.Clone() as AppearanceBase;
                if ( srcSetting.HasFillAppearance )
                    newSetting.FillAppearance = srcSetting.FillAppearance.Clone() as AppearanceBase;

                // The source is already sorted, so adding at index i keeps the order without
                // resorting. Notification is suppressed so that copying does not raise one change
                // per item.
                this.AddHelper( newSetting, i, false, false );
            }
        }

        private AppearancesCollection appearances = null;
        /// <summary>
        /// Returns the appearances collection that is passed to all PercentSetting objects in this collection
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public AppearancesCollection Appearances
        {
            get { return this.appearances; }
            // Every setting already in the collection receives the new appearances collection as
            // well. Settings added later receive it in AddHelper.
            set
            {
                // Assigning the same instance again does nothing, so the settings are not walked.
                if (value == this.appearances )
                    return;

                this.appearances = value;

                foreach ( PercentSetting setting in this )
                    setting.Appearances = value;
            }
        }

		/// <summary>
		/// Adds a PercentSetting to the collection
		/// </summary>
		/// <param name="item">PercentSetting</param>
		/// <returns>Position of added item within collection</returns>
        public int Add(PercentSetting item )
        {
            return this.AddHelper( item, this.Count, true, true );
        }

        /// <summary>
        /// Adds a PercentSetting to the collection
        /// </summary>
        /// <param name="percent"></param>
        /// <returns>PercentSetting object</returns>
        public PercentSetting Add(Decimal percent )
        {
            PercentSetting setting = new PercentSetting(percent );

            this.Add(setting);
            return setting;
        }
        /// <summary>
        /// Adds a PercentSetting to the collection at specified index.
        /// </summary>
        /// <param name="index">Position to insert item</param>
        /// <param name="item">PercentSetting</param>
        public void Insert(int index, PercentSetting item)
        {
            this.AddHelper(item, index, true, true);
        }
        /// <summary>
        /// Find index of specified item
        /// </summary>
        /// <param name="item">PercentSetting</param>
        /// <returns>Index of item</returns>
        public int IndexOf(PercentSetting item)
        {
            return base.IndexOf(item);
        }
        /// <summary>
        /// Returns true if collection contains item
        /// </summary>
        /// <param name="item">PercentSetting</param>
        public bool Contains(PercentSetting item)
        {
            return base.Contains(item);
        }

        /// <summary>
        /// Copies the elements of the collection to the array
        /// </summary>
        /// <param name="itemArray"></param>
        /// <param name="arrayIndex"></param>
        public void CopyTo(PercentSetting[] itemArray, int arrayIndex)
        {
            base.CopyTo(itemArray, arrayIndex);
        }
        /// <summary>
        /// Removes specified item from collection
        /// </summary>
        /// <param name="item">PercentSetting</param>
        public void Remove(PercentSetting item)
        {
            if (item != null)
            {
                // The handler is detached before removal so that a removed setting no longer
                // triggers a resort or a notification from this collection.
                item.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
            }

            InternalRemove(item);
        }

        /// <summary>
        /// Removes item at specified index
        /// </summary>
        /// <param name="index">Index of item</param>
        public void RemoveAt(int index)
        {
            // Routed through Remove so that the change handler is detached here as well.
            this.Remove(this[index]);
        }
        /// <summary>
        /// Clears entire collection
        /// </summary>
        public void Clear()
        {
            // Handlers are detached while the items are still in the list. After InternalClear
            // they can no longer be enumerated.
            foreach (PercentSetting setting in this)
            {
                setting.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
            }

            InternalClear();
        }

        /// <summary>
        /// Shared add path. A null item throws. An item already present is not added twice; its
        /// current index is returned instead. The index check runs only for new items, and the
        /// index accepts any value from 0 up to and including Count.
        /// </summary>
        private int AddHelper( PercentSetting item, int index, bool resort, bool notify )
        {
            if ( item == null )
                throw new ArgumentNullException("item", Shared.SR.GetString("LE_ArgumentNullException_182"));

            if (this.Contains(item))
            {
                return this.IndexOf(item);
            }
            if (index < 0 || index > this.Count)
            {
                throw new ArgumentOutOfRangeException("index", index, Shared.SR.GetString("LE_ArgumentOutOfRangeException_183", this.Count));
            }

            item.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
            item.Appearances = this.Appearances;

            // InternalAdd does not receive the index, so when resort is false the caller must
            // already be adding items in sorted order.
            InternalAdd(item);

            // After the sort, the returned index is the item's sorted position rather than the
            // requested index. For example, inserting 50 at index 0 into a list holding 10 and 90
            // returns 1.
            if (resort)
                this.List.Sort();

            if (notify)
                this.NotifyPropChange( ProgressBarPropertyIds.PercentSetting );

            return this.IndexOf(item);
        }

        /// <summary>
        /// Returns element at specified index
        /// </summary>
        public PercentSetting this[int index]
        {
            get
            {
                return this.GetItem(index) as PercentSetting;
            }
        }

        /// <summary>
        /// Find values at the specified percentage in the collection
        /// </summary>
        public PercentSetting this[Decimal percent]
        {
            // Returns the setting with the highest Percent that is still at or below the requested
            // percent. This depends on the list staying sorted. With settings at 0, 50 and 80, a
            // request for 65 returns the 50 setting. A request below the lowest threshold returns
            // null, and so does an empty collection.
            get
            {
                //Walk list backwards to find value
                for (int prev = this.Count - 1; 0 <= prev; prev--)
                {
                    PercentSetting setting = this[prev];

                    if (setting.Percent <= percent)
                        return setting;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets or sets the array of PercentSettings
        /// </summary>
        public override object[] All
        {
            get
            {
                return base.All;
            }
            set
            {
                // Replacing the whole array is rejected, because it would bypass handler wiring
                // and sorting.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Creates an array of PercentSettings
        /// </summary>
        /// <returns></returns>
        protected override object[] CreateArray()
        {
            // A typed array is used so that the All getter yields PercentSetting elements.
            return new PercentSetting[this.Count];
        }

        /// <summary>
        /// Override to resort when item is modified
        /// </summary>
        /// <param name="propChange"></param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            if (propChange.Source is PercentSetting )
            {
                // Only a change to Percent can change the sort order, so only that change triggers
                // a resort. Every change from a setting is still forwarded to listeners.
                if (propChange.PropId is ProgressBarPropertyIds && (ProgressBarPropertyIds)propChange.PropId == ProgressBarPropertyIds.Percent )
                    this.List.Sort();

                this.NotifyPropChange(ProgressBarPropertyIds.PercentSetting, propChange);
            }
        }
		/// <summary>
		/// Gets the initial capacity of elements in collection
		/// </summary>
        protected override int InitialCapacity
        {
            get
            {
                return 4;
            }
        }
		/// <summary>
		/// Gets whether the collection is read-only. Always returns false.
		/// </summary>
        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

		#region IList Implementation
		int IList.Add(object item )
		{
			// Objects that are not a PercentSetting become null through the cast, so they raise
			// ArgumentNullException in AddHelper.
			return this.Add(item as PercentSetting);
		}
		void IList.Insert(int index, object item )
		{
			this.Insert(index, item as PercentSetting);
		}

		bool IList.IsFixedSize
		{
			get
			{
				return false;
			}
		}

		void IList.Remove(object item )
		{
			this.Remove(item as PercentSetting);
		}

		object IList.this[int index]
		{
			get
			{
				return this[index];
			}
			set
			{
				// The list is kept sorted, so assigning an item at a given position is rejected.
				throw new NotSupportedException();
			}
		}
        bool IList.Contains(object value)
        {
            return base.Contains(value);
        }
        #endregion // IList Implementation
    }
}
