using System;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Represents a collection of <see cref="UltraListViewItem"/> objects.
	/// </summary>
	/// <seealso cref="UltraListViewItem"/>
	/// <seealso cref="UltraListViewItemsCollection"/>
	/// <seealso cref="UltraListViewGroup"/>
	/// <seealso cref="UltraListViewSelectedItemsCollection"/>
	/// <seealso cref="UltraListViewStateSpecificItemsCollectionBase"/>
	public class UltraListViewItemsSubsetCollection : KeyedSubObjectsCollectionBase
	{
		private UltraListViewGroup group;
		private int collectionVersion;
		private int sortVersion;
		private int initialCapacity = 50;

		internal UltraListViewItemsSubsetCollection( UltraListViewGroup group )
		{
			this.group = group;
		}

		/// <summary>
		/// Indicates if the collection allows changing the number of its elements.
		/// </summary>
		public bool IsFixedSize { get { return false; } }

		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), Browsable(false)]
		protected override int InitialCapacity { get { return this.initialCapacity; } }

		/// <summary>
		/// Indicates if the collection is read-only.
		/// </summary>
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), Browsable(false)]
		public override bool IsReadOnly { get { return true; } }

		#region Non-Public Members

		internal UltraListViewGroup Group
		{
			get
			{
				return this.group;
			}
		}

		#endregion Non-Public Members

		#region Overrides

		/// <summary>
		/// Gets the <see cref="UltraListViewItem"/> with the specified key from the collection.
		/// </summary>
		/// <param name="key">The unique key of the item.</param>
		public UltraListViewItem this[ string key ]
		{
			get
			{
				this.VerifyCollection( );
				return this.GetItem( key ) as UltraListViewItem;
			}
		}

		/// <summary>
		/// Returns the <see cref="UltraListViewItem"/> at the specified index from the collection.
		/// </summary>
		/// <param name="index">The index of the item.</param>
		public UltraListViewItem this[ int index ]
		{
			get
			{
				this.VerifyCollection( );
				return this.GetItem( index ) as UltraListViewItem;
			}
		}
		#endregion //Public Members

		#region Non-Overridden Methods

		internal void VerifyCollection( )
		{
			UltraListView listView = this.Group.Control;

			// If the control is not initialized, then clear the contents
			// because we are probably being used at designtime or we are
			// and enumerated property of the designer
			//
			if ( listView == null )
			{
				// Without a control the subset holds nothing, so stale items are never shown.
				this.InternalClear( );
				return;
			}

			// While updates are suspended the old contents are returned as they are, even if out
			// of date.
			if (listView != null && listView.versionNumberManager.SuspendCollectionUpdates == true)
				return;

			// If the collection versions have changed then resynchronize
			if ( listView != null && (
				this.collectionVersion != this.group.ItemsCollectionVersion ||
				this.group.ItemsCollectionVersion != listView.versionNumberManager.GroupItemsCollectionVersion ) )
			{
				// make sure the group is up to date first
				this.group.SynchronizeItemsCollectionVersionNumber( );

				// update our version so we don't needlessly clear and re-add the items the
				// next time we're accessed
				this.collectionVersion = this.group.ItemsCollectionVersion;

				// dirty the visible items collection for the group to force a re-generation
				this.group.VisibleItems.IsDirty = true;

				UltraListViewItemsCollection allItems = listView.Items;
				// Reading Count and each item through the full collection applies its pending
				// sort, so members keep the control's order.
				int count = allItems.Count;

				// Contents are rebuilt from scratch each time; adds and removes are never patched
				// in.
				this.InternalClear( );

				for ( int i = 0; i < count; i++ )
				{
					UltraListViewItem item = allItems[i];
					UltraListViewGroup itemGroup = item.Group;

					// Items with no group never land in any subset.
					if ( null != itemGroup && itemGroup == this.group )
						this.InternalAdd( item );
				}
			}

			// On to the order of the items within the collection...
			//
			if ( listView != null && ( 
				this.sortVersion != this.group.ItemsSortCollectionVersion ||
				this.group.ItemsSortCollectionVersion != listView.versionNumberManager.GroupItemsSortCollectionVersion ) )
			{
				// make sure the group is up to date first
				this.group.SynchronizeItemsSortCollectionVersionNumber( );

				// update our version so we don't needlessly time consuming re-sort the next time
				// we're accessed
				this.sortVersion = this.group.ItemsSortCollectionVersion;

				// Sort the collection
				//
				UltraListViewColumnBase sortColumn = listView.SortColumn;

				// Don't sort if we don't have a sort column.
				if ( null != sortColumn )
					this.List.Sort( new DefaultItemsCollectionSortComparer( listView ) );

				// dirty the visible items since the sort changed
				this.group.VisibleItems.IsDirty = true;
			}

		}
		#endregion //Non-Overridden Methods

		#region GetEnumerator
		/// <summary>
		/// Returns an enumerator that can be used to iterate through the collection.
		/// </summary>
		public new UltraListViewItemEnumerator GetEnumerator( )
		{
			return new UltraListViewItemEnumerator( this );
		}
		#endregion GetEnumerator

		#region OnDispose
		/// <summary>
		/// Disposal of held resources 
		/// </summary>
		protected override void OnDispose( )
		{
			base.OnDispose( );
		}
		#endregion OnDispose

		#region UltraListViewItemEnumerator Class

		/// <summary>
		/// Class used implement a typed enumeration of <see cref="UltraListViewItem"/> objects.
		/// </summary>
		public class UltraListViewItemEnumerator : DisposableObjectEnumeratorBase
		{

			internal UltraListViewItemEnumerator( UltraListViewItemsSubsetCollection items )
				: base( items )
			{
			}

			/// <summary>
			/// Gets the current <see cref="UltraListViewItem"/> in the enumeration.
			/// </summary>
			public new UltraListViewItem Current
			{
				get
				{
					return (UltraListViewItem)base.Current;
				}
			}
		}

		#endregion // UltraListViewItemEnumerator Class
	}
}
