/*
 * Computes pixel sizes for the parts of a desktop alert window (image area, caption buttons, alert
 * buttons, footer and text) from the alert's resolved settings, and is the base that each visual
 * style subclasses. Subclasses supply the border width, margins, button padding, default width and
 * overall window size, and the shared members here combine those with resolved image and button
 * sizes. Text and footer links are measured by parsing them as formatted text and asking the
 * parsed value for its size, using an appearance resolved only for font data. Width flows
 * downward: WindowWidth is the fixed width or the style default, and each area subtracts borders,
 * margins and neighbouring areas from it before measuring.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.FormattedLinkLabel;

namespace Infragistics.Win.Misc.UltraWinDesktopAlert
{
    internal abstract class DesktopAlertMetricsBase
    {
        /// <summary>
        /// Its Width is the default window width returned by Office2007Metrics.
        /// </summary>
        public static readonly Size defaultSizeOffice2007 = new Size(329, 74);
        public static readonly Size minimumWindowSize = new Size(32, 16);
        /// <summary>
        /// Two pixels on each side, added around the main image on top of the style's own image
        /// margins in GetImageAreaSize.
        /// </summary>
        public static readonly Margins mainImageBorderPadding = new Margins(2, 2, 2, 2, false);

        private UltraDesktopAlertWindowInfo windowInfo;

        internal DesktopAlertMetricsBase(UltraDesktopAlertWindowInfo windowInfo)
        {
            this.windowInfo = windowInfo;
        }

        public abstract int BorderWidth { get; }

        public abstract Size WindowSize { get; }

        public abstract Margins MainImageMargins { get; }

        public abstract Size ButtonImagePadding { get; }

        public abstract Margins CaptionAreaMargins { get; }

        public abstract Margins TextAreaMargins { get; }

        public abstract Margins FooterAreaMargins { get; }

        public UltraDesktopAlertWindowInfo WindowInfo
        {
            get { return windowInfo; }
        }

        /// <summary>
        /// A fixed width of zero or less counts as unset, so the style's DefaultWindowWidth is
        /// used. For example, a fixed width of 0 in Office2007Metrics gives 329.
        /// </summary>
        public int WindowWidth
        {
            get
            {
                int fixedWidth = WindowInfo.DesktopAlertPropertyCache.FixedSizeResolved.Width;
                return fixedWidth <= 0 ? DefaultWindowWidth : fixedWidth;
            }
        }

        /// <summary>
        /// A style must override this for WindowWidth to work without a fixed width, because the
        /// base getter throws NotSupportedException.
        /// </summary>
        public virtual int DefaultWindowWidth
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Link measurement resolves only font data, and other appearance properties stay unset in
        /// the measuring appearance.
        /// </summary>
        public static AppearancePropFlags LinkMeasurementAppearanceProperties
        {
            get { return AppearancePropFlags.FontData; }
        }

        /// <summary>
        /// Adjacent buttons get one pixel between them unless the resolved button style is Flat, in
        /// which case they touch.
        /// </summary>
        internal int InterButtonSpacing
        {
            get
            {
                return windowInfo.DesktopAlertPropertyCache.ButtonStyleResolved != UIElementButtonStyle.Flat ? 1 : 0;
            }
        }

        /// <summary>
        /// A constrainingWidth of 0 measures the text unconstrained, and any other value wraps it
        /// to that width. The text is parsed with auto-detection first and, if that yields nothing,
        /// as raw text. If both fail, the size is empty.
        /// </summary>
        public static Size GetLinkSize(string linkText, Control desktopAlertWindow, ref AppearanceData appearanceData, int constrainingWidth)
        {
            DefaultableBoolean constrained = constrainingWidth != 0 ? DefaultableBoolean.True : DefaultableBoolean.False;
            Exception error;
            ParsedFormattedTextValue parsedValue = ParsedFormattedTextValue.Parse(linkText, ParsedFormattedTextValue.ValueType.AutoDetect, out error);
            if (parsedValue == null)
            {
                parsedValue = ParsedFormattedTextValue.Parse(linkText, ParsedFormattedTextValue.ValueType.Raw, out error);
                if (parsedValue == null)
                    return Size.Empty;
            }

            return parsedValue.CalcSize(desktopAlertWindow, ref appearanceData, constrainingWidth, constrained);
        }

        public Size ImageAreaSize
        {
            get
            {
                Margins margins;
                return GetImageAreaSize(out margins);
            }
        }

        /// <summary>
        /// Returns an empty size with zero margins when no image size is resolved. Otherwise the
        /// size is the image plus the style margins plus the border padding. For example, a 32x32
        /// image with margins Width and Height of 10 and padding of 4 gives 46x46.
        /// </summary>
        public Size GetImageAreaSize(out Margins margins)
        {
            margins = new Margins(0, 0, 0, 0, false);
            Size imageSize = WindowInfo.DesktopAlertPropertyCache.ImageSizeResolved;
            if (imageSize.IsEmpty)
                return Size.Empty;

            margins = MainImageMargins;
            Margins padding = mainImageBorderPadding;
            return new Size(imageSize.Width + margins.Width + padding.Width, imageSize.Height + margins.Height + padding.Height);
        }

        public int FooterAreaHeight
        {
            get
            {
                Margins margins;
                Size linkSize;
                return GetFooterAreaHeight(out margins, out linkSize);
            }
        }

        /// <summary>
        /// Alert buttons and the footer link sit side by side, so the height is the taller of the
        /// two plus the footer margins.
        /// </summary>
        public int GetFooterAreaHeight(out Margins margins, out Size linkSize)
        {
            UltraDesktopAlertWindowInfo info = WindowInfo;
            UltraDesktopAlertWindow window = info.UltraDesktopAlertWindow;
            UltraDesktopAlert desktopAlert = info.DesktopAlert;

            AppearanceData appearance = default(AppearanceData);
            AppearancePropFlags flags = LinkMeasurementAppearanceProperties;
            desktopAlert.AppearanceManager.ResolveFormattedTextAppearance(DesktopAlertLinkType.Footer, ref appearance, ref flags, FormattedTextUIState.Normal, true, true, true);

            margins = FooterAreaMargins;
            linkSize = Size.Empty;

            // This is the width inside both side borders and the footer margins, shared by the
            // buttons and the link.
            int availableWidth = WindowWidth - margins.Width - BorderWidth * 2;
            int buttonCount = info.VisibleAlertButtons.Count;
            string footerText = WindowInfo.FooterText;

            // With no footer text and no buttons, the footer takes no space and reports zero
            // margins.
            if (string.IsNullOrEmpty(footerText) && buttonCount == 0)
            {
                linkSize = Size.Empty;
                margins = new Margins(0, 0, 0, 0, false);
                return 0;
            }

            Size buttonAreaSize = AlertButtonAreaSize;
            // When the buttons use the whole width, the link is not measured and adds no height.
            // Otherwise the link wraps in whatever width the buttons leave.
            bool buttonsFillWidth = buttonAreaSize.Width >= availableWidth;
            if (!buttonsFillWidth && !string.IsNullOrEmpty(footerText))
                linkSize = GetLinkSize(footerText, window, ref appearance, availableWidth - buttonAreaSize.Width);

            // For example, buttons 20 high, a link 15 high and margins.Height of 11 give 31.
            return Math.Max(buttonAreaSize.Height, linkSize.Height) + margins.Height;
        }

        /// <summary>
        /// The image size is first adjusted for touch mode. Padding and the button borders as drawn
        /// in the MouseOver state are then added on each side.
        /// </summary>
        public Size ButtonSize
        {
            get
            {
                UltraDesktopAlertWindowInfo info = WindowInfo;
                UltraDesktopAlert desktopAlert = info.DesktopAlert;
                Size size = desktopAlert.AdjustForTouchMode(info.DesktopAlertPropertyCache.ButtonImageSizeResolved, info);
                Size padding = ButtonImagePadding;
                UIElementBorderWidths borders = DrawUtility.CalculateButtonBorderWidths(desktopAlert.ButtonStyleResolved, UIElementButtonState.MouseOver);
                size.Width += padding.Width + borders.Left + borders.Right;
                size.Height += padding.Height + borders.Top + borders.Bottom;
                return size;
            }
        }

        /// <summary>
        /// Counts the visible close, drop-down and pin buttons (0 to 3) and lays them in a row. For
        /// example, 3 buttons 16 wide with spacing 1 give 16*3 + 1*2 = 50. With no buttons the
        /// width is zero, but the height still equals one button's height.
        /// </summary>
        public Size ButtonBoxAreaSize
        {
            get
            {
                Size buttonSize = ButtonSize;
                Size areaSize = Size.Empty;
                UltraDesktopAlertWindowInfo info = WindowInfo;
                UltraDesktopAlert desktopAlert = info.DesktopAlert;

                int count = 0;
                if (desktopAlert.CloseButtonVisibleResolved)
                    count++;
                if (desktopAlert.DropDownButtonVisibleResolved)
                    count++;
                if (info.PinButtonVisible)
                    count++;

                areaSize.Width = buttonSize.Width * count;
                if (count > 1)
                    areaSize.Width += InterButtonSpacing * (count - 1);
                areaSize.Height = buttonSize.Height;
                return areaSize;
            }
        }

        public Size AlertButtonAreaSize
        {
            get
            {
                Size buttonSize = ButtonSize;
                int buttonCount = WindowInfo.VisibleAlertButtons.Count;
                int spacing = InterButtonSpacing;

                // Spacing for every alert button is reserved before fitting buttons into the
                // footer width.
                int availableWidth = WindowWidth - FooterAreaMargins.Width - BorderWidth * 2 - spacing * buttonCount;
                // Rounds down to a whole number of buttons. For example, 300 available with
                // 22-wide buttons gives 13*22 = 286.
                availableWidth = availableWidth / buttonSize.Width * buttonSize.Width;

                // Each button counts with one spacing. For example, 3 buttons 22 wide with spacing
                // 1 want 69, capped by the rounded width.
                int width = Math.Min(availableWidth, (buttonSize.Width + spacing) * buttonCount);
                return new Size(width, buttonSize.Height);
            }
        }

        public Size TextAreaSize
        {
            get
            {
                Margins margins;
                return GetTextAreaSize(out margins);
            }
        }

        public Size GetTextAreaSize(out Margins margins)
        {
            return GetTextAreaSize(WindowWidth, out margins);
        }

        /// <summary>
        /// Empty text gives an empty size and zero margins. Otherwise, the width left after both
        /// borders, the image area and the text margins becomes the wrap width for the text link.
        /// </summary>
        public Size GetTextAreaSize(int availableWidth, out Margins margins)
        {
            UltraDesktopAlertWindowInfo info = WindowInfo;
            UltraDesktopAlertWindow window = info.UltraDesktopAlertWindow;
            UltraDesktopAlert desktopAlert = info.DesktopAlert;

            AppearanceData appearance = default(AppearanceData);
            AppearancePropFlags flags = LinkMeasurementAppearanceProperties;
            desktopAlert.AppearanceManager.ResolveFormattedTextAppearance(DesktopAlertLinkType.Text, ref appearance, ref flags, FormattedTextUIState.Normal, true, true, true);

            margins = new Margins(0, 0, 0, 0, false);
            string text = info.Text;
            if (string.IsNullOrEmpty(text))
                return Size.Empty;

            margins = TextAreaMargins;
            availableWidth -= BorderWidth * 2;
            availableWidth -= ImageAreaSize.Width;
            availableWidth -= margins.Width;

            Size linkSize = GetLinkSize(text, window, ref appearance, availableWidth);

            // Adds 4 pixels of height when the alert window's font has the name tested here. When
            // there is no window info or window, no height is added.
            Control alertWindow = windowInfo == null ? null : windowInfo.DesktopAlertWindow;
            int extraHeight = alertWindow != null && alertWindow.Font.Name.Equals("Microsoft Sans Serif") ? 4 : 0;

            // The returned size already includes the text margins.
            return new Size(linkSize.Width + margins.Width, linkSize.Height + margins.Height + extraHeight);
        }
    }
}
