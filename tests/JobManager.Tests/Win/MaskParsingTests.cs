/*
 * Checks how an input mask turns input into text in each MaskMode. Apply parses the mask for a
 * culture and applies it with '_' as the prompt character and a space as the padding character, so
 * unfilled positions show as '_', or as spaces in the padding mode. The second test shows that
 * date, time and number masks take their separators from the culture.
 */
using System.Globalization;
using Infragistics.Win.UltraWinMaskedEdit;
using Xunit;

namespace JobManager.Tests.Win
{
    // The masked edit's parsing of an input mask, through ParsedMask.
    public class MaskParsingTests
    {
        private static string Apply(string mask, CultureInfo culture, string input, MaskMode mode)
        {
            return new ParsedMask(mask, culture).ApplyMask(input, mode, '_', ' ');
        }

        [Fact]
        public void AMaskPutsTheInputIntoItsPositionsAndGivesTheTextInEachMode()
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            const string phone = "(###) ###-####";

            Assert.Equal("(___) ___-____", Apply(phone, inv, "", MaskMode.IncludeBoth));

            int matched;
            // Raw mode drops the literals, leaving ten digits. The matched count is 10, one for
            // each digit position the input filled.
            Assert.Equal("5551234567", new ParsedMask(phone, inv).ApplyMask("(555) 123-4567", MaskMode.Raw, '_', ' ', out matched));
            Assert.Equal(10, matched);
            Assert.Equal("(555) 123-4567", Apply(phone, inv, "(555) 123-4567", MaskMode.IncludeLiterals));

            // Input without the literals fills the positions in order; a character that fits no position is passed over.
            Assert.Equal("(555) 123-4___", Apply(phone, inv, "555x1234", MaskMode.IncludeBoth));
            // Without literals, only the prompts for the three unfilled positions remain after the
            // seven digits.
            Assert.Equal("5551234___", Apply(phone, inv, "5551234", MaskMode.IncludePromptChars));
            // Padding mode writes spaces where IncludeBoth would write prompts.
            Assert.Equal("(555) 123-4   ", Apply(phone, inv, "5551234", MaskMode.IncludeLiteralsWithPadding));

            // '>' and '<' turn what follows to upper and lower case; '?' takes letters only.
            Assert.Equal("ABC-def", Apply(">???-<???", inv, "abC-DeF", MaskMode.IncludeLiterals));
            // Digits fit no '?' position, so every position stays a prompt.
            Assert.Equal("___-___", Apply(">???-<???", inv, "123-456", MaskMode.IncludeBoth));
        }

        [Fact]
        public void DateTimeAndNumberMasksTakeTheCulturesSeparators()
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            CultureInfo de = new CultureInfo("de-DE");

            Assert.Equal("__/__/____", Apply("{date}", inv, "", MaskMode.IncludeBoth));
            // Single-digit day and month parts are padded with a leading zero, and Raw keeps only
            // the eight digits.
            Assert.Equal("01/05/2026", Apply("{date}", inv, "1/5/2026", MaskMode.IncludeLiterals));
            Assert.Equal("01052026", Apply("{date}", inv, "1/5/2026", MaskMode.Raw));
            // Under de-DE the date separator is a dot instead of a slash.
            Assert.Equal("__.__.____", Apply("{date}", de, "", MaskMode.IncludeBoth));
            Assert.Equal("25.12.2026", Apply("{date}", de, "25.12.2026", MaskMode.IncludeLiterals));
            Assert.Equal("09:05", Apply("{time}", inv, "9:05", MaskMode.IncludeLiterals));

            Assert.Equal("-1.25", Apply("-nnn.nn", inv, "-1.25", MaskMode.IncludeLiterals));
            // Raw drops both the sign and the decimal point, leaving 125.
            Assert.Equal("125", Apply("-nnn.nn", inv, "-1.25", MaskMode.Raw));
            Assert.Equal("12,345", Apply("nn,nnn", inv, "12345", MaskMode.IncludeLiterals));
            // The mask's ',' is written as ',' under the invariant culture and as '.' under de-DE,
            // its group separator.
            Assert.Equal("12.345", Apply("nn,nnn", de, "12345", MaskMode.IncludeLiterals));
            // {double:4.2} gives four integer positions and two fractional positions.
            Assert.Equal("____.__", Apply("{double:4.2}", inv, "", MaskMode.IncludeBoth));
        }
    }
}
