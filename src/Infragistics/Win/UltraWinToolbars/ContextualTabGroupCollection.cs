/*
 * Holds a ribbon's contextual tab groups by key and keeps each group hooked to the collection.
 * Adding subscribes to the group's property change event and calls OnAddedToCollection. Removing
 * unsubscribes and calls OnRemovedFromCollection. After deserialization, OnDeserialization does
 * the hooking. A cached count of visible groups is reset on add, remove, clear, Initialize and any
 * group property change. A group is initialized when added only if the ribbon already has a
 * toolbars manager; otherwise Initialize(Ribbon) does it later.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The contextual tab groups of a <see cref="Ribbon"/>.
	/// </summary>
	[Serializable()]
	public class ContextualTabGroupCollection : KeyedSubObjectsCollectionBase, ISerializable, IDeserializationCallback
	{
		private Ribbon ribbon;
		/// <summary>
		/// Starts at 3, and the deserializing constructor raises it to the saved Count when that is
		/// larger. For example, a saved Count of 5 gives 5, while a saved Count of 2 keeps 3.
		/// </summary>
		private int initialCapacity = 3;
		/// <summary>
		/// A value of -1 means the visible count must be computed again. VisibleTabGroupsCount
		/// fills it and DirtyVisibleTabGroups resets it.
		/// </summary>
		private int visibleTabGroupsCount = -1;
		private bool isInCollectionEditorChange;

		internal ContextualTabGroupCollection( Ribbon ribbon )
		{
			this.ribbon = ribbon;
		}

		protected ContextualTabGroupCollection( SerializationInfo info, StreamingContext context )
		{
			foreach ( SerializationEntry entry in info )
			{
				// Groups are recognized by the type of the entry's value, not by its name, because
				// GetObjectData stores each group under its index ("0", "1", …).
				if ( entry.Value is ContextualTabGroup )
				{
					ContextualTabGroup group = (ContextualTabGroup)Utils.DeserializeProperty( entry, typeof( ContextualTabGroup ), null );
					// Groups are added straight to List, bypassing AddHelper, so no event hookup
					// happens here. IDeserializationCallback.OnDeserialization does it once the
					// graph is complete.
					if ( group != null )
						this.List.Add( group );
				}
				else if ( entry.Name == "Count" )
					this.initialCapacity = Math.Max( this.initialCapacity, (int)Utils.DeserializeProperty( entry, typeof( int ), this.initialCapacity ) );
				else if ( entry.Name == TagSerializationName )
					this.DeserializeTag( entry );
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public Ribbon Ribbon
		{
			get { return this.ribbon; }
		}

		public ContextualTabGroup this[ int index ]
		{
			get { return (ContextualTabGroup)this.GetItem( index ); }
		}

		public ContextualTabGroup this[ string key ]
		{
			get { return (ContextualTabGroup)this.GetItem( key ); }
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
			// An empty collection is left out of serialization.
			get { return this.Count == 0; }
		}

		/// <summary>
		/// Set while the collection editor changes the collection, so removing a group from it keeps its tabs.
		/// </summary>
		internal bool IsInCollectionEditorChange
		{
			get { return this.isInCollectionEditorChange; }
			set { this.isInCollectionEditorChange = value; }
		}

		/// <summary>
		/// The number of groups that are shown.
		/// </summary>
		internal int VisibleTabGroupsCount
		{
			get
			{
				if ( this.visibleTabGroupsCount < 0 )
				{
					int count = 0;
					for ( int i = 0; i < this.Count; i++ )
					{
						// For example, with groups visible, hidden and visible, the count is 2 and
						// stays cached until dirtied.
						if ( this[ i ].VisibleResolved )
							count++;
					}

					this.visibleTabGroupsCount = count;
				}

				return this.visibleTabGroupsCount;
			}
		}

		internal void DirtyVisibleTabGroups()
		{
			this.visibleTabGroupsCount = -1;
		}

		public ContextualTabGroup Add( string key )
		{
			// The key is also used as the caption.
			return this.Add( key, key );
		}

		public ContextualTabGroup Add( string key, string caption )
		{
			ContextualTabGroup group = new ContextualTabGroup( key, caption );
			this.Add( group );
			return group;
		}

		public int Add( ContextualTabGroup group )
		{
			return this.InternalAdd( group, false );
		}

		public void AddRange( ContextualTabGroup[] groups )
		{
			// Each key is checked against the reserved prefix, and groups are added without their
			// own notifications. A single ContextualTabGroups change follows the loop. If a later
			// group fails, the groups before it stay added without that notification.
			if ( groups == null )
				throw new ArgumentNullException( "groups" );

			foreach ( ContextualTabGroup group in groups )
			{
				ValidateKeyInternal( group.Key );
				this.AddHelper( group, false );
			}

			this.NotifyPropChange( PropertyIds.ContextualTabGroups );
		}

		/// <summary>
		/// Adds the group; only merge groups may use the key prefix reserved for them.
		/// </summary>
		internal int InternalAdd( ContextualTabGroup group, bool allowMdiMergeReservedKey )
		{
			// Merge groups pass true to skip only the reserved-prefix check. AddHelper still runs
			// the collection's own key check.
			if ( !allowMdiMergeReservedKey )
				ValidateKeyInternal( group.Key );

			return this.AddHelper( group, true );
		}

		public void Clear()
		{
			if ( this.Count == 0 )
				return;

			// The groups are copied first so each one can still be unhooked before InternalClear
			// and told of its removal afterwards.
			ContextualTabGroup[] groups = (ContextualTabGroup[])this.All;

			foreach ( ContextualTabGroup group in groups )
				group.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.InternalClear();

			foreach ( ContextualTabGroup group in groups )
				( (IKeyedSubObject)group ).OnRemovedFromCollection( this );

			this.DirtyVisibleTabGroups();
			this.NotifyPropChange( PropertyIds.ContextualTabGroups );
		}

		public void Remove( ContextualTabGroup group )
		{
			this.RemoveAt( this.IndexOf( group ) );
		}

		public void Remove( string key )
		{
			this.RemoveAt( this.IndexOf( key ) );
		}

		public void RemoveAt( int index )
		{
			ContextualTabGroup group = this[ index ];

			// The order mirrors AddHelper in reverse: unhook before removing, then tell the group
			// it was removed.
			group.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.InternalRemoveAt( index );
			( (IKeyedSubObject)group ).OnRemovedFromCollection( this );

			this.DirtyVisibleTabGroups();
			this.NotifyPropChange( PropertyIds.ContextualTabGroups );
		}

		/// <summary>
		/// Attaches the groups to the ribbon once it has a toolbars manager.
		/// </summary>
		internal void Initialize( Ribbon ribbon )
		{
			this.ribbon = ribbon;

			// Repeats the attach step for every group and initializes it. AddHelper skipped
			// initialization while the ribbon had no toolbars manager.
			for ( int i = 0; i < this.Count; i++ )
			{
				( (IKeyedSubObject)this[ i ] ).OnAddedToCollection( this );
				this[ i ].Initialize();
			}

			this.DirtyVisibleTabGroups();
		}

		protected override object[] CreateArray()
		{
			return new ContextualTabGroup[ this.Count ];
		}

		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			this.DirtyVisibleTabGroups();

			// Changes from a group are forwarded as a ContextualTabGroup change with the nested
			// change attached. All other changes go to the base handling.
			if ( propChange.Source is ContextualTabGroup )
				this.NotifyPropChange( PropertyIds.ContextualTabGroup, propChange );
			else
				base.OnSubObjectPropChanged( propChange );
		}

		protected override void OnDispose()
		{
			// Handlers are removed before the items are disposed.
			foreach ( ContextualTabGroup group in (ContextualTabGroup[])this.All )
				group.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.DisposeCollectionItems();
			base.OnDispose();
		}

		private int AddHelper( ContextualTabGroup group, bool notify )
		{
			if ( group == null )
				throw new ArgumentNullException( "group" );

			this.ValidateKey( group.Key, null );

			group.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			int index = this.InternalAdd( group );
			( (IKeyedSubObject)group ).OnAddedToCollection( this );

			// Groups are initialized only once the ribbon has a toolbars manager;
			// Initialize(Ribbon) covers the rest later.
			if ( this.ribbon != null && this.ribbon.ToolbarsManager != null )
				group.Initialize();

			this.DirtyVisibleTabGroups();

			if ( notify )
				this.NotifyPropChange( PropertyIds.ContextualTabGroups );

			return index;
		}

		private static void ValidateKeyInternal( string key )
		{
			if ( key != null && key.StartsWith( ContextualTabGroup.MDI_MERGE_CONTEXTUALTABGROUP_PREFIX_KEY ) )
				throw new ArgumentException( SR.GetString( "RibbonTabKeyReserved" ) );
		}

		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Count is written before the groups so the deserializing constructor can size the
			// collection. Each group follows under its index as the entry name.
			Utils.SerializeProperty( info, "Count", this.Count );

			for ( int i = 0; i < this.Count; i++ )
				Utils.SerializeProperty( info, i.ToString(), this[ i ] );

			this.SerializeTag( info );
		}

		void IDeserializationCallback.OnDeserialization( object sender )
		{
			// Redoes the hookup skipped by the deserializing constructor, which only filled List.
			foreach ( ContextualTabGroup group in (ContextualTabGroup[])this.All )
			{
				group.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				( (IKeyedSubObject)group ).OnAddedToCollection( this );
			}
		}
	}
}
