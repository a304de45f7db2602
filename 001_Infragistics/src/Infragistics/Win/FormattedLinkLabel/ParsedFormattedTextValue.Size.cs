namespace Infragistics.Win.FormattedLinkLabel
{
    using System;
    using System.Drawing;

    /// <summary>
    /// The size the value's text takes in a font.
    /// </summary>
    public partial class ParsedFormattedTextValue
    {
        /// <summary>
        /// The size of the value's text in the appearance's font over <paramref name="baseFont"/>, wrapped at
        /// <paramref name="maxWidth"/> when it is positive and <paramref name="wrapText"/> is not False.
        /// </summary>
        public Size CalcSize(Graphics graphics, Font baseFont, ref AppearanceData appearance, int maxWidth, DefaultableBoolean wrapText, GdiDrawStringFlags drawStringFlags)
        {
            string text = this.GetText(false);

            if (null == graphics || null == baseFont)
                return Size.Empty;

            Font font = appearance.CreateFont(baseFont) ?? baseFont;

            try
            {
                using (StringFormat format = new StringFormat())
                {
                    bool wrap = maxWidth > 0 && wrapText != DefaultableBoolean.False;

                    if (!wrap)
                        format.FormatFlags |= StringFormatFlags.NoWrap;

                    SizeF size = DrawUtility.MeasureString(graphics, string.IsNullOrEmpty(text) ? " " : text, font, wrap ? maxWidth : int.MaxValue, format, drawStringFlags);

                    return new Size((int)Math.Ceiling(string.IsNullOrEmpty(text) ? 0 : size.Width), (int)Math.Ceiling(size.Height));
                }
            }
            finally
            {
                if (font != baseFont)
                    font.Dispose();
            }
        }
    }
}
