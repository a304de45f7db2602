using System;
using System.ComponentModel;
using System.Collections.Generic;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Shared;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Collections;
namespace Infragistics.Win
{
    /// <summary>
    /// Represents an Editors that can be used to edit and display values of type <see cref="System.TimeSpan"/> and <see cref="FormattedTimeSpan"/>.
    /// </summary>
    /// <seealso cref="UltraWinMaskedEditModuleNames.TimeSpanEditor"/>
    public class TimeSpanEditor : EditorWithText
    {
        #region Constants

        private const int DecimalPlaces = 2;

        /// <summary>
        /// Format used to display fractional times in decimal format.
        /// </summary>
        public const string FractionalFormat = "0.##";

        #endregion //Constants

        #region Members

        private TimeSpanFormatInfo formatInfo;
        private TimeSpanEditorSpinButton spinButton;
        private TimeSpanEditorButtons buttonsRightInternal;
        private TimeSpanEditorButtons buttonsLeftInternal;
        private bool spinButtonVisible;
        private ButtonAlignment spinButtonAlignment;
        internal int editorButtonsVersion;
        /// <summary>
        /// Empty is the baseline before edit mode sets the value the owner holds. TimeSpan.MinValue
        /// in it marks text that did not parse.
        /// </summary>
        private FormattedTimeSpan lastValue = FormattedTimeSpan.Empty;

        #endregion //Members

        #region Static Readonly Properties

        /// <summary>
        /// The minimum <see cref="System.TimeSpan"/> value supported by the <see cref="TimeSpanEditor"/>.  
        /// Same as <see cref="TimeSpan.Zero"/>.
        /// </summary>
        /// <remarks>
        /// <para><seealso cref="MaxValue"/></para>
        /// </remarks>
        public static readonly TimeSpan MinValue = TimeSpan.Zero;

        /// <summary>
        /// The maximum <see cref="System.TimeSpan"/> value supported by the <see cref="TimeSpanEditor"/>.  
        /// </summary>
        /// <remarks>
        /// <para><seealso cref="MinValue"/></para>
        /// </remarks>
        public static readonly TimeSpan MaxValue = DateTime.MaxValue.Subtract(DateTime.MinValue);

        #endregion //Static Readonly Properties

        #region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
        public TimeSpanEditor ()
        {
            this.OnCreated();
        }

        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="defaultOwner">The default owner from which Editor properties will be retreived if the owner(s) do not provide them.</param>
		public TimeSpanEditor(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner)
		{
            this.OnCreated();
		}

        /// <summary>
        /// Constructor that uses the specified format info.
        /// </summary>
        /// <param name="formatInfo"></param>
        public TimeSpanEditor(TimeSpanFormatInfo formatInfo)
            : this(new TimeSpanEditorDefaultOwner(formatInfo))
        {
            // move the time span into a wrapper default owner
        }

        private void OnCreated()
        {
            this.SpinButtonVisible = true;
        }

        #endregion Constructor

        #region Public Methods

        #region CreateFormatInfo

        /// <summary>
        /// A single instance is reused and reset on every call. A returned object is only valid
        /// until the next call, so it must not be held across calls.
        /// </summary>
        internal TimeSpanFormatInfo CreateFormatInfo()
        {
            if (this.formatInfo == null)
                this.formatInfo = new TimeSpanFormatInfo();
            else
                this.formatInfo.Reset();

            return this.formatInfo;
        }

        #endregion //CreateFormatInfo
        
        #region GetFormatInfo

        private TimeSpanFormatInfo GetFormatInfo(EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            TimeSpanFormatInfo timeSpanformatInfo = this.CreateFormatInfo();

            object info = timeSpanformatInfo;
            // info starts as the editor's own shared instance. An owner that fills it in place
            // returns that same object, so no new allocation is made.
            if (owner.GetExtendedInfo(ownerContext, ref info) && info is TimeSpanFormatInfo)
            {
                timeSpanformatInfo = info as TimeSpanFormatInfo;
            }
            else
            {
                // try to get the data from the default owner
                EmbeddableEditorOwnerBase defaultOwner = this.DefaultOwner;
                // The default owner is asked only when it differs from owner, so the same owner is
                // never queried twice.
                if (null != defaultOwner && defaultOwner != owner &&
                    defaultOwner.GetExtendedInfo(ownerContext, ref info) && info is TimeSpanFormatInfo)
                {
                    timeSpanformatInfo = info as TimeSpanFormatInfo;
                }
            }

            if (null == timeSpanformatInfo)
                timeSpanformatInfo = this.CreateFormatInfo();

            return timeSpanformatInfo;
        }

        #endregion //GetFormatInfo

        #region GetFormat

        private TimeSpanFormat GetFormat(EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            // Days is the fallback when no owner supplies a TimeSpanFormat.
            TimeSpanFormat timeSpanFormat = TimeSpanFormat.Days;

            object info = timeSpanFormat;
            if (owner.GetExtendedInfo(ownerContext, ref info) && info is TimeSpanFormat)
            {
                timeSpanFormat = (TimeSpanFormat)info;
            }
            else
            {
                // try to get the data from the default owner
                EmbeddableEditorOwnerBase defaultOwner = this.DefaultOwner;
                if (null != defaultOwner && defaultOwner != owner &&
                    defaultOwner.GetExtendedInfo(ownerContext, ref info) && info is TimeSpanFormat)
                {
                    timeSpanFormat = (TimeSpanFormat)info;
                }
            }

            return timeSpanFormat;
        }

        #endregion //GetFormat
        
        #region DataValueToText

