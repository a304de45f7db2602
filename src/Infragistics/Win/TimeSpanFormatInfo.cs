using System;
using System.ComponentModel;

using Infragistics.Shared;
using Infragistics.Win;


namespace Infragistics.Win
{
    #region TimeSpanFormatInfo Class

    /// <summary>
    /// An object used to exposed the various formatting strings used in a <see cref="TimeSpanEditor"/>.
    /// </summary>
    /// <remarks>
    /// <para class="body">The <u>TimeSpanFormatInfo</u> is used to specify various strings that should be used when formatting a <b>TimeSpan</b> value.</para>
    /// <para class="note"><b>Note:</b> when a TimeSpanFormatInfo obejct is re-assigned to another object it is cloned.</para>
    /// </remarks>
    /// <seealso cref="TimeSpanFormatInfo"/>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TimeSpanFormatInfo : SubObjectBase, ICloneable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="TimeSpanFormatInfo"/>.
        /// </summary>
        public TimeSpanFormatInfo() : base()
        {
        }

        #endregion //Constructors

        #region Properties

        #region DaysPerWeek

        /// <summary>
        /// Specifies the number of days per week used when performing a TimeSpan related calculation.
        /// </summary>
        /// <remarks>
        /// <para class="body">When the <b>TimeSpanEditor</b> is in edit mode and the user presses spin buttons, the editor makes a determination as to which value to increment/decrement based on where the caret (text insertion point) is located. This property, <b>DaysPerWeek</b>, is the value used when performing this determination when the caret is on or within the Weeks section of the TimeSpan string.</para>
        /// </remarks>
        [LocalizedDescription("LD_TimeSpanFormatInfo_DaysPerWeek")]
        [LocalizedCategory("LC_Behavior")]
        public TimeSpanDaysPerWeek DaysPerWeek
        {
            // DaysPerWeek starts at TimeSpanDaysPerWeek.Seven; that is also the value
            // ShouldSerializeDaysPerWeek treats as the default.
            get { return this.daysPerWeek; }
            set
            {
                // Change notification fires only when the value differs, so assigning the same
                // value repeatedly raises nothing.
                if (value != this.daysPerWeek)
                {
                    this.daysPerWeek = value;
                    this.NotifyPropChange(TimeSpanFormatInfoPropertyIds.DaysPerWeek);
                }
            }
        }

        /// <summary>
        /// Determines whether the <see cref="DaysPerWeek"/> property requires serialization.
        /// </summary>
        /// <returns>True if the <b>DaysPerWeek</b> property requires serialization; otherwise false.</returns>
        protected bool ShouldSerializeDaysPerWeek()
        {
            // Only non-default values are persisted; Seven is the field initializer and the value
            // Reset restores.
            return TimeSpanDaysPerWeek.Seven != this.daysPerWeek;
        }

        #endregion //DaysPerWeek

        #region WeekDisplayStringSingular

        /// <summary>
        /// Specifies the string that is displayed to represent a singular "week" when formatting a TimeSpan.
        /// </summary>
        [LocalizedDescription("LD_TimeSpanFormatInfo_WeekDisplayStringSingular")]
        [LocalizedCategory("LC_Behavior")]
        public string WeekDisplayStringSingular
        {
            // A null or empty stored string means "not set", so the getter falls back to the
            // localized resource. Assigning "" therefore shows the resource text, not an empty
            // label.
            get
            {
                if (this.displayStrings != null &&
                    !String.IsNullOrEmpty(this.displayStrings[WeekDisplayStringSingularIndex]))
                    return this.displayStrings[WeekDisplayStringSingularIndex];

                // The fallback is looked up on every read and is never written into the array, so
                // it never counts toward serialization.
                return SR.GetString("TimeSpanEditor_WeekDisplayStringSingular");
            }
            set
            {
                // The backing array is created lazily on the first write to any display string;
                // until then every getter returns the resource text.
                this.CreateStringList();

                // A null stored slot compared with a null value is equal, so setting null on a
                // never-set slot raises no notification.
                if (!string.Equals(this.displayStrings[WeekDisplayStringSingularIndex], value))
                {
                    this.displayStrings[WeekDisplayStringSingularIndex] = value;
                    this.NotifyPropChange(TimeSpanFormatInfoPropertyIds.WeekDisplayStringSingular);
                }
            }
        }

