using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Globalization;

namespace Infragistics.Win.UltraWinTabControl
{
    
	/// <summary>
	/// A list of <see cref="UltraTab">UltraTabs</see>
	/// </summary>
    [ListBindable(false)]
	public class VisibleTabsCollection : UIAutomation.IProvideUIAutomation, System.Collections.ICollection	
	{
        #region Automation Stub

        /// <summary>
        /// Created on first request and reused, so UI Automation always sees the same provider
        /// object for this collection.
        /// </summary>
        internal TabsCollectionUiaProviderStub AutomationProviderStub
        {
            get
            {
                if (this.uiaProviderStub == null)
                    this.uiaProviderStub = new TabsCollectionUiaProviderStub( this );
                return this.uiaProviderStub;
            }
        }

        IRawElementProviderFragment UIAutomation.IProvideUIAutomation.UIAutomationProvider
        {
            get { return this.AutomationProviderStub.Provider; }
        }

        internal class TabsCollectionUiaProviderStub : UIAutomation.Stubs.FragmentUIAProviderStub
        {
            internal TabsCollectionUiaProviderStub( VisibleTabsCollection tabsCollection )
                : base( tabsCollection ) { }

            /// <summary>
            /// The group has no area of its own on screen, so it reports an empty rectangle and
            /// leaves hit-testing to the individual tabs.
            /// </summary>
            public override System.Drawing.Rectangle GetBoundingRectangle()
            {
                return System.Drawing.Rectangle.Empty;
            }

            public override ControlType GetControlType()
            {
                return ControlType.Group;
            }

            public override IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                IRawElementProviderFragment root = this.GetParent();
                if ( root == null )
                    return null;

                return root.FragmentRoot;
            }

            /// <summary>
            /// The group takes its enabled state from the tab control. With no parent provider it
            /// reports disabled.
            /// </summary>
            protected override bool GetIsEnabled()
            {
                IRawElementProviderFragment tabControlProvider = this.GetParent();
                if ( tabControlProvider == null )
                    return false;

                return (bool)tabControlProvider.GetPropertyValue( AutomationElementIdentifiers.IsEnabledProperty.Id );
            }

            protected override bool GetIsKeyboardFocusable()
            {
                return false;
            }

            protected override Control GetMarshallingControl()
            {
                return UIAutomation.Utilities.GetMarshallingControl( this.GetParent() );
            }

            public override IRawElementProviderFragment GetParent()
            {
                // This collection's automation parent is the owning tab control's provider.
                return this.VisibleTabs.TabControl.UIAutomationProvider;
            }

            public override bool IsDelegatingProvider
            {
                get { return true; }
            }

            public override IRawElementProviderFragment GetFirstChild()
            {
                VisibleTabsCollection tabs = this.VisibleTabs;

                if ( tabs != null && tabs.Count > 0 )
                    return tabs[0].AutomationProviderStub.Provider;

                return null;
            }

            public override IRawElementProviderFragment GetLastChild()
            {
                VisibleTabsCollection tabs = this.VisibleTabs;

                if ( tabs != null && tabs.Count > 0 )
                    return tabs[tabs.Count - 1].AutomationProviderStub.Provider;

                return null;
            }

            /// <summary>
            /// Siblings follow visible display order. For example, at index 2 going forward this
            /// returns the tab at index 3, and going back it returns the tab at index 1. At either
            /// end, or for a stub that is not one of these tabs, the base class handles the
            /// navigation.
            /// </summary>
            public override IRawElementProviderFragment NavigateChildren( UIAutomation.Stubs.FragmentUIAProviderStub childStub, bool forward )
            {
                UltraTab.UltraTabUiaProviderStub tabStub = childStub as UltraTab.UltraTabUiaProviderStub;
                VisibleTabsCollection tabs = this.VisibleTabs;

                if ( tabStub != null && tabs != null )
                {
                    // IndexOf goes through List, so a pending sort is applied before the position
                    // is read.
                    int tabIndex = tabs.IndexOf( tabStub.UltraTab );

                    if ( tabIndex != -1 )
                    {
                        tabIndex += forward ? 1 : -1;
                        if ( tabIndex >= 0 && tabIndex < tabs.Count )
                            return tabs[tabIndex].AutomationProviderStub.Provider;
                    }
                }

                return base.NavigateChildren( childStub, forward );
            }

