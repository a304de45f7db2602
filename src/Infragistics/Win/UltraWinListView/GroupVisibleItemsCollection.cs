using System;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The visible items of one group, in the order of the group's <see cref="UltraListViewGroup.Items"/>; each
	/// item gets its visible index in the group.
	/// </summary>
	public class GroupVisibleItemsCollection : VisibleItemsCollection
	{
		private UltraListViewGroup group;

		internal GroupVisibleItemsCollection( UltraListViewGroup group ) : base( group.Control )
		{
			this.group = group;
		}

		/// <summary>
		/// Rebuilds the collection from the group's items.
		/// </summary>
		protected internal override void VerifyCollection( )
		{
			if ( !this.IsDirty )
				return;

			this.IsDirty = false;

			for ( int i = 0; i < this.List.Count; i++ )
				( (UltraListViewItem)this.List[i] ).SetVisibleIndexInGroup( -1 );

			this.List.Clear( );

			UltraListViewItemsSubsetCollection items = this.group.Items;
			for ( int i = 0; i < items.Count; i++ )
			{
				UltraListViewItem item = items[i];
				if ( !item.Visible )
					continue;

				item.SetVisibleIndexInGroup( this.List.Count );
				this.List.Add( item );
			}
		}
	}
}