        /// <summary>
        /// Determines whether the <see cref="WeekDisplayStringSingular"/> property requires serialization.
        /// </summary>
        /// <returns>True if the <b>WeekDisplayStringSingular</b> property requires serialization; otherwise false.</returns>
        protected bool ShouldSerializeWeekDisplayStringSingular()
        {
            // This mirrors the getter's rule: only a non-empty custom string is persisted.
            return this.displayStrings != null &&
                    !String.IsNullOrEmpty(this.displayStrings[WeekDisplayStringSingularIndex]);
        }

        #endregion //WeekDisplayStringSingular

        #region WeekDisplayStringPlural

        /// <summary>
        /// Specifies the string that is displayed to represent a plural "weeks" when formatting a TimeSpan.
        /// </summary>
        [LocalizedDescription("LD_TimeSpanFormatInfo_WeekDisplayStringPlural")]
        [LocalizedCategory("LC_Behavior")]
        public string WeekDisplayStringPlural
        {
            // Same fallback rule as the singular week string: null or empty means use the
            // localized resource.
            get
            {
                if (this.displayStrings != null &&
                    !String.IsNullOrEmpty(this.displayStrings[WeekDisplayStringPluralIndex]))
                    return this.displayStrings[WeekDisplayStringPluralIndex];


                return SR.GetString("TimeSpanEditor_WeekDisplayStringPlural");
            }
            set
            {
                // The array has to exist before the slot can be indexed below.
                this.CreateStringList();

                if(!string.Equals(this.displayStrings[WeekDisplayStringPluralIndex],value))
                {
                    this.displayStrings[WeekDisplayStringPluralIndex] = value;
                    this.NotifyPropChange(TimeSpanFormatInfoPropertyIds.WeekDisplayStringPlural);
                }
            }
        }


        /// <summary>
        /// Determines whether the <see cref="WeekDisplayStringPlural"/> property requires serialization.
        /// </summary>
        /// <returns>True if the <b>WeekDisplayStringPlural</b> property requires serialization; otherwise false.</returns>
        protected bool ShouldSerializeWeekDisplayStringPlural()
        {
            return this.displayStrings != null &&
                    !String.IsNullOrEmpty(this.displayStrings[WeekDisplayStringPluralIndex]);
        }

        #endregion //WeekDisplayStringPlural

        #region DayDisplayStringSingular

        /// <summary>
        /// Specifies the string that is displayed to represent a singular "day" when formatting a TimeSpan.
        /// </summary>
        [LocalizedDescription("LD_TimeSpanFormatInfo_DayDisplayStringSingular")]
        [LocalizedCategory("LC_Behavior")]
        public string DayDisplayStringSingular
        {
            // Same fallback rule: null or empty means use the localized resource.
            get
            {
                if ( this.displayStrings != null &&
                    !String.IsNullOrEmpty( this.displayStrings[DayDisplayStringSingularIndex] ) )
                    return this.displayStrings[DayDisplayStringSingularIndex];

                return SR.GetString("TimeSpanEditor_DayDisplayStringSingular" );
            }
            set
            {
                // The array has to exist before the slot can be indexed below.
                this.CreateStringList( );

                if (!string.Equals(this.displayStrings[DayDisplayStringSingularIndex], value))
                {
                    this.displayStrings[DayDisplayStringSingularIndex] = value;
                    this.NotifyPropChange(TimeSpanFormatInfoPropertyIds.DayDisplayStringSingular);
                }
            }
        }

        /// <summary>
        /// Determines whether the <see cref="DayDisplayStringSingular"/> property requires serialization.
        /// </summary>
        /// <returns>True if the <b>DayDisplayStringSingular</b> property requires serialization; otherwise false.</returns>
        protected bool ShouldSerializeDayDisplayStringSingular( )
        {
            return this.displayStrings != null &&
                    !String.IsNullOrEmpty( this.displayStrings[DayDisplayStringSingularIndex] );
        }

        #endregion //DayDisplayStringSingular

        #region DayDisplayStringPlural

        /// <summary>
        /// Specifies the string that is displayed to represent a plural "days" when formatting a TimeSpan.
        /// </summary>
        [LocalizedDescription("LD_TimeSpanFormatInfo_DayDisplayStringPlural")]
        [LocalizedCategory("LC_Behavior")]
        public string DayDisplayStringPlural
        {
            // Same fallback rule: null or empty means use the localized resource.
            get
            {
                if ( this.displayStrings != null &&
                    !String.IsNullOrEmpty( this.displayStrings[DayDisplayStringPluralIndex] ) )
                    return this.displayStrings[DayDisplayStringPluralIndex];

                return SR.GetString("TimeSpanEditor_DayDisplayStringPlural" );
            }
            set
            {
                // The array has to exist before the slot can be indexed below.
                this.CreateStringList( );

                if (!string.Equals(this.displayStrings[DayDisplayStringPluralIndex], value))
                {
                    this.displayStrings[DayDisplayStringPluralIndex] = value;
                    this.NotifyPropChange(TimeSpanFormatInfoPropertyIds.DayDisplayStringPlural);
                }
            }
        }

