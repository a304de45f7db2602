using System;

namespace Infragistics.Documents.Excel
{
	// An element of a workbook-wide cache (shared strings, fonts, cell formats). Equal elements are kept once and
	// shared; the element counts the users that hold it, and the cache drops it when none is left.

	/// <summary>
	/// An element kept once per distinct value in a <see cref="GenericCachedCollection{T}"/>.
	/// </summary>
	internal abstract class GenericCacheElement
	{
		#region Member Variables

		private int referenceCount;

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// The number of users that hold the element.
		/// </summary>
		internal int ReferenceCount
		{
			get { return this.referenceCount; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// A copy of the element for the workbook.
		/// </summary>
		public abstract object Clone( Workbook workbook );

		/// <summary>
		/// Whether the other element holds the same value (the cache keeps one of such elements).
		/// </summary>
		public abstract bool HasSameData( GenericCacheElement otherElement );

		internal void DecrementReferenceCount()
		{
			if ( this.referenceCount > 0 )
				this.referenceCount--;
		}

		internal void IncrementReferenceCount()
		{
			this.referenceCount++;
		}

		/// <summary>
		/// Moves an element held by a user from the collection it is in (currentCollection) to another one: it is
		/// released from the first and the equal element of the second (or the element, or a copy of it when the first
		/// still has users of it) is taken.
		/// </summary>
		internal static void SetCollection<T>( GenericCachedCollection<T> collection, ref GenericCachedCollection<T> currentCollection, ref T element )
			where T : GenericCacheElement
		{
			if ( collection == currentCollection )
				return;

			if ( element != null && currentCollection != null )
			{
				currentCollection.Release( element );
				if ( element.ReferenceCount > 0 && collection != null )
					element = (T)element.Clone( collection.Workbook );
			}

			currentCollection = collection;

			if ( element != null && collection != null )
				element = collection.FindExistingOrAdd( element );
		}

		#endregion // Methods
	}

	/// <summary>
	/// A cache element that knows the collection it is in, so a user can release it and find its replacement without
	/// holding the collection (the cell formats).
	/// </summary>
	internal abstract class GenericCacheElementEx : GenericCacheElement
	{
		#region Member Variables

		private object collection;

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// The collection the element is in (a GenericCachedCollection of the element's type), or null.
		/// </summary>
		internal object Collection
		{
			get { return this.collection; }
			set { this.collection = value; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The element equal to the given one in the collection, added when there is none; the element itself when
		/// there is no collection.
		/// </summary>
		internal static T FindExistingOrAddToCacheEx<T>( T element, GenericCachedCollection<T> collection )
			where T : GenericCacheElementEx
		{
			if ( collection == null || element == null )
				return element;

			return collection.FindExistingOrAdd( element );
		}

		/// <summary>
		/// Releases the element from the collection it is in and returns that collection (null when it is in none).
		/// </summary>
		internal static GenericCachedCollection<T> ReleaseEx<T>( T element )
			where T : GenericCacheElementEx
		{
			if ( element == null )
				return null;

			GenericCachedCollection<T> owner = element.collection as GenericCachedCollection<T>;
			if ( owner != null )
				owner.Release( element );
			else
				element.DecrementReferenceCount();

			return owner;
		}

		#endregion // Methods
	}
}