            internal VisibleTabsCollection VisibleTabs
            {
                get { return this.Context as VisibleTabsCollection; }
            }
        }

        #endregion Automation Stub

		private TabsCollectionUiaProviderStub uiaProviderStub;
		private UltraTabControlBase owningControl;

		/// <summary>
		/// Records the tab strip's SortVersion at the time of the last sort. When the strip's
		/// version differs, VerifySortOrder sorts again.
		/// </summary>
		private int sortVersion;

        private System.Collections.ArrayList list;

		/// <summary>
		/// Initializes a new instance of the <see cref="VisibleTabsCollection"/> class.
		/// </summary>
		/// <param name="owningControl">The tab control to which the collection belongs.</param>
		internal VisibleTabsCollection(UltraTabControlBase owningControl)
			:base()
		{
			this.owningControl	 = owningControl;
		}


		/// <summary>
		/// Adds the range of tabs to the collection.
		/// </summary>
		/// <param name="tabs">The list of tabs to add.</param>
		internal void AddRangeInternal( object[] tabs )
		{
            // Use the inner list so the tabs aren't initialized and cached
            this.ListPrivate.AddRange( tabs );
		}



		/// <summary>
		/// Empties the collection.
		/// </summary>
		internal void ClearInternal()
		{
            // Check that there are items to clear first and don't use the List property to avoid initializing
            if ( this.list == null || this.list.Count < 1 )
                return;

            this.list.Clear();

            // Zero means the next access re-sorts whenever the tab strip's SortVersion is not
            // zero.
            this.sortVersion = 0;
		}

        

		/// <summary>
		/// Returns the number of tabs in the collection.
		/// </summary>
		public int Count
		{
			get
			{
				return this.List.Count;
			}
		}


