/*
 * Supplies margins, a two-pixel border and layout sizes for a visual style whose caption area
 * spans the top of the window and sets the default window width. Without a fixed width, the window
 * is as wide as the unwrapped caption line (caption image, buttons and caption text), but the
 * caption area is never narrower than 199 pixels; both borders are then added. The full height
 * stacks the caption area, the taller of image and text, the footer, both borders and one more
 * pixel of client border.
 */
using System;
using System.Drawing;

namespace Infragistics.Win.Misc.UltraWinDesktopAlert
{
    internal class WindowsLiveMessengerMetrics : DesktopAlertMetricsBase
    {
        private static readonly Margins MAIN_IMAGE_MARGINS = new Margins(6, 15, 6, 4, false);
        private static readonly Margins CAPTION_AREA_MARGINS = new Margins(2, 1, 2, 1, false);
        private static readonly Margins TEXT_AREA_MARGINS = new Margins(2, 2, 2, 2, false);
        private static readonly Margins FOOTER_AREA_MARGINS = new Margins(4, 0, 4, 2, false);
        /// <summary>
        /// One extra pixel added to the caption area height.
        /// </summary>
        private static readonly int CAPTION_AREA_BORDER_WIDTH = 1;
        private static readonly int WINDOW_CLIENT_AREA_BORDER_WIDTH = 1;
        /// <summary>
        /// Minimum caption area width when no fixed width is set.
        /// </summary>
        private static readonly int defaultWindowWidth = 199;

        internal WindowsLiveMessengerMetrics(UltraDesktopAlertWindowInfo windowInfo)
            : base(windowInfo)
        {
        }

        public override int BorderWidth
        {
            get { return 2; }
        }

        /// <summary>
        /// The caption area width plus both borders, so a 199-wide caption area gives 203.
        /// </summary>
        public override int DefaultWindowWidth
        {
            get { return CaptionAreaSize.Width + BorderWidth * 2; }
        }

        public override Size WindowSize
        {
            get
            {
                int width = WindowWidth;
                int height = WindowInfo.DesktopAlertPropertyCache.FixedSizeResolved.Height;
                // Only a fixed height of exactly zero selects the computed height. The caption
                // height is measured here and passed in.
                if (height == 0)
                    height = GetFullWindowHeight(width, CaptionAreaSize.Height);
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

        public Size GetCaptionAreaSize(out Margins margins)
        {
            Size linkSize;
            return GetCaptionAreaSize(out margins, out linkSize);
        }

        /// <summary>
        /// The caption is measured unwrapped (constraining width 0), so it gives the caption's
        /// natural width. The height is the tallest of the caption image, the button box and the
        /// caption text, plus the margins and the caption border pixel.
        /// </summary>
        public Size GetCaptionAreaSize(out Margins margins, out Size linkSize)
        {
            linkSize = Size.Empty;
            UltraDesktopAlertWindowInfo info = WindowInfo;
            UltraDesktopAlertWindow window = info.UltraDesktopAlertWindow;
            UltraDesktopAlert desktopAlert = info.DesktopAlert;

            AppearanceData appearance = default(AppearanceData);
            AppearancePropFlags flags = LinkMeasurementAppearanceProperties;
            desktopAlert.AppearanceManager.ResolveFormattedTextAppearance(DesktopAlertLinkType.Caption, ref appearance, ref flags, FormattedTextUIState.Normal, true, true, true);

            margins = CaptionAreaMargins;
            Size imageSize = info.DesktopAlertPropertyCache.CaptionAreaImageSizeResolved;
            Size buttonBoxAreaSize = ButtonBoxAreaSize;

            string caption = WindowInfo.Caption;
            if (!string.IsNullOrEmpty(caption))
                linkSize = GetLinkSize(caption, window, ref appearance, 0);

            int imageWidth = imageSize.Width;
            // A caption image aligned to the centre adds no width, while any other alignment adds
            // its full width.
            if (imageSize.Width > 0)
            {
                AppearanceData captionAppearance = default(AppearanceData);
                AppearancePropFlags captionFlags = AppearancePropFlags.ImageHAlign;
                desktopAlert.AppearanceManager.ResolveCaptionAreaAppearance(ref captionAppearance, ref captionFlags);
                imageWidth = captionAppearance.ImageHAlign != HAlign.Center ? imageSize.Width : 0;
            }

            // For example, a 16-wide image, a 50-wide button box and a 100-wide caption give 166.
            int contentWidth = imageWidth + buttonBoxAreaSize.Width + linkSize.Width;
            int contentHeight = Math.Max(imageSize.Height, buttonBoxAreaSize.Height);
            contentHeight = Math.Max(contentHeight, linkSize.Height);

            Size areaSize = new Size(contentWidth + margins.Width, contentHeight + margins.Height + CAPTION_AREA_BORDER_WIDTH);

            // A fixed width replaces the computed width with the space inside both borders, so a
            // fixed width of 250 gives 246.
            Size fixedSize = desktopAlert.FixedSizeResolved;
            // With no fixed width, the width is at least the default width. Margins are added
            // to the width as well as the height.
            if (fixedSize.Width == 0)
                areaSize.Width = Math.Max(contentWidth + margins.Width, defaultWindowWidth);
            else
                areaSize.Width = fixedSize.Width - BorderWidth * 2;

            return areaSize;
        }

        /// <summary>
        /// Returns zero when there is no alert window. Otherwise, for example, caption 25, image
        /// 46, text 40 and footer 30 give 25 + 46 + 30 + 4 + 1 = 106.
        /// </summary>
        private int GetFullWindowHeight(int windowWidth, int captionAreaHeight)
        {
            if (WindowInfo.UltraDesktopAlertWindow == null)
                return 0;

            Size textAreaSize = TextAreaSize;
            int footerAreaHeight = FooterAreaHeight;
            Size imageAreaSize = ImageAreaSize;

            int height = captionAreaHeight;
            height += Math.Max(imageAreaSize.Height, textAreaSize.Height);
            height += footerAreaHeight;
            height += BorderWidth * 2;
            height += WINDOW_CLIENT_AREA_BORDER_WIDTH;
            return height;
        }
    }
}
