using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The separator between a band's headers and its special rows (the filter row, the fixed
	/// add row, the summary rows at the top).
	/// </summary>
	public class SpecialRowSeparatorUIElement : UIElement
	{
		private RowsCollection rows;

		internal SpecialRowSeparatorUIElement( UIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// Ties the separator to the rows it separates.
		/// </summary>
		internal void Initialize( RowsCollection rows )
		{
			this.rows = rows;
			this.PrimaryContext = rows;
		}

		/// <summary>
		/// The band's special row separator border style.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get { return null == this.rows ? UIElementBorderStyle.Default : this.rows.Band.BorderStyleSpecialRowSeparatorResolved; }
		}
	}
}