        /// <summary>
        /// Converts data values of type <see cref="System.TimeSpan"/> or <see cref="Infragistics.Win.FormattedTimeSpan"/> to display text
        /// </summary>
        /// <param name="valueToConvert"></param>
        /// <param name="owner"></param>
        /// <param name="ownerContext"></param>
        /// <param name="applyFormatString"></param>
        /// <returns></returns>
        public override string DataValueToText(object valueToConvert, EmbeddableEditorOwnerBase owner, object ownerContext, bool applyFormatString)
        {
            if (valueToConvert is TimeSpan || valueToConvert is FormattedTimeSpan)
            {                
                TimeSpanFormatInfo formatInfo = this.GetFormatInfo(owner, ownerContext);
                TimeSpanFormat format = TimeSpanFormat.Days;

                // The Nullable check adds nothing: a boxed Nullable<TimeSpan> with a value is a
                // boxed TimeSpan, and the outer test already requires TimeSpan or
                // FormattedTimeSpan.
                if (valueToConvert is TimeSpan || valueToConvert is Nullable<TimeSpan>)
                {
                    TimeSpan timeSpan = (valueToConvert is TimeSpan) ? (TimeSpan)valueToConvert: ((Nullable<TimeSpan>)valueToConvert).GetValueOrDefault(TimeSpan.Zero);

                    // First see if we have an editor context that contains a TimeSpanFormat
                    object editorContext = owner.GetEditorContext(ownerContext);
                    // A format stored in the editor context, set while typing, takes precedence
                    // over the owner's extended info. This way the unit the user typed is kept.
                    if (editorContext is TimeSpanFormat)
                        format = (TimeSpanFormat)editorContext;
                    else
                        format = this.GetFormat(owner, ownerContext);

                    return TimeSpanEditor.Format(timeSpan, format, formatInfo);
                }
                // If the type is FormattedTimeSpan, then get the TimeSpan and TimeSpanFormat from it.
                else if(valueToConvert is FormattedTimeSpan)
                {
                    FormattedTimeSpan formattedSpan = (FormattedTimeSpan)valueToConvert;
                    return TimeSpanEditor.Format(formattedSpan.TimeSpan, formattedSpan.Format, formatInfo);
                }
            }

            return base.DataValueToText(valueToConvert, owner, ownerContext, applyFormatString);
        }

        #endregion //DataValueToText

        #region GetAutoConvertedDestinationValue

        /// <summary>
        /// Converts to or from the supplied destination type
        /// </summary>
        /// <param name="direction">The <see cref="ConversionDirection"/>.</param>
        /// <param name="sourceVal">The value to convert (of type String, TimeSpan or FormattedTimeSpan.</param>
        /// <param name="destinationType">The destination <see cref="System.Type"/>.</param>
        /// <param name="isValidConversion"><c>True</c> if the value is permitted for the associated data type.</param>
        /// <param name="owner">The owner of the element being edited.</param>
        /// <param name="ownerContext">The context supplied by the element beging edited that provides additional contextual information.</param>
        protected override object GetAutoConvertedDestinationValue(ConversionDirection direction, object sourceVal, Type destinationType, out bool isValidConversion, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            // The custom conversions apply only when no DataFilter is set. With a filter, every
            // conversion goes to the base class.
            if (null == this.DataFilter)
            {
                bool isNullable = owner.IsNullable(ownerContext);

                if (sourceVal == null)
                {
                    isValidConversion = isNullable;
                    return sourceVal;
                }

                Type sourceType = sourceVal.GetType();

                #region Conversion from TimeSpan, FormattedTimeSpan to string
                if (typeof(String) == destinationType)
                {
                    if (sourceType == typeof(TimeSpan) || sourceType == typeof(FormattedTimeSpan))
                    {
                        isValidConversion = true;
                        return this.DataValueToText(sourceVal, owner, ownerContext);
                    }
                }
                #endregion //Conversion from TimeSpan, FormattedTimeSpan to string

                #region Conversion from string to TimeSpan, FormattedTimeSpan
                if (typeof(String) == sourceType)
                {
                    string sourceText = sourceVal as String;

                    TimeSpanFormatInfo formatInfo = this.GetFormatInfo(owner, ownerContext);
                    TimeSpanFormat format = TimeSpanFormat.Days;

                    // first see if there is an editor context that can convert to TimeSpanFormat for us.
                    object editorContext = owner.GetEditorContext(ownerContext);
                    if (editorContext is TimeSpanFormat)
                        format = (TimeSpanFormat)editorContext;
                    else
                        format = this.GetFormat(owner, ownerContext);

                    TimeSpan timeSpan = TimeSpan.Zero;

                    bool isEmpty = String.IsNullOrEmpty(sourceText);
                    if (isEmpty)
                    {
                        isValidConversion = isNullable;
                    }
                    else
                    {
                        timeSpan = TimeSpanEditor.Parse(sourceText, formatInfo, out format);
                        // Parse signals failure with TimeSpan.MinValue. On success, format is
                        // replaced by the unit the text was typed in, so the typed unit overrides
                        // the owner's format.
                        isValidConversion = (timeSpan != TimeSpan.MinValue);
                    }

                    // just NULL out the value if that fails and isn't allowed or empty
                    if (!isValidConversion || isEmpty)
                        return null;

                    // The range check may clamp timeSpan, and the clamped value is what gets
                    // returned. Only isValidConversion records that the typed value was out of
                    // range.
                    isValidConversion = TimeSpanEditor.VerifyMinMax(ref timeSpan, owner, ownerContext);

                    if (destinationType == typeof(TimeSpan) || destinationType == typeof(Nullable<TimeSpan>))
                        return timeSpan;
                    else if (destinationType == typeof(FormattedTimeSpan))
                        return new FormattedTimeSpan(timeSpan, format);
                }
                #endregion //Conversion from string to TimeSpan, FormattedTimeSpan
            }

            return base.GetAutoConvertedDestinationValue(direction, sourceVal, destinationType, out isValidConversion, owner, ownerContext);
        }

        #endregion //GetAutoConvertedDestinationValue

        #region ConvertToTimeSpan

        private static bool ConvertToTimeSpan(object value, out TimeSpan timeSpan)
        {
            Nullable<TimeSpanFormat> format;
            format = null;
            return TimeSpanEditor.ConvertToTimeSpan(value, out timeSpan, out format);
        }

        private static bool ConvertToTimeSpan(object value, out TimeSpan timeSpan, out Nullable<TimeSpanFormat> format)
        {
            format = null;
            timeSpan = TimeSpan.MinValue;

            if (value is TimeSpan)
            {
                timeSpan = (TimeSpan)value;
                return true;
            }
            else if (value is FormattedTimeSpan)
            {
                FormattedTimeSpan formattedSpan = (FormattedTimeSpan)value;
                timeSpan = formattedSpan.TimeSpan;
                formattedSpan = (FormattedTimeSpan)value;
                format = new Nullable<TimeSpanFormat>(formattedSpan.Format);
                return true;
            }
            else if (value is Nullable<TimeSpan>)
            {
                timeSpan = ((Nullable<TimeSpan>)value).GetValueOrDefault(TimeSpan.Zero);       
                return true;
            }
            
            return false;
        }

