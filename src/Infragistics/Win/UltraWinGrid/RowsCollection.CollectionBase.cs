namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The rows collection as a collection: rows come from the data source and are not added to it directly.
	/// </summary>
	public partial class RowsCollection
	{
		/// <summary>
		/// Rows are added through the data source, not to the collection.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return true; }
		}

		/// <summary>
		/// The capacity the base list starts with; the rows are held by the sparse array.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 0; }
		}
	}
}
