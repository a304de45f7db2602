using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public partial struct UIElementDrawParams
	{
		/// <summary>
		/// Draws borders of <paramref name="borderStyle"/> round <paramref name="rect"/> in the border, second border
		/// and 3D base colours, rounding the given corners (the popup menus' and the application menu button's borders).
		/// </summary>
		public void DrawBorders(UIElementBorderStyle borderStyle, Border3DSide sides, Corners roundedCorners,
			Color borderColor, Color borderColor2, Color borderColor3DBase, Rectangle rect, Rectangle invalidRect)
		{
			this.MirrorBorderSidesIfNeeded(ref sides);
			DrawUtility.DrawBorders(this.Graphics, borderStyle, sides, roundedCorners, borderColor, borderColor2,
				borderColor3DBase, rect, invalidRect, false, this.draw, this.IsPrint);
		}

		/// <summary>
		/// As the overload above with the border colour as the second border colour too.
		/// </summary>
		public void DrawBorders(UIElementBorderStyle borderStyle, Border3DSide sides, Corners roundedCorners,
			Color borderColor, Color borderColor3DBase, Rectangle rect, Rectangle invalidRect)
		{
			this.DrawBorders(borderStyle, sides, roundedCorners, borderColor, borderColor, borderColor3DBase, rect, invalidRect);
		}

		/// <summary>
		/// Draws borders of <paramref name="borderStyle"/> round <paramref name="rect"/> with the caller's pens (the
		/// ribbon's pager buttons and tab pages draw theirs with a gradient pen): the outer left and top, outer right
		/// and bottom, and inner pens (null inner pens draw a single line), rounding the given corners.
		/// </summary>
		public void DrawBorders(UIElementBorderStyle borderStyle, Border3DSide sides, Corners roundedCorners,
			Pen outerLeftTopPen, Pen outerRightBottomPen, Pen innerLeftTopPen, Pen innerRightBottomPen,
			Rectangle rect, Rectangle invalidRect)
		{
			this.MirrorBorderSidesIfNeeded(ref sides);
			DrawUtility.DrawBorders(this.Graphics, borderStyle, sides, roundedCorners, outerLeftTopPen, outerRightBottomPen,
				innerLeftTopPen, innerRightBottomPen, rect, invalidRect, false, this.draw, this.IsPrint);
		}
	}
}
