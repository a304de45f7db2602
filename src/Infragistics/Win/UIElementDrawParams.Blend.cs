using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Infragistics.Win
{
	public partial struct UIElementDrawParams
	{
		/// <summary>
		/// Fills <paramref name="rect"/> with the appearance's back colour; a vertical or horizontal gradient
		/// to its second back colour is shaped by <paramref name="blend"/> when one is given.
		/// </summary>
		public void DrawBackColor(ref AppearanceData appearance, Rectangle rect, Rectangle invalidRect, bool enabled, Blend blend)
		{
			GradientStyle gradient = appearance.BackGradientStyle;
			bool linear = gradient == GradientStyle.Vertical || gradient == GradientStyle.Horizontal;
			Rectangle fillRect = Rectangle.Intersect(rect, invalidRect);

			if (null == blend || !linear || !enabled || appearance.BackColor2.IsEmpty || fillRect.Width <= 0 || fillRect.Height <= 0)
			{
				ControlUIElementBase controlElement = this.ControlElement;
				DrawUtility.DrawBackColor(controlElement != null ? controlElement.Control : null, this.Graphics, ref appearance,
					rect, invalidRect, enabled, this.AlphaBlendMode, false);
				return;
			}

			LinearGradientMode mode = gradient == GradientStyle.Vertical ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;

			using (LinearGradientBrush brush = new LinearGradientBrush(rect, appearance.BackColor, appearance.BackColor2, mode))
			{
				brush.Blend = blend;
				this.Graphics.FillRectangle(brush, fillRect);
			}
		}
	}
}
