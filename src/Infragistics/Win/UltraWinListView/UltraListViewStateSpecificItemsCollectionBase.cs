using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Abstract base class for collections that are used for storing 
	/// <see cref="UltraListViewItem"/> instances for different 
	/// states.
	/// </summary>
	// Based on IEnumerable<UltraListViewItem>, otherwise ToList() will not work.
	public abstract class UltraListViewStateSpecificItemsCollectionBase : KeyedSubObjectsCollectionBase, IEnumerable<UltraListViewItem>
	{
		private UltraListView listView;
		/// <summary>
		/// Starts dirty so the first read runs VerifyCollection.
		/// </summary>
		private bool isDirty = true;

		internal UltraListViewStateSpecificItemsCollectionBase( UltraListView listView )
		{
			this.listView = listView;
		}

		/// <summary>
		/// Indicates if the collection allows changing the number of its elements.
		/// </summary>
		public bool IsFixedSize { get { return false; } }

		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), Browsable(false)]
		protected override int InitialCapacity { get { return 50; } }

		/// <summary>
		/// Indicates if the collection is read-only.
		/// </summary>
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), Browsable(false)]
		public override bool IsReadOnly { get { return true; } }

		#region Non-Public Members

		internal bool IsDirty
		{
			get
			{
				return this.isDirty;
			}
			set
			{
				this.isDirty = value;
			}
		}

		internal UltraListView ListView
		{
			get
			{
				return this.listView;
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

		#region Non-Public Methods

		/// <summary>
		/// Verifies that the collection is up-to-date.  This is called framework so deriving classes that cache the values to
		/// update the cache before the values are returned.
		/// </summary>
		protected internal virtual void VerifyCollection( )
		{		
			// If we are dirty then verify the collection
			if ( this.isDirty )
			{
				// The flag is cleared first, so a read made during the pass does not start the
				// pass again.
				this.isDirty = false;      

				// Go backwards just in case we remove an item which will shift all
                // the items using the array. This way we save ourselves from
                // skipping items or accessing an out of bounds index.
				for ( int i = this.List.Count-1; i>=0; i--  )
				{               
					UltraListViewItem item = this.List[i] as UltraListViewItem;

					// Entries that are null or whose item has lost its control are dropped; the
					// rest keep their order.
					if ( null == item || item.Control == null )
						this.List.Remove( item );

				}
			}	
		}

		#endregion //Non-Public Methods	
    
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

			internal UltraListViewItemEnumerator( UltraListViewStateSpecificItemsCollectionBase items )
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

		#region IEnumerable<UltraListViewItem> Members

		// In .NET 3.5, it is now expected that IEnumerable<T>.GetEnumerator is implemented and returns an IEnumerator<T>.
		IEnumerator<UltraListViewItem> IEnumerable<UltraListViewItem>.GetEnumerator()
		{
			// Walk the collection with the typed enumerator.
			//
			foreach ( UltraListViewItem item in this )
				yield return item;
		}

		#endregion
	}
}
