/*
 * Draws and hit-tests one strip or corner of the resizable border around a form whose frame is
 * rendered by a form manager. Each element is built with a fixed integer code that picks which
 * edge or corner it stands for, and that code drives everything else: the corner hit shape in
 * Contains, the sides BorderSides reports, the frame part DrawTheme paints, the arcs or stripes
 * DrawBorders paints, and the value GetNonClientHitTestCode hands back. Appearance and the chosen
 * border style come from the dock area's form manager. Most overrides read the current border
 * style from the manager on each call and fall back to the base element when the manager is null.
 */
using Infragistics.Win.UltraWinToolbars;
using System.ComponentModel;
using System.Windows.Forms;
using static Infragistics.Win.XPThemes;

namespace Infragistics.Win.UltraWinForm
{
	/// <summary>
	/// One resize edge or corner inside a dock area, created and positioned by
	/// UltraFormDockAreaUIElement. Per the BorderSides mapping, 10 to 12 and 15 are left, right,
	/// top and bottom, and 13, 14, 16 and 17 are the corners.
	/// </summary>
	public class UltraFormDockAreaResizeUIElement : UIElement
	{
		private UltraFormDockArea dockArea;
		/// <summary>
		/// Fixed at construction. It is both the drawing selector and the value returned from
		/// GetNonClientHitTestCode.
		/// </summary>
		private int hitTestCode;

		internal UltraFormDockAreaResizeUIElement(UIElement parent, UltraFormDockArea ultraFormDockArea, int hitTestCode) : base(parent)
		{
			this.dockArea = ultraFormDockArea;
			this.hitTestCode = hitTestCode;
		}

		/// <summary>
		/// For corners, the hit area is shrunk to the outer L-shaped part. A copy of Rect is
		/// shifted inward by the rounded border width, and points inside that shifted copy are
		/// rejected unless they fall in a 2x2 square kept by the code. Example for code 17 with
		/// Rect (100,50,8,8) and a width of 4: the copy becomes (96,46,8,8), so (105,55) lies
		/// outside it and hits, while (101,51) lies inside it and misses.
		/// </summary>
		public override System.Boolean Contains(System.Drawing.Point point, System.Boolean ignoreClipping)
		{
			var flag = base.Contains(point, ignoreClipping);
			// Edges and any point already outside the element keep the base result unchanged.
			if (!flag || !this.IsCorner)
			{
				return flag;
			}
			var rect = Rect;
			var num = this.dockArea.FormManager.RoundedFormBorderWidth;
			var rectangle = rect;
			var rectangle2 = new System.Drawing.Rectangle(rect.Location, new System.Drawing.Size(2, 2));
			var hitTestCode = this.hitTestCode;
			if (hitTestCode != 13)
			{
				if (hitTestCode != 14)
				{
					if (hitTestCode != 16)
					{
						if (hitTestCode == 17)
						{
							rectangle.Offset(-num, -num);
							rectangle2.Offset(rectangle2.Left - rectangle2.Width, rectangle2.Top - rectangle2.Height);
						}
					}
					else
					{
						rectangle.Offset(num, -num);
						rectangle2.Offset(0, rectangle2.Top - rectangle2.Height);
					}
				}
				else
				{
					rectangle.Offset(-num, num);
					rectangle2.Offset(rectangle2.Left - rectangle2.Width, 0);
				}
			}
			else
			{
				rectangle.Offset(num, num);
			}
			return !rectangle.Contains(point) || rectangle2.Contains(point);
		}

