namespace Infragistics.Documents.Excel
{
	// The rows of a worksheet a custom view keeps hidden, as sorted ranges of indexes.

	/// <summary>
	/// The rows of a worksheet a custom view keeps hidden.
	/// </summary>
	internal partial class HiddenRowCollection
	{
		#region Member Variables

		private readonly CustomView customView;
		private readonly Worksheet worksheet;
		private readonly SortedIntRangeList indexes = new SortedIntRangeList();

		#endregion // Member Variables

		#region Constructor

		internal HiddenRowCollection( CustomView customView, Worksheet worksheet )
		{
			this.customView = customView;
			this.worksheet = worksheet;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The number of hidden rows.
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
		/// Adds the rows from firstIndex to lastIndex.
		/// </summary>
		internal void AddRange( int firstIndex, int lastIndex )
		{
			this.indexes.AddRange( firstIndex, lastIndex );
		}

		internal bool Contains( WorksheetRow row )
		{
			return this.indexes.Contains( row.Index );
		}

		#endregion // Methods
	}
}