        #endregion //ConvertToTimeSpan

        #region IsDestinationValueValid

        /// <summary>
        /// Returns whether or not the specified value is valid.
        /// </summary>
        /// <param name="direction">The direction of the conversion.</param>
        /// <param name="destinationVal">The value being converted</param>
        /// <param name="owner">The owner of the value.</param>
        /// <param name="ownerContext">The owner's context.</param>
        /// <param name="message">A customized message indicating why the value isn't valid.</param>
        /// <returns><c>True</c> if the value is valid, <c>False</c> if it is not.</returns>
        protected override bool IsDestinationValueValid(ConversionDirection direction, object destinationVal, EmbeddableEditorOwnerBase owner, object ownerContext, out string message)
        {
            message = string.Empty;

            if (direction == ConversionDirection.EditorToOwner)
            {
                if (destinationVal == null || destinationVal == DBNull.Value)
                {
                    return owner.IsNullable(ownerContext);
                }
                
                Type ownerType = owner.GetDataType(ownerContext);
                if (!this.CanEditType(ownerType))
                    return false;

                TimeSpan timeStamp = MinValue;
                // The result is ignored. For a value of another type, timeStamp becomes
                // TimeSpan.MinValue, which is below any minimum, so VerifyMinMax reports it as
                // invalid.
                ConvertToTimeSpan(destinationVal, out timeStamp);
                bool isValid = TimeSpanEditor.VerifyMinMax(ref timeStamp, owner, ownerContext);
                return isValid;
            }

            return base.IsDestinationValueValid(direction, destinationVal, owner, ownerContext, out message);
        }

        #endregion //IsDestinationValueValid

        #region CanEditType

        /// <summary>
        /// Returns whether or not the editor is capable of displaying and editing the specified type.
        /// </summary>
        /// <param name="type">The editor type to check.</param>
        /// <returns><c>True</c> if the editor is capable of editing the specified type.</returns>
        public override bool CanEditType(Type type)
        {
            return (this.DataFilter != null) ||

                (type == typeof(System.TimeSpan) ||
                type == typeof(Nullable<System.TimeSpan>) ||
                type == typeof(FormattedTimeSpan));
        }

        #endregion //CanEditType

        #region CanRenderType

        /// <summary>
        /// Returns whether or not the editor is capable of displaying the specified type.
        /// </summary>
        /// <param name="type">The editor type to check.</param>
        /// <returns><c>True</c> if the editor is capable of editing the specified type.</returns>
        public override bool CanRenderType(Type type)
        {
            return this.CanEditType(type);
        }

        #endregion //CanRenderType

        #region Format

        /// <summary>
        /// Formats a <see cref="TimeSpan"/> value using the specified <see cref="TimeSpanFormat"/>.
        /// </summary>
        /// <param name="value">The <see cref="TimeSpan"/> value to format.</param>
        /// <param name="format">A <see cref="TimeSpanFormat"/> indicating how the <paramref name="value"/> is displayed.</param>
        /// <returns>A string representation of the <see cref="TimeSpan"/> formatted using the specified <see cref="TimeSpanFormat"/>.</returns>
        /// <seealso cref="Parse(string)" />
        /// <seealso cref="TimeSpanEditor.Format(TimeSpan, TimeSpanFormat, TimeSpanFormatInfo)" />
        public static string Format(TimeSpan value, TimeSpanFormat format)
        {
            // use TimeSpanDaysPerWeek.Seven
            return TimeSpanEditor.Format(
                value, 
                format,
                TimeSpanDaysPerWeek.Seven,
                Shared.SR.GetString("TimeSpanEditor_WeekDisplayStringSingular"),
                Shared.SR.GetString("TimeSpanEditor_WeekDisplayStringPlural"),
                Shared.SR.GetString("TimeSpanEditor_DayDisplayStringSingular"),
                Shared.SR.GetString("TimeSpanEditor_DayDisplayStringPlural"),
                Shared.SR.GetString("TimeSpanEditor_HourDisplayStringSingular"),
                Shared.SR.GetString("TimeSpanEditor_HourDisplayStringPlural"),
                Shared.SR.GetString("TimeSpanEditor_MinuteDisplayStringSingular"),
                Shared.SR.GetString("TimeSpanEditor_MinuteDisplayStringPlural"));
        }

        /// <summary>
        /// Formats a <see cref="TimeSpan"/> value using the specified <see cref="TimeSpanFormat"/> and <see cref="TimeSpanFormatInfo"/>.
        /// </summary>
        /// <param name="value">The <see cref="TimeSpan"/> value to format.</param>
        /// <param name="format">A <see cref="TimeSpanFormat"/> indicating how the <paramref name="value"/> is displayed.</param>
        /// <param name="formatInfo">The <see cref="TimeSpanFormatInfo"/> used to format the specified <see cref="TimeSpan"/> value.</param>
        /// <returns>A string representation of the <see cref="TimeSpan"/> formatted using the specified <see cref="TimeSpanFormat"/> and <see cref="TimeSpanFormatInfo"/>.</returns>
        /// <seealso cref="Parse(string,TimeSpanFormatInfo)" />
        /// <seealso cref="TimeSpanEditor.Format(TimeSpan, TimeSpanFormat)" />
        public static string Format(TimeSpan value, TimeSpanFormat format, TimeSpanFormatInfo formatInfo)
        {
            if (formatInfo == null)
                throw new System.ArgumentNullException("formatInfo");

            return TimeSpanEditor.Format(
                value, 
                format,
                formatInfo.DaysPerWeek,
                formatInfo.WeekDisplayStringSingular,
                formatInfo.WeekDisplayStringPlural,
                formatInfo.DayDisplayStringSingular,
                formatInfo.DayDisplayStringPlural,
                formatInfo.HourDisplayStringSingular,
                formatInfo.HourDisplayStringPlural,
                formatInfo.MinuteDisplayStringSingular,
                formatInfo.MinuteDisplayStringPlural
                );
        }

