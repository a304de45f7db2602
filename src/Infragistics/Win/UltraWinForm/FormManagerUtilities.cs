using System;
using System.Drawing;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinForm
{
	/// <summary>
	/// Helpers of the form manager: window lookups under a UI permission assert, message parameters and
	/// the drawing of dock areas that stand on the form's glass.
	/// </summary>
	internal static class FormManagerUtilities
	{
		#region Window lookups

		internal static Form GetMdiParent(Form form)
		{
			try
			{
				UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);
				if (Utilities.CanAssert)
					permission.Assert();

				return form.MdiParent;
			}
			catch (SecurityException)
			{
				return null;
			}
		}

		internal static Control GetParent(Control control)
		{
			try
			{
				UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);
				if (Utilities.CanAssert)
					permission.Assert();

				return control.Parent;
			}
			catch (SecurityException)
			{
				return null;
			}
		}

		internal static Control ControlFromHandle(IntPtr handle)
		{
			try
			{
				UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);
				if (Utilities.CanAssert)
					permission.Assert();

				return Control.FromHandle(handle);
			}
			catch (SecurityException)
			{
				return null;
			}
		}

		#endregion // Window lookups

		#region PointFromLParam

		/// <summary>
		/// The screen point of a mouse message: x in the low word, y in the high word, each signed.
		/// </summary>
		internal static Point PointFromLParam(IntPtr lParam)
		{
			int value = unchecked((int)lParam.ToInt64());
			return new Point((short)(value & 0xFFFF), (short)((value >> 16) & 0xFFFF));
		}

		#endregion // PointFromLParam

		#region RefreshLastElementEntered

		/// <summary>
		/// Lets the control's main element hot track again the element the mouse last entered.
		/// </summary>
		internal static void RefreshLastElementEntered(Control control)
		{
			IUltraControlElement element = control as IUltraControlElement;

			if (element != null && element.MainUIElement != null && element.MainUIElement.LastElementEntered != null)
				element.MainUIElement.RefreshLastElementEntered();
		}

		#endregion // RefreshLastElementEntered

		#region Glass

		/// <summary>
		/// Whether the form manager draws the glass area itself for the display style: the rounded
		/// sizable border and the standard border with a ribbon.
		/// </summary>
		internal static bool ShouldFormManagerRenderCustomGlassArea(Infragistics.Win.UltraWinToolbars.FormDisplayStyle formDisplayStyle)
		{
			return Infragistics.Win.UltraWinToolbars.FormDisplayStyle.RoundedSizable == formDisplayStyle
				|| Infragistics.Win.UltraWinToolbars.FormDisplayStyle.StandardWithRibbon == formDisplayStyle;
		}

		/// <summary>
		/// Fills the element's back color outside the dock area's transparent (glass) region; false when
		/// the dock area has none, so the element draws as usual.
		/// </summary>
		internal static bool DrawRegionedAreaForGlass(ISupportGlass glassDockArea, UIElement element, ref UIElementDrawParams drawParams)
		{
			if (null == glassDockArea || !glassDockArea.HasTransparentRegion)
				return false;

			using (Region elementRegion = new Region(element.Rect))
			{
				elementRegion.Exclude(glassDockArea.TransparentRegion);

				Region oldClip = drawParams.Graphics.Clip;
				try
				{
					drawParams.Graphics.SetClip(elementRegion, System.Drawing.Drawing2D.CombineMode.Intersect);
					drawParams.DrawBackColor(element.Rect);
				}
				finally
				{
					drawParams.Graphics.Clip = oldClip;
					oldClip.Dispose();
				}
			}

			return true;
		}

		/// <summary>
		/// Draws the element's background image outside the dock area's transparent (glass) region;
		/// false when the dock area has none.
		/// </summary>
		internal static bool DrawRegionedBackgroundImageForGlass(ISupportGlass glassDockArea, UIElement element, ref UIElementDrawParams drawParams)
		{
			if (null == glassDockArea || !glassDockArea.HasTransparentRegion)
				return false;

			using (Region elementRegion = new Region(element.Rect))
			{
				elementRegion.Exclude(glassDockArea.TransparentRegion);

				RectangleF boundsRect = elementRegion.GetBounds(drawParams.Graphics);
				Rectangle bounds = new Rectangle((int)boundsRect.Left, (int)boundsRect.Top, (int)boundsRect.Width, (int)boundsRect.Height);
				Rectangle destRect = drawParams.AppearanceData.BorderAlpha == Alpha.Transparent
					? element.Rect
					: element.RectInsideBorders;

				drawParams.DrawImageBackground(ref drawParams.AppearanceData, destRect, bounds, element.Enabled);
			}

			return true;
		}

		#endregion // Glass
	}
}
