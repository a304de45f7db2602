using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Touch
{
	/// <summary>
	/// Touch utilitites
	/// </summary>
	public class TouchUtilities
	{
		/// <summary>
		/// Indicates the conversion from millimeters to inches
		/// </summary>
		private const float mmPerInch = 25.4f;

		/// <summary>
		/// Compute the size of a touch element at the default device resolution
		/// </summary>
		/// <returns>The size of the element</returns>
		[Obsolete("This overload is obsolete and does not account for Dpi Scaling on multiple monitors. Use the overload that takes in a control.")]
		public static Size GetTouchElementSize()
		{
			TouchElementSizes touchElementSize = TouchElementSizes.Optimal;
			// A null control makes the DPI come from whatever default DpiUtilities uses for no
			// control.
			return GetTouchElementSize((Control)null, touchElementSize, touchElementSize);
		}
		/// <summary>
		/// Compute the size of a touch element at the default device resolution
		/// </summary>
		/// <param name="touchElementSize">How large the element should be</param>
		/// <returns>The size of the element</returns>
		[Obsolete("This overload is obsolete and does not account for Dpi Scaling on multiple monitors. Use the overload that takes in a control.")]
		public static Size GetTouchElementSize(TouchElementSizes touchElementSize)
		{
			return GetTouchElementSize((Control)null, touchElementSize, touchElementSize);
		}

		/// <summary>
		/// Compute the size of a touch element at the default device resolution
		/// </summary>
		/// <param name="touchElementWidth">How large the width of the element should be</param>
		/// <param name="touchElementHeight">How large the height of the element should be</param>
		/// <returns>The size of the element</returns>
		[Obsolete("This overload is obsolete and does not account for Dpi Scaling on multiple monitors. Use the overload that takes in a control.")]
		public static Size GetTouchElementSize(TouchElementSizes touchElementWidth, TouchElementSizes touchElementHeight)
		{
			return GetTouchElementSize(DrawUtility.ScreenDpi.Width, DrawUtility.ScreenDpi.Height, touchElementWidth, touchElementHeight);
		}

		/// <summary>
		/// Compute the size of a touch element at a given control's resolution.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="touchElementSize"></param>
		/// <returns></returns>
		public static Size GetTouchElementSize(Control control, TouchElementSizes touchElementSize = TouchElementSizes.Optimal)
		{
			return GetTouchElementSize(control, touchElementSize, touchElementSize);
		}

		/// <summary>
		/// Compute the size of a touch element at a given screen's resolution.
		/// </summary>
		/// <param name="screen"></param>
		/// <param name="touchElementSize"></param>
		/// <returns></returns>
		public static Size GetTouchElementSize(Screen screen, TouchElementSizes touchElementSize = TouchElementSizes.Optimal)
		{
			return GetTouchElementSize(screen, touchElementSize, touchElementSize);
		}

		/// <summary>
		/// Compute the size of a touch element at a given control's resolution.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="touchElementWidth"></param>
		/// <param name="touchElementHeight"></param>
		/// <returns></returns>
		public static Size GetTouchElementSize(Control control, TouchElementSizes touchElementWidth, TouchElementSizes touchElementHeight)
		{
			int dpi = DpiUtilities.GetControlDpi(control);
			return GetTouchElementSize(dpi, dpi, touchElementWidth, touchElementHeight);
		}

		/// <summary>
		/// Compute the size of a touch element at a given screen's resolution
		/// </summary>
		/// <param name="screen"></param>
		/// <param name="touchElementWidth"></param>
		/// <param name="touchElementHeight"></param>
		/// <returns></returns>
		public static Size GetTouchElementSize(Screen screen, TouchElementSizes touchElementWidth, TouchElementSizes touchElementHeight)
		{
			int dpi = DpiUtilities.GetScreenDpi(screen);
			return GetTouchElementSize(dpi, dpi, touchElementWidth, touchElementHeight);
		}

		/// <summary>
		/// Compute the size of a touch element at the default device resolution
		/// </summary>
		/// <param name="dpiX">A dpi element we want to size against.</param>
		/// <param name="dpiY">A dpi element we want to size against.</param>
		/// <param name="touchElementWidth">How large the width of the element should be</param>
		/// <param name="touchElementHeight">How large the height of the element should be</param>
		/// <returns>The size of the element</returns>
		public static Size GetTouchElementSize(float dpiX, float dpiY, TouchElementSizes touchElementWidth, TouchElementSizes touchElementHeight)
		{
			// Pixels = mm × dpi / 25.4, rounded up. For example, Optimal (9 mm) at 96 dpi is 9 ×
			// 3.78 ≈ 34.02, which becomes 35; at 144 dpi it is 51.02, which becomes 52.
			float xPixelsPerMm = dpiX / mmPerInch;
			float yPixelsPerMm = dpiY / mmPerInch;

			float widthInMm = GetTouchElementExtentInMillimeters(touchElementWidth);
			float heightInMm = GetTouchElementExtentInMillimeters(touchElementHeight);

			float widthInPixels = widthInMm * xPixelsPerMm;
			float heightInPixels = heightInMm * yPixelsPerMm;

			SizeF sizeInPixels = new SizeF(widthInPixels, heightInPixels);
			// Ceiling means the element is never smaller than the requested physical size.
			Size sizeItemInPixelsCeiling = Size.Ceiling(sizeInPixels);

			return sizeItemInPixelsCeiling;
		}

		/// <summary>
		/// Returns an size in millimeters that specifies an acceptable extent in physical space for a touched element
		/// </summary>
		/// <param name="touchElementExtent">How large the element should be</param>
		/// <returns>The size of the element</returns>
		private static float GetTouchElementExtentInMillimeters(TouchElementSizes touchElementExtent)
		{
			float elementSize;

			switch (touchElementExtent)
			{
				case TouchElementSizes.Optimal:
					elementSize = 9f;
					break;
				case TouchElementSizes.InfrequentUse:
					elementSize = 7f;
					break;
				case TouchElementSizes.Minimum:
					elementSize = 5f;
					break;
				case TouchElementSizes.ElementSpacing:
					elementSize = 2f;
					break;
				// Unknown enum values fall back to the Optimal size of 9 mm.
				default:
					elementSize = 9f;
					break;
			}

			return elementSize;
		}

		/// <summary>
		/// Returns an a value which can be used to adjust the metrics for touch mode
		/// </summary>
		/// <param name="touchEnabled">Enables Touch sensitive driven ints</param>
		/// <param name="extent">The value used to adjust if necessary</param>
		/// <param name="adjustByWidth">Specifies whether the extent value should be adjusted by width (default) or not</param>
		/// <param name="padding">Optional padding to add to the computed size</param>
		/// <returns>The size of the element</returns>
		[Obsolete("This overload is obsolete and does not account for Dpi Scaling on multiple monitors. Use the overload that takes in a control.")]
		public static int AdjustForTouchMode(bool touchEnabled, int extent, bool adjustByWidth = true, int padding = 0)
		{
			if (touchEnabled)
			{
				Size touchElementSize = GetTouchElementSize();
				int extentAdjustment = adjustByWidth ? touchElementSize.Width : touchElementSize.Height;

				// Padding is added to the touch size, not to the extent, before taking the larger
				// of the two. For example, with extent 20, a touch width of 35 and padding 4, the
				// result is 39.
				extentAdjustment = extentAdjustment + padding;

				// Return the larger
				extent = Math.Max(extent, extentAdjustment);
			}

			return extent;
		}

		/// <summary>
		/// Adjust a section for touch mode
		/// </summary>
		/// <param name="touchEnabled">Enables Touch sensitive driven ints</param>
		/// <param name="size">The Size value used to adjust if necessary</param>
		/// <returns>The size of the element</returns>
		[Obsolete("This overload is obsolete and does not account for Dpi Scaling on multiple monitors. Use the overload that takes in a control.")]
		public static Size AdjustForTouchMode(bool touchEnabled, Size size)
		{
			Size returnSize = size;

			if (touchEnabled)
			{
				Size touchElementSize = GetTouchElementSize();
				// Width and height are each enlarged separately, so a wide but short size only
				// grows in height.
				returnSize.Width = Math.Max(size.Width, touchElementSize.Width);
				returnSize.Height = Math.Max(size.Height, touchElementSize.Height);
			}

			return returnSize;
		}


		/// <summary>
		/// Computes a value when provided for touch sizing (see GetTouchElementSize)
		/// </summary>
		/// <param name="control">A control we want the Dpi of if we take Dpi into account. (May be null if not.)</param>
		/// <param name="touchEnabled">A value indicating touch sizing is enabled</param>
		/// <param name="extent">Specifies the value that is adjusted</param>
		/// <param name="adjustByWidth">Specifies whether the extent value should be adjusted by width (default) or not</param>
		/// <param name="padding">Optional padding to add to the computed size</param>
		/// <returns>The incoming size provided if touchEnabled is false, otherwise the touch sized value if it's greater.</returns>
		public static int AdjustForTouchMode(Control control, bool touchEnabled, int extent, bool adjustByWidth = true, int padding = 0)
		{
			if (touchEnabled)
			{
				// Always uses the Optimal size; other sizes need GetTouchElementSize directly.
				Size touchElementSize = GetTouchElementSize(control, TouchElementSizes.Optimal);
				int extentAdjustment = adjustByWidth ? touchElementSize.Width : touchElementSize.Height;

				extentAdjustment = extentAdjustment + padding;

				// Return the larger
				extent = Math.Max(extent, extentAdjustment);
			}

			return extent;
		}

		/// <summary>
		/// Computes a size when provided for touch sizing (see GetTouchElementSize)
		/// </summary>
		/// <param name="control">A control we want the Dpi of if we take Dpi into account.</param>
		/// <param name="touchEnabled">A value indicating touch sizing is enabled</param>
		/// <param name="size">Specifies the original sie</param>
		/// <returns>The incoming size provided if touchEnabled is false, otherwise the touch sized value if it's greater.</returns>
		public static Size AdjustForTouchMode(Control control, bool touchEnabled, Size size)
		{
			Size returnSize = size;

			if (touchEnabled)
			{
				Size touchElementSize = GetTouchElementSize(control, TouchElementSizes.Optimal);
				returnSize.Width = Math.Max(size.Width, touchElementSize.Width);
				returnSize.Height = Math.Max(size.Height, touchElementSize.Height);
			}

			return returnSize;
		}

		/// <summary>
		/// Computes a size when provided for touch sizing (see GetTouchElementSize)
		/// </summary>
		/// <param name="screen">The screen we want to get the Dpi from to determine the touch size.</param>
		/// <param name="touchEnabled">A value indicating touch sizing is enabled</param>
		/// <param name="size">Specifies the original sie</param>
		/// <returns>The incoming size provided if touchEnabled is false, otherwise the touch sized value if it's greater.</returns>
		public static Size AdjustForTouchMode(Screen screen, bool touchEnabled, Size size)
		{
			Size returnSize = size;

			if (touchEnabled)
			{
				Size touchElementSize = GetTouchElementSize(screen, TouchElementSizes.Optimal);
				returnSize.Width = Math.Max(size.Width, touchElementSize.Width);
				returnSize.Height = Math.Max(size.Height, touchElementSize.Height);
			}

			return returnSize;
		}
	}
}
