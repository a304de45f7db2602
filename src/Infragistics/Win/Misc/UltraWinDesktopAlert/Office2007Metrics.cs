/*
 * Supplies fixed margins, a one-pixel border and the default width for one visual style, and
 * computes its caption area size and full window height. The window stacks a grip strip, then a
 * row where the caption-and-buttons line plus the text sits beside the main image, then the
 * footer, all inside the border. Height is computed from content only when no positive fixed
 * height is set.
 */
using System;
using System.Drawing;

namespace Infragistics.Win.Misc.UltraWinDesktopAlert
{
    internal class Office2007Metrics : DesktopAlertMetricsBase
    {
        /// <summary>
        /// Height of the strip above the caption, counted into the full window height.
        /// </summary>
        private static readonly int GRIP_AREA_HEIGHT = 7;
        private static readonly int GRIP_INDICATOR_OFFSET = 1;
        private static readonly Margins MAIN_IMAGE_MARGINS = new Margins(6, 4, 6, 4, false);
        private static readonly Margins CAPTION_AREA_MARGINS = new Margins(2, 7, 2, 0, false);
        private static readonly Margins TEXT_AREA_MARGINS = new Margins(2, 0, 2, 2, false);
        private static readonly Margins FOOTER_AREA_MARGINS = new Margins(4, 0, 4, 7, false);

        internal Office2007Metrics(UltraDesktopAlertWindowInfo windowInfo)
            : base(windowInfo)
        {
        }

        public override int BorderWidth
        {
            get { return 1; }
        }

        public static int GripAreaHeight
        {
            get { return GRIP_AREA_HEIGHT; }
        }

        public static int GripIndicatorOffset
        {
            get { return GRIP_INDICATOR_OFFSET; }
        }

        public override int DefaultWindowWidth
        {
            get { return defaultSizeOffice2007.Width; }
        }

        public override Size WindowSize
        {
            get
            {
                int width = WindowWidth;
                Size fixedSize = WindowInfo.DesktopAlertPropertyCache.FixedSizeResolved;
                int height = fixedSize.Height <= 0 ? GetFullWindowHeight(width) : fixedSize.Height;
                return new Size(width, height);
            }
        }

        public override Margins MainImageMargins
        {
            get { return MAIN_IMAGE_MARGINS; }
        }

        public override Size ButtonImagePadding
        {
            get { return Size.Empty; }
        }

        public override Margins CaptionAreaMargins
        {
            get { return CAPTION_AREA_MARGINS; }
        }

        public override Margins TextAreaMargins
        {
            get { return TEXT_AREA_MARGINS; }
        }

        public override Margins FooterAreaMargins
        {
            get { return FOOTER_AREA_MARGINS; }
        }

        public Size CaptionAreaSize
        {
            get
            {
                Margins margins;
                return GetCaptionAreaSize(out margins);
            }
        }

        /// <summary>
        /// An empty caption gives an empty size and zero margins. The caption wraps in the width
        /// left after both borders, the image area, the caption button box and its margins. For
        /// example, width 329 with no image, a 50-wide button box and margins.Width of 9 leaves 329
        /// - 2 - 50 - 9 = 268.
        /// </summary>
        public Size GetCaptionAreaSize(out Margins margins)
        {
            UltraDesktopAlertWindowInfo info = WindowInfo;
            UltraDesktopAlertWindow window = info.UltraDesktopAlertWindow;
            UltraDesktopAlert desktopAlert = info.DesktopAlert;

            margins = new Margins(0, 0, 0, 0, false);
            string caption = WindowInfo.Caption;
            if (string.IsNullOrEmpty(caption))
                return Size.Empty;

            margins = CaptionAreaMargins;
            int availableWidth = WindowWidth - BorderWidth * 2;
            availableWidth -= ImageAreaSize.Width;
            availableWidth -= ButtonBoxAreaSize.Width;
            availableWidth -= margins.Width;

            AppearanceData appearance = default(AppearanceData);
            AppearancePropFlags flags = LinkMeasurementAppearanceProperties;
            desktopAlert.AppearanceManager.ResolveFormattedTextAppearance(DesktopAlertLinkType.Caption, ref appearance, ref flags, FormattedTextUIState.Normal, true, true, true);

            Size linkSize = GetLinkSize(caption, window, ref appearance, availableWidth);
            return new Size(linkSize.Width + margins.Width, linkSize.Height + margins.Height);
        }

        /// <summary>
        /// Returns zero when there is no alert window to measure with.
        /// </summary>
        private int GetFullWindowHeight(int windowWidth)
        {
            if (WindowInfo.UltraDesktopAlertWindow == null)
                return 0;

            Size captionAreaSize = CaptionAreaSize;
            Size textAreaSize = TextAreaSize;
            int footerAreaHeight = FooterAreaHeight;
            int gripAreaHeight = GripAreaHeight;
            Size buttonBoxAreaSize = ButtonBoxAreaSize;
            Size imageAreaSize = ImageAreaSize;

            int height = gripAreaHeight;
            // The caption shares its line with the button box, so that line is as tall as the
            // taller of the two, and the text goes below it.
            int captionAndTextHeight = Math.Max(captionAreaSize.Height, buttonBoxAreaSize.Height) + textAreaSize.Height;
            // The image sits beside the caption and text, so only the taller side counts. For
            // example, an image 46 high against 20 + 30 = 50 gives 50.
            height += Math.Max(imageAreaSize.Height, captionAndTextHeight);
            height += footerAreaHeight;
            height += BorderWidth * 2;
            return height;
        }
    }
}