        internal static string Format(TimeSpan value, TimeSpanFormat format, 
            TimeSpanDaysPerWeek daysPerWeek, 
            string weekDisplayStringSingular, string weekDisplayStringPlural,
            string dayDisplayStringSingular, string dayDisplayStringPlural,
            string hourDisplayStringSingular, string hourDisplayStringPlural,
            string minuteDisplayStringSingular, string minuteDisplayStringPlural
            )
        {
            // Negative spans are shown as zero, so formatted text never carries a sign that Parse
            // would reject.
            if (value < TimeSpan.Zero)
                value = TimeSpan.Zero;

            // Just return a string if the format is Standard.
            if (format == TimeSpanFormat.Standard)
                return value.ToString();

            double dbl = 0;
            string description = string.Empty;

            // Don't allow TimeSpanDaysPerWeek.None
            if (daysPerWeek == TimeSpanDaysPerWeek.None)
                daysPerWeek = TimeSpanDaysPerWeek.Seven;

            switch (format)
            {
                case TimeSpanFormat.Minutes:
                    // Minutes are truncated toward zero before printing. For example, 90.5 seconds
                    // shows as "1" with the singular minute string.
                    dbl = (int)value.TotalMinutes;
                    // The singular label is chosen only when the exact double equals 1. A value
                    // such as 1.004 prints as "1" but takes the plural label.
                    description = (dbl == 1) ? minuteDisplayStringSingular: minuteDisplayStringPlural;
                    break;
                case TimeSpanFormat.Hours:
                    dbl = value.TotalHours;
                    description = (dbl == 1) ? hourDisplayStringSingular : hourDisplayStringPlural;
                    break;
                case TimeSpanFormat.Days:
                    dbl = value.TotalDays;
                    description = (dbl == 1) ? dayDisplayStringSingular : dayDisplayStringPlural;
                    break;
                case TimeSpanFormat.Weeks:
                    // The count of days is divided by the DaysPerWeek value. For example, 10 days
                    // with Seven shows "1.43" weeks, because FractionalFormat keeps at most two
                    // decimals.
                    dbl = value.TotalDays / (int)daysPerWeek;
                    description = (dbl == 1) ? weekDisplayStringSingular : weekDisplayStringPlural;
                    break;
                default:
                    dbl = value.TotalDays;
                    description = (dbl == 1) ? dayDisplayStringSingular : dayDisplayStringPlural;
                    break;
            }

            string s = string.Format("{0} {1}", dbl.ToString(FractionalFormat), description);
            // Trim removes the trailing space when the unit label is empty.
            return s.Trim();
        }

        #endregion //Format

        #region Parse

        /// <summary>
        /// Parses a string to a <see cref="TimeSpan"/> value.
        /// </summary>
        /// <param name="value">The string to parse.</param>
        /// <exception cref="FormatException">is thrown when the <paramref name="value"/> could not be parsed to a <see cref="TimeSpan"/>.</exception>
        /// <seealso cref="Format(TimeSpan, TimeSpanFormat)" />
        /// <seealso cref="TimeSpanEditor.Parse(string,TimeSpanFormatInfo)" />
        public static TimeSpan Parse(string value)
        {
            TimeSpanFormat format = TimeSpanFormat.Standard;
            return Parse(value,
                TimeSpanDaysPerWeek.Seven,
                Shared.SR.GetString("TimeSpanEditor_WeekDisplayStringSingular"),
                Shared.SR.GetString("TimeSpanEditor_DayDisplayStringSingular"),
                Shared.SR.GetString("TimeSpanEditor_HourDisplayStringSingular"),
                Shared.SR.GetString("TimeSpanEditor_MinuteDisplayStringSingular"),
                out format);
        }

        /// <summary>
        /// Parses a string to a <see cref="TimeSpan"/> value using the specified <see cref="TimeSpanFormatInfo"/>.
        /// </summary>
        /// <param name="value">The string to parse.</param>
        /// <param name="formatInfo"><see cref="TimeSpanFormatInfo"/> used to parse the string to a <see cref="TimeSpan"/>.</param>
        /// <exception cref="FormatException">is thrown when the <paramref name="value"/> could not be parsed to a <see cref="TimeSpan"/>.</exception>
        public static TimeSpan Parse(string value, TimeSpanFormatInfo formatInfo)
        {
            TimeSpanFormat format = TimeSpanFormat.Standard;
            return Parse(value, formatInfo, out format);
        }

        /// <summary>
        /// Parses a string to a <see cref="TimeSpan"/> value using the specified <see cref="TimeSpanFormatInfo"/>.
        /// </summary>
        /// <param name="value">The string to parse.</param>
        /// <param name="formatInfo"><see cref="TimeSpanFormatInfo"/> used to parse the string to a <see cref="TimeSpan"/>.</param>
        /// <param name="format">The <see cref="TimeSpanFormat"/> of the <see cref="TimeSpan"/> parsed by the editor.</param>
        /// <exception cref="FormatException">is thrown when the <paramref name="value"/> could not be parsed to a <see cref="TimeSpan"/>.</exception>
        public static TimeSpan Parse(string value, TimeSpanFormatInfo formatInfo, out TimeSpanFormat format)
        {
            if (formatInfo == null)
                throw new System.ArgumentNullException("formatInfo");

            return Parse(value, 
                formatInfo.DaysPerWeek,
                formatInfo.WeekDisplayStringSingular,
                formatInfo.DayDisplayStringSingular,
                formatInfo.HourDisplayStringSingular,
                formatInfo.MinuteDisplayStringSingular,
                out format);
        }

