/*
 * Keeps the digits after the decimal separator of a masked number, one digit display char per
 * digit, built by the constructor. The value range runs from 0 to 1 minus one step, so two digits
 * give 0.99. Typing fills left to right and pushes later digits right, and deleting pulls them
 * left and leaves empty chars at the end. GetFractionValue reads the chars as a number below one,
 * and SetFractionValue writes one back through SetText. Spin uses both to step by DeltaValue
 * within MinValue and MaxValue, wrapping when the editor allows it.
 */
using System;
using System.Text;

namespace Infragistics.Win.UltraWinMaskedEdit
{
    public class FractionPart : EditSectionBase
    {
        /// <summary>
        /// Bounds used by CanSpin and Spin. The constructor sets 0 and 1 - 10^-digits, so three
        /// digits give 0.999, and the setters do no checks.
        /// </summary>
        private double minValue;
        private double maxValue;
        private int digits = 2;

        internal FractionPart(int digits)
        {
            this.digits = digits;

            minValue = 0;
            // The largest value the digits can show: two digits give 1 - 0.01 = 0.99.
            maxValue = 1 - System.Math.Pow(10, -digits);
            CreateDisplayChars();
        }

        internal int NumberOfDigits
        {
            get
            {
                return digits;
            }
        }

        internal double MinValue
        {
            get
            {
                return minValue;
            }
            set
            {
                minValue = value;
            }
        }

        internal double MaxValue
        {
            get
            {
                return maxValue;
            }
            set
            {
                maxValue = value;
            }
        }

        /// <summary>
        /// Value of one unit in the last digit and the step used by spinning: 0.01 for two digits.
        /// </summary>
        internal double DeltaValue
        {
            get
            {
                double deltaValue = System.Math.Pow(10, -digits);
                return deltaValue;
            }
        }

        /// <summary>
        /// When true, GetFractionValue reads empty chars as '0' instead of skipping them; this
        /// class keeps it false.
        /// </summary>
        internal virtual bool ContinuousEditing
        {
            get
            {
                return false;
            }
        }

        internal override bool CanInsertCharAt(int pos, char c)
        {
            if (pos < 0 ||
                pos >= DisplayChars.Count) return false;

            DisplayCharBase currentDisplayChar = DisplayChars[pos];

            if (currentDisplayChar == null) return false;

            if (!currentDisplayChar.IsEditable) return false;

            if (!currentDisplayChar.MatchChar(c)) return false;

            // Inserting pushes every later char one place right and drops the last one, so
            // insertion is only allowed when that last char is empty or a '0' whose loss leaves
            // the value unchanged.
            char lastChar = LastDisplayChar.Char;

            if (!DisplayCharBase.IsCharEmpty(lastChar) && ('0' != lastChar)) return false;

            return true;
        }

        internal override bool InsertCharAt(int pos, char c)
        {
            if (c == '\0') return false;

            if (CanInsertCharAt(pos, c))
            {
                int displayCharsCount = DisplayChars.Count;

                // Walks from the end toward pos so each char is copied before it is overwritten,
                // and the old last char is discarded. Example: "5_" with '3' inserted at 0 becomes
                // "35".
                for (int i = displayCharsCount - 1; i > pos; i--)
                {
                    DisplayChars[i].Char = DisplayChars[i - 1].Char;
                }
                DisplayChars[pos].Char = c;

                return true;
            }
            else return false;
        }

        internal override bool DeleteCharAndShift(int pos)
        {
            return DeleteCharsAndShift(pos, 1);
        }

        internal override bool DeleteCharsAndShift(int pos, int count)
        {
            int displayCharsCount = DisplayChars.Count;

            if (pos < 0 ||
                pos >= displayCharsCount) return false;

            // Each char from pos takes the char count places to its right, or becomes empty past
            // the end; deleting one char at 0 from "123" gives "23_".
            for (int i = pos; i < displayCharsCount; i++)
            {
                char charToSet = '\0';
                if (count + i < displayCharsCount)
                    charToSet = DisplayChars[count + i].Char;

                DisplayChars[i].Char = charToSet;
            }

            for (int i = 0; i < count; i++)
            {
                DisplayChars[displayCharsCount - i - 1].Char = '\0';
            }

            return true;
        }

