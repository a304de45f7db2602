using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using Design=System.Windows.Forms.Design;
using CompModel = System.ComponentModel;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A collection of <see cref="GalleryToolItemGroup"/> instances.
	/// </summary>
	[Serializable()]
	[ListBindable(false)]
	[Editor(typeof(GalleryToolItemGroupKeysCollection.GalleryToolItemGroupKeysCollectionUITypeEditor), typeof(UITypeEditor))]
	public class GalleryToolItemGroupKeysCollection : KeyedSubObjectsCollectionBase, ISerializable,
		IList, IEnumerable<GalleryToolItemGroup>
	{
		#region Fields

		private bool isHookedToGallery;
		private GalleryToolItemGroupFilter owner;
		private List<string> groupKeys = new List<string>();
		private int lastGroupsVersion = -1;

		#endregion //Fields

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="GalleryToolItemGroupKeysCollection"/>
		/// </summary>
		public GalleryToolItemGroupKeysCollection(GalleryToolItemGroupFilter owner)
		{
			this.Initialize(owner);
		}

		/// <summary>
		/// Initializes a new <see cref="GalleryToolItemGroupKeysCollection"/>
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected GalleryToolItemGroupKeysCollection(SerializationInfo info, StreamingContext context)
		{
			// Every string-valued entry other than the tag is treated as a group key. Other
			// entries are ignored except the tag. Items are added while unhooked, so they are
			// stored as keys only.
			SerializationInfoEnumerator	iter = info.GetEnumerator();
			while( iter.MoveNext() )
			{
				SerializationEntry entry = iter.Current;

				if (entry.Name == TagSerializationName)
					this.DeserializeTag(entry);
				else if (entry.Value is string)
				{
					string key = (string)Utils.DeserializeProperty( entry, typeof(string), null);

					if ( key != null )
						this.Add(key);
				}
			}
		}
		#endregion // Constructor

		#region Interfaces

		#region ISerializable

		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.VerifyContents();
			string[] keys = this.GetKeys();
			// Entries are named by position, 0 to one less than the number of keys. A key is
			// read back in the order the entries are enumerated.
			for (int i = 0; i < keys.Length; i++)
				Utils.SerializeProperty(info, i.ToString(), keys[i]);

			this.SerializeTag(info);
		}

		#endregion //ISerializable

		#region ICollection

		#region GalleryToolItemGroupKeysCollectionEnumerator
		private class GalleryToolItemGroupKeysCollectionEnumerator : 
					IEnumerator, 
					IEnumerator<GalleryToolItemGroup>,
					System.IDisposable
		{
			private GalleryToolItemGroupKeysCollection groups;
			private int position = -1;
			
			public GalleryToolItemGroupKeysCollectionEnumerator(GalleryToolItemGroupKeysCollection groups)
			{
				this.groups = groups;
			}

			#region IEnumerator implementation

			public bool MoveNext()
			{
				// Each step re-verifies contents, so the count can shrink during enumeration if
				// the gallery's groups change.
				groups.VerifyContents();

				if (position < groups.Count - 1)
				{
					position++;
					return true;
				}
				else
					return false;
			}

			public void Reset()
			{
				position = -1;
			}

			#endregion // IEnumerator implementation

			#region IEnumerator<GalleryToolItemGroup> Members

			object IEnumerator.Current
			{
				get { return (this as IEnumerator<GalleryToolItemGroup>).Current; }
			}

			GalleryToolItemGroup IEnumerator<GalleryToolItemGroup>.Current
			{
				get
				{
					groups.VerifyContents();
					return (GalleryToolItemGroup)groups.GetItem(position);
				}
			}

			void IDisposable.Dispose()
			{
				//dont do anything here		
			}

			#endregion // IEnumerator<GalleryToolItemGroup> Members
		}
		#endregion // GalleryToolItemGroupKeysCollectionEnumerator

		#endregion //ICollection

		#endregion //Interfaces

		#region SubObjectsCollectionBase Implementation

		/// <summary>
		/// Returns false since we don't allow duplicate group instances within the collection.
		/// </summary>
		public override bool AllowDuplicateKeys
		{
			get { return false; }
		}

		/// <summary>
		/// Returns false meaning null cannot be added to this collection.
		/// </summary>
		public override bool AllowEmptyKeys
		{
			get { return false; }
		}

		/// <summary>
		/// Returns the number of items in the collection.
		/// </summary>
		public override int Count
		{
			get
			{
				this.VerifyContents();
				return base.Count;
			}
		}

		/// <summary>
		/// Indicates the number of items the internal array can hold without resizing it.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 5; }
		}

		/// <summary>
		/// Determines whether the collection can be modified.
		/// </summary>
		public override bool IsReadOnly
		{
			get{ return false; }
		}

		/// <summary>
		/// Called during Dispose after the object has been disposed.
		/// All sub objects and event handlers are released at this point. 
		/// Optionally resets object state.
		/// </summary>
		protected override void OnDispose()
		{
			PopupGalleryTool gallery = this.owner.GalleryTool;

			if (this.isHookedToGallery && gallery != null)
			{
				this.isHookedToGallery = false;
			}

			// No notification is sent during dispose. The keys are discarded along with the
			// groups.
			this.InternalClear( false, true );

			this.owner = null;

			base.OnDispose();
		}

		/// <summary>
		/// Called when a notification is received from a subobject indicating their properties have changed.
		/// </summary>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			base.OnSubObjectPropChanged(propChange);

			if (propChange.PropId.Equals(SubObjectBase.NotifyId.Key))
			{
				GalleryToolItemGroup group = propChange.Source as GalleryToolItemGroup;
				if ( null == group )
					return;

				// A group's key can change while it is in the filter. The stored key is found by
				// its old value and replaced in place, so position is kept. Keys this list does
				// not hold are ignored.
				int index = this.groupKeys.IndexOf( group.LastKey );

				if ( index >= 0 )
				{
					groupKeys.RemoveAt( index );
					groupKeys.Insert( index, group.Key );
				}
			}
		}

		/// <summary>
		/// Used in the serialization logic to indicate whether this object needs to be serialized.
		/// </summary>
		[EditorBrowsable(CompModel::EditorBrowsableState.Never)]
		protected internal override bool PreventSerialization
		{
			get
			{
				return this.Count == 0;
			}
		}
		#endregion // SubObjectsCollectionBase Implementation

		#region Methods

		#region Add
		/// <summary>
		/// Adds a group to the collection
		/// </summary>
		public GalleryToolItemGroup Add(string key)
		{
			// Before hooking, the key is only stored and null is returned, even if no such group
			// ever appears. Once hooked, the key must name an existing group or an
			// ArgumentException is thrown.
			if (this.isHookedToGallery)
			{
				GalleryToolItemGroup group = this.owner.GalleryTool.Groups[key];

				if (group != null)
				{
					this.InternalAdd(this.Count, group);
					return group;
				}
				else
					throw new ArgumentException("An group with the specified key does not exist in the gallery.");

			}
			else
				this.groupKeys.Add(key);

			return null;
		}

		int IList.Add(object value)
		{
			if (value == null)
				throw new ArgumentNullException("value", "Can't add a null value to a GroupKeys collection");

			string key = value as string;

			if (key != null)
			{
				this.Add(key);
				// This assumes Add appended one item. Before hooking, Count reflects only resolved
				// groups and not the stored keys, so the returned index can be off.
				return this.Count - 1;
			}

			GalleryToolItemGroup group = value as GalleryToolItemGroup;

			// if not a string or a group, throw an error
			//
			if (null == group)
				throw new ArgumentException(string.Format("Can't add a '{0}' object to a GroupKeys collection", value.GetType().Name));

			this.Add(group.Key);
			return this.Count - 1;
		}
		#endregion // Add

		#region AddRange

		/// <summary>
		/// Adds a range of items to the collection.
		/// </summary>
		/// <param name="keys">Array of keys to add</param>
		public void AddRange(string[] keys)
		{
			foreach (string key in keys)
				this.Add(key);
		}
		#endregion // AddRange

		#region Clear

		/// <summary>
		/// Clears the collection
		/// </summary>
		public void Clear()
		{
			this.InternalClear(true, true);


		}
		#endregion // Clear

		#region GetEnumerator

		/// <summary>
		/// Returns an enumerator to iterate through the collection.
		/// </summary>
		[EditorBrowsable(CompModel::EditorBrowsableState.Never)]
		public IEnumerator GetEnumerator()
		{
			return new GalleryToolItemGroupKeysCollectionEnumerator( this );
		}

		#region ICollection.GetEnumerator
		System.Collections.Generic.IEnumerator<GalleryToolItemGroup> IEnumerable<GalleryToolItemGroup>.GetEnumerator()
		{
			return new GalleryToolItemGroupKeysCollectionEnumerator(this); 
		}

		#endregion // ICollection.GetEnumerator
		#endregion // GetEnumerator

		#region Insert
		/// <summary>
		/// Inserts a group at the specified index in the collection.
		/// </summary>
		public void Insert(int index, string key)
		{
			if (this.isHookedToGallery)
			{
				GalleryToolItemGroup group = this.owner.GalleryTool.Groups[key];

				if (group != null)
					this.InternalAdd(index, group);
				else
					throw new ArgumentException("An item with the specified key does not exist in the gallery.");
			}
			else
				this.groupKeys.Insert( index, key );
		}

		void IList.Insert(int index, object value)
		{
			if (value == null)
				throw new ArgumentNullException("value", "Can't insert a null value into a GroupKeys collection");

			string key = value as string;

			if (key != null)
			{
				this.Insert(index, key);
				return;
			}

			GalleryToolItemGroup group = value as GalleryToolItemGroup;

			// if not a string or a group, throw an error
			//
			if (null == group)
				throw new ArgumentException(string.Format("Can't insert a '{0}' object to a GroupKeys collection", value.GetType().Name));

			this.Insert(index, group.Key);
		}
		#endregion // Insert

		#region IsFixedSize
		bool IList.IsFixedSize
		{
			get { return false; }
		}
		#endregion // IsFixedSize IList member

		#region Item
		/// <summary>
		/// Returns the group at the specified position within the collection.
		/// </summary>
		public GalleryToolItemGroup this[ int index ]
		{
			get
			{
				this.VerifyContents();
				return (GalleryToolItemGroup)this.GetItem(index);
			}
		}

		object IList.this[int index]
		{
			get
			{
				return this[index];
			}
			set
			{
				throw new NotSupportedException("Set not supported in GroupKeys collection");
			}
		}

		/// <summary>
		/// Returns the group with the specified key, or null if the group does not exist in the collection.
		/// </summary>
		public GalleryToolItemGroup this[ string key ]
		{
			get
			{
				this.VerifyContents();
				return ( GalleryToolItemGroup ) this.GetItem( key );
			}
		}
		#endregion // Item

		#region Remove
		/// <summary>
		/// Removes the specified group from the collection.
		/// </summary>
		public void Remove( string key )
		{
			if (this.isHookedToGallery)
			{
				GalleryToolItemGroup group = this[key];

				if (group != null)
					this.InternalRemove(group);
			}
			else
				this.groupKeys.Remove( key );
		}

		void IList.Remove(object value)
		{
			if (value == null)
				throw new ArgumentNullException("Can't remove a null value from a GroupKeys collection");

			// if a string process it
			//
			string key = value as string;

			if (key != null)
			{
				this.Remove(key);
				return;
			}

			// otherwise try to process only a group
			//
			GalleryToolItemGroup group = value as GalleryToolItemGroup;

			// if a group process the group
			//
			if (null == group)
				throw new ArgumentException(string.Format("Can't remove a '{0}' object from a GroupKeys collection", value.GetType().Name));
			this.Remove(group.Key);
		}
		#endregion // Remove

		#region RemoveAt
		/// <summary>
		/// Removes the group at the specified position from the collection
		/// </summary>
		public void RemoveAt(int index)
		{
			if (this.isHookedToGallery)
			{
				GalleryToolItemGroup group = this[index];

				if (group != null)
					this.InternalRemove(group);
			}
			else
				this.groupKeys.RemoveAt( index );
		}
		#endregion // RemoveAt

		#region Reset

		/// <summary>
		/// Resets all properties on the object to their default values.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void Reset()
		{
			this.ResetTag();
			this.Clear();
		}
		#endregion // Reset
		
		#region ShouldSerialize

		/// <summary>
		/// Returns true if properties differ from their default values and need to be serialized.
		/// </summary>
		public bool ShouldSerialize()
		{
			return ( this.ShouldSerializeTag() ) || 
				this.Count > 0 || this.groupKeys.Count > 0;
		}
		#endregion // ShouldSerialize
		
		#region Contains

		bool IList.Contains( object value )
		{
			return base.Contains( value );
		}

		#endregion // Contains

		#endregion //Methods

		#region Internal Methods

		#region Clone
		internal GalleryToolItemGroupKeysCollection Clone(GalleryToolItemGroupFilter newFilter)
		{
			GalleryToolItemGroupKeysCollection newItems = new GalleryToolItemGroupKeysCollection(newFilter);

			// The clone keeps the source's hooked state instead of the one Initialize worked out
			// for the new filter. A hooked clone shares the same group instances.
			newItems.isHookedToGallery = this.isHookedToGallery;

			if ( this.isHookedToGallery )
			{
				// When hooked, groupKeys is filled by InternalAdd, so it is not copied separately.
				foreach(GalleryToolItemGroup group in this)
					newItems.InternalAdd( newItems.Count, group );
			}
			else
				newItems.groupKeys = new List<string>(this.groupKeys);

			return newItems;
		}
		#endregion //Clone

		#region FindFirstGroup/FindLastGroup

		/// <summary>
		/// Returns the first group with items.
		/// </summary>
		/// <param name="mustHaveItems">[in] Indicates if the group must have items</param>
		/// <returns></returns>
		internal GalleryToolItemGroup FindFirstGroup(bool mustHaveItems)
		{
			return this.FindGroup(0, 1, mustHaveItems);
		}

		internal GalleryToolItemGroup FindGroup( int startIndex, int increment, bool mustHaveItems )
		{
			if ( 0 == increment )
				throw new ArgumentException( "The search will never terminate with a zero increment", "increment" );

			int gCount = this.Count;

			// The bounds check on i stops the loop in either direction. For example, a start of
			// Count-1 with a step of -1 stops after index 0.
			for ( int i = startIndex; 0 <= i && i < gCount; i += increment )
			{
				GalleryToolItemGroup group = this[i];

				if ( !mustHaveItems || ( 0 != group.Items.Count ) )
					return group;
			}

			return null;
		}

		/// <summary>
		/// Returns the last group with items.
		/// </summary>
		/// <param name="mustHaveItems">[in] Indicates that the group we looking for must have items</param>
		internal GalleryToolItemGroup FindLastGroup(bool mustHaveItems)
		{
			// When the collection is empty this starts at -1, and the loop returns null at once.
			return this.FindGroup(this.Count -1, -1, mustHaveItems);
		}

		#endregion //FindFirstGroupItem/FindLastGroupItem

		#region GetKeys
		internal string[] GetKeys()
		{
			return this.groupKeys.ToArray();
		}
		#endregion // GetKeys

		#region HookupAllSubObjects
		internal void HookupAllSubObjects()
		{
			UltraToolbarsManager manager = this.GalleryTool.ToolbarsManager;

			// Hooking waits until the manager is initialized, since the gallery's groups may not
			// exist yet. Until then only keys are stored.
			if ( null == manager || !manager.Initialized )
				return;

			// A second call would add every group again.
			if ( this.isHookedToGallery )
				return;

			// The flag is set before AddRange, so each key goes through the hooked branch of Add
			// and is resolved to a real group. A key the gallery no longer has makes Add throw.
			this.isHookedToGallery = true;

			string[] keys = this.groupKeys.ToArray();
			// groupKeys is cleared first because InternalAdd re-inserts each key as its group is
			// added. Without the clear, every key would be stored twice.
			this.groupKeys.Clear();

			this.AddRange(keys);
		}
		#endregion // HookupAllSubObjects
		
		#region Initialize
		internal void Initialize(GalleryToolItemGroupFilter owningFilter)
		{
			this.owner = owningFilter;

			PopupGalleryTool galleryTool = this.owner.GalleryTool;

			if (galleryTool != null)
			{
				UltraToolbarsManager manager = galleryTool.ToolbarsManager;

				if (manager != null && manager.Initialized)
					this.isHookedToGallery = true;
			}
		}
		#endregion //Initialize
		
		#region InternalAdd
		
		internal void InternalAdd(int index, GalleryToolItemGroup group)
		{
			group.VerifyNotDisposed();

			// The gallery's default group is never allowed in a filter. Both Add and Insert reach
			// this check once hooked.
			if (group == this.GalleryTool.DefaultGroup)
				throw new InvalidOperationException("The default group cannot be added to a group filter");

			// call verify contents to remove any groups that may not exist
			// in the gallery
			//
			this.VerifyContents();

			group.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.InternalInsert(index, group);
			// The key is inserted at the same index as the group, which keeps groupKeys parallel
			// to the group list once hooked. Serialization through GetKeys relies on this.
			this.groupKeys.Insert( index, group.Key );

			this.NotifyPropChange(PropertyIds.Groups);
		}
		#endregion //InternalAdd
		
		#region InternalClear
		internal void InternalClear(bool notifyListeners, bool removeKeys)
		{
			if (notifyListeners)
				this.VerifyContents();

			// Enumerating here calls VerifyContents through MoveNext, so groups already gone from
			// the gallery are pruned and never unhooked.
			foreach (GalleryToolItemGroup group in this)
			{
				group.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			}
			this.InternalClear();

			if (removeKeys)
				this.groupKeys.Clear();

			if (notifyListeners)
				this.NotifyPropChange(PropertyIds.Groups);
		}
		#endregion //InternalClear
		
		#region InternalRemove
		internal void InternalRemove(GalleryToolItemGroup group)
		{
			if (group == null)
				return;

			this.VerifyContents();

			int index = this.IndexOf(group);

			if (index >=0)
			{
				base.InternalRemove(group);
				// This uses the index found before the base removal, which keeps the key list
				// aligned with the group list.
				this.groupKeys.RemoveAt( index );
			}

			// The handler is unhooked and a change is raised even when the group was not in the
			// list.
			group.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.NotifyPropChange(PropertyIds.Groups);
		}
		#endregion //InternalRemove
		
		#region UnhookAllSubObjects
		internal void UnhookAllSubObjects()
		{
			if ( !this.isHookedToGallery )
				return;

			this.isHookedToGallery = false;

			// Unhooking drops the group objects but keeps the keys, so a later HookupAllSubObjects
			// can rebuild the list from them.
			this.InternalClear(false, false);
		}
		#endregion // UnhookAllSubObjects

		#region VerifyContents

		private void VerifyContents()
		{
			PopupGalleryTool gallery = this.GalleryTool;

			if (gallery != null)
			{
				// Rescans only when the gallery's group collection has changed since the last
				// scan. The field starts at -1 so the first call always scans.
				if ( gallery.Groups.Version != this.lastGroupsVersion )
				{
					this.lastGroupsVersion = gallery.Groups.Version;

					// Walks the base list, not the Count property, because Count calls back into
					// this method. The index steps back after each removal so the next item, which
					// slides into slot i, is still checked.
					for (int i = 0; i < base.Count; i++)
					{
						GalleryToolItemGroup group = this.GetItem(i) as GalleryToolItemGroup;

						if ( group.Disposed || !gallery.Groups.Contains(group))
						{
							this.InternalRemoveAt(i);
							// The group list and groupKeys are kept index for index, so a removal
							// from one must be matched by a removal at the same position in the
							// other.
							this.groupKeys.RemoveAt( i );
							i--;
						}
					}
				}
			}
		}
			#endregion //VerifyContents
		#endregion // Internal Methods
		
		#region Properties
			#region ToolbarsManager

		/// <summary>
		/// Returns the <see cref="UltraToolbarsManager"/> associated with this collection.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public UltraToolbarsManager ToolbarsManager
		{
			get
			{
				GalleryToolItemGroupFilterCollection itemFilters = this.owner.ParentCollection;

				if (itemFilters != null)
					return itemFilters.ToolbarsManager;

				return null;
			}
		}
		#endregion
				
			#region GalleryTool

		internal PopupGalleryTool GalleryTool
		{
			get
			{
				GalleryToolItemGroupFilterCollection itemFilters = this.owner.ParentCollection;

				if (itemFilters != null)
					return itemFilters.GalleryTool;

				return null;
			}
		}
		#endregion
			#endregion // Properties

			#region UITypeEditor

		/// <summary>
		/// <see cref="System.ComponentModel.Design.CollectionEditor"/> used for settings collections on <see cref="GalleryToolItemGroupFilter"/>.
		/// </summary>
        public sealed class GalleryToolItemGroupKeysCollectionUITypeEditor : UITypeEditor
		{
			private ITypeDescriptorContext context = null;

            private bool ignoreChangedEvents = false;
            private bool ignoreChangingEvents = false;

			/// <summary>
			/// Returns the edit style for this editor.
			/// </summary>
			/// <param name="context">Context data used for providing information about the context of the editor</param>
			/// <returns>UITypeEditorEditStyle.Modal</returns>
			public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
			{
				return UITypeEditorEditStyle.Modal;
			}

			/// <summary>
			/// Invokes the collection editor to edit the collection.
			/// </summary>
			/// <param name="context">Context data used for providing information about the context of the editor</param>
			/// <param name="provider">Service provider via which to get services from the site</param>
			/// <param name="value">Value</param>
			public override object  EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
			{
				if( provider == null )
					return value;

				IWindowsFormsEditorService editorService = ( IWindowsFormsEditorService ) provider.GetService( typeof( IWindowsFormsEditorService ) );

				if (editorService == null)
					return value;

				this.context = context;

				GalleryToolItemGroupKeysCollection groups = value as GalleryToolItemGroupKeysCollection;

				if (groups == null)
					return value;

				// A snapshot of the keys is taken before the dialog opens, so a cancel can rebuild
				// the list.
				string[] originalKeys = new string[ groups.Count ];
				for ( int i = 0; i < originalKeys.Length; i++ )
					originalKeys[i] = groups[i].Key;

				GalleryToolItemGroupKeysCollectionEditorForm frm = new GalleryToolItemGroupKeysCollectionEditorForm(groups);

                bool resetForm = true;
                System.ComponentModel.Design.IComponentChangeService changeSvc = null;
				
				try
				{
                    if ( null != this.context )
                    {
                        changeSvc = (System.ComponentModel.Design.IComponentChangeService)
                            this.context.GetService( typeof( System.ComponentModel.Design.IComponentChangeService ) );
					
                        if ( null != changeSvc )
                        {
                            ignoreChangingEvents = false;
                            ignoreChangedEvents = false;
                            changeSvc.ComponentChanged += new System.ComponentModel.Design.ComponentChangedEventHandler( OnComponentChanged );
                            changeSvc.ComponentChanging += new System.ComponentModel.Design.ComponentChangingEventHandler( OnComponentChanging );
                        }
                    }
					
                    // A null context skips the hookup, so changes are not forwarded to the
                    // designer.
                    if ( DialogResult.OK == editorService.ShowDialog( frm ) )
                    {
                        resetForm = false;
                        return value;
                    }
				}
                finally
                {
                    // The list is restored on any exit other than OK, including an exception
                    // thrown by the dialog. It is cleared and then refilled from the snapshot.
                    if ( resetForm )
                    {
                        groups.Clear();
                        // We need to do this so as to simulate roll back of the changes
                        // made                        
                        groups.AddRange( originalKeys );
                    }
                    // Unhook from component change events.
                    //
                    if ( null != changeSvc )
                    {
                        changeSvc.ComponentChanged -= new System.ComponentModel.Design.ComponentChangedEventHandler( OnComponentChanged );
                        changeSvc.ComponentChanging -= new System.ComponentModel.Design.ComponentChangingEventHandler( OnComponentChanging );
                    }

                    frm.Dispose();
				}

				return value;
			}

            /// <summary>
            /// Called when the component has changed.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void OnComponentChanged( object sender, System.ComponentModel.Design.ComponentChangedEventArgs e )
            {
                if ( ! ignoreChangedEvents )
                {
                    // Changes raised by other components during the dialog are forwarded to the
                    // edited property's context once each, so the designer records the change. The
                    // flags are reset for every EditValue call.
                    if ( sender != this.context.Instance )
                    {
                        ignoreChangedEvents = true;
                        this.context.OnComponentChanged();
                    }
                }
            }

            /// <summary>
            /// Called when the component is about to change.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void OnComponentChanging( object sender, System.ComponentModel.Design.ComponentChangingEventArgs e )
            {
                if ( ! ignoreChangingEvents )
                {
                    if ( sender != this.context.Instance )
                    {
                        ignoreChangingEvents = true;
                        this.context.OnComponentChanging();
                    }
                }
            }
		}
			#endregion // UITypeEditor
	}
}