		/// <summary>
		/// Returns the first selectable tab in the collection.
		/// </summary>
		[System.ComponentModel.Browsable( false )]
		[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		public UltraTab FirstSelectableTab
		{
			get
			{
				this.VerifySortOrder( );

				return this.owningControl.TabManager.FirstSelectableTabItem as UltraTab;
			}
		}



		/// <summary>
		/// Gets a tab based on its index.
		/// </summary>
		public UltraTab this[ int index ]
		{
			get
			{
				this.VerifySortOrder( );

				// When bound, slots can still be null because tabs are created only as they are
				// needed. A null slot is filled from the owning control's Tabs at the same
				// position and kept, so later reads return the same instance.
				UltraTab tab = this.List[ index ] as UltraTab;
				if ( tab == null )
				{
					this.List[ index ] = this.owningControl.Tabs[ index ];
					tab = this.owningControl.Tabs[ index ];
				}

				return tab;
			}
		}


        /// <summary>
        /// Gets a tab based on its key.
        /// </summary>
        public UltraTab this[ string key ]
        {
            get
            {
                // This looks up the owning control's full Tabs collection by key, not just this
                // visible list.
                return this.owningControl.Tabs[ key ];
            }
        }


        /// <summary>
        /// Gets a value indicating whether the collection is thread safe.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return this.List.IsSynchronized;
            }
        }


		/// <summary>
		/// Returns the last selectable tab in the collection.
		/// </summary>
		[System.ComponentModel.Browsable( false )]
		[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		public UltraTab LastSelectableTab
		{
			get
			{
				this.VerifySortOrder( );

				return this.owningControl.TabManager.LastSelectableTabItem as UltraTab;
			}
		}


        /// <summary>
        /// Gets an object that can be used to synchronize access to the collection.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return this.List.SyncRoot;
            }
        }


		/// <summary>
		/// Returns the UltraTabControl to which the VisibleTabsCollection instance belongs.
		/// </summary>
		public UltraTabControlBase TabControl
		{
			get
			{
				return this.owningControl;
			}
		}


		/// <summary>
		/// Returns the collection tabs.
		/// </summary>
		internal ArrayList List
		{
			// ListPrivate creates the list if it doesn't exist yet, and the sort order is verified
			// before the list is handed out. Internal paths that must not trigger a sort use
			// ListPrivate instead.
			get
			{
				// Be sure to verify the sort order before accessing the inner list.
				if ( this.ListPrivate != null )
					this.VerifySortOrder( );

                return this.list;
			}
		}

        // Accesses the inner list without verifying the sort order.
        private ArrayList ListPrivate
        {
            get
            {
                if ( this.list == null )
                {
                    if ( this.IsBound )
                    {
                        // Capacity is at least 100 when bound. For example, 250 data rows give
                        // 250, and 30 rows give 100.
                        this.list = new ArrayList( Math.Max( 100, this.TabStripControl.List == null ? 100 : this.TabStripControl.List.Count ) );
                    }
                    else if ( this.owningControl.Tabs.Count > 0 )
                    {
                        // Unbound capacity is at least 20. For example, 5 tabs give 20, and 40
                        // tabs give 40.
                        this.list = new ArrayList( Math.Max( 20, this.owningControl.Tabs.Count ) );
                    }
                    else
                    {
                        this.list = new ArrayList( 20 );
                    }
                }

                return this.list;
            }
        }

        /// <summary>
        /// This is null unless the owner is a tab strip with a data list.
        /// </summary>
        private IList DataList
        {
            get
            {
                UltraTabStripControl tabStripControl = this.owningControl as UltraTabStripControl;
                if ( tabStripControl != null && tabStripControl.List != null )
                    return tabStripControl.List;

                return null;
            }
        }

        /// <summary>
        /// The collection counts as bound only when the owner is a tab strip with a DataSource.
        /// </summary>
        private bool IsBound
        {
            get
            {
                UltraTabStripControl tabStripControl = this.owningControl as UltraTabStripControl;
                if ( tabStripControl != null && tabStripControl.DataSource != null )
                    return true;

                return false;
            }
        }

        private UltraTabStripControl TabStripControl
        {
            get
            {
                return this.owningControl as UltraTabStripControl;
            }
        }


		/// <summary>
		/// Copies the elements of the collection to an array, starting at a particular index.
		/// </summary>
		/// <param name="array">The array to copy the elements to.</param>
		/// <param name="index">The index to start copying at.</param>
		public void CopyTo( Array array, int index )
		{
			this.VerifySortOrder( );

			this.List.CopyTo( array, index );
		}


        /// <summary>
        /// Copies the elements of the collection to an array of <see cref="UltraTab"/>s, starting at a particular index.
        /// </summary>
        /// <param name="array">The array to copy the elements to.</param>
        /// <param name="index">The index to start copying at.</param>
        public void CopyTo( UltraTab[] array, int index )
        {
			this.VerifySortOrder( );

			this.List.CopyTo( array, index );
        }


		/// <summary>
		/// Returns an enumerator used to enumerate the tabs in the collection.
		/// </summary>
		/// <returns>An enumerator used to enumerate the tabs in the collection.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}


		/// <summary>
		/// Returns an enumerator used to enumerate the tabs in the collection.
		/// </summary>
		/// <returns>An enumerator used to enumerate the tabs in the collection.</returns>
		public VisibleTabEnumerator GetEnumerator( )
		{
			// The sort is settled before enumeration starts. Each Current read goes through the
			// indexer, which also verifies the order.
			this.VerifySortOrder( );

			return new VisibleTabEnumerator( this );
		}


		/// <summary>
		/// Returns the next selectable tab in the collection relative to the provided tab.
		/// </summary>
		/// <param name="tab">The tab relative to which the next selectable tab should be returned.</param>
		/// <returns>The next selectable tab in the collection relative to the provided tab.</returns>
		public UltraTab GetNextSelectableTab(UltraTab tab)
		{
			this.VerifySortOrder( );

			return this.owningControl.TabManager.GetNextSelectableTabItem( tab, false ) as UltraTab;
		}


		/// <summary>
		/// Returns the next selectable tab in the collection relative to the provided tab.
		/// </summary>
		/// <param name="tab">The tab relative to which the next selectable tab should be returned.</param>
		/// <param name="wrap">If true and the <i>tab</i> parameter refers to the last selectable tab in the collection, the first selectable tab in the collection is returned. Otherwise, null is returned.</param>
		/// <returns>The next selectable tab in the collection relative to the provided tab.</returns>
		public UltraTab GetNextSelectableTab( UltraTab tab, bool wrap )
		{
			this.VerifySortOrder( );

			return this.owningControl.TabManager.GetNextSelectableTabItem( tab, wrap ) as UltraTab;
		}


		/// <summary>
		/// Returns the previous selectable tab in the collection relative to the provided tab.
		/// </summary>
		/// <param name="tab">The tab relative to which the next selectable tab should be returned.</param>
		/// <returns>The previous selectable tab in the collection relative to the provided tab.</returns>
		public UltraTab GetPreviousSelectableTab(UltraTab tab)
		{
			this.VerifySortOrder( );

			return this.owningControl.TabManager.GetPreviousSelectableTabItem( tab, false ) as UltraTab;
		}


		/// <summary>
		/// Returns the previous selectable tab in the collection relative to the provided tab.
		/// </summary>
		/// <param name="tab">The tab relative to which the next selectable tab should be returned.</param>
		/// <param name="wrap">If true and the <i>tab</i> parameter refers to the first selectable tab in the collection, the last selectable tab in the collection is returned. Otherwise, null is returned.</param>
		/// <returns>The previous selectable tab in the collection relative to the provided tab.</returns>
		public UltraTab GetPreviousSelectableTab( UltraTab tab, bool wrap )
		{
			this.VerifySortOrder( );

			return this.owningControl.TabManager.GetPreviousSelectableTabItem( tab, wrap ) as UltraTab;
		}


		/// <summary>
		/// Searches for the specified <see cref="UltraTab"/> and returns the visual index of its first occurrence within the collection.
		/// </summary>
		/// <param name="value"></param>
		/// <returns>The zero-based visual index of the first occurence of the <see cref="UltraTab"/> with the specified value in the current <see cref="VisibleTabsCollection"/> or -1 if the tab is not found.</returns>
		public int IndexOf(UltraTab value)
		{
			// This returns a position in display order, which can differ from the position in the
			// owning control's Tabs.
			return this.List.IndexOf(value);
		}


        /// <summary>
        /// Sorts the visible tab collection in ascending order based on the tab text.
        /// </summary>
        public void Sort( )
		{
			this.Sort( null );
		}


        /// <summary>
        /// Sorts the visible tab collection based on the tab text in the specified direction.
        /// </summary>
        /// <param name="direction">The direction to sort the collection, either ascending or descending.</param>
        public void Sort( SortDirection direction )
        {
            this.Sort( new TabTextSortComparer( direction ) );
        }    
        

        /// <summary>
		/// Sorts the collection with the specified comparer.
		/// </summary>
		/// <param name="comparer">The comparer to use or null to simply sort by text.</param>
		public void Sort(System.Collections.IComparer comparer)
		{
			// With a null comparer the tabs are sorted by text in ascending order.
			UltraTabsCollection allTabs = this.TabControl.Tabs;
			
            IList innerList = this.DataList;

            if (innerList != null)
            {
                // With fewer than two items there is nothing to sort, and sorting would create unused tabs.
                if (innerList.Count < 2)
                {
                    return;
                }

                // Record the sort version of the TabStripControl before ensuring our internal array size so it is set
                // to at least the count
                this.sortVersion = this.TabStripControl.SortVersion;
                // Every data row needs a slot, so the list must be at least as long as the data
                // list.
                allTabs.EnsureInternalListCapacity(innerList.Count);

                // Null slots are filled with real tabs first, because both comparers dereference
                // the tab they are given.
                for (int i = 0; i < allTabs.Count; i++)
                {
                    if (this.List[i] == null)
                        this.List[i] = allTabs[i];
                }
            }

            if ( allTabs.Count < 2 )
            {
                return;
            }

            // Use a new comparer if one wasn't supplied
            if (comparer == null)
                comparer = new TabTextSortComparer(SortDirection.Ascending);

            // Now sort the list
            this.List.Sort(comparer);

            // Dirty the tab manager to ensure that everything is laid out properly.
            this.TabControl.TabManager.Dirty(true, true, false);

            // Deferred with BeginInvoke so the selected tab is scrolled into view after the
            // dirtied layout has been rebuilt.
            if (this.TabControl.Initialized && this.TabControl.SelectedTab != null)
                this.TabControl.BeginInvoke(new MethodInvoker(this.TabControl.EnsureSelectedTabIsInView));
		}


		/// <summary>
		/// Uses ListPrivate so that removing a tab never triggers a sort. An absent tab is ignored.
		/// </summary>
		internal void RemoveInternal( UltraTab tab )
		{
            int i = this.ListPrivate.IndexOf(tab);

			if ( i >= 0 )
				this.ListPrivate.RemoveAt( i );
		}


		/// <summary>
		/// Performs the verification of the tab list. This call is a performance optimization.
		/// All properties and methods that access the Tabs collection should call this method and access 
		/// it through the variable instead of by the accessors. Instead of iterating over the collection in 
		/// numerous locations to update the indexes, we now only do it once before the collection is first 
		/// accessed. The accessors are private and are used for internal purposes, while the public accessors 
		/// remain unchanged.
		/// </summary>
		private void VerifySortOrder( )
		{
            // If we don't have a tab strip control, we can't verify sort order.
            if ( this.TabStripControl == null || this.TabStripControl.SortVersion == this.sortVersion )
                return;

            // If we aren't bound, there are no tabs to sort and also no SortMemberDescriptor
            if ( this.TabStripControl.SortMemberDescriptor == null )
                return;

            // There are no items to sort and we don't want to initialize the internal list.
            if ( this.DataList == null )
                return;

            // Only a bound tab strip whose SortVersion has changed gets here. The tabs are then
            // ordered by their SortValue.
            this.Sort( new TabSortComparer( ) );
		}



		/// <summary>
		/// Sorts the VisibleTabsCollection Tabs by their sort value
		/// </summary>
		private class TabSortComparer : System.Collections.IComparer
		{
			#region Compare
			/// <summary>
			/// Ascending order puts null first, then DBNull, then IComparable values through
			/// Comparer.Default. Any other values are compared by their ToString text in the
			/// current culture.
			/// </summary>
			int IComparer.Compare(object x, object y)
			{
				UltraTab xTab = x as UltraTab;
				UltraTab yTab = y as UltraTab;
			
				object xValue = xTab.SortValue;
				object yValue = yTab.SortValue;
			
				// This is a reference comparison, so it catches the same object and two nulls.
				// Equal boxed values of the same type still reach Comparer.Default, which also
				// returns 0 for them.
				if ( xValue == yValue )
					return 0;
			
				int compResult = 0;
			
				if ( xValue == null )
					compResult = -1;
				else if ( yValue == null )
					compResult = 1;
				else if ( xValue is System.DBNull )
					compResult = -1;
				else if ( yValue is System.DBNull )
					compResult = 1;
				else if ( xValue is IComparable && yValue is IComparable )
					compResult = System.Collections.Comparer.Default.Compare( xValue, yValue );
				else
				{
					string xString = xValue.ToString();
					string yString = yValue.ToString();
			
					compResult = String.Compare( xString, yString, false, System.Globalization.CultureInfo.CurrentCulture );
				}
			
				// Direction comes from the tab's tab strip. Negating the whole result means null
				// and DBNull sort last when descending.
				if ( xTab.TabStripControl.SortDirection == SortDirection.Descending )
					compResult = -compResult;
			
				return compResult;
			} 
			#endregion //Compare
		}



		/// <summary>
		/// Compare the tabs based upon the tab text values
		/// </summary>
		private class TabTextSortComparer : System.Collections.IComparer
		{
			#region Member Variables

			private SortDirection direction;

			#endregion Member Variables

			#region Constructor

			internal TabTextSortComparer( SortDirection direction )
			{
				this.direction = direction;
			}

			#endregion Constructor

			#region IComparer Implementation

			int System.Collections.IComparer.Compare( object x, object y )
			{
				UltraTab xTab = x as UltraTab;
				UltraTab yTab = y as UltraTab;

				string xString = xTab.Text;
				string yString = yTab.Text;

				int compResult;

				// A null text sorts before any other text when ascending.
				if ( xString == null )
					compResult = -1;
				else if ( yString == null )
					compResult = 1;
				else
					compResult = String.Compare( xString, yString, false, CultureInfo.CurrentCulture );

				// Negation reverses the whole order, so null text sorts last when descending.
				if ( this.direction == SortDirection.Descending )
					compResult = compResult * -1;

				return compResult;
			} 

			#endregion IComparer Implementation
		}



        /// <summary>
        /// Custom implementation of <see cref="IEnumerator"/> interface for the <see cref="VisibleTabsCollection"/>.
        /// </summary>
        public class VisibleTabEnumerator : IEnumerator
        {	
			#region Private members
			/// <summary>
			/// The position starts at -1, so Current is valid only after MoveNext has returned
			/// true.
			/// </summary>
			private VisibleTabsCollection tabs;
			private int position = -1;
			#endregion // Private members


			#region Constructor
			/// <summary>
            /// Creates an instance of <b>VisibleTabsCollection.VisibleTabEnumerator</b>
            /// </summary>
            /// <param name="tabs">The <see cref="VisibleTabsCollection"/> over which to enumerate</param>
            internal VisibleTabEnumerator( VisibleTabsCollection tabs ) 
			{
				this.tabs = tabs;
			}
			#endregion // Constructor


			#region Properties
			/// <summary>
			/// Returns the current object in the collection
			/// </summary>
			public UltraTab Current
			{
				get { return ((IEnumerator)this).Current as UltraTab; }
			}
			#endregion // Properties


			#region IEnumerator Implementation
			#region Methods
			/// <summary>
			/// Moves the iterator to the next object
			/// </summary>
			/// <returns>true if not at the end of the collection</returns>
			public bool MoveNext()
			{
				// Count is read on every call, so the enumerator follows the collection's current
				// size instead of a snapshot.
				if (position < tabs.Count - 1)
				{
					position++;
					return true;
				}
				return false;
			}


			/// <summary>
			/// Resets the iterator to the beginning
			/// </summary>
			public void Reset()
			{
				position = -1;
			}
			#endregion // Methods


			#region Properties
			object IEnumerator.Current
			{
				// Going through the indexer fills a lazily created slot before it is returned.
				// Reading at position -1 or past the end throws.
				get { return tabs[position]; }
			}
			#endregion // Properties
			#endregion // IEnumerator Implementation
		}
	}
}
