#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

#endregion // Using directives

namespace Infragistics.Win.UltraWinTree
{
	#region Base Class Override: NodeLevelOverridesCollection

	/// <summary>
	/// node level overrides collection
	/// </summary>
	// Make Serializable() attribute and ISerializable interface support on all serializable
	// classes for VB.NET to work with out of proc servers.
	//
	[ Serializable( ) ]
	[ ListBindable( BindableSupport.No ) ]
	public class NodeLevelOverridesCollection : SubObjectsCollectionBase, ISerializable, IList, ICollection, IEnumerable, IDeserializationCallback
	{	
		#region Private Vars

        /// <summary>
        /// Ten unless deserialization finds a larger saved count, which then raises it.
        /// </summary>
        private int initialCapacity = 10;
        private UltraTree treeControl;

		#endregion // Private Vars

		#region Constructors

		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="treeControl">The UltraTree</param>
		public NodeLevelOverridesCollection( UltraTree treeControl ) 
		{
			this.treeControl = treeControl;
		}

		#endregion // Constructors

		#region OnDispose

		/// <summary>
		/// Called when the object is disposed.
		/// </summary>
		protected override void OnDispose()
		{
			// Each override is unsubscribed before disposal so its disposal does not raise changes
			// through this collection.
			foreach ( Override subObj in this )
			{
				subObj.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				subObj.Dispose();
			}

			this.InternalClear();
		}

		#endregion // OnDispose

		#region IsReadOnly
		/// <summary>
		/// Returns whether the collection is read-only. Always false.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}
		#endregion // IsReadOnly

		#region Indexer

		/// <summary>
		/// Accessor
		/// </summary>
		public Override this[ int index ] 
		{
			// Reading never returns null: an index at or past the end, or an empty slot, gets a
			// new Override stored and returned, so reading can grow the collection.
			get 
			{
                if ( index >= this.Count )
                {
                    this[index] = new Override(treeControl);
                    return this[index];
                }

                Override doo = (Override)this.GetItem(index);

                if ( doo == null )
                {
                    this[index] = new Override(treeControl);
                    return this[index];
                }

				return doo;
			}
			// Assigning past the end pads with null slots; for Count 2 and index 5, slots 2 to 4
			// become null before the value goes in at 5.
			set 
			{
                // Pad the collection with empty slots up to the index.
                while (this.Count < index)
                {
                    List.Add(null);
                }

				if ( index < Count )
				{
                    // Empty slots are dropped directly; RemoveAt would read the slot through the
                    // indexer, which builds a new Override for it.
                    if (this.GetItem(index) == null)
                    {
                        this.InternalRemove(index);
                    }
                    else
                    {
                        this.RemoveAt(index);
                    }

				}

				// Subscribed before insertion so changes to the new override bubble up as
				// collection property changes.
				value.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				this.InternalInsert(index,value);

                this.NotifyPropChange(PropertyIds.NodeLevelOverrides, null);
			}
		}
		#endregion // Indexer

		#region InitialCapacity

		/// <summary>
		/// Returns the initial capacity of the collection.
		/// </summary>
		protected override int InitialCapacity
		{
			get
			{
				return this.initialCapacity;
			}
		}

		#endregion // InitialCapacity

		#region Add

		/// <summary>
		/// Adds a new Override to the end of the collection and returns it.
		/// </summary>
		/// <returns>Returns a new <see cref="Infragistics.Win.UltraWinTree.Override"/> added to the NodeLevelOverridesCollection</returns>
		/// <seealso cref="Infragistics.Win.UltraWinTree.Override"/>
		public Override Add()
		{
			Override newItem = new Override(this.treeControl);

			newItem.SubObjectPropChanged += this.SubObjectPropChangeHandler;
	
			this.InternalAdd(newItem);

			return newItem;
		}

		#endregion // Add

		#region ISerializable.GetObjectData

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Count is written first; each item is keyed by its index string.
			Utils.SerializeProperty( info, "Count", this.Count );

			// Reading through the indexer here turns any null slot into a new Override before
			// saving.
			for ( int i = 0; i < this.Count; i++ )
				Utils.SerializeProperty( info, i.ToString(), this[ i ] );

			this.SerializeTag( info );

			this.GetObjectData( info, context );
		}

		#endregion // ISerializable.GetObjectData
	
