using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The corner between the grid's vertical and horizontal scroll bars.
	/// </summary>
	public class GridScrollbarIntersectionUIElement : UIElement
	{
		internal GridScrollbarIntersectionUIElement( UIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// The layout's scroll bar intersection appearance.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraGridLayout layout = (UltraGridLayout)this.GetContext( typeof( UltraGridLayout ), true );

			if ( null != layout )
				layout.ScrollbarIntersectionAppearance.MergeData( ref appearance, ref requestedProps );

			base.InitAppearance( ref appearance, ref requestedProps );
		}
	}
}
