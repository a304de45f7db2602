using System;
using System.Drawing;
using System.Drawing.Imaging;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The pin button in the corner of a ribbon's dropped down tab page (Office 2013 style): clicking it shows the
	/// ribbon in full again.
	/// </summary>
	public class RibbonContentAreaPinButtonUIElement : ButtonUIElementBase
	{
		internal RibbonContentAreaPinButtonUIElement( RibbonPagerAreaUIElement parent ) : base( parent )
		{
		}

		private Ribbon Ribbon
		{
			get { return this.GetContext( typeof( Ribbon ) ) as Ribbon; }
		}

		private Image PinImage
		{
			get
			{
				Ribbon ribbon = this.Ribbon;
				return ribbon != null && ribbon.ToolbarsManager != null ? ribbon.ToolbarsManager.Office2013RibbonPinButtonPinBitmap : null;
			}
		}

		/// <summary>
		/// The size of the button before touch metrics: its image with a border of two pixels.
		/// </summary>
		internal Size DefaultSize
		{
			get
			{
				Image image = this.PinImage;
				return image != null ? new Size( image.Width + 4, image.Height + 4 ) : new Size( 20, 20 );
			}
		}

		public override UIElementButtonStyle ButtonStyle
		{
			get { return UIElementButtonStyle.OfficeXPToolbarButton; }
		}

		protected override bool ButtonClick()
		{
			Ribbon ribbon = this.Ribbon;
			if ( ribbon != null )
				ribbon.DisplayMode = RibbonDisplayMode.Full;

			return true;
		}

		protected override void DrawImage( ref UIElementDrawParams drawParams )
		{
			Image image = this.PinImage;
			if ( image == null )
				return;

			Rectangle rect = this.RectInsideButtonBorders;
			Rectangle imageRect = new Rectangle( rect.X + ( rect.Width - image.Width ) / 2, rect.Y + ( rect.Height - image.Height ) / 2, image.Width, image.Height );

			drawParams.DrawImage( image, imageRect, false, null );
		}
	}
}
