using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Collections.Generic;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// A collection of UltraNavigationBarActionButton instances.
	/// </summary>
	public class NavigationBarActionButtonsCollection : KeyedSubObjectsCollectionBase,
                                                        ISerializable,
                                                        IList,
                                                        ICollection,
                                                        IEnumerable
	{
		#region UltraNavigationBarActionButtonEnumerator

		/// <summary>
		/// A strongly-typed enumerator for a UltraNavigationBarActionButtonsCollection instance.
		/// </summary>
		public class UltraNavigationBarActionButtonEnumerator : DisposableObjectEnumeratorBase
		{
			/// <summary>
			/// Walks the full collection, including hidden buttons. Use VisibleMembers for the
			/// visible ones only.
			/// </summary>
			internal UltraNavigationBarActionButtonEnumerator( NavigationBarActionButtonsCollection items ) : base( items )
			{
			}

			/// <summary>
			/// Resturns the instance currently referenced by the enumerator.
			/// </summary>
			public UltraNavigationBarActionButton Current
			{
				get
				{
					return (UltraNavigationBarActionButton)base.Current;
				}
			}
		}

		#endregion //UltraNavigationBarActionButtonEnumerator

		#region Member Variables

		/// <summary>
		/// The floor for the initial capacity. A deserialized Count can raise it but never lower
		/// it.
		/// </summary>
		private int initialCapacity = 5;
		private UltraNavigationBar navigationBar;
		private int collectionVersion;
		private VisibleActionButtonsCollection visibleMembers;

		#endregion //Member Variables

		#region Constructor
		/// <summary>
		/// The collection is bound to its bar at construction. The serialization constructor leaves
		/// the bar unset until InitNavigationBar is called.
		/// </summary>
		internal NavigationBarActionButtonsCollection( UltraNavigationBar navigationBar )
		{
			this.InitNavigationBar( navigationBar );
		}
		#endregion // Constructor

		#region ISerializable Implementation

		/// <summary>
		/// ISerializable constructor. Initializes a new instance of the NavigationBarActionButtonsCollection class.
		/// </summary>
		/// <param name="info">The SerializationInfo.</param>
		/// <param name="context">The StreamingContext.</param>
		protected NavigationBarActionButtonsCollection( SerializationInfo info, StreamingContext context )
		{

			// Entries are told apart by value type, not by name. Every button value is added in
			// the order the entries are enumerated, without notification.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			while ( enumerator.MoveNext() )
			{
				SerializationEntry entry = enumerator.Current;
				if ( entry.Value is UltraNavigationBarActionButton )
				{
					UltraNavigationBarActionButton button = Utils.DeserializeProperty( entry, typeof( UltraNavigationBarActionButton ), null ) as UltraNavigationBarActionButton;

					if ( null != button )
					{
						this.AddHelper( button, false );
					}
				}
				else
				{
					switch ( entry.Name )
					{
						case "Count":
							// For example, a saved Count of 3 keeps the capacity at 5, and a saved
							// Count of 12 raises it to 12.
							this.initialCapacity = Math.Max( this.initialCapacity, (int)Utils.DeserializeProperty( entry, typeof( int ), this.initialCapacity ) );
							break;

						case NavigationBarActionButtonsCollection.TagSerializationName:
							// Load the Tag property.
							// 
							this.DeserializeTag( info, NavigationBarActionButtonsCollection.TagSerializationName );
							break;
					}
				}
			}
		}

		[SecurityPermission( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			Utils.SerializeProperty( info, "Count", this.Count );

			for ( int i = 0; i < this.Count; i++ )
			{
				UltraNavigationBarActionButton button = this.GetItem(i) as UltraNavigationBarActionButton;

				// Buttons are stored under their index as the name, which never clashes with
				// "Count" or the tag entry name.
				Utils.SerializeProperty(info, i.ToString(), button);
			}

			// Serialize the tag property.
			this.SerializeTag(info);
		}

		#endregion ISerializable Implementation

		#region Base Overrides

		#region IsFixedSize
		/// <summary>
		/// Returns false to indicate that this collection is not of a fixed size.
		/// </summary>
		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}
		#endregion //IsFixedSize

		#region InitialCapacity
		/// <summary>
		/// The initial capacity of the collection.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		protected override int InitialCapacity
		{
			get
			{
				return this.initialCapacity;
			}
		}
		#endregion InitialCapacity

		#region IsReadOnly
		/// <summary>
		/// Returns false to indicate that this collection is not read-only.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}
		#endregion //IsReadOnly

		#endregion //Base Overrides

		#region Properties

		#region NavigationBar
		internal UltraNavigationBar NavigationBar
		{
			get
			{
				return this.navigationBar;
			}
		}

		internal void InitNavigationBar( UltraNavigationBar navigationBar )
		{
			this.navigationBar = navigationBar;
		}
		#endregion //NavigationBar

		#region Version
		/// <summary>
		/// Goes up by one on every add or remove and wraps from Int32.MaxValue - 1 back to 0.
		/// Compare it only for equality, never for order.
		/// </summary>
		internal int Version
		{
			get { return this.collectionVersion; }
		}
		#endregion //Version

		#region VisibleMembers
		public VisibleActionButtonsCollection VisibleMembers
	    {
		    get
		    {
                // Built lazily. After ResetVisibleMembers a new instance is created, and a
                // previously obtained instance keeps its own cached list.
                if(null == this.visibleMembers)
                    this.visibleMembers = new VisibleActionButtonsCollection(this);

                return this.visibleMembers;
		    }
	    }
	    #endregion //VisibleMembers

        #region ResetVisibleMembers
        internal void ResetVisibleMembers()
        {
            // reset the collection which will be lazily initialized the next invocation
            this.visibleMembers = null;
        }
        #endregion //ResetVisibleMembers

        #region VisibleCount
        internal int VisibleCount
        {
            get
            {
                // When the collection is empty the visible list is never built.
                return this.Count == 0 ? 0 : this.VisibleMembers.Count;
            }
        }
        #endregion //VisibleCount

        #endregion //Properties

        #region Indexers

        /// <summary>
        /// Returns the UltraNavigationBarActionButton at the specified key
        /// </summary>
        public UltraNavigationBarActionButton this[string key]
        {
            get
            {
                return this.GetItem(key) as UltraNavigationBarActionButton;
            }
        }

        /// <summary>
        /// Returns the UltraNavigationBarActionButton at the specified index
        /// </summary>
        public UltraNavigationBarActionButton this[int index]
        {
            get
            {
                return this.GetItem(index) as UltraNavigationBarActionButton;
            }
        }

		#endregion //Indexers

		#region Methods

		#region Public Methods

		#region ShouldSerialize
		/// <summary>
		/// Returns true if the collection or the tag should be persisted.
		/// </summary>
		/// <returns></returns>
		protected internal virtual bool ShouldSerialize( )
		{
			// An empty collection is still persisted when it carries a tag.
			return this.Count > 0 || this.ShouldSerializeTag();
		}
		#endregion ShouldSerialize

		#endregion Public Methods

		#region Internal Methods

		#region AddHelper
        /// <summary>
        /// Returns the index of the new button, which is always the last slot.
        /// </summary>
        internal int AddHelper(UltraNavigationBarActionButton button, bool notify)
        {
            // call InsertHelper passing the Count as the index to insert the button at
            this.InsertHelper(this.Count, button, notify);

            // return the last index
            return this.Count - 1;
        }
        #endregion //AddHelper

        #region InsertHelper
        internal void InsertHelper( int index, UltraNavigationBarActionButton button, bool notify )
		{
			// The checks run before anything changes, so a rejected button leaves the collection,
			// its events and the version untouched.
			this.VerifyButtonCanBelongToCollection(button);

			// add the button to the collection
			this.InternalInsert( index, button );

			// hook up the needed events for notifications
			button.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			// initialize the parent collection
			button.InitParentCollection(this);

			// maintain the version and reset the visible members if necessary
			this.OnCollectionChanged();

			// notify the parent if necessary
			if (notify)
				this.NotifyPropChange(NavigationBarPropertyIds.ItemAdded);
		}

		#endregion //InsertHelper

		#region RemoveHelper
		internal void RemoveHelper(int index, bool notify)
		{
			// The button is looked up before removal so it can be unhooked and told about the
			// removal afterwards.
			UltraNavigationBarActionButton button = this[index];

			// release our reference on the item being removed
			button.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.InternalRemoveAt(index);

			// This call is made after the button has left the list, so the button sees a
			// collection that no longer contains it.
			button.OnRemovedFromCollection();

			// maintain the version and reset the visible members if necessary
			this.OnCollectionChanged();

			if (notify)
				this.NotifyPropChange(NavigationBarPropertyIds.ItemRemoved);
		}

		#endregion //RemoveHelper

		#endregion Internal Methods

		#region Private Methods

        #region VerifyButtonCanBelongToCollection
        /// <summary>
        /// A button with no parent is accepted. A button whose parent is this collection but which
        /// is no longer contained in it may be added again. Any other owner causes a throw.
        /// </summary>
        private void VerifyButtonCanBelongToCollection( UltraNavigationBarActionButton button )
        {
			// verify the button is specified
			if (button == null)
				throw new ArgumentNullException("button");

            // verify that the button doesn't already have another parent
            NavigationBarActionButtonsCollection parentCollection = button.ParentCollection;

            if (parentCollection != null)
            {
                if (parentCollection == this)
                {
                    // if it's already in this collection then we can't add it
                    // to this collection again
                    if (this.Contains(button))
                        throw new Exception(SR.GetString("NavigationBarActionButtonsCollection_Exception_CannotAddToSameCollection"));
                }
                else
                {
                    // otherwise throw since it already belongs to a different bar
                    throw new Exception(SR.GetString("NavigationBarActionButtonsCollection_Exception_CannotAddToDifferentCollection"));
                }
            }
        }
        #endregion //VerifyButtonCanBelongToCollection

        #endregion Private Methods

        #endregion Methods

		#region UltraNavigationBarActionButtonsCollection

		/// <summary>
		/// A strongly-typed collection of the visible UltraNavigationBarActionButton instances.
		/// </summary>
		public class VisibleActionButtonsCollection : ReadOnlyCollectionBase
		{
			#region Member Variables

			private List<UltraNavigationBarActionButton> visibleMembers;
			private NavigationBarActionButtonsCollection actionButtonsCollection;

			#endregion //Member Variables

			#region Constructor
			internal VisibleActionButtonsCollection(NavigationBarActionButtonsCollection actionButtonsCollection)
			{
				this.actionButtonsCollection = actionButtonsCollection;
			}
			#endregion //Constructor

			#region Base Class Overrides

			#region Count

			/// <summary>
			/// Returns the number of items currently in this collection.
			/// </summary>
			public override int Count
			{
				get
				{
					// initialize the actual members if necessary
					this.VerifyCollection();

					return this.visibleMembers.Count;
				}
			}

			#endregion //Count

			#region Enumerator

			/// <summary>
			/// Returns an enumerator that can be used to iterate through the visible action buttons.
			/// </summary>
			/// <returns>An enumerator that can be used to iterate through a VisibleActionButtonsCollection instance.</returns>
			public override System.Collections.IEnumerator GetEnumerator()
			{
				return new VisibleActionButtonsEnumerator(this);
			}
			#endregion //Enumerator

			#region Item (by index)

			/// <summary>
			/// Retrieves an UltraNavigationBarActionButton from the collection based on the specified index.
			/// </summary>
			public UltraNavigationBarActionButton this[int index]
			{
				get
				{
					// initialize the actual members if necessary
					this.VerifyCollection();

					return this.visibleMembers[index];
				}
			}

			#endregion //Item (by index)

			#endregion //Base Class Overrides

			#region Methods

			#region Private Methods

			#region VerifyCollection
			private void VerifyCollection( )
			{
                if(null == this.visibleMembers)
                {
                    // The list is built once from the current items, skipping null and hidden
                    // buttons, and is kept until Reset or until the owner discards this instance.
                    int count = this.actionButtonsCollection.Count;

                    this.visibleMembers = new List<UltraNavigationBarActionButton>(count);

                    for (int i = 0; i < count; i++)
                    {
                        UltraNavigationBarActionButton item = this.actionButtonsCollection[i];

                        if (item != null && item.Visible)
                            this.visibleMembers.Add(item);
                    }
                }
			}
			#endregion //VerifyCollection

			#endregion//Private Methods

			#region Internal Methods

			#region Reset
			internal void Reset()
			{
				this.visibleMembers = null;
			}
			#endregion //Reset

			#region IndexOf
			internal int IndexOf(UltraNavigationBarActionButton actionButton)
			{
                // make sure the visible items have been calculated
                VerifyCollection();

                return this.visibleMembers.IndexOf(actionButton);
			}
			#endregion //IndexOf

			#endregion //Internal Methods

			#endregion //Methods

			#region Enumerator

			#region Nested Class

			private class VisibleActionButtonsEnumerator : System.Collections.IEnumerator
			{
				VisibleActionButtonsCollection collection;
				int position = -1;

				internal VisibleActionButtonsEnumerator(VisibleActionButtonsCollection collection)
				{
					this.collection = collection;
				}

				bool System.Collections.IEnumerator.MoveNext()
				{
					// Count rebuilds the visible list if it has been reset, so each step checks
					// against the current visible buttons.
					if (position < this.collection.Count - 1)
					{
						position = position + 1;
						return true;
					}
					else
					{
							return false;
					}
				}

				void System.Collections.IEnumerator.Reset()
				{
					position = -1;
				}

				object System.Collections.IEnumerator.Current
				{
					get
					{
						// Before the first MoveNext, and after Reset, Current is null rather than
						// throwing.
						if (this.position < 0)
						{
							return null;
						}
						return this.collection[this.position];
					}
				}
			}

			#endregion //Nested Class

			#endregion Enumerator
		}
		#endregion //UltraNavigationBarActionButtonsCollection

        #region Explicit Interface Implementations

		#region IList.Add
		int IList.Add(object value) 
		{
            UltraNavigationBarActionButton button = value as UltraNavigationBarActionButton;
			// A value that is not a button is reported the same way as null.
			if ( button == null )
				throw new ArgumentNullException("button");

			return this.AddHelper( button, true );
		}
		#endregion //IList.Add

		#region IList.Insert
		void IList.Insert( int index, object value )
		{
            UltraNavigationBarActionButton button = value as UltraNavigationBarActionButton;
            if (button == null)
                throw new ArgumentNullException("value");

            this.InsertHelper( index, button, true );
		}
		#endregion //IList.Insert

		#region IList.Remove
		void IList.Remove( object value )
		{
			UltraNavigationBarActionButton button = value as UltraNavigationBarActionButton;
            if (button == null)
                throw new ArgumentNullException("button");

			// The button's own Index picks the slot to remove.
			this.RemoveHelper( button.Index, true );
		}
		#endregion //IList.Remove

		#region IList [] Indexer

		object IList.this[int index]
		{
			get
			{
				return this.GetItem(index);
			}
			set
			{
                UltraNavigationBarActionButton button = value as UltraNavigationBarActionButton;

				// The old button is removed first so that the new one takes the same index. This
				// raises both ItemRemoved and ItemAdded.
				this.RemoveAt(index);
				this.InsertHelper( index, button, true );
			}
		}
		#endregion //IList [] Indexer

		#region IList.Clear
		void IList.Clear()
		{
			this.Clear();
		}
		#endregion //IList.Clear

		#region IList.RemoveAt
		void IList.RemoveAt(int index)
		{
			this.RemoveAt(index);
		}
		#endregion //IList.RemoveAt

		#region IList.Contains
		bool IList.Contains(object value)
		{
			return base.Contains(value);
		}
		#endregion //IList.Contains

		#endregion //Explicit Interface Implementations

		#region UltraNavigationBarActionButtonsCollection

		#region Public Methods

		#region Add
		/// <summary>
		/// Inserts the specified object into the collection.
		/// </summary>
        public int Add(UltraNavigationBarActionButton button)
		{
			return this.AddHelper( button, true );
		}

        /// <summary>
        /// Adds a new UltraNavigationBarActionButton with the specified key to the collection.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
		public UltraNavigationBarActionButton Add(string key)
		{
			UltraNavigationBarActionButton button = new UltraNavigationBarActionButton(key);

			// add the item to the collection but notify only once
			this.AddHelper( button, true );

			// return the item that was just added to the collection
			return button;
		}

		/// <summary>
		/// Adds all of the instances from the source array to this collection.
		/// </summary>
		/// <param name="buttons">Array of instances</param>
        public void AddRange(UltraNavigationBarActionButton[] buttons)
		{
			// iterate over the items in the array adding each one to the collection
			// individually
			for ( int i = 0; i < buttons.Length; i++ )
			{
				UltraNavigationBarActionButton button = buttons[i];

				// Each button is added without notification, and a single ItemAdded follows, even
				// when the array is empty.
				this.AddHelper( button, false );
			}

			// notify the parent once
			this.NotifyPropChange(NavigationBarPropertyIds.ItemAdded);
		}

		#endregion //Add

		#region Insert
		/// <summary>
		/// Inserts the specified object at the specified index.
		/// </summary>
        public void Insert(int index, UltraNavigationBarActionButton button)
		{
			this.InsertHelper(index, button, true);
		}
		#endregion //Insert

		#region Remove
		/// <summary>
		/// Removes the specified object from the collection.
		/// </summary>
        public void Remove(UltraNavigationBarActionButton value)
		{
			this.RemoveHelper(value.Index, true);
		}

		/// <summary>
		/// Removes the instance at the specified index.
		/// </summary>
		/// <param name="index">Index of the item to remove</param>
		public void RemoveAt(int index)
		{
            this.RemoveHelper(index, true);
		}
		#endregion //Remove

		#region Clear
		/// <summary>
		/// Removes all objects from this collection.
		/// </summary>
		public void Clear()
		{
            this.ClearHelper(true, false);
		}

        private void ClearHelper(bool notify, bool dispose)
        {
            // get the count so we can change notify when there's a list that's filling
            int count = this.Count;

            // remove each button by their index. Usually we would run the loop forward
            // but in this case, running the loop in reverse order will optimize the 
            // clear with no impact to the order in which they will be removed.
            for (int i = count - 1; i >= 0; i--)
            {
                UltraNavigationBarActionButton button = this[i];

                this.RemoveHelper(i, false);

                // A button is disposed only after it has been detached from this collection.
                if (dispose)
                    button.Dispose();
            }

            // make sure we have notified if we had a list of any size.
            if (notify && count > 0)
                this.NotifyPropChange(NavigationBarPropertyIds.CollectionCleared);
        }

		#endregion // Clear

		#region Reset
		/// <summary>
		/// This is mapped to Clear because it is the more appropritate method to call. This
		/// method is required by the ComponentEditor DialogBase implementation.
		/// </summary>
		public void Reset()
		{
			this.Clear();
		}
		#endregion Reset

		#endregion //Public Methods

		#region Protected Methods

		#region OnSubObjectPropChanged
		/// <summary>
		/// Called when a property on a subordinate object has changed.
		/// </summary>
		/// <param name="propChange">Details about the change.</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Changes to any contained button are passed up under the ActionButtons id, with the
			// original change attached.
			this.NotifyPropChange(NavigationBarPropertyIds.ActionButtons, propChange);
		}
		#endregion //OnSubObjectPropChanged

		#region OnDispose
		/// <summary>
		/// Called when the object is being disposed
		/// </summary>
		protected override void OnDispose()
		{
			base.OnDispose();

			// On dispose, the buttons are removed and disposed with no notifications, since the
			// owner is going away.
			this.ClearHelper(false, true);
		}
		#endregion //OnDispose

		#endregion //Protected Methods

		#region Internal Methods

        #region OnCollectionChanged
        internal void OnCollectionChanged()
        {
            // when the collection changes, increment the version number
            this.collectionVersion++;

            // prevent the version number from rolling-over to 0
            if (this.collectionVersion == Int32.MaxValue)
                this.collectionVersion = 0;

            // reset the visible members so they are recalculated next time they are enumerated
            this.ResetVisibleMembers();
        }
        #endregion //OnCollectionChanged

		#endregion //Internal Methods

		#endregion //UltraNavigationBarActionButtonsCollection
    }
}