        private static TimeSpan Parse(string value, 
            TimeSpanDaysPerWeek daysPerWeek, 
            string weekDisplayString, string dayDisplayString, 
            string hourDisplayString, string minuteDisplayString, 
            out TimeSpanFormat format)
        {
            const string decimalRegEx = @"[0-9]*\.?[0-9]+";
            // Until a cultural way of doing this is found, the user is restricted
            // to US format for decimals.

            // Defaults
            format = TimeSpanFormat.Standard;
            TimeSpan nextTimeSpan = TimeSpan.Zero;
            TimeSpan timeSpan = TimeSpan.Zero;

            // Invalid
            if (string.IsNullOrEmpty(value))
                return TimeSpan.MinValue;

            // Can't have a negative value. Negative TimeSpans are not allowed.
            if (value.Contains(CultureInfo.CurrentCulture.NumberFormat.NegativeSign))
                return TimeSpan.MinValue;

            // Dont allow TimeSpanDaysPerWeek.None
            if (daysPerWeek == TimeSpanDaysPerWeek.None)
                daysPerWeek = TimeSpanDaysPerWeek.Seven;

            double doubleValue = 0;

            // TimeSpan.TryParse recognizes integers as timespans however, we want the user to
            // type passed a fractional portion.
            if (double.TryParse(value, out doubleValue))
            {
                if (doubleValue < 0)
                    return TimeSpan.MinValue;

                // Reject the value if it is too big.
                if (doubleValue > TimeSpanEditor.MaxValue.Days)
                    return TimeSpan.MinValue;

                doubleValue = Math.Round(doubleValue, DecimalPlaces);
                format = TimeSpanFormat.Days;
                if (doubleValue != 0)
                    return TimeSpan.FromDays(doubleValue);

                return TimeSpan.Zero;
            }
            else
            {
                // Text in TimeSpan's own syntax, such as "1:30:00", is accepted as is. The format
                // out value stays Standard, so the value is later shown with TimeSpan.ToString.
                if (TimeSpan.TryParse(value, out nextTimeSpan))
                {
                    return nextTimeSpan;
                }

                try
                {
                    // Only the first character of each unit string is used, so "5 w", "5w" and "5
                    // weeks" all match. The pattern allows no space or exactly one space between
                    // number and letter. Unit strings must not be empty, or Substring throws; the
                    // catch then turns that into TimeSpan.MinValue.
                    string regExMin = string.Format("{0}({1}| {1})", decimalRegEx, minuteDisplayString.Substring(0, 1));
                    string regExHr = string.Format("{0}({1}| {1})", decimalRegEx, hourDisplayString.Substring(0, 1));
                    string regExDay = string.Format("{0}({1}| {1})", decimalRegEx, dayDisplayString.Substring(0, 1));
                    string regExWeek = string.Format("{0}({1}| {1})", decimalRegEx, weekDisplayString.Substring(0, 1));

                    Match day = null;
                    Match hr = null;
                    Match week = null;
                    Match min = null;
                    // Units are tried in a fixed order: day, hour, week, then minute. Only the
                    // first unit that matches is used, so "1 week 2 days" parses as 2 days. If two
                    // unit strings share a first letter, the earlier unit in this order always
                    // wins.
                    day = Regex.Match(value, regExDay, RegexOptions.IgnoreCase);
                    if (day == null || !day.Success)
                        hr = Regex.Match(value, regExHr, RegexOptions.IgnoreCase);

                    if (day == null || !day.Success)
                        if (hr == null || !hr.Success)
                            week = Regex.Match(value, regExWeek, RegexOptions.IgnoreCase);

                    if (day == null || !day.Success)
                        if (hr == null || !hr.Success)
                            if (week == null || !week.Success)
                                min = Regex.Match(value, regExMin, RegexOptions.IgnoreCase);

                    // Reached only when the day pattern failed, because an earlier line sets day
                    // and its Match is never null. Since day is non-null, the first clause is
                    // false and the whole test short-circuits to false. So this block never
                    // returns, and a string that matches no unit falls through to the final else
                    // below.
                    if (day == null && !day.Success &&
                       hr == null && !hr.Success &&
                       week == null && !week.Success &&
                       min == null && !min.Success)
                    {
                        return TimeSpan.MinValue;
                    }

                    string dayValue = (day == null || !day.Success) ? string.Empty : Regex.Match(day.Value, decimalRegEx).Value;
                    string hourValue = (hr == null || !hr.Success) ? string.Empty : Regex.Match(hr.Value, decimalRegEx).Value;
                    string weekValue = (week == null || !week.Success) ? string.Empty : Regex.Match(week.Value, decimalRegEx).Value;
                    string minuteValue = (min == null || !min.Success) ? string.Empty : Regex.Match(min.Value, decimalRegEx).Value;

                    double number = 0;
                    // Verify the value of the decimal and determine the TimeSpanFormat
                    if (!string.IsNullOrEmpty(dayValue))
                    {
                        if (!double.TryParse(dayValue, out number))
                            return TimeSpan.MinValue;

                        format = TimeSpanFormat.Days;
                    }
                    else if (!string.IsNullOrEmpty(hourValue))
                    {
                        if (!double.TryParse(hourValue, out number))
                            return TimeSpan.MinValue;

                        format = TimeSpanFormat.Hours;
                    }
                    else if (!string.IsNullOrEmpty(weekValue))
                    {
                        if (!double.TryParse(weekValue, out number))
                            return TimeSpan.MinValue;

                        format = TimeSpanFormat.Weeks;
                    }
                    else if (!string.IsNullOrEmpty(minuteValue))
                    {
                        if (!double.TryParse(minuteValue, out number))
                            return TimeSpan.MinValue;

                        format = TimeSpanFormat.Minutes;
                    }
                    else
                    {
                        return TimeSpan.MinValue;
                    }

                    if (number == 0)
                        return TimeSpan.Zero;

                    // Set the span based upon the decimal and its type
                    switch (format)
                    {
                        case TimeSpanFormat.Minutes:
                            // Minutes are floored, so "2.9m" gives 2 minutes. This mirrors Format,
                            // which casts TotalMinutes to int, so a minute value never shows a
                            // fraction.
                            timeSpan = TimeSpan.FromMinutes(Math.Floor(number));
                            break;
                        case TimeSpanFormat.Hours:
                            timeSpan = TimeSpan.FromHours(number);
                            break;
                        case TimeSpanFormat.Days:
                            timeSpan = TimeSpan.FromDays(number);
                            break;
                        case TimeSpanFormat.Weeks:
                            // Use TimeSpanFormatInfo.DaysPerWeek
                            if(format == TimeSpanFormat.Weeks)
                                number = number * (int)daysPerWeek;
                            timeSpan = TimeSpan.FromDays(number);
                            break;
                    }

                    DateTime maxDateTime = DateTime.MaxValue;
                    TimeSpan maxSpan = maxDateTime.Subtract(DateTime.MinValue);
                    // This limit is the same span as TimeSpanEditor.MaxValue. Results past it are
                    // reported as failure and are not clamped.
                    if (timeSpan > maxSpan)
                        return TimeSpan.MinValue;
                }
                catch
                {
                    return TimeSpan.MinValue;
                }
            }

            return timeSpan;
        }

        #endregion //Parse

        #region VerifyMinMax
        internal static bool VerifyMinMax(ref TimeSpan value, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            TimeSpan min;
            TimeSpan max;

            TimeSpanEditor.GetMinMax(owner, ownerContext, out min, out max);

            return TimeSpanEditor.VerifyMinMax(ref value, min, max);
        }