        public override void SetText(string text)
        {
            // Feeds the text's chars in order into editable chars only, and once the text runs out
            // the rest become empty, so "7" on two digits gives "7_".
            int index = 0;
            int count = DisplayChars.Count;
            for (int i = 0; i < count; i++)
            {
                DisplayCharBase displayChar = DisplayChars[i];
                if (displayChar.IsEditable)
                {
                    char newChar = '\0';
                    if (index >= 0 && index < text.Length)
                        newChar = text[index++];
                    displayChar.Char = newChar;
                }
            }
        }

        internal override bool IsInputFull()
        {
            if (base.IsInputFull()) return true;
            // Beyond the base check, the section counts as full once its last char holds a nonzero
            // digit, the same condition that makes CanInsertCharAt refuse.
            char lastChar = LastDisplayChar.Char;
            if (DisplayCharBase.IsCharEmpty(lastChar) ||
                ('0' == lastChar)) return false;

            return true;
        }

        internal override void EraseChars(int startIndex, int endIndex)
        {
            if (startIndex > endIndex)
            {
                int t = startIndex;
                startIndex = endIndex;
                endIndex = t;
            }

            // The range is inclusive at both ends and is erased by shifting left by its size,
            // touching only editable chars: erasing 0..1 of "123" gives "3__".
            int count = 1 + endIndex - startIndex;

            for (int i = startIndex; i < DisplayChars.Count; i++)
            {
                if (i >= DisplayChars.Count) continue;
                char charToSet = '\0';
                if (i + count < DisplayChars.Count)
                    charToSet = DisplayChars[i + count].Char;
                if (DisplayChars[i].IsEditable)
                    DisplayChars[i].Char = charToSet;
            }
        }

        /// <summary>
        /// The decimal separator for the mask's format provider, which Spin uses to build a
        /// parsable "0.xx" string.
        /// </summary>
        private char NumberDecimalSeparator
        {
            get
            {
                return EditorWithMask.GetCultureChar('.', this.MaskInfo.FormatProvider, false);
            }
        }

        /// <summary>
        /// Builds "0", the separator, the digit chars and a trailing '0' into one string and parses
        /// it with the mask's format provider. Non-digit chars are skipped, and empty ones are
        /// skipped or read as '0' according to ContinuousEditing. Example: "2_" gives "0.20", which
        /// is 0.2. A parse failure propagates, and CanSpin catches it.
        /// </summary>
        internal double GetFractionValue()
        {
            string prefix = "0";

            // add '0' to the beginning so we have 0.xxxxx. This will make sure we always have at least 0.0
            StringBuilder fractionStr = new StringBuilder(prefix + this.DecimalSeperatorChar.ToString(), 5 + DisplayChars.Count);

            int displayCharsCount = DisplayChars.Count;
            for (int i = 0; i < displayCharsCount; i++)
            {
                char c = DisplayChars[i].Char;

                if (c == '\0' && ContinuousEditing) c = '0';

                if (c != '\0')
                {
                    bool digit = char.IsDigit(c);
                    if (digit) fractionStr.Append(c);
                }
            }

            fractionStr.Append('0');

            double value = double.Parse(fractionStr.ToString(), MaskInfo?.FormatProvider);
            return value;
        }

        /// <summary>
        /// Fraction digits are never moved between positions through these calls: all four shift
        /// methods and DeleteCharWithNoShift report false.
        /// </summary>
        internal override bool CanShiftRight(int from, int positionsToShift)
        {
            return false;
        }

        internal override bool CanShiftLeft(int from, int positionsToShift)
        {
            return false;
        }

        internal override bool ShiftLeft(int from, int positionsToShift)
        {
            return false;
        }

