namespace Infragistics.Shared
{
	/// <summary>
	/// The base of the collections of items (selected rows or cells) that the items are added to and removed from
	/// one at a time.
	/// </summary>
	public abstract class SparseCollectionBase : SubObjectsCollectionBase
	{
		/// <summary>
		/// The capacity the list starts with.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 10; }
		}
	}
}
