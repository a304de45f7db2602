using System;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The line that joins two buttons of the add-new box or the group-by box: down from the
	/// previous button and across to the next one when the element is taller than a line, else
	/// straight across.
	/// </summary>
	public class ButtonConnectorUIElement : UIElement
	{
		/// <summary>
		/// Creates the connector in the box element.
		/// </summary>
		public ButtonConnectorUIElement( UIElement parent ) : base( parent )
		{
		}

		private SpecialBoxBase Box
		{
			get { return this.GetContext( typeof( SpecialBoxBase ), true ) as SpecialBoxBase; }
		}

		/// <summary>
		/// The connector draws no background.
		/// </summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
		}

		/// <summary>
		/// The connector draws no borders of its own.
		/// </summary>
		protected override void DrawBorders( ref UIElementDrawParams drawParams )
		{
		}

		/// <summary>
		/// Draws the connector in the box's connector colour and style.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			SpecialBoxBase box = this.Box;
			Color color = null == box ? SystemColors.ControlDark : box.ButtonConnectorColorResolved;
			UIElementBorderStyle style = null == box ? UIElementBorderStyle.Solid : box.ButtonConnectorStyleResolved;

			if ( UIElementBorderStyle.None == style )
				return;

			Rectangle rect = this.Rect;

			if ( rect.Width <= 0 || rect.Height <= 0 )
				return;

			using ( Pen pen = new Pen( color ) )
			{
				if ( UIElementBorderStyle.Dashed == style )
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				else if ( UIElementBorderStyle.Dotted == style )
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

				Graphics g = drawParams.Graphics;

				if ( rect.Height > 2 )
				{
					// Down from the previous button, then across to the next.
					g.DrawLine( pen, rect.Left, rect.Top, rect.Left, rect.Bottom - 1 );
					g.DrawLine( pen, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1 );
				}
				else
				{
					for ( int y = rect.Top; y < rect.Bottom; y++ )
						g.DrawLine( pen, rect.Left, y, rect.Right - 1, y );
				}
			}
		}
	}
}
