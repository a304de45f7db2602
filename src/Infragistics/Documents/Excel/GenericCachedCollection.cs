using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	// The workbook-wide cache of elements (shared strings, fonts, cell formats) that keeps one element per distinct
	// value, with a default element and the most elements the file format allows.

	/// <summary>
	/// A cache of elements that keeps one element per distinct value and counts its users.
	/// </summary>
	internal class GenericCachedCollection<T> : IEnumerable<T>
		where T : GenericCacheElement
	{
		#region Member Variables

		/// <summary>
		/// The elements, found by their value.
		/// </summary>
		protected readonly ElementCache cache = new ElementCache();

		private readonly Workbook workbook;
		private readonly int maxCount;
		private T defaultElement;

		// While a save runs, elements no user holds any more stay in the cache (the save manager has given them their
		// indexes); they leave when the save ends.
		private bool isSaving;
		private List<T> releasedWhileSaving;

		#endregion // Member Variables

		#region Constructor

		internal GenericCachedCollection( T defaultElement, Workbook workbook, int maxCount )
		{
			this.workbook = workbook;
			this.maxCount = maxCount;
			this.DefaultElement = defaultElement;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The number of distinct elements.
		/// </summary>
		internal int Count
		{
			get { return this.cache.Count; }
		}

		/// <summary>
		/// The element of the default value; it stays in the cache when no user holds it.
		/// </summary>
		internal T DefaultElement
		{
			get { return this.defaultElement; }
			set
			{
				this.defaultElement = value;
				if ( value != null )
				{
					T existing;
					if ( this.cache.AddIfItemDoesntExist( value, out existing ) )
						this.OnElementAdded( value );
					else if ( existing != value )
						this.defaultElement = existing;
				}
			}
		}

		/// <summary>
		/// The most distinct elements the cache takes (the limit of the workbook's format).
		/// </summary>
		internal int MaxCount
		{
			get { return this.maxCount; }
		}

		internal Workbook Workbook
		{
			get { return this.workbook; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The element of the cache equal to the given one (the given one is added when there is none), with one user
		/// more.
		/// </summary>
		internal T FindExistingOrAdd( T element )
		{
			T existing;
			if ( this.cache.TryGetValue( element, out existing ) )
			{
				existing.IncrementReferenceCount();
				return existing;
			}

			if ( 0 < this.maxCount && this.maxCount <= this.cache.Count )
				throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_MaxCachedElements", this.maxCount ) );

			this.cache.AddIfItemDoesntExist( element, out existing );
			this.OnElementAdded( element );
			element.IncrementReferenceCount();
			return element;
		}

		public IEnumerator<T> GetEnumerator()
		{
			return this.cache.Items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		/// <summary>
		/// Called when an element joined the cache.
		/// </summary>
		internal virtual void OnElementAdded( T element )
		{
		}

		/// <summary>
		/// Called when an element left the cache.
		/// </summary>
		internal virtual void OnElementRemoved( T element )
		{
		}

		/// <summary>
		/// One user less of the element; an element no user holds leaves the cache (the default element stays).
		/// </summary>
		internal void Release( T element )
		{
			element.DecrementReferenceCount();
			if ( element.ReferenceCount != 0 || element == this.defaultElement )
				return;

			if ( this.isSaving )
			{
				if ( this.releasedWhileSaving == null )
					this.releasedWhileSaving = new List<T>();

				this.releasedWhileSaving.Add( element );
				return;
			}

			if ( this.cache.Remove( element ) )
				this.OnElementRemoved( element );
		}

		/// <summary>
		/// Called before a save reads the cache: with removeUnusedElements the elements no user holds leave first (the
		/// file gets only the elements in use); until <see cref="OnSaved"/> no element leaves the cache.
		/// </summary>
		internal void OnSaving( bool removeUnusedElements )
		{
			if ( removeUnusedElements )
			{
				List<T> unused = new List<T>();
				foreach ( T element in this.cache.Items )
				{
					if ( element.ReferenceCount == 0 && element != this.defaultElement )
						unused.Add( element );
				}

				foreach ( T element in unused )
				{
					if ( this.cache.Remove( element ) )
						this.OnElementRemoved( element );
				}
			}

			this.isSaving = true;
		}

		/// <summary>
		/// Called when the save ended: the elements released during the save that no user holds leave the cache.
		/// </summary>
		internal void OnSaved()
		{
			this.isSaving = false;

			List<T> released = this.releasedWhileSaving;
			this.releasedWhileSaving = null;
			if ( released == null )
				return;

			foreach ( T element in released )
			{
				if ( element.ReferenceCount == 0 && element != this.defaultElement && this.cache.Remove( element ) )
					this.OnElementRemoved( element );
			}
		}

		#endregion // Methods

		#region ElementCache

		/// <summary>
		/// The elements of the cache by value (HasSameData and the element's hash code).
		/// </summary>
		protected internal class ElementCache
		{
			private readonly Dictionary<T, T> items = new Dictionary<T, T>( new ValueComparer() );

			internal int Count
			{
				get { return this.items.Count; }
			}

			internal IEnumerable<T> Items
			{
				get { return this.items.Keys; }
			}

			/// <summary>
			/// Adds the item unless an equal one is there; existing is the one kept. Returns whether the item was
			/// added.
			/// </summary>
			internal bool AddIfItemDoesntExist( T item, out T existing )
			{
				if ( this.items.TryGetValue( item, out existing ) )
					return false;

				this.items.Add( item, item );
				existing = item;
				return true;
			}

			internal bool Remove( T item )
			{
				T existing;
				if ( !this.items.TryGetValue( item, out existing ) || existing != item )
					return false;

				return this.items.Remove( item );
			}

			internal bool TryGetValue( T item, out T existing )
			{
				return this.items.TryGetValue( item, out existing );
			}

			private class ValueComparer : IEqualityComparer<T>
			{
				public bool Equals( T x, T y )
				{
					if ( x == y )
						return true;

					if ( x == null || y == null )
						return false;

					return x.HasSameData( y );
				}

				public int GetHashCode( T obj )
				{
					return obj.GetHashCode();
				}
			}
		}

		#endregion // ElementCache
	}

	/// <summary>
	/// A cache whose elements know the collection they are in (the cell formats).
	/// </summary>
	internal class GenericCachedCollectionEx<T> : GenericCachedCollection<T>
		where T : GenericCacheElementEx
	{
		internal GenericCachedCollectionEx( T defaultElement, Workbook workbook, int maxCount )
			: base( defaultElement, workbook, maxCount )
		{
		}

		internal override void OnElementAdded( T element )
		{
			element.Collection = this;
		}

		internal override void OnElementRemoved( T element )
		{
			if ( element.Collection == this )
				element.Collection = null;
		}
	}
}
