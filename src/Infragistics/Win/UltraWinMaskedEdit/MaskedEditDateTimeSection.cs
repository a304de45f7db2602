using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
    /// <summary>
    /// DateTimeSection class for the month portion of a date.
    /// </summary>
    public sealed class MonthSection : NumberSection
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MonthSection()
            : base(2)
        {
            // These limits are only the spin fallback range. Validation checks its own fixed
            // bounds.
            MinValue = 1;
            MaxValue = 12;
        }

        /// <summary>
        /// Validates a string for this section. 
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public override bool ValidateString(ref string str)
        {
            // remove '_' and ' ' characters
            // Don't need to dirty it because we're just going to parse it.
            // Then, if the validation succeeds, the section will be properly
            // set.
            str = StripOutPadPromptCharacters(str, this);

            int val = -1;

            try
            {
                // convert the numeric text string into an actual numerical value, similar to an atoi() call
                val = int.Parse(str, System.Globalization.NumberStyles.None);
            }
            catch (Exception)
            {
                // Text that is empty after stripping, holds a sign, a space or a decimal point, or
                // overflows int is rejected here. NumberStyles.None makes all of these throw.
                return false;
            }

            // if the value falls within the accepted range, return true, otherwise return false
            // We need to make sure the string we're returning is the same
            // as the value we're parsing.
            if (val >= 1 && val <= 12)
            {
                // The text is rewritten without leading zeros, so "07" comes back as "7". SetText
                // pads it again later.
                str = val.ToString();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a boolean value stating wether or not the section is understood to be in a valid form.
        /// </summary> 
        /// <param name="contentModificationsAllowed">Flag indicating that the validation is occurring at a time when the Section's content can be modified. This value is used internally and does not need to be specified.</param>
        /// <returns>Returns true if this section is valid, otherwise returns false.</returns>
        public override bool ValidateSection(bool contentModificationsAllowed)
        {
            // call the base validate section method to verify validity
            if (!base.ValidateSection(contentModificationsAllowed))
            {
                // the base class function will return false if the string is null or an empty string, and this might happen
                // even if we allow_promptcharacters_for_empty_values
                return false;
            }

            //now parse its int value
            decimal val;
            if (!ParseToInt(out val))
            {
                //could not parse
                return false;
            }

            // return false if value is not within 1-12 (min - max range)
            if (val < 1 || val > 12)
            {
                // The bounds here are fixed at 1..12. Changing MinValue or MaxValue does not
                // affect this check.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets the textual content of a section. As much of the string as will fit into the section is put into the section.
        /// </summary>
        /// <param name="text">The text with which the section is to be set.</param>
        public override void SetText(string text)
        {
            // left pad 0s
            base.SetText(text.PadLeft(NumberOfDigits, '0'));
        }

        /// <summary>
        /// Internal version of CanInsertAt(pos) that determines if the character 'c' can be inserted at index 'pos'.
        /// This method does all of the work of CanInsertAt(pos), but it is called only after the MaskInfo reference has been
        /// checked to be non-null.
        /// </summary>
        /// <param name="pos">Index to determine if we can insert 'c' into.</param>
        /// <param name="c">Character desired to be inserted at index 'pos'.</param>
        /// <returns>Returns true if we can simply insert 'c' at index 'pos', false if we can't.</returns>
        internal override bool CanInsertCharAt(int pos, char c)
        {
            // first determine if this character can be inserted into the section by itself
            if (!base.CanInsertCharAt(pos, c))
            {
                return false;
            }

            // Index 1 is the second of the two digit slots. Its content decides which digits may
            // go in either slot.
            char myDisplay = this.DisplayChars[1].Char;

            // only 2 possible character positions per section
            if (pos == 0)	// first position
            {
                // A second digit above 2 leaves 0 as the only valid first digit. With 5 already
                // there, a 1 would form 15, but a 0 forms 05.
                if ((myDisplay > '2') && (c > '0'))
                    return false;

                // When the second slot already holds a digit, the first digit may only be 0 or 1.
                // Typing 2 before an existing 3 would otherwise give 23.
                if ((myDisplay != 0) && (c >= '2'))	// 0: represents null or '_' display char
                    return false;
            }

            if (pos == 1)	// second position
            {
                // The check reads the character already in the second slot. Above 1, nothing may
                // be inserted here. A 1 there allows only 0, 1 or 2.
                if (myDisplay > '1')
                    return false;

                if ((myDisplay == '1') && (c > '2'))
                    return false;
            }

            return true;
        }


        /// <summary>
        /// Handles the rotating of the numbers within this section. A section will use this method on an up or down arrow key press.
        /// </summary>
        /// <param name="up"> Flag indicating that we want to roll up. </param>
        /// <param name="setLimit"> Flag indicating that this section serves only to set a limit. This behavior is important because setting a limit must wrap around differently than a regular number. </param>
        /// <returns> True if the section was set to a valid number, false if not. Returns false if text requested is Null and the section does not support Null values. </returns>
        internal override bool Spin(bool up, bool setLimit)
        {
            string str = this.GetText(MaskMode.Raw);

            // if empty set it to the date component of now.
            if (str == null || str.Length == 0 || !this.IsInt(str))
            {
                // Empty or non-numeric text jumps straight to today's month and reports success
                // without stepping. If setting it throws, the code falls through to the normal
                // range spin.
                try
                {
                    // set it relative to now.
                    this.SetText(System.DateTime.Now.Month.ToString());
                    return true;
                }
                catch (Exception) { }
            }


            decimal myMinValue = this.MinValue;
            decimal myMaxValue = this.MaxValue;

            // if we have a date range and they're within the same year,
            // then we should use the month of the minValue and maxValue
            // store as our min/max instead of the default of 1-12
            decimal sectMinValue = (int)myMinValue;
            decimal sectMaxValue = (int)myMaxValue;
            // The defaults of 0 and 9999 differ, so a missing bound never counts as the same year.
            int min = 0, max = 9999;

            object minValObject = this.MaskInfo.Owner.GetMinValue(this.MaskInfo.OwnerContext);
            // The owner's limit is converted to its data value before the type test. A limit that
            // is not a DateTime leaves the defaults in place.
            minValObject = this.MaskInfo.MaskEditor.ValueToDataValue(minValObject,
                this.MaskInfo.Owner, this.MaskInfo.OwnerContext);
            if (minValObject != null && minValObject is DateTime)
            {
                DateTime minDateTime = (DateTime)minValObject;
                sectMinValue = minDateTime.Month;
                min = minDateTime.Year;
            }

            object maxValObject = this.MaskInfo.Owner.GetMaxValue(this.MaskInfo.OwnerContext);
            maxValObject = this.MaskInfo.MaskEditor.ValueToDataValue(maxValObject,
                this.MaskInfo.Owner, this.MaskInfo.OwnerContext);
            if (maxValObject != null && maxValObject is DateTime)
            {
                DateTime maxDateTime = (DateTime)maxValObject;
                sectMaxValue = maxDateTime.Month;
                max = maxDateTime.Year;
            }

            // if the year is the same then base month on SectMin and SectMax
            if (min == max)
                return this.Spin(up, setLimit, sectMinValue, sectMaxValue);

            // Otherwise the spin uses the section's own MinValue and MaxValue, which the
            // constructor sets to 1..12.
            return this.Spin(up, setLimit, myMinValue, myMaxValue);
        }

        /// <summary>
        /// Internal function to clone a section. This is the worker method called by the VB Friendly Clone function.
        /// </summary>
        internal override SectionBase InternalClone(SectionsCollection sections)
        {
            // create a new section of this type
            MonthSection temp = new MonthSection();
            InternalCopy(temp);
            // The clone keeps the copied state but refers to the new sections list, not the one
            // the source section belongs to.
            temp.InitSectionsCollection(sections);	// the sections list has been cloned, wire up the cloned list

            return temp;
        }
    }

    /// <summary>
    /// DateTimeSection class for the day portion of a date.
    /// </summary>
    public sealed class DaySection : NumberSection
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DaySection()
            : base(2)
        {
            // These limits are only the spin fallback range. Validation checks its own fixed
            // bounds.
            MinValue = 1;
            MaxValue = 31;
        }

        /// <summary>
        /// Validates a string for this section. 
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public override bool ValidateString(ref string str)
        {
            // remove '_' and ' ' characters
            // Don't need to dirty it because we're just going to parse it.
            // Then, if the validation succeeds, the section will be properly
            // set.
            str = StripOutPadPromptCharacters(str, this);
            int val = -1;

            try
            {
                // convert the numeric text string into an actual numerical value, similar to an atoi() call
                val = int.Parse(str, System.Globalization.NumberStyles.None);
            }
            catch (Exception)
            {
                // Text that is empty after stripping, holds a sign, a space or a decimal point, or
                // overflows int is rejected here. NumberStyles.None makes all of these throw.
                return false;
            }

            // if the value falls within the accepted range, return true, otherwise return false
            // We need to make sure the string we're returning is the same
            // as the value we're parsing.
            if (val >= 1 && val <= 31)
            {
                // The text is rewritten without leading zeros, so "09" comes back as "9".
                str = val.ToString();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the textual content of a section. As much of the string as will fit into the section is put into the section.
        /// </summary>
        /// <param name="text">The text with which the section is to be set.</param>
        public override void SetText(string text)
        {
            // left pad 0s
            base.SetText(text.PadLeft(NumberOfDigits, '0'));
        }

        /// <summary>
        /// Internal version of CanInsertAt(pos) that determines if the character 'c' can be inserted at index 'pos'.
        /// This method does all of the work of CanInsertAt(pos), but it is called only after the MaskInfo reference has been
        /// checked to be non-null.
        /// </summary>
        /// <param name="pos">Index to determine if we can insert 'c' into.</param>
        /// <param name="c">Character desired to be inserted at index 'pos'.</param>
        /// <returns>Returns true if we can simply insert 'c' at index 'pos', false if we can't.</returns>
        internal override bool CanInsertCharAt(int pos, char c)
        {
            // first determine if we can insert at this index by itself
            if (!base.CanInsertCharAt(pos, c))
            {
                return false;
            }

            // Index 1 is the second of the two digit slots. Its content decides which digits may
            // go in either slot.
            char myDisplay = this.DisplayChars[1].Char;

            // only 2 possible character positions per section
            if (pos == 0 && myDisplay != 0)	// first position
            {
                // A second digit of 0 or 1 allows a first digit up to 3, as in 30 and 31.
                if ((myDisplay <= '1') && (c > '3'))
                    return false;

                // A second digit of 2 or more caps the first digit at 2, so 29 passes but 32 is
                // refused.
                if ((myDisplay > '1') && (c > '2'))
                    return false;
            }

            if (pos == 1)	// second position
            {
                // The same rule as the month section applies with the day's limits. A digit above
                // 3 in the second slot blocks insertion, and a 3 there allows only 0 or 1.
                if (myDisplay > '3')
                    return false;

                if ((myDisplay > '2') && (c > '1'))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a boolean value stating wether or not the section is understood to be in a valid form.
        /// </summary>
        /// <param name="contentModificationsAllowed">Flag indicating that the validation is occurring at a time when the Section's content can be modified. This value is used internally and does not need to be specified.</param>
        /// <returns>Returns true if this section is valid, otherwise returns false.</returns>
        public override bool ValidateSection(bool contentModificationsAllowed)
        {
            // call the base validate section method to verify validity
            if (!base.ValidateSection(contentModificationsAllowed))
            {
                //the base class function will return false if the string is null or an empty string,
                // and this might happen even if we allow_promptcharacters_for_empty_values
                return false;
            }

            //now parse its int value
            decimal val;
            if (!ParseToInt(out val))
            {
                //could not parse
                return false;
            }

            // return false if value is not within 1-31 (min - max range)
            if (val < 1 || val > 31)
            {
                // The bounds here are fixed at 1..31. Changing MinValue or MaxValue does not
                // affect this check.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Handles the rotating of the numbers within this section. A section will use this method on an up or down arrow key press.
        /// </summary>
        /// <param name="up"> Flag indicating that we want to roll up. </param>
        /// <param name="setLimit"> Flag indicating that this section serves only to set a limit. This behavior is important because setting a limit must wrap around differently than a regular number. </param>
        /// <returns> True if the section was set to a valid number, false if not. Returns false if text requested is Null and the section does not support Null values. </returns>
        internal override bool Spin(bool up, bool setLimit)
        {
            string str = this.GetText(MaskMode.Raw);

            // if empty set it to the date component of now.
            if (str == null || str.Length == 0 || !this.IsInt(str))
            {
                // Empty or non-numeric text jumps to today's day and reports success without
                // stepping. If setting it throws, the code falls through to the normal range spin.
                try
                {
                    // set it relative to now.
                    this.SetText(System.DateTime.Now.Day.ToString());
                    return true;
                }
                catch (Exception) { }
            }


            decimal myMinValue = this.MinValue;
            decimal myMaxValue = this.MaxValue;

            // if we have a date range and they're within the same year & month,
            // then we should use the date of the minValue and maxValue
            // store as our min/max instead of the default of 1-31
            decimal sectMinValue = (int)myMinValue;
            decimal sectMaxValue = (int)myMaxValue;
            // The year defaults of 0 and 9999 differ, so a missing bound never counts as the same
            // month and year.
            int minMonth = 1, minYear = 0, maxMonth = 12, maxYear = 9999;

            object minValObject = this.MaskInfo.Owner.GetMinValue(this.MaskInfo.OwnerContext);
            minValObject = this.MaskInfo.MaskEditor.ValueToDataValue(minValObject,
                this.MaskInfo.Owner, this.MaskInfo.OwnerContext);
            if (minValObject != null && minValObject is DateTime)
            {
                DateTime minDateTime = (DateTime)minValObject;
                sectMinValue = minDateTime.Day;
                minMonth = minDateTime.Month;
                minYear = minDateTime.Year;
            }

            object maxValObject = this.MaskInfo.Owner.GetMaxValue(this.MaskInfo.OwnerContext);
            maxValObject = this.MaskInfo.MaskEditor.ValueToDataValue(maxValObject,
                this.MaskInfo.Owner, this.MaskInfo.OwnerContext);
            if (maxValObject != null && maxValObject is DateTime)
            {
                DateTime maxDateTime = (DateTime)maxValObject;
                sectMaxValue = maxDateTime.Day;
                maxMonth = maxDateTime.Month;
                maxYear = maxDateTime.Year;
            }

            // if the year and month are the same then base day on SectMin and SectMax
            if (minYear == maxYear && minMonth == maxMonth)
                return this.Spin(up, setLimit, sectMinValue, sectMaxValue);

            // Otherwise the spin uses MinValue and MaxValue, which the constructor sets to 1..31.
            // The length of the current month plays no part here.
            return this.Spin(up, setLimit, myMinValue, myMaxValue);
        }

        /// <summary>
        /// Internal function to clone a section. This is the worker method called by the VB Friendly Clone function.
        /// </summary>
        internal override SectionBase InternalClone(SectionsCollection sections)
        {
            // create a new section of this type
            DaySection temp = new DaySection();
            InternalCopy(temp);

            // The clone keeps the copied state but refers to the new sections list, not the one
            // the source section belongs to.
            temp.InitSectionsCollection(sections);	// the sections list has been cloned, wire up the cloned list

            return temp;
        }
    }
}
