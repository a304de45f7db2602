/*
 * Holds a tab's groups by index and key. Every insert rejects a null group or one already in a
 * collection and validates the key. It then hooks the group's change event, inserts it and tells
 * the group it was added, and removals unhook the group before removing it. Changes raised by
 * groups are re-raised as a Groups change of the collection. Serialization writes a count, each
 * group under its index and the tag. Deserialization reads the groups back but hooks and attaches
 * them only in OnDeserialization.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The groups of a <see cref="RibbonTab"/>, in the order they are shown on the tab.
	/// </summary>
	[Serializable()]
	public class RibbonGroupCollection : KeyedSubObjectsCollectionBase, ISerializable, IDeserializationCallback
	{
		private RibbonTab tab;
		/// <summary>
		/// Starts at 3, and deserialization raises it to the saved count.
		/// </summary>
		private int initialCapacity = 3;

		internal RibbonGroupCollection( RibbonTab tab )
		{
			this.tab = tab;
		}

		/// <summary>
		/// Reads the groups saved by <see cref="GetObjectData"/>; they are attached to the collection in
		/// <see cref="IDeserializationCallback.OnDeserialization"/>.
		/// </summary>
		protected RibbonGroupCollection( SerializationInfo info, StreamingContext context )
		{
			// Groups are recognised by the type of the value, not by entry name, and are appended
			// in enumeration order. Their events are hooked later, in OnDeserialization.
			foreach ( SerializationEntry entry in info )
			{
				if ( entry.Value is RibbonGroup )
				{
					RibbonGroup group = (RibbonGroup)Utils.DeserializeProperty( entry, typeof( RibbonGroup ), null );
					if ( group != null )
						this.List.Add( group );
				}
				else if ( entry.Name == "Count" )
					this.initialCapacity = Math.Max( this.initialCapacity, (int)Utils.DeserializeProperty( entry, typeof( int ), this.initialCapacity ) );
				else if ( entry.Name == TagSerializationName )
					this.DeserializeTag( entry );
			}
		}

		/// <summary>
		/// The tab the groups are on.
		/// </summary>
		public RibbonTab Tab
		{
			get { return this.tab; }
		}

		public RibbonGroup this[ int index ]
		{
			get { return (RibbonGroup)this.GetItem( index ); }
		}

		public RibbonGroup this[ string key ]
		{
			get { return (RibbonGroup)this.GetItem( key ); }
		}

		public override bool IsReadOnly
		{
			get { return false; }
		}

		public override bool AllowEmptyKeys
		{
			get { return false; }
		}

		protected override int InitialCapacity
		{
			get { return this.initialCapacity; }
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		protected internal override bool PreventSerialization
		{
			// An empty collection is not serialized at all.
			get { return this.Count == 0; }
		}

		/// <summary>
		/// Adds a new group with the key as its caption.
		/// </summary>
		public RibbonGroup Add( string key )
		{
			// The key doubles as the caption.
			return this.Add( key, key );
		}

		public RibbonGroup Add( string key, string caption )
		{
			RibbonGroup group = new RibbonGroup( key, caption );
			this.Add( group );
			return group;
		}

		public int Add( RibbonGroup group )
		{
			// Appends at the end and returns the former Count as the new index, so for 2 existing
			// groups it returns 2.
			return this.Insert( this.Count, group );
		}

		public void AddRange( RibbonGroup[] groups )
		{
			if ( groups == null )
				throw new ArgumentNullException( "groups" );

			// Each group is inserted without its own notification, and one Groups notification is
			// raised at the end. If a group throws midway, the earlier groups stay added and that
			// notification is not raised.
			foreach ( RibbonGroup group in groups )
				this.InsertHelper( this.Count, group, false );

			this.NotifyPropChange( PropertyIds.Groups );
		}

		public int Insert( int index, RibbonGroup group )
		{
			this.InsertHelper( index, group, true );
			// Returns the index passed in, not one looked up after inserting.
			return index;
		}

		public void Clear()
		{
			if ( this.Count == 0 )
				return;

			// The groups are copied out before clearing so each one can still get its removal
			// calls afterwards.
			RibbonGroup[] groups = (RibbonGroup[])this.All;

			// Unhooking first stops the removal calls from being forwarded as group changes.
			foreach ( RibbonGroup group in groups )
				group.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.InternalClear();

			foreach ( RibbonGroup group in groups )
				this.OnRemoved( group );

			this.NotifyPropChange( PropertyIds.Groups );
		}

		public void Remove( RibbonGroup group )
		{
			this.RemoveAt( this.IndexOf( group ) );
		}

		public void Remove( string key )
		{
			this.RemoveAt( this.IndexOf( key ) );
		}

		public void RemoveAt( int index )
		{
			// The group is read before removal so it can be unhooked and told it was removed.
			RibbonGroup group = this[ index ];

			group.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.InternalRemoveAt( index );
			this.OnRemoved( group );

			this.NotifyPropChange( PropertyIds.Groups );
		}

		/// <summary>
		/// Orders the groups with the comparer (the tab sorts merged groups by their merge order).
		/// </summary>
		internal void Sort( IComparer comparer )
		{
			// Reorders the underlying list directly, so no group is unhooked or re-added.
			this.List.Sort( comparer );
			this.NotifyPropChange( PropertyIds.Groups );
		}

		/// <summary>
		/// Attaches the collection and its groups to the tab once the tab reaches a toolbars manager.
		/// </summary>
		internal void Initialize( RibbonTab tab )
		{
			this.tab = tab;

			// Each group is re-initialized with this collection after the tab changes.
			for ( int i = 0; i < this.Count; i++ )
				this[ i ].Initialize( this );
		}

		protected override object[] CreateArray()
		{
			return new RibbonGroup[ this.Count ];
		}

		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// A group's change is nested inside a Groups notification, and changes from other
			// sources go to the base.
			if ( propChange.Source is RibbonGroup )
				this.NotifyPropChange( PropertyIds.Groups, propChange );
			else
				base.OnSubObjectPropChanged( propChange );
		}

		protected override void OnDispose()
		{
			// Handlers are detached before the items are disposed.
			foreach ( RibbonGroup group in (RibbonGroup[])this.All )
				group.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.DisposeCollectionItems();
			base.OnDispose();
		}

		private void InsertHelper( int index, RibbonGroup group, bool notify )
		{
			if ( group == null )
				throw new ArgumentNullException( "group" );

			// A group can be in only one collection at a time, so it must be removed from its old
			// tab first.
			if ( group.ParentCollection != null )
				throw new ArgumentException( SR.GetString( "RibbonGroup_GroupMemberOfDifferentTab" ) );

			// The key is checked before anything changes, so a rejected key leaves both the
			// collection and the group untouched.
			this.ValidateKey( group.Key, null );

			// The order is: hook the event, insert, mark the group as added, then initialize it,
			// so the group already has its parent collection while it initializes.
			group.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.InternalInsert( index, group );
			( (IKeyedSubObject)group ).OnAddedToCollection( this );
			group.Initialize( this );

			if ( notify )
				this.NotifyPropChange( PropertyIds.Groups );
		}

		private void OnRemoved( RibbonGroup group )
		{
			( (IKeyedSubObject)group ).OnRemovedFromCollection( this );
			group.OnRemovedFromCollection();
		}

		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			this.GetObjectData( info, context );
		}

		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Count is written first, then each group under its index as a name ("0", "1", ...),
			// which the deserializing constructor finds by value type.
			Utils.SerializeProperty( info, "Count", this.Count );

			for ( int i = 0; i < this.Count; i++ )
				Utils.SerializeProperty( info, i.ToString(), this[ i ] );

			this.SerializeTag( info );
		}

		void IDeserializationCallback.OnDeserialization( object sender )
		{
			// Finishes what the deserializing constructor left: each group is hooked and attached
			// as InsertHelper does, but without key validation or a Groups notification.
			foreach ( RibbonGroup group in (RibbonGroup[])this.All )
			{
				group.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				( (IKeyedSubObject)group ).OnAddedToCollection( this );
				group.Initialize( this );
			}
		}
	}
}
