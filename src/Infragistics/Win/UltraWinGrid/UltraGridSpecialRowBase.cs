namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The base of the rows a rows collection shows besides its data rows (the filter row, the empty rows, the
	/// placeholder row): a special row belongs to the band of its rows collection and has no list object.
	/// </summary>
	public abstract class UltraGridSpecialRowBase : UltraGridRow
	{
		/// <summary>
		/// Creates a special row of the rows collection.
		/// </summary>
		internal UltraGridSpecialRowBase( RowsCollection parentCollection )
			: base( parentCollection.Band, parentCollection )
		{
		}
	}
}
