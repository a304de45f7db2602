namespace Infragistics.Documents.Excel.Filtering
{
	using System;
	using System.Collections.Generic;
	using Infragistics.Documents.Excel;

	// A filter that keeps the cells showing one of a list of texts, the dates of a list of date groups, and (when
	// IncludeBlanks) the empty cells.

	/// <summary>
	/// A filter that keeps the cells whose text is one of DisplayValues, whose date is in one of DateGroups, or
	/// which are empty when IncludeBlanks is set.
	/// </summary>
	public class FixedValuesFilter : Filter
	{
		#region Member Variables

		private readonly List<string> _displayValues = new List<string>();
		private readonly List<FixedDateGroup> _dateGroups = new List<FixedDateGroup>();
		private CalendarType _calendarType;
		private bool _includeBlanks;

		#endregion // Member Variables

		#region Constructor

		internal FixedValuesFilter(IFilterable owner)
			: base(owner)
		{
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The calendar the date groups are given in.
		/// </summary>
		public CalendarType CalendarType
		{
			get { return _calendarType; }
			set
			{
				if (_calendarType == value)
					return;

				Utilities.VerifyEnumValue(value);
				_calendarType = value;
				this.OnModified();
			}
		}

		/// <summary>
		/// The groups of dates that stay.
		/// </summary>
		public IList<FixedDateGroup> DateGroups
		{
			get { return _dateGroups; }
		}

		/// <summary>
		/// The texts (as the cells show them) that stay; compared without regard to case.
		/// </summary>
		public IList<string> DisplayValues
		{
			get { return _displayValues; }
		}

		/// <summary>
		/// Whether the empty cells stay.
		/// </summary>
		public bool IncludeBlanks
		{
			get { return _includeBlanks; }
			set
			{
				if (_includeBlanks == value)
					return;

				_includeBlanks = value;
				this.OnModified();
			}
		}

		/// <summary>
		/// Whether the filter keeps nothing at all.
		/// </summary>
		internal bool IsEmpty
		{
			get { return !_includeBlanks && _displayValues.Count == 0 && _dateGroups.Count == 0; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// An AUTOFILTER record holds up to two texts (an empty cell counts as one) joined by Or; more texts or dates
		/// need an AUTOFILTER12 record, which lists all the texts.
		/// </summary>
		internal override bool ShouldSaveIn2003Formats(out bool needsAUTOFILTER12Record, out IList<string> allowedTextValues)
		{
			allowedTextValues = _displayValues;
			needsAUTOFILTER12Record = _dateGroups.Count != 0 || _displayValues.Count + (_includeBlanks ? 1 : 0) > 2;
			return needsAUTOFILTER12Record == false;
		}

		internal override bool HasSameData(Filter filter)
		{
			FixedValuesFilter other = filter as FixedValuesFilter;
			if (other == null || other._includeBlanks != _includeBlanks || other._calendarType != _calendarType ||
				other._displayValues.Count != _displayValues.Count || other._dateGroups.Count != _dateGroups.Count)
				return false;

			for (int i = 0; i < _displayValues.Count; i++)
			{
				if (!string.Equals(_displayValues[i], other._displayValues[i], StringComparison.CurrentCultureIgnoreCase))
					return false;
			}

			for (int i = 0; i < _dateGroups.Count; i++)
			{
				if (_dateGroups[i].Type != other._dateGroups[i].Type || _dateGroups[i].Value != other._dateGroups[i].Value)
					return false;
			}

			return true;
		}

		internal override bool MeetsCriteria(Worksheet worksheet, WorksheetRow row, int rowIndex, short columnIndex)
		{
			object value = Filter.GetCellValue(row, columnIndex);
			if (Filter.IsBlank(value))
				return _includeBlanks;

			if (_dateGroups.Count != 0)
			{
				DateTime date;
				if (Filter.TryGetDate(worksheet.Workbook, value, out date))
				{
					foreach (FixedDateGroup group in _dateGroups)
					{
						if (group.Contains(date))
							return true;
					}
				}
			}

			if (_displayValues.Count != 0)
			{
				string text = Filter.GetCellText(row, columnIndex);
				foreach (string displayValue in _displayValues)
				{
					if (string.Equals(displayValue, text, StringComparison.CurrentCultureIgnoreCase))
						return true;
				}
			}

			return false;
		}

		#endregion // Methods
	}
}