        /// <summary>
        /// Determines whether the <see cref="DayDisplayStringPlural"/> property requires serialization.
        /// </summary>
        /// <returns>True if the <b>DayDisplayStringPlural</b> property requires serialization; otherwise false.</returns>
        protected bool ShouldSerializeDayDisplayStringPlural( )
        {
            return this.displayStrings != null &&
                    !String.IsNullOrEmpty( this.displayStrings[DayDisplayStringPluralIndex] );
        }

        #endregion //DayDisplayStringPlural

        #region HourDisplayStringSingular

        /// <summary>
        /// Specifies the string that is displayed to represent a singular "hour" when formatting a TimeSpan.
        /// </summary>
        [LocalizedDescription("LD_TimeSpanFormatInfo_HourDisplayStringSingular")]
        [LocalizedCategory("LC_Behavior")]
        public string HourDisplayStringSingular
        {
            // Same fallback rule: null or empty means use the localized resource.
            get
            {
                if (this.displayStrings != null &&
                    !String.IsNullOrEmpty(this.displayStrings[HourDisplayStringSingularIndex]))
                    return this.displayStrings[HourDisplayStringSingularIndex];

                return SR.GetString("TimeSpanEditor_HourDisplayStringSingular");
            }
            set
            {
                // The array has to exist before the slot can be indexed below.
                this.CreateStringList();

                if (!string.Equals(this.displayStrings[HourDisplayStringSingularIndex], value))
                {
                    this.displayStrings[HourDisplayStringSingularIndex] = value;
                    this.NotifyPropChange(TimeSpanFormatInfoPropertyIds.HourDisplayStringSingular);
                }
            }
        }


        /// <summary>
        /// Determines whether the <see cref="HourDisplayStringSingular"/> property requires serialization.
        /// </summary>
        /// <returns>True if the <b>HourDisplayStringSingular</b> property requires serialization; otherwise false.</returns>
        protected bool ShouldSerializeHourDisplayStringSingular()
        {
            return this.displayStrings != null &&
                    !String.IsNullOrEmpty(this.displayStrings[HourDisplayStringSingularIndex]);
        }

        #endregion //HourDisplayStringSingular

        #region HourDisplayStringPlural

        /// <summary>
        /// Specifies the string that is displayed to represent a plural "hours" when formatting a TimeSpan.
        /// </summary>
        [LocalizedDescription("LD_TimeSpanFormatInfo_HourDisplayStringPlural")]
        [LocalizedCategory("LC_Behavior")]
        public string HourDisplayStringPlural
        {
            // Same fallback rule: null or empty means use the localized resource.
            get
            {
                if (this.displayStrings != null &&
                    !String.IsNullOrEmpty(this.displayStrings[HourDisplayStringPluralIndex]))
                    return this.displayStrings[HourDisplayStringPluralIndex];


                return SR.GetString("TimeSpanEditor_HourDisplayStringPlural");
            }
            set
            {
                // The array has to exist before the slot can be indexed below.
                this.CreateStringList();

                if (!string.Equals(this.displayStrings[HourDisplayStringPluralIndex], value))
                {
                    this.displayStrings[HourDisplayStringPluralIndex] = value;
                    this.NotifyPropChange(TimeSpanFormatInfoPropertyIds.HourDisplayStringPlural);
                }
            }
        }


        /// <summary>
        /// Determines whether the <see cref="HourDisplayStringPlural"/> property requires serialization.
        /// </summary>
        /// <returns>True if the <b>HourDisplayStringPlural</b> property requires serialization; otherwise false.</returns>
        protected bool ShouldSerializeHourDisplayStringPlural()
        {
            return this.displayStrings != null &&
                    !String.IsNullOrEmpty(this.displayStrings[HourDisplayStringPluralIndex]);
        }

        #endregion //HourDisplayStringPlural

        #region MinuteDisplayStringSingular