        /// <summary>
        /// The value is clamped into [min, max] and false is returned if clamping happened. The max
        /// test runs last, so if min is greater than max the value ends at max.
        /// </summary>
        internal static bool VerifyMinMax(ref TimeSpan value, TimeSpan min, TimeSpan max)
        {
            bool isValid = true;

            if (value < min)
            {
                value = min;
                isValid = false;
            }

            if (value > max)
            {
                value = max;
                isValid = false;
            }

            return isValid;
        }
        #endregion //VerifyMinMax

        #endregion //Public Methods

        #region Public Properties

        #region SpinButtonVisible

        /// <summary>
        /// Returns/Sets whether there is a spin buttons.
        /// </summary>
        public bool SpinButtonVisible
        {
            get { return this.spinButtonVisible; }
            set
            {
                if (this.spinButtonVisible == value)
                    return;

                // The spin button is created lazily and kept after hiding, so showing it again
                // reuses the same instance.
                if (value &&  null == this.spinButton)
                    this.spinButton = new TimeSpanEditorSpinButton(this);

                this.spinButtonVisible = value;

                this.BumpEditorButtonsVersion();

                this.NotifyPropChange(UltraWinEditors.PropertyID.SpinButtonVisible);
                this.NotifyPropChange(UltraWinEditors.EditorButtonPropertyId.EditorButton);
            }
        }

        #endregion //SpinButtonVisible

        #region SpinButtonAlignment

        /// <summary>
        /// Returns/Sets the alignment of the spin button.
        /// </summary>
        public ButtonAlignment SpinButtonAlignment
        {
            get { return this.spinButtonAlignment; }
            set
            {
                if (this.spinButtonAlignment == value)
                    return;

                this.spinButtonAlignment = value;

                // A hidden spin button is in neither list, so moving it does not require a
                // rebuild.
                if (this.SpinButtonVisible)
                    this.BumpEditorButtonsVersion();

                this.NotifyPropChange(UltraWinEditors.PropertyID.SpinButtonAlignment);
                this.NotifyPropChange(UltraWinEditors.EditorButtonPropertyId.EditorButton);
            }
        }

        #endregion //SpinButtonAlignment

        #endregion //Public Properties

        #region Events

        /// <summary>
        /// Occurs when the text changes.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event EventHandler TextChanged;

        #endregion //Events

        #region Private Methods

        #region OnTextBoxTextChanged

        internal override void OnTextBoxTextChanged(bool fireValueChanged)
        {
            // false is passed so the base never raises ValueChanged. This method decides that
            // itself by comparing with lastValue.
            base.OnTextBoxTextChanged(false);

            if (this.IsInEditMode == false)
                return;

            if (null != this.TextChanged)
                this.TextChanged(this, EventArgs.Empty);

            EmbeddableUIElementBase element = this.ElementBeingEdited;
            EmbeddableEditorOwnerBase owner = element?.Owner;
            object ownerContext = (element != null && owner != null) ? element.OwnerContext : null;
            if (null == owner)
                return;

            string editText = this.CurrentEditText;
            
            TimeSpanFormatInfo formatInfo = this.GetFormatInfo(owner, ownerContext);

            FormattedTimeSpan currentValue = FormattedTimeSpan.Empty;
            TimeSpanFormat format = currentValue.Format;
            currentValue = FormattedTimeSpan.Empty;
            TimeSpan currentSpan = currentValue.TimeSpan;

            if (!string.IsNullOrEmpty(editText))
            {
                currentSpan = TimeSpanEditor.Parse(editText, formatInfo, out format);
            }

            bool valueChanged = false;

            // A successful parse always counts as a change when the last value was a failed parse,
            // because MinValue never equals a real span.
            if (currentSpan != TimeSpan.MinValue)
            {
                FormattedTimeSpan formattedTimeSpan = new FormattedTimeSpan(currentSpan, format);

                // if the value changed, then raise the ValueChanged event
                if (!formattedTimeSpan.Equals(this.lastValue))
                {
                    valueChanged = true;

                    Type type = owner.GetDataType(ownerContext);

                    // if the column is bound to FormattedTimeSpan then we shouldn't store the Format in the editor context
                    // because that would break the binding. The BeforeExitEditModeEventArgs will do this for us
                    if (type != typeof(FormattedTimeSpan))
                        owner.SetEditorContext(ownerContext, format);
                    
                    this.lastValue = formattedTimeSpan;
                }
            }
            else
            {
                // A change is reported only on the first failed parse after a good value. Further
                // invalid keystrokes do not raise ValueChanged again.
                valueChanged = this.lastValue.TimeSpan != TimeSpan.MinValue;

                // Use the last format. The user may be erasing the text
                this.lastValue = new FormattedTimeSpan(TimeSpan.MinValue, format);
            }

            // fire the ValueChanged event if the value changed and the fireValueChanged is true
            if (fireValueChanged && valueChanged)
                this.RaiseValueChangedEvent();
        }

        #endregion //OnTextBoxTextChanged

        #region OnAfterEnterEditMode

        /// <summary>
        /// Overriden
        /// </summary>
        protected override void OnAfterEnterEditMode()
        {
            // lastValue is reset first, so a value that cannot be converted leaves Empty as the
            // baseline.
            this.lastValue = FormattedTimeSpan.Empty;
            
            EmbeddableUIElementBase element = this.ElementBeingEdited;
            EmbeddableEditorOwnerBase owner = element?.Owner;
            object ownerContext = (element != null) ? element.OwnerContext : null;
            if (null != owner)
            {
                FormattedTimeSpan currentValue = FormattedTimeSpan.Empty;
                TimeSpan timeSpan = currentValue.TimeSpan;

                Nullable<TimeSpanFormat> format;
                object value = owner.GetValue(ownerContext);
                format = null;
                if (ConvertToTimeSpan(value, out timeSpan, out format))
                {
                    currentValue = FormattedTimeSpan.Empty;
                    TimeSpanFormat timeSpanFormat = currentValue.Format;

                    // A format carried inside a FormattedTimeSpan value wins over the editor
                    // context.
                    if (!format.HasValue)
                    {
                        object editorContext = owner.GetEditorContext(ownerContext);
                        if (editorContext is TimeSpanFormat)
                            timeSpanFormat = (TimeSpanFormat)editorContext;
                    }
                    else
                    {
                        timeSpanFormat = format.Value;
                    }

                    // Record the last value so the ValueChanged event isn't raised if the user didn't change the value
                    this.lastValue = new FormattedTimeSpan(timeSpan, timeSpanFormat);
                }
            }

            // Must call after setting the last value
            base.OnAfterEnterEditMode();
        }

