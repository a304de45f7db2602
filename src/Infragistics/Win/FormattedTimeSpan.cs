using System;
using System.Text;
using Infragistics.Shared;

namespace Infragistics.Win
{
    #region FormattedTimeSpan Struct

    /// <summary>
    /// Contains a <see cref="System.TimeSpan"/> and information on the format to apply to it.
    /// </summary>
    /// <remarks>
    /// <para class="body">The <u>FormattedTimeSpan</u> specifies a TimeSpan value, and a TimeSpanFormat value used to control how the TimeSpan value is displayed in text format, for example by the <see cref="TimeSpanEditor"/>.   A FormattedTimeSpan usually also specifies <see cref="TimeSpanFormatInfo"/>  the embedded TimeSpanEditor object.</para>
    /// </remarks>
    /// <seealso cref="TimeSpanEditor"/>
    /// <seealso cref="TimeSpanFormatInfo"/>       
    public struct FormattedTimeSpan
    {
        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="FormattedTimeSpan"/> instance with the specified value.
        /// </summary>
        /// <param name="timeSpan">The <see cref="System.TimeSpan"/> that is being formatted.</param>
        /// <param name="format">The <see cref="TimeSpanFormat"/> which controls how the TimeSpan is when converted to a string.</param>
        public FormattedTimeSpan(TimeSpan timeSpan, TimeSpanFormat format)
        {
            // Every field of the struct must be assigned before the constructor returns.
            this.timeSpan = timeSpan;
            this.format = format;
        }

        /// <summary>
        /// Initializes a new <see cref="FormattedTimeSpan"/> instance with the specified value.
        /// </summary>
        /// <param name="timeSpan">The <see cref="System.TimeSpan"/> that is being formatted.</param>
        /// <param name="format">The <see cref="TimeSpanFormat"/> which controls how the TimeSpan is when converted to a string.</param>
        /// <param name="daysPerWeek"></param>
        public void Initialize(TimeSpan timeSpan, TimeSpanFormat format, TimeSpanDaysPerWeek daysPerWeek)
        {
            // The daysPerWeek argument is not stored; the struct has no field for it.
            this.timeSpan = timeSpan;
            this.format = format;
        }

        #endregion //Constructor

        #region Public Properties

        #region TimeSpan

        /// <summary>
        /// Returns/sets the <see cref="TimeSpan"/> value.
        /// </summary>
        public TimeSpan TimeSpan
        {
            get { return this.timeSpan; }
            set { this.timeSpan = value; }
        }

        #endregion //TimeSpan

        #region Format

        /// <summary>
        /// Returns the <see cref="TimeSpanFormat"/> to use when converting the TimeSpan to a string.
        /// </summary>
        public TimeSpanFormat Format
        {
            get { return this.format; }
            set { this.format = value; }
        }

        #endregion //Format

        #region Empty

        /// <summary>
        /// Returns a <see cref="FormattedTimeSpan"/> instance whose TimeSpan is set to TimeSpan.Zero and whose Format is set to TimeSpanFormat.Standard.
        /// </summary>
        public static FormattedTimeSpan Empty
        {
            get
            {
                // The boxed value is created on first access and cached; each call unboxes a fresh
                // copy, so callers cannot change the shared Empty.
                if (empty == null)
                    empty = new FormattedTimeSpan(TimeSpan.Zero, TimeSpanFormat.Standard);

                // Unboxing always succeeds because only a FormattedTimeSpan is ever stored in the
                // field.
                return (FormattedTimeSpan)empty;
            }
        }

        #endregion //Empty

        #endregion //Public Properties
        #region Member Variables

        private TimeSpan timeSpan;
        private TimeSpanFormat format;

        private static object empty;

        #endregion // Member Variables

        #region Misc Overrides

        #region ToString

        /// <summary>
        /// Returns the <see cref="FormattedTimeSpan"/> as a string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // With no week length given, weeks are counted as seven days.
            return this.ToString(TimeSpanDaysPerWeek.Seven);
        }

        /// <summary>
        /// Returns the <see cref="FormattedTimeSpan"/> as a 
        /// string, using the specified <see cref="TimeSpanDaysPerWeek">days per week</see> 
        /// to convert to a string in which the value also shows Weeks.
        /// </summary>
        /// <param name="daysPerWeek">Specifies the number of days per week as 5 or 7.</param>
        /// <returns>The formatted string version of the <see cref="FormattedTimeSpan"/> value.</returns>
        public string ToString(TimeSpanDaysPerWeek daysPerWeek)
        {
            // Labels always come from the localized resources; per-instance TimeSpanFormatInfo
            // strings are not consulted here.
            return TimeSpanEditor.Format(
                this.timeSpan,
                this.format,
                daysPerWeek,
                SR.GetString("TimeSpanEditor_WeekDisplayStringSingular"),
                SR.GetString("TimeSpanEditor_WeekDisplayStringPlural"),
                SR.GetString("TimeSpanEditor_DayDisplayStringSingular"),
                SR.GetString("TimeSpanEditor_DayDisplayStringPlural"),
                SR.GetString("TimeSpanEditor_HourDisplayStringSingular"),
                SR.GetString("TimeSpanEditor_HourDisplayStringPlural"),
                SR.GetString("TimeSpanEditor_MinuteDisplayStringSingular"),
                SR.GetString("TimeSpanEditor_MinuteDisplayStringPlural"));
        }

        #endregion // ToString

        #region Equals

        /// <summary>
        /// Determines whether the specified object is the same as the <see cref="FormattedTimeSpan"/>.
        /// </summary>
        /// <param name="obj">The object to evaluate.</param>
        /// <returns>True if the object represents the same TimeSpan and format; otherwise returns false.</returns>
        public override bool Equals(object obj)
        {
            // Equality requires both the TimeSpan and the format to match.
            if (obj is FormattedTimeSpan)
            {
                FormattedTimeSpan value = (FormattedTimeSpan)obj;

                if (this.timeSpan != value.timeSpan)
                    return false;

                return this.format == value.format;
            }
            // Any other type goes through the base struct equality, which returns false for a
            // non-FormattedTimeSpan.
            return base.Equals(obj);
        }

        #endregion // Equals

        #region GetHashCode

        /// <summary>
        /// Returns the hash code of the value.
        /// </summary>
        /// <returns>The integer hash code that is computed based on the <see cref="FormattedTimeSpan"/> properties.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion // GetHashCode

        #endregion // Misc Overrides
    }

    #endregion //FormattedTimeSpan Struct
}
