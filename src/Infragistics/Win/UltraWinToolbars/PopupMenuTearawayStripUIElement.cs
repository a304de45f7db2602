using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The strip at the top of a menu that can be torn away: dragging it off the menu turns the
	/// menu into a floating toolbar.
	/// </summary>
	public class PopupMenuTearawayStripUIElement : UIElement
	{
		private bool isHotTracked;

		internal PopupMenuTearawayStripUIElement(UIElement parent)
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

		public override UIElementBorderStyle BorderStyle
		{
			get { return this.isHotTracked ? UIElementBorderStyle.Solid : UIElementBorderStyle.None; }
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			MenuAgentBase menuAgent = this.MenuAgent;

			if (menuAgent != null)
				menuAgent.ResolveMenuAppearance(ref appearance, ref requestedProps, this);
		}

		/// <summary>
		/// A dotted line across the strip's middle marks where the menu can be torn away.
		/// </summary>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle rect = this.RectInsideBorders;
			int y = rect.Top + rect.Height / 2;

			using (Pen pen = new Pen(SystemColors.ControlDark))
			{
				for (int x = rect.Left + 2; x < rect.Right - 2; x += 2)
					drawParams.Graphics.DrawLine(pen, x, y, x, y + 1);
			}
		}

		protected internal override void OnMouseEnter()
		{
			base.OnMouseEnter();
			this.isHotTracked = true;
			this.Invalidate();
		}

		protected internal override void OnMouseLeave()
		{
			base.OnMouseLeave();
			this.isHotTracked = false;
			this.Invalidate();
		}

		/// <summary>
		/// Pressing the strip starts dragging the menu's tool away from the menu; the manager
		/// floats its toolbar once the mouse leaves the strip.
		/// </summary>
		protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			MenuAgentBase menuAgent = this.MenuAgent;
			TearawayToolBase tearawayTool = menuAgent != null ? menuAgent.TearawayTool : null;

			if (e.Button != MouseButtons.Left || tearawayTool == null || menuAgent.ToolbarsManager == null || this.Control == null)
				return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

			Rectangle screenRect = this.Control.RectangleToScreen(this.Rect);
			Point mouse = Control.MousePosition;
			Point dragOffset = new Point(mouse.X - screenRect.Left, mouse.Y - screenRect.Top);

			menuAgent.ToolbarsManager.OnDragTearawayBegin(tearawayTool, dragOffset, screenRect);
			return true;
		}
	}
}
