/*
 * Models one Windows time zone built from registry-style time zone data and converts UTC times
 * into that zone's local time. A zone's transition rules live in a TZI value, either parsed from
 * the 44-byte registry layout or taken from per-year entries loaded by SetDynamicDSTEntries.
 * IsDaylightSavingTime uses TZIFromYear to pick the rule for a year, falling back to the zone's
 * own rule, and ToLocalTime uses that answer to choose which offsets to subtract. The nested
 * TimeZoneInfoList lazily builds a case-insensitive, lock-guarded cache of zones keyed by standard
 * name, which FromStandardName and CurrentTimeZone look up.
 */
#region Using directives

using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Text;

#endregion Using directives

namespace Infragistics.Win
{
    /// <summary>
    /// Provides apis to deal with TimeZone and Day Light Savings Time
    /// </summary>
    public class TimeZoneInfo : IComparable
    {
        #region Private Variables

        /// <summary>
        /// Registry paths for the time zone keys on NT-family and 9x-family Windows.
        /// </summary>
        internal const string WIN_NT_REG_KEY_PATH = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Time Zones";
        internal const string WIN_9X_REG_KEY_PATH = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Time Zones";
        /// <summary>
        /// SetDynamicDSTEntries reads a key with this name: its value names are parsed as years,
        /// and each value holds a 44-byte rule.
        /// </summary>
        internal const string DYNAMIC_DST_REGISTRY_KEY_NAME = "Dynamic DST";

        /// <summary>
        /// Three 4-byte bias ints, then two 16-byte SYSTEMTIME blocks: 12 + 16 + 16 = 44. These
        /// match the offsets 0, 12 and 28 that the TZI byte constructor reads.
        /// </summary>
        internal const int TZI_BYTES = 44;

        // Stores the same info as the one in the Dynamic DST registry key for each year.
        // 
        private TZI[] dynamicDSTEntries;
		
		// TZI structure which is essentially the data from BOTH the TZI structure and the 
		// REG_TZI_FORMAT structure as defined at http://msdn.microsoft.com/en-us/library/windows/desktop/ms724253(v=vs.85).aspx
		// 
        private TZI tzi;

        // Following fields store the utc offsets. For example utcOffset is +5:30 for IST timezone.
        private TimeSpan utcOffset = TimeSpan.Zero;
        /// <summary>
        /// These hold standardBias and daylightBias. They are added on top of utcOffset, not full
        /// offsets in their own right: ToLocalTime subtracts daylightUtcOffset as well as utcOffset
        /// during daylight time.
        /// </summary>
        private TimeSpan standardUtcOffset = TimeSpan.Zero;
        private TimeSpan daylightUtcOffset = TimeSpan.Zero;

        // Description about the time zone. For example "(GMT+05:30) Sri Jayawardenepura".
        private string displayName = string.Empty;

        // This is the standard name for the zone.
        // THis also corresponds to the key for the registry key for this time zone in 
        // winnt/current ... TimeZones registry key.
        private string standardName = string.Empty;

        // This name is obtained from the timezone info from the registry.
        private string daylightName = string.Empty;

        // Index is where this time zone appears in the registry. It is uinique across all time 
        // zones for a given system.
        private int index = -1;

        // Day when standard time starts.
        private DateTime standardDate = DateTime.MinValue;

        // Day when daylight savings time starts. 
        private DateTime daylightDate = DateTime.MinValue;

        #endregion // Private Variables

        #region Constructor

        /// <summary>
        /// Takes already computed values and leaves tzi and dynamicDSTEntries at their defaults.
        /// The zero-filled tzi fails IsValid, so IsDaylightSavingTime returns false for such a zone
        /// unless SetDynamicDSTEntries later supplies per-year entries. Here the two dates are only
        /// reported by the properties and by Dump.
        /// </summary>
        internal TimeZoneInfo(int utcOffsetInMinutes,
                            int standardUtcOffsetInMinutes,
                            int daylightUtcOffsetInMinutes,
                            string displayName,
                            string standardName,
                            string daylightName,
                            DateTime standardDate,
                            DateTime daylightDate,
                            int index)
        {
            this.utcOffset = new TimeSpan(0, utcOffsetInMinutes, 0);

            this.standardUtcOffset = new TimeSpan(0, standardUtcOffsetInMinutes, 0);

            this.daylightUtcOffset = new TimeSpan(0, daylightUtcOffsetInMinutes, 0);

            this.displayName = displayName;
            this.standardName = standardName;
            this.daylightName = daylightName;

            this.daylightDate = daylightDate;
            this.standardDate = standardDate;

            this.index = index;
        }