		#region Constructor (for deserialization)
		/// <summary>
		/// Constructor used during deserialization.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Serialization context.<p>Specifies the source and destination of a given serialized </p></param>
		protected NodeLevelOverridesCollection( SerializationInfo info, StreamingContext context ) 
		{
			// return an enumerator to the entries
			//
			SerializationInfoEnumerator e = info.GetEnumerator(); 

			// check each entry
			//
			while ( e.MoveNext() )            
			{
				SerializationEntry item = e.Current;
	 
				// Items are recognised by type, not by name, and appended in enumeration order, so
				// saved indexes are not used to place them.
				if ( item.ObjectType == typeof( Override ) || 
					item.ObjectType.IsSubclassOf( typeof( Override ) ) )
				{
					Override newItem = (Override)Utils.DeserializeProperty( item, typeof( Override ), null );
					if ( newItem != null )
						this.AddOverrideHelper( newItem );
				}
				else
				{
					switch ( item.Name )				
					{
						case "Count":
                            // The saved count only raises the initial capacity; it never trims the
                            // items that were read.
                            this.initialCapacity = Math.Max(this.initialCapacity, (int)Utils.DeserializeProperty(item, typeof(int), this.initialCapacity));
							break;
						default:
                            // Names other than Count and the tag are ignored.
                            if (string.Compare(item.Name, TagSerializationName, false, CultureInfo.InvariantCulture) == 0)
                                this.DeserializeTag(item);
							break;
					}
				}
			}		
		}
		#endregion // Constructor (for deserialization)
		
		#region AddOverrideHelper

		/// <summary>
		/// Subscribes before adding so the item's changes reach this collection from the start.
		/// </summary>
		private int AddOverrideHelper( Override overrideObj )
		{
			overrideObj.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			int newIndex = this.InternalAdd( overrideObj );
			return newIndex;
		}

		#endregion // AddOverrideHelper

		#region IsFixedSize

		/// <summary>
		/// Returns true if the collection is fixed size. Always false.
		/// </summary>
		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		#endregion // IsFixedSize

		#region RemoveAt

		/// <summary>
		/// Removes the Override at the specified index from the collection.
		/// </summary>
		/// <param name="index">Integer index specifying the item to be removed from the collection.</param>
		public void RemoveAt( int index )
		{
			// An index equal to Count passes this check; the indexer then creates a new Override
			// at that slot before removing it.
			if ( index > this.Count || index < 0 )
				throw new ArgumentException( Shared.SR.GetString("LE_ArgumentException_3") );
	
			Override item = this[ index ];

			this.InternalRemove( index );

			// Unsubscribed after removal so no change notice is lost while the item is still held.
			item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
		}

		#endregion // RemoveAt

		#region Clear

		/// <summary>
		/// Clears the contents of the collection
		/// </summary>
		public void Clear()
		{
			// Items are not unsubscribed or disposed here, unlike in OnDispose.
			this.InternalClear();
		}

		#endregion // Clear

		#region All

