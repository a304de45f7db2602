using System;
using System.Collections;
using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>
	/// Provides common functionality for strongly typed collections.
	/// </summary>
	public abstract class DisposableObjectCollectionBase : SubObjectBase, ICollection
	{		
		#region Member Variables

		/// <summary>
		/// This stays null until List is first read. That lets InitialCapacity, an abstract member,
		/// be used after the derived constructor has run.
		/// </summary>
		private ArrayList list;
		#endregion Member Variables
		
		#region Base Class Overrides

		/// <summary>
		/// Constructor</summary>
		protected DisposableObjectCollectionBase()
		{
		}

		#endregion Base Class Overrides

		#region Public Methods

		/// <summary>
		/// Returns the item at the specified location.
		/// </summary>
		/// <param name="index">The index of the item to retrieve.</param>
		/// <returns>The requested item.</returns>
		public virtual object GetItem( int index )
		{
			// An index outside the range throws ArgumentOutOfRangeException from the ArrayList.
			return this.List[ index ];
		}
			
		#endregion // Public Methods

		#region Public Properties
		/// <summary>
		/// Returns whether the collection is read-only.
		/// </summary>
		public abstract bool IsReadOnly
		{
			get;
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to this collection.
		/// </summary>
		/// <value>An object that can be used to synchronize access to this collection.</value>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public virtual object SyncRoot
		{ 
			// Reading this, or any other member, creates the internal list if it does not exist
			// yet.
			get { return this.List.SyncRoot; }
		}

		/// <summary>
		/// Gets a value indicating whether this collection instance is synchronized.
		/// </summary>
		/// <value>True if this collection is synchronized with its <see cref="SyncRoot"/>; False otherwise.</value>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public virtual bool IsSynchronized
		{ 
			get { return this.List.IsSynchronized; }
		}

		/// <summary>
		/// Returns the number of items in the collection.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int Count	
		{
			get	{return this.List.Count;}
		}
		#endregion Public Properties

		#region Protected Methods
		/// <summary>
		/// Disposes members.
		/// </summary>
		protected virtual void DisposeCollectionItems( )
		{
			// Iterate over the collection of objects and dispose each element.
			//
			for ( int i = 0; i < this.List.Count; i ++ )
				// If the item implements IDisposable, dispose it.
				//
				if ( this.List[ i ] is IDisposable )
					( (IDisposable)this.List[ i ] ).Dispose();
		}

		/// <summary>
		/// Returns the initial capacity of the collection.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		protected abstract int InitialCapacity
		{
			get;
		}

		#endregion Protected Methods
 
		#region Protected Properties

		/// <summary>
		/// Returns the internal list used to maintain the collection.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected virtual ArrayList List
		{
			get
			{
				if (this.list == null)
					this.list = new ArrayList(this.InitialCapacity);

				return this.list;
			}
		}
		#endregion Protected Properties
		
		#region ICollection Members

		/// <summary>
		/// Copies the items of the collection into the array starting at the specified index.
		/// </summary>
		/// <param name="array">The array to copy the items into.</param>
		/// <param name="index">The index in the array at which copying begins.</param>
		public virtual void CopyTo(System.Array array, int index)
		{
			// Items are copied in list order. The target array must have room from the given index
			// onward.
			this.List.CopyTo(array, index);
		}

		/// <summary>
		/// Returns whether the specified item is in the collection.
		/// </summary>
		/// <param name="obj">The item to look for.</param>
		/// <returns>True if the item is in the collection; otherwise false.</returns>
		public bool Contains(object obj)
		{
			// This goes through the virtual IndexOf, so an override changes what Contains reports.
			return this.IndexOf(obj) >= 0;
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			// The enumerator reads live by index through GetItem. It does not detect adding or
			// removing items during enumeration.
			return new DisposableObjectEnumeratorBase(this);
		}
		#endregion IEnumerable Members

		#region Methods called by Collection Classes for Use in Array Type Property Collection Editors

		/// <summary>
		/// Returns the index of the specified item in the collection.
		/// </summary>
		/// <param name="obj">The item whose position is being located.</param>
		/// <returns>The index of the specified items if found, or -1 if it is not found.</returns> 
		public virtual int IndexOf(object obj)
		{
			return this.List.IndexOf(obj);
		}
		#endregion Methods called by Collection Classes for Use in Array Type Property Collection Editors
	}
}