        /// <summary>
        /// Parses the raw bytes through TZI, which throws if fewer than 44 bytes are given. The
        /// offsets and both transition dates are then copied out of that parsed rule.
        /// </summary>
        internal TimeZoneInfo(string displayName,
                            string standardName,
                            string daylightName,
                            int index,
                            byte[] timeZoneInfo)
        {
            this.displayName = displayName;
            this.standardName = standardName;
            this.daylightName = daylightName;
            this.index = index;

            // The rule is resolved for the year current at construction, so StandardDate and
            // DaylightDate keep showing that year's transitions.
            this.tzi = new TZI( (short)DateTime.Today.Year, timeZoneInfo );

            this.utcOffset = new TimeSpan( 0, tzi.bias, 0 );
            this.standardUtcOffset = new TimeSpan( 0, tzi.standardBias, 0 );
            this.daylightUtcOffset = new TimeSpan( 0, tzi.daylightBias, 0 );
            this.standardDate = tzi.StandardDate;
            this.daylightDate = tzi.DaylightDate;
        }

        #endregion // Constructor

        #region Public Properties

        /// <summary>
        /// Returns the difference between Universal Time Coordinated and local time.
        /// </summary>
        public TimeSpan UtcOffset
        {
            get
            {
                return this.utcOffset;
            }
        }

        /// <summary>
        /// Returns the offset for standard time. 
        /// </summary>
        public TimeSpan StandardUtcOffset
        {
            get
            {
                return this.standardUtcOffset;
            }
        }

        /// <summary>
        /// Returns the offset for daylight time.
        /// </summary>
        public TimeSpan DaylightUtcOffset
        {
            get
            {
                return this.daylightUtcOffset;
            }
        }

