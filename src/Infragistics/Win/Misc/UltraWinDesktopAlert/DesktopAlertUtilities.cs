/*
 * Static helpers for alert layout and formatting. They shrink rectangles by margins on chosen
 * sides, align one rectangle inside another, remove and later restore appearance property flags,
 * format a time as minutes, seconds and tenths, clamp a size to a minimum, and wrap plain text in
 * an anchor tag so it is treated as a link.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc.UltraWinDesktopAlert
{
    internal class DesktopAlertUtilities
    {
        /// <summary>
        /// TextToLink leaves alone any text containing this substring.
        /// </summary>
        private static readonly string anchorSubString = "<a";

        internal static void DeflateRect(ref Rectangle rect, Margins margins)
        {
            DeflateRect(ref rect, margins, Border3DSide.All);
        }

        /// <summary>
        /// Null margins leave the rectangle unchanged. Only the left and top margins move the
        /// origin, while right and bottom only shrink the size. For example, {0,0,100,50} with 2 on
        /// all sides becomes {2,2,96,46}.
        /// </summary>
        internal static void DeflateRect(ref Rectangle rect, Margins margins, Border3DSide sides)
        {
            if (margins == null)
                return;

            bool top = (sides & Border3DSide.Top) == Border3DSide.Top;
            bool left = (sides & Border3DSide.Left) == Border3DSide.Left;
            bool right = (sides & Border3DSide.Right) == Border3DSide.Right;
            bool bottom = (sides & Border3DSide.Bottom) == Border3DSide.Bottom;

            int horizontal = 0;
            int vertical = 0;
            if (top)
                vertical += margins.Top;
            if (bottom)
                vertical += margins.Bottom;
            if (left)
                horizontal += margins.Left;
            if (right)
                horizontal += margins.Right;

            rect.X += left ? margins.Left : 0;
            rect.Y += top ? margins.Top : 0;
            rect.Width -= horizontal;
            rect.Height -= vertical;
        }

        /// <summary>
        /// Starts at the container's origin and then shifts for centre, right, middle or bottom
        /// alignment, while left and top keep the origin. The final clamp keeps the origin inside
        /// the container and the size no larger than it. For example, a 120-wide rectangle
        /// right-aligned in a 100-wide container at X 0 gets X -20, which is clamped to 0 with
        /// width 100.
        /// </summary>
        internal static void AdjustRect(ref Rectangle rectToAdjust, Rectangle containingRect, HAlign hAlign, VAlign vAlign)
        {
            rectToAdjust.Location = containingRect.Location;

            if (hAlign == HAlign.Center)
                rectToAdjust.X += containingRect.Width / 2 - rectToAdjust.Width / 2;
            else if (hAlign == HAlign.Right)
                rectToAdjust.X = containingRect.Right - rectToAdjust.Width;

            if (vAlign == VAlign.Middle)
                rectToAdjust.Y += containingRect.Height / 2 - rectToAdjust.Height / 2;
            else if (vAlign == VAlign.Bottom)
                rectToAdjust.Y = containingRect.Bottom - rectToAdjust.Height;

            rectToAdjust.X = Math.Max(rectToAdjust.X, containingRect.X);
            rectToAdjust.Width = Math.Min(rectToAdjust.Width, containingRect.Width);
            rectToAdjust.Y = Math.Max(rectToAdjust.Y, containingRect.Y);
            rectToAdjust.Height = Math.Min(rectToAdjust.Height, containingRect.Height);
        }

        /// <summary>
        /// Clears from sourcePropFlags only the flags it actually had, and returns exactly those.
        /// Passing the result to RestoreAppearancePropFlags therefore puts back what was removed
        /// without adding flags that were absent.
        /// </summary>
        internal static AppearancePropFlags RemoveAppearancePropFlags(ref AppearancePropFlags sourcePropFlags, AppearancePropFlags propsToRemove)
        {
            propsToRemove &= sourcePropFlags;
            sourcePropFlags &= ~propsToRemove;
            return propsToRemove;
        }

        internal static void RestoreAppearancePropFlags(ref AppearancePropFlags sourcePropFlags, AppearancePropFlags propsToRestore)
        {
            sourcePropFlags |= propsToRestore;
        }

        /// <summary>
        /// Fields are unpadded. For example, 5 minutes, 7 seconds and 340 ms give "5:7.3".
        /// </summary>
        internal static string FormatTime(DateTime time)
        {
            return string.Format("{0}:{1}.{2}", time.Minute, time.Second, time.Millisecond / 100);
        }

        /// <summary>
        /// An empty size is passed through unchanged. Any other size is raised per dimension to the
        /// minimum, so (10,40) with a minimum of (32,16) gives (32,40).
        /// </summary>
        internal static Size GetResolvedSize(Size actualValue, Size minSize)
        {
            if (actualValue == Size.Empty)
                return actualValue;

            return new Size(Math.Max(actualValue.Width, minSize.Width), Math.Max(actualValue.Height, minSize.Height));
        }

        /// <summary>
        /// Null or empty text is returned as is, text without the anchor substring is wrapped in an
        /// anchor, and text already holding one is unchanged. The check is case-sensitive, so
        /// "&lt;A" does not count.
        /// </summary>
        internal static string TextToLink(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            if (!text.Contains(anchorSubString))
                return string.Format("<a>{0}</a>", text);

            return text;
        }
    }
}
