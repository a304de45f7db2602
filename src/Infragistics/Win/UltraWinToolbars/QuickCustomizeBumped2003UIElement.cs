/*
 * Draws a double chevron in one half of the element and the base class's customize glyph in the
 * other half. The split runs along the width on horizontal toolbars and along the height on
 * vertical ones.
 */
using System;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The Office 2003 glyph of a quick customize button whose toolbar bumped tools: the
	/// customize glyph with a double chevron before it.
	/// </summary>
	public class QuickCustomizeBumped2003UIElement : QuickCustomize2003UIElement
	{
		internal QuickCustomizeBumped2003UIElement(UIElement parent, UltraToolbarBase toolbar)
			: base(parent, toolbar)
		{
		}

		protected override void DrawImage(ref UIElementDrawParams drawParams)
		{
			Rectangle rect = this.Rect;
			bool vertical = this.Toolbar != null && this.Toolbar.IsVertical;
			Rectangle chevronRect = rect;
			Rectangle glyphRect = rect;

			// The chevron gets the first half, rounded down, and the glyph gets the rest: a width
			// of 15 gives a 7-pixel chevron area and an 8-pixel glyph area starting at X + 7.
			if (vertical)
			{
				chevronRect.Height = rect.Height / 2;
				glyphRect.Y += chevronRect.Height;
				glyphRect.Height -= chevronRect.Height;
			}
			else
			{
				chevronRect.Width = rect.Width / 2;
				glyphRect.X += chevronRect.Width;
				glyphRect.Width -= chevronRect.Width;
			}

			using (Pen pen = new Pen(this.GlyphColor(ref drawParams)))
			{
				int cx = chevronRect.Left + chevronRect.Width / 2;
				int cy = chevronRect.Top + chevronRect.Height / 2;

				// Two chevrons are drawn 3 pixels apart: horizontal ones point right with tips at
				// cx - 1 and cx + 2, and vertical ones point down with tips at cy - 1 and cy + 2.
				for (int i = 0; i < 2; i++)
				{
					if (vertical)
					{
						int y = cy - 3 + 3 * i;
						drawParams.Graphics.DrawLines(pen, new Point[] { new Point(cx - 2, y), new Point(cx, y + 2), new Point(cx + 2, y) });
					}
					else
					{
						int x = cx - 3 + 3 * i;
						drawParams.Graphics.DrawLines(pen, new Point[] { new Point(x, cy - 2), new Point(x + 2, cy), new Point(x, cy + 2) });
					}
				}
			}

			// The glyph is centred in the remaining area and uses the same colour as the chevrons.
			this.DrawCustomizeGlyph(ref drawParams, glyphRect);
		}
	}
}
