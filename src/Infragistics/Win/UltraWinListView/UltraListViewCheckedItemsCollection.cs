using System;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Class used contain <see cref="UltraListViewItem"/> objects that are checked in an 
	/// <see cref="UltraListView"/>.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// The collection can be accessed through the <see cref="UltraListView.CheckedItems" /> property of the control.
	/// </para>
	/// </remarks>
	/// <seealso cref="UltraListViewStateSpecificItemsCollectionBase"/>
	/// <seealso cref="UltraListViewSelectedItemsCollection"/>
	public class UltraListViewCheckedItemsCollection : UltraListViewStateSpecificItemsCollectionBase
	{
		internal UltraListViewCheckedItemsCollection( UltraListView listView )
			: base( listView )
		{
		}

		#region Overrides

		/// <summary>
		/// Overridden. Used to update the collection.
		/// </summary>
		protected internal override void VerifyCollection( )
		{
			if ( this.IsDirty )
			{
				// Cleared first so reading allItems during the rebuild does not start it again.
				this.IsDirty = false;

				UltraListViewItemsCollection allItems = this.ListView.Items;

				// Only fully Checked items count; Indeterminate items are left out.
				int count = allItems.Count;

				// Clear the items
				this.List.Clear( );

				for ( int i = 0; i < count; i++ )
				{
					UltraListViewItem item = allItems[i];

					if ( item.CheckState == CheckState.Checked )
						this.List.Add( item );
				}
			}
		}
		#endregion // Overrides

		#region SetCheckState

		/// <summary>
		/// Sets the specified check state for the specified items.
		/// </summary>
		/// <param name="items">Array of items whose check state is to be set.</param>
		/// <param name="checkState">The check state to apply to all of the items.</param>
		public void SetCheckState( UltraListViewItem[] items, CheckState checkState )
		{
			if ( null == items )
				throw new ArgumentNullException( "items" );

			UltraListView listView = this.ListView;
			UltraListViewItemsCollection rootLevelItems = listView.Items;

			for ( int i = 0; i < items.Length; i++ )
			{
				UltraListViewItem item = items[i];

				// Each item must be in the control's own Items; a null item throws too.
				UltraListViewItemsCollection itemsCollection = null == item ? 
					null : item.ItemsCollection;

				// We also need to make sure each item is a root level item in the control
				if ( null == itemsCollection || itemsCollection != rootLevelItems )
					throw new Exception( Shared.SR.GetString( "UltraListViewCheckedItemsCollection_Exception_SetCheckState" ) );

				// Items before a rejected one have already changed state when the exception is
				// thrown.
				item.SetCheckState( checkState, false );
			}

			// Listeners hear once after the loop instead of once per item.
			listView.NotifyCheckStateChanged( );
		}
		#endregion // SetCheckState
	}
}