        #endregion //OnAfterEnterEditMode

        #region GetMinMax

        internal static void GetMinMax(EmbeddableEditorOwnerBase owner, object ownerContext,
            out TimeSpan min, out TimeSpan max)
        {
            object minObj = owner.GetMinValue(ownerContext);
            object maxObj = owner.GetMaxValue(ownerContext);

            if (minObj is TimeSpan)
                min = (TimeSpan)minObj;
            else if (minObj is FormattedTimeSpan)
            {
                FormattedTimeSpan formattedSpan = (FormattedTimeSpan)minObj;
                min = formattedSpan.TimeSpan;
            }
            else if (minObj is Nullable<TimeSpan>)
                min = ((Nullable<TimeSpan>)minObj).Value;
            else
                min = TimeSpanEditor.MinValue;

            if (maxObj is TimeSpan)
                max = (TimeSpan)maxObj;
            else if (maxObj is FormattedTimeSpan)
            {
                FormattedTimeSpan formattedSpan = (FormattedTimeSpan)maxObj;
                max = formattedSpan.TimeSpan;
            }
            else if (maxObj is Nullable<TimeSpan>)
                max = ((Nullable<TimeSpan>)maxObj).Value;
            else
                max = TimeSpanEditor.MaxValue;
        }

        #endregion //GetMinMax

        #region Validate

        /// <summary>
        /// Validates a value.
        /// </summary>
        /// <param name="text">The text to validate.</param>
        /// <param name="formatInfo">The <see cref="TimeSpanFormatInfo"/> used to validate the <paramref name="text"/>.</param>
        /// <param name="minValue">The minimum <see cref="TimeSpan"/> value.</param>
        /// <param name="maxValue">The maximum <see cref="TimeSpan"/> value.</param>
        /// <param name="allowNull">A flag indicating if the editor represents a nullable type.</param>
        /// <param name="errorMessage">Receives the error message.</param>
        /// <returns>A <see cref="TimeSpanEditorInvalidValueReason"/> indicating why the text is invalid, or <see cref="TimeSpanEditorInvalidValueReason.None"/> if the text value is valid.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        public static TimeSpanEditorInvalidValueReason Validate(
            string text,
            TimeSpanFormatInfo formatInfo,
            TimeSpan minValue, TimeSpan maxValue,
            bool allowNull,
            out string errorMessage)
        {
            errorMessage = null;

            TimeSpanEditorInvalidValueReason invalidReason = TimeSpanEditorInvalidValueReason.None;

            // Is the string empty?
            if (string.IsNullOrEmpty(text)) 
            {
                // Null value indicated?
                if (allowNull)
                    return invalidReason;

                errorMessage = Shared.SR.GetString("TimeSpanEditor_InvalidValue_ValueIsNull");

                return TimeSpanEditorInvalidValueReason.ValueIsNull;
            }

            TimeSpanFormat format = TimeSpanFormat.Standard;
            // text is known to be non-empty here, so Parse always runs.
            TimeSpan validValue = string.IsNullOrEmpty(text) ? TimeSpan.Zero : TimeSpanEditor.Parse(text, formatInfo, out format);

            if (validValue == TimeSpan.MinValue)
            {
                // value is not a TimeSpan
                invalidReason = TimeSpanEditorInvalidValueReason.CouldNotParse;
                errorMessage = Shared.SR.GetString("TimeSpanEditor_InvalidValue_CouldNotParse", text);
            }
            else
            {
                TimeSpan timeSpan = validValue;

                string validStr = null;
                string minStr = null;

                if (!TimeSpanEditor.VerifyMinMax(ref timeSpan, minValue, maxValue))
                {
                    // After the failed VerifyMinMax, timeSpan holds the clamped limit, either min
                    // or max. minStr is that limit's text in the typed format.
                    minStr = TimeSpanEditor.Format(timeSpan, format, formatInfo);
                    validStr = TimeSpanEditor.Format(validValue, format, formatInfo);
                    // The comparison uses the unclamped value to tell which limit was crossed.
                    if (validValue < minValue)
                    {
                        invalidReason = TimeSpanEditorInvalidValueReason.LessThanMin;
                        errorMessage = Shared.SR.GetString("TimeSpanEditor_InvalidValue_LessThanMin", validStr, minStr);
			        }
                    else
                    {
                        invalidReason = TimeSpanEditorInvalidValueReason.GreaterThanMax;
                        errorMessage = Shared.SR.GetString("TimeSpanEditor_InvalidValue_GreaterThanMax", validStr, minStr);
                    }
                }
            }

            return invalidReason;

        }

        #endregion //Validate

        #region SetValue

        internal void SetValue(EmbeddableEditorOwnerBase owner,
            object ownerContext,
            TimeSpan timeSpan,
            TimeSpanFormat format,
            bool setEditorContext)
        {
            FormattedTimeSpan formattedSpan = new FormattedTimeSpan(timeSpan, format);

            // With an editor context, the owner stores a plain TimeSpan and the format lives
            // beside it. Otherwise the format travels inside the FormattedTimeSpan value.
            if (setEditorContext)
            {
                owner.SetEditorContext(ownerContext, formattedSpan.Format);
                this.Value = formattedSpan.TimeSpan;
            }
            else
            {
                this.Value = formattedSpan;
            }

            // Record the last value so the ValueChanged event isn't raised if the user didn't change the value
            this.lastValue = formattedSpan;
        }

        #endregion //SetValue

        #region OnSubObjectPropChanged

        /// <summary>
        /// Overriden. Called when a property has changed on a sub object of this object.
        /// </summary>
        /// <param name="propChange">A <see cref="Shared.PropChangeInfo"/> containing information about the change that occurred.</param>
        protected override void OnSubObjectPropChanged(Shared.PropChangeInfo propChange)
        {
            // A change to either user button collection invalidates the merged lists, which
            // include the spin button.
            if(propChange.Source == this.ButtonsRight || propChange.Source == this.ButtonsLeft)
                this.BumpEditorButtonsVersion();

 	        base.OnSubObjectPropChanged(propChange);
        }
        #endregion //OnSubObjectPropChanged

        #region BumpEditorButtonsVersion

