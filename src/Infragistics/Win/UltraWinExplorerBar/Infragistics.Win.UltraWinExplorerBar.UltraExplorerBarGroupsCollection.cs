using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;

namespace Infragistics.Win.UltraWinExplorerBar
{
	#region UltraExplorerBarGroupsCollection Class

	/// <summary>
	/// Collection of UltraExplorerBarGroup objects.
	/// </summary>
	[Serializable()]
	public class UltraExplorerBarGroupsCollection : KeyedSubObjectsCollectionBase, IList, ICollection, IEnumerable, System.Runtime.Serialization.ISerializable
	{
		#region Private Vars

        // Vars
        //
        private UltraExplorerBar explorerBar = null;
		private int initialCapacity = 10;
        private UltraExplorerBarGroupsCollection.GroupsCollectionUiaProviderStub groupsCollectionUiaProviderStub = null;


		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraExplorerBarGroupsCollection"/> class for the specified <see cref="UltraExplorerBar"/> control. 
		/// </summary>
		/// <param name="explorerBar">The <see cref="UltraExplorerBar"/> control that will own the collection.</param>
		public UltraExplorerBarGroupsCollection( UltraExplorerBar explorerBar )
		{
			// Save a ref to the associated explorer bar object.
			this.explorerBar = explorerBar;
			
		}

		/// <summary>
		/// Deserialization ctor
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected UltraExplorerBarGroupsCollection( SerializationInfo info, StreamingContext context )
		{
			// Group entries and the Count entry can come in any order; each group found is
			// appended in order of appearance. Count only raises the initial capacity, never below
			// the default of 10.
			SerializationInfoEnumerator enumerator = info.GetEnumerator( );
			while ( enumerator.MoveNext( ) )
			{
             	SerializationEntry entry = enumerator.Current;
				// check for the object type first
				if (entry.ObjectType == typeof(UltraExplorerBarGroup) || 
					entry.ObjectType.IsSubclassOf(typeof(UltraExplorerBarGroup)) ) 
				{
					// add it to the list
					UltraExplorerBarGroup group = (UltraExplorerBarGroup)Infragistics.Shared.Serialization.Utils.DeserializeProperty(
						entry, typeof(UltraExplorerBarGroup), null );

					// A group that fails to deserialize to null is skipped, so the collection may
					// end up with fewer groups than the saved Count.
					if (null != group)
						this.List.Add( group );
				}
				else
				{
					if ( entry.Name == "Count" )
						this.initialCapacity = Math.Max(this.initialCapacity, (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(int), this.initialCapacity));
					else if ( entry.Name == UltraExplorerBarGroupsCollection.TagSerializationName )
						this.DeserializeTag( entry );
				}
			}						
		}

		
		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void System.Runtime.Serialization.ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Count needs to be serialized first
			Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Count", this.Count );

			for (int i = 0; i < this.Count; i++)
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, i.ToString(), this[i] );

