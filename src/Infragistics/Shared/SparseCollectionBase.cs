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

		/// <summary>
		/// Sorts the items in place with the comparer; items that compare equal keep their order.
		/// </summary>
		protected void Sort( System.Collections.IComparer comparer )
		{
			Infragistics.Win.Utilities.SortMerge( this.List, comparer );
		}
	}
}
