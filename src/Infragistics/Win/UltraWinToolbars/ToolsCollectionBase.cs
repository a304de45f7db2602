/*
 * Keeps an ordered, keyed list of toolbar tools for an owner reached through
 * IToolsCollectionOwner. The owner's callbacks decide read-only status, empty and duplicate key
 * policy, cloning and whether a tool may be added, and they are told about each add and remove.
 * Adds funnel through AddHelper and InternalAdd, and removes through LogicallyRemoveTool and
 * InternalRemove; these keep a case-insensitive key dictionary (root collections only), a version
 * counter and an optional snapshot of the pre-customization order in step. Collections of non-root
 * popup menus, and of ribbon groups that have an underlying group, mirror another collection:
 * reads call EnsurePopupMenuToolsCollectionInSync to rebuild them from their source, and edits are
 * redirected to that source. MergeMdiChildTools pairs parent and child tools after sorting both by
 * key, then rebuilds the list with merged instance tools.
 */
using System;
using System.Runtime.Serialization;
using Infragistics.Shared.Serialization;
using Infragistics.Shared;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Security.Permissions;
using Infragistics.Win.UltraWinToolbars;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Collection object for tools.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// <b>ToolsCollectionBase</b> is an object that returns a list of ToolBase objects.
    /// </para>
    /// </remarks>
    /// <seealso cref="ToolBase"/>
    /// <seealso cref="ToolEnumerator"/>
    /// <seealso cref="PopupMenuTool.Tools"/>
    /// <seealso cref="PopupMenuToolBase.Tools"/>
    /// <seealso cref="PopupControlContainerTool.Tools"/>
    /// <seealso cref="ToolbarSettings.Tools"/>
    /// <seealso cref="ToolbarSettings.AddTool(string)"/>
    /// <seealso cref="ToolbarSettings.AddTools(string[])"/>
    /// <seealso cref="ToolbarSettings.InsertToolAt(string, int)"/>
    /// <seealso cref="ToolbarSettings.RemoveToolAt(int)"/>
    /// <seealso cref="QuickAccessToolbar.Tools"/>
    /// <seealso cref="RibbonGroup.Tools"/>
    [Serializable]
    [TypeConverter(typeof(ToolsCollectionBase.ToolsCollectionConverter))]
    [Editor(typeof(ToolsCollectionBase.ToolsCollectionUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public abstract class ToolsCollectionBase : Infragistics.Shared.KeyedSubObjectsCollectionBase, Infragistics.Win.UIAutomation.IProvideUIAutomation
    {
        #region Constructor/Private Members

        /// <summary>
        /// The owner supplies policy (read-only, empty keys, duplicates, cloning, CanAddTool) and
        /// receives add and remove callbacks. Most paths dereference it without a null check, so
        /// Initialize must run with a real owner before the collection is edited.
        /// </summary>
        private IToolsCollectionOwner           owner;
        /// <summary>
        /// Capacity hint returned by InitialCapacity and used to size the key dictionary. The
        /// deserializing constructor can raise it to the stored Count but never below its starting
        /// value of 12.
        /// </summary>
        private int                             initialCapacity             = 12;
        /// <summary>
        /// BumpVersion increments this only in a collection that mirrors nothing. A mirror copies
        /// its source's value after syncing, so equal versions plus equal list sizes mean no
        /// rebuild is needed.
        /// </summary>
        private int                             version;
        /// <summary>
        /// Snapshot of the tool order taken before customization changed it; null means no snapshot
        /// exists. VerifyUncustomizedToolsCached creates it, SynchronizeUnCustomizedToolsOnAdd and
        /// OnRemove keep it in step outside customization, and ResetCustomizations copies it back
        /// into the list.
        /// </summary>
        private ArrayList                       unCustomizedTools;
        /// <summary>
        /// When false, adds and removes stop updating the uncustomized snapshot; the two
        /// Synchronize methods return immediately.
        /// </summary>
        private bool                            synchronizeUnCustomizedTools = true;
        /// <summary>
        /// Case-insensitive key-to-tool map. The KeyDictionary property creates it lazily, and only
        /// for RootToolsCollection. While it is null, Exists, GetItem and IndexOf fall back to the
        /// base class's search.
        /// </summary>
        private System.Collections.Specialized.HybridDictionary keyDictionary;
        /// <summary>
        /// Set while EnsurePopupMenuToolsCollectionInSync rebuilds this mirror. While set, it stops
        /// nested syncs from Count and the indexers, suppresses Tools notifications, and stops the
        /// uncustomized snapshot from being taken.
        /// </summary>
        private bool                            synchronizingPopupMenuToolsCollection;
        /// <summary>
        /// Set during Clear and ClearInternal so that Count and indexer reads made during removal
        /// do not start a resync that would refill the collection being emptied.
        /// </summary>
        private bool                            clearingCollection;
        /// <summary>
        /// Lets a nested call to ResetCustomizations, made while one is already running, return at
        /// once.
        /// </summary>
        private bool                            isResettingCustomizations;
        /// <summary>
        /// Duplicate-key policy read from the owner in Initialize; it is Never when there is no
        /// owner.
        /// </summary>
        private AllowDuplicates                 allowDuplicates;
        private ToolsCollectionBaseUiaProviderStub uiaProviderStub;

        /// <summary>
        /// Initializes a new collection for the specified owner.
        /// </summary>
        internal ToolsCollectionBase(IToolsCollectionOwner owner)
        {
            // The list is still empty here, so Initialize only stores the owner and reads the
            // duplicate-key policy.
            this.Initialize(owner);
        }

        /// <summary>
        /// called when deserializing
        /// </summary>
        [SuppressMessage( "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors" )]
		protected ToolsCollectionBase( SerializationInfo info, StreamingContext context )
        {
            // Walks every serialized entry in order. Tools are appended straight to List without
            // being hooked up, so Initialize must be called afterwards with the owner to attach
            // change handlers and rebind tools.
            SerializationInfoEnumerator infoEnum = info.GetEnumerator();

            while ( infoEnum.MoveNext() )
            {
                SerializationEntry entry = infoEnum.Current;

                // Tools are recognised by type rather than by name because GetObjectData writes
                // them under their positions ("0", "1", ...). Only the named scalar entries reach
                // the switch below.
                if (entry.ObjectType.IsSubclassOf(typeof(ToolBase)) || entry.Value is ToolBase)
                {
                    // A null result is skipped, so an entry that deserializes to nothing shortens
                    // the collection instead of leaving a null slot.
                    ToolBase tool = ( ToolBase ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(ToolBase), null );

                    if ( tool != null )
                        this.List.Add( tool );
                }
                else
                {
                    switch ( entry.Name )
                    {
                        case "Count":
                            // Math.Max keeps 12 as the floor. A stored Count of 5 leaves the hint
                            // at 12, while a stored Count of 30 raises it to 30.
                            this.initialCapacity = Math.Max( this.initialCapacity, ( int ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(int), this.initialCapacity ) );
                            break;

                        case "UnCustomizedTools":
                            // The snapshot is restored as one list only when it was written under
                            // this name, which happens in the full-save branch of GetObjectData.
                            this.unCustomizedTools = ( ArrayList ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( ArrayList ), null );
                            break;

                        case TagSerializationName:
                            this.DeserializeTag( entry );
                            break;
                    }
                }	
            }
        }
        #endregion Constructor/Private Members


        #region Serialization / Initialization

        /// <summary>
        /// Writes Count, then tools as entries named by their position, then the tag. Which tools
        /// are written depends on the streaming context: a full save writes the snapshot as one
        /// entry plus the current tools; otherwise an existing snapshot is written in place of the
        /// current tools; with no snapshot, the current tools are written.
        /// </summary>
        [SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		[SuppressMessage( "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors" )]
		[SuppressMessage( "Microsoft.Usage", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods" )]
		protected void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            // save count, the data, and then the uncustomized tools
            Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Count", this.Count );

            // Records whether the current tools still have to be written by position. It stays
            // false only when the snapshot was written in their place.
            bool tempBool = false;

            // A boolean true in StreamingContext.Context requests the full save. Any other value,
            // including a non-boolean context, takes the single-list path.
            if((context.Context is bool && (bool)context.Context) == true)
            {
                if (null != this.unCustomizedTools)
                {
                    Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "UnCustomizedTools", this.unCustomizedTools);
                }

                tempBool = true;
            }
            else if ( this.unCustomizedTools != null )
            {
                // An existing snapshot replaces the current tools in the stream, so the saved
                // collection holds the order before customization. For example, current [A, C]
                // with snapshot [A, B] writes "0"=A and "1"=B. Count was still written from the
                // current list, but on load it only feeds the capacity hint.
                for ( int i = 0; i < this.unCustomizedTools.Count; i++ )
                    Infragistics.Shared.Serialization.Utils.SerializeProperty( info, i.ToString(), this.unCustomizedTools[ i ] );
            }
            else
                tempBool = true;           

            if (tempBool == true)
            {
                // Entry names are zero-based positions as strings. The deserializing constructor
                // ignores the names and relies on the stream's order.
                for ( int i = 0; i < this.Count; i++ )
                    Infragistics.Shared.Serialization.Utils.SerializeProperty( info, i.ToString(), this[ i ] );		
            }

            this.SerializeTag(info);
        }

        /// <summary>
        /// Typed so that the base class's All property returns a ToolBase[] sized to Count.
        /// </summary>
        protected override object[] CreateArray()
        {
            return new ToolBase[ this.Count ];
        }

        /// <summary>
        /// Determines whether the specified key exist within the collection.
        /// </summary>
        /// <param name="key">Key name to locate.</param>
        /// <returns><b>true</b> if key found.</returns>
        public override bool Exists( string key )
        {
            // With a dictionary, the check is a case-insensitive hash lookup. Without one, the
            // base class searches the list.
            if ( this.keyDictionary != null )
                return this.keyDictionary.Contains( key );

            return base.Exists( key );
        }

        /// <summary>
        /// Returns a tool with the specified key.
        /// </summary>
        /// <param name="key">Key name of the tool to retrieved.</param>
        /// <returns>Specified tool.</returns>
        /// <exception cref="System.ArgumentException">Thrown when the specified key is not found.</exception>
        protected override IKeyedSubObject GetItem( string key )
        {
            // A dictionary hit returns at once. A miss, or no dictionary, falls through to the
            // base lookup, which the summary says throws ArgumentException for an unknown key.
            if (this.keyDictionary != null && this.keyDictionary.Contains(key))
                return this.keyDictionary[key] as IKeyedSubObject;

            return base.GetItem(key);
        }

        /// <summary>
        /// Returns the greatest index that corresponds to the specified key.
        /// </summary>
        /// <param name="key">Key to locate.</param>
        /// <returns>-1 if key not found.</returns>
        public override int IndexOf( string key )
        {
            // The sync comes first so that, in a mirror, the index refers to the refreshed list.
            this.EnsurePopupMenuToolsCollectionInSync();

            // With a dictionary, the mapped tool's own Index is returned, and a miss gives -1
            // without a base search. So a key shared by several tools resolves to whichever tool
            // the dictionary holds.
            if (this.keyDictionary != null)
            {
                if (this.keyDictionary.Contains(key))
                {
                    ToolBase tool = (ToolBase)this.keyDictionary[key];
                    return tool.Index;
                }

                return -1;
            }

            return base.IndexOf(key);
        }
        #endregion //Serialization / Initialization

        #region Public Methods

        /// <summary>
        /// Returns a string representation of the object.
        /// </summary>
        /// <returns>A string representation of the object.</returns>
        public override string ToString()
        {
            // Formats the localized "ToolCount" resource with Count; reading Count can itself
            // trigger a mirror resync.
            return SR.GetString("ToolCount", this.Count);
        }


        #endregion //Public Methods
        #region Public Properties

        /// <summary>
        /// Sets the array of contained objects.
        /// </summary>
        /// <exception cref="System.NotSupportedException">When assigning a value.</exception>
        public override object[] All
        {
            set
            {
                // Replacing the whole array is refused, so changes must go through Add, Insert,
                // Remove and the internal helpers that keep the dictionary, version and owner in
                // step.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Referring to whether this collection supports duplicates keys.
        /// </summary>
        /// <remarks>
        /// <para class="body">You should specify whether this collection supports duplicate keys by overriding this member. 
        /// It is suggested that only true be returned if this collection is inherently indexed by position such as columns in a grid.</para>
        /// </remarks>
        public override bool AllowDuplicateKeys
        {
            // Any policy other than Never reports true, including AllowMergePlaceholderDuplicates.
            // Under that policy, AddHelper itself rejects a key clash between non-placeholder
            // tools.
            get { return this.allowDuplicates != AllowDuplicates.Never; }
        }

        /// <summary>
        /// Referring to whether this collection supports empty keys.
        /// </summary>
        /// <remarks>
        /// <para class="body">You should specify whether this collection supports empty keys by overriding this member. It 
        /// is suggested that only true be returned if this collection is inherently indexed by position such as columns in a grid.</para>
        /// </remarks>
        public override bool AllowEmptyKeys
        {
            get
            {
                // The owner decides per collection; without an owner, empty keys are refused.
                if (this.owner != null)
                    return this.owner.AllowEmptyKeysInCollection(this);

                return false;
            }
        }

        /// <summary>
        /// Returns the number of tools in the collection.
        /// </summary>
        public override int Count
        {
            get
            {
                // Syncs before counting, so a mirror reports the length of its rebuilt list rather
                // than a stale one.
                this.EnsurePopupMenuToolsCollectionInSync();

                return base.Count;
            }
        }

        /// <summary>
        /// Returns the contained tool at the specified index.
        /// </summary>
        public ToolBase this[ int index ]
        {
            get
            {
                // Syncs before indexing, so position i in a mirror matches position i in its
                // source. Range checks are left to the base GetItem.
                this.EnsurePopupMenuToolsCollectionInSync();

                return ( ToolBase ) this.GetItem( index );
            }
        }

        /// <summary>
        /// Returns the contained tool with the specified key.
        /// </summary>
        public ToolBase this[ string key ]
        {
            get
            {
                this.EnsurePopupMenuToolsCollectionInSync();

                // The KeyDictionary property, not the field, is read first, so a root collection
                // creates its dictionary on this lookup. Keys the dictionary lacks still fall back
                // to the base search.
                if ( this.KeyDictionary != null && this.keyDictionary.Contains( key ) )
                    return this.keyDictionary[ key ] as ToolBase;

                return ( ToolBase )( object ) base.GetItem( key );
            }
        }

        /// <summary>
        /// Referring to initial element creation size.
        /// </summary>
        protected override int InitialCapacity
        {
            // Reflects any raise made by the deserializing constructor from the stored Count.
            get { return this.initialCapacity; }
        }
        
        /// <summary>
        /// Referring to whether this collection can be modified.
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                // Delegates to the owner without a null check, so every add and remove path that
                // honours read-only status needs an owner.
                return this.owner.CollectionIsReadOnly(this);
            }
        }

        /// <summary>
        /// Returns the owner of this <see cref="ToolsCollection"/> instance.
        /// </summary>
        public object Owner
        {
            // Returns the object behind the owner interface (toolbar, popup tool, ribbon group and
            // so on), not the interface itself; it is null when there is no owner.
            get { return this.owner == null ? null : this.owner.Object; }
        }

        /// <summary>
        /// Returns the <see cref="UltraToolbarsManager"/> instance that owns this collection.
        /// </summary>
        public UltraToolbarsManager ToolbarsManager
        { 
            // Comes from the owner; it is null both without an owner and before the owner is
            // attached to a manager.
            get { return this.owner == null ? null : this.owner.ToolbarsManager; }
        }
        #endregion //Public Properties

        #region Internal Properties

        /// <summary>
        /// True as soon as an uncustomized snapshot exists, whether or not the order actually
        /// differs from it. Otherwise, true if any tool reports its own customizations.
        /// </summary>
        internal bool HasCustomizations 
        {
            get 
            { 
                if ( this.HasUncustomizedTools )
                    return true;

                foreach ( ToolBase tool in this )
                {
                    if ( tool.HasCustomizations )
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this collection
        /// has at least one item or it has uncustomized tools.
        /// </summary>
        internal bool HasTools
        {
            get
            {
                // A snapshot with entries counts too, so a collection that was emptied after its
                // snapshot was taken still reports tools.
                if (this.Count > 0)
                    return true;

                if (this.unCustomizedTools != null && this.unCustomizedTools.Count > 0)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// True even for an empty snapshot; VerifyUncustomizedToolsCached stores an empty ArrayList
        /// when the collection has no tools.
        /// </summary>
        internal bool HasUncustomizedTools 
        {
            get { return null != this.unCustomizedTools; }
        }

        /// <summary>
        /// Both the owner's object and its manager must exist. While this is false, AddHelper
        /// stores tools as they are, or clones them, without the root-tool and instance-tool
        /// handling. The owner itself is dereferenced without a check.
        /// </summary>
        internal bool HookedUp
        {
            get
            {
                return null != this.owner.Object && null != this.owner.ToolbarsManager;
            }
        }

        internal bool OwnerIsApplicationMenuArea
        {
            get { return this.owner != null && this.owner.Object is ApplicationMenuArea; }
        }

        internal bool OwnerIsBackStageMenuArea
        {
            get { return this.owner != null && this.owner.Object is NavigationMenu; }
        }

        internal bool OwnerIsOptionSet
        {
            get { return null != this.owner && this.owner.Object is OptionSet; }
        }

        /// <summary>
        /// Checks the underlying tool, so this is also true when the owner is an instance tool
        /// whose underlying tool is a PopupMenuTool.
        /// </summary>
        internal bool OwnerIsPopupMenu
        {
            get
            {
                return null != this.owner &&
                        this.owner.Object is ToolBase &&
                        ( this.owner.Object as ToolBase ).UnderlyingTool is PopupMenuTool;
            }
        }

        internal bool OwnerIsRibbonGroup
        {
            get { return this.owner != null && this.owner.Object is RibbonGroup; }
        }

        internal bool OwnerIsToolbar
        {
            get { return this.owner != null && this.owner.Object is UltraToolbarBase; }
        }

        internal bool OwnerIsToolbarsManager
        {
            get { return this.owner != null && this.owner.Object is UltraToolbarsManager; }
        }

        internal bool OwnerIsSharedProps
        {
            get
            {
                return this.owner != null && this.owner.Object is SharedProps;
            }
        }

        internal ApplicationMenuArea OwningApplicationMenuArea
        {
            get
            {
                return this.owner != null ? this.owner.Object as ApplicationMenuArea : null;
            }
        }

        internal NavigationMenu OwningBackStageArea
        {
            get
            {
                return this.owner != null ? this.owner.Object as NavigationMenu : null;
            }
        }

        internal bool SynchronizeUnCustomizedTools
        {
            get { return this.synchronizeUnCustomizedTools; }
            set { this.synchronizeUnCustomizedTools = value; }
        }

        internal ArrayList UnCustomizedTools
        {
            get { return this.unCustomizedTools; }
        }

        internal int Version
        {
            get { return this.version; }
        }

        private System.Collections.Specialized.HybridDictionary KeyDictionary
        {
            // Only create the HybridDictionary for root tools collections.
            get
            {
                // The dictionary is created case-insensitive (second argument true) and sized by
                // InitialCapacity. Every other collection type gets null here and keeps using
                // linear base lookups.
                if (this.keyDictionary == null && this is RootToolsCollection)
                    this.keyDictionary = new System.Collections.Specialized.HybridDictionary(this.InitialCapacity, true);

                return this.keyDictionary;
            }
        }

        private bool OwnerIsTemporaryToolbar
        {
            get
            {
                // A toolbar counts as temporary when it has a tearaway owner tool or root
                // toolbars. AddHelper then skips removing other instances, and LogicallyRemoveTool
                // skips the popup-source path unless told otherwise.
                if (this.OwnerIsToolbar)
                {
                    UltraToolbar toolbar = this.owner as UltraToolbar;
                    if (null != toolbar && (toolbar.TearawayToolOwner != null || toolbar.RootToolbars != null))
                        return true;
                }

                return false;
            }
        }

        private PopupMenuTool OwningPopupMenu
        {
            get
            {
                // Either the popup that directly owns this collection, or, for a torn-away
                // toolbar, the popup menu it was torn from.
                if (this.OwnerIsPopupMenu)
                    return this.owner.Object as PopupMenuTool;

                if (this.OwnerIsToolbar)
                {
                    UltraToolbar tb = owner as UltraToolbar;
                    if (null != tb && null != tb.TearawayToolOwner)
                    {
                        // Toolbars hosting a popup control container have no popup tools to
                        // mirror, so they resolve to no popup.
                        if (tb.ToolbarType == ToolbarType.ControlContainerHostForPopupMenu)
                            return null;

                        PopupMenuTool pmt = tb.TearawayToolOwner as PopupMenuTool;
                        if (null != pmt)
                            return pmt;
                    }
                }

                return null;
            }
        }

        private ToolsCollectionBase ToolsCollectionToSynchronizeWith
        {
            get
            {
                // Finds the collection this one mirrors; null means this collection is its own
                // source. The checks run in order: system menus mirror nothing, then ribbon groups
                // with an underlying group, then popup menus through their root tool.
                Object tempOwner = this.Owner;

                if (tempOwner is SystemMenuTool)
                    return null;

                RibbonGroup group = tempOwner as RibbonGroup;
                if (null != group)
                {
                    RibbonGroup underlyingGroup = group.UnderlyingGroup;
                    if (null != underlyingGroup)
                        return underlyingGroup.Tools;
                }

                PopupMenuTool pmt = this.OwningPopupMenu;

                if (null == pmt)
                    return null;

                // The root popup's own collection is the source for all of its instances, so it
                // mirrors nothing.
                if (this.OwnerIsPopupMenu && pmt.IsRootTool)
                    return null;

                // Instances and torn-away toolbars reach the root PopupMenuTool through
                // SharedProps. For example, one menu placed on two toolbars gives two instance
                // collections that both return the root tool's Tools.
                PopupMenuTool pmtRoot = pmt.SharedProps.RootTool as PopupMenuTool;
                if (null == pmtRoot)
                    return null;

                return pmtRoot.Tools;
            }
        }
        #endregion Internal Properties

        #region Public Methods
        /// <summary>
        /// IList member.
        /// </summary>
        /// <param name="tool"></param>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public virtual int Add( ToolBase tool )
        {
            // A null tool raises ArgumentException rather than ArgumentNullException. Otherwise
            // AddHelper appends (-1) and honours the read-only status.
            if ( tool == null )
                throw new ArgumentException( SR.GetString("LE_V2_Exception_70") );

            return this.AddHelper( tool, true, -1 );
        }

        /// <summary>
        /// Adds a new range of tools to the collection.
        /// </summary>
        /// <param name="tools">range of tools to add</param>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public virtual void AddRange( ToolBase[] tools )
        {
            // validate params
            if ( tools == null )
                throw new ArgumentNullException( "tools" );
            
            // Tools are added one at a time through the virtual Add. If one fails part way, the
            // tools before it stay added.
            foreach ( ToolBase tool in tools )
                this.Add( tool );
        }

        /// <summary>
        /// Removes all tools.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public virtual void Clear()
        {
            // The read-only check runs before anything else changes.
            if ( this.IsReadOnly )
                throw new InvalidOperationException( SR.GetString("LE_V2_Exception_71") );

            UltraToolbarsManager tbManager = this.ToolbarsManager;
            // Outside customization, the snapshot is discarded first, so the cleared state becomes
            // the new baseline. During customization it is kept so that ResetCustomizations can
            // still restore it.
            if ( null != this.unCustomizedTools && null != tbManager && !tbManager.Customizing )
                this.ClearUnCustomizedTools();

            // Stops Count and indexer reads during removal from resyncing this mirror; the finally
            // block resets the flag even if a removal throws.
            this.clearingCollection = true;
            try
            {
                // Each tool is first removed logically, leaving instance lists, source collections
                // and owner callbacks consistent. InternalClear then empties whatever the logical
                // pass left in this list.
                this.LogicallyRemoveAllTools();

                this.InternalClear();

                if ( null != this.keyDictionary )
                    this.keyDictionary.Clear();
            }
            finally
            {
                this.clearingCollection = false;
            }

            // A rebuild in progress suppresses the notification; otherwise listeners get one Tools
            // change for the whole clear.
            if ( false == this.synchronizingPopupMenuToolsCollection )
                this.NotifyPropChange( PropertyIds.Tools );
        }

        /// <summary>
        /// Returns a typed ToolEnumerator to enumerate the contained tools. 
        /// </summary>
        /// <returns></returns>
        public ToolEnumerator GetEnumerator()
        {
            // The typed enumerator is what foreach over this collection uses throughout this type.
            return new ToolEnumerator( this );
        }


        /// <summary>
        /// IList member.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="tool"></param>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public virtual void Insert( int index, ToolBase tool )
        {
            // Same as Add but inserts at the given index. This public path does no range check of
            // its own, unlike InternalInsertAt.
            if ( tool == null )
                throw new ArgumentException( SR.GetString("LE_V2_Exception_70") );

            this.AddHelper( tool, true/*honorReadOnlyStatus*/, index );
        }

        /// <summary>
        /// Inserts a previously removed tool at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which the tool should be inserted.</param>
        /// <param name="tool">The tool to insert.</param>
        /// <param name="clone">Indicates whether the tool should be cloned before it's added.</param>
        /// <param name="excludedToolKeys">Keys of tools to remove from an inserted popup menu.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ToolBase InsertToolForRibbonCustomization(int index, ToolBase tool, bool clone, List<string> excludedToolKeys)
        {
            // Returns null unless the manager reports ribbon customization in progress. With no
            // manager at all, the insert goes ahead.
            if (null != this.ToolbarsManager && !this.ToolbarsManager.RibbonCustomizationInProgress)
                return null;

            // With clone true, the passed tool stays untouched and a copy is inserted; with clone
            // false, the passed object itself is inserted.
            ToolBase toolLocate = clone ? (tool.CloneTool()) : tool;

            PopupMenuTool tempTool2 = toolLocate as PopupMenuTool;
            if (null != tempTool2 && null != excludedToolKeys)
            {
                // Each excluded key is located with IndexOf and removed from the popup's Tools;
                // keys not found are skipped. With clone false, these removals change the caller's
                // own popup.
                foreach (string key in excludedToolKeys)
                {
                    int indexLocate = tempTool2.Tools.IndexOf(key);
                    if (0 <= indexLocate)
                        tempTool2.Tools.RemoveAt(indexLocate);
                }
            }

            MdiMergePlaceholderTool tempTool = toolLocate as MdiMergePlaceholderTool;

            // Merge placeholders skip AddHelper's read-only, key and cloning logic and are placed
            // with InternalInsert. Their merge properties are copied from the original tool's
            // instance props.
            if (null != tempTool)
            {
                // Preserve MergeProperties.
                tempTool.InstanceProps.CopyMergeProps(tool.InstanceProps);

                // A negative index means append at the end.
                if (index < 0)
                    index = this.Count;

                InternalInsert(index, toolLocate);

                if (this.ToolbarsManager != null)
                {
                    // Starts from the original's underlying tool. If an active MDI child manager
                    // exists and that tool does not belong to it, the child's tool with the same
                    // key is used when the child has one.
                    ToolBase tool2 = tool.UnderlyingTool;
                    UltraToolbarsManager child = this.ToolbarsManager.ActiveMdiChildManager;
                    if (child != null)
                    {
                        if (tool2 == null || tool2.ToolbarsManager != child)
                        {
                            int idx = child.Tools.IndexOf(toolLocate.Key);
                            if (idx >= 0)
                                tool2 = child.Tools[idx];
                        }
                    }

                    toolLocate.InternalSetUnderlyingTool(tool2);
                }
                else
                    tempTool.DelayUnderlyingToolHookup = true;
            }
            else
                index = AddHelper(toolLocate, false, index);

            // Re-reads the tool from the collection, so the caller gets the object actually stored
            // at that index, for example the clone AddHelper made, rather than the argument.
            toolLocate = this[index];

            toolLocate.Initialize(this);

            // Only an uncloned tool keeps the stock-item flag; a clone is never marked stock.
            toolLocate.IsStockItem = !clone && tool.IsStockItem;

            // Cached merge positions are recomputed with force from a copy of the current list, so
            // placeholder positions include this insertion.
            CacheMdiMergeToolsPositionsAndOccurrences(this.CloneIntoList(), true);

            return toolLocate;
        }

        /// <summary>
        /// IList member.
        /// </summary>
        /// <param name="tool"></param>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public virtual void Remove( ToolBase tool )
        {
            // Honours the read-only status; RemoveHelper raises InvalidOperationException for a
            // null tool.
            this.RemoveHelper( tool, true );
        }

        /// <summary>
        /// IList member.
        /// </summary>
        /// <param name="index"></param>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public virtual void RemoveAt( int index )
        {
            // The read-only check comes first. The sync that follows means the index is checked
            // against the refreshed list, and an index outside 0..Count-1 raises
            // ArgumentException.
            if ( this.IsReadOnly )
                throw new InvalidOperationException( SR.GetString("LE_V2_Exception_72") );

            this.EnsurePopupMenuToolsCollectionInSync();

            if ( index >= this.Count || index < 0 )
                throw new ArgumentException( SR.GetString( "LE_V2_Exception_8" ) );

            ToolBase tool = this[ index ];
            if ( null != tool )
                this.LogicallyRemoveTool( tool, true );
        }
        #endregion //Public Methods

        #region Internal Methods


        #region AddHelper

        /// <summary>
        /// Central add path; it returns the index used. It has five branches: the owner is not
        /// hooked up; the owner is the manager, so the tool becomes a root tool; the tool belongs
        /// to another manager, which throws; the owner shares tools or the tool is a system tool,
        /// so it is stored as is; otherwise, an instance clone bound to the root tool's SharedProps
        /// is added, possibly into the source collection.
        /// </summary>
        protected internal int AddHelper(ToolBase tool, bool honorReadOnlyStatus, int insertAtIndex)
        {
            // ensure collection is not read only
            if ( honorReadOnlyStatus && this.IsReadOnly )
                throw new InvalidOperationException( SR.GetString("LE_V2_Exception_73") );

            // throw if key is null or empty
            if (tool.Key == null || tool.Key.Length < 1)
                throw new InvalidOperationException(SR.GetString("LE_V2_Exception_74"));

            // Under AllowMergePlaceholderDuplicates, only merge placeholders may share a key. A
            // non-placeholder tool is rejected when any existing non-placeholder has the same
            // lowercase key, which costs one linear scan per add.
            if ((this.allowDuplicates == AllowDuplicates.AllowMergePlaceholderDuplicates && !tool.IsMdiMergeTool))
            {
                string key = ((IKeyedSubObjectEx)tool).KeyLowercaseInterned;
                int count = this.Count;
                for (int i = 0; i < count; i++)
                {
                    ToolBase existingTools = this[i];
                    if (!existingTools.IsMdiMergeTool && key == ((IKeyedSubObjectEx)existingTools).KeyLowercaseInterned)
                        throw new ArgumentException(SR.GetString("KeyAlreadyExists"));
                }
            }

            int index = 0;

            UltraToolbarsManager thisToolManager = this.ToolbarsManager;
            UltraToolbarsManager toolManager = tool.ToolbarsManager;

            // if this collection's owner hasn't been hooked up
            // we'll have to clone the tool when we 'add' it to
            // the collection
            if (!this.HookedUp)
            {
                if (insertAtIndex > -1)
                {
                    if (null != tool.ParentCollection &&
                        (null == this.owner ||
                         this.owner.CloneToolsWhenAddedToCollection(this)))
                    {
                        this.InternalAdd(tool.Clone(true), insertAtIndex);
                    }
                    else
                    {
                        this.InternalAdd(tool, insertAtIndex);
                    }

                    // On the insert path, the requested index is reported as the result.
                    index = insertAtIndex;
                }
                else
                {
                    if (null != tool.ParentCollection &&
                        (null == this.owner ||
                         this.owner.CloneToolsWhenAddedToCollection(this)))
                    {
                        index = this.InternalAdd(tool.Clone(true));
                    }
                    else
                        index = this.InternalAdd(tool);
                }
            }
            else if (this.OwnerIsToolbarsManager)
            {
                // A new root tool must not belong to any manager yet. A tool from a different
                // manager and a tool already in this manager raise different exceptions.
                if (null != toolManager)
                {
                    if (null != thisToolManager && toolManager != thisToolManager)
                        throw new InvalidOperationException(SR.GetString("LE_V2_Exception_76"));

                    throw new InvalidOperationException(SR.GetString("LE_V2_Exception_75"));
                }

                // Verify the key of the tool being added isn't already being used.
                this.ValidateKeyIsntUsed(tool.Key);

                // The tool becomes its own root, so later instance clones made through GetRootTool
                // share its SharedProps.
                tool.SharedProps.InternalSetRootTool(tool);

                if (insertAtIndex > -1)
                {
                    this.InternalAdd(tool, insertAtIndex);
                    index = insertAtIndex;
                }
                else
                    index = this.InternalAdd(tool); 

                // Non-popup root tools drop their instance props, while popup menus keep theirs.
                if (!(tool is PopupMenuTool))
                    tool.InternalSetInstanceProps(null);

                // initialize the PopupMenuTool's tools collection so it will be
                // hooked up with the right toolbars manager
                PopupMenuTool pmt = tool as PopupMenuTool;
                // The popup's own tools are hooked to the manager now, unless the manager is still
                // initializing.
                if (null != pmt && false == this.ToolbarsManager.Initializing)
                    pmt.Tools.HookUpTools();
            }
            else if (null != thisToolManager && null != toolManager && toolManager != thisToolManager)
                throw new InvalidOperationException(SR.GetString("LE_V2_Exception_76")); 
            else if (false == owner.CloneToolsWhenAddedToCollection(this) ||
                // The system tools are always shared.
                tool is SystemActionTool ||
                tool is SystemMenuTool)
            {
                if (insertAtIndex > -1)
                {
                    this.InternalAdd(tool, insertAtIndex);
                    index = insertAtIndex;
                }
                else
                    index = this.InternalAdd(tool); 
            }
            else
            {
                // The default branch treats the passed tool as a template. The root tool with the
                // same identity must already exist in the manager, or InvalidOperationException is
                // raised.
                ToolBase toolLocate = this.owner.ToolbarsManager.GetRootTool(tool);

                if (null == toolLocate)
                    throw new InvalidOperationException(SR.GetString("LE_V2_Exception_77"));

                // Takes the uncustomized snapshot before the change when the manager is
                // customizing.
                OnAboutToModifyCollection();
                // Binding the passed tool to the root's SharedProps before cloning makes the clone
                // share them, and lets GetIndexOfTool match existing instances of the same root.
                tool.InternalSetSharedProps(toolLocate.SharedProps);

                ToolBase clonedTool = tool.Clone(true);
                // Position of an instance of the same root already in this collection, or -1 when
                // there is none.
                int existingIndex = this.GetIndexOfTool(tool);

                ToolsCollectionBase toolsCollection = this.ToolsCollectionToSynchronizeWith;

                // A non-root popup whose source cannot be resolved cannot be edited, so this
                // throws instead of editing the mirror alone.
                if (null == toolsCollection && this.OwningPopupMenu != null && !this.OwningPopupMenu.IsRootTool)
                    throw new InvalidOperationException(SR.GetString("LE_V2_Exception_78"));

                if (null == toolsCollection)
                    toolsCollection = this;

                // When multiple instances are not allowed (and this is not a temporary toolbar),
                // every existing instance is removed first. If the removed one came before the
                // target, the target shifts down: an old instance at 1 with an insert at 4 gives
                // an insert at 3.
                if (false == tool.AllowMultipleInstancesResolved && false == this.OwnerIsTemporaryToolbar)
                {
                    tool.SharedProps.RemoveToolInstancesHelper(false);

                    if (existingIndex > -1 && insertAtIndex > -1 && insertAtIndex > existingIndex)
                        insertAtIndex--;
                }

                // The clone goes into the source collection, and mirrors pick it up on their next
                // sync; the index returned is its position in that source.
                if (insertAtIndex > -1)
                    index = toolsCollection.InternalAdd(clonedTool, insertAtIndex);
                else
                    index = toolsCollection.InternalAdd(clonedTool);

                // Registers the clone in the shared instance list when adding it did not already
                // do so. The list's AddHelper is called without the read-only check and appends.
                if (clonedTool.SharedProps.ToolInstances.IndexOf(clonedTool) < 0)
                    clonedTool.SharedProps.ToolInstances.AddHelper(clonedTool, false, -1);

                // Only this instance-clone branch updates the uncustomized snapshot after an add
                // outside customization.
                SynchronizeUnCustomizedToolsOnAdd(clonedTool);
            }

            return index;
        }

        #endregion //AddHelper

        /// <summary>
        /// Called when the collection is disposed.
        /// </summary>
        protected override void OnDispose()
        {
            // Each tool in the list is unhooked and disposed before the list and dictionary are
            // emptied and the dictionary is released.
            foreach (ToolBase tool in this)
            {
                tool.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                tool.Dispose();
            }

            this.InternalClear();

            if (null != this.keyDictionary)
            {
                this.keyDictionary.Clear();
                this.keyDictionary = null;
            }
        }

        /// <summary>
        /// Called when a PropChange notification has been received from a sub item.
        /// </summary>
        /// <param name="propChange">A <see cref="PropChangeInfo"/> object that describes this change.</param>
        protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange)
        {
            // Any tool's change is forwarded as a Tools change wrapping the original notification.
            this.NotifyPropChange(PropertyIds.Tools, propChange);

            // For root and merged collections, a change to a tool's shared state bumps the version
            // of every menu and application menu area holding an instance, so their mirrors
            // rebuild on their next read.
            if (this is RootToolsCollection || this is MergedToolsCollection)
            {
                ToolBase tool = propChange.Source as ToolBase;
                if (null != tool)
                {
                    foreach ( ToolBase instanceOwnerTool in tool.SharedProps.ToolInstances )
                    {
						if ( instanceOwnerTool.OwnerIsMenuInternal )
							instanceOwnerTool.OwningMenuInternal.Tools.BumpVersion( );

						ApplicationMenuAreaBase areaBase = instanceOwnerTool.OwningApplicationMenuAreaBase;

						if ( null != areaBase )
							areaBase.Tools.BumpVersion( );
                    }
                }
            }
        }

        internal void BumpVersion()
        {
            // Only a collection that mirrors nothing counts its own changes; a mirror takes its
            // source's version at the end of each sync.
            if (null == this.ToolsCollectionToSynchronizeWith)
                this.version++;
        }

        /// <summary>
        /// Walks the merge placeholders in order. Placeholders without a cached owner index or
        /// occurrence increase running offsets, and later placeholders that have cached values are
        /// shifted by those offsets, counted separately for each lowercase key.
        /// </summary>
        internal void CacheMdiMergeToolsPositionsAndOccurrences(IList<ToolBase> parentTools, bool forceCaching)
        {
            int mergePlaceholderParentIndex;
            Dictionary<string, int> mergePlaceholderKeyOccurrenceMap;

            mergePlaceholderParentIndex = 0;
            mergePlaceholderKeyOccurrenceMap = new Dictionary<string, int>();

            for (int i = 0; i < parentTools.Count; i++)
            {
                ToolBase parentTool = parentTools[i];

                // Example: [P1, X, P2], both placeholders with key "a"; P1 has index and
                // occurrence -1, P2 has index 3 and occurrence 1. P1 raises the index offset to 1
                // and sets the offset for "a" to 1. P2 becomes index 4 and occurrence 2.
                if (parentTool.IsMdiMergeTool)
                {
                    if (0 <= parentTool.CachedOwnerIndex)
                        parentTool.CachedOwnerIndex = parentTool.CachedOwnerIndex + mergePlaceholderParentIndex;
                    else
                        mergePlaceholderParentIndex++;

                    string keyLowercased = ((IKeyedSubObjectEx)parentTool).KeyLowercaseInterned;
                    int occurrenceOffset;
                    if (false == mergePlaceholderKeyOccurrenceMap.TryGetValue(keyLowercased, out occurrenceOffset))
                        occurrenceOffset = 0;

                    if (0 <= parentTool.CachedOwnerOccurrence)
                        parentTool.CachedOwnerOccurrence = parentTool.CachedOwnerOccurrence + occurrenceOffset;
                    else
                        mergePlaceholderKeyOccurrenceMap[keyLowercased] = occurrenceOffset + 1;

                    // forceCaching picks the forced variant of position caching; the plain variant
                    // is used from MergeMdiChildTools.
                    if (forceCaching)
                        parentTool.ForceCacheMdiMergeToolPositionInOwner();
                    else
                        parentTool.CacheMdiMergeToolPositionInOwner();
                }
            }
        }

        internal void CacheUnCustomizedToolInfoOnTools()
        {
            // Tools in the snapshot but absent from the list (Index < 0) record their uncustomized
            // information against this collection.
            if (null == this.unCustomizedTools)
                return;

            foreach (ToolBase tool in this.unCustomizedTools)
            {
                if (tool.Index < 0)
                    tool.CacheUnCustomizedInfo(this);
            }
        }

        internal void ChangeIndexOf(ToolBase tool, int newIndex)
        {
            // The sync makes this mirror's positions match its source, which the forwarding below
            // relies on.
            this.EnsurePopupMenuToolsCollectionInSync();

            // A popup-instance collection whose owner object is not itself a PopupMenuTool refuses
            // reordering.
            if (this.OwnerIsPopupMenu && !(this.Owner is PopupMenuTool))
                throw new InvalidOperationException(SR.GetString("LE_V2_Exception_79"));

            ToolsCollectionBase toolsCollection = this.ToolsCollectionToSynchronizeWith;

            if (null == toolsCollection && this.OwningPopupMenu != null && !this.OwningPopupMenu.IsRootTool)
                throw new InvalidOperationException(SR.GetString("LE_V2_Exception_78"));

            // A mirror moves the source's tool at the same position and stops; its own list
            // follows on the next sync.
            if (null != toolsCollection)
            {
                toolsCollection.ChangeIndexOf(toolsCollection[tool.Index], newIndex);
                return;
            }

            // The key lookup uses the dictionary in root collections and the base search
            // elsewhere.
            if (tool == null || (!this.Exists(tool.Key)) )
                throw new ArgumentException(SR.GetString("LE_V2_Exception_80"));
            
            if (newIndex < 0)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_81"));

            // With one tool there is nothing to move, so neither the version nor the notification
            // changes.
            if ( this.Count == 1 )
                return;

            OnAboutToModifyCollection();

            // The move is a removal followed by an insertion, so newIndex is counted in the
            // shortened list: moving A in [A, B, C] to 2 gives [B, C, A].
            int oldIndex = this.IndexOf(tool);
			if ( oldIndex != newIndex )
			{
				InternalRemoveAt( oldIndex );
				InternalInsert( newIndex, tool );
			}

			// The version is bumped even when the index did not change.
			BumpVersion();

			if ( !this.synchronizingPopupMenuToolsCollection )
				this.NotifyPropChange(PropertyIds.Tools);
        }

        internal void ClearInternal()
        {
            // Like Clear, but without the read-only check and without discarding the uncustomized
            // snapshot.
            this.clearingCollection = true;
            try
            {
                if (!(this.owner is SystemMenuTool))
                    this.LogicallyRemoveAllTools();

                this.InternalClear();

                if (null != this.keyDictionary)
                    this.keyDictionary.Clear();
            }
            finally
            {
                this.clearingCollection = false;
            }

            if (false == this.synchronizingPopupMenuToolsCollection)
                this.NotifyPropChange(PropertyIds.Tools);
        }

        internal bool ContainsOffice2007Tool()
        {
            // True when any tool needs Office 2007 view-style support; InternalAdd refuses such
            // tools in root collections whose manager cannot support that style.
            int count = this.Count;
            for (int i = 0; i < count; i++)
            {
                ToolBase tool = this[i];

                if (null != tool && tool.RequiresOffice2007Support)
                    return true;
            }

            return false;
        }

        internal bool ContainsVisibleTools(bool considerBumpedStatus)
        {
            // True when any tool is visible (considerBumpedStatus is passed on); the UI Automation
            // stub uses this before looking for children.
            int count = this.Count;
            for (int i = 0; i < count; i++)
            {
                if (this[i].IsVisible(considerBumpedStatus))
                    return true;
            }

            // A ToolsCollection showing a new-tool placeholder counts as visible even when it
            // holds no visible tools.
            ToolsCollection tools = this as ToolsCollection;
            if (null != tools && null != tools.NewToolPlaceHolder)
                return true;

            return false;
        }

        internal void DisconnectMergedTools()
        {
            // Undoes merge state recursively. For each root tool, every instance caches its merge
            // position, and popup menus lose the replaced-by-child flag before each tool gets
            // OnMergeDisconnect.
            foreach (ToolBase tool in this)
            {
                if (tool.IsRootTool)
                {
                    foreach (ToolBase instanceTool in tool.SharedProps.ToolInstances)
                        instanceTool.CacheMdiMergeToolPositionInOwner();
                }

                PopupMenuTool pmt = tool as PopupMenuTool;
                if (null != pmt)
                {
                    pmt.IsReplacedByMdiChildMenu = false;

                    // Only popups whose Tools collection already exists are visited, so walking
                    // the tree creates no new collections. In the root collection, their versions
                    // are bumped so mirrors rebuild.
                    if (pmt.HasToolsCollectionBeenCreated)
                    {
                        pmt.Tools.DisconnectMergedTools();

                        if (this.OwnerIsToolbarsManager)
                            pmt.Tools.BumpVersion();
                    }
                }

                tool.OnMergeDisconnect();
            }
        }

        internal int GetIndexOfTool(ToolBase tool)
        {
            // Matches by SharedProps, so any instance of the same root counts; the first match in
            // list order is returned.
            for( int i = 0; i < this.Count; i++ )
            {
                if ( this[i].SharedProps == tool.SharedProps )
                    return i;
            }

            return -1;
        }

		internal ToolBase GetToolThatContainsControl( Control containedControl )
		{
			// A null control raises ArgumentNullException, with a localized resource string as the
			// parameter name.
			if ( containedControl == null )
				throw new ArgumentNullException( SR.GetString( "LER_Exception_13" ) );

			foreach ( ToolBase tool in this )
			{
				if ( !tool.IsControlContainer )
					continue;

				// A shared contained control is reported through ToolWithContainedControl rather
				// than the tool that matched.
				if ( tool.IsContainedControlShared )
				{
					if (tool.Control != containedControl)
						continue;

					return tool.ToolWithContainedControl;
				}

				if ( tool.Control == containedControl )
					return tool;

				// Otherwise the tool itself, or any instance of it that hosts the control, is
				// returned.
				foreach ( ToolBase instance in tool.SharedProps.ToolInstances )
				{
					if ( instance.Control == containedControl )
						return instance;
				}
			}

			return null;
		}

        internal int GetOccurrenceNumber(ToolBase tool)
        {
            // Returns the 1-based position of the tool among the tools sharing its lowercase key,
            // counted up to the tool itself, or 0 when it is absent. In [a, b, a', a], the tool a'
            // gets 2.
            int occurrence = 1;
            string keyString = ((IKeyedSubObjectEx)tool).KeyLowercaseInterned;
            for (int i = 0; i < this.Count; i++)
            {
                ToolBase next = this[i];

                if (next == tool)
                    return occurrence;

                // The cast to object makes this a reference comparison, so it depends on equal
                // keys yielding the same string instance.
                if (keyString == (object)((IKeyedSubObjectEx)next).KeyLowercaseInterned)
                {
                    occurrence++;
                }
            }
            return 0;
        }

        internal ToolBase GetOccurrenceOfTool(string keyLowercaseInterned, int occurrenceNumber)
        {
            // Inverse of GetOccurrenceNumber. An occurrence of 0, or one larger than the number of
            // matching tools, returns null.
            int occurence = 0;
            for (int i = 0; i < this.Count; i++)
            {
                ToolBase tool = this[i];

                // Use object reference equality instead of value equality.
                if (((IKeyedSubObjectEx)tool).KeyLowercaseInterned == (object)keyLowercaseInterned)
                {
                    occurence++;

                    if (occurence == occurrenceNumber)
                        return tool;
                }
            }
            return null;
        }

        internal ToolBase GetToolWithShortcut(int keyCode, Keys modifierKeys)
        {
            // Tools hidden by MDI merge or lacking an underlying tool are skipped. The first match
            // in list order wins, and a system menu tool's own tools are searched when the menu
            // itself does not match.
            foreach (ToolBase tool in this)
            {
                if ( !tool.IsHiddenByMdiMerge && null != tool.UnderlyingTool )
                {
                    if (tool.IsShortcutKey(keyCode, modifierKeys))
                        return tool;

                    SystemMenuTool systemMenuTool = tool as SystemMenuTool;

                    if (null != systemMenuTool)
                    {
                        ToolBase shortcutTool = systemMenuTool.Tools.GetToolWithShortcut(keyCode, modifierKeys);
                        if (null != shortcutTool)
                            return shortcutTool;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the tool at the specified index from either the uncustomized
        /// tools list or the visible tools collection.
        /// </summary>
        /// <param name="toolIndex">The index of the tool to retrieve.</param>
        /// <param name="lookInUnCustomizedToolsList">Indicates whether to use the uncustomized tools list or the visible tools collection.</param>
        /// <returns>The tool at the specified index or null if it was not found.</returns>
        internal ToolBase GetUnsynchronizedTool(int toolIndex, bool lookInUnCustomizedToolsList)
        {
            // Reads from the source collection when this one is a mirror. A snapshot index must
            // lie within the snapshot, while the list path returns null at or beyond Count.
            ToolsCollectionBase toolsCollection = this.ToolsCollectionToSynchronizeWith;
            if (null == toolsCollection)
                toolsCollection = this;

            if (lookInUnCustomizedToolsList)
                return (ToolBase)toolsCollection.unCustomizedTools[toolIndex];

            if (toolIndex < toolsCollection.Count)
                return toolsCollection[toolIndex];

            return null;
        }

        internal int InternalAdd(ToolBase tool)
        {
            // Appends: -1 means no insert position.
            return this.InternalAdd(tool, -1);
        }

        /// <summary>
        /// Core insertion. It validates with the owner and the tool, checks Office 2007 support,
        /// hooks the change handler, caches the snapshot, inserts, then updates the dictionary and
        /// version, notifies, and finally calls the owner back.
        /// </summary>
        internal int InternalAdd(ToolBase tool, int insertAtIndex)
        {
            // validate tool
            if (!this.owner.CanAddTool(tool, this))
                throw new ArgumentException( SR.GetString("LE_V2_Exception_82") );

            // The tool's own CanAddToCollection check is skipped for the manager's root collection
            // and for SharedProps instance lists.
            if (null != tool && false == this.OwnerIsToolbarsManager && false == this.OwnerIsSharedProps && false == tool.CanAddToCollection(this))
                throw new ArgumentException(SR.GetString("LE_V2_Exception_82"));

            UltraToolbarsManager manager = this.ToolbarsManager;
            // Office 2007-only tools are refused in a root collection whose manager does not
            // support that view style, except while the manager is initializing.
            if ( null != tool && tool.RequiresOffice2007Support && 
                this.OwnerIsToolbarsManager && 
                false == manager.Initializing && false == manager.SupportsOffice2007ViewStyle )
            {
                throw new InvalidOperationException(SR.GetString("LE_Exception_2"));
            }

            // Subscribing routes the tool's changes to OnSubObjectPropChanged.
            tool.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            // Must run before List changes, so that a snapshot taken now holds the order from
            // before this add.
            OnAboutToModifyCollection();
            
			int index = 0;
			if (insertAtIndex > -1)
			{
				List.Insert(insertAtIndex, tool);
				index = insertAtIndex;
			}
			else
				index = List.Add( tool );

            tool.OnReAddedToCollection(this);

            // HybridDictionary.Add throws on a key already present (case-insensitively here), so
            // root collections rely on AddHelper's ValidateKeyIsntUsed having run first.
            if ( null != this.KeyDictionary )
                this.keyDictionary.Add( tool.Key, tool );

            BumpVersion();
            
			// Instance lists owned by SharedProps and rebuilds in progress raise no Tools
			// notification.
			if ( !this.synchronizingPopupMenuToolsCollection && !this.OwnerIsSharedProps )
                this.NotifyPropChange(PropertyIds.Tools);

            // notify owner that tool was added to collection
            this.owner.OnToolAddedToCollection(tool, this);

            return index;
        }

        internal int InternalInsertAt(ToolBase tool, int index, bool honorReadOnlyStatus)
        {
            if (tool == null)
                throw new ArgumentException( SR.GetString("LE_V2_Exception_70") );

            // Index may equal Count, which appends; anything outside 0..Count raises
            // ArgumentException.
            if ( index < 0 || index > this.Count )
                throw new ArgumentException( SR.GetString("LE_V2_Exception_83") );

            return this.AddHelper( tool, honorReadOnlyStatus, index );
        }

        internal bool InternalRemove(ToolBase tool, bool notifyListeners)
        {
            // Returns false for a null tool, or for a tool that cannot be matched here; true after
            // a removal.
            if (tool == null)
                return false;

            OnAboutToModifyCollection();

            // A tool from another collection is translated to this collection's copy. Popups and
            // toolbars match by the same key and occurrence, so removing the second "save" from
            // another instance removes this collection's second "save". Otherwise the key is
            // looked up when the object itself is absent.
            if ( tool.ParentCollection != this )
            {
                bool foundOccurrence = false;

                if (null != tool.ParentCollection && (OwnerIsPopupMenu || OwnerIsToolbar))
                {
                    int occurence = tool.ParentCollection.GetOccurrenceNumber(tool);
                    tool = this.GetOccurrenceOfTool(((IKeyedSubObjectEx)tool).KeyLowercaseInterned, occurence);
                    if (tool == null)
                        return false;

                    foundOccurrence = true;
                }
                
                if( !foundOccurrence && !this.Contains( tool) )
                {
                    int index = this.IndexOf( tool.Key );
                    if ( index >= 0 )
                        tool = this[index];
                    else
                        return false;
                }
            }

            // The owner is told before the removal and again after it.
            this.owner.OnBeforeToolRemovedFromCollection(tool, this);

            // Base removal by object; the key dictionary, version, snapshot and handler are
            // updated afterwards.
            this.InternalRemove(tool);

            // remove tool from dict
            if (null != this.KeyDictionary)
                this.keyDictionary.Remove(tool.Key);
			
			BumpVersion();

			SynchronizeUnCustomizedToolsOnRemove( tool );

			tool.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			if ( notifyListeners && !this.synchronizingPopupMenuToolsCollection )
				this.NotifyPropChange(PropertyIds.Tools);

            // Removing a popup also removes the tearaway toolbars of its descendants, and a
            // torn-off tool's own toolbar is removed from the manager.
            if ( tool is PopupToolBase )
                ((PopupToolBase)tool).RemoveDescendantTearawayToolbars( );

			UltraToolbarsManager tbManager = this.ToolbarsManager;

			if ( null != tbManager && tool is TearawayToolBase && ((TearawayToolBase)tool).IsTearawayToolbarCreated )
				tbManager.Toolbars.Remove( ((TearawayToolBase)tool).TearawayToolbar );

            // notify owner that tool was removed from collection
            this.owner.OnToolRemovedFromCollection(tool, this);
                
            return true;
        }

        internal void Initialize(IToolsCollectionOwner owner)
        {
            // Binds the owner and rehooks every tool, which is needed after deserialization or
            // when the collection is reparented.
            this.owner = owner;

            if (this.owner != null)
                this.allowDuplicates = this.owner.AllowDuplicateKeysInCollection(this);
            else
                this.allowDuplicates = AllowDuplicates.Never;

            // An existing dictionary is cleared and refilled below; a collection without one does
            // not get one here.
            if (null != this.keyDictionary)
                this.keyDictionary.Clear();

            bool syncPopupCollections = this is RootToolsCollection || this is MergedToolsCollection;

            // Popup menus in root and merged collections are handled in a second pass, after every
            // tool has been initialized.
            List<ToolBase> popupTools = new List<ToolBase>();
            foreach (ToolBase tool in this)
            {
                if (tool is PopupMenuTool && syncPopupCollections)
                    popupTools.Add(tool);

                tool.Initialize(this);
                tool.SubObjectPropChanged += this.SubObjectPropChangeHandler;

                if (null != this.keyDictionary)
                    this.keyDictionary.Add(tool.Key, tool);
            }

            foreach (ToolBase tool in popupTools)
            {
                // The handler is detached while the popup's deserialized instances and tools are
                // hooked up, so changes raised during that setup are not forwarded, and then
                // attached again.
                tool.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                PopupMenuTool pmt = (PopupMenuTool)tool;
                pmt.HookupDeserializedToolsInstance();
                pmt.InitializeTools(this);
                tool.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }

            if (null != this.unCustomizedTools)
            {
                // Snapshot tools are initialized too and, when the manager has a root tool for
                // them, rebound to that root's SharedProps.
                foreach (ToolBase tool in this.unCustomizedTools)
                {
                    tool.Initialize(this);

                    UltraToolbarsManager tm = this.ToolbarsManager;
                    if (null != tm)
                    {
                        ToolBase rootTool = tm.GetRootTool(tool);
                        if (null != rootTool)
                        {
                            tool.InternalSetSharedProps(rootTool.SharedProps);
                            tool.SharedProps.InternalSetRootTool(rootTool);
                        }
                    }

                    tool.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
            }
        }

        internal void MergeAuxiliaryMdiChildTools()
        {
            // Runs only after ribbon customization and with an active MDI child manager.
            UltraToolbarsManager manager = this.ToolbarsManager;
            if (null == manager || !manager.HasBeenRibbonCustomized)
                return;

            UltraToolbarsManager childManager = this.ToolbarsManager.ActiveMdiChildManager;
            if (null == childManager)
                return;

            IComparer<ToolBase> comparer = ToolsCollectionBase.ToolMergeComparer.Instance;

            RootToolsCollection childTools = childManager.Tools;
            List<ToolBase> parentTools = this.CloneIntoList();

            foreach (ToolBase tool in this.List)
            {
                // Each placeholder that is its own underlying tool and was not replaced is merged
                // with every child tool that compares equal under ToolMergeComparer (same key,
                // type and occurrence). The loop index starts at -1 for each pair.
                if (tool.IsMdiMergeTool && tool.UnderlyingTool == tool && !tool.WasReplacedDuringMerge)
                {
                    foreach (ToolBase childTool in childTools)
                    {
                        if (0 == comparer.Compare(tool, childTool))
                        {
                            int loopIndex = -1;

                            MenuMergeType childMergeType = UltraToolbarsManager.ResolveMergeType(tool, childTool);

                            tool.MergeWithChildInstanceTool(childMergeType, childTool, parentTools, ref loopIndex);
                        }
                    }
                }
            }
        }

		/// <summary>
		/// IMPORTANT: This method cannot be called twice without first calling
		/// ResetCustomization. It will unhook all the existing ToolInstances and
		/// then reestablish the hookup.
		/// </summary>
		/// <param name="childToolsCollection"></param>
		internal void MergeMdiChildTools(ToolsCollection childToolsCollection)
		{
            // A mirror does nothing; merging happens in the source and reaches mirrors through
            // syncing.
            if (null != this.ToolsCollectionToSynchronizeWith)
                return;

			UltraToolbarsManager tempToolbarsManager = this.ToolbarsManager;

			// Only merge with the tools of the active MDI child manager.
			if (null != childToolsCollection && childToolsCollection.ToolbarsManager != tempToolbarsManager.ActiveMdiChildManager)	
				return;

            IComparer<ToolBase> comparer = ToolsCollectionBase.ToolMergeComparer.Instance;

            // true selects the snapshot when one exists, so merging starts from the
            // pre-customization order.
            List<ToolBase> parentTools = this.CloneIntoList(true);

            // Both lists are sorted with the same comparer so the walk below can pair them in one
            // forward pass.
            if (parentTools.Count > 1)
                Utilities.SortMergeGeneric<ToolBase>(parentTools, comparer);

            List<ToolBase> childTools;
            List<ToolsCollectionBase.MergeToolData> requiredMergeToolsData;
            if (null == childToolsCollection)
            {
                childTools = new List<ToolBase>();
                requiredMergeToolsData = new List<ToolsCollectionBase.MergeToolData>(parentTools.Count);
            }
            else
            {
                childTools = childToolsCollection.CloneIntoList();
                requiredMergeToolsData = new List<ToolsCollectionBase.MergeToolData>(childTools.Count);
            }

            if (childTools.Count > 1)
                childTools.Sort(comparer);

            bool isThisPopupReplacedByMdiChildMenu;
            // When this popup is itself replaced by a child menu, all its tools are hidden.
            if (this.OwnerIsPopupMenu)
                isThisPopupReplacedByMdiChildMenu = this.OwningPopupMenu.IsReplacedByMdiChildMenu;
            else
                isThisPopupReplacedByMdiChildMenu = false;

            for (int i = 0; i < parentTools.Count; i++)
            {
                ToolBase tool = parentTools[i];

                if (isThisPopupReplacedByMdiChildMenu)
                    tool.IsHiddenByMdiMerge = true;
                else
                {
                    PopupMenuTool pmt = tool as PopupMenuTool;
                    // Otherwise merge placeholders start hidden and other tools visible, except
                    // popups already replaced by a child menu, which keep their flag.
                    if (null == pmt || false == pmt.IsReplacedByMdiChildMenu)
                        tool.IsHiddenByMdiMerge = tool.IsMdiMergeTool;
                }
            }

            int childToolIndex = 0;
			foreach( ToolBase childTool in childTools )
			{
                // After ribbon customization, child tools whose keys the owning ribbon group or
                // Quick Access Toolbar lists as non-autogenerate are skipped.
                if (tempToolbarsManager.HasBeenRibbonCustomized)
                {
                    if (this.OwnerIsRibbonGroup)
                    {
                        RibbonGroup grp = this.Owner as RibbonGroup;
                        if (grp.HasNonAutogenerateMergeToolKeys && grp.NonAutogenerateMergeToolKeys.Contains(childTool.Key))
                            continue;
                    }
                    else
                    {
                        QuickAccessToolbar qat = this.Owner as QuickAccessToolbar;
                        if (null != qat && qat.HasNonAutogenerateMergeToolKeys && qat.NonAutogenerateMergeToolKeys.Contains(childTool.Key))
                            continue;
                    }
                }

                PopupControlContainerToolBase ccTool = childTool as PopupControlContainerToolBase;
                // Control-container child tools are cleaned up before they take part in the merge.
                if (null != ccTool)
                    ccTool.CleanupForMerge();

                // Two-pointer walk. With parents [a, c, e] and children [c, d], child c stops the
                // pointer at 1, matches and moves it to 2. For child d the pointer stays on e,
                // which does not match, so d is handled by its own MergeType.
                while (childToolIndex < parentTools.Count && comparer.Compare(parentTools[childToolIndex], childTool) < 0)
                    childToolIndex++;

                ToolBase tempToolLocate = childToolIndex < parentTools.Count ? parentTools[childToolIndex] : null;
                // PopupRibbonGroupTool parents are never paired with a child tool.
                if (null != tempToolLocate && tempToolLocate is PopupRibbonGroupTool)
                    tempToolLocate = null;

                ToolsCollectionBase.MergeToolData mergeToolData = null;

                if (tempToolLocate != null && comparer.Compare(tempToolLocate, childTool) == 0)
                {
                    MenuMergeType childMergeType = UltraToolbarsManager.ResolveMergeType(tempToolLocate, childTool);

					// The merge may move childToolIndex itself through the ref argument before it
					// advances past the matched parent.
					mergeToolData = tempToolLocate.MergeWithChildInstanceTool(childMergeType, childTool, parentTools, ref childToolIndex);
                    childToolIndex++;
                }
                else
                {
                    Infragistics.Win.UltraWinToolbars.MenuMergeType mergeType = childTool.SharedProps.MergeType;
                    // An unmatched child tool yields merge data with no parent tool unless its
                    // merge type is Remove or unknown, in which case it is dropped.
                    switch (mergeType)
                    {
                        case Infragistics.Win.UltraWinToolbars.MenuMergeType.Default:
                        case Infragistics.Win.UltraWinToolbars.MenuMergeType.Add:
                        case Infragistics.Win.UltraWinToolbars.MenuMergeType.MergeItems:
                        case Infragistics.Win.UltraWinToolbars.MenuMergeType.Replace:
                            mergeToolData = new ToolsCollectionBase.MergeToolData(childTool, null, mergeType);
                            break;
                        case Infragistics.Win.UltraWinToolbars.MenuMergeType.Remove:
                        default:
                            break;
                    }
                }

                if (null != mergeToolData)
                    requiredMergeToolsData.Add(mergeToolData);
			}

            // Replacements are collected for the visible list unless this popup is replaced, and
            // for the snapshot when one exists. IsReplacementToolAlreadyInAddList stops the second
            // pass from queuing a tool twice.
            if (false == isThisPopupReplacedByMdiChildMenu)
                this.AddReplacementsForTools(false, requiredMergeToolsData);

            if (null != this.unCustomizedTools)
                this.AddReplacementsForTools(true, requiredMergeToolsData);

            List<ToolBase> visibleToolsSorted = new List<ToolBase>();

			// then add the missing child tools to the collection
            for (int i = 0; i < requiredMergeToolsData.Count; i++)
			{
                ToolsCollectionBase.MergeToolData mergeToolData = requiredMergeToolsData[i];

                ToolBase parentTool = mergeToolData.ChildTool;
                // The variable parentTool holds the merge data's child tool.
                // CreateMergeInstanceTool may return null, and then nothing is added for that
                // entry.
                ToolBase childTool = parentTool.CreateMergeInstanceTool(tempToolbarsManager, mergeToolData);
                
                if (null != childTool)
                {
					parentTool.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					parentTools.Add( childTool );
                    visibleToolsSorted.Add(childTool);
				}
            }

            // parentTools is re-sorted into display order: merge order, then host instances last,
            // then owner index, then placeholders after the tools they replace.
            if (parentTools.Count > 1)
                Utilities.SortMergeGeneric<ToolBase>(parentTools, ToolsCollectionBase.ToolMergeOrderComparer.Instance);

            // With a snapshot, the new tools are inserted in the order they now have in
            // parentTools.
            if (null != this.unCustomizedTools && visibleToolsSorted.Count > 1)
                Utilities.SortMergeGeneric<ToolBase>(visibleToolsSorted, new MergedToolsAddedComparer(parentTools));

			// then change the collection over to the new collection so all of
			// the added tools are preserved
            for (int i = 0; i < visibleToolsSorted.Count; i++)
			{
                ToolBase newTool = visibleToolsSorted[i];
                // The Tag carries the merge data for the new tool until it is inserted, and is
                // cleared right after.
                ToolsCollectionBase.MergeToolData mergeToolData = (ToolsCollectionBase.MergeToolData)newTool.Tag;

                int index = this.Count;
                
                // Without a snapshot the tool is appended. With one, a replacement goes right
                // after the tool it replaces. Any other tool goes after the nearest earlier tool
                // in parentTools that is visible and present in the list, or at 0: in parentTools
                // [A, B hidden, N] with A at list index 3, N is inserted at 4.
                if (this.unCustomizedTools != null)
                {
                    if (mergeToolData.IsToolBeingReplaced)
                        index = mergeToolData.ParentTool.Index + 1;
                    else
                    {
                        index = 0;

                        int parentToolsIndex = parentTools.IndexOf(newTool);
                        int previousIndex = parentToolsIndex - 1;
                        while (previousIndex >= 0)
                        {
                            ToolBase previousTool = parentTools[previousIndex];
                            if (previousTool.VisibleResolved)
                            {
                                int currentIndex = List.IndexOf(previousTool);
                                if (currentIndex >= 0)
                                {
                                    index = currentIndex + 1;
                                    break;
                                }
                            }

                            previousIndex--;
                        }
                    }
                }

				InternalInsert(index, newTool);
				newTool.InternalSetUnderlyingTool(mergeToolData.ChildTool);
				newTool.Tag = null;
			}

            // With a snapshot, the list keeps the positions chosen above and the snapshot takes
            // the full merged order. Without one, the list itself is replaced by the sorted
            // parentTools.
            ArrayList listLocate = this.unCustomizedTools;
            if (null == listLocate)
                listLocate = this.List;

            listLocate.Clear();
            listLocate.AddRange(parentTools);

            // Hook up merge placeholders that have no underlying tool to the
            // underlying tool of their root tool.
            if (null != this.unCustomizedTools)
            {
                foreach (ToolBase tool in this.List)
                {
                    // Placeholders with no raw underlying tool borrow the root tool's raw
                    // underlying tool when the root has the same type and type id. A placeholder
                    // that had its own instance props keeps them across the rebinding.
                    if (tool.IsMdiMergeTool && null == tool.UnderlyingToolRaw)
                    {
                        ToolBase rootTool = tempToolbarsManager.GetRootTool(tool);
                        if (null != rootTool && 
                            rootTool.GetType() == tool.GetType() && 
                            tool.UnderlyingToolTypeID == rootTool.UnderlyingToolTypeID)
                        {
                            if (null != rootTool.UnderlyingToolRaw)
                            {
                                InstanceProps invisibleRootInstanceProps = tool.HasInstanceProps ? tool.InstanceProps : null;

                                tool.InternalSetUnderlyingTool(rootTool.UnderlyingToolRaw);
                                tool.InternalSetInstanceProps(invisibleRootInstanceProps);
                            }
                        }
                    }
                }
            }

			this.MergeAuxiliaryMdiChildTools();

			// Cached positions are refreshed without force, and the version bump lets mirrors
			// rebuild.
			this.CacheMdiMergeToolsPositionsAndOccurrences(parentTools, false);
        
            this.BumpVersion();
		}

        internal void ResetCustomizations()
        {
            // A mirror forwards the reset to its source.
            ToolsCollectionBase tcbLocate = this.ToolsCollectionToSynchronizeWith;
            if (null != tcbLocate)
            {
                tcbLocate.ResetCustomizations();
                return;
            }

            if (this.isResettingCustomizations)
                return;

            try
            {
                isResettingCustomizations = true;

                // The snapshot is copied back into List directly, bypassing InternalAdd, so owner
                // callbacks and dictionary updates are not made here; each restored tool gets
                // OnReAddedToCollection instead. The snapshot is then dropped.
                if (null != this.unCustomizedTools)
                {
                    this.List.Clear();
                    this.List.AddRange(this.unCustomizedTools);

                    foreach (ToolBase tool in this.unCustomizedTools)
                        tool.OnReAddedToCollection(this);

                    this.ClearUnCustomizedTools();
                }

                // Every tool in the restored list has its cached position and state reset before
                // one version bump and one notification.
                foreach (ToolBase tool in this)
                {
                    tool.ResetCachePositionInOwner();
                    tool.ResetState();
                }

                this.BumpVersion();

                this.NotifyPropChange(PropertyIds.Tools);

            }
            finally
            {
                isResettingCustomizations = false;
            }
        }

        internal void RemoveHelper(ToolBase tool, bool honorReadOnlyStatus)
        {
            // Temporary toolbars stay protected from removals through the popup source path by
            // default.
            this.RemoveHelper(tool, honorReadOnlyStatus, /*allowRemoveForTemporaryToolbar*/ false);
        }

        internal void RemoveHelper(ToolBase tool, bool honorReadOnlyStatus, bool allowRemoveForTemporaryToolbar)
        {
            // The read-only check comes first, then the null check, each raising
            // InvalidOperationException.
            if (honorReadOnlyStatus && this.IsReadOnly)
                throw new InvalidOperationException( SR.GetString("LE_V2_Exception_72") );

            if (null == tool)
                throw new InvalidOperationException( SR.GetString("LE_V2_Exception_84") );

            this.LogicallyRemoveTool(tool, true, allowRemoveForTemporaryToolbar);
        }

        internal bool IsKeyInUnCustomizedList(string key)
        {
            // False without a snapshot. Otherwise the key is compared case-insensitively under the
            // current culture against each snapshot tool.
            if (null == this.unCustomizedTools)
                return false;

            foreach (IKeyedSubObjectEx tool in this.unCustomizedTools)
            {
                if ( 0 == string.Compare( tool.KeyLowercaseInterned, key, true, System.Globalization.CultureInfo.CurrentCulture ) )
                    return true;
            }

            return false;
        }

        internal void ValidateKeyChange( ToolBase rootTool, string newKey )
        {
            //First test to see that we are not duplicating the 
            //key to a key that already exists
            this.ValidateKeyDoesNotExist( newKey, rootTool );		

            if ( null != this.KeyDictionary && rootTool.SharedProps.RootTool == rootTool )
            {
                if ( keyDictionary.Contains( rootTool.Key ) )
                    keyDictionary.Remove( rootTool.Key );

                // HybridDictionary.Add throws if newKey is already mapped, so the validation above
                // must pass first.
                keyDictionary.Add( newKey, rootTool );
            }
        }

        // MergeToolData lists
        internal List<ToolBase> CloneIntoList()
        {
            return this.CloneIntoList(false);
        }

        /// <summary>
        /// Shallow copy of the tool references into a typed list. The snapshot is used only when
        /// asked for and present; otherwise List is copied.
        /// </summary>
        internal List<ToolBase> CloneIntoList(bool useUnCustomizedList)
        {
            ArrayList sourceList = (false == useUnCustomizedList || null == this.unCustomizedTools) ?
                this.List : this.unCustomizedTools;

            List<ToolBase> destList = new List<ToolBase>(sourceList.Count);

            foreach (ToolBase tool in sourceList)
                destList.Add(tool);

            return destList;
        }

        internal void VerifyUncustomizedToolsCached(bool onlyWhenCustomizing)
        {
            UltraToolbarsManager tbManager = this.ToolbarsManager;
            // The snapshot is taken once, and only outside a rebuild, with a manager, outside
            // design mode, and during customization when onlyWhenCustomizing is true.
            if (synchronizingPopupMenuToolsCollection || null == tbManager)
                return;

            if (onlyWhenCustomizing && 
                false == tbManager.Customizing)
            {
                return;
            }

            if (tbManager.IsDesignMode)
                return;

            // we have already cached them
            if (null != this.unCustomizedTools)
                return;

            // Toolbars always take a snapshot. Application menu areas, popup menus and ribbon
            // groups take one only when they are a source collection, and other owners never do.
            if (!this.OwnerIsToolbar)
            {
                if (!(this.OwnerIsApplicationMenuArea || this.OwnerIsPopupMenu || this.OwnerIsRibbonGroup))
                    return;

                // caching of uncustomized tools should only be performed for the
                // collection that others synchronize with
                if (null != this.ToolsCollectionToSynchronizeWith)
                    return;
            }

            // An empty collection stores an empty snapshot, which still makes HasUncustomizedTools
            // true.
            if (this.Count == 0)
            {
                this.unCustomizedTools = new ArrayList(10);
                return;
            }

            // Shallow clone of the list; each tool also caches its position, merge placeholders
            // through the MDI merge variant.
            this.unCustomizedTools = this.List.Clone() as ArrayList;

			for (int i = 0; i < this.Count; i++)
			{
				if (!this[i].IsMdiMergeTool)
					this[i].CachePositionInOwner();
				else
					this[i].CacheMdiMergeToolPositionInOwner();
			}
        }
        #endregion //Internal Methods

        #region Private Methods


        #region AddReplacmentsForTools

        private void AddReplacementsForTools(bool replaceCustomizedTools, List<MergeToolData> requiredMergeToolsData)
        {
            // Gets the tool collection of the active MDI child manager, if any, to search for
            // replacements.
            UltraToolbarsManager activeMdiTools = this.ToolbarsManager.ActiveMdiChildManager;
            RootToolsCollection mdiTools =
                null != activeMdiTools ? activeMdiTools.Tools : null;

			// list1 is the snapshot when present, else List. list2 is a copy to iterate: the
			// current List when replacing customized tools, otherwise list1.
			ArrayList list = this.unCustomizedTools ?? this.List;
			ArrayList list1 = list;

			// clone the array list so we don't modify the 
			// order of the internal array
			ArrayList list2 = replaceCustomizedTools 
				? new ArrayList(this.List) 
				: new ArrayList(list1);

            if (list2.Count < 1)
				return;
                
			// Sorting puts placeholder-like tools before real tools with the same key, and
			// otherwise orders by Index.
			list2.Sort(new AddReplacmentsComparer());

			// keeps track of which tools we've already merged in
			System.Collections.BitArray alreadyMergedToTools = new System.Collections.BitArray(list1.Count);

			foreach (ToolBase tool in list2)
			{
				// Only hidden, non-popup, non-placeholder tools are considered. The same
				// non-autogenerate key rule as in MergeMdiChildTools applies after ribbon
				// customization.
				if (false == tool is PopupMenuTool && tool.IsHiddenByMdiMerge && !tool.IsMdiMergeTool)
				{
					if (this.ToolbarsManager.HasBeenRibbonCustomized)
					{
						if (this.OwnerIsRibbonGroup)
						{
							RibbonGroup grp = this.Owner as RibbonGroup;
							if (grp.HasNonAutogenerateMergeToolKeys && grp.NonAutogenerateMergeToolKeys.Contains(tool.Key))
								continue;
						}
						else
						{
							QuickAccessToolbar qat = this.Owner as QuickAccessToolbar;
							if (null != qat && qat.HasNonAutogenerateMergeToolKeys && qat.NonAutogenerateMergeToolKeys.Contains(tool.Key))
								continue;
						}
					}

					bool foundInExistingList = false;
					for (int i = 0; i < list1.Count; i++)
					{
						if (alreadyMergedToTools[i])
							continue;

						ToolBase toolInTargetList = (ToolBase)list1[i];

						// A hidden tool first reveals an unused placeholder with the same
						// lowercase key (compared by reference) and the same underlying type id.
						if (toolInTargetList.IsMdiMergeTool &&
							toolInTargetList.UnderlyingToolTypeID == tool.UnderlyingToolTypeID &&
							((IKeyedSubObjectEx)toolInTargetList).KeyLowercaseInterned == (object)((IKeyedSubObjectEx)tool).KeyLowercaseInterned)
						{
							toolInTargetList.IsHiddenByMdiMerge = false;
							alreadyMergedToTools[i] = true;
							foundInExistingList = true;
							break;
						}
					}

					if (foundInExistingList)
						continue;

					if (IsReplacementToolAlreadyInAddList(tool, requiredMergeToolsData))
						continue;

					ToolBase replacingTool = null;

					// Otherwise the active child's tool with the same key and the same CLR type
					// replaces it when the resolved merge type is Replace. The replaced tool is
					// flagged and queued with isToolBeingReplaced true.
					if (null != mdiTools)
					{
						// look for a replacement tool
						int replacingMdiToolIndex = mdiTools.IndexOf(tool.Key);
						if (replacingMdiToolIndex >= 0)
						{
							ToolBase replacingMdiTool = mdiTools[replacingMdiToolIndex];
							if (null != replacingMdiTool && replacingMdiTool.GetType() == tool.GetType())
							{
								MenuMergeType mergeType = UltraToolbarsManager.ResolveMergeType(tool, replacingMdiTool);
								if (MenuMergeType.Replace == mergeType)
									replacingTool = replacingMdiTool;
							}
						}
					}

					if (null != replacingTool)
					{
						tool.WasReplacedDuringMerge = true;
						requiredMergeToolsData.Add(new MergeToolData(replacingTool, tool, MenuMergeType.Replace, true));
					}
				}
			}
		}

		#endregion // AddReplacmentsForTools	
    
    
		#region ClearUnCustomizedTools

		private void ClearUnCustomizedTools()
		{
			// Each snapshot tool clears its uncustomized cache before the snapshot is dropped.
			if (null == this.unCustomizedTools)
				return;

			foreach (ToolBase tool in this.unCustomizedTools)
				tool.ClearUnCustomizedCache();

			this.unCustomizedTools = null;
		}

		#endregion //ClearUnCustomizedTools

        private static bool IsReplacementToolAlreadyInAddList(ToolBase tool, List<ToolsCollectionBase.MergeToolData> requiredMergeToolsData)
        {
            // True when the tool is already queued as the parent of a replacement, so the two
            // AddReplacementsForTools passes do not queue it twice.
            foreach (ToolsCollectionBase.MergeToolData mergeToolData in requiredMergeToolsData)
            {
                if (mergeToolData.ParentTool == tool && mergeToolData.IsToolBeingReplaced)
                    return true;
            }

            return false;
        }

		#region SynchronizeUnCustomizedToolsOnAdd
		private void SynchronizeUnCustomizedToolsOnAdd( ToolBase toolAdded )
		{
			// Works only outside customization, with a snapshot and a manager.
			if ( !this.synchronizeUnCustomizedTools )
				return;

			UltraToolbarsManager tbManager = this.ToolbarsManager;

			if ( null == this.unCustomizedTools || null == tbManager || tbManager.Customizing )
				return;

			// Insert the tool after the first preceding tool that is in the uncustomized list.
			int indexInList = this.List.IndexOf( toolAdded );
			int indexInUncustomizedList = -1;
			// The new tool goes after the nearest earlier list tool that is in the snapshot. With
			// List [A, X, B, New] and snapshot [A, B, C], B is found at 1, so New is inserted at
			// 2, giving [A, B, New, C].
			if (0 < indexInList)
			{
				int i = indexInList - 1;
				for (; 0 <= i; i--)
				{
					ToolBase tool = this.List[i] as ToolBase;
					indexInUncustomizedList = this.unCustomizedTools.IndexOf( tool );
					if (0 <= indexInUncustomizedList )
						break;
				}
			}

			// Turns "none found" (-1) into position 0; a position past the end appends.
			indexInUncustomizedList++;

			if (indexInUncustomizedList >= this.unCustomizedTools.Count)
			{
				this.unCustomizedTools.Add( toolAdded );
			}
			else
			{
				this.unCustomizedTools.Insert(indexInUncustomizedList, toolAdded);
            }
        }
        #endregion //SynchronizeUnCustomizedToolsOnAdd

		#region SynchronizeUnCustomizedToolsOnRemove
		private void SynchronizeUnCustomizedToolsOnRemove( ToolBase toolRemoved )
		{
			if ( !this.synchronizeUnCustomizedTools )
				return;

			UltraToolbarsManager tbManager = this.ToolbarsManager;

			if ( null == this.unCustomizedTools || null == tbManager || tbManager.Customizing )
				return;

            // Works only outside customization. Removing a tool drops it from the snapshot, so a
            // later reset does not bring it back.
            if (this.unCustomizedTools.Contains(toolRemoved))
                this.unCustomizedTools.Remove(toolRemoved);
        }
        #endregion // SynchronizeUnCustomizedToolsOnRemove	

        #region EnsurePopupMenuToolsCollectionInSync

        // This method ensures that the PopupMenuTool.Tools collection gets synchronized
        // with the tools collection it mirrors.
        private void EnsurePopupMenuToolsCollectionInSync()
        {
            // Skipped while the manager initializes or loads, during a rebuild, and while
            // clearing.
            UltraToolbarsManager manager = this.ToolbarsManager;
            if (null != manager && (manager.Initializing || manager.Loading))
                return;

            if (this.synchronizingPopupMenuToolsCollection || this.clearingCollection)
                return;

            ToolsCollectionBase toolsCollectionSource = this.ToolsCollectionToSynchronizeWith;

            // A collection with no source, or one that is its own source, has nothing to mirror.
            if (null == toolsCollectionSource || this == toolsCollectionSource)
                return;

            // recursively ensure that the source has the up-to-date version
            toolsCollectionSource.EnsurePopupMenuToolsCollectionInSync();

            // Matching versions and list sizes mean nothing changed in the source since the last
            // sync.
            if (this.Version == toolsCollectionSource.Version && this.List.Count == toolsCollectionSource.List.Count)
                return;

            // else sync
            this.synchronizingPopupMenuToolsCollection = true;
            try
            {
                // Walks positions 0..max of both lists. A tool matching the source at the same
                // position stays in place. Otherwise an unused tool is reused, or tools at this
                // position are set aside until a match appears, or a new instance is cloned from
                // the source tool.
                List<ToolBase> unusedInstanceTools = new List<ToolBase>(this.Count + 1);
                // The bound is fixed up front. Count and the indexer do not recurse here because
                // the rebuild flag is set.
                int count = Math.Max(toolsCollectionSource.Count, this.Count);
                for (int i = 0; i < count; i++)
                {
                    ToolBase toolLocate = null;
                    ToolBase thisToolLocate = null;

                    if (toolsCollectionSource.Count > i)
                        toolLocate = toolsCollectionSource[i];

                    if (this.Count > i)
                        thisToolLocate = this[i];

                    if (null != thisToolLocate && null != toolLocate &&
                        thisToolLocate.IsSameLogicalTool(toolLocate) &&
                        thisToolLocate.HasSameInstanceProps(toolLocate))
                    {
                        // An instance without its own instance props adopts the source tool's
                        // props, and the hidden flag is copied.
                        if (false == thisToolLocate.HasInstanceProps)
                            thisToolLocate.InternalSetInstanceProps(toolLocate.InstanceProps);

                        thisToolLocate.IsHiddenByMdiMerge = toolLocate.IsHiddenByMdiMerge;
                    }
                    else
                    {
                        bool toolAdded = false;
                        // see if we have another already created instance tool that is the same so
                        // we don't have to throw it away and re-create it
                        if (null != toolLocate)
                        {
                            // Tools set aside at earlier positions are reused when they match, so
                            // they are not thrown away and recreated.
                            for (int j = 0; j < unusedInstanceTools.Count; j++)
                            {
                                ToolBase tool = unusedInstanceTools[j];
                                if (tool.IsSameLogicalTool(toolLocate) && tool.HasSameInstanceProps(toolLocate))
                                {
                                    this.List.Insert(i, tool);
                                    unusedInstanceTools.RemoveAt(j);
                                    toolAdded = true;

                                    tool.IsHiddenByMdiMerge = toolLocate.IsHiddenByMdiMerge;

                                    break;
                                }
                            }
                        }

                        if (false == toolAdded)
                        {
                            // clone the tool for this instance
                            ToolBase newTool = null;
													
                            // Each pass re-reads position i. Non-matching tools there are set
                            // aside and removed until a match is found or the list ends at i.
                            if (null != thisToolLocate)
                            {
                                for (int j = i; j < this.Count; j--, j++)
                                {
                                    thisToolLocate = this[i];
                                    if (null != toolLocate && 
                                        thisToolLocate.IsSameLogicalTool(toolLocate) && 
                                        thisToolLocate.HasSameInstanceProps(toolLocate))
                                    {
                                        toolAdded = true;
                                        break;
                                    }

                                    unusedInstanceTools.Add(thisToolLocate);
                                    this.List.RemoveAt(i);
                                }
                            }

                            if (false == toolAdded && null != toolLocate)
                            {
                                // InternalAdd appends, and the removals above left nothing at or
                                // after i, so the clone lands at position i. A popup's instance
                                // clones take the popup's stock-item flag.
                                newTool = toolLocate.CloneForMenuInstance();

                                if (this.OwnerIsPopupMenu)
                                    newTool.IsStockItem = this.OwningPopupMenu.IsStockItem;

                                this.InternalAdd(newTool);
                            }
                        }
                    }
                }

                // Tools that were set aside and never reused are detached from this collection's
                // change handler.
                foreach (ToolBase tool in unusedInstanceTools)
                    tool.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
            }
            finally
            {
                // Copied in finally, so the version matches the source even if the rebuild throws.
                this.version = toolsCollectionSource.Version;
                this.synchronizingPopupMenuToolsCollection = false;
            }
        }

		#endregion //EnsurePopupMenuToolsCollectionInSync

        private void LogicallyRemoveTool(ToolBase tool, bool notifyListeners)
        {
            // Temporary toolbars are not allowed the popup source path by default.
            this.LogicallyRemoveTool(tool, notifyListeners, false);
        }

        private void LogicallyRemoveTool(ToolBase tool, bool notifyListeners, bool allowRemoveForTemporaryToolbar)
        {
            // Removing a root tool first removes every instance of it from other collections. A
            // non-root tool is taken out of its shared instance list, and a popup re-checks its
            // settings tool owner.
            if (this.OwnerIsToolbarsManager)
            {
                RemoveToolFromAllInstanceCollections(tool);
            }
            else
            {
                // remove the tool from it's tool instances collection so its not referenced there anymore
                if (tool.HasSharedProps && tool.SharedProps.HasToolInstances)
                    tool.SharedProps.ToolInstances.InternalRemove(tool, false);

                PopupMenuTool pmt = tool as PopupMenuTool;
                if (null != pmt)
                    pmt.VerifySettingsToolOwner();
            }

            // If this tools collection belongs to a popup tool, remove the tool through
            // the collection this one is synchronized with.
            if (this.Owner is PopupToolBase && ((PopupToolBase)this.Owner).IsToolsContainer && ( ! this.OwnerIsTemporaryToolbar || allowRemoveForTemporaryToolbar ) )
            {
				// Popup containers remove through the source collection, or through themselves
				// when they are the root; a non-root popup without a source throws.
				ToolsCollectionBase toolsCollectionSource = this.ToolsCollectionToSynchronizeWith;
				if (null == toolsCollectionSource && null != this.OwningPopupMenu && !this.OwningPopupMenu.IsRootTool)
					throw new InvalidOperationException(SR.GetString("LE_V2_Exception_78"));
				if (null == toolsCollectionSource)
					toolsCollectionSource = this;

				bool removed = toolsCollectionSource.InternalRemove( tool, false );

                // remove the instances of the tool that share its instance props
                for (int i = tool.SharedProps.ToolInstances.Count - 1; i >= 0; i--)
                {
                    ToolBase instanceTool = tool.SharedProps.ToolInstances[i];
                    if (instanceTool.HasSameInstanceProps(tool))
                        tool.SharedProps.ToolInstances.InternalRemove(instanceTool, false);
                }

				PopupToolBase openPopup = (PopupToolBase)this.Owner;

				// The owning popup, or else the first open instance of it, redraws its drop-down.
				// The notification is raised on the source collection.
				if ( openPopup.IsOpen )
					openPopup.RefreshDropDownContents( );
				else
				{
					foreach ( PopupToolBase popupTool in openPopup.SharedProps.ToolInstances )
					{
						if ( null != popupTool && popupTool.IsOpen )
						{
							popupTool.RefreshDropDownContents();
							break;
						}
					}
				}

				if ( removed && notifyListeners )
				{
					toolsCollectionSource.NotifyPropChange(PropertyIds.Tools);
				}

				return;
            }

            if (this.OwnerIsApplicationMenuArea || this.OwnerIsBackStageMenuArea)
            {
                // Application menu and backstage areas remove locally and refresh the application
                // menu if it is open.
                ApplicationMenuBase appMenu = null;

                if (this.OwnerIsApplicationMenuArea)
                    appMenu = this.OwningApplicationMenuArea.ApplicationMenu;
                else
                    if (this.OwnerIsBackStageMenuArea)
                        appMenu = this.OwningBackStageArea.ApplicationMenu2010;

                bool removed = this.InternalRemove(tool, false);

                if (appMenu.IsOpen)
                    appMenu.RefreshDropDownContents();

                if (removed && notifyListeners)
                    this.NotifyPropChange(PropertyIds.Tools);

                return;
            }

            // All other owners use the plain removal, passing the caller's notification choice.
            this.InternalRemove( tool, notifyListeners );
        }

        private void LogicallyRemoveAllTools()
        {
            // Works on a copy from All and goes back to front, so the removals do not disturb the
            // walk. No per-tool notification is raised; callers notify once.
            object[] arTools = this.All;

            for (int i = arTools.Length - 1; i >= 0; i--)
                this.LogicallyRemoveTool(arTools[i] as ToolBase, false);			
        }

        // This method gets called just before the collection gets modified
        // so the uncustomized tools get cached while customizing.
        private void OnAboutToModifyCollection()
        {
            // Passing true means the snapshot is taken only while the manager is customizing.
            VerifyUncustomizedToolsCached(true);
        }

        private static void RemoveToolFromAllInstanceCollections(ToolBase rootTool)
        {
            // Works on a copy because removals change the instance list during the loop.
            object[] all = rootTool.SharedProps.ToolInstances.All;

            foreach (ToolBase instanceTool in all)
            {
                // skip the tool that is being removed
                if (instanceTool.IsRootTool)
                    continue;

                ToolsCollectionBase collection = instanceTool.ParentCollection;

                // Task pane toolbars, toolbars and ribbon groups remove without the read-only
                // check. Root menus, application menu areas and navigation menus use Remove, which
                // honours it. Instances in any other owner stay where they are.
                if (null != collection && collection.Owner is UltraTaskPaneToolbar)
                {
                    collection.RemoveHelper(instanceTool, false);
                }
                else if ((instanceTool.OwnerIsMenuInternal) && 
					( instanceTool.OwningMenuInternal.IsRootTool ))
                {
                    collection.Remove(instanceTool);
                }
                else if (instanceTool.OwnerIsToolbarInternal)
                {
                    collection.RemoveHelper(instanceTool, false);
                }
                else if (instanceTool.OwnerIsRibbonGroup)
                {
                    collection.RemoveHelper(instanceTool, false);
                }
                else if (instanceTool.OwnerIsApplicationMenuArea)
                {
                    collection.Remove(instanceTool);
                }
                else if (instanceTool.OwnerIsApplicationMenu2010NavigationMenu)
                {
                    collection.Remove(instanceTool);
                }
            }
        }

        private void ValidateKeyIsntUsed(string key)
        {
            // With a dictionary, only a key hit calls ValidateKeyDoesNotExist.
            if (null != this.keyDictionary)
            {
                if (keyDictionary.Contains(key))
                    this.ValidateKeyDoesNotExist(key);
                return;
            }

            // When we have a small number of items - we'll avoid the expense of creating a hashtable
            // and just search the collection separately
            if (this.Count < 40)
            {
                this.ValidateKeyDoesNotExist(key);
            }
            else
            {
                int index = this.IndexOf(key);
                if (index >= 0)
                    this.ValidateKeyDoesNotExist(key);
            }
        }

        #endregion //Private Methods


        #region Merge Nested Class
        /// <summary>
        /// Pairs a child tool with the parent tool it merges into or replaces. The parent is null
        /// for unmatched additions, and the replaced flag is set only by the four-argument
        /// constructor, which AddReplacementsForTools uses.
        /// </summary>
        internal class MergeToolData
        {
            private ToolBase childTool;
            private ToolBase parentTool;
            private bool isToolBeingReplaced;
            private MenuMergeType mergeType;

            internal MergeToolData(ToolBase childTool, ToolBase parentTool, MenuMergeType mergeType)
            {
                this.childTool = childTool;
                this.parentTool = parentTool;
                this.mergeType = mergeType;
            }

            internal MergeToolData(ToolBase childTool, ToolBase parentTool, MenuMergeType mergeType, bool isToolBeingReplaced)
            {
                this.childTool = childTool;
                this.parentTool = parentTool;
                this.mergeType = mergeType;
                this.isToolBeingReplaced = isToolBeingReplaced;
            }

            internal ToolBase ChildTool { get { return this.childTool; } }
            internal ToolBase ParentTool { get { return this.parentTool; } }
            internal MenuMergeType MergeType { get { return this.mergeType; } }
            internal bool IsToolBeingReplaced { get { return this.isToolBeingReplaced; } }
        }

        #endregion //Merge Nested Class

        #region ToolMergeComparer

        /// <summary>
        /// Orders tools by lowercase key, then by underlying type id (null first, then by Index),
        /// then by occurrence in the owner. Nulls compare equal, and one shared instance is used.
        /// </summary>
        internal class ToolMergeComparer : IComparer<ToolBase>
        {
            private ToolMergeComparer() { }
            public static readonly ToolMergeComparer Instance = new ToolMergeComparer();

            public int Compare(ToolBase tool1, ToolBase tool2)
            {
                if (tool1 == null || tool2 == null)
                    return 0;
                // Equal keys are detected by reference on the interned lowercase strings; only
                // different keys reach the culture-aware comparison at the end, for example "copy"
                // before "paste".
                if (((IKeyedSubObjectEx)tool1).KeyLowercaseInterned == (object)((IKeyedSubObjectEx)tool2).KeyLowercaseInterned)
                {
                    ToolTypeID lhsToolTypeID = tool1.UnderlyingToolTypeID;
                    ToolTypeID rhsToolTypeID = tool2.UnderlyingToolTypeID;
                    if (lhsToolTypeID != rhsToolTypeID)
                    {
                        if (lhsToolTypeID == null)
                            return -1;
                        if (rhsToolTypeID == null)
                            return 1;

                        if (lhsToolTypeID.Index < rhsToolTypeID.Index)
                            return -1;
                        if (lhsToolTypeID.Index > rhsToolTypeID.Index)
                            return 1;
                    }

                    int leftOccurrence = tool1.OwnerOccurrence;
                    int rightOccurrence = tool2.OwnerOccurrence;

                    // A popup merge placeholder on the left, or on the right from a different
                    // owner, ties with the other tool regardless of occurrence.
                    if ((tool1 is PopupMenuTool && tool1.IsMdiMergeTool) ||
                        (tool2 is PopupMenuTool && tool2.IsMdiMergeTool && tool1.OwnerInternal != tool2.OwnerInternal))
                        return 0;

                    if (leftOccurrence < rightOccurrence)
                        return -1;

                    if (leftOccurrence > rightOccurrence)
                        return 1;

                    return 0;
                }

                return string.Compare(((IKeyedSubObjectEx)tool1).KeyLowercaseInterned, ((IKeyedSubObjectEx)tool2).KeyLowercaseInterned, false,
                    System.Globalization.CultureInfo.CurrentCulture);
            }
        }
        #endregion //ToolMergeComparer

            /// <summary>
            /// Orders tools for display after a merge: by resolved merge order, then instances
            /// created to host a child tool last, then owner index, then a placeholder after the
            /// tool it replaces.
            /// </summary>
            private class ToolMergeOrderComparer : IComparer<ToolBase>
            {
                private ToolMergeOrderComparer() { }
                public static readonly ToolMergeOrderComparer Instance = new ToolMergeOrderComparer();

                int IComparer<ToolBase>.Compare(ToolBase tool1, ToolBase tool2)
                {
                    if (tool1 == null || tool2 == null)
                        return 0;

                    int tool1Order = tool1.MergeOrderResolved;
                    int tool2Order = tool2.MergeOrderResolved;

                    if (tool1Order < tool2Order)
                        return -1;

                    if (tool1Order > tool2Order)
                        return 1;

                    // A tool whose instance was created to host a child tool
                    // is placed after the other tool.
                    bool instanceCreatedForTool1 = tool1.WasInstanceCreatedToHostChildTool;
                    bool instanceCreatedForTool2 = tool2.WasInstanceCreatedToHostChildTool;

                    if (instanceCreatedForTool1 != instanceCreatedForTool2)
                    {
                        if (instanceCreatedForTool2)
                            return -1;

                        if (instanceCreatedForTool1)
                            return 1;
                    }

                    int tool1OwnerIndex = tool1.OwnerIndex;
                    int tool2OwnerIndex = tool2.OwnerIndex;

                    // A negative owner index is treated as 10000, so owner indexes 3 and -1
                    // compare as 3 against 10000 and the first sorts earlier.
                    if (tool1OwnerIndex < 0)
                        tool1OwnerIndex = 10000;

                    if (tool2OwnerIndex < 0)
                        tool2OwnerIndex = 10000;

                    if (tool1OwnerIndex < tool2OwnerIndex)
                        return -1;

                    if (tool1OwnerIndex > tool2OwnerIndex)
                        return 1;

                    // Place a merge placeholder after the tool it replaces.
                    bool isMergePlaceholderTool1 = tool1 is MdiMergePlaceholderTool;
                    bool isMergePlaceholderTool2 = tool2 is MdiMergePlaceholderTool;

                    if (isMergePlaceholderTool1 || isMergePlaceholderTool2)
                    {
                        // A placeholder whose merge data names the other tool as its parent sorts
                        // after it, in either argument order.
                        if (isMergePlaceholderTool1 &&
                            tool1.Tag is ToolsCollectionBase.MergeToolData &&
                            (tool1.Tag as ToolsCollectionBase.MergeToolData).ParentTool == tool2)
                        {
                            return 1;
                        }

                        if (isMergePlaceholderTool2 &&
                            tool2.Tag is ToolsCollectionBase.MergeToolData &&
                            (tool2.Tag as ToolsCollectionBase.MergeToolData).ParentTool == tool1)
                        {
                            return -1;
                        }
                    }

                    return 0;
                }
            }

            #region AddReplacmentsComparer

			/// <summary>
			/// Orders tools for AddReplacementsForTools: among tools with the same key, a
			/// placeholder-like tool (merge tool, has a raw underlying tool, or was replaced) comes
			/// first; otherwise tools are ordered by Index.
			/// </summary>
			private class AddReplacmentsComparer : IComparer
			{
				#region IComparer Members

				public int Compare(object x, object y)
				{
					ToolBase tool1 = x as ToolBase;
					ToolBase tool2 = y as ToolBase;

					// Put the placeholder or replaced tool before the real tool.
					if (((IKeyedSubObjectEx)tool1).KeyLowercaseInterned == (object)((IKeyedSubObjectEx)tool2).KeyLowercaseInterned)
					{
                        bool lhsIsMergePlaceholder = tool1.IsMdiMergeTool || tool1.UnderlyingToolRaw != null || tool1.WasReplacedDuringMerge;
                        bool rhsIsMergePlaceholder = tool2.IsMdiMergeTool || tool2.UnderlyingToolRaw != null || tool2.WasReplacedDuringMerge;

						if (lhsIsMergePlaceholder != rhsIsMergePlaceholder)
						{
							if (lhsIsMergePlaceholder)
								return -1;
							else
								return 1;
						}
					}

					if (tool1.Index < tool2.Index)
						return -1;

					if (tool1.Index > tool2.Index)
						return 1;

					return 0;
				}
				#endregion
			}

            #endregion //AddReplacmentsComparer
    
        /// <summary>
        /// Orders tools by their position in the given parentTools list. A tool absent from it gets
        /// -1 and sorts first; each comparison costs two linear searches.
        /// </summary>
        private class MergedToolsAddedComparer : IComparer<ToolBase>
        {
            private List<ToolBase> parentTools;

            internal MergedToolsAddedComparer(List<ToolBase> parentTools)
            {
                this.parentTools = parentTools;
            }
            public int Compare(ToolBase tool1, ToolBase tool2)
            {
                int indexTool1 = this.parentTools.IndexOf(tool1);
                int indexTool2 = this.parentTools.IndexOf(tool2);

                if (indexTool1 < indexTool2)
                    return -1;

                if (indexTool1 > indexTool2)
                    return 1;

                return 0;
            }
        }

    

		#region ToolsCollectionUITypeEditor
		/// <summary>
		/// Returns the type converter used to change the value of a data type
		/// </summary>
        public sealed class ToolsCollectionUITypeEditor : System.Drawing.Design.UITypeEditor
        {
			/// <summary>
			/// Returns the editor style used by the UITypeEditor
			/// </summary>
			/// <param name="context"></param>
			/// <returns>Returns the UITypeEditorEditStyle to use.</returns>
			public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
			{
				// None means the property grid shows no editor button for a tools collection.
				return System.Drawing.Design.UITypeEditorEditStyle.None;
			}
		}
		#endregion //ToolsCollectionUITypeEditor
    
    
		#region ToolsCollectionConverter
		/// <summary>
		/// Component model type converter for the <see cref="ToolsCollectionBase"/> object.
		/// </summary>
		public class ToolsCollectionConverter: System.ComponentModel.TypeConverter 
		{	
			#region Constructor
			/// <summary>
			/// Intializes a new instance of the ToolsCollectionConverter class.
			/// </summary>
			public ToolsCollectionConverter()
			{
			}
			#endregion
	
			#region GetPropertiesSupported
			/// <summary>
			/// Indicates whether this object supports properties.
			/// </summary>
			/// <param name="context"></param>
			/// <returns>A boolean indicating whether property browsing should be used.</returns>
			public override bool GetPropertiesSupported(ITypeDescriptorContext context)
			{
				// Lets the property grid expand the collection into one entry per tool.
				return true;
			}
			#endregion
	
			#region GetProperties
			/// <summary>
            /// Returns the collection of tools as properties
			/// </summary>
			/// <param name="context"></param>
			/// <param name="value"></param>
			/// <param name="attributes"></param>
			/// <returns></returns>
			public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
			{
				// Returns null for an empty collection or a value that is not a tools collection.
				PropertyDescriptorCollection properties = null;

				ToolsCollectionBase tools = value as ToolsCollectionBase;

				if (tools != null &&  tools.Count > 0)
				{
					PropertyDescriptor[] desc = new PropertyDescriptor[tools.Count];

					int tcount = 0;
					int maxIndex = tools.Count - 1;
					// Names are the index, right-aligned to the width of the largest index, plus "
					// - key" when the key is not empty. With 12 tools the width is 2, so position
					// 3 with key Open becomes " 3 - Open".
					int maxIndexDigits = maxIndex.ToString().Length;
				    
					foreach(ToolBase tool in tools )
					{
						System.Text.StringBuilder sb = new System.Text.StringBuilder();
						string toolIndex = tcount.ToString();
						if ( toolIndex.Length < maxIndexDigits )
							sb.Append(new string(' ',maxIndexDigits - toolIndex.Length));
						sb.Append(toolIndex);

						string toolKey = tool.Key;

						if ( toolKey != null && toolKey.Length > 0)
						{
							sb.Append(" - ");
							sb.Append(toolKey);
						}

						desc[tcount] = new ToolPropertyDescriptor(tool, sb.ToString());
						tcount++;
					}


					properties = new PropertyDescriptorCollection(desc);
				}

				return properties;
			}
			#endregion
		}
		#endregion //ToolsCollectionConverter
    
		#region ToolPropertyDescriptor

		/// <summary>
		/// PropertyDescriptor derived class for the tools of the collection.
		/// </summary>
		private class ToolPropertyDescriptor : PropertyDescriptor 
		{
			#region Private/Internal Members

			/// <summary>
			/// The tool this descriptor stands for; the component argument of each accessor is
			/// ignored.
			/// </summary>
			ToolBase tool = null;
			#endregion
    
    
			#region Constructor
			/// <summary>
			/// PropertyDescriptor constructor.
			/// </summary>
			/// <param name="tool"></param>
			/// <param name="name"></param>
			public ToolPropertyDescriptor( ToolBase tool, string name)
                : base( name, null)  
			{
				// The base constructor gets the formatted index name and no attributes.
				this.tool = tool;
			}
			#endregion
    
    
			#region Category

			/// <summary>
			/// Referring to the grouping/category property.
			/// </summary>
			/// <remarks>
			/// The getter returns the name of the type.
			/// </remarks>
			public override string Category 
			{
				get 
				{
					// All entries are grouped under the ToolBase type name.
					return typeof(ToolBase).Name;
				}
			}
			#endregion The grouping/category property.

			#region ComponentType

			/// <summary>
			/// Gets the type of the component this property is bound to.
			/// </summary>
			///<remarks>The getter returns the Type of ToolBase.</remarks>
			public override Type ComponentType 
			{
				get 
				{
					return typeof(ToolBase);
				}
			}
			#endregion

			#region IsReadOnly

			/// <summary>
			/// Indicates if this property is read only.
			/// </summary>
			/// <remarks>The getter returns false.</remarks>
			public override bool IsReadOnly 
			{
				get 
				{
					return false;
				}
			}
			#endregion 

			#region PropertyType

			/// <summary>
			/// Gets the type of the property.
			/// </summary>
			/// <remarks>The getter returns the Type of ToolBase.</remarks>
			public override Type PropertyType 
			{
				get 
				{
					return typeof(ToolBase);
				}
			}
			#endregion
    
			#region Methods

			#region CanResetValue

			/// <summary>
			/// Indicates whether the value for the property can be reset.
			/// </summary>
			/// <param name="component">The item on which to reset the value.</param>
			/// <returns>Always returns true.</returns>
			public override bool CanResetValue(object component) { return true; }
			#endregion 
    
			#region GetValue

			/// <summary>
			/// Retrieves the property value for the specified artifact.
			/// </summary>
			/// <param name="component">The item for which to retrieve the value.</param>
			/// <returns>Returns the property value for the supplied artifact.</returns>
			public override object GetValue(object component) 
			{
				// Returns the tool captured when the descriptor was built.
				return this.tool;
			}
			#endregion

			#region ResetValue

			/// <summary>
			/// Resets the value of the property for the specified artifact.
			/// </summary>
			/// <param name="component">The item for which to reset the value.</param>
			public override void ResetValue(object component) 
			{
				// Resetting the entry resets the tool itself.
				this.tool.Reset();
			}
			#endregion 

			#region SetValue

			/// <summary>
			/// Sets the value of the property for the supplied artifact.
			/// </summary>
			/// <param name="component">The item for which to set the value.</param>
			/// <param name="value">The value to set</param>
			public override void SetValue(object component, object value) {  }
			#endregion 

			#region ShouldSerializeValue

			/// <summary>
			/// Determines whether the value of the property for the
			/// supplied artifact should be serialized.
			/// </summary>
			/// <remarks>Always returns true.</remarks>
			/// <param name="component">The item for which to evaluate value serialization.</param>
			/// <returns>True or false indication as to whether serialization should occur.</returns>
			public override bool ShouldSerializeValue(object component) { return true; }
			#endregion
    
			#endregion
		}
		#endregion //ToolPropertyDescriptor


        #region IProvideUIAutomation

        internal ToolsCollectionBaseUiaProviderStub AutomationProviderStub
        {
            get
            {
                // Created on first use and kept for the collection's lifetime.
                if (this.uiaProviderStub == null)
                    this.uiaProviderStub = new ToolsCollectionBaseUiaProviderStub(this);

                return this.uiaProviderStub;
            }
        }

        System.Windows.Automation.Provider.IRawElementProviderFragment Infragistics.Win.UIAutomation.IProvideUIAutomation.UIAutomationProvider
        {
            // The collection's UI Automation fragment is the stub's provider.
            get { return this.AutomationProviderStub.Provider; }
        }

        internal class ToolsCollectionBaseUiaProviderStub : Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub
        {
            internal ToolsCollectionBaseUiaProviderStub(ToolsCollectionBase toolsCollection)
                : base(toolsCollection) { }

            protected override string CreateAutomationId()
            {
                // The id is the owner's automation id followed by " Tools", so a toolbar with id
                // Toolbar1 gives "Toolbar1 Tools".
                string ownerUiaId = this.GetParent().GetPropertyValue(
                    System.Windows.Automation.AutomationElementIdentifiers.AutomationIdProperty.Id) as string;

                return string.Format("{0} Tools", ownerUiaId);
            }

            public override System.Drawing.Rectangle GetBoundingRectangle()
            {
                // The collection is a logical group and has no bounds of its own.
                return System.Drawing.Rectangle.Empty;
            }

            public override System.Windows.Automation.ControlType GetControlType()
            {
                return System.Windows.Automation.ControlType.Group;
            }

            public override System.Windows.Automation.Provider.IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                // The fragment root is the owner's; it is null when the owner provides no
                // automation.
                System.Windows.Automation.Provider.IRawElementProviderFragment parent = this.GetParent();
                if ( parent == null)
                    return null;

                return parent.FragmentRoot;
            }

            protected override bool GetIsEnabled()
            {
                // Enabled follows the owner's provider; it is false when there is no owner
                // provider.
                System.Windows.Automation.Provider.IRawElementProviderFragment parent = this.GetParent();
                if ( parent == null)
                    return false;

                return (bool)parent.GetPropertyValue(System.Windows.Automation.AutomationElementIdentifiers.IsEnabledProperty.Id);
            }

            protected override bool GetIsKeyboardFocusable()
            {
                return false;
            }

            protected override Control GetMarshallingControl()
            {
                // Marshalling uses the owner's provider.
                return Infragistics.Win.UIAutomation.Utilities.GetMarshallingControl(this.GetParent());
            }

            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetParent()
            {
                // The parent is the owner object's provider when the owner supports UI Automation,
                // else null.
                Infragistics.Win.UIAutomation.IProvideUIAutomation owningUiaProvider = this.ToolsCollection.Owner as Infragistics.Win.UIAutomation.IProvideUIAutomation;
                if (owningUiaProvider == null)
                    return null;

                return owningUiaProvider.UIAutomationProvider;
            }

            public override bool IsDelegatingProvider
            {
                get { return true; }
            }

            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetFirstChild()
            {
                ToolsCollectionBase toolsCollection = this.ToolsCollection;

                // The first tool visible with bumped status considered is the first child; tools
                // bumped off a toolbar are skipped.
                if (toolsCollection == null || toolsCollection.ContainsVisibleTools(true) == false)
                    return null;

                int count = toolsCollection.Count;
                for (int i = 0; i < count; i++)
                {
                    ToolBase tool = toolsCollection[i];

                    if (tool.IsVisible(true))
                        return tool.AutomationProviderStub.Provider;
                }

                return null;
            }

            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetLastChild()
            {
                ToolsCollectionBase toolsCollection = this.ToolsCollection;

                // Same rule as GetFirstChild, scanning from the end.
                if (toolsCollection == null || toolsCollection.ContainsVisibleTools(true) == false)
                    return null;

                int count = toolsCollection.Count;
                for (int i = count - 1; i >= 0; i--)
                {
                    ToolBase tool = toolsCollection[i];

                    if (tool.IsVisible(true))
                        return tool.AutomationProviderStub.Provider;
                }

                return null;
            }

            public override System.Windows.Automation.Provider.IRawElementProviderFragment NavigateChildren(Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub childStub, bool forward)
            {
                ToolBase.ToolBaseUiaProviderStub toolStub = childStub as ToolBase.ToolBaseUiaProviderStub;
                ToolsCollectionBase toolsCollection = this.ToolsCollection;

                if (toolStub != null && toolsCollection != null && toolsCollection.ContainsVisibleTools(true))
                {
                    // Steps from the sibling's index forward or backward, skipping invisible
                    // tools. If there is no visible neighbour, or the sibling is not a tool here,
                    // the base navigation is used.
                    int toolIndex = toolsCollection.IndexOf(toolStub.Tool);
                    if (toolIndex != -1)
                    {
                        for (toolIndex = toolIndex + (forward ? 1 : -1); 0 <= toolIndex && toolIndex < toolsCollection.Count; toolIndex += forward ? 1 : -1)
                        {
                            ToolBase tool = toolsCollection[toolIndex];
                            if (tool.IsVisible(true))
                                return tool.AutomationProviderStub.Provider;
                        }
                    }
                }

                return base.NavigateChildren(childStub, forward);
            }

            internal ToolsCollectionBase ToolsCollection
            {
                // The collection is the context the stub was created with.
                get { return this.Context as ToolsCollectionBase; }
            }
        }

        #endregion // IProvideUIAutomation
    }
}