		/// <summary>
		/// Returns an array containing all the items in the collection. Setting this property is not supported.
		/// </summary>
		public override object[] All 
		{ 
			get 
			{ 
				return base.All;
			}
			set
			{
				throw new NotSupportedException();
			}

		}
		#endregion // All

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when the in one of our sub-objects properties have changed
		/// </summary>
		/// <param name="propChange"></param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{	
			this.NotifyPropChange( propChange.PropId, propChange );
		}
		#endregion // OnSubObjectPropChanged

			#region Range Extensions



		#region System.Collections.IList.Add

		/// <summary>
		/// Adds an instance of an object that derives from Infragistics.Win.UltraWinTree.Override to the end of this NodeLevelOverridesCollection.
		/// </summary>
		/// <param name="value">The Override to add to the collection. Cannot be null (Nothing in Visual Basic).</param>
		/// <returns>The index of the collection to which <paramref name="value"/> was added.</returns>
		public int Add(object value)
		{
			return ((IList)this).Add(value);
		}

		/// <summary>
		/// Explicit implementation of ICollection.Add.  Performs validation to ensure that the item being added inherits from Infragistics.Win.UltraWinTree.Override
		/// </summary>
		int IList.Add(object value)
		{
			if (value == null)
				throw new ArgumentException(Shared.SR.GetString("LE_ArgumentException_4"));

			Override item = value as Override;

			if (item == null)
				throw new ArgumentException(Shared.SR.GetString("LER_Exception_4", value.GetType().Name));

			// set the reference of the _Control to be this instance
			item.InitControl(this.treeControl);

			item.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			int index = this.InternalAdd( item );

			return index;
		}

		void IList.Insert(int index, object value)
		{
			if (value == null)
				throw new ArgumentException(Shared.SR.GetString("LE_ArgumentException_4"));

			Override item = value as Override;

			if (item == null)
				throw new ArgumentException(Shared.SR.GetString("LER_Exception_4", value.GetType().Name));

			// Unlike Add, the inserted item is not bound to this tree's control.
			item.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.InternalInsert( index, item );
		}

		/// <summary>
		///  Explicit implementation of ICollection.this.
		/// </summary>
		object IList.this[int index] 
		{ 
			// The IList view returns the stored slot as is, possibly null, and never creates an
			// override.
			get 
			{ 
				return this.GetItem( index ); 
			} 
			set
			{
				// Writing through IList is refused so every placement goes through the typed
				// indexer or Add and Insert.
				throw new NotSupportedException(Shared.SR.GetString("LE_NotSupportedException_6"));
			} 
		}
		#endregion

		#region System.Collections.IList.Remove

		/// <summary>
		/// Removes the specified member of the collection.
		/// </summary>
		/// <param name="value">The member to delete.</param>
		public void Remove(object value)
		{
			if (value == null)
				throw new ArgumentException(Shared.SR.GetString("LE_ArgumentException_7"));

			Override item = value as Override;

			if (item == null)
				throw new ArgumentException(Shared.SR.GetString("LER_Exception_3", value.GetType().Name));

			// Unsubscribed before removal; an item not in the collection just loses the handler.
			item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.InternalRemove( item );
		}

		#endregion

        #region ShouldSerialize

		internal bool ShouldSerialize()
		{
            for ( int i = 0; i < this.Count; i++ )
            {
				// Reading through the indexer fills empty slots with new overrides as a side
				// effect of the check.
				Override doo = this[i];
                if ( doo.ShouldSerialize() )
                    return true;
            }
            
			// The collection is saved when any override or the tag has data to save.
			if ( this.ShouldSerializeTag( ) )
                return true;
            
            return false;
		}

		#endregion

        #region InitControl
        /// <summary>
        /// Rebinds the collection and every override to a new tree, filling any empty slots along
        /// the way.
        /// </summary>
        internal void InitControl(UltraTree treeControl)
        {
            this.treeControl = treeControl;
            
            for (int i = 0; i < this.Count; i++)
                this[i].InitControl(treeControl);
        }
        #endregion // InitControl

		#endregion Range Extensions

        #region Level Extensions
        /// <summary>
        /// Copies the elements to the array.
        /// </summary>
		/// <param name="array">Array to contain the copied elements</param>
	    /// <param name="index">Starting index</param>
        public void CopyTo(Override[] array, int index)
        {
            base.CopyTo(array, index);
        }

        /// <summary>
		/// Adds an Override to the end of the collection.
		/// </summary>
		/// <param name="nodeLevelOverride"><see cref="Infragistics.Win.UltraWinTree.Override"/> to be added to the collection.</param>
		/// <returns>Returns the index at which the Override was added.</returns>
        public int Add(Override nodeLevelOverride)
        {
            return ((IList)this).Add(nodeLevelOverride);
        }

		/// <summary>
		/// Removes the specified <see cref="Infragistics.Win.UltraWinTree.Override"/> from the collection.
		/// </summary>
		/// <param name="nodeLevelOverride"><see cref="Infragistics.Win.UltraWinTree.Override"/> to be removed from the collection.</param>
		public void Remove(Override nodeLevelOverride)
        {
            Remove((object)nodeLevelOverride);
        }

		/// <summary>
		/// Inserts the <see cref="Infragistics.Win.UltraWinTree.Override"/> at the specified index.
		/// </summary>
		/// <param name="index">Zero-based index at which to insert.</param>
		/// <param name="nodeLevelOverride"><see cref="Infragistics.Win.UltraWinTree.Override"/> to be inserted.</param>
		public void Insert(int index, Override nodeLevelOverride)
		{
			((System.Collections.IList)this).Insert(index, nodeLevelOverride);
		}

		/// <summary>
		/// Returns the index of the specified member of the collection.
		/// </summary>
		/// <param name="nodeLevelOverride">A reference to the member in the collection for which an index is to be retrieved.</param>
		/// <returns>Returns the index of the Override object.</returns>
		public int IndexOf( Override nodeLevelOverride ) 
		{
			return base.IndexOf( nodeLevelOverride );
		}

		/// <summary>
		/// Returns a flag indicating whether the specified collection includes the specified member.
		/// </summary>
		/// <param name="nodeLevelOverride">The object for which the collection is to be searched.</param>
		/// <returns>Returns true if the specified member is found. Returns false is the member is not found.</returns>
		public bool Contains ( Override nodeLevelOverride )
		{
			return base.Contains( nodeLevelOverride );
		}

        /// <summary>
        /// Explicit implementation overload of &lt;Interface&gt;.Contains.
        /// </summary>
		/// <param name="value">Value to find</param>
		/// <returns>True if value is found otherwise false</returns>
		bool System.Collections.IList.Contains ( object value )
		{
			return base.Contains( value );
		}

		#endregion // Level Extensions

		#region DeserializationEvent
		void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(object sender)
		{
            // Handlers are not serialized, so they are reattached once the object graph is fully
            // rebuilt.
            foreach (Override subObj in this)
                subObj.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			this.OnDeserialization( sender );
		}

		/// <summary>
		/// Called during serialization so that derived classes can add their own data.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Serialization context.</param>
		[SecurityPermissionAttribute(SecurityAction.LinkDemand,SerializationFormatter=true)]
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
		}

		/// <summary>
		/// Notifies the object that deserialization is complete.
		/// </summary>
		/// <param name="sender">Deserialization sender.</param>
		protected virtual void OnDeserialization( object sender )
		{
		}
		#endregion // DeserializationEvent
	}

	#endregion // Base Class Override: NodeLevelOverridesCollection
}