		/// <summary>
		/// The back color is made transparent, and the alpha bits are toggled in requestedProps
		/// before the form manager resolves the remaining properties.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			appearance.BackColorAlpha = Alpha.Transparent;
			requestedProps ^= AppearancePropFlags.BackColorAlpha;
			requestedProps ^= AppearancePropFlags.ThemedElementAlpha;
			var flag = false;
			if (this.parentElement != null && this.parentElement.Control != null)
			{
				// The parent's control only counts as glass when it implements ISupportGlass and
				// reports a transparent region.
				flag = ((this.parentElement.Control as ISupportGlass)?.HasTransparentRegion ?? false);
			}
			// Only the top strip (12) hides its border over a transparent glass region.
			if (this.hitTestCode == 12 && flag)
			{
				appearance.BorderAlpha = Alpha.Transparent;
				requestedProps ^= AppearancePropFlags.BorderAlpha;
			}
			((IToolbarsManager)this.dockArea.FormManager).ResolveFormBorderAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// A per-code side set is reported only for the NonThemed style. Corners get two sides, for
		/// example 16 returns Left and Bottom. Every other style, and any unknown code, uses the
		/// base value.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				var formManager = this.dockArea.FormManager;
				if (formManager == null)
				{
					return base.BorderSides;
				}
				if (formManager.CurrentToolbarFormBorderStyle == ToolbarFormBorderStyle.NonThemed)
				{
					var hitTestCode = this.hitTestCode;
					switch (hitTestCode)
					{
					case 10:
						return Border3DSide.Left;
					case 11:
						return Border3DSide.Right;
					case 12:
						return Border3DSide.Top;
					case 13:
						return Border3DSide.Left | Border3DSide.Top;
					case 14:
						return Border3DSide.Top | Border3DSide.Right;
					case 15:
						return Border3DSide.Bottom;
					case 16:
						return Border3DSide.Left | Border3DSide.Bottom;
					case 17:
						return Border3DSide.Right | Border3DSide.Bottom;
					}
				}
				return base.BorderSides;
			}
			set
			{
				base.BorderSides = value;
			}
		}

		/// <summary>
		/// NonThemed always draws raised borders. Office2013 uses solid lines on straight edges,
		/// while corners keep the base style.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				var formManager = this.dockArea.FormManager;
				if (formManager == null)
				{
					return base.BorderStyle;
				}
				if (formManager.CurrentToolbarFormBorderStyle == ToolbarFormBorderStyle.NonThemed)
				{
					return UIElementBorderStyle.Raised;
				}
				if (formManager.StyleResolved == UltraFormStyle.Office2013 && !this.IsCorner)
				{
					return UIElementBorderStyle.Solid;
				}
				return base.BorderStyle;
			}
			set
			{
				base.BorderStyle = value;
			}
		}

		/// <summary>
		/// Custom painting is done only for the Office2007 and Office2010 styles; every other style
		/// goes to the base drawing. Corners draw two anti-aliased quarter arcs. Straight edges go
		/// through DrawBorderSide.
		/// </summary>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			var formManager = this.dockArea.FormManager;
			if (formManager == null)
			{
				base.DrawBorders(ref drawParams);
				return;
			}
			var toolbarFormBorderStyle2 = formManager.CurrentToolbarFormBorderStyle;
			if (toolbarFormBorderStyle2 == ToolbarFormBorderStyle.None || toolbarFormBorderStyle2 == ToolbarFormBorderStyle.Themed || toolbarFormBorderStyle2 == ToolbarFormBorderStyle.NonThemed || toolbarFormBorderStyle2 == ToolbarFormBorderStyle.ScenicRibbon || toolbarFormBorderStyle2 == ToolbarFormBorderStyle.Office2013)
			{
				base.DrawBorders(ref drawParams);
				return;
			}
			if (toolbarFormBorderStyle2 != ToolbarFormBorderStyle.Office2007)
			{
				if (toolbarFormBorderStyle2 != ToolbarFormBorderStyle.Office2010)
				{
					base.DrawBorders(ref drawParams);
					return;
				}
			}
			var rect = Rect;
			var isCorner = this.IsCorner;
			var appearanceData = drawParams.AppearanceData;
			var graphics = drawParams.Graphics;
			if (isCorner)
			{
				using (var pen = new System.Drawing.Pen(drawParams.GetAlphaBlendColor(appearanceData.BorderColor)))
				{
					using (var pen2 = new System.Drawing.Pen(drawParams.GetAlphaBlendColor(appearanceData.BorderColor2)))
					{
						// Arc box size. The outer arc uses 8x8 in BorderColor, and the inner arc
						// uses 6x6 shifted one pixel in and drawn first in BorderColor2.
						var num = 8;
						var startAngle = 0f;
						var sweepAngle = 0f;
						var rectangle = rect;
						var rectangle2 = rect;
						rectangle.Width = num;
						rectangle.Height = num;
						rectangle2.Width = num - 2;
						rectangle2.Height = num - 2;
						// The graphics smoothing mode is shared with other drawing, so it is saved
						// here and restored on every exit path below.
						var smoothingMode = graphics.SmoothingMode;
						graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
						var hitTestCode = this.hitTestCode;
						if (hitTestCode != 13)
						{
							if (hitTestCode != 14)
							{
								if (hitTestCode != 16)
								{
									if (hitTestCode != 17)
									{
										graphics.SmoothingMode = smoothingMode;
										return;
									}
									startAngle = 0f;
									sweepAngle = 90f;
									// Bottom-right corner, traced: for Rect (100,50,8,8), the
									// outer box X is 108-9=99 and Y is 58-9=49, the inner box is
									// (100,50,6,6), and the arc sweeps 0 to 90 degrees.
									rectangle.X = rect.Right - (num + 1);
									rectangle.Y = rect.Bottom - (num + 1);
								}
								else
								{
									startAngle = 90f;
									sweepAngle = 90f;
									rectangle.X = rect.Left;
									rectangle.Y = rect.Bottom - (num + 1);
								}
							}
							else
							{
								startAngle = 270f;
								sweepAngle = 90f;
								rectangle.X = rect.Right - (num + 1);
								rectangle.Y = rect.Top;
							}
						}
						else
						{
							// Top-left corner: the arc box stays at Rect's location and sweeps
							// from 180 to 270 degrees.
							startAngle = 180f;
							sweepAngle = 90f;
						}
						rectangle2.X = rectangle.X + 1;
						rectangle2.Y = rectangle.Y + 1;
						graphics.DrawArc(pen2, rectangle2, startAngle, sweepAngle);
						graphics.DrawArc(pen, rectangle, startAngle, sweepAngle);
						graphics.SmoothingMode = smoothingMode;
						return;
					}
				}
			}
			this.DrawBorderSide(ref drawParams, rect, this.hitTestCode);
			// The bottom strip also paints the left and right end pieces, each one rounded border
			// width wide, so the bottom edge meets the vertical sides.
			if (this.hitTestCode == 15)
			{
				var roundedFormBorderWidth = formManager.RoundedFormBorderWidth;
				var rect2 = rect;
				rect2.Width = roundedFormBorderWidth;
				this.DrawBorderSide(ref drawParams, rect2, 10);
				var rect3 = rect;
				rect3.Width = roundedFormBorderWidth;
				rect3.X = rect.Right - roundedFormBorderWidth;
				this.DrawBorderSide(ref drawParams, rect3, 11);
			}
		}

		/// <summary>
		/// Handles only the Themed style; every other style uses the base drawing. Returning true
		/// reports the theme as drawn, so top and corner elements paint nothing here.
		/// </summary>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
			var formManager = this.dockArea.FormManager;
			if (formManager == null)
			{
				return base.DrawTheme(ref drawParams);
			}
			if (formManager.CurrentToolbarFormBorderStyle != ToolbarFormBorderStyle.Themed)
			{
				return base.DrawTheme(ref drawParams);
			}
			var drawCaptionAsActive = formManager.DrawCaptionAsActive;
			var rect = Rect;
			// Left acts as the fallback frame part for any code that no case below matches.
			var framePart = ThemedWindow.FramePart.Left;
			switch (this.hitTestCode)
			{
			case 10:
				framePart = ThemedWindow.FramePart.Left;
				break;
			case 11:
				framePart = ThemedWindow.FramePart.Right;
				break;
			case 12:
			case 13:
			case 14:
			case 16:
			case 17:
				return true;
			case 15:
				framePart = ThemedWindow.FramePart.Bottom;
				break;
			}
			// In the top dock area, the caption band is left out. If the element is no taller than
			// the caption, nothing is drawn.
			if (this.dockArea.DockedPosition == DockedPosition.Top)
			{
				var captionAreaHeight = this.dockArea.FormManager.FormStyleSettings.Metrics.CaptionAreaHeight;
				if (rect.Height > captionAreaHeight)
				{
					rect.Y += captionAreaHeight;
					rect.Height -= captionAreaHeight;
				}
				else
				{
					return true;
				}
			}
			switch (framePart)
			{
			case ThemedWindow.FramePart.Left:
			case ThemedWindow.FramePart.Right:
			{
				var rectangle = System.Drawing.Rectangle.Intersect(rect, drawParams.InvalidRect);
				if (rectangle.IsEmpty)
				{
					return true;
				}
				// The frame rectangle is placed at -Bounds.Y with the form's client height, so the
				// themed side is drawn as one continuous piece across the whole client height;
				// only its visible intersection is painted. For example, with the control at Y=30,
				// a 4-pixel strip at X=0 and a 400-pixel client area, the frame rectangle is
				// (0,-30,4,400).
				var clientSize = formManager.Form.ClientSize;
				var x = rect.X;
				var rectangle2 = this.Control.Bounds;
				var rectangle3 = new System.Drawing.Rectangle(x, -rectangle2.Y, rect.Width, clientSize.Height);
				Window.DrawWindowFrame(false, framePart, drawCaptionAsActive, ref drawParams, rectangle3, rectangle);
				break;
			}
			case ThemedWindow.FramePart.Bottom:
				Window.DrawWindowFrame(false, framePart, drawCaptionAsActive, ref drawParams, rect, drawParams.InvalidRect);
				break;
			}
			return true;
		}

		/// <summary>
		/// Returns this element's code only when the form is rounded, the display style needs
		/// custom glass rendering, and the point passes Contains, which applies the corner shape.
		/// In every other case it returns 1.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override int GetNonClientHitTestCode(System.Drawing.Point point)
		{
			if (this.dockArea.FormManager.IsFormRounded && FormManagerUtilities.ShouldFormManagerRenderCustomGlassArea(this.dockArea.FormManager.CurrentFormDisplayStyle) && this.Contains(point))
			{
				return this.hitTestCode;
			}
			return 1;
		}

		public override Infragistics.Win.AppStyling.UIRole UIRole => UltraFormStyleUtils.GetRole(this.dockArea.FormManager, UltraFormStyleUtils.Role.UltraFormBorder);

		/// <summary>
		/// True for the four corner codes 13, 14, 16 and 17.
		/// </summary>
		private bool IsCorner
		{
			get
			{
				var hitTestCode = this.hitTestCode;
				if (hitTestCode != 13 && hitTestCode != 14 && hitTestCode != 16 && hitTestCode != 17)
				{
					return false;
				}
				return true;
			}
		}

		internal bool IsTop => this.hitTestCode == 12;

		/// <summary>
		/// Moves a one-pixel stripe one step further into the border for the given side. With
		/// useRemainingSpace set, the stripe instead stretches over everything left up to
		/// originalRect's inner edge. On the bottom strip, the end pieces lose one pixel of height.
		/// Example for side 10 with originalRect (0,0,4,100): the stripe (1,0,1,100) becomes
		/// (2,0,1,100), and the remaining-space call from there gives (3,0,1,100).
		/// </summary>
		private System.Drawing.Rectangle AdjustRectInner(System.Drawing.Rectangle originalRect, System.Drawing.Rectangle rect, bool useRemainingSpace, int sideHitTestCode)
		{
			switch (sideHitTestCode)
			{
			case 10:
			{
				var num = rect.X + 1;
				var width = useRemainingSpace ? (originalRect.Right - num) : 1;
				var height = rect.Height;
				if (this.hitTestCode == 15)
				{
					height--;
				}
				return new System.Drawing.Rectangle(num, rect.Y, width, height);
			}
			case 11:
			{
				var num2 = !useRemainingSpace ? (rect.Left - 1) : originalRect.Left;
				var width2 = !useRemainingSpace ? 1 : (rect.Left - num2);
				var height2 = rect.Height;
				if (this.hitTestCode == 15)
				{
					height2--;
				}
				return new System.Drawing.Rectangle(num2, rect.Y, width2, height2);
			}
			case 15:
			{
				var top = !useRemainingSpace ? (rect.Top - 1) : originalRect.Top;
				var width3 = rect.Width;
				var height3 = !useRemainingSpace ? 1 : (rect.Top - top);
				return new System.Drawing.Rectangle(rect.X, top, width3, height3);
			}
			// The top and corner codes are returned unchanged.
			default:
				return rect;
			}
		}

		/// <summary>
		/// Paints one straight edge as stripes from outside in: a line in BorderColor, a stripe in
		/// BorderColor2, a stripe in BorderColor3DBase, then the rest in BackColor. With rect
		/// (0,0,4,100) on side 10, these land at X=0, 1, 2 and 3. rect2 keeps the adjusted full
		/// rectangle so AdjustRectInner can size the last fill.
		/// </summary>
		private void DrawBorderSide(ref UIElementDrawParams drawParams, System.Drawing.Rectangle rect, int sideHitTestCode)
		{
			drawParams.AdjustForDrawing(ref rect);
			var rect2 = rect;
			var appearanceData = drawParams.AppearanceData;
			var graphics = drawParams.Graphics;
			var isOffice2010 = false;
			var formManager = this.dockArea.FormManager;
			if (formManager != null)
			{
				isOffice2010 = (formManager.CurrentToolbarFormBorderStyle == ToolbarFormBorderStyle.Office2010);
			}
			using (var brush = drawParams.CreateSolidBrush(appearanceData.BorderColor))
			{
				switch (sideHitTestCode)
				{
				case 10:
					graphics.FillRectangle(brush, new System.Drawing.Rectangle(rect.Left, rect.Top, 1, rect.Height));
					rect.X++;
					rect.Width = 1;
					if (this.hitTestCode == 15)
					{
						rect.Height--;
					}
					break;
				case 11:
					graphics.FillRectangle(brush, new System.Drawing.Rectangle(rect.Right - 1, rect.Top, 1, rect.Height));
					rect.Offset(rect.Width - 2, 0);
					rect.Width = 1;
					if (this.hitTestCode == 15)
					{
						rect.Height--;
					}
					break;
				// The top edge gets only its outer line, plus a second line in BorderColor2 under
				// Office2010, and it stops before the inner stripes.
				case 12:
					graphics.FillRectangle(brush, new System.Drawing.Rectangle(rect.Left, rect.Top, rect.Width, 1));
					if (isOffice2010)
					{
						using (var topBrush = drawParams.CreateSolidBrush(appearanceData.BorderColor2))
						{
							graphics.FillRectangle(topBrush, new System.Drawing.Rectangle(rect.Left, rect.Top + 1, rect.Width, 1));
						}
					}
					return;
				case 15:
					graphics.FillRectangle(brush, new System.Drawing.Rectangle(rect.Left, rect.Bottom - 1, rect.Width, 1));
					rect.Offset(0, rect.Height - 2);
					rect.Height = 1;
					break;
				}
				// Inside the top dock area the inner stripes start below the caption, or below
				// RoundedFormBorderWidth minus 3 under Office2010. A stripe no taller than the
				// caption is not drawn at all.
				var dockedPosition = this.dockArea.DockedPosition;
				if (dockedPosition == DockedPosition.Top)
				{
					var captionAreaHeight = this.dockArea.FormManager.FormStyleSettings.Metrics.CaptionAreaHeight;
					if (rect.Height <= captionAreaHeight)
					{
						return;
					}
					var num = isOffice2010 ? (formManager.RoundedFormBorderWidth - 3) : captionAreaHeight;
					rect.Y += num;
					rect.Height -= num;
				}
				using (var brush2 = drawParams.CreateSolidBrush(appearanceData.BorderColor2))
				{
					graphics.FillRectangle(brush2, rect);
					using (var brush3 = drawParams.CreateSolidBrush(appearanceData.BorderColor3DBase))
					{
						rect = this.AdjustRectInner(rect2, rect, false, sideHitTestCode);
						graphics.FillRectangle(brush3, rect);
						using (var brush4 = drawParams.CreateSolidBrush(appearanceData.BackColor))
						{
							rect = this.AdjustRectInner(rect2, rect, true, sideHitTestCode);
							graphics.FillRectangle(brush4, rect);
						}
					}
				}
			}
		}
	}
}
