namespace Infragistics.Documents.Excel
{
	// The columns of a worksheet a custom view keeps hidden, as sorted ranges of indexes.

	/// <summary>
	/// The columns of a worksheet a custom view keeps hidden.
	/// </summary>
	internal partial class HiddenColumnCollection
	{
		#region Member Variables

		private readonly CustomView customView;
		private readonly Worksheet worksheet;
		private readonly SortedIntRangeList indexes = new SortedIntRangeList();

		#endregion // Member Variables

		#region Constructor

		internal HiddenColumnCollection( CustomView customView, Worksheet worksheet )
		{
			this.customView = customView;
			this.worksheet = worksheet;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The number of hidden columns.
		/// </summary>
		internal int Count
		{
			get { return this.indexes.ItemCount; }
		}

		internal CustomView CustomView
		{
			get { return this.customView; }
		}

		internal Worksheet Worksheet
		{
			get { return this.worksheet; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Adds the columns from firstIndex to lastIndex.
		/// </summary>
		internal void AddRange( int firstIndex, int lastIndex )
		{
			this.indexes.AddRange( firstIndex, lastIndex );
		}

		#endregion // Methods
	}
}
