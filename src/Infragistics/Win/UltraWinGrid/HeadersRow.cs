namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The row a rows collection shows its band's column headers on, when the headers are placed as a row of their own.
	/// </summary>
	public class HeadersRow : UltraGridSpecialRowBase
	{
		private bool isFixed;

		internal HeadersRow( RowsCollection parentCollection, bool isFixed )
			: base( parentCollection )
		{
			this.isFixed = isFixed;
		}

		/// <summary>
		/// Whether the headers row stays at the top while the rows scroll.
		/// </summary>
		internal bool IsFixed
		{
			get { return this.isFixed; }
		}
	}
}
