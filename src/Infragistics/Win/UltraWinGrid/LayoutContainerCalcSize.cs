using System.Drawing;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A container the row layout is laid out in only to measure it: it reports fixed bounds at the origin (empty
	/// until initialized) and places no item.
	/// </summary>
	internal class LayoutContainerCalcSize : ILayoutContainer
	{
		private Rectangle containerRect = Rectangle.Empty;

		/// <summary>
		/// Empty bounds: the layout is measured at its preferred size.
		/// </summary>
		internal void Initialize( )
		{
			this.containerRect = Rectangle.Empty;
		}

		internal void Initialize( Size size )
		{
			this.Initialize( new Rectangle( Point.Empty, size ) );
		}

		internal void Initialize( Rectangle rect )
		{
			this.containerRect = rect;
		}

		void ILayoutContainer.PositionItem( ILayoutItem item, Rectangle rect, object containerContext )
		{
		}

		Rectangle ILayoutContainer.GetBounds( object containerContext )
		{
			return this.containerRect;
		}
	}
}
