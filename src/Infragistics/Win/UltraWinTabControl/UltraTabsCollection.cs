using System;
using System.Collections;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The tabs of a tab control, by index and by key, in the order they were added.
	/// </summary>
	[ListBindable(false)]
	public class UltraTabsCollection : KeyedSubObjectsCollectionBase
	{
		private UltraTabControlBase tabControl;

		/// <summary>
		/// Initializes a new instance for the tab control.
		/// </summary>
		public UltraTabsCollection( UltraTabControlBase tabControl )
		{
			this.tabControl = tabControl;
		}

		#region Properties

		/// <summary>
		/// Returns the tab control that owns the collection.
		/// </summary>
		public UltraTabControlBase TabControl
		{
			get { return this.tabControl; }
		}

		/// <summary>
		/// Returns the tab at the index.
		/// </summary>
		public UltraTab this[ int index ]
		{
			get { return (UltraTab)this.GetItem( index ); }
		}

		/// <summary>
		/// Returns the tab with the key; an unknown key throws an ArgumentException.
		/// </summary>
		public UltraTab this[ string key ]
		{
			get { return (UltraTab)this.GetItem( key ); }
		}

		/// <summary>
		/// Returns false: tabs are added and removed.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Returns the initial capacity of the list.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 5; }
		}

		/// <summary>
		/// Returns the number of tabs that are shown.
		/// </summary>
		[Browsable(false)]
		public int VisibleTabsCount
		{
			get
			{
				int count = 0;
				for ( int i = 0; i < this.Count; i++ )
				{
					if ( this[ i ].VisibleResolved )
						count++;
				}

				return count;
			}
		}

		#endregion Properties

		#region Add, AddRange

		/// <summary>
		/// Adds a new tab without a key.
		/// </summary>
		public UltraTab Add()
		{
			return this.Add( new UltraTab() );
		}

		/// <summary>
		/// Adds a new tab with the key.
		/// </summary>
		public UltraTab Add( string key )
		{
			return this.Add( new UltraTab( key ) );
		}

		/// <summary>
		/// Adds a new tab with the key and text.
		/// </summary>
		public UltraTab Add( string key, string text )
		{
			return this.Add( new UltraTab( key, text ) );
		}

		/// <summary>
		/// Adds the tab; its key must not be in the collection yet.
		/// </summary>
		public UltraTab Add( UltraTab tab )
		{
			this.AddTab( tab );
			this.OnTabsChanged();
			return tab;
		}

		/// <summary>
		/// Adds the tabs in their order.
		/// </summary>
		public void AddRange( UltraTab[] tabs )
		{
			if ( tabs == null )
				throw new ArgumentNullException( "tabs" );

			foreach ( UltraTab tab in tabs )
				this.AddTab( tab );

			this.OnTabsChanged();
		}

		private void AddTab( UltraTab tab )
		{
			this.InternalAdd( tab );

			tab.InitCollection( this );
			tab.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.tabControl != null )
				this.tabControl.VisibleTabs.AddRangeInternal( new object[] { tab } );
		}

		#endregion Add, AddRange

		#region Remove, Clear

		/// <summary>
		/// Removes the tab; its page stays.
		/// </summary>
		public void Remove( UltraTab tab )
		{
			this.Remove( tab, false );
		}

		/// <summary>
		/// Removes the tab, and disposes its page when disposeTabPage is true.
		/// </summary>
		public void Remove( UltraTab tab, bool disposeTabPage )
		{
			if ( tab == null )
				throw new ArgumentNullException( "tab" );

			if ( !this.Contains( tab ) )
				return;

			this.RemoveTab( tab, disposeTabPage );
			this.OnTabsChanged();
		}

		/// <summary>
		/// Removes the tab at the index.
		/// </summary>
		public void RemoveAt( int index )
		{
			this.Remove( this[ index ] );
		}

		/// <summary>
		/// Removes every tab.
		/// </summary>
		public void Clear()
		{
			if ( this.Count == 0 )
				return;

			for ( int i = this.Count - 1; i >= 0; i-- )
				this.DetachTab( this[ i ], false );

			this.InternalClear();

			if ( this.tabControl != null )
				this.tabControl.VisibleTabs.ClearInternal();

			this.OnTabsChanged();
		}

		private void RemoveTab( UltraTab tab, bool disposeTabPage )
		{
			// A removed selected tab gives up the selection when the tab manager next reads it.
			this.DetachTab( tab, disposeTabPage );
			this.InternalRemove( tab );

			if ( this.tabControl != null )
				this.tabControl.VisibleTabs.RemoveInternal( tab );
		}

		private void DetachTab( UltraTab tab, bool disposeTabPage )
		{
			tab.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			UltraTabPageControl page = tab.HasTabPage ? tab.TabPage : null;

			tab.InitCollection( null );

			if ( page != null && this.tabControl != null && this.tabControl.Controls.Contains( page ) && !this.tabControl.IsDisposed )
			{
				this.tabControl.Controls.Remove( page );

				if ( disposeTabPage )
					page.Dispose();
			}
		}

		#endregion Remove, Clear

		#region Visible Order

		internal void EnsureInternalListCapacity( int capacity )
		{
			if ( this.List.Capacity < capacity )
				this.List.Capacity = capacity;
		}

		internal void CacheVisibleIndices()
		{
			for ( int i = 0; i < this.Count; i++ )
				this[ i ].CachedVisibleIndex = this[ i ].VisibleIndex;
		}

		internal void ClearVisibleOrderSerializers()
		{
			for ( int i = 0; i < this.Count; i++ )
				this[ i ].VisibleOrderSerializer = null;
		}

		#endregion Visible Order

		#region Notifications

		private void OnTabsChanged()
		{
			if ( this.tabControl != null && this.tabControl.TabManager != null )
				this.tabControl.TabManager.Dirty( true, true, false );

			this.NotifyPropChange( UltraTabControlPropertyId.Tabs );
		}

		/// <summary>
		/// Passes a change of one of the tabs on to the tab control.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			this.NotifyPropChange( UltraTabControlPropertyId.Tabs, propChange );
		}

		#endregion Notifications

		#region Enumerator

		/// <summary>
		/// Returns an enumerator of the tabs.
		/// </summary>
		public TabEnumerator GetEnumerator()
		{
			return new TabEnumerator( this );
		}

		/// <summary>
		/// Enumerates the tabs of a tabs collection.
		/// </summary>
		public class TabEnumerator : DisposableObjectEnumeratorBase
		{
			/// <summary>
			/// Initializes a new enumerator of the tabs.
			/// </summary>
			public TabEnumerator( UltraTabsCollection tabs ) : base( tabs )
			{
			}

			/// <summary>
			/// Returns the current tab.
			/// </summary>
			public new UltraTab Current
			{
				get { return (UltraTab)( (IEnumerator)this ).Current; }
			}
		}

		#endregion Enumerator
	}
}