			this.SerializeTag( info );
			// Calls the protected virtual hook last so derived classes can add their own entries
			// after the groups and the tag.
			GetObjectData( info, context );
		}
		
		#endregion

		#region Base Class Overrides

		#region InitialCapacity

		/// <summary>
		/// Returns or sets the initial amount of storage
		/// that the collection should allocate for items
		/// added to the list.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		protected override int InitialCapacity
		{
			get { return this.initialCapacity; }
		}

		#endregion

		#region AllowDuplicateKeys

		/// <summary>
		/// Specifies whether or not the keys of the objects contained
		/// in this collection must be unique.
		/// </summary>
		public override bool AllowDuplicateKeys
		{
			get { return false; }
		}

		#endregion

		#region AllowEmptyKeys

		/// <summary>
		/// Specifies whether or not the keys of the objects contained
		/// in this collection can be null or empty strings.
		/// </summary>
		public override bool AllowEmptyKeys
		{
			get { return true; }
		}

		#endregion

		#endregion

		#region Properties

		#region ExplorerBar

		/// <summary>
		/// Returns the explorer bar object that this collection belongs to.
		/// </summary>
		public UltraExplorerBar ExplorerBar
		{
			get { return this.explorerBar; }
		}

		#endregion

		#region this[ int ]

		/// <summary>
		/// Indexer. Returns the group at the specified index.
		/// </summary>
		public UltraExplorerBarGroup this[int index]
		{
			get
			{
				return this.GetItem( index ) as UltraExplorerBarGroup;
			}
		}

		#endregion

		#region this[ string ]

		/// <summary>
		/// Indexer. Returns the group with the specified key.
		/// </summary>
		public UltraExplorerBarGroup this[string key]
		{
			get
			{
				return this.GetItem( key ) as UltraExplorerBarGroup;
			}
		}

		#endregion

		#region IsReadOnly

		/// <summary>
		/// Returns true if the collection is read-only.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return false; }
		}

		#endregion

		#endregion

		#region Methods

		#region Add

        /// <summary>
		/// Adds a new <see cref="UltraExplorerBarGroup"/> object to the end of the collection.
		/// </summary>
        /// <returns>The <see cref="UltraExplorerBarGroup"/> object that was added to the collection.</returns>
		/// <seealso cref="ExplorerBarGroupsCollection.AddRange"/>
		public UltraExplorerBarGroup Add()
		{
			return Add( string.Empty );
		}

		/// <summary>
		/// Adds the specified <see cref="UltraExplorerBarGroup"/> object to the end of the collection.
		/// </summary>
		/// <param name="group">The <see cref="UltraExplorerBarGroup"/> object to add to the collection.</param>
		/// <returns>The index of the <see cref="UltraExplorerBarGroup"/> object that was added to the collection or -1 if the group was not added.</returns>
		/// <seealso cref="ExplorerBarGroupsCollection.AddRange"/>
		public int Add( UltraExplorerBarGroup group )
		{
			if ( group == null )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_6" ) );

			return this.AddHelper( group );
		}

		/// <summary>
		/// Adds a new <see cref="UltraExplorerBarGroup"/> object with the specified key to the end of the collection.
		/// </summary>
		/// <param name="key">The key of the group to add to the collection.</param>
		/// <returns>The <see cref="UltraExplorerBarGroup"/> object that was added to the collection or null if the group was not added.</returns>
		/// <seealso cref="ExplorerBarGroupsCollection.AddRange"/>
		public UltraExplorerBarGroup Add( string key )
		{
			UltraExplorerBarGroup group = new UltraExplorerBarGroup(key);

			int index = this.AddHelper( group );

			if ( index > -1 )
				return group;
			else
				return null;
		}

		/// <summary>
		/// Adds a new <see cref="UltraExplorerBarGroup"/> object with the specified key and text to the end of the collection.
		/// </summary>
		/// <param name="key">The key of the group to add to the collection.</param>
		/// <param name="text">The text of the group to add to the collection.</param>
		/// <returns>The <see cref="UltraExplorerBarGroup"/> object that was added to the collection or null if the group was not added.</returns>
		/// <seealso cref="ExplorerBarGroupsCollection.AddRange"/>
		public UltraExplorerBarGroup Add( string key, string text )
		{
			UltraExplorerBarGroup group = new UltraExplorerBarGroup( key );
			group.Text = text;

			int index = this.AddHelper( group );

			if ( index > -1 )
				return group;
			else
				return null;
		}

		/// <summary>
		/// Adds an array of of <see cref="UltraExplorerBarGroup"/> objects to the end of the collection.
		/// </summary>
		/// <param name="groups">Array of <see cref="UltraExplorerBarGroup"/> objects that will be added to the collection.</param>
		/// <seealso cref="ExplorerBarGroupsCollection.Add"/> 
		public void AddRange(UltraExplorerBarGroup[] groups)
		{
			foreach( UltraExplorerBarGroup group in groups )
			{
				if ( group != null )
					this.AddHelper( group );
			}
		}

		#endregion

		#region Clear

		/// <summary>
		/// Clears the collection of all groups.
		/// </summary>
		public void Clear()
		{
			UltraExplorerBar expBar = this.ExplorerBar;

			// Go backwards through the tabs collection. The tab may be forced to remove
			// itself from the collection
			//
			for ( int i = this.Count - 1; i >= 0; i-- )
			{
				UltraExplorerBarGroup tab = this[i];

                if (expBar != null)
                {
                    // During initialisation or deserialisation the container control is only
                    // detached, not destroyed, so it can still be used once loading ends.
                    if ( !expBar.IsInitializing && !expBar.IsDeserializing )
                        tab.DestroyContainerControl();
                    else
                        tab.DetachContainerControl();
                }

				tab.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				this.InternalRemove(i);
			}

			// Clear raises no GroupRemoving or GroupRemoved events per group, only this cleared
			// notice. This line reads the field without the null check used above.
			explorerBar.OnGroupsCollectionCleared();

			// notify owner
			this.NotifyPropChange( PropertyIds.Groups );

		}

		#endregion

		#region CollapseAll



		/// <summary>
		/// Collapses all groups in the collection.
		/// </summary>
		/// <seealso cref="ExpandAll"/>
		public void CollapseAll()
		{
			// CollapseAll checks whether the style supports expandable groups, while ExpandAll
			// checks the explorer bar style only; the two conditions are not the same.
			if ( this.ExplorerBar != null && this.ExplorerBar.CurrentStyleSupportsExpandableGroups )
			{

				foreach ( UltraExplorerBarGroup group in this )
				{
					if ( group.Expanded )
						group.Expanded = false;
				}
			}
		}
		#endregion

		#region ExpandAll

		/// <summary>
		/// Expands all groups in the collection.
		/// </summary>
		/// <seealso cref="CollapseAll"/>
		public void ExpandAll()
		{
			if ( this.ExplorerBar != null && this.ExplorerBar.IsExplorerBarStyle)
			{
				foreach ( UltraExplorerBarGroup group in this )
				{
					if ( ! group.Expanded )
						group.Expanded = true;
				}
			}
		}
		#endregion

		#region GetEnumerator

		/// <summary>
		/// Returns a <see cref="UltraExplorerBarGroupsCollection.UltraExplorerBarGroupEnumerator"/> object that an be used to iterate through the objects in the collection.
		/// </summary>
		/// <returns>Typed enumerator</returns>
		public UltraExplorerBarGroupsCollection.UltraExplorerBarGroupEnumerator GetEnumerator()
		{
			return new UltraExplorerBarGroupsCollection.UltraExplorerBarGroupEnumerator( this );
		}

		#endregion

		#region Insert
		
		/// <summary>
		/// Inserts a new <see cref="UltraExplorerBarGroup"/> at the specified location in the collection.
		/// </summary>
		/// <param name="index">Specifies where the new group should be inserted.</param>
		public UltraExplorerBarGroup Insert( int index )
		{
            UltraExplorerBarGroup toReturn = new UltraExplorerBarGroup();
			index = this.InsertHelper( toReturn, index );
			// A result of -1 from InsertHelper means the Adding event was cancelled, so null is
			// returned instead of a group that is not in the list.
			if ( index > -1 )
				return toReturn;
			else
				return null;
		}

		/// <summary>
		/// Inserts a new <see cref="UltraExplorerBarGroup"/> with the specified key at the specified location in the collection.
		/// </summary>
		/// <param name="index">Specifies where the new tab should be inserted.</param>
		/// <param name="key">The key of the new group to insert.</param>
		public UltraExplorerBarGroup Insert( int index, string key )
		{
			UltraExplorerBarGroup toReturn = new UltraExplorerBarGroup(key);
			index = this.InsertHelper( toReturn, index );
			if ( index > -1 )
				return toReturn;
			else
				return null;
		}

		/// <summary>
		/// Inserts a new <see cref="UltraExplorerBarGroup"/> with the specified key and text at the specified location in the collection.
		/// </summary>
		/// <param name="index">Specifies where the new group should be inserted.</param>
		/// <param name="key">The key of the new group to insert.</param>
		/// <param name="text">The text of the new group to insert.</param>
		public UltraExplorerBarGroup Insert( int index, string key, string text )
		{
			UltraExplorerBarGroup toReturn = new UltraExplorerBarGroup(key);
			toReturn.Text = text;
			index = this.InsertHelper( toReturn, index );
			if ( index > -1 )
				return toReturn;
			else
				return null;
		}

		/// <summary>
		/// Inserts an existing <see cref="UltraExplorerBarGroup"/> into a specific location in the collection.
		/// </summary>
		/// <param name="index">Specifies where the new group should be inserted.</param>
		/// <param name="group">The <see cref="UltraExplorerBarGroup"/> object to inesrt into the collection.</param>
		public void Insert( int index, UltraExplorerBarGroup group )
		{
			if ( group == null )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_7" ) );

			this.InsertHelper( group, index );
		}

		#endregion

		#region Remove

		/// <summary>
		/// Removes a <see cref="UltraExplorerBarGroup"/> from the collection.
		/// </summary>
		/// <param name="group">The <see cref="UltraExplorerBarGroup"/> object to remove from the collection.</param>
		/// <seealso cref="ExplorerBarGroupsCollection.Remove(UltraExplorerBarGroup, bool)"/>
		/// <seealso cref="ExplorerBarGroupsCollection.RemoveAt(int)"/>
		/// <seealso cref="ExplorerBarGroupsCollection.RemoveAt(int, bool)"/>
		public void Remove( UltraExplorerBarGroup group )
		{
			this.Remove( group, true );
		}

		/// <summary>
		/// Removes a <see cref="UltraExplorerBarGroup"/> from the collection.
		/// </summary>
		/// <param name="group">The <see cref="UltraExplorerBarGroup"/> object to remove from the collection.</param>
		/// <param name="disposeContainer">If true, the underlying container control for the group will be disposed.</param>
		/// <seealso cref="ExplorerBarGroupsCollection.Remove(UltraExplorerBarGroup)"/>
		/// <seealso cref="ExplorerBarGroupsCollection.RemoveAt(int)"/>
		/// <seealso cref="ExplorerBarGroupsCollection.RemoveAt(int, bool)"/>
		public void Remove( UltraExplorerBarGroup group, bool disposeContainer )
		{
			if ( group == null )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_8" ) );


			this.RemoveHelper( group, disposeContainer );
		}

		/// <summary>
		/// Removes a <see cref="UltraExplorerBarGroup"/> from the collection.
		/// </summary>
		/// <param name="index">Index of UltraExplorerBarGroup to remove from the collection.</param>
		/// <seealso cref="ExplorerBarGroupsCollection.Remove(UltraExplorerBarGroup)"/>
		/// <seealso cref="ExplorerBarGroupsCollection.Remove(UltraExplorerBarGroup, bool)"/>
		/// <seealso cref="ExplorerBarGroupsCollection.RemoveAt(int, bool)"/>
		public void RemoveAt( int index )
		{
			this.RemoveAt( index, true );
		}

		/// <summary>
		/// Removes a <see cref="UltraExplorerBarGroup"/> from the collection. 
		/// </summary>
		/// <param name="index">Index of UltraExplorerBarGroup to remove from the collection.</param>
		/// <param name="disposeContainer">If true, the underlying container control for the group will be disposed.</param>
		/// <seealso cref="ExplorerBarGroupsCollection.Remove(UltraExplorerBarGroup)"/>
		/// <seealso cref="ExplorerBarGroupsCollection.Remove(UltraExplorerBarGroup, bool)"/>
		/// <seealso cref="ExplorerBarGroupsCollection.RemoveAt(int)"/>
		public void RemoveAt( int index, bool disposeContainer )
		{
			if ( index < 0 || index > ( this.Count - 1) )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_9" ) );

			UltraExplorerBarGroup group = GetItem(index) as UltraExplorerBarGroup;
			if (null == group)
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_10" ) );

			RemoveHelper( group, disposeContainer );
		}
		#endregion

		#region Sort

		/// <summary>
		/// Sorts the tabs by their text.
		/// </summary>
		public void Sort( SortOrder sortOrder )
		{
			// don't bother doing anything if no sorting is required.
			if ( sortOrder == SortOrder.None )
				return;

			// Sort(SortOrder.None) has already returned, so the comparer is only ever built for
			// Ascending or Descending.
			IComparer comparer = new DefaultSortComparer( sortOrder );
			this.Sort( comparer );
		}

		internal class DefaultSortComparer : IComparer
		{
			private SortOrder sortOrder = SortOrder.None;

			internal DefaultSortComparer( SortOrder sortOrder )
			{
				this.sortOrder = sortOrder;
			}

			#region IComparer Members

			int IComparer.Compare( object x, object y )
			{
				// if ascending or descending sorting is not specified 
				// we can just return 0 since the items are already
				// sorted.
				//
				if ( this.sortOrder == SortOrder.None )
					return 0;

				UltraExplorerBarGroup tab1 = x as UltraExplorerBarGroup;
				UltraExplorerBarGroup tab2 = y as UltraExplorerBarGroup;

				if ( tab1 == null || tab2 == null )
					return 0;

				string text1 = tab1.TextResolved;
				string text2 = tab2.TextResolved;

				// The comparison ignores case. In descending order the sign is flipped, so "apple"
				// vs "Banana" gives a negative value in ascending order and a positive one in
				// descending.
				int i = string.Compare( text1, text2, true );

				//  if the sorting was done in descending order we have to 
				// reverse the result of the compare function.
				//
				if ( this.sortOrder == SortOrder.Ascending )
					return i;
				else
					return i * -1;
			}

			#endregion
		}

		/// <summary>
		/// Sorts the tabs using the specified comparer object to compare objects
		/// during the sort.
		/// </summary>
		/// <param name="comparer"><see cref="IComparer"/> object that will be used to compare objects during the sort.</param>
		public void Sort( IComparer comparer )
		{
			if ( comparer == null )
				throw new ArgumentNullException( "comparer" );

			// The list is sorted in place before the display is brought up to date; a detached
			// collection is only reordered.
			this.List.Sort( comparer );

			if ( this.explorerBar != null )
			{
				// flag the bar as needing to reposition the groups. The reposition
				// will be performed the next time the bar is painted or layed out
				//
				this.explorerBar.VisibleGroupsManager.VisibleGroupsDirty = true;

				// call VerifyVisibleGroups since we need ensure that the
				// visible groups are in the correct order and the VisibleIndex
				// properties are valid.
				
				this.explorerBar.VisibleGroupsManager.VerifyVisibleGroups();
				
				// Also, we need to make sure that the groups are positioned correctly.
				//
				UIElement uiElement = this.explorerBar.UIElement;
				if ( uiElement != null )
				{
					// Child elements are marked dirty and verified at once, so the groups are
					// drawn in their new order without waiting for the next layout.
					uiElement.DirtyChildElements( false );
					uiElement.VerifyChildElements( true );
					this.explorerBar.Refresh();
				}
			}
		}

		#endregion

		#region Reposition

        /// <summary>
        /// Moves a group to a specific position in the collection.
        /// </summary>
        /// <param name="group">The group that should be moved.</param>
        /// <param name="index">The destination index where the specified group will be moved to.</param>
        public void Reposition(UltraExplorerBarGroup group, int index)
        {
            this.ChangeIndexOf(group, index);	
        }
		#endregion

		#endregion

		#region NonPublic Properties/Methods

		#region AddHelper

		// We need to fire the GroupAdding/GroupAdded events.
		//
		internal int AddHelper( UltraExplorerBarGroup group )
		{
            CancelableGroupEventArgs e = new CancelableGroupEventArgs(group, false);

            // GroupAdding runs before the group is stored so a handler can cancel; a cancelled add
            // returns -1 and nothing else changes. Repositioned groups raise no events. A null
            // group leaves the events out but then fails on InternalAdd or the event hookup below.
            if (this.ExplorerBar != null && group != null && !group.IsBeingRepositioned)
				this.ExplorerBar.FireEvent( UltraExplorerBarEventIds.GroupAdding, e );

			if ( !e.Cancel )
			{
				int newIndex = this.InternalAdd( group );

				// If we aren't adding the group, don't fire the event.
				//
                if (this.ExplorerBar != null && group != null && !group.IsBeingRepositioned)
					this.ExplorerBar.FireEvent( UltraExplorerBarEventIds.GroupAdded, new GroupEventArgs( group ) );

				// The handler is attached only after a successful add, so property changes of a
				// group are forwarded only while it is in the collection; RemoveHelper and Clear
				// detach it.
				group.SubObjectPropChanged += this.SubObjectPropChangeHandler;


				// notify owner
				this.NotifyPropChange( PropertyIds.Groups );

				return newIndex;
			}
			else
				return -1;

		}
		#endregion

		#region ChangeIndexOf

		internal void ChangeIndexOf( UltraExplorerBarGroup group, int newIndex )
		{
			// get the current index of the group in the collection
			int currentIndex = this.IndexOf( group );

			// make sure we got back a valid group being moved
			if ( group == null || currentIndex == -1 )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_46" ) );

			if ( newIndex < 0 )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_47" ) );

			// With a single group there is nowhere to move it and no change notification is
			// raised, even if newIndex is larger.
			if ( this.Count == 1 )
				return;
			
            if (currentIndex != newIndex)
            {
                // The group is removed before it is inserted, so newIndex counts positions in the
                // list without the group. Moving index 0 to 2 in A, B, C gives B, C, A. newIndex
                // may be at most Count - 1; the lower bound is checked above but the upper is left
                // to InternalInsert.
                this.InternalRemoveAt(currentIndex);
                this.InternalInsert(newIndex, group);
            }
				
			// notify owner
			this.NotifyPropChange( PropertyIds.Groups );

		}
		#endregion

		#region Initialize

		internal void Initialize( UltraExplorerBar explorerBar )
		{
			this.explorerBar = explorerBar;

			// iterate over the collections of groups which were
			// deserialized from memory or created from the 
			// default constructor (during serialization)
			//
			foreach ( UltraExplorerBarGroup group in this )
			{
				// Initialize the group, which will call Initialize on the
				// container collection and containing Group object.
				//
				group.Initialize( this );

				group.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			}
		}
		#endregion

        #region InsertHelper

        // We need to fire the GroupAdding/GroupAdded events.
        //
        internal int InsertHelper(UltraExplorerBarGroup group, int index)
        {
            CancelableGroupEventArgs e = new CancelableGroupEventArgs(group, false);

            if (this.ExplorerBar != null && group != null && !group.IsBeingRepositioned)
                this.ExplorerBar.FireEvent(UltraExplorerBarEventIds.GroupAdding, e);

            if (!e.Cancel)
            {
                this.InternalInsert(index, group);

                // If we aren't inserting the group, don't fire the event.
                //
                if (this.ExplorerBar != null && group != null && !group.IsBeingRepositioned)
                    this.ExplorerBar.FireEvent(UltraExplorerBarEventIds.GroupAdded, new GroupEventArgs(group));

                group.SubObjectPropChanged += this.SubObjectPropChangeHandler;


                // notify owner
                this.NotifyPropChange(PropertyIds.Groups);

                // InsertHelper returns the requested index itself, not the one InternalInsert may
                // end up using.
                return index;
            }
            else
                return -1;

        }
        #endregion

        #region InternalReorder

        internal bool InternalReorder( int[] newPositions, bool updateDisplay )
		{
			// A length that does not match the count is refused with false and nothing changes.
			if ( newPositions.Length != this.Count )
				return false;

			// see if any of the new positions differs from the current one
			bool reorder = false;

			for ( int i = 0; i < newPositions.Length; i++ )
				if ( newPositions[i] != i )
				{
					reorder = true;
					break;
				}

			// if there is nothing to do because the new positions are 
			// the exactly the same as the current positions, return true
			if ( !reorder )
				return true;
			
			ArrayList groups = new ArrayList( this.Count );

			int cnt = this.Count;

			// Remove all groups
			//
			do 
			{
				// Always takes index 0 because each removal shifts the rest down; after cnt
				// passes, groups holds every group in its old order.
				groups.Add( this[0] );
				this.InternalRemoveAt(0);
				cnt--;
			}
			while ( cnt > 0 ); 

			
			// Add back in new order.
			//
			for ( int i = 0; i < newPositions.Length; i++ )
				this.InternalAdd( (UltraExplorerBarGroup)groups[newPositions[i]] );


			// The display update dereferences ExplorerBar and its UIElement without a null check,
			// so callers pass true only when the collection is attached to a control with an
			// element.
			if ( updateDisplay )
			{
				// flag the group positions as needing to "update".
				//
				this.ExplorerBar.VisibleGroupsManager.GroupPositionsDirty = true;

				this.ExplorerBar.VisibleGroupsManager.VisibleGroupsDirty = true;

				// Dirty the child elements.
				//
				this.ExplorerBar.UIElement.DirtyChildElements( true );
			}
			return true;
		}
		#endregion

		#region RemoveHelper

		internal void RemoveHelper( UltraExplorerBarGroup group )
		{
			this.RemoveHelper( group, true );
		}

		// We need to fire the GroupRemoving/GroupRemoved events.
		//
		internal void RemoveHelper( UltraExplorerBarGroup group, bool destroyContainer )
		{
			// Index and selection are read before removal because the group no longer has a place
			// in the collection afterwards; tabIndex picks the group to select next.
			int tabIndex = group.Index;
			bool removingSelectedGroup = group.Selected;

			// Fire GroupRemoving event
			//
			CancelableGroupEventArgs e = new CancelableGroupEventArgs(group, false);

            // Group is dereferenced above, so this null check never guards anything. Groups being
            // repositioned skip the Removing and Removed events because they leave and come back
            // within one move.
            if (group != null && !group.IsBeingRepositioned)
				this.ExplorerBar.FireEvent( UltraExplorerBarEventIds.GroupRemoving, e );

			if ( !e.Cancel ) 
			{
				// Don't bother destroying the container if we are in drag operation since it gets
				// removed from the collections during the drag operation.
				bool dragged = false;
				// A group being dragged keeps its container control, since the drag removes and
				// re-adds it between collections.
				if ( null != this.ExplorerBar && this.ExplorerBar.IsGroupDragging )
					dragged = this.ExplorerBar.GroupDragDropInfo.DragGroup == group;

				if ( destroyContainer && !dragged )
					group.DestroyContainerControl();

				this.InternalRemove( group );

				if (group.Active )
					group.Active = false;

				if ( this.ExplorerBar.SelectedGroup == group )
					this.ExplorerBar.InternalClearSelectedGroup();

				// If we aren't removing the group, don't fire the event.
				//
                if (group != null && !group.IsBeingRepositioned)
					this.ExplorerBar.FireEvent( UltraExplorerBarEventIds.GroupRemoved, new GroupEventArgs(group) );

				// This runs after GroupRemoved, so a handler for that event still sees the removed
				// group as the active one.
				if ( this.explorerBar.ActiveGroup == group && !group.IsBeingRepositioned )
					this.explorerBar.ActiveGroup = null;

				// unhook from event
				group.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				// notify owner
				this.NotifyPropChange( PropertyIds.Groups );

				// During drag and drop we don't want to change selection. If we were to change 
				// selection after an item got dropped on this bar, it would get selected for
				// which we don't want to do.
				//
				if ( removingSelectedGroup && ! this.ExplorerBar.isInDragOperation )
				{
					if ( this.ExplorerBar.IsListbarStyle || this.ExplorerBar.IsToolboxStyle )
					{
						if ( this.Count > 0 )
						{
							this.ExplorerBar.VisibleGroupsManager.VisibleGroupsDirty = true;

							// Select the group at tabIndex - 1.
							// 
							if ( tabIndex > 0 )
								this.ExplorerBar.SelectedGroup = this[ tabIndex - 1 ];
							else
								this.ExplorerBar.SelectedGroup = this[ 0 ];

							if ( null != this.ExplorerBar.SelectedGroup )
							{
								// Make sure the items of the newly selected group get verified.
								//
								this.ExplorerBar.SelectedGroup.VisibleItemsManager.VisibleItemsDirty = true;
							}
						}
						else						
							this.explorerBar.InternalSetSelectedGroup( null );
					}
				}
			}
		}
		#endregion

        #region DirtyCachedHeaderHeights

        internal void DirtyCachedHeaderHeights()
        {
            for (int i = 0; i < this.Count; i++)
            {
                this[i].DirtyCachedHeaderHeight();
            }
        }
        #endregion

        #region OnSubObjectPropChanged
		protected override void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			this.NotifyPropChange( PropertyIds.Groups, propChangeInfo );
		}

        #endregion

        #region GetObjectData
        /// <summary>
		/// Populates a serialization information object with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> to populate with data. </param>
		/// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
		}
		#endregion

		#endregion

		#region Interface Implementations

		#region IList Add

		int IList.Add( object value )
		{
			if ( value == null )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_6" ) );

			UltraExplorerBarGroup group = value as UltraExplorerBarGroup;

			if ( group == null )
				throw new ArgumentException( SR.GetString( "LER_Exception_1", value.GetType().Name ) );

			return this.Add( group );
		}

		#endregion

		#region Insert

		void IList.Insert( int index, object value )
		{
			if ( value == null )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_7" ) );

			UltraExplorerBarGroup group = value as UltraExplorerBarGroup;

			if ( group == null )
				throw new ArgumentException( SR.GetString( "LER_Exception_2", value.GetType().Name ) );

			this.InsertHelper( group, index );
		}

		#endregion

		#region IsFixedSize
	
		bool IList.IsFixedSize
		{
			get { return false; }
		}

		#endregion

		#region Remove
	
		void IList.Remove( object value )
		{
			if ( value == null )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_8" ) );

			UltraExplorerBarGroup group = value as UltraExplorerBarGroup;

			if ( group == null )
				throw new ArgumentException( SR.GetString( "LER_Exception_3", value.GetType().Name ));

			this.Remove( group );
		}

		#endregion

		#region Item
	
		object IList.this[int index]
		{
			get
			{
				return this.GetItem( index );
			}
			set
			{
				throw new NotSupportedException( SR.GetString( "LE_V2_Exception_11" ) );
			}
		}
		
		#endregion

		/// <summary>
		/// Gets a Windows Forms automation provider for this collection
        /// </summary>
        /// <returns></returns>
		internal UltraExplorerBarGroupsCollection.GroupsCollectionUiaProviderStub GetUiaProviderStub()
		{
			return this.GetUiaProviderStub(true);
		}

		/// <summary>
		/// Gets a Windows Forms automation provider for this collection
		/// </summary>
        /// <returns></returns>
        internal UltraExplorerBarGroupsCollection.GroupsCollectionUiaProviderStub GetUiaProviderStub(bool createIfNeeded)
        {
            if (this.groupsCollectionUiaProviderStub == null && createIfNeeded)
            {
                this.groupsCollectionUiaProviderStub = new UltraExplorerBarGroupsCollection.GroupsCollectionUiaProviderStub(this);
            }
            return this.groupsCollectionUiaProviderStub;
        }

		bool IList.Contains(object value)
		{
			return this.Contains(value);
		}

		#region UltraExplorerBarGroupEnumerator
		/// <summary>
		/// Enumerator class which can be used to enumerate objects in a <see cref="UltraExplorerBarGroupsCollection"/> object.
		/// </summary>
		public class UltraExplorerBarGroupEnumerator : DisposableObjectEnumeratorBase
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="UltraExplorerBarGroupsCollection.UltraExplorerBarGroupEnumerator"/> class for the specified <see cref="UltraExplorerBarGroupsCollection"/> object.
			/// </summary>
			/// <param name="groups">The <see cref="UltraExplorerBarGroupsCollection"/> object that can be enumerated.</param>
			public UltraExplorerBarGroupEnumerator( UltraExplorerBarGroupsCollection groups ) : base( groups ) { }

			/// <summary>
			/// Returns the current <see cref="UltraExplorerBarGroup"/> object in the collection.
			/// </summary>
			public UltraExplorerBarGroup Current
			{
				get { return (UltraExplorerBarGroup)((IEnumerator) this).Current; }
			}
		}
        #endregion //UltraExplorerBarGroupEnumerator

        #region UltraExplorerBarGroupsCollection.GroupsCollectionUiaProviderStub class
		internal class GroupsCollectionUiaProviderStub : FragmentUIAProviderStub
		{
			internal GroupsCollectionUiaProviderStub(UltraExplorerBarGroupsCollection groups)
				: base(groups)
			{
			}

			public UltraExplorerBarGroupsCollection Groups
			{
				get { return this.Context as UltraExplorerBarGroupsCollection; }
			}

			private UltraExplorerBarGroup GetRelatedVisibleGroup( UltraExplorerBarGroup startingGroup, bool forward )
			{
				UltraExplorerBarGroup group = null;

				// With no starting group the search starts from a sentinel just outside the list:
				// -1 going forward, Count going back. The first step then lands on index 0 or
				// Count - 1.
				int startIndex = startingGroup!=null ? startingGroup.Index : forward ? -1 : this.Groups.Count;

				int delta = forward ? 1 : -1;

				int currentIndex = startIndex + delta;

				// Find the next visible group in the given direction
				while (currentIndex >= 0 && currentIndex < this.Groups.Count)
				{
					group = this.Groups[currentIndex];

					if (group.VisibleResolved)
						break;

					currentIndex += delta;
				}

				// The loop can end on a hidden group when it runs off the end, so visibility is
				// checked again before the group is returned.
				if (group != null && group.VisibleResolved)
					return group;

				return null;

			}

			#region FragmentUIAProviderStub overrides

			#region IsDelegatingProvider

			public override bool IsDelegatingProvider
			{
				get { return true; }
			}
			#endregion //IsDelegatingProvider


			#region GetBoundingRectangle

			public override Rectangle GetBoundingRectangle()
			{
				return Rectangle.Empty;
			}
			#endregion //GetBoundingRectangle


			#region GetControlType

			public override ControlType GetControlType()
			{
				return ControlType.List;
			}
			#endregion //GetControlType


			#region GetFirstChild

			public override IRawElementProviderFragment GetFirstChild()
			{
				if (this.Groups.Count == 0)
					return null;

				UltraExplorerBarGroup firstGroup = this.GetRelatedVisibleGroup(null, true);

                // Find the First visible child
                //
                
				if (firstGroup!=null)
					return firstGroup.GetUiaProviderStub().Provider;

				
				return null;
			}
			#endregion //GetFirstChild


			#region GetLastChild

			public override IRawElementProviderFragment GetLastChild()
			{
				if (this.Groups.Count == 0)
					return null;

                UltraExplorerBarGroup lastGroup = this.GetRelatedVisibleGroup(null, false);

                // Find the Last visible child
                //
                
				if (lastGroup != null)
					return lastGroup.GetUiaProviderStub().Provider;

				
				return null;
			}
			#endregion //GetLastChild


			#region GetFragmentRoot

			public override IRawElementProviderFragmentRoot GetFragmentRoot()
			{
				UltraExplorerBar explorerBar = this.Groups.ExplorerBar;
				if (explorerBar == null)
					return null;

				return (System.Windows.Automation.Provider.IRawElementProviderFragmentRoot)explorerBar.UIAutomationProvider;
			}
			#endregion //GetFragmentRoot


			#region GetIsEnabled

			protected override bool GetIsEnabled()
			{
				return true;
			}
			#endregion //GetIsEnabled


			#region GetIsKeyboardFocusable

			protected override bool GetIsKeyboardFocusable()
			{
				return true;
			}
			#endregion //GetIsKeyboardFocusable


			#region GetMarshallingControl

			protected override Control GetMarshallingControl()
			{
				return this.Groups.ExplorerBar;
			}
			#endregion //GetMarshallingControl

			#region GetParent

			public override IRawElementProviderFragment GetParent()
			{
				UltraExplorerBar explorerBar = this.Groups.ExplorerBar;
				if (explorerBar != null)
					return explorerBar.UIAutomationProvider;

				return null;
			}
			#endregion //GetParent

			#region NavigateChildren
			public override IRawElementProviderFragment NavigateChildren(FragmentUIAProviderStub childStub, bool forward)
			{
				UltraExplorerBarGroup.GroupUiaProviderStub groupProvider = childStub as UltraExplorerBarGroup.GroupUiaProviderStub;

				if (groupProvider != null)
				{
					UltraExplorerBarGroup startGroup = groupProvider.Group;

					UltraExplorerBarGroup group = this.GetRelatedVisibleGroup(startGroup, forward);

					if (group != null)
						return group.GetUiaProviderStub().Provider;

					return null;
				}

				// Children that are not group stubs are left to the base navigation.
				return base.NavigateChildren(childStub, forward);
			}
			#endregion //NavigateChildren

			#endregion //FragmentUIAProviderStub overrides
		}
		#endregion //UltraExplorerBarGroupsCollection.GroupsCollectionUiaProviderStub class
		#endregion Interface Implementations
	}
	#endregion UltraExplorerBarGroupsCollection Class
}

