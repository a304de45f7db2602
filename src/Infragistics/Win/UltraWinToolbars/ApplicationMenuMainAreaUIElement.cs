using System;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The main area of the application menu, between its header and its footer toolbar: it frames the inner area
	/// that holds the left and right tool areas.
	/// </summary>
	public class ApplicationMenuMainAreaUIElement : UIElement
	{
		private ApplicationMenu applicationMenu;
		private ApplicationMenuMainAreaInnerUIElement innerElement;

		internal ApplicationMenuMainAreaUIElement( UIElement parent, ApplicationMenu applicationMenu ) : base( parent )
		{
			this.applicationMenu = applicationMenu;
			this.PrimaryContext = applicationMenu;
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Solid; }
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
			{
				appearance.BorderColor = Office2007ColorTable.Colors.ApplicationMenuMainAreaBorderColor;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();

			if ( this.innerElement == null )
				this.innerElement = new ApplicationMenuMainAreaInnerUIElement( this, this.applicationMenu );

			this.innerElement.Rect = this.RectInsideBorders;
			this.ChildElements.Add( this.innerElement );
		}
	}
}
