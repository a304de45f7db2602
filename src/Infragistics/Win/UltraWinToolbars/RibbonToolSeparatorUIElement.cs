using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Ribbon ToolSeparatorUIElement.
	/// </summary>
	public class RibbonToolSeparatorUIElement : UIElement
	{
		#region Constructor
		internal RibbonToolSeparatorUIElement(UIElement parent)
			: base(parent)
		{
		}
		#endregion Constructor

		#region Methods

		#region Protected Methods

		#region DrawBackColor
		/// <summary>
		/// Called when the back color is to be drawn.
		/// </summary>
		/// <param name="drawParams">The draw parameters</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}
		#endregion DrawBackColor

		#region DrawBorders
		/// <summary>
		/// Called when the borders are to be drawn.
		/// </summary>
		/// <param name="drawParams">The draw parameters</param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
		    // Get our Rect
			Rectangle r = this.Rect;

			Point ptStart = Point.Empty;
			Point ptEnd = Point.Empty;

			// Draw a vertical line always. The ribbon style ToolSeparator is akin to a ToolSeparator whose 
			// Vertical is True.
			ptStart.X = r.Left + r.Width / 2 - 1;
			// The line is inset 4 pixels at the top and bottom: a 40 pixel high rect gives a line
			// from y 4 to y 36.
			ptStart.Y = r.Top + 4;

			ptEnd.X = ptStart.X;
			ptEnd.Y = r.Bottom - 4 ;

			// Get our colors
			Color sepColor;
			Color sepColor2;
			RibbonToolSeparatorUIElement.GetSeparatorColors(drawParams.ControlElement, out sepColor, out sepColor2);

			// Draw the lines using the separator colors
			System.Drawing.Pen  pen = drawParams.GetPen(DrawCache.PenType.Solid, sepColor);
			// Solid2 is used so the second pen is not the same cached pen as the first, which has
			// a different color.
			System.Drawing.Pen pen2 = drawParams.GetPen(DrawCache.PenType.Solid2, sepColor2);

			drawParams.Graphics.DrawLine(pen, ptStart, ptEnd);

			// The second line is drawn one pixel right of the first, giving a two-tone edge.
			ptStart.X += 1;
			ptEnd.X += 1;

			drawParams.Graphics.DrawLine(pen2, ptStart, ptEnd);
		}
		#endregion DrawBorders

		#region DrawImageBackground
		/// <summary>
		/// Called when the background image is to be drawn.
		/// </summary>
		/// <param name="drawParams">The draw parameters</param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
		}
		#endregion DrawImageBackground

		#endregion Protected Methods

		#region Private Methods

		#region GetSeparatorColors
		private static void GetSeparatorColors(ControlUIElementBase controlElement, out Color color1, out Color color2)
		{
			// A control element that is not hosted by a toolbars manager falls back to system
			// colors.
			UltraToolbarsManager manager = controlElement != null ? controlElement.UltraControl as UltraToolbarsManager : null;

			if (manager == null)
			{
				color1 = SystemColors.ControlDark;
				color2 = SystemColors.ControlLightLight;

				return;
			}

			Color defaultColor1;
			Color defaultColor2;
			switch (manager.StyleResolved)
			{
				case ToolbarStyle.VisualStudio2005:
				case ToolbarStyle.Office2000Plus:
				case ToolbarStyle.Office2007:
					defaultColor1 = manager.MSColors.SeparatorDark;
					defaultColor2 = manager.MSColors.SeparatorLight;
					break;

				default:
					defaultColor1 = SystemColors.ControlDark;
					defaultColor2 = SystemColors.ControlLightLight;

					break;
			}

			// Colors set through the style library override the defaults chosen by style.
			color1 = (Color)StyleUtils.GetCachedPropertyVal(
				manager, StyleUtils.CustomProperty.RibbonToolSeparatorColor,
				Color.Empty, Color.Empty, defaultColor1);

			color2 = (Color)StyleUtils.GetCachedPropertyVal(
				manager, StyleUtils.CustomProperty.RibbonToolSeparatorColor2,
				Color.Empty, Color.Empty, defaultColor2);
		} 
		#endregion //GetSeparatorColors

		#endregion Private Methods

		#endregion Methods
	}
}