namespace Infragistics.Win.UltraWinExplorerBar
{
	#region NavigationPaneCollapsedGroupAreaUIElement
	/// <summary>
	/// The class responsible for providing the area used for the Navigation Pane Groups in the collaped mode
	/// </summary>
	public class NavigationPaneCollapsedGroupAreaUIElement : UltraExplorerBarGroupHeaderUIElement, IToolTipItem
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="NavigationPaneCollapsedGroupAreaUIElement"/>
		/// </summary>
		/// <param name="parent"></param>
		public NavigationPaneCollapsedGroupAreaUIElement( GroupUIElement parent )
			: base( parent )
		{
		}

		#endregion Constructor

		#region IsNavigationPaneHeader
		// This element is not the navigation pane header.
		protected internal override bool IsNavigationPaneHeader
		{
			get { return false; }
		}
		#endregion //IsNavigationPaneHeader

		#region OnClick

		/// <summary>
		/// Used for handling of the click event
		/// </summary>
		protected internal override void OnClick(  )
		{
			try
			{
				UltraExplorerBar ultraExplorerBar = this.ExplorerBar;

				if ( null != ultraExplorerBar )
				{
					// Start from the element rect; for a left-to-right explorer bar the flyout
					// is placed at the right edge of the control element, otherwise it is
					// placed to the left of this element.
					Rectangle rect = this.Rect;
					Point position = rect.Location;
					// Left to right, the fly-out opens at the right edge of the whole control.
					// Right to left, it opens at this element's left edge minus the fly-out width;
					// at X = 300 with a width of 200 it is placed at X = 100.
					if ( !RightToLeftResolved )
					{
						rect = this.ControlElement.Rect;
						position.X = rect.Right;
                        
					}
					else
					{						
						Size flyoutSize = ultraExplorerBar.NavigationPaneFlyoutSizeResolved;
						position.X = position.X - flyoutSize.Width;
					}

					ultraExplorerBar.NavigationPaneExpansionManager.ShowNavigationPaneFlyout( position, true );
				}
			}
			finally
			{
				// The base click handling runs even when the fly-out call throws.
				base.OnClick();
			}

		}
		#endregion OnClick