        /// <summary>
        /// Returns display name. For example (GMT+05:30) Sri Jayawardenepura.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return this.displayName;
            }
        }

        /// <summary>
        /// Returns the index of this time zone that is unique across all the 
        /// time zones on the system.
        /// </summary>
        public int Index
        {
            get
            {
                return this.index;
            }
        }

        /// <summary>
        /// Returns the date when standard time starts.
        /// </summary>
        public DateTime StandardDate
        {
            get
            {
                return this.standardDate;
            }
        }

        /// <summary>
        /// Returns the date when daylight time starts.
        /// </summary>
        public DateTime DaylightDate
        {
            get
            {
                return this.daylightDate;
            }
        }

        /// <summary>
        /// Returns current date and time for the time zone.
        /// </summary>
        public DateTime Now
        {
            get
            {
                // Converts the current UTC instant using this zone's own offsets, not the
                // machine's local zone.
                return this.ToLocalTime( DateTime.UtcNow );
            }
        }

        /// <summary>
        /// Returns the date for the current day in this time zone.
        /// </summary>
        public DateTime Today
        {
            get
            {
                DateTime localTime = this.Now;

                return localTime.Date;
            }
        }

        /// <summary>
        /// Returns the standard name.
        /// </summary>
        public string StandardName
        {
            get
            {
                return this.standardName;
            }
        }

        /// <summary>
        /// Returns the daylight name.
        /// </summary>
        public string DaylightName
        {
            get
            {
                return this.daylightName;
            }
        }

        /// <summary>
        /// Returns current time zone.
        /// </summary>
        public static TimeZoneInfo CurrentTimeZone
        {
            get
            {
                try
                {
                    // The machine zone's standard name is matched case-insensitively against the
                    // cached list. A name with no match yields null, because this overload does
                    // not throw; any exception raised while building the cache also yields null.
                    return TimeZoneInfo.FromStandardName( System.TimeZone.CurrentTimeZone.StandardName );
                }
                catch
                {
                    return null;
                }
            }
        }

        #endregion // Public Properties

        #region Public Methods

        /// <summary>
        /// Returns time zone info with display name.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.displayName;
        }


        /// <summary>
        /// Same as calling ToLocalTime(time, DateTimeKind.Unspecified).
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public DateTime ToLocalTime(DateTime time)
        {
            return this.ToLocalTime(time, DateTimeKind.Unspecified);
        }

        /// <summary>
        /// Returns local time.
        /// </summary>
        /// <param name="time"></param>
        /// <param name="kind"></param>
        /// <returns></returns>
        public DateTime ToLocalTime(DateTime time, DateTimeKind kind)
        {
            // An explicit Utc or Local kind overrides time.Kind. Unspecified defers to the value's
            // own Kind.
            DateTimeKind timeKind = kind == DateTimeKind.Unspecified ? time.Kind : kind;

            // Local input is treated as already converted. Utc and Unspecified input are both
            // treated as UTC.
            if (timeKind == DateTimeKind.Local)
                return time;

            DateTime localTime = time;

            // Example: bias 300 and daylightBias -60, in daylight time. UTC 17:00 minus (-1:00)
            // gives 18:00, then minus 5:00 gives 13:00. Outside daylight time only the 5:00 is
            // subtracted, giving 12:00.
            if (this.IsDaylightSavingTime(time))
            {
                localTime = time.Subtract(this.DaylightUtcOffset);
            }

            localTime = localTime.Subtract(this.UtcOffset);

            return localTime;
        }

        /// <summary>
        /// Returns boolean denoting whether the specified time is in Day Light Savings Time.
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public bool IsDaylightSavingTime(DateTime time)
        {
            // The object returned here by the private TZIFromYear() method is
            // null if a TZI structure could not be determined for the
            // year of the specified time.
            DateTime standardDate = DateTime.MinValue;
            DateTime daylightDate = DateTime.MinValue;

            // TZIFromYear returns a boxed TZI or null, since the struct itself cannot be null. On
            // null, the zone's own rule is copied and retargeted to the queried year so the
            // transitions are resolved for that year.
            object obj = this.TZIFromYear( time.Year );

            TZI tziQuery = obj != null
                ? (TZI)obj 
                : new TZI( (short)time.Year, this.tzi );

            standardDate = tziQuery.StandardDate;
            daylightDate = tziQuery.DaylightDate;

            // An invalid rule, such as a zone with no daylight time or a zero-filled tzi, gives
            // MinValue here. Such a zone is never in daylight time.
            if (daylightDate == DateTime.MinValue)
                return false;

            // Daylight time begins before standard time within the year, as when daylight starts
            // in March and ends in November. Only times between the two count.
            if (standardDate > daylightDate)
            {
                return (time >= daylightDate) && (time < standardDate);
            }

            // Daylight time wraps the year end, as when daylight starts in October and ends in
            // April. Times before the standard date or on or after the daylight date count.
            return (time < standardDate) || (time >= daylightDate);
        }

        /// <summary>
        /// Picks the dynamic rule for a year. An exact valid match is returned as is. A year
        /// earlier than every valid entry borrows the earliest entry, retargeted, but only if that
        /// entry has a relative rule it can recompute. Any other year, and any zone without
        /// entries, gets null.
        /// </summary>
        private object TZIFromYear(int year)
        {
            if ( year < DateTime.MinValue.Year || year > DateTime.MaxValue.Year )
                return null;

            if ( null == dynamicDSTEntries || dynamicDSTEntries.Length == 0 )
                return null;

            // minyear and min track the earliest valid entry and its position. min stays at Length
            // when no entry is valid, which blocks the fallback below.
            short minyear = (short)DateTime.MaxValue.Year;

            int min = dynamicDSTEntries.Length;

            for ( int i = 0; i < dynamicDSTEntries.Length; i++ )
            {
                TimeZoneInfo.TZI tzi = dynamicDSTEntries[ i ];

                if ( !tzi.IsValid )
                    continue;

                if ( tzi.year == (short)year )
                    return tzi;

                minyear = Math.Min( tzi.year, minyear );

                // When several entries share the earliest year, the last one seen wins.
                if ( minyear == tzi.year )
                    min = i;
            }

            if ( (short)year < minyear && min < dynamicDSTEntries.Length )
            {
                TimeZoneInfo.TZI tzi = dynamicDSTEntries[ min ];

                if ( tzi.CanCalculate )
                    return new TZI( (short)year, tzi );
            }

            return null;
        }

        /// <summary>
        /// Returns time zone with the specified standardName.
        /// </summary>
        /// <param name="standardName"></param>
        /// <param name="throwException"></param>
        /// <returns></returns>
        public static TimeZoneInfo FromStandardName(string standardName, bool throwException)
        {
            return TimeZoneInfoList.FromStandardName(standardName, throwException);
        }

        /// <summary>
        /// Returns time zone with the specified standardName.
        /// </summary>
        /// <param name="standardName"></param>
        /// <returns></returns>
        public static TimeZoneInfo FromStandardName(string standardName)
        {
            return TimeZoneInfoList.FromStandardName( standardName, false );
        }

        /// <summary>
        /// Emits one line of C# source that calls the first constructor with this zone's values.
        /// With a variable name of list it reads list.Add( new TimeZoneInfo( 300, 0, -60, "...",
        /// ..., 0 ) ); plus CRLF. Offsets are written as total minutes and each date as seven
        /// components; MinValue comes out as 1, 1, 1, 0, 0, 0, 0. String values are written between
        /// quotes exactly as stored.
        /// </summary>
        internal string Dump( string arrayListVariableName )
        {
            StringBuilder str = new StringBuilder(256);

            if ( arrayListVariableName != null && arrayListVariableName.Length > 0 )
                str.Append( arrayListVariableName + ".Add( " );

            str.Append( "new TimeZoneInfo( " );

            str.Append( this.UtcOffset.TotalMinutes );
            str.Append( ", " );
            str.Append( this.StandardUtcOffset.TotalMinutes );
            str.Append( ", " );
            str.Append( this.DaylightUtcOffset.TotalMinutes );
            str.Append( ", " );

            str.Append( '"' );
            str.Append( this.DisplayName );
            str.Append( '"' );
            str.Append( ", " );

            str.Append( '"' );
            str.Append( this.StandardName );
            str.Append( '"' );
            str.Append( ", " );

            str.Append( '"' );
            str.Append( this.DaylightName );
            str.Append( '"' );
            str.Append( ", " );

            str.Append( "new DateTime( " );
            str.Append( this.StandardDate.Year.ToString() + ", " );
            str.Append( this.StandardDate.Month.ToString() + ", " );
            str.Append( this.StandardDate.Day.ToString() + ", " );
            str.Append( this.StandardDate.Hour.ToString() + ", " );
            str.Append( this.StandardDate.Minute.ToString() + ", " );
            str.Append( this.StandardDate.Second.ToString() + ", " );
            str.Append( this.StandardDate.Millisecond.ToString() + " ), " );

            str.Append( "new DateTime( " );
            str.Append( this.DaylightDate.Year.ToString() + ", " );
            str.Append( this.DaylightDate.Month.ToString() + ", " );
            str.Append( this.DaylightDate.Day.ToString() + ", " );
            str.Append( this.DaylightDate.Hour.ToString() + ", " );
            str.Append( this.DaylightDate.Minute.ToString() + ", " );
            str.Append( this.DaylightDate.Second.ToString() + ", " );
            str.Append( this.DaylightDate.Millisecond.ToString() + " ), " );

            str.Append( this.Index );

            str.Append( " )" );

            if ( arrayListVariableName != null && arrayListVariableName.Length > 0 )
                str.Append( " )" );

            str.Append( ";" );
            str.Append( "\r\n" );

            return str.ToString();
        }

        /// <summary>
        /// Demands read permission on the key's path before reading it. Any exception, including a
        /// denied demand or a null key failing at Name, is swallowed and leaves the previous
        /// entries in place.
        /// </summary>
        internal void SetDynamicDSTEntries( Microsoft.Win32.RegistryKey dynamicDSTKey )
        {
            try
            {
                RegistryPermission perm = null;
                string name = dynamicDSTKey.Name;
                perm = new RegistryPermission( RegistryPermissionAccess.Read, name );
                perm.Demand( );

                SetDynamicDSTEntriesUnsafe( dynamicDSTKey );
            }
            catch
            {
            }
        }

        private void SetDynamicDSTEntriesUnsafe( Microsoft.Win32.RegistryKey dynamicDSTKey )
        {
            if ( dynamicDSTKey == null )
                return; ;

            // Value names that are not numeric years, or that fall outside DateTime's year range,
            // are skipped. So are values that are not byte arrays of exactly 44 bytes, and values
            // whose parse throws.
            string[] valueNames = dynamicDSTKey.GetValueNames( );

            if ( null == valueNames || valueNames.Length == 0 )
                return;

            System.Collections.ArrayList list = new ArrayList( valueNames.Length - 2 );

            for ( int i = 0; i < valueNames.Length; i++ )
            {
                string valueName = valueNames[ i ];

                short year;

                if ( !short.TryParse( valueName, out year ) )
                    continue;

                if ( year < DateTime.MinValue.Year || year > DateTime.MaxValue.Year )
                    continue;

                object obj = dynamicDSTKey.GetValue( valueName );
                byte[] value = obj as byte[];

                if ( value == null || value.Length != TimeZoneInfo.TZI_BYTES )
                    continue;

                try
                {
                    TZI tzi = new TimeZoneInfo.TZI( year, value );
                    list.Add( tzi );
                }
                catch
                {
                }
            }

            // The entries are replaced only if at least one value parsed. Their order follows the
            // registry's value order, which TZIFromYear does not depend on, since it scans every
            // entry.
            if ( list.Count > 0 )
                this.dynamicDSTEntries = list.ToArray( typeof( TimeZoneInfo.TZI ) ) as TimeZoneInfo.TZI[ ];
        }

        #endregion // Public Methods

        #region IComparable Implementation

        /// <summary>
        /// Sorts zones with larger bias first. Zones with the same bias are ordered by display
        /// name. A null or non-TimeZoneInfo argument compares as equal.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            TimeZoneInfo rhsTimeZone = obj as TimeZoneInfo;

            if (rhsTimeZone == null)
                return 0;

            if (rhsTimeZone.UtcOffset.TotalMinutes == this.UtcOffset.TotalMinutes)
            {
                return this.DisplayName.CompareTo( rhsTimeZone.DisplayName );
            }

            if (this.utcOffset > rhsTimeZone.utcOffset)
                return -1;
            else if (this.utcOffset < rhsTimeZone.utcOffset)
                return 1;

            return this.Index.CompareTo(rhsTimeZone.Index);
        }

        #endregion // IComparable Implementation

        #region Nested Data Structures

        // TZI structure which is essentially the data from BOTH the TZI structure and the 
        // REG_TZI_FORMAT structure as defined at http://msdn.microsoft.com/en-us/library/windows/desktop/ms724253(v=vs.85).aspx
        // 
        internal struct TZI
        {
            /// <summary>
            /// In minutes, following the Windows convention UTC = local + bias. standardBias and
            /// daylightBias are added to bias during the matching period.
            /// </summary>
            public int bias;
            public int standardBias;
            public int daylightBias;
            
            /// <summary>
            /// A SYSTEMTIME-shaped transition. A zero year makes the month, dayOfWeek and day a
            /// relative rule in which day is the occurrence from 1 to 5, with 5 meaning the last. A
            /// nonzero year makes them an absolute date, as GetDateHelper applies them.
            /// </summary>
            public short standardYear;
            public short standardMonth;
            public short standardDayOfWeek;
            public short standardDay;
            public short standardHour;
            public short standardMinute;
            public short standardSecond;
            
            public short daylightYear;
            public short daylightMonth;
            public short daylightDayOfWeek;
            public short daylightDay;
            public short daylightHour;
            public short daylightMinute;
            public short daylightSecond;

            /// <summary>
            /// The year the transitions are resolved for. It is supplied by the caller, not read
            /// from the bytes.
            /// </summary>
            public short year;

            /// <summary>
            /// Reads little-endian fields at fixed offsets: the biases at 0, 4 and 8, the standard
            /// transition from 12 and the daylight transition from 28. The milliseconds short at
            /// the end of each block is not read.
            /// </summary>
            public TZI( short year, byte[ ] timeZoneInfo )
            {
                if ( timeZoneInfo == null || timeZoneInfo.Length < TimeZoneInfo.TZI_BYTES )
                    throw new Exception( "Invalid byte stream specified in TimeZoneInfo.TZI constructor." );

                this.year = year;

                // REG_TZI_FORMAT structure as defined at http://msdn.microsoft.com/en-us/library/windows/desktop/ms724253(v=vs.85).aspx
                // 
                this.bias = BitConverter.ToInt32( timeZoneInfo, 0 );

                this.standardBias = BitConverter.ToInt32( timeZoneInfo, 4 );
                this.daylightBias = BitConverter.ToInt32( timeZoneInfo, 8 );

                this.standardYear = BitConverter.ToInt16( timeZoneInfo, 12 );
                this.standardMonth = BitConverter.ToInt16( timeZoneInfo, 12 + 2 );
                this.standardDayOfWeek = BitConverter.ToInt16( timeZoneInfo, 12 + 4 );
                this.standardDay = BitConverter.ToInt16( timeZoneInfo, 12 + 6 );
                this.standardHour = BitConverter.ToInt16( timeZoneInfo, 12 + 8 );
                this.standardMinute = BitConverter.ToInt16( timeZoneInfo, 12 + 10 );
                this.standardSecond = BitConverter.ToInt16( timeZoneInfo, 12 + 12 );

                this.daylightYear = BitConverter.ToInt16( timeZoneInfo, 28 );
                this.daylightMonth = BitConverter.ToInt16( timeZoneInfo, 28 + 2 );
                this.daylightDayOfWeek = BitConverter.ToInt16( timeZoneInfo, 28 + 4 );
                this.daylightDay = BitConverter.ToInt16( timeZoneInfo, 28 + 6 );
                this.daylightHour = BitConverter.ToInt16( timeZoneInfo, 28 + 8 );
                this.daylightMinute = BitConverter.ToInt16( timeZoneInfo, 28 + 10 );
                this.daylightSecond = BitConverter.ToInt16( timeZoneInfo, 28 + 12 );
            }

            /// <summary>
            /// Copies every rule field but substitutes the year, so one rule can be resolved for
            /// another year.
            /// </summary>
            public TZI( short year, TZI source )
            {
                this.year = year;
                this.bias = source.bias;
                this.standardBias = source.standardBias;
                this.daylightBias = source.daylightBias;
                this.standardYear = source.standardYear;
                this.standardMonth = source.standardMonth;
                this.standardDayOfWeek = source.standardDayOfWeek;
                this.standardDay = source.standardDay;
                this.standardHour = source.standardHour;
                this.standardMinute = source.standardMinute;
                this.standardSecond = source.standardSecond;
                this.daylightYear = source.daylightYear;
                this.daylightMonth = source.daylightMonth;
                this.daylightDayOfWeek = source.daylightDayOfWeek;
                this.daylightDay = source.daylightDay;
                this.daylightHour = source.daylightHour;
                this.daylightMinute = source.daylightMinute;
                this.daylightSecond = source.daylightSecond;
            }

            /// <summary>
            /// A zone without daylight time stores zero months and days, which makes it invalid.
            /// Invalid rules give MinValue dates and never count as daylight time.
            /// </summary>
            public bool IsValid
            {
                get
                {
                    return this.daylightMonth != 0
                        && this.daylightDay != 0 
                        && this.standardMonth != 0
                        && this.standardDay != 0;
                }
            }

            public bool CanCalculate
            {
                get 
                {
                    // True when at least one transition is relative (year zero), so TZIFromYear
                    // can project it onto an earlier year.
                    return this.standardYear == 0 || this.daylightYear == 0;
                }
            }

            public DateTime StandardDate
            {
                get
                {
                    if ( !this.IsValid )
                        return DateTime.MinValue;

                    DateTime date = DateTime.MinValue;

                    GetStandardDate( this, out date );

                    return date;
                }
            }

            public DateTime DaylightDate
            {
                get
                {
                    if ( !this.IsValid )
                        return DateTime.MinValue;

                    DateTime date;
                    GetDaylightDate( this, out date );

                    return date;
                }
            }

            private static bool GetStandardDate( TZI tzi, out DateTime date )
            {
                return GetDateHelper( tzi, true, out date );
            }

            private static bool GetDaylightDate( TZI tzi, out DateTime date )
            {
                return GetDateHelper( tzi, false, out date );
            }

            /// <summary>
            /// Resolves one transition for tzi.year. If the transition's own year field is nonzero,
            /// that month, day and time are used directly, and an impossible date returns false
            /// with MinValue. Otherwise the nth weekday of the month is computed.
            /// </summary>
            private static bool GetDateHelper( TZI tzi, bool standard, out DateTime date )
            {
                date = DateTime.MinValue;

                if ( !tzi.IsValid )
                    return false;

                int month = standard ? tzi.standardMonth : tzi.daylightMonth;
                int day = standard ? tzi.standardDay : tzi.daylightDay;
                int dayOfWeek = standard ? tzi.standardDayOfWeek : tzi.daylightDayOfWeek;
                int hour = standard ? tzi.standardHour : tzi.daylightHour;
                int minute = standard ? tzi.standardMinute : tzi.daylightMinute;
                int second = standard ? tzi.standardSecond : tzi.daylightSecond;

                bool validYear = !standard ? tzi.daylightYear != 0 : tzi.standardYear != 0;

                if ( validYear )
                {
                    try
                    {
                        date = new DateTime( tzi.year, month, day, hour, minute, second );
                        return true;
                    }
                    catch
                    {
                        return false;
                    }
                }

                // Example: March 2021, Sunday, day 2. March 1 is a Monday, so the scan reaches
                // Sunday March 7, and one added week gives March 14. With day 5, four added weeks
                // give April 4, which leaves the month, so one week back gives March 28, the last
                // Sunday.
                int nth = Math.Min( day, 5 );
                DayOfWeek desiredDayOfWeek = (DayOfWeek)dayOfWeek;

                date = new DateTime( tzi.year, month, 1, hour, minute, second );

                // Seven steps always reach the wanted weekday, since the first occurrence falls
                // between the 1st and the 7th.
                for ( int i = 1; i <= 7; i++ )
                {
                    if ( date.DayOfWeek == desiredDayOfWeek )
                        break;
                    else
                        date = date.AddDays( 1 );
                }

                if ( nth == 1 )
                    return true;

                for ( int i = 2; i <= nth; i++ )
                {
                    date = date.AddDays( 7 );
                }

                // The 5th occurrence lands at most on day 35, so a single step back of one week
                // always returns to the last occurrence in the month.
                if ( date.Month != month )
                    date = date.AddDays( -7 );

                return true;
            }
        }

        #endregion // Nested Data Structures
        
        #region TimeZoneInfoList Class

        internal static class TimeZoneInfoList
        {
            #region Private Vars

            /// <summary>
            /// Keyed by standard name, ignoring case. This object is also the lock guarding the
            /// first fill.
            /// </summary>
            private static Dictionary<string, TimeZoneInfo> list = new Dictionary<string, TimeZoneInfo>( StringComparer.InvariantCultureIgnoreCase );

            #endregion // Private Vars

            #region Methods

            /// <summary>
            /// Fills the cache once, under the lock, from Win.Utilities.GetTimeZones. If that list
            /// is empty the cache stays empty and the fill is retried on the next call. When two
            /// zones share a standard name, the first one is kept.
            /// </summary>
            private static void Initialize()
            {
                try
                {
                    System.Threading.Monitor.Enter( list );

                    if ( list.Count == 0 )
                    {
                        ArrayList zones = Win.Utilities.GetTimeZones();

                        int count = zones.Count;

                        for ( int i = 0; i < count; i++ )
                        {
                            TimeZoneInfo info = zones[ i ] as TimeZoneInfo;

                            string standardName = info.StandardName;

                            if ( !list.ContainsKey( standardName ) )
                            {
                                list.Add( info.StandardName, info );
                            }
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit( list );
                }
            }

            /// <summary>
            /// Looks up the zone after making sure the cache is filled. A missing name returns null
            /// unless throwException is set, in which case an ArgumentOutOfRangeException carries a
            /// localized message. A null name makes the dictionary throw ArgumentNullException.
            /// </summary>
            internal static TimeZoneInfo FromStandardName( string standardName, bool throwException )
            {
                Initialize();

                TimeZoneInfo result = null;
                list.TryGetValue( standardName, out result );

                if ( result == null && throwException )
                    throw new ArgumentOutOfRangeException( "standardName", Infragistics.Shared.SR.GetString( "TimeZoneInfoList_Exception_StandardNameDoesNotExist", standardName ) );

                return result;
            }

            #endregion // Methods
        }

        #endregion // TimeZoneInfoList Class
    }
}