        /// <summary>
        /// Specifies the string that is displayed to represent a singular "minute" when formatting a TimeSpan.
        /// </summary>
        [LocalizedDescription("LD_TimeSpanFormatInfo_MinuteDisplayStringSingular")]
        [LocalizedCategory("LC_Behavior")]
        public string MinuteDisplayStringSingular
        {
            // Same fallback rule: null or empty means use the localized resource.
            get
            {
                if (this.displayStrings != null &&
                    !String.IsNullOrEmpty(this.displayStrings[MinuteDisplayStringSingularIndex]))
                    return this.displayStrings[MinuteDisplayStringSingularIndex];

                return SR.GetString("TimeSpanEditor_MinuteDisplayStringSingular");
            }
            set
            {
                // The array has to exist before the slot can be indexed below.
                this.CreateStringList();

                if (!string.Equals(this.displayStrings[MinuteDisplayStringSingularIndex], value))
                {
                    this.displayStrings[MinuteDisplayStringSingularIndex] = value;
                    this.NotifyPropChange(TimeSpanFormatInfoPropertyIds.MinuteDisplayStringSingular);
                }
            }
        }

        /// <summary>
        /// Determines whether the <see cref="MinuteDisplayStringSingular"/> property requires serialization.
        /// </summary>
        /// <returns>True if the <b>MinuteDisplayStringSingular</b> property requires serialization; otherwise false.</returns>
        protected bool ShouldSerializeMinuteDisplayStringSingular()
        {
            return this.displayStrings != null &&
                    !String.IsNullOrEmpty(this.displayStrings[MinuteDisplayStringSingularIndex]);
        }

        #endregion //MinuteDisplayStringSingular

        #region MinuteDisplayStringPlural

        /// <summary>
        /// Specifies the string that is displayed to represent a plural "minutes" when formatting a TimeSpan.
        /// </summary>
        [LocalizedDescription("LD_TimeSpanFormatInfo_MinuteDisplayStringPlural")]
        [LocalizedCategory("LC_Behavior")]
        public string MinuteDisplayStringPlural
        {
            // Same fallback rule: null or empty means use the localized resource.
            get
            {
                if (this.displayStrings != null &&
                    !String.IsNullOrEmpty(this.displayStrings[MinuteDisplayStringPluralIndex]))
                    return this.displayStrings[MinuteDisplayStringPluralIndex];


                return SR.GetString("TimeSpanEditor_MinuteDisplayStringPlural");
            }
            set
            {
                // The array has to exist before the slot can be indexed below.
                this.CreateStringList();

                if (!string.Equals(this.displayStrings[MinuteDisplayStringPluralIndex], value))
                {
                    this.displayStrings[MinuteDisplayStringPluralIndex] = value;
                    this.NotifyPropChange(TimeSpanFormatInfoPropertyIds.MinuteDisplayStringPlural);
                }
            }
        }

        /// <summary>
        /// Determines whether the <see cref="MinuteDisplayStringPlural"/> property requires serialization.
        /// </summary>
        /// <returns>True if the <b>MinuteDisplayStringPlural</b> property requires serialization; otherwise false.</returns>
        protected bool ShouldSerializeMinuteDisplayStringPlural()
        {
            return this.displayStrings != null &&
                    !String.IsNullOrEmpty(this.displayStrings[MinuteDisplayStringPluralIndex]);
        }

        #endregion //MinuteDisplayStringPlural

        #endregion //Properties

        #region Constants

        /// <summary>
        /// Slots in displayStrings, indexed 0 through 7; CreateStringList sizes the array to hold
        /// all eight.
        /// </summary>
        private const int WeekDisplayStringSingularIndex = 0;
        private const int WeekDisplayStringPluralIndex = 1;
        private const int DayDisplayStringSingularIndex = 2;
        private const int DayDisplayStringPluralIndex = 3;
        private const int HourDisplayStringSingularIndex = 4;
        private const int HourDisplayStringPluralIndex = 5;
        private const int MinuteDisplayStringSingularIndex = 6;
        private const int MinuteDisplayStringPluralIndex = 7;

        #endregion //Constants

        #region Private/Internal Members/Properties

        #region Member Variables

        private TimeSpanDaysPerWeek daysPerWeek = TimeSpanDaysPerWeek.Seven;
        /// <summary>
        /// Null until the first string is set; every reader checks for null before indexing.
        /// </summary>
        private string[] displayStrings;

        #endregion //Member Variables

        #region Methods

        /// <summary>
        /// Creates the array only once, so strings already set survive later calls.
        /// </summary>
        private void CreateStringList()
        {
            if (this.displayStrings == null)
            {
                // The size is the highest index plus one, 7 + 1 = 8. Adding a new index constant
                // means growing this array.
                this.displayStrings = new string[7 + 1]; ;
            }
        }

