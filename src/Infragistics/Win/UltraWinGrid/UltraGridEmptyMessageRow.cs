namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The row a rows collection shows in place of its rows when it has none (the data source is empty) or none is
	/// left by the filters.
	/// </summary>
	public class UltraGridEmptyMessageRow : UltraGridSpecialRowBase
	{
		private EmptyMessageUIElement.EmptyMessageType emptyMessageType;

		internal UltraGridEmptyMessageRow( UltraGridBand band, RowsCollection parentCollection, EmptyMessageUIElement.EmptyMessageType emptyMessageType )
			: base( parentCollection )
		{
			this.emptyMessageType = emptyMessageType;
		}

		/// <summary>
		/// Which message the row shows.
		/// </summary>
		internal EmptyMessageUIElement.EmptyMessageType EmptyMessageType
		{
			get { return this.emptyMessageType; }
			set { this.emptyMessageType = value; }
		}
	}
}
