using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Class used contain <see cref="UltraListViewItem"/> objects that are selected 
	/// in an <see cref="UltraListView"/> control.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// The collection can be accessed through the <see cref="UltraListView.SelectedItems" /> property of the control.
	/// </para>
	/// </remarks>
	/// <seealso cref="UltraListViewStateSpecificItemsCollectionBase"/>
	/// <seealso cref="UltraListViewCheckedItemsCollection"/>
	public class UltraListViewSelectedItemsCollection : UltraListViewStateSpecificItemsCollectionBase
	{
		/// <summary>
		/// Set by the constructor and never compared with IsMainControlInstance, which tests the
		/// control's instance directly.
		/// </summary>
		private bool isMainControlInstance;

		/// <summary>
		/// Constructor
		/// </summary>
		internal UltraListViewSelectedItemsCollection( UltraListView listView, bool isMainControlInstance )
			: base( listView )
		{
			this.isMainControlInstance = isMainControlInstance;
		}

		/// <summary>
		/// Adds an item to the select collection.
		/// </summary>
		/// <param name="item">The <see cref="UltraListViewItem"/> to select.</param>
		/// <returns>The index of the item selected; otherwise, -1.</returns>
		public int Add( UltraListViewItem item )
		{
			return this.Add( item, false );
		}

		/// <summary>
		/// Adds an item to the select collection.
		/// </summary>
		/// <param name="item">The <see cref="UltraListViewItem"/> to select.</param>
		/// <param name="clearExistingSelection">True if a clear other items before adding the new one.</param>
		/// <returns>The index of the item selected; otherwise, -1.</returns>
		public int Add( UltraListViewItem item, bool clearExistingSelection )
		{
			// IndexOf on List skips VerifyCollection, so a stale entry can still count as present
			// here.
			int index = this.List.IndexOf( item );

			// If it already exists the return the index
			if ( index >= 0 )
				return index;

			// Rather than just dumbly adding the item to the collection, we need to
			// go through selection manager so that we perform any row template changes
			// (i.e. either hide the row template if it was showing on the row that was
			// selected or add it if it was not)
			if ( this.isMainControlInstance )
			{
				// We ultimately need to know whether or not the selection changed as
				// this will determine what index to return from this method
				//
				bool selectionChanged = ListView.SelectionManager.SelectItem( item, clearExistingSelection, false );

				// if the selection changed then return -1 since we don't know the index.
				// This is just for backward compatibility sake ( the previous
				// code just blindly added the item to the collection).
				if (selectionChanged)
					return -1;
				else
					return this.List.IndexOf(item);
			}
			else
				// Add the item
				return this.List.Add( item );
		}

		/// <summary>
		/// Adds a range of items to the selected collection.
		/// </summary>
		/// <param name="items">The items to add.</param>
		public void AddRange( UltraListViewItem[] items )
		{
			this.AddRange( items, true );
		}

		/// <summary>
		/// Adds a range of items to the selected collection.
		/// </summary>
		/// <param name="items">The items to add.</param>
		/// <param name="clearExistingSelection">True if a clear other items before adding the new one.</param>
		public void AddRange( UltraListViewItem[] items, bool clearExistingSelection )
		{
			// On a copy that is not the main instance the items are added to the list directly.
			if ( this.isMainControlInstance )
			{
				// call the selection manager's SelectRange method
				// this will also handle the row template changes.
				bool selectionChanged = ListView.SelectionManager.SelectRange(items, clearExistingSelection, false);
			}
			else
			{
				foreach ( UltraListViewItem item in items )
					this.Add( item, clearExistingSelection );
			}
		}

		/// <summary>
		/// Deselects and removes an item from the set of selected items.
		/// </summary>
		/// <param name="item">The item to remove from the collection.</param>
		public void Remove( UltraListViewItem item )
		{
			// Make sure that the item exists within the collection
			//
			int index = this.List.IndexOf( item );
			// An item not in the list is ignored, so removing it twice does nothing.
			if ( index >= 0 )
			{
				if ( this.isMainControlInstance )
				{
					// call the selection manager's DeselectItem method
					// this will also handle the row template changes.
					ListView.SelectionManager.DeselectItem(item, false);
				}
				else
					// Remove the row from the Collection
					this.List.Remove( item );
			}
		}

		/// <summary>
		/// Removes all of the <see cref="UltraListViewItem"/> objects from the selected items collection.
		/// </summary>
		public void Clear( )
		{
			// Only perform the operation if we have any items, because we don't really want to
			// generate the keyed list just by checking the count.  Since it's probably empty,
			// there's no reason to call clear anyway.
			//
			if ( this.List.Count > 0 )
			{
				// The main instance clears through the selection manager; copies just empty their
				// list.
				if ( this.isMainControlInstance )
				{
					// call the selection manager's ClearSelection method
					// this will also handle the row template changes.
					ListView.SelectionManager.ClearSelection();
				}
				else
					// Clear out the items
					this.List.Clear( );
			}
		}

		internal void InitializeFrom( UltraListViewSelectedItemsCollection source )
		{
			if ( source != null )
			{
				// A null source leaves the current contents as they are; otherwise this becomes a
				// copy in the source's order.
				this.List.Clear( );
				for ( int i = 0; i < source.Count; i++ )
				{
					this.List.Add( source[ i ] );
				}
			}
		}

		/// <summary>
		/// Sorts the items in the selected item list...
		/// </summary>
		public void Sort( )
		{
			// Sort the list using the SortByIndexComparer so they are sorted by their display index rather
			// than their creation indexes.
			this.List.Sort( new SortByIndexComparer( ) );
		}

		/// <summary>
		/// The comparer used to sort items.
		/// </summary>
		private class SortByIndexComparer : IComparer
		{
			#region IComparer Members

			int IComparer.Compare( object x, object y )
			{
				UltraListViewItem item1 = x as UltraListViewItem;
				UltraListViewItem item2 = y as UltraListViewItem;

				// Reference equality first, so the same item, or two nulls, compare equal.
				if ( item1 == item2 )
					return 0; // equal

				// Nulls sort to the front.
				if ( null == item1 )
					return -1;
					
				if ( null == item2 )
					return 1;

				// Index is the position in the control's Items, so the selection follows display
				// order.
				int index = item1.Index;

				return index.CompareTo( item2.Index );
			}

			#endregion
		}

		/// <summary>
		/// Sets the specified check state for all of the items in the collection.
		/// </summary>
		/// <param name="checkState">The check state to apply to all of the items.</param>
		public void SetCheckState( CheckState checkState )
		{
			// Create the array with the actual count so we don't
			// get an exception due to the buffer being too large.
			//
			UltraListViewItem[] items = new UltraListViewItem[this.Count];

			// The array is sized from Count, which runs VerifyCollection first.
			this.CopyTo( items, 0 );

			// Selected items that are not root-level items make CheckedItems throw.
			this.ListView.CheckedItems.SetCheckState( items, checkState );
		}

		#region ReadOnly

		/// <summary>
		/// Indicates if the collection is read-only.
		/// </summary>
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), Browsable(false)]
		public override bool IsReadOnly
		{
			get
			{
				// Selection can be changed from outside, unlike the read-only base.
				return false;
			}
		}

		#endregion ReadOnly

		#region IsMainControlInstance
		/// <summary>
		/// Returns true if this collection is the control's own selected items collection.
		/// </summary>
		internal bool IsMainControlInstance
		{
			get
			{
				return this == this.ListView.SelectedItems;
			}
		}
		#endregion //IsMainControlInstance		
	
		#region First

		/// <summary>
		/// Returns the <see cref="UltraListViewItem"/> object at the front of the collection.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Returns null if the collection is empty.
		/// </para>
		/// </remarks>
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public UltraListViewItem First
		{
			get
			{
				// Count runs VerifyCollection, so stale entries are gone before the first or last
				// is taken.
				if ( this.Count <= 0 )
					return null;

				return this[0];
			}
		}
        #endregion //First

		#region Last

		/// <summary>
		/// Returns the <see cref="UltraListViewItem"/> object at the end of the collection.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Returns null if the collection is empty.
		/// </para>
		/// </remarks>
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public UltraListViewItem Last
		{
			get
			{
				if ( this.Count <= 0 )
					return null;

				return this[ this.Count - 1 ];
			}
		}
        #endregion //Last	
	}
}
