using System;


namespace Infragistics.Win.UltraWinMaskedEdit
{
    /// <summary>
    /// Class representing a mask which has been parsed.
    /// </summary>
    public class ParsedMask
    {
        private String		mask;
        private IFormatProvider formatProvider;

        /// <summary>
        /// Initializes an instance of the <see cref="ParsedMask"/> class.
        /// </summary>
        /// <param name="mask">The mask to parse.</param>
        public ParsedMask(String mask)
        {
            this.mask = mask;
        }

        /// <summary>
        /// Initializes an instance of the <see cref="ParsedMask"/> class.
        /// </summary>
        /// <param name="mask">The mask to parse.</param>
        /// <param name="formatProvider">The FormatProvider describing foreign language mask definition.</param>
        public ParsedMask(String mask, IFormatProvider formatProvider)
        {
            this.mask = mask;
            this.formatProvider = formatProvider;
        }

        /// <summary>
        /// The mask.
        /// </summary>
        public String Mask { get { return this.mask; } }

        /// <summary>
        /// Returns a string with the mask applied.
        /// </summary>
        /// <param name="str">The input data to apply the mask to. If the mask contains numbers,
        /// currency values, date/time elements etc. the input must exactly match that.</param>
        /// <param name="maskMode">The representation for the output string.</param>
        /// <param name="promptChar">The promptChar to use.</param>
        /// <param name="padChar">The char used to indicate characters which matched the mask.</param>
        public String ApplyMask(String str, MaskMode maskMode, char promptChar, char padChar)
        {
            int numberOfCharsMatched;
            return ApplyMask(str, maskMode, promptChar, padChar, out numberOfCharsMatched);
        }

        /// <summary>
        /// Returns a string with the mask applied.
        /// </summary>
        /// <param name="str">The input data to apply the mask to. If the mask contains numbers,
        /// currency values, date/time elements etc. the input must exactly match that.</param>
        /// <param name="maskMode">The representation for the output string.</param>
        /// <param name="promptChar">The promptChar to use.</param>
        /// <param name="padChar">The char used to indicate characters which matched the mask.</param>
        /// <param name="numberOfCharsMatched">On exit contains the number of characters in the input whose types matched
        /// corresponding types in the mask. In other words, the number of characters the mask 'accepted'</param>
        public String ApplyMask(String str, MaskMode maskMode, char promptChar, char padChar, out int numberOfCharsMatched)
        {
            // A throwaway editor and owner are built on every call; the parsed sections still come
            // from that editor's cache when the mask was seen before.
            MaskInfo maskInfo = new MaskInfo(new EditorWithMask(), new MaskEmbeddableOwner(mask, formatProvider), null);

            // The text is set with the caller's prompt and pad characters, and the same characters
            // are used to read it back in the requested mode.
            numberOfCharsMatched = EditorWithMask.SetText(maskInfo.Sections, str, promptChar, padChar);

            return EditorWithMask.GetText(maskInfo.Sections, maskMode, promptChar, padChar);

        }
    }
}
