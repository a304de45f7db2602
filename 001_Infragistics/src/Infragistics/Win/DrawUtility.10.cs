using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public partial class DrawUtility
	{
		/// <summary>
		/// Fills the rectangle with the appearance's back colours, converted by the colour render mode (gray scale
		/// or monochrome for printing).
		/// </summary>
		public static void DrawBackColor( Control control, Graphics graphics, ref AppearanceData appearanceData, Rectangle rect, Rectangle invalidRect, bool enabled, AlphaBlendMode alphaBlendMode, ColorRenderMode colorRenderMode )
		{
			AppearanceData converted = appearanceData;
			converted.BackColor = AdjustColor( appearanceData.BackColor, colorRenderMode, true );
			converted.BackColor2 = AdjustColor( appearanceData.BackColor2, colorRenderMode, true );
			DrawBackColor( control, graphics, ref converted, rect, invalidRect, enabled, alphaBlendMode, true );
		}

		/// <summary>
		/// Draws the appearance's background image into the rectangle for the colour render mode.
		/// </summary>
		public static void DrawImageBackground( Graphics graphics, ref AppearanceData appearanceData, AlphaBlendMode alphaBlendMode, Rectangle rect, Control control, Rectangle invalidRect, IDrawCache drawCache, ColorRenderMode colorRenderMode, bool enabled )
		{
			DrawImageBackground( graphics, ref appearanceData, alphaBlendMode, rect, control, invalidRect, drawCache, enabled );
		}
	}
}
