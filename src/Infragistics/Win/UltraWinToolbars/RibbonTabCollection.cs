/*
 * Keeps the ordered list of tabs that belongs to a Ribbon. On insert and remove it re-links each
 * tab to the collection, updates the ribbon's selected tab, contextual groups and merged-tab-key
 * records, and marks cached visibility data stale. A private list of the tabs whose
 * VisibleResolved is true, plus the designer add-tab, is rebuilt only when read after being marked
 * dirty. It is sorted so that plain tabs come first, each contextual group's tabs sit together and
 * the add-tab is last. Its version number lets the UI Automation stub rebuild its children only
 * after a change. The file also holds the tab collection of a contextual group and a view that
 * skips inherited tabs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
namespace Infragistics.Win.UltraWinToolbars {
    /// <summary>
    /// A collection of <see cref="RibbonTab"/>s.
    /// </summary>
    [ Serializable( )]
    [ Editor( "Infragistics.Win.UltraWinToolbars.RibbonTabCollectionEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor ) )]
    public class RibbonTabCollection : RibbonTabCollectionBase,
        IList, IProvideUIAutomation
    {
        #region Private Members

        /// <summary>
        /// Cache of the visible tabs in display order. DirtyVisibleTabs and Sort mark it dirty, and
        /// it is rebuilt the next time it is read.
        /// </summary>
        private VisibleRibbonTabCollection  visibleTabs;
        internal const string DefaultRibbonTabKey = "ribbon";


        /// <summary>
        /// While true, OnRemoved leaves contextual groups and the selection alone, and
        /// AutoSelectFirstTab returns false. ContextualTabsCollection.OnRemoved also reads this
        /// flag through the group's ParentCollection.
        /// </summary>
        private bool isInCollectionEditorChange = false;
        internal bool IsInCollectionEditorChange
        {
            get { return this.isInCollectionEditorChange; }
            set { this.isInCollectionEditorChange = value; }
        }

        /// <summary>
        /// Assigned only in Initialize by casting the owner, so it stays null before Initialize
        /// runs or when the owner is not a Ribbon.
        /// </summary>
        private Ribbon ribbon;



        
        /// <summary>
        /// Created on first use by AutomationProviderStub and reused after that.
        /// </summary>
        private RibbonTabCollectionUiaProviderStub uiaProviderStub;

        #endregion
        #region Private Properties
        /// <summary>
        /// Cached count of the visible tabs, counting the designer add-tab. -1 means stale, and the
        /// VisibleTabsCount getter then recounts.
        /// </summary>
        private int visibleTabsCount = -1;
        #endregion


        #region Constructor
        /// <summary>
        /// Initializes a new <see cref="RibbonTabCollection"/>.
        /// </summary>
        internal RibbonTabCollection( Ribbon owner ) : base(owner)
        {
            // Both constructors build the cache up front, because DirtyVisibleTabs calls into it
            // from insert, remove and deserialization callbacks.
            this.visibleTabs = new VisibleRibbonTabCollection(this);
        }

        /// <summary>
        /// Initializes a new <see cref="RibbonTabCollection"/>.
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/></param>
        /// <param name="context"><see cref="StreamingContext"/></param>
        protected RibbonTabCollection(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.visibleTabs = new VisibleRibbonTabCollection(this);
        }
        #endregion // Constructor

        /// <summary>
        /// The owner is cached before base initialization runs, and then each tab already present
        /// is initialized in index order.
        /// </summary>
        internal override void Initialize(object owner)
        {
            this.ribbon = owner as Ribbon;
            base.Initialize(owner);

            // initialize tab(s)
            for (int i = 0; i < this.Count; i++)
                this[i].Initialize();
        }

        #region OnDeserialization

        // Hook up the tabs to the collection so the Owner (RibbonTab.Parent)
        // gets properly set after deserialization.
        // 
        /// <summary>
        /// (infrastructure)
        /// Called when when the deserialization of the object graph has been completed.
        /// </summary>
        /// <param name="sender"></param>
        protected override void OnDeserialization(object sender)
        {
            for (int i = 0; i < this.Count; i++)
                ((IKeyedSubObject)this[i]).OnAddedToCollection(this);

            // Besides resetting the cached count and sort order, this dirties the ribbon's
            // tab-visibility metrics and re-checks the selected tab when a Ribbon is already set.
            this.DirtyVisibleTabs();

            base.OnDeserialization(sender);
        }

        #endregion // OnDeserialization

        #region OnDispose

        /// <summary>
        /// Called when this item is disposed.
        /// </summary>
        protected override void OnDispose()
        {
            // Each tab's property-change handler is removed first, then the items are disposed,
            // and only then does base disposal run.
            RibbonTab[] tabs = this.All as RibbonTab[];

            for ( int i = 0; i < tabs.Length; i ++ )
                tabs[i].SubObjectPropChanged -= this.SubObjectPropChangeHandler;

            this.DisposeCollectionItems();

            base.OnDispose();
        }
        #endregion // OnDispose

        /// <summary>
        /// Any tab whose Ribbon is already set is rejected with an ArgumentException, whichever
        /// ribbon that is. Only a tab not yet attached to a ribbon can be inserted.
        /// </summary>
        internal override void OnInserting(RibbonTab tab)
        {
            // Ensure that this tab is not already a member of a different Ribbon.
            //
            if (tab.Ribbon != null)
                throw new ArgumentException(SR.GetString("RibbonTab_TabMemberOfDifferentRibbon"));
        }

        /// <summary>
        /// Runs after the tab is in the list. It links the tab to this collection, hooks its
        /// sub-objects, refreshes visibility, may select the tab, clears its merged-key mark, and
        /// during customization binds tools that are still waiting for hookup.
        /// </summary>
        internal override void OnInserted(RibbonTab tab)
        {
            ((IKeyedSubObject)tab).OnAddedToCollection(this);

            // hook up the tab's sub objects if the manager
            // has already been initialized
            //
            UltraToolbarsManager mgr = this.Ribbon.ToolbarsManager;
            // Sub-objects are hooked here only when a manager exists and is already initialized.
            // In any other case this step is skipped on insert.
            if (null != mgr && mgr.Initialized)
                tab.HookupAllSubObjects();

            this.DirtyVisibleTabs();

			// Selects the tab only when it is the sole tab, nothing is selected yet and
			// AutoSelectFirstTab allows it. For example, the first Add on an empty ribbon, outside
			// manager initialization and editor changes, makes that tab the selected tab.
			if (1 == this.Count && null == this.Ribbon.SelectedTab && this.AutoSelectFirstTab)
				this.Ribbon.SelectedTab = tab;

            // The ribbon keeps track of the merged tab keys.
            //
            Ribbon ribbon = this.Ribbon;
            string mergedTabKey = Ribbon.GetMergedParentTabKey(tab);

            // OnRemoved records this key during ribbon customization. Inserting a tab with the
            // same merged key removes that record again.
            if (ribbon.NonAutogenerateMergeTabKeys.Contains(mergedTabKey))
                ribbon.NonAutogenerateMergeTabKeys.Remove(mergedTabKey);


            UltraToolbarsManager tbm = ribbon.ToolbarsManager;
            // Applies only during ribbon customization with an active MDI child manager, and only
            // to tabs that have groups. Tools flagged DelayUnderlyingToolHookup in those groups
            // are matched against the child manager's tools.
            if ( null != tbm && null != tbm.ActiveMdiChildManager
                && tbm.RibbonCustomizationInProgress 
                && tab.HasGroups
             )
            {
                // Hook up tools.
                foreach ( RibbonGroup group in tab.Groups )
                    if ( group.HasTools )
                        foreach ( ToolBase tool in group.Tools )
                            if ( tool.DelayUnderlyingToolHookup )
                            {
                                // A tool is bound only when the child manager has a tool with the
                                // same key and the same UnderlyingToolTypeID. For example, if the
                                // key is not found (-1) or the type IDs differ, the tool keeps its
                                // delayed flag.
                                int toolIdx = tbm.ActiveMdiChildManager.Tools.IndexOf( tool.Key );
                                if ( toolIdx >= 0 )
                                {
                                    ToolBase matchingMgrTool = tbm.ActiveMdiChildManager.Tools[toolIdx];
                                    if ( matchingMgrTool.UnderlyingToolTypeID == tool.UnderlyingToolTypeID )
                                    {
                                        tool.InternalSetUnderlyingTool( matchingMgrTool );
                                        tool.DelayUnderlyingToolHookup = false;
                                    }
                                }
                            }
            }
        }

        /// <summary>
        /// Does nothing when no Ribbon is attached yet. Otherwise it always dirties the visibility
        /// cache, even during editor changes.
        /// </summary>
        internal override void OnRemoved(RibbonTab tab)
        {
            if (null != this.Ribbon)
            {
                // We need to invalidate the VisibleTabs when we remove a tab
                this.DirtyVisibleTabs();

                // Don't update the ContextualTabGroup or SelectedTab if we 
                // are in a change from the CollectionEditor.
                // Clearing of the contextual group is done in the editor
                if (!this.isInCollectionEditorChange)
                {
                    // We must also reset the ContextualTabGroup if the tab being removed
                    // was the last of a contextual group
                    //
                    Ribbon.RemoveTabFromContextualTabGroup(tab);

                    // if the selected tab is removed we need to
                    // verify the selected tab of the ribbon
                    //
                    if (object.ReferenceEquals(tab, this.Ribbon.SelectedTab))
                        this.Ribbon.VerifySelectedTab();
                }

                // The ribbon keeps track of the merged tab keys.
                //
                Ribbon ribbon = this.Ribbon;
                string mergedTabKey = Ribbon.GetMergedParentTabKey(tab);

                // During customization the removed tab's merged key is recorded. The Contains
                // check keeps each key in the list only once.
                if ( null != ribbon.ToolbarsManager && ribbon.ToolbarsManager.RibbonCustomizationInProgress )
                    if ( !ribbon.NonAutogenerateMergeTabKeys.Contains( mergedTabKey ) )
                        ribbon.NonAutogenerateMergeTabKeys.Add( mergedTabKey );
            }
        }

		/// <summary>
		/// True only when a manager exists, it is not Initializing and no collection-editor change
		/// is in progress. Without a manager it returns false.
		/// </summary>
		private bool AutoSelectFirstTab
		{
			get 
			{
				// if the manager is initializing then we want to manually
				// invoke this behavior
				//
				if (null != this.Ribbon.ToolbarsManager &&
					false == this.Ribbon.ToolbarsManager.Initializing)
					return false == this.IsInCollectionEditorChange;

				return false;
			}
		}

        #region Ribbon

        /// <summary>
        /// The <see cref="Ribbon"/> which contains this collection.
        /// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public Ribbon Ribbon
        {
            get { return this.ribbon; }
        }
        #endregion // Ribbon

        /// <summary>
        /// A <see cref="RibbonTab"/> collection of <see cref="VisibleResolved"/>
        /// </summary>
        internal IList VisibleTabs
        {
            // Exposes the lazily sorted cache. Reading its count or items triggers a rebuild if it
            // is dirty.
            get { return this.visibleTabs; }
        }

        #region VisibleTabsCount
        internal int VisibleTabsCount
        {
            get
            {
                // Recounts only after DirtyVisibleTabs has reset the field to -1. Otherwise the
                // cached value is returned.
                if ( this.visibleTabsCount < 0 )
                    this.CalcVisibleTabCount();

                return visibleTabsCount;
            }
        }
        #endregion VisibleTabsCount

        #region Add
        /// <summary>
        /// Adds a new <see cref="RibbonTab"/> to the end of the collection.
        /// </summary>
        /// <returns>Returns the newly created <see cref="RibbonTab"/>.</returns>
        public RibbonTab Add(string key)
        {
            // The key is validated before the tab is created, and the new tab is placed at index
            // Count, which is the end of the list.
            this.ValidateKey(key, null);

            RibbonTab tab = new RibbonTab(key);

            AddTabHelper(tab, this.Count, true, false);

            return tab;
        }
        #endregion // Add

        #region CalcVisibleTabCount
        /// <summary>
        /// Counts the same entries that VisibleRibbonTabCollection holds: tabs whose
        /// VisibleResolved is true, plus one for a designer add-tab. For example, 5 tabs with 3
        /// visible and an add-tab present give 4.
        /// </summary>
        private void CalcVisibleTabCount()
        {
            int count = 0;

            for ( int i = 0, itemCount = this.Count; i < itemCount; i++ )
            {
                if ( this[ i ].VisibleResolved )
                    count++;
            }

            if ( this.Ribbon.DesignerAddTab != null )
            {
                count++;
            }

            this.visibleTabsCount = count;
        }
        #endregion CalcVisibleTabCount

        #region DirtyVisibleTabs
        internal void DirtyVisibleTabs()
        {
            // Only marks the caches stale. The count and the sorted list are rebuilt when they are
            // next read.
            this.visibleTabsCount = -1;
            this.visibleTabs.DirtySortOrder();

            if ( this.Ribbon != null )
            {
                // Invalidate the Visible Index of the tabs and PlacementProvider
                this.Ribbon.Metrics.Dirty(Ribbon.RibbonMetricsFlags.TabVisibility);

                // Verify the tab returned has the selected popup visible.
                // 
                this.Ribbon.VerifySelectedTab( );
            }
        }
        #endregion // DirtyVisibleTabs

        #region Insert
        /// <summary>
        /// Adds a <see cref="RibbonTab"/> to the collection at the specified index.
        /// </summary>
        /// <param name="index">The position that will be occupied by the <see cref="RibbonTab"/>.</param>
        /// <param name="tab">The <see cref="RibbonTab"/> to add to the collection.</param>
        public void Insert(int index, RibbonTab tab)
        {
            // Inserts an existing tab, so it goes through the same insert checks (OnInserting) as
            // tabs created by key.
            this.AddTabHelper(tab, index, true, true);
        }

        /// <summary>
        /// Adds a new <see cref="RibbonTab"/> at the specified index.
        /// </summary>
        /// <param name="index">The position that will be occupied by the <see cref="RibbonTab"/>.</param>
        /// <param name="key">Specifies the <see cref="RibbonTab.Key"/></param>
        /// <returns>Returns the newly created <see cref="RibbonTab"/>.</returns>
        public RibbonTab Insert(int index, string key)
        {
            this.ValidateKey(key, null);

            RibbonTab tab = new RibbonTab(key);

            AddTabHelper(tab, index, true, false);

            return tab;
        }

        /// <summary>
        /// Adds a range of <see cref="RibbonTab"/>s to the collection.
        /// </summary>
        /// <param name="index">The position that will be occupied by the first <see cref="RibbonTab"/>.</param>
        /// <param name="tabs">An array of <see cref="RibbonTab"/>s to add to the collection.</param>
        public void InsertRange( int index, RibbonTab[] tabs )
        {
            // A null array is rejected before any tab is inserted. Each tab goes to index + i, so
            // the input order is kept. For example, index 2 with three tabs fills positions 2, 3
            // and 4.
            if ( tabs == null )
                throw new ArgumentNullException( "tabs" );

            for ( int i = 0; i < tabs.Length; i++ )
                this.AddTabHelper( tabs[i], index + i, false, true );

            // A single property-change notification follows the whole range, since each insert in
            // the loop passed false as its third argument.
            this.NotifyPropChange( PropertyIds.RibbonTab );
        }
        #endregion // Insert

        #region RepositionTab
        internal void RepositionTab(RibbonTab tab, RibbonTab relativeTab, RelativePosition relativePosition)
        {
            // Both the moved tab and any relative tab must belong to this collection's Ribbon,
            // otherwise an ArgumentException is thrown.
            if ( tab.Ribbon != this.Ribbon || ( relativeTab != null && relativeTab.Ribbon != this.Ribbon ) )
                throw new ArgumentException(SR.GetString("RibbonTab_TabMemberOfDifferentRibbon"));

            // Remove the tab from the collection.
            //
            // Call List.Remove not the Remove method of the
            // collection so the events/version/etc. don't get raised.
            //
            this.List.Remove(tab);

            // The target index is worked out after the removal, so relativeTab.Index already
            // reflects the shifted positions. For example, moving A After C in A,B,C,D: after
            // removal C is at 1, After gives 2, and the result is B,C,A,D.
            int index = -1;

            if (null != relativeTab)
                index = relativeTab.Index;
            else
                index = this.Count - 1;

            // With no relative tab the index is Count - 1, so After appends the tab and Before
            // puts it ahead of the last tab. If the list is empty after removal, -1 becomes 0
            // whatever the position.
            if (index < 0)
                index = 0;
            else if (relativePosition == RelativePosition.After)
                index = index + 1;

            // Call List.Insert not the Insert method of the
            // collection so the events/version/etc. don't get raised.
            //
            this.List.Insert(index, tab);

            // So the appearances get reinitialized
            this.NotifyPropChange(PropertyIds.RibbonTab);

        }
        #endregion // RepositionTab

        // --------------------------------------------------------------
        /// <summary>
        /// Sorts the tabs in this collection and the contextual tabs in 
        /// the in the this collection.
        /// </summary>
        /// <param name="comparer">When comparing orders the comparer will be used to compare two tabs.</param>
        internal void Sort( IComparer comparer )
        {
            // Reorders the underlying list and marks the visible cache for re-sorting. The cached
            // count is left alone because order does not change it.
            Utilities.SortMerge( this.List, comparer );
            this.visibleTabs.DirtySortOrder( );        
        }
        // --------------------------------------------------------------

        #region IList implementation

        int IList.Add( object value )
        {
            // Appends through the typed Insert and returns the tab's new index, which is the
            // previous Count.
            int index = this.Count;
            ((IList)this).Insert(index, value);
            return index;
        }

        void IList.Insert( int index, object value )
        {
            // A null value gets ArgumentNullException and a value that is not a RibbonTab gets
            // ArgumentException, before any insert hooks run.
            if ( value == null )
                throw new ArgumentNullException( "value" );

            RibbonTab tab = value as RibbonTab;
            if ( tab == null )
                throw new ArgumentException( SR.GetString( "InvalidArgumentType", "value", "RibbonTab" ) );
            this.Insert( index, tab );
        }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        void IList.Remove( object value )
        {
            if ( value == null )
                throw new ArgumentNullException( "value" );

            RibbonTab tab = value as RibbonTab;
            if ( tab == null )
                throw new ArgumentException( SR.GetString( "InvalidArgumentType", "value", "RibbonTab" ) );

            this.Remove( tab );
        }

        bool IList.Contains( object value )
        {
            return this.Contains( value );
        }

        object IList.this[ int index ]
        {
            get { return this.GetItem( index ); }
            // Items can be read but not replaced through IList. Tabs must be inserted or removed
            // instead.
            set { throw new NotSupportedException( ); }
        }

        #endregion // IList implementation

        #region Sort Comparer


        #region VisibleRibbonTabCollection
        
        /// <summary>
        /// Sorted view of the tabs whose VisibleResolved is true, plus the designer add-tab. Every
        /// read goes through the List property, which first rebuilds the view if it is dirty.
        /// </summary>
        private class VisibleRibbonTabCollection : IList
        {
            private ArrayList list;
            /// <summary>
            /// Starts dirty so that the first read builds the list.
            /// </summary>
            private bool isDirty = true; // dirty this when the parent collection is modified.
            /// <summary>
            /// Goes up by one on each rebuild, so readers can spot a change. It starts at
            /// int.MinValue and so never matches the UIA stub's initial -1.
            /// </summary>
            private int version = int.MinValue;
            private RibbonTabCollection tabs;

            internal VisibleRibbonTabCollection( RibbonTabCollection tabs )
            {
                this.list = new ArrayList( 3 );
                this.tabs = tabs;
            }

            private ArrayList List
            {
                get
                {
                    this.VerifySortOrder();
                    return this.list;
                }
            }

            internal int Version { get { return this.version; } }

            private void BumpVersion()
            {
                // Wraps from int.MaxValue back to int.MinValue instead of overflowing.
                this.version = this.version == int.MaxValue ? int.MinValue : this.version + 1;
            }

            internal void DirtySortOrder()
            {
                this.isDirty = true;
            }

            /// <summary>
            /// Rebuilds lazily: the tabs whose VisibleResolved is true plus the designer add-tab
            /// are copied and sorted.
            /// </summary>
            private void VerifySortOrder()
            {
                ArrayList list = this.list;

                if ( this.isDirty )
                {
                    // The flag is cleared and the version bumped before the list is refilled, so
                    // each rebuild yields a new version.
                    this.isDirty = false;
                    BumpVersion();

                    list.Clear();
                    for (int i = 0, itemCount = this.tabs.Count; i < itemCount; i++)
                    {
                        if (this.tabs[i].VisibleResolved)
                            list.Add(this.tabs[i]);
                    }

                    if (this.tabs.Ribbon.DesignerAddTab != null)
                    {
                     list.Add(this.tabs.Ribbon.DesignerAddTab);
                    }

                    // The comparer places plain tabs first, then contextual groups, then the
                    // add-tab.
                    list.Sort( RibbonTabSortComparer.Default );
                }
            }

            #region IEnumerable Members

            IEnumerator IEnumerable.GetEnumerator()
            {
                return this.List.GetEnumerator();
            }

            #endregion

            #region ICollection Members

            public int Count
            {
                get { return this.List.Count; }
            }

            void ICollection.CopyTo( Array array, int index )
            {
                this.List.CopyTo( array, index );
            }

            bool ICollection.IsSynchronized
            {
                get { return false; }
            }

            object ICollection.SyncRoot
            {
                // Uses the field directly, so reading SyncRoot does not trigger a rebuild.
                get { return this.list.SyncRoot; }
            }

            #endregion

            #region IList Members

            public int Add( object value )
            {
                return this.List.Add( value );
            }

            public void Clear()
            {
                this.List.Clear();
            }

            public bool Contains( object value )
            {
                return this.List.Contains( value );
            }

            public int IndexOf( object value )
            {
                return this.List.IndexOf( value );
            }

            public void Insert( int index, object value )
            {
                this.List.Insert( index, value );
            }

            public bool IsFixedSize
            {
                get { return false; }
            }

            public bool IsReadOnly
            {
                get { return false; }
            }

            public void Remove( object value )
            {
                this.List.Remove( value );
            }

            public void RemoveAt( int index )
            {
                this.List.RemoveAt( index );
            }

            public object this[ int index ]
            {
                get { return this.List[ index ]; }
                set
                {
                }
            }

            #endregion

            #region RibbonTabSortComparer [Class]
            
            /// <summary>
            /// Stateless comparer shared through one static instance.
            /// </summary>
            private class RibbonTabSortComparer : IComparer
            {
                private static IComparer instance;

                static RibbonTabSortComparer()
                {
                    instance = new RibbonTabSortComparer();
                }

                internal static IComparer Default
                {
                    get { return instance; }
                }

                #region IComparer Members

                /// <summary>
                /// Rules in order: the same tab gives 0; the designer add-tab sorts last; plain
                /// tabs come before contextual ones; tabs of different groups are ordered by the
                /// Index of each group's GetFirstTab(true) tab; all other pairs by Index. For
                /// example, with plain 0 and 1, group G at 2 and 4, and group H at 3, the order is
                /// 0, 1, 2, 4, 3.
                /// </summary>
                int IComparer.Compare(object x, object y)
                {
                    // Both casts assume RibbonTab items, which is all that VerifySortOrder adds.
                    RibbonTab tab1 = x as RibbonTab;
                    RibbonTab tab2 = y as RibbonTab;

                    ContextualTabGroup group1 = tab1.ContextualTabGroup;
                    ContextualTabGroup group2 = tab2.ContextualTabGroup;

                    // the tabs are the same obviously equal
                    //
                    if (tab1 == tab2)
                        return 0;

                    // the add new tabs always go on the end
                    //
                    if (tab1.Ribbon.DesignerAddTab == tab1)
                        return 1;
                    // When the first tab is not the add-tab, finding the add-tab as the second tab
                    // places the first tab ahead of it.
                    if (tab1.Ribbon.DesignerAddTab == tab2)
                        return -1;

                    // The first tab is contextual and the second is not, so the first sorts after
                    // it.
                    if (group1 != null && group2 == null)
                        return 1;
                    else if (group2 != null && group1 == null)
                        return -1;
                    else if (group1 != group2 && group1 != null && group2 != null)
                    {
                        // conceptualy we want all non-contextual tabs to be displayed before
                        // the tabs in a given group so we need to figure out if the contextual tab
                        // comes first
                        //
                        RibbonTab firstGroup1Tab = group1.GetFirstTab(true);
                        RibbonTab firstGroup2Tab = group2.GetFirstTab(true);

                        // if the first visible tab in the group is the same it means
                        // that the group is either not visible or it doesn't have
                        // visible tabs. we should just base it on the ordinal position
                        // of the group
                        //
                        if (firstGroup1Tab == firstGroup2Tab)
                            return group1.Index.CompareTo(group2.Index);

                        // A group without such a tab sorts after a group that has one.
                        if (firstGroup1Tab == null)
                            return 1;
                        if (firstGroup2Tab == null)
                            return -1;

                        return firstGroup1Tab.Index.CompareTo(firstGroup2Tab.Index);
                    }

                    // Reached for two plain tabs or two tabs of the same group, which keeps their
                    // collection order.
                    return tab1.Index.CompareTo(tab2.Index);
                }

                #endregion
            }
            #endregion RibbonTabSortComparer [Class]
        }
        #endregion // VisibleRibbonTabCollection

        #endregion // Sort Comparer

        #region UIAutomation

        /// <summary>
        /// Built on first request, and the same stub is returned afterwards.
        /// </summary>
        internal RibbonTabCollectionUiaProviderStub AutomationProviderStub
        {
            get
            {
                if (this.uiaProviderStub == null)
                    this.uiaProviderStub = new RibbonTabCollectionUiaProviderStub(this);

                return this.uiaProviderStub;
            }
        }

        #region Interface Implementations

        #region IProvideUIAutomation

        IRawElementProviderFragment IProvideUIAutomation.UIAutomationProvider
        {
            get { return this.AutomationProviderStub.Provider; }
        }

        #endregion // IProvideUIAutomation

        #endregion //Interface Implementations

        #region RibbonTabCollectionUiaProviderStub Class

        /// <summary>
        /// UIA fragment for the tab strip. Its children come from the visible tabs, and a run of
        /// tabs in one contextual group is shown as that group's single stub.
        /// </summary>
        internal class RibbonTabCollectionUiaProviderStub : FragmentUIAProviderStub
        {
            #region Member Variables

            private List<FragmentUIAProviderStub> tabStubList;
            /// <summary>
            /// Version of the visible-tab list that tabStubList was last built from. -1 forces the
            /// first build.
            /// </summary>
            private int currentVersion = -1;

            #endregion //Member Variables

            #region Constructor

            internal RibbonTabCollectionUiaProviderStub(RibbonTabCollection tabsCollection)
                : base(tabsCollection) { }

            #endregion //Constructor

            #region Base Class Overrides

            #region GetBoundingRectangle

            public override Rectangle GetBoundingRectangle()
            {
                // The collection has no bounds of its own.
                return Rectangle.Empty;
            }

            #endregion //GetBoundingRectangle

            #region GetControlType

            public override ControlType GetControlType()
            {
                return ControlType.Group;
            }
            #endregion //GetControlType

            #region GetFragmentRoot

            public override IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                IRawElementProviderFragment parent = this.GetParent();

                // Without a parent the fragment has no root, so null is returned.
                if (parent == null)
                    return null;

                return parent.FragmentRoot;
            }

            #endregion //GetFragmentRoot

            #region GetIsEnabled

            protected override bool GetIsEnabled()
            {
                IRawElementProviderFragment parent = this.GetParent();

                if (parent == null)
                    return false;

                // Reports its parent's enabled state, or false when no parent is found.
                return (bool)parent.GetPropertyValue(AutomationElementIdentifiers.IsEnabledProperty.Id);
            }
            #endregion //GetIsEnabled

            #region GetIsKeyboardFocusable

            protected override bool GetIsKeyboardFocusable()
            {
                return false;
            }
            #endregion //GetIsKeyboardFocusable

            #region GetMarshallingControl

            protected override Control GetMarshallingControl()
            {
                return Infragistics.Win.UIAutomation.Utilities.GetMarshallingControl(this.GetParent());
            }
            #endregion //GetMarshallingControl

            #region GetParent

            /// <summary>
            /// Finds the tab item area element under the ribbon's UI element, then walks up to its
            /// RibbonPagerContentAreaUIElement ancestor. It returns null if the ribbon, an element
            /// or that ancestor is missing.
            /// </summary>
            public override IRawElementProviderFragment GetParent()
            {
                Ribbon ribbon = this.RibbonTabCollection.Ribbon;

                if (ribbon != null)
                {
                    UIElement ribbonElement = ribbon.UIElement;

                    if (ribbonElement != null)
                    {
                        UIElement tabAreaElement = ribbonElement.GetDescendant(typeof(RibbonTabItemAreaUIElement));

                        if (tabAreaElement != null)
                        {
                            IProvideUIAutomation tabParentUia = tabAreaElement.GetAncestor(typeof(RibbonPagerContentAreaUIElement));

                            if (tabParentUia == null)
                                return null;

                            return tabParentUia.UIAutomationProvider;
                        }
                    }
                }

                return null;
            }

            #endregion //GetParent

            #region IsDelegatingProvider

            public override bool IsDelegatingProvider { get { return true; } }
            #endregion //IsDelegatingProvider

            #region GetFirstChild
            public override IRawElementProviderFragment GetFirstChild()
            {
                // Reading TabStubList synchronizes the list, so the field can be read directly
                // afterwards.
                if (this.TabStubList.Count == 0)
                    return null;

                return this.tabStubList[0].Provider;
            }
            #endregion //GetFirstChild

            #region GetLastChild

            public override IRawElementProviderFragment GetLastChild()
            {
                // Holds Count, so the last child is at lastIndex - 1.
                int lastIndex = this.TabStubList.Count;

                if (lastIndex == 0)
                    return null;

                return this.tabStubList[lastIndex - 1].Provider;
            }
            #endregion //GetLastChild

            #region NavigateChildren

            /// <summary>
            /// Steps to the neighbouring stub in tabStubList. A child that is not in the list, or a
            /// step past either end, falls back to the base navigation.
            /// </summary>
            public override IRawElementProviderFragment NavigateChildren(FragmentUIAProviderStub childStub, bool forward)
            {
                int currentIndex = this.TabStubList.IndexOf(childStub);

                if (currentIndex != -1)
                {
                    currentIndex += forward ? 1 : -1;

                    // Return the fragment without checking against the parent.
                    //
                    if (currentIndex >= 0 && currentIndex < this.tabStubList.Count)
                        return this.tabStubList[currentIndex].Provider;
                }

                return base.NavigateChildren(childStub, forward);
            }
            #endregion //NavigateChildren
            #endregion //Base Class Overrides

            #region Properties

            #region RibbonTabCollection
            
            internal RibbonTabCollection RibbonTabCollection
            {
                get { return this.Context as RibbonTabCollection; }
            }
            #endregion //RibbonTabCollection

            #region TabStubList

            internal List<FragmentUIAProviderStub> TabStubList
            {
                get 
                {
                    this.SynchronizeTabStubs(); 

                    return this.tabStubList;
                }
            }
            #endregion //TabStubList
            #endregion //Properties

            #region Methods

            #region SynchronizeTabStubs
            /// <summary>
            /// Rebuilds the child stubs when the visible-tab version differs from the one recorded.
            /// </summary>
            private void SynchronizeTabStubs()
            {
                VisibleRibbonTabCollection visibleTabs = this.RibbonTabCollection.VisibleTabs as VisibleRibbonTabCollection;

                if (visibleTabs.Version != this.currentVersion)
                {
                    if (this.tabStubList == null)
                        this.tabStubList = new List<FragmentUIAProviderStub>();

                    this.tabStubList.Clear();

                    // first clear out the providers for the groups since we need to rebuild for 
                    // the new collections
                    // 
                    ContextualTabGroupCollection groups = this.RibbonTabCollection.Ribbon.ContextualTabGroups;

                    // Each group's tab stubs are cleared before any group is refilled, so a group
                    // does not keep tabs left over from the last build.
                    foreach (ContextualTabGroup group in groups)
                        group.AutomationProviderStub.ClearStubs();

                    ContextualTabGroup previousGroup = null;

                    // repopulate the stubs and provider
                    foreach (RibbonTab tab in visibleTabs)
                    {
                        ContextualTabGroup group = tab.ContextualTabGroup;

                        if (group != null)
                        {
                            group.AutomationProviderStub.AddTabStub(tab.AutomationProviderStub);

                            // The sort keeps a group's visible tabs next to each other, so each
                            // group is added once. For example, visible Home, Insert, G1, G2, H1
                            // give Home, Insert, G (holding G1 and G2), H (holding H1).
                            if (group != previousGroup)
                            {
                                this.tabStubList.Add(group.AutomationProviderStub);
                                previousGroup = group;
                            }
                        }
                        else
                        {
                            this.tabStubList.Add(tab.AutomationProviderStub);
                        }
                    }

                    // The version is read after the enumeration, so it includes any rebuild that
                    // the enumeration itself triggered.
                    this.currentVersion = visibleTabs.Version;
                }
            }
            #endregion //SynchronizeTabStubs
            #endregion //Methods
        }
        #endregion // RibbonTabsCollectionUiaProviderStub

        #endregion // UIAutomation
    }

    #region ContextualTabsCollection Class
    /// <summary>
    /// A collection of <see cref="RibbonTab"/>s in a <see cref="ContextualTabGroup"/>.
    /// </summary>
    public class ContextualTabsCollection : RibbonTabCollectionBase
    {
        #region Constructor
        /// <summary>
        /// Initializes a new <see cref="ContextualTabsCollection"/>
        /// </summary>
        internal ContextualTabsCollection(ContextualTabGroup owner) : base(owner) { }
        #endregion // Constructor

        #region OnDispose
        /// <summary>
        /// Called when the item is being disposed.
        /// </summary>
        protected override void OnDispose()
        {
            // Empties the group's tab list before base disposal, passing false to ClearHelper.
            this.ClearHelper(false);

            base.OnDispose();
        }
        #endregion // OnDispose

        internal override void OnInserting(RibbonTab tab)
        {
            // A tab can join a contextual group only if it has the same Ribbon as the group,
            // otherwise an ArgumentException is thrown.
            if ( tab.Ribbon != this.ContextualTabGroup.Ribbon )
                throw new ArgumentException( SR.GetString( "RibbonTab_TabAndContextualTabNotInRibbon" ) );
        }

        internal override void OnRemoved(RibbonTab tab)
        {
            ContextualTabGroup group = this.ContextualTabGroup;
            // The tab's group link is cleared unless the group's parent collection is in a
            // collection-editor change. A group with no parent collection always clears it.
            if (group.ParentCollection == null ||
                group.ParentCollection.IsInCollectionEditorChange ==false)
            {
                tab.ContextualTabGroup = null;
            }

            base.OnRemoved( tab );
        }

        internal override void OnInserted(RibbonTab tab)
        {
            // The tab is linked back to this group only when both share the same non-null
            // ToolbarsManager. The base hook runs in either case.
            if (tab.ToolbarsManager == this.ContextualTabGroup.ToolbarsManager
				&& this.ContextualTabGroup.ToolbarsManager != null)
				tab.ContextualTabGroup = this.ContextualTabGroup;

            base.OnInserted( tab );
        }

        /// <summary>
        /// The <see cref="ContextualTabGroup"/> that contains this collection.
        /// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContextualTabGroup ContextualTabGroup
        {
            get { return (ContextualTabGroup)this.Owner; }
        }
    }
    #endregion // ContextualTabsCollection Class
    
    #region NonInheritedRibbonTabs Class

    /// <summary>
    /// Non inherited ribbon tabs collection.
    /// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
    public class NonInheritedRibbonTabs : ICollection
    {
        #region Member Variables

        /// <summary>
        /// Wrapped collection. This class keeps no copy, so each member walks the live list.
        /// </summary>
        private RibbonTabCollectionBase ribbonTabs;

        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a <see cref="NonInheritedRibbonTabs"/>
        /// </summary>
        /// <param name="ribbonTabs">Ribbon tabs</param>
        public NonInheritedRibbonTabs(RibbonTabCollectionBase ribbonTabs)
        {
            this.ribbonTabs = ribbonTabs;
        }

        #endregion // Constructor

        #region ICollection Implementation

        /// <summary>
        /// Copies to.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            // Packs the non-inherited tabs into the array one after another from index. For
            // example, flags inherited, not, not copied at index 0 fill array slots 0 and 1.
            for (int i = 0, count = this.ribbonTabs.Count; i < count; i++)
            {
                RibbonTab tab = this.ribbonTabs[i];

                if (!tab.Inherited)
                    array.SetValue(tab, index++);
            }
        }

        /// <summary>
        /// Returns the count of non inherited ribbon tabs.
        /// </summary>
        public int Count
        {
            get
            {
                int count = 0;

                // Recounted on every call by a full scan.
                for (int i = 0, ribbonTabsCount = this.ribbonTabs.Count; i < ribbonTabsCount; i++)
                {
                    if (!this.ribbonTabs[i].Inherited)
                        count++;
                }

                return count;
            }
        }

        /// <summary>
        /// Returns whether the underlying collection is synchronized or not.
        /// </summary>
        public bool IsSynchronized
        {
            get { return this.ribbonTabs.IsSynchronized; }
        }

        /// <summary>
        /// Returns the syn root.
        /// </summary>
        public object SyncRoot
        {
            get { return this.ribbonTabs.SyncRoot; }
        }

        /// <summary>
        /// Returns an enumerator.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new NonInheritedRibbonTabEnumerator(this);
        }

        #endregion // ICollection Implementation

        #region Methods

        #region AddRange

        /// <summary>
        /// Adds a range of tabs
        /// </summary>
        /// <param name="ribbonTabs">An array of ribbon tabs</param>
        public void AddRange(RibbonTab[] ribbonTabs)
        {
            // Forwards to the wrapped collection without checking each tab's Inherited flag.
            this.ribbonTabs.AddRange(ribbonTabs);
        }

        #endregion AddRange

        #region Clear

        /// <summary>
        /// Removes all non inherited ribbon tabs
        /// </summary>
        public void Clear()
        {
            // Walks backward so that RemoveAt shifts only tabs that have already been visited. For
            // example, with four tabs, removing the one at 2 leaves index 1 still valid for the
            // next check.
            for (int i = this.ribbonTabs.Count - 1; i >= 0; i--)
            {
                if (!this.ribbonTabs[i].Inherited)
                    this.ribbonTabs.RemoveAt(i);
            }
        }

        #endregion // Clear

        #region this(indexer)

        /// <summary>
        /// Indexer returning non inherited ribbon tabs based on an index.
        /// </summary>
        public RibbonTab this[int index]
        {
            get
            {
                // The index counts only non-inherited tabs. For example, with flags inherited,
                // not, inherited, not, index 1 returns the tab at position 3. An index past the
                // last match returns null.
                for (int i = 0, ribbonTabsCount = this.ribbonTabs.Count; i < ribbonTabsCount; i++)
                {
                    RibbonTab tab = this.ribbonTabs[i];

                    if (!tab.Inherited)
                    {
                        if (index == 0)
                            return tab;

                        index--;
                    }
                }

                return null;
            }
        }

        #endregion // this(indexer)
        
        #endregion // Methods

        #region NonInheritedRibbonTabEnumerator Class
        /// <summary>
        /// Reads the live wrapped collection through Count and the indexer on each step, so a full
        /// pass scans the list once per item.
        /// </summary>
        private class NonInheritedRibbonTabEnumerator : IEnumerator
        {
            #region Member Variables

            private NonInheritedRibbonTabs collection;
            private int currentIndex = -1;

            #endregion // Member Variables

            #region Constructor

            public NonInheritedRibbonTabEnumerator(NonInheritedRibbonTabs collection)
            {
                this.collection = collection;
            }
            #endregion // Constructor

            #region Methods

            #region IEnumerator
            public object Current
            {
                get
                {
                    // Null before the first MoveNext and after Reset.
                    if ( this.currentIndex == -1 )
                        return null;

                    return this.collection[ this.currentIndex ];
                }
            }

            public bool MoveNext()
            {
                // Advances only while another item exists. With no non-inherited tabs, Count - 1
                // is -1 and the first call returns false.
                if ( this.currentIndex < this.collection.Count - 1 )
                {
                    this.currentIndex++;
                    return true;
                }

                return false;
            }

            public void Reset()
            {
                this.currentIndex = -1;
            }
            #endregion //IEnumerator

            #endregion // Methods
        }
        #endregion // NonInheritedRibbonTabEnumerator Class
    }
    #endregion // NonInheritedRibbonTabs Class
}
