using System;
using System.Collections;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The items of the control that are shown, in the order they are shown: the visible items of the
	/// <see cref="UltraListView.Items"/> collection, or, when the groups are shown, the visible items of each
	/// visible group in turn. Rebuilt when it is accessed after being marked dirty.
	/// </summary>
	public class VisibleItemsCollection : UltraListViewStateSpecificItemsCollectionBase
	{
		internal VisibleItemsCollection( UltraListView listView ) : base( listView )
		{
		}

		/// <summary>
		/// The first visible item, or null when there is none.
		/// </summary>
		public UltraListViewItem First
		{
			get { return this.Count > 0 ? this[0] : null; }
		}

		/// <summary>
		/// The last visible item, or null when there is none.
		/// </summary>
		public UltraListViewItem Last
		{
			get { return this.Count > 0 ? this[this.Count - 1] : null; }
		}

		/// <summary>
		/// Rebuilds the collection and gives each item its visible index.
		/// </summary>
		protected internal override void VerifyCollection( )
		{
			if ( !this.IsDirty )
				return;

			this.IsDirty = false;
			UltraListView listView = this.ListView;

			for ( int i = 0; i < this.List.Count; i++ )
				( (UltraListViewItem)this.List[i] ).SetVisibleIndex( -1 );

			this.List.Clear( );

			if ( null == listView )
				return;

			if ( listView.ShowGroupsResolved )
			{
				VisibleGroupsCollection groups = listView.VisibleGroups;
				for ( int g = 0; g < groups.Count; g++ )
				{
					GroupVisibleItemsCollection groupItems = groups[g].VisibleItems;
					for ( int i = 0; i < groupItems.Count; i++ )
						this.AddVisibleItem( groupItems[i] );
				}
			}
			else
			{
				UltraListViewItemsCollection items = listView.Items;
				for ( int i = 0; i < items.Count; i++ )
				{
					UltraListViewItem item = items[i];
					if ( item.Visible )
						this.AddVisibleItem( item );
				}
			}
		}

		internal void AddVisibleItem( UltraListViewItem item )
		{
			item.SetVisibleIndex( this.List.Count );
			this.List.Add( item );
		}

		/// <summary>
		/// Orders items by their visible index, or by their visible index in their group when the groups are shown.
		/// </summary>
		internal class SortByVisibleIndexComparer : IComparer
		{
			private bool showGroups;

			internal SortByVisibleIndexComparer( bool showGroups )
			{
				this.showGroups = showGroups;
			}

			public int Compare( object x, object y )
			{
				UltraListViewItem itemX = (UltraListViewItem)x;
				UltraListViewItem itemY = (UltraListViewItem)y;

				if ( this.showGroups )
					return itemX.VisibleIndexInGroup.CompareTo( itemY.VisibleIndexInGroup );

				return itemX.VisibleIndex.CompareTo( itemY.VisibleIndex );
			}
		}
	}
}
