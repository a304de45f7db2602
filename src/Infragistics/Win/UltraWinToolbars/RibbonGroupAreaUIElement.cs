using System;
using System.Collections;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The area of a tab page that holds the tab's groups, laid out by the tab's layout (or, in a group's drop down,
	/// by the drop down's layout). It sits in the pager of the tab page, which scrolls it when the groups are wider.
	/// </summary>
	public class RibbonGroupAreaUIElement : UIElement
	{
		private RibbonTabPageLayoutItem layoutItem;

		internal RibbonGroupAreaUIElement( UIElement parent, RibbonTab tab ) : base( parent )
		{
			this.PrimaryContext = tab;
		}

		/// <summary>
		/// The tab whose groups the area shows.
		/// </summary>
		public RibbonTab Tab
		{
			get { return this.PrimaryContext as RibbonTab; }
		}

		internal void Initialize( RibbonTab tab, RibbonTabPageLayoutItem layoutItem )
		{
			if ( tab != this.PrimaryContext || layoutItem != this.layoutItem )
			{
				this.PrimaryContext = tab;
				this.layoutItem = layoutItem;
				this.DirtyChildElements();
			}
		}

		protected override void PositionChildElements()
		{
			ArrayList oldElements = new ArrayList( this.ChildElements );
			this.ChildElements.Clear();

			Rectangle rect = this.RectInsideBorders;
			if ( this.layoutItem == null || this.Tab == null || rect.Width <= 0 || rect.Height <= 0 )
				return;

			this.layoutItem.LayoutContainer( rect, this, oldElements );
		}
	}
}