        internal override bool ShiftRight(int from, int positionsToShift)
        {
            return false;
        }

        internal override bool DeleteCharWithNoShift(int pos)
        {
            return false;
        }

        public override bool ValidateSection(bool contentModificationsAllowed)
        {
            if (contentModificationsAllowed)
            {
                int displayCharsCount = DisplayChars.Count;
                for (int i = 0; i < displayCharsCount; i++)
                {
                    DisplayCharBase currentDisplayChar = DisplayChars[i];
                    // An empty char before the last filled one is a hole. It is deleted, the rest
                    // shift left, and i steps back to recheck the same index, so "_5" becomes
                    // "5_". The loop stops at the first empty char at or after the last filled
                    // one, or at once when nothing is filled.
                    if (currentDisplayChar.IsEmpty)
                    {
                        DisplayCharBase displayChar = LastFilledChar;
                        if (displayChar == null || currentDisplayChar.Index >= displayChar.Index)
                        {
                            break;
                        }
                        else
                        {
                            DeleteCharAndShift(i);
                            i--;
                        }
                    }
                }
            } // end if(contentModificationsAllowed)

            return true;
        }

        // pads the trailing empty chars of this section with '0', stopping at the
        // last filled char.
        internal virtual void PadWithZero()
        {
            int displayCharsCount = DisplayChars.Count;
            for (int i = displayCharsCount - 1; i >= 0; i--)
            {
                DisplayCharBase displayChar = DisplayChars[i];
                if (displayChar != null)
                {
                    if (!displayChar.IsEmpty) break;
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
            get { return Orientation.LeftToRight; }
        }

        /// <summary>
        /// Strips pad and prompt chars through NumberSection's static helper and rejects any
        /// non-digit. It then cuts the string to the section's length, so "1234" for two digits
        /// becomes "12".
        /// </summary>
        public override bool ValidateString(ref string str)
        {
            str = NumberSection.StripOutPadPromptCharacters(str, this);

            for (int i = 0; i < str.Length; i++)
            {
                if (!char.IsDigit(str, i))
                    return false;
            }

            // Truncate any extra zeros, if any.
            if (str.Length > DisplayChars.Count)
                str = str.Substring(0, DisplayChars.Count);

            return true;
        }

        /// <summary>
        /// Replaces the chars with one DigitChar per digit, each created with this section as
        /// owner; InternalClone relies on the constructor calling this.
        /// </summary>
        private void CreateDisplayChars()
        {
            DisplayChars.Clear();
            for (int i = 0; i < digits; i++)
            {
                DigitChar currentDigit = new DigitChar(this);
                DisplayChars.Add(currentDigit);
            }
        }

        internal override bool SupportsSpinning
        {
            get
            {
                return true;
            }
        }

        internal override bool CanSpin(bool up)
        {
            // With empty text, spinning up can always start, since Spin then sets MinValue; with
            // wrapping, spinning down can start too.
            string currText = GetText(MaskMode.Raw);

            // Note: if allowed, the SpinWrapping can work on empty texts, so we don't need to do the checks below.
            if (up || MaskInfo.MaskEditor.SpinWrappingAllowed)
            {
                if (currText == null || currText.Length == 0)
                    return true;
            }

            double value;
            try
            {
                value = GetFractionValue();
            }
            catch (System.Exception)
            {
                return false;
            }

            // Note: if allowed, the SpinWrapping can work on out of bounds values, so we don't need to do the checks below.
            if (MaskInfo.MaskEditor.SpinWrappingAllowed)
                return true;

            // Checks that one step stays within MaxValue or MinValue, so two digits at 0.99 cannot
            // spin up to 1.00. Rounding to digits removes float error, such as 0.98 + 0.01 landing
            // just above 0.99. It is only done up to 15 digits because Math.Round accepts at most
            // 15 decimals.
            if (up)
            {
                if (digits <= 15)
                {
                    double newVal = System.Math.Round(DeltaValue + value, digits);

                    return newVal <= MaxValue;
                }
                else
                {
                    return (DeltaValue + value) <= MaxValue;
                }
            }
            else
            {
                if (digits <= 15)
                {
                    double newVal = System.Math.Round(value - DeltaValue, digits);
                    return newVal >= MinValue;
                }
                else
                {
                    return (value - DeltaValue) >= MinValue;
                }
            }
        }

        internal void SetFractionValue(double fractionValue)
        {
            // Keeps only the part below one, so 2.35 becomes 0.35 and -0.25 becomes 0.75. It then
            // scales that to an integer of digits places: 0.35 with two digits gives 35, which
            // PadNumber turns into the text passed to SetText. Any exception leaves the chars
            // unchanged.
            fractionValue = fractionValue - System.Math.Floor(fractionValue);

            try
            {
                long valueInDigitsForm = (long)System.Math.Round(fractionValue * System.Math.Pow(10, digits), 0);
                string stringValue = NumberSection.PadNumber(valueInDigitsForm, digits);

                SetText(stringValue);
            }
            catch (System.Exception)
            { }
        }

        internal NumberSection NumberSection
        {
            get
            {
                return PrevEditSection as NumberSection;
            }
        }

        // - if setLimit, the value will be set to the corresponding limit: down-> fraction min, up->fraction max
        internal override bool Spin(bool up, bool setLimit)
        {
            // Works out the target first. That is a limit when setLimit is set, or MinValue with
            // no step when spinning up from empty text. Otherwise it is the parsed digits plus or
            // minus DeltaValue, rounded as in CanSpin.
            double newValue;

            try
            {
                if (setLimit)
                    newValue = up ? MaxValue : MinValue;
                else
                {
                    string value = GetText(MaskMode.Raw);

                    if ((value == null || value.Length == 0) && up)
                    {
                        newValue = MinValue;
                    }
                    else
                    {
                        if (value != null && value.Length > 0 && IsInt(value))
                        {
                            string prefix = "0";

                            char sep = NumberDecimalSeparator;
                            newValue = double.Parse(prefix + sep.ToString() + value, MaskInfo.FormatProvider);
                        }
                        else
                        {
                            newValue = up ? MinValue - 1 : MaxValue + 1; // basically any value more or less than default value
                        }

                        // increase or decrease by one
                        if (digits <= 15)
                        {
                            newValue = up ? System.Math.Round(DeltaValue + newValue, digits) : System.Math.Round(newValue - DeltaValue, digits);
                        }
                        else
                        {
                            newValue = up ? newValue + DeltaValue : newValue - DeltaValue;
                        }
                    }
                }
                // With wrapping, passing MaxValue restarts at MinValue and going below MinValue
                // restarts at MaxValue, so two digits at 0.99 spun up show "00". Without wrapping,
                // an out-of-range result is refused and the text is kept.
                if (MaskedEdit.SpinWrappingAllowed)
                {
                    if (up)
                    {
                        if (newValue <= MaxValue) SetFractionValue(newValue);
                        else if (newValue > MaxValue) SetFractionValue(MinValue);
                    }
                    else
                    {
                        if (newValue >= MinValue) SetFractionValue(newValue);
                        else if (newValue < MinValue) SetFractionValue(MaxValue);
                    }
                    return true;
                }

                if (newValue >= MinValue && newValue <= MaxValue)
                {
                    SetFractionValue(newValue);
                    return true;
                }

                return false;
            }
            catch (System.Exception)
            { }

            return false;
        }

        /// <summary>
        /// The new section gets its chars from the constructor, so digits is passed in, and copying
        /// and the sections collection then attach it.
        /// </summary>
        internal override SectionBase InternalClone(SectionsCollection sections)
        {
            FractionPart fs = new FractionPart(digits);

            InternalCopy(fs);

            fs.InitSectionsCollection(sections);

            return fs;
        }

        internal override void InternalCopy(SectionBase dest)
        {
            base.InternalCopy(dest);
        }
    }
}
