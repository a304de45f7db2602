using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The strip along the left of a popup menu that shows the menu's side strip text, read from
	/// bottom to top, over the side strip appearance.
	/// </summary>
	public class PopupMenuSideStripUIElement : UIElement
	{
		internal PopupMenuSideStripUIElement(UIElement parent)
			: base(parent)
		{
		}

		internal MenuAgentBase MenuAgent
		{
			get
			{
				PopupControlBase popupControl = this.Control as PopupControlBase;
				return popupControl != null ? popupControl.MenuAgent : null;
			}
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			MenuAgentBase menuAgent = this.MenuAgent;

			if (menuAgent != null)
				menuAgent.ResolveSideStripAppearance(ref appearance, ref requestedProps);
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			MenuAgentBase menuAgent = this.MenuAgent;
			string text = menuAgent != null ? menuAgent.SideStripText : null;

			if (string.IsNullOrEmpty(text))
				return;

			Rectangle rect = this.RectInsideBorders;
			int padding = menuAgent.SideStripImagePadding;
			rect.Inflate(-padding, -padding);

			if (rect.Width <= 0 || rect.Height <= 0)
				return;

			Graphics graphics = drawParams.Graphics;
			GraphicsState state = graphics.Save();

			try
			{
				// The text is turned a quarter to the left, so it reads upwards from the strip's
				// bottom.
				graphics.TranslateTransform(rect.Left, rect.Bottom);
				graphics.RotateTransform(-90);

				using (Brush brush = new SolidBrush(drawParams.AppearanceData.ForeColor.IsEmpty ? SystemColors.ControlText : drawParams.AppearanceData.ForeColor))
				using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
				{
					format.LineAlignment = StringAlignment.Center;
					format.Trimming = StringTrimming.EllipsisCharacter;
					graphics.DrawString(text, drawParams.Font, brush, new RectangleF(0, 0, rect.Height, rect.Width), format);
				}
			}
			finally
			{
				graphics.Restore(state);
			}
		}
	}
}
