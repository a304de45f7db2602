namespace Infragistics.Documents.Excel.Filtering
{
	using System;
	using Infragistics.Documents.OfficeOpenXml.Excel;

	// The dates of a year, month, day, hour, minute or second a fixed values filter keeps.

	/// <summary>
	/// A group of dates a fixed values filter keeps: all the dates in the same year, month, day, hour, minute or
	/// second as Value.
	/// </summary>
	public class FixedDateGroup
	{
		#region Member Variables

		private readonly FixedDateGroupType _type;
		private readonly DateTime _value;

		#endregion // Member Variables

		#region Constructor

		public FixedDateGroup(FixedDateGroupType type, DateTime value)
		{
			Utilities.VerifyEnumValue(type);
			_type = type;
			_value = value;
		}

		#endregion // Constructor

		#region Properties

		internal ST_DateTimeGrouping DateTimeGrouping
		{
			get { return (ST_DateTimeGrouping)(int)_type; }
		}

		public FixedDateGroupType Type
		{
			get { return _type; }
		}

		public DateTime Value
		{
			get { return _value; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Whether the date is in the group.
		/// </summary>
		internal bool Contains(DateTime date)
		{
			if (date.Year != _value.Year)
				return false;
			if (_type == FixedDateGroupType.Year)
				return true;
			if (date.Month != _value.Month)
				return false;
			if (_type == FixedDateGroupType.Month)
				return true;
			if (date.Day != _value.Day)
				return false;
			if (_type == FixedDateGroupType.Day)
				return true;
			if (date.Hour != _value.Hour)
				return false;
			if (_type == FixedDateGroupType.Hour)
				return true;
			if (date.Minute != _value.Minute)
				return false;
			if (_type == FixedDateGroupType.Minute)
				return true;

			return date.Second == _value.Second;
		}

		/// <summary>
		/// The group of a dateGroupItem element; null when the parts its grouping needs are missing or make no date.
		/// </summary>
		internal static FixedDateGroup CreateFixedDateGroup(ST_DateTimeGrouping grouping, ushort year, ushort? month, ushort? day, ushort? hour, ushort? minute, ushort? second)
		{
			FixedDateGroupType type = (FixedDateGroupType)(int)grouping;
			if ((type >= FixedDateGroupType.Month && !month.HasValue) ||
				(type >= FixedDateGroupType.Day && !day.HasValue) ||
				(type >= FixedDateGroupType.Hour && !hour.HasValue) ||
				(type >= FixedDateGroupType.Minute && !minute.HasValue) ||
				(type >= FixedDateGroupType.Second && !second.HasValue))
				return null;

			try
			{
				DateTime value = new DateTime(year,
					type >= FixedDateGroupType.Month ? month.Value : 1,
					type >= FixedDateGroupType.Day ? day.Value : 1,
					type >= FixedDateGroupType.Hour ? hour.Value : 0,
					type >= FixedDateGroupType.Minute ? minute.Value : 0,
					type >= FixedDateGroupType.Second ? second.Value : 0);
				return new FixedDateGroup(type, value);
			}
			catch (ArgumentOutOfRangeException)
			{
				return null;
			}
		}

		#endregion // Methods
	}
}