		#region PositionChildElements

		/// <summary>
		/// Used for positioning the elements that are used in this element
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection childElements = this.ChildElements;
			// The existing children are taken into a local and the collection is reset so the text
			// element can be reused from the old list and added back; any old child not added
			// again is dropped.
			this.childElementsCollection = null;

			// Get the UltraExplorerBarGroup object.
			//================================================================
			UltraExplorerBar ultraExplorerBar = this.ExplorerBar;
			UltraExplorerBarGroup group = this.Group;
			if ( null == group )
				return;

			// get the area available to position the elements
			Rectangle r = this.RectInsideButtonBorders;


			// Resolve the object's Appearance.
			//================================================================
			AppearanceData appDataHeader = new AppearanceData( );
			AppearancePropFlags flags = AppearancePropFlags.TextHAlign
							|  AppearancePropFlags.TextVAlign
							|  AppearancePropFlags.ImageHAlign
							|  AppearancePropFlags.ImageVAlign
							|  AppearancePropFlags.Image;

			// Resolve the TextAppearance.
			//================================================================
			this.InitAppearance( ref appDataHeader, ref flags );


			string text = group.SettingsResolved.NavigationPaneCollapsedGroupAreaText;

			// Check to see if there is a text element already.
			TextUIElement textElem = UIElement.ExtractExistingElement(childElements, typeof(TextUIElement), true) as TextUIElement;

