/*
 * Presents a VisibleTabsCollection, created on first use, as a plain IList. Reads and enumeration
 * go through the collection. Insert, Remove, RemoveAt and the indexer setter write straight into
 * its inner List. Add and Clear throw NotSupportedException.
 */
using System;
using System.Collections;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// Hands the tab control's tabs, in the order they are shown, to the tab manager, which moves a dragged tab
	/// by removing and inserting it.
	/// </summary>
	internal class VisibleTabsCollectionWrapper : IList
	{
		private UltraTabControlBase tabControl;
		private VisibleTabsCollection visibleTabs;

		internal VisibleTabsCollectionWrapper( UltraTabControlBase tabControl )
		{
			this.tabControl = tabControl;
		}

		internal VisibleTabsCollection VisibleTabsCollection
		{
			get
			{
				// The collection is built on first access, so the constructor needs only the
				// control.
				if ( this.visibleTabs == null )
					this.visibleTabs = new VisibleTabsCollection( this.tabControl );

				return this.visibleTabs;
			}
		}

		public object this[ int index ]
		{
			get { return this.VisibleTabsCollection[ index ]; }
			// Writes into the inner list directly; the value is not checked to be an UltraTab.
			set { this.VisibleTabsCollection.List[ index ] = value; }
		}

		public int Count { get { return this.VisibleTabsCollection.Count; } }
		public bool IsReadOnly { get { return false; } }
		public bool IsFixedSize { get { return false; } }
		public bool IsSynchronized { get { return false; } }
		public object SyncRoot { get { return this; } }

		public bool Contains( object value ) { return this.IndexOf( value ) >= 0; }
		/// <summary>
		/// Any value that is not an UltraTab, null included, gives -1, so Contains returns false
		/// for it.
		/// </summary>
		public int IndexOf( object value ) { return value is UltraTab ? this.VisibleTabsCollection.IndexOf( (UltraTab)value ) : -1; }
		public void CopyTo( Array array, int index ) { ( (ICollection)this.VisibleTabsCollection ).CopyTo( array, index ); }
		public IEnumerator GetEnumerator() { return ( (IEnumerable)this.VisibleTabsCollection ).GetEnumerator(); }

		/// <summary>
		/// Reordering can only happen by removing a tab and inserting it at a position.
		/// </summary>
		public int Add( object value ) { throw new NotSupportedException(); }
		public void Clear() { throw new NotSupportedException(); }
		public void Insert( int index, object value ) { this.VisibleTabsCollection.List.Insert( index, value ); }
		public void Remove( object value ) { this.VisibleTabsCollection.List.Remove( value ); }
		public void RemoveAt( int index ) { this.VisibleTabsCollection.List.RemoveAt( index ); }
	}
}
