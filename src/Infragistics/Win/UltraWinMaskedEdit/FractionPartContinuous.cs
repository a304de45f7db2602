/*
 * Changes fraction editing to calculator style: a typed digit enters at the right and pushes
 * earlier digits left. The leftmost fraction digit is passed into the preceding NumberSection, and
 * deleting reverses this by pulling that section's last char back in. Empty chars read as '0' in
 * GetText and GetFractionValue, and padding fills them with zeros. Fullness, insertion checks and
 * validation also consult the NumberSection when one precedes this section.
 */
using System;
using System.Text;

namespace Infragistics.Win.UltraWinMaskedEdit
{
    public sealed class FractionPartContinuous : FractionPart
    {
        internal FractionPartContinuous(int digits)
            : base(digits)
        {
        }

        internal override bool ContinuousEditing
        {
            get
            {
                return true;
            }
        }

        internal override bool CanInsertCharAt(int pos, char c)
        {
            // pos may equal the char count, meaning after the last digit, and the last char's
            // match rule is then used.
            if (pos < 0 ||
                pos > DisplayChars.Count) return false;

            DisplayCharBase currentDisplayChar = SafeDisplayCharAt(pos);
            DisplayCharBase displayChar = currentDisplayChar == null ? LastDisplayChar : currentDisplayChar;

            if (!displayChar.MatchChar(c)) return false;

            NumberSection numberSection = NumberSection;
            // When this section is full, its first digit must move on, so with a number section
            // present insertion depends on that section accepting the digit at its last position.
            if (IsInputFull() &&
                numberSection != null &&
                !numberSection.CanInsertCharAt(numberSection.LastDisplayChar.Index, FirstDisplayChar.Char))
                return false;

            return true;
        }

        internal override bool InsertCharAt(int pos, char c)
        {
            if (c == '\0') return false;

            NumberSection numberSection = NumberSection;

            if (CanInsertCharAt(pos, c))
            {
                // If the first char is empty, digits just shift; otherwise it goes to the number
                // section and nothing changes if that is refused. Example: fraction "12", typing
                // '4' after the end clamps pos to 1, hands '1' to the number section, and the
                // fraction becomes "24".
                char insertedChar = FirstDisplayChar.Char;
                if (pos >= DisplayChars.Count) pos = DisplayChars.Count - 1;

                if (DisplayCharBase.IsCharEmpty(insertedChar) ||
                    (numberSection != null && numberSection.InsertCharAt(numberSection.LastDisplayChar.Index, insertedChar)))
                {
                    for (int i = 1; i <= pos; i++)
                    {
                        DisplayChars[i - 1].Char = DisplayChars[i].Char;
                    }
                    DisplayChars[pos].Char = c;

                    return true;
                }
            }

            return false;
        }

        internal override bool DeleteCharsAndShift(int pos, int count)
        {
            // Each delete acts at the same pos and pulls one more char in from the left; an
            // invalid pos stops at once with false.
            for (int i = 0; i < count; i++)
            {
                if (!DeleteCharHelper(pos)) return false;
            }

            return true;
        }

        /// <summary>
        /// Reverses one insertion: chars before pos move one place right over the char at pos. Slot
        /// 0 takes the number section's last char when it matches and that section deletes it, and
        /// otherwise becomes empty. Example: fraction "24" with number "31", deleting pos 1, gives
        /// fraction "12" and number "3".
        /// </summary>
        private bool DeleteCharHelper(int pos)
        {
            int displayCharsCount = DisplayChars.Count;
            if (pos < 0 ||
                pos >= displayCharsCount) return false;

            NumberSection numberSection = NumberSection;

            // shift left all the chars until the pos
            for (int i = pos; i > 0; i--)
            {
                DisplayChars[i].Char = DisplayChars[i - 1].Char;
            }

            // get the last char in the number section
            DisplayCharBase displayCharEOT = (numberSection == null) ? null : numberSection.LastDisplayChar;
            char charToSet = (numberSection == null) ? '\0' : displayCharEOT.Char;

            // if the char is not empty
            if (charToSet != '\0')
            {
                // if the char to set in the right part doesn't match the char in the left part or
                // the numberSection delete fails, set the char to empty
                if (!DisplayChars[0].MatchChar(charToSet) ||
                    !numberSection.DeleteCharAndShift(displayCharEOT.Index))
                {
                    charToSet = '\0';
                }
            }

            // set the empty or the new char
            DisplayChars[0].Char = charToSet;

            return true;
        }

        internal override string GetText(MaskMode maskMode)
        {
            DisplayCharsCollection displayChars = DisplayChars;
            int displayCharsCount = displayChars.Count;
            StringBuilder text = new StringBuilder(displayCharsCount);
            for (int i = 0; i < displayCharsCount; i++)
            {
                char currentChar = displayChars[i].Char;

                // Empty chars are reported as '0' for every mask mode, so the text always has one
                // char per digit.
                text.Append(DisplayCharBase.IsCharEmpty(currentChar) ? '0' : currentChar);
            }

            return text.ToString();
        }

        internal override bool IsInputFull()
        {
            // Full only when this section's own check passes and the number section, if any, is
            // full too.
            if (base.IsInputFull())
            {
                NumberSection numberSection = NumberSection;
                if (numberSection == null || numberSection.IsInputFull())
                    return true;
            }

            return false;
        }

        internal override void EraseChars(int startIndex, int endIndex)
        {
            if (startIndex > endIndex)
            {
                int t = startIndex;
                startIndex = endIndex;
                endIndex = t;
            }

            // A range is erased as a delete of its length, so the number section's digits move
            // back in.
            DeleteCharsAndShift(startIndex, 1 + endIndex - startIndex);
        }

        public override bool ValidateSection(bool contentModificationsAllowed)
        {
            if (contentModificationsAllowed)
            {
                // Every empty char is filled with zero, forced, whenever this section or the
                // number section holds input; with both empty nothing changes.
                if (!IsEmpty)
                    PadWithZeroHelper(true);

                NumberSection numberSection = NumberSection;

                if (numberSection != null && !numberSection.IsEmpty)
                    PadWithZeroHelper(true);
            }

            return true;
        }

        internal override void PadWithZero()
        {
            PadWithZeroHelper(false);
        }

        private void PadWithZeroHelper(bool force)
        {
            int displayCharsCount = DisplayChars.Count;
            for (int i = (displayCharsCount - 1); i >= 0; i--)
            {
                DisplayCharBase displayChar = DisplayChars[i];
                if (displayChar.IsEmpty)
                {
                    // Without force, an empty last char stops padding at once; otherwise every
                    // empty char, not only trailing ones, becomes '0'.
                    if (i == displayCharsCount - 1 && !force)
                        break;

                    displayChar.Char = '0';
                }
            }
        }

        /// <summary>
        /// Returns the orientation of the section: i.e. characters are added from 
        /// left-to-right or right-to-left
        /// </summary>
        public override Orientation Orientation
        {
            get { return Orientation.RightToLeft; }
        }

        internal override SectionBase InternalClone(SectionsCollection sections)
        {
            // Clones as the continuous type so the copy keeps this editing behaviour.
            FractionPart fs = new FractionPartContinuous(this.NumberOfDigits);

            InternalCopy(fs);

            fs.InitSectionsCollection(sections);

            return fs;
        }
    }
}