			if (textElem == null)
				textElem = new TextUIElement(this, text);
			else
				textElem.Text = text;
			
            // The text is a single line and is drawn vertically, centred in the narrow collapsed
            // area.
            textElem.MultiLine = false;
            textElem.Vertical = true;
            textElem.Rotated = true;
            textElem.TextHAlign = HAlign.Center;
            textElem.TextVAlign = VAlign.Middle;

			textElem.Rect = r;

			// Add the TextUIElement to child elements collection.
			//================================================================
			this.ChildElements.Add(textElem);
		}
		#endregion PositionChildElements	
    
		#region InitAppearance

		/// <summary>
		/// Resolves the appearance for this element
		/// </summary>
		/// <param name="appearance">AppearanceData that serves as the result for this operation</param>
		/// <param name="requestedProps">The requested props to resolve</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraExplorerBarGroup group = this.Group;

			if ( null == group )
				return;

			group.ResolveNavigationPaneCollapsedGroupAreaAppearance( ref appearance, ref requestedProps, this.State );
		}
		#endregion InitAppearance

		#region UIRole

		/// <summary>
		/// (read-only) Returns the UIRole for this element
		/// </summary>
		public override UIRole UIRole
		{
			get
			{
				return StyleUtils.GetRole( this.ExplorerBar, StyleUtils.Role.NavigationPaneCollapsedGroupArea );
			}
		}
		#endregion UIRole

		#region DrawsFocusRect

		/// <summary>
		/// (read-only) Returns true if the element wants to be drawn focused when it has to
		/// </summary>
		protected override bool DrawsFocusRect
		{
			get
			{
				return false;
			}
		}
		#endregion DrawsFocusRect

		#region State

		/// <summary>
		/// (read-only) Returns the current state of the element
		/// </summary>
		public RoleState State
		{
			get
			{
				RoleState state = RoleState.Normal;

				UltraExplorerBar expBar = this.ExplorerBar;

				// Selected takes priority: while the fly-out is shown the hot-tracked and pressed
				// states are left out.
				bool isReadyForUserInteraction = expBar != null ? expBar.NavigationPaneExpansionManager.IsFlyoutVisible : false;

				// Add the selected state if the flyout is currently shown.
				bool isSelected = isReadyForUserInteraction;

				if ( isSelected )
					state |= RoleState.Selected;

				// If the cursor is on the button and nothing is currently selected,
				// set the state to "HotTracked".
				if ( !isSelected && this.IsHotTracked )
					state |= RoleState.HotTracked;

				// If the mouse button is depressed and nothing is currently selected
				// set the state to pressed.
				if ( !isSelected && this.IsPressed )
					state |= RoleState.Pressed;

				return state;
			}
		}
		#endregion State

		#region ShouldActivateGroupOnMouseDown

		/// <summary>
		/// Indicates whether to activate the group on mouse down.
		/// </summary>
		protected override bool ShouldActivateGroupOnMouseDown
		{
			get { return false; }
		}
		#endregion //ShouldActivateGroupOnMouseDown

        #region IToolTipItem

		ToolTipInfo IToolTipItem.GetToolTipInfo( Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfo )
		{
			UltraExplorerBar explorerBar = this.ExplorerBar;

			// don't show our tooltip if the ExplorerBar does not exist or
			// the flyout is already visible
			if ( null == explorerBar || explorerBar.NavigationPaneExpansionManager.IsFlyoutVisible)
				return toolTipInfo;

			toolTipInfo.ToolTipText = SR.GetString( "NavigationPaneCollapsedGroupArea_ToolTipText" );
			Point cursorLocation = Control.MousePosition;
			Size cursorSize = SystemInformation.CursorSize;
			// The tooltip is placed one cursor height below the mouse pointer so the cursor does
			// not cover it.
			cursorLocation.Offset( 0, cursorSize.Height );
			toolTipInfo.Location = cursorLocation;

			return toolTipInfo;
        }

		#endregion //IToolTipItem

		#region ExplorerBar

		/// <summary>
		/// Returns the associated ExplorerBar
		/// </summary>
		public override UltraExplorerBar ExplorerBar
		{
			get
			{
				return this.ControlElement.UltraControl as UltraExplorerBar;
			}
		}
		#endregion //ExplorerBar

		#region CreateUIAutomationProvider

		protected override IRawElementProviderFragment CreateUIAutomationProvider()
		{
			// First try to get the stub for our container element, because
			// it has the logic to return only the navigation pane group area
			UltraExplorerBar.UltraExplorerBarUIAProviderStub stub = UIAutomation.Utilities.GetStub(this.ExplorerBar.UIAutomationProvider) as UltraExplorerBar.UltraExplorerBarUIAProviderStub;
			if (null != stub)
				return stub.GetNavigationPaneCollapsedGroupAreaUiaProviderStub().Provider;

			// Otherwise use the base class's UIA provider
			return base.CreateUIAutomationProvider();
		}
		#endregion //CreateUIAutomationProvider

		#region UIAutomationProvider

		/// <summary>
		/// (read-only) Returns the UIA provider for this element. This override always tries to return the UIA stub for this element
		/// </summary>
		public override IRawElementProviderFragment UIAutomationProvider
		{
			get
			{
				// A provider is built again on every read; reuse depends on the explorer bar stub,
				// which hands out the same collapsed-area stub.
				return this.CreateUIAutomationProvider();
			}
		}
		#endregion //UIAutomationProvider

		#region IsUiaElement

		/// <summary>
		/// This property is used by the Infragistics.Win.UIAutomation.UIElementsWalker class. 
		/// An instance of this class is used for walking the tree of elements of a control.
		/// When an element is retrieved from the tree, its IsUiaElement property is checked to determine if it is a “UIA Element”. 
		/// UIA elements are the elements in the tree for which UltraUIAutomation object will create UIA Providers; other elements will “ride” on these providers.
		/// </summary>
		public override bool IsUiaElement
		{
			get
			{
				return this.ExplorerBar.IsOutlookNavigationPaneStyle;
			}
		}
		#endregion //IsUiaElement
	}
	#endregion NavigationPaneCollapsedGroupAreaUIElement
}
