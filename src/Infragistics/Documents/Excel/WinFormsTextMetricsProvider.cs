/*
 * Measures text extents, default row heights and underline allowances for worksheet cell formats
 * using Windows Forms and GDI+. Fonts are built from each format's resolved font settings and
 * cached for the provider's lifetime. A single 1x1 bitmap and its Graphics act as the measuring
 * surface for every call. Row and underline heights first read native text metrics through a
 * device context and fall back to managed FontFamily metrics when that throws. Text measurement
 * uses TextRenderer and switches to MeasureCharacterRanges on ArgumentException. Dispose frees the
 * surface and every cached font, so no measurement may follow it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security;
using System.Windows.Forms;

namespace Infragistics.Documents.Excel
{
    internal class WinFormsTextMetricsProvider : TextMetricsProviderBase
    {
        /// <summary>
        /// Fonts here are owned by the provider and disposed in Dispose, so callers of GetFont must
        /// not dispose what they receive.
        /// </summary>
        private readonly Dictionary<WorksheetCellFormatData, Font> _cachedFonts;
        private readonly Graphics _graphics;
        private readonly Bitmap _tempBitmap;
        private readonly bool _isDisplayProvider;
        /// <summary>
        /// The scale is applied only when a font is first created for a format, so it is baked into
        /// each cached font.
        /// </summary>
        private float _fontSizeScaleFactor;

        /// <summary>
        /// Serves as the unbounded proposed size when none is given, and MeasureTextSafe also tests
        /// for it to decide whether to average single-character measurements.
        /// </summary>
        private static readonly Size MaxSize = new Size(int.MaxValue, int.MaxValue);
        /// <summary>
        /// The lower bound in points is applied only by the managed fallback path.
        /// </summary>
        private const int MinRowHeight = 7;

        /// <summary>
        /// isForDisplay is only stored and reported through IsDisplayProvider.
        /// </summary>
        public WinFormsTextMetricsProvider(Workbook workbook, bool isForDisplay = false, float fontScaleFactor = 1)
            : base(workbook)
        {
            _cachedFonts = new Dictionary<WorksheetCellFormatData, Font>();
            _isDisplayProvider = isForDisplay;
            _fontSizeScaleFactor = fontScaleFactor;
            _tempBitmap = new Bitmap(1, 1);
            _graphics = Graphics.FromImage(_tempBitmap);
        }

        public override void Dispose()
        {
            _graphics.Dispose();
            _tempBitmap.Dispose();
            foreach (Font font in _cachedFonts.Values)
            {
                font.Dispose();
            }
        }

        internal Font GetFont(WorksheetCellFormatData format)
        {
            Font result;
            if (!_cachedFonts.TryGetValue(format, out result))
            {
                // Resolved font heights are in twentieths of a point, so a height of 220 with
                // scale 1 gives an 11 point font.
                result = Utilities.CreateFont(format.FontNameResolved, format.FontHeightResolved / 20f * _fontSizeScaleFactor, format.FontBoldResolved, format.FontItalicResolved, format.FontStrikeoutResolved, format.FontUnderlineStyleResolved);
                _cachedFonts.Add(format, result);
            }
            return result;
        }

        [SecuritySafeCritical]
        public override double GetDefaultRowHeight(WorksheetCellFormatData format)
        {
            Font font = GetFont(format);
            var shouldAddUnderlineHeight = TextMetricsProviderBase.ShouldAddUnderlineHeight(format.FontUnderlineStyleResolved);

            double rowHeight;
            // The native GDI path is tried first; a security, missing-DLL or argument exception
            // makes the call repeat the measurement with managed metrics instead.
            try
            {
                rowHeight = GetMeasuredRowHeightUnsafe(font, shouldAddUnderlineHeight);
            }
            catch (System.Security.SecurityException)
            {
                rowHeight = GetMeasuredRowHeightSafe(font, shouldAddUnderlineHeight);
            }
            catch (DllNotFoundException)
            {
                rowHeight = GetMeasuredRowHeightSafe(font, shouldAddUnderlineHeight);
            }
            catch (ArgumentException)
            {
                rowHeight = GetMeasuredRowHeightSafe(font, shouldAddUnderlineHeight);
            }

            return rowHeight;
        }

        private double GetMeasuredRowHeightSafe(Font font, bool addUnderlineHeight)
        {
            FontFamily family = font.FontFamily;
            int num = family.GetEmHeight(font.Style);
            int num2 = family.GetLineSpacing(font.Style);
            float num3 = font.GetHeight(_graphics);
            // Scales the font's height by line spacing over em height: with a height of 15, line
            // spacing 2400 and em 2048, num4 is about 17.58. num5 is the mean of the two values,
            // about 16.29.
            double num4 = num3 * num2 / num;
            double num5 = (num3 + num4) / 2;

            if (addUnderlineHeight)
            {
                num5 += GetUnderlineHeightSafe(font);
            }

            return Math.Max(MinRowHeight, num5);
        }

        [SecurityCritical]
        private int GetMeasuredRowHeightUnsafe(Font font, bool addUnderlineHeight)
        {
            int heightDelta = 0;
            IntPtr ptr = IntPtr.Zero;
            IntPtr ptr2 = IntPtr.Zero;
            IntPtr hfont = IntPtr.Zero;
            NativeWindowMethods.TEXTMETRIC textmetric;
            try
            {
                // GetHdc locks the Graphics until ReleaseHdc. The finally block first restores the
                // previously selected object, then deletes the HFONT, then releases the DC, so
                // none of these leaks when a native call throws.
                ptr = _graphics.GetHdc();
                hfont = font.ToHfont();
                ptr2 = NativeWindowMethods.SelectObjectApi(ptr, hfont);
                NativeWindowMethods.GetTextMetricsApi(ptr, out textmetric);
                if (addUnderlineHeight)
                {
                    NativeWindowMethods.OUTLINETEXTMETRIC otm;
                    NativeWindowMethods.GetOutlineTextMetricsApi(ptr, out otm);
                    // Three times the underline thickness is reserved below the text.
                    heightDelta = 3 * otm.otmsUnderscoreSize;
                }
            }
            finally
            {
                if ((ptr2 != IntPtr.Zero) && (ptr != IntPtr.Zero))
                {
                    NativeWindowMethods.SelectObjectApi(ptr, ptr2);
                }
                if (hfont != IntPtr.Zero)
                {
                    NativeWindowMethods.DeleteObjectApi(hfont);
                }
                if (ptr != IntPtr.Zero)
                {
                    _graphics.ReleaseHdc();
                }
            }

            // External leading is at least 1 and is forced odd: 0 or 2 becomes 1, 4 becomes 3, and
            // 3 stays 3.
            int num3 = Math.Max(1, textmetric.tmExternalLeading);
            if ((num3 % 2) == 0)
            {
                num3--;
            }
            // Descent counts twice and is at least 2. With ascent 12, descent 3, external leading
            // 0 and internal leading 2, the result is 12 + 6 + 1 - 2 = 17.
            int num4 = (textmetric.tmAscent + (2 * Math.Max(2, textmetric.tmDescent))) + num3;
            num4 -= textmetric.tmInternalLeading;
            if (addUnderlineHeight)
            {
                num4 += heightDelta;
            }

            return num4;
        }

        public override double GetUnderlineHeight(WorksheetCellFormatData format)
        {
            Font font = GetFont(format);
            return GetUnderlineHeight(font);
        }

        private double GetUnderlineHeight(Font font)
        {
            // Any exception at all, not only the ones GetDefaultRowHeight catches, sends this call
            // to the managed estimate.
            try
            {
                var py = GetUnderlineHeightUnsafe(font);
                return py;
            }
            catch
            {
            }
            return this.GetUnderlineHeightSafe(font);
        }

        [SecurityCritical]
        private double GetUnderlineHeightUnsafe(Font font)
        {
            IntPtr ptr = IntPtr.Zero;
            IntPtr ptr2 = IntPtr.Zero;
            IntPtr hfont = IntPtr.Zero;
            int otmsUnderscoreSize;
            try
            {
                ptr = _graphics.GetHdc();
                hfont = font.ToHfont();
                ptr2 = NativeWindowMethods.SelectObjectApi(ptr, hfont);
                NativeWindowMethods.OUTLINETEXTMETRIC otm;
                NativeWindowMethods.GetOutlineTextMetricsApi(ptr, out otm);
                // Like the row-height path, this reserves three times the font's underline
                // thickness.
                otmsUnderscoreSize = 3 * otm.otmsUnderscoreSize;
            }
            finally
            {
                if ((ptr2 != IntPtr.Zero) && (ptr != IntPtr.Zero))
                {
                    NativeWindowMethods.SelectObjectApi(ptr, ptr2);
                }
                if (hfont != IntPtr.Zero)
                {
                    NativeWindowMethods.DeleteObjectApi(hfont);
                }
                if (ptr != IntPtr.Zero)
                {
                    _graphics.ReleaseHdc();
                }
            }
            return otmsUnderscoreSize;
        }

        private double GetUnderlineHeightSafe(Font font)
        {
            // Line spacing in design units is divided by 130. The font's pixel height is then
            // divided by that figure, kept at least 1, rounded half away from zero and tripled.
            // Spacing 2600 and height 18 give 0.9, which becomes 1 and then 3.
            double lineSpacing = font.FontFamily.GetLineSpacing(font.Style) / 130.0;
            return (3 * MathUtilities.MidpointRoundingAwayFromZero(Math.Max(1, (double)(font.Height / lineSpacing))));
        }

        public override bool IsDisplayProvider
        {
            get { return _isDisplayProvider; }
        }

        public override Size MeasureText(WorksheetCellFormatData format, string text, Size? proposedSize = null, bool scaleForDpi = true, bool forceSingleLine = false)
        {
            // WordBreak wraps the text within the proposed width, and NoPadding leaves out
            // TextRenderer's side padding.
            TextFormatFlags flags = TextFormatFlags.WordBreak | TextFormatFlags.NoPadding;
            if (forceSingleLine)
            {
                flags |= TextFormatFlags.SingleLine;
            }

            Font font = GetFont(format);
            Size result = MeasureTextCore(_graphics, text, font, flags, proposedSize);
            if (TextMetricsProviderBase.ShouldAddUnderlineHeight(format.FontUnderlineStyleResolved))
            {
                // The underline allowance is truncated to whole pixels and added before DPI
                // scaling, so the scaling acts on the full height.
                result.Height += (int)GetUnderlineHeight(font);
            }
            if (scaleForDpi)
            {
                ScaleForDpi(ref result);
            }

            return result;
        }

        private static Size MeasureTextCore(Graphics graphics, string text, Font font, TextFormatFlags flags, Size? proposedSize = null)
        {
            // A null proposed size means the text may grow without bound.
            Size proposed = proposedSize ?? MaxSize;
            Size rounded = new Size((int)MathUtilities.MidpointRoundingAwayFromZero(proposed.Width), (int)MathUtilities.MidpointRoundingAwayFromZero(proposed.Height));
            try
            {
                var size = TextRenderer.MeasureText(graphics, text, font, rounded, flags);

                // When the text comes out wider than allowed, the measurement is repeated once
                // with TextBoxControl. The flag is then set, so the recursion stops after that
                // retry and its result is returned even if it is still too wide.
                if ((size.Width > proposed.Width) && (flags & TextFormatFlags.TextBoxControl) == 0)
                    return MeasureTextCore(graphics, text, font, flags | TextFormatFlags.TextBoxControl, proposedSize);

                return new Size(size.Width, size.Height);
            }
            catch (ArgumentException)
            {
                // We walked into a WinForms bug where it sometimes throws an ArgumentException
                // if the DC height exceeds 1<<23. Use Graphics.MeasureCharacterRange
                // as a routine for making measurements, and avoid ever calling MeasureText with a height that large
                return MeasureTextSafe(graphics, text, font, proposed, flags, true);
            }
        }

        private static Size MeasureTextSafe(Graphics graphics, string text, Font font, Size proposedSize, TextFormatFlags flags, bool averageSingleCharacterMeasurements)
        {
            if (text.Length == 0)
            {
                // We want to base the height on the font the empty string would be drawn in
                // but we don't want to include horizontal/vertical padding.
                Size bounds = MeasureTextSafe(graphics, "0", font, proposedSize, flags, false);
                return new Size(0, bounds.Height);
            }
            if (averageSingleCharacterMeasurements && text.Length == 1 && proposedSize == MaxSize)
            {
                // Clearly this is expected to be measured by itself and therefore is going to be inaccurate
                // as we incrementally measure text. Instead, we'll repeat the character 10 times and
                // measure that. This could also fail the same way, but at least it won't fail for reasons
                // of expediency (it takes 2^31 iterations of the string to get huge enough).
                Size bounds = MeasureTextSafe(graphics, new string(text[0], 10), font, proposedSize, flags, false);
                // Integer division drops the remainder: ten copies measuring 73 wide report 7.
                return new Size(bounds.Width / 10, bounds.Height);
            }

            // In single-line mode, line breaks are removed rather than measured, so "a\r\nb" is
            // measured as "ab".
            if ((flags & TextFormatFlags.SingleLine) != 0)
            {
                text = text.Replace("\r", string.Empty);
                text = text.Replace("\n", string.Empty);
            }

            var format = new StringFormat();
            // One range spans the whole text, so the call yields exactly one region, and its
            // bounds are the text's extent.
            format.SetMeasurableCharacterRanges(new[] { new CharacterRange(0, text.Length) });
            var size = new SizeF(proposedSize.Width, proposedSize.Height);
            var regions = graphics.MeasureCharacterRanges(text, font, new RectangleF(PointF.Empty, size), format);

            try
            {
                RectangleF bounds = regions[0].GetBounds(graphics);
                // One is added to each edge before truncating, so a right edge of 40.3 becomes a
                // width of 41.
                return new Size((int)(bounds.Right + 1), (int)(bounds.Bottom + 1));
            }
            finally
            {
                // Each Region wraps a GDI+ handle and is disposed even if GetBounds throws.
                for (int i = 0; i < regions.Length; i++)
                {
                    regions[i].Dispose();
                }
            }
        }
    }
}
