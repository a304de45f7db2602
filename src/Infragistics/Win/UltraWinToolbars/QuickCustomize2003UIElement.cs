using System;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The Office 2003 glyph of a toolbar's quick customize button: a short bar above a small
	/// arrow pointing to where the menu drops (down, or left on a vertical toolbar).
	/// </summary>
	public class QuickCustomize2003UIElement : ImageUIElementBase
	{
		private UltraToolbarBase toolbar;

		internal QuickCustomize2003UIElement(UIElement parent, UltraToolbarBase toolbar)
			: base(parent)
		{
			this.Initialize(toolbar);
		}

		internal void Initialize(UltraToolbarBase toolbar)
		{
			this.toolbar = toolbar;
		}

		internal UltraToolbarBase Toolbar
		{
			get { return this.toolbar; }
		}

		/// <summary>
		/// The glyph's colour: the resolved fore colour, else the control text colour.
		/// </summary>
		protected Color GlyphColor(ref UIElementDrawParams drawParams)
		{
			Color color = drawParams.AppearanceData.ForeColor;
			return color.IsEmpty ? SystemColors.ControlText : color;
		}

		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			this.DrawCustomizeGlyph(ref drawParams, this.Rect);
		}

		/// <summary>
		/// Draws the bar and the arrow centred in the rectangle.
		/// </summary>
		protected void DrawCustomizeGlyph(ref UIElementDrawParams drawParams, Rectangle rect)
		{
			bool vertical = this.toolbar != null && this.toolbar.IsVertical;
			Point center = new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);

			using (Brush brush = new SolidBrush(this.GlyphColor(ref drawParams)))
			{
				if (vertical)
				{
					drawParams.Graphics.FillRectangle(brush, center.X + 2, center.Y - 2, 1, 5);
					drawParams.Graphics.FillPolygon(brush, new Point[] { new Point(center.X, center.Y - 3), new Point(center.X, center.Y + 3), new Point(center.X - 3, center.Y) });
				}
				else
				{
					drawParams.Graphics.FillRectangle(brush, center.X - 2, center.Y - 3, 5, 1);
					drawParams.Graphics.FillPolygon(brush, new Point[] { new Point(center.X - 3, center.Y - 1), new Point(center.X + 3, center.Y - 1), new Point(center.X, center.Y + 2) });
				}
			}
		}
	}
}
