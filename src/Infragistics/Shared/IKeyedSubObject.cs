namespace Infragistics.Shared
{
	/// <summary>
	/// An object with a key that a <see cref="KeyedSubObjectsCollectionBase"/> can hold.
	/// </summary>
	public interface IKeyedSubObject
	{
		/// <summary>The key that identifies the object in its collection.</summary>
		string Key { get; }

		/// <summary>Called after the object is added to a collection.</summary>
		void OnAddedToCollection(KeyedSubObjectsCollectionBase primaryCollection);

		/// <summary>Called after the object is removed from a collection.</summary>
		void OnRemovedFromCollection(KeyedSubObjectsCollectionBase primaryCollection);
	}

	/// <summary>
	/// A keyed object that also gives its key lower-cased and interned, for fast comparison.
	/// </summary>
	public interface IKeyedSubObjectEx
	{
		/// <summary>The key, lower-cased with the invariant culture and interned.</summary>
		string KeyLowercaseInterned { get; }
	}
}