        #endregion //Methods

        #endregion //Private/Internal Members/Properties

        #region Methods

        #region Public

        #region ShouldSerialize

        /// <summary>
        /// Used internally to deterimine if serialization is required.
        /// </summary>
        /// <returns>True if serialization is required; otherwise false.</returns>
        public bool ShouldSerialize()
        {
            // This matches the per-property ShouldSerialize methods: a non-Seven week length or
            // any non-empty string needs saving.
            if (this.daysPerWeek != TimeSpanDaysPerWeek.Seven)
                return true;

            if (this.displayStrings != null)
            {
                // Null and empty slots are skipped because the getters treat them as unset.
                foreach (string displayString in this.displayStrings)
                {
                    if (!string.IsNullOrEmpty(displayString))
                        return true;
                }
            }
            return false;
        }
        #endregion //ShouldSerialize

        #region Reset

        /// <summary>
        /// Resets all of the display strings to their default values.
        /// </summary>
        /// <remarks>
        /// <para class="body">The <see cref="Reset"/> method sets all the display strings to their default values. By default all of the display strings will be NULL.</para>
        /// </remarks>
        public void Reset()
        {
            this.Reset(true);
        }

        /// <summary>
        /// The notify flag lets Dispose clear state without raising a change notification.
        /// </summary>
        private void Reset(bool notify)
        {
            // Dropping the whole array returns every string to its resource fallback in one step.
            if (this.displayStrings != null)
                this.displayStrings = null;

            // Note: We don't need to reset only if the daysPerWeek value
            // was previously 5 (TimeSpanDaysPerWeek.Five) since there is
            // no way to reset this to a 5 via the reset. Instead, we will
            // also just 'Reset' it to to TimeSpanDaysPerWeek.Seven.
            //
            this.daysPerWeek = TimeSpanDaysPerWeek.Seven;

            // One notification with the whole-object id covers all the reset properties.
            if (notify)
                this.NotifyPropChange(TimeSpanFormatInfoPropertyIds.TimeSpanFormatInfo);
        }

        #endregion //Reset
        
        #region InitializeFrom

        /// <summary>
        /// Initalizes the TimeSpanFormatInfo based on the specified <paramref name="source"/> instance.
        /// </summary>
        /// <param name="source">A reference to a <see cref="TimeSpanFormatInfo"/> that should be used to initialize the current instance.</param>
        public void InitializeFrom(TimeSpanFormatInfo source)
        {
            // A null source is rejected before any field is touched, so this instance stays
            // unchanged.
            if (source == null)
                throw new ArgumentException("source");

            this.daysPerWeek = source.daysPerWeek;

            // When the source has no array, this instance's existing strings are kept, not
            // cleared; the copy is a merge onto current state.
            if (null != source.displayStrings)
            {
                this.CreateStringList();
                // Elements are copied into this instance's own array, so later edits to either
                // object do not affect the other.
                for (int i = 0; i < source.displayStrings.Length; i++)
                {
                    this.displayStrings[i] = source.displayStrings[i];
                }
            }

            // Always notifies, even when nothing actually changed.
            this.NotifyPropChange(TimeSpanFormatInfoPropertyIds.TimeSpanFormatInfo);
        }
        #endregion //InitializeFrom

        #region Clone

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        /// <returns>A copy of this instance.</returns>
        public TimeSpanFormatInfo Clone()
        {
            // The copy starts from defaults, so with a source that has no strings, the clone has
            // none either.
            TimeSpanFormatInfo newInfo = new TimeSpanFormatInfo();
            newInfo.InitializeFrom(this);
            return newInfo;
        }

        #endregion //Clone
	
        #region Dispose

        /// <summary>
        /// Releases the resources used by the current instance.
        /// </summary>
        public override void Dispose()
        {
            // Clears state silently, without notification, before the base dispose runs.
            this.Reset(false);
            base.Dispose();
        }

        #endregion //Dispose

        #region ToString

        /// <summary>
        /// Returns an empty string.
        /// </summary>
        /// <returns>An empty string.</returns>
        public override string ToString()
        {
            // Returning empty keeps the expandable property grid row from showing a summary text.
            return string.Empty;
        }
        #endregion //ToString

        #endregion //Public

        #endregion //Methods

        #region ICloneable Members

        object ICloneable.Clone()
        {
            return this.Clone();
        }

        #endregion ICloneable Members
    }

    #endregion //TimeSpanFormatInfo Class
}
