using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The header above the row selectors.
	/// </summary>
	public class RowSelectorHeaderUIElement : UIElement
	{
		internal RowSelectorHeaderUIElement( UIElement parent ) : base( parent )
		{
		}

		private UltraGridBand Band
		{
			get { return (UltraGridBand)this.GetContext( typeof( UltraGridBand ), true ); }
		}

		/// <summary>
		/// The band's row selector border style.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraGridBand band = this.Band;
				return null == band ? UIElementBorderStyle.Default : band.BorderStyleRowSelectorResolved;
			}
		}
	}
}
