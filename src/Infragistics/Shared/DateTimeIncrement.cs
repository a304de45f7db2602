using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics.Shared
{
	/// <summary>
	/// Represents a Date Time Increment.
	/// </summary>
	[TypeConverter(typeof(Infragistics.Shared.DateTimeIncrementTypeConverter))]
	public class DateTimeIncrement
	{
		// Constructor(s)
		/// <summary>
		/// Constructor for the DateTimeIncrement class that initializes increments to zero.
		/// </summary>
		public DateTimeIncrement() {}
		/// <summary>
		/// Constructor for the DateTimeIncrement class.
		/// </summary>
		/// <param name="years">The Year Increment</param>
		/// <param name="months">The Month Increment</param>
		/// <param name="days">The Day Incrment</param>
		/// <param name="hours">The Hour Increment</param>
		/// <param name="minutes">The Minute Increment</param>
		/// <param name="seconds">The Seconds Increment</param>
		/// <param name="milliseconds">The Millisecond Increment</param>
		public DateTimeIncrement(int years, int months, int days, int hours, int minutes, int seconds, int milliseconds)
		{
			// Every component must be zero or greater. The direction is chosen by AdjustDateTime
			// instead of by sign.
			if (years<0
				|| months<0
				|| days<0
				|| hours<0
				|| minutes<0
				|| seconds<0
				|| milliseconds<0)
			{
				throw new NotSupportedException(SR.GetString("LE_NotSupportedException_2"));
			}

			this.years=years;
			this.months=months;
			this.days=days;
			this.hours=hours;
			this.minutes=minutes;
			this.seconds=seconds;
			this.milliseconds=milliseconds;
		}
		private int years;
		private int months;
		private int days;
		private int hours;
		private int minutes;
		private int seconds;
		private int milliseconds;
		/// <summary>
		/// The year increment
		/// </summary>
		[DefaultValue(0)]
		public int Years { 	get{ return this.years; } 
							set{ 
								// Negative values are rejected here, the same as in the
								// constructor.
								if (value<0)
									throw new NotSupportedException(SR.GetString("LE_NotSupportedException_3"));
								this.years = value; 
								} }
		/// <summary>
		/// The month increment
		/// </summary>
		[DefaultValue(0)]
		public int Months { 	get{ return this.months; } 
								set{ 
									if (value<0)
										throw new NotSupportedException(SR.GetString("LE_NotSupportedException_3"));
									this.months = value; } 
									}
		/// <summary>
		/// The day Increment
		/// </summary>
		[DefaultValue(0)]
		public int Days { 	get{ return this.days; } 
							set{ 
								if (value<0)
									throw new NotSupportedException(SR.GetString("LE_NotSupportedException_3"));
								this.days = value; 
								}}
		/// <summary>
		/// The hour increment
		/// </summary>
		[DefaultValue(0)]
		public int Hours { 	get{ return this.hours; } 
							set{ 
								if (value<0)
									throw new NotSupportedException(SR.GetString("LE_NotSupportedException_3"));
								this.hours = value; 
								} }
		/// <summary>
		/// The minute increment
		/// </summary>
		[DefaultValue(0)]
		public int Minutes { 	get{ return this.minutes; } 
								set{ 
									if (value<0)
										throw new NotSupportedException(SR.GetString("LE_NotSupportedException_3"));
									this.minutes = value; 
									}}
		/// <summary>
		/// The second increment
		/// </summary>
		[DefaultValue(0)]
		public int Seconds { 	get{ return this.seconds; } 
								set{
									if (value<0)
										throw new NotSupportedException(SR.GetString("LE_NotSupportedException_3"));
									this.seconds = value;
									} }
		/// <summary>
		/// The milliseconds increment
		/// </summary>
		[DefaultValue(0)]
		public int Milliseconds { 	get{ return this.milliseconds; } 
									set{
										if (value<0)
											throw new NotSupportedException(SR.GetString("LE_NotSupportedException_3"));
										this.milliseconds = value;
									} }
		/// <summary>
		/// Gets a value indicating whether the time increment is equal to zero.
		/// </summary>
		[Browsable(false)]
		public bool IsZero
		{
			// True when every component is zero. A newly constructed default instance is zero.
			get { return (this.years == 0) && (this.months == 0) && (this.days ==0) && (this.hours == 0) 
					&& (this.minutes == 0)  && (this.seconds == 0) && (this.milliseconds == 0);}
		}
		/// <summary>
		/// Parses a string into a DateTimeIncrement object.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static DateTimeIncrement Parse(string value)
		{
			// Null input gives null, while empty or blank input gives a zero increment.
			if(value == null)
				return null;
			
			string trimmedValue = value.Trim();
			if(trimmedValue.Length <= 0)
				return new DateTimeIncrement();
			
			const int NumComponents = 7;

			// Get the System List Separator, this is our srring delimeter
			string sysListSeparator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
			// Only the first character of the current culture's list separator is used. Parse and
			// ToString therefore round-trip only under the same culture.
			string[] split = trimmedValue.Split (sysListSeparator[0]);

			// Check it it was badly formatted
			if(split.Length > NumComponents)
				throw new FormatException(SR.GetString("LE_FormatException_1", sysListSeparator[0]));
		
			// Parse out into Int's
			int[] vals = new int[NumComponents];
			try
			{
				// Missing trailing fields stay zero. For example, "1,2,3" gives 1 year, 2 months
				// and 3 days. A negative field passes this step but is then rejected by the
				// constructor with NotSupportedException, not FormatException.
				for (int i = 0; i < split.Length; i++)
					vals[i] = int.Parse(split[i]);
			}
			catch
			{
				throw new FormatException(SR.GetString("LE_FormatException_1", sysListSeparator[0]));
			}

			// Return increment object based on the values specified
			return new DateTimeIncrement(vals[0], vals[1], vals[2], vals[3], vals[4], vals[5], vals[6]);
		}

		/// <summary>
		/// Determines equality.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;

            DateTimeIncrement objAsDateTime = obj as DateTimeIncrement;
			if (objAsDateTime == null)
				return false;

			if(this.Years == objAsDateTime.Years &&
				this.Months == objAsDateTime.Months &&
				this.Days == objAsDateTime.Days &&
				this.Hours == objAsDateTime.Hours &&
				this.Minutes == objAsDateTime.Minutes &&
				this.Seconds == objAsDateTime.Seconds &&
				this.Milliseconds == objAsDateTime.Milliseconds)
				return true;

			return false;
		}

		/// <summary>
		/// Gets the hash code.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// Years to hours and minutes to milliseconds are each packed by 8-bit shifts, so
			// different increments can share a hash code. Equals decides equality.
			return this.years.GetHashCode()				| this.months.GetHashCode() << 8 | this.days.GetHashCode() << 16 | this.hours.GetHashCode() << 24 | 
				this.minutes.GetHashCode()				| this.seconds.GetHashCode() << 8 | this.milliseconds.GetHashCode() << 16;
		}

		/// <summary>
		/// Creates the string representation of the time.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			string sysListSeparator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
			// Each separator is followed by a space. int.Parse accepts the leading space, so Parse
			// can read this output back.
			return string.Format("{1}{0} {2}{0} {3}{0} {4}{0} {5}{0} {6}{0} {7}",
				sysListSeparator[0], this.years, this.months, this.days, this.hours, this.minutes, this.seconds, this.milliseconds);
		}
		/// <summary>
		/// Applies the time increment to the given date.
		/// </summary>
		/// <param name="up"></param>
		/// <param name="date"></param>
		/// <returns></returns>
		public DateTime AdjustDateTime(bool up, DateTime date)
		{
			// Every component is applied in the same direction, so "up" adds the whole increment
			// and "down" subtracts it.
			int sign = up ? 1 : -1;
			DateTime result;

			try
			{
				// The steps run from largest unit to smallest, and the order changes results. Jan
				// 31 plus 1 month gives Feb 28 (or 29), and adding 1 day then gives Mar 1. Adding
				// the day first would give Feb 1 plus 1 month, which is Mar 1 by another route;
				// other dates differ.
				result = date.AddYears(this.years * sign);
				result = result.AddMonths(this.months * sign);
				result = result.AddDays(this.days * sign);
				result = result.AddHours(this.hours * sign);
				result = result.AddMinutes(this.minutes * sign);
				result = result.AddSeconds(this.seconds * sign);
				result = result.AddMilliseconds(this.Milliseconds * sign);
			}
			catch (ArgumentOutOfRangeException)
			{
				// Resulted in a Min/Max Overflow exception
				result = up ? DateTime.MaxValue : DateTime.MinValue;
			}

			// On overflow the result is clamped to DateTime.MaxValue when moving up and to
			// DateTime.MinValue when moving down. Steps already applied are discarded.
			return result;
		}

		/// <summary>
		/// Used by the IDesigner
		/// </summary>
		/// <returns></returns>
		public bool ShouldSerialize() { return !this.IsZero; }
		/// <summary>
		/// Used by the IDesigner
		/// </summary>
		public void Reset() { this.years = this.months = this.days = this.hours = this.minutes = this.seconds = this.milliseconds = 0; }
	}
}