        private void BumpEditorButtonsVersion()
        {
            // The counter wraps to MinValue instead of overflowing. Because the button lists
            // compare for inequality, any change still marks them dirty.
            if (this.editorButtonsVersion == Int32.MaxValue)
                this.editorButtonsVersion = Int32.MinValue;
            else
                this.editorButtonsVersion++;
        }

        #endregion //BumpEditorButtonsVersion

        #endregion //Private Methods

        #region Private Properties

        #region ButtonsRightInternal

        internal override EditorButtonsCollection ButtonsRightInternal
        {
            get
            {
                if (null == this.buttonsRightInternal)
                    this.buttonsRightInternal = new TimeSpanEditorButtons(this, ButtonAlignment.Right);

                return this.buttonsRightInternal;
            }
        }

        #endregion //ButtonsRightInternal

        #region ButtonsLeftInternal

        internal override EditorButtonsCollection ButtonsLeftInternal
        {
            get
            {
                if (null == this.buttonsLeftInternal)
                    this.buttonsLeftInternal = new TimeSpanEditorButtons(this, ButtonAlignment.Left);

                return this.buttonsLeftInternal;
            }
        }

        #endregion //ButtonsLeftInternal
        #endregion //Private Properties

        #region TimeSpanEditorButtons class

        private class TimeSpanEditorButtons : EditorButtonsCollection
        {
            #region Memebers
            private TimeSpanEditor timeSpanEditor;
            private ButtonAlignment buttonAlignment;
            /// <summary>
            /// Starting at Int32.MinValue differs from the editor's initial 0, so the first List
            /// access always builds the list.
            /// </summary>
            private int buttonsVersion = Int32.MinValue;
            #endregion //Members

            #region Constructor

            internal TimeSpanEditorButtons(TimeSpanEditor timeSpanEditor, ButtonAlignment buttonAlignment)
            {
                this.timeSpanEditor = timeSpanEditor;
                this.buttonAlignment = buttonAlignment;
            }
            #endregion //Constructor

            #region List

            private System.Collections.ArrayList list;
            protected override System.Collections.ArrayList List
            {
                get
                {
                    this.VerifyList();

                    return this.list;
                }
            }
            #endregion //List

            #region VerifyList

            private void VerifyList()
            {
                if (this.IsDirty == false)
                    return;

                // The public ButtonsRight and ButtonsLeft give the user's buttons. This wrapper
                // adds the spin button to them for its own side.
                EditorButtonsCollection from = (this.buttonAlignment != ButtonAlignment.Left) ? this.timeSpanEditor.ButtonsRight : this.timeSpanEditor.ButtonsLeft;

                // create the list if it isn't already created
                if (null == this.list)
                    this.list = new System.Collections.ArrayList(from.Count);

                this.list.Clear();
                this.list.AddRange(from);

                // if the spin button is visible and its alignment matches this side,
                // then add it at the outer edge of the list
                if (this.timeSpanEditor.SpinButtonVisible &&
                    this.buttonAlignment == this.timeSpanEditor.SpinButtonAlignment)
                {
                    // spinButton is non-null here, because the SpinButtonVisible setter creates it
                    // before it turns visible.
                    this.timeSpanEditor.spinButton.InitializeEditor(this.timeSpanEditor);

                    // The spin button sits at the outer edge: last on the right, first on the
                    // left.
                    if (this.buttonAlignment != ButtonAlignment.Left)
                        this.list.Add(this.timeSpanEditor.spinButton);
                    else
                        this.list.Insert(0, this.timeSpanEditor.spinButton);
                }

                this.buttonsVersion = this.timeSpanEditor.editorButtonsVersion;
            }
            private bool IsDirty { get { return this.buttonsVersion != this.timeSpanEditor.editorButtonsVersion; } }
            #endregion //VerifyList
        }

        #endregion //TimeSpanEditorButtons class

        #region TimeSpanEditorDefaultOwner class

        internal class TimeSpanEditorDefaultOwner : DefaultEditorOwner
        {
            #region Memebers
            
            private TimeSpanFormatInfo timeSpanFormatInfo;
            private Dictionary<object, TimeSpanFormat> editorContextDictionary;

            #endregion //Memebers
                
            #region Constructor

            internal TimeSpanEditorDefaultOwner(TimeSpanFormatInfo timeSpanFormatInfo)
            {
                if (timeSpanFormatInfo == null)
                    throw new ArgumentNullException("timeSpanFormatInfo");

                this.timeSpanFormatInfo = timeSpanFormatInfo;
            }

            #endregion //Constructor

            #region GetExtendedInfo

            public override bool GetExtendedInfo(object ownerContext, ref object info)
            {
                if (info is TimeSpanFormatInfo)
                {
                    TimeSpanFormatInfo formatInfo = info as TimeSpanFormatInfo;
                    // The caller's object is filled in place from the stored info and is not
                    // replaced.
                    formatInfo.InitializeFrom(this.timeSpanFormatInfo);
                    return true;
                }
                
                return base.GetExtendedInfo(ownerContext, ref info);
            }

            #endregion //GetExtendedInfo

            #region GetEditorContext

            public override object GetEditorContext(object ownerContext)
            {
                // Days is returned for unknown or null contexts. Because of this, callers always
                // see a TimeSpanFormat here and never null.
                TimeSpanFormat editorContext = TimeSpanFormat.Days;
                if (null != ownerContext && null != this.editorContextDictionary)
                    this.editorContextDictionary.TryGetValue(ownerContext, out editorContext);

                return editorContext;
            }

            #endregion //GetEditorContext

            #region SetEditorContext

            public override void SetEditorContext(object ownerContext, object editorContext)
            {
                // Contexts that are not TimeSpanFormat are ignored, and a null ownerContext makes
                // the dictionary throw.
                if (editorContext is TimeSpanFormat)
                {
                    if (null == this.editorContextDictionary)
                        this.editorContextDictionary = new Dictionary<object, TimeSpanFormat>();

                    // Remove then Add replaces an existing entry. The dictionary's Add would throw
                    // on a duplicate key.
                    if (this.editorContextDictionary.ContainsKey(ownerContext))
                        this.editorContextDictionary.Remove(ownerContext);

                    this.editorContextDictionary.Add(ownerContext, (TimeSpanFormat)editorContext);
                }
            }

            #endregion //SetEditorContext
        }

        #endregion //TimeSpanEditorDefaultOwner class
    }
}
